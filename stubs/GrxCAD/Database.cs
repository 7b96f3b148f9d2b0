// Stand-in of the CAD program's API (GrxCAD), plain and in memory, for running the plug-in outside the CAD.
// Database core: object ids and handles, the database with its symbol tables, and transactions that roll back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GrxCAD.Geometry;
using GrxCAD.Runtime;

namespace GrxCAD.DatabaseServices
{
    public enum OpenMode { ForRead, ForWrite, ForNotify }
    public enum FileOpenMode { OpenForReadAndWriteNoShare, OpenForReadAndReadShare, OpenForReadAndAllShare }
    public enum DwgVersion { AC1032, Current = AC1032 }
    public enum DxfCode { Start = 0, BlockName = 2, LayerName = 8 }
    public enum FindFileHint { Default }

    public struct Handle
    {
        public Handle(long value) { Value = value; }
        public long Value { get; }
        public override string ToString() => Value.ToString("X");
    }

    public struct ObjectId : IEquatable<ObjectId>
    {
        internal ObjectId(Database db, long handle) { Database = db; Handle = new Handle(handle); }
        public static ObjectId Null => default;
        public Database Database { get; }
        public Handle Handle { get; }
        public bool IsNull => Database == null;
        public bool IsErased => Object?.IsErased ?? false;
        public RXClass ObjectClass => Object?.RXClass;
        internal DBObject Object => Database != null && Database.objects.TryGetValue(Handle.Value, out var o) ? o : null;
        public bool Equals(ObjectId o) => Database == o.Database && Handle.Value == o.Handle.Value;
        public override bool Equals(object o) => o is ObjectId i && Equals(i);
        public override int GetHashCode() => Handle.Value.GetHashCode();
        public static bool operator ==(ObjectId a, ObjectId b) => a.Equals(b);
        public static bool operator !=(ObjectId a, ObjectId b) => !a.Equals(b);
        public override string ToString() => "(" + Handle + ")";
    }

    public class ObjectIdCollection : DisposableWrapper, IEnumerable
    {
        internal readonly List<ObjectId> list = new List<ObjectId>();
        public ObjectIdCollection() { }
        public ObjectIdCollection(ObjectId[] ids) { list.AddRange(ids); }
        public int Count => list.Count;
        public ObjectId this[int index] => list[index];
        public int Add(ObjectId value) { list.Add(value); return list.Count - 1; }
        public IEnumerator GetEnumerator() => list.GetEnumerator();
    }

    public class DBObjectCollection : RXObject, IEnumerable
    {
        readonly List<DBObject> list = new List<DBObject>();
        public int Count => list.Count;
        public DBObject this[int index] => list[index];
        public int Add(DBObject value) { list.Add(value); return list.Count - 1; }
        public IEnumerator GetEnumerator() => list.GetEnumerator();
    }

    public struct TypedValue
    {
        public TypedValue(int typeCode, object value) { TypeCode = (short)typeCode; Value = value; }
        public short TypeCode { get; }
        public object Value { get; }
    }

    public class ResultBuffer : DisposableWrapper
    {
        internal readonly List<TypedValue> values;
        public ResultBuffer(params TypedValue[] values) { this.values = new List<TypedValue>(values); }
        public TypedValue[] AsArray() => values.ToArray();
    }

    /// <summary>Base of every database object. The same instance lives in the database for its whole life.</summary>
    public abstract class DBObject : RXObject
    {
        internal List<TypedValue> xdata = new List<TypedValue>();
        public ObjectId ObjectId { get; internal set; }
        public ObjectId OwnerId { get; internal set; }
        public Handle Handle => ObjectId.Handle;
        public Database Database => ObjectId.Database;
        public bool IsErased { get; internal set; }
        public virtual Extents3d? Bounds => null;
        internal abstract string DxfName { get; }
        internal RXClass RXClass => new RXClass(GetType().Name, DxfName);
        /// <summary>Property names kept in the drawing file.</summary>
        internal virtual string[] Keys => new string[0];

        public void UpgradeOpen() { }
        public void Erase() { Database?.TransactionManager.Touch(this); IsErased = true; }

        public ResultBuffer XData
        {
            get => xdata.Count == 0 ? null : new ResultBuffer(xdata.ToArray());
            set
            {
                var groups = Groups(value.values);
                xdata = Groups(xdata).Where(g => !groups.Any(n => Same(n[0], g[0]))).Concat(groups).SelectMany(g => g).ToList();
            }
        }

        public ResultBuffer GetXDataForApplication(string appName)
        {
            var g = Groups(xdata).FirstOrDefault(x => string.Equals((string)x[0].Value, appName, StringComparison.OrdinalIgnoreCase));
            return g == null ? null : new ResultBuffer(g.ToArray());
        }

