using System;
using System.IO;
using System.Windows.Forms;

namespace fendania
{
    //텍스트 파일 읽기/쓰기 (폼 공용)
    class UtilWF
    {
        /// <summary>
        /// 파일 내용을 text 로 바꾼다 (덮어쓰기)
        /// </summary>
        public static void Add_Text2(string path, string text)
        {
            File.WriteAllText(path, text);
        }

        /// <summary>
        /// 파일 내용 (앞뒤 공백 제거), 파일이 없으면 ""
        /// </summary>
        public static string Get_ReadText(string path)
        {
            if (!File.Exists(path)) return "";
            return File.ReadAllText(path).Trim();
        }

        /// <summary>
        /// 파일의 줄들로 콤보 목록을 채운다. filter 가 있으면 그 문자열이 들어간 줄만
        /// </summary>
        public static void Get_ReadText_combo(string path, ComboBox cb, string filter = "")
        {
            cb.Items.Clear();
            if (!File.Exists(path)) return;
            foreach (string line in File.ReadAllLines(path))
            {
                if (line.Trim().Length > 0 && line.Contains(filter))
                    cb.Items.Add(line.Trim());
            }
        }
    }
}
