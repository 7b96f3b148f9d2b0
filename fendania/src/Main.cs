/*
 * Registers the plugin with the GrxCAD host: this class is the extension entry point, and each
 * CommandMethod maps a command name to a helper object held in a field. The fendania command runs
 * the start-up login sequence. The export commands ap_dwg, ap_dwgu, ap_pdf and ap_print run only
 * when Login.dtCheck succeeds; the other commands have no licence check. The layer-based drawing
 * commands save the current layer with Util.getCurrentLayer, make a working layer current, draw,
 * then restore the saved layer with Util.setCurrentLayer. The scmd dialog turns a chosen
 * abbreviation back into command text sent to the active document.
 */
using GrxCAD.ApplicationServices;
using GrxCAD.Runtime;
using GrxCAD.DatabaseServices;
using System;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;

namespace fendania
{
    /// <summary>
    /// The helper objects are created with the instance and shared by every command method on it;
    /// the login field in particular carries no state of its own between calls, because results go
    /// to dbconn.
    /// </summary>
    public class main : IExtensionApplication
    {
        Draw draw = new Draw();
        ONOff onf = new ONOff();
        expoprt ex = new expoprt();
        UtilShortCmd us = new UtilShortCmd();
        Login login = new Login();
        DimensionDraw dims = new DimensionDraw();

        /// <summary>
        /// Runs when the host loads the assembly and writes a greeting to the active document's
        /// command line.
        /// </summary>
        public void Initialize()
        {
            GrxCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n Hello GStar Cad alnono Start! Menu 생성은 ap_menu");
        }

        public void Terminate()
        {
            System.Console.WriteLine("Cleaning up...");
        }
        /// <summary>
        /// Sets FILEDIA to 1 so that file commands show dialogs, then runs the start-up sequence
        /// that loads paths, the menu and layers.
        /// </summary>
        [CommandMethod("fendania")]
        public void aseldraw_menu()
        {
            GrxCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n Hello GStar Cad alnono!  Menu 생성은 ap_menu!");
            GrxCAD.ApplicationServices.Application.SetSystemVariable("FILEDIA", 1);
            login.procLoginCheck();
        }

        /// <summary>
        /// Opens a web page by handing the address to explorer.exe.
        /// </summary>
        [CommandMethod("belbelor")]
        public void m_ap_belbelort()
        {
            Process.Start("explorer.exe", "https://vendor.example");
        }
        [CommandMethod("aselupdate_r")]
        public void m_aselupdate()
        {
        }
        [CommandMethod("setconfig")]
        public void m_setconfig()
        {
            GrxCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor.WriteMessage("\n Hello ZWCad m_setconfig!");
        }
        /// <summary>
        /// Each export call makes dtCheck reread lic.txt, so a licence file replaced mid-session
        /// takes effect on the next export. A refusal shows a message telling the user to log in
        /// from the admin program.
        /// </summary>
        [CommandMethod("ap_dwg")]
        public void m_ap_dwg()
        {
            if (login.dtCheck())
            {
                ex.apd("DWG");
            }
            else
            {
                Util.InfoMsg("알림", "관리자오트플롯에서 로그인을 하셔야 사용할수 있습니다.");
            }
        }
        /// <summary>
        /// Uses the same licence gate as ap_dwg but calls the separate apdu routine.
        /// </summary>
        [CommandMethod("ap_dwgu")]
        public void m_ap_dwgu()
        {
            if (login.dtCheck())
            {
                ex.apdu("DWGU");
            }
            else
            {
                Util.InfoMsg("알림", "관리자오트플롯에서 로그인을 하셔야 사용할수 있습니다.");
            }
        }
        [CommandMethod("ap_pdf")]
        public void m_ap_pdf()
        {
            if (login.dtCheck())
            {
                ex.apd("PDF");
            }
            else
            {
                Util.InfoMsg("알림", "관리자오트플롯에서 로그인을 하셔야 사용할수 있습니다.");
            }
        }
        [CommandMethod("ap_print")]
        public void m_ap_print()
        {
            if (login.dtCheck())
            {
                ex.apd("PRINT");
            }
            else
            {
                Util.InfoMsg("알림", "관리자오트플롯에서 로그인을 하셔야 사용할수 있습니다.");
            }
        }

        /// <summary>
        /// The address is wrapped in quotes because it contains spaces, so chrome.exe receives it
        /// as one argument.
        /// </summary>
        [CommandMethod("ap_help")]
        public void m_ap_help()
        {
            Process.Start("chrome.exe", "\"https://docs.example/fendania /fendania help.pdf#page=1\"");
        }
        /// <summary>
        /// Runs font replacement with no licence check, unlike the export commands.
        /// </summary>
        [CommandMethod("ap_fontreplace")]
        public void m_fontreplace()
        {
            ex.fontreplace("FONT");
        }