        static bool Same(TypedValue a, TypedValue b) => string.Equals((string)a.Value, (string)b.Value, StringComparison.OrdinalIgnoreCase);

        static List<List<TypedValue>> Groups(List<TypedValue> v)
        {
            var r = new List<List<TypedValue>>();
            foreach (var t in v)
            {
                if (t.TypeCode == 1001) r.Add(new List<TypedValue>());
                if (r.Count > 0) r[r.Count - 1].Add(t);
            }
            return r;
        }

        /// <summary>A field-by-field copy; lists and dictionaries are copied, not shared.</summary>
        internal DBObject Copy()
        {
            var c = (DBObject)MemberwiseClone();
            CopyFields(this, c);
            return c;
        }

        internal static void CopyFields(object from, object to)
        {
            for (var t = from.GetType(); t != null; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var v = f.GetValue(from);
                    if (v != null && f.FieldType.IsGenericType && (v is IList || v is IDictionary))
                        v = Activator.CreateInstance(v.GetType(), v);
                    f.SetValue(to, v);
                }
        }

        /// <summary>Called when the object gets its id (children such as vertices get theirs too).</summary>
        internal virtual void OnAdded() { }
    }

    public class Database : RXObject
    {
        internal readonly Dictionary<long, DBObject> objects = new Dictionary<long, DBObject>();
        internal long nextHandle = 1;
        internal readonly Dictionary<string, ObjectId> layouts = new Dictionary<string, ObjectId>(StringComparer.OrdinalIgnoreCase);
        internal string currentLayout = "Model";

        public Database(bool buildDefaultDrawing, bool noDocument)
        {
            TransactionManager = new TransactionManager(this);
            BuildDefault();
        }

        public TransactionManager TransactionManager { get; }
        public string Filename { get; internal set; } = "";
        public ObjectId BlockTableId { get; private set; }
        public ObjectId LayerTableId { get; private set; }
        public ObjectId LinetypeTableId { get; private set; }
        public ObjectId TextStyleTableId { get; private set; }
        public ObjectId DimStyleTableId { get; private set; }
        public ObjectId RegAppTableId { get; private set; }
        public ObjectId Clayer { get; set; }
        public ObjectId Textstyle { get; set; }
        public ObjectId Dimstyle { get; set; }
        public double Dimdli { get; set; } = 3.75;
        public double Ltscale { get; set; } = 1;
        /// <summary>The base point the drawing has when it is inserted as a block.</summary>
        public Point3d Insbase { get; set; }

        /// <summary>Takes the style's values as the drawing's current dimension variables.</summary>
        public void SetDimstyleData(DimStyleTableRecord style) => Dimdli = style.Dimdli;

        public ObjectId CurrentSpaceId => ((BlockTable)BlockTableId.Object)[currentLayout.Equals("Model", StringComparison.OrdinalIgnoreCase) ? BlockTableRecord.ModelSpace : BlockTableRecord.PaperSpace];
        internal BlockTableRecord ModelSpace => (BlockTableRecord)((BlockTable)BlockTableId.Object)[BlockTableRecord.ModelSpace].Object;
        internal T Table<T>(ObjectId id) where T : SymbolTable => (T)id.Object;

        void BuildDefault()
        {
            objects.Clear();
            layouts.Clear();
            nextHandle = 1;
            currentLayout = "Model";
            BlockTableId = Add(new BlockTable());
            LayerTableId = Add(new LayerTable());
            LinetypeTableId = Add(new LinetypeTable());
            TextStyleTableId = Add(new TextStyleTable());
            DimStyleTableId = Add(new DimStyleTable());
            RegAppTableId = Add(new RegAppTable());
            Clayer = Table<LayerTable>(LayerTableId).Add(new LayerTableRecord { Name = "0" });
            foreach (var n in new[] { "ByBlock", "ByLayer", "Continuous" }) Table<LinetypeTable>(LinetypeTableId).Add(new LinetypeTableRecord { Name = n });
            Textstyle = Table<TextStyleTable>(TextStyleTableId).Add(new TextStyleTableRecord { Name = "Standard" });
            Dimstyle = Table<DimStyleTable>(DimStyleTableId).Add(new DimStyleTableRecord { Name = "Standard" });
            Table<RegAppTable>(RegAppTableId).Add(new RegAppTableRecord { Name = "ACAD" });
            var bt = Table<BlockTable>(BlockTableId);
            foreach (var (space, layout) in new[] { (BlockTableRecord.ModelSpace, "Model"), (BlockTableRecord.PaperSpace, "Layout1") })
            {
                var btr = new BlockTableRecord { Name = space };
                bt.Add(btr);
                var lay = new Layout(layout == "Model") { LayoutName = layout, BlockTableRecordId = btr.ObjectId };
                btr.LayoutId = layouts[layout] = Add(lay);
            }
        }

