/*
 * Helpers for the CAD editor. They collect TEXT and MTEXT strings picked by window, by two points
 * or by free selection, and read or write one string of XData on an entity. They also find which
 * side of a block reference's bounding box a line meets nearest. Two selection methods also copy
 * the height, colour, style and layer of each text they read into dbconn's static TEXT fields, so
 * later code reads attributes of the last text processed. Each method opens its own transaction on
 * the document or database passed in or active.
 */
using System;
using System.Windows;
using GrxCAD.Runtime;
using GrxCAD.DatabaseServices;
using GrxCAD.Geometry;
using GrxCAD.Colors;
using GrxCAD.Windows;
using GrxCAD.ApplicationServices;
using GrxCAD.EditorInput;
using AcWin = GrxCAD.Windows;
using System.Linq;
using System.Collections.Generic;

namespace fendania
{
    /// <summary>
    /// Stateless apart from the two private switches that steer AddXdataDo.
    /// </summary>
    class common
    {
        /// <summary>
        /// Prompts for two corners and selects by crossing polygon over exactly that rectangle,
        /// since the offset is zero. It returns the strings of every TEXT and MTEXT found.
        /// Cancelling either prompt returns an empty list, and so does any exception.
        /// </summary>
        public List<string> FilterSelectionSet_Text2(Document doc, Database db, Editor ed, string div1, string disText1, string disText2)
        {
            List<string> getTextData = new List<string>();
            double textofset = 0;
            PromptPointOptions ppo = new PromptPointOptions("\nSelect first corner of  area: ");
            ppo.AllowNone = false;
            PromptPointResult ppr = ed.GetPoint(ppo);
            if (ppr.Status != PromptStatus.OK)
            {
                return getTextData;
            }

            Point3d firstPoint = ppr.Value;
            PromptCornerOptions pco = new PromptCornerOptions("\nSelect second corner of  area: ", firstPoint);
            ppr = ed.GetCorner(pco);
            if (ppr.Status != PromptStatus.OK)
            {
                return getTextData;
            }

            Point3d secondPoint = ppr.Value;
            // DxfCode.Start with a comma list matches either entity type, so only TEXT and MTEXT
            // reach the loop.
            TypedValue[] tvs = new TypedValue[1] { new TypedValue((int)DxfCode.Start, "MTEXT,TEXT") };
            // The four corners go around the picked rectangle whichever diagonal was dragged:
            // first (0,0) and second (10,5) give (0,0), (0,5), (10,5), (10,0).
            Point3d p1 = new Point3d(firstPoint.X - textofset, firstPoint.Y - textofset, 0);
            Point3d p2 = new Point3d(firstPoint.X - textofset, secondPoint.Y + textofset, 0);
            Point3d p3 = new Point3d(secondPoint.X + textofset, secondPoint.Y + textofset, 0);
            Point3d p4 = new Point3d(secondPoint.X + textofset, firstPoint.Y - textofset, 0);
            Point3dCollection pts = new Point3dCollection();
            pts.Add(p1); pts.Add(p2); pts.Add(p3); pts.Add(p4);

            try
            {
                var selectionFilter = new SelectionFilter(tvs);
                PromptSelectionResult psr = null;
                // Crossing selection also takes text that only partly overlaps the polygon.
                psr = ed.SelectCrossingPolygon(pts, selectionFilter);
                getTextData.Clear();

                if (psr.Status == PromptStatus.OK)
                {
                    int j = psr.Value.GetObjectIds().Count();

                    // The lock is needed because an MText is opened for write. The transaction is
                    // never committed, so disposing it rolls back and the drawing is left as it
                    // was.
                    using (doc.LockDocument())
                    using (Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        foreach (ObjectId id in psr.Value.GetObjectIds())
                        {
                            if (id.ObjectClass.DxfName == "TEXT")
                            {
                                DBText dbtext = (DBText)tr.GetObject(id, OpenMode.ForRead);
                                ed.WriteMessage("\nText = {0} ({1})", dbtext.TextString, dbtext.Position);
                                getTextData.Add(dbtext.TextString);
                                
                            }
                            else
                            {
                                MText mtext = (MText)tr.GetObject(id, OpenMode.ForWrite);
                                // MText.Text gives the string without inline formatting codes.
                                getTextData.Add(mtext.Text.ToString());
                                ed.WriteMessage("\nText = {0} ({1})", mtext.Text, mtext.Location);
                            }
                        }
                    }
                }
                else
                {
                    ed.WriteMessage("\nDid not find entities");
                    Util.InfoMsg("error", "자료 없음!");
                }
            }
            catch (System.Exception esx)
            {
                // Clearing here means callers get either the full result or nothing, never a
                // partial list.
                getTextData.Clear();
                ed.WriteMessage("\n" + esx.Message);
                Util.InfoMsg("error", esx.Message);
            }

            return getTextData;
        }

        

