extern alias setup;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Google.Cloud.Firestore;
using Microsoft.Win32;
using setup::CADGS_Setup;
using setup::CADGS_Setup.Module;
using Xunit;

namespace Tests
{
    public class SetupTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "setup" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        readonly bool hadCad = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Autodesk") != null;

        public SetupTests()
        {
            Directory.CreateDirectory(dir);
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\fendania", false);
            FSMain.ExePath = dir + "setup" + Path.DirectorySeparatorChar;
            FSMain.exepathbin = dir + "bin" + Path.DirectorySeparatorChar;
        }

        public void Dispose()
        {
            Registry.CurrentUser.OpenSubKey(@"SOFTWARE\fendania")?.Flush();   // Login's and the installer's writes
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\fendania", false);
            if (!hadCad) Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\Autodesk", false);
            Directory.Delete(dir, true);
        }

        // Mono saves a registry key late unless it is closed: close each one written here.
        static void Set(string key, string name, string value)
        {
            using (var k = Registry.CurrentUser.CreateSubKey(key)) k.SetValue(name, value);
        }

        static void Click(Form f, string button) => Ui.Find<Button>(f, button).PerformClick();

        [Fact]
        public void Login_fills_in_the_saved_sign_in_refuses_short_input_and_the_sign_in_service_refuses_without_writing_a_licence()
        {
            Directory.CreateDirectory(FSMain.ExePath);
            Util.add_ini("Login", "email", "a@b.c", FSMain.ExePath + "opt.ini");
            Util.add_ini("Login", "password", Util.protect("123456"), FSMain.ExePath + "opt.ini");
            var form = new FormLogin();
            string filled = null;
            form.Shown += (s, e) =>
            {
                filled = Ui.Find<TextBox>(form, "email").Text + " " + Ui.Find<TextBox>(form, "passwd").Text;
                Click(form, "btnLogin");
                Ui.Find<TextBox>(form, "email").Text = "user@mail.example";
                Click(form, "btnLogin");
            };
            var texts = Ui.Show(form);

            Assert.Equal("a@b.c 123456", filled);
            Assert.Equal(2, texts.Count);
            Assert.Equal("이메일과 비밀번호를 정확히 입력하세요!", texts[0]);
            Assert.StartsWith("로그인에 실패하였습니다.\n", texts[1]);
            Assert.Equal("", FSMain.Fuserid);
            Assert.False(File.Exists(FSMain.exepathbin + "lic.txt"));
        }