        /// <summary>
        /// Writes an empty loadcuix.txt under dbconn.ExePath before loading the menu from the same
        /// folder.
        /// </summary>
        [CommandMethod("smenu")]
        public void m_ap_menu()
        {
            UtilWF.Add_Text2(dbconn.ExePath + "loadcuix.txt", "");
            BuildMenuCUI_ap menu = new BuildMenuCUI_ap();
            menu.LoadMyCuiGS(dbconn.ExePath);
        }
        [CommandMethod("ap_unmenu")]
        public void m_ap_unmenu()
        {
            BuildMenuCUI_ap menu = new BuildMenuCUI_ap();
            menu.UnLoadMyCuiGS(dbconn.ExePath);
        }
        /// <summary>
        /// Opens the A3 sample drawing for editing (forReadOnly false), then restores the working
        /// database saved beforehand, so later database calls still target the document that ran
        /// the command.
        /// </summary>
        [CommandMethod("ap_sample")]
        public void m_ap_sample()
        {
            Database working_database = GrxCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database;
            string path = dbconn.ExePath + "A3샘플폼.dwg";
            if (File.Exists(path))
            {
                GrxCAD.ApplicationServices.Application.DocumentManager.Open(path, false);
                GrxCAD.DatabaseServices.HostApplicationServices.WorkingDatabase = working_database;
            }
            else
            {
                Util.InfoMsg("", "파일이 존재하지 않습니다.");
            }
        }
        /// <summary>
        /// Saves the current layer, switches to the DIM layer for drawing, then restores the saved
        /// layer. If ap_dds throws, the saved layer is restored too and the error is shown.
        /// </summary>
        [CommandMethod("sds")]
        public void ap_dds()
        {
            try
            {
                Util.getCurrentLayer();
                draw.FirstCreateLayers_sub_case("DIM");
                dims.ap_dds();
                Util.setCurrentLayer();
            }
            catch (System.Exception ex)
            {
                Util.setCurrentLayer();
                Util.InfoMsg("error", ex.Message.ToString());
            }
        }
        /// <summary>
        /// Uses the same save, switch and restore pattern as sds, drawing in SDR mode through
        /// draw_dimension.
        /// </summary>
        [CommandMethod("sdr")]
        public void ap_ddr()
        {
            try
            {
                Util.getCurrentLayer();
                draw.FirstCreateLayers_sub_case("DIM");
                dims.draw_dimension("SDR");
                Util.setCurrentLayer();
            }
            catch (System.Exception ex)
            {
                Util.setCurrentLayer();
                Util.InfoMsg("error", ex.Message.ToString());
            }
        }
        /// <summary>
        /// The arithmetic commands are named by the operator symbols themselves, and each one
        /// forwards to UtilShortCmd.
        /// </summary>
        [CommandMethod("/")]
        public void Calc_Div()
        {
            us.Calc_Div();
        }
        [CommandMethod("-")]
        public void Calc_Minus()
        {
            us.Calc_Minus();
        }
        [CommandMethod("+")]
        public void Calc_Plus()
        {
            us.Calc_Plus();
        }
        [CommandMethod("*")]
        public void Calc_Mux()
        {
            us.Calc_Mux();
        }

        /// <summary>
        /// le passes true and lf passes false to their layer filters; sce and scf below follow the
        /// same true and false pairing for color.
        /// </summary>
        [CommandMethod("le")]
        public void m_maketool_sle()
        {
            onf.layer_except_sle(true);
        }
        [CommandMethod("lf")]
        public void m_maketool_slf()
        {
            onf.layer_except_slf(false);
        }
        [CommandMethod("lc")]
        public void m_maketool_slc()
        {
            onf.layer_except_slc();
        }
        [CommandMethod("lo")]
        public void layer_except_on()
        {
            onf.layer_except_on();
        }
        [CommandMethod("sce")]
        public void m_maketool_sce()
        {
            onf.color_except_sce(true);
        }
        [CommandMethod("scf")]
        public void m_maketool_scf()
        {
            onf.color_except_scf(false);
        }
        [CommandMethod("sco")]
        public void m_maketool_sco()
        {
            onf.color_except_off();
        }
        [CommandMethod("scc")]
        public void m_maketool_scc()
        {
            onf.layer_except_scc();
        }

        [CommandMethod("Z0")]
        public void m_maketool_zero()
        {
            us.ele_zeo();
        }

        [CommandMethod("du")]
        public void m_du()
        {
            dims.dim_u();
        }
        [CommandMethod("dh")]
        public void proc_dh()
        {
            dims.dim_dh();
        }
        [CommandMethod("dc")]
        public void proc_ddc()
        {
            dims.dim_ddc();
        }

