using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace fendania
{
    /// <summary>
    /// 단축명령 옵션 대화상자. paramtag 에 따라 입력칸을 보여 주고, 확인이면 ReturnValue1 = "tag=값1;값2;..."
    /// (TCS=문자스타일, CT=찾을문자;바꿀문자, APY=㎡표시;㎡자리수;㎡단위;평표시;평자리수;평단위).
    /// </summary>
    public class FormOption : Form
    {
        public string paramtag { set; get; }
        public string ReturnValue1 { get; set; }

        List<TextBox> fields = new List<TextBox>();
        Button btnOk;
        Button btnCancel;

        public FormOption()
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;

            btnOk = new Button { Name = "btnOk", Text = "확인", DialogResult = DialogResult.OK, Size = new Size(80, 26) };
            btnCancel = new Button { Name = "btnCancel", Text = "취소", DialogResult = DialogResult.Cancel, Size = new Size(80, 26) };
            btnOk.Click += btnOk_Click;
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
            Load += FormOption_Load;
        }

        // tag 별 입력칸 (이름, 기본값)
        static string[][] GetFields(string tag)
        {
            if (tag == "TCS") return new[] { new[] { "문자스타일", "" } };
            if (tag == "CT") return new[] { new[] { "찾을 문자", "" }, new[] { "바꿀 문자", "" } };
            if (tag == "APY")
                return new[] {
                    new[] { "㎡ 표시 (1/0)", "1" }, new[] { "㎡ 소숫점 자리수", "2" }, new[] { "㎡ 단위", "㎡" },
                    new[] { "평 표시 (1/0)", "1" }, new[] { "평 소숫점 자리수", "2" }, new[] { "평 단위", "평" } };
            return new string[0][];
        }

        void FormOption_Load(object sender, EventArgs e)
        {
            string[][] list = GetFields(paramtag ?? "");
            int y = 12;
            for (int i = 0; i < list.Length; i++)
            {
                Controls.Add(new Label { Text = list[i][0], Location = new Point(12, y + 3), Size = new Size(120, 20) });
                TextBox txt = new TextBox { Name = "txt" + i, Text = list[i][1], Location = new Point(140, y), Size = new Size(160, 22) };
                Controls.Add(txt);
                fields.Add(txt);
                y += 30;
            }
            btnOk.Location = new Point(134, y + 6);
            btnCancel.Location = new Point(220, y + 6);
            ClientSize = new Size(312, y + 44);
        }

        void btnOk_Click(object sender, EventArgs e)
        {
            List<string> values = new List<string>();
            foreach (TextBox txt in fields) values.Add(txt.Text.Trim());
            ReturnValue1 = paramtag + "=" + string.Join(";", values);
        }
    }
}
