// Stand-in of the CAD program's API (GrxCAD), plain and in memory, for running the plug-in outside the CAD.
// Symbol tables and their records: blocks (model and paper space), layers, linetypes, text styles, dimension styles, regapps.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GrxCAD.Colors;
using GrxCAD.Geometry;

namespace GrxCAD.DatabaseServices
{
    public abstract class SymbolTable : DBObject, IEnumerable
    {
        internal List<ObjectId> ids = new List<ObjectId>();
        internal IEnumerable<SymbolTableRecord> Records => ids.Select(i => i.Object).OfType<SymbolTableRecord>().Where(r => !r.IsErased);
        SymbolTableRecord Find(string key) => Records.FirstOrDefault(r => string.Equals(r.Name, key, StringComparison.OrdinalIgnoreCase));

        public bool Has(string key) => Find(key) != null;
        public bool Has(ObjectId id) => Records.Any(r => r.ObjectId == id);
        public ObjectId this[string key] => Find(key)?.ObjectId ?? throw new GrxCAD.Runtime.Exception("eKeyNotFound: " + key);

        public ObjectId Add(SymbolTableRecord value)
        {
            if (string.IsNullOrEmpty(value.Name) || Has(value.Name)) throw new GrxCAD.Runtime.Exception("eDuplicateRecordName: " + value.Name);
            Database.TransactionManager.Touch(this);
            var id = Database.Add(value, ObjectId);
            ids.Add(id);
            return id;
        }

        public IEnumerator GetEnumerator() => Records.Select(r => (object)r.ObjectId).GetEnumerator();
    }

    public abstract class SymbolTableRecord : DBObject
    {
        public string Name { get; set; }
        internal override string[] Keys => new[] { "Name" };
    }

    public class BlockTable : SymbolTable { internal override string DxfName => "TABLE"; }
    public class LayerTable : SymbolTable { internal override string DxfName => "TABLE"; }
    public class LinetypeTable : SymbolTable { internal override string DxfName => "TABLE"; }
    public class TextStyleTable : SymbolTable { internal override string DxfName => "TABLE"; }
    public class DimStyleTable : SymbolTable { internal override string DxfName => "TABLE"; }
    public class RegAppTable : SymbolTable { internal override string DxfName => "TABLE"; }

    public class BlockTableRecord : SymbolTableRecord, IEnumerable
    {
        public static string ModelSpace => "*Model_Space";
        public static string PaperSpace => "*Paper_Space";
        internal List<ObjectId> ids = new List<ObjectId>();
        internal override string DxfName => "BLOCK_RECORD";
        internal override string[] Keys => new[] { "Name", "Origin", "PathName" };
        internal IEnumerable<Entity> Entities => ids.Select(i => i.Object).OfType<Entity>().Where(e => !e.IsErased);

        public Point3d Origin { get; set; }
        public ObjectId LayoutId { get; internal set; }
        internal bool IsLayout => !LayoutId.IsNull;
        /// <summary>The drawing file an external reference points at (null for a plain block).</summary>
        public string PathName { get; set; }
        public bool IsFromExternalReference => !string.IsNullOrEmpty(PathName);

        public ObjectId AppendEntity(Entity entity)
        {
            Database.TransactionManager.Touch(this);
            if (entity.layer == null) entity.layer = (Database.Clayer.Object as LayerTableRecord)?.Name;
            var id = Database.Add(entity, ObjectId);
            ids.Add(id);
            return id;
        }

        /// <summary>The referenced drawing, read from PathName (relative paths are taken beside the host drawing).</summary>
        public Database GetXrefDatabase(bool includeUnresolved)
        {
            if (!IsFromExternalReference) return null;
            var path = DwgFile.Local(PathName);
            if (!Path.IsPathRooted(path)) path = Path.Combine(Path.GetDirectoryName(Database.Filename) ?? "", path);
            if (!File.Exists(path)) return null;
            var db = new Database(false, true);
            db.ReadDwgFile(path, FileOpenMode.OpenForReadAndAllShare, true, "");
            return db;
        }

