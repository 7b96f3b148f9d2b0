namespace CADGS_Setup
{
    partial class FormLogin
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
            this.lb_email = new System.Windows.Forms.Label();
            this.email = new System.Windows.Forms.TextBox();
            this.lb_passwd = new System.Windows.Forms.Label();
            this.passwd = new System.Windows.Forms.TextBox();
            this.btnLogin = new System.Windows.Forms.Button();
            this.lb_verify = new System.Windows.Forms.Label();
            this.btnVerify = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lb_email
            // 
            this.lb_email.Location = new System.Drawing.Point(20, 23);
            this.lb_email.Name = "lb_email";
            this.lb_email.Size = new System.Drawing.Size(70, 20);
            this.lb_email.Text = "이메일";
            // 
            // email
            // 
            this.email.Location = new System.Drawing.Point(95, 20);
            this.email.Name = "email";
            this.email.Size = new System.Drawing.Size(220, 21);
            this.email.TabIndex = 0;
            // 
            // lb_passwd
            // 
            this.lb_passwd.Location = new System.Drawing.Point(20, 53);
            this.lb_passwd.Name = "lb_passwd";
            this.lb_passwd.Size = new System.Drawing.Size(70, 20);
            this.lb_passwd.Text = "비밀번호";
            // 
            // passwd
            // 
            this.passwd.Location = new System.Drawing.Point(95, 50);
            this.passwd.Name = "passwd";
            this.passwd.PasswordChar = '*';
            this.passwd.Size = new System.Drawing.Size(220, 21);
            this.passwd.TabIndex = 1;
            // 
            // btnLogin
            // 
            this.btnLogin.Location = new System.Drawing.Point(95, 82);
            this.btnLogin.Name = "btnLogin";
            this.btnLogin.Size = new System.Drawing.Size(220, 30);
            this.btnLogin.TabIndex = 2;
            this.btnLogin.Text = "로그인";
            this.btnLogin.Click += new System.EventHandler(this.btnLogin_Click);
            // 
            // lb_verify
            // 
            this.lb_verify.Location = new System.Drawing.Point(20, 128);
            this.lb_verify.Name = "lb_verify";
            this.lb_verify.Size = new System.Drawing.Size(250, 20);
            this.lb_verify.Text = "이메일 인증메일을 전송 싶은가요?";
            // 
            // btnVerify
            // 
            this.btnVerify.Location = new System.Drawing.Point(285, 123);
            this.btnVerify.Name = "btnVerify";
            this.btnVerify.Size = new System.Drawing.Size(30, 26);
            this.btnVerify.TabIndex = 3;
            this.btnVerify.Text = "?";
            this.btnVerify.Click += new System.EventHandler(this.btnVerify_Click);
            // 
            // FormLogin
            // 
            this.AcceptButton = this.btnLogin;
            this.ClientSize = new System.Drawing.Size(340, 165);
            this.Controls.Add(this.lb_email);
            this.Controls.Add(this.email);
            this.Controls.Add(this.lb_passwd);
            this.Controls.Add(this.passwd);
            this.Controls.Add(this.btnLogin);
            this.Controls.Add(this.lb_verify);
            this.Controls.Add(this.btnVerify);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "FormLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "로그인";
            this.Load += new System.EventHandler(this.FormLogin_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lb_email;
        private System.Windows.Forms.TextBox email;
        private System.Windows.Forms.Label lb_passwd;
        private System.Windows.Forms.TextBox passwd;
        private System.Windows.Forms.Button btnLogin;
        private System.Windows.Forms.Label lb_verify;
        private System.Windows.Forms.Button btnVerify;
    }
}
