using System;
using System.Drawing;
using System.Windows.Forms;

namespace fendania
{
    // 작업 진행 표시 (모달리스)
    public class FmProgress : Form
    {
        private Label lblTitle;
        private ProgressBar progressBar1;
        private Label lblText;

        // 진행바 최대값
        public int maxr
        {
            get { return progressBar1.Maximum; }
            set { progressBar1.Maximum = Math.Max(0, value); }
        }

        public FmProgress()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            lblTitle = new Label();
            progressBar1 = new ProgressBar();
            lblText = new Label();
            SuspendLayout();

            lblTitle.Location = new System.Drawing.Point(12, 9);
            lblTitle.Size = new Size(320, 20);

            progressBar1.Location = new System.Drawing.Point(12, 32);
            progressBar1.Size = new Size(320, 20);
            progressBar1.Minimum = 0;
            progressBar1.Maximum = 0;

            lblText.Location = new System.Drawing.Point(12, 58);
            lblText.Size = new Size(320, 20);
            lblText.TextAlign = ContentAlignment.MiddleRight;

            ClientSize = new Size(344, 86);
            Controls.Add(lblTitle);
            Controls.Add(progressBar1);
            Controls.Add(lblText);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            TopMost = true;
            Text = "진행";
            ResumeLayout(false);
        }

        public void SetProgressValue_title(string title)
        {
            lblTitle.Text = title;
        }

        // 진행값 (최대값을 넘지 않게) 과 "i / n" 표시
        public void InitProgressBar1(int value, string text)
        {
            progressBar1.Value = Math.Max(progressBar1.Minimum, Math.Min(value, progressBar1.Maximum));
            lblText.Text = text;
        }
    }
}
