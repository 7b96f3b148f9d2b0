/*
 * Draws and edits rotated dimensions, numbered reference bubbles and text leaders in the active
 * drawing, using settings kept in an INI file. The drawing commands read their settings and call
 * set_paper, which turns the stored scale and paper size into the factor that multiplies every
 * size. The dimension commands also call CreateDimStyle, which builds or refreshes a named
 * dimension style, loads its arrow block and makes the style current. draw_dimension chains
 * dimensions pick after pick and records their end points in a shared list. It can then add an
 * overall dimension and one bubble per distinct end point. Fields carry state between calls, so
 * the block name, scale and bubble counter reflect whichever method ran last.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GrxCAD.ApplicationServices;
using GrxCAD.Colors;
using GrxCAD.DatabaseServices;
using GrxCAD.EditorInput;
using GrxCAD.Geometry;
using GrxCAD.Internal;
using Application = GrxCAD.ApplicationServices.Application;

namespace fendania
{
    /// <summary>
    /// Keeps the INI settings in fields so that draw_dimension's nested helpers, the bubble helpers
    /// and draw_led can share them. An instance keeps its counters and point lists between commands
    /// until a command resets them.
    /// </summary>
    public class DimensionDraw
    {
        #region Private Fields

        // Declare variables
        private double scale = 100.0;

        /// <summary>
        /// Block file name, without extension. It names the dimension arrow block in the "dim"
        /// folder, and draw_led reuses it as the leader block name in the "led" folder.
        /// </summary>
        private string dds_block = "";

        /// <summary>
        /// Dimension decimal count held as text. SetDim and CreateDimStyle pass it to
        /// Convert.ToInt32, so it must hold an integer string when they run. draw_bubble and
        /// draw_led overwrite it with their own section's value, whose default is "X1".
        /// </summary>
        private string dds_dec = "";

        /// <summary>
        /// Name of the block loaded last. CreateDimStyle and GetDimStyle_dotid set it to the arrow
        /// block, the two bubble helpers set it to "BBD", and draw_led's Insert_Point sets it to
        /// the leader block. SetDim looks this name up, so it must name the arrow block whenever
        /// SetDim runs.
        /// </summary>
        private string blockname = "";

        private string dds_dec2 = "";

        /// <summary>
        /// Bubble mode flag. Only "1" makes draw_dimension number the dimension end points with
        /// bubbles, and draw_dimension("SDR") forces it to "2".
        /// </summary>
        private string dds_bbd = "";

        /// <summary>
        /// Text style for dimension text, bubble labels and leader lines. CreateDimStyle falls back
        /// to "standard" when Util.SetTextStyle throws for this name.
        /// </summary>
        private string dds_textstyle = "";

        /// <summary>
        /// Paper size code read by set_paper, where "A3" halves the scale.
        /// </summary>
        private string dds_paper = "";

        /// <summary>
        /// Start label for bubble numbering. Two characters mean a prefix plus a digit ("X3" gives
        /// prefix X and first number 3). One digit means plain numbers. One other character means a
        /// letter sequence. Any other length makes draw_bubble and the bubble setup in
        /// draw_dimension return early.
        /// </summary>
        private string bbd_dec1 = "";

        /// <summary>
        /// Prefix written before the bubble number when bbd_dec1 has two characters. A
        /// one-character bbd_dec1 leaves it as it was.
        /// </summary>
        private string fdds_part = "X";

        /// <summary>
        /// Next bubble number, raised by one after each bubble. For a letter start it holds the
        /// character code: 'A' gives 65, and later labels 'B', 'C' come from casting the counter
        /// back to char.
        /// </summary>
        private int fdds_no = 1;

        /// <summary>
        /// ACI colour index for dimension text, read from the dds_textcolor key and passed to
        /// Color.FromColorIndex.
        /// </summary>
        private short Dimclrt = 0;

        /// <summary>
        /// Dimension text height in paper units. Dimscale multiplies it, so at scale 100 a height
        /// of 2.7 draws text 270 units high.
        /// </summary>
        private double Dimtxt = 0.0;

        /// <summary>
        /// Dimension line spacing from the dds_gap1 key, set only by CreateDimStyle. SetDim
        /// multiplies it by its tag. The database copy written by SetDimstyleData drives the
        /// offsets that the nested Dim helpers compute.
        /// </summary>
        private double Dimdli = 0.0;

        /// <summary>
        /// Leader landing length in paper units. draw_led multiplies it by scale to find where the
        /// landing line ends.
        /// </summary>
        private double dds_gap1 = 0.0;

        /// <summary>
        /// Text height of bubble labels and leader lines in paper units, multiplied by scale when
        /// the text is created.
        /// </summary>
        private double dds_textheight = 0.0;

        /// <summary>
        /// Paper-unit gap between a dimension point and its bubble, read from the bbd_dec2 key. The
        /// bubble text sits a further 8 units beyond this gap.
        /// </summary>
        private double bbd_gap1 = 0.0;

        /// <summary>
        /// Location of the last dimension line drawn. The bubble pass in draw_dimension lines every
        /// bubble up with its Y (horizontal chains) or its X (vertical chains).
        /// </summary>
        private Point3d prept3;

        /// <summary>
        /// Offset of the last aligned dimension line from its measured points. DimAlign sets it and
        /// draw_bubble_Insert_Point_ALIGN adds it to the bubble distance.
        /// </summary>
        private double bbd_sdslen = 0;

        /// <summary>
        /// Number of aligned dimensions this instance has drawn; only DimAlign raises it.
        /// </summary>
        private int cntdim = 0;

        /// <summary>
        /// Both end points of every dimension that draw_dimension draws, cleared at the start of
        /// that command. Chained dimensions share end points, so duplicates are removed before
        /// bubbles are placed.
        /// </summary>
        private List<Point3d> listpt1 = new List<Point3d>();

        private List<Point3d> listpt2 = new List<Point3d>();

        #endregion Private Fields

        /// <summary>
        /// SetDim.
        /// </summary>
        /// <param name="db_"></param>
        /// <param name="tr_"></param>
        /// <param name="dim"></param>
        /// <param name="tag_"></param>
        private void SetDim(Database db_, Transaction tr_, RotatedDimension dim, int tag_)
        {
            // Copies the fixed settings that CreateDimStyle writes into the style onto a single
            // dimension as overrides, so an existing dimension can be brought back in line with
            // the current INI values. tag_ scales the line spacing.
            if (dim == null)
            {
                throw new System.Exception("Wrong Object, Dimension expected");
            }

            // The arrow block is looked up before any property changes, so a missing block throws
            // and leaves the dimension untouched.
            BlockTable blocktble = (BlockTable)tr_.GetObject(db_.BlockTableId, OpenMode.ForRead);
            if (!blocktble.Has(blockname))
            {
                throw new System.Exception("Not found: " + blockname);
            }

            ObjectId blockId = blocktble[blockname];
            // Linetype scale and Dimscale both follow the scale field. All sizes set below (text
            // height, arrow size, gaps, extensions) are therefore in paper units and grow with the
            // drawing scale.
            dim.LinetypeScale = scale;

            // In dimension's advanced modification set the DIMSCALE value (0 for automatic)
            dim.Dimscale = scale;

            dim.Dimtih = false;// Text inside horizontal if true
            dim.Dimtoh = false;//Text outside horizontal if true
            dim.Dimtad = 3;
            dim.Dimtix = true; //Force text inside ext-lines

            dim.Dimtxt = Dimtxt;        //Text height
            dim.Dimdsep = '.';       //Decimal separator
            dim.Dimexo = 2.000;      //Distance from point to ext-lines
            dim.Dimexe = 2.000;      //Amount of ext-lines
            dim.Dimgap = 0.500;      //Text gap
            dim.Dimdle = 2.000;
            dim.Dimclrt = GrxCAD.Colors.Color.FromColorIndex(ColorMethod.ByAci, Dimclrt);

            // Spacing grows with the tag. With Dimdli 9, tag 1 keeps 9, tag 2 (the overall
            // dimension) gives 18, and the tag 0 used by dim_u gives 0.
            dim.Dimdli = Dimdli * tag_;
            dim.Dimasz = 1.2;
            dim.Dimtmove = 2;
            dim.Dimtofl = true; //Draw dim line between ext-lines
            dim.Dimupt = true;
            // Convert.ToInt32 throws a FormatException when dds_dec is not an integer string.
            // dds_dec must therefore hold the FormDDS value, not the "X1"-style value from the
            // bubble or leader sections.
            dim.Dimdec = System.Convert.ToInt32(dds_dec);
            dim.Dimblk = blockId;
        }

        /// <summary>
        /// 치수 스타일 수정.
        /// </summary>
        /// <param name="dds_bbd_"></param>
        public void draw_dimension(string dds_bbd_)
        {
            /// <summary>
            /// PromptKeywordOptions(H.Horizontal,V.Vertical,A.Aligned,X .Exit).
            /// </summary>
            /// <param name="doc_"></param>
            /// <returns></returns>
            string Select_Dir(Document doc_)
            {
                // Asks for the dimension direction and maps the chosen keyword to "H", "V", "A" or
                // "X". Horizontal and vertical turn ortho mode on so later picks stay square;
                // aligned turns it off. Any prompt status other than OK or None yields "X", which
                // makes draw_dimension return before any point is picked.
                string result = "";
                PromptKeywordOptions opm_ = new PromptKeywordOptions(
                    "\n H.Horizontal V:Vertical A:Aligned X.Exit");
                opm_.Keywords.Add("H.Horizontal");
                opm_.Keywords.Add("V.Vertical");
                opm_.Keywords.Add("A.Aligned");
                opm_.Keywords.Add("X.Exit");
                opm_.Keywords.Default = "H.Horizontal";
                opm_.AllowNone = false;
                PromptResult pr_ = doc_.Editor.GetKeywords(opm_);
                if (pr_.Status == PromptStatus.None || pr_.Status == PromptStatus.OK)
                {
                    if (pr_.Status == PromptStatus.None || pr_.StringResult == "H.Horizontal")
                    {
                        result = "H";
                        Util.OrthoOn();
                    }
                    if (pr_.Status == PromptStatus.None || pr_.StringResult == "V.Vertical")
                    {
                        result = "V";
                        Util.OrthoOn();
                    }
                    if (pr_.Status == PromptStatus.None || pr_.StringResult == "A.Aligned")
                    { result = "A"; Util.OrthoOff(); }
                    if (pr_.Status == PromptStatus.None || pr_.StringResult == "X.Exit")
                    { result = "X"; }
                }
                else
                {
                    result = "X";
                }
                return result;
            }

            /// <summary>
            /// PromptKeywordOptions(S.Single,D.Double).
            /// </summary>
            /// <param name="doc_"></param>
            /// <returns></returns>
            string Select_double(Document doc_)
            {
                // Returns "D" only when the prompt status is OK or None and the result is the
                // Double keyword; every other answer, including a cancel, gives "S". The overall
                // dimension is drawn only on "D".
                string result = "S";
                PromptKeywordOptions opm_ = new PromptKeywordOptions(
                    "\n S.Single D:Double");
                opm_.Keywords.Add("S.Single");
                opm_.Keywords.Add("D:Double");
                opm_.Keywords.Default = "D:Double";
                opm_.AllowNone = false;
                PromptResult pr_ = doc_.Editor.GetKeywords(opm_);
                if (pr_.Status == PromptStatus.None || pr_.Status == PromptStatus.OK)
                {
                    if (pr_.StringResult == "D:Double")
                    {
                        result = "D";
                    }
                }
                else
                {
                    result = "S";
                }
                return result;
            }

            /// <summary>
            /// orient, For 3 point orientation in the clockwise direction it
            /// returns 1, for counter clockwise orientation -1, for colinear points 0.
            /// </summary>
            /// <param name="p1"></param>
            /// <param name="p2"></param>
            /// <param name="p3"></param>
            /// <returns></returns>
            int orient(Point3d p1, Point3d p2, Point3d p3)
            {
                int result = -1;  // retrun value
                // The sign of the cross product of p1→p2 and p2→p3 gives the turn. For p1 (0,0),
                // p2 (1,0), p3 (1,1): val = 0·0 − 1·1 = −1, so the result is −1 with p3 left of
                // the line. DimAlign uses the sign to choose the side for its own offset.
                double val = (p2.Y - p1.Y) * (p3.X - p2.X) - (p3.Y - p2.Y) * (p2.X - p1.X);

                if (val < 0)
                {
                    result = -1;
                }   // counterclockwise
                else if (val > 0)
                {
                    result = 1;
                }   // clockwise
                else
                {
                    result = 0;
                }   // colinear

                return result;
            }

            // End points from a previous run are dropped, so bubbles mark only the dimensions this
            // call draws.
            listpt1.Clear();
            listpt2.Clear();
            // These reads run before CreateDimStyle, which re-reads the colour, text height, block
            // and decimal keys and so decides the values actually used. The text height default
            // there is 2.7 rather than 3.
            Dimclrt = System.Convert.ToInt16(Util.read_ini("FormDDS", "dds_textcolor", "3", 132, dbconn.ExePath + "optutil.ini").ToString());//#
            Dimtxt = System.Convert.ToDouble(Util.read_ini("FormDDS", "dds_textheight", "3", 132, dbconn.ExePath + "optutil.ini").ToString());//#
            double Dimblk_size = Util.ConvDou(Util.read_ini("FormDDS", "dds_gap1", "9", 132, dbconn.ExePath + "optutil.ini").ToString());//#
            dds_block = Util.read_ini("FormDDS", "dds_block", "sadot", 132, dbconn.ExePath + "optutil.ini").ToString();//#
            dds_dec = Util.read_ini("FormDDS", "dds_dec", "0", 132, dbconn.ExePath + "optutil.ini").ToString();//#
            dds_dec2 = Util.read_ini("FormDDS", "dds_dec2", "0", 132, dbconn.ExePath + "optutil.ini").ToString();//#
            dds_bbd = Util.read_ini("FormDDS", "dds_bbd", "0", 132, dbconn.ExePath + "optutil.ini").ToString();//##
            // The "SDR" caller gets no bubbles whatever the INI says, because only "1" triggers
            // them below.
            if (dds_bbd_.Equals("SDR"))
            {
                dds_bbd = "2";
            }//

            bbd_dec1 = Util.read_ini("FormDDS", "bbd_dec1", "0", 132, dbconn.ExePath + "optutil.ini").ToString();//#
            bbd_gap1 = Util.ConvDou(Util.read_ini("FormDDS", "bbd_dec2", "0", 132, dbconn.ExePath + "optutil.ini").ToString());//#
            dds_textheight = Util.ConvDou(Util.read_ini("FormBBD", "dds_textheight", "4", 132, dbconn.ExePath + "optutil.ini").ToString());//#
            set_paper();

            Document doc;
            Database db;
            Editor ed;

            // Parses the start label. "X3" gives part "X" and number 3, "5" gives 5, and "A" gives
            // 65. A length-two label whose second character is not a digit keeps the previous
            // number. A label of zero or more than two characters returns here, before any style
            // or dimension is made.
            if (dds_bbd.Equals("1"))
            {
                int nn;
                if (bbd_dec1.Length == 2)
                {
                    fdds_part = bbd_dec1.Substring(0, 1);
                    if (int.TryParse(bbd_dec1.Substring(1, 1), out nn))
                    {
                        fdds_no = System.Convert.ToInt32(bbd_dec1.Substring(1, 1));
                    }
                }
                else if (bbd_dec1.Length == 1)
                {
                    if (int.TryParse(bbd_dec1.Substring(0, 1), out nn))
                    {
                        fdds_no = System.Convert.ToInt32(bbd_dec1);
                    }
                    else
                    {
                        // char.Parse cannot fail here because bbd_dec1 has exactly one character.
                        // Its code becomes the counter and is cast back to a letter when the label
                        // is written.
                        char tp_ = char.Parse(bbd_dec1);
                        fdds_no = tp_;
                    }
                }
                else
                {
                    return;
                }
            }

            //
            CreateDimStyle("sasacdim");

            // Base point for the offsets computed by the Dim helpers when their tag is not 1. It
            // is set to the picked location point before any dimension is drawn.
            Point3d preY = new Point3d(0, 0, 0);

            /// <summary>
            /// DimAlign.
            /// </summary>
            /// <param name="doc_"></param>
            /// <param name="db_"></param>
            /// <param name="ed_"></param>
            /// <param name="tr_"></param>
            /// <param name="pt1_"></param>
            /// <param name="pt2_"></param>
            /// <param name="pt3_"></param>
            /// <param name="angdir_"></param>
            /// <param name="fang_"></param>
            /// <param name="gap13_"></param>
            /// <returns></returns>
            Point3d DimAlign(Document doc_, Database db_, Editor ed_, Transaction tr_, Point3d pt1_, Point3d pt2_, Point3d pt3_, int angdir_, double fang_, double gap13_, int tag)
            {
                // Draws a dimension rotated to fang_ degrees between pt1_ and pt2_ in the current
                // space and commits tr_, so each call needs a fresh transaction. With tag 1 the
                // picked pt3_ places the line. Otherwise the line sits gap13_ plus Dimdli·scale
                // from the midpoint, perpendicular to fang_, on the side given by the orientation
                // sign. Returns pt2_ so the caller can start the next link there.
                double fdtral = System.Math.Round(Util.GetDistance(Util.ConPointF(pt1_), Util.ConPointF(pt2_)), 0);

                Point3d fp2 = pt2_;
                Point3d fp = Util.getcenter_twopoint(pt1_.X, pt1_.Y, fp2.X, fp2.Y);
                Point3d fp3 = new Point3d(0, 0, 0);

                if (tag == 1)
                {
                    fp3 = pt3_;
                }
                else
                {
                    if (angdir_ > 0)
                    {
                        fp3 = Util.PolarPoints(new Point3d(fp.X, fp.Y, 0), Util.ConDegToRad(fang_) - Util.ConDegToRad(90), (System.Math.Abs(gap13_) + db_.Dimdli * 1 * scale));
                    }
                    else
                    {
                        fp3 = Util.PolarPoints(new Point3d(fp.X, fp.Y, 0), Util.ConDegToRad(fang_) + Util.ConDegToRad(90), (System.Math.Abs(gap13_) + db_.Dimdli * 1 * scale));
                    }
                }

                // Stores the same offset for draw_bubble_Insert_Point_ALIGN, which pushes its
                // bubble out by this distance.
                bbd_sdslen = System.Math.Abs(gap13_) + db_.Dimdli * 1 * scale;

                DimStyleTableRecord dtr = (DimStyleTableRecord)tr_.GetObject(db_.Dimstyle, OpenMode.ForRead);

                BlockTableRecord btr = (BlockTableRecord)tr_.GetObject(db_.CurrentSpaceId, OpenMode.ForWrite);
                // The points are flattened to Z 0, so the dimension lies in the XY plane of the
                // coordinates it was picked in.
                Point3d lb_p1 = new Point3d(pt1_.X, pt1_.Y, 0);
                Point3d lb_p2 = new Point3d(fp2.X, fp2.Y, 0);
                Point3d lb_p3 = new Point3d(fp3.X, fp3.Y, 0);
                RotatedDimension rd = new RotatedDimension(Util.ConDegToRad(fang_), lb_p1, lb_p2, lb_p3, "", db_.Dimstyle);
                SetDim(db_, tr_, rd, tag);

                // prept3 and listpt1 are updated for the bubble pass that draw_dimension runs
                // after the last dimension.
                prept3 = fp3;
                listpt1.Add(lb_p1);
                listpt1.Add(lb_p2);

                // GetPoint returns coordinates in the current UCS. The dimension is built in those
                // coordinates and then moved into world space by the UCS matrix.
                rd.TransformBy(ed_.CurrentUserCoordinateSystem);
                btr.AppendEntity(rd);
                tr_.AddNewlyCreatedDBObject(rd, true);
                // Committing here ends the caller's transaction; the caller's using block only
                // disposes it afterwards.
                tr_.Commit();
                cntdim++;
                return fp2;
            }

            /// <summary>
            /// DimHorizontal.
            /// </summary>
            /// <param name="doc_"></param>
            /// <param name="db_"></param>
            /// <param name="ed_"></param>
            /// <param name="tr_"></param>
            /// <param name="pt1_"></param>
            /// <param name="pt2_"></param>
            /// <param name="pt3_"></param>
            /// <param name="angdir_"></param>
            /// <returns></returns>
            Point3d DimHorizontal(Document doc_, Database db_, Editor ed_, Transaction tr_, Point3d pt1_, Point3d pt2_, Point3d pt3_, string angdir_, int tag)
            {
                // Horizontal version (rotation 0) with the same commit-per-call rule as DimAlign.
                // With tag 1 the location point is used as given. Otherwise the line goes at
                // preY.Y shifted by Dimdli·scale: with preY.Y 1000, Dimdli 9 and scale 100 it
                // lands at 1900, or at 100 when fdsdir contains a minus sign.
                Point3d fp2 = pt2_;
                Point3d fp = Util.getcenter_twopoint(pt1_.X, pt1_.Y, fp2.X, fp2.Y);
                Point3d fp3 = new Point3d(0, 0, 0);

                if (tag == 1)
                {
                    fp3 = pt3_;
                }
                else
                {
                    if (angdir_.Contains("-"))
                    {
                        double py = preY.Y - db_.Dimdli * 1 * scale;
                        fp3 = new Point3d(fp.X, py, 0);
                    }
                    else
                    {
                        double py = preY.Y + db_.Dimdli * 1 * scale;
                        fp3 = new Point3d(fp.X, py, 0);
                    }
                }

                DimStyleTableRecord dtr = (DimStyleTableRecord)tr_.GetObject(db_.Dimstyle, OpenMode.ForRead);

                BlockTableRecord btr = (BlockTableRecord)tr_.GetObject(db_.CurrentSpaceId, OpenMode.ForWrite);
                Point3d lb_p1 = new Point3d(pt1_.X, pt1_.Y, 0);
                Point3d lb_p2 = new Point3d(fp2.X, fp2.Y, 0);
                Point3d lb_p3 = new Point3d(fp3.X, fp3.Y, 0);
                RotatedDimension rd = new RotatedDimension(0, lb_p1, lb_p2, lb_p3, "", db_.Dimstyle);
                SetDim(db_, tr_, rd, tag);
                rd.TransformBy(ed_.CurrentUserCoordinateSystem);
                btr.AppendEntity(rd);
                prept3 = fp3;

                listpt1.Add(lb_p1);
                listpt1.Add(lb_p2);
                tr_.AddNewlyCreatedDBObject(rd, true);
                tr_.Commit();
                return fp2;
            }

            /// <summary>
            /// DimVertical.
            /// </summary>
            /// <param name="doc_"></param>
            /// <param name="db_"></param>
            /// <param name="ed_"></param>
            /// <param name="tr_"></param>
            /// <param name="pt1_"></param>
            /// <param name="pt2_"></param>
            /// <param name="pt3_"></param>
            /// <param name="angdir_"></param>
            /// <returns></returns>
            Point3d DimVertical(Document doc_, Database db_, Editor ed_, Transaction tr_, Point3d pt1_, Point3d pt2_, Point3d pt3_, string angdir_, int tag)
            {
                // Vertical version with rotation π/2, mirroring DimHorizontal but shifting preY.X
                // instead. With preY.X 200 and a spacing of 900 the line goes at 1100, or at −700
                // when fdsdir contains a minus sign.
                Point3d fp2 = pt2_;
                Point3d fp = Util.getcenter_twopoint(pt1_.X, pt1_.Y, fp2.X, fp2.Y);
                Point3d fp3 = new Point3d(0, 0, 0);

                if (tag == 1)
                {
                    fp3 = pt3_;
                }
                else
                {
                    if (angdir_.Contains("-"))
                    {
                        double px = preY.X - db_.Dimdli * 1 * scale;
                        fp3 = new Point3d(px, fp.Y, 0);
                    }
                    else
                    {
                        double px = preY.X + db_.Dimdli * 1 * scale;
                        fp3 = new Point3d(px, fp.Y, 0);
                    }
                }

                DimStyleTableRecord dtr = (DimStyleTableRecord)tr_.GetObject(db_.Dimstyle, OpenMode.ForRead);

                BlockTableRecord btr = (BlockTableRecord)tr_.GetObject(db_.CurrentSpaceId, OpenMode.ForWrite);
                Point3d lb_p1 = new Point3d(pt1_.X, pt1_.Y, 0);
                Point3d lb_p2 = new Point3d(fp2.X, fp2.Y, 0);
                Point3d lb_p3 = new Point3d(fp3.X, fp3.Y, 0);
                RotatedDimension rd = new RotatedDimension((Math.PI) / 2, lb_p1, lb_p2, lb_p3, "", db_.Dimstyle);
                SetDim(db_, tr_, rd, tag);

                rd.TransformBy(ed_.CurrentUserCoordinateSystem);
                btr.AppendEntity(rd);
                tr_.AddNewlyCreatedDBObject(rd, true);
                prept3 = fp3;

                listpt1.Add(lb_p1);
                listpt1.Add(lb_p2);
                tr_.Commit();
                return fp2;
            }

            // Select_Dir returning "X" ends the command after the style has already been created
            // or refreshed.
            doc = Application.DocumentManager.MdiActiveDocument;
            db = doc.Database;
            ed = doc.Editor;

            string fds_wh = Select_Dir(doc);
            if (fds_wh.Equals("X"))
            {
                return;
            }

            // pt1: first point
            Point3d fdp1 = new Point3d(0, 0, 0);
            // Three picks follow: the two measured points, then the location of the dimension
            // line. The second and third picks rubber-band from the previous point, and cancelling
            // any of them ends the command with nothing drawn.
            PromptPointOptions ppo = new PromptPointOptions("\nPick the first point: ");
            PromptPointResult ppr = ed.GetPoint(ppo);
            if (ppr.Status != PromptStatus.OK)
            {
                return;
            }

            Point3d pt1 = ppr.Value;
            fdp1 = pt1;

            ppo = new PromptPointOptions("\nPick the Second point: ");
            ppo.BasePoint = pt1;
            ppo.UseBasePoint = true;
            ppr = ed.GetPoint(ppo);

            if (ppr.Status != PromptStatus.OK)
            {
                return;
            }

            Point3d pt2 = ppr.Value;

            Point3d fdp3 = new Point3d(0, 0, 0);
            ppo = new PromptPointOptions("\nPick the Location point: ");
            ppo.BasePoint = pt2;
            ppo.UseBasePoint = true;
            ppr = ed.GetPoint(ppo);
            //
            if (ppr.Status != PromptStatus.OK)
            {
                return;
            }

            //
            fdp3 = ppr.Value;
            preY = fdp3;
            //
            double fdtra = Util.GetAngle2(Util.ConPointF(pt1), Util.ConPointF(pt2));
            Point3d fdfp = Util.getcenter_twopoint(pt1.X, pt1.Y, pt2.X, pt2.Y);
            double fdtra2 = Util.GetAngle2(Util.ConPointF(pt1), Util.ConPointF(pt2));
            double fdtra3 = Util.GetAngle2(Util.ConPointF(pt2), Util.ConPointF(fdp3));
            string fdsdir = Util.GetDirection_Dir(fdtra3);
            double fdtr3 = Util.GetDistance(Util.ConPointF(pt1), Util.ConPointF(fdp3));
            double fdtrA = Util.GetAngle2(Util.ConPointF(pt1), Util.ConPointF(fdp3));
            double fdtrB = Util.GetAngle2(Util.ConPointF(pt1), Util.ConPointF(pt2));

            // fdtrr is the perpendicular distance of the location from the measured line: the sine
            // of the angle between pt1→pt2 and pt1→location, times the distance to the location.
            // With pt1 (0,0), pt2 (1000,0) and location (300,400): distance 500, angle 53.13°,
            // 0.8·500 = 400.
            double fdtrG = System.Math.Max(fdtrA, fdtrB) - System.Math.Min(fdtrA, fdtrB);
            double fdtrr = 0;
            fdtrr = System.Math.Sin(Util.ConDegToRad(fdtrG)) * fdtr3;

            // Orientation sign of the three picks, used by DimAlign only when it places the line
            // itself.
            int fdor = orient(pt1, pt2, fdp3);                   //
            doc = Application.DocumentManager.MdiActiveDocument;
            db = doc.Database;
            ed = doc.Editor;

            // Start a transaction
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // The first dimension runs from the first to the second pick at the picked
                // location. Only the branch matching fds_wh runs, because Select_Dir returned H, V
                // or A here.
                if (fds_wh.Equals("H"))
                {
                    pt2 = DimHorizontal(doc, db, ed, tr, pt1, pt2, fdp3, fdsdir, 1);
                }

                if (fds_wh.Equals("V"))
                {
                    pt2 = DimVertical(doc, db, ed, tr, pt1, pt2, fdp3, fdsdir, 1);
                }

                if (fds_wh.Equals("A"))
                {
                    pt2 = DimAlign(doc, db, ed, tr, pt1, pt2, fdp3, fdor, fdtrB, fdtrr, 1);
                }
            }

            // Each helper returns the end point of its dimension, which becomes the start of the
            // next link, so the chain runs pt1→pt2→each later pick.
            pt1 = pt2;                // ... and i continue the loop using pt2 as the
                                      // start point
            Point3d preB = pt2;
            int fdmt = 0;

            // Chain loop: each pick draws one more dimension from the last end point in its own
            // transaction. Every link uses the same location point, so all links share one
            // dimension line. The "Enter" keyword, a cancel or any status other than OK leaves the
            // loop. An ArgumentException is shown and the loop keeps prompting.
            while (true)
            {
                try
                {
                    //
                    doc = Application.DocumentManager.MdiActiveDocument;
                    db = doc.Database;
                    ed = doc.Editor;
                    using (Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        Utils.SetFocusToDwgView();
                        //
                        ppo = new PromptPointOptions("\n" + fdmt);
                        ppo.SetMessageAndKeywords(
                            "\nSelect Next Point: or Exit [Enter]", "Enter");
                        ppo.AppendKeywordsToMessage = true;
                        ppo.AllowArbitraryInput = true;
                        ppo.BasePoint = preB;
                        ppo.UseBasePoint = true;
                        ppr = ed.GetPoint(ppo);
                        if (ppr.Status == PromptStatus.Keyword)
                        {
                            break;
                        }

                        if (ppr.Status == PromptStatus.Cancel)
                        {
                            break;
                        }

                        if (ppr.Status != PromptStatus.OK)
                        {
                            break;
                        }

                        pt2 = ppr.Value;
                        //
                        if (fdmt == 0)
                        {
                            if (fds_wh.Equals("H"))
                            {
                                pt2 = DimHorizontal(doc, db, ed, tr, pt1, pt2, fdp3, fdsdir, 1);
                            }

                            if (fds_wh.Equals("V"))
                            {
                                pt2 = DimVertical(doc, db, ed, tr, pt1, pt2, fdp3, fdsdir, 1);
                            }

                            if (fds_wh.Equals("A"))
                            {
                                pt2 = DimAlign(doc, db, ed, tr, pt1, pt2, fdp3, fdor, fdtrB, fdtrr, 1);
                            }
                        }
                        else
                        {
                            if (fds_wh.Equals("V"))
                            {
                                pt2 = DimVertical(doc, db, ed, tr, pt1, pt2, fdp3, fdsdir, 1);
                            }

                            // After each pass preB and pt1 are set to the same point, so passing
                            // preB here draws the same dimension that pt1 would.
                            if (fds_wh.Equals("H"))
                            {
                                pt2 = DimHorizontal(doc, db, ed, tr, preB, pt2, fdp3, fdsdir, 1);
                            }

                            if (fds_wh.Equals("A"))
                            {
                                pt2 = DimAlign(doc, db, ed, tr, pt1, pt2, fdp3, fdor, fdtrB, fdtrr, 1);
                            }
                        }

                        // The new end point becomes both the rubber-band base and the start of the
                        // next dimension.
                        preB = pt2;
                        pt1 = pt2;
                        fdmt = fdmt + 1;
                    }
                }
                catch (System.ArgumentException ex)
                {
                    Util.InfoMsg("error", ex.Message.ToString());
                }

                fdmt = fdmt + 1;
            }

            // Optional overall dimension from the very first pick to the last end point, drawn
            // with tag 2. Horizontal and vertical place it one spacing step from preY on the side
            // set by fdsdir; aligned offsets it from the midpoint. SetDim doubles its Dimdli. It
            // also becomes prept3 for the bubble pass.
            if (Select_double(doc).Equals("D"))
            {
                doc = Application.DocumentManager.MdiActiveDocument;
                db = doc.Database;
                ed = doc.Editor;
                pt1 = fdp1;
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    if (fds_wh.Equals("V"))
                    {
                        pt2 = DimVertical(doc, db, ed, tr, pt1, pt2, fdp3, fdsdir, 2);
                    }

                    if (fds_wh.Equals("H"))
                    {
                        pt2 = DimHorizontal(doc, db, ed, tr, pt1, pt2, fdp3, fdsdir, 2);
                    }

                    if (fds_wh.Equals("A"))
                    {
                        pt2 = DimAlign(doc, db, ed, tr, pt1, pt2, fdp3, fdor, fdtrB, fdtrr, 2);
                    }
                }
            }

            // Bubble pass for horizontal and vertical chains; aligned chains get none here. Links
            // A→B and B→C record [A,B,B,C], and Distinct leaves [A,B,C], giving three bubbles.
            // Each bubble sits on the last dimension line at the point's X or Y, uses its own
            // transaction, and raises fdds_no.
            if (dds_bbd.Equals("1"))
            {
                listpt1 = listpt1.Distinct().ToList();

                // C#制作通用列表（泛型）去除重复项
                for (int aa = 0; aa < listpt1.Count; aa++)
                {
                    using (Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        if (fds_wh.Equals("H"))
                        {
                            pt2 = new Point3d(listpt1[aa].X, prept3.Y, 0);
                            draw_bubble_Insert_Point(doc, db, ed, tr, pt2, fdsdir, fdtra3);
                            fdds_no++;
                        }

                        if (fds_wh.Equals("V"))
                        {
                            pt2 = new Point3d(prept3.X, listpt1[aa].Y, 0);
                            draw_bubble_Insert_Point(doc, db, ed, tr, pt2, fdsdir, fdtra3);
                            fdds_no++;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ap_dds.
        /// </summary>
        public void ap_dds()
        {
            // Refreshes the style and shows FormSDS. OK draws dimensions at once; Abort first
            // takes the scale from a picked block. Any other result ends the command.
            CreateDimStyle("sasacdim");

            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            using (FormSDS dlg0 = new FormSDS())
            {
                dlg0.StartPosition = FormStartPosition.CenterParent;
                DialogResult dlres0 = dlg0.ShowDialog();
                if (dlres0 == DialogResult.OK || dlres0 == DialogResult.Abort)
                {
                    if (dlres0 == DialogResult.Abort)
                    {
                        // 축적
                        PromptEntityOptions peo = new PromptEntityOptions("\n축적을 참조할 블럭을 선택 하세요.: ");
                        // Only block references can be picked; anything else is rejected with this
                        // message.
                        peo.SetRejectMessage("\nSelect only BLOCK");
                        peo.AddAllowedClass(typeof(BlockReference), false);
                        PromptEntityResult per = ed.GetEntity(peo);

                        if (per.Status != PromptStatus.OK)
                        {
                            return;
                        }

                        using (Transaction tr = db.TransactionManager.StartTransaction())
                        {
                            doc.LockDocument();

                            BlockReference mBlockReference = tr.GetObject(per.ObjectId, OpenMode.ForRead) as BlockReference;
                            Point3d blockMinPoint = mBlockReference.Bounds.Value.MinPoint;
                            Point3d blockMaxPoint = mBlockReference.Bounds.Value.MaxPoint;
                            Scale3d s = mBlockReference.ScaleFactors;
                            tr.Dispose();
                            // Only the X scale factor is used. It is written to dds_sacle, so the
                            // set_paper calls inside draw_dimension read it back: an X scale of 50
                            // on A3 paper gives a scale of 25.
                            scale = s.X;

                            Util.add_ini("FormDDS", "dds_sacle", scale.ToString(), dbconn.ExePath + "optutil.ini");
                        }
                    }

                    draw_dimension("SDS");
                }
            }
        }

        /// <summary>
        /// GetDimStyle_dotid, 치수 스타일.
        /// </summary>
        public ObjectId GetDimStyle_dotid(Database db, Transaction trans, string sname)
        {
            // Loads the arrow block from the "dim" folder by inserting it at the origin and
            // returns its block table id, throwing if the block is still missing. using (trans)
            // disposes the caller's transaction when the method returns, so the caller cannot use
            // it afterwards. blockname is overwritten.
            dds_block = Util.read_ini("FormDDS", "dds_block", "sadot", 132, dbconn.ExePath + "optutil.ini").ToString();
            using (trans)
            {
                string ftt = dbconn.DWGPath + "dim\\" + dds_block + ".dwg";
                blockname = Path.GetFileNameWithoutExtension(ftt);
                Point3d point = new Point3d(0, 0, 0);
                ObjectId idblkrefc = Util.InsertBlock(point, ftt, blockname, 0, 0, 0, "", "", "", true);

                BlockReference brr_ = trans.GetObject(idblkrefc, OpenMode.ForWrite) as BlockReference;
                Util.GetBlockWidthAndHeight(brr_, true);
                BlockTable tblk1_ = trans.GetObject(db.BlockTableId, OpenMode.ForWrite) as BlockTable;
                if (!tblk1_.Has(blockname))
                {
                    Application.SetSystemVariable("DIMBLK", blockname);
                }

                BlockTable blocktble = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForWrite);
                if (!blocktble.Has(blockname))
                {
                    throw new System.Exception("Not found: " + blockname);
                }

                ObjectId blockId = blocktble[blockname];
                return blockId;
            }
        }

        /// <summary>
        /// CreateDimStyle, Make dimstyle including indicated chaged values.
        /// </summary>
        public void CreateDimStyle(string sname)
        {
            // Creates layer "dim", refreshes colour, text height, spacing, block, decimals and
            // text style from the FormDDS section, then works in one transaction. It creates or
            // opens style sname, makes it current, writes the fixed values, loads the arrow block
            // if missing, copies the style into the database header and commits. A second call
            // with the same name updates the existing record rather than adding another.
            Util.CreateLayer("dim");
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            set_paper();
            Dimclrt = System.Convert.ToInt16(Util.read_ini("FormDDS", "dds_textcolor", "3", 132, dbconn.ExePath + "optutil.ini").ToString());
            Dimtxt = System.Convert.ToDouble(Util.read_ini("FormDDS", "dds_textheight", "2.7", 132, dbconn.ExePath + "optutil.ini").ToString());
            Dimdli = Util.ConvDou(Util.read_ini("FormDDS", "dds_gap1", "9", 132, dbconn.ExePath + "optutil.ini").ToString());
            dds_block = Util.read_ini("FormDDS", "dds_block", "sadot", 132, dbconn.ExePath + "optutil.ini").ToString();
            dds_dec = Util.read_ini("FormDDS", "dds_dec", "0", 132, dbconn.ExePath + "optutil.ini").ToString();
            dds_textstyle = Util.read_ini("FormDDS", "dds_textstyle", "standard", 132, dbconn.ExePath + "optutil.ini").ToString();
            try
            {
                // A text style that SetTextStyle rejects by throwing is replaced by "standard" for
                // both the DIMTXSTY variable and the style record.
                Util.SetTextStyle(dds_textstyle);
            }
            catch
            {
                dds_textstyle = "standard";
            }

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                // LTSCALE follows the same scale as the dimensions, so linetypes come out at
                // matching size.
                Application.SetSystemVariable("LTSCALE", scale);
                Application.SetSystemVariable("dimtxsty", dds_textstyle);

                // Get the Dimstyle Table
                DimStyleTable dimstyltbl = (DimStyleTable)tr.GetObject(db.DimStyleTableId, OpenMode.ForWrite);

                // create dimstyle
                ObjectId dimstyleId = ObjectId.Null;
                if (!dimstyltbl.Has(sname))
                {
                    dimstyltbl.UpgradeOpen();
                    DimStyleTableRecord dimstyltblrec = new DimStyleTableRecord();
                    dimstyltblrec.Name = sname;
                    dimstyleId = dimstyltbl.Add(dimstyltblrec);
                    tr.AddNewlyCreatedDBObject(dimstyltblrec, true);
                }
                else
                {
                    dimstyleId = dimstyltbl[sname];
                }

                // Open the dimstyle
                DimStyleTableRecord dimstyltblrectmp = (DimStyleTableRecord)tr.GetObject(dimstyleId, OpenMode.ForWrite);
                if (dimstyltblrectmp == null)
                {
                    throw new System.Exception("Wrong Object, Dimension expected");
                }

                db.Dimstyle = dimstyltblrectmp.ObjectId;

                // for dimension lines
                dimstyltblrectmp.Dimtxsty = Util.GetTextStyle(dds_textstyle);
                dimstyltblrectmp.Dimscale = scale;
                dimstyltblrectmp.Dimtih = false;
                dimstyltblrectmp.Dimtoh = false;
                dimstyltblrectmp.Dimtad = 3;
                dimstyltblrectmp.Dimtix = true;

                // for the text
                dimstyltblrectmp.Dimtxt = Dimtxt;        //Text height
                dimstyltblrectmp.Dimdsep = '.';       //Decimal separator
                dimstyltblrectmp.Dimexo = 2.000;      //Distance from point to ext-lines
                dimstyltblrectmp.Dimexe = 2.000;      //Amount of ext-lines
                dimstyltblrectmp.Dimgap = 0.500;      //Text gap
                dimstyltblrectmp.Dimdle = 2.000;
                dimstyltblrectmp.Dimclrt = GrxCAD.Colors.Color.FromColorIndex(ColorMethod.ByAci, Dimclrt);
                dimstyltblrectmp.Dimdli = Dimdli;
                dimstyltblrectmp.Dimasz = 1.2;
                dimstyltblrectmp.Dimdec = System.Convert.ToInt32(dds_dec);
                dimstyltblrectmp.Dimtmove = 2;
                dimstyltblrectmp.Dimupt = true;

                dimstyltblrectmp.Dimtofl = true;
                string ftt = dbconn.DWGPath + "dim\\" + dds_block + ".dwg";
                blockname = Path.GetFileNameWithoutExtension(ftt);
                Point3d point = new Point3d(0, 0, 0);
                // When the arrow block is missing, inserting its file adds the definition. The
                // reference placed at the origin is then deleted, leaving only the definition for
                // Dimblk. The default "sadot" loads DWGPath + "dim\\sadot.dwg" as block "sadot".
                BlockTable tblk0_ = tr.GetObject(db.BlockTableId, OpenMode.ForWrite) as BlockTable;
                if (!tblk0_.Has(blockname))
                {
                    ObjectId idblkrefdot = Util.InsertBlock(point, ftt, blockname, 0, 0, 0, "", "", "", true);

                    Application.SetSystemVariable("DIMBLK", blockname);
                    Util.deleteEntityID(idblkrefdot);
                }

                ObjectId blockId = tblk0_[blockname];
                dimstyltblrectmp.Dimblk = blockId;
                // SetDimstyleData copies the style values into the database header variables, and
                // that is where the Dim helpers read Dimdli.
                db.SetDimstyleData(dimstyltblrectmp);

                tr.Commit();
            }
        }

        /// <summary>
        /// dim_u.
        /// </summary>
        public void dim_u()
        {
            // Re-applies the current settings to selected rotated dimensions. The style is
            // refreshed first so the fields hold FormDDS values. Each selected RotatedDimension
            // then gets the scale and SetDim with tag 0, which sets its Dimdli to 0. Other
            // entities are skipped. Any exception, such as a missing arrow block, shows one
            // message and leaves the transaction uncommitted.
            CreateDimStyle("sasacdim");
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            // /
            List<string> lines = new List<string>();
            List<Entity> sellist = new List<Entity>();

            // /
            try
            {
                PromptSelectionOptions propt = new PromptSelectionOptions();
                propt.MessageForAdding = "\nSelect Entity DU: ";
                propt.PrepareOptionalDetails = true;
                propt.MessageForRemoval = "\nRemove Objects: ";
                PromptSelectionResult psets = ed.GetSelection(propt);
                if (psets.Status != PromptStatus.OK)
                {
                    return;
                }

                SelectionSet set = psets.Value;
                lines.Clear();
                if (psets.Status == PromptStatus.OK)
                {
                    //
                    using (Transaction trans = db.TransactionManager.StartTransaction())
                    {
                        foreach (ObjectId b in set.GetObjectIds())
                        {
                            // Every selected object is opened for write, including those that are
                            // not dimensions.
                            Entity entity = trans.GetObject(b, OpenMode.ForWrite) as Entity;
                            sellist.Add(entity);
                        }

                        set_paper();
                        List<string> lines1 = new List<string>();
                        for (int jk = 0; jk < sellist.Count; jk++)
                        {
                            RotatedDimension dim_ = sellist[jk] as RotatedDimension;
                            if (dim_ == null)
                            {
                                continue;
                            }

                            dim_.Dimscale = scale;
                            SetDim(db, trans, dim_, 0);
                        }

                        trans.Commit();
                    }
                }
                else
                {
                    ed.WriteMessage("\nDid not find entities");
                    Util.InfoMsg("error", "자료 없음!");
                }
            }
            catch (System.Exception)
            {
                ed.WriteMessage("\nDid not find entities");
                Util.InfoMsg("error", "자료 없음!");
            }
        }

        /// <summary>
        /// dim_dh, 치수선 위치.
        /// </summary>
        public void dim_dh()
        {
            // Returns the text of selected rotated dimensions to its default position. Other
            // entity types are skipped, and any exception shows one message with nothing
            // committed.
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            // /
            List<Entity> sellist = new List<Entity>();
            try
            {
                PromptSelectionOptions propt = new PromptSelectionOptions();
                propt.MessageForAdding = "\nSelect Entity DH: ";
                propt.PrepareOptionalDetails = true;
                propt.MessageForRemoval = "\nRemove Objects: ";
                PromptSelectionResult psets = ed.GetSelection(propt);
                if (psets.Status != PromptStatus.OK)
                {
                    return;
                }

                if (psets.Status == PromptStatus.OK)
                {
                    //
                    using (Transaction trans = db.TransactionManager.StartTransaction())
                    {
                        ////
                        SelectionSet set = psets.Value;
                        foreach (ObjectId b in set.GetObjectIds())
                        {
                            Entity entity = trans.GetObject(b, OpenMode.ForWrite) as Entity;
                            sellist.Add(entity);
                        }

                        for (int jk = 0; jk < sellist.Count; jk++)
                        {
                            RotatedDimension dim_ = sellist[jk] as RotatedDimension;
                            if (dim_ == null)
                            {
                                continue;
                            }
                            dim_.UsingDefaultTextPosition = true;
                        }

                        trans.Commit();
                    }
                }
                else
                {
                    ed.WriteMessage("\nDid not find entities");
                    Util.InfoMsg("error", "자료 없음!");
                }
            }
            catch (System.Exception)
            {
                ed.WriteMessage("\nDid not find entities");
                Util.InfoMsg("error", "자료 없음!");
            }
        }

        /// <summary>
        /// dim_ddc, 치문자 내용.
        /// </summary>
        public void dim_ddc()
        {
            // Replaces the text of every selected rotated dimension with one string typed after
            // the selection. AllowSpaces lets the string contain spaces. Cancelling either prompt
            // returns with the drawing unchanged.
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            // /
            List<Entity> sellist = new List<Entity>();
            try
            {
                PromptSelectionOptions propt = new PromptSelectionOptions();
                propt.MessageForAdding = "\nSelect Entity DDC: ";
                propt.PrepareOptionalDetails = true;
                propt.MessageForRemoval = "\nRemove Objects: ";
                PromptSelectionResult psets = ed.GetSelection(propt);
                if (psets.Status != PromptStatus.OK)
                {
                    return;
                }

                PromptStringOptions rstrop = new PromptStringOptions("\n New Text: ");
                rstrop.AllowSpaces = true;
                PromptResult pr0 = doc.Editor.GetString(rstrop);
                if (pr0.Status != PromptStatus.OK)
                {
                    return;
                }

                string dimtext = pr0.StringResult;
                //

                if (psets.Status == PromptStatus.OK)
                {
                    //
                    using (Transaction trans = db.TransactionManager.StartTransaction())
                    {
                        SelectionSet set = psets.Value;
                        foreach (ObjectId b in set.GetObjectIds())
                        {
                            Entity entity = trans.GetObject(b, OpenMode.ForWrite) as Entity;
                            sellist.Add(entity);
                        }

                        for (int jk = 0; jk < sellist.Count; jk++)
                        {
                            RotatedDimension dim_ = sellist[jk] as RotatedDimension;
                            if (dim_ == null)
                            {
                                continue;
                            }

                            dim_.DimensionText = dimtext;
                        }

                        trans.Commit();
                    }
                }
                else
                {
                    ed.WriteMessage("\nDid not find entities");
                    Util.InfoMsg("error", "자료 없음!");
                }
            }
            catch (System.Exception)
            {
                ed.WriteMessage("\nDid not find entities");
                Util.InfoMsg("error", "자료 없음!");
            }
        }

        /// <summary>
        /// set_paper.
        /// </summary>
        public void set_paper()
        {
            // Reads the same dds_sacle key that ap_dds writes. A stored 100 gives 100 on A1 paper
            // and 50 on A3, and every size derived from scale afterwards follows the halved value.
            scale = Util.ConvDou(Util.read_ini("FormDDS", "dds_sacle", "100", 132, dbconn.ExePath + "optutil.ini").ToString());
            dds_paper = Util.read_ini("FormDDS", "dds_paper", "A1", 132, dbconn.ExePath + "optutil.ini").ToString();
            if (dds_paper.Equals("A3"))
            {
                scale = scale / 2;
            }
        }

        /// <summary>
        /// ap_bbd.
        /// </summary>
        public void ap_bbd()
        {
            // Refreshes the style and bubble text height, then shows FormBBD. Only OK starts
            // draw_bubble, which re-reads the FormBBD settings itself.
            CreateDimStyle("sasacdim");
            dds_textheight = Util.ConvDou(Util.read_ini("FormBBD", "dds_textheight", "4", 132, dbconn.ExePath + "optutil.ini").ToString());//#
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            using (FormBBD dlg0 = new FormBBD())
            {
                dlg0.StartPosition = FormStartPosition.CenterParent;
                DialogResult dlres0 = dlg0.ShowDialog();
                if (dlres0 == DialogResult.OK)
                {
                    draw_bubble();
                }
            }
        }

        /// <summary>
        /// draw_dimension bubble Insert_Point.
        /// </summary>
        /// <param name="doc_"></param>
        /// <param name="db_"></param>
        /// <param name="ed_"></param>
        /// <param name="tr_"></param>
        /// <param name="point"></param>
        /// <param name="dirs"></param>
        private void draw_bubble_Insert_Point(Document doc_, Database db_, Editor ed_, Transaction tr_, Point3d point, string dirs, double ang)
        {
            // Inserts the BBD block from the program folder at a gap from the point along dirs,
            // explodes it into plain entities and writes the label further out. With bbd_gap1 2,
            // scale 100, dirs "Y+" and point (1000,500), the block goes at (1000,700) and the text
            // centre at (1000,1500).
            string desblock = dbconn.ExePath + "BBD.dwg";
            Point3d point1 = new Point3d(0, 0, 0);
            Point3d point2 = new Point3d(0, 0, 0);
            try
            {
                blockname = Path.GetFileNameWithoutExtension(desblock);
                if (dirs.Equals("Y+"))
                {
                    point1 = new Point3d(point.X, point.Y + bbd_gap1 * scale, 0);
                    point2 = new Point3d(point.X, point.Y + (8 + bbd_gap1) * scale, 0);
                }

                if (dirs.Equals("Y-"))
                {
                    point1 = new Point3d(point.X, point.Y - bbd_gap1 * scale, 0);
                    point2 = new Point3d(point.X, point.Y - (8 + bbd_gap1) * scale, 0);
                }

                if (dirs.Equals("X+"))
                {
                    point1 = new Point3d(point.X + bbd_gap1 * scale, point.Y, 0);
                    point2 = new Point3d(point.X + (8 + bbd_gap1) * scale, point.Y, 0);
                }

                if (dirs.Equals("X-"))
                {
                    point1 = new Point3d(point.X - bbd_gap1 * scale, point.Y, 0);
                    point2 = new Point3d(point.X - (8 + bbd_gap1) * scale, point.Y, 0);
                }

                ObjectId idblkrefc = Util.InsertBlock_doc(doc_, db_, tr_, point1, desblock, blockname, ang, 0, 0, "0", scale.ToString(), "DIM");
                DBObjectCollection allsubs = new DBObjectCollection();

                // Explode the BlockReference, saving the output.
                using (Transaction tr = db_.TransactionManager.StartTransaction())
                {
                    BlockTable bt_ = (BlockTable)tr.GetObject(db_.BlockTableId, OpenMode.ForWrite);
                    BlockTableRecord btr_ = (BlockTableRecord)tr.GetObject(db_.CurrentSpaceId, OpenMode.ForWrite);
                    BlockReference br_ = tr.GetObject(idblkrefc, OpenMode.ForWrite) as BlockReference;

                    // Explode returns copies. Those are appended to the current space and the reference
                    // is erased, so only the plain entities remain.
                    br_.Explode(allsubs);
                    foreach (DBObject curent in allsubs)
                    {
                        Entity curentEnt = (Entity)curent;

                        btr_.AppendEntity(curentEnt);

                        // InsertBlock_doc has already committed tr_, so the exploded entities are
                        // registered with the inner transaction, which also commits the erase.
                        tr.AddNewlyCreatedDBObject(curentEnt, true);
                    }

                    // Erase the original BlockReference
                    br_.UpgradeOpen();
                    br_.Erase();
                    tr.Commit();
                    // The label follows the form of bbd_dec1. A two-character start gives prefix
                    // plus number ("X3", "X4"). A single digit gives the number alone. A single
                    // letter casts the counter back to a character (65 → "A"). Any other length
                    // leaves the label empty.
                    string fdssdn = "";
                    if (bbd_dec1.Length == 2)
                    {
                        fdssdn = fdds_part + fdds_no.ToString();
                    }
                    else
                    {
                        if (bbd_dec1.Length == 1)
                        {
                            int nn;
                            if (int.TryParse(bbd_dec1.Substring(0, 1), out nn))
                            {
                                fdssdn = fdds_no.ToString();
                            }
                            else
                            {
                                fdssdn = ((char)fdds_no).ToString();
                            }
                        }
                    }

                    // The label height is dds_textheight·scale, so the default 4 at scale 100
                    // gives 400, centred on point2 with MiddleMid.
                    Util.CreateDBText(point2, dds_textheight * scale, fdssdn, "TEX", dds_textstyle, 0, true, "MiddleMid", 0);
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// 치수 기준 버불.
        /// </summary>
        /// <param name="doc_"></param>
        /// <param name="db_"></param>
        /// <param name="ed_"></param>
        /// <param name="tr_"></param>
        /// <param name="point"></param>
        /// <param name="dirs"></param>
        /// <param name="ang"></param>
        private void draw_bubble_Insert_Point_ALIGN(Document doc_, Database db_, Editor ed_, Transaction tr_, Point3d point, string dirs, double ang)
        {
            // Same sequence as draw_bubble_Insert_Point, but measured along angle ang from the
            // point. The block goes at bbd_sdslen + bbd_gap1·scale and the text 8·scale further
            // out. bbd_sdslen comes from the last DimAlign, so an aligned dimension must have run
            // first. The label is always prefix plus number, rotated by ang − 90.
            string desblock = dbconn.ExePath + "BBD.dwg";
            Point3d point1 = new Point3d(0, 0, 0);
            Point3d point2 = new Point3d(0, 0, 0);
            try
            {
                point1 = Util.PolarPoints(new Point3d(point.X, point.Y, 0), Util.ConDegToRad(ang), bbd_sdslen + bbd_gap1 * scale);
                point2 = Util.PolarPoints(new Point3d(point.X, point.Y, 0), Util.ConDegToRad(ang), bbd_sdslen + (8 + bbd_gap1) * scale);
                blockname = Path.GetFileNameWithoutExtension(desblock);
                ObjectId idblkrefc = Util.InsertBlock_doc(doc_, db_, tr_, point1, desblock, blockname, ang, 0, 0, "0", scale.ToString(), "DIM");
                DBObjectCollection allsubs = new DBObjectCollection();
                using (Transaction tr = db_.TransactionManager.StartTransaction())
                {
                    BlockTable bt_ = (BlockTable)tr.GetObject(db_.BlockTableId, OpenMode.ForWrite);
                    BlockTableRecord btr_ = (BlockTableRecord)tr.GetObject(db_.CurrentSpaceId, OpenMode.ForWrite);
                    BlockReference br_ = tr.GetObject(idblkrefc, OpenMode.ForWrite) as BlockReference;
                    br_.Explode(allsubs);
                    foreach (DBObject curent in allsubs)
                    {
                        Entity curentEnt = (Entity)curent;
                        btr_.AppendEntity(curentEnt);
                        tr.AddNewlyCreatedDBObject(curentEnt, true);
                    }

                    // Erase the original BlockReference
                    br_.UpgradeOpen();
                    br_.Erase();
                    tr.Commit();
                    string fdssdn = "";
                    fdssdn = fdds_part + fdds_no.ToString();

                    Util.CreateDBText(point2, dds_textheight * scale, fdssdn, "TEX", dds_textstyle, 0, true, "MiddleMid", ang - 90);
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// draw_bubble.
        /// </summary>
        public void draw_bubble()
        {
            // Reads the FormBBD settings and parses the start label as draw_dimension does. It
            // then places a first bubble at the first pick, pointing toward the second pick, and
            // one more bubble per later pick until Enter or a cancel.
            dds_dec = Util.read_ini("FormBBD", "dds_dec", "X1", 132, dbconn.ExePath + "optutil.ini").ToString();//#
            dds_textstyle = Util.read_ini("FormBBD", "dds_textstyle", "standard", 132, dbconn.ExePath + "optutil.ini").ToString();//#
            dds_gap1 = Util.ConvDou(Util.read_ini("FormBBD", "dds_gap1", "5", 132, dbconn.ExePath + "optutil.ini").ToString());//#
            dds_textheight = Util.ConvDou(Util.read_ini("FormBBD", "dds_textheight", "4", 132, dbconn.ExePath + "optutil.ini").ToString());//#
            bbd_dec1 = Util.read_ini("FormBBD", "bbd_dec1", "0", 132, dbconn.ExePath + "optutil.ini").ToString();//#
            bbd_gap1 = Util.ConvDou(Util.read_ini("FormBBD", "bbd_dec2", "0", 132, dbconn.ExePath + "optutil.ini").ToString());//#
            set_paper();
            Document doc;
            Database db;
            Editor ed;
            int nn;
            // A label of zero or more than two characters returns here before any prompt.
            if (bbd_dec1.Length == 2)
            {
                fdds_part = bbd_dec1.Substring(0, 1);
                if (int.TryParse(bbd_dec1.Substring(1, 1), out nn))
                {
                    fdds_no = System.Convert.ToInt32(bbd_dec1.Substring(1, 1));
                }
            }
            else if (bbd_dec1.Length == 1)
            {
                if (int.TryParse(bbd_dec1.Substring(0, 1), out nn))
                {
                    fdds_no = System.Convert.ToInt32(bbd_dec1);
                }
                else
                {
                    char tp_ = char.Parse(bbd_dec1);

                    fdds_no = tp_;
                }
            }
            else
            {
                return;
            }

            doc = Application.DocumentManager.MdiActiveDocument;
            db = doc.Database;
            ed = doc.Editor;
            List<Entity> sellist = new List<Entity>();
            try
            {
                PromptPointOptions ppo = new PromptPointOptions("\n 시작점 1: ");
                PromptPointResult ppr = ed.GetPoint(ppo);
                if (ppr.Status != PromptStatus.OK)
                {
                    return;
                }

                //
                Point3d p1 = ppr.Value;
                // Ortho mode keeps the direction pick square to the axes. GetDirection_Dir turns
                // the resulting angle into the code that the bubble helper uses for its offset.
                Util.OrthoOn();
                ppo = new PromptPointOptions("\n 방향 point : ");
                ppo.BasePoint = p1;
                ppo.UseBasePoint = true;
                ppr = ed.GetPoint(ppo);
                Point3d p2 = ppr.Value;
                double paa = Util.GetAngle2(Util.ConPointF(p1), Util.ConPointF(p2));
                string s_dir = Util.GetDirection_Dir(paa);
                // Reads fdds_part and fdds_no at this point; each helper call builds its own label
                // from them.
                string fdssdn = fdds_part + fdds_no.ToString();

                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    draw_bubble_Insert_Point(doc, db, ed, tr, p1, s_dir, paa);
                    fdds_no++;
                }

                Point3d p4 = new Point3d(0, 0, 0);
                Point3d pntContinue = new Point3d(0, 0, 0);
                Point3d p3 = new Point3d(0, 0, 0);
                Point3d fp3 = new Point3d(0, 0, 0);
                int passNo = 0;
                while (true)
                {
                    try
                    {
                        doc = Application.DocumentManager.MdiActiveDocument;
                        db = doc.Database;
                        ed = doc.Editor;
                        using (Transaction tr = db.TransactionManager.StartTransaction())
                        {
                            Utils.SetFocusToDwgView();
                            ppo = new PromptPointOptions("\n" + passNo);
                            ppo.SetMessageAndKeywords(
                                "\nSelect Next Point: or Exit [Enter]", "Enter");
                            ppo.AppendKeywordsToMessage = true;
                            ppo.AllowArbitraryInput = true;
                            ppr = ed.GetPoint(ppo);
                            if (ppr.Status == PromptStatus.Keyword)
                            {
                                break;
                            }

                            if (ppr.Status == PromptStatus.Cancel)
                            {
                                break;
                            }

                            if (ppr.Status != PromptStatus.OK)
                            {
                                break;
                            }

                            p4 = ppr.Value;
                            // Later picks are projected onto a row through the first point, across
                            // the bubble direction. For p1 (0,0) and "Y+", a pick at (500,37)
                            // becomes (500,0); for "X+", a pick at (37,500) becomes (0,500).
                            if (s_dir.Equals("Y+") || s_dir.Equals("Y-"))
                            {
                                p3 = new Point3d(p4.X, p1.Y, 0);
                            }

                            if (s_dir.Equals("X+") || s_dir.Equals("X-"))
                            {
                                p3 = new Point3d(p1.X, p4.Y, 0);
                            }

                            draw_bubble_Insert_Point(doc, db, ed, tr, p3, s_dir, paa);
                            fdds_no++;
                            passNo++;
                        }
                    }
                    catch (System.ArgumentException ex)
                    {
                        Util.InfoMsg("error", ex.Message.ToString());
                    }

                    passNo++;
                }
            }
            catch (System.Exception)
            {
                ed.WriteMessage("\nDid not find entities");
                Util.InfoMsg("error", "자료 없음!");
            }
        }

        /// <summary>
        /// ap_led, 문서약어 지시선.
        /// </summary>
        public void ap_led()
        {
            // Refreshes the style and shows FormLED; only OK starts draw_leader via draw_led.
            CreateDimStyle("sasacdim");
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            using (FormLED dlg0 = new FormLED())
            {
                dlg0.StartPosition = FormStartPosition.CenterParent;
                DialogResult dlres0 = dlg0.ShowDialog();
                if (dlres0 == DialogResult.OK)
                {
                    draw_led();
                }
            }
        }

        /// <summary>
        /// draw_led.
        /// </summary>
        public void draw_led()
        {
            // Inserts the leader block, named by dds_block from the "led" folder, at point rotated
            // by ang, passing scale as text. Any exception is shown as a message, and the leader
            // drawing then continues.
            void Insert_Point(Document doc_, Database db_, Editor ed_, Transaction tr_, Point3d point, double ang)
            {
                string desblock = dbconn.DWGPath + "led\\" + dds_block + ".dwg";
                Point3d point1 = new Point3d(0, 0, 0);
                try
                {
                    blockname = Path.GetFileNameWithoutExtension(desblock);
                    point1 = new Point3d(point.X, point.Y, 0);
                    ObjectId idblkrefc = Util.InsertBlock_doc(doc_, db_, tr_, point1, desblock, blockname, ang, 0, 0, "0", scale.ToString(), "LED");
                    DBObjectCollection allsubs = new DBObjectCollection();
                    using (Transaction tr = db_.TransactionManager.StartTransaction())
                    {
                        BlockTable bt_ = (BlockTable)tr.GetObject(db_.BlockTableId, OpenMode.ForWrite);
                        BlockTableRecord btr_ = (BlockTableRecord)tr.GetObject(bt_[BlockTableRecord.ModelSpace], OpenMode.ForWrite);
                        DBObject br_ = tr.GetObject(idblkrefc, OpenMode.ForWrite);

                        tr.Commit();
                    }
                }
                catch (System.Exception ex)
                {
                    Util.InfoMsg("error", ex.Message.ToString());
                }
            }

            set_paper();
            dds_dec = Util.read_ini("FormLED", "dds_dec", "X1", 132, dbconn.ExePath + "optutil.ini").ToString();//#
            dds_textstyle = Util.read_ini("FormLED", "dds_textstyle", "standard", 132, dbconn.ExePath + "optutil.ini").ToString();//#
            dds_gap1 = Util.ConvDou(Util.read_ini("FormLED", "dds_gap1", "5", 132, dbconn.ExePath + "optutil.ini").ToString());//#
            dds_textheight = Util.ConvDou(Util.read_ini("FormLED", "dds_textheight", "3", 132, dbconn.ExePath + "optutil.ini").ToString());//#
            dds_block = Util.read_ini("FormLED", "dds_block", "sadot", 132, dbconn.ExePath + "optutil.ini").ToString();//#
            // A two-character dds_dec sets prefix and number. A non-digit second character makes
            // Convert.ToInt32 throw here, before the try block, so the exception leaves draw_led.
            if (dds_dec.Length == 2)
            {
                fdds_part = dds_dec.Substring(0, 1);
                fdds_no = System.Convert.ToInt32(dds_dec.Substring(1, 1));
            }

            //
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;
            List<Entity> sellist = new List<Entity>();
            try
            {
                // Picks the arrow point, then the elbow. The leader block goes at the arrow point,
                // rotated to the arrow→elbow angle.
                PromptPointOptions ppo = new PromptPointOptions("\n 지시선 1: ");
                PromptPointResult ppr = ed.GetPoint(ppo);
                if (ppr.Status != PromptStatus.OK)
                {
                    return;
                }
                //
                Point3d p1 = ppr.Value;
                ppo = new PromptPointOptions("\n 지시선 point2 : ");
                ppo.BasePoint = p1;
                ppo.UseBasePoint = true;
                ppr = ed.GetPoint(ppo);
                Point3d p2 = ppr.Value;
                double paa = Util.GetAngle2(Util.ConPointF(p1), Util.ConPointF(p2));
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    Insert_Point(doc, db, ed, tr, p1, paa);
                }

                Line line0;
                // Temporary lines show the leader while the remaining points and text are entered.
                // They are deleted once the final polyline exists.
                line0 = Util.Draw_LineDo(p1, p2, "", "", -1);
                Util.OrthoOn();
                ppo = new PromptPointOptions("\n 지시선 point3 : ");
                ppo.BasePoint = p2;
                ppo.UseBasePoint = true;
                ppr = ed.GetPoint(ppo);
                Point3d p3 = ppr.Value;
                Point3d p4 = new Point3d(0, 0, 0);
                string fpdir = Util.GetDirection_Dir(Util.GetAngle2(Util.ConPointF(p2), Util.ConPointF(p3)));
                // The landing end p4 is p2 moved dds_gap1·scale along the ortho direction of the
                // third pick: with a gap of 5 and scale 100, "X+" puts it 500 to the right. For
                // "X-", right justification makes the text run left, away from the leader.
                string justify = "MiddleLeft";
                if (fpdir.Equals("Y+"))
                {
                    p4 = new Point3d(p2.X, p2.Y + dds_gap1 * scale, 0);
                    justify = "MiddleLeft";
                }

                if (fpdir.Equals("Y-"))
                {
                    p4 = new Point3d(p2.X, p2.Y - dds_gap1 * scale, 0);
                    justify = "MiddleLeft";
                }

                if (fpdir.Equals("X+"))
                {
                    p4 = new Point3d(p2.X + dds_gap1 * scale, p2.Y, 0);
                    justify = "MiddleLeft";
                }

                if (fpdir.Equals("X-"))
                {
                    p4 = new Point3d(p2.X - dds_gap1 * scale, p2.Y, 0);
                    justify = "MiddleRight";
                }

                Line line1;
                line1 = Util.Draw_LineDo(p2, p4, "", "", -1);

                int lineNo = 0;
                // Each non-empty string becomes one more line below the previous one, and an empty
                // string ends the loop. With height 3 and scale 100, text is 300 high and lines
                // sit 400 apart, at p4.Y, p4.Y − 400, p4.Y − 800 and so on.
                while (true)
                {
                    PromptStringOptions rstrop = new PromptStringOptions("\n 지시선 Text: ");
                    rstrop.AllowSpaces = true;
                    PromptResult pr0 = doc.Editor.GetString(rstrop);
                    if (pr0.StringResult.Length < 1)
                    {
                        break;
                    }

                    string ftr = pr0.StringResult;
                    double h1 = dds_textheight * scale;
                    double space = (dds_textheight + 1) * scale;
                    Point3d fp5 = new Point3d(p4.X, p4.Y - (space * lineNo), 0);
                    Util.CreateDBText(fp5, h1, ftr, "TEX", dds_textstyle, 0, true, justify, 0);
                    lineNo++;
                }

                //
                Point2d p11 = new Point2d(p1.X, p1.Y);
                Point2d p12 = new Point2d(p2.X, p2.Y);
                Point2d p13 = new Point2d(p4.X, p4.Y);
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    BlockTableRecord btr = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                    //
                    Polyline ptTempPoly = new Polyline(2);
                    Point2d pt2 = Point2d.Origin;
                    ptTempPoly.AddVertexAt(0, p11, 0, 0, 0);
                    ptTempPoly.AddVertexAt(1, p12, 0, 0, 0);
                    ptTempPoly.AddVertexAt(2, p13, 0, 0, 0);
                    ptTempPoly.Layer = "LED";
                    btr.AppendEntity(ptTempPoly);
                    tr.AddNewlyCreatedDBObject(ptTempPoly, true);
                    tr.Commit();
                }

                Util.deleteEntityID(line0.ObjectId);
                Util.deleteEntityID(line1.ObjectId);
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage("\nDid not find entities");
                Util.InfoMsg("error", ex.Message.ToString());
            }
        }
    }
}
