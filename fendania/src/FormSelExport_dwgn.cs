/*
 * Collects the settings for splitting a drawing into separate DWG files and returns them to the
 * caller as one semicolon-separated string. Three radio buttons choose how the output files are
 * named, and each one shows its own tab page of inputs. The tab headers are hidden, so the radio
 * buttons are the only way to change pages. On load the form fills its fields from Configinput.ini
 * and the current file name. On OK it checks the chosen mode's folder, writes the settings used
 * back to the ini, builds ReturnValue1 and closes with DialogResult.OK.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using Microsoft.WindowsAPICodePack.Dialogs;

namespace fendania
{
    /// <summary>
    /// Modal dialog whose only outputs are ReturnValue1 and DialogResult.
    /// </summary>
    public class FormSelExport_dwgn : System.Windows.Forms.Form
    {
        private IContainer components;
        private Button btnCancel;
        private Button btnOk;
        private CheckBox cno;
        private Button button1;
        private GroupBox groupBox1;
        private RadioButton rb2;
        private RadioButton rb1;
        private TabControl tc;
        private TabPage tabPage1;
        private Panel panel1;
        /// <summary>
        /// Starting file name for the name plus sequence mode, prefilled on load from the current
        /// file name.
        /// </summary>
        private TextBox eFile;
        private Label label6;
        /// <summary>
        /// Starting sequence number for the name plus sequence mode. OK accepts it only if it
        /// parses as a 64-bit integer, so "12" passes and "A-1" is rejected.
        /// </summary>
        private TextBox eno;
        private Label lfile2;
        private Button btnFile;
        private TextBox eFolder;
        private Label label4;
        private TabPage tabPage2;
        private Panel panel2;
        private ComboBox eLayer2;
        private Label llayer1;
        /// <summary>
        /// eLayer1 and eLayer2 are the layer lists for the layer mode, filled on load and saved as
        /// layer1 and layer2 when OK runs in that mode.
        /// </summary>
        private ComboBox eLayer1;
        private Label llayer2;
        private Button btnFile2;
        private TextBox eFolder_2;
        private Label label7;
        private TextBox eno_2;
        private Label label5;
        private Panel panel_TOP;
        private CheckBox cZoom;
        private RichTextBox richTextBox1;
        private RichTextBox richTextBox2;
        private RadioButton rb3;
        private TabPage tabPage3;
        private Panel panel3;
        private RichTextBox richTextBox3;
        private TextBox eno_3;
        private Label label1;
        private ComboBox comboBox1;
        private Label label2;
        private ComboBox comboBox2;
        private Label label3;
        private Button btnFile3;
        private TextBox eFolder_3;
        private Label label8;

        public string paramtag
        {
            get;
            set;
        }

        public string paramtype
        {
            get;
            set;
        }

        /// <summary>
        /// Set only by btnOk_Click, as twelve semicolon-separated fields: t8, three zeros, folder,
        /// file name or "0", start number, file mode, zoom flag, two layer names and a final "0".
        /// </summary>
        public string ReturnValue1
        {
            get;
            set;
        }

        public string ReturnValue2
        {
            get;
            set;
        }

        /// <summary>
        /// Drawing helper, used here only to fill the two layer lists on load.
        /// </summary>
        private Draw draw = new Draw();

        public FormSelExport_dwgn()
        {
            InitializeComponent();
        }

        private void FormSelExport_dwgn_Load(object sender, EventArgs e)
        {            
            eFile.Text = UtilP.GetFileName_Current("name");            
            
            // Both lists come from the same call with the same first argument, so either list
            // offers the same set of layers.
            draw.getLayers("ALNONO", eLayer1);
            draw.getLayers("ALNONO", eLayer2);

            eLayer1.Text = "ALNONO 도면명";
            eLayer2.Text = "ALNONO 도면번호";

            // The third argument is the fallback value, so a missing key leaves the folder box
            // empty in place of the designer's default path.
            eFolder.Text = Util.read_ini("DWG", "folder", "", 132, dbconn.ExePath + "Configinput.ini");
            eFolder_2.Text = Util.read_ini("DWG", "folder2", "", 132, dbconn.ExePath + "Configinput.ini");
            eFolder_3.Text = Util.read_ini("DWG", "folder3", "", 132, dbconn.ExePath + "Configinput.ini");

            // These ini reads replace the layer texts set just above; a missing key keeps them.
            eLayer1.Text = Util.read_ini("DWG", "layer1", eLayer1.Text, 132, dbconn.ExePath + "Configinput.ini");
            eLayer2.Text = Util.read_ini("DWG", "layer2", eLayer2.Text, 132, dbconn.ExePath + "Configinput.ini");

            // Flat buttons with a fixed item height of one pixel hide the tab headers, so pages
            // change only through the radio button handlers.
            tc.Appearance = TabAppearance.FlatButtons;
            tc.ItemSize = new Size(0, 1);
            tc.SizeMode = TabSizeMode.Fixed;

            // rb1 is checked at design time, so its page is shown first. Focusing OK lets Enter
            // accept the loaded settings at once.
            rb1_display();
            this.ActiveControl = btnOk;
            btnOk.Focus();
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string t0, t1;            
            t0 = "1";
            t1 = "0";

            string fileMode = "0";
            string zoom;

            if (cZoom.Checked)
                zoom = "1";
            else
                zoom = "0";


            string layer1 = eLayer1.Text;
            string layer2 = eLayer2.Text;

            // t8 is built before the branches reassign fileMode, so it is "1_0_0" whichever mode
            // is chosen.
            string t8 = t0 + "_" + t1 + "_" + fileMode;

            // Each branch checks that its folder exists before creating or saving it. A failed
            // check shows a message and returns, which leaves the dialog open and writes nothing
            // to the ini.
            if (rb1.Checked == true)
            {
                if (!Directory.Exists(eFolder.Text))
                {
                    Util.InfoMsg("", "폴더를 다시 선택 바랍니다.");
                    return;
                }
                long n;
                if (!(Int64.TryParse(eno.Text, out n)))
                {
                    Util.InfoMsg("", "순번을 숫자로 선택 바랍니다.");
                    return;
                }
                
                
                Util.CreateDirM(eFolder.Text);
                Util.add_ini("DWG", "folder", eFolder.Text, dbconn.ExePath + "Configinput.ini");

                // Name mode sends empty layers and file mode "1". For example, folder C:\1, file
                // "abc", start 1 and zoom off give "1_0_0;0;0;0;C:\1;abc;1;1;0;;;0".
                layer1 = "";
                layer2 = "";
                fileMode = "1";
                
                ReturnValue1 = t8 + ";" + "0;0;0;" + eFolder.Text + ";" + eFile.Text + ";" + eno.Text + ";" + fileMode + ";" + zoom + ";" + layer1 + ";" + layer2 + ";" + "0";
            }
            else if (rb2.Checked == true)
            {
                if (!Directory.Exists(eFolder_2.Text))
                {
                    Util.InfoMsg("", "폴더를 다시 선택 바랍니다.");
                    return;
                }


                Util.CreateDirM(eFolder_2.Text);
                Util.add_ini("DWG", "folder2", eFolder_2.Text, dbconn.ExePath + "Configinput.ini");
                // Only this mode saves the layer choices, so the next load reads them back over
                // the default layer texts.
                Util.add_ini("DWG", "layer1", layer1, dbconn.ExePath + "Configinput.ini");
                Util.add_ini("DWG", "layer2", layer2, dbconn.ExePath + "Configinput.ini");

                fileMode = "0";
                
                // The file-name field is a literal "0" here. The start number is passed as typed
                // with no numeric check, because prefixes such as "A-" are valid in this mode.
                ReturnValue1 = t8 + ";" + "0;0;0;" + eFolder_2.Text + ";0;" + eno_2.Text + ";" + fileMode + ";" + zoom + ";" + layer1 + ";" + layer2 + ";" + "0";
            }
            else if (rb3.Checked == true)
            {
                if (!Directory.Exists(eFolder_3.Text))
                {
                    Util.InfoMsg("", "폴더를 다시 선택 바랍니다.");
                    return;
                }


                Util.CreateDirM(eFolder_3.Text);
                Util.add_ini("DWG", "folder3", eFolder_3.Text, dbconn.ExePath + "Configinput.ini");

                fileMode = "2";


                // Auto mode sends file mode "2" and still passes the current texts of the layer
                // lists, even though its page shows no layer inputs.
                ReturnValue1 = t8 + ";" + "0;0;0;" + eFolder_3.Text + ";0;" + eno_3.Text + ";" + fileMode + ";" + zoom + ";" + layer1 + ";" + layer2 + ";" + "0";
            }

            // Setting DialogResult before Close tells the caller to read ReturnValue1. Cancel and
            // Escape both end with a result other than OK.
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>
        /// Folder picker for the name mode. When a folder is picked, its path replaces the text and
        /// the folder is created at once; if the picker is cancelled, the text stays as it was.
        /// </summary>
        private void btnFile_Click(object sender, EventArgs e)
        {
            CommonOpenFileDialog of = new CommonOpenFileDialog();

            of.InitialDirectory = eFolder.Text;
            of.IsFolderPicker = true;
            if (of.ShowDialog() == CommonFileDialogResult.Ok)
            {
                eFolder.Text = of.FileName;
                Util.CreateDirM(eFolder.Text);
            }            
        }

        private void cStd_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void btnClosePDF_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// CheckedChanged fires both when rb1 is checked and when it is unchecked, so rb1_display
        /// runs on either change.
        /// </summary>
        private void rb1_CheckedChanged(object sender, EventArgs e)
        {
            rb1_display();
        }

        /// <summary>
        /// Removes all three pages and adds back one, so tc holds only the current mode's page and
        /// index 0 points at it. Removing a page that is not present has no effect, so the removal
        /// order does not matter.
        /// </summary>
        private void rb1_display()
        {
            cno.Checked = true;

            tc.SelectedIndex = 0;
            tc.TabPages.Remove(tabPage1);
            tc.TabPages.Remove(tabPage2);
            tc.TabPages.Remove(tabPage3);
            
            tc.TabPages.Add(tabPage1);


            richTextBox1.Clear();
            richTextBox1.AppendText("  1. 시작파일명 및 시작도면번호를기입\n");
            richTextBox1.AppendText("  2. 확인버튼 클릭\n");
            richTextBox1.AppendText("  3. 도면폼 선택\n");
            richTextBox1.AppendText("  4. DWG 분리 범위 선택(Window영역으로 선택됨)\n");
            richTextBox1.AppendText("     (예시 : 시작파일명+시작도면번호.DWG)");
        }

        /// <summary>
        /// Same page swap as rb1_display, but for the layer mode, and it also clears cno. Like the
        /// other handlers it runs on both checking and unchecking.
        /// </summary>
        private void rb2_CheckedChanged(object sender, EventArgs e)
        {
            cno.Checked = false;

            tc.SelectedIndex = 0;
            tc.TabPages.Remove(tabPage1);
            tc.TabPages.Remove(tabPage2);
            tc.TabPages.Remove(tabPage3);

            tc.TabPages.Add(tabPage2);

            richTextBox2.Clear();
            richTextBox2.AppendText("  1. 출력폴더/도면명 및 도면번호 레이어선택을 하세요\n");
            richTextBox2.AppendText("  2. 시작도면번호를 기입하세요. (예 : A-, S-, E-, M-, MF-, EF-, C- 등)\n");
            richTextBox2.AppendText("     (예시 : 시작도면번호+도면번호+도면명.DWG 로서 A-001 배치도.DWG)\n");
            richTextBox2.AppendText("  3. 확인버튼 클릭\n");
            richTextBox2.AppendText("  4. 도면폼 선택\n");
            richTextBox2.AppendText("  5. DWG 분리 범위 선택(Window영역으로 선택됨)");
        }

        /// <summary>
        /// Same page swap for the auto mode, showing tabPage3 and its instructions.
        /// </summary>
        private void rb3_CheckedChanged(object sender, EventArgs e)
        {
            cno.Checked = false;

            tc.SelectedIndex = 0;
            tc.TabPages.Remove(tabPage1);
            tc.TabPages.Remove(tabPage2);
            tc.TabPages.Remove(tabPage3);

            tc.TabPages.Add(tabPage3);

            richTextBox3.Clear();
            richTextBox3.AppendText("  1. 출력 폴더선택.\n");
            richTextBox3.AppendText("  2. 도면폼 선택 후 엔터\n");
            richTextBox3.AppendText("  3. 도면번호 Window영역으로 선택\n");
            richTextBox3.AppendText("  4. 도면명 Window영역으로 선택.\n");
            richTextBox3.AppendText("  5. 출력 영역 선택\n");
        }


        private void tc_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
        }

        private void btnRefreshPaper_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Same picker as btnFile_Click, but for the layer mode's folder box.
        /// </summary>
        private void btnFile2_Click(object sender, EventArgs e)
        {
            CommonOpenFileDialog of = new CommonOpenFileDialog();

            of.InitialDirectory = eFolder_2.Text;
            of.IsFolderPicker = true;
            if (of.ShowDialog() == CommonFileDialogResult.Ok)
            {
                eFolder_2.Text = of.FileName;
                Util.CreateDirM(eFolder_2.Text);
            }
        }

        private void btnRefresh_Click_1(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// KeyPreview is set, so Escape reaches the form from any focused control. Calling Close on
        /// a modal dialog without setting a result ends it with Cancel.
        /// </summary>
        private void FormSelExport_dwgn_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Escape)
                Close();
        }

        /// <summary>
        /// Same picker as btnFile_Click, but for the auto mode's folder box.
        /// </summary>
        private void btnFile3_Click(object sender, EventArgs e)
        {
            CommonOpenFileDialog of = new CommonOpenFileDialog();

            of.InitialDirectory = eFolder_3.Text;
            of.IsFolderPicker = true;
            if (of.ShowDialog() == CommonFileDialogResult.Ok)
            {
                eFolder_3.Text = of.FileName;
                Util.CreateDirM(eFolder_3.Text);
            }
        }

        private void button1_Click(object sender, EventArgs e)
        {
            Help.fileread_server_tag("DWG분리");
        }

        /// <summary>
        /// Disposes the designer component container along with the form.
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
        /// Builds and lays out the controls. rb1 starts checked, cno and cZoom start hidden, and
        /// the layer and number inputs on tabPage3 are hidden, so only the folder picker is visible
        /// there.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FormSelExport_dwgn));
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.cno = new CheckBox();
            this.button1 = new Button();
            this.groupBox1 = new GroupBox();
            this.rb3 = new RadioButton();
            this.rb2 = new RadioButton();
            this.rb1 = new RadioButton();
            this.tc = new TabControl();
            this.tabPage1 = new TabPage();
            this.panel1 = new Panel();
            this.richTextBox1 = new RichTextBox();
            this.eFile = new TextBox();
            this.label6 = new Label();
            this.eno = new TextBox();
            this.lfile2 = new Label();
            this.btnFile = new Button();
            this.eFolder = new TextBox();
            this.label4 = new Label();
            this.tabPage2 = new TabPage();
            this.panel2 = new Panel();
            this.richTextBox2 = new RichTextBox();
            this.eno_2 = new TextBox();
            this.label5 = new Label();
            this.eLayer2 = new ComboBox();
            this.llayer1 = new Label();
            this.eLayer1 = new ComboBox();
            this.llayer2 = new Label();
            this.btnFile2 = new Button();
            this.eFolder_2 = new TextBox();
            this.label7 = new Label();
            this.tabPage3 = new TabPage();
            this.panel3 = new Panel();
            this.richTextBox3 = new RichTextBox();
            this.eno_3 = new TextBox();
            this.label1 = new Label();
            this.comboBox1 = new ComboBox();
            this.label2 = new Label();
            this.comboBox2 = new ComboBox();
            this.label3 = new Label();
            this.btnFile3 = new Button();
            this.eFolder_3 = new TextBox();
            this.label8 = new Label();
            this.panel_TOP = new Panel();
            this.cZoom = new CheckBox();
            this.groupBox1.SuspendLayout();
            this.tc.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel_TOP.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(420, 402);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 47;
            this.btnCancel.Text = "취소";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(298, 402);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 46;
            this.btnOk.Text = "확인";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // cno
            // 
            this.cno.AutoSize = true;
            this.cno.Checked = true;
            this.cno.CheckState = CheckState.Checked;
            this.cno.Location = new Point(12, 402);
            this.cno.Name = "cno";
            this.cno.Size = new Size(72, 16);
            this.cno.TabIndex = 63;
            this.cno.Text = "순번으로";
            this.cno.UseVisualStyleBackColor = true;
            this.cno.Visible = false;
            // 
            // button1
            // 
            this.button1.Location = new Point(176, 402);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 65;
            this.button1.Text = "도움말";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.rb3);
            this.groupBox1.Controls.Add(this.rb2);
            this.groupBox1.Controls.Add(this.rb1);
            this.groupBox1.Location = new Point(8, 9);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(406, 52);
            this.groupBox1.TabIndex = 82;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "파일명 만드는 방법";
            // 
            // rb3
            // 
            this.rb3.AutoSize = true;
            this.rb3.Location = new Point(315, 19);
            this.rb3.Name = "rb3";
            this.rb3.Size = new Size(71, 16);
            this.rb3.TabIndex = 2;
            this.rb3.Text = "자동인식";
            this.rb3.UseVisualStyleBackColor = true;
            this.rb3.CheckedChanged += new EventHandler(this.rb3_CheckedChanged);
            // 
            // rb2
            // 
            this.rb2.AutoSize = true;
            this.rb2.Location = new Point(116, 19);
            this.rb2.Name = "rb2";
            this.rb2.Size = new Size(185, 16);
            this.rb2.TabIndex = 1;
            this.rb2.Text = "도면명레이어+도면번호레이어";
            this.rb2.UseVisualStyleBackColor = true;
            this.rb2.CheckedChanged += new EventHandler(this.rb2_CheckedChanged);
            // 
            // rb1
            // 
            this.rb1.AutoSize = true;
            this.rb1.Checked = true;
            this.rb1.Location = new Point(8, 19);
            this.rb1.Name = "rb1";
            this.rb1.Size = new Size(97, 16);
            this.rb1.TabIndex = 0;
            this.rb1.TabStop = true;
            this.rb1.Text = "도면명 + 순번";
            this.rb1.UseVisualStyleBackColor = true;
            this.rb1.CheckedChanged += new EventHandler(this.rb1_CheckedChanged);
            // 
            // tc
            // 
            this.tc.Controls.Add(this.tabPage1);
            this.tc.Controls.Add(this.tabPage2);
            this.tc.Controls.Add(this.tabPage3);
            this.tc.Dock = DockStyle.Top;
            this.tc.Location = new Point(0, 69);
            this.tc.Name = "tc";
            this.tc.SelectedIndex = 0;
            this.tc.Size = new Size(566, 327);
            this.tc.TabIndex = 83;
            this.tc.SelectedIndexChanged += new EventHandler(this.tc_SelectedIndexChanged);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.panel1);
            this.tabPage1.Location = new Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new Padding(3);
            this.tabPage1.Size = new Size(558, 301);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.richTextBox1);
            this.panel1.Controls.Add(this.eFile);
            this.panel1.Controls.Add(this.label6);
            this.panel1.Controls.Add(this.eno);
            this.panel1.Controls.Add(this.lfile2);
            this.panel1.Controls.Add(this.btnFile);
            this.panel1.Controls.Add(this.eFolder);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(552, 295);
            this.panel1.TabIndex = 0;
            // 
            // richTextBox1
            // 
            this.richTextBox1.Dock = DockStyle.Bottom;
            this.richTextBox1.ForeColor = Color.FromArgb(0, 0, 192);
            this.richTextBox1.Location = new Point(0, 213);
            this.richTextBox1.Margin = new Padding(3, 2, 3, 2);
            this.richTextBox1.Name = "richTextBox1";
            this.richTextBox1.Size = new Size(552, 82);
            this.richTextBox1.TabIndex = 108;
            this.richTextBox1.Text = "23ㄱ34534]";
            // 
            // eFile
            // 
            this.eFile.Location = new Point(152, 72);
            this.eFile.Name = "eFile";
            this.eFile.Size = new Size(255, 21);
            this.eFile.TabIndex = 107;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new Point(24, 77);
            this.label6.Name = "label6";
            this.label6.Size = new Size(65, 12);
            this.label6.TabIndex = 106;
            this.label6.Text = "시작파일명";
            // 
            // eno
            // 
            this.eno.Location = new Point(152, 136);
            this.eno.Name = "eno";
            this.eno.Size = new Size(255, 21);
            this.eno.TabIndex = 90;
            this.eno.Text = "1";
            // 
            // lfile2
            // 
            this.lfile2.AutoSize = true;
            this.lfile2.Location = new Point(24, 145);
            this.lfile2.Name = "lfile2";
            this.lfile2.Size = new Size(77, 12);
            this.lfile2.TabIndex = 89;
            this.lfile2.Text = "시작도면번호";
            // 
            // btnFile
            // 
            this.btnFile.Location = new Point(419, 6);
            this.btnFile.Name = "btnFile";
            this.btnFile.Size = new Size(76, 23);
            this.btnFile.TabIndex = 86;
            this.btnFile.Text = "폴더선택";
            this.btnFile.UseVisualStyleBackColor = true;
            this.btnFile.Click += new EventHandler(this.btnFile_Click);
            // 
            // eFolder
            // 
            this.eFolder.Location = new Point(152, 8);
            this.eFolder.Name = "eFolder";
            this.eFolder.Size = new Size(258, 21);
            this.eFolder.TabIndex = 85;
            this.eFolder.Text = "C:\\1";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new Point(24, 9);
            this.label4.Name = "label4";
            this.label4.Size = new Size(53, 12);
            this.label4.TabIndex = 84;
            this.label4.Text = "출력폴더";
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.panel2);
            this.tabPage2.Location = new Point(4, 22);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new Padding(3);
            this.tabPage2.Size = new Size(558, 301);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.richTextBox2);
            this.panel2.Controls.Add(this.eno_2);
            this.panel2.Controls.Add(this.label5);
            this.panel2.Controls.Add(this.eLayer2);
            this.panel2.Controls.Add(this.llayer1);
            this.panel2.Controls.Add(this.eLayer1);
            this.panel2.Controls.Add(this.llayer2);
            this.panel2.Controls.Add(this.btnFile2);
            this.panel2.Controls.Add(this.eFolder_2);
            this.panel2.Controls.Add(this.label7);
            this.panel2.Dock = DockStyle.Fill;
            this.panel2.Location = new Point(3, 3);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(552, 295);
            this.panel2.TabIndex = 0;
            // 
            // richTextBox2
            // 
            this.richTextBox2.Dock = DockStyle.Bottom;
            this.richTextBox2.ForeColor = Color.FromArgb(0, 0, 192);
            this.richTextBox2.Location = new Point(0, 198);
            this.richTextBox2.Margin = new Padding(3, 2, 3, 2);
            this.richTextBox2.Name = "richTextBox2";
            this.richTextBox2.Size = new Size(552, 97);
            this.richTextBox2.TabIndex = 110;
            this.richTextBox2.Text = "23ㄱ34534]";
            // 
            // eno_2
            // 
            this.eno_2.Location = new Point(163, 135);
            this.eno_2.Name = "eno_2";
            this.eno_2.Size = new Size(255, 21);
            this.eno_2.TabIndex = 109;
            this.eno_2.Text = "A";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new Point(24, 141);
            this.label5.Name = "label5";
            this.label5.Size = new Size(77, 12);
            this.label5.TabIndex = 108;
            this.label5.Text = "시작도면번호";
            // 
            // eLayer2
            // 
            this.eLayer2.FormattingEnabled = true;
            this.eLayer2.Location = new Point(163, 93);
            this.eLayer2.Name = "eLayer2";
            this.eLayer2.Size = new Size(255, 20);
            this.eLayer2.TabIndex = 106;
            // 
            // llayer1
            // 
            this.llayer1.AutoSize = true;
            this.llayer1.Location = new Point(24, 53);
            this.llayer1.Name = "llayer1";
            this.llayer1.Size = new Size(105, 12);
            this.llayer1.TabIndex = 107;
            this.llayer1.Text = "도면명 레이어선택";
            // 
            // eLayer1
            // 
            this.eLayer1.FormattingEnabled = true;
            this.eLayer1.Location = new Point(163, 51);
            this.eLayer1.Name = "eLayer1";
            this.eLayer1.Size = new Size(255, 20);
            this.eLayer1.TabIndex = 104;
            // 
            // llayer2
            // 
            this.llayer2.AutoSize = true;
            this.llayer2.Location = new Point(24, 97);
            this.llayer2.Name = "llayer2";
            this.llayer2.Size = new Size(117, 12);
            this.llayer2.TabIndex = 105;
            this.llayer2.Text = "도면번호 레이어선택";
            // 
            // btnFile2
            // 
            this.btnFile2.Location = new Point(436, 8);
            this.btnFile2.Name = "btnFile2";
            this.btnFile2.Size = new Size(76, 23);
            this.btnFile2.TabIndex = 99;
            this.btnFile2.Text = "폴더선택";
            this.btnFile2.UseVisualStyleBackColor = true;
            this.btnFile2.Click += new EventHandler(this.btnFile2_Click);
            // 
            // eFolder_2
            // 
            this.eFolder_2.Location = new Point(163, 8);
            this.eFolder_2.Name = "eFolder_2";
            this.eFolder_2.Size = new Size(258, 21);
            this.eFolder_2.TabIndex = 98;
            this.eFolder_2.Text = "C:\\1";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new Point(24, 9);
            this.label7.Name = "label7";
            this.label7.Size = new Size(53, 12);
            this.label7.TabIndex = 97;
            this.label7.Text = "출력폴더";
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.panel3);
            this.tabPage3.Location = new Point(4, 22);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Padding = new Padding(3);
            this.tabPage3.Size = new Size(558, 301);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.richTextBox3);
            this.panel3.Controls.Add(this.eno_3);
            this.panel3.Controls.Add(this.label1);
            this.panel3.Controls.Add(this.comboBox1);
            this.panel3.Controls.Add(this.label2);
            this.panel3.Controls.Add(this.comboBox2);
            this.panel3.Controls.Add(this.label3);
            this.panel3.Controls.Add(this.btnFile3);
            this.panel3.Controls.Add(this.eFolder_3);
            this.panel3.Controls.Add(this.label8);
            this.panel3.Dock = DockStyle.Fill;
            this.panel3.Location = new Point(3, 3);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(552, 295);
            this.panel3.TabIndex = 1;
            // 
            // richTextBox3
            // 
            this.richTextBox3.Dock = DockStyle.Bottom;
            this.richTextBox3.ForeColor = Color.FromArgb(0, 0, 192);
            this.richTextBox3.Location = new Point(0, 198);
            this.richTextBox3.Margin = new Padding(3, 2, 3, 2);
            this.richTextBox3.Name = "richTextBox3";
            this.richTextBox3.Size = new Size(552, 97);
            this.richTextBox3.TabIndex = 110;
            this.richTextBox3.Text = "23ㄱ34534]";
            // 
            // eno_3
            // 
            this.eno_3.Location = new Point(163, 135);
            this.eno_3.Name = "eno_3";
            this.eno_3.Size = new Size(255, 21);
            this.eno_3.TabIndex = 109;
            this.eno_3.Text = "A";
            this.eno_3.Visible = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(24, 141);
            this.label1.Name = "label1";
            this.label1.Size = new Size(77, 12);
            this.label1.TabIndex = 108;
            this.label1.Text = "시작도면번호";
            this.label1.Visible = false;
            // 
            // comboBox1
            // 
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new Point(163, 93);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new Size(255, 20);
            this.comboBox1.TabIndex = 106;
            this.comboBox1.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(24, 53);
            this.label2.Name = "label2";
            this.label2.Size = new Size(105, 12);
            this.label2.TabIndex = 107;
            this.label2.Text = "도면명 레이어선택";
            this.label2.Visible = false;
            // 
            // comboBox2
            // 
            this.comboBox2.FormattingEnabled = true;
            this.comboBox2.Location = new Point(163, 51);
            this.comboBox2.Name = "comboBox2";
            this.comboBox2.Size = new Size(255, 20);
            this.comboBox2.TabIndex = 104;
            this.comboBox2.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new Point(24, 97);
            this.label3.Name = "label3";
            this.label3.Size = new Size(117, 12);
            this.label3.TabIndex = 105;
            this.label3.Text = "도면번호 레이어선택";
            this.label3.Visible = false;
            // 
            // btnFile3
            // 
            this.btnFile3.Location = new Point(436, 8);
            this.btnFile3.Name = "btnFile3";
            this.btnFile3.Size = new Size(76, 23);
            this.btnFile3.TabIndex = 99;
            this.btnFile3.Text = "폴더선택";
            this.btnFile3.UseVisualStyleBackColor = true;
            this.btnFile3.Click += new EventHandler(this.btnFile3_Click);
            // 
            // eFolder_3
            // 
            this.eFolder_3.Location = new Point(163, 8);
            this.eFolder_3.Name = "eFolder_3";
            this.eFolder_3.Size = new Size(258, 21);
            this.eFolder_3.TabIndex = 98;
            this.eFolder_3.Text = "C:\\1";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new Point(24, 9);
            this.label8.Name = "label8";
            this.label8.Size = new Size(53, 12);
            this.label8.TabIndex = 97;
            this.label8.Text = "출력폴더";
            // 
            // panel_TOP
            // 
            this.panel_TOP.Controls.Add(this.cZoom);
            this.panel_TOP.Controls.Add(this.groupBox1);
            this.panel_TOP.Dock = DockStyle.Top;
            this.panel_TOP.Location = new Point(0, 0);
            this.panel_TOP.Name = "panel_TOP";
            this.panel_TOP.Size = new Size(566, 69);
            this.panel_TOP.TabIndex = 84;
            // 
            // cZoom
            // 
            this.cZoom.AutoSize = true;
            this.cZoom.Location = new Point(420, 29);
            this.cZoom.Name = "cZoom";
            this.cZoom.Size = new Size(135, 16);
            this.cZoom.TabIndex = 83;
            this.cZoom.Text = "Zoom Extends 처리";
            this.cZoom.UseVisualStyleBackColor = true;
            this.cZoom.Visible = false;
            // 
            // FormSelExport_dwgn
            // 
            this.AutoScaleDimensions = new SizeF(7F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(566, 454);
            this.Controls.Add(this.tc);
            this.Controls.Add(this.panel_TOP);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.cno);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Name = "FormSelExport_dwgn";
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Text = "오토플롯 DWG 분리";
            this.Load += new EventHandler(this.FormSelExport_dwgn_Load);
            this.KeyDown += new KeyEventHandler(this.FormSelExport_dwgn_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.tc.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel_TOP.ResumeLayout(false);
            this.panel_TOP.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