        [CommandMethod("br")]
        public void proc_br()
        {
            us.proc_br();
        }
        [CommandMethod("jl")]
        public void proc_jl()
        {
            us.proc_jl();
        }
        [CommandMethod("jc")]
        public void proc_jc()
        {
            us.proc_jc();
        }
        [CommandMethod("CS")]
        public void proc_cs()
        {
            us.proc_cs();
        }
        [CommandMethod("CT")]
        public void proc_ct()
        {
            us.proc_ct();
        }
        /// <summary>
        /// Without a try block here, setCurrentLayer runs only when proc_apy returns normally; the
        /// same holds for VUD, BBD and LED.
        /// </summary>
        [CommandMethod("APY")]
        public void proc_apy()
        {
            Util.getCurrentLayer();
            draw.FirstCreateLayers_sub_case("AREA");
            us.proc_apy();
            Util.setCurrentLayer();
        }
        [CommandMethod("VUD")]
        public void proc_vud()
        {
            Util.getCurrentLayer();
            draw.FirstCreateLayers_sub_case("AREA");
            us.proc_vud();
            Util.setCurrentLayer();
        }
        [CommandMethod("BBD")]
        public void proc_bbd()
        {
            Util.getCurrentLayer();
            draw.FirstCreateLayers_sub_case("DIM");
            dims.ap_bbd();
            Util.setCurrentLayer();
        }
        /// <summary>
        /// LED draws on a layer named after itself, while BBD uses DIM and APY and VUD use AREA.
        /// </summary>
        [CommandMethod("LED")]
        public void proc_led()
        {
            Util.getCurrentLayer();
            draw.FirstCreateLayers_sub_case("LED");
            dims.ap_led();
            Util.setCurrentLayer();
        }
        [CommandMethod("slm")]
        public void proc_slm()
        {
            draw.FirstCreateLayers_sub();
        }




        /// <summary>
        /// Shows the shortcut dialog modally, centred on its parent, and acts only when it closes
        /// with OK. Each case sends exactly the text it matched, so choosing a name runs the
        /// command registered under that name. A returned value with no case does nothing.
        /// </summary>
        [CommandMethod("scmd")]
        public void shortcmd()
        {
            using (FormShotCmd frm = new FormShotCmd())
            {
                frm.StartPosition = FormStartPosition.CenterParent;
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    string ret = frm.ReturnValue1; //부모 창에 텍스트박스 내용 출력하기 위한 값
                    // Matching is case-sensitive, so the dialog must return these names in upper
                    // case.
                    switch (ret)
                    {
                        case "SDS":
                            do_command("SDS");
                            break;
                        case "SDR":
                            do_command("SDR");
                            break;
                        case "+":
                            do_command("+");
                            break;
                        case "-":
                            do_command("-");
                            break;
                        case "*":
                            do_command("*");
                            break;
                        case "/":
                            do_command("/");
                            break;
                        case "LO":
                            do_command("LO");
                            break;
                        case "LE":
                            do_command("LE");
                            break;
                        case "LF":
                            do_command("LF");
                            break;
                        case "LC":
                            do_command("LC");
                            break;
                        case "SCO":
                            do_command("SCO");
                            break;
                        case "SCE":
                            do_command("SCE");
                            break;
                        case "SCF":
                            do_command("SCF");
                            break;
                        case "SCC":
                            do_command("SCC");
                            break;
                        case "DU":
                            do_command("DU");
                            break;
                        case "DH":
                            do_command("DH");
                            break;
                        case "DC":
                            do_command("DC");
                            break;
                        case "Z0":
                            do_command("Z0");
                            break;
                        case "BY":
                            do_command("BY");
                            break;
                        case "BR":
                            do_command("BR");
                            break;
                        case "JL":
                            do_command("JL");
                            break;
                        case "JC":
                            do_command("JC");
                            break;
                        case "LED":
                            do_command("LED");
                            break;
                        case "BBD":
                            do_command("BBD");
                            break;
                        case "CS":
                            do_command("CS");
                            break;
                        case "CT":
                            do_command("CT");
                            break;
                        case "APY":
                            do_command("APY");
                            break;
                        case "SLM":
                            do_command("SLM");
                            break;
                        case "C1":
                            do_command("C1");
                            break;
                        case "C2":
                            do_command("C2");
                            break;
                        case "C3":
                            do_command("C3");
                            break;
                        case "C4":
                            do_command("C4");
                            break;
                        case "VUD":
                            do_command("VUD");
                            break;
                        // SMENU builds the menu through BuildMenuCUI_load instead of sending a
                        // command, unlike every other case.
                        case "SMENU":
                            BuildMenuCUI_ap menu = new BuildMenuCUI_ap();
                            menu.BuildMenuCUI_load(dbconn.ExePath);
                            break;
                    }
                }
            }
        }
        /// <summary>
        /// Queues cmd followed by a space, which acts as Enter on the command line, for the active
        /// document. SendStringToExecute runs the text after the current command returns, not
        /// immediately. The flags are activate false, wrapUpInactiveDoc false and echoCommand true.
        /// </summary>
        public void do_command(string cmd)
        {
            GrxCAD.ApplicationServices.Document doc = GrxCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
            GrxCAD.EditorInput.Editor ed = GrxCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;
            doc.SendStringToExecute(cmd + " ", false, false, true);
        }
    }
}
