/*
 * Exports drawing frames found in the active drawing as separate DWG files, PDF plots or prints,
 * and also offers helper commands that line frames up, restyle text, merge a folder of DWGs and
 * explode blocks. In the export path, apd reads a dialog result into shared fields, and apd_1 or
 * apd_2 has the user pick one sample frame (a polyline or block reference). FilterSelectionSet
 * then collects every matching frame inside a picked area into the parallel lists ptsMin, ptsMax,
 * ptsScale, ptsWidth and ptsAng. FilterSelectionSet_do walks those lists and, for each frame,
 * builds a file name, wblocks the contents, hands plot calls to the lisp object, or finishes with
 * PLOT5. That order matters: the fields set by apd and the lists filled by FilterSelectionSet are
 * read later without being passed as arguments.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows.Forms;
using GrxCAD.ApplicationServices;
using GrxCAD.DatabaseServices;
using GrxCAD.DatabaseServices.Filters;
using GrxCAD.EditorInput;
using GrxCAD.Geometry;
using GrxCAD.GraphicsInterface;
using GrxCAD.PlottingServices;
using GrxCAD.Runtime;
using Application = GrxCAD.ApplicationServices.Application;

namespace fendania
{
    // 프린트용 데이터뽑기 시작
    public class expoprt
    {
        // 여백 크기
        int margin;
        // 외곽 폴리선 넓이
        double polywid;
        /// <summary>
        /// Line weight of the sample polyline frame. FilterSelectionSet keeps a candidate polyline
        /// only when both this and colorindex match it.
        /// </summary>
        LineWeight lineWeight;
        /// <summary>
        /// Colour index of the sample polyline, compared together with lineWeight when candidate
        /// frames are filtered.
        /// </summary>
        int colorindex;

        /// <summary>
        /// Rotation in radians of the sample block reference. In naming mode "2", get_filename
        /// turns it into degrees and compares it with 0 and 270 to choose the rotated text lookup.
        /// </summary>
        double angleOri;
        // 주기명 부기명 위치
        Point3d minp1;
        /// <summary>
        /// Together with minp1, these are the bounds of the sample frame. get_filename passes them
        /// as the reference frame for the text-area offsets X21…Y31t.
        /// </summary>
        Point3d maxp1;
        /// <summary>
        /// First corner of the sequence-number area picked in apd_2. Only its offset from the
        /// sample frame's min corner is carried forward into X21/Y21.
        /// </summary>
        Point3d minp11;
        /// <summary>
        /// Second corner of the sequence-number area, turned into the X31/Y31 offsets.
        /// </summary>
        Point3d maxp11;
        /// <summary>
        /// First corner of the drawing-name area picked in apd_2, turned into the X21t/Y21t
        /// offsets.
        /// </summary>
        Point3d minp11t;
        /// <summary>
        /// Second corner of the drawing-name area, turned into the X31t/Y31t offsets.
        /// </summary>
        Point3d maxp11t;
        /// <summary>
        /// Offset of the number area's first corner from the sample frame's min corner. For
        /// example, a frame min of (1000,2000) and a pick at (1350,2080) give X21=350 and Y21=80,
        /// so the same spot can be found in every other frame.
        /// </summary>
        double X21;
        double Y21;
        /// <summary>
        /// Offset of the number area's second corner from the sample frame's min corner, with the
        /// same origin as X21.
        /// </summary>
        double X31;
        double Y31;
        /// <summary>
        /// Offsets of the drawing-name area corners, measured the same way as X21/Y21 but used for
        /// the second text read (textcount 2).
        /// </summary>
        double X21t;
        double Y21t;
        double X31t;
        double Y31t;

        RegisterTool rt = new RegisterTool();
        /// <summary>
        /// Its JWBlock_do is what do_wblock calls to write one frame's selection to a DWG file.
        /// </summary>
        Draw draw = new Draw();
        DwgSeper dwgs = new DwgSeper();

        // 도곽선택 방식

        string filtermethod = "WI";
        /// <summary>
        /// Reset to empty at each FilterSelectionSet call and set to "WI_INSERT" when the
        /// block-name filter found nothing and every INSERT in the area was taken instead. Block
        /// references without bounds are collected only while it is still empty.
        /// </summary>
        string filtername = "";

        // 도곽 크기 마진

        int padskip1 = 10;
        /// <summary>
        /// Padding in drawing units that execFilter_block adds on every side of a frame before
        /// selecting its contents for wblock.
        /// </summary>
        int padskip2 = 10;

        /// <summary>
        /// Base file name used by naming mode "1" as "&lt;fname&gt; &lt;number&gt;.dwg".
        /// </summary>
        string fname = "";
        /// <summary>
        /// Layer whose text, read inside each frame, becomes the second part (filenm2) of the file
        /// name in naming mode "0".
        /// </summary>
        string layer_nm = "";
        /// <summary>
        /// Layer whose text becomes the first part (filenm1) of the file name in naming mode "0".
        /// </summary>
        string layer_cnt = "";

        /// <summary>
        /// Passed unchanged to the rotated text lookups in get_filename.
        /// </summary>
        string textlayer = "";

        /// <summary>
        /// Naming mode taken from the dialog. "0" uses text on layer_cnt/layer_nm, "1" uses fname
        /// plus a running number, and "2" uses text read at the offsets picked in apd_2.
        /// </summary>
        string cno = "";
        /// <summary>
        /// Plot zoom flag. The PDF branch uses "FIT" when it is "1" and a fixed "1=scale"
        /// otherwise, while the print branch uses a fixed scale when it is "0" and "FIT" otherwise.
        /// </summary>
        string zoom = "";

        // PDF 만들 파일들
        private List<string> pdfFiles = new List<string>();
        /// <summary>
        /// Scale string for each DWG written by do_wblock, kept in the same order as dwfFiles. It
        /// is cleared at the start of each FilterSelectionSet_do run.
        /// </summary>
        private List<string> scales = new List<string>();

        string plotname = "DWG To PDF.pc3";
        /// <summary>
        /// The paper name is searched for "A4", "A3", "A2" or "A1" in get_asch to pick the paper
        /// width that the frame is divided by.
        /// </summary>
        string papersize = "ISO A3 (420.00 x 297.00 mm) ";
        /// <summary>
        /// Second half of the dialog's "size^size" paper field. It is handed to PLOT5 as
        /// media_name, while papersize goes to the per-frame plot calls.
        /// </summary>
        string papersizeori = "ISO A3 (420.00 x 297.00 mm) ";
        /// <summary>
        /// Output root. apd appends a backslash, and files go into its "dwg" and "pdf" subfolders.
        /// </summary>
        string folder = @"c:\1\";
        string stylectb = @"c:\1\";
        /// <summary>
        /// Captured from LayoutManager.Current.CurrentLayout when a batch starts, and passed to
        /// both lisp and PLOT5.
        /// </summary>
        string layoutName = "";

        /// <summary>
        /// In apd_1 this holds the layer of the sample entity, and in apd_2 the block name of a
        /// sample block reference. It is used by the INSERT text lookup in get_filename.
        /// </summary>
        string blockname = "";
        /// <summary>
        /// Plot route read from the ini file. Only the value "API" makes FilterSelectionSet_do
        /// finish a PDF or print batch through PLOT5.
        /// </summary>
        string selectplot = "API";

        /// <summary>
        /// "INSERT" only when apd_2 samples a block reference; otherwise "POLY". get_filename uses
        /// it to choose between the INSERT and POLY rotated text lookups.
        /// </summary>
        string selectent = "POLY";

        /// <summary>
        /// Layer of the sample polyline. When polywid is over 100, only polylines on this layer are
        /// collected as frames.
        /// </summary>
        string polyLayer = "";

        /// <summary>
        /// Progress window. It is created in FilterSelectionSet and again in FilterSelectionSet_do,
        /// and both catch blocks close it.
        /// </summary>
        FmProgress form1;

        /// <summary>
        /// Passed into FilterSelectionSet, which overwrites its parameter with padskip1 before
        /// using it.
        /// </summary>
        int addvalue = 1;
        /// <summary>
        /// Starting sequence number as text. Naming mode "1" adds the frame's position to it, and
        /// mode "0" puts it in front of the name when it is not empty.
        /// </summary>
        string fcnt = "1";

        /// <summary>
        /// "L" or "P" for the sample frame, from GetOrient. Frames without bounds are collected
        /// only when their orientation matches, and naming mode "2" picks its text lookup by
        /// comparing against it.
        /// </summary>
        string orientSelect = "L";

        /// <summary>
        /// Underscore-separated flags from the dialog: index 0 enables DWG split, index 1 PDF and
        /// index 2 print, so "0_1_0" means PDF only. Split('_') must give at least three parts, or
        /// indexing throws.
        /// </summary>
        string work = "";

        /// <summary>
        /// ptsMin, ptsMax, ptsAng, ptsScale and ptsWidth form parallel lists where index i
        /// describes one frame. They are filled by FilterSelectionSet, read by index in
        /// FilterSelectionSet_do, and cleared in apd.
        /// </summary>
        List<Point3d> ptsMin = new List<Point3d>();
        List<Point3d> ptsMax = new List<Point3d>();
        /// <summary>
        /// Frame rotation in radians: 0 for polylines and the block rotation for block references.
        /// </summary>
        List<double> ptsAng = new List<double>();
        /// <summary>
        /// Truncated X scale of a block frame as text ("0" for polylines). FilterSelectionSet_do
        /// uses it as the DWG scale when it is greater than 1.
        /// </summary>
        List<string> ptsScale = new List<string>();
        /// <summary>
        /// Frame width rounded to an integer, as text. It gives a fallback scale of width/420
        /// rounded up.
        /// </summary>
        List<string> ptsWidth = new List<string>();

        List<string> rlist11 = new List<string>();
        List<string> rlist11t = new List<string>();

        List<Point3d> ptsMin11 = new List<Point3d>();
        List<Point3d> ptsMin22 = new List<Point3d>();
        List<int> rlisttext11 = new List<int>();

        private List<Task> PDFTasks = new List<Task>();

        /// <summary>
        /// Receives device, paper, layout and progress counters, and gets one OpenPDF_do or
        /// OpenPrint_do call per frame from FilterSelectionSet_do.
        /// </summary>
        Lisp lisp = new Lisp();

        [DllImport("accore.dll", CallingConvention = CallingConvention.Cdecl)]
        static extern int acedTrans(double[] point,
        IntPtr fromRb, IntPtr toRb, int disp, double[] result);

        /// <summary>
        /// Command entry point. It resets per-run state, shows the export dialog and splits its
        /// result on ';' into at least 12 fields: [0] work flags, [1] device, [2] "paper^paper",
        /// [3] plot style, [4] folder, [5] base name, [6] start number, [7] naming mode, [8] zoom,
        /// [9] and [10] layer names, [11] margin percent.
        /// </summary>
        [CommandMethod("apd")]
        public void apd(string tag)
        {
            // Falls back to "API" when the ini entry is not present.
            selectplot = Util.read_ini("PLOT", "PLOT", "API", 132,
               dbconn.ExePath + "Configinput.ini");

            try
            {
                // These lists are fields that live as long as the instance, so clearing them here
                // stops frames from an earlier run from being exported again.
                lisp.pdfPreview.Clear();


                PDFTasks.Clear();


                ptsMin.Clear();
                ptsMax.Clear();
                ptsScale.Clear();
                ptsWidth.Clear();
                ptsAng.Clear();

                filtermethod = "WI";
                padskip1 = 10;
                padskip1 = 10;

                lisp.selectplot = selectplot;

                string str = "";
                string aa = "";

                if (WUtil.Call_FormSelExport_Print(tag, aa, ref str) == DialogResult.OK)
                {
                    string[] spFileFullPath = str.Split(';');

                    plotname = "DWG To PDF.pc3";
                    papersize = "ISO A3 (420.00 x 297.00 mm) ";
                    folder = @"c:\1\";
                    stylectb = @"c:\1\";

                    addvalue = 1;
                    fcnt = "1";
                    work = spFileFullPath[0];
                    plotname = spFileFullPath[1];

                    // With fewer than two '^' parts both paper fields are left alone: papersize
                    // keeps the A3 default set just above, and papersizeori keeps whatever it held
                    // before.
                    string[] sss = spFileFullPath[2].Split('^');

                    if (sss.Length >= 2)
                    {
                        papersize = sss[0];
                        papersizeori = sss[1];
                    }

                    stylectb = spFileFullPath[3];
                    folder = spFileFullPath[4];
                    fname = spFileFullPath[5]; // 파일명     
                    fcnt = spFileFullPath[6]; // 순번
                    cno = spFileFullPath[7]; // 0 무조건 순번, 1 기존이름으로 변경
                    zoom = spFileFullPath[8].ToString();
                    layer_nm = spFileFullPath[9];
                    layer_cnt = spFileFullPath[10];

                    // Margin percentage that conMargin later adds to each plot scale.
                    margin = Util.ConSpaceZero((spFileFullPath[11]));

                    lisp.device_name = plotname;
                    lisp.paper_size = papersize;

                    // Ensures a trailing separator so that "dwg\\" and "pdf\\" can be appended
                    // directly later.
                    folder += "\\";

                    if (folder.Length > 2)
                    {
                        // Creates only the subfolders whose work flag is "1": index 0 for dwg and
                        // index 1 for pdf.
                        string[] dd = work.Split('_');

                        if (dd[0].Equals("1"))
                            Util.CreateDir_busi_single(folder, "dwg");

                        if (dd[1].Equals("1"))
                        {
                            Util.CreateDir_busi_single(folder, "pdf");
                        }
                    }

                    // 0 무조건 순번, 1 기존이름으로 파일날짜_dwg파일 변경, 2 일괄 출력 기존파일 명출력

                    if (cno.Equals("0") || cno.Equals("1"))
                    {
                        // Modes "0" and "1" need no text positions. Any other mode goes to apd_2,
                        // which also asks for the number and name areas that mode "2" reads text
                        // from.
                        apd_1("1");
                    }
                    else
                    {
                        apd_2("1");
                    }
                }
            }
            catch (System.Exception ex)
            {
                Util.InfoMsg("error apd=>", ex.Message.ToString());
            }
        }

        /// <summary>
        /// Has the user pick exactly one sample frame and records its layer, orientation, bounds
        /// and styling. It then calls FilterSelectionSet, which asks for the area and collects all
        /// matching frames, and finally runs FilterSelectionSet_do on what was collected.
        /// </summary>
        public void apd_1(string tag)
        {
            try
            {
                //  파일명만 부여

                Document doc = Application.DocumentManager.MdiActiveDocument;
                Database db = doc.Database;
                Editor ed = doc.Editor;

                using (doc.LockDocument())
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {

                    BlockTable bt =
                            tr.GetObject(db.BlockTableId,
                                         OpenMode.ForWrite) as BlockTable;

                    // Only block inserts and both kinds of polyline can be picked as the sample
                    // frame.
                    TypedValue[] acTypValAr = new TypedValue[1];
                    acTypValAr.SetValue(new TypedValue((int)
                            DxfCode.Start, "INSERT,POLYLINE,LWPOLYLINE"), 0);

                    SelectionFilter acSelFtr;
                    acSelFtr = new SelectionFilter(acTypValAr);
                    PromptSelectionOptions acSelFilterOptions = new PromptSelectionOptions();
                    acSelFilterOptions.MessageForAdding = "도면외곽 블럭을  선택 하세요: ";
                    acSelFilterOptions.AllowDuplicates = false;
                    acSelFilterOptions.AllowSubSelections = true;
                    acSelFilterOptions.RejectObjectsFromNonCurrentSpace = true;
                    acSelFilterOptions.RejectObjectsOnLockedLayers = false;

                    PromptSelectionResult prRes;
                    prRes = ed.GetSelection(acSelFilterOptions, acSelFtr);

                    if (prRes.Status != PromptStatus.OK)
                    {
                        tr.Dispose();
                        return;
                    }
                    if (prRes.Status == PromptStatus.OK)
                    {
                        polywid = 0;
                        SelectionSet ss1 = prRes.Value;

                        // 블럭을 선택했을 경우 1개만, 폴리선은 너비에 따라서 2가지로 분류 

                        if (ss1.Count != 1)
                        {
                            MessageBox.Show("도곽 객체를 한개만 선택바랍니다.!");
                            return;
                        }

                        string layer = "";
                        BlockTableRecord btr =
                        (BlockTableRecord)tr.GetObject(bt[BlockTableRecord.ModelSpace],
                                      OpenMode.ForRead);

                        // New code added, to support Multiple/Single selection sets
                        int icntrexref = 1;
                        foreach (SelectedObject sObj in ss1)
                        {
                            if (sObj != null)
                            {
                                // For each selected object, open the object
                                Entity ent1 =
                                    tr.GetObject(sObj.ObjectId, OpenMode.ForRead) as Entity;

                                // blockname gets the sample's layer name in this path. The INSERT
                                // text lookup that reads it only runs when selectent is "INSERT",
                                // which apd_1 never sets.
                                layer = (ent1.Layer);
                                blockname = layer;

                                // Fixes the "L"/"P" reference that bounds-less candidate blocks
                                // must match in FilterSelectionSet.
                                orientSelect = GetOrient(ent1);

                                if (ent1 != null)
                                {
                                    Polyline mPoly2 =
                                      ent1 as Polyline;

                                    if (mPoly2 != null)
                                    {
                                        selectent = "POLY";

                                        polyLayer = mPoly2.Layer;
                                        lineWeight = mPoly2.LineWeight;
                                        colorindex = mPoly2.ColorIndex;

                                        minp1 = ent1.Bounds.Value.MinPoint;
                                        maxp1 = ent1.Bounds.Value.MaxPoint;

                                        double width = 0;

                                        // Replaces minp1/maxp1 with the polyline bounds only when
                                        // the polyline is longer than 10 units; otherwise the
                                        // bounds read just above remain.
                                        get_PolyWidth(mPoly2, ref minp1, ref maxp1);

                                        // For a frame from (0,0) to (420,297) this gives width 420
                                        // and polywid 420, which is over 100, so
                                        // FilterSelectionSet selects polylines by layer instead of
                                        // by block name.
                                        width = maxp1.X - minp1.X;

                                        polywid = Convert.ToInt32(width);


                                        // 폴리선은 넓이별로 따로 처리 적용

                                        FilterSelectionSet("POLY_" + width.ToString(), addvalue);
                                    }
                                    else
                                    {
                                        BlockReference br =
                                        ent1 as BlockReference;

                                        if (br != null)
                                        {
                                            // Kept for get_filename, which in naming mode "2"
                                            // compares it in degrees with each frame's angle.
                                            angleOri = br.Rotation;

                                            selectent = "POLY";

                                            BlockTableRecord bd =
                                                 (BlockTableRecord)tr.GetObject(br.BlockTableRecord,
                                             OpenMode.ForRead);

                                            // An external reference is accepted only if its
                                            // database is loaded and the insert has bounds.
                                            // Otherwise the user is told to bind it as a block and
                                            // the method returns before any export.
                                            if (bd.IsFromExternalReference == true)
                                            {
                                                // xref

                                                Database xrefdb = bd.GetXrefDatabase(false);

                                                if (xrefdb != null)
                                                {

                                                    if (ent1.Bounds.HasValue == true)
                                                    {

                                                        minp1 = ent1.Bounds.Value.MinPoint;
                                                        maxp1 = ent1.Bounds.Value.MaxPoint;

                                                        // 기존 레이아웃에 개별적으로는 파일명이 없기 때문

                                                        FilterSelectionSet(br.Name, addvalue);
                                                        // Skips the counter update below and moves on to the
                                                        // next selected object, which with a single
                                                        // selection ends the loop.
                                                        continue;
                                                    }
                                                }

                                                // 좌표가 없는 xref
                                                Util.InfoMsg("알림", "지원할수 없는 XREF 입니다.블럭으로 변환하고 사용 바랍니다!.");
                                                return;
                                            }
                                            else
                                            {
                                                // 폴리선은 같은 파일명 이다 
                                                // xref는 파일명이 다르다 


                                                if (ent1.Bounds.HasValue == true)
                                                {
                                                    minp1 = ent1.Bounds.Value.MinPoint;
                                                    maxp1 = ent1.Bounds.Value.MaxPoint;

                                                    // A block without bounds still triggers collection
                                                    // by block name; minp1/maxp1 then keep whatever
                                                    // values they held before.
                                                    FilterSelectionSet(br.Name, addvalue);
                                                }
                                                else
                                                {
                                                    // 좌표가 없는 블럭  
                                                    FilterSelectionSet(br.Name, addvalue);
                                                }

                                                icntrexref += 1;
                                            }
                                        }
                                        else
                                        {
                                            // Any other entity the filter lets through is treated
                                            // as a bounds frame and searched with the literal
                                            // block name "Name".
                                            minp1 = ent1.Bounds.Value.MinPoint;
                                            maxp1 = ent1.Bounds.Value.MaxPoint;

                                            FilterSelectionSet("Name", addvalue);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Runs only if none of the early returns above were taken; it consumes the lists
                // that FilterSelectionSet filled.
                FilterSelectionSet_do("br.name", fcnt);
            }
            catch (System.Exception ex)
            {
                Util.InfoMsg("error apd1=>", ex.Message.ToString());
            }
        }

        /// <summary>
        /// Works like apd_1, but before looking at the sample frame it asks for two rectangles, one
        /// around the sequence number and one around the drawing name. Each branch then stores
        /// their corners as offsets from the sample frame's min corner, so naming mode "2" can read
        /// text at the same relative place in every frame.
        /// </summary>
        public void apd_2(string tag)
        {
            try
            {
                //  파일명만 부여

                Document doc = Application.DocumentManager.MdiActiveDocument;
                Database db = doc.Database;
                Editor ed = doc.Editor;

                using (doc.LockDocument())
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {

                    BlockTable bt =
                            tr.GetObject(db.BlockTableId,
                                         OpenMode.ForWrite) as BlockTable;

                    TypedValue[] acTypValAr = new TypedValue[1];
                    acTypValAr.SetValue(new TypedValue((int)
                            DxfCode.Start, "INSERT,POLYLINE,LWPOLYLINE"), 0);

                    SelectionFilter acSelFtr;
                    acSelFtr = new SelectionFilter(acTypValAr);
                    PromptSelectionOptions acSelFilterOptions = new PromptSelectionOptions();
                    acSelFilterOptions.MessageForAdding = "도면외곽 블럭을  선택 하세요: ";
                    acSelFilterOptions.AllowDuplicates = false;
                    acSelFilterOptions.AllowSubSelections = true;
                    acSelFilterOptions.RejectObjectsFromNonCurrentSpace = true;
                    acSelFilterOptions.RejectObjectsOnLockedLayers = false;

                    PromptSelectionResult prRes;
                    prRes = ed.GetSelection(acSelFilterOptions, acSelFtr);

                    // Cancelling the selection ends the command with nothing collected and nothing
                    // exported.
                    if (prRes.Status != PromptStatus.OK)
                    {
                        tr.Dispose();
                        return;
                    }
                    if (prRes.Status == PromptStatus.OK)
                    {
                        SelectionSet ss1 = prRes.Value;

                        // 블럭을 선택했을 경우 1개만, 폴리선은 너비에 따라서 2가지로 분류 

                        if (ss1.Count != 1)
                        {
                            System.Windows.Forms.MessageBox.Show("도곽 객체를 한개만 선택바랍니다.!");
                            return;
                        }

                        PromptPointOptions optPnt1 =
                            new PromptPointOptions("\n순번에 해당하는 위치 시작점: ");

                        optPnt1.AllowNone = false;

                        PromptPointResult resPnt1 = ed.GetPoint(optPnt1);



                        // Cancelling any of the four area prompts stops the command before frames
                        // are collected.
                        if (resPnt1.Status != PromptStatus.OK)
                        {
                            return;
                        }

                        // Stored in a field because the offsets computed below, and get_filename
                        // later, need it after these locals are gone.
                        minp11 = resPnt1.Value;

                        PromptCornerOptions optPntCorner =
                            new PromptCornerOptions("\n순번에 해당하는 위치 종료점: ", minp11);

                        PromptPointResult resPntCorner = ed.GetCorner(optPntCorner);

                        if (resPntCorner.Status != PromptStatus.OK)
                        {

                            return;
                        }

                        maxp11 = resPntCorner.Value;

                        ptsMin11.Add(minp11);
                        ptsMin11.Add(maxp11);

                        // 도면명 저장


                        PromptPointOptions optPnt1t =
                            new PromptPointOptions("\n도면명에 해당하는  위치 시작점: ");

                        optPnt1t.AllowNone = false;

                        PromptPointResult resPnt1t = ed.GetPoint(optPnt1t);

                        if (resPnt1t.Status != PromptStatus.OK)
                        {
                            return;
                        }

                        minp11t = resPnt1t.Value;

                        PromptCornerOptions optPntCornert =
                            new PromptCornerOptions("\n도면명에 해당하는 위치 종료점: ", minp11t);

                        PromptPointResult resPntCornert = ed.GetCorner(optPntCornert);

                        if (resPntCornert.Status != PromptStatus.OK)
                        {
                            return;
                        }

                        maxp11t = resPntCornert.Value;

                        ptsMin22.Add(minp11);
                        ptsMin22.Add(maxp11);

                        polywid = 0;
                        BlockTableRecord btr =
                        (BlockTableRecord)tr.GetObject(bt[BlockTableRecord.ModelSpace],
                                      OpenMode.ForRead);

                        // New code added, to support Multiple/Single selection sets
                        int icntrexref = 1;
                        foreach (SelectedObject sObj in ss1)
                        {
                            if (sObj != null)
                            {
                                // For each selected object, open the object
                                Entity ent1 =
                                    tr.GetObject(sObj.ObjectId, OpenMode.ForRead) as Entity;

                                // Sets the orientation reference before the type checks, so every
                                // branch below shares it.
                                orientSelect = GetOrient(ent1);

                                if (ent1 != null)
                                {
                                    Polyline mPoly2 =
                                      ent1 as Polyline;


                                    if (mPoly2 != null)
                                    {
                                        selectent = "POLY";

                                        polyLayer = mPoly2.Layer;
                                        lineWeight = mPoly2.LineWeight;
                                        colorindex = mPoly2.ColorIndex;

                                        minp1 = ent1.Bounds.Value.MinPoint;
                                        maxp1 = ent1.Bounds.Value.MaxPoint;

                                        // Offsets are taken against the entity bounds before
                                        // get_PolyWidth runs. For a polyline both read the same
                                        // bounds, so they agree when the polyline is longer than
                                        // 10.
                                        X21 = minp11.X - minp1.X;
                                        Y21 = minp11.Y - minp1.Y;

                                        X31 = maxp11.X - minp1.X;
                                        Y31 = maxp11.Y - minp1.Y;

                                        X21t = minp11t.X - minp1.X;
                                        Y21t = minp11t.Y - minp1.Y;

                                        X31t = maxp11t.X - minp1.X;
                                        Y31t = maxp11t.Y - minp1.Y;


                                        double width = 0;

                                        get_PolyWidth(mPoly2, ref minp1, ref maxp1);

                                        width = maxp1.X - minp1.X;

                                        polywid = Convert.ToInt32(width);

                                        // 폴리선은 넓이별로 따로 처리 적용

                                        FilterSelectionSet("POLY_" + width.ToString(), addvalue);
                                    }
                                    else
                                    {
                                        BlockReference br =
                                        ent1 as BlockReference;

                                        if (br != null)
                                        {
                                            angleOri = br.Rotation;

                                            // Marks the sample as a block so get_filename uses the
                                            // INSERT text lookup for frames whose orientation
                                            // differs from the sample.
                                            selectent = "INSERT";
                                            blockname = br.Name;

                                            BlockTableRecord bd =
                                                 (BlockTableRecord)tr.GetObject(br.BlockTableRecord,
                                             OpenMode.ForRead);

                                            // Same xref rule as apd_1: a loaded xref with bounds
                                            // is collected and the loop continues, while any other
                                            // xref ends the command with a message.
                                            if (bd.IsFromExternalReference == true)
                                            {
                                                // xref

                                                Database xrefdb = bd.GetXrefDatabase(false);

                                                if (xrefdb != null)
                                                {

                                                    if (ent1.Bounds.HasValue == true)
                                                    {

                                                        minp1 = ent1.Bounds.Value.MinPoint;
                                                        maxp1 = ent1.Bounds.Value.MaxPoint;


                                                        X21 = minp11.X - minp1.X;
                                                        Y21 = minp11.Y - minp1.Y;

                                                        X31 = maxp11.X - minp1.X;
                                                        Y31 = maxp11.Y - minp1.Y;

                                                        X21t = minp11t.X - minp1.X;
                                                        Y21t = minp11t.Y - minp1.Y;

                                                        X31t = maxp11t.X - minp1.X;
                                                        Y31t = maxp11t.Y - minp1.Y;

                                                        // 기존 레이아웃에 개별적으로는 파일명이 없기 때문

                                                        FilterSelectionSet(br.Name, addvalue);
                                                        continue;
                                                    }
                                                }

                                                // 좌표가 없는 xref
                                                Util.InfoMsg("알림", "지원할수 없는 XREF 입니다.블럭으로 변환하고 사용 바랍니다!.");
                                                return;
                                            }
                                            else
                                            {
                                                // 폴리선은 같은 파일명 이다 
                                                // xref는 파일명이 다르다 


                                                if (ent1.Bounds.HasValue == true)
                                                {
                                                    minp1 = ent1.Bounds.Value.MinPoint;
                                                    maxp1 = ent1.Bounds.Value.MaxPoint;

                                                    X21 = minp11.X - minp1.X;
                                                    Y21 = minp11.Y - minp1.Y;

                                                    X31 = maxp11.X - minp1.X;
                                                    Y31 = maxp11.Y - minp1.Y;

                                                    X21t = minp11t.X - minp1.X;
                                                    Y21t = minp11t.Y - minp1.Y;

                                                    X31t = maxp11t.X - minp1.X;
                                                    Y31t = maxp11t.Y - minp1.Y;


                                                    FilterSelectionSet(br.Name, addvalue);
                                                }
                                                else
                                                {
                                                    // 좌표가 없는 블럭  
                                                    FilterSelectionSet(br.Name, addvalue);
                                                }

                                                icntrexref += 1;
                                            }
                                        }
                                        else
                                        {
                                            // Other entity types get the same offset calculation
                                            // against their own bounds and are searched under the
                                            // literal block name "Name".
                                            minp1 = ent1.Bounds.Value.MinPoint;
                                            maxp1 = ent1.Bounds.Value.MaxPoint;

                                            X21 = minp11.X - minp1.X;
                                            Y21 = minp11.Y - minp1.Y;

                                            X31 = maxp11.X - minp1.X;
                                            Y31 = maxp11.Y - minp1.Y;

                                            X21t = minp11t.X - minp1.X;
                                            Y21t = minp11t.Y - minp1.Y;

                                            X31t = maxp11t.X - minp1.X;
                                            Y31t = maxp11t.Y - minp1.Y;

                                            FilterSelectionSet("Name", addvalue);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Exports whatever FilterSelectionSet collected, now that the text-area offsets
                // are known.
                FilterSelectionSet_do("br.name", fcnt);
            }
            catch (System.Exception ex)
            {
                Util.InfoMsg("error apd2=>", ex.Message.ToString());
            }
        }

        /// <summary>
        /// "P" when the bounds are taller than they are wide; square bounds, no bounds or a null
        /// entity give "L".
        /// </summary>
        public string GetOrient(Entity acEnt)
        {
            string orient = "L";

            // 선택한 객체가 있으면

            if (acEnt != null && acEnt.Bounds.HasValue)
            {

                // 포인트 변수 선언
                Point3d acPnt3dMinPoint, acPnt3dMaxPoint;

                // 최소점과 최대점 각각의 값을 저장
                acPnt3dMinPoint = acEnt.Bounds.Value.MinPoint;
                acPnt3dMaxPoint = acEnt.Bounds.Value.MaxPoint;

                double height = acPnt3dMaxPoint.Y - acPnt3dMinPoint.Y;
                double width = acPnt3dMaxPoint.X - acPnt3dMinPoint.X;

                if (height > width)
                {
                    orient = "P";
                }
            }
            return orient;
        }



        /// <summary>
        /// Rounds X and Y with Convert.ToInt32, which rounds halves to even (100.5 becomes 100,
        /// 101.5 becomes 102), and drops Z. Min corners go through this so that Distinct and
        /// get_arrayindex compare whole-number coordinates.
        /// </summary>
        public Point3d ConPoint3d(Point3d pt)
        {
            return new Point3d(Convert.ToInt32(pt.X),
    Convert.ToInt32(pt.Y), 0);
        }

        // 도면 파일명 저장
        public void FilterSelectionSet(string bname, int addvalue)
        {
            // Asks for the search area, finds candidate frames in it using filters chosen from the
            // sample, and appends one entry per accepted frame to each of the five parallel lists.
            // The bname parameter is the block-name filter, used only when the sample is not a
            // wide polyline.
            try
            {
                // The prompt word follows the work flags. The print flag is tested last, so it
                // wins when several flags are set.
                string guide = "";

                string[] fs = work.Split('_');

                if (fs[1].Equals("0"))
                {
                    guide = "분리할 ";
                }
                if (fs[1].Equals("1"))
                {
                    guide = "PDF ";
                }
                if (fs[2].Equals("1"))
                {
                    guide = "출력할 ";
                }


                string msg1 = "\n" + guide + "영역의 시작점";
                string msg2 = "\n" + guide + "영역의 종료점";

                ObjectIdCollection fileIds = new ObjectIdCollection();

                // 폴리선, br, 블럭일 때를 구분 그리고 폴리선 선에 따라서 구분한다

                Document doc = Application.DocumentManager.MdiActiveDocument;
                Database db = doc.Database;
                Editor ed = doc.Editor;

                // 도곽 선택

                PromptPointOptions optPnt1 =
                    new PromptPointOptions(msg1);
                optPnt1.AllowNone = false;

                PromptPointResult resPnt1 = ed.GetPoint(optPnt1);

                if (resPnt1.Status != PromptStatus.OK)
                {
                    return;
                }

                // The two picks can be any pair of opposite corners; Convert_MinMax fills ptOrimin
                // and ptOrimax from them.
                Point3d ptOri1 = resPnt1.Value;
                PromptCornerOptions optPntCorner =
                    new PromptCornerOptions(msg2, ptOri1);
                PromptPointResult resPntCorner = ed.GetCorner(optPntCorner);

                if (resPntCorner.Status != PromptStatus.OK)
                {
                    return;
                }

                Point3d ptOriCorner = resPntCorner.Value;

                Point3d ptOrimin = new Point3d(0, 0, 0);
                Point3d ptOrimax = new Point3d(0, 0, 0);

                UtilP.Convert_MinMax(ptOri1, ptOriCorner, 1, ref ptOrimin, ref ptOrimax);

                // The incoming parameter is replaced by padskip1, so the polygon growth below is
                // always that padding.
                addvalue = padskip1;
                PromptSelectionResult prRes = null;
                // 폴리선, insert의 경우 구분해야 한다 


                filtername = "";

                // With "WI", SelectWindow takes only entities lying fully inside the picked
                // rectangle, with no padding.
                if (filtermethod.Equals("WI"))
                {
                    // 전체 폴리선 폭 기준으로 검색되도록 한다
                    // 폴리선 폭이 100보다 작으면 블럭을 대상으로 본다

                    if (polywid > 100)
                    {
                        TypedValue[] acTypValAr2 = new TypedValue[2];
                        acTypValAr2.SetValue(new TypedValue((int)
                        DxfCode.Start, "POLYLINE,LWPOLYLINE"), 0);

                        acTypValAr2.SetValue(new TypedValue((int)
                                    DxfCode.LayerName, polyLayer), 1);


                        SelectionFilter acSelFtr2 = new SelectionFilter(acTypValAr2);
                        prRes = ed.SelectWindow(ptOrimin,
                                ptOrimax,
                        acSelFtr2);
                    }
                    else
                    {
                        PromptSelectionOptions acSelFilterOptions2 = new PromptSelectionOptions();
                        TypedValue[] acTypValAr1 = new TypedValue[2];
                        acTypValAr1.SetValue(new TypedValue((int)
                        DxfCode.Start, "INSERT,POLYLINE,LWPOLYLINE"), 0);

                        acTypValAr1.SetValue(new TypedValue((int)
                                    DxfCode.BlockName, bname), 1);


                        SelectionFilter acSelFtr1 = new SelectionFilter(acTypValAr1);
                        prRes = ed.SelectWindow(ptOrimin,
                                ptOrimax,
                        acSelFtr1);
                        // If nothing matches the block name, every INSERT in the window is taken
                        // and filtername marks the fallback. This stops bounds-less blocks from
                        // being collected below.
                        if (prRes.Status != PromptStatus.OK)
                        {
                            TypedValue[] acTypValAr = new TypedValue[1];
                            acTypValAr.SetValue(new TypedValue((int)
                            DxfCode.Start, "INSERT"), 0);

                            SelectionFilter acSelFtr = new SelectionFilter(acTypValAr);
                            prRes = ed.SelectWindow(ptOrimin,
                                    ptOrimax,
                            acSelFtr);
                            filtername = "WI_INSERT";
                        }
                    }
                }
                else
                {
                    if (polywid > 100)
                    {
                        TypedValue[] acTypValAr2 = new TypedValue[2];
                        acTypValAr2.SetValue(new TypedValue((int)
                        DxfCode.Start, "POLYLINE,LWPOLYLINE"), 0);

                        acTypValAr2.SetValue(new TypedValue((int)
                                    DxfCode.LayerName, polyLayer), 1);


                        SelectionFilter acSelFtr2 = new SelectionFilter(acTypValAr2);

                        // Window polygon selection with filter

                        Point3d pip1 = new Point3d(ptOrimin.X - addvalue, ptOrimax.Y + addvalue, 0);
                        Point3d pip2 = new Point3d(ptOrimax.X + addvalue, ptOrimax.Y + addvalue, 0);
                        Point3d pip3 = new Point3d(ptOrimax.X + addvalue, ptOrimin.Y - addvalue, 0);
                        Point3d pip4 = new Point3d(ptOrimin.X - addvalue, ptOrimin.Y - addvalue, 0);

                        Point3dCollection pp = new Point3dCollection();
                        pp.Add(pip1);
                        pp.Add(pip2);
                        pp.Add(pip3);
                        pp.Add(pip4);

                        prRes = ed.SelectWindowPolygon(pp, acSelFtr2);
                    }
                    else
                    {
                        TypedValue[] acTypValAr2 = new TypedValue[2];
                        acTypValAr2.SetValue(new TypedValue((int)
                        DxfCode.Start, "INSERT,POLYLINE,LWPOLYLINE"), 0);

                        acTypValAr2.SetValue(new TypedValue((int)
                                    DxfCode.BlockName, bname), 1);


                        SelectionFilter acSelFtr2 = new SelectionFilter(acTypValAr2);

                        // Window polygon selection with filter

                        Point3d pip1 = new Point3d(ptOrimin.X - addvalue, ptOrimax.Y + addvalue, 0);
                        Point3d pip2 = new Point3d(ptOrimax.X + addvalue, ptOrimax.Y + addvalue, 0);
                        Point3d pip3 = new Point3d(ptOrimax.X + addvalue, ptOrimin.Y - addvalue, 0);
                        Point3d pip4 = new Point3d(ptOrimin.X - addvalue, ptOrimin.Y - addvalue, 0);

                        Point3dCollection pp = new Point3dCollection();
                        pp.Add(pip1);
                        pp.Add(pip2);
                        pp.Add(pip3);
                        pp.Add(pip4);

                        prRes = ed.SelectWindowPolygon(pp, acSelFtr2);

                        // Same fallback as the window branch: when the named-block search finds
                        // nothing, any INSERT inside the polygon is taken.
                        if (prRes.Status != PromptStatus.OK)
                        {
                            TypedValue[] acTypValAr1 = new TypedValue[1];
                            acTypValAr1.SetValue(new TypedValue((int)
                            DxfCode.Start, "INSERT"), 0);
                            SelectionFilter acSelFtr1 = new SelectionFilter(acTypValAr1);

                            prRes = ed.SelectWindowPolygon(pp, acSelFtr1);
                            filtername = "WI_INSERT";
                        }
                    }
                }

                if (prRes.Status == PromptStatus.OK)
                {
                    // Used as the progress bar maximum, so progress shows "i / total" over every
                    // selected object, including ones that are later rejected.
                    int cntat = prRes.Value.GetObjectIds().Count();

                    using (doc.LockDocument())
                    using (Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        Polyline mPolylineselect = null;

                        // 작업시작 다이얼로그 박스 콜

                        form1 = new FmProgress();
                        form1.SetProgressValue_title("1.준비 작업중..");
                        form1.maxr = cntat;
                        form1.Show();
                        form1.InitProgressBar1(1, "");


                        int i = 0;
                        foreach (ObjectId id in prRes.Value.GetObjectIds())
                        {
                            i++;
                            form1.InitProgressBar1(i, i.ToString() + " / " + cntat.ToString());

                            Entity ent2 = tr.GetObject(id, OpenMode.ForRead) as Entity;

                            fileIds.Add(id);
                            mPolylineselect = ent2 as Polyline;

                            if (mPolylineselect != null)
                            {
                                Point3d minp1_ = ent2.Bounds.Value.MinPoint;
                                Point3d maxp1_ = ent2.Bounds.Value.MaxPoint;

                                // The bounds width is rounded before get_PolyWidth runs, so the
                                // stored width comes from the entity bounds and not from any
                                // replaced corners.
                                double width1 = Convert.ToInt32(maxp1_.X - minp1_.X);

                                // 폴리선은 넓이별로 따로 처리 적용
                                get_PolyWidth(mPolylineselect,
                                    ref minp1_, ref maxp1_);

                                // Only polylines styled like the sample count as frames. Each
                                // accepted one is moved to the DEFPOINTS layer and adds exactly
                                // one entry to all five lists, which keeps their indices aligned.
                                if (mPolylineselect.ColorIndex == colorindex &&
                                    mPolylineselect.LineWeight == lineWeight)
                                {
                                    set_PolyLayer(db, mPolylineselect);

                                    ptsMin.Add(ConPoint3d(minp1_));
                                    ptsMax.Add(maxp1_);
                                    // Scale "0" makes FilterSelectionSet_do fall back to width/420
                                    // for the DWG scale.
                                    ptsScale.Add("0");
                                    ptsWidth.Add(Convert.ToInt32(width1).ToString());
                                    ptsAng.Add(0);
                                }
                            }
                            else
                            {
                                if (ent2.Bounds.HasValue == true)
                                {
                                    Point3d minp1_ = ent2.Bounds.Value.MinPoint;
                                    Point3d maxp1_ = ent2.Bounds.Value.MaxPoint;

                                    double width1 = maxp1_.X - minp1_.X;

                                    BlockReference brselect = ent2 as BlockReference;

                                    if (brselect != null)
                                    {
                                        BlockTableRecord btr1 =
                                           (BlockTableRecord)tr.GetObject(brselect.BlockTableRecord,
                                            OpenMode.ForRead);

                                        if (ent2.Bounds.HasValue == true)
                                        {
                                            // With the window fallback any INSERT reaches this
                                            // point, but only those with the requested block name
                                            // are recorded.
                                            if (brselect.Name.Equals(bname))
                                            {
                                                // 블럭에 대한 커팅 넓이를 구하는 곳
                                                ptsMin.Add(ConPoint3d(minp1_));
                                                ptsMax.Add(maxp1_);
                                                // Scale is the truncated X scale factor, so 20.7 is
                                                // recorded as "20".
                                                ptsScale.Add(Math.Truncate(brselect.ScaleFactors.X).ToString());
                                                ptsWidth.Add(Convert.ToInt32(width1).ToString());
                                                ptsAng.Add(brselect.Rotation);
                                            }
                                        }
                                        else
                                        {
                                            get_ExplodeEntities_width(doc, db, ed, tr, brselect,
                                                ref minp1_,
                                                ref maxp1_);

                                            ptsMin.Add(ConPoint3d(minp1_));
                                            ptsMax.Add(maxp1_);


                                            width1 = maxp1_.X - minp1_.X;


                                            ptsScale.Add(Math.Truncate(brselect.ScaleFactors.X).ToString());
                                            ptsWidth.Add(Convert.ToInt32(width1).ToString());

                                            if (brselect == null)
                                            {
                                                ptsAng.Add(0.0);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // 좌표값이 없는 객체를 선택시 그 넓이만큼 커팅하겠금 수정

                                    BlockReference brselect = ent2 as BlockReference;

                                    if (brselect != null)
                                    {
                                        // Blocks without bounds are used only when the named
                                        // search succeeded and their orientation matches the
                                        // sample. Their frame is then the widest polyline found by
                                        // exploding them.
                                        if (filtername.Equals(""))
                                        {
                                            if (orientSelect.Equals(GetOrient(ent2)))
                                            {
                                                BlockTableRecord btr1 =
                                                (BlockTableRecord)tr.GetObject(brselect.BlockTableRecord,
                                                OpenMode.ForRead);

                                                // Both corners start at the first picked point. If
                                                // the exploded block has no polyline longer than 10,
                                                // the frame collapses to that point.
                                                Point3d minp1_ = resPnt1.Value;

                                                Point3d maxp1_ = resPnt1.Value;

                                                // A bounds-less xref cannot be measured by
                                                // exploding, so the whole collection stops with a
                                                // message.
                                                if (btr1.IsFromExternalReference == true)
                                                {
                                                    Util.InfoMsg("알림", "XREF는 지원하지 않습니다.블럭으로 변환하고 사용 바랍니다!.");
                                                    return;
                                                }
                                                else
                                                {
                                                    double width1 = 0;

                                                    get_ExplodeEntities_width(doc, db, ed, tr, brselect,
                                                        ref minp1_,
                                                        ref maxp1_);

                                                    ptsMin.Add(ConPoint3d(minp1_));
                                                    ptsMax.Add(maxp1_);


                                                    width1 = maxp1_.X - minp1_.X;


                                                    ptsScale.Add(Math.Truncate(brselect.ScaleFactors.X).ToString());
                                                    ptsWidth.Add(Convert.ToInt32(width1).ToString());
                                                    ptsAng.Add(brselect.Rotation);
                                                }
                                            }

                                        }
                                    }
                                }
                            }
                        }

                        form1.Close();
                    }

                }
                else
                {
                    // No entity matched in the area, so the lists stay as they were and
                    // FilterSelectionSet_do will find nothing new.
                    UtilP.InfoMsg("error", "자료 없음 1");
                }
            }
            catch (System.Exception ex)
            {
                form1.Close();
                Util.InfoMsg("error FilterSelectionSet=>", ex.Message.ToString());
            }
        }

        /// <summary>
        /// Returns the frame width divided by 420 and rounded up, as text. For example, a width of
        /// 8400 gives "20" and a width of 500 gives "2", whatever paper name is passed.
        /// </summary>
        public string get_Width_SCALE(Entity acEnt, string papersize)
        {
            // 포인트 변수 선언
            Point3d acPnt3dMinPoint, acPnt3dMaxPoint;

            // 최소점과 최대점 각각의 값을 저장
            acPnt3dMinPoint = acEnt.Bounds.Value.MinPoint;
            acPnt3dMaxPoint = acEnt.Bounds.Value.MaxPoint;

            // 출력용지를 따라서가 다른다 
            int a3width = Convert.ToInt32(Math.Ceiling((acPnt3dMaxPoint.X - acPnt3dMinPoint.X) / 420 * 1));
            return a3width.ToString();
        }


        public void FilterSelectionSet_do(string bname, string fcnt)
        {
            // Copied before ptsMin is deduplicated further down, so that indexes found in this
            // copy still line up with ptsMax, ptsAng, ptsScale and ptsWidth.
            List<Point3d> ptsMin2 = new List<Point3d>(ptsMin);
            // Returns the index-th max corner with Z set to 0, or the origin if the index is past
            // the end.
            Point3d get_maxarray(int index)
            {
                int i = 0;
                Point3d ret = new Point3d(0, 0, 0);
                foreach (Point3d pt in ptsMax.ToList())
                {
                    if (i == index)
                    {
                        ret = new Point3d(pt.X, pt.Y, 0);
                        break;
                    }
                    i++;
                }
                return ret;
            }

            // 용지 크기별 축척
            double get_asch(int maxi)
            {
                // h1 is the X extent and w1 the Y extent. The larger of the two is divided by the
                // paper width in mm (A4 285, A3 420, A2 594, A1 841) and rounded to 4 places. A
                // frame 8400 wide and 5940 tall on A3 gives 8400/420 = 20. A paper name with none
                // of these sizes gives 0.
                double h1 = Math.Abs(Convert.ToInt32(
                    ptsMin2[maxi].X - ptsMax[maxi].X));
                double w1 = Math.Abs(Convert.ToInt32(
                    ptsMin2[maxi].Y - ptsMax[maxi].Y));

                double asch = 0;

                if (w1 >= h1)
                {
                    if (papersize.Contains("A4"))
                        asch = Math.Round(w1 / 285, 4);
                    else if (papersize.Contains("A3"))
                        asch = Math.Round(w1 / 420, 4);
                    else if (papersize.Contains("A2"))
                        asch = Math.Round(w1 / 594, 4);
                    else if (papersize.Contains("A1"))
                        asch = Math.Round(w1 / 841, 4);
                }
                else
                {
                    if (papersize.Contains("A4"))
                        asch = Math.Round(h1 / 285, 4);
                    else if (papersize.Contains("A3"))
                        asch = Math.Round(h1 / 420, 4);
                    else if (papersize.Contains("A2"))
                        asch = Math.Round(h1 / 594, 4);
                    else if (papersize.Contains("A1"))
                        asch = Math.Round(h1 / 841, 4);
                }
                return asch;
            }

            try
            {
                ObjectIdCollection fileIds = new ObjectIdCollection();

                // Shared with the local functions below. Naming mode "0" fills them in the main
                // loop, and mode "2" fills them inside get_filename.
                string filenm1 = "";
                string filenm2 = "";

                List<string> dwfFiles = new List<string>();
                dwfFiles.Clear();

                // 폴리선, br, 블럭일 때를 구분 그리고 폴리선 선에 따라서 구분한다

                Document doc = Application.DocumentManager.MdiActiveDocument;
                Database db = doc.Database;
                Editor ed = doc.Editor;

                string[] dd = work.Split('_');

                string filename = "";

                int icnt = 1;

                string orient = "L";

                double ang = 0.0;

                // Finds the first index in the undeduplicated copy whose X and Y exactly equal the
                // given point. Both sides come from the same rounded values, so this matches; a
                // point that is not found maps to index 0.
                int get_arrayindex(double px, double py)
                {
                    int index = 0;
                    int ret = 0;
                    foreach (Point3d pt in ptsMin2)
                    {
                        if (pt.X == px && pt.Y == py)
                        {
                            ret = index;
                            break;
                        }
                        index++;
                    }
                    return ret;
                }

                // Builds the full .dwg path for one frame. An empty result means no name could be
                // built, and callers skip the frame by checking the length. It also sets the
                // shared filename variable.
                string get_filename(Point3d minp1_, Point3d maxp1_, int cnt_)
                {
                    // 단일 내보내기

                    if (cno.Equals("1"))
                    {
                        // 기존이름으로 변경
                        string new_fcnt = (Convert.ToInt32(fcnt) + cnt_).ToString();

                        // For example, fcnt "1" and cnt_ 4 give number 5, passed to
                        // Util.PaddingLeftByZero with width 3, under "<folder>dwg\\".
                        filename = folder + "dwg\\" + fname + " "
                            + Util.PaddingLeftByZero(new_fcnt.ToString(), 3) + ".dwg";
                    }
                    else if (cno.Equals("0"))
                    {
                        // Mode "0" relies on filenm1/filenm2 read from layer text just before. If
                        // both are empty the user gets a message and the frame is skipped.
                        if (filenm1.Length >= 1 || filenm2.Length >= 1)
                        {
                            if (fcnt.Length > 0)
                                filename = folder + "dwg\\" + fcnt + " " + filenm1 + " " + filenm2 + ".dwg";
                            else
                            { 
                                filename = folder + "dwg\\" + filenm1 + " " + filenm2 + ".dwg";
                            }

                        }
                        else
                        {
                            System.Windows.Forms.MessageBox.Show("파일명을 만들수 없습니다.\n레이어명을 다시 확인 바랍니다.");
                            return "";
                        }
                    }
                    else if (cno.Equals("2"))
                    {
                        // Mode "2" clears the name parts first so that text from the previous
                        // frame cannot leak into this one.
                        filename = "";
                        filenm1 = "";
                        filenm2 = "";

                        export_gettext gettext = new export_gettext(doc, db, ed,
                            orient, 1);


                        // When the frame has the same orientation as the sample, text is read at
                        // the same offsets. Otherwise a rotated lookup is used with iorient as the
                        // turn.
                        if (orientSelect.Equals(orient))
                        {
                            // 폴리선, 블럭 명과 비교해서 하면 된다 

                            gettext.textcount = 1;

                            filenm1 = gettext.GetText_Area_pos_read2(minp1, maxp1, minp1_, maxp1_,
                             X21, Y21, X31, Y31, 1);

                            gettext.textcount = 2;

                            filenm2 = gettext.GetText_Area_pos_read2(minp1, maxp1, minp1_, maxp1_,
                             X21t, Y21t, X31t, Y31t, 1);
                        }
                        else
                        {
                            int iorient = 90;
                            // 도면과 객체와 회전값이 일치하지 않는다
                            double rangleOri = Util.RadianToDegree(angleOri);
                            double rang = Util.RadianToDegree(ang);

                            // 도면과 폴리선이 회전값이 똑 같은 경우 아무 문제가 없다 
                            // 해당이 회전한 상태이면  L, P는 270도와 일치한다

                            if (rangleOri == 0 && rang == 270)
                            {
                                iorient = 90;
                            }
                            else
                            {
                                if (rangleOri == 270 && rang == 0)
                                {
                                    iorient = 270;
                                }
                            }



                            double angleAng1 = Util.RadianToDegree(ang);

                            if (selectent.Equals("INSERT"))
                            {
                                gettext.textcount = 1;

                                filenm1 = gettext.GetText_Area_pos_read_Portate_INSERT(minp1, maxp1,
                                    minp1_, maxp1_, X21, Y21, X31, Y31, 1, blockname, textlayer, iorient);

                                gettext.textcount = 2;

                                filenm2 = gettext.GetText_Area_pos_read_Portate_INSERT(minp1, maxp1, minp1_, maxp1_,
                                X21t, Y21t, X31t, Y31t, 1, blockname, textlayer, iorient);
                            }
                            else
                            {
                                // 도곽과 폴리선과 회전값이 맞지 않은 경우

                                if (orientSelect.Equals("L") && orient.Equals("P"))
                                {
                                    iorient = 90;
                                }
                                else
                                {
                                    iorient = 270;
                                }

                                gettext.textcount = 1;

                                filenm1 = gettext.GetText_Area_pos_read_Portate_POLY(minp1, maxp1,
                                     minp1_, maxp1_, X21, Y21, X31, Y31,
                                    1, lineWeight, textlayer, iorient, polyLayer, colorindex);



                                gettext.textcount = 2;

                                filenm2 = gettext.GetText_Area_pos_read_Portate_POLY(minp1, maxp1, minp1_, maxp1_,
                                X21t, Y21t, X31t, Y31t, 1,
                                lineWeight, textlayer, iorient, polyLayer, colorindex);
                            }
                        }



                        // At least one of the two texts must be found. If neither is, the empty
                        // filename is returned and the frame produces no file.
                        if (filenm1.Length >= 1 || filenm2.Length >= 1)
                            filename = folder + "dwg\\" + filenm1 + " " + filenm2 + ".dwg";
                        else
                        {
                            return filename;
                        }
                    }
                    return filename;
                }

                // Selects everything inside the padded frame and, when a name can be built, writes
                // it to that DWG and records the name and scale. If the selection fails, the frame
                // is skipped without a message.
                void do_wblock(string brname,
                    Point3d minp1__, Point3d maxp1__, int cnt_, string Scale_)
                {
                    PromptSelectionResult prRes6 = execFilter_block(brname,
                        minp1__, maxp1__, padskip2);

                    using (Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        if (prRes6.Status == PromptStatus.OK)
                        {
                            filename = get_filename(minp1__, maxp1__, cnt_);

                            if (filename.Length > 2)
                            {
                                // 파일별 팔레트 선택을할때 폴리선 크기 대로 만든다
                                draw.JWBlock_do(prRes6, filename, "left");

                                dwfFiles.Add(filename);
                                scales.Add(Scale_);
                            }
                        }
                    }
                }

                scales.Clear();

                dwfFiles.Clear();

                // With no frames collected the whole export step does nothing.
                if (ptsMin.Count > 0)
                {
                    icnt = 0;

                    lisp.okcnt = 0;
                    // maxcnt is taken before Distinct runs, so it counts duplicate frames as well.
                    lisp.maxcnt = ptsMin.Count;

                    layoutName = LayoutManager.Current.CurrentLayout;

                    lisp.layout_name = layoutName;

                    // Frames whose rounded min corners coincide are processed once. get_arrayindex
                    // returns the first matching index, so that entry's max corner, scale and
                    // angle are the ones used.
                    ptsMin = ptsMin.Distinct().ToList();

                    form1 = new FmProgress();
                    form1.maxr = ptsMin.Count;
                    form1.SetProgressValue_title("");

                    // Each enabled flag overwrites the title in turn, so the last enabled one is
                    // shown.
                    if (dd[0].Equals("1"))
                    {
                        form1.SetProgressValue_title("2.DWG 분리중..");
                        form1.Show();
                    }
                    if (dd[1].Equals("1"))
                    {
                        form1.SetProgressValue_title("2.PDF 준비작업중..");
                        form1.Show();
                    }
                    if (dd[2].Equals("1"))
                    {
                        form1.SetProgressValue_title("2.프린트 준비작업중..");
                        form1.Show();
                    }

                    form1.InitProgressBar1(1, "");

                    // Processes frames in rows from the top down and left to right within a row.
                    // For example, mins (0,500), (600,500) and (0,0) are taken in that order, and
                    // icnt numbering, and so the file names, follow it.
                    foreach (Point3d pt1 in ptsMin.OrderByDescending
                        (p => p.Y).ThenBy(p => p.X))
                    {
                        lisp.okcnt = icnt;

                        // 블럭과 오리엔트
                        int ix = get_arrayindex(pt1.X, pt1.Y);

                        Point3d ptsMin1 = new Point3d(pt1.X, pt1.Y, 0);

                        Point3d ptsMax2 = get_maxarray(ix);

                        // Called with each frame's corners before its text is read.
                        ExtensionMethods.ZoomWindow20(ed,
                            pt1, ptsMax2);


                        // h1 is the X extent and w1 the Y extent, so a 297-wide, 420-tall frame
                        // has w1 > h1 and becomes "P".
                        double h1 = Math.Abs(Convert.ToInt32(
                         ptsMin2[ix].X - ptsMax[ix].X));
                        double w1 = Math.Abs(Convert.ToInt32(
                            ptsMin2[ix].Y - ptsMax[ix].Y));



                        // Read here so that get_filename, which captures ang, sees the current
                        // frame's rotation.
                        ang = ptsAng[ix];

                        // 가로/세로 비교

                        orient = "L";
                        if (w1 > h1)
                        {
                            orient = "P";
                        }

                        // Mode "0" reads the name parts from text on the two configured layers
                        // inside this frame. Surrounding spaces are trimmed.
                        if (cno.Equals("0"))
                        {
                            export_gettext gettext = new export_gettext(doc, db, ed, orient, 1);


                            gettext.orient = orient;

                            filenm1 = gettext.get_Layer_text(ptsMin1, ptsMax2, layer_cnt).Trim();

                            gettext.textcount = 2;

                            filenm2 = gettext.get_Layer_text(ptsMin1, ptsMax2, layer_nm).Trim();

                        }

                        // dwg 분리작업 시작
                        if (dd[0].Equals("1"))
                        {
                            form1.InitProgressBar1(icnt + 1, (icnt + 1).ToString() + " / " + ptsMin.Count.ToString());
                            form1.Update();

                            // A block scale above 1 is used as is. Otherwise the scale is the
                            // width divided by 420 and rounded up, so a polyline frame 8400 wide
                            // gets "20".
                            if (Convert.ToInt32(ptsScale[ix]) > 1)
                            {
                                do_wblock("br.Name", ptsMin1, ptsMax2, icnt, ptsScale[ix].ToString());
                            }

                            else
                            {
                                string sc = Convert.ToInt32(
                                    Math.Ceiling(Convert.ToInt32(ptsWidth[ix]) / 420d
                                    )).ToString();

                                do_wblock("br.Name", ptsMin1, ptsMax2, icnt, sc.ToString());
                            }
                        }


                        // pdf분리작업 시작   

                        if (dd[1].Equals("1"))
                        {
                            form1.InitProgressBar1(icnt + 1, (icnt + 1).ToString() + " / " + ptsMin.Count.ToString());
                            form1.Update();

                            filename = get_filename(ptsMin1, ptsMax2, icnt);

                            // Moves the name from the dwg subfolder to the pdf subfolder, so
                            // "<folder>dwg\\A B.dwg" becomes "<folder>pdf\\A B.pdf". This assumes
                            // get_filename built the path under folder + "dwg\\".
                            if (filename.Length > 1)
                            {
                                // The "dwg\\" subfolder and the ".dwg" extension become pdf. Commas are
                                // turned into spaces because they could upset the command-line arguments.
                                filename = folder + "pdf\\" + filename.Substring((folder + "dwg\\").Length);
                                filename = filename.Substring(0, filename.Length - 4) + ".pdf";
                                filename = filename.Replace(",", " ");

                                // Waits until no plot is running, checking up to 2000 times 500 ms
                                // apart (about 1000 s). If the plotter never becomes idle, this
                                // frame gets no PDF and no entry in pdfFiles.
                                for (int i = 0; i < 2000; i++)
                                {
                                    if (PlotFactory.ProcessPlotState == ProcessPlotState.NotPlotting)
                                    {
                                        string spt = pt1.X.ToString() + "," + pt1.Y.ToString();
                                        string ept = ptsMax2.X.ToString() + "," + ptsMax2.Y.ToString();

                                        double asch = 0;

                                        asch = get_asch(ix);

                                        // With margin 5 and asch 20, conMargin gives "21.00", so
                                        // the fixed-scale call passes "1=21.00".
                                        if (zoom.Equals("1"))
                                        {
                                            lisp.OpenPDF_do(filename, spt, ept,
                                            conMargin(asch), "FIT", plotname, papersize, stylectb, orient,
                                            ptsAng[ix].ToString());
                                        }
                                        else
                                        {
                                            lisp.OpenPDF_do(filename, spt, ept,
                                           conMargin(asch), "1=" + conMargin(asch), plotname, papersize, stylectb, orient,
                                           ptsAng[ix].ToString());
                                        }

                                        pdfFiles.Add(filename);

                                        break;
                                    }
                                    UtilP.DelaySystem(500);
                                }
                            }

                            // After the last deduplicated frame, OpenPDF_do_Last3 is called once.
                            // The check lives inside the PDF branch, so it only happens when PDF
                            // export is enabled.
                            if (icnt == ptsMin.Count - 1)
                            {
                                // 마지막에 pdfpreview를 작동시킨다 
                                for (int i = 0; i < 1; i++)
                                {
                                    lisp.OpenPDF_do_Last3();
                                }
                            }
                        }

                        // 프린트  분리작업 시작   
                        // 출력물은 분리하지 않는다 
                        if (dd[2].Equals("1"))
                        {
                            // Orientation is worked out the same way as above: a frame taller than
                            // it is wide becomes "P".
                            orient = "L";
                            double h2 = Math.Abs(Convert.ToInt32(
                             ptsMin2[ix].X - ptsMax[ix].X));
                            double w2 = Math.Abs(Convert.ToInt32(
                                ptsMin2[ix].Y - ptsMax[ix].Y));

                            if (w2 > h2)
                            {
                                orient = "P";
                            }

                            for (int i = 0; i < 2000; i++)
                            {
                                if (PlotFactory.ProcessPlotState == ProcessPlotState.NotPlotting)
                                {

                                    string spt = pt1.X.ToString() + "," + pt1.Y.ToString();
                                    double asch1 = 0;
                                    string ept = ptsMax2.X.ToString() + "," + ptsMax2.Y.ToString();

                                    asch1 = get_asch(ix);

                                    // The print branch tests zoom against "0" while the PDF branch
                                    // tests "1", so both agree for "0" and "1" and differ for any
                                    // other value.
                                    if (zoom.Equals("0"))
                                    {
                                        lisp.OpenPrint_do(filename, spt, ept,
                                     conMargin(asch1), "1=" + conMargin(asch1), plotname,
                                     papersize, stylectb, orient,
                                     ptsAng[ix].ToString());
                                    }
                                    else
                                    {
                                        lisp.OpenPrint_do(filename, spt, ept,
                                       conMargin(asch1), "FIT",
                                      plotname, papersize, stylectb, orient,
                                      ptsAng[ix].ToString());
                                    }
                                    break;
                                }

                                UtilP.DelaySystem(500);
                            }


                        }

                        icnt++;
                    }

                    // A DWG split ends with only the progress window closing. Otherwise, with the
                    // "API" route, the collected lisp.pdfPreview is handed to PLOT5 to run the
                    // batch.
                    if (dd[0].Equals("1"))
                    {
                        form1.Close();
                    }
                    else
                    {
                        form1.Close();

                        if (selectplot.Equals("API"))
                        {
                            form1.Close();

                            PLOT5 plot = new PLOT5();

                            plot.pdfPreview = lisp.pdfPreview;

                            plot.devname = plotname;
                            plot.media_name = papersizeori;
                            plot.layout_name = layoutName;



                            // The PDF flag is checked second, so when both PDF and print are set,
                            // IsPrint ends up false.
                            if (dd[2].Equals("1"))
                            {
                                plot.IsPrint = true;
                            }
                            if (dd[1].Equals("1"))
                            {
                                plot.IsPrint = false;
                            }

                            plot.stylecb = stylectb;

                            plot.MPLOT5();
                        }
                    }

                }
            }
            catch (System.Exception ex)
            {
                form1.Close();

                Util.InfoMsg("error FilterSelectionSet_do=>", ex.Message.ToString());
            }
        }


        private async Task AwaitAndProcessAsync(Task<bool> task)
        {
            Util.DelaySystem(1000);
            await task;
        }


        /// <summary>
        /// Blocks the calling thread and rechecks once a second until every path in pdfFiles exists
        /// on disk, then returns true.
        /// </summary>
        public bool PDF_DELAY(string filename)
        {
            bool brun = false;

            while (brun == false)
            {
                int hval = 0;

                for (int i = 0; i < pdfFiles.Count; i++)
                {
                    if (System.IO.File.Exists(pdfFiles[i]) == false)
                    {
                        brun = false;
                    }
                    else
                    {
                        hval++;
                    }

                    if (hval == pdfFiles.Count)
                    {
                        brun = true;
                        break;
                    }
                }
                Util.DelaySystem(1000);
            }
            return brun;
        }

        ///<summary>  분리 하기 전에 선택</summary>
        public PromptSelectionResult execFilter_block(string bname_,
             Point3d minp_, Point3d maxp_, double addvalue_)
        {
            // The padding always comes from padskip2, not from the parameter. For min (0,0), max
            // (420,297) and padding 10, the window runs from (430,307) to (-10,-10).
            double addvalue = padskip2;

            // Win, Cp 윈도우 방식, 폴리곤 스킵방식 구분

            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;

            PromptSelectionResult prRes = null;


            Point3d pip1 = new Point3d(minp_.X - addvalue, maxp_.Y + addvalue, 0);
            Point3d pip2 = new Point3d(maxp_.X + addvalue, maxp_.Y + addvalue, 0);
            Point3d pip3 = new Point3d(maxp_.X + addvalue, minp_.Y - addvalue, 0);
            Point3d pip4 = new Point3d(minp_.X - addvalue, minp_.Y - addvalue, 0);

            Point3dCollection pp = new Point3dCollection();
            pp.Add(pip1);
            pp.Add(pip2);
            pp.Add(pip3);
            pp.Add(pip4);

            // 도곽선택방식이 결정됨


            if (filtermethod.Equals("WI"))
            {
                // No filter is applied here: every entity lying fully inside the padded window, or
                // the polygon below, becomes part of the frame's wblock.
                prRes = ed.SelectWindow(pip2, pip4);
            }
            else
            {
                prRes = ed.SelectWindowPolygon(pp);
            }

            return prRes;
        }

        /// <summary>
        /// Lines frames up side by side. After one insertion point is picked, each block the user
        /// picks has everything inside its padded bounds moved so that its min corner lands at the
        /// insertion point plus a running X offset. The loop runs up to 100 times and stops at the
        /// first pick that yields no block.
        /// </summary>
        [CommandMethod("apm")]
        public void apm()
        {
            BlockReference select_wblock()
            {
                Document doc = Application.DocumentManager.MdiActiveDocument;
                Database db = doc.Database;
                Editor ed = doc.Editor;

                BlockReference br = null;

                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    PromptEntityOptions peo = new PromptEntityOptions("\n 폼 블럭 선택하세요!");
                    // Removing and then re-adding BlockReference with exact matching leaves it as
                    // the only class the prompt accepts.
                    peo.RemoveAllowedClass(typeof(BlockReference));
                    peo.SetRejectMessage("Objet non valide.");
                    peo.AddAllowedClass(typeof(BlockReference), true);

                    PromptEntityResult per = ed.GetEntity(peo);

                    if (per.Status == PromptStatus.OK)
                    {
                        br = tr.GetObject(per.ObjectId, OpenMode.ForWrite) as BlockReference;
                        return br;
                    }
                    // A cancelled or failed pick returns null, which makes apm stop.
                    return br;
                }
            }

            Point3d select_wblock_pickpoint()
            {
                Document doc = Application.DocumentManager.MdiActiveDocument;
                Database db = doc.Database;

                Point3d ptPick = new Point3d(0, 0, 0);

                using (db.TransactionManager.StartTransaction())
                {
                    PromptPointOptions ppo = new PromptPointOptions("");
                    ppo.Message = "\n 삽입할 포인트 클릭 ";

                    PromptPointResult ppr = doc.Editor.GetPoint(ppo);

                    if (ppr.Status == PromptStatus.OK)
                    {
                        ptPick = ppr.Value;
                        return ptPick;
                    }
                }
                // A cancelled pick leaves the insertion point at the origin.
                return ptPick;
            }

            Point3d ptInsert = select_wblock_pickpoint();
            double offset = 0;

            for (int i = 0; i < 100; i++)
            {
                BlockReference br = null;
                br = select_wblock();

                if (br != null)
                {
                    Point3d minp = br.Bounds.Value.MinPoint;
                    Point3d maxp = br.Bounds.Value.MaxPoint;

                    // The "brname" and padding arguments do not change the selection, because
                    // execFilter_block always uses padskip2 and filtermethod.
                    PromptSelectionResult prRes = execFilter_block("brname", minp, maxp, 1);

                    Point3d pip = new Point3d(ptInsert.X + offset, ptInsert.Y, 0);

                    move_selection(prRes, minp, maxp, pip);

                    // Each frame is followed by a 1000-unit gap. A first frame 8400 wide puts the
                    // next one's min corner at insertion X + 9400.
                    offset = offset + Math.Abs(maxp.X - minp.X) + 1000;
                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Splits the dialog result on ';' into [0] kind and [1] font or style name. Kind "font"
        /// restyles text inside a picked area; any other kind changes the font of every text style.
        /// </summary>
        public void fontreplace(string tag)
        {
            string str = "";
            string aa = "";
            string fontname = "";

            if (WUtil.Call_FormSelExport_Print(tag, aa, ref str) == DialogResult.OK)
            {
                string[] sp = str.Split(';');

                string kind = sp[0];
                fontname = sp[1];

                if (kind.Equals("font"))
                {
                    FilterSelectionSet_FONT(fontname, 1);
                    return;
                }

                FilterSelectionSet_style(fontname, 1);
            }
        }

        /// <summary>
        /// Crossing selection, so any text touching the picked rectangle, grown by addvalue, is
        /// restyled. Each text gets the named style, which is created empty if it is missing.
        /// </summary>
        public static void FilterSelectionSet_FONT(string fname, int addvalue)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            PromptPointOptions optPnt1 = new PromptPointOptions("\nSelect first corner of plot area: ");
            optPnt1.AllowNone = false;

            PromptPointResult resPnt = ed.GetPoint(optPnt1);

            if (resPnt.Status != PromptStatus.OK)
            {
                return;
            }

            Point3d ptFirst = resPnt.Value;

            PromptCornerOptions optCorner = new PromptCornerOptions("\nSelect second corner of plot area: ", ptFirst);

            resPnt = ed.GetCorner(optCorner);

            if (resPnt.Status != PromptStatus.OK)
            {
                return;
            }

            Point3d ptSecond = resPnt.Value;

            TypedValue[] acTypValAr = new TypedValue[1];
            acTypValAr.SetValue(new TypedValue((int)
                DxfCode.Start, "TEXT,MTEXT"), 0);

            // The polygon is built from the first pick minus addvalue and the second pick plus
            // addvalue. It is grown outward only when the first pick is the lower-left corner.
            Point3d pip1 = new Point3d(ptFirst.X - addvalue, ptFirst.Y - addvalue, 0);
            Point3d pip2 = new Point3d(ptFirst.X - addvalue, ptSecond.Y + addvalue, 0);
            Point3d pip3 = new Point3d(ptSecond.X + addvalue, ptSecond.Y + addvalue, 0);
            Point3d pip4 = new Point3d(ptSecond.X + addvalue, ptFirst.Y - addvalue, 0);

            Point3dCollection pp = new Point3dCollection();
            pp.Add(pip1);
            pp.Add(pip2);
            pp.Add(pip3);
            pp.Add(pip4);

            SelectionFilter acSelFtr = new SelectionFilter(acTypValAr);

            PromptSelectionResult prRes = null;
            prRes = ed.SelectCrossingPolygon(pp, acSelFtr);

            if (prRes.Status == PromptStatus.OK)
            {
                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    BlockTable bt = tr.GetObject(db.BlockTableId, OpenMode.ForWrite) as BlockTable;

                    SelectionSet ss = prRes.Value;

                    tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite);

                    foreach (SelectedObject sObj in ss)
                    {
                        if (sObj != null)
                        {
                            // Each selected object is tried both as single-line text and as
                            // multi-line text, and whichever cast succeeds is handled.
                            DBText text = tr.GetObject(sObj.ObjectId, OpenMode.ForRead) as DBText;

                            TextStyleTable tst = tr.GetObject(doc.Database.TextStyleTableId, OpenMode.ForRead) as TextStyleTable;

                            // The style is created at most once, as an empty record with only a
                            // name. Every later lookup then finds it.
                            if (!tst.Has(fname))
                            {
                                tst.UpgradeOpen();

                                TextStyleTableRecord tstr = new TextStyleTableRecord();
                                tstr.Name = fname;

                                tst.Add(tstr);
                                tr.AddNewlyCreatedDBObject(tstr, true);
                            }

                            if (text != null)
                            {
                                text.UpgradeOpen();
                                text.TextStyleId = tst[fname];
                            }

                            // Multi-line text is exploded, and only its single-line pieces get the
                            // style and are added to the owner block. The original is then erased,
                            // so pieces of any other type are dropped.
                            MText mtext = tr.GetObject(sObj.ObjectId, OpenMode.ForRead) as MText;

                            if (mtext != null)
                            {

                                BlockTableRecord ms = (BlockTableRecord)tr.GetObject(
                                    mtext.OwnerId, OpenMode.ForWrite);

                                // 여러줄 문자는 분해해서 문자 스타일 적용
                                DBObjectCollection objs = new DBObjectCollection();
                                mtext.Explode(objs);

                                foreach (DBObject obj in objs)
                                {
                                    Entity ent = obj as Entity;

                                    if (ent != null)
                                    {
                                        DBText dbtext = obj as DBText;

                                        if (dbtext != null)
                                        {
                                            // A missing style was created above.
                                            dbtext.TextStyleId = tst[fname];
                                            ms.AppendEntity(ent);
                                            tr.AddNewlyCreatedDBObject(ent, true);
                                        }
                                    }
                                }

                                mtext.UpgradeOpen();
                                mtext.Erase();
                            }
                        }
                    }

                    tr.Commit();
                    doc.Editor.Regen();
                }
            }
        }

        /// <summary>
        /// Replaces the typeface of every text style with fname. Bold and italic are set to false,
        /// while each style's character set and pitch-and-family are kept.
        /// </summary>
        public static void FilterSelectionSet_style(string fname, int addvalue)
        {
            string msg = "";

            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                foreach (ObjectId id in (SymbolTable)tr.GetObject(db.TextStyleTableId, OpenMode.ForWrite))
                {
                    TextStyleTableRecord tstr = (TextStyleTableRecord)tr.GetObject(id, OpenMode.ForWrite);

                    msg += string.Format("\nName: {0}", tstr.Name);

                    FontDescriptor font = tstr.Font;

                    FontDescriptor newfont = new FontDescriptor(fname, false, false,
                        font.CharacterSet, font.PitchAndFamily);

                    tstr.Font = newfont;
                }

                doc.Editor.Regen();
                tr.Commit();
            }

            msg += "end";
        }

        // 블럭을 분해해서 가장 넓은 폴리선의 범위를 구한다
        public double get_ExplodeEntities_width(Document doc, Database acCurDb, Editor ed,
            Transaction acTrans1_, BlockReference acBlock_,
            ref Point3d minp1_, ref Point3d maxp1_)
        {
            // Explodes the block in memory without adding the pieces to the database. It checks
            // polylines at the top level and one nesting level down, and keeps the bounds of the
            // widest one longer than 10. For example, widths 420 and 8400 return 8400 with that
            // polyline's corners. With no qualifying polyline it returns 0 and leaves the ref
            // corners unchanged.
            double maxwidth = 0;

            using (Transaction tr = acCurDb.TransactionManager.StartTransaction())
            {
                BlockTable bt = tr.GetObject(acCurDb.BlockTableId, OpenMode.ForRead) as BlockTable;

                tr.GetObject(bt[BlockTableRecord.ModelSpace], OpenMode.ForWrite);

                DBObjectCollection objs = new DBObjectCollection();
                acBlock_.Explode(objs);

                foreach (Entity ent in objs)
                {
                    BlockReference br = ent as BlockReference;

                    if (br != null)
                    {
                        DBObjectCollection subobjs = new DBObjectCollection();
                        br.Explode(subobjs);

                        foreach (object sub in subobjs)
                        {
                            Polyline subpoly = (Entity)sub as Polyline;

                            if (subpoly != null && subpoly.Length > 10)
                            {
                                Point3d minp = subpoly.Bounds.Value.MinPoint;
                                Point3d maxp = subpoly.Bounds.Value.MaxPoint;

                                double width = Math.Abs(maxp.X - minp.X);

                                if (width > maxwidth)
                                {
                                    maxwidth = width;
                                    minp1_ = minp;
                                    maxp1_ = maxp;
                                }
                            }
                        }
                    }

                    Polyline poly = ent as Polyline;

                    if (poly != null && poly.Length > 10)
                    {
                        Point3d minp = poly.Bounds.Value.MinPoint;
                        Point3d maxp = poly.Bounds.Value.MaxPoint;

                        double width = Math.Abs(maxp.X - minp.X);

                        if (width > maxwidth)
                        {
                            maxwidth = width;
                            minp1_ = minp;
                            maxp1_ = maxp;
                        }
                    }
                }
            }

            return maxwidth;
        }

        public double get_PolyWidth(Polyline mPoly2, ref Point3d minp1_, ref Point3d maxp1_)
        {
            double maxwidth = 0;

            // maxwidth starts at 0, so any polyline longer than 10 with some X extent replaces the
            // corners and returns its width. Shorter or null polylines return 0 and leave the
            // corners as passed.
            if (mPoly2 != null && mPoly2.Length > 10)
            {
                Point3d minp = mPoly2.Bounds.Value.MinPoint;
                Point3d maxp = mPoly2.Bounds.Value.MaxPoint;

                double width = Math.Abs(maxp.X - minp.X);

                if (width > maxwidth)
                {
                    maxwidth = width;
                    minp1_ = minp;
                    maxp1_ = maxp;
                }
            }

            return maxwidth;
        }

        /// <summary>
        /// Moves a collected frame polyline onto the DEFPOINTS layer and sets it visible,
        /// committing in a transaction of its own.
        /// </summary>
        public void set_PolyLayer(Database acCurDb, Polyline mPoly2)
        {
            using (Transaction tr = acCurDb.TransactionManager.StartTransaction())
            {
                if (mPoly2 != null)
                {
                    mPoly2.UpgradeOpen();
                    mPoly2.Layer = "DEFPOINTS";
                    mPoly2.Visible = true;

                    tr.Commit();
                }
            }
        }

        /// <summary>
        /// Merges a folder of drawings. After a point is picked, each .dwg file in the folder from
        /// field [4] of the dialog result is inserted as a block, placed left to right with 100
        /// units between them, and then the user is asked what to explode.
        /// </summary>
        [CommandMethod("apdu")]
        public void apdu(string tag)
        {
            Point3d ptInsert;

            string str = "";
            string aa = "";

            if (WUtil.Call_FormSelExport_union(tag, aa, ref str) == DialogResult.OK)
            {
                string[] sp = str.Split(';');

                // The default is replaced at once by field [4], so the folder always comes from
                // the dialog.
                string dir = @"c:\1\";

                dir = sp[4];
                fcnt = sp[6];
                cno = sp[7];
                zoom = sp[8];
                layer_nm = sp[9];
                layer_cnt = sp[10];

                Document doc = Application.DocumentManager.MdiActiveDocument;
                Database db = doc.Database;
                Editor ed = doc.Editor;

                try
                {
                    PromptPointOptions optPnt = new PromptPointOptions("\n 삽입할 포인트에 클릭: ");
                    optPnt.AllowNone = false;

                    PromptPointResult resPnt = ed.GetPoint(optPnt);

                    if (resPnt.Status == PromptStatus.OK)
                    {
                        ptInsert = resPnt.Value;
                    }
                    else
                    {
                        return;
                    }
                }
                catch (System.Exception ex)
                {
                    Util.InfoMsg("error", ex.Message.ToString());
                    return;
                }

                int icnt = 1;

                using (Transaction tr = db.TransactionManager.StartTransaction())
                {
                    double width = 0;

                    if (Directory.Exists(dir))
                    {
                        DirectoryInfo di = new DirectoryInfo(dir);

                        double px = ptInsert.X;
                        double py = ptInsert.Y;

                        // The fields [6] to [10] are stored even though this method itself only
                        // reads the folder.
                        foreach (FileInfo fi in di.GetFiles())
                        {
                            if (fi.Extension.ToLower().CompareTo(".dwg") == 0)
                            {
                                string filepath = fi.FullName;

                                string stamp = DateTime.Now.ToString("yyyyMMddHHmmss");
                                // The timestamp plus a counter passed to Util.PaddingLeftByZero
                                // keeps block names distinct within one run, even when several
                                // files are inserted in the same second.
                                string blkname = "SASACDWG_" + stamp + "_" + Util.PaddingLeftByZero(icnt.ToString(), 3);

                                if (File.Exists(filepath))
                                {
                                    tr.Dispose();

                                    ptInsert = new Point3d(px, py, 0);

                                    Util.InsertBlock6(ptInsert, filepath, blkname, 0, ref width, 0, "1", "1", "");

                                    // The next file starts after this one's width plus 100. For
                                    // example, widths 420 and 594 starting at x=0 put the second
                                    // insertion at x=520 and the third at x=1214.
                                    px = px + width + 100;

                                    // After the last DWG of the folder comes the final explode prompt.
                                    if (di.GetFiles().Count(f => f.Extension.ToLower().CompareTo(".dwg") == 0) == icnt)
                                    {
                                        ExplodeEntities();
                                    }

                                    icnt++;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Explodes every block reference lying fully inside a picked window by one level. The
        /// pieces are added to the current space and the original inserts are erased.
        /// </summary>
        public void FilterSelectionSet_explode()
        {
            try
            {
                Document doc = Application.DocumentManager.MdiActiveDocument;
                Database db = doc.Database;
                Editor ed = doc.Editor;

                PromptPointOptions optPnt1 = new PromptPointOptions("\nSelect first corner of explode area: ");
                optPnt1.AllowNone = false;

                PromptPointResult resPnt1 = ed.GetPoint(optPnt1);

                if (resPnt1.Status != PromptStatus.OK)
                {
                    return;
                }

                Point3d ptOri1 = resPnt1.Value;

                PromptCornerOptions optPntCorner = new PromptCornerOptions("\nSelect second corner of explode area: ", ptOri1);

                PromptPointResult resPntCorner = ed.GetCorner(optPntCorner);

                if (resPntCorner.Status != PromptStatus.OK)
                {
                    return;
                }

                Point3d ptOriCorner = resPntCorner.Value;

                Point3d ptOrimin = new Point3d(0, 0, 0);
                Point3d ptOrimax = new Point3d(0, 0, 0);

                UtilP.Convert_MinMax(ptOri1, ptOriCorner, 1, ref ptOrimin, ref ptOrimax);

                PromptSelectionResult prRes = null;

                TypedValue[] acTypValAr = new TypedValue[1];
                acTypValAr.SetValue(new TypedValue((int)
                    DxfCode.Start, "INSERT"), 0);

                SelectionFilter acSelFtr = new SelectionFilter(acTypValAr);

                prRes = ed.SelectWindow(ptOrimin, ptOrimax, acSelFtr);

                if (prRes.Status == PromptStatus.OK)
                {
                    using (doc.LockDocument())
                    using (Transaction tr = db.TransactionManager.StartTransaction())
                    {
                        BlockTableRecord btr = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);

                        foreach (ObjectId id in prRes.Value.GetObjectIds())
                        {
                            Entity ent = tr.GetObject(id, OpenMode.ForWrite) as Entity;

                            // Entities without bounds are left as they are.
                            if (ent.Bounds.HasValue == true)
                            {
                                BlockReference br = ent as BlockReference;

                                if (br != null)
                                {
                                    DBObjectCollection objs = new DBObjectCollection();

                                    BlockTableRecord btr1 =
                                        (BlockTableRecord)tr.GetObject(br.BlockTableRecord, OpenMode.ForRead);

                                    br.Explode(objs);

                                    foreach (Entity piece in objs)
                                    {
                                        btr.AppendEntity(piece);
                                        tr.AddNewlyCreatedDBObject(piece, true);
                                    }
                                    br.Erase();
                                }
                            }
                        }

                        tr.Commit();
                    }
                }
                else
                {
                    UtilP.InfoMsg("error", "자료 없음 3!");
                }
            }
            catch (System.Exception ex)
            {
                MessageBox.Show(ex.Message.ToString());
            }
        }

        /// <summary>
        /// Waits a second, asks for a selection, explodes each chosen entity by one level into a
        /// shared collection and erases the originals. All pieces are then appended to the current
        /// space in a single commit.
        /// </summary>
        [CommandMethod("EXP", CommandFlags.UsePickSet)]
        public void ExplodeEntities()
        {
            Util.DelaySystem(1000);

            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            Editor ed = doc.Editor;

            PromptSelectionOptions opts = new PromptSelectionOptions();
            opts.MessageForAdding = "\n해체할 객체선택를 선택 하세요! ";
            opts.AllowDuplicates = false;
            opts.AllowSubSelections = true;
            opts.RejectObjectsFromNonCurrentSpace = true;
            opts.RejectObjectsOnLockedLayers = false;

            PromptSelectionResult prRes = ed.GetSelection(opts);

            if (prRes.Status != PromptStatus.OK)
            {
                return;
            }

            bool erase = false;

            // With a successful selection the count is above zero, so the originals are erased
            // after being exploded.
            if (prRes.Value.Count > 0)
            {
                erase = true;
            }

            Transaction tr = db.TransactionManager.StartTransaction();

            using (tr)
            {
                DBObjectCollection objs = new DBObjectCollection();

                foreach (SelectedObject sObj in prRes.Value)
                {
                    Entity ent = (Entity)tr.GetObject(sObj.ObjectId, OpenMode.ForRead);

                    ent.Explode(objs);

                    if (erase)
                    {
                        ent.UpgradeOpen();
                        ent.Erase();
                    }
                }

                BlockTableRecord btr = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);

                foreach (DBObject obj in objs)
                {
                    Entity ent = (Entity)obj;

                    btr.AppendEntity(ent);
                    tr.AddNewlyCreatedDBObject(ent, true);
                }

                tr.Commit();
            }
        }

        // 여백 비율을 더한 축척
        private string conMargin(double asch)
        {
            // Adds margin percent of the scale and formats the result to two decimals. Scale 20
            // with margin 5 gives 20 + 1 = "21.00". Dividing by 100d keeps the percentage from
            // collapsing to 0 under integer division.
            double add = Convert.ToDouble(asch) * Convert.ToDouble(margin / 100d);
            double val = Convert.ToDouble(asch) + add;

            return string.Format("{0:0.00}", val);
        }

        // 선택한 객체를 삽입점으로 이동
        internal static void move_selection(PromptSelectionResult prRes, Point3d min, Point3d max, Point3d pip)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;

            if (prRes.Status != PromptStatus.OK)
            {
                return;
            }

            // A failed selection returns before this point, so nothing is moved.
            ObjectId[] ids = prRes.Value.GetObjectIds();

            double minx = 0;
            double miny = 0;

            minx = min.X;
            miny = min.Y;

            double basex = 0;
            double basey = 0;

            using (Transaction tr = doc.Database.TransactionManager.StartTransaction())
            {
                foreach (ObjectId id in ids)
                {
                    Entity ent = tr.GetObject(id, OpenMode.ForWrite) as Entity;

                    if (null != ent)
                    {
                        try
                        {
                            Point3d basept = new Point3d(basex, basey, 0);

                            // The base point is the origin, so the displacement is simply pip
                            // minus the frame's min corner. A min of (5000,0) and pip (100,200)
                            // give the vector (-4900,200), applied equally to every selected
                            // entity.
                            Vector3d vec = basept.GetVectorTo(
                                new Point3d(basex + pip.X - minx, basey + pip.Y - miny, 0));

                            // An entity that fails to transform is skipped without notice, and the
                            // remaining ones are still moved and committed.
                            ent.TransformBy(Matrix3d.Displacement(vec));
                        }
                        catch
                        {
                        }
                    }
                }

                tr.Commit();
            }
        }
    }



}
