// Tests of the export and plot commands (behind the licence gate: apd and apdu as ap_dwg, ap_pdf, ap_print and
// ap_dwgu call them; ap_fontreplace, apm, EXP, MPLOT5, winplot5) run through the host example.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using cadhost;
using fendania;
using GrxCAD.DatabaseServices;
using GrxCAD.Geometry;
using GrxCAD.PlottingServices;
using Xunit;
using Application = GrxCAD.ApplicationServices.Application;

namespace Tests
{
    public class ExportTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "ex" + Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
        readonly string oldPath = dbconn.ExePath, oldSpool = PlotFactory.SpoolFolder;
        readonly Host host;

        // Frames 4200 x 2970, each with a circle, a number text Nk and a title text Tk: polylines (layer FORM, colour 1)
        // at (0,3500), (5000,3500) and (0,0), the first drawn twice; block TITLE_A3 at (20000,3500), (25000,3500), (20000,0).
        public ExportTests()
        {
            Directory.CreateDirectory(dir + "out");
            dbconn.ExePath = dir;
            PlotFactory.SpoolFolder = dir + "spool";
            var s = new StringBuilder("GRXCAD DRAWING 1\nBLOCK\tName=TITLE_A3\nLWPOLYLINE\tVertices=0,0,0;4200,0,0;4200,2970,0;0,2970,0\tClosed=1\nENDBLOCK\n");
            int k = 0;
            foreach (var (x, y) in new[] { (0, 3500), (5000, 3500), (0, 0), (20000, 3500), (25000, 3500), (20000, 0) })
            {
                string frame = $"LWPOLYLINE\tLayer=FORM\tColorIndex=1\tVertices={x},{y},0;{x + 4200},{y},0;{x + 4200},{y + 2970},0;{x},{y + 2970},0\tClosed=1\n";
                s.Append(x >= 20000 ? $"INSERT\tLayer=FORM\tBlock=TITLE_A3\tPosition={x},{y}\n" : k == 0 ? frame + frame : frame);
                s.Append($"CIRCLE\tCenter={x + 2100},{y + 1500}\tRadius=500\nTEXT\tLayer=ALNONO 도면번호\tPosition={x + 3500},{y + 150}\tHeight=100\tTextString=N{++k}\n");
                s.Append($"TEXT\tLayer=ALNONO 도면명\tPosition={x + 3500},{y + 400}\tHeight=100\tTextString=T{k}\n");
            }
            File.WriteAllText(dir + "frames.dwg", s.ToString());
            host = Host.Start(dir + "frames.dwg");
        }

        public void Dispose()
        {
            dbconn.ExePath = oldPath;
            PlotFactory.SpoolFolder = oldSpool;
            Directory.Delete(dir, true);
        }

        // Answers an export dialog: "name=text" fills a box or ticks a radio button, "name#i" picks item i,
        // "name!" clicks the box; then OK. The progress window is left alone.
        static Action<Form> Dialog(params string[] steps) => f =>
        {
            if (f is FmProgress) return;
            foreach (var s in steps)
            {
                var c = Ui.Find<Control>(f, s.Split('=', '#', '!')[0]);
                if (s.EndsWith("!")) typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
                else if (s.Contains("=")) { if (c is RadioButton r) r.Checked = true; else c.Text = s.Substring(s.IndexOf('=') + 1); }
                else ((ComboBox)c).SelectedIndex = int.Parse(s.Substring(s.IndexOf('#') + 1));
            }
            Ui.Find<Button>(f, "btnOk").PerformClick();
        };

        static string[] Files(string folder) => Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(n => n).ToArray();

        static List<Entity> Entities(Database db)
        {
            using (var tr = db.TransactionManager.StartTransaction())
                return ((BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForRead)).Cast<ObjectId>()
                    .Select(id => (Entity)tr.GetObject(id, OpenMode.ForRead)).ToList();
        }