        /// <summary>
        /// Like FilterSelectionSet_Text2, but the area is picked either as a corner window using
        /// disText1 and disText2 as prompts (div1 "Corner") or as two free points. The polygon is
        /// then grown by 100 drawing units on every side. Each text read also overwrites
        /// dbconn.TEXTHEIGHT, TEXTCOLOR, TEXTSTYLE and TEXTLAYER, so afterwards those hold the
        /// attributes of the last entity in selection order.
        /// </summary>
        public List<string> FilterSelectionSet_Text(Document doc, Database db, Editor ed, string div1, string disText1, string disText2)
        {

            Point3d firstPoint = new Point3d(0, 0, 0);
            Point3d secondPoint = new Point3d(0, 0, 0);
            Point3d p_1 = new Point3d(0, 0, 0);
            Point3d p_2 = new Point3d(0, 0, 0);


            List<string> getTextData = new List<string>();
            // Margin added around the picked area: corners (0,0) and (10,5) give the polygon
            // (-100,-100), (-100,105), (110,105), (110,-100).
            double textofset2 = 100;
            if (div1.Equals("Corner"))
            {
                PromptPointOptions ppo_ = new PromptPointOptions("\n" + disText1);
                ppo_.AllowNone = false;
                PromptPointResult ppr_ = ed.GetPoint(ppo_);
                if (ppr_.Status != PromptStatus.OK)
                {
                    return getTextData;
                }
                firstPoint = ppr_.Value;


                PromptCornerOptions pco_ = new PromptCornerOptions("\n" + disText2, firstPoint);
                ppr_ = ed.GetCorner(pco_);
                if (ppr_.Status != PromptStatus.OK)
                {
                    return getTextData;
                }

                secondPoint = ppr_.Value;
            }
            else
            {

                PromptPointOptions ppo_ = new PromptPointOptions("\nFirst point: ");
                PromptPointResult ppr_ = ed.GetPoint(ppo_);
                if (ppr_.Status != PromptStatus.OK)
                {
                    return getTextData;
                }
                p_1 = ppr_.Value;

                // The same options object is reused; the base point makes the editor draw a
                // rubber-band line from the first point.
                ppo_.Message = "\nSecond point: ";
                ppo_.BasePoint = p_1;
                ppo_.UseBasePoint = true;
                ppr_ = ed.GetPoint(ppo_);

                if (ppr_.Status != PromptStatus.OK)
                {
                    return getTextData;
                }
                p_2 = ppr_.Value;
                firstPoint = p_1;
                secondPoint = p_2;

                double x1_ = p_1.X;
                double x2_ = p_2.X;
                double y1_ = p_1.Y;
                double y2_ = p_2.Y;

                // Sorts the coordinates so firstPoint holds the minimum X and Y, and the offsets
                // below then push outward. For example p_1 (10,2) and p_2 (4,8) become (4,2) and
                // (10,8).
                if (firstPoint.X > secondPoint.X)
                {
                    x1_ = p_2.X;
                    x2_ = p_1.X;
                }
                if (firstPoint.Y > secondPoint.Y)
                {
                    y1_ = p_2.Y;
                    y2_ = p_1.Y;
                }
                firstPoint = new Point3d(x1_, y1_, 0);
                secondPoint = new Point3d(x2_, y2_, 0);
            }


            


           



            TypedValue[] tvs = new TypedValue[1] { new TypedValue((int)DxfCode.Start, "MTEXT,TEXT") };

            Point3d p1 = new Point3d(firstPoint.X - textofset2, firstPoint.Y - textofset2, 0);
            Point3d p2 = new Point3d(firstPoint.X - textofset2, secondPoint.Y + textofset2, 0);
            Point3d p3 = new Point3d(secondPoint.X + textofset2, secondPoint.Y + textofset2, 0);
            Point3d p4 = new Point3d(secondPoint.X + textofset2, firstPoint.Y - textofset2, 0);
            Point3dCollection pts = new Point3dCollection();
            pts.Add(p1); pts.Add(p2); pts.Add(p3); pts.Add(p4);

            try
            {
                var selectionFilter = new SelectionFilter(tvs);
                PromptSelectionResult psr = null;
                psr = ed.SelectCrossingPolygon(pts, selectionFilter);
                getTextData.Clear();
                if (psr.Status == PromptStatus.OK)
                {
                    int j = psr.Value.GetObjectIds().Count();
                    
                    using (doc.LockDocument())
                    using (Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        
                        foreach (ObjectId id in psr.Value.GetObjectIds())
                        {

                            if (id.ObjectClass.DxfName == "TEXT")
                            {
                                DBText dbtext = (DBText)tr.GetObject(id, OpenMode.ForRead);
                                ed.WriteMessage("\nText = {0} ({1})", dbtext.TextString, dbtext.Position);
                                getTextData.Add(dbtext.TextString);
                                // Height and colour index are stored as their ToString forms,
                                // since every dbconn field is a string.
                                dbconn.TEXTHEIGHT = (dbtext.Height.ToString() ?? "");
                                dbconn.TEXTCOLOR = (dbtext.ColorIndex.ToString() ?? "");
                                dbconn.TEXTSTYLE = dbtext.TextStyleName;
                                dbconn.TEXTLAYER = dbtext.Layer;
                                
                            }
                            else
                            {
                                // Opened for write inside a transaction that is disposed
                                // uncommitted, so no change persists.
                                MText mtext = (MText)tr.GetObject(id, OpenMode.ForWrite);
                                getTextData.Add(mtext.Text.ToString());
                                ed.WriteMessage("\nText = {0} ({1})", mtext.Text, mtext.Location);
                                dbconn.TEXTHEIGHT = (mtext.Height.ToString() ?? "");
                                dbconn.TEXTCOLOR = (mtext.ColorIndex.ToString() ?? "");
                                dbconn.TEXTSTYLE = mtext.TextStyleName;
                                dbconn.TEXTLAYER = mtext.Layer;
                            }
                        }
                    }
                }
                else
                {
                    ed.WriteMessage("\nDid not find entities");
                    Util.InfoMsg("error", "자료 없음!");
                }
            }
            catch (System.Exception esx)
            {
                getTextData.Clear();
                ed.WriteMessage("\n" + esx.Message);
                Util.InfoMsg("error", esx.Message);
            }
            return getTextData;
        }

