/*
 * Loads key=value help text and opens a PDF help manual at a page looked up by tag. The
 * constructor calls fileread_server, which refreshes the base URL and both file names from the
 * HELP section of Configinput.ini and downloads the help text into the shared static helpdata.
 * fileread_server_tag then scans that text for a tag and launches a browser on the PDF with a
 * #page= fragment. fileread reads a local copy instead and overwrites the same helpdata when that
 * file exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Net;
using System.IO;
using System.Diagnostics;

namespace CADGS_Setup
{
    public class Help
    {
        /// <summary>
        /// Shared by every instance and both lookups; while it is empty, fileread returns an empty
        /// string for any tag.
        /// </summary>
        public static string helpdata = "";
        public static string GV_UPGRADE_URL = "https://helpdocs.example/manual/";

        public static string FileHelp = "help.txt";
        public static string FilePDF = "sasacaphelp.pdf";

        List<string> helpdatas = new List<string>();
        public Help()
        {
            Help.fileread_server("");
        }

        public string fileread(string str)
        {
            string sRet = "";
            string inputf = "C:\\sasacap\\BinA\\help.txt";
            if (System.IO.File.Exists(inputf))
            {
                helpdata = Util.read_txt(inputf);
            }
            // Every line is scanned and the last match is kept, so a later line with the same tag
            // overrides an earlier one; only the text between the first and any second '=' is
            // returned.
            foreach (string str1 in helpdata.Split('\n'))
            {
                if (str1.Contains(str) && str1.Contains("="))
                {
                    sRet = str1.Split('=')[1].Trim();
                }
            }
            return sRet;
        }

        public static string fileread_server(string str)
        {
            // Each read is passed the same default as the matching field initializer.
            Help.GV_UPGRADE_URL = Util.read_ini("HELP", "URL", "https://helpdocs.example/manual/", 132, FSMain.ExePath + "Configinput.ini");
            Help.FileHelp = Util.read_ini("HELP", "TXT", "help.txt", 132, FSMain.ExePath + "Configinput.ini");
            Help.FilePDF = Util.read_ini("HELP", "PDF", "sasacaphelp.pdf", 132, FSMain.ExePath + "Configinput.ini");

            string sRet = "";
            try
            {
                System.Net.ServicePointManager.Expect100Continue = true;
                // ServicePointManager settings are process-wide, so TLS 1.2 applies to every later
                // request, not only this one.
                System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls12;
                using (WebClient client = new WebClient())
                {
                    // The download address is the base URL with the file name appended, so the
                    // base needs a trailing slash, as its default has.
                    using (StreamReader stream = new StreamReader(client.OpenRead(Help.GV_UPGRADE_URL + Help.FileHelp)))
                    {
                        helpdata = stream.ReadToEnd();
                        // Text with no '=' holds no key=value pairs, so an empty string is
                        // returned, although helpdata keeps the downloaded text.
                        if (!helpdata.Contains("="))
                        {
                            return sRet;
                        }
                    }
                }

            }
            catch (Exception e) {

                // On failure the error is shown, and helpdata keeps its previous value, which is
                // then returned.
                MessageBox.Show(e.Message.ToString());
            }


            return helpdata;
        }


        public static string fileread_server_tag(string str)
        {
            // Page 4 is used when no line matches, or when the matching line has no '=' and the
            // index error is swallowed below.
            string sRet = "4";
            try
            {
                foreach (string str1 in helpdata.Split('\n'))
                {
                    // Unlike fileread, the first line containing the tag wins and no '=' is
                    // checked; e.g. the line "setup = 12" with tag "setup" opens the PDF at
                    // #page=12.
                    if (str1.Contains(str))
                    {
                        sRet = str1.Split('=')[1].Trim();
                        break;
                    }
                }
            }
            catch (Exception e)
            {

            }

            // The PDF is opened at base URL plus PDF name, with the page number as the fragment.
            System.Diagnostics.Process.Start("chrome.exe", Help.GV_UPGRADE_URL + Help.FilePDF + "#page=" + sRet);
            return sRet;
        }
    }
}
