/*
 * Reads the text strings that lie in a rectangular area of the drawing and returns them as one
 * string ordered by their positions. Each public method clears the three shared lists and selects
 * TEXT and MTEXT entities; the rotated variants also select an anchor block or polyline. Every
 * kept string goes into rlist2, with its rounded lower-left bound point at the same index in
 * ptsTextPos, and the method then calls get_sort. get_sort picks an ordering from method and
 * textcount, fills rlist in that order, joins it and passes the result through Util.replace_sr.
 * Because the lists are instance state, calls on one instance must not overlap.
 */
using System;

using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Drawing.Text;
using System.Xml.Linq;
using GrxCAD.ApplicationServices;
using GrxCAD.DatabaseServices;
using GrxCAD.EditorInput;
using GrxCAD.Geometry;

namespace fendania
{
    /// <summary>
    /// Holds the editor context passed in by the caller plus per-call working lists; method and
    /// textcount are fixed at construction and steer every result through get_sort.
    /// </summary>
    public class export_gettext
    {
        Database db;
        Editor ed;
        Document doc;
        /// <summary>
        /// Output order filled by the sort helpers; they only append, so they rely on the public
        /// method having cleared this first.
        /// </summary>
        List<string> rlist = new List<string>();
        /// <summary>
        /// Trimmed text of each kept entity in selection order; entry i belongs with ptsTextPos[i].
        /// </summary>
        List<string> rlist2 = new List<string>();
        /// <summary>
        /// Lower-left bound point of each text, with X and Y rounded to whole numbers by
        /// Convert.ToInt32 and Z set to 0; serves both as the sort key and as the key to look the
        /// text back up.
        /// </summary>
        List<Point3d> ptsTextPos = new List<Point3d>();

        public string orient = "L";
        /// <summary>
        /// Only "L" and "P" match a rule in get_sort, so with this default the result is
        /// Util.replace_sr of an empty string.
        /// </summary>
        public string method = "L_R";
        /// <summary>
        /// In get_sort, 2 or more selects row-by-row ordering with spaces, 1 selects left-to-right
        /// concatenation, and 0 or less matches no rule.
        /// </summary>
        public int textcount = 2;
        public export_gettext(Document doc_, Database db_, Editor ed_, string method_, int textcount_)
        {
            doc = doc_;
            db = db_;
            ed = ed_;
            method = method_;
            textcount = textcount_;
        }

