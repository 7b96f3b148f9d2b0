// Stand-in of the CAD program's API (GrxCAD), plain and in memory, for running the plug-in outside the CAD.
// The command line: prompts are written to Console.Out and answered by typed lines (Editor.Input):
//   "x,y[,z]" point (or "@dx,dy" from the base point); empty line = Enter (None or the default); "ESC" or no more
//   input = Cancel; a keyword; numbers and strings as typed; selections "W x1,y1 x2,y2" (window), "C x1,y1 x2,y2"
//   (crossing), "ALL", or picks "x,y" and entity handles separated by spaces; an entity pick is "x,y" or a handle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GrxCAD.ApplicationServices;
using GrxCAD.DatabaseServices;
using GrxCAD.Geometry;

namespace GrxCAD.EditorInput
{
    public enum PromptStatus { OK, None, Keyword, Cancel, Error }

    public class KeywordCollection : IEnumerable
    {
        internal readonly List<string> list = new List<string>();
        public void Add(string globalName) => list.Add(globalName);
        public string Default { get; set; }
        public int Count => list.Count;
        public IEnumerator GetEnumerator() => list.GetEnumerator();

        /// <summary>The keyword typed: its whole global name or one of its parts ("H.Horizontal" takes "H" or "Horizontal").</summary>
        internal string Match(string input) => list.FirstOrDefault(k => k.Equals(input, StringComparison.OrdinalIgnoreCase)
            || k.Split('.', ':').Any(p => p.Equals(input, StringComparison.OrdinalIgnoreCase)));
    }

    public class PromptOptions
    {
        public PromptOptions(string message) { Message = message; }
        public string Message { get; set; }
        public KeywordCollection Keywords { get; } = new KeywordCollection();
        public bool AppendKeywordsToMessage { get; set; } = true;
        public bool AllowNone { get; set; }

        public void SetMessageAndKeywords(string messageAndKeywords, string globalKeywords)
        {
            Message = messageAndKeywords;
            foreach (var k in globalKeywords.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries)) Keywords.Add(k);
            AppendKeywordsToMessage = false;
        }