        public override Extents3d? Bounds
        {
            get
            {
                Extents3d? r = null;
                foreach (var b in Entities.Select(e => e.Bounds).Where(b => b != null))
                    r = Extents3d.Of(Extents3d.Of(r, b.Value.MinPoint), b.Value.MaxPoint);
                return r;
            }
        }

        public IEnumerator GetEnumerator() => Entities.Select(e => (object)e.ObjectId).GetEnumerator();
    }

    public class LayerTableRecord : SymbolTableRecord
    {
        internal override string DxfName => "LAYER";
        internal override string[] Keys => new[] { "Name", "ColorIndex", "IsOff", "IsFrozen", "IsLocked" };
        public bool IsOff { get; set; }
        public bool IsFrozen { get; set; }
        public bool IsLocked { get; set; }
        internal short ColorIndex { get; set; } = 7;
        public Color Color { get => Color.FromColorIndex(ColorMethod.ByAci, ColorIndex); set => ColorIndex = value.ColorIndex; }
    }

    public class LinetypeTableRecord : SymbolTableRecord { internal override string DxfName => "LTYPE"; }
    public class RegAppTableRecord : SymbolTableRecord { internal override string DxfName => "APPID"; }

    public struct FontDescriptor
    {
        public FontDescriptor(string typeface, bool bold, bool italic, int characterSet, int pitchAndFamily)
        {
            TypeFace = typeface; Bold = bold; Italic = italic; CharacterSet = characterSet; PitchAndFamily = pitchAndFamily;
        }
        public string TypeFace { get; }
        public bool Bold { get; }
        public bool Italic { get; }
        public int CharacterSet { get; }
        public int PitchAndFamily { get; }
    }

    public class TextStyleTableRecord : SymbolTableRecord
    {
        internal override string DxfName => "STYLE";
        internal override string[] Keys => new[] { "Name", "FileName", "TypeFace", "TextSize" };
        public string FileName { get; set; } = "txt";
        public double TextSize { get; set; }
        internal string TypeFace { get => Font.TypeFace; set => Font = new FontDescriptor(value, false, false, 0, 0); }
        public FontDescriptor Font { get; set; } = new FontDescriptor("", false, false, 0, 0);
    }

    public class DimStyleTableRecord : SymbolTableRecord
    {
        internal override string DxfName => "DIMSTYLE";
        internal override string[] Keys => new[] { "Name", "Dimasz", "Dimdec", "Dimdle", "Dimdli", "Dimexe", "Dimexo", "Dimgap", "Dimscale", "Dimtad", "Dimtxt" };
        public double Dimasz { get; set; } = 2.5;
        public ObjectId Dimblk { get; set; }
        public Color Dimclrt { get; set; } = Color.FromColorIndex(ColorMethod.ByBlock, 0);
        public int Dimdec { get; set; } = 2;
        public double Dimdle { get; set; }
        public double Dimdli { get; set; } = 3.75;
        public char Dimdsep { get; set; } = '.';
        public double Dimexe { get; set; } = 1.25;
        public double Dimexo { get; set; } = 0.625;
        public double Dimgap { get; set; } = 0.625;
        public double Dimscale { get; set; } = 1;
        public int Dimtad { get; set; }
        public bool Dimtih { get; set; }
        public bool Dimtix { get; set; }
        public int Dimtmove { get; set; }
        public bool Dimtofl { get; set; }
        public bool Dimtoh { get; set; }
        public ObjectId Dimtxsty { get; set; }
        public double Dimtxt { get; set; } = 2.5;
        public bool Dimupt { get; set; }
    }

    public class ViewTableRecord : SymbolTableRecord
    {
        internal override string DxfName => "VIEW";
        public Point3d Target { get; set; }
        public Vector3d ViewDirection { get; set; } = Vector3d.ZAxis;
        public double ViewTwist { get; set; }
        public Point2d CenterPoint { get; set; }
        public double Height { get; set; } = 297;
        public double Width { get; set; } = 420;
    }
}
