using Firebase.Auth;
using System;
using System.IO;
using System.Windows.Forms;

namespace CADGS_Setup
{
    public partial class FormLogin : Form
    {
        public FormLogin()
        {
            InitializeComponent();
        }

        private void FormLogin_Load(object sender, EventArgs e)
        {
            // 이전에 로그인한 이메일, 비밀번호
            if (File.Exists(FSMain.ExePath + "opt.ini"))
            {
                email.Text = Util.read_ini("Login", "email", "", 132, FSMain.ExePath + "opt.ini");
                passwd.Text = Util.unprotect(Util.read_ini("Login", "password", "", 1024, FSMain.ExePath + "opt.ini"));
            }
        }

        // 로그인 (성공하면 Login 이 설치화면을 연다)
        private void btnLogin_Click(object sender, EventArgs e)
        {
            new Login(email.Text, passwd.Text);
        }

        // 이메일 인증메일 전송
        private async void btnVerify_Click(object sender, EventArgs e)
        {
            try
            {
                FirebaseAuthProvider auth = new FirebaseAuthProvider(new FirebaseConfig(FireStoreUpload.ApiKey));
                FirebaseAuthLink a = await auth.SignInWithEmailAndPasswordAsync(email.Text.Trim(), passwd.Text.Trim());
                await auth.SendEmailVerificationAsync(a.FirebaseToken);
                Util.InfoMsg("알림", "인증메일을 전송하였습니다.");
            }
            catch (Exception ex)
            {
                Util.InfoMsg("알림", "인증메일을 전송할수 없습니다.\n" + ex.Message);
            }
        }
    }
}
