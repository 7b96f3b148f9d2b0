/*
 * Plots a list of windows from the current layout through the publish engine, one output file per
 * entry, and adds a command that plots one window the user picks. MPLOT5 opens the current layout
 * inside a document lock and a transaction and hands it to SetPlotSettingsAndPrint. That method
 * parses each pdfPreview entry into a window, a scale, a file path, a rotation tag and a media
 * tag, fills one reused PlotSettings, and calls PrintLayout, which switches to foreground plotting
 * and runs Print. If anything in that pass throws, SetPlotSettingsAndPrint_single repeats the
 * whole list from the first entry. SetClosestMediaName and GetSizeByLocaleMediaName pick the
 * device media whose size comes nearest to a needed size.
 */
using Microsoft.WindowsAPICodePack.Dialogs;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing.Imaging;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using fendania;
using GrxCAD.ApplicationServices;
using GrxCAD.Colors;
using GrxCAD.DatabaseServices;
using GrxCAD.EditorInput;
using GrxCAD.GraphicsInterface;
using GrxCAD.Geometry;
using GrxCAD.PlottingServices;
using GrxCAD.Runtime;
// 최초작성일 2023-04-27
namespace fendania
{
    public class PLOT5
    {
        /// <summary>
        /// Set from the active document's name by MPLOT5 and passed to BeginDocument in Print for
        /// every sheet.
        /// </summary>
        public string DocumentName;
        /// <summary>
        /// Selects which of the two rotation mappings applies to each entry's rotation tag in both
        /// plot passes.
        /// </summary>
        public bool IsPrint = false;
        /// <summary>
        /// Editor context shared by the methods below; ed must be set, by Initialize or MPLOT5,
        /// before either plot pass runs, since both zoom through it.
        /// </summary>
        Document doc;
        Database db;
        Editor ed;
        public void Initialize()
        {
            doc = Application.DocumentManager.MdiActiveDocument;
            db = doc.Database;
            ed = Application.DocumentManager.MdiActiveDocument.Editor;
        }
        public void Terminate()
        {
        }

        /// <summary>
        /// Media passed with devname to SetPlotConfigurationName for every entry; the per-entry
        /// media tag never replaces it. If it is null or empty, each pass throws "Paper format not
        /// found".
        /// </summary>
        public string media_name = @"UserDefinedMetric (420.00 x 297.00MM)_1";
        /// <summary>
        /// Plot style table set as the current style sheet on every entry's settings.
        /// </summary>
        public string stylecb = @"ALNONO 건축.ctb";
        /// <summary>
        /// The document lock and the transaction enclose the whole run, both passes included, so
        /// the layout opened for read stays open while every entry plots; the commit comes only
        /// after they return.
        /// </summary>
        [CommandMethod("MPLOT5")]
        public void MPLOT5()
        {
            double scale = 30;

            doc = Application.DocumentManager.MdiActiveDocument;
            db = doc.Database;
            ed = doc.Editor;
            // Stored for Print, which names each plotted document with it.
            DocumentName = doc.Name;
            var qen = pdfPreview.Count();
            try
            {
                using (doc.LockDocument())
                {
                      
                    using (Transaction tr = doc.TransactionManager.StartTransaction())

                    {
                        Database acCurDb = doc.Database;
                        String layoutName = LayoutManager.Current.CurrentLayout;
                        // Get the Layout ObjectId using LayoutName
                        ObjectId acLyId = LayoutManager.Current.GetLayoutId(layoutName);
                        // Kept in a field because SetPlotSettingsAndPrint reads its ModelType when
                        // choosing how to set the window.
                        acLayout = (Layout)tr.GetObject(acLyId, OpenMode.ForRead);

                        // Both passes catch their own exceptions, so the catch below sees only
                        // failures outside the plot loops, such as creating the progress window.
                        SetPlotSettingsAndPrint("DWG to PDF.pc3", acLayout, scale);
                        tr.Commit();
                    }
                }
            }
            catch (System.Exception e)
            {
                // form2 is still null when the failure happened before SetPlotSettingsAndPrint
                // created the progress window.
                if (form2 != null)
                {
                    form2.Close();
                }
                Util.InfoMsg("알림=>", "Exception: " + e.Message);
            }

        }

