/*
 * Holds static layer and block names, a folder path, and shared lists of colour numbers, names and
 * object ids, used as process-wide state by the rest of the program.
 */
using System.Collections.Generic;
using GrxCAD.DatabaseServices;

namespace fendania
{
    class pubvar
    {
        public pubvar()
        {
        }
        /// <summary>
        /// These fields are static, so every caller reads and writes the same instances; nothing in
        /// this class clears the lists or the collection.
        /// </summary>
        public static string layName = "ASLAYER";
        public static string layName2 = "ASLAYER2";
        public static string layBlock = "BLOCKSCAN";
        public static string layBlockM = "BLOCKMAKE";
        public static string folder = @"C:\CAD\CADAlnono_DLL\dwg\";
        public static List<short> listlco = new List<short>() { };
        public static DBObjectCollection gobjs = new DBObjectCollection();
        public static List<short> listceo = new List<short>() { };
        public static List<short> listceo2 = new List<short>() { };
        public static List<string> listleo = new List<string>() { };
        public static List<string> listleo2 = new List<string>() { };
        public static List<string> listlse = new List<string>() { };
        public static List<string> listlse2 = new List<string>() { };
        public static List<ObjectId> listlse_object = new List<ObjectId>() { };
        public static List<ObjectId> listlse_object2 = new List<ObjectId>() { };
    }
}
