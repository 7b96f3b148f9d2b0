namespace CADGS_Setup
{
    partial class FormMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnInstall = new System.Windows.Forms.Button();
            this.btnLicense = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnInstall
            // 
            this.btnInstall.Location = new System.Drawing.Point(20, 20);
            this.btnInstall.Name = "btnInstall";
            this.btnInstall.Size = new System.Drawing.Size(220, 40);
            this.btnInstall.TabIndex = 0;
            this.btnInstall.Text = "설치";
            this.btnInstall.Click += new System.EventHandler(this.btnInstall_Click);
            // 
            // btnLicense
            // 
            this.btnLicense.Location = new System.Drawing.Point(20, 70);
            this.btnLicense.Name = "btnLicense";
            this.btnLicense.Size = new System.Drawing.Size(220, 40);
            this.btnLicense.TabIndex = 1;
            this.btnLicense.Text = "라이센스관리";
            this.btnLicense.Click += new System.EventHandler(this.btnLicense_Click);
            // 
            // FormMain
            // 
            this.ClientSize = new System.Drawing.Size(260, 130);
            this.Controls.Add(this.btnInstall);
            this.Controls.Add(this.btnLicense);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "설치";
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Button btnInstall;
        private System.Windows.Forms.Button btnLicense;
    }
}