        /// <summary>
        /// Progress window for the first pass, created anew on each call to
        /// SetPlotSettingsAndPrint.
        /// </summary>
        FmProgress form2;
        /// <summary>
        /// One entry per sheet, with six fields split on ';': lower-left "x,y", upper-right "x,y",
        /// a scale field split on '=', the output file path, a rotation tag and a media tag. For
        /// example "0,0;420,297;S=30;a.pdf;L;A3" gives the window (0,0)-(420,297) at a 1:30 custom
        /// scale with the "L" rotation. An entry with fewer than six fields throws
        /// IndexOutOfRangeException.
        /// </summary>
        public List<string> pdfPreview = new List<string>();
        /// <summary>
        /// Device configuration set on every entry's settings in both passes.
        /// </summary>
        public string devname = "ALNONO DWG To PDF.pc3";
        public string layout_name = "Model";
        Layout acLayout;

        /// <summary>
        /// Plots each pdfPreview entry copy_count times to that entry's file. Any exception closes
        /// the progress window and restarts the list from entry 0 in
        /// SetPlotSettingsAndPrint_single, so entries plotted before the failure are plotted again.
        /// </summary>
        public void SetPlotSettingsAndPrint(string plotter_name, Layout layout, double scale, int copy_count = 1)
        {

            form2 = new FmProgress();
            form2.SetProgressValue_title("3.PLOT 중..");
            form2.maxr = pdfPreview.Count();
            form2.Show();
            form2.InitProgressBar1(1, "");

            try
            {
                PlotSettingsValidator plotSetValidator = PlotSettingsValidator.Current;
                using (PlotSettings plot_settings = new PlotSettings(layout.ModelType))
                {
                    // The PlotSettings object is shared across iterations. CopyFrom(layout) at the
                    // top of each one resets it to the layout's own settings, so the previous
                    // entry's window, scale and rotation do not carry over.
                    for (int k = 0; k < pdfPreview.Count; k++)
                    {
                        string[] dt = pdfPreview[k].Split(new string[] { ";" }, StringSplitOptions.None);
                        string[] dtp = dt[0].Split(new string[] { "," }, StringSplitOptions.None); //plotwindow1
                        string[] dtp2 = dt[1].Split(new string[] { "," }, StringSplitOptions.None); //plotwindow2
                        string[] dtp3 = dt[2].Split(new string[] { "=" }, StringSplitOptions.None); //scale
                        string pdffile = dt[3];
                        string rot = dt[4];
                        string media = dt[5];
                        // The count shown is 1-based: the third of five entries shows "3 / 5".
                        form2.InitProgressBar1(k + 1, (k+1).ToString() + " / " + pdfPreview.Count().ToString());
                        form2.Update();

                        // now, fill the plot settings with the desired values
                        plot_settings.CopyFrom(layout);

                        plot_settings.PrintLineweights = true;

                        var plot_rotation = plot_settings.PlotRotation;
                        Point3d ll = new Point3d(Convert.ToDouble(dtp[0]), Convert.ToDouble(dtp[1]), 0);
                        Point3d ur = new Point3d(Convert.ToDouble(dtp2[0]), Convert.ToDouble(dtp2[1]), 0);
                        // GetCurrentView is read after ZoomWindow20 runs, so any view change it
                        // makes feeds into the transform below.
                        ed.ZoomWindow20(ll, ur);

                        // Планируемая область для печати (из выделения объектов)
                        ViewTableRecord theView = doc.Editor.GetCurrentView();
                        Extents3d entExt = new Extents3d(ll, ur);
                        // Builds the current view's display-to-world transform (the plane of the
                        // view direction, moved to the target, then turned by minus the twist) and
                        // inverts it. The world-space corners then become display coordinates, the
                        // space SetPlotWindowArea works in.
                        Matrix3d matWcs2Dcs = Matrix3d.PlaneToWorld(theView.ViewDirection);
                        matWcs2Dcs = Matrix3d.Displacement(theView.Target - Point3d.Origin) * matWcs2Dcs;
                        matWcs2Dcs = Matrix3d.Rotation(-theView.ViewTwist, theView.ViewDirection, theView.Target) * matWcs2Dcs;
                        matWcs2Dcs = matWcs2Dcs.Inverse();
                        entExt.TransformBy(matWcs2Dcs);

                        // Now set the part of paper to be plotted, using the current view

                        //선박건설설비 도면출력시 코너지점이 넘어가는 일(외부참조만 넘어가는)이 생겨서 아래라인 추가함.
                        if (!acLayout.ModelType)
                        {
                            // Paper-space and model-space layouts get the same origin, plot type
                            // and window area here.
                            plotSetValidator.SetPlotOrigin(plot_settings, new Point2d(0, 0));
                            plotSetValidator.SetPlotType(plot_settings, PlotType.Window);

                            plotSetValidator.SetPlotWindowArea(plot_settings, new Extents2d(entExt.MinPoint.X, entExt.MinPoint.Y, entExt.MaxPoint.X, entExt.MaxPoint.Y));
                        }
                        else
                        {
                            plotSetValidator.SetPlotOrigin(plot_settings, new Point2d(0, 0));
                            plotSetValidator.SetPlotType(plot_settings, PlotType.Window);

                            plotSetValidator.SetPlotWindowArea(plot_settings, new Extents2d(entExt.MinPoint.X, entExt.MinPoint.Y, entExt.MaxPoint.X, entExt.MaxPoint.Y));
                        }

                        // The device comes from devname and the media from media_name; the
                        // plotter_name parameter is only handed on to the retry pass.
                        plotSetValidator.SetPlotConfigurationName(plot_settings, devname, media_name);

                        // Set the plot style
                        plotSetValidator.SetCurrentStyleSheet(plot_settings, stylecb);

                        // RefreshLists comes after the device change so that the validator's media
                        // and style sheet lists match the new configuration.
                        plotSetValidator.RefreshLists(plot_settings);
                        var PlotStyleSheetList = plotSetValidator.GetPlotStyleSheetList();

                        // Let me know if we don't     have a proper     media     name
                        if (string.IsNullOrEmpty(media_name))
                        {
                            throw new System.Exception("Paper format not found");
                        }

                        // Contains tests the split parts for an exact "FIT". "S=FIT" or "FIT" fits
                        // the window to the paper and centres it, while "S=30" goes to the custom
                        // scale branch.
                        if (dtp3.Contains("FIT"))
                        {
                            plotSetValidator.SetUseStandardScale(plot_settings, true);

                            plotSetValidator.SetStdScaleType(plot_settings, StdScaleType.ScaleToFit);
                            plotSetValidator.SetPlotCentered(plot_settings, true);

                        }
                        else
                        {

                            plotSetValidator.SetPlotPaperUnits(plot_settings, PlotPaperUnit.Millimeters);

                            // dtp3[1] is the text after the first '=', and a field with no '='
                            // throws here. CustomScale(1, scale) maps 1 mm of paper to scale
                            // drawing units, so "S=30" plots at 1:30. The parsed value also
                            // overwrites the scale argument, so the retry pass receives the last
                            // value read.
                            scale = Convert.ToDouble(dtp3[1]);

                            // Set the scale to custom and     have move it     to center    
                            plotSetValidator.SetUseStandardScale(plot_settings, false);

                            plotSetValidator.SetCustomPrintScale(plot_settings, new CustomScale(1, 1 * scale));
                            plotSetValidator.SetPlotCentered(plot_settings, true);

                            var plot_paper_margins = plot_settings.PlotPaperMargins;


                        }

                        // Now     do the plot
                        if (IsPrint)
                        {
                            // With IsPrint true, "L" gives 90 degrees and any other tag 0. With
                            // IsPrint false the mapping swaps: "L" gives 0 and any other tag 90.
                            if (rot.Equals("L"))
                            {
                                plotSetValidator.SetPlotRotation(plot_settings, PlotRotation.Degrees090);
                            }
                            else
                            {
                                plotSetValidator.SetPlotRotation(plot_settings, PlotRotation.Degrees000);
                            }
                        }
                        else
                        {
                            if (rot.Equals("L"))
                            {
                                plotSetValidator.SetPlotRotation(plot_settings, PlotRotation.Degrees000);
                            }
                            else
                            {
                                plotSetValidator.SetPlotRotation(plot_settings, PlotRotation.Degrees090);
                            }
                        }
                        // Centring is set again after the rotation, whichever scale branch ran.
                        plotSetValidator.SetPlotCentered(plot_settings, true);
                        for (int i = 0; i < copy_count; i++)
                            PrintLayout(plot_settings, layout.ObjectId, layout.LayoutName, pdffile, k);
                    }
                }
            }
            catch (System.Exception e)
            {
                // The progress window closes before the retry, which shows none.
                form2.Close();

                SetPlotSettingsAndPrint_single(plotter_name, layout, scale, copy_count);
                
            }
            // Closes the window on the normal path.
            form2.Close();
        }