        internal ObjectId Add(DBObject o, ObjectId owner = default, long handle = 0)
        {
            if (!o.ObjectId.IsNull) throw new GrxCAD.Runtime.Exception("eAlreadyInDb");
            if (handle == 0) handle = nextHandle;
            else if (objects.ContainsKey(handle)) throw new GrxCAD.Runtime.Exception("eDuplicateHandle: " + handle.ToString("X"));
            nextHandle = Math.Max(nextHandle, handle + 1);
            o.ObjectId = new ObjectId(this, handle);
            o.OwnerId = owner;
            objects[handle] = o;
            TransactionManager.Created(o);
            o.OnAdded();
            return o.ObjectId;
        }

        internal void Remove(DBObject o) { objects.Remove(o.Handle.Value); o.ObjectId = ObjectId.Null; }

        internal ObjectId GetObjectId(Handle objHandle) =>
            objects.ContainsKey(objHandle.Value) ? new ObjectId(this, objHandle.Value) : ObjectId.Null;

        /// <summary>Reads a drawing in the stand-in's text format (see DwgFile) into this database.</summary>
        public void ReadDwgFile(string fileName, FileOpenMode mode, bool allowCPConversion, string password)
        {
            if (!File.Exists(DwgFile.Local(fileName))) throw new GrxCAD.Runtime.Exception("eFileNotFound: " + fileName);
            BuildDefault();
            Filename = Path.GetFullPath(DwgFile.Local(fileName));
            DwgFile.Read(this, fileName);
        }

        /// <summary>The file was read whole, so there is nothing left to let go.</summary>
        public void CloseInput(bool closeFile) { }

        public void SaveAs(string fileName, DwgVersion version)
        {
            DwgFile.Write(this, fileName);
            Filename = Path.GetFullPath(DwgFile.Local(fileName));
        }

        /// <summary>Defines (or redefines) block blockName from the model space of dataBase.</summary>
        public ObjectId Insert(string blockName, Database dataBase, bool preserveSourceDatabase)
        {
            var bt = Table<BlockTable>(BlockTableId);
            var btr = bt.Has(blockName) ? (BlockTableRecord)bt[blockName].Object : null;
            if (btr == null) bt.Add(btr = new BlockTableRecord { Name = blockName });
            btr.Origin = dataBase.Insbase;
            foreach (var e in btr.Entities) e.IsErased = true;
            btr.ids.Clear();
            CloneEntities(dataBase.ModelSpace.Entities, btr);
            return btr.ObjectId;
        }

        /// <summary>Copies this database's entities into the owner block, which may lie in another database (the blocks, layers and styles they name come along).</summary>
        public void WblockCloneObjects(ObjectIdCollection identifiers, ObjectId id, IdMapping mapping, DuplicateRecordCloning cloning, bool deferTranslation)
        {
            var source = identifiers.list.Select(i => i.Object).OfType<Entity>().ToList();
            var copies = id.Database.CloneEntities(source, (BlockTableRecord)id.Object);
            for (int i = 0; i < source.Count; i++) mapping?.map.Add(source[i].ObjectId, copies[i].ObjectId);
        }

        internal List<Entity> CloneEntities(IEnumerable<Entity> source, BlockTableRecord owner)
        {
            var result = new List<Entity>();
            foreach (var e in source.ToList())
            {
                var c = e.CopyEntity();
                Import(e.Database, c);
                owner.AppendEntity(c);
                result.Add(c);
            }
            return result;
        }

        /// <summary>Makes sure the layer, text style and block that a copied entity names exist here.</summary>
        void Import(Database from, Entity c)
        {
            var lt = Table<LayerTable>(LayerTableId);
            if (!lt.Has(c.Layer))
            {
                var src = from?.Table<LayerTable>(from.LayerTableId);
                var rec = src != null && src.Has(c.Layer) ? (LayerTableRecord)src[c.Layer].Object.Copy() : new LayerTableRecord { Name = c.Layer };
                rec.ObjectId = ObjectId.Null;
                lt.Add(rec);
            }
            if (c is ITextEntity t && !Table<TextStyleTable>(TextStyleTableId).Has(t.Style))
            {
                var src = from?.Table<TextStyleTable>(from.TextStyleTableId);
                var rec = src != null && src.Has(t.Style) ? (TextStyleTableRecord)src[t.Style].Object.Copy() : new TextStyleTableRecord { Name = t.Style };
                rec.ObjectId = ObjectId.Null;
                Table<TextStyleTable>(TextStyleTableId).Add(rec);
            }
            if (c is BlockReference br)
            {
                var srcBtr = (BlockTableRecord)br.BlockTableRecord.Object;
                var bt = Table<BlockTable>(BlockTableId);
                if (srcBtr == null || srcBtr.Database == this) return;
                if (!bt.Has(srcBtr.Name))
                {
                    var btr = new BlockTableRecord { Name = srcBtr.Name, Origin = srcBtr.Origin, PathName = srcBtr.PathName };
                    bt.Add(btr);
                    CloneEntities(srcBtr.Entities, btr);
                }
                br.BlockTableRecord = bt[srcBtr.Name];
            }
        }
    }

