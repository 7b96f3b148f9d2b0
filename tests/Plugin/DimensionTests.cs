// Tests of the dimension commands (sds, sdr, du, dh, dc, BBD, LED) run through the host example.
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using cadhost;
using fendania;
using GrxCAD.DatabaseServices;
using GrxCAD.Geometry;
using Xunit;
using Application = GrxCAD.ApplicationServices.Application;

namespace Tests
{
    public class DimensionTests : IDisposable
    {
        readonly Host host = Host.Start();
        readonly Database db;
        readonly string dir = Path.Combine(Path.GetTempPath(), "dim" + Guid.NewGuid().ToString("N")) + "/";
        readonly string oldExePath = dbconn.ExePath, oldDwgPath = dbconn.DWGPath;

        // The install folder holds the settings and the bubble block; the block library is the one shipped with the tests.
        public DimensionTests()
        {
            db = host.Doc.Database;
            Directory.CreateDirectory(dir);
            string bin = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/') + "/";
            File.Copy(bin + "BBD.dwg", dir + "BBD.dwg");
            dbconn.ExePath = dir;
            dbconn.DWGPath = bin + "DWG/";
        }

        public void Dispose()
        {
            dbconn.ExePath = oldExePath;
            dbconn.DWGPath = oldDwgPath;
            Directory.Delete(dir, true);
        }

        T[] All<T>() where T : Entity
        {
            using (var tr = db.TransactionManager.StartTransaction())
                return ((BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForRead)).Cast<ObjectId>()
                    .Select(id => tr.GetObject(id, OpenMode.ForRead)).OfType<T>().ToArray();
        }

        string Texts() => string.Join(" ", All<DBText>().Select(t => t.TextString + "@" + t.Position.X + "," + t.Position.Y));

        string Ini(string section, string key) => Util.read_ini(section, key, "", 132, dir + "optutil.ini").ToString();

        static void Ok(Form f) => Ui.Find<Button>(f, "btnOk").PerformClick();

        RotatedDimension AddDim()
        {
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var d = new RotatedDimension(0, new Point3d(0, 0, 0), new Point3d(40, 0, 0), new Point3d(0, 10, 0), "", db.Dimstyle)
                    { UsingDefaultTextPosition = false };
                ((BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite)).AppendEntity(d);
                tr.AddNewlyCreatedDBObject(d, true);
                tr.Commit();
                return d;
            }
        }

        [Fact]
        public void Sds_saves_its_dialog_and_chains_dimensions_on_dim_with_the_overall_one_and_bubbles()
        {
            Ui.Run(() => host.Run("sds", "H", "0,0", "100,0", "100,-30", "250,0", "", "D"),
                f => { Ui.Find<CheckBox>(f, "cBBD").Checked = true; Ok(f); });
            var dims = All<RotatedDimension>();
            Assert.Equal(new[] { 100.0, 150.0, 250.0 }, dims.Select(d => d.Measurement));
            Assert.All(dims, d => Assert.Equal(("DIM", 3.0, 100.0), (d.Layer, d.Dimtxt, d.Dimscale)));
            Assert.Equal(-930, dims[2].DimLinePoint.Y);
            Assert.Equal("X1@0,-2230 X2@100,-2230 X3@250,-2230", Texts());
            Assert.Equal("1", Ini("FormDDS", "dds_bbd"));
            Assert.Equal("0", Application.GetSystemVariable("CLAYER"));
        }

        [Fact]
        public void Sdr_chains_vertical_dimensions_without_the_dialog()
        {
            host.Run("sdr", "V", "0,0", "0,100", "-30,100", "0,160", "", "S");
            Assert.Equal(new[] { 100.0, 60.0 }, All<RotatedDimension>().Select(d => d.Measurement));
            Assert.Empty(All<DBText>());
        }

        [Fact]
        public void Du_gives_selected_dimensions_the_current_settings()
        {
            var d = AddDim();
            host.Run("du", "ALL");
            Assert.Equal((100.0, 2.7), (d.Dimscale, d.Dimtxt));
            using (var tr = db.TransactionManager.StartTransaction())
                Assert.Equal(((BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead))["sadot"], d.Dimblk);
        }

        [Fact]
        public void Dh_brings_the_text_home_and_dc_overrides_it()
        {
            var d = AddDim();
            host.Run("dh", "ALL");
            host.Run("dc", "ALL", "ABC");
            Assert.Equal((true, "ABC"), (d.UsingDefaultTextPosition, d.DimensionText));
        }

        [Fact]
        public void Bbd_saves_its_dialog_and_draws_a_row_of_numbered_bubbles()
        {
            Ui.Run(() => host.Run("BBD", "0,0", "0,100", "300,50", ""), f => { Ui.Find<TextBox>(f, "bbd_dec1").Text = "A7"; Ok(f); });
            Assert.Equal("A7@0,1300 A8@300,1300", Texts());
            Assert.Equal(2, All<Circle>().Length);
            Assert.Empty(All<BlockReference>());
            Assert.Equal("A7", Ini("FormBBD", "bbd_dec1"));
        }

        [Fact]
        public void Bbd_draws_its_bubbles_whole_in_the_current_layout()
        {
            Application.SetSystemVariable("CTAB", "Layout1");
            Ui.Run(() => host.Run("BBD", "0,0", "0,100", "300,50", ""), Ok);
            Assert.Equal((2, 2), (All<Circle>().Length, All<DBText>().Length));
        }

        [Fact]
        public void Led_draws_marker_leader_and_text_lines()
        {
            Ui.Run(() => host.Run("LED", "0,0", "100,100", "300,100", "LINE A", "LINE B", ""), Ok);
            var marker = All<BlockReference>().Single();
            Assert.Equal(("Lled", "LED"), (marker.Name, marker.Layer));
            var leader = All<Polyline>().Single();
            Assert.Equal("0,0 100,100 1000,100", string.Join(" ", Enumerable.Range(0, leader.NumberOfVertices).Select(i => leader.GetPoint2dAt(i).X + "," + leader.GetPoint2dAt(i).Y)));
            Assert.Equal("LINE A@1000,100 LINE B@1000,-300", Texts());
            Assert.Empty(All<Line>());
        }

        [Fact]
        public void Esc_at_the_first_prompt_leaves_the_drawing_unchanged()
        {
            var d = AddDim();
            foreach (var command in new[] { "sds", "sdr", "du", "dh", "dc", "BBD", "LED" })
                Ui.Run(() => host.Run(command, "ESC"), Ok);
            Assert.Equal(new[] { d }, All<Entity>());
            Assert.Equal((1.0, false, ""), (d.Dimscale, d.UsingDefaultTextPosition, d.DimensionText));
            Assert.Equal("0", Application.GetSystemVariable("CLAYER"));
        }
    }
}