        /// <summary>
        /// This is the retry pass. It differs from the first pass in three ways: no progress
        /// window, no SetPlotOrigin (so the layout's own origin is kept), and extra rotation rules
        /// keyed on the media tag. It reports failure in a message instead of retrying again.
        /// </summary>
        public void SetPlotSettingsAndPrint_single(string plotter_name, Layout layout,  double scale, int copy_count = 1)
        {
            // Any exception ends the retry with a message, so entries after the failing one are
            // not plotted.
            try
            {
                PlotSettingsValidator plotSetValidator = PlotSettingsValidator.Current;
                using (PlotSettings plot_settings = new PlotSettings(layout.ModelType))
                {
                    for (int k = 0; k < pdfPreview.Count; k++)
                    {
                        // Parses the same six-field entry format as the first pass.
                        string[] dt = pdfPreview[k].Split(new string[] { ";" }, StringSplitOptions.None);
                        string[] dtp = dt[0].Split(new string[] { "," }, StringSplitOptions.None); //plotwindow1
                        string[] dtp2 = dt[1].Split(new string[] { "," }, StringSplitOptions.None); //plotwindow2
                        string[] dtp3 = dt[2].Split(new string[] { "=" }, StringSplitOptions.None); //scale
                        string pdffile = dt[3];
                        string rot = dt[4];
                        string media = dt[5];

                        // now, fill the plot settings with the desired values

                        plot_settings.CopyFrom(layout);

                        plot_settings.PrintLineweights = true;

                        var plot_rotation = plot_settings.PlotRotation;
                        Point3d ll = new Point3d(Convert.ToDouble(dtp[0]), Convert.ToDouble(dtp[1]), 0);
                        Point3d ur = new Point3d(Convert.ToDouble(dtp2[0]), Convert.ToDouble(dtp2[1]), 0);
                        // As in the first pass, the view read next comes after the zoom.
                        ed.ZoomWindow20(ll, ur);

                        // Planning an area for printing (from object selection)
                        ViewTableRecord theView = doc.Editor.GetCurrentView();
                        Extents3d entExt = new Extents3d(ll, ur);
                        Matrix3d matWcs2Dcs = Matrix3d.PlaneToWorld(theView.ViewDirection);
                        matWcs2Dcs = Matrix3d.Displacement(theView.Target - Point3d.Origin) * matWcs2Dcs;
                        matWcs2Dcs = Matrix3d.Rotation(-theView.ViewTwist, theView.ViewDirection, theView.Target) * matWcs2Dcs;
                        matWcs2Dcs = matWcs2Dcs.Inverse();
                        entExt.TransformBy(matWcs2Dcs);
                        plotSetValidator.SetPlotWindowArea(plot_settings, new Extents2d(entExt.MinPoint.X, entExt.MinPoint.Y, entExt.MaxPoint.X, entExt.MaxPoint.Y));
                        plotSetValidator.SetPlotType(plot_settings, PlotType.Window);

                        plotSetValidator.SetPlotConfigurationName(plot_settings, devname, media_name);

                        // Set the plot style
                        plotSetValidator.SetCurrentStyleSheet(plot_settings, stylecb);

                        plotSetValidator.RefreshLists(plot_settings);
                        var PlotStyleSheetList = plotSetValidator.GetPlotStyleSheetList();

                        // Let me know if we don't have a proper media name
                        if (string.IsNullOrEmpty(media_name))
                        {
                            throw new System.Exception("Paper format not found");
                        }

                        if (dtp3.Contains("FIT"))
                        {
                            plotSetValidator.SetUseStandardScale(plot_settings, true);

                            plotSetValidator.SetStdScaleType(plot_settings, StdScaleType.ScaleToFit);
                            plotSetValidator.SetPlotCentered(plot_settings, true);

                        }
                        else
                        {

                            plotSetValidator.SetPlotPaperUnits(plot_settings, PlotPaperUnit.Millimeters);

                            // Same custom-scale rule as the first pass: "S=30" becomes
                            // CustomScale(1, 30).
                            scale = Convert.ToDouble(dtp3[1]);

                            // Set the scale to custom and have move it to center   
                            plotSetValidator.SetUseStandardScale(plot_settings, false);

                            plotSetValidator.SetCustomPrintScale(plot_settings, new CustomScale(1, 1 * scale));
                            plotSetValidator.SetPlotCentered(plot_settings, true);


                            var plot_paper_margins = plot_settings.PlotPaperMargins;


                        }

                        // Now do the plot
                        if (IsPrint)
                        {
                            if (rot.Equals("L"))
                            {
                                plotSetValidator.SetPlotRotation(plot_settings, PlotRotation.Degrees090);
                            }
                            else
                            {
                                plotSetValidator.SetPlotRotation(plot_settings, PlotRotation.Degrees000);
                            }
                        }
                        else
                        {
                            if (rot.Equals("L"))
                            {
                                plotSetValidator.SetPlotRotation(plot_settings, PlotRotation.Degrees000);
                            }
                            else
                            {
                               // Only non-"L" entries with IsPrint false look at the media tag. A
                               // tag containing "4.7" turns 270 degrees, one containing "1.5"
                               // turns 90, and any other stays at 0. "4.7" is tested first, so a
                               // tag holding both gets 270.
                               if(media.Contains("4.7"))
                                {
                                    plotSetValidator.SetPlotRotation(plot_settings, PlotRotation.Degrees270);
                                }
                               else if (media.Contains("1.5"))
                                {
                                    plotSetValidator.SetPlotRotation(plot_settings, PlotRotation.Degrees090);
                                }
                                else
                                {
                                    plotSetValidator.SetPlotRotation(plot_settings, PlotRotation.Degrees000);
                                }

                            }
                        }
                        plotSetValidator.SetPlotCentered(plot_settings, true);
                        for (int i = 0; i < copy_count; i++)
                            PrintLayout(plot_settings, layout.ObjectId, layout.LayoutName, pdffile, k);
                    }
                }
            }
            catch (System.Exception e)
            {
                // Reports the failure and returns; this pass does not retry.
                Util.InfoMsg("알림=>", "SetPlotSettingsAndPrint  Exception2 : " + e.Message);
            }
        }



