using System;
using System.Drawing;
using System.Windows.Forms;

using GrxCAD.ApplicationServices;
using GrxCAD.DatabaseServices;

using Application = GrxCAD.ApplicationServices.Application;

namespace fendania
{
    /// <summary>
    /// 문자 스타일 / 글꼴 바꾸기 선택. 확인이면 ReturnValue1 = "font;스타일명" (선택영역 문자에 스타일 지정)
    /// 또는 "style;글꼴명" (모든 문자 스타일의 글꼴 변경).
    /// </summary>
    public class FormSelFont : Form
    {
        private RadioButton rbStyle;
        private RadioButton rbFont;
        private ComboBox comStyle;
        private ComboBox comFont;
        private Button btnOk;
        private Button btnCancel;

        public string paramtag { get; set; }
        public string paramtype { get; set; }
        public string ReturnValue1 { get; set; }

        public FormSelFont()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            rbStyle = new RadioButton();
            rbFont = new RadioButton();
            comStyle = new ComboBox();
            comFont = new ComboBox();
            btnOk = new Button();
            btnCancel = new Button();
            SuspendLayout();

            rbStyle.Name = "rbStyle";
            rbStyle.Text = "문자 스타일 지정 (선택 영역의 문자)";
            rbStyle.Location = new System.Drawing.Point(12, 12);
            rbStyle.Size = new Size(300, 22);
            rbStyle.Checked = true;

            comStyle.Name = "comStyle";
            comStyle.Location = new System.Drawing.Point(30, 38);
            comStyle.Size = new Size(282, 22);

            rbFont.Name = "rbFont";
            rbFont.Text = "글꼴 변경 (모든 문자 스타일)";
            rbFont.Location = new System.Drawing.Point(12, 70);
            rbFont.Size = new Size(300, 22);

            comFont.Name = "comFont";
            comFont.Location = new System.Drawing.Point(30, 96);
            comFont.Size = new Size(282, 22);

            btnOk.Name = "btnOk";
            btnOk.Text = "확인";
            btnOk.Location = new System.Drawing.Point(156, 132);
            btnOk.Size = new Size(75, 26);
            btnOk.Click += new EventHandler(btnOk_Click);

            btnCancel.Name = "btnCancel";
            btnCancel.Text = "취소";
            btnCancel.Location = new System.Drawing.Point(237, 132);
            btnCancel.Size = new Size(75, 26);
            btnCancel.DialogResult = DialogResult.Cancel;

            ClientSize = new Size(324, 170);
            Controls.AddRange(new Control[] { rbStyle, comStyle, rbFont, comFont, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "글꼴 바꾸기";
            Load += new EventHandler(FormSelFont_Load);
            ResumeLayout(false);
        }

        private void FormSelFont_Load(object sender, EventArgs e)
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                TextStyleTable tst = (TextStyleTable)tr.GetObject(db.TextStyleTableId, OpenMode.ForRead);
                foreach (ObjectId id in tst)
                    comStyle.Items.Add(((TextStyleTableRecord)tr.GetObject(id, OpenMode.ForRead)).Name);
                tr.Commit();
            }
            foreach (FontFamily ff in FontFamily.Families)
                if (!comFont.Items.Contains(ff.Name)) comFont.Items.Add(ff.Name);

            if (comStyle.Items.Count > 0) comStyle.SelectedIndex = 0;
            if (comFont.Items.Count > 0) comFont.SelectedIndex = 0;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string name = rbStyle.Checked ? comStyle.Text.Trim() : comFont.Text.Trim();
            if (name.Length == 0)
            {
                Util.InfoMsg("", "이름을 선택 바랍니다.");
                return;
            }
            ReturnValue1 = (rbStyle.Checked ? "font;" : "style;") + name;
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