        internal virtual string Text => Message + (AppendKeywordsToMessage && Keywords.Count > 0 ? " [" + string.Join("/", Keywords.list) + "]" : "")
            + (Keywords.Default != null ? " <" + Keywords.Default + ">" : "") + (Message != null && Message.TrimEnd().EndsWith(":") ? " " : ": ");
    }

    public class PromptEditorOptions : PromptOptions { public PromptEditorOptions(string message) : base(message) { } }

    public class PromptCornerOptionsBase : PromptEditorOptions
    {
        public PromptCornerOptionsBase(string message) : base(message) { }
        public bool AllowArbitraryInput { get; set; }
        public Point3d BasePoint { get; set; }
        public bool UseBasePoint { get; set; }
    }

    public class PromptPointOptions : PromptCornerOptionsBase { public PromptPointOptions(string message) : base(message) { } }

    public class PromptCornerOptions : PromptCornerOptionsBase
    {
        public PromptCornerOptions(string message, Point3d basePoint) : base(message) { BasePoint = basePoint; UseBasePoint = true; }
    }

    public class PromptEntityOptions : PromptEditorOptions
    {
        internal readonly List<(Type type, bool exact)> allowed = new List<(Type, bool)>();
        internal string reject = "Invalid object.";
        public PromptEntityOptions(string message) : base(message) { }
        public void SetRejectMessage(string message) => reject = message;
        public void AddAllowedClass(Type type, bool exactMatch) => allowed.Add((type, exactMatch));
        public void RemoveAllowedClass(Type type) => allowed.RemoveAll(a => a.type == type);
        internal bool Allows(DBObject o) => allowed.Count == 0 || allowed.Any(a => a.exact ? o.GetType() == a.type : a.type.IsInstanceOfType(o));
    }

    public class PromptNumericalOptions : PromptEditorOptions
    {
        public PromptNumericalOptions(string message) : base(message) { }
        public bool AllowNegative { get; set; } = true;
        public bool AllowZero { get; set; } = true;
        public bool UseDefaultValue { get; set; }
    }

    public class PromptIntegerOptions : PromptNumericalOptions
    {
        public PromptIntegerOptions(string message) : base(message) { }
        public int DefaultValue { get; set; }
        internal override string Text => UseDefaultValue ? Message + " <" + DefaultValue + ">: " : base.Text;
    }

    public class PromptKeywordOptions : PromptOptions { public PromptKeywordOptions(string message) : base(message) { } }

    public class PromptStringOptions : PromptEditorOptions
    {
        public PromptStringOptions(string message) : base(message) { }
        public bool AllowSpaces { get; set; }
    }

    public class PromptSelectionOptions
    {
        public string MessageForAdding { get; set; }
        public string MessageForRemoval { get; set; }
        public bool AllowDuplicates { get; set; }
        public bool AllowSubSelections { get; set; }
        public bool PrepareOptionalDetails { get; set; }
        public bool RejectObjectsFromNonCurrentSpace { get; set; }
        public bool RejectObjectsOnLockedLayers { get; set; }
    }

    public class PromptResult
    {
        internal PromptResult(PromptStatus status, string text = "") { Status = status; StringResult = text; }
        public PromptStatus Status { get; }
        public string StringResult { get; }
    }

    public class PromptPointResult : PromptResult
    {
        internal PromptPointResult(PromptStatus s, Point3d value = default, string text = "") : base(s, text) { Value = value; }
        public Point3d Value { get; }
    }

    public class PromptEntityResult : PromptResult
    {
        internal PromptEntityResult(PromptStatus s, ObjectId id = default, Point3d pt = default, string text = "") : base(s, text) { ObjectId = id; PickedPoint = pt; }
        public ObjectId ObjectId { get; }
        public Point3d PickedPoint { get; }
    }

    public class PromptIntegerResult : PromptResult
    {
        internal PromptIntegerResult(PromptStatus s, int value = 0, string text = "") : base(s, text) { Value = value; }
        public int Value { get; }
    }

    public class SelectedObject
    {
        internal SelectedObject(ObjectId id) { ObjectId = id; }
        public ObjectId ObjectId { get; }
    }

    public class SelectionSet : IEnumerable
    {
        readonly List<ObjectId> ids;
        internal SelectionSet(IEnumerable<ObjectId> ids) { this.ids = ids.Distinct().ToList(); }
        public int Count => ids.Count;
        public SelectedObject this[int index] => new SelectedObject(ids[index]);
        public ObjectId[] GetObjectIds() => ids.ToArray();
        public IEnumerator GetEnumerator() => ids.Select(i => new SelectedObject(i)).GetEnumerator();
    }

    public class PromptSelectionResult
    {
        internal PromptSelectionResult(PromptStatus s, SelectionSet value = null) { Status = s; Value = value; }
        public PromptStatus Status { get; }
        public SelectionSet Value { get; }
    }

    /// <summary>Entity filter: type (code 0), block name (2) and layer (8); comma lists are alternatives, codes must all match.</summary>
    public class SelectionFilter
    {
        readonly TypedValue[] values;
        public SelectionFilter(TypedValue[] value) { values = value; }

        internal bool Matches(Entity e) => values.All(v =>
        {
            string got;
            switch (v.TypeCode)
            {
                case 0: got = e.DxfName; break;
                case 2: got = (e as BlockReference)?.Name; break;
                case 8: got = e.Layer; break;
                default: throw new NotSupportedException("selection filter code " + v.TypeCode);
            }
            return got != null && Convert.ToString(v.Value).Split(',').Any(p => Like(got, p.Trim()));
        });

        static bool Like(string s, string pattern) =>
            System.Text.RegularExpressions.Regex.IsMatch(s, "^" + System.Text.RegularExpressions.Regex.Escape(pattern).Replace("\\*", ".*").Replace("\\?", ".") + "$",
                System.Text.RegularExpressions.RegexOptions.IgnoreCase);
    }

    public class Editor
    {
        readonly Document doc;
        ViewTableRecord view = new ViewTableRecord();
        internal Editor(Document doc) { this.doc = doc; }

        /// <summary>Where prompts take their answers from: one line per call, null when there is no more input (Cancel).</summary>
        public static Func<string> Input { get; set; }
        /// <summary>How near (in drawing units) a picked point must be to an entity.</summary>
        public static double PickTolerance { get; set; } = 1.0;

        public Matrix3d CurrentUserCoordinateSystem { get; set; } = Matrix3d.Identity;
        public ViewTableRecord GetCurrentView() => (ViewTableRecord)view.Copy();
        public void SetCurrentView(ViewTableRecord value) => view = (ViewTableRecord)value.Copy();
        public void Regen() { }

        public void WriteMessage(string message, params object[] parameter) =>
            Console.Out.Write(parameter == null || parameter.Length == 0 ? message : string.Format(message, parameter));

        string Ask(string prompt)
        {
            Console.Out.Write(prompt);
            var s = Input?.Invoke();
            Console.Out.WriteLine(s ?? "*Cancel*");
            s = s?.Trim();
            return s == null || s.Equals("ESC", StringComparison.OrdinalIgnoreCase) ? null : s;
        }

        static bool TryPoint(string s, out Point3d p)
        {
            p = default;
            var n = s.Split(',');
            if (n.Length < 2 || n.Length > 3) return false;
            var d = new double[3];
            for (int i = 0; i < n.Length; i++) if (!double.TryParse(n[i], NumberStyles.Float, CultureInfo.InvariantCulture, out d[i])) return false;
            p = new Point3d(d[0], d[1], d[2]);
            return true;
        }

        public PromptPointResult GetPoint(PromptPointOptions options) => AskPoint(options);
        public PromptPointResult GetCorner(PromptCornerOptions options) => AskPoint(options);

        PromptPointResult AskPoint(PromptCornerOptionsBase o)
        {
            while (true)
            {
                var s = Ask(o.Text);
                if (s == null) return new PromptPointResult(PromptStatus.Cancel);
                if (s == "") return new PromptPointResult(PromptStatus.None);
                bool rel = s.StartsWith("@") && o.UseBasePoint;
                if (TryPoint(rel ? s.Substring(1) : s, out var p))
                    return new PromptPointResult(PromptStatus.OK, rel ? o.BasePoint + (p - Point3d.Origin) : p);
                var k = o.Keywords.Match(s);
                if (k != null) return new PromptPointResult(PromptStatus.Keyword, default, k);
                if (o.AllowArbitraryInput) return new PromptPointResult(PromptStatus.Keyword, default, s);
                WriteMessage("\nInvalid point.\n");
            }
        }

        public PromptResult GetKeywords(PromptKeywordOptions options)
        {
            while (true)
            {
                var s = Ask(options.Text);
                if (s == null) return new PromptResult(PromptStatus.Cancel);
                if (s == "") return options.Keywords.Default != null ? new PromptResult(PromptStatus.OK, options.Keywords.Default) : new PromptResult(PromptStatus.None);
                var k = options.Keywords.Match(s);
                if (k != null) return new PromptResult(PromptStatus.OK, k);
                WriteMessage("\nInvalid option keyword.\n");
            }
        }

        public PromptResult GetString(PromptStringOptions options)
        {
            var s = Ask(options.Text);
            if (s == null) return new PromptResult(PromptStatus.Cancel);
            return new PromptResult(PromptStatus.OK, options.AllowSpaces ? s : s.Split(' ')[0]);
        }

        public PromptIntegerResult GetInteger(PromptIntegerOptions options)
        {
            while (true)
            {
                var s = Ask(options.Text);
                if (s == null) return new PromptIntegerResult(PromptStatus.Cancel);
                if (s == "") return options.UseDefaultValue ? new PromptIntegerResult(PromptStatus.OK, options.DefaultValue) : new PromptIntegerResult(PromptStatus.None);
                if (int.TryParse(s, out var v))
                {
                    if ((v < 0 && !options.AllowNegative) || (v == 0 && !options.AllowZero)) { WriteMessage("\nValue out of range.\n"); continue; }
                    return new PromptIntegerResult(PromptStatus.OK, v);
                }
                var k = options.Keywords.Match(s);
                if (k != null) return new PromptIntegerResult(PromptStatus.Keyword, 0, k);
                WriteMessage("\nRequires an integer value.\n");
            }
        }

        public PromptEntityResult GetEntity(PromptEntityOptions options)
        {
            while (true)
            {
                var s = Ask(options.Text);
                if (s == null) return new PromptEntityResult(PromptStatus.Cancel);
                if (s == "") return new PromptEntityResult(PromptStatus.None);
                var k = options.Keywords.Match(s);
                if (k != null) return new PromptEntityResult(PromptStatus.Keyword, default, default, k);
                var e = Pick(s, out var pt);
                if (e == null) { WriteMessage("\nNothing selected.\n"); continue; }
                if (!options.Allows(e)) { WriteMessage("\n" + options.reject + "\n"); continue; }
                return new PromptEntityResult(PromptStatus.OK, e.ObjectId, pt);
            }
        }

        public PromptSelectionResult GetSelection(PromptSelectionOptions options) => GetSelection(options, null);

        public PromptSelectionResult GetSelection(PromptSelectionOptions options, SelectionFilter filter)
        {
            while (true)
            {
                var s = Ask(options.MessageForAdding ?? "Select objects: ");
                if (s == null) return new PromptSelectionResult(PromptStatus.Cancel);
                if (s == "") return new PromptSelectionResult(PromptStatus.None);
                var t = s.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                List<Entity> found;
                if (t[0].Equals("ALL", StringComparison.OrdinalIgnoreCase) && t.Length == 1) found = Candidates(false).ToList();
                else if ((t[0].Equals("W", StringComparison.OrdinalIgnoreCase) || t[0].Equals("C", StringComparison.OrdinalIgnoreCase))
                    && t.Length == 3 && TryPoint(t[1], out var a) && TryPoint(t[2], out var b))
                    found = Region(Rect(a, b), t[0].Equals("C", StringComparison.OrdinalIgnoreCase), null).ToList();
                else
                {
                    found = t.Select(x => Pick(x, out _)).ToList();
                    if (found.Contains(null)) { WriteMessage("\n*Invalid selection*\n"); continue; }
                }
                if (options.RejectObjectsOnLockedLayers) found = found.Where(e => !(LayerOf(e)?.IsLocked ?? false)).ToList();
                return Result(found, filter, true);
            }
        }

        public PromptSelectionResult SelectAll(SelectionFilter filter = null) => Result(Candidates(false), filter, false);
        public PromptSelectionResult SelectWindow(Point3d pt1, Point3d pt2, SelectionFilter filter = null) => Result(Region(Rect(pt1, pt2), false, filter), null, false);
        public PromptSelectionResult SelectWindowPolygon(Point3dCollection polygon, SelectionFilter filter = null) => Result(Region(polygon.Cast<Point3d>().ToList(), false, filter), null, false);
        public PromptSelectionResult SelectCrossingPolygon(Point3dCollection polygon, SelectionFilter filter = null) => Result(Region(polygon.Cast<Point3d>().ToList(), true, filter), null, false);

        PromptSelectionResult Result(IEnumerable<Entity> found, SelectionFilter filter, bool report)
        {
            var ids = found.Where(e => filter == null || filter.Matches(e)).Select(e => e.ObjectId).Distinct().ToList();
            if (report) WriteMessage(ids.Count + " found\n");
            return ids.Count == 0 ? new PromptSelectionResult(PromptStatus.Error) : new PromptSelectionResult(PromptStatus.OK, new SelectionSet(ids));
        }

        LayerTableRecord LayerOf(Entity e)
        {
            var lt = e.Database.Table<LayerTable>(e.Database.LayerTableId);
            return lt.Has(e.Layer) ? (LayerTableRecord)lt[e.Layer].Object : null;
        }

        /// <summary>Entities of the current space that can be selected: not on a frozen layer, and (unless all are wanted) not on a layer that is off.</summary>
        IEnumerable<Entity> Candidates(bool visibleOnly)
        {
            var db = doc.Database;
            var space = (BlockTableRecord)db.CurrentSpaceId.Object;
            return space.Entities.Where(e => { var l = LayerOf(e); return l == null || (!l.IsFrozen && !(visibleOnly && (l.IsOff || !e.Visible))); });
        }

        static List<Point3d> Rect(Point3d a, Point3d b) => new List<Point3d>
            { new Point3d(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), 0), new Point3d(Math.Max(a.X, b.X), Math.Min(a.Y, b.Y), 0),
              new Point3d(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y), 0), new Point3d(Math.Min(a.X, b.X), Math.Max(a.Y, b.Y), 0) };

        /// <summary>Window: the whole outline inside the polygon. Crossing: any part inside or across its edges.</summary>
        IEnumerable<Entity> Region(List<Point3d> poly, bool crossing, SelectionFilter filter)
        {
            foreach (var e in Candidates(true))
            {
                if (filter != null && !filter.Matches(e)) continue;
                var o = e.Outline;
                if (o.Count == 0) continue;
                bool hit = crossing
                    ? o.Any(p => Inside(poly, p)) || Enumerable.Range(0, o.Count - 1).Any(i => Crosses(poly, o[i], o[i + 1]))
                      || (!(e is Curve) && Inside(o, poly[0]))
                    : o.All(p => Inside(poly, p));
                if (hit) yield return e;
            }
        }

        static bool Inside(List<Point3d> poly, Point3d p)
        {
            bool c = false;
            for (int i = 0, j = poly.Count - 1; i < poly.Count; j = i++)
            {
                Point3d a = poly[i], b = poly[j];
                if (Dist(p, a, b) < 1e-9) return true;
                if ((a.Y > p.Y) != (b.Y > p.Y) && p.X < (b.X - a.X) * (p.Y - a.Y) / (b.Y - a.Y) + a.X) c = !c;
            }
            return c;
        }

        static bool Crosses(List<Point3d> poly, Point3d p, Point3d q)
        {
            double Side(Point3d a, Point3d b, Point3d c) => Math.Sign((b.X - a.X) * (c.Y - a.Y) - (b.Y - a.Y) * (c.X - a.X));
            for (int i = 0, j = poly.Count - 1; i < poly.Count; j = i++)
                if (Side(p, q, poly[i]) != Side(p, q, poly[j]) && Side(poly[i], poly[j], p) != Side(poly[i], poly[j], q)) return true;
            return false;
        }

        static double Dist(Point3d p, Point3d a, Point3d b)
        {
            double dx = b.X - a.X, dy = b.Y - a.Y, l = dx * dx + dy * dy;
            double t = l == 0 ? 0 : Math.Max(0, Math.Min(1, ((p.X - a.X) * dx + (p.Y - a.Y) * dy) / l));
            return Math.Sqrt(Math.Pow(p.X - a.X - t * dx, 2) + Math.Pow(p.Y - a.Y - t * dy, 2));
        }

        /// <summary>The entity named by a handle, or the nearest one under a point (the last drawn wins a tie).</summary>
        Entity Pick(string s, out Point3d pt)
        {
            pt = default;
            if (!TryPoint(s, out pt))
            {
                if (!long.TryParse(s, NumberStyles.HexNumber, null, out var h)) return null;
                var o = doc.Database.GetObjectId(new Handle(h)).Object as Entity;
                return o == null || o.IsErased ? null : o;
            }
            var p = pt;
            return Candidates(true).Select(e =>
            {
                var o = e.Outline;
                double d = o.Count == 1 ? o[0].DistanceTo(p) : Enumerable.Range(0, Math.Max(0, o.Count - 1)).Select(i => Dist(p, o[i], o[i + 1])).DefaultIfEmpty(double.MaxValue).Min();
                if (!(e is Curve) && Inside(o, p)) d = 0;
                return (e, d);
            }).Where(x => x.d <= PickTolerance).OrderBy(x => x.d).ThenByDescending(x => x.e.Handle.Value).Select(x => x.e).FirstOrDefault();
        }
    }
}