        /// <summary>
        /// Leaves ps set to the device media whose area is closest to need_layout_size
        /// (millimetres), with the rotation that media needs, and returns its localized name. Each
        /// candidate is scored twice: first on the size read from its localized name, then on the
        /// size the device reports, less margins when match_printable_area is true. The lowest
        /// score overall wins, and a score below 0.01 ends the search early.
        /// </summary>
        public string SetClosestMediaName(PlotSettings ps, Point2d need_layout_size, bool match_printable_area = true)
        {
            // ps - используемая PlotSettings
            // need_layout_size - размер области, в которой напечатать в исходной СК (миллиметры)
            PlotSettingsValidator psV = PlotSettingsValidator.Current;

            // make sure 'use standard scale' is off or else pltconfig.SetCanonicalMediaList overrides
            // the desired value in certain versions of AutoCAD
            // see http://www.theswamp.org/index.php?topic=34891.0
            psV.SetUseStandardScale(ps, false);
            psV.SetStdScaleType(ps, StdScaleType.ScaleToFit);
            psV.RefreshLists(ps);
            // Read after RefreshLists so the list matches the device already set in ps.
            StringCollection canonical_media_names = psV.GetCanonicalMediaNameList(ps);
            // An empty Name means no candidate has been scored yet, so the first candidate that is
            // not skipped is always taken.
            SelectedMedia sel_media = new SelectedMedia() { Offset = 0, Name = "", Rotation = PlotRotation.Degrees000 };
            foreach (string canonicalMediaName in canonical_media_names)
            {
                // выбор соответствующего формата
                double width = 0, height = 0;
                bool use_setCanonicalMediaName = true;

                try
                {
                    // A name the pattern can't read throws. The catch then selects that media and
                    // reads its size in millimetres from the device, and the later
                    // SetCanonicalMediaName call is skipped.
                    string locale_media_name = psV.GetLocaleMediaName(ps, canonicalMediaName);
                    Point2d size = GetSizeByLocaleMediaName(locale_media_name);

                    width = size.X;
                    height = size.Y;
                }
                catch
                {
                    psV.SetCanonicalMediaName(ps, canonicalMediaName);

                    psV.SetPlotPaperUnits(ps, PlotPaperUnit.Millimeters);
                    width = ps.PlotPaperSize.X;
                    height = ps.PlotPaperSize.Y;
                    use_setCanonicalMediaName = false;
                }

                // A 0.1 mm tolerance keeps near-equal sizes upright. For a need of 400 x 280, a
                // 297 x 420 sheet fails 297.1 < 400 and is marked 90 degrees. Since 420 >= 400 and
                // 297 >= 280 it fits once turned, so it is kept.
                PlotRotation rotation_type = (width + 0.1 < need_layout_size.X ||
                                              height + 0.1 < need_layout_size.Y)
                    ? PlotRotation.Degrees090
                    : PlotRotation.Degrees000;

                // A sheet too small in both orientations is dropped before it is scored, the
                // costlier SetCanonicalMediaName call and the margin adjustment.
                if (rotation_type == PlotRotation.Degrees090 && (height < need_layout_size.X || width < need_layout_size.Y))
                    continue;

                // The first score uses whole-paper area.
                double offset = Math.Abs((width * height) - (need_layout_size.X * need_layout_size.Y));
                // For a need of 400 x 280 on a 420 x 297 sheet, the score is |124740 - 112000| =
                // 12740. Both scoring steps share sel_media.Offset, so a candidate must beat the
                // lowest score seen so far from either step.
                if (string.IsNullOrEmpty(sel_media.Name) || offset < sel_media.Offset)
                {
                    sel_media.Update(canonicalMediaName, offset, rotation_type);
                }

                // Makes the device's own paper size and margins for this media available for the
                // second score.
                if (use_setCanonicalMediaName)
                {
                    psV.SetCanonicalMediaName(ps, canonicalMediaName);

                    psV.SetPlotPaperUnits(ps, PlotPaperUnit.Millimeters);
                    width = ps.PlotPaperSize.X;
                    height = ps.PlotPaperSize.Y;
                }

                // match the printable area not the paper area which is typically bigger
                if (match_printable_area)
                {
                    // Margins on both edges are subtracted: a 420 x 297 sheet with 5 mm on every
                    // edge scores as 410 x 287.
                    width -= (ps.PlotPaperMargins.MinPoint.X + ps.PlotPaperMargins.MaxPoint.X);
                    height -= (ps.PlotPaperMargins.MinPoint.Y + ps.PlotPaperMargins.MaxPoint.Y);
                }

                offset = Math.Abs((width * height) - (need_layout_size.X * need_layout_size.Y));
                if (string.IsNullOrEmpty(sel_media.Name) || offset < sel_media.Offset)
                {
                    sel_media.Update(canonicalMediaName, offset, rotation_type);

                    // A near-exact match ends the search, and later media are not examined.
                    if (Math.Abs(sel_media.Offset) < 0.01)
                        break;
                }
            }

            // If the device lists no media that fits, sel_media.Name stays empty and is passed to
            // SetCanonicalMediaName as is.
            psV.SetCanonicalMediaName(ps, sel_media.Name);
            // Applies the rotation recorded for the winning media, which is 90 degrees when that
            // media fits only when turned.
            psV.SetPlotRotation(ps, sel_media.Rotation);

            // The canonical name is converted back to the localized name for the caller.
            return psV.GetLocaleMediaName(ps, sel_media.Name);
        }