        static string[] Texts(string dwg)
        {
            var db = new Database(false, true);
            db.ReadDwgFile(dwg, FileOpenMode.OpenForReadAndAllShare, true, "");
            return Entities(db).OfType<DBText>().Select(t => t.TextString).ToArray();
        }

        [Fact]
        public void Ap_dwg_writes_one_drawing_per_block_frame_named_by_file_and_number_in_reading_order()
        {
            Ui.Run(() => host.Run(() => new expoprt().apd("DWG"), "22100,3500", "19000,-100", "30000,7000"), Dialog("rb1=", "eFolder=" + dir + "out", "eFile=D", "eno=1"));
            Assert.Equal(new[] { "D 001.dwg", "D 002.dwg", "D 003.dwg" }, Files(dir + "out/dwg"));
            Assert.Equal(new[] { "N4", "T4" }, Texts(dir + "out/dwg/D 001.dwg"));
            Assert.Equal(new[] { "N6", "T6" }, Texts(dir + "out/dwg/D 003.dwg"));
        }

        [Fact]
        public void Ap_dwg_names_by_the_layer_texts_and_skips_a_frame_without_them()
        {
            var db = host.Doc.Database;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                foreach (var t in Entities(db).OfType<DBText>().Where(t => t.TextString.EndsWith("2")))
                    ((Entity)tr.GetObject(t.ObjectId, OpenMode.ForWrite)).Erase();
                // The first frame's title drawn again at its spot, and a second title beside it.
                var ms = (BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForWrite);
                foreach (var (x, text) in new[] { (3500, "T1"), (3800, "A동") })
                {
                    var t = new DBText { Layer = "ALNONO 도면명", Position = new Point3d(x, 3900, 0), Height = 100, TextString = text };
                    ms.AppendEntity(t);
                    tr.AddNewlyCreatedDBObject(t, true);
                }
                tr.Commit();
            }
            var msgs = Ui.Run(() => host.Run(() => new expoprt().apd("DWG"), "2100,3500", "-100,-100", "10000,7000"),
                Dialog("rb2=", "eFolder_2=" + dir + "out", "eno_2=K", "eLayer1=ALNONO 도면명", "eLayer2=ALNONO 도면번호"));
            Assert.Contains("파일명을 만들수 없습니다.\n레이어명을 다시 확인 바랍니다.", msgs);
            Assert.Equal(new[] { "K N1 T1 A동.dwg", "K N3 T3.dwg" }, Files(dir + "out/dwg"));
            Assert.Equal(new[] { "N1", "T1", "T1", "A동" }, Texts(dir + "out/dwg/K N1 T1 A동.dwg"));
        }

        [Fact]
        public void Ap_dwg_names_by_the_texts_in_the_picked_areas()
        {
            Ui.Run(() => host.Run(() => new expoprt().apd("DWG"), "2100,3500", "3400,3600", "4150,3800", "3400,3850", "4150,4050", "-100,-100", "10000,7000"),
                Dialog("rb3=", "eFolder_3=" + dir + "out"));
            Assert.Equal(new[] { "N1 T1.dwg", "N2 T2.dwg", "N3 T3.dwg" }, Files(dir + "out/dwg"));
        }

        [Fact]
        public void Ap_dwg_names_a_turned_polyline_or_block_frame_by_its_texts_and_multiline_texts()
        {
            var db = host.Doc.Database;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var pl = new Polyline { Layer = "FORM", ColorIndex = 1, Closed = true };
                foreach (var (x, y) in new[] { (12000, 0), (14970, 0), (14970, 4200), (12000, 4200) })
                    pl.AddVertexAt(pl.NumberOfVertices, new Point2d(x, y), 0, 0, 0);
                var bt = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);
                var ents = new List<Entity> { pl, new BlockReference(new Point3d(34970, 0, 0), bt["TITLE_A3"]) { Layer = "FORM", Rotation = Math.PI / 2 } };
                foreach (var x in new[] { 12000, 32000 })
                {
                    ents.Add(new DBText { Position = new Point3d(x + 150, 750, 0), Rotation = -Math.PI / 2, Height = 100, TextString = "N" + x });
                    ents.Add(new MText { Location = new Point3d(x + 400, 750, 0), Rotation = -Math.PI / 2, Attachment = AttachmentPoint.BottomLeft, TextHeight = 100, Contents = "M" + x });
                }
                var ms = (BlockTableRecord)tr.GetObject(SymbolUtilityServices.GetBlockModelSpaceId(db), OpenMode.ForWrite);
                foreach (var e in ents) { ms.AppendEntity(e); tr.AddNewlyCreatedDBObject(e, true); }
                tr.Commit();
            }
            foreach (var x in new[] { 0, 20000 })
                Ui.Run(() => host.Run(() => new expoprt().apd("DWG"), $"{x + 2100},3500", $"{x + 3400},3600", $"{x + 4150},3800", $"{x + 3400},3850",
                    $"{x + 4150},4050", $"{x - 100},-100", $"{x + 16000},7000"), Dialog("rb3=", "eFolder_3=" + dir + "out"));
            Assert.Contains("N12000 M12000.dwg", Files(dir + "out/dwg"));
            Assert.Contains("N32000 M32000.dwg", Files(dir + "out/dwg"));
        }

        [Fact]
        public void Ap_pdf_plots_one_pdf_per_frame_into_the_pdf_folder_of_a_folder_named_dwg()
        {
            Directory.CreateDirectory(dir + "dwg_out");
            Ui.Run(() => host.Run(() => new expoprt().apd("PDF"), "2100,3500", "-100,-100", "10000,7000"), Dialog("rb1=", "eFolder=" + dir + "dwg_out", "eFile=D", "eno=1",
                "comPrint=ALNONO DWG To PDF.pc3", "comPaperSize!", "comPaperSize#2", "comStyle=monochrome.ctb", "cMargin=0"));
            Assert.Equal(new[] { "D 001.pdf", "D 002.pdf", "D 003.pdf" }, Files(dir + "dwg_out/pdf"));
            string pdf = File.ReadAllText(dir + "dwg_out/pdf/D 003.pdf");
            foreach (var line in new[] { "(Media: ISO_full_bleed_A3_", "(Rotation: Degrees000)", "(Scale: 1:10)", "(Window: 0,0 4200,2970)", "N3", "T3" })
                Assert.Contains(line, pdf);
            Assert.DoesNotContain("N1", pdf);
        }

        [Fact]
        public void Ap_pdf_keeps_the_picked_paper_when_the_printer_is_picked_again()
        {
            Ui.Run(() => host.Run(() => new expoprt().apd("PDF"), "2100,3500", "-100,-100", "10000,7000"), Dialog("rb1=", "eFolder=" + dir + "out", "eFile=D", "eno=1",
                "comPrint=ALNONO DWG To PDF.pc3", "comPaperSize!", "comPaperSize#2", "comPrint#1", "comPrint#0", "comStyle=monochrome.ctb", "cMargin=0"));
            Assert.Contains("(Media: ISO_full_bleed_A3_", File.ReadAllText(dir + "out/pdf/D 001.pdf"));
        }

        [Fact]
        public void Ap_print_sends_one_turned_sheet_per_frame_to_the_device()
        {
            string log = "";
            Ui.Run(() => log = host.Run(() => new expoprt().apd("PRINT"), "2100,3500", "-100,-100", "10000,7000"), Dialog("comPrint=Default Windows System Printer.pc3",
                "comPaperSize!", "comPaperSize#1", "comStyle=monochrome.ctb", "cMargin=0"));
            Assert.Contains("출력할 영역의 시작점", log);
            var sheets = Directory.GetFiles(dir + "spool/Default Windows System Printer.pc3").Select(File.ReadAllText).ToList();
            Assert.Equal(3, sheets.Count);
            Assert.All(sheets, s => Assert.Contains("(Rotation: Degrees090)", s));
            Assert.Single(sheets, s => s.Contains("(Window: 5000,3500 9200,6470)") && s.Contains("(Media: A3"));
        }

        [Fact]
        public void Ap_print_and_ap_pdf_plot_on_the_only_paper_of_a_device()
        {
            var steps = new[] { "rb1=", "eFolder=" + dir + "out", "eFile=D", "eno=1", "comPrint=ALNONO DWG To PDF22.pc3", "comPaperSize!", "comStyle=monochrome.ctb", "cMargin=0" };
            Ui.Run(() => host.Run(() => new expoprt().apd("PRINT"), "2100,3500", "-100,-100", "10000,7000"), Dialog(steps.Skip(4).ToArray()));
            Ui.Run(() => host.Run(() => new expoprt().apd("PDF"), "2100,3500", "-100,-100", "10000,7000"), Dialog(steps));
            var plots = Directory.GetFiles(dir + "spool/ALNONO DWG To PDF22.pc3").Concat(Directory.GetFiles(dir + "out/pdf")).Select(File.ReadAllText);
            Assert.Equal(6, plots.Count(s => s.Contains("(Media: User69633)")));
        }

        [Fact]
        public void Ap_dwgu_inserts_every_drawing_of_a_folder_side_by_side_then_asks_what_to_explode()
        {
            Directory.CreateDirectory(dir + "in");
            foreach (var n in new[] { "a", "b" })
                File.WriteAllText(dir + "in/" + n + ".dwg", "GRXCAD DRAWING 1\nLWPOLYLINE\tVertices=0,0,0;300,0,0;300,200,0\tClosed=1\n");
            File.WriteAllText(dir + "in/a.bak", "");
            string log = "";
            Ui.Run(() => log = host.Run(() => new expoprt().apdu("DWGU"), "50000,0", "ESC"), Dialog("rb1=", "eFolder=" + dir + "in", "eFile=D", "eno=1"));
            Assert.Contains("해체할 객체선택를 선택 하세요!", log);
            var refs = Entities(host.Doc.Database).OfType<BlockReference>().Where(r => r.Name.StartsWith("SASACDWG_")).ToList();
            Assert.Equal(new[] { 50000.0, 50400.0 }, refs.Select(r => r.Position.X).OrderBy(x => x));
        }

        [Fact]
        public void Ap_fontreplace_sets_a_style_on_the_texts_of_a_window_and_a_typeface_on_every_style()
        {
            Ui.Run(() => host.Run("ap_fontreplace", "-100,-100", "4300,7000"), Dialog("rbStyle=", "comStyle=굴림"));
            var texts = Entities(host.Doc.Database).OfType<DBText>().ToList();
            Assert.Equal(new[] { "N1", "T1", "N3", "T3" }, texts.Where(t => t.TextStyleName == "굴림").Select(t => t.TextString));
            Assert.Equal("ALNONO 도면번호", texts.First(t => t.TextString == "N1").Layer);

            Ui.Run(() => host.Run("ap_fontreplace"), Dialog("rbFont=", "comFont=Nanum Test"));
            var db = host.Doc.Database;
            using (var tr = db.TransactionManager.StartTransaction())
                Assert.All(((TextStyleTable)tr.GetObject(db.TextStyleTableId, OpenMode.ForRead)).Cast<ObjectId>(),
                    id => Assert.Equal("Nanum Test", ((TextStyleTableRecord)tr.GetObject(id, OpenMode.ForRead)).Font.TypeFace));
        }

        [Fact]
        public void Ap_fontreplace_gives_a_lone_multiline_text_of_a_layout_a_style_new_to_the_drawing()
        {
            var db = host.Doc.Database;
            LayoutManager.Current.CurrentLayout = "Layout1";
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var m = new MText { Location = new Point3d(40000, 500, 0), TextHeight = 100, Contents = "M1" };
                ((BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite)).AppendEntity(m);
                tr.AddNewlyCreatedDBObject(m, true);
                tr.Commit();
            }
            Ui.Run(() => host.Run("ap_fontreplace", "39900,-100", "42000,1000"), Dialog("rbStyle=", "comStyle=굴림"));
            using (var tr = db.TransactionManager.StartTransaction())
                Assert.Equal(new[] { "M1" }, ((BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForRead)).Cast<ObjectId>()
                    .Select(id => tr.GetObject(id, OpenMode.ForRead)).OfType<DBText>().Where(t => t.TextStyleName == "굴림").Select(t => t.TextString));
        }

        [Fact]
        public void Apm_gathers_the_picked_frames_side_by_side()
        {
            host.Run("apm", "40000,0", "22100,3500", "27100,3500", "ESC");
            var all = Entities(host.Doc.Database);
            Assert.Equal(new[] { 20000.0, 40000.0, 45200.0 }, all.OfType<BlockReference>().Select(r => r.Position.X).OrderBy(x => x));
            Assert.Contains(all.OfType<Circle>(), c => c.Center.X == 47300 && c.Center.Y == 1500);
        }

        [Fact]
        public void Exp_explodes_the_picked_entities()
        {
            host.Run("EXP", "22100,3500 27100,3500 22100,0");
            var all = Entities(host.Doc.Database);
            Assert.Empty(all.OfType<BlockReference>());
            Assert.Equal(7, all.OfType<Polyline>().Count());
        }

        [Fact]
        public void Explode_area_replaces_each_block_of_the_window_by_its_pieces()
        {
            host.Run(() => new expoprt().FilterSelectionSet_explode(), "19000,-100", "30000,7000");
            var all = Entities(host.Doc.Database);
            Assert.Empty(all.OfType<BlockReference>());
            Assert.Equal(7, all.OfType<Polyline>().Count());
        }

        [Fact]
        public void A_drawing_outside_a_dwg0_folder_is_saved_over_itself_not_deleted()
        {
            var sep = new DwgSeper { dwgFiles = { dir + "frames.dwg" }, scales = { "1" } };
            Ui.Run(() => host.Run(() => sep.do_act(0)));
            Assert.True(File.Exists(dir + "frames.dwg"));
            Assert.Contains(Application.HostCommands, c => c.Contains("frames.dwg\" \"_Y\")"));
        }

        [Fact]
        public void Mplot5_alone_plots_nothing_and_winplot5_writes_its_fixed_file()
        {
            string cwd = Directory.GetCurrentDirectory();
            object bg = Application.GetSystemVariable("BACKGROUNDPLOT");
            try
            {
                Directory.SetCurrentDirectory(dir);
                Assert.DoesNotContain("알림", host.Run("MPLOT5") + host.Run("MPLOT5"));
                Assert.False(Directory.Exists(dir + "spool"));
                host.Run("winplot5", "0,3500", "4200,6470");
                string pdf = File.ReadAllText(dir + "c:/11/aa2.pdf");
                Assert.Contains("(Media: User69633)", pdf);
                Assert.Contains("(Window: 0,3500 4200,6470)", pdf);
                Assert.Equal(bg, Application.GetSystemVariable("BACKGROUNDPLOT"));
            }
            finally { Directory.SetCurrentDirectory(cwd); }
        }

        [Fact]
        public void A_cancelled_dialog_or_an_empty_window_leaves_everything_as_it_was()
        {
            int count = Entities(host.Doc.Database).Count;
            Ui.Run(() => host.Run(() => new expoprt().apd("DWG")));
            Assert.Equal(new[] { "frames.dwg" }, Files(dir));

            string log = "";
            Ui.Run(() => log = host.Run(() => new expoprt().apd("DWG"), "2100,3500", "50000,50000", "60000,60000"), Dialog("rb1=", "eFolder=" + dir + "out", "eFile=D", "eno=1"));
            Assert.Contains("error 자료 없음 1", log);
            Assert.Empty(Directory.GetFiles(dir + "out/dwg"));
            Assert.Equal(count, Entities(host.Doc.Database).Count);
            Assert.All(Entities(host.Doc.Database).OfType<Polyline>(), p => Assert.Equal("FORM", p.Layer));
        }
    }
}
