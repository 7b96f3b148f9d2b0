/*
 * Signs a user in to Firestore with email and password, then checks the account's licence and
 * remaining days before opening the main form. The constructor runs proc_Login at once. After a
 * successful sign-in it saves the credentials to opt.ini, splits FName on '_' into project,
 * division and name, and calls GetSpecificData_Users. That method loads the base config document,
 * creates the user record if it is absent, and runs GetSpecificData_Users_check. The check binds
 * the licence to this machine, picks the trial or regular path, and on success writes the date and
 * login flag under the fendania registry key. State passes between the steps through static FSMain
 * fields.
 */
using CADGS_Setup.Module;
using Google.Cloud.Firestore;
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace CADGS_Setup
{
    class Login
    {
        /// <summary>
        /// Filled from the comma-separated sido1 and sido2 fields of the config/base document.
        /// </summary>
        string[] StrVal1;
        string[] StrVal2;

        RegisterTool rt = new RegisterTool();
        string email = "";
        string passwd = "";
        string pgid_ = "";

        /// <summary>
        /// Today's date as yyyy-MM-dd, written to the cdt2 registry value after a successful check.
        /// </summary>
        string nowdt = "";
        public Login(string email_, string passwd_)
        {
            FSMain.Fproject = "sasacap";
            string wdt = this.rt.RegReadUser("fendania", "login");
            email = email_;
            passwd = passwd_;
            proc_Login();
        }

        public void proc_Login()
        {
            // Needs an email longer than 6 characters and a password longer than 5; otherwise only
            // a message is shown and nothing is stored.
            if (email.Length > 6 && passwd.Length > 5)
            {
                // cdt2 is reset to 2000-01-01 before signing in; only a later successful check
                // writes today's date back.
                this.rt.WriteUserReg("fendania", "cdt2", "2000-01-01");

                showPro.show(this.pgid_);

                // Cleared so the length test below shows whether this sign-in set a user id.
                FSMain.Fuserid = "";
                // The returned task is not awaited; success is judged from FSMain.Fuserid being
                // longer than 10 characters afterwards.
                Task<bool> task = FSMain.SignFirestoreDbWithEmailAuthentication(email.Trim(), passwd.Trim(),
                     CADGS_Setup.FireStoreUpload.ApiKey, CADGS_Setup.FireStoreUpload.ProjectId);

                if (task != null && FSMain.Fuserid.Length > 10)
                {
                    Util.add_ini("Login", "email", FSMain.Femail, FSMain.ExePath + "opt.ini");
                    // The password is stored through Util.protect rather than as typed.
                    Util.add_ini("Login", "password", Util.protect(FSMain.Fpasswd), FSMain.ExePath + "opt.ini");

                    // The verification flag is compared as the string "False"; an unverified
                    // account ends the application.
                    if (FSMain.FIsEmailVerified.Equals("False"))
                    {
                        showPro.close(this.pgid_);
                        MessageBox.Show("해당이메일은 존재하지만 이메일 인증이 안되어있습니다.\n이메일에 접속하여 AutoPlot에서 온 인증확인 이메일을 \n확인 클릭 한후 로그인 하세요\n3일이내에 이메일이 인증이 안될경우 자동 삭제 처리됩니다.\n\n스팸함등에도 확인해보시고 한번더 확인인증메일을 보낼려면\n하단의 이메일 인증메일을 전송 싶은가요?\n옆 물음표 버튼을 클릭하세요!  ");

                        Application.Exit();
                        return;
                    }

                    string ul = FSMain.FPhotoUrl;
                    // FName is split as project_division_name, with an optional fourth part read
                    // later as mandt; with fewer than three parts the project falls back to
                    // sasacap.
                    string[] aa = FSMain.FName.Split(new string[] { "_" }, StringSplitOptions.None);
                    if (aa.Length >= 3)
                    {
                        FSMain.Fproject = aa[0] ;
                        FSMain.BusiDiv3 = aa[1];
                        FSMain.FName2 = aa[2];
                        
                    }
                    else
                    {
                        FSMain.Fproject = "sasacap";
                    }

                    // This async void method is called without await, so proc_Login, and with it
                    // the constructor, returns before the Firestore checks finish.
                    GetSpecificData_Users(FSMain.get_areauser(), FSMain.Fuserid);

                    return;
                }
            }
            else { MessageBox.Show("이메일과 비밀번호를 정확히 입력하세요!"); }
        }
    

        /// <summary>
        /// Does nothing if config/base is missing. Otherwise it stores the config, makes sure a
        /// user document exists for this user id, and then runs the licence check.
        /// </summary>
        async private void GetSpecificData_Users(string coll, string docu)
        {
            DocumentReference docRef1 = FSMain.database.Collection("config").Document("base");
            DocumentSnapshot snapshot1 = await docRef1.GetSnapshotAsync();
            if (snapshot1.Exists)
            {
                FSMain.Saconfig = snapshot1.ConvertTo<aconfig>();
                StrVal1 = FSMain.Saconfig.sido1.Split(new string[] { "," }, StringSplitOptions.None);
                StrVal2 = FSMain.Saconfig.sido2.Split(new string[] { "," }, StringSplitOptions.None);

                FSMain.FLogin = coll;//로그인 성공시 저장한다
                // proc_Login passes get_areauser() as coll, so this branch is taken on that path.
                if (coll.Equals(FSMain.get_areauser()))
                {
                    // Task.WhenAny over one task just awaits it and returns that task, so reading
                    // Result afterwards does not block.
                    Task<bool> task = await Task.WhenAny(FSMain.GetAllDocuments_Users_exists("sasacap", FSMain.Fuserid));
                    if (task.Result)
                    {
                        await Task.WhenAny(GetSpecificData_Users_check(coll, docu));
                    }
                    else
                    { 
                        //사용자가 없으므로 저장한다
                        string[] str = FSMain.FName.Split(new string[] { "_" }, StringSplitOptions.None);
                        // Creating a user needs all four '_' parts of FName; with fewer, the
                        // application ends.
                        if (str.Length < 4)
                        {
                            Util.InfoMsg("알림", "정상적이지 않습니다(AutoPlot)!\n 일부기능이 제한되오니 구매후 사용바랍니다.\n문의전화(000-000-0000) \n");
                            Application.Exit(); return;
                        }

                        // str[3] is passed for both of the last two parameters.
                        Task<bool> ret = await Task.WhenAny(FSMain.save_user(email, passwd, str[0], str[1], str[2], str[3], str[3]));
                        // Waits with Util.Delay(1000) before checking again that the new user
                        // document exists; if the save or that check fails, no licence check runs.
                        Util.Delay(1000);
                        if (ret.Result)
                        {
                            Task<bool> task2 = await Task.WhenAny(FSMain.GetAllDocuments_Users_exists("sasacap", FSMain.Fuserid));
                            if (task2.Result)
                            {
                                await Task.WhenAny(GetSpecificData_Users_check(coll, docu));
                            }
                        }                      
                    }
             
                }
            }
        }




        /// <summary>
        /// Accepts this machine when the stored uuid equals the OS serial or the ARP MAC, which
        /// falls back to the computer name. A uuid shorter than 20 characters counts as
        /// unregistered: the OS serial and computer name are saved as the licence, the user is
        /// re-read, and the machine is accepted only if both steps succeed. An exception is shown
        /// and yields false.
        /// </summary>
        private async Task<bool> isMacCheck()
        {
            bool isdo = false;
            try
            {
                string licuid = Mac.GetMacAddress();
                string licuid2 = Mac.GetOsID();
                if (FSMain.Susers.uuid.Equals(licuid2)) isdo = true;
                if (FSMain.Susers.uuid.Equals(licuid)) isdo = true;
                if (FSMain.Susers.uuid.Length < 20)
                {
                    string License_Deviece = Mac.GetOsID();
                    string License_Username = SystemInformation.ComputerName;
                    Task<bool> task4 = await Task.WhenAny(FSMain.save_license(License_Deviece, License_Username));
                    if (task4.Result)
                    {
                        Task<bool> task = await Task.WhenAny(FSMain.GetAllDocuments_Users_exists("sasacap", FSMain.Fuserid));
                        if (task.Result == true)
                        {
                            isdo = true;
                        }
                    }
                }

            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message.ToString());
            }
            return isdo;
        }


        /// <summary>
        /// Runs the licence gate, and every failure shows a message and exits the application. The
        /// order matters: Susers must be loaded before isMacCheck reads its uuid, and mandt must be
        /// set from FName before the trial path tests it.
        /// </summary>
        async Task<bool> GetSpecificData_Users_check(string coll, string docu, string tag = "1")
        {
            bool isdo = false;
            try
            {
                // Susers is expected to have been filled by the existence check; null means that
                // has not happened.
                if (FSMain.Susers == null)
                {
                    Util.InfoMsg("알림", $"\n처음 시작중입니다. 재부팅 하세요. \n");
                    Application.Exit(); return isdo;
                }

                string guid = Mac.GetOsID();
                string mac = Mac.GetMacAddress();
                
                
                Task<bool> task_ = await Task.WhenAny(isMacCheck());
                if(!task_.Result)
                {
                    Util.InfoMsg("알림", $"{FSMain.Susers.opt1}\n에서 이미 사용중입니다.!\n이전사용중인 PC 에서 오토플롯 라이센스관리에서 \n라이센스를 초기화 하고 로그인하셔야 합니다\n");
                    Application.Exit(); return isdo;
                }

                string[] aa = FSMain.FName.Split(new string[] { "_" }, StringSplitOptions.None);
                if (aa.Length >= 4)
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
                    Application.Exit(); return isdo;
                }

                // The trial path is taken when there is no photo URL or maxcount is below 1, e.g.
                // "0". A non-numeric maxcount throws, reaches the catch and returns false.
                if (FSMain.FPhotoUrl.Length < 1 || Convert.ToInt32(FSMain.Susers.maxcount) < 1)
                {
                    isdo = GetSpecificData_Users_check_Trial(coll, docu, tag);
                }
                else
                {
                    isdo = GetSpecificData_Users_check_regular(coll, docu, tag);
                }

                if (isdo)
                {
                    // A login value of "do" only shows a confirmation and stores the date. Any
                    // other value also opens FormMain modally with the credentials, and this
                    // method waits until that form closes.
                    if (this.rt.RegReadUser("fendania", "login").Equals("do"))
                    {
                        Util.InfoMsg("알림", $"업데이트및 로그인 인증에  성공하였습니다\n");

                        this.nowdt = DateTime.Now.ToString("yyyy-MM-dd");
                        this.rt.WriteUserReg("fendania", "cdt2", this.nowdt);
                        this.rt.WriteUserReg("fendania", "login", "true");
                    }
                    else
                    {
                        this.nowdt = DateTime.Now.ToString("yyyy-MM-dd");
                        this.rt.WriteUserReg("fendania", "cdt2", this.nowdt);
                        this.rt.WriteUserReg("fendania", "login", "true");

                        using (FormMain f1 = new FormMain())
                        {
                            f1.email = email;
                            f1.passwd = passwd;

                            f1.ShowDialog();

                        }
                    }
                }
            }
            catch (Exception e) { MessageBox.Show(e.Message.ToString()); }
            return isdo;
        }

        /// <summary>
        /// Acts only when mandt has more than one character and FSMain.BusiDiv is "1"; otherwise it
        /// returns false. The expiry date comes from Susers.desc2 and replaces the value parsed
        /// from FName.
        /// </summary>
        bool GetSpecificData_Users_check_Trial(string coll, string docu, string tag = "1")
        {
            bool isdo = false;
            try
            {
                if (FSMain.mandt.Length > 1)
                {
                    FSMain.dayr = 0;
                    this.nowdt = System.DateTime.Now.ToString("yyyy-MM-dd");
                    if (FSMain.BusiDiv == "1")
                    {
                        FSMain.mandt = FSMain.Susers.desc2;
                        // dayr is the day count from today to mandt as given by
                        // Util.getday_remain; below zero means expired and ends the application.
                        FSMain.dayr = Util.getday_remain(FSMain.mandt, this.nowdt);
                        if (FSMain.dayr < 0)
                        {
                            Util.InfoMsg("알림", "기한이 종료되었읍니다(AutoPlot)!\n일부기능이 제한되오니 구매후 사용바랍니다.\n 문의전화(000-000-0000) \n");
                            isdo = false;
                            Application.Exit();
                            return isdo;
                        }
                        // The true set here is replaced by isSaveCheck's result on the next line,
                        // so the outcome depends on the licence file step alone.
                        if (FSMain.dayr <= 30) {
                            isdo = true;
                            Util.InfoMsg("", $"{FSMain.FName2} 님 \n {FSMain.dayr.ToString()} 일 남았읍니다(AutoPlot)!\n 문의전화(000 - 000 - 0000)");
                        }

                        isdo = isSaveCheck();
                        bool isok0 = isCADSaveCheck();
                    }

                }
            }
            catch (Exception e) { MessageBox.Show(e.Message.ToString()); }
            return isdo;
        }

        /// <summary>
        /// Requires maxcount above 0 and a photo URL longer than 5 characters. Unlike the trial
        /// path, expiry returns false without exiting, and the result is true whenever the date has
        /// not passed, whatever isSaveCheck returns.
        /// </summary>
        bool GetSpecificData_Users_check_regular(string coll, string docu, string tag = "1")
        {
            bool isdo = false;
            this.nowdt = DateTime.Now.ToString("yyyy-MM-dd");
            try
            {
                if (Convert.ToInt32(FSMain.Susers.maxcount) > 0)
                {
                    string guid = Mac.GetOsID();
                    string macs = SystemInformation.ComputerName;
                    if (FSMain.FPhotoUrl.Length > 5)
                    {
                        FSMain.mandt = FSMain.Susers.desc2;
                        FSMain.dayr = Util.getday_remain(FSMain.mandt, nowdt);
                        if (FSMain.dayr < 0)
                        {
                            Util.InfoMsg("알림", "기한이 종료되었읍니다(AutoPlot)!\n일부기능이 제한되오니 구매후 사용바랍니다.\n 문의전화(000-000-0000) \n");
                            isdo = false;
                            return isdo;
                        }
                        isdo = true;
                        if (FSMain.dayr <= 30) {
                            Util.InfoMsg("", $"{FSMain.FName2} 님 \n {FSMain.dayr.ToString()} 일 남았읍니다(AutoPlot)!\n 문의전화(000 - 000 - 0000)");
                        }

                        isSaveCheck(); 
                        bool isok0 = isCADSaveCheck();

                    }
                }
            }
            catch (Exception e) { MessageBox.Show(e.Message.ToString()); }
            return isdo;
        }


        /// <summary>
        /// Keeps lic.txt in the bin folder as the encoded string osSerial^computerName^mandt. If
        /// any field differs from the current values, the file is rewritten and a message is shown.
        /// If reading, decoding or splitting fails, for example when there are fewer than three '^'
        /// parts, the error is shown and false is returned without a rewrite.
        /// </summary>
        bool isSaveCheck()
        {
            bool isdo = false;
            string licuid = Mac.GetOsID();
            string licuser = SystemInformation.ComputerName;
            string licexpireDate = FSMain.exepathbin + "lic.txt";

            try
            {
                string fstr = Util.de(Util.read_txt(licexpireDate));
                string[] astr = fstr.Split('^');
                if (!astr[0].Equals(licuid) || !astr[1].Equals(licuser) || !astr[2].Equals(FSMain.mandt))
                {
                    string enuid = Util.en(licuid + "^" + licuser + "^" + FSMain.mandt);
                    Util.Add_Text2(licexpireDate, enuid);
                    fstr = Util.de(Util.read_txt(licexpireDate));
                    MessageBox.Show($"{FSMain.mandt}\n라이센스가 성공적으로변경되었습니다.");
                }  
                isdo = true;
            }
            catch (Exception e) { MessageBox.Show(e.Message.ToString()); }

            return isdo;
        }

        /// <summary>
        /// Records today's date, encoded with Util.en, in licdt.txt; returns false only if the
        /// write throws.
        /// </summary>
        bool isCADSaveCheck()
        {
            bool isdo = false;
            string licexpireDate = FSMain.exepathbin + "licdt.txt";

            try
            {
                string nowdt = DateTime.Now.ToString("yyyy-MM-dd");
                Util.Add_Text2(licexpireDate, Util.en(nowdt));
                isdo = true;
            }
            catch (Exception e) { MessageBox.Show(e.Message.ToString()); }

            return isdo;
        }


    }
}
