/*
 * Removes the fendania plug-in as soon as the form loads. It reads install paths through
 * RegisterTool, strips the plug-in's lines from the text file at PrgDirFile, and takes its folders
 * out of a TRUSTEDPATHS list. button1_Click gathers the paths into fields and checks them, and
 * CheckDoc confirms the file mentions the plug-in. DelDoc then backs up and rewrites the file,
 * deletes the plug-in's settings and license file, writes the trimmed list back and closes the
 * form. The fields are shared state, so DelDoc relies on button1_Click having filled them first.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Windows.Forms;
using CADGS_Setup;

namespace UnInstallfendania
{
    public partial class FormMain : Form
    {
        #region 속성값지정
        private int r;
        string dllname = "fendania";
        string appNamePath = "";
        string cadCommand = "fendania";
        /// <summary>
        /// These path fields are filled by button1_Click and read by DelDoc.
        /// </summary>
        string AppDir = "";
        string DocDir = "";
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
        public string mac = "";
        List<string> MsgTxt = new List<string>();
        RegisterTool rt = new RegisterTool();
        string nowdt = "";
        string TRUSTEDPATHVar = "";
        #endregion

        #region 초기화 및 로드
        public FormMain()
        {
            InitializeComponent();
        }

        //로드
        private void FormMain_Load(object sender, EventArgs e)
        {
            
            // The uninstall runs immediately at load, without waiting for a click.
            button1_Click(sender, e);

        }

        //언인스톨
        private void button1_Click(object sender, EventArgs e)
        {
            cb1.Checked = false;
            try
            {
                PrgDirFile = rt.RegReadUser(dllname, "PrgDirFile");
                DocDir = PrgDirFile;
                PrgDir = rt.RegReadUser(dllname, "PrgDir");
                PrgDir2 = rt.RegReadUser(dllname, "PrgDir2");
                PrgDir3 = rt.RegReadUser(dllname, "PrgDir3");
                AppDir = rt.RegReadUser(dllname, "path");

                // All three folders must be known, or nothing is removed.
                if (PrgDir.Length < 1 || PrgDir2.Length < 1 || PrgDir3.Length < 1)
                {
                    MessageBox.Show("제거할자료 없음!");
                    return;
                }

                TRUSTEDPATHVar = rt.RegReadUser(dllname, "TRUSTEDPATHS");
                // The first read gives a key name, and that key's own TRUSTEDPATHS value holds the
                // semicolon-separated list.
                Variables = rt.RegReadUser(TRUSTEDPATHVar, "TRUSTEDPATHS");

                // The ";"-prefixed form is removed first so the separator goes with the entry. For
                // example, "A;B;C" with PrgDir3 "B" becomes "A;C". The plain replace then catches
                // an entry with no leading separator.
                Variables = Variables.Replace(";" + PrgDir3, "");
                Variables = Variables.Replace(PrgDir3, "");

                if (System.IO.File.Exists(DocDir))
                {
                    string[] lines = System.IO.File.ReadAllLines(DocDir, Encoding.Default);
                    // This stops before any change if no line contains the plug-in name.
                    bool isLisp = CheckDoc(lines, dllname);
                    if (!isLisp)
                    {
                        MessageBox.Show("제거할자료 없음!");
                        return;
                    }
                    // The same name is passed for all four filters, so every line containing it is
                    // dropped, apart from leading blank lines kept before the first non-empty
                    // line.
                    DelDoc(lines, "", dllname, dllname, dllname, dllname);
                }
                else
                {
                    MessageBox.Show(DocDir + "\n파일없음!");
                }

                
            }

            catch (Exception ex)
            {
                MessageBox.Show("설치실패\n" + ex.Message.ToString());
            }


        }

        #endregion

        #region 언인스톨처리
        //대체
        public bool DelDoc(string[] lines, string keyName, string r1, string r2, string r3, string r4)
        {
            bool b = false;
            try
            {
                //lines 대체
                string repLine = "";
                int cnt = 0;
                foreach (string line in lines)
                {
                    // Lines are kept unfiltered until the first non-empty one is kept, except one
                    // containing r1 (the plug-in's name). After that, any line containing r1 to r4
                    // is dropped.
                    if (repLine == "" && !line.Contains(r1))
                    {
                        repLine = line;
                    }
                    else
                    {

                        if (!line.Contains(r1) && !line.Contains(r2) && !line.Contains(r3) &&
                            !line.Contains(r4))
                        {
                            // Lines are rejoined with "\n", whatever line endings the file had.
                            repLine = repLine + "\n" + line;
                        }
                    }

                    cnt++;
                }

                //백업
                string bakPath = DocDir + DateTime.Now.ToString("yyyyMMddHHmmss") + ".bak";
                // The copy is made before the overwrite, with the timestamp and ".bak" appended
                // after the full file name, extension included.
                File.Copy(DocDir, bakPath);

                System.IO.File.WriteAllText(DocDir, repLine);


                //UserVariables 삭제
                rt.RegDeleteUser(dllname, "");


                //라이선스파일 삭제
                string licPath = AppDir + @"lic.txt";
                // AppDir is concatenated directly, so it must end with a path separator for this
                // to point inside the folder.
                if (File.Exists(licPath))
                {
                    File.Delete(licPath);
                }

                //일반경로 지우기
                Variables = Variables.Replace(";" + AppDir, "");
                // This collapses separators doubled by the removals.
                Variables = Variables.Replace(";;", ";");
                rt.WriteUserReg(TRUSTEDPATHVar, "TRUSTEDPATHS", Variables);

                

               
                MessageBox.Show("SASAC오토플롯 정상제거성공!\n종료합니다.");

                // Closing the main form ends the application.
                this.Close();
            }

            catch (Exception ex)
            {
                b = false;
                MessageBox.Show(ex.Message.ToString());

            }

            return b;
        }

        public bool CheckDoc(string[] lines, string keyName)
        {
            bool b = false;

            foreach (string line in lines)
            {

                // The scan stops at the first line containing keyName, compared case-sensitively.
                // An empty file gives false.
                if (line.Contains(keyName))
                {
                    b = true;
                    break;
                }
            }



            return b;


        }
        #endregion
    }
}