        /// <summary>
        /// Maps a rectangle, given as offsets (X21,Y21)-(X31,Y31) on a reference frame
        /// (minpfmain-maxfpmain), onto the actual frame (minpmain-maxpmain). It then collects texts
        /// crossing that rectangle grown by addvalue and returns them sorted.
        /// </summary>
        public string GetText_Area_pos_read2(
             Point3d minpfmain, Point3d maxfpmain, Point3d minpmain, Point3d maxpmain,
             double X21, double Y21, double X31, double Y31, int addvalue)
        {

            // Clearing first keeps texts from an earlier call on this instance out of this result.
            rlist.Clear(); rlist2.Clear(); ptsTextPos.Clear();
            double fw = maxfpmain.X - minpfmain.X;
            double fh = maxfpmain.Y - minpfmain.Y;
            double w = maxpmain.X - minpmain.X;
            double h = maxpmain.Y - minpmain.Y;

            Point3d pt1, pt2;
            // Scaling is decided by width alone: when widths match, the offsets are used unscaled
            // even if heights differ. Example: reference 100x50 and actual 200x100 give sw = 2 and
            // sh = 2, so X21 = 10, Y21 = 5 put pt1 at minpmain + (20, 10).
            if (fw != w)
            {
                double sw = w / fw;
                double sh = h / fh;
                pt1 = new Point3d(minpmain.X + X21 * sw, minpmain.Y + Y21 * sh, 0);
                pt2 = new Point3d(minpmain.X + X31 * sw, minpmain.Y + Y31 * sh, 0);
            }
            else
            {
                pt1 = new Point3d(minpmain.X + X21, minpmain.Y + Y21, 0);
                pt2 = new Point3d(minpmain.X + X31, minpmain.Y + Y31, 0);
            }

            // This method works on the active document rather than on the doc, db and ed fields
            // set in the constructor.
            Document doc2 = Application.DocumentManager.MdiActiveDocument;
            Database db2 = doc2.Database;
            Editor ed2 = doc2.Editor;
            TypedValue[] filterlist = new TypedValue[1];
            // A comma list under DxfCode.Start matches entities of either type name.
            filterlist.SetValue(new TypedValue((int)DxfCode.Start, "MTEXT,TEXT"), 0);

            // The corners trace the rectangle from pt1 to pt2 grown by addvalue on every side,
            // which assumes pt1 is lower-left and pt2 upper-right. Example: pt1 (10,10), pt2
            // (50,30) and addvalue 2 give (8,8), (8,32), (52,32), (52,8).
            var minp2 = new Point3d(pt1.X - addvalue, pt1.Y - addvalue, 0);
            var pt2p2 = new Point3d(pt1.X - addvalue, pt2.Y + addvalue, 0);
            var pt3p2 = new Point3d(pt2.X + addvalue, pt2.Y + addvalue, 0);
            var pt4p2 = new Point3d(pt2.X + addvalue, pt1.Y - addvalue, 0);

            var ptlist = new Point3dCollection();
            ptlist.Add(minp2);
            ptlist.Add(pt2p2);
            ptlist.Add(pt3p2);
            ptlist.Add(pt4p2);

            try
            {
                SelectionFilter flt = new SelectionFilter(filterlist);
                PromptSelectionResult res = null;

                // A crossing selection keeps texts inside the polygon and also those that cross
                // its edge.
                res = ed2.SelectCrossingPolygon(ptlist, flt);

                int cc = 0;
                if (res.Status == PromptStatus.OK)
                {
                    int ids = res.Value.GetObjectIds().Count();
                    using (doc2.LockDocument())
                    using (Transaction tr = db2.TransactionManager.StartTransaction())
                    {
                        foreach (ObjectId id in res.Value.GetObjectIds())
                        {
                            // The filter admits only TEXT and MTEXT, so whatever is not TEXT is
                            // cast to MText in the else branch.
                            if (id.ObjectClass.DxfName == "TEXT")
                            {
                                DBText ent2 = (DBText)tr.GetObject(id, OpenMode.ForRead);
                                // The key is the lower-left of the extents, not the insertion
                                // point; rounding to whole units makes texts that differ only by a
                                // fraction share one key when sorting.
                                Point3d mintp = ent2.Bounds.Value.MinPoint;
                                Point3d centerpoint = new Point3d(Convert.ToInt32(mintp.X), Convert.ToInt32(mintp.Y), 0);
                                rlist2.Add(ent2.TextString.Trim());
                                ptsTextPos.Add(centerpoint);
                                cc++;
                            }
                            else
                            {
                                MText ent2 = (MText)tr.GetObject(id, OpenMode.ForWrite);
                                Point3d mintp = ent2.Bounds.Value.MinPoint;
                                Point3d centerpoint = new Point3d(Convert.ToInt32(mintp.X), Convert.ToInt32(mintp.Y), 0);
                                rlist2.Add(ent2.Text.Trim());
                                ptsTextPos.Add(centerpoint);
                                cc++;
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            // An exception inside the try ends collection early; whatever was read up to that
            // point is still sorted and returned.
            return get_sort();
        }

        /// <summary>
        /// Example: method "P" with textcount 3 sorts top to bottom, then left to right, with
        /// spaces between strings; method "L" with textcount 1 concatenates left to right with no
        /// separator. Equals is case-sensitive, so "l" matches nothing.
        /// </summary>
        string get_sort()
        {
            string rtn = "";
            if (method.Equals("L") && textcount >= 2)
            { rtn = get_sort_TB_LR(); }
            if (method.Equals("L") && textcount == 1)
            { rtn = get_sort_LR(); }

            if (method.Equals("P") && textcount >= 2)
            { rtn = get_sort_TB_LR(); }
            if (method.Equals("P") && textcount == 1)
            { rtn = get_sort_LR(); }

            // Util.replace_sr runs on every result, including the empty string left when no rule
            // matches.
            return Util.replace_sr(rtn);
        }

        /// <summary>
        /// Orders rows from highest Y to lowest and, within an equal Y, from smallest X to largest.
        /// Example: keys (20,100), (5,100) and (5,90) come out as (5,100), (20,100), (5,90); texts
        /// on one visual line must share the same rounded lower-left Y to form a row.
        /// </summary>
        string get_sort_TB_LR()
        {
            string rtn = "";
            if (rlist2.Count > 0)
            {
                int countr = 0;
                // Distinct drops repeated keys, so when two texts share a rounded point only the
                // one found first by get_arrayindex is emitted and the other is lost.
                foreach (var item in ptsTextPos.Distinct().OrderByDescending(p => p.Y).ThenBy(p => p.X).ToList())
                {
                    int index = get_arrayindex(item.X, item.Y);
                    rlist.Add(rlist2[index]);
                    countr++;
                }

                for (int i = 0; i < rlist.Count; i++)
                {
                    // Each string is followed by a space, so a non-empty result carries one
                    // trailing space into Util.replace_sr.
                    rtn += rlist[i] + " ";
                }
            }
            return rtn;
        }

        /// <summary>
        /// Orders by X ascending only and joins with no separator; OrderBy is stable, so texts with
        /// equal X keep their selection order.
        /// </summary>
        string get_sort_LR()
        {
            string rtn = "";
            if (rlist2.Count > 0)
            {
                int countr = 0;
                foreach (var item in ptsTextPos.Distinct().OrderBy(p => p.X).ToList())
                {
                    int index = get_arrayindex(item.X, item.Y);
                    rlist.Add(rlist2[index]);
                    countr++;
                }

                for (int i = 0; i < rlist.Count; i++)
                {
                    rtn += rlist[i];
                }
            }
            return rtn;
        }

        /// <summary>
        /// Orders right to left by X and, for equal X, by Y ascending (bottom to top), joining with
        /// no separator.
        /// </summary>
        string get_sort_RL_TB()
        {
            string rtn = "";
            if (rlist2.Count > 0)
            {
                int countr = 0;
                foreach (var item in ptsTextPos.Distinct().OrderByDescending(p => p.X).ThenBy(p => p.Y).ToList())
                {
                    int index = get_arrayindex(item.X, item.Y);
                    rlist.Add(rlist2[index]);
                    countr++;
                }

                for (int i = 0; i < rlist.Count; i++)
                {
                    rtn += rlist[i];
                }
            }
            return rtn;
        }

        /// <summary>
        /// Orders top to bottom by Y only, joining with no separator; equal Y keep selection order.
        /// </summary>
        string get_sort_TB()
        {
            string rtn = "";
            if (rlist2.Count > 0)
            {
                int countr = 0;
                foreach (var item in ptsTextPos.Distinct().OrderByDescending(p => p.Y).ToList())
                {
                    int index = get_arrayindex(item.X, item.Y);
                    rlist.Add(rlist2[index]);
                    countr++;
                }

                for (int i = 0; i < rlist.Count; i++)
                {
                    rtn += rlist[i];
                }
            }
            return rtn;
        }

        /// <summary>
        /// Linear search for the first index in ptsTextPos with exactly these coordinates, which is
        /// also the index of the matching text in rlist2. It returns 0 on no match; callers pass
        /// points taken from ptsTextPos, so a match exists. Each lookup scans the list, so a sort
        /// is quadratic in the number of texts.
        /// </summary>
        int get_arrayindex(double px, double py)
        {
            int index1 = 0;
            int index2 = 0;
            foreach (var item in ptsTextPos)
            {
                if (item.X == px && item.Y == py) { index2 = index1; break; }
                index1++;
            }
            return index2;
        }

        /// <summary>
        /// Collects TEXT and MTEXT on one layer that cross the rectangle minp-maxp and returns them
        /// sorted, using the doc, db and ed fields from the constructor.
        /// </summary>
        public string get_Layer_text(Point3d minp, Point3d maxp, string layernm)
        {
            // this. is required because a local named rlist is declared below; get_sort reads the
            // field, not the local.
            this.rlist.Clear(); rlist2.Clear(); ptsTextPos.Clear();
            // With addvalue 0 the polygon is exactly the rectangle from minp to maxp.
            int addvalue = 0;
            TypedValue[] filterlist = new TypedValue[2];
            filterlist.SetValue(new TypedValue((int)DxfCode.Start, "MTEXT,TEXT"), 0);

            // The layer name is part of the filter, so texts on other layers never reach the loop.
            filterlist.SetValue(new TypedValue((int)DxfCode.LayerName, layernm), 1);

            var minp2 = new Point3d(minp.X - addvalue, minp.Y - addvalue, 0);
            var pt2p2 = new Point3d(minp.X - addvalue, maxp.Y + addvalue, 0);
            var pt3p2 = new Point3d(maxp.X + addvalue, maxp.Y + addvalue, 0);
            var pt4p2 = new Point3d(maxp.X + addvalue, minp.Y - addvalue, 0);

            var ptlist = new Point3dCollection();
            ptlist.Add(minp2);
            ptlist.Add(pt2p2);
            ptlist.Add(pt3p2);
            ptlist.Add(pt4p2);

            int cc = 0;
            SelectionFilter flt = new SelectionFilter(filterlist);
            PromptSelectionResult res = null;

            res = ed.SelectCrossingPolygon(ptlist, flt);

            // Value is checked for null first, since a selection that finds nothing can leave it
            // null.
            int ids = res.Value != null ? res.Value.GetObjectIds().Count() : 0;
            int cc2 = 0;

            List<string> rlist = new List<string>();
            rlist.Clear();

            if (res.Status == PromptStatus.OK)
            {
                using (doc.LockDocument())
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    foreach (ObjectId id in res.Value.GetObjectIds())
                    {
                        if (id.ObjectClass.DxfName == "TEXT")
                        {
                            DBText ent2 = (DBText)tr.GetObject(id, OpenMode.ForRead);
                            Point3d mintp = ent2.Bounds.Value.MinPoint;
                            Point3d centerpoint = new Point3d(Convert.ToInt32(mintp.X), Convert.ToInt32(mintp.Y), 0);
                            rlist2.Add(ent2.TextString.Trim());
                            ptsTextPos.Add(centerpoint);
                            cc++;
                        }
                        else
                        {
                            MText ent2 = (MText)tr.GetObject(id, OpenMode.ForWrite);
                            Point3d mintp = ent2.Bounds.Value.MinPoint;
                            Point3d centerpoint = new Point3d(Convert.ToInt32(mintp.X), Convert.ToInt32(mintp.Y), 0);
                            rlist2.Add(ent2.Text.Trim());
                            ptsTextPos.Add(centerpoint);
                            cc++;
                        }
                    }
                }
            }
            else
            {
                // After the message, get_sort still runs on the cleared lists, so the caller gets
                // Util.replace_sr of an empty string.
                UtilP.InfoMsg("error", "자료 없음 2!");
            }

            return get_sort();
        }

        /// <summary>
        /// Rotates a block reference named bname and the texts inside the window minpmain-maxpmain
        /// by ang degrees about pt2. It keeps texts whose lower-left falls in the offset box
        /// measured from the rotated block's lower-left, then aborts the transaction so the drawing
        /// is left as it was.
        /// </summary>
        public string GetText_Area_pos_read_Portate_INSERT(
            Point3d minfmain, Point3d maxfpmain, Point3d minpmain, Point3d maxpmain,
             double X21, double Y21, double X31, double Y31, int addvalue, string bname, string textlayer_, int ang)
        {

            rlist.Clear(); rlist2.Clear(); ptsTextPos.Clear();

            double rada = Util.DegreeToRadian(Convert.ToDouble(ang));

            double fw0 = maxfpmain.X - minfmain.X;
            double fh0 = maxfpmain.Y - minfmain.Y;

            double fw = 0;
            double w = 0;
            // fw and w are the longer sides of the reference and actual frames, so a frame turned
            // by 90 degrees still compares equal when its size matches.
            if (fw0 >= fh0) { fw = fw0; } else { fw = fh0; }

            double w0 = maxpmain.X - minpmain.X;
            double h0 = maxpmain.Y - minpmain.Y;

            if (w0 >= h0) { w = w0; } else { w = h0; }

            Point3d pt1, pt2;
            // When the long sides differ, the axes are crossed: sw is actual width over reference
            // height and sh is actual height over reference width. Example: reference 100x50 and
            // actual 100x200 give fw 100, w 200, sw = 2, sh = 2, so X21 = 10 becomes 20.
            if (fw != w)
            {
                double sw = w0 / fh0;
                double sh = h0 / fw0;

                // The offsets are overwritten in place because the containment test in the second
                // pass reuses the scaled values.
                X21 = X21 * sw;
                X31 = X31 * sw;

                Y21 = Y21 * sh;
                Y31 = Y31 * sh;

                pt1 = new Point3d(minpmain.X + X21, minpmain.Y + Y21, 0);
                pt2 = new Point3d(minpmain.X + X31, minpmain.Y + Y31, 0);
            }
            else
            {
                pt1 = new Point3d(minpmain.X + X21, minpmain.Y + Y21, 0);
                pt2 = new Point3d(minpmain.X + X31, minpmain.Y + Y31, 0);
            }

            var minp2 = new Point3d(0, 0, 0);
            var pt2p2 = new Point3d(0, 0, 0);
            UtilP.Convert_MinMax(pt1, pt2, 1, ref minp2, ref pt2p2);

            TypedValue[] filterlist = new TypedValue[1];
            filterlist.SetValue(new TypedValue((int)DxfCode.Start, "INSERT,TEXT,MTEXT"), 0);

            SelectionFilter flt = new SelectionFilter(filterlist);
            // SelectWindow takes only entities wholly inside the actual frame rectangle, unlike
            // the crossing polygon used by the other methods.
            PromptSelectionResult res = ed.SelectWindow(minpmain, maxpmain, flt);

            try
            {
                if (res.Status == PromptStatus.OK)
                {
                    int ids = res.Value.GetObjectIds().Count();
                    using (doc.LockDocument())
                    using (Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        // First pass: the anchor block is rotated before any text, so minpmain and
                        // maxpmain already hold its rotated extents when the texts are tested.
                        foreach (ObjectId id in res.Value.GetObjectIds())
                        {
                            Entity ent = tr.GetObject(id, OpenMode.ForWrite) as Entity;

                            bool etc1 = false;
                            var br = ent as BlockReference;
                            if (br != null)
                            {
                                var btr = (BlockTableRecord)tr.GetObject(br.BlockTableRecord, OpenMode.ForRead);
                                // Only a reference with this exact name and non-null Bounds
                                // becomes an anchor; if several match, each is rotated and the
                                // last one processed sets the box origin.
                                if (br.Bounds != null && (br.Name.Equals(bname)))
                                {
                                    etc1 = true;
                                }
                            }

                            if (etc1)
                            {
                                // Only the second matrix is applied, so the pivot is pt2, the
                                // upper corner of the scaled offset box.
                                Matrix3d mt = Matrix3d.Rotation(rada, Vector3d.ZAxis, Point3d.Origin);
                                mt = Matrix3d.Rotation(rada, Vector3d.ZAxis, pt2);
                                ent.TransformBy(mt);

                                br = ent as BlockReference;
                                if (br != null)
                                {
                                    var btr = (BlockTableRecord)tr.GetObject(br.BlockTableRecord, OpenMode.ForRead);
                                    if (br.Bounds != null)
                                    {
                                        minpmain = br.Bounds.Value.MinPoint;
                                        maxpmain = br.Bounds.Value.MaxPoint;
                                    }
                                }
                            }
                        }

                        // Second pass: each TEXT or MTEXT gets the same rotation, so it keeps its
                        // place relative to the rotated anchor.
                        foreach (ObjectId id in res.Value.GetObjectIds())
                        {
                            Entity ent = tr.GetObject(id, OpenMode.ForWrite) as Entity;
                            if (id.ObjectClass.DxfName == "TEXT" || id.ObjectClass.DxfName == "MTEXT")
                            {
                                // For MTEXT this as-cast yields null, and the read below falls
                                // back to MText.Text.
                                DBText ent2 = tr.GetObject(id, OpenMode.ForRead) as DBText;
                                Matrix3d mt = Matrix3d.Rotation(rada, Vector3d.ZAxis, Point3d.Origin);
                                mt = Matrix3d.Rotation(rada, Vector3d.ZAxis, pt2);
                                ent.TransformBy(mt);

                                var ent3 = ent;
                                if (ent3.Bounds != null)
                                {
                                    var min1 = ent3.Bounds.Value.MinPoint;
                                    var max1 = ent3.Bounds.Value.MaxPoint;
                                    // Compares the rotated text's lower-left with the box from
                                    // minpmain + (X21, Y21) to minpmain + (X31, Y31), inclusive on
                                    // every side. Example: minpmain (0,0), X 20..80 and Y 10..40
                                    // accept a lower-left of (20,40) and reject (81,15).
                                    if (min1.X >= minpmain.X + X21 && min1.X <= minpmain.X + X31 &&
                                        min1.Y >= minpmain.Y + Y21 && min1.Y <= minpmain.Y + Y31)
                                    {

                                        var mintp = ent3.Bounds.Value.MinPoint;
                                        Point3d centerpoint = new Point3d(Convert.ToInt32(mintp.X), Convert.ToInt32(mintp.Y), 0);
                                        rlist2.Add((ent2 != null ? ent2.TextString : ((MText)ent).Text).Trim());
                                        ptsTextPos.Add(centerpoint);
                                    }
                                }
                            }
                        }
                        // Abort rolls back every rotation from both passes; the strings and points
                        // were already copied into the lists, which the rollback does not touch.
                        tr.Abort();
                    }
                    int cc = ptsTextPos.Count();
                }
            }
            catch (Exception)
            {
            }

            // If an exception ends the passes, the transaction is disposed without commit, and the
            // texts gathered so far are still sorted and returned.
            return get_sort();
        }

        /// <summary>
        /// Follows the same flow as the block variant, but the anchor is a lightweight polyline
        /// matched by color index, lineweight and layer name; its rotated extents set the origin of
        /// the text box.
        /// </summary>
        public string GetText_Area_pos_read_Portate_POLY(
            Point3d minfmain, Point3d maxfpmain, Point3d minpmain, Point3d maxpmain,
             double X21, double Y21, double X31, double Y31, int addvalue, LineWeight lineWeight, string textlayer_, int ang,
            string polylayer, int colorindex)
        {

            rlist.Clear(); rlist2.Clear(); ptsTextPos.Clear();

            double rada = Util.DegreeToRadian(Convert.ToDouble(ang));

            double fw0 = maxfpmain.X - minfmain.X;
            double fh0 = maxfpmain.Y - minfmain.Y;

            double fw = 0;
            double w = 0;
            if (fw0 >= fh0) { fw = fw0; } else { fw = fh0; }

            double w0 = maxpmain.X - minpmain.X;
            double h0 = maxpmain.Y - minpmain.Y;

            if (w0 >= h0) { w = w0; } else { w = h0; }

            Point3d pt1, pt2;
            // Uses the same crossed-axis scaling as the block variant; the scaled offsets are kept
            // for the containment test.
            if (fw != w)
            {
                double sw = w0 / fh0;
                double sh = h0 / fw0;

                X21 = X21 * sw;
                X31 = X31 * sw;

                Y21 = Y21 * sh;
                Y31 = Y31 * sh;

                pt1 = new Point3d(minpmain.X + X21, minpmain.Y + Y21, 0);
                pt2 = new Point3d(minpmain.X + X31, minpmain.Y + Y31, 0);
            }
            else
            {
                pt1 = new Point3d(minpmain.X + X21, minpmain.Y + Y21, 0);
                pt2 = new Point3d(minpmain.X + X31, minpmain.Y + Y31, 0);
            }

            var minp2 = new Point3d(0, 0, 0);
            var pt2p2 = new Point3d(0, 0, 0);
            UtilP.Convert_MinMax(pt1, pt2, 1, ref minp2, ref pt2p2);

            TypedValue[] filterlist = new TypedValue[1];
            filterlist.SetValue(new TypedValue((int)DxfCode.Start, "LWPOLYLINE,TEXT,MTEXT"), 0);

            SelectionFilter flt = new SelectionFilter(filterlist);
            PromptSelectionResult res = ed.SelectWindow(minpmain, maxpmain, flt);

            try
            {
                if (res.Status == PromptStatus.OK)
                {
                    int ids = res.Value.GetObjectIds().Count();
                    using (doc.LockDocument())
                    using (Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        // pl is reassigned for every entity; a polyline that fails any of the
                        // three checks is neither rotated nor used as the box origin.
                        Polyline pl = null;
                        foreach (ObjectId id in res.Value.GetObjectIds())
                        {
                            bool etc1 = false;
                            Entity ent = tr.GetObject(id, OpenMode.ForWrite) as Entity;
                            pl = ent as Polyline;
                            if (pl != null)
                            {
                                // ColorIndex is compared as a number, so a ByLayer or ByBlock
                                // polyline matches only when colorindex holds that index (256 or
                                // 0).
                                if (pl.ColorIndex == colorindex && pl.LineWeight == lineWeight && pl.Layer == polylayer)
                                {
                                    etc1 = true;
                                }
                            }
                            if (etc1)
                            {
                                Matrix3d mt = Matrix3d.Rotation(rada, Vector3d.ZAxis, Point3d.Origin);
                                mt = Matrix3d.Rotation(rada, Vector3d.ZAxis, pt2);
                                ent.TransformBy(mt);

                                pl = ent as Polyline;
                                if (pl != null)
                                {
                                    // When several polylines match, each is rotated and the last
                                    // one processed supplies minpmain and maxpmain.
                                    minpmain = pl.Bounds.Value.MinPoint;
                                    maxpmain = pl.Bounds.Value.MaxPoint;
                                }
                            }
                        }

                        foreach (ObjectId id in res.Value.GetObjectIds())
                        {
                            Entity ent = tr.GetObject(id, OpenMode.ForWrite) as Entity;
                            // Texts are rotated about pt2 with the polyline's matrix before their
                            // extents are tested.
                            if (id.ObjectClass.DxfName == "TEXT" || id.ObjectClass.DxfName == "MTEXT")
                            {
                                DBText ent2 = tr.GetObject(id, OpenMode.ForRead) as DBText;
                                Matrix3d mt = Matrix3d.Rotation(rada, Vector3d.ZAxis, Point3d.Origin);
                                mt = Matrix3d.Rotation(rada, Vector3d.ZAxis, pt2);
                                ent.TransformBy(mt);

                                var ent3 = ent;
                                if (ent3.Bounds != null)
                                {
                                    var min1 = ent3.Bounds.Value.MinPoint;
                                    var max1 = ent3.Bounds.Value.MaxPoint;
                                    if (min1.X >= minpmain.X + X21 && min1.X <= minpmain.X + X31 &&
                                        min1.Y >= minpmain.Y + Y21 && min1.Y <= minpmain.Y + Y31)
                                    {

                                        var mintp = ent3.Bounds.Value.MinPoint;
                                        Point3d centerpoint = new Point3d(Convert.ToInt32(mintp.X), Convert.ToInt32(mintp.Y), 0);
                                        rlist2.Add((ent2 != null ? ent2.TextString : ((MText)ent).Text).Trim());
                                        ptsTextPos.Add(centerpoint);
                                    }
                                }
                            }
                        }

                        // Abort undoes the polyline and text rotations after the data has been
                        // read, leaving the drawing unchanged.
                        tr.Abort();
                    }
                    int cc = ptsTextPos.Count();
                }
            }
            catch (Exception)
            {
            }

            // As in every entry point, the order comes from the method and textcount given at
            // construction.
            return get_sort();
        }
    }
}
