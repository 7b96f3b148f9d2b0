// Stand-in of the CAD program's API (GrxCAD), plain and in memory, for running the plug-in outside the CAD.
// The stand-in's own drawing file format (files keep the .dwg name), plain UTF-8 text:
//   first line "GRXCAD DRAWING 1", then one record per line: KIND, then TAB-separated key=value fields
//   (\t \n \\ escaped; points "x,y[,z]"). Tables: LAYER, LTYPE, STYLE, DIMSTYLE, APPID; BLOCK ... ENDBLOCK holds a block
//   definition (PathName=file makes it an external reference); SPACE Name=*Paper_Space switches space; VAR Name= Value= sets
//   the current layer (CLAYER), text style (TEXTSTYLE), dimension style (DIMSTYLE), layout (CTAB) or insertion base
//   point (INSBASE). Entities: LINE, LWPOLYLINE (Vertices=x,y,bulge;...), POLYLINE2D,
//   POLYLINE3D (Vertices=x,y,z;...), CIRCLE, ARC, TEXT, MTEXT, INSERT (Block=name), DIMROTATED, DIMALIGNED (Style=name,
//   Arrow=block name); each may carry Handle=hex (else a handle that no record claims), Layer=, ColorIndex=, ... (the
//   entity's own property names).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using GrxCAD.Colors;
using GrxCAD.Geometry;

namespace GrxCAD.DatabaseServices
{
    internal static class DwgFile
    {
        const string Header = "GRXCAD DRAWING 1";
        static readonly Dictionary<string, Type> kinds = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
        {
            ["LAYER"] = typeof(LayerTableRecord), ["LTYPE"] = typeof(LinetypeTableRecord), ["STYLE"] = typeof(TextStyleTableRecord),
            ["DIMSTYLE"] = typeof(DimStyleTableRecord), ["APPID"] = typeof(RegAppTableRecord),
            ["LINE"] = typeof(Line), ["LWPOLYLINE"] = typeof(Polyline), ["POLYLINE2D"] = typeof(Polyline2d), ["POLYLINE3D"] = typeof(Polyline3d),
            ["CIRCLE"] = typeof(Circle), ["ARC"] = typeof(Arc), ["TEXT"] = typeof(DBText), ["MTEXT"] = typeof(MText),
            ["INSERT"] = typeof(BlockReference), ["DIMROTATED"] = typeof(RotatedDimension), ["DIMALIGNED"] = typeof(AlignedDimension),
        };
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>A path as this machine writes it (the plug-in joins paths with backslashes).</summary>
        internal static string Local(string path) => Path.DirectorySeparatorChar == '/' ? path.Replace('\\', '/') : path;

        internal static Point3d ParsePoint(string s)
        {
            var n = s.Split(',').Select(x => double.Parse(x.Trim(), CultureInfo.InvariantCulture)).ToArray();
            return new Point3d(n[0], n[1], n.Length > 2 ? n[2] : 0);
        }

        static string Esc(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
        static string Unesc(string s)
        {
            var b = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                int k = i + 1 < s.Length && s[i] == '\\' ? "\\tnr".IndexOf(s[i + 1]) : -1;
                if (k < 0) { b.Append(s[i]); continue; }
                b.Append("\\\t\n\r"[k]);
                i++;
            }
            return b.ToString();
        }

        static string Format(object v)
        {
            switch (v)
            {
                case Point3d p: return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", p.X, p.Y, p.Z);
                case Scale3d s: return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", s.X, s.Y, s.Z);
                case bool b: return b ? "1" : "0";
                case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
                default: return Esc(v?.ToString() ?? "");
            }
        }

        static object Parse(Type t, string s)
        {
            if (t == typeof(string)) return Unesc(s);
            if (t == typeof(Point3d)) return ParsePoint(s);
            if (t == typeof(Scale3d)) { var p = ParsePoint(s.Contains(",") ? s : s + "," + s + "," + s); return new Scale3d(p.X, p.Y, p.Z); }
            if (t == typeof(bool)) return s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase);
            if (t.IsEnum) return Enum.Parse(t, s, true);
            if (t == typeof(Color)) return Color.FromColorIndex(ColorMethod.ByAci, short.Parse(s, CultureInfo.InvariantCulture));
            return Convert.ChangeType(s, t, CultureInfo.InvariantCulture);
        }

