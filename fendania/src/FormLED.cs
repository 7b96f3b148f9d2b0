/*
 * Shows a dialog in the running GrxCAD session for choosing an LED block drawing and editing its
 * leader-text settings, and stores those settings in optutil.ini. On load it takes the active
 * document and fills the list view with thumbnails of the .dwg files in DWGPath\led\. It then
 * reads the saved values into the controls, fills the color combo with indexes 1 to 255, and fills
 * the text-style combo from the drawing. Clicking a thumbnail puts that file's name in the block
 * box. OK writes the values back to the ini file and closes with DialogResult.OK; Cancel and
 * Escape close without writing anything.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GrxCAD.DatabaseServices;
using System.IO;
using GrxCAD.EditorInput;
using GrxCAD.Runtime;
using GrxCAD.ApplicationServices;
using Microsoft.WindowsAPICodePack.Shell;
using GrxCAD.Windows;
using GrxCAD.Colors;
using GrxCAD.Geometry;

namespace fendania
{
    public class FormLED : Form
    {
        public string paramtype { set; get; }
        public string ReturnValue1 { get; set; }
        public string ReturnValue2 { get; set; }
        GrxCAD.ApplicationServices.Document doc;
        GrxCAD.DatabaseServices.Database db;
        GrxCAD.EditorInput.Editor ed;

        public List<string> listlse = new List<string>();
        public List<ObjectId> listlse_object = new List<ObjectId>();
        public List<string> listlwe = new List<string>();
        public List<LineWeight> listlwe_object = new List<LineWeight>();

        public string PROJECT_CD = "0";
        public string CODE_TYPE = "0";

        public string selectfile = "0";
        /// <summary>
        /// This field is separate from the local variable of the same name in getTextStyles.
        /// </summary>
        public int index = -1;
        public string dds_dimstyle_ = "";
        public string dds_textstyle_ = "";
        /// <summary>
        /// Holds the position of the list-view item that last had focus, or -1 if none has.
        /// </summary>
        int indexnum = -1;

        private System.ComponentModel.IContainer components;

        private TabControl tabSteps;

        private Button btnOk;
        private TabPage tabPage4;
        private GroupBox dds_gr;
        private TextBox dds_textheight;
        private Label label33;
        private Label label36;
        private ComboBox dds_textstyle;

        private GroupBox groupBox1;

        private TextBox dds_sacle;
        private Label label2;
        private ComboBox dds_textcolor;
        private Label label1;
        private ComboBox dds_block;
        private TextBox dds_gap1;
        private TextBox dds_dec;
        private Label label5;
        private Label label4;
        private Button btnCancel;
        private ListView listView1;
        private GroupBox groupBox2;
        private RadioButton rA3;
        private RadioButton rA1;

        public FormLED()
        {
            InitializeComponent();
        }
        private void FormLED_Load(object sender, EventArgs e)
        {
            // db and ed are only set here, so getTextStyles gives correct results only after Load
            // has run.
            doc = GrxCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            db = doc.Database;
            ed = doc.Editor;

            List<string> list = new List<string>();
            list.Clear();
            list = Util.Get_FileList_ByFolder(dbconn.DWGPath + "led\\", "dwg");
            PopulateThumbnails(list, listView1);

            this.Hide();
            this.Show();
            // Runs before getTextStyles because it fills dds_textstyle_, which getTextStyles
            // matches against. It also sets dds_textcolor.Text before that combo has any items.
            GetVariable();


            OnCreateControl("TEXT");

            // Sets the color again now that OnCreateControl has filled the items, because the
            // DropDownList combo had nothing to select when GetVariable ran.
            dds_textcolor.Text = Util.read_ini("FormLED", "dds_textcolor", "3", 132, dbconn.ExePath + "optutil.ini").ToString();

            getTextStyles("TEXT");

            this.ActiveControl = btnOk;
            btnOk.Focus();
        }
        public void GetVariable()
        {

            dds_dec.Text = Util.read_ini("FormLED", "dds_dec", "0", 132, dbconn.ExePath + "optutil.ini").ToString();
            dds_dimstyle_ = Util.read_ini("FormLED", "dds_dimstyle", "0", 132, dbconn.ExePath + "optutil.ini").ToString();
            dds_textstyle.Text = Util.read_ini("FormLED", "dds_textstyle", "standard", 132, dbconn.ExePath + "optutil.ini").ToString();
            dds_textstyle_ = Util.read_ini("FormLED", "dds_textstyle", "standard", 132, dbconn.ExePath + "optutil.ini").ToString();
            dds_gap1.Text = Util.read_ini("FormLED", "dds_gap1", "9", 132, dbconn.ExePath + "optutil.ini").ToString();
            dds_textcolor.Text = Util.read_ini("FormLED", "dds_textcolor", "3", 132, dbconn.ExePath + "optutil.ini").ToString();
            dds_textheight.Text = Util.read_ini("FormLED", "dds_textheight", "3", 132, dbconn.ExePath + "optutil.ini").ToString();
            dds_block.Text = Util.read_ini("FormLED", "dds_block", "Lled", 132, dbconn.ExePath + "optutil.ini").ToString();

            // The paper size below overrides this value. Note that the paper size is read from the
            // FormDDS section, not FormLED.
            dds_sacle.Text = GrxCAD.ApplicationServices.Application.GetSystemVariable("LTSCALE")?.ToString() ?? "";

            if (Util.read_ini("FormDDS", "dds_paper", "A1", 132, dbconn.ExePath + "optutil.ini").ToString().Equals("A3"))
            {
                // For A3 the shown scale is twice LTSCALE. For example, LTSCALE 50 shows as 100.
                // The cast assumes LTSCALE comes back as a double.
                dds_sacle.Text = ((double)GrxCAD.ApplicationServices.Application.GetSystemVariable("LTSCALE") * 2).ToString();
                rA3.Checked = true;
            }
            else
            {
                rA1.Checked = true;
            }

        }
        private void OnCreateControl(string param_)
        {
            if (param_.Equals("TEXT"))
            {
                Database dwg = GrxCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;

                dds_textcolor.Items.Clear();

                // Fills the list with color indexes 1 through 255, so index 0 and 256 are never
                // offered.
                for (short i = 1; i < 256; i++)
                {
                    dds_textcolor.Items.Add(new AcColorComboBox.ColorItem(i, AcColorComboBox.ColorOf(i)));
                }
            }
        }
        private void etc22_DrawItem(object sender, DrawItemEventArgs e)
        {
            Graphics g = e.Graphics;
            Rectangle r = e.Bounds;

            if (e.Index >= 0)
            {

                e.DrawBackground();
                e.DrawFocusRectangle();

                // Sets up the color swatch: the item bounds shrunk by 1 pixel on each side, cut to
                // 20 pixels wide, and moved 1 pixel right.
                Rectangle r2 = e.Bounds;
                r2.Inflate(-1, -1);
                r2.Width = 20;
                r2.Offset(1, 0);

                if (this.tabSteps.SelectedIndex == 0)
                {
                    // Always reads the item from dds_textcolor, whichever combo raised the event.
                    AcColorComboBox.ColorItem item = (AcColorComboBox.ColorItem)this.dds_textcolor.Items[e.Index];
                    using (SolidBrush fill = new SolidBrush(item.Color), fore = new SolidBrush(e.ForeColor))
                    {
                        e.Graphics.FillRectangle(fill, r2);
                        e.Graphics.DrawRectangle(Pens.Black, r2);
                        // Draws the item text 4 pixels past the swatch. For a row starting at X=0,
                        // that is X=24.
                        e.Graphics.DrawString(item.ToString(), e.Font, fore, e.Bounds.X + r2.Width + 4, e.Bounds.Y);
                    }
                }
            }
        }
        public void getTextStyles(string DIV1)
        {
            List<string> list = Util.TextStyleToList(db);

            if (DIV1.Equals("TEXT"))
            {
                int index = -1;
                dds_textstyle.Items.Clear();
                for (int i = 0; i < list.Count; i++)
                {
                    dds_textstyle.Items.Add(list[i]);
                    // If a style name appears more than once, the last match wins.
                    if (list[i].Equals(dds_textstyle_))
                    {
                        index = i;
                    }
                }
                if (index >= 0)
                {
                    dds_textstyle.SelectedIndex = index;
                }
                else
                {
                    // If the saved style is not in the drawing, the first style is selected. This
                    // assumes the drawing has at least one text style, since index 0 on an empty
                    // combo throws.
                    dds_textstyle.SelectedIndex = 0;
                }
            }
        }
        private void btnOk_Click(object sender, EventArgs e)
        {
            Util.add_ini("FormLED", "dds_dec", dds_dec.Text, dbconn.ExePath + "optutil.ini");
            Util.add_ini("FormLED", "dds_textstyle", dds_textstyle.Text, dbconn.ExePath + "optutil.ini");
            Util.add_ini("FormLED", "dds_textcolor", dds_textcolor.Text, dbconn.ExePath + "optutil.ini");
            Util.add_ini("FormLED", "dds_textheight", dds_textheight.Text, dbconn.ExePath + "optutil.ini");
            Util.add_ini("FormLED", "dds_gap1", dds_gap1.Text, dbconn.ExePath + "optutil.ini");
            Util.add_ini("FormLED", "dds_block", dds_block.Text, dbconn.ExePath + "optutil.ini");

            // The scale and paper size go to the FormDDS section, so they are shared with whatever
            // reads that section.
            Util.add_ini("FormDDS", "dds_sacle", dds_sacle.Text, dbconn.ExePath + "optutil.ini");
            // The two radio buttons share groupBox2, so only one of them is checked and only one
            // paper value is written.
            if (rA1.Checked)
            {
                Util.add_ini("FormDDS", "dds_paper", "A1", dbconn.ExePath + "optutil.ini");
            }
            if (rA3.Checked)
            {
                Util.add_ini("FormDDS", "dds_paper", "A3", dbconn.ExePath + "optutil.ini");
            }
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }
        private void btnBlock_Click(object sender, EventArgs e)
        {
        }
        private void FormLED_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in InitializeComponent, so Escape reaches this handler even when a
            // child control has focus. Nothing is written to the ini file.
            if (e.KeyValue == (int)Keys.Escape)
            {//esc
                Close();
            }
        }

        /// <summary>
        /// The Cancel button's Click event is wired to this handler.
        /// </summary>
        private void btnCancel_Click_1(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }
        private void PopulateThumbnails(List<string> queryResults, ListView listView1_)
        {
            listView1_.Items.Clear();
            ImageList mediumImageList = new ImageList();
            // Add the thumbnails to the image list.
            mediumImageList.Images.Clear();
            mediumImageList.ImageSize = new Size(60, 60);
            int i = 0;
            foreach (string queryResult in queryResults)
            {

                // Gets the shell thumbnail of the drawing file. It is used only when no matching
                // .png file exists next to the drawing.
                ShellThumbnail ThumbnailLarge = ShellFile.FromFilePath(queryResult).Thumbnail;

                Image img = ThumbnailLarge.Bitmap;

                PictureBox pb = new PictureBox
                {
                    Image = img,
                    Dock = DockStyle.Fill
                };
                // Replace is case-sensitive and changes every ".dwg" in the path. For example,
                // "x.DWG" would not become a .png path.
                String imgpath_ = queryResult.Replace(".dwg", ".png");
                if (System.IO.File.Exists(imgpath_))
                {
                    using (System.Drawing.Image png = System.Drawing.Image.FromFile(imgpath_))
                    {
                        // Copies the image into a new Bitmap so the using block can dispose the
                        // loaded image. This releases the lock that Image.FromFile keeps on the
                        // file.
                        mediumImageList.Images.Add(new Bitmap(png));
                    }
                }
                else
                {
                    mediumImageList.Images.Add(pb.Image);
                }
                string fileName = Path.GetFileNameWithoutExtension(queryResult);
                ListViewItem listViewItem = new ListViewItem(fileName);

                // Each pass adds exactly one image, so counter i stays equal to that image's
                // position in the list.
                listViewItem.ImageIndex = i;
                listViewItem.Text = fileName.ToString(); // 또는 Tag로 해도됨...
                // The tooltip keeps the bare file name, which the selection handler uses to
                // rebuild the .dwg path.
                listViewItem.ToolTipText = fileName;
                listView1_.Items.Add(listViewItem);
                i++;
            }

            listView1_.View = System.Windows.Forms.View.LargeIcon;
            listView1_.LargeImageList = mediumImageList;
        }
        private void listView1_SelectedIndexChanged(object sender, EventArgs e)
        {


            int tasnum = listView1.Items.Count;


            String gpath = dbconn.DWGPath + "led\\";

            // Checks FocusedItem for null because selection-changed events can fire when there is
            // no focused item.
            if (listView1.FocusedItem != null)
            {
                indexnum = listView1.FocusedItem.Index;
                String value = listView1.Items[indexnum].SubItems[0].Text;
                String tooltip = listView1.Items[indexnum].ToolTipText;
                // gpath already ends in a separator, so this gives two in a row. For example,
                // DWGPath + "led\\" + "\\" + "Lled" + ".dwg".
                selectfile = gpath + "\\" + tooltip + ".dwg";

                // The block box changes only if the file exists, so a name whose file has been
                // removed leaves the previous value.
                if (System.IO.File.Exists(selectfile))
                {
                    string fileName = Path.GetFileNameWithoutExtension(selectfile);
                    dds_block.Text = fileName;
                }
            }
        }

        /// <summary>
        /// Disposes the designer component container, if there is one, before the base Form
        /// dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out one LED tab that holds the leader-text group and the scale group, with the OK
        /// and Cancel buttons below it. The block combo is disabled, so the list view and the ini
        /// value are the only ways its text changes. The decimal-places field, the color combo and
        /// their labels are hidden. GetVariable replaces the default texts set here on Load.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLED));
            this.tabSteps = new System.Windows.Forms.TabControl();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rA3 = new System.Windows.Forms.RadioButton();
            this.rA1 = new System.Windows.Forms.RadioButton();
            this.listView1 = new System.Windows.Forms.ListView();
            this.dds_sacle = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.dds_block = new System.Windows.Forms.ComboBox();
            this.dds_gr = new System.Windows.Forms.GroupBox();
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
            this.tabSteps.Size = new System.Drawing.Size(658, 271);
            this.tabSteps.TabIndex = 19;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.groupBox1);
            this.tabPage4.Controls.Add(this.dds_gr);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage4.Size = new System.Drawing.Size(650, 245);
            this.tabPage4.TabIndex = 5;
            this.tabPage4.Text = "LED";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.groupBox2);
            this.groupBox1.Controls.Add(this.listView1);
            this.groupBox1.Controls.Add(this.dds_sacle);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.dds_block);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(295, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(352, 239);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "축적";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.rA3);
            this.groupBox2.Controls.Add(this.rA1);
            this.groupBox2.Location = new System.Drawing.Point(6, 12);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(124, 45);
            this.groupBox2.TabIndex = 32;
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
            this.listView1.Location = new System.Drawing.Point(3, 64);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(346, 172);
            this.listView1.TabIndex = 28;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.SelectedIndexChanged += new System.EventHandler(this.listView1_SelectedIndexChanged);
            // 
            // dds_sacle
            // 
            this.dds_sacle.Location = new System.Drawing.Point(215, 14);
            this.dds_sacle.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.dds_sacle.Name = "dds_sacle";
            this.dds_sacle.Size = new System.Drawing.Size(89, 21);
            this.dds_sacle.TabIndex = 17;
            this.dds_sacle.Text = "100";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(136, 17);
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
            this.dds_block.Location = new System.Drawing.Point(215, 39);
            this.dds_block.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.dds_block.MaximumSize = new System.Drawing.Size(176, 0);
            this.dds_block.Name = "dds_block";
            this.dds_block.Size = new System.Drawing.Size(89, 20);
            this.dds_block.TabIndex = 13;
            this.dds_block.Text = "Lled";
            // 
            // dds_gr
            // 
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
            this.dds_gr.Size = new System.Drawing.Size(292, 239);
            this.dds_gr.TabIndex = 3;
            this.dds_gr.TabStop = false;
            this.dds_gr.Text = "지시선";
            // 
            // dds_dec
            // 
            this.dds_dec.Location = new System.Drawing.Point(112, 71);
            this.dds_dec.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.dds_dec.Name = "dds_dec";
            this.dds_dec.Size = new System.Drawing.Size(158, 21);
            this.dds_dec.TabIndex = 20;
            this.dds_dec.Text = "9";
            this.dds_dec.Visible = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(19, 73);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 19;
            this.label5.Text = "소숫점이하";
            this.label5.Visible = false;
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
            this.dds_gap1.Text = "5";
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
            this.dds_textcolor.Visible = false;
            this.dds_textcolor.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.etc22_DrawItem);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(19, 153);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(69, 12);
            this.label1.TabIndex = 14;
            this.label1.Text = "문자 레이어";
            this.label1.Visible = false;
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
            this.label36.Size = new System.Drawing.Size(53, 12);
            this.label36.TabIndex = 0;
            this.label36.Text = "고정길이";
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(359, 275);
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
            this.btnCancel.Location = new System.Drawing.Point(542, 275);
            this.btnCancel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(109, 31);
            this.btnCancel.TabIndex = 22;
            this.btnCancel.Text = "취소";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click_1);
            // 
            // FormLED
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(658, 312);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.tabSteps);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.Name = "FormLED";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ALNONO CAD LED";
            this.Load += new System.EventHandler(this.FormLED_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormLED_KeyDown);
            this.tabSteps.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.dds_gr.ResumeLayout(false);
            this.dds_gr.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
