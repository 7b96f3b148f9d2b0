/*
 * Runs the same Firestore sign-in and credential saving as Login, then checks the licence
 * synchronously, without ending the application on failure. Here the cdt2 registry date is stored
 * through Util.en. GetSpecificData_Users_check needs exactly four '_' parts in FName and uses the
 * date from FName for trial expiry. For paid accounts it compares the two '_' parts of the photo
 * URL with the OS serial and the computer name.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CADGS_Setup
{
    class LoginCAD
    {
        RegisterTool rt = new RegisterTool();
        
        string email = "";
        string passwd = "";
        string pgid_ = "";
        

        string nowdt = "";
        public LoginCAD(string email_, string passwd_)
        {
            FSMain.Fproject = "sasacap";
            string wdt = this.rt.RegReadUser("fendania", "login");
            email = email_;
            passwd = passwd_;
            proc_Login();
        }

        public void proc_Login()
        {
            if (email.Length > 6 && passwd.Length > 5)
            {
                // The reset date is encoded with Util.en, like the date written after a successful
                // check.
                this.rt.WriteUserReg("fendania", "cdt2", Util.en("2000-01-01")); 

                showPro.show(this.pgid_);

                FSMain.Fuserid = "";
                Task<bool> task = FSMain.SignFirestoreDbWithEmailAuthentication(email.Trim(), passwd.Trim(),
                     CADGS_Setup.FireStoreUpload.ApiKey, CADGS_Setup.FireStoreUpload.ProjectId);

                if (task != null && FSMain.Fuserid.Length > 10)
                {
                    Util.add_ini("Login", "email", FSMain.Femail, FSMain.ExePath + "opt.ini");
                    Util.add_ini("Login", "password", Util.protect(FSMain.Fpasswd), FSMain.ExePath + "opt.ini");

                    if (FSMain.FIsEmailVerified.Equals("False"))
                    {
                        showPro.close(this.pgid_);
                        MessageBox.Show("해당이메일은 존재하지만 이메일 인증이 안되어있습니다.\n이메일에 접속하여 AutoPlot에서 온 인증확인 이메일을 \n확인 클릭 한후 로그인 하세요\n3일이내에 이메일이 인증이 안될경우 자동 삭제 처리됩니다.\n\n스팸함등에도 확인해보시고 한번더 확인인증메일을 보낼려면\n하단의 이메일 인증메일을 전송 싶은가요?\n옆 물음표 버튼을 클릭하세요!  ");
                        // An unverified account only returns here, and the application keeps
                        // running.
                        return;
                    }

                    string ul = FSMain.FPhotoUrl;
                    string[] aa = FSMain.FName.Split(new string[] { "_" }, StringSplitOptions.None);
                    if (aa.Length >= 3)
                    {
                        FSMain.Fproject = aa[0];
                        FSMain.BusiDiv3 = aa[1];
                        FSMain.FName2 = aa[2];

                    }
                    else
                    {
                        FSMain.Fproject = "sasacap";
                    }

                    // Runs synchronously, so the whole check is finished when the constructor
                    // returns.
                    GetSpecificData_Users_check();
                    return;
                }
            }
            else { MessageBox.Show("이메일과 비밀번호를 정확히 입력하세요!"); }
        }



        void GetSpecificData_Users_check()
        {
            string[] aa = FSMain.FName.Split(new string[] { "_" }, StringSplitOptions.None);
            // Exactly four parts are required here, while Login accepts four or more.
            if (aa.Length == 4)
            {
                FSMain.Fproject = aa[0];
                FSMain.BusiDiv3 = aa[1];
                FSMain.FName2 = aa[2];
                FSMain.mandt = aa[3];
            }
            else
            {
                FSMain.Fproject = "users";
                Util.InfoMsg("알림", "정상적이지 않습니다(AutoPlot)!\n 일부기능이 제한되오니 구매후 사용바랍니다.\n문의전화(000-000-0000) \n");
                return ;
            }

            // With no photo URL the trial path applies: mandt from FName is the expiry date, and
            // it is checked only when BusiDiv is "1".
            if (FSMain.FPhotoUrl.Length < 1)
            {
                if (FSMain.mandt.Length > 1)
                {
                    FSMain.dayr = 0;
                    nowdt = System.DateTime.Now.ToString("yyyy-MM-dd");
                    if (FSMain.BusiDiv == "1")
                    {
                        FSMain.dayr = Util.getday_remain(FSMain.mandt, nowdt);
                        if (FSMain.dayr < 0)
                        {
                            Util.InfoMsg("알림", "기한이 종료되었읍니다(AutoPlot)!\n일부기능이 제한되오니 구매후 사용바랍니다.\n 문의전화(000-000-0000) \n");
                            return ;
                        }
                        else if (FSMain.dayr <= 30) {
                            Util.InfoMsg("", $"{FSMain.FName2} 님 \n {FSMain.dayr.ToString()} 일 남았읍니다(AutoPlot)!\n 문의전화(000 - 000 - 0000)");
                        }
                    }
                }
            }
            else
            {
                if (Convert.ToInt32(FSMain.Susers.maxcount) > 0)
                {
                    string guid = Mac.GetOsID();
                    string macs = SystemInformation.ComputerName;
                    if (FSMain.FPhotoUrl.Length > 5)
                    {
                        // The photo URL is read as osSerial_computerName. The warning shows only
                        // when neither part matches, and the method goes on in either case.
                        string[] as2 = FSMain.FPhotoUrl.Split(new string[] { "_" }, StringSplitOptions.None);


                        if (!as2[1].Equals(macs) && !as2[0].Equals(guid))
                        {
                            Util.InfoMsg("알림", $"\n에서 이미 사용중입니다.!\n이전사용중인 PC 에서 오토플롯 라이센스관리에서 \n라이센스를 초기화 하고 로그인하셔야 합니다\n");
                        }
                    }
                }
            }

            // Expired trials and a malformed FName return before this point, but a machine
            // mismatch does not. The value "do" leads to the confirmation and an encoded date in
            // cdt2.
            if (this.rt.RegReadUser("fendania", "login").Equals("do"))
            {
                Util.InfoMsg("알림", $"업데이트및 로그인 인증에  성공하였습니다\n");

                nowdt = DateTime.Now.ToString("yyyy-MM-dd");
                this.rt.WriteUserReg("fendania", "cdt2", Util.en(nowdt));
                this.rt.WriteUserReg("fendania", "login", "true");
            }
        }


        



    }
}
