using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GrxCAD.DatabaseServices;
using Application = GrxCAD.ApplicationServices.Application;

namespace fendania
{
    /// <summary>
    /// Settings dialog for numbered bubbles (BBD). The values are stored as text in optutil.ini
    /// section "FormBBD" (scale and paper in "FormDDS", shared with FormSDS and FormLED) on OK,
    /// where draw_bubble reads them. Cancel or Esc writes nothing.
    /// </summary>
    public class FormBBD : Form
    {
        private ComboBox dds_textstyle;
        private TextBox dds_textheight;
        private TextBox bbd_dec1;
        private TextBox bbd_dec2;
        private TextBox dds_sacle;
        private RadioButton rA1;
        private RadioButton rA3;
        private Button btnOk;
        private Button btnCancel;

        public FormBBD()
        {
            InitializeComponent();
        }

        private void FormBBD_Load(object sender, EventArgs e)
        {
            string ini = dbconn.ExePath + "optutil.ini";
            string style = Util.read_ini("FormBBD", "dds_textstyle", "standard", 132, ini).ToString();
            dds_textheight.Text = Util.read_ini("FormBBD", "dds_textheight", "4", 132, ini).ToString();
            bbd_dec1.Text = Util.read_ini("FormBBD", "bbd_dec1", "X1", 132, ini).ToString();
            bbd_dec2.Text = Util.read_ini("FormBBD", "bbd_dec2", "5", 132, ini).ToString();

            // As in FormSDS/FormLED: the scale shown is LTSCALE, twice that for A3.
            double ltscale = (double)Application.GetSystemVariable("LTSCALE");
            rA3.Checked = Util.read_ini("FormDDS", "dds_paper", "A1", 132, ini).ToString().Equals("A3");
            rA1.Checked = !rA3.Checked;
            dds_sacle.Text = (rA3.Checked ? ltscale * 2.0 : ltscale).ToString();

            List<string> list = Util.TextStyleToList(Application.DocumentManager.MdiActiveDocument.Database);
            dds_textstyle.Items.AddRange(list.ToArray());
            dds_textstyle.SelectedIndex = Math.Max(list.IndexOf(style), 0);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string ini = dbconn.ExePath + "optutil.ini";
            Util.add_ini("FormBBD", "dds_textstyle", dds_textstyle.Text, ini);
            Util.add_ini("FormBBD", "dds_textheight", dds_textheight.Text, ini);
            Util.add_ini("FormBBD", "bbd_dec1", bbd_dec1.Text, ini);
            Util.add_ini("FormBBD", "bbd_dec2", bbd_dec2.Text, ini);
            Util.add_ini("FormDDS", "dds_sacle", dds_sacle.Text, ini);
            Util.add_ini("FormDDS", "dds_paper", rA3.Checked ? "A3" : "A1", ini);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void FormBBD_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyValue == (int)Keys.Escape)
            {
                Close();
            }
        }

        private Label AddLabel(Control parent, string text, int y)
        {
            Label label = new Label { Text = text, AutoSize = true, Location = new System.Drawing.Point(15, y + 3) };
            parent.Controls.Add(label);
            return label;
        }

        private void InitializeComponent()
        {
            GroupBox dds_gr = new GroupBox { Name = "dds_gr", Text = "풍선", Location = new System.Drawing.Point(8, 8), Size = new System.Drawing.Size(260, 170) };
            dds_textstyle = new ComboBox { Name = "dds_textstyle", Location = new System.Drawing.Point(100, 25), Size = new System.Drawing.Size(145, 20) };
            dds_textheight = new TextBox { Name = "dds_textheight", Location = new System.Drawing.Point(100, 60), Size = new System.Drawing.Size(145, 21) };
            bbd_dec1 = new TextBox { Name = "bbd_dec1", Location = new System.Drawing.Point(100, 95), Size = new System.Drawing.Size(145, 21) };
            bbd_dec2 = new TextBox { Name = "bbd_dec2", Location = new System.Drawing.Point(100, 130), Size = new System.Drawing.Size(145, 21) };
            dds_gr.Controls.AddRange(new Control[] { dds_textstyle, dds_textheight, bbd_dec1, bbd_dec2 });
            AddLabel(dds_gr, "문자유형", 25);
            AddLabel(dds_gr, "문자 크기", 60);
            AddLabel(dds_gr, "축열순번", 95);
            AddLabel(dds_gr, "고정길이", 130);

            GroupBox groupBox1 = new GroupBox { Name = "groupBox1", Text = "축적", Location = new System.Drawing.Point(276, 8), Size = new System.Drawing.Size(200, 170) };
            rA1 = new RadioButton { Name = "rA1", Text = "A1", Checked = true, Size = new System.Drawing.Size(60, 24), Location = new System.Drawing.Point(15, 25) };
            rA3 = new RadioButton { Name = "rA3", Text = "A3", AutoSize = true, Location = new System.Drawing.Point(80, 25) };
            dds_sacle = new TextBox { Name = "dds_sacle", Text = "100", Location = new System.Drawing.Point(90, 60), Size = new System.Drawing.Size(95, 21) };
            groupBox1.Controls.AddRange(new Control[] { rA1, rA3, dds_sacle });
            AddLabel(groupBox1, "현재축적", 60);

            btnOk = new Button { Name = "btnOk", Text = "확인", Location = new System.Drawing.Point(256, 188), Size = new System.Drawing.Size(105, 30) };
            btnCancel = new Button { Name = "btnCancel", Text = "취소", DialogResult = DialogResult.Cancel, Location = new System.Drawing.Point(371, 188), Size = new System.Drawing.Size(105, 30) };
            btnOk.Click += new EventHandler(btnOk_Click);

            Controls.AddRange(new Control[] { dds_gr, groupBox1, btnOk, btnCancel });
            ClientSize = new System.Drawing.Size(484, 226);
            AcceptButton = btnOk;
            KeyPreview = true;
            Name = "FormBBD";
            StartPosition = FormStartPosition.CenterScreen;
            Text = "ALNONO CAD BBD";
            Load += new EventHandler(FormBBD_Load);
            KeyDown += new KeyEventHandler(FormBBD_KeyDown);
        }
    }
}