        /// <summary>
        /// Lets the user build any selection set, with add and remove prompts and no filter. It
        /// then reads only entities whose DXF name is TEXT, silently skipping MTEXT and everything
        /// else, and copies each one's attributes into the dbconn TEXT fields. Unlike the other
        /// two, it shows no message box on failure.
        /// </summary>
        public List<string> FilterGetSelectionSet_Text(Document doc, Database db, Editor ed, string div1, string disText1, string disText2) //문자셋 필터링 GetSelectionSet
        {

            List<string> getTextData = new List<string>();
            try
            {
                PromptSelectionOptions pso = new PromptSelectionOptions();
                pso.MessageForAdding = "\nSelect Text: ";
                pso.PrepareOptionalDetails = true;
                pso.MessageForRemoval = "\nRemove Objects: ";
                PromptSelectionResult ppr_ = ed.GetSelection(pso);
                if (ppr_.Status != PromptStatus.OK) return getTextData;

                SelectionSet acSSet = ppr_.Value;
                getTextData.Clear();
                if (ppr_.Status == PromptStatus.OK)
                {
                    int j = ppr_.Value.GetObjectIds().Count();
                    using (doc.LockDocument())
                    using (Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        foreach (ObjectId id in ppr_.Value.GetObjectIds())
                        {
                            // Non-TEXT entities have no else branch here, so they are neither
                            // collected nor reported.
                            if (id.ObjectClass.DxfName == "TEXT")
                            {
                                DBText dbtext = (DBText)tr.GetObject(id, OpenMode.ForRead);
                                ed.WriteMessage("\nText = {0} ({1})", dbtext.TextString, dbtext.Position);
                                getTextData.Add(dbtext.TextString);
                                dbconn.TEXTHEIGHT = (dbtext.Height.ToString() ?? "");
                                dbconn.TEXTCOLOR = (dbtext.ColorIndex.ToString() ?? "");
                                dbconn.TEXTSTYLE = dbtext.TextStyleName;
                                dbconn.TEXTLAYER = dbtext.Layer;
                            }
                        }
                    }
                }
                else
                {
                    ed.WriteMessage("\nDid not find entities");
                }
            }
            catch (System.Exception esx)
            {
                // On any error the caller gets an empty list and only a command-line message.
                getTextData.Clear();
                ed.WriteMessage("\n" + esx.Message);
            }

            return getTextData;
        }