        /// <summary>
        /// Best candidate so far: its canonical name, its score and the rotation chosen for it.
        /// </summary>
        private class SelectedMedia
        {
            public double Offset;
            public string Name = "";
            public PlotRotation Rotation = PlotRotation.Degrees000;

            public void Update(string name, double offset, PlotRotation rotation_type)
            {
                Name = name;
                Offset = offset;
                Rotation = rotation_type;
            }
        }
        /// <summary>
        /// Reads width and height from a name such as "ISO A3 (420.00 x 297.00 MM)", giving 420 and
        /// 297; a comma decimal such as "420,5" becomes 420.5. A name without the parenthesised
        /// form is wrapped as "temp(...)" and matched again. If it still fails, matches[0] throws,
        /// which SetClosestMediaName catches.
        /// </summary>
        private Point2d GetSizeByLocaleMediaName(string locale_media_name)
        {
            Regex regex = new Regex(@"^.+?\((\d+(?:[,.]\d*)?)[^\d]+(\d+(?:[,.]\d*)?)[^\d]+\)$");
            if (!regex.IsMatch(locale_media_name))
                locale_media_name = string.Format("temp({0})", locale_media_name);
            MatchCollection matches = regex.Matches(locale_media_name);

            double width = Convert.ToDouble(matches[0].Groups[1].Value.Replace(",", "."), NumberFormatInfo.InvariantInfo);
            double height = Convert.ToDouble(matches[0].Groups[2].Value.Replace(",", "."), NumberFormatInfo.InvariantInfo);
            return new Point2d(width, height);
        }
        /// <summary>
        /// Saves BACKGROUNDPLOT, forces it to 0 so the plot runs in the foreground during the call,
        /// and restores the saved value in finally, even when Print throws. It throws at once if
        /// another plot is in progress.
        /// </summary>
        public void PrintLayout(PlotSettings plot_settings, ObjectId layout_id, string layout_name, string filename,int ind)
        {
            // you can suppress background plotting with:
            // Application.SetSystemVariable("BACKGROUNDPLOT", 0);
            // see http://www.theswamp.org/index.php?topic=13064.0
            var bckplot = Application.GetSystemVariable("BACKGROUNDPLOT");
            try
            {
                Application.SetSystemVariable("BACKGROUNDPLOT", 0);
                if (PlotFactory.ProcessPlotState != ProcessPlotState.NotPlotting)
                    throw new System.Exception("Sheet Set Progres error");

                using (PlotInfo plot_info = new PlotInfo() { Layout = layout_id })
                {
                    plot_info.OverrideSettings = plot_settings;
                    // The override settings carry the window, scale and rotation chosen by the
                    // caller; the layout supplies everything else.
                    Print(layout_name, plot_info, filename, ind);
                }
            }
            finally
            {
                Application.SetSystemVariable("BACKGROUNDPLOT", bckplot);
            }
        }

