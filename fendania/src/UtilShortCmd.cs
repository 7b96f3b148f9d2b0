/*
 * Interactive drawing commands for the GrxCAD host. One group is small calculators that read
 * numbers from picked or selected text and place the result as new text. The other group edits the
 * drawing: it flattens entities to Z 0, merges pairs of lines, turns arcs into circles, restyles,
 * rewrites or rejustifies text, and labels areas. The calculators read and save their decimal
 * count in optutil.ini under dbconn.ExePath, pick their operands through Get_Text and place
 * results through Insert_text_Point. Get_Text stores the picked text's height, color, style and
 * layer in dbconn, and Insert_text_Point draws with those values, so the last picked text sets the
 * look of the result. Most editing commands prompt for a selection, open the objects in one
 * transaction, change them and commit; the area commands first fill the scale field that sizes
 * their labels.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

//CAD API
using GrxCAD.Runtime;
using GrxCAD.Geometry;
using GrxCAD.Colors;
using GrxCAD.DatabaseServices;
using GrxCAD.ApplicationServices;
using GrxCAD.EditorInput;

using GrxCAD.Windows;

using System.Data;


using Microsoft.Win32;


using GrxCAD.DatabaseServices.Filters;
using GrxCAD.DatabaseServices.Styles;
using GrxCAD.Internal;


using GrxCAD.Interop;
using System.Security.Cryptography;
using System.Runtime.CompilerServices;


namespace fendania
{
    /// <summary>
    /// Each public method fetches the active document itself and runs one command from start to
    /// end. The only instance state is scale, so area label sizes depend on which method last set
    /// it on the same instance.
    /// </summary>
    class UtilShortCmd
    {
        /// <summary>
        /// Multiplier for area label height and line spacing. set_paper loads it from optutil.ini
        /// (halved for A3) and proc_vud222 loads it from LTSCALE. With 100, labels are drawn 300
        /// units high and the second label sits 500 units below the first.
        /// </summary>
        double scale;
        // Everything but digits, commas, dots and the minus sign of the number: "-3" reads as -3, "1-2" as 12.
        const string NotNumber = @"[^-,.0-9]|-(?![.0-9])|(?<=[,.0-9][\s\S]*)-";
        /// <summary>
        /// Reads a dividend and a divisor from two picked TEXT or MTEXT entities, divides, and
        /// places the quotient as new text. It repeats until a pick is cancelled or yields no text.
        /// For example, "100" and "8" with 2 decimals give "12.50".
        /// </summary>
        public void Calc_Div()
        {
            int i_sosu;
            string sosu, valuetext;

            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor ed = acDoc.Editor;

            PromptSelectionResult selRes;

            // The decimal count is shared with Calc_Minus, Calc_Plus and Calc_Mux through the
            // SHORT/sosu key, with "2" passed as the default value.
            sosu = Util.read_ini("SHORT", "sosu", "2", 132, dbconn.ExePath + "optutil.ini").ToString();
            i_sosu = Get_Int(acDoc, "소숫점 이하 자리수", Convert.ToInt32(sosu));
            // Writing the entered value back makes it the default offered by the next run of any
            // of the four calculator commands.
            Util.add_ini("SHORT", "sosu", i_sosu.ToString(), dbconn.ExePath + "optutil.ini");

            while (true)
            {
                string txt1, txt2, txt3;

                txt1 = Get_Text(acDoc, "나누기 할 대상 숫자 선택.");
                // An empty result means the pick was cancelled, was neither TEXT nor MTEXT, or
                // held an empty string; each of these ends the whole command.
                if (txt1.Length < 1) return;

                // This second Get_Text call overwrites the dbconn text settings, so the quotient
                // is drawn with the divisor's height, color, style and layer.
                txt2 = Get_Text(acDoc, "나누기 할 숫자 선택.");
                if (txt2.Length < 1) return;

                // Only digits, commas, dots and a leading minus sign are kept, so "-3" is read as
                // -3.
                string div1 = Regex.Replace(txt1, NotNumber, "");
                string div2 = Regex.Replace(txt2, NotNumber, "");
                string text = "";

                // The error message appears only when the dividend fails to parse or the divisor
                // has no characters left. A divisor that Util.ConvDou reads as 0 places nothing
                // and shows no message, and the loop asks for new numbers.
                if (double.TryParse(div1, out double d1) && div2.Length > 0)
                {
                    if (Util.ConvDou(div2) != 0)
                    {
                        double dcal = d1 / Convert.ToDouble(div2);

                        // The format string is built at run time, e.g. "{0:F3}" for 3 decimals,
                        // which turns 2/3 into "0.667"; with 0 decimals 12.4 becomes "12".
                        text = String.Format("{0:F" + i_sosu.ToString() + "}", dcal);
                        Insert_text_Point(acDoc, "\n삽입점 클릭:", text);

                    }
                }
                else Util.InfoMsg("알림", "오류입니다.");
            }
        }

        /// <summary>
        /// Same loop as Calc_Div but subtracts the second picked number from the first. For
        /// example, "15.5" minus "-4" gives 19.5, placed as "19.50" with 2 decimals.
        /// </summary>
        public void Calc_Minus()
        {
            int i_sosu;
            string sosu, valuetext;

            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor ed = acDoc.Editor;

            PromptSelectionResult selRes;



            sosu = Util.read_ini("SHORT", "sosu", "2", 132, dbconn.ExePath + "optutil.ini").ToString();
            // A cancelled integer prompt returns the current default, so the saved value stays as
            // it was.
            i_sosu = Get_Int(acDoc, "소숫점 이하 자리수", Convert.ToInt32(sosu));
            Util.add_ini("SHORT", "sosu", i_sosu.ToString(), dbconn.ExePath + "optutil.ini");

            while (true)
            {
                string txt1, txt2, txt3;

                txt1 = Get_Text(acDoc, "빼기 할 대상 숫자 선택.");
                if (txt1.Length < 1) return;

                // The second pick is the subtrahend, and its text settings are the ones the result
                // is drawn with.
                txt2 = Get_Text(acDoc, "빼기 할 숫자 선택.");
                if (txt2.Length < 1) return;

                string div1 = Regex.Replace(txt1, NotNumber, "");
                string div2 = Regex.Replace(txt2, NotNumber, "");
                string text = "";

                // The error message is shown only when the first text fails to parse or the second
                // has nothing left after the regex. A second value that is not empty but still
                // fails to parse places nothing and shows no message.
                if (double.TryParse(div1, out double d1) && div2.Length > 0)
                {
                    if (double.TryParse(div2, out double d2))
                    {
                        double dcal = d1 - d2;

                        text = String.Format("{0:F" + i_sosu.ToString() + "}", dcal);
                        Insert_text_Point(acDoc, "\n삽입점 클릭:", text);

                    }
                }
                else Util.InfoMsg("알림", "오류입니다.");
            }
        }

        /// <summary>
        /// Sums the numbers in a set of texts gathered by common.FilterGetSelectionSet_Text and
        /// places the sum, repeating until that call returns an empty list. It never calls
        /// Get_Text, so the result uses whatever height, color, style and layer dbconn already
        /// holds.
        /// </summary>
        public void Calc_Plus()
        {
            common com = new common();

            int i_sosu;
            string sosu, valuetext,text;

            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;



            sosu = Util.read_ini("SHORT", "sosu", "2", 132, dbconn.ExePath + "optutil.ini").ToString();
            i_sosu = Get_Int(doc, "소숫점 이하 자리수", Convert.ToInt32(sosu));
            Util.add_ini("SHORT", "sosu", i_sosu.ToString(), dbconn.ExePath + "optutil.ini");

            while (true)
            {
                // One pass of the loop handles one selection and one insertion point; an empty
                // list ends the command.
                List<string> listout =  com.FilterGetSelectionSet_Text(doc,db ,ed, "CornerX", "시작점", "종료점");
                if (listout.Count < 1) return;

                double dcal = 0;
                for (int i = 0; i < listout.Count; i++)
                {
                    string div = Regex.Replace(listout[i], NotNumber, "");
                    // Empty strings and values that ConvDou reads as 0 are left out. Because dcal
                    // starts at 0, assigning the first value and adding the later ones give the
                    // same total. For example, "12.5m", "-3" and "abc" become 12.5 + (-3) = 9.5,
                    // placed as "9.50".
                    if (div.Length >0 && Util.ConvDou(div) != 0)
                    {
                        if(i<1) dcal = Convert.ToDouble(div);
                        else dcal += Convert.ToDouble(div);
                    }
                }
                text = String.Format("{0:F" + i_sosu.ToString() + "}", dcal);
                Insert_text_Point(doc, "\n삽입점 클릭:", text);
            }
        }
        /// <summary>
        /// Multiplies the numbers in a selected set of texts and places the product; otherwise it
        /// follows the same loop as Calc_Plus.
        /// </summary>
        public void Calc_Mux()
        {
            common com = new common();

            int i_sosu;
            string sosu, valuetext, text;

            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;



            sosu = Util.read_ini("SHORT", "sosu", "2", 132, dbconn.ExePath + "optutil.ini").ToString();
            i_sosu = Get_Int(doc, "소숫점 이하 자리수", Convert.ToInt32(sosu));
            Util.add_ini("SHORT", "sosu", i_sosu.ToString(), dbconn.ExePath + "optutil.ini");

            while (true)
            {
                List<string> listout = com.FilterGetSelectionSet_Text(doc, db, ed, "CornerX", "시작점", "종료점");
                if (listout.Count < 1) return;

                // The product starts at 1 and texts that fail to parse are left out, so "2", "x"
                // and "3.5" give "7.00". A selection where nothing parses places "1.00" with 2
                // decimals.
                double dcal = 1;
                for (int i = 0; i < listout.Count; i++)
                {
                    string div = Regex.Replace(listout[i], NotNumber, "");
                    if (double.TryParse(div, out double v)) dcal *= v;
                }
                text = String.Format("{0:F" + i_sosu.ToString() + "}", dcal);
                Insert_text_Point(doc, "\n삽입점 클릭:", text);
            }
        }
        /// <summary>
        /// Asks for an insertion point and draws valuetext there through Util.DrawText2. It uses
        /// the height, color, style and layer strings in dbconn, with angle 0, "1.0" and "RIGHT". A
        /// cancelled point returns without drawing, and the calling loop carries on to its next
        /// prompt.
        /// </summary>
        void Insert_text_Point(Document doc_, string prompt, string valuetext)
        {
            Database arxDataBase = doc_.Database;
            Editor arxEditor = doc_.Editor;

            PromptPointOptions ppo = new PromptPointOptions(prompt);
            ppo.AllowNone = false;
            PromptPointResult ppr = arxEditor.GetPoint(ppo);
            // AllowNone is false, so an empty Enter does not return OK and this method returns
            // without drawing.
            if (ppr.Status != PromptStatus.OK) return;
            Point3d points = ppr.Value;

            using (Transaction acTrans = arxDataBase.TransactionManager.StartTransaction())
            {
                // The height string is the one Get_Text stored with Height.ToString(), so "2.5" is
                // converted back to 2.5.
                Util.DrawText2(doc_, arxDataBase, acTrans, points.X, points.Y, valuetext,Convert.ToDouble(dbconn.TEXTHEIGHT),0,
                dbconn.TEXTCOLOR, dbconn.TEXTSTYLE, dbconn.TEXTLAYER, "1.0", "RIGHT", true);
            }
        }

        /// <summary>
        /// Lets the user pick one entity and returns its text when it is TEXT or MTEXT, or ""
        /// otherwise or on cancel. As a side effect it stores the entity's height, color index,
        /// style name and layer in the dbconn fields that later text drawing reads.
        /// </summary>
        string Get_Text(Document doc_, string prompt)
        {
            Document doc = doc_;
            Database db = doc_.Database;
            Editor ed = doc_.Editor;

            string outtext = "";

            // The document lock and the transaction cover the prompt and the read, so the picked
            // entity is opened in the same transaction. The commit is reached only after a text
            // has been read.
            using (doc.LockDocument())
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                Utils.SetFocusToDwgView();

                // ask the user to select a TEXT object

                PromptEntityOptions peo = new PromptEntityOptions("\n" + prompt);

                peo.SetRejectMessage("Objet non valide.");

                PromptEntityResult per = ed.GetEntity(peo);
                // A cancelled or failed pick returns "" before any dbconn field is touched, so the
                // previous text settings remain.
                if (per.Status != PromptStatus.OK) return "";

                // Get the entity ObjectId

                ObjectId textId = per.ObjectId;

                // The class is checked by its DXF name before the object is opened, so the casts
                // to DBText and MText below always match the object.
                if (textId.ObjectClass.DxfName == "TEXT")// dbObj is TEXT OR MTEXT
                {
                    // Open the entity for read
                    DBText dbEnt = (DBText)tr.GetObject(textId, OpenMode.ForRead);

                    ed.WriteMessage("\nText = {0} ({1})",
                            dbEnt.TextString, dbEnt.Position
                            );
                    // TextString is returned raw, so units or labels around the number stay in,
                    // and the caller's regex removes them.
                    outtext = dbEnt.TextString;

                    dbconn.TEXTHEIGHT = dbEnt.Height.ToString() ?? "";
                    dbconn.TEXTCOLOR = dbEnt.ColorIndex.ToString() ?? "";
                    dbconn.TEXTSTYLE = dbEnt.TextStyleName;
                    dbconn.TEXTLAYER = dbEnt.Layer;
                }
                else if (textId.ObjectClass.DxfName == "MTEXT")// dbObj is TEXT OR MTEXT
                {
                    // Only Text and the style properties are read from this MText.
                    MText dbEnt2 = (MText)tr.GetObject(textId, OpenMode.ForWrite);

                    ed.WriteMessage("\nText = {0} ({1})",
                            dbEnt2.Text, dbEnt2.Location
                            );
                    
                    // Text gives the contents without format codes, so the callers' regex sees the
                    // visible characters rather than the codes.
                    outtext = dbEnt2.Text;

                    dbconn.TEXTHEIGHT = dbEnt2.Height.ToString() ?? "";
                    dbconn.TEXTCOLOR = dbEnt2.ColorIndex.ToString() ?? "";
                    dbconn.TEXTSTYLE = dbEnt2.TextStyleName;
                    dbconn.TEXTLAYER = dbEnt2.Layer;
                }
                else return outtext;

                tr.Commit();
            }

            return outtext;
        }

        /// <summary>
        /// Prompts for a non-negative integer with defv offered as the default. Zero is accepted,
        /// which gives whole-number output when the result is formatted with it.
        /// </summary>
        int Get_Int(Document doc_, string prompt, int defv)
        {
            Document doc = doc_;
            Database db = doc_.Database;
            Editor ed = doc_.Editor;

            int outint = 0;

            PromptIntegerOptions entOpts;
            PromptIntegerResult entRes;

            using (doc.LockDocument())
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                Utils.SetFocusToDwgView();

                PromptIntegerOptions pio = new PromptIntegerOptions(prompt);
                entOpts = new PromptIntegerOptions(prompt);
                entOpts.AllowNegative = false;
                entOpts.AllowZero = true;
                entOpts.DefaultValue = defv;
                // With UseDefaultValue set, an empty Enter accepts defv instead of asking again.
                entOpts.UseDefaultValue = true;

                entRes = ed.GetInteger(entOpts);
                // A cancel keeps the default, so the saved setting isn't replaced by 0.
                outint = entRes.Status == PromptStatus.OK ? entRes.Value : defv;
            }

            return outint;
        }

        /// <summary>
        /// Flattens selected entities to Z 0. 3D polyline vertices and line end points are
        /// rewritten; other entities are moved down by the Z of the low corner of their bounding
        /// box. Each entity is handled in its own try, so one that throws is passed over.
        /// </summary>
        public void ele_zeo()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor ed = acDoc.Editor;

            PromptSelectionResult selRes;

            List<string> listout = new List<string>();
            List<Entity> listLine = new List<Entity>();

            try
            {
                PromptSelectionOptions pso = new PromptSelectionOptions();
                pso.MessageForAdding = "\nSelect Entity Z0: ";
                pso.PrepareOptionalDetails = true;
                pso.MessageForRemoval = "\nRemove Objects: ";
                selRes = ed.GetSelection(pso);

                // A cancelled selection returns before any transaction is started.
                if (selRes.Status != PromptStatus.OK) return;
                SelectionSet acSSet = selRes.Value;

                listout.Clear();
                if (selRes.Status == PromptStatus.OK)
                {
                    int Count = selRes.Value.GetObjectIds().Count();

                    using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                    {
                        foreach (ObjectId asObj in selRes.Value.GetObjectIds())
                        {
                            // Every selected object is opened for write so that whichever branch
                            // applies can change it.
                            Entity ent = acTrans.GetObject(asObj, OpenMode.ForWrite) as Entity;
                            listLine.Add(ent);

                            try
                            {
                                Polyline3d curS = ent as Polyline3d;
                                Line lineS = ent as Line;

                                if (curS != null)
                                {
                                    try
                                    {
                                        // The 3D polyline enumerates its vertex ObjectIds, and
                                        // each vertex is opened separately below.
                                        ObjectId[] arrverts = curS.Cast<ObjectId>().ToArray();
                                        Point3d PT1;
                                        Point3d PT2;

                                        for (int i = 0; i < arrverts.Length; i++)
                                        {
                                            PolylineVertex3d vert = (PolylineVertex3d)acTrans.GetObject(arrverts[i], OpenMode.ForWrite);

                                            PT1 = new Point3d(vert.Position.X, vert.Position.Y, vert.Position.Z);
                                            PT2 = new Point3d(vert.Position.X, vert.Position.Y, 0);

                                            double fdis = 0.000001;

                                            // PT1 is the vertex's own position, so its distance is
                                            // 0. Every vertex therefore gets PT2, the same X and Y
                                            // with Z 0.
                                            if (vert.Position.DistanceTo(PT1) < fdis)
                                            {
                                                vert.Position = PT2;
                                            }
                                        }
                                    }
                                    catch (System.Exception ex)
                                    {
                                    }
                                }
                                else if (lineS != null)
                                {
                                    try
                                    {
                                        Point3d PT1 = new Point3d(lineS.StartPoint.X, lineS.StartPoint.Y, 0);
                                        Point3d PT2 = new Point3d(lineS.EndPoint.X, lineS.EndPoint.Y, 0);

                                        // Only lines with an end off Z 0 are rewritten. For
                                        // example, a line from (0,0,4) to (10,0,0) becomes (0,0,0)
                                        // to (10,0,0).
                                        if (lineS.StartPoint.Z != 0 || lineS.EndPoint.Z != 0)
                                        {
                                            lineS.StartPoint = PT1;
                                            lineS.EndPoint = PT2;
                                        }
                                    }
                                    catch (System.Exception ex)
                                    {
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        // For other entities, ptx, pty and ptz hold the low corner
                                        // of the bounding box. The move runs from the origin by
                                        // PT2 minus that corner, which is (0, 0, -minZ).
                                        // Bounds.Value throws for an entity without bounds, and
                                        // the catch below skips it.
                                        Point3d PT1 = new Point3d(ent.Bounds.Value.MinPoint.X, ent.Bounds.Value.MinPoint.Y, ent.Bounds.Value.MinPoint.Z);
                                        Point3d PT2 = new Point3d(ent.Bounds.Value.MinPoint.X, ent.Bounds.Value.MinPoint.Y, 0);

                                        double ptx = 0, pty = 0, ptz = 0;
                                        ptx = PT1.X;
                                        pty = PT1.Y;
                                        ptz = PT1.Z;

                                        double ptx2 = 0, pty2 = 0, ptz2 = 0;

                                        // A box spanning Z 3 to 7 moves down by 3 to span 0 to 4,
                                        // so the entity keeps its height. A box with min 0 and max
                                        // 5 passes the test but gets the vector (0,0,0) and stays
                                        // put.
                                        if (ent.Bounds.Value.MinPoint.Z != 0 ||
                                            ent.Bounds.Value.MaxPoint.Z != 0)
                                        {
                                            Point3d fromPoint = new Point3d(ptx2, pty2, ptz2);
                                            Vector3d vt1 = fromPoint.GetVectorTo(new Point3d(
                                                ptx2 + PT2.X - ptx, pty2 + PT2.Y - pty, (ptz2 + PT2.Z - ptz)));
                                            ent.TransformBy(Matrix3d.Displacement(vt1));
                                        }
                                    }
                                    catch (System.Exception ex)
                                    {
                                    }
                                }

                            }
                            catch (System.Exception ex) { }
                        }
                        // An entity that throws is passed over, and the others' changes are still
                        // committed.
                        acTrans.Commit();
                    }
                }
                else
                {
                    ed.WriteMessage("\nDid not find entities");
                    Util.InfoMsg("error", "자료 없음!");
                }
            }
            catch (System.Exception ex)
            {
                ed.WriteMessage("\nDid not find entities");
                Util.InfoMsg("error", "자료 없음!");
            }
        }

        /// <summary>
        /// Asks for a selection and two points, the second drawn with a rubber band from the first.
        /// It then calls Util.draw_eq_inline for each Line in the selection with both points. Other
        /// entity types are skipped, and everything runs in one transaction committed after the
        /// loop.
        /// </summary>
        public void proc_br()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor ed = acDoc.Editor;

            PromptSelectionOptions pso = new PromptSelectionOptions();

            pso.MessageForAdding = "\nSelect Entity  BR: ";
            pso.PrepareOptionalDetails = true;
            pso.MessageForRemoval = "\nRemove Objects: ";
            PromptSelectionResult selRes = ed.GetSelection(pso);

            // Cancelling the selection or either point prompt returns before any transaction is
            // opened.
            if (selRes.Status != PromptStatus.OK) return;

            PromptPointOptions promitP = new PromptPointOptions("\n point 1: ");

            PromptPointResult selOut = ed.GetPoint(promitP);
            if (selOut.Status != PromptStatus.OK) return;

            Point3d p1 = selOut.Value;
            promitP = new PromptPointOptions("\n point 2: ");
            promitP.BasePoint = p1;
            promitP.UseBasePoint = true;
            selOut = ed.GetPoint(promitP);

            if (selOut.Status != PromptStatus.OK) return;
            Point3d p2 = selOut.Value;


            if (selRes.Status == PromptStatus.OK)
            {
                using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                {
                    foreach (ObjectId asObj in selRes.Value.GetObjectIds())
                    {
                        // Opening for read with "as Line" gives null for other types, and that
                        // null is the filter.
                        Line ShapeLine = acTrans.GetObject(asObj, OpenMode.ForRead) as Line;

                        if (ShapeLine != null)
                        {
                            Util.draw_eq_inline(acCurDb, acTrans, ShapeLine, p1, p2, false);
                        }
                    }
                    acTrans.Commit();
                }
            }
        }



        /// <summary>
        /// Merges pairs of selected lines. It pairs them, draws one new line spanning each pair,
        /// then erases both originals in a second transaction and regenerates the display. Line2[k]
        /// and Line3[k] are always added together, so the two lists keep the same length and index
        /// one pair each.
        /// </summary>
        public void proc_jl()
        {
            List<int> LineList = new List<int>();
            List<Line> Line1 = new List<Line>();
            List<Line> Line2 = new List<Line>();
            List<Line> Line3 = new List<Line>();

            Line1.Clear();
            Line2.Clear();
            Line3.Clear();

            Database acCurDb = Application.DocumentManager.MdiActiveDocument.Database;
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;


            PromptSelectionOptions pso = new PromptSelectionOptions();

            pso.MessageForAdding = "\nSelect Entity  Join Line: ";
            pso.PrepareOptionalDetails = true;
            pso.MessageForRemoval = "\nRemove Objects: ";
            PromptSelectionResult selRes = ed.GetSelection(pso);

            if (selRes.Status != PromptStatus.OK) return;

            if (selRes.Status == PromptStatus.OK)
            {
                try
                {
                    using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                    {
                        foreach (ObjectId asObj in selRes.Value.GetObjectIds())
                        {
                            // Only Line entities are collected; everything else in the selection
                            // is left alone.
                            Line ShapeLine1 = acTrans.GetObject(asObj, OpenMode.ForRead) as Line;
                            if (ShapeLine1 != null)
                            {
                                Line1.Add(ShapeLine1);
                            }
                        }

                        double minL = 100000;
                        double distance = 0;
                        double distance2 = 0;

                        int selecti = 0; int selectj = 0;

                        Point3d fpoint = new Point3d(0, 0, 0);
                        Point3d spoint = new Point3d(0, 0, 0);

                        for (int i = 0; i < Line1.Count; i++)
                        {
                            // minL and the chosen pair are reset for each i, so every line pairs with
                            // at most one later line, the one with the smallest gap. A line already
                            // picked by an earlier line is passed over.
                            if (Line3.Contains(Line1[i])) continue;
                            minL = 1000000;
                            selecti = -1;
                            selectj = -1;
                            for (int j = i + 1; j < Line1.Count; j++)
                            {
                                if (Line3.Contains(Line1[j])) continue;
                                distance = Util.GetDistance_Line(Line1[i], Line1[j], ref fpoint, ref spoint);
                                distance2 = Util.GetDistance_Line_Max(Line1[i], Line1[j], ref fpoint, ref spoint);
                                // A pair matches when the two lengths plus the GetDistance_Line
                                // value fall within 1 drawing unit of the GetDistance_Line_Max
                                // value. For example, lengths 10 and 5 with values 2 and 17 give
                                // |10+5+2-17| = 0, a match.
                                if (Math.Abs(Line1[i].Length + Line1[j].Length + distance - distance2) < 1)
                                {
                                    // Among matches, the smallest GetDistance_Line value wins. The
                                    // comparison is strict, so on a tie the lower j is kept.
                                    if (minL > distance)
                                    {
                                        minL = distance;
                                        selecti = i;
                                        selectj = j;
                                    }
                                }
                            }
                            if (selecti >= 0 && selectj >= 0)
                            {
                                Line2.Add(Line1[selecti]);
                                Line3.Add(Line1[selectj]);
                            }
                        }

                        Point3d pr1 = new Point3d(0, 0, 0);
                        Point3d pr2 = new Point3d(0, 0, 0);

                        for (int i = 0; i < Line2.Count; i++)
                        {
                            // The call fills pr1 and pr2, which become the two ends of the new
                            // line.
                            distance = Util.GetDistance_Line_Max(Line2[i], Line3[i], ref pr1, ref pr2);

                            // Layer and linetype come from the first line of the pair. Color -1 is
                            // passed when its color is ByLayer, and its color index otherwise.
                            if (Line2[i].Color.IsByLayer == true)
                            {
                                Util.Draw_LineDo(pr1, pr2, Line2[i].Layer, Line2[i].Linetype, -1);
                            }
                            else
                            {
                                Util.Draw_LineDo(pr1, pr2, Line2[i].Layer, Line2[i].Linetype, Line2[i].Color.ColorIndex);
                            }
                        }
                        // The Line objects are read while this transaction stays open, through the
                        // pairing and the drawing of the joined lines.
                        acTrans.Commit();
                    }

                    // Erasing uses a fresh transaction. The Line objects from the first one supply
                    // only their ObjectId and are reopened here for write.
                    using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                    {
                        for (int i = 0; i < Line2.Count; i++)
                        {
                            Entity ent = Line2[i];

                            if (ent != null)
                            {
                                Entity ShapeLine2 = acTrans.GetObject(ent.ObjectId, OpenMode.ForWrite) as Entity;
                                ShapeLine2.Erase();
                            }
                        }
                        for (int i = 0; i < Line3.Count; i++)
                        {
                            Entity ent = Line3[i];

                            if (ent != null)
                            {
                                Entity ShapeLine3 = acTrans.GetObject(ent.ObjectId, OpenMode.ForWrite) as Entity;
                                ShapeLine3.Erase();
                            }
                        }
                        acTrans.Commit();
                    }
                    // Regen refreshes the display after the erasures.
                    ed.Regen();

                }
                catch (System.Exception ex)
                {
                    // Any exception is reported with its message. If it comes from the erase
                    // transaction, that transaction is not committed, while the first one has
                    // already been committed.
                    Util.InfoMsg("proc_bu:", ex.Message.ToString());
                }
            }
        }

        /// <summary>
        /// Replaces every selected Arc with a Circle of the same center, radius, layer, linetype
        /// and color, passing -1 for ByLayer, then erases the arc. Other entity types are left
        /// unchanged.
        /// </summary>
        public void proc_jc()
        {
            Database acCurDb = Application.DocumentManager.MdiActiveDocument.Database;
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;


            PromptSelectionOptions pso = new PromptSelectionOptions();

            pso.MessageForAdding = "\nSelect Entity  Join Circle: ";
            pso.PrepareOptionalDetails = true;
            pso.MessageForRemoval = "\nRemove Objects: ";
            PromptSelectionResult selRes = ed.GetSelection(pso);

            if (selRes.Status != PromptStatus.OK) return;

            if (selRes.Status == PromptStatus.OK)
            {
                try
                {
                    using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                    {
                        foreach (ObjectId asObj in selRes.Value.GetObjectIds())
                        {
                            // Opened for write because the arc is erased right after its circle is
                            // drawn.
                            Arc ShapeLine1 = acTrans.GetObject(asObj, OpenMode.ForWrite) as Arc;

                            if (ShapeLine1 != null)
                            {
                                if (ShapeLine1.Color.IsByLayer == true)
                                {
                                    Util.Draw_CircleDo(ShapeLine1.Center.X, ShapeLine1.Center.Y, ShapeLine1.Radius,
                                        ShapeLine1.Layer, ShapeLine1.Linetype, -1);
                                }
                                else
                                {
                                    Util.Draw_CircleDo(ShapeLine1.Center.X, ShapeLine1.Center.Y, ShapeLine1.Radius,
                                       ShapeLine1.Layer, ShapeLine1.Linetype, ShapeLine1.Color.ColorIndex);
                                }

                                ShapeLine1.Erase();
                            }

                        }
                        // All erasures share this one transaction; an exception before this commit
                        // goes to the catch, and the transaction is disposed without committing.
                        acTrans.Commit();
                    }
                }                     
                catch (System.Exception ex)
                {
                    Util.InfoMsg("proc_bu:", ex.Message.ToString());
                }
            }
        }



        /// <summary>
        /// Sets the text style of all selected TEXT and MTEXT entities. The style is taken from a
        /// picked text. If that pick is cancelled, a WUtil option form called with "TCS" supplies a
        /// style name instead.
        /// </summary>
        public void proc_cs()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;


            PromptSelectionOptions pso = new PromptSelectionOptions();

             pso.MessageForAdding = "\n선택문자스타일 변경 TCS : ";
            pso.PrepareOptionalDetails = true;
            pso.MessageForRemoval = "\nRemove Objects: ";
            PromptSelectionResult selRes = ed.GetSelection(pso);

            if (selRes.Status != PromptStatus.OK) return;


            string StyleVal = "";

            PromptEntityOptions peo = new PromptEntityOptions("\n 바꾸고 싶은 문자스타일 선택");

            peo.SetRejectMessage("Objet non valide.");

            PromptEntityResult selOut = ed.GetEntity(peo);
            if (selOut.Status != PromptStatus.OK)
            {
                string eparam = "";
                if (WUtil.Call_FormOption("Entity New  ", "TCS", ref eparam) == System.Windows.Forms.DialogResult.OK)
                {

                    // The form replies with "TCS=<name>", so "TCS=Standard" splits into "TCS" and
                    // "Standard". An empty name ends the command, and so does a reply without the
                    // TCS key, because StyleVal then stays empty.
                    string[] words = eparam.Split(new[] { "=" }, StringSplitOptions.None);
                    if (words[0].Equals("TCS"))
                    {
                        StyleVal = words[1];
                    }
                    if (StyleVal.Length < 1)
                    {
                        return;
                    }
                }
                else return;
            }
            
            if (selRes.Status == PromptStatus.OK)
            {
                try
                {
                    using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                    {
                        // StyleVal is still empty only when the entity pick succeeded, so the
                        // style name is read from the picked DBText or MText.
                        if (StyleVal.Length < 1)
                        {
                            ObjectId textStyle1_ = selOut.ObjectId;

                            Entity textStyle = acTrans.GetObject(textStyle1_, OpenMode.ForRead) as Entity;
                            DBText curEntTT = textStyle as DBText;

                            if (curEntTT != null)
                            {
                                StyleVal = curEntTT.TextStyleName;
                            }

                            MText curEntMT1 = textStyle as MText;
                            if (curEntMT1 != null)
                            {
                                StyleVal = curEntMT1.TextStyleName;
                            }
                        }
                        foreach (ObjectId asObj in  selRes.Value.GetObjectIds())
                        {
                            Entity ShapeLine1 = acTrans.GetObject(asObj, OpenMode.ForWrite) as Entity;

                            // The style table is opened on each pass, and its name indexer turns
                            // StyleVal into the ObjectId that is assigned to each text.
                            TextStyleTable curTextStyle = (TextStyleTable)acTrans.GetObject(acDoc.Database.TextStyleTableId, OpenMode.ForWrite);

                            DBText curEntT = ShapeLine1 as DBText;

                            if (curEntT != null)
                            {
                                curEntT.TextStyleId = curTextStyle[StyleVal];
                            }

                            MText curEntM = ShapeLine1 as MText;
                            if (curEntM != null)
                            {
                                curEntM.TextStyleId = curTextStyle[StyleVal];
                            }

                        }
                        acTrans.Commit();
                    }
                }
                catch (System.Exception ex)
                {
                    Util.InfoMsg("proc_bu:", ex.Message.ToString());
                }
            }
        }

        /// <summary>
        /// Replaces a substring in every selected TEXT and MTEXT entity. The "CT" option form
        /// supplies both strings as "CT=old;new", and a cancelled form or a different key ends the
        /// command without changes.
        /// </summary>
        public void proc_ct()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;


            PromptSelectionOptions pso = new PromptSelectionOptions();

            pso.MessageForAdding = "\n선택문자일괄 변경 TCT : ";
            pso.PrepareOptionalDetails = true;
            pso.MessageForRemoval = "\nRemove Objects: ";
            PromptSelectionResult selRes = ed.GetSelection(pso);

            if (selRes.Status != PromptStatus.OK) return;

            string eparam = "";
            if (WUtil.Call_FormOption("Entity New  ", "CT", ref eparam) == System.Windows.Forms.DialogResult.OK)
            {

                string[] words = eparam.Split(new[] { "=" }, StringSplitOptions.None);
                if (words[0].Equals("CT"))
                {
                    // Trim applies to the whole "old;new" pair, so "CT= A-;B- " yields ctx1 "A-"
                    // and ctx2 "B-", and "A-101" becomes "B-101".
                    string[] words2 = words[1].Trim().Split(new[] { ";" }, StringSplitOptions.None);
                    string ctx1 = words2[0];
                    string ctx2 = words2[1];

                    if (selRes.Status == PromptStatus.OK)
                    {
                        try
                        {
                            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                            {
                                foreach (ObjectId asObj in selRes.Value.GetObjectIds())
                                {
                                    Entity ShapeLine1 = acTrans.GetObject(asObj, OpenMode.ForWrite) as Entity;

                                    TextStyleTable curTextStyle = (TextStyleTable)acTrans.GetObject(acDoc.Database.TextStyleTableId, OpenMode.ForWrite);

                                    DBText curEntT = ShapeLine1 as DBText;

                                    if (curEntT != null)
                                    {
                                        string orgct1 = curEntT.TextString;
                                        if(curEntT.TextString.Contains(ctx1))
                                        {
                                            // string.Replace swaps every occurrence, not only the
                                            // first, so "A-A-1" becomes "B-B-1". An empty ctx1
                                            // makes Replace throw, and that lands in the catch
                                            // below.
                                            string ctClear = orgct1.Replace(ctx1, ctx2);
                                            curEntT.TextString = ctClear;
                                        }
                                    }

                                    MText curEntM = ShapeLine1 as MText;
                                    if (curEntM != null)
                                    {
                                        string orgcc = curEntM.Text;
                                        // The match and replacement use the unformatted Text, and
                                        // the result is written to Contents, so the new MText
                                        // holds that plain string.
                                        if (curEntM.Text.Contains(ctx1))
                                        {
                                            string ctClear = orgcc.Replace(ctx1, ctx2);
                                            curEntM.Contents = ctClear;
                                        }
                                    }

                                }
                                acTrans.Commit();
                            }
                        }
                        catch (System.Exception ex)
                        {
                            Util.InfoMsg("proc_bu:", ex.Message.ToString());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads scale from the FormDDS keys of optutil.ini, with "100" and "A1" passed as
        /// defaults. A3 halves the scale, so 100 becomes 50 with A3 and stays 100 with A1.
        /// </summary>
        public void set_paper()
        {
            scale = Util.ConvDou(Util.read_ini("FormDDS", "dds_sacle", "100", 132, dbconn.ExePath + "optutil.ini").ToString());

            string papertemp = Util.read_ini("FormDDS", "dds_paper", "A1", 132, dbconn.ExePath + "optutil.ini").ToString();

            if (papertemp.Equals("A3")) scale = scale / 2;

        }

        /// <summary>
        /// Writes area labels for picked shapes. After set_paper, one "APY" form supplies six
        /// settings, then each loop pass picks an entity and a point and draws up to two labels.
        /// The loop ends when either pick is cancelled.
        /// </summary>
        public void proc_apy()
        {
            set_paper();
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;

            PromptSelectionResult selRes;


            string eparam = "";
            if (WUtil.Call_FormOption("Entity New  ", "APY", ref eparam) == System.Windows.Forms.DialogResult.OK)
            {
                string[] words = eparam.Split(new[] { "=" }, StringSplitOptions.None);
                if (words[0].Equals("APY"))
                {
                    // st1 turns on the first label ("1"), st2 sets its decimals ("0" to "6") and
                    // st3 is its suffix; st4 to st6 do the same for the second label. For example,
                    // "1;2;m2;1;1;x" gives two decimals plus "m2", then one decimal plus "x".
                    string[] words2 = words[1].Trim().Split(new[] { ";" }, StringSplitOptions.None);
                    string st1 = words2[0];
                    string st2 = words2[1];
                    string st3 = words2[2];
                    string st4 = words2[3];
                    string st5 = words2[4];
                    string st6 = words2[5];

                    while (true)
                    {
                        PromptEntityOptions peo = new PromptEntityOptions("\n선택면적산정 선택 하세요.: ");
                        peo.SetRejectMessage("\nSelect only APY");
                        PromptEntityResult selOut = ed.GetEntity(peo);

                        if (selOut.Status != PromptStatus.OK) return;

                        PromptPointOptions ppo = new PromptPointOptions("\n출력할 위치를 클릭: ");

                        ppo.AllowNone = false;
                        PromptPointResult PPRes = ed.GetPoint(ppo);
                        if (PPRes.Status != PromptStatus.OK) return;
                        Point3d pt1 = PPRes.Value;


                        try
                        {
                            // area1 is declared outside both transactions so the second label
                            // block can reuse it. It stays 0 for entity types other than the five
                            // checked below, and a 0 area draws no label.
                            double area1 = 0;
                            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                            {
                                ObjectId asObj = selOut.ObjectId;
                                Entity ent = acTrans.GetObject(asObj, OpenMode.ForWrite) as Entity;

                                TextStyleTable curTextStyle = (TextStyleTable)acTrans.GetObject(acDoc.Database.TextStyleTableId, OpenMode.ForWrite);

                                Polyline curEntT = ent as Polyline;

                                if (curEntT != null)
                                {
                                    area1 = curEntT.Area;
                                }
                                Polyline2d curEntT2 = ent as Polyline2d;
                                if (curEntT2 != null)
                                {
                                    area1 = curEntT2.Area;
                                }
                                Polyline3d curEntT3 = ent as Polyline3d;
                                if(curEntT3 != null)
                                {
                                    area1 = curEntT3.Area;
                                }
                                Circle curEntT4 = ent as Circle;
                                if (curEntT4 != null)
                                {
                                    area1 = curEntT4.Area;
                                }
                                Arc curEntT5 = ent as Arc;
                                if (curEntT5 != null)
                                {
                                    area1 = curEntT5.Area;
                                }


                                if (st1.Equals("1") && Convert.ToDouble(area1) != 0)
                                {

                                    string outt = "";
                                    // The area is divided by 1,000,000, so 25,000,000 gives 25,
                                    // and st2 "2" gives "25.00" followed by st3. A st2 outside "0"
                                    // to "6" leaves only the suffix.
                                    double eve = Convert.ToDouble(area1) / Convert.ToDouble(1000000);
                                    if (st2.Equals("0")) outt = String.Format("{0:F0}", eve);
                                    if (st2.Equals("1")) outt = String.Format("{0:F1}", eve);
                                    if (st2.Equals("2")) outt = String.Format("{0:F2}", eve);
                                    if (st2.Equals("3")) outt = String.Format("{0:F3}", eve);
                                    if (st2.Equals("4")) outt = String.Format("{0:F4}", eve);
                                    if (st2.Equals("5")) outt = String.Format("{0:F5}", eve);
                                    if (st2.Equals("6")) outt = String.Format("{0:F6}", eve);
                                    outt += st3;
                                    // Drawn at the picked point on layer "AREA", 3 × scale high,
                                    // with empty color and style strings.
                                    Util.DrawText2(acDoc, acCurDb, acTrans, pt1.X, pt1.Y, outt, 3 * scale,
                                        0, "", "", "AREA", "1.0", "RIGHT", true);
                                }

                            }
                            using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                            {
                                if (st4.Equals("1") && Convert.ToDouble(area1) != 0)
                                {
                                    string outt = "";
                                    // The same area is divided further by 3.305785, so 25 becomes
                                    // about 7.5625, shown as "7.56" with st5 "2" and placed 5 ×
                                    // scale below the first label.
                                    double eve = Convert.ToDouble(area1) / Convert.ToDouble(1000000) / 3.305785;
                                    if (st5.Equals("0")) outt = String.Format("{0:F0}", eve);
                                    if (st5.Equals("1")) outt = String.Format("{0:F1}", eve);
                                    if (st5.Equals("2")) outt = String.Format("{0:F2}", eve);
                                    if (st5.Equals("3")) outt = String.Format("{0:F3}", eve);
                                    if (st5.Equals("4")) outt = String.Format("{0:F4}", eve);
                                    if (st5.Equals("5")) outt = String.Format("{0:F5}", eve);
                                    if (st5.Equals("6")) outt = String.Format("{0:F6}", eve);
                                    outt += st6;
                                    Util.DrawText2(acDoc, acCurDb, acTrans, pt1.X, pt1.Y - 5 * scale, outt, 3 * scale,
                                        0, "", "", "AREA", "1.0", "RIGHT", true);

                                }
                            }

                        }

                        catch (System.Exception ex)
                        {
                            Util.InfoMsg("proc_bu:", ex.Message.ToString());
                        }
                    }
                
                }
            }
            
        }

        /// <summary>
        /// Prompts for a selection, and the result is not read afterwards.
        /// </summary>
        public void proc_by()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;

            PromptSelectionOptions pso = new PromptSelectionOptions();

            pso.MessageForAdding = "\nSelect Entity  ByLayer: ";
            pso.PrepareOptionalDetails = true;
            pso.MessageForRemoval = "\nRemove Objects: ";
            PromptSelectionResult selRes = ed.GetSelection(pso);
        }

        public void proc_t231(string T1)
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;

           

            PromptSelectionOptions pso = new PromptSelectionOptions();
            pso.MessageForAdding = "\nText Justify Change : Middle left: ";
            pso.PrepareOptionalDetails = true;
            pso.MessageForRemoval = "\nRemove Objects: ";
            PromptSelectionResult selRes = ed.GetSelection(pso);

            // A cancelled selection returns before any command string is queued.
            if (selRes.Status != PromptStatus.OK) return;

            string st = "";
            string t1 = "MiddleLeft";

            // The selection made above is handed over as the previous selection set. JUSTIFYTEXT
            // is sent as a command string and runs after this method returns. t1 is fixed at
            // MiddleLeft whatever T1 holds.
            st = "(command \"-JUSTIFYTEXT\" \"_P\" \"\" \"" + t1 + "\")(princ) ";  

            acDoc.SendStringToExecute(st, false, false, false);
        }

        public void proc_t21(string T1)
        {

        }
        /// <summary>
        /// Changes the justification of selected TEXT and MTEXT by tag: "T1" gives MiddleLeft, "T2"
        /// BaseAlign and "T3" MiddleRight. Any other tag leaves the texts unchanged, but the
        /// transaction is still committed.
        /// </summary>
        public void proc_t1(string tag)
        {
            List<Point3d> listF1 = new List<Point3d>();
            List<DBText> listD1 = new List<DBText>();

            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;


            PromptSelectionOptions pso = new PromptSelectionOptions();

            pso.MessageForAdding = "\nSelect Entity  T1 : ";
            pso.PrepareOptionalDetails = true;
            pso.MessageForRemoval = "\nRemove Objects: ";
            PromptSelectionResult selRes = ed.GetSelection(pso);

            if (selRes.Status != PromptStatus.OK) return;

            if (selRes.Status == PromptStatus.OK)
            {
                try
                {
                    listF1.Clear();
                    listD1.Clear();

                    using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                    {

                        foreach (ObjectId asObj in selRes.Value.GetObjectIds())
                        {
                            Entity ent2 = acTrans.GetObject(asObj, OpenMode.ForWrite) as Entity;

                            DBText curR = ent2 as DBText;

                            if (curR != null)
                            {
                                listF1.Add(curR.Position);
                                listD1.Add(curR);

                                if (tag.Equals("T1"))
                                {
                                    curR.Justify = AttachmentPoint.MiddleLeft;
                                    // The alignment point is set to the current Position, so the
                                    // text is anchored at its old insertion point under the new
                                    // justification.
                                    curR.AlignmentPoint = curR.Position;
                                }
                                if (tag.Equals("T2"))
                                {
                                    curR.Justify = AttachmentPoint.BaseAlign;
                                    curR.AlignmentPoint = curR.Position;
                                }
                                if (tag.Equals("T3"))
                                {
                                    // Texts that are already MiddleRight are skipped, so running
                                    // T3 again does not reset their alignment point to Position.
                                    if(!curR.Justify.Equals(AttachmentPoint.MiddleRight))
                                    {
                                        curR.Justify = AttachmentPoint.MiddleRight;
                                        curR.AlignmentPoint = curR.Position;
                                    }
                                }

                            }

                            MText curM = ent2 as MText;
                            if (curM != null)
                            {
                                if (tag.Equals("T1"))
                                {
                                    // MText changes only its attachment; its Location keeps its
                                    // value.
                                    curM.Attachment = AttachmentPoint.MiddleLeft;
                                }
                                if (tag.Equals("T2"))
                                {
                                    curM.Attachment = AttachmentPoint.BaseAlign;
                                }
                                if (tag.Equals("T3"))
                                {
                                    curM.Attachment = AttachmentPoint.MiddleRight;
                                }
                            }

                        }
                        acTrans.Commit();
                    }


                }
                catch (System.Exception ex)
                {
                    Util.InfoMsg("proc_bu:", ex.Message.ToString());
                }
            }
        }

        /// <summary>
        /// Queues a LISP load of a fixed file path. The C# literal's doubled backslashes reach LISP
        /// as "\\", which LISP reads as one backslash. The load runs after this method returns, and
        /// the last argument turns echo on.
        /// </summary>
        public void proc_appload()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;

            acDoc.SendStringToExecute("(load \"C:\\\\fendania\\\\BinA\\\\sasacgs.lsp\") ", false, false, true);
        }

        /// <summary>
        /// Same area labelling as proc_apy, but scale comes from the LTSCALE system variable rather
        /// than optutil.ini. With LTSCALE 50 the labels are 150 high and 250 apart.
        /// </summary>
        public void proc_vud222()
    {
        scale = (double)Application.GetSystemVariable("LTSCALE");

        Document acDoc = Application.DocumentManager.MdiActiveDocument;
        Database acCurDb = acDoc.Database;
        Editor ed = Application.DocumentManager.MdiActiveDocument.Editor;

        string eparam = "";
        // The same "APY" option form and six-field reply are used as in proc_apy, so both commands
        // read one shared layout.
        if (WUtil.Call_FormOption("Entity New  ", "APY", ref eparam) == System.Windows.Forms.DialogResult.OK)
        {
            string[] words = eparam.Split(new[] { "=" }, StringSplitOptions.None);
            if (words[0].Equals("APY"))
            {
                string[] words2 = words[1].Trim().Split(new[] { ";" }, StringSplitOptions.None);
                string st1 = words2[0];
                string st2 = words2[1];
                string st3 = words2[2];
                string st4 = words2[3];
                string st5 = words2[4];
                string st6 = words2[5];

                while (true)
                {
                    PromptEntityOptions peo = new PromptEntityOptions("\n선택면적산정 선택 하세요.: ");
                    peo.SetRejectMessage("\nSelect only APY");
                    PromptEntityResult selOut = ed.GetEntity(peo);

                    if (selOut.Status != PromptStatus.OK) return;

                    PromptPointOptions ppo = new PromptPointOptions("\n출력할 위치를 클릭: ");

                    ppo.AllowNone = false;
                    PromptPointResult PPRes = ed.GetPoint(ppo);
                    if (PPRes.Status != PromptStatus.OK) return;
                    Point3d pt1 = PPRes.Value;


                    try
                    {
                        double area1 = 0;
                        using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                        {
                            ObjectId asObj = selOut.ObjectId;
                            Entity ent = acTrans.GetObject(asObj, OpenMode.ForWrite) as Entity;

                            TextStyleTable curTextStyle = (TextStyleTable)acTrans.GetObject(acDoc.Database.TextStyleTableId, OpenMode.ForWrite);

                            Polyline curEntT = ent as Polyline;

                            if (curEntT != null)
                            {
                                area1 = curEntT.Area;
                            }
                            Polyline2d curEntT2 = ent as Polyline2d;
                            if (curEntT2 != null)
                            {
                                area1 = curEntT2.Area;
                            }
                            Polyline3d curEntT3 = ent as Polyline3d;
                            if (curEntT3 != null)
                            {
                                area1 = curEntT3.Area;
                            }
                            Circle curEntT4 = ent as Circle;
                            if (curEntT4 != null)
                            {
                                area1 = curEntT4.Area;
                            }
                            Arc curEntT5 = ent as Arc;
                            if (curEntT5 != null)
                            {
                                area1 = curEntT5.Area;
                            }


                            // The first label needs st1 "1" and a non-zero area, as in proc_apy.
                            if (st1.Equals("1") && Convert.ToDouble(area1) != 0)
                            {

                                string outt = "";
                                double eve = Convert.ToDouble(area1) / Convert.ToDouble(1000000);

                                if (st2.Equals("0")) outt = String.Format("{0:F0}", eve);
                                if (st2.Equals("1")) outt = String.Format("{0:F1}", eve);
                                if (st2.Equals("2")) outt = String.Format("{0:F2}", eve);
                                if (st2.Equals("3")) outt = String.Format("{0:F3}", eve);
                                if (st2.Equals("4")) outt = String.Format("{0:F4}", eve);
                                if (st2.Equals("5")) outt = String.Format("{0:F5}", eve);
                                if (st2.Equals("6")) outt = String.Format("{0:F6}", eve);
                                outt += st3;
                                Util.DrawText2(acDoc, acCurDb, acTrans, pt1.X, pt1.Y, outt, 3 * scale,
                                    0, "", "", "AREA", "1.0", "RIGHT", true);
                            }

                        }
                        using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                        {
                            // The second label opens its own transaction and reuses area1 from the
                            // first block.
                            if (st4.Equals("1") && Convert.ToDouble(area1) != 0)
                            {
                                string outt = "";
                                double eve = Convert.ToDouble(area1) / Convert.ToDouble(1000000) / 3.305785;
                                if (st5.Equals("0")) outt = String.Format("{0:F0}", eve);
                                if (st5.Equals("1")) outt = String.Format("{0:F1}", eve);
                                if (st5.Equals("2")) outt = String.Format("{0:F2}", eve);
                                if (st5.Equals("3")) outt = String.Format("{0:F3}", eve);
                                if (st5.Equals("4")) outt = String.Format("{0:F4}", eve);
                                if (st5.Equals("5")) outt = String.Format("{0:F5}", eve);
                                if (st5.Equals("6")) outt = String.Format("{0:F6}", eve);
                                outt += st6;
                                Util.DrawText2(acDoc, acCurDb, acTrans, pt1.X, pt1.Y - 5 * scale, outt, 3 * scale,
                                    0, "", "", "AREA", "1.0",  "RIGHT", true);

                            }
                        }

                    }

                    catch (System.Exception ex)
                    {
                        Util.InfoMsg("proc_bu:", ex.Message.ToString());
                    }
                }

            }
        }
    }

    
        /// <summary>
        /// Converts the numbers in selected TEXT entities in place by dividing them by 3.305785.
        /// Its decimal count is kept under SHORT/vudsosu, apart from the sosu key used by the
        /// calculator commands.
        /// </summary>
        public void proc_vud()
        {
            common com = new common();
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor ed = acDoc.Editor;


            string sosu = Util.read_ini("SHORT", "vudsosu", "2", 132, dbconn.ExePath + "optutil.ini").ToString();
            int i_sosu = Get_Int(acDoc, "평 소숫점 이하 자리수", Convert.ToInt32(sosu));
            // Saving the entered count makes it the default for the next run of this command.
            Util.add_ini("SHORT", "vudsosu", i_sosu.ToString(), dbconn.ExePath + "optutil.ini");

            FilterGetSelectionSet_TextOri(acDoc, acCurDb, ed, "CornerX", "시작점", "종료점", i_sosu);
        }

    
        /// <summary>
        /// Only entities whose DXF name is TEXT are converted; MTEXT and other types in the
        /// selection are left as they are. Texts that are zero or have no digits stay unchanged.
        /// </summary>
        public void FilterGetSelectionSet_TextOri(Document doc, Database db, Editor ed, string div1, string disText1, string disText2, int sosu)
        {
            try
            {
                PromptSelectionOptions pso = new PromptSelectionOptions();
                pso.MessageForAdding = "\nSelect Text: ";
                pso.PrepareOptionalDetails = true;
                pso.MessageForRemoval = "\nRemove Objects: ";
                PromptSelectionResult selRes = ed.GetSelection(pso);

                if (selRes.Status != PromptStatus.OK) return;
                SelectionSet acSSet = selRes.Value;

                if (selRes.Status == PromptStatus.OK)
                {
                    int Count = selRes.Value.GetObjectIds().Count();

                    using (Transaction acTrans = db.TransactionManager.StartTransaction())
                    {

                        foreach (ObjectId asObj in selRes.Value.GetObjectIds())
                        {
                            if (asObj.ObjectClass.DxfName == "TEXT")
                            {
                                DBText ent = (DBText)acTrans.GetObject(asObj, OpenMode.ForWrite);

                                // Strips every character except digits, commas, dots and a
                                // leading minus sign, so "12.5㎡" becomes "12.5". Text with two
                                // dots or a thousands comma can still fail to parse, and that
                                // failure lands in the outer catch and drops the whole
                                // transaction.
                                string text = Regex.Replace(ent.TextString, NotNumber, "");

                                if (text.Length > 0)
                                {
                                    if (Convert.ToDouble(text) != 0)
                                    {
                                        // Each run divides again, so "33.05785" becomes "10.00"
                                        // with 2 decimals, and a second run divides that 10 once
                                        // more.
                                        double dcal = Convert.ToDouble(text) / 3.305785;

                                        string out2 = String.Format("{0:F" + sosu.ToString() + "}", dcal);
                                        ent.TextString = out2;
                                    }
                                }
                            }
                        }
                        acTrans.Commit();
                    }
                }
                else
                {
                    ed.WriteMessage("\nDid not find entities");
                }
            }
            catch (System.Exception ex)
            {
                // Every exception prints this same message, whatever its cause; the commit is not
                // reached, so no text in the selection is changed.
                ed.WriteMessage("\nDid not find entities");
            }
        }
    }
}
