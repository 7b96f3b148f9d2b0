using System;
using System.IO;
using Microsoft.Win32;
using UnInstallfendania;
using Xunit;

namespace Tests
{
    public class UninstallTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "uninst" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;

        public UninstallTests()
        {
            Directory.CreateDirectory(dir);
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\fendania", false);
        }

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\fendania", false);
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\CadProfileTest", false);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void Uninstall_cleans_the_script_the_trusted_paths_the_licence_and_the_key()
        {
            string script = dir + "startup.lsp";
            File.WriteAllText(script, "(command \"netload\" \"" + dir + "fendania.dll\")\n(setq a 1)\n(setq b 2)\nfendania\n");
            File.WriteAllText(dir + "lic.txt", "x");
            using (var k = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\CadProfileTest\Variables"))
                k.SetValue("TRUSTEDPATHS", "/opt/a;" + dir + ";/opt/b");
            using (var k = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\fendania"))
            {
                k.SetValue("PrgDirFile", script);
                k.SetValue("PrgDir", dir);
                k.SetValue("PrgDir2", dir);
                k.SetValue("PrgDir3", dir);
                k.SetValue("path", dir);
                k.SetValue("TRUSTEDPATHS", @"CadProfileTest\Variables");
            }

            var texts = Ui.Show(new FormMain());

            Assert.Equal("SASAC오토플롯 정상제거성공!\n종료합니다.", Assert.Single(texts));
            Assert.Equal("(setq a 1)\n(setq b 2)", File.ReadAllText(script));
            Assert.Single(Directory.GetFiles(dir, "startup.lsp*.bak"));
            Assert.False(File.Exists(dir + "lic.txt"));
            Assert.Null(Registry.CurrentUser.OpenSubKey(@"SOFTWARE\fendania"));
            using (var k = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\CadProfileTest\Variables"))
                Assert.Equal("/opt/a;/opt/b", k.GetValue("TRUSTEDPATHS"));
        }

        [Fact]
        public void Nothing_installed_says_so()
        {
            Assert.Equal(new[] { "제거할자료 없음!" }, Ui.Show(new FormMain()));
        }
    }
}
