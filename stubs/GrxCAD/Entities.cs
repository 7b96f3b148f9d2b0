// Stand-in of the CAD program's API (GrxCAD), plain and in memory, for running the plug-in outside the CAD.
// Entities with their geometry: extents, transforms, areas, lengths, explode and intersections.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using GrxCAD.Colors;
using GrxCAD.Geometry;

namespace GrxCAD.DatabaseServices
{
    public enum LineWeight
    {
        ByLineWeightDefault = -3, ByBlock = -2, ByLayer = -1, LineWeight000 = 0, LineWeight005 = 5, LineWeight009 = 9,
        LineWeight013 = 13, LineWeight015 = 15, LineWeight018 = 18, LineWeight020 = 20, LineWeight025 = 25, LineWeight030 = 30,
        LineWeight035 = 35, LineWeight040 = 40, LineWeight050 = 50, LineWeight053 = 53, LineWeight060 = 60, LineWeight070 = 70,
        LineWeight080 = 80, LineWeight090 = 90, LineWeight100 = 100, LineWeight106 = 106, LineWeight120 = 120, LineWeight140 = 140,
        LineWeight158 = 158, LineWeight200 = 200, LineWeight211 = 211
    }

    public enum Intersect { OnBothOperands, ExtendThis, ExtendArgument, ExtendBoth }

    /// <summary>Text anchor: the name reads vertical part then horizontal part.</summary>
    public enum AttachmentPoint { TopLeft = 1, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight, BaseLeft, BaseCenter, BaseRight, BaseAlign, BaseFit }

    public class HyperLink
    {
        public string Name { get; set; }
        public string Description { get; set; }
    }

    public class HyperLinkCollection : List<HyperLink>
    {
        public HyperLinkCollection() { }
        public HyperLinkCollection(IEnumerable<HyperLink> items) : base(items) { }
    }

    public abstract class Entity : DBObject
    {
        public string Layer { get => layer ?? "0"; set => layer = value; }
        internal string layer; // none set: AppendEntity gives the current layer (CLAYER)
        public int ColorIndex { get; set; } = 256;
        public Color Color { get => Color.FromColorIndex(ColorMethod.ByAci, (short)ColorIndex); set => ColorIndex = value.ColorIndex; }
        public string Linetype { get; set; } = "ByLayer";
        public double LinetypeScale { get; set; } = 1;
        public LineWeight LineWeight { get; set; } = LineWeight.ByLayer;
        public bool Visible { get; set; } = true;
        public HyperLinkCollection Hyperlinks { get; private set; } = new HyperLinkCollection();
        internal override string[] Keys => new[] { "Layer", "ColorIndex", "Linetype", "LinetypeScale", "LineWeight", "Visible" };

        public void SetDatabaseDefaults()
        {
            var db = HostApplicationServices.WorkingDatabase;
            Layer = (db?.Clayer.Object as LayerTableRecord)?.Name ?? "0";
            ColorIndex = 256;
            Linetype = "ByLayer";
            LineWeight = LineWeight.ByLayer;
        }

        public abstract void TransformBy(Matrix3d transform);

        public virtual void Explode(DBObjectCollection entitySet) => throw new GrxCAD.Runtime.Exception("eNotApplicable");

        /// <summary>Points of the entity's outline, for picking and window/crossing selection.</summary>
        internal virtual List<Point3d> Outline
        {
            get
            {
                var b = Bounds;
                if (b == null) return new List<Point3d>();
                Point3d a = b.Value.MinPoint, c = b.Value.MaxPoint;
                return new List<Point3d> { a, new Point3d(c.X, a.Y, 0), c, new Point3d(a.X, c.Y, 0), a };
            }
        }

        public override Extents3d? Bounds
        {
            get
            {
                Extents3d? r = null;
                foreach (var p in Outline) r = Extents3d.Of(r, p);
                return r;
            }
        }

        public Extents3d GeometricExtents => Bounds ?? throw new GrxCAD.Runtime.Exception("eInvalidExtents");

        internal Entity CopyEntity()
        {
            var c = (Entity)Copy();
            c.ObjectId = c.OwnerId = ObjectId.Null;
            c.layer = Layer;
            c.Hyperlinks = new HyperLinkCollection(Hyperlinks);
            c.AfterCopy();
            return c;
        }