        static PropertyInfo Prop(Type t, string key) =>
            t.GetProperties(All).FirstOrDefault(p => p.Name.Equals(key, StringComparison.OrdinalIgnoreCase) && p.SetMethod != null);

        internal static void Read(Database db, string path)
        {
            var lines = File.ReadAllLines(Local(path), Encoding.UTF8);
            if (lines.Length == 0 || lines[0].Trim() != Header) throw new GrxCAD.Runtime.Exception("eBadDwgHeader: " + path);
            var bt = db.Table<BlockTable>(db.BlockTableId);
            var owner = db.ModelSpace;
            var vars = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            // A record without a handle takes a number that no record of the file claims.
            foreach (var x in lines.SelectMany(l => l.Split('\t').Skip(1)).Where(x => x.TrimStart().StartsWith("Handle=", StringComparison.OrdinalIgnoreCase)))
                if (long.TryParse(x.Substring(x.IndexOf('=') + 1), NumberStyles.HexNumber, null, out var h)) db.nextHandle = Math.Max(db.nextHandle, h + 1);
            for (int n = 1; n < lines.Length; n++)
            {
                var f = lines[n].Split('\t');
                var kind = f[0].Trim();
                if (kind.Length == 0 || kind.StartsWith("#")) continue;
                var kv = f.Skip(1).Where(x => x.Contains("=")).ToDictionary(x => x.Substring(0, x.IndexOf('=')).Trim(), x => x.Substring(x.IndexOf('=') + 1), StringComparer.OrdinalIgnoreCase);
                kv.TryGetValue("Handle", out var hx);
                long handle = hx == null ? 0 : long.Parse(hx, NumberStyles.HexNumber);
                try
                {
                    if (kind.Equals("ENDBLOCK", StringComparison.OrdinalIgnoreCase)) { owner = db.ModelSpace; continue; }
                    if (kind.Equals("VAR", StringComparison.OrdinalIgnoreCase)) { vars[kv["Name"]] = Unesc(kv["Value"]); continue; }
                    if (kind.Equals("SPACE", StringComparison.OrdinalIgnoreCase) || kind.Equals("BLOCK", StringComparison.OrdinalIgnoreCase))
                    {
                        var name = Unesc(kv["Name"]);
                        if (!bt.Has(name)) bt.ids.Add(db.Add(new BlockTableRecord { Name = name }, bt.ObjectId, handle));
                        owner = (BlockTableRecord)bt[name].Object;
                        Set(owner, kv);
                        continue;
                    }
                    if (!kinds.TryGetValue(kind, out var type)) throw new GrxCAD.Runtime.Exception("unknown record " + kind);
                    var o = (DBObject)Activator.CreateInstance(type);
                    Set(o, kv);
                    if (o is SymbolTableRecord r)
                    {
                        var table = db.objects.Values.OfType<SymbolTable>().First(t => t.GetType().Name == type.Name.Replace("Record", ""));
                        if (table.Has(r.Name)) { Set(table[r.Name].Object, kv); continue; }
                        table.ids.Add(db.Add(r, table.ObjectId, handle));
                    }
                    else
                        owner.ids.Add(db.Add(o, owner.ObjectId, handle));
                }
                catch (System.Exception e) when (!(e is GrxCAD.Runtime.Exception))
                {
                    throw new GrxCAD.Runtime.Exception(string.Format("{0} line {1}: {2}", path, n + 1, e.Message));
                }
            }
            var lt = db.Table<LayerTable>(db.LayerTableId);
            foreach (var e in db.objects.Values.OfType<Entity>().ToList())
            {
                if (!lt.Has(e.Layer)) lt.Add(new LayerTableRecord { Name = e.Layer });
                if (e is BlockReference br && br.pendingName != null)
                {
                    if (!bt.Has(br.pendingName)) bt.Add(new BlockTableRecord { Name = br.pendingName });
                    br.BlockTableRecord = bt[br.pendingName];
                    br.pendingName = null;
                }
                if (e is Dimension d)
                {
                    var dt = db.Table<DimStyleTable>(db.DimStyleTableId);
                    if (d.pendingStyle != null && dt.Has(d.pendingStyle)) d.DimensionStyle = dt[d.pendingStyle];
                    if (d.pendingArrow != null && bt.Has(d.pendingArrow)) d.Dimblk = bt[d.pendingArrow];
                    d.pendingStyle = d.pendingArrow = null;
                }
            }
            foreach (var x in bt.Records.OfType<BlockTableRecord>().Where(b => b.IsFromExternalReference).ToList())
            {
                var xdb = x.GetXrefDatabase(false);
                if (xdb != null) db.CloneEntities(xdb.ModelSpace.Entities, x);
            }
            if (vars.TryGetValue("CLAYER", out var cl) && lt.Has(cl)) db.Clayer = lt[cl];
            if (vars.TryGetValue("CTAB", out var ct) && db.layouts.ContainsKey(ct)) db.currentLayout = ct;
            if (vars.TryGetValue("INSBASE", out var ib)) db.Insbase = ParsePoint(ib);
            var st = db.Table<TextStyleTable>(db.TextStyleTableId);
            if (vars.TryGetValue("TEXTSTYLE", out var ts) && st.Has(ts)) db.Textstyle = st[ts];
            var ds = db.Table<DimStyleTable>(db.DimStyleTableId);
            if (vars.TryGetValue("DIMSTYLE", out var dn) && ds.Has(dn)) db.Dimstyle = ds[dn];
        }

