/*
 * Decides whether the plugin may be used by reading per-user registry values through RegisterTool
 * and licence text files under dbconn.ExePath. The result goes into the shared static
 * dbconn.Authok and is also returned. procLoginCheck is the start-up path: it copies registry
 * paths into dbconn, loads the custom menu, runs dtCheck, then prepares plot devices and layers.
 * dtCheck compares the decoded lic.txt with this machine's OS serial number and computer name,
 * then hands on to dtloginCheck, which can overwrite Authok when licdt.txt exists. Later checks
 * overwrite the flag, so whichever check ran last decides it.
 */
using Microsoft.WindowsAPICodePack.Shell;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace fendania
{
    /// <summary>
    /// Reads per-user registry values under the "fendania" key and licence files in dbconn.ExePath,
    /// and stores the outcome in the shared dbconn.Authok flag.
    /// </summary>
    class Login
    {
        /// <summary>
        /// Registry helper for the checks below; every value they read or write sits under the
        /// "fendania" key of the current user.
        /// </summary>
        RegisterTool rt = new RegisterTool();
        Draw draw = new Draw();
        Lisp lisp = new Lisp();
        /// <summary>
        /// Grants access when the registry value login is "true"; otherwise it grants access only
        /// when cdt2 equals today's date as yyyy-MM-dd. Before the check it also refreshes
        /// dbconn.ExePath from the registry. A cdt2 with surrounding spaces still matches after
        /// Trim, but a date written without leading zeros fails, because the comparison is exact
        /// string equality.
        /// </summary>
        public bool dtCheck_secu()
        {
            string formatStr = "yyyy-MM-dd";
            // Today's date is formatted, parsed back with the invariant culture and formatted
            // again, so now_dt always has the yyyy-MM-dd shape that cdt2 is compared against.
            string s_nowdt = DateTime.Now.ToString("yyyy-MM-dd");

            CultureInfo kr = CultureInfo.InvariantCulture;
            DateTime reDate = DateTime.ParseExact(s_nowdt, formatStr, kr);
            String now_dt = reDate.ToString("yyyy-MM-dd");

            dbconn.ExePath = rt.RegReadUser("fendania", "path");
            string c_date = rt.RegReadUser("fendania", "cdt2").Trim();

            if (rt.RegReadUser("fendania", "login").Equals("true"))
            {
                dbconn.Authok = true;
                return dbconn.Authok;
            }
            else
            {
                dbconn.Authok = false;
                if (!c_date.Equals(now_dt))
                {
                    dbconn.Authok = false;
                }
                else
                {
                    dbconn.Authok = true;
                }
            }
            return dbconn.Authok;
        }
        /// <summary>
        /// Sets Authok to true and returns it without reading any registry value or file.
        /// </summary>
        public bool dtCheck2()
        {
            dbconn.Authok = true;
            return dbconn.Authok;
        }

        /// <summary>
        /// Checks lic.txt against this machine, sets Authok and returns the result of that
        /// comparison alone.
        /// </summary>
        public bool dtCheck()
        {
            // procLoginCheck returns early when it reads "no", so clearing the value here lets the
            // next start-up call run in full.
            if (rt.RegReadUser("fendania", "open").Equals("no"))
            {
                rt.WriteUserReg("fendania", "open", "");
            }
            bool ret = false;

            // The licence is bound to the OS serial from Mac.GetOsID and the computer name;
            // GetOsID returns an empty string when its WMI query fails, which then cannot match a
            // stored serial.
            string nowmac = Mac.GetOsID();
            string nowpcname = SystemInformation.ComputerName;
            string path = dbconn.ExePath + "lic.txt";
            if (System.IO.File.Exists(path))
            {
                try
                {
                    // The decoded text is split on '^' into serial, computer name and expiry, in
                    // that order. Text with too few parts for the indexes used throws, and the
                    // catch below turns that into a refusal with a message box.
                    String lictxt = Util.de(Util.read_txt(path));
                    string[] li = lictxt.Split(new string[] { "^" }, StringSplitOptions.None);

                    if (li[0].Equals(nowmac) && li[1].Equals(nowpcname))
                    {
                        string s_nowdt = DateTime.Now.ToString("yyyy-MM-dd");
                        // A getday_remain result of zero or below refuses access; any positive
                        // count grants it.
                        if (Util.getday_remain(li[2], s_nowdt) <= 0)
                        {
                            dbconn.Authok = false;
                            ret = false;
                        }
                        else
                        {
                            dbconn.Authok = true;
                            ret = true;
                        }
                    }
                    else
                    {
                        dbconn.Authok = false;
                        ret = false;
                    }
                    // Runs after either outcome above and may change Authok, but ret, and so this
                    // method's return value, reflects only the lic.txt comparison.
                    dtloginCheck();
                }
                catch (Exception e1)
                {
                    dbconn.Authok = false;
                    ret = false;
                    MessageBox.Show(e1.Message.ToString());
                }
            }
            // When lic.txt is missing, this returns false and leaves Authok as it was.
            return ret;
        }
        /// <summary>
        /// Passes today as the first date and the whole decoded licdt.txt text as the second to
        /// getday_remain. A result above 7 refuses access and shows a message sending the user to
        /// the admin program; 7 or below grants access. A missing file returns false and leaves
        /// Authok unchanged.
        /// </summary>
        public bool dtloginCheck()
        {
            if (rt.RegReadUser("fendania", "open").Equals("no"))
            {
                rt.WriteUserReg("fendania", "open", "");
            }
            bool ret = false;
            string LPath = dbconn.ExePath + "licdt.txt";
            if (System.IO.File.Exists(LPath))
            {
                try
                {
                    String txt_data = Util.de(Util.read_txt(LPath));
                    string[] li = txt_data.Split(new string[] { "^" }, StringSplitOptions.None);

                    if (!(Util.getday_remain(DateTime.Now.ToString("yyyy-MM-dd"), txt_data) <= 7))
                    {
                        dbconn.Authok = false;
                        ret = false;
                        MessageBox.Show("관리자프로그램에서 업데이트및 로그인을 해주세요!");
                    }
                    else
                    {
                        dbconn.Authok = true;
                        ret = true;
                    }
                }
                catch (Exception e1)
                {
                    dbconn.Authok = false;
                    ret = false;
                    MessageBox.Show(e1.Message.ToString());
                }
            }
            return ret;
        }

        /// <summary>
        /// Start-up sequence run by the fendania command. The order matters: dbconn paths must be
        /// set before LoadMyCuiGS and dtCheck, because both build file paths from dbconn.ExePath.
        /// Any exception is reported in one message box that tells the user to start the admin
        /// program first.
        /// </summary>
        public void procLoginCheck()
        {
            try
            {
                if (rt.RegReadUser("fendania", "open").Equals("no"))
                {
                    return;
                }
                dbconn.ExePath = rt.RegReadUser("fendania", "path");
                dbconn.UpdateExePath = rt.RegReadUser("fendania", "updatepath");
                // The registry path is concatenated directly, so it must already end with a
                // backslash for DWG to become a subfolder.
                dbconn.DWGPath = dbconn.ExePath + "DWG\\";

                string s_nowdt = DateTime.Now.ToString("yyyy-MM-dd");
                BuildMenuCUI_ap menu = new BuildMenuCUI_ap();
                menu.LoadMyCuiGS(dbconn.ExePath);
                // The return value is discarded; the call matters only for the Authok value it
                // leaves behind.
                this.dtCheck();
                // On the install day, access is granted outright, and the menu is loaded a second
                // time if gcad.cuix does not yet mention "fendania".
                if (rt.RegReadUser("fendania", "installdt").Equals(s_nowdt))
                {
                    dbconn.Authok = true;
                    if (!procLoginCheck_cuixcheck())
                    {
                        menu.LoadMyCuiGS(dbconn.ExePath);
                    }
                }

                // Plot devices, layers and appload run whatever the licence outcome.
                draw.GetPlotDeviceNames();
                draw.FirstCreateLayers();
                Help help = new Help();
                UtilShortCmd tutu = new UtilShortCmd();
                tutu.proc_appload();
            }
            catch (Exception e1)
            {
                Util.InfoMsg("procLoginCheck=>", "관리자프로그램을 먼저 실행하세요" + "\n" + e1.Message.ToString());
            }
        }
        /// <summary>
        /// Looks for "fendania" in gcad.cuix under the Support folder of the registry
        /// RoamableRootFolder; returns false when that file is missing.
        /// </summary>
        public bool procLoginCheck_cuixcheck()
        {
            bool ret = false;
            string scsfsfs = rt.RegReadUser("fendania", "RoamableRootFolder") + "Support\\gcad.cuix";
            if (System.IO.File.Exists(scsfsfs))
            {
                string[] lines = System.IO.File.ReadAllLines(scsfsfs, Encoding.Default);
                ret = CheckDoc(lines, "fendania");
            }
            return ret;
        }
        /// <summary>
        /// Returns true at the first line containing keyName as a case-sensitive substring; an
        /// empty array returns false.
        /// </summary>
        public bool CheckDoc(string[] lines, string keyName)
        {
            bool ret = false;
            foreach (string s in lines)
            {
                if (s.Contains(keyName))
                {
                    ret = true;
                    break;
                }
            }
            return ret;
        }
    }
}
