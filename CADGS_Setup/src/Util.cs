using System;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

namespace CADGS_Setup
{
    // 공용 도구 (fendania 도 이 파일을 링크하므로 BCL, WinForms, DESDll 만 쓴다)
    internal static class Util
    {
        // lic.txt, licdt.txt 암복호화 키 (CADGS_Setup, fendania 공용, 8자)
        public const string DesKey = "fDn8sQ2k";

        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

        public static void add_ini(string section, string key, string val, string filePath)
        {
            WritePrivateProfileString(section, key, val, filePath);
        }

        public static string read_ini(string section, string key, string def, int size, string filePath)
        {
            StringBuilder retVal = new StringBuilder(Math.Max(size, 0));
            GetPrivateProfileString(section, key, def, retVal, size, filePath);
            return retVal.ToString();
        }

        // 파일 전체 (파일이 없으면 "")
        public static string read_txt(string path)
        {
            return File.Exists(path) ? File.ReadAllText(path) : "";
        }

        // 파일을 덮어쓴다 (폴더가 없으면 만든다)
        public static void Add_Text2(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllText(path, text);
        }

        public static string en(string str)
        {
            return new DESDll().ende("en", DesKey, str);
        }

        public static string de(string str)
        {
            return new DESDll().ende("de", DesKey, str);
        }

        // opt.ini 의 비밀번호 : 이 사용자만 풀 수 있게 DPAPI 로 감싼다
        public static string protect(string str)
        {
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(str), null, DataProtectionScope.CurrentUser));
        }

        // 감싸지 않은 값 (이전 opt.ini, 기본값) 은 그대로
        public static string unprotect(string str)
        {
            try
            {
                return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(str), null, DataProtectionScope.CurrentUser));
            }
            catch (Exception)
            {
                return str;
            }
        }

        // date - fromDate 의 일수 (yyyy-MM-dd)
        public static int getday_remain(string date, string fromDate)
        {
            return (DateTime.Parse(date, CultureInfo.InvariantCulture).Date - DateTime.Parse(fromDate, CultureInfo.InvariantCulture).Date).Days;
        }

        public static void InfoMsg(string title, string msg)
        {
            MessageBox.Show(msg, title);
        }

        public static void Delay(int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
            }
        }
    }
}