        static void Set(DBObject o, Dictionary<string, string> kv)
        {
            foreach (var k in kv)
            {
                if (k.Key.Equals("Handle", StringComparison.OrdinalIgnoreCase)) continue;
                var p = Prop(o.GetType(), k.Key) ?? throw new GrxCAD.Runtime.Exception("unknown field " + k.Key);
                p.SetValue(o, Parse(p.PropertyType, k.Value));
            }
        }

        internal static void Write(Database db, string path)
        {
            var w = new StringBuilder(Header + "\n");
            w.Append("VAR\tName=CLAYER\tValue=" + Esc(((SymbolTableRecord)db.Clayer.Object).Name) + "\n");
            w.Append("VAR\tName=CTAB\tValue=" + Esc(db.currentLayout) + "\n");
            w.Append("VAR\tName=INSBASE\tValue=" + Format(db.Insbase) + "\n");
            w.Append("VAR\tName=TEXTSTYLE\tValue=" + Esc(((SymbolTableRecord)db.Textstyle.Object).Name) + "\n");
            w.Append("VAR\tName=DIMSTYLE\tValue=" + Esc(((SymbolTableRecord)db.Dimstyle.Object).Name) + "\n");
            foreach (var t in db.objects.Values.OfType<SymbolTable>().Where(t => !(t is BlockTable)))
                foreach (var r in t.Records) Record(w, r);
            var bt = db.Table<BlockTable>(db.BlockTableId);
            foreach (var b in bt.Records.OfType<BlockTableRecord>().OrderBy(b => b.IsLayout))
            {
                w.Append((b.IsLayout ? "SPACE" : "BLOCK") + Fields(b) + "\n");
                if (!b.IsFromExternalReference) foreach (var e in b.Entities) Record(w, e);
                if (!b.IsLayout) w.Append("ENDBLOCK\n");
            }
            File.WriteAllText(Local(path), w.ToString(), new UTF8Encoding(false));
        }

        static void Record(StringBuilder w, DBObject o) => w.Append(kinds.First(k => k.Value == o.GetType()).Key + Fields(o) + "\n");

        static string Fields(DBObject o)
        {
            var fresh = o is SymbolTableRecord ? null : Activator.CreateInstance(o.GetType());
            var b = new StringBuilder("\tHandle=" + o.Handle);
            foreach (var k in o.Keys)
            {
                var p = Prop(o.GetType(), k);
                var v = p.GetValue(o);
                if (v == null || (fresh != null && Format(v) == Format(p.GetValue(fresh)))) continue;
                b.Append("\t" + k + "=" + Format(v));
            }
            return b.ToString();
        }
    }
}