        internal virtual void AfterCopy() { }

        public void IntersectWith(Entity entityPointer, Intersect intersectType, Point3dCollection points, IntPtr thisGraphicSystemMarker, IntPtr otherGraphicSystemMarker)
        {
            bool ext1 = this is Line && (intersectType == Intersect.ExtendThis || intersectType == Intersect.ExtendBoth);
            bool ext2 = entityPointer is Line && (intersectType == Intersect.ExtendArgument || intersectType == Intersect.ExtendBoth);
            List<Point3d> a = Outline, b = entityPointer.Outline;
            for (int i = 0; i + 1 < a.Count; i++)
                for (int j = 0; j + 1 < b.Count; j++)
                {
                    Point3d p = a[i], q = a[i + 1], r = b[j], s = b[j + 1];
                    double dx1 = q.X - p.X, dy1 = q.Y - p.Y, dx2 = s.X - r.X, dy2 = s.Y - r.Y, den = dx1 * dy2 - dy1 * dx2;
                    if (Math.Abs(den) < 1e-12) continue;
                    double t = ((r.X - p.X) * dy2 - (r.Y - p.Y) * dx2) / den, u = ((r.X - p.X) * dy1 - (r.Y - p.Y) * dx1) / den;
                    if ((ext1 || (t >= -1e-9 && t <= 1 + 1e-9)) && (ext2 || (u >= -1e-9 && u <= 1 + 1e-9)))
                        points.Add(new Point3d(p.X + t * dx1, p.Y + t * dy1, p.Z + t * (q.Z - p.Z)));
                }
        }

        internal static List<Point3d> Arc(Point3d c, double r, double a1, double a2)
        {
            while (a2 <= a1) a2 += 2 * Math.PI;
            int n = Math.Max(2, (int)Math.Ceiling((a2 - a1) / (Math.PI / 36)));
            return Enumerable.Range(0, n + 1).Select(i => a1 + (a2 - a1) * i / n).Select(a => new Point3d(c.X + r * Math.Cos(a), c.Y + r * Math.Sin(a), c.Z)).ToList();
        }

        /// <summary>Angle of the transformed x direction, and the scale along it.</summary>
        internal static (double angle, double scale) Turn(Matrix3d m, double angle)
        {
            var v = new Vector3d(Math.Cos(angle), Math.Sin(angle), 0).TransformBy(m);
            return (Math.Atan2(v.Y, v.X), v.Length);
        }
    }

    public abstract class Curve : Entity
    {
        public virtual Point3d StartPoint { get => Outline.FirstOrDefault(); set => throw new GrxCAD.Runtime.Exception("eNotApplicable"); }
        public virtual Point3d EndPoint { get => Outline.LastOrDefault(); set => throw new GrxCAD.Runtime.Exception("eNotApplicable"); }
        public virtual double Area => Shoelace(Outline);

        internal static double Shoelace(List<Point3d> p)
        {
            double s = 0;
            for (int i = 0; i < p.Count; i++) { var a = p[i]; var b = p[(i + 1) % p.Count]; s += a.X * b.Y - b.X * a.Y; }
            return Math.Abs(s) / 2;
        }
    }

    public class Line : Curve
    {
        public Line() { }
        public Line(Point3d pointer1, Point3d pointer2) { StartPoint = pointer1; EndPoint = pointer2; }
        public override Point3d StartPoint { get; set; }
        public override Point3d EndPoint { get; set; }
        public double Length => StartPoint.DistanceTo(EndPoint);
        public double Angle { get { var a = Math.Atan2(EndPoint.Y - StartPoint.Y, EndPoint.X - StartPoint.X); return a < 0 ? a + 2 * Math.PI : a; } }
        public override double Area => 0;
        internal override string DxfName => "LINE";
        internal override string[] Keys => base.Keys.Concat(new[] { "StartPoint", "EndPoint" }).ToArray();
        internal override List<Point3d> Outline => new List<Point3d> { StartPoint, EndPoint };
        public override void TransformBy(Matrix3d m) { StartPoint = StartPoint.TransformBy(m); EndPoint = EndPoint.TransformBy(m); }
    }

