/*
 * Process-wide static settings shared across the program: install and drawing folders, default
 * line and tray names, and feet-to-metric conversion factors. It also keeps the current line and
 * text attributes as strings, three scale strings, two codes defaulting to "1", and 50 DataSet
 * slots. common's selection methods overwrite the TEXT fields with the last text they read.
 */
using System.Data;
using System.Data.SqlClient;
using GrxCAD.ApplicationServices;
using GrxCAD.DatabaseServices;
using GrxCAD.EditorInput;
using AcWin = GrxCAD.Windows;

namespace fendania
{
    class dbconn
    {
        public dbconn(string ConnStr_)
        {

        }

        public static string ExePathOri = @"C:\fendania\BinA\";
        public static string UpdateExePath = @"C:\fendania\";
        public static bool Authok = false;
        public static string ExePath = @"C:\fendania\BinA\";
        public static string DWGPath = @"C:\fendania\DWG\";
        public static string defLine = "1.천정매입배관배선";
        public static string defTray = "1.트레이";

        public static string CLAYER = "";

        /// <summary>
        /// 304.8 mm per foot, 0.09290304 m² per square foot, and 0.028317 m³ per cubic foot.
        /// </summary>
        public static double ftinMM = 304.8;
        public static double ft2inM2 = 0.09290304;
        public static double ft3inM3 = 0.028317;
        public static string LINELAYER = "";
        public static string LINETYPE = "";
        public static string LINEWEIGHT = "";
        public static string LINECOLOR = "";
        public static string LINEATTS = "";
        public static string LINEETC = "";
        public static string LINECODE = "";
        public static string LINEDESC11 = "";
        public static string LINEDESC22 = "";
        public static string TRAY = "";

        /// <summary>
        /// Filled by common.FilterSelectionSet_Text and FilterGetSelectionSet_Text: style and layer
        /// by name, height and colour index as ToString text.
        /// </summary>
        public static string TEXTSTYLE = "";
        public static string TEXTLAYER = "";
        public static string TEXTHEIGHT = "";
        public static string TEXTCOLOR = "";
        public static string TEXTATTS = "";

        public static string SCALE1 = "1";
        public static string SCALE2 = "1";
        public static string SCALE3 = "1";

        

        public static string BCODE = "1";
        public static string BJONG = "1";
        public static string COMP_CD = "";

        /// <summary>
        /// Fifty slots, each null until some code assigns a DataSet to it.
        /// </summary>
        public static DataSet[] ADS = new System.Data.DataSet[50];
    }
}