        /// <summary>
        /// Validates plot_info with media matching, then drives one sheet through the publish
        /// engine. The calls must keep this nesting: BeginPlot, BeginDocument, BeginPage, graphics
        /// generation, EndPage, EndDocument, EndPlot, with the progress dialog's begin and end
        /// calls around each level.
        /// </summary>
        protected void Print(string layout_name, PlotInfo plot_info,string filename,int ind)
        {
            // Validation resolves the override settings against the device, matching media when
            // the name differs, and throws if they can't be used.
            using (PlotInfoValidator plotInfoValidator = new PlotInfoValidator { MediaMatchingPolicy = MatchingPolicy.MatchEnabled })
                plotInfoValidator.Validate(plot_info);

            using (PlotEngine plot_engine = PlotFactory.CreatePublishEngine())
            {
                
                // Track plot progress with a PlotProgresDialog object 
                using (PlotProgressDialog ppd = new PlotProgressDialog(false, 2, true))
                {

                    // The title carries the 1-based entry number and the list size, e.g. "3 / 5".
                    ppd.set_PlotMsgString(PlotMessageIndex.DialogTitle, "Custom Plot Progress   "+ (ind + 1).ToString()+" / "+pdfPreview.Count().ToString());
                    ppd.set_PlotMsgString(PlotMessageIndex.SheetName, string.Format("filename : {0}", filename));
                    ppd.set_PlotMsgString(PlotMessageIndex.CancelSheetButtonMessage, "Cancel Shee");

                    ppd.set_PlotMsgString(PlotMessageIndex.SheetProgressCaption, "Sheet Set Progres:");

                    ppd.LowerPlotProgressRange = 0;
                    ppd.UpperPlotProgressRange = 100;
                    ppd.PlotProgressPos = 0;
                    ppd.OnBeginPlot();

                    plot_engine.BeginPlot(ppd, null);
                    // Plots to a file only when filename is non-empty; an empty name sends the
                    // sheet to the device without a file.
                    plot_engine.BeginDocument(plot_info, DocumentName, null, 1, !string.IsNullOrEmpty(filename), filename);

                    // Each Sheet in a multi-sheeted, SETCOUNT = 1 DSD will need to start a new Sheet
                    ppd.OnBeginSheet();
                    ppd.LowerSheetProgressRange = 0;
                    ppd.UpperSheetProgressRange = 100;
                    ppd.SheetProgressPos = 0;

                    // Each sheet, even a single sheet needs to start a new page
                    using (PlotPageInfo page_info = new PlotPageInfo())
                    {
                        // The true argument marks this page as the last one in the document.
                        plot_engine.BeginPage(page_info, plot_info, true, null);

                        plot_engine.BeginGenerateGraphics(null);
                        ppd.SheetProgressPos = 50;
                        plot_engine.EndGenerateGraphics(null);

                        // Finish up the plot
                        plot_engine.EndPage(null);
                    }

                    ppd.SheetProgressPos = 100;
                    ppd.OnEndSheet();

                    plot_engine.EndDocument(null);

                    ppd.PlotProgressPos = 100;
                    ppd.OnEndPlot();

                    plot_engine.EndPlot(null);
                }
            }
        }