    /// <summary>Lightweight polyline: 2d vertices with bulges at an elevation.</summary>
    public class Polyline : Curve
    {
        List<Point2d> pts = new List<Point2d>();
        List<double> bulges = new List<double>();
        public Polyline() { }
        public Polyline(int vertices) { }
        public bool Closed { get; set; }
        public double Elevation { get; set; }
        public double Thickness { get; set; }
        public int NumberOfVertices => pts.Count;
        internal override string DxfName => "LWPOLYLINE";
        internal override string[] Keys => base.Keys.Concat(new[] { "Closed", "Elevation", "Thickness", "Vertices" }).ToArray();

        public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth) { pts.Insert(index, pt); bulges.Insert(index, bulge); }
        public Point2d GetPoint2dAt(int index) => pts[index];
        public Point3d GetPoint3dAt(int value) => new Point3d(pts[value].X, pts[value].Y, Elevation);

        IEnumerable<(Point3d a, Point3d b, double bulge)> Segments =>
            Enumerable.Range(0, Closed ? pts.Count : Math.Max(0, pts.Count - 1)).Select(i => (GetPoint3dAt(i), GetPoint3dAt((i + 1) % pts.Count), bulges[i]));

        /// <summary>The arc of a bulged segment, counter-clockwise from a1 to a2.</summary>
        static (Point3d c, double r, double a1, double a2) ArcOf(Point3d a, Point3d b, double bulge)
        {
            double th = 4 * Math.Atan(bulge), len = a.DistanceTo(b), ux = (b.X - a.X) / len, uy = (b.Y - a.Y) / len, k = len / 2 / Math.Tan(th / 2);
            var c = new Point3d((a.X + b.X) / 2 - uy * k, (a.Y + b.Y) / 2 + ux * k, a.Z);
            double s = Math.Atan2(a.Y - c.Y, a.X - c.X), e = Math.Atan2(b.Y - c.Y, b.X - c.X);
            return (c, len / (2 * Math.Sin(Math.Abs(th) / 2)), bulge > 0 ? s : e, bulge > 0 ? e : s);
        }

        public double Length => Segments.Sum(s => s.bulge == 0 ? s.a.DistanceTo(s.b)
            : s.a.DistanceTo(s.b) / (2 * Math.Sin(Math.Abs(4 * Math.Atan(s.bulge)) / 2)) * Math.Abs(4 * Math.Atan(s.bulge)));

        public override double Area
        {
            get
            {
                double s = 0;
                for (int i = 0; i < pts.Count; i++)
                {
                    Point2d a = pts[i], b = pts[(i + 1) % pts.Count];
                    s += a.X * b.Y - b.X * a.Y;
                    double th = 4 * Math.Atan(bulges[i]);
                    if (th != 0) { double r = GetPoint3dAt(i).DistanceTo(GetPoint3dAt((i + 1) % pts.Count)) / (2 * Math.Sin(Math.Abs(th) / 2)); s += Math.Sign(th) * r * r * (Math.Abs(th) - Math.Sin(Math.Abs(th))); }
                }
                return Math.Abs(s) / 2;
            }
        }

        internal override List<Point3d> Outline
        {
            get
            {
                var r = new List<Point3d>();
                if (pts.Count > 0) r.Add(GetPoint3dAt(0));
                foreach (var s in Segments)
                {
                    if (s.bulge == 0) { r.Add(s.b); continue; }
                    var (c, rad, a1, a2) = ArcOf(s.a, s.b, s.bulge);
                    var arc = Arc(c, rad, a1, a2);
                    if (s.bulge < 0) arc.Reverse();
                    r.AddRange(arc.Skip(1));
                }
                return r;
            }
        }

        public override void TransformBy(Matrix3d m)
        {
            var moved = pts.Select(p => new Point3d(p.X, p.Y, Elevation).TransformBy(m)).ToList();
            pts = moved.Select(p => new Point2d(p.X, p.Y)).ToList();
            if (moved.Count > 0) Elevation = moved[0].Z;
        }

        public override void Explode(DBObjectCollection entitySet)
        {
            foreach (var s in Segments)
            {
                Curve c;
                if (s.bulge == 0) c = new Line(s.a, s.b);
                else { var (ctr, r, a1, a2) = ArcOf(s.a, s.b, s.bulge); c = new Arc(ctr, r, a1, a2); }
                c.Layer = Layer; c.ColorIndex = ColorIndex; c.Linetype = Linetype; c.LineWeight = LineWeight;
                entitySet.Add(c);
            }
        }