        [Fact]
        public void Install_writes_files_script_trusted_path_and_values_and_the_uninstaller_removes_them()
        {
            string src = FSMain.ExePath + "fendania" + Path.DirectorySeparatorChar, roam = dir + "roam" + Path.DirectorySeparatorChar;
            string script = roam + "Support" + Path.DirectorySeparatorChar + "gcad.lsp", bin = FSMain.exepathbin;
            Directory.CreateDirectory(src + "DWG");
            File.WriteAllText(src + "fendania.cuix", "");
            File.WriteAllText(src + "DWG" + Path.DirectorySeparatorChar + "BBD.dwg", "d");
            Directory.CreateDirectory(Path.GetDirectoryName(script));
            File.WriteAllText(script, "(setq a 1)\n");
            Set(@"SOFTWARE\Autodesk\AutoCAD", "CurVer", "R1");
            Set(@"SOFTWARE\Autodesk\AutoCAD\R1", "CurVer", "CAD-1");
            Set(@"SOFTWARE\Autodesk\AutoCAD\R1\CAD-1", "RoamableRootFolder", roam);
            Set(@"SOFTWARE\Autodesk\AutoCAD\R1\CAD-1\Profiles", "", "P");
            const string vars = @"SOFTWARE\Autodesk\AutoCAD\R1\CAD-1\Profiles\P\Variables";
            Set(vars, "TRUSTEDPATHS", "/opt/t");

            var form = new FormMain { email = "user@mail.example", passwd = "secret99" };
            form.Shown += (s, e) => Click(form, "btnInstall");
            Assert.Equal(new[] { "설치가 완료되었습니다.\n" + bin }, Ui.Show(form));

            Assert.True(File.Exists(bin + "fendania.cuix") && File.Exists(bin + "DWG" + Path.DirectorySeparatorChar + "BBD.dwg"));
            Assert.Equal("(setq a 1)\n(command \"_.netload\" \"" + bin + "fendania.dll\")\n(command \"fendania\")\n", File.ReadAllText(script));
            Assert.Equal("/opt/t;" + bin, Registry.CurrentUser.OpenSubKey(vars).GetValue("TRUSTEDPATHS"));
            Registry.CurrentUser.OpenSubKey(vars).Flush();   // saves what the installer wrote before the uninstaller deletes
            using (var k = Registry.CurrentUser.OpenSubKey(@"SOFTWARE\fendania"))
            {
                k.Flush();
                Assert.Equal(bin, k.GetValue("path"));
                Assert.Equal(roam, k.GetValue("RoamableRootFolder"));
                Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), k.GetValue("installdt"));
                Assert.Equal(script, k.GetValue("PrgDirFile"));
                Assert.Equal(@"Autodesk\AutoCAD\R1\CAD-1\Profiles\P\Variables", k.GetValue("TRUSTEDPATHS"));
            }

            Assert.Equal(new[] { "SASAC오토플롯 정상제거성공!\n종료합니다." }, Ui.Show(new UnInstallfendania.FormMain()));
            Assert.Equal("(setq a 1)", File.ReadAllText(script));
            using (var k = Registry.CurrentUser.OpenSubKey(vars))
            {
                k.Flush();
                Assert.Equal("/opt/t", k.GetValue("TRUSTEDPATHS"));
            }
            Assert.Null(Registry.CurrentUser.OpenSubKey(@"SOFTWARE\fendania"));
        }

        [Fact]
        public void Install_without_the_CAD_refuses()
        {
            Registry.CurrentUser.DeleteSubKeyTree(@"SOFTWARE\Autodesk", false);
            var form = new FormMain();
            form.Shown += (s, e) => Click(form, "btnInstall");
            Assert.Equal(new[] { "설치된 CAD 를 찾을수 없습니다!" }, Ui.Show(form));
            Assert.Null(Registry.CurrentUser.OpenSubKey(@"SOFTWARE\fendania"));
        }

        // The group admin and two licensed users, u1 and u2, in the document store.
        static void Seed(string maxcount)
        {
            FSMain.database = FirestoreDb.Create("test" + Guid.NewGuid().ToString("N"));
            FSMain.Fgr_cd = "admin";
            var users = FSMain.database.Collection("users");
            users.Document("admin").SetAsync(new Dictionary<string, object> { { "maxcount", maxcount }, { "desc2", "2031-01-01" } }).Wait();
            foreach (string u in new[] { "u1", "u2" })
            {
                users.Document(u).SetAsync(new Dictionary<string, object> { { "desc2", "2031-01-01" }, { "uuid", "OS-" + u }, { "opt1", "PC-" + u } }).Wait();
                users.Document("admin").Collection("license").Document(u).SetAsync(new Dictionary<string, object> { { "license", u }, { "email", u + "@mail.example" }, { "desc2", "2031-01-01" } }).Wait();
            }
            Assert.True(FSMain.GetAllDocuments_Users_exists("sasacap", "admin").Result);
        }

        static users User(string id) => FSMain.database.Collection("users").Document(id).GetSnapshotAsync().Result.ConvertTo<users>();

        [Fact]
        public void Licence_form_lists_seats_and_resets_the_checked_seat_and_location()
        {
            Seed("5");
            var form = new FormLicense();
            string[] listed = null;
            form.Shown += (s, e) =>
            {
                var lv = Ui.Find<ListView>(form, "listView1");
                listed = lv.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray();
                lv.Items[0].Selected = true;
                lv.Items[1].Checked = true;
                Click(form, "btnInit");
                lv.Items[0].Checked = true;
                form.GetType().GetMethod("btninit_uuid_Click", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
            };
            var texts = Ui.Show(form);

            Assert.Equal(new[] { "u1", "u2" }, listed);
            Assert.Equal(new[] { "라이센스 초기화를 성공적으로 수행하였습니다", "위치 초기화를 성공적으로 수행하였습니다" }, texts);
            Assert.Equal(new[] { "u1" }, FSMain.sLicense.Select(l => l.license));
            Assert.Equal("2000-01-01", User("u2").desc2);
            Assert.Equal("2031-01-01", User("u1").desc2);
            Assert.Equal(("", ""), (User("u1").uuid, User("u1").opt1));
            Assert.Equal(("OS-u2", "PC-u2"), (User("u2").uuid, User("u2").opt1));
        }

        [Fact]
        public void Licence_form_refuses_an_add_over_the_seat_count_and_an_add_the_sign_in_refuses()
        {
            Seed("2");
            var form = new FormLicense();
            form.Shown += (s, e) =>
            {
                Ui.Find<TextBox>(form, "email").Text = "new@mail.example";
                Click(form, "button1");
                FSMain.Susers.maxcount = "3";
                Click(form, "button1");
            };
            Assert.Equal(new[] { "계약된 라이센스가 초과 하였습니다.", "라이센스를 추가할수 없습니다." }, Ui.Show(form));
            Assert.Equal(2, FSMain.database.Collection("users").Document("admin").Collection("license").GetSnapshotAsync().Result.Documents.Count);
        }

        [Fact]
        public void An_expired_trial_or_paid_licence_is_refused_and_no_licence_file_is_written()
        {
            Login login = null;
            Ui.Run(() => login = new Login("", ""));
            FSMain.Susers = new users { desc2 = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"), maxcount = "3" };
            FSMain.mandt = FSMain.Susers.desc2;
            foreach (string check in new[] { "GetSpecificData_Users_check_regular", "GetSpecificData_Users_check_Trial" })
            {
                FSMain.FPhotoUrl = check.EndsWith("Trial") ? "" : "OS-1_PC-1";
                object ok = null;
                var texts = Ui.Run(() => ok = typeof(Login).GetMethod(check, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(login, new object[] { "users", "u", "1" }));
                Assert.False((bool)ok);
                Assert.StartsWith("기한이 종료되었읍니다", Assert.Single(texts));
                Assert.Equal(-1, FSMain.dayr);
            }
            Assert.False(File.Exists(FSMain.exepathbin + "lic.txt"));
            Application.DoEvents();   // takes up the trial's Application.Exit
        }

        [Fact]
        public void A_new_user_whose_name_lacks_a_part_is_refused_and_not_saved()
        {
            Login login = null;
            Ui.Run(() => login = new Login("", ""));
            FSMain.database = FirestoreDb.Create("test" + Guid.NewGuid().ToString("N"));
            FSMain.database.Collection("config").Document("base").SetAsync(new Dictionary<string, object> { { "sido1", "" }, { "sido2", "" } }).Wait();
            (FSMain.Fuserid, FSMain.FName) = ("new", "sasacap_1_name");
            var texts = Ui.Run(() => typeof(Login).GetMethod("GetSpecificData_Users", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(login, new object[] { "users", "new" }));
            Application.DoEvents();
            Assert.StartsWith("정상적이지 않습니다", Assert.Single(texts));
            Assert.Null(User("new"));
        }
    }
}
