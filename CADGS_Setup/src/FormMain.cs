using System;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace CADGS_Setup
{
    // 설치 : 플러그인 파일 복사, CAD 시작스크립트와 TRUSTEDPATHS 등록, 레지스트리(fendania) 기록
    public partial class FormMain : Form
    {
        #region 속성값지정
        string dllname = "fendania";
        string cadCommand = "fendania";
        string cadReg = @"Autodesk\AutoCAD";
        string startScript = "gcad.lsp";
        string AppDir = "";
        string PrgDir = "";
        string PrgDir2 = "";
        string PrgDir3 = "";
        string PrgDirFile = "";
        string Variables = "";
        string CurVer = "";
        string ffCurVer = "";
        string Profiles = "";
        public string email = "";
        public string passwd = "";
        RegisterTool rt = new RegisterTool();
        string nowdt = "";
        #endregion

        public FormMain()
        {
            InitializeComponent();
        }

        //설치
        private void btnInstall_Click(object sender, EventArgs e)
        {
            try
            {
                // CAD 의 현재버전, 프로파일, 로밍폴더
                CurVer = rt.RegReadUser(cadReg, "CurVer");
                ffCurVer = rt.RegReadUser(cadReg + @"\" + CurVer, "CurVer");
                string cadKey = cadReg + @"\" + CurVer + @"\" + ffCurVer;
                Profiles = rt.RegReadUser(cadKey + @"\Profiles", "");
                string roam = rt.RegReadUser(cadKey, "RoamableRootFolder");
                if (CurVer.Length < 1 || ffCurVer.Length < 1 || Profiles.Length < 1 || roam.Length < 1)
                {
                    MessageBox.Show("설치된 CAD 를 찾을수 없습니다!");
                    return;
                }
                roam = AddSep(roam);

                // 플러그인 파일 복사 (이 프로그램 옆 fendania 폴더에서)
                string src = FSMain.ExePath + dllname + Path.DirectorySeparatorChar;
                if (!Directory.Exists(src))
                {
                    MessageBox.Show(src + "\n설치파일 없음!");
                    return;
                }
                AppDir = FSMain.exepathbin;
                foreach (string f in Directory.GetFiles(src, "*", SearchOption.AllDirectories))
                {
                    string dest = AppDir + f.Substring(src.Length);
                    Directory.CreateDirectory(Path.GetDirectoryName(dest));
                    File.Copy(f, dest, true);
                }
                File.Delete(AppDir + "loadcuix.txt");   // 메뉴를 다시 올린다

                // CAD 시작스크립트에 플러그인 로드 추가
                PrgDir = AppDir;
                PrgDir2 = roam + "Support" + Path.DirectorySeparatorChar;
                PrgDirFile = PrgDir2 + startScript;
                string script = File.Exists(PrgDirFile) ? File.ReadAllText(PrgDirFile, Encoding.Default) : "";
                if (!script.Contains(dllname))
                {
                    string add = script.Trim().Length < 1 ? ";; start-up\n" : script.EndsWith("\n") ? "" : "\n";
                    string dll = (AppDir + dllname + ".dll").Replace('\\', '/');
                    add += $"(command \"_.netload\" \"{dll}\")\n(command \"{cadCommand}\")\n";
                    Directory.CreateDirectory(PrgDir2);
                    File.AppendAllText(PrgDirFile, add);
                }

                // 프로파일 TRUSTEDPATHS 에 설치폴더 추가
                PrgDir3 = AppDir;
                string trusted = cadKey + @"\Profiles\" + Profiles + @"\Variables";
                Variables = rt.RegReadUser(trusted, "TRUSTEDPATHS");
                if (!Variables.Contains(PrgDir3))
                {
                    rt.WriteUserReg(trusted, "TRUSTEDPATHS", Variables.Length > 0 ? Variables + ";" + PrgDir3 : PrgDir3);
                }

                // 플러그인, 제거프로그램이 읽는 값
                nowdt = DateTime.Now.ToString("yyyy-MM-dd");
                rt.WriteUserReg(dllname, "path", AppDir);
                rt.WriteUserReg(dllname, "updatepath", AddSep(Path.GetDirectoryName(AppDir.TrimEnd(Path.DirectorySeparatorChar))));
                rt.WriteUserReg(dllname, "installdt", nowdt);
                rt.WriteUserReg(dllname, "RoamableRootFolder", roam);
                rt.WriteUserReg(dllname, "PrgDirFile", PrgDirFile);
                rt.WriteUserReg(dllname, "PrgDir", PrgDir);
                rt.WriteUserReg(dllname, "PrgDir2", PrgDir2);
                rt.WriteUserReg(dllname, "PrgDir3", PrgDir3);
                rt.WriteUserReg(dllname, "TRUSTEDPATHS", trusted);

                MessageBox.Show("설치가 완료되었습니다.\n" + AppDir);
            }
            catch (Exception ex)
            {
                MessageBox.Show("설치실패\n" + ex.Message);
            }
        }

        static string AddSep(string dir)
        {
            return dir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? dir : dir + Path.DirectorySeparatorChar;
        }

        //라이센스관리
        private void btnLicense_Click(object sender, EventArgs e)
        {
            using (FormLicense f = new FormLicense())
            {
                f.ShowDialog();
            }
        }
    }
}