        internal string Vertices
        {
            get => string.Join(";", pts.Select((p, i) => string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", p.X, p.Y, bulges[i])));
            set
            {
                pts.Clear(); bulges.Clear();
                foreach (var v in value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    var n = v.Split(',').Select(x => double.Parse(x, CultureInfo.InvariantCulture)).ToArray();
                    AddVertexAt(pts.Count, new Point2d(n[0], n[1]), n.Length > 2 ? n[2] : 0, 0, 0);
                }
            }
        }
    }

    public abstract class Vertex : Entity
    {
        public Point3d Position { get; set; }
        internal override string DxfName => "VERTEX";
        internal override List<Point3d> Outline => new List<Point3d> { Position };
        public override void TransformBy(Matrix3d m) => Position = Position.TransformBy(m);
    }

    public class Vertex2d : Vertex { public Vertex2d() { } public Vertex2d(Point3d position) { Position = position; } }
    public class PolylineVertex3d : Vertex { public PolylineVertex3d() { } public PolylineVertex3d(Point3d position) { Position = position; } }

    /// <summary>Heavy polyline; its vertices are database objects of their own, enumerated by id.</summary>
    public abstract class VertexPolyline<T> : Curve, IEnumerable where T : Vertex, new()
    {
        internal List<T> vertices = new List<T>();
        protected VertexPolyline() { }
        protected VertexPolyline(Point3dCollection points, bool closed)
        {
            foreach (Point3d p in points) vertices.Add(new T { Position = p });
            Closed = closed;
        }
        public bool Closed { get; set; }
        internal override string DxfName => "POLYLINE";
        internal override string[] Keys => base.Keys.Concat(new[] { "Closed", "Vertices" }).ToArray();
        IEnumerable<T> Live => vertices.Where(v => !v.IsErased);
        internal override List<Point3d> Outline { get { var r = Live.Select(v => v.Position).ToList(); if (Closed && r.Count > 0) r.Add(r[0]); return r; } }
        public override double Area => Shoelace(Live.Select(v => v.Position).ToList());
        public override void TransformBy(Matrix3d m) { foreach (var v in vertices) v.TransformBy(m); }

        public IEnumerator GetEnumerator() => Live.Select(v => v.ObjectId.IsNull ? (object)v : v.ObjectId).GetEnumerator();

        internal override void OnAdded() { foreach (var v in vertices) if (v.ObjectId.IsNull) Database.Add(v, ObjectId); }
        internal override void AfterCopy() { vertices = vertices.Select(v => { var c = (T)v.Copy(); c.ObjectId = c.OwnerId = ObjectId.Null; return c; }).ToList(); }

        internal string Vertices
        {
            get => string.Join(";", Live.Select(v => string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", v.Position.X, v.Position.Y, v.Position.Z)));
            set => vertices = value.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(s => new T { Position = DwgFile.ParsePoint(s) }).ToList();
        }
    }

    public class Polyline2d : VertexPolyline<Vertex2d>
    {
        public Polyline2d() { }
        public Polyline2d(Point3dCollection vertices, bool closed) : base(vertices, closed) { }
    }

    public class Polyline3d : VertexPolyline<PolylineVertex3d>
    {
        public Polyline3d() { }
        public Polyline3d(Point3dCollection vertices, bool closed) : base(vertices, closed) { }
    }

    public class Circle : Curve
    {
        public Circle() { }
        public Circle(Point3d center, Vector3d normal, double radius) { Center = center; Radius = radius; }
        public Point3d Center { get; set; }
        public double Radius { get; set; }
        public override double Area => Math.PI * Radius * Radius;
        internal override string DxfName => "CIRCLE";
        internal override string[] Keys => base.Keys.Concat(new[] { "Center", "Radius" }).ToArray();
        internal override List<Point3d> Outline => Arc(Center, Radius, 0, 2 * Math.PI);
        public override Extents3d? Bounds => new Extents3d(new Point3d(Center.X - Radius, Center.Y - Radius, Center.Z), new Point3d(Center.X + Radius, Center.Y + Radius, Center.Z));
        public override void TransformBy(Matrix3d m) { Radius *= Turn(m, 0).scale; Center = Center.TransformBy(m); }
    }

    public class Arc : Curve
    {
        public Arc() { }
        public Arc(Point3d center, double radius, double startAngle, double endAngle) { Center = center; Radius = radius; StartAngle = startAngle; EndAngle = endAngle; }
        public Point3d Center { get; set; }
        public double Radius { get; set; }
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }
        double Sweep { get { var s = EndAngle - StartAngle; while (s <= 0) s += 2 * Math.PI; return s; } }
        public double Length => Radius * Sweep;
        public override double Area => Radius * Radius / 2 * (Sweep - Math.Sin(Sweep));
        internal override string DxfName => "ARC";
        internal override string[] Keys => base.Keys.Concat(new[] { "Center", "Radius", "StartAngle", "EndAngle" }).ToArray();
        internal override List<Point3d> Outline => Arc(Center, Radius, StartAngle, EndAngle);

        public override void TransformBy(Matrix3d m)
        {
            var (a, s) = Turn(m, 0);
            Center = Center.TransformBy(m); Radius *= s; StartAngle += a; EndAngle += a;
        }
    }

    interface ITextEntity { string Style { get; set; } }

    public class DBText : Entity, ITextEntity
    {
        public DBText() { }
        public Point3d Position { get; set; }
        public Point3d AlignmentPoint { get; set; }
        public double Height { get; set; } = 2.5;
        public double Rotation { get; set; }
        public double WidthFactor { get; set; } = 1;
        public string TextString { get; set; } = "";
        public AttachmentPoint Justify { get; set; } = AttachmentPoint.BaseLeft;
        public string Style { get; set; } = "Standard";
        public string TextStyleName => Style;
        public ObjectId TextStyleId { get => TextStyle(Database, Style); set => Style = ((SymbolTableRecord)value.Object).Name; }
        internal override string DxfName => "TEXT";
        internal override string[] Keys => base.Keys.Concat(new[] { "Position", "AlignmentPoint", "Height", "Rotation", "WidthFactor", "TextString", "Justify", "Style" }).ToArray();

        internal static ObjectId TextStyle(Database db, string name)
        {
            var t = db?.Table<TextStyleTable>(db.TextStyleTableId);
            return t != null && t.Has(name) ? t[name] : ObjectId.Null;
        }

        /// <summary>Width of a line of text: narrow letters take 0.7 of the height, wide (CJK) letters a full height.</summary>
        internal static double Width(string s, double h) => s.Sum(c => c < 0x1100 ? 0.7 : 1.0) * h;

        /// <summary>The box of the text: width w, height h, placed by the anchor and turned by the rotation.</summary>
        internal static List<Point3d> Box(Point3d anchor, AttachmentPoint at, double w, double h, double rot)
        {
            string n = at.ToString();
            double dx = n.EndsWith("Left") || n == "BaseAlign" || n == "BaseFit" ? 0 : n.EndsWith("Right") ? -w : -w / 2;
            double dy = n.StartsWith("Top") ? -h : n.StartsWith("Middle") ? -h / 2 : 0;
            var m = Matrix3d.Rotation(rot, Vector3d.ZAxis, anchor);
            return new[] { (dx, dy), (dx + w, dy), (dx + w, dy + h), (dx, dy + h), (dx, dy) }
                .Select(p => new Point3d(anchor.X + p.Item1, anchor.Y + p.Item2, anchor.Z).TransformBy(m)).ToList();
        }

        Point3d Anchor => Justify == AttachmentPoint.BaseLeft || Justify == AttachmentPoint.BaseAlign || Justify == AttachmentPoint.BaseFit ? Position : AlignmentPoint;
        internal override List<Point3d> Outline => Box(Anchor, Justify, Width(TextString, Height) * WidthFactor, Height, Rotation);

        public override void TransformBy(Matrix3d m)
        {
            var (a, s) = Turn(m, Rotation);
            Position = Position.TransformBy(m); AlignmentPoint = AlignmentPoint.TransformBy(m); Rotation = a; Height *= s;
        }
    }

    public class MText : Entity, ITextEntity
    {
        public MText() { }
        public Point3d Location { get; set; }
        public string Contents { get; set; } = "";
        public double TextHeight { get; set; } = 2.5;
        public double Width { get; set; }
        public double Rotation { get; set; }
        public AttachmentPoint Attachment { get; set; } = AttachmentPoint.TopLeft;
        public string Style { get; set; } = "Standard";
        public string TextStyleName => Style;
        public ObjectId TextStyleId { get => DBText.TextStyle(Database, Style); set => Style = ((SymbolTableRecord)value.Object).Name; }
        internal override string DxfName => "MTEXT";
        internal override string[] Keys => base.Keys.Concat(new[] { "Location", "Contents", "TextHeight", "Width", "Rotation", "Attachment", "Style" }).ToArray();

        /// <summary>The contents without format codes; paragraphs become new lines.</summary>
        public string Text => Regex.Replace(Regex.Replace(Regex.Replace(Contents, @"\\[ACcFfHQTW][^;]*;|\\[LlOoKk]|[{}]", ""), @"\\P", "\n"), @"\\~", " ").Replace("\\\\", "\\");
        string[] Lines => Text.Split('\n');
        public double Height => TextHeight * (1 + (Lines.Length - 1) * 5.0 / 3);
        public double ActualWidth => Lines.Max(l => DBText.Width(l, TextHeight));
        internal override List<Point3d> Outline => DBText.Box(Location, Attachment, ActualWidth, Height, Rotation);

        public override void TransformBy(Matrix3d m)
        {
            var (a, s) = Turn(m, Rotation);
            Location = Location.TransformBy(m); Rotation = a; TextHeight *= s; Width *= s;
        }

        /// <summary>One single-line text per line, left-aligned inside the box.</summary>
        public override void Explode(DBObjectCollection entitySet)
        {
            var top = Outline[3];
            var rot = Matrix3d.Rotation(Rotation, Vector3d.ZAxis, Point3d.Origin);
            var lines = Lines;
            for (int i = 0; i < lines.Length; i++)
            {
                var off = new Vector3d(0, -TextHeight - i * TextHeight * 5.0 / 3, 0).TransformBy(rot);
                entitySet.Add(new DBText { Position = top + off, Height = TextHeight, Rotation = Rotation, TextString = lines[i], Style = Style, Layer = Layer, ColorIndex = ColorIndex });
            }
        }
    }

    public class BlockReference : Entity
    {
        public BlockReference() { }
        public BlockReference(Point3d position, ObjectId blockTableRecord) { Position = position; BlockTableRecord = blockTableRecord; }
        public Point3d Position { get; set; }
        public ObjectId BlockTableRecord { get; set; }
        public double Rotation { get; set; }
        public Scale3d ScaleFactors { get; set; } = new Scale3d(1);
        BlockTableRecord Definition => BlockTableRecord.Object as BlockTableRecord;
        public string Name => Definition?.Name ?? pendingName ?? "";
        internal string pendingName;
        internal string Block { get => Name; set => pendingName = value; }
        internal override string DxfName => "INSERT";
        internal override string[] Keys => base.Keys.Concat(new[] { "Block", "Position", "Rotation", "ScaleFactors" }).ToArray();

        public Matrix3d BlockTransform
        {
            get
            {
                var s = ScaleFactors;
                var o = Definition?.Origin ?? Point3d.Origin;
                return Matrix3d.Displacement(Position - Point3d.Origin) * Matrix3d.Rotation(Rotation, Vector3d.ZAxis, Point3d.Origin)
                    * Matrix3d.Diagonal(s.X, s.Y, s.Z) * Matrix3d.Displacement(Point3d.Origin - o);
            }
        }

        public override void TransformBy(Matrix3d m)
        {
            var (a, sx) = Turn(m, Rotation);
            var sy = Turn(m, Rotation + Math.PI / 2).scale;
            Position = Position.TransformBy(m); Rotation = a;
            ScaleFactors = new Scale3d(ScaleFactors.X * sx, ScaleFactors.Y * sy, ScaleFactors.Z * sx);
        }

        /// <summary>Copies of the definition's entities, placed as this reference shows them; none is added to a database.</summary>
        public override void Explode(DBObjectCollection entitySet)
        {
            if (Definition == null) return;
            var m = BlockTransform;
            foreach (var e in Definition.Entities)
            {
                var c = e.CopyEntity();
                c.TransformBy(m);
                entitySet.Add(c);
            }
        }

        public override Extents3d? Bounds
        {
            get
            {
                var parts = new DBObjectCollection();
                Explode(parts);
                Extents3d? r = null;
                foreach (Entity e in parts) { var b = e.Bounds; if (b != null) r = Extents3d.Of(Extents3d.Of(r, b.Value.MinPoint), b.Value.MaxPoint); }
                return r;
            }
        }
    }

    /// <summary>A dimension measures between its two extension-line points; the Dim* values override its style.</summary>
    public abstract class Dimension : Entity
    {
        public Point3d XLine1Point { get; set; }
        public Point3d XLine2Point { get; set; }
        public Point3d DimLinePoint { get; set; }
        public string DimensionText { get; set; } = "";
        public ObjectId DimensionStyle { get; set; }
        public bool UsingDefaultTextPosition { get; set; } = true;
        public abstract double Measurement { get; }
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
        public double Dimtxt { get; set; } = 2.5;
        public bool Dimupt { get; set; }
        internal override string DxfName => "DIMENSION";
        internal override string[] Keys => base.Keys.Concat(new[] { "XLine1Point", "XLine2Point", "DimLinePoint", "DimensionText", "Style", "UsingDefaultTextPosition",
            "Arrow", "Dimclrt", "Dimscale", "Dimtxt", "Dimdec" }).ToArray();
        /// <summary>The style and the arrow block by name, as the drawing file keeps them; names read wait for their tables.</summary>
        internal string Style { get => (DimensionStyle.Object as SymbolTableRecord)?.Name; set => pendingStyle = value; }
        internal string Arrow { get => (Dimblk.Object as SymbolTableRecord)?.Name; set => pendingArrow = value; }
        internal string pendingStyle, pendingArrow;
        /// <summary>Direction of the dimension line.</summary>
        internal abstract double LineAngle { get; }

        internal override List<Point3d> Outline
        {
            get
            {
                var d = new Vector3d(Math.Cos(LineAngle), Math.Sin(LineAngle), 0);
                Point3d Foot(Point3d p) { var t = (p.X - DimLinePoint.X) * d.X + (p.Y - DimLinePoint.Y) * d.Y; return DimLinePoint + t * d; }
                return new List<Point3d> { XLine1Point, Foot(XLine1Point), Foot(XLine2Point), XLine2Point };
            }
        }

        public override void TransformBy(Matrix3d m) { XLine1Point = XLine1Point.TransformBy(m); XLine2Point = XLine2Point.TransformBy(m); DimLinePoint = DimLinePoint.TransformBy(m); }
    }

    public class RotatedDimension : Dimension
    {
        public RotatedDimension() { }
        public RotatedDimension(double rotation, Point3d line1Point, Point3d line2Point, Point3d dimensionLinePoint, string dimensionText, ObjectId dimensionStyle)
        {
            Rotation = rotation; XLine1Point = line1Point; XLine2Point = line2Point; DimLinePoint = dimensionLinePoint; DimensionText = dimensionText; DimensionStyle = dimensionStyle;
        }
        public double Rotation { get; set; }
        public override double Measurement => Math.Abs((XLine2Point.X - XLine1Point.X) * Math.Cos(Rotation) + (XLine2Point.Y - XLine1Point.Y) * Math.Sin(Rotation));
        internal override double LineAngle => Rotation;
        internal override string[] Keys => base.Keys.Concat(new[] { "Rotation" }).ToArray();
        public override void TransformBy(Matrix3d m) { Rotation = Turn(m, Rotation).angle; base.TransformBy(m); }
    }

    public class AlignedDimension : Dimension
    {
        public AlignedDimension() { }
        public AlignedDimension(Point3d line1Point, Point3d line2Point, Point3d dimensionLinePoint, string dimensionText, ObjectId dimensionStyle)
        {
            XLine1Point = line1Point; XLine2Point = line2Point; DimLinePoint = dimensionLinePoint; DimensionText = dimensionText; DimensionStyle = dimensionStyle;
        }
        public override double Measurement => XLine1Point.DistanceTo(XLine2Point);
        internal override double LineAngle => Math.Atan2(XLine2Point.Y - XLine1Point.Y, XLine2Point.X - XLine1Point.X);
    }
}
