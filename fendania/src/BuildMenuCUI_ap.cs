/*
 * Loads and unloads the partial CUIX menu fendania.cuix, found in a caller-given folder, in a
 * GrxCAD session. The text file loadcuix.txt under dbconn.ExePath works as a flag: while it reads
 * "yes", both load paths skip loading. LoadMyCuiGS writes "yes" after queuing a load and clears
 * the flag on failure. Unloading either calls UnloadPartialMenu at once or queues a cuiunload
 * command, which later puts back CMDECHO and FILEDIA.
 */
using GrxCAD.ApplicationServices;
using GrxCAD.EditorInput;
using GrxCAD.Runtime;
using System;

namespace fendania
{
    public class BuildMenuCUI_ap : IExtensionApplication
    {
        public void Initialize()
        {
        }

        public void Terminate()
        {
        }

        /// <summary>
        /// Loads straight through LoadPartialMenu instead of queuing a command, and only catches
        /// GrxCAD.Runtime.Exception, so other exceptions reach the caller.
        /// </summary>
        [CommandMethod("bml")]
        public void BuildMenuCUI_load(string Exepath_)
        {
            // Exepath_ is joined without a separator, so it must end with one: "C:\app\" gives
            // "C:\app\fendania.cuix".
            string vstr_cui_genset = Exepath_ + "fendania.cuix";

            try
            {

                Document document = Application.DocumentManager.MdiActiveDocument;
                if (document == null) return;

                Editor ed = document.Editor;

                string vstr_menu = (string)Application.GetSystemVariable("MENUNAME") + ".cuix";

                // Any text other than exactly "yes" leads to a load.
                if (!UtilWF.Get_ReadText(dbconn.ExePath + "loadcuix.txt").Equals("yes"))
                {
                    Application.LoadPartialMenu(vstr_cui_genset.ToLower());
                }


            }
            catch (GrxCAD.Runtime.Exception e)
            {
                Util.InfoMsg("procLoginCheck=>",e.Message.ToString());
            }
        }

        /// <summary>
        /// Unloads right away and leaves the flag file alone, so a later LoadMyCuiGS still reads
        /// "yes" and skips the load.
        /// </summary>
        public void UnBuildMenuCUI(string Exepath_)
        {
            string vstr_cui_genset = Exepath_ + "fendania.cuix";

            Document document = Application.DocumentManager.MdiActiveDocument;
            if (document == null) return;

            Editor ed = document.Editor;

            string vstr_menu = (string)Application.GetSystemVariable("MENUNAME") + ".cuix";
            Application.UnloadPartialMenu(vstr_cui_genset.ToLower());
        }

        public void LoadMyCuiGS(string Exepath_)
        {
            string vstr_cui_genset = Exepath_ + "fendania.cuix";
            try
            {
                Document document = Application.DocumentManager.MdiActiveDocument;

                if (!UtilWF.Get_ReadText(dbconn.ExePath + "loadcuix.txt").Equals("yes"))
                {

                    // With FILEDIA at 0, the command takes the file name from the command line
                    // instead of opening a file dialog; the user's value is set back after it.
                    object fdlg = Application.GetSystemVariable("FILEDIA");
                    Application.SetSystemVariable("FILEDIA", 0);
                    // A copy that is already loaded is unloaded first, so the queued cuiload loads
                    // it afresh.
                    Application.UnloadPartialMenu(vstr_cui_genset.ToLower());
                    // SendStringToExecute only queues the command, so the load runs after this
                    // method returns and the flag below is written before the menu is actually
                    // loaded. The quotes keep paths with spaces intact, and a space ends the
                    // command and then the setvar, like Enter.
                    document.SendStringToExecute("_.cuiload \"" + vstr_cui_genset + "\" (setvar \"FILEDIA\" " + fdlg + ") ", false, false, false);

                    UtilWF.Add_Text2(dbconn.ExePath + "loadcuix.txt", "yes");
                }
            }
            catch (System.Exception e)
            {
                // Clearing the flag lets the next call try the load again.
                UtilWF.Add_Text2(dbconn.ExePath + "loadcuix.txt", "");
                Util.InfoMsg("알림", "CUI 에러" + e.Message.ToString());
            }
        }

        public void UnLoadMyCuiGS(string Exepath_)
        {
            string vstr_cui_genset = Exepath_ + "fendania.cuix";
            try
            {
                Document document = Application.DocumentManager.MdiActiveDocument;
                // Both values are read before they change, so the queued setvar calls can put back
                // the user's settings once cuiunload has run.
                object echo = Application.GetSystemVariable("CMDECHO");
                object fdlg = Application.GetSystemVariable("FILEDIA");

                // Set now rather than in the queued string, so they are already in effect when
                // cuiunload runs; unlike LoadMyCuiGS, this path never clears the flag.
                Application.SetSystemVariable("CMDECHO", 0);
                Application.SetSystemVariable("FILEDIA", 0);

                document.SendStringToExecute("_.cuiunload \"" + vstr_cui_genset + "\" (setvar \"CMDECHO\" " + echo + ")(setvar \"FILEDIA\" " + fdlg + ") ", false, false, false);
            }
            catch (System.Exception e)
            {
                Util.InfoMsg("알림", "CUI 에러" + e.Message.ToString());
            }
        }

    }
}
