/*
 * Loads key=value help text into one static string shared by every caller, then answers lookups
 * against it. The text comes either from a download or from a fixed local file. The constructor
 * starts the download, which first refreshes the base address and the text and PDF file names from
 * the HELP section of Configinput.ini. fileread looks up a value by substring. fileread_server_tag
 * turns a matched value into a page number and opens the help PDF at that page.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
namespace fendania
{
    public class Help
    {
        /// <summary>
        /// Static, so whichever method last wrote it (download or local file) decides what every
        /// later lookup in any instance sees.
        /// </summary>
        public static string helpdata = "";
        public static string GV_UPGRADE_URL = "https://help.example/sasacap/";
        public static string FileHelp = "help.txt";
        public static string FilePDF = "sasacaphelp.pdf";
        List<string> helpdatas = new List<string>();

        public Help()
        {
            fileread_server("");
        }

        public string fileread(string str)
        {
            string data = "";
            // When this fixed file exists, its text replaces the downloaded help for all callers,
            // not just this one.
            string filename = @"C:\sasacap\BinA\help.txt";
            if (System.IO.File.Exists(filename))
            {
                helpdata = Util.read_txt(filename);
            }


            // Every line containing str and an '=' is matched and the last match wins; a line
            // with no '=' (a heading) is skipped.
            foreach (string item in helpdata.Split('\n'))
            {
                if (item.Contains(str) && item.Contains("="))
                {
                    // Only the piece between the first and second '=' is kept and trimmed, so
                    // "Plot = 12\r" yields "12" and "a=b=c" yields "b".
                    data = (item.Split('=')[1]).Trim();
                }
            }



            return data;
        }
        public static string fileread_server(string str)
        {
            string data = "";
            GV_UPGRADE_URL = Util.read_ini("HELP", "URL", "https://help.example/sasacap/", 132, dbconn.ExePath + @"Configinput.ini");
            FileHelp = Util.read_ini("HELP", "TXT", "help.txt", 132, dbconn.ExePath + @"Configinput.ini");
            FilePDF = Util.read_ini("HELP", "PDF", "sasacaphelp.pdf", 132, dbconn.ExePath + @"Configinput.ini");


            try
            {

                System.Net.ServicePointManager.Expect100Continue = true;
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;



                using (System.Net.WebClient wc = new System.Net.WebClient())
                {
                    using (System.IO.StreamReader sr = new System.IO.StreamReader(wc.OpenRead(GV_UPGRADE_URL + FileHelp)))
                    {
                        helpdata = sr.ReadToEnd();
                        // Text with no '=' holds no entries; it still stays in helpdata, but the
                        // caller gets an empty string.
                        if (!helpdata.Contains("="))
                        {
                            return data;
                        }

                    }



                }


            }
            catch (Exception ex)
            {
                // A failed download is only reported in a message box; the method then returns
                // whatever helpdata held before.
                System.Windows.Forms.MessageBox.Show(ex.Message.ToString());
            }


            return helpdata;
        }
        public static string fileread_server_tag(string str)
        {
            // Defaults to page 1 when no line matches, or when the matching line has no '=' and
            // the index error is swallowed below.
            string data = "1";
            try
            {

                foreach (string item in helpdata.Split('\n'))
                {
                    if (item.Contains(str))
                    {
                        data = (item.Split('=')[1]).Trim();
                        break;
                    }
                }
            }
            catch (Exception)
            {
            }


            // A line "Layout=7" opens the configured PDF address with the anchor "#page=7".
            System.Diagnostics.Process.Start("chrome.exe", GV_UPGRADE_URL + FilePDF + "#page=" + data);





            return data;
        }
    }
}
