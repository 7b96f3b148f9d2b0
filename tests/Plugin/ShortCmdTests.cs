// Tests of the short commands (+ - * /, Z0, br, jl, jc, CS, CT, APY, VUD, scmd) run through the host example.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using cadhost;
using fendania;
using GrxCAD.DatabaseServices;
using GrxCAD.Geometry;
using Xunit;

namespace Tests
{
    public class ShortCmdTests : IDisposable
    {
        readonly Host host = Host.Start();
        readonly Database db;
        readonly string dir = Path.Combine(Path.GetTempPath(), "shortcmd" + Guid.NewGuid().ToString("N")) + "/";
        readonly string oldExePath = dbconn.ExePath;

        public ShortCmdTests()
        {
            db = host.Doc.Database;
            Directory.CreateDirectory(dir);
            dbconn.ExePath = dir;
        }

        public void Dispose()
        {
            dbconn.ExePath = oldExePath;
            Directory.Delete(dir, true);
        }

        string Add(Entity e)
        {
            using (var tr = db.TransactionManager.StartTransaction())
            {
                ((BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite)).AppendEntity(e);
                tr.AddNewlyCreatedDBObject(e, true);
                tr.Commit();
                return e.Handle.ToString();
            }
        }

        string Text(string s, double y, string style = "Standard") => Add(new DBText { TextString = s, Position = new Point3d(0, y, 0), Height = 5, Style = style });

        List<T> All<T>() where T : Entity
        {
            using (var tr = db.TransactionManager.StartTransaction())
                return ((BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForRead)).Cast<ObjectId>()
                    .Select(id => tr.GetObject(id, OpenMode.ForRead)).OfType<T>().ToList();
        }

        void Styles(params string[] names)
        {
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var st = (TextStyleTable)tr.GetObject(db.TextStyleTableId, OpenMode.ForWrite);
                foreach (var n in names)
                {
                    var r = new TextStyleTableRecord { Name = n };
                    st.Add(r);
                    tr.AddNewlyCreatedDBObject(r, true);
                }
                tr.Commit();
            }
        }

        DBText TextAt(double x, double y) => All<DBText>().Single(t => t.Position.X == x && t.Position.Y == y);

        // Answers the option dialog with these field values.
        static Action<Form> Fill(params string[] values) => f =>
        {
            for (int i = 0; i < values.Length; i++) Ui.Find<TextBox>(f, "txt" + i).Text = values[i];
            Ui.Find<Button>(f, "btnOk").PerformClick();
        };

        [Fact]
        public void Div_draws_the_quotient_like_the_picked_text_and_keeps_the_decimals()
        {
            Util.CreateLayer("TXT");
            Styles("Gothic");
            string a = Text("10", 0), b = Add(new DBText { TextString = "4", Height = 7, Layer = "TXT", ColorIndex = 3, Style = "Gothic" });
            host.Run("/", "3", a, b, "100,0", "ESC");
            DBText r = TextAt(100, 0);
            Assert.Equal(("2.500", 7.0, "TXT", 3, "Gothic", AttachmentPoint.BaseRight), (r.TextString, r.Height, r.Layer, r.ColorIndex, r.TextStyleName, r.Justify));
            host.Run("/", "", Text("-9", 30), b, "100,30", "ESC");
            Assert.Equal("-2.250", TextAt(100, 30).TextString);
            host.Run("/", "ESC");
            Assert.Contains("<3>", host.Run("/", "ESC"));
        }

        [Fact]
        public void Calc_shows_an_error_for_a_text_without_a_number()
        {
            Assert.Contains("오류입니다", host.Run("/", "", Text("abc", 0), Text("4", 10), "ESC"));
            Assert.Contains("오류입니다", host.Run("-", "", Text("2024.01.05", 20), Text("4", 30), "ESC"));
            Assert.Equal(4, All<DBText>().Count);
        }

        [Fact]
        public void Minus_subtracts_zero_too()
        {
            string a = Text("10", 0), b = Text("4", 10), z = Text("0", 20);
            host.Run("-", "", a, b, "100,0", a, z, "100,10", "ESC");
            Assert.Equal("6.00", TextAt(100, 0).TextString);
            Assert.Equal("10.00", TextAt(100, 10).TextString);
        }

        [Fact]
        public void Plus_sums_the_numbers_of_the_selected_texts()
        {
            host.Run("+", "1", Text("10", 0) + " " + Text("4", 10) + " " + Text("2.5㎡", 20), "100,0", "ESC");
            Assert.Equal("16.5", TextAt(100, 0).TextString);
        }

        [Fact]
        public void Mux_multiplies_even_when_the_first_text_has_no_number_and_a_zero_gives_zero()
        {
            string abc = Text("abc", 0), a = Text("10", 10), b = Text("4", 20), z = Text("0", 30);
            host.Run("*", "", abc + " " + a + " " + b, "100,0", a + " " + z, "100,10", "ESC");
            Assert.Equal("40.00", TextAt(100, 0).TextString);
            Assert.Equal("0.00", TextAt(100, 10).TextString);
        }

        [Fact]
        public void Z0_puts_lines_polylines_and_other_entities_at_elevation_0()
        {
            string l = Add(new Line(new Point3d(0, 0, 5), new Point3d(10, 0, 7)));
            string p = Add(new Polyline3d(new Point3dCollection(new[] { new Point3d(0, 10, 3), new Point3d(10, 10, 4) }), false));
            string c = Add(new Circle(new Point3d(50, 50, 8), Vector3d.ZAxis, 5));
            host.Run("Z0", l + " " + p + " " + c);
            Assert.All(All<Entity>(), e => Assert.Equal(0, e.Bounds.Value.MaxPoint.Z));
        }

