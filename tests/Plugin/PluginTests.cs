// Tests of the plug-in's start (load, fendania), menu, sample, layer, message and browser commands, and of the
// licence gate's refusals, run through the host example.
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using cadhost;
using fendania;
using GrxCAD.ApplicationServices;
using GrxCAD.DatabaseServices;
using Microsoft.Win32;
using Xunit;
using Application = GrxCAD.ApplicationServices.Application;

namespace Tests
{
    public class PluginTests : IDisposable
    {
        // The install folder (with capitals: the menu path is lower-cased before it is loaded).
        readonly string dir = Path.Combine(Path.GetTempPath(), "Fd" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        readonly Host host;

        public PluginTests()
        {
            Directory.CreateDirectory(dir);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "A3샘플폼.dwg"), dir + "A3샘플폼.dwg");
            File.WriteAllText(dir + "fendania.cuix", "");
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\fendania", false);
            using (var k = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\fendania"))
            {
                k.SetValue("path", dir);
                k.SetValue("installdt", "2020-01-01");
            }
            dbconn.ExePath = dir;
            host = Host.Start();
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\fendania", false);
            Directory.Delete(dir, true);
        }

        string[] Layers()
        {
            var db = host.Doc.Database;
            using (var tr = db.TransactionManager.StartTransaction())
                return ((LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead)).Cast<ObjectId>()
                    .Select(id => ((LayerTableRecord)tr.GetObject(id, OpenMode.ForRead)).Name).ToArray();
        }

        static readonly string[] Standard = { "DIM", "AREA", "LED", "TEX", "ALNONO 도면명", "ALNONO 도면번호" };

        [Fact]
        public void Load_greets_on_the_command_line()
        {
            var old = Console.Out;
            var log = new StringWriter();
            Console.SetOut(log);
            try { Host.Start(); }
            finally { Console.SetOut(old); }
            Assert.Contains("Hello GStar Cad alnono Start! Menu 생성은 ap_menu", log.ToString());
        }

        [Fact]
        public void Fendania_reads_its_folder_loads_the_menu_lists_the_devices_makes_the_layers_and_fetches_the_help()
        {
            File.WriteAllText(dir + "Configinput.ini", "[HELP]\nURL=" + new Uri(dir).AbsoluteUri + "\nTXT=help.txt\n");
            File.WriteAllText(dir + "help.txt", "[LE]\nLE=3\n");
            dbconn.ExePath = "";
            int before = Application.HostCommands.Count;

            Assert.Empty(Ui.Run(() => host.Run("fendania")));

            Assert.Equal(dir, dbconn.ExePath);
            Assert.Equal("yes", File.ReadAllText(dir + "loadcuix.txt"));
            Assert.Equal(new[] { "_.cuiload \"" + dir + "fendania.cuix\" (setvar \"FILEDIA\" 1)", "(load \"C:\\\\fendania\\\\BinA\\\\sasacgs.lsp\")" },
                Application.HostCommands.Skip(before));
            Assert.Equal(PlotSettingsValidator.Current.GetPlotDeviceList().Cast<string>(), File.ReadAllLines(dir + "printc.txt"));
            Assert.Contains("monochrome.ctb", File.ReadAllLines(dir + "stylec.txt"));
            Assert.Subset(Layers().ToHashSet(), Standard.ToHashSet());
            Assert.Equal("[LE]\nLE=3\n", fendania.Help.helpdata);
            Assert.Equal("3", new fendania.Help().fileread("LE"));
        }

        [Fact]
        public void Fendania_does_nothing_while_open_is_no()
        {
            Registry.SetValue(@"HKEY_CURRENT_USER\SOFTWARE\fendania", "open", "no");
            int before = Application.HostCommands.Count;
            host.Run("fendania");
            Assert.False(File.Exists(dir + "loadcuix.txt"));
            Assert.Equal(before, Application.HostCommands.Count);
            Assert.DoesNotContain("DIM", Layers());
        }

        [Fact]
        public void Smenu_reloads_the_menu_and_ap_unmenu_unloads_it()
        {
            File.WriteAllText(dir + "loadcuix.txt", "yes");
            int before = Application.HostCommands.Count;
            foreach (string command in new[] { "smenu", "ap_unmenu" })
            {
                Application.SetSystemVariable("FILEDIA", 1);   // the user's, as the CAD's run of the queued setvar leaves it
                host.Run(command);
            }
            Assert.Equal(new[] { "_.cuiload \"" + dir + "fendania.cuix\" (setvar \"FILEDIA\" 1)",
                "_.cuiunload \"" + dir + "fendania.cuix\" (setvar \"CMDECHO\" 1)(setvar \"FILEDIA\" 1)" },
                Application.HostCommands.Skip(before));
            Assert.Equal("yes", File.ReadAllText(dir + "loadcuix.txt"));
        }

