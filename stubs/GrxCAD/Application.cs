// Stand-in of the CAD program's API (GrxCAD), plain and in memory, for running the plug-in outside the CAD.
// The host application: documents, system variables, menus, and command text sent for later execution.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GrxCAD.DatabaseServices;
using GrxCAD.EditorInput;

namespace GrxCAD.ApplicationServices
{
    public static class Application
    {
        public static DocumentCollection DocumentManager { get; } = new DocumentCollection();

        /// <summary>Host commands met in text sent to execute (menu loads, lisp, ...), in order; the CAD itself would run them.</summary>
        public static List<string> HostCommands { get; } = new List<string>();
        /// <summary>Partial menus loaded now.</summary>
        public static List<string> PartialMenus { get; } = new List<string>();

        static readonly Dictionary<string, object> vars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase)
        {
            ["UNDOCTL"] = (short)21, ["MENUNAME"] = "gcad", ["CMDECHO"] = (short)1, ["FILEDIA"] = (short)1, ["BACKGROUNDPLOT"] = (short)2,
            ["DIMBLK"] = "", ["ACADVER"] = "1.0", ["ORTHOMODE"] = (short)0, ["SNAPMODE"] = (short)0, ["OSMODE"] = (short)4133,
        };

        static Database Db => HostApplicationServices.WorkingDatabase;
        static T Table<T>(ObjectId id) where T : SymbolTable => (T)id.Object;

        /// <summary>The value of a system variable, boxed in its own type (short, double or string).</summary>
        public static object GetSystemVariable(string name)
        {
            switch (name.ToUpperInvariant())
            {
                case "LTSCALE": return Db.Ltscale;
                case "CLAYER": return ((SymbolTableRecord)Db.Clayer.Object).Name;
                case "TEXTSTYLE": return ((SymbolTableRecord)Db.Textstyle.Object).Name;
                case "DIMTXSTY": return ((DimStyleTableRecord)Db.Dimstyle.Object).Dimtxsty.Object is SymbolTableRecord r ? r.Name : "Standard";
                case "CTAB": return Db.currentLayout;
                case "DWGNAME": return Path.GetFileName(DocumentManager.MdiActiveDocument?.Name ?? "");
                case "DWGPREFIX": return Path.GetDirectoryName(DocumentManager.MdiActiveDocument?.Name ?? "") + Path.DirectorySeparatorChar;
            }
            return vars.TryGetValue(name, out var v) ? v : throw new GrxCAD.Runtime.Exception("eInvalidInput: no system variable " + name);
        }

        /// <summary>Sets a system variable; the value is converted to the variable's own type.</summary>
        public static void SetSystemVariable(string name, object value)
        {
            var old = GetSystemVariable(name);
            var v = Convert.ChangeType(value, old.GetType(), System.Globalization.CultureInfo.InvariantCulture);
            switch (name.ToUpperInvariant())
            {
                case "LTSCALE": Db.Ltscale = (double)v; return;
                case "CLAYER": Db.Clayer = Table<LayerTable>(Db.LayerTableId)[(string)v]; return;
                case "TEXTSTYLE": Db.Textstyle = Table<TextStyleTable>(Db.TextStyleTableId)[(string)v]; return;
                case "DIMTXSTY": ((DimStyleTableRecord)Db.Dimstyle.Object).Dimtxsty = Table<TextStyleTable>(Db.TextStyleTableId)[(string)v]; return;
                case "CTAB": LayoutManager.Current.CurrentLayout = (string)v; return;
                case "DWGNAME": case "DWGPREFIX": case "ACADVER": throw new GrxCAD.Runtime.Exception("eInvalidInput: read-only " + name);
            }
            vars[name] = v;
        }

        public static void LoadPartialMenu(string file)
        {
            if (!File.Exists(OnDisk(DwgFile.Local(file)))) throw new GrxCAD.Runtime.Exception("eFileNotFound: " + file);
            if (!PartialMenus.Contains(file, StringComparer.OrdinalIgnoreCase)) PartialMenus.Add(file);
        }

        /// <summary>The path as it is named on disk, whatever the case of its parts (Windows file names ignore case).</summary>
        static string OnDisk(string path)
        {
            var dir = Path.GetDirectoryName(path);
            if (File.Exists(path) || Directory.Exists(path) || string.IsNullOrEmpty(dir)) return path;
            dir = OnDisk(dir);
            var name = Path.GetFileName(path);
            return (Directory.Exists(dir) ? Directory.EnumerateFileSystemEntries(dir).FirstOrDefault(e => Path.GetFileName(e).Equals(name, StringComparison.OrdinalIgnoreCase)) : null)
                ?? Path.Combine(dir, name);
        }

        public static bool UnloadPartialMenu(string file) => PartialMenus.RemoveAll(m => m.Equals(file, StringComparison.OrdinalIgnoreCase)) > 0;

        /// <summary>There is no window to show; the alert goes to the command line.</summary>
        public static void ShowAlertDialog(string message) => Console.Out.WriteLine("\n** " + message + " **");

        /// <summary>The late-bound application object: ActiveDocument.SendCommand queues text on the active document.</summary>
        public static object AcadApplication { get; } = new ComApplication();

        public class ComApplication { public ComDocument ActiveDocument => new ComDocument(); }
        public class ComDocument { public void SendCommand(string text) => DocumentManager.MdiActiveDocument.SendStringToExecute(text, true, false, true); }
    }

    public class DocumentCollection : IEnumerable
    {
        readonly List<Document> docs = new List<Document>();
        Document active;
        int untitled;

        public int Count => docs.Count;
        public IEnumerator GetEnumerator() => docs.GetEnumerator();

        public Document MdiActiveDocument
        {
            get => active;
            set { active = value; HostApplicationServices.WorkingDatabase = value?.Database; }
        }

        /// <summary>A new drawing (the template, a drawing file, is read when given).</summary>
        public Document Add(string templateFileName)
        {
            var db = new Database(true, false);
            if (!string.IsNullOrEmpty(templateFileName)) { db.ReadDwgFile(templateFileName, FileOpenMode.OpenForReadAndAllShare, true, ""); db.Filename = ""; }
            return Activate(new Document(db, Path.Combine(Directory.GetCurrentDirectory(), "Drawing" + ++untitled + ".dwg")));
        }

        public Document Open(string fileName, bool forReadOnly)
        {
            var db = new Database(false, false);
            db.ReadDwgFile(fileName, FileOpenMode.OpenForReadAndAllShare, true, "");
            return Activate(new Document(db, db.Filename) { IsReadOnly = forReadOnly });
        }

        Document Activate(Document d) { docs.Add(d); MdiActiveDocument = d; return d; }

    }

    public class Document
    {
        /// <summary>Text sent to execute, waiting for the current command to end.</summary>
        internal readonly Queue<string> pending = new Queue<string>();

        internal Document(Database db, string name) { Database = db; Name = name; Editor = new Editor(this); }
        public Database Database { get; }
        public Editor Editor { get; }
        public string Name { get; private set; }
        public bool IsReadOnly { get; internal set; }
        public TransactionManager TransactionManager => Database.TransactionManager;
        public DocumentLock LockDocument() => new DocumentLock();

        /// <summary>Queues the text; the host runs it after the current command ends.</summary>
        public void SendStringToExecute(string command, bool activate, bool wrapUpInactiveDoc, bool echoCommand) => pending.Enqueue(command);

        internal void Rename(string fileName) => Name = fileName;
    }

    public sealed class DocumentLock : IDisposable
    {
        public void Dispose() { }
    }
}
