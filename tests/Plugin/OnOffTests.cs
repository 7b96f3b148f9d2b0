// Tests of the layer and colour on/off commands (le, lf, lc, lo, sce, scf, scc, sco) run through the host example.
using System;
using System.Linq;
using cadhost;
using GrxCAD.Colors;
using GrxCAD.DatabaseServices;
using GrxCAD.Geometry;
using Xunit;

namespace Tests
{
    public class OnOffTests
    {
        readonly Host host = Host.Start();
        readonly Database db;
        readonly string wall, wall3, door, text1;

        // Layers 0 (colour 7), WALL (1), DOOR (3), TEXT (5) and GRID (3, already off); lines: WALL by layer, WALL in
        // colour 3, DOOR by layer, TEXT in colour 1.
        public OnOffTests()
        {
            db = host.Doc.Database;
            using (var tr = db.TransactionManager.StartTransaction())
            {
                var lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForWrite);
                foreach (var (name, c) in new[] { ("WALL", 1), ("DOOR", 3), ("TEXT", 5), ("GRID", 3) })
                {
                    var r = new LayerTableRecord { Name = name, Color = Color.FromColorIndex(ColorMethod.ByAci, (short)c), IsOff = name == "GRID" };
                    lt.Add(r);
                    tr.AddNewlyCreatedDBObject(r, true);
                }
                var ms = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                string Add(string layer, int color, double y)
                {
                    var l = new Line(new Point3d(0, y, 0), new Point3d(10, y, 0)) { Layer = layer, ColorIndex = color };
                    ms.AppendEntity(l);
                    tr.AddNewlyCreatedDBObject(l, true);
                    return l.Handle.ToString();
                }
                wall = Add("WALL", 256, 0);
                wall3 = Add("WALL", 3, 1);
                door = Add("DOOR", 256, 2);
                text1 = Add("TEXT", 1, 3);
                tr.Commit();
            }
        }

        string Layers(Func<LayerTableRecord, bool> which)
        {
            using (var tr = db.TransactionManager.StartTransaction())
                return string.Join(",", ((LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead)).Cast<ObjectId>()
                    .Select(id => (LayerTableRecord)tr.GetObject(id, OpenMode.ForRead)).Where(which).Select(r => r.Name));
        }

        string Off() => Layers(r => r.IsOff);
        string Frozen() => Layers(r => r.IsFrozen);

        string Hidden()
        {
            using (var tr = db.TransactionManager.StartTransaction())
                return string.Join(",", ((BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForRead)).Cast<ObjectId>()
                    .Select(id => (Entity)tr.GetObject(id, OpenMode.ForRead)).Where(e => !e.Visible).Select(e => e.Handle.ToString()));
        }

        [Fact]
        public void Le_switches_other_layers_off_and_lo_brings_back_only_those()
        {
            host.Run("le", wall);
            Assert.Equal("0,DOOR,TEXT,GRID", Off());
            host.Run("lo");
            Assert.Equal("GRID", Off());
        }

        [Fact]
        public void Lf_freezes_other_layers_making_the_picked_one_current()
        {
            host.Run("lf", door);
            Assert.Equal("0,WALL,TEXT,GRID", Frozen());
            Assert.Equal("DOOR", GrxCAD.ApplicationServices.Application.GetSystemVariable("CLAYER"));
            host.Run("lo");
            Assert.Equal("", Frozen());
            Assert.Equal("GRID", Off());
        }

        [Fact]
        public void Lc_switches_the_picked_layer_off()
        {
            host.Run("lc", wall);
            Assert.Equal("WALL,GRID", Off());
            host.Run("lo");
            Assert.Equal("GRID", Off());
        }

        [Fact]
        public void Sce_hides_the_other_colours_and_sco_shows_them_again()
        {
            host.Run("sce", wall);
            Assert.Equal(wall3 + "," + door, Hidden());
            host.Run("sco");
            Assert.Equal("", Hidden());
        }

        [Fact]
        public void Scf_hides_the_picked_colour()
        {
            host.Run("scf", wall);
            Assert.Equal(wall + "," + text1, Hidden());
            host.Run("sco");
            Assert.Equal("", Hidden());
        }

        [Fact]
        public void Scc_switches_off_layers_of_other_colours_and_sco_switches_them_on()
        {
            host.Run("scc", door);
            Assert.Equal("0,WALL,TEXT,GRID", Off());
            host.Run("sco");
            Assert.Equal("GRID", Off());
        }

        [Fact]
        public void Empty_selection_leaves_the_drawing_as_it_was()
        {
            foreach (var cmd in new[] { "le", "lf", "lc", "sce", "scf", "scc" })
            {
                host.Run(cmd, "");
                host.Run(cmd, "ESC");
            }
            Assert.Equal("GRID", Off());
            Assert.Equal("", Frozen() + Hidden());
        }
    }
}