        /// <summary>
        /// For "DDS" only, refills the combo with colour indices 1 through 255, each paired with
        /// its colour. Any other param_ leaves the combo untouched.
        /// </summary>
        public void OnCreateControl_Color(string param_, ref System.Windows.Forms.ComboBox cb)
        {
            if (param_.Equals("DDS"))
            {
                cb.Items.Clear();
                // A short counter stopping below 256 yields 255 items, index 0 excluded.
                for (short i = 1; i < 256; i++)
                {
                    cb.Items.Add(new AcColorComboBox.ColorItem(i, AcColorComboBox.ColorOf(i))); //최대 256
                }
            }
        }

        /// <summary>
        /// Reads the XData that entity ent_ holds under application name apsname, using a fresh
        /// transaction on the active document. It returns the value of the last 1000 (string) item,
        /// optionally showing each one in a message. The result is "" when there is no XData for
        /// that name or the read fails before a string is found.
        /// </summary>
        public string ReadXdataDo(Entity ent_, string apsname, int keyvalue, bool isMsg = true)
        {
            string getValue = "";

            Transaction tr = GrxCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Database.TransactionManager.StartTransaction();
            ResultBuffer rb = null;
            using (tr)
            {
                Editor ed = GrxCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;
                try
                {
                    // The entity is reopened by ObjectId, so ent_ only needs a valid id, not an
                    // open object.
                    DBObject obj = (Entity)tr.GetObject(ent_.ObjectId, OpenMode.ForRead);
                    rb = obj.GetXDataForApplication(apsname);
                    if (rb != null)
                    {                        
                        foreach (TypedValue tv in rb.AsArray())
                        {
                            // Group code 1001 is the registered application name that leads the
                            // XData; here it is only echoed to the command line.
                            if (tv.TypeCode == 1001)
                            {
                                string regAppName = (string)tv.Value;
                                ed.WriteMessage("\nXData of appliation name (1001) {0}:", regAppName);  
                            }
                            // Each 1000 string item overwrites getValue, so with several strings
                            // the last one wins.
                            if (tv.TypeCode.Equals((short)1000))
                            {
                                getValue = (string)tv.Value;
                                if (isMsg) Util.InfoMsg("", getValue);
                            }
                        }
                    }
                }
                catch
                {
                    // Aborting discards the read-only transaction; getValue keeps whatever was
                    // read before the error.
                    tr.Abort();
                }
            }
            return getValue;
        }

 
        /// <summary>
        /// Finds which side of ref1's bounding box line1 meets nearest. From each side's midpoint a
        /// segment runs 100 units outward. The side whose intersection with the line lies the
        /// shortest positive distance from its midpoint wins. Outputs: ri_ = side index (0 left, 1
        /// top, 2 right, 3 bottom), rpt_ = that midpoint, lenm_ = the distance. With no bounds all
        /// three stay 0. With bounds but no candidate, ri_ is -1, rpt_ is the origin and lenm_ is
        /// 99999.
        /// </summary>
        public void getShotPoint_ref_line(BlockReference ref1, Line line1, out int ri_, out Point3d rpt_, out double lenm_)
        {
            ri_ = 0;
            rpt_ = new Point3d(0, 0, 0);
            lenm_ = 0;
            List<System.Drawing.PointF> rects = new List<System.Drawing.PointF>();
            List<Point3d> pointss = new List<Point3d>();
            List<Point3d> pointss2 = new List<Point3d>();

            Point3d lpoint1 = line1.StartPoint;

            //extends radial rectangles
            if (ref1.Bounds.HasValue)
            {
                var min = ref1.Bounds.Value.MinPoint;
                var max = ref1.Bounds.Value.MaxPoint;
                // Midpoints of the left, top, right and bottom edges: bounds (0,0)-(10,4) give
                // (0,2), (5,4), (10,2), (5,0), and the outer points below are (-100,2), (5,104),
                // (110,2), (5,-100).
                Point3d p1 = new Point3d(min.X, (min.Y + max.Y) / 2, 0);
                Point3d p2 = new Point3d((min.X + max.X) / 2, max.Y, 0);
                Point3d p3 = new Point3d(max.X, (min.Y + max.Y) / 2, 0);
                Point3d p4 = new Point3d((min.X + max.X) / 2, min.Y, 0);

                Point3d p_1 = new Point3d(min.X - 100, (min.Y + max.Y) / 2, 0);
                Point3d p_2 = new Point3d((min.X + max.X) / 2, max.Y + 100, 0);
                Point3d p_3 = new Point3d(max.X + 100, (min.Y + max.Y) / 2, 0);
                Point3d p_4 = new Point3d((min.X + max.X) / 2, min.Y - 100, 0);

                pointss.Add(p1);
                pointss2.Add(p_1);
                pointss.Add(p2);
                pointss2.Add(p_2);
                pointss.Add(p3);
                pointss2.Add(p_3);
                pointss.Add(p4);
                pointss2.Add(p_4);
                //1,2,3,4
                rects.Add(Util.ConPointF(p1));
                rects.Add(Util.ConPointF(p2));
                rects.Add(Util.ConPointF(p3));
                rects.Add(Util.ConPointF(p4));

                System.Drawing.PointF interPoint = new System.Drawing.PointF(0, 0);
                Point3d point = new Point3d(0, 0, 0);
                Point3d interpoint2 = new Point3d(0, 0, 0);
                Point3d interpoint3 = new Point3d(0, 0, 0);
                // Starting best distance; only a distance below 99999 can be chosen, which caps
                // how far away a hit may be.
                double length1000 = 99999;
                double dis = 0;
                int cnt = -1;
                for (int i = 0; i < 4; i++)
                {

                    interpoint2 = Util.GetIntersectionPoint3d(pointss[i], pointss2[i], line1.StartPoint, line1.EndPoint);
                    // An intersection equal to the midpoint itself, or at zero distance, is not
                    // counted as a hit.
                    if (pointss[i] != interpoint2)
                    {
                        dis = Util.GetDistance(Util.ConPointF(pointss[i]), Util.ConPointF(interpoint2));
                        if (length1000 > dis && dis > 0)
                        {
                            point = pointss[i];
                            length1000 = dis;
                            cnt = i;
                        }
                    }
                }

                // Z is forced to 0 in the returned point.
                Point3d newsp1 = new Point3d(point.X, point.Y, 0);
                Point3d newpt = new Point3d(newsp1.X,newsp1.Y, 0);
                ri_ = cnt;
                rpt_ = newpt;
                lenm_ = length1000;

            }
        }