    public enum DuplicateRecordCloning { Ignore = 1, Replace = 2 }

    public class IdMapping : DisposableWrapper
    {
        internal readonly Dictionary<ObjectId, ObjectId> map = new Dictionary<ObjectId, ObjectId>();
    }

    public class Transaction : RXObject
    {
        readonly TransactionManager tm;
        internal readonly Dictionary<DBObject, DBObject> snapshots = new Dictionary<DBObject, DBObject>();
        internal readonly List<DBObject> created = new List<DBObject>();
        bool ended;
        internal Transaction(TransactionManager tm) { this.tm = tm; }

        public DBObject GetObject(ObjectId id, OpenMode mode) => GetObject(id, mode, false);

        public DBObject GetObject(ObjectId id, OpenMode mode, bool openErased)
        {
            var o = id.Object ?? throw new GrxCAD.Runtime.Exception(id.IsNull ? "eNullObjectId" : "eUnknownHandle");
            if (o.IsErased && !openErased) throw new GrxCAD.Runtime.Exception("eWasErased");
            Track(o);
            return o;
        }

        internal void Track(DBObject o) { if (!ended && !snapshots.ContainsKey(o)) snapshots[o] = o.Copy(); }

        public void AddNewlyCreatedDBObject(DBObject obj, bool add)
        {
            if (!add) { obj.IsErased = true; return; }
            if (!created.Contains(obj) && !tm.IsCreatedInOpen(obj)) created.Add(obj);
        }

        public void Commit()
        {
            if (ended) return;
            ended = true;
            var parent = tm.Pop(this);
            if (parent == null) return;
            foreach (var s in snapshots) if (!parent.snapshots.ContainsKey(s.Key)) parent.snapshots[s.Key] = s.Value;
            parent.created.AddRange(created);
        }

        /// <summary>Puts every object opened in this transaction back as it was, and drops the ones it created.</summary>
        public void Abort()
        {
            if (ended) return;
            ended = true;
            tm.Pop(this);
            foreach (var s in snapshots) DBObject.CopyFields(s.Value, s.Key);
            foreach (var o in created) if (o.Database != null) o.Database.Remove(o);
        }

        public override void Dispose()
        {
            if (!ended) Abort();
            base.Dispose();
        }
    }

    public class TransactionManager : RXObject
    {
        readonly Database db;
        readonly List<Transaction> open = new List<Transaction>();
        internal TransactionManager(Database db) { this.db = db; }
        internal Transaction TopTransaction => open.LastOrDefault();

        public Transaction StartTransaction()
        {
            var t = new Transaction(this);
            open.Add(t);
            return t;
        }

        public DBObject GetObject(ObjectId id, OpenMode mode) => TopTransaction?.GetObject(id, mode) ?? id.Object;

        internal Transaction Pop(Transaction t)
        {
            int i = open.IndexOf(t);
            if (i >= 0) open.RemoveAt(i);
            return i > 0 ? open[i - 1] : null;
        }

        internal void Created(DBObject o) => TopTransaction?.created.Add(o);
        internal bool IsCreatedInOpen(DBObject o) => open.Any(t => t.created.Contains(o));
        internal void Touch(DBObject o) => TopTransaction?.Track(o);
    }

    public sealed class HostApplicationServices
    {
        static Database working;
        public static HostApplicationServices Current { get; } = new HostApplicationServices();

        public static Database WorkingDatabase
        {
            get => working ?? GrxCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument?.Database;
            set => working = value;
        }

        /// <summary>Finds a file as given, or beside the drawing.</summary>
        public string FindFile(string fileName, Database database, FindFileHint hint)
        {
            fileName = DwgFile.Local(fileName);
            if (File.Exists(fileName)) return Path.GetFullPath(fileName);
            var dir = Path.GetDirectoryName(database?.Filename ?? "");
            var p = string.IsNullOrEmpty(dir) ? null : Path.Combine(dir, Path.GetFileName(fileName));
            if (p != null && File.Exists(p)) return p;
            throw new GrxCAD.Runtime.Exception("eFileNotFound: " + fileName);
        }
    }

    public static class SymbolUtilityServices
    {
        public static ObjectId GetBlockModelSpaceId(Database db) => db.ModelSpace.ObjectId;
    }
}