        [Fact]
        public void Br_breaks_the_lines_between_the_two_points()
        {
            string a = Add(new Line(new Point3d(0, 0, 0), new Point3d(100, 0, 0)) { Layer = "0", ColorIndex = 1 });
            host.Run("br", a, "40,-5", "60,20");
            var lines = All<Line>().Select(x => (x.StartPoint.X, x.EndPoint.X, x.ColorIndex)).OrderBy(x => x.Item1);
            Assert.Equal(new[] { (0.0, 40.0, 1), (60.0, 100.0, 1) }, lines);
        }

        [Fact]
        public void Jl_joins_collinear_lines_and_joins_a_line_only_once()
        {
            string a = Add(new Line(new Point3d(0, 0, 0), new Point3d(10, 0, 0)) { ColorIndex = 2 });
            string b = Add(new Line(new Point3d(12, 0, 0), new Point3d(20, 0, 0)));
            string c = Add(new Line(new Point3d(25, 0, 0), new Point3d(30, 0, 0)));
            Assert.DoesNotContain("proc_bu", host.Run("jl", a + " " + b + " " + c));
            Assert.Equal(new[] { (0.0, 20.0, 2), (25.0, 30.0, 256) }, All<Line>()
                .Select(x => (Math.Min(x.StartPoint.X, x.EndPoint.X), Math.Max(x.StartPoint.X, x.EndPoint.X), x.ColorIndex)).OrderBy(x => x.Item1));
            host.Run("jl", "ALL");
            Assert.Equal(30, All<Line>().Single().Length);
        }

        [Fact]
        public void Jc_turns_arcs_into_circles()
        {
            string a = Add(new Arc(new Point3d(5, 5, 0), 10, 0, 1.5) { ColorIndex = 4 });
            host.Run("jc", a);
            Circle c = All<Circle>().Single();
            Assert.Equal((5.0, 5.0, 10.0, 4, 0), (c.Center.X, c.Center.Y, c.Radius, c.ColorIndex, All<Arc>().Count));
        }

        [Fact]
        public void Cs_gives_the_texts_the_picked_or_the_typed_style()
        {
            Styles("Gothic", "Roman");
            string a = Text("a", 0), b = Text("b", 10), g = Text("g", 20, "Gothic");
            host.Run("CS", a, g);
            Assert.Equal("Gothic", TextAt(0, 0).TextStyleName);
            Ui.Run(() => host.Run("CS", a + " " + b, "ESC"), Fill("Roman"));
            Assert.Equal(("Roman", "Roman"), (TextAt(0, 0).TextStyleName, TextAt(0, 10).TextStyleName));
        }

        [Fact]
        public void Ct_replaces_text_in_the_selected_texts()
        {
            string a = Text("1층 평면도 1층", 0), b = Add(new MText { Contents = "1층 입면", Location = new Point3d(0, 10, 0) });
            Ui.Run(() => host.Run("CT", a + " " + b), Fill("1층", "2층"));
            Assert.Equal("2층 평면도 2층", TextAt(0, 0).TextString);
            Assert.Equal("2층 입면", All<MText>().Single().Contents);
        }

        [Fact]
        public void Apy_writes_square_metre_and_pyeong_labels_on_layer_area()
        {
            var pl = new Polyline { Closed = true };
            foreach (var (x, y) in new[] { (0, 0), (10000, 0), (10000, 5000), (0, 5000) }) pl.AddVertexAt(pl.NumberOfVertices, new Point2d(x, y), 0, 0, 0);
            string p = Add(pl);
            Ui.Run(() => host.Run("APY", p, "20000,0", "ESC"), Fill("1", "2", "㎡", "1", "1", "평"));
            DBText m2 = TextAt(20000, 0), py = TextAt(20000, -500);
            Assert.Equal(("50.00㎡", "AREA", 300.0), (m2.TextString, m2.Layer, m2.Height));
            Assert.Equal(("15.1평", "AREA"), (py.TextString, py.Layer));
            Assert.Equal("0", GrxCAD.ApplicationServices.Application.GetSystemVariable("CLAYER"));
        }

        [Fact]
        public void Vud_rewrites_square_metre_texts_as_pyeong()
        {
            string a = Text("33.05785㎡", 0), b = Text("0", 10);
            host.Run("VUD", "1", a + " " + b);
            Assert.Equal(("10.0", "0"), (TextAt(0, 0).TextString, TextAt(0, 10).TextString));
            Assert.Contains("<1>", host.Run("VUD", "ESC"));
        }

        [Fact]
        public void Scmd_runs_the_chosen_command_loads_the_menu_for_smenu_and_cancel_does_nothing()
        {
            string l = Add(new Line(new Point3d(0, 0, 5), new Point3d(10, 0, 5)));
            Action<Form> pick(string name) => f =>
            {
                Ui.Find<ListBox>(f, "lstCmd").SelectedItem = name;
                Ui.Find<Button>(f, "btnOk").PerformClick();
            };
            Ui.Run(() => host.Run("scmd", l), f => Ui.Find<Button>(f, "btnCancel").PerformClick());
            Assert.Equal(5, All<Line>().Single().StartPoint.Z);
            Ui.Run(() => host.Run("scmd", l), pick("Z0"));
            Assert.Equal(0, All<Line>().Single().StartPoint.Z);

            File.WriteAllText(dir + "fendania.cuix", "");
            Ui.Run(() => host.Run("scmd"), pick("SMENU"));
            Assert.Contains(GrxCAD.ApplicationServices.Application.PartialMenus, m => m.EndsWith("fendania.cuix"));
        }
    }
}
