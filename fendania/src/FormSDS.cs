/*
 * Implements a WinForms settings dialog that runs inside the CAD application. On load it reads
 * saved dimension, text, balloon and scale settings from optutil.ini into the controls. It fills
 * the colour combo with palette indices 1–255 and the text-style combo from the active drawing. It
 * also shows a thumbnail for each .dwg under the dim folder, and picking a thumbnail sets the
 * block name. OK writes the control values back to the INI file, and the DialogResult (OK, Cancel
 * or Abort) tells the caller how the dialog closed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

using GrxCAD.Runtime;
using GrxCAD.EditorInput;
using GrxCAD.Geometry;
using GrxCAD.DatabaseServices;
using GrxCAD.ApplicationServices;
using Application = GrxCAD.ApplicationServices.Application;



namespace fendania
{
    public class FormSDS : Form
    {
        /// <summary>
        /// Set from the active document in FormDDS_Load; getTextStyles reads db, so it only works
        /// after Load has run.
        /// </summary>
        private Document doc;
        private Database db;
        private Editor ed;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabSteps;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.GroupBox dds_gr;
        private System.Windows.Forms.TextBox dds_textheight;
        private System.Windows.Forms.Label label33;
        private System.Windows.Forms.Label label36;
        private System.Windows.Forms.ComboBox dds_textstyle;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox dds_sacle;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton rb2;
        private System.Windows.Forms.RadioButton rb1;
        private System.Windows.Forms.ComboBox dds_textcolor;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox dds_block;
        private System.Windows.Forms.TextBox dds_gap1;
        private System.Windows.Forms.Button btnBlock;
        private System.Windows.Forms.TextBox dds_dec;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.ListView listView1;
        private System.Windows.Forms.TextBox bbd_dec1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox cBBD;
        private System.Windows.Forms.TextBox bbd_dec2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton rA3;
        private System.Windows.Forms.RadioButton rA1;
        private System.Windows.Forms.Label label7;


        public string paramtype { get; set; }
        public string ReturnValue1 { get; set; }
        public string ReturnValue2 { get; set; }
        public List<string> listlse = new List<string>();
        public List<ObjectId> listlse_object = new List<ObjectId>();
        public List<string> listlwe = new List<string>();
        public List<LineWeight> listlwe_object = new List<LineWeight>();

        public string PROJECT_CD = "0";
        public string CODE_TYPE = "0";
        /// <summary>
        /// Holds "0" until a thumbnail is selected, then holds the full path of the chosen drawing.
        /// </summary>
        public string selectfile = "0";

        #region DDS_OBJECT
        public int index = -1;
        /// <summary>
        /// Both are read from the INI in GetVariable; dds_textstyle_ is the name getTextStyles
        /// tries to preselect.
        /// </summary>
        public string dds_dimstyle_ = "";
        public string dds_textstyle_ = "";
        #endregion

        /// <summary>
        /// Index of the focused thumbnail, or -1 before any selection.
        /// </summary>
        private int indexnum = -1;

        /// <summary>
        /// Only builds the controls; nothing is read from the drawing or the INI until Load.
        /// </summary>
        public FormSDS()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The order matters: GetVariable must set dds_textstyle_ before getTextStyles uses it, and
        /// OnCreateControl clears the colour items, so the saved colour is applied again
        /// afterwards.
        /// </summary>
        private void FormDDS_Load(object sender, EventArgs e)
        {

            doc = Application.DocumentManager.MdiActiveDocument;
            db = doc.Database;
            ed = doc.Editor;
            List<string> list_ = new List<string>();
            list_.Clear();



            // Collects the .dwg files in the "dim" subfolder of the drawing path and turns each
            // one into a thumbnail item.
            list_ = Util.Get_FileList_ByFolder(dbconn.DWGPath + "dim\\", "dwg");
            PopulateThumbnails(list_,listView1);
            Hide();
            Show();



            GetVariable();
            OnCreateControl("TEXT");


            // Applied again because the assignment in GetVariable ran before the colour list
            // existed, and OnCreateControl has since rebuilt the list.
            dds_textcolor.Text = Util.read_ini("FormDDS", "dds_textcolor", "3", 132, dbconn.ExePath + "optutil.ini").ToString();

            getTextStyles("TEXT");
            // Makes OK the active control, so Enter confirms the dialog.
            ActiveControl = btnOk;
            btnOk.Focus();
            
        }

        /// <summary>
        /// Copies each saved value into its control, using the default given in each call when a
        /// key is missing.
        /// </summary>
        public void GetVariable()
        {
            // Only the exact string "1" checks the box; any other value, including the default
            // "0", clears it.
            if (Util.read_ini("FormDDS", "dds_bbd", "0", 132, dbconn.ExePath + "optutil.ini").ToString().Equals("1"))
            {
                cBBD.Checked = true;
            }
            else
            {
                cBBD.Checked = false;
            }
            bbd_dec1.Text = Util.read_ini("FormDDS", "bbd_dec1", "X1", 132, dbconn.ExePath + "optutil.ini").ToString();
            bbd_dec2.Text = Util.read_ini("FormDDS", "bbd_dec2", "5", 132, dbconn.ExePath + "optutil.ini").ToString();

            dds_dec.Text = Util.read_ini("FormDDS", "dds_dec", "0", 132, dbconn.ExePath + "optutil.ini").ToString();
            dds_dimstyle_ = Util.read_ini("FormDDS", "dds_dimstyle", "0", 132, dbconn.ExePath + "optutil.ini").ToString();
            dds_textstyle.Text = Util.read_ini("FormDDS", "dds_textstyle", "standard", 132, dbconn.ExePath + "optutil.ini").ToString();
            dds_textstyle_ = Util.read_ini("FormDDS", "dds_textstyle", "standard", 132, dbconn.ExePath + "optutil.ini").ToString();

            dds_gap1.Text = Util.read_ini("FormDDS", "dds_gap1", "9", 132, dbconn.ExePath + "optutil.ini").ToString();
            dds_textcolor.Text = Util.read_ini("FormDDS", "dds_textcolor", "3", 132, dbconn.ExePath + "optutil.ini").ToString();
            dds_textheight.Text = Util.read_ini("FormDDS", "dds_textheight", "3", 132, dbconn.ExePath + "optutil.ini").ToString();

            dds_block.Text = Util.read_ini("FormDDS", "dds_block", "sadot", 132, dbconn.ExePath + "optutil.ini").ToString();

            // Starts from the drawing's LTSCALE, which the A3 branch below may replace.
            dds_sacle.Text = ((double)Application.GetSystemVariable("LTSCALE")).ToString() ?? "";

            // For A3 the displayed scale is twice LTSCALE; for example, LTSCALE 50 shows 100. Any
            // other saved paper value selects A1.
            if (Util.read_ini("FormDDS", "dds_paper", "A1", 132, dbconn.ExePath + "optutil.ini").ToString().Equals("A3"))
            {
                dds_sacle.Text = (((double)Application.GetSystemVariable("LTSCALE")) * 2.0).ToString();
                rA3.Checked = true;
            }
            else
            {
                rA1.Checked = true;
            }




            
        }

        /// <summary>
        /// Only the "TEXT" argument does anything, and it refills dds_textcolor with one item for
        /// each colour index from 1 to 255.
        /// </summary>
        private void OnCreateControl(string param_)
        {

            #region DDS_OBJECT
            if (param_.Equals("TEXT"))
            {
                Database db = Application.DocumentManager.MdiActiveDocument.Database;
                dds_textcolor.Items.Clear();
                for (short i = 1; i < 256; i++)
                {
                    dds_textcolor.Items.Add(new AcColorComboBox.ColorItem(i, AcColorComboBox.ColorOf(i)));
                }

            }
            #endregion
        }


        /// <summary>
        /// The item is always taken from dds_textcolor, whichever combo raised the event. It draws
        /// a bordered colour swatch followed by the item text.
        /// </summary>
        private void etc22_DrawItem(object sender, DrawItemEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle r = e.Bounds;
            // A negative index means there is no item to paint, such as an empty selection.
            if (e.Index < 0)
            {
                return;
            }

            e.DrawBackground();
            e.DrawFocusRectangle();

            // The swatch is the bounds shrunk by 1 on each side, cut to 20 px wide and moved right
            // by 1. With bounds at X=0, the swatch starts at X=2 and the text at X=24.
            Rectangle rect = e.Bounds;
            rect.Inflate(-1, -1);
            rect.Width = 20;
            rect.Offset(1, 0);


            // The form has a single tab, so index 0 is the one that is always shown.
            if (tabSteps.SelectedIndex == 0)
            {
                AcColorComboBox.ColorItem item = (AcColorComboBox.ColorItem)dds_textcolor.Items[e.Index];
                using (SolidBrush fill = new SolidBrush(item.Color), fore = new SolidBrush(e.ForeColor))
                {
                    e.Graphics.FillRectangle(fill, rect);
                    e.Graphics.DrawRectangle(Pens.Black, rect);
                    e.Graphics.DrawString(item.ToString(), e.Font, fore, e.Bounds.X + rect.Width + 4, e.Bounds.Y);
                }
            }
        }

        #region DDS_OBJECT
        /// <summary>
        /// Lists the drawing's text styles and selects the one whose name equals dds_textstyle_
        /// exactly; when no name matches, it selects the first entry.
        /// </summary>
        public void getTextStyles(string DIV1)
        {
            List<string> list = Util.TextStyleToList(db);

            if (DIV1.Equals("TEXT"))
            {
                int v = -1;

                dds_textstyle.Items.Clear();
                for (int i = 0; i < list.Count; i++)
                {
                    dds_textstyle.Items.Add(list[i]);
                    if (list[i].Equals(dds_textstyle_)) { v = i; }
                }

                if (v >= 0) { dds_textstyle.SelectedIndex = v; }
                else { dds_textstyle.SelectedIndex = 0; }
            }

        }
        #endregion

        /// <summary>
        /// Each control value is saved as it is shown, so for A3 dds_sacle stores the doubled
        /// scale.
        /// </summary>
        private void btnOk_Click(object sender, EventArgs e)
        {
            #region SAVE_INI

            if (cBBD.Checked)
            {
                Util.add_ini("FormDDS", "dds_bbd", "1", dbconn.ExePath + "optutil.ini");
            }
            else
            {
                Util.add_ini("FormDDS", "dds_bbd", "0", dbconn.ExePath + "optutil.ini");
            }
            // rA1 and rA3 share groupBox2, so normally exactly one of them writes dds_paper.
            if (rA1.Checked)
            {
                Util.add_ini("FormDDS", "dds_paper", "A1", dbconn.ExePath + "optutil.ini");
            }
            if (rA3.Checked)
            {
                Util.add_ini("FormDDS", "dds_paper", "A3", dbconn.ExePath + "optutil.ini");
            }
            Util.add_ini("FormDDS", "bbd_dec1", bbd_dec1.Text, dbconn.ExePath + "optutil.ini");
            Util.add_ini("FormDDS", "bbd_dec2", bbd_dec2.Text, dbconn.ExePath + "optutil.ini");
            
            Util.add_ini("FormDDS", "dds_dec", dds_dec.Text, dbconn.ExePath + "optutil.ini");
            
            Util.add_ini("FormDDS", "dds_textstyle", dds_textstyle.Text, dbconn.ExePath + "optutil.ini");
            
            Util.add_ini("FormDDS", "dds_textcolor", dds_textcolor.Text, dbconn.ExePath + "optutil.ini");
            Util.add_ini("FormDDS", "dds_textheight", dds_textheight.Text, dbconn.ExePath + "optutil.ini");
            
            Util.add_ini("FormDDS", "dds_gap1", dds_gap1.Text, dbconn.ExePath + "optutil.ini");
            
            Util.add_ini("FormDDS", "dds_block", dds_block.Text, dbconn.ExePath + "optutil.ini");
            Util.add_ini("FormDDS", "dds_sacle", dds_sacle.Text, dbconn.ExePath + "optutil.ini");

            #endregion
            // Setting DialogResult before Close lets the caller of ShowDialog see that OK was
            // pressed.
            DialogResult = DialogResult.OK;

            Close();

            
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;

            Close();
        }

        /// <summary>
        /// Abort gives the caller a third outcome beside OK and Cancel; this button is created
        /// hidden.
        /// </summary>
        private void btnBlock_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Abort;

            Close();
        }

        /// <summary>
        /// KeyPreview is on, so Escape reaches the form even when a child control has focus. For a
        /// modal dialog, Close with no result set reports Cancel.
        /// </summary>
        private void FormDDS_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Escape)
            {
                this.Close();
            }
        }

        private void btnCancel_Click_1(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;

            Close();
        }

        /// <summary>
        /// Builds one ImageList entry per file in list order. Because of this, counter is both the
        /// item's position and its ImageIndex.
        /// </summary>
        private void PopulateThumbnails(List<string> queryResults, ListView listView1_)
        {
            listView1_.Items.Clear();
            ImageList images = new ImageList();
            images.Images.Clear();
            images.ImageSize = new Size(60, 60);


            int counter = 0;
            foreach (string result in queryResults)
            {
                // The shell thumbnail is fetched for every file, even when a .png replaces it
                // below.
                var thumbnail = Microsoft.WindowsAPICodePack.Shell.ShellFile.FromFilePath(result).Thumbnail;
                PictureBox thumbnailImage = new PictureBox
                {
                    Image = thumbnail.Bitmap,
                    Dock = DockStyle.Fill
                };

                #region CNC_IMAGE
                // A .png with the same base name beside the drawing takes priority over the shell
                // thumbnail.
                string pathPng = result.Replace(".dwg", ".png");
                if (File.Exists(pathPng))
                {
                    // Copying into a new Bitmap lets the using block dispose the loaded image,
                    // which releases the .png file.
                    using (System.Drawing.Image png = System.Drawing.Image.FromFile(pathPng))
                    {
                        Bitmap bitmap_ = new Bitmap(png);
                        images.Images.Add(bitmap_);
                    }
                }
                else
                {
                    images.Images.Add(thumbnailImage.Image);
                }
                #endregion
                #region VIEW

                // The file name without extension serves as both caption and tooltip, and the
                // selection handler rebuilds the drawing path from the tooltip.
                string title = Path.GetFileNameWithoutExtension(result);

                var theImage = new ListViewItem(title);
                theImage.ImageIndex = counter;
                

                theImage.Text = (title.ToString());
                theImage.ToolTipText = title;

                listView1_.Items.Add(theImage);

                #endregion

                counter++;
            }

            

            // The ImageList is attached only after every image is added, at 60×60 in LargeIcon
            // view.
            listView1_.View = View.LargeIcon;
            listView1_.LargeImageList = images;
        }

        /// <summary>
        /// Uses FocusedItem rather than the selected items, and does nothing when no item has
        /// focus.
        /// </summary>
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {
            string aa = listView1.Items.Count.ToString();





            string exefolder = dbconn.DWGPath + "dim\\";

            if (listView1.FocusedItem != null)
            {
                indexnum = listView1.FocusedItem.Index;

                string b = listView1.Items[indexnum].SubItems[0].Text;
                string title = listView1.Items[indexnum].ToolTipText;

                // The path is rebuilt from the dim folder and the tooltip name; for example,
                // tooltip "saled" gives …dim\\\saled.dwg.
                selectfile = exefolder + "\\" + title + ".dwg";

                #region BOUNDARY
                // The block name changes only when that drawing exists; otherwise dds_block keeps
                // its previous text, while selectfile still holds the new path.
                if (File.Exists(selectfile))
                {
                    string blockname = Path.GetFileNameWithoutExtension(selectfile);
                    dds_block.Text = blockname;
                }
                #endregion



            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout and wires the handlers: Load to FormDDS_Load, KeyDown with KeyPreview
        /// on, DrawItem on both combos to etc22_DrawItem, and the Cancel button to
        /// btnCancel_Click_1. btnBlock, rb1 and rb2 are created hidden, and dds_block is disabled,
        /// so only a thumbnail selection changes it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSDS));
            this.tabSteps = new System.Windows.Forms.TabControl();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label7 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rA3 = new System.Windows.Forms.RadioButton();
            this.rA1 = new System.Windows.Forms.RadioButton();
            this.listView1 = new System.Windows.Forms.ListView();
            this.dds_sacle = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.dds_block = new System.Windows.Forms.ComboBox();
            this.dds_gr = new System.Windows.Forms.GroupBox();
            this.bbd_dec2 = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.bbd_dec1 = new System.Windows.Forms.TextBox();
            this.cBBD = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.dds_dec = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.dds_textstyle = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.dds_gap1 = new System.Windows.Forms.TextBox();
            this.dds_textcolor = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.dds_textheight = new System.Windows.Forms.TextBox();
            this.label33 = new System.Windows.Forms.Label();
            this.label36 = new System.Windows.Forms.Label();
            this.btnBlock = new System.Windows.Forms.Button();
            this.rb2 = new System.Windows.Forms.RadioButton();
            this.rb1 = new System.Windows.Forms.RadioButton();
            this.btnOk = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.tabSteps.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.dds_gr.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabSteps
            // 
            this.tabSteps.Controls.Add(this.tabPage4);
            this.tabSteps.Dock = System.Windows.Forms.DockStyle.Top;
            this.tabSteps.Location = new System.Drawing.Point(0, 0);
            this.tabSteps.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.tabSteps.Name = "tabSteps";
            this.tabSteps.SelectedIndex = 0;
            this.tabSteps.Size = new System.Drawing.Size(632, 347);
            this.tabSteps.TabIndex = 19;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.groupBox1);
            this.tabPage4.Controls.Add(this.dds_gr);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(624, 321);
            this.tabPage4.TabIndex = 5;
            this.tabPage4.Text = "SDS";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label7);
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.listView1);
            this.groupBox1.Controls.Add(this.dds_sacle);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.dds_block);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(295, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(326, 315);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "축적";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(20, 90);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(79, 12);
            this.label7.TabIndex = 31;
            this.label7.Text = "DIM 블럭선택";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rA3);
            this.groupBox2.Controls.Add(this.rA1);
            this.groupBox2.Location = new System.Drawing.Point(199, 19);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(124, 45);
            this.groupBox2.TabIndex = 30;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "용지폼 크기 선택";
            // 
            // rA3
            // 
            this.rA3.AutoSize = true;
            this.rA3.Location = new System.Drawing.Point(71, 18);
            this.rA3.Name = "rA3";
            this.rA3.Size = new System.Drawing.Size(37, 16);
            this.rA3.TabIndex = 1;
            this.rA3.Text = "A3";
            this.rA3.UseVisualStyleBackColor = true;
            // 
            // rA1
            // 
            this.rA1.AutoSize = true;
            this.rA1.Checked = true;
            this.rA1.Location = new System.Drawing.Point(16, 18);
            this.rA1.Name = "rA1";
            this.rA1.Size = new System.Drawing.Size(37, 16);
            this.rA1.TabIndex = 0;
            this.rA1.TabStop = true;
            this.rA1.Text = "A1";
            this.rA1.UseVisualStyleBackColor = true;
            // 
            // listView1
            // 
            this.listView1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(3, 124);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(320, 188);
            this.listView1.TabIndex = 28;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // dds_sacle
            // 
            this.dds_sacle.Location = new System.Drawing.Point(105, 36);
            this.dds_sacle.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.dds_sacle.Name = "dds_sacle";
            this.dds_sacle.Size = new System.Drawing.Size(89, 21);
            this.dds_sacle.TabIndex = 17;
            this.dds_sacle.Text = "2";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(20, 39);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 12);
            this.label2.TabIndex = 16;
            this.label2.Text = "현재축적";
            // 
            // dds_block
            // 
            this.dds_block.Enabled = false;
            this.dds_block.FormattingEnabled = true;
            this.dds_block.Items.AddRange(new object[] {
            "sadot",
            "saled",
            "sastick"});
            this.dds_block.Location = new System.Drawing.Point(105, 87);
            this.dds_block.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.dds_block.MaximumSize = new System.Drawing.Size(176, 0);
            this.dds_block.Name = "dds_block";
            this.dds_block.Size = new System.Drawing.Size(97, 20);
            this.dds_block.TabIndex = 13;
            this.dds_block.Text = "sadot";
            // 
            // dds_gr
            // 
            this.dds_gr.Controls.Add(this.bbd_dec2);
            this.dds_gr.Controls.Add(this.label6);
            this.dds_gr.Controls.Add(this.bbd_dec1);
            this.dds_gr.Controls.Add(this.cBBD);
            this.dds_gr.Controls.Add(this.label3);
            this.dds_gr.Controls.Add(this.dds_dec);
            this.dds_gr.Controls.Add(this.label5);
            this.dds_gr.Controls.Add(this.dds_textstyle);
            this.dds_gr.Controls.Add(this.label4);
            this.dds_gr.Controls.Add(this.dds_gap1);
            this.dds_gr.Controls.Add(this.dds_textcolor);
            this.dds_gr.Controls.Add(this.label1);
            this.dds_gr.Controls.Add(this.dds_textheight);
            this.dds_gr.Controls.Add(this.label33);
            this.dds_gr.Controls.Add(this.label36);
            this.dds_gr.Dock = System.Windows.Forms.DockStyle.Left;
            this.dds_gr.Location = new System.Drawing.Point(3, 3);
            this.dds_gr.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.dds_gr.Name = "dds_gr";
            this.dds_gr.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.dds_gr.Size = new System.Drawing.Size(292, 315);
            this.dds_gr.TabIndex = 3;
            this.dds_gr.TabStop = false;
            this.dds_gr.Text = "치수선";
            // 
            // bbd_dec2
            // 
            this.bbd_dec2.Location = new System.Drawing.Point(112, 281);
            this.bbd_dec2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.bbd_dec2.Name = "bbd_dec2";
            this.bbd_dec2.Size = new System.Drawing.Size(158, 21);
            this.bbd_dec2.TabIndex = 33;
            this.bbd_dec2.Text = "100";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(23, 284);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 12);
            this.label6.TabIndex = 32;
            this.label6.Text = "고정길이";
            // 
            // bbd_dec1
            // 
            this.bbd_dec1.Location = new System.Drawing.Point(112, 252);
            this.bbd_dec1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.bbd_dec1.Name = "bbd_dec1";
            this.bbd_dec1.Size = new System.Drawing.Size(158, 21);
            this.bbd_dec1.TabIndex = 30;
            this.bbd_dec1.Text = "X1";
            // 
            // cBBD
            // 
            this.cBBD.AutoSize = true;
            this.cBBD.Location = new System.Drawing.Point(21, 224);
            this.cBBD.Name = "cBBD";
            this.cBBD.Size = new System.Drawing.Size(84, 16);
            this.cBBD.TabIndex = 31;
            this.cBBD.Text = "풍선그리기";
            this.cBBD.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(23, 255);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(53, 12);
            this.label3.TabIndex = 29;
            this.label3.Text = "축열순번";
            // 
            // dds_dec
            // 
            this.dds_dec.Location = new System.Drawing.Point(112, 71);
            this.dds_dec.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.dds_dec.Name = "dds_dec";
            this.dds_dec.Size = new System.Drawing.Size(158, 21);
            this.dds_dec.TabIndex = 20;
            this.dds_dec.Text = "9";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(19, 73);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 19;
            this.label5.Text = "소숫점이하";
            // 
            // dds_textstyle
            // 
            this.dds_textstyle.FormattingEnabled = true;
            this.dds_textstyle.Location = new System.Drawing.Point(112, 33);
            this.dds_textstyle.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.dds_textstyle.Name = "dds_textstyle";
            this.dds_textstyle.Size = new System.Drawing.Size(158, 20);
            this.dds_textstyle.TabIndex = 6;
            this.dds_textstyle.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.etc22_DrawItem);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(19, 33);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(53, 12);
            this.label4.TabIndex = 17;
            this.label4.Text = "문자유형";
            // 
            // dds_gap1
            // 
            this.dds_gap1.Location = new System.Drawing.Point(112, 110);
            this.dds_gap1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.dds_gap1.Name = "dds_gap1";
            this.dds_gap1.Size = new System.Drawing.Size(158, 21);
            this.dds_gap1.TabIndex = 16;
            this.dds_gap1.Text = "9";
            // 
            // dds_textcolor
            // 
            this.dds_textcolor.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.dds_textcolor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.dds_textcolor.FormattingEnabled = true;
            this.dds_textcolor.Location = new System.Drawing.Point(112, 149);
            this.dds_textcolor.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.dds_textcolor.Name = "dds_textcolor";
            this.dds_textcolor.Size = new System.Drawing.Size(158, 22);
            this.dds_textcolor.TabIndex = 15;
            this.dds_textcolor.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.etc22_DrawItem);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 153);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(57, 12);
            this.label1.TabIndex = 14;
            this.label1.Text = "문자 색상";
            // 
            // dds_textheight
            // 
            this.dds_textheight.Location = new System.Drawing.Point(112, 189);
            this.dds_textheight.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.dds_textheight.Name = "dds_textheight";
            this.dds_textheight.Size = new System.Drawing.Size(158, 21);
            this.dds_textheight.TabIndex = 7;
            this.dds_textheight.Text = "2.7";
            // 
            // label33
            // 
            this.label33.AutoSize = true;
            this.label33.Location = new System.Drawing.Point(19, 193);
            this.label33.Name = "label33";
            this.label33.Size = new System.Drawing.Size(57, 12);
            this.label33.TabIndex = 3;
            this.label33.Text = "문자 크기";
            // 
            // label36
            // 
            this.label36.AutoSize = true;
            this.label36.Location = new System.Drawing.Point(19, 113);
            this.label36.Name = "label36";
            this.label36.Size = new System.Drawing.Size(65, 12);
            this.label36.TabIndex = 0;
            this.label36.Text = "기준선간격";
            // 
            // btnBlock
            // 
            this.btnBlock.Location = new System.Drawing.Point(20, 358);
            this.btnBlock.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnBlock.Name = "btnBlock";
            this.btnBlock.Size = new System.Drawing.Size(148, 31);
            this.btnBlock.TabIndex = 24;
            this.btnBlock.Text = "블럭축적선택";
            this.btnBlock.UseVisualStyleBackColor = true;
            this.btnBlock.Visible = false;
            this.btnBlock.Click += new System.EventHandler(this.btnBlock_Click);
            // 
            // rb2
            // 
            this.rb2.AutoSize = true;
            this.rb2.Location = new System.Drawing.Point(97, 367);
            this.rb2.Name = "rb2";
            this.rb2.Size = new System.Drawing.Size(71, 16);
            this.rb2.TabIndex = 1;
            this.rb2.Text = "축적선택";
            this.rb2.UseVisualStyleBackColor = true;
            this.rb2.Visible = false;
            // 
            // rb1
            // 
            this.rb1.AutoSize = true;
            this.rb1.Checked = true;
            this.rb1.Location = new System.Drawing.Point(20, 367);
            this.rb1.Name = "rb1";
            this.rb1.Size = new System.Drawing.Size(71, 16);
            this.rb1.TabIndex = 0;
            this.rb1.TabStop = true;
            this.rb1.Text = "축적입력";
            this.rb1.UseVisualStyleBackColor = true;
            this.rb1.Visible = false;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(363, 358);
            this.btnOk.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(109, 31);
            this.btnOk.TabIndex = 21;
            this.btnOk.Text = "확인";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(513, 358);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(109, 31);
            this.btnCancel.TabIndex = 22;
            this.btnCancel.Text = "취소";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click_1);
            // 
            // FormSDS
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(632, 402);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.tabSteps);
            this.Controls.Add(this.btnBlock);
            this.Controls.Add(this.rb1);
            this.Controls.Add(this.rb2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "FormSDS";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ALNONO CAD SDS";
            this.Load += new System.EventHandler(this.FormDDS_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormDDS_KeyDown);
            this.tabSteps.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.dds_gr.ResumeLayout(false);
            this.dds_gr.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
    
    
}