        [Fact]
        public void Scmd_smenu_loads_the_menu_unless_the_flag_says_it_is_loaded()
        {
            void Smenu() => Ui.Run(() => host.Run("scmd"), f =>
            {
                Ui.Find<ListBox>(f, "lstCmd").SelectedItem = "SMENU";
                Ui.Find<Button>(f, "btnOk").PerformClick();
            });
            string menu = (dir + "fendania.cuix").ToLower();
            Application.UnloadPartialMenu(menu);
            File.WriteAllText(dir + "loadcuix.txt", "yes");
            Smenu();
            Assert.DoesNotContain(menu, Application.PartialMenus);
            File.Delete(dir + "loadcuix.txt");
            Smenu();
            Assert.Contains(menu, Application.PartialMenus);
        }

        [Fact]
        public void Ap_sample_opens_the_sample_form_or_says_it_is_missing()
        {
            var first = host.Doc;
            host.Run("ap_sample");
            Assert.NotSame(first, host.Doc);
            Assert.Equal(dir + "A3샘플폼.dwg", host.Doc.Name);
            using (var tr = host.Doc.Database.TransactionManager.StartTransaction())
                Assert.Contains(((BlockTableRecord)tr.GetObject(host.Doc.Database.CurrentSpaceId, OpenMode.ForRead)).Cast<ObjectId>(),
                    id => tr.GetObject(id, OpenMode.ForRead) is DBText t && t.TextString == "A3-001");
            Ui.Run(() => host.Run("APY"));
            using (var tr = host.Doc.Database.TransactionManager.StartTransaction())
                Assert.Equal("0", ((LayerTableRecord)tr.GetObject(host.Doc.Database.Clayer, OpenMode.ForRead)).Name);

            File.Delete(dir + "A3샘플폼.dwg");
            var last = host.Doc;
            Assert.Contains("파일이 존재하지 않습니다.", host.Run("ap_sample"));
            Assert.Same(last, host.Doc);
        }

        [Fact]
        public void Slm_creates_the_standard_layers()
        {
            host.Run("slm");
            Assert.Subset(Layers().ToHashSet(), Standard.ToHashSet());
        }

        [Fact]
        public void Setconfig_writes_its_message_and_belbelor_and_ap_help_start_the_browser_with_one_address()
        {
            Assert.Contains("Hello ZWCad m_setconfig!", host.Run("setconfig"));

            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", dir + Path.PathSeparator + path);
            try
            {
                string Browse(string command, string program)
                {
                    File.WriteAllText(dir + program, "#!/bin/sh\nprintf '%s\\n' \"$@\" > \"$0.args\"\n");
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("chmod", "+x " + dir + program) { UseShellExecute = false }).WaitForExit();
                    host.Run(command);
                    for (int i = 0; i < 100 && !File.Exists(dir + program + ".args"); i++) Thread.Sleep(50);
                    Thread.Sleep(100);
                    return File.ReadAllText(dir + program + ".args");
                }
                Assert.Equal("https://vendor.example\n", Browse("belbelor", "explorer.exe"));
                Assert.Equal("https://docs.example/fendania /fendania help.pdf#page=1\n", Browse("ap_help", "chrome.exe"));
            }
            finally { Environment.SetEnvironmentVariable("PATH", path); }
        }

        [Fact]
        public void The_licence_gate_refuses_no_licence_another_pcs_and_an_expired_one()
        {
            var login = new Login();
            Assert.False(login.dtCheck());
            Assert.Contains("관리자오트플롯에서 로그인을 하셔야 사용할수 있습니다.", host.Run("ap_pdf"));
            string log = "";
            Ui.Run(() => log = host.Run("apd", "PDF"));
            Assert.Contains("; error: TargetParameterCountException", log);

            string today = DateTime.Now.ToString("yyyy-MM-dd");
            File.WriteAllText(dir + "lic.txt", Util.en("OTHER-OS^OTHER-PC^2099-12-31"));
            Assert.False(login.dtCheck());
            File.WriteAllText(dir + "lic.txt", Util.en(Mac.GetOsID() + "^" + SystemInformation.ComputerName + "^" + today));
            Assert.False(login.dtCheck());
            Assert.False(dbconn.Authok);
        }
    }
}
