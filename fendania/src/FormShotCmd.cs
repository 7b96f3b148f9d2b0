using System;
using System.Drawing;
using System.Windows.Forms;

namespace fendania
{
    /// <summary>
    /// 단축명령 선택 대화상자 (scmd). 고른 명령 이름을 ReturnValue1 로 돌려준다.
    /// </summary>
    public class FormShotCmd : Form
    {
        public string ReturnValue1 { get; set; }

        // Main.shortcmd 가 처리하는 명령
        static readonly string[] cmds = {
            "SDS", "SDR", "+", "-", "*", "/", "LO", "LE", "LF", "LC", "SCO", "SCE", "SCF", "SCC",
            "DU", "DH", "DC", "Z0", "BY", "BR", "JL", "JC", "LED", "BBD", "CS", "CT", "APY", "SLM",
            "C1", "C2", "C3", "C4", "VUD", "SMENU" };

        ListBox lstCmd;
        Button btnOk;
        Button btnCancel;

        public FormShotCmd()
        {
            Text = "단축명령";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(200, 330);

            lstCmd = new ListBox { Name = "lstCmd", Location = new Point(12, 12), Size = new Size(176, 270) };
            lstCmd.Items.AddRange(cmds);
            lstCmd.DoubleClick += (s, e) => { if (lstCmd.SelectedIndex >= 0) btnOk.PerformClick(); };

            btnOk = new Button { Name = "btnOk", Text = "확인", Location = new Point(22, 292), Size = new Size(80, 26) };
            btnCancel = new Button { Name = "btnCancel", Text = "취소", DialogResult = DialogResult.Cancel, Location = new Point(108, 292), Size = new Size(80, 26) };
            btnOk.Click += btnOk_Click;
            AcceptButton = btnOk;
            CancelButton = btnCancel;

            Controls.Add(lstCmd);
            Controls.Add(btnOk);
            Controls.Add(btnCancel);
        }

        void btnOk_Click(object sender, EventArgs e)
        {
            if (lstCmd.SelectedItem == null) return;
            ReturnValue1 = lstCmd.SelectedItem.ToString();
            DialogResult = DialogResult.OK;
        }
    }
}