        /// <summary>
        /// Plots one window picked in the current space, fitted to the paper and centred, to a
        /// fixed output file with its own device and media.
        /// </summary>
        [CommandMethod("winplot5")]
        public void WindowPlot()
        {
            // The output path, device and media are fixed for this command. BACKGROUNDPLOT is set
            // to 0 only once the settings are validated and restored after the plot, so a cancelled
            // prompt or a missing device leaves it as it was; a failing plot engine leaves it at 0.
            string outfile = (@"c:\11\aa2.pdf");
            var plotdevice = "ALNONO DWG To PDF22.pc3";
            var mediaName = "User69633";
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Editor ed = doc.Editor;
            Database db = doc.Database;
            PromptPointOptions ppo = new PromptPointOptions("\nSelect first corner of plot area: ");
            ppo.AllowNone = false;
            PromptPointResult ppr = ed.GetPoint(ppo);
            if (ppr.Status != PromptStatus.OK) return;
            Point3d ll = ppr.Value;
            PromptCornerOptions pco = new PromptCornerOptions("\nSelect second corner of plot area: ", ll);
            ppr = ed.GetCorner(pco);
            if (ppr.Status != PromptStatus.OK) return;
            Point3d ur = ppr.Value;
            // The transaction only reads the current space and its layout, and is committed after
            // the plot finishes.
            Transaction transaction = db.TransactionManager.StartTransaction();
            using (transaction)
            {
                BlockTableRecord layout = (BlockTableRecord)transaction.GetObject(db.CurrentSpaceId, OpenMode.ForRead);
                Layout pLayout = (Layout)transaction.GetObject(layout.LayoutId, OpenMode.ForRead);
                PlotInfo pInfo = new PlotInfo();
                pInfo.Layout = layout.LayoutId;
                PlotSettings ps = new PlotSettings(pLayout.ModelType);
                ps.CopyFrom(pLayout);
                PlotSettingsValidator PSV = PlotSettingsValidator.Current;
                // Makes the paper image follow the new settings when the layout is updated.
                PSV.SetZoomToPaperOnUpdate(ps, true);
                ViewTableRecord theView = doc.Editor.GetCurrentView();
                Extents3d entExt = new Extents3d(ll, ur);
                // Same world-to-display conversion of the picked corners as in the batch passes.
                Matrix3d matWcs2Dcs = Matrix3d.PlaneToWorld(theView.ViewDirection);
                matWcs2Dcs = Matrix3d.Displacement(theView.Target - Point3d.Origin) * matWcs2Dcs;
                matWcs2Dcs = Matrix3d.Rotation(-theView.ViewTwist, theView.ViewDirection, theView.Target) * matWcs2Dcs;
                matWcs2Dcs = matWcs2Dcs.Inverse();
                entExt.TransformBy(matWcs2Dcs);
                PSV.SetPlotType(ps, PlotType.Window);
                PSV.SetPlotWindowArea(ps, new Extents2d(entExt.MinPoint.X, entExt.MinPoint.Y, entExt.MaxPoint.X, entExt.MaxPoint.Y));
                PSV.SetUseStandardScale(ps, true);
                PSV.SetStdScaleType(ps, StdScaleType.ScaleToFit);
                PSV.SetPlotCentered(ps, true);
                PSV.SetPlotConfigurationName(ps, plotdevice, mediaName);
                pInfo.OverrideSettings = ps;
                PlotInfoValidator piv = new PlotInfoValidator();
                piv.MediaMatchingPolicy = MatchingPolicy.MatchEnabled;
                piv.Validate(pInfo);
                var bckplot = Application.GetSystemVariable("BACKGROUNDPLOT");
                Application.SetSystemVariable("BACKGROUNDPLOT", 0);
                // When another plot is running, only a message is written, and BACKGROUNDPLOT is
                // still restored below.
                if (PlotFactory.ProcessPlotState == ProcessPlotState.NotPlotting)
                {
                    PlotEngine pEngine = PlotFactory.CreatePublishEngine();
                    PlotProgressDialog ppd3 = new PlotProgressDialog(false, 1, true);
                    using (pEngine)
                    using (ppd3)
                    {
                        ppd3.set_PlotMsgString(PlotMessageIndex.DialogTitle, "Custom Plot Progress");
                        ppd3.set_PlotMsgString(PlotMessageIndex.CancelJobButtonMessage, "Cancel Job");
                        ppd3.set_PlotMsgString(PlotMessageIndex.CancelSheetButtonMessage, "Cancel Sheet");
                        ppd3.set_PlotMsgString(PlotMessageIndex.SheetSetProgressCaption, "Sheet Set Progress");
                        ppd3.set_PlotMsgString(PlotMessageIndex.SheetProgressCaption, "Sheet Progress");
                        ppd3.LowerPlotProgressRange = 0;
                        ppd3.UpperPlotProgressRange = 100;
                        ppd3.PlotProgressPos = 0;
                        ppd3.OnBeginPlot();
                        ppd3.IsVisible = true;
                        pEngine.BeginPlot(ppd3, null);
                        // The true argument plots to outfile; the document is named after the
                        // active drawing.
                        pEngine.BeginDocument(pInfo, doc.Name, null, 1, true, outfile);
                        ppd3.OnBeginSheet();
                        ppd3.LowerSheetProgressRange = 0;
                        ppd3.UpperSheetProgressRange = 100;
                        ppd3.SheetProgressPos = 0;
                        PlotPageInfo ppi = new PlotPageInfo();
                        pEngine.BeginPage(ppi, pInfo, true, null);
                        pEngine.BeginGenerateGraphics(null);
                        pEngine.EndGenerateGraphics(null);
                        pEngine.EndPage(null);
                        ppd3.SheetProgressPos = 100;
                        ppd3.OnEndSheet();
                        pEngine.EndDocument(null);
                        ppd3.PlotProgressPos = 100;
                        ppd3.OnEndPlot();
                        pEngine.EndPlot(null);
                    }
                }
                else
                    ed.WriteMessage("\nAnother plot is in progress.");
                Application.SetSystemVariable("BACKGROUNDPLOT", bckplot);
                transaction.Commit();
            }
        }
    }
}