        /// <summary>
        /// Instance switches read by AddXdataDo; with these initial values it writes XData and
        /// skips the hyperlink branch.
        /// </summary>
        private bool IsDataX = true;
  
        private bool IsHyper = false;
        /// <summary>
        /// Stores regValue as a single 1000 string under application name regTableName on ent_,
        /// registering the name first if the drawing lacks it. Changes persist only when IsTrans is
        /// true. Otherwise the transaction is disposed uncommitted and rolls back, the new
        /// registration included. The hyperlink branch, when enabled, adds a hyperlink whose name
        /// and description are Util.en(regValue).
        /// </summary>
        public void AddXdataDo(Entity ent_, string regTableName, int keyvalue, string regValue, bool IsTrans = true)
        {
            if (IsHyper)
            {
                ObjectId mtextId = ent_.ObjectId;
                HyperLinkCollection hyperLinks = ent_.Hyperlinks;
                HyperLink hlRadian = new HyperLink();
                hlRadian.Description = Util.en(regValue);
                hlRadian.Name = Util.en(regValue);
                hyperLinks.Add(hlRadian);
            }

            if (IsDataX)
            {
                Document acDoc = GrxCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument;
                Database acCurDb = HostApplicationServices.WorkingDatabase;

                Transaction tr = acCurDb.TransactionManager.StartTransaction();
                using (tr)
                {
                    Editor ed = GrxCAD.ApplicationServices.Application.DocumentManager.MdiActiveDocument.Editor;
                    Entity ent = (Entity)tr.GetObject(ent_.ObjectId, OpenMode.ForWrite);
                    // Open the Registered Application table for read
                    RegAppTable acRegAppTbl;
                    acRegAppTbl = (RegAppTable)tr.GetObject(acCurDb.RegAppTableId, OpenMode.ForRead);
                    // XData can only be attached under a name already in the RegApp table, so a
                    // missing name is added first.
                    if (acRegAppTbl.Has(regTableName) == false)
                    {
                        // The table was opened for read and must be upgraded before Add.
                        acRegAppTbl.UpgradeOpen();
                        RegAppTableRecord acRegAppTblRec = new RegAppTableRecord();
                        acRegAppTblRec.Name = regTableName;
                        acRegAppTbl.Add(acRegAppTblRec);
                        // Hands the new record to the transaction so it is committed or rolled
                        // back with everything else.
                        tr.AddNewlyCreatedDBObject(acRegAppTblRec, true);
                    }
                    // The buffer must begin with the 1001 application name; the 1000 string after
                    // it is the value ReadXdataDo returns.
                    ResultBuffer rb =
                       new ResultBuffer(
                          new TypedValue(1001, regTableName),
                          new TypedValue(1000, regValue)
                    );


                    // Replaces any XData previously stored on the entity under regTableName with
                    // this one value.
                    ent.XData = rb;
                    if (IsTrans)
                    {
                        tr.Commit();
                    }
                    rb.Dispose();
                }
            }
        }
    }
}
