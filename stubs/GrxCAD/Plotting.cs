// Stand-in of the CAD program's API (GrxCAD), plain and in memory, for running the plug-in outside the CAD.
// Layouts, plot settings with a configured device and media list, and a plot engine that writes one file per
// plotted document: a minimal PDF listing what lies inside the plot window (a print goes to a spool folder per device).
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using GrxCAD.DatabaseServices;
using GrxCAD.Geometry;
using GrxCAD.Runtime;

namespace GrxCAD.DatabaseServices
{
    public enum PlotType { Display, Extents, Limits, View, Window, Layout }
    public enum PlotRotation { Degrees000, Degrees090, Degrees180, Degrees270 }
    public enum PlotPaperUnit { Inches, Millimeters, Pixels }
    public enum StdScaleType { ScaleToFit = 0, StdScale1To1 = 16 }

    public struct CustomScale
    {
        public CustomScale(double numerator, double denominator) { Numerator = numerator; Denominator = denominator; }
        public double Numerator { get; }
        public double Denominator { get; }
    }

    public class PlotSettings : DBObject
    {
        public PlotSettings(bool modelType) { ModelType = modelType; }
        public bool ModelType { get; }
        public string PlotConfigurationName { get; internal set; } = "None";
        public string CanonicalMediaName { get; internal set; } = "";
        public string CurrentStyleSheet { get; internal set; } = "";
        public PlotRotation PlotRotation { get; internal set; }
        public PlotType PlotType { get; internal set; } = PlotType.Extents;
        public Extents2d PlotWindowArea { get; internal set; }
        public Point2d PlotOrigin { get; internal set; }
        public PlotPaperUnit PlotPaperUnits { get; internal set; } = PlotPaperUnit.Millimeters;
        public bool UseStandardScale { get; internal set; } = true;
        public StdScaleType StdScaleType { get; internal set; }
        public CustomScale CustomPrintScale { get; internal set; } = new CustomScale(1, 1);
        public bool PlotCentered { get; internal set; }
        public bool PrintLineweights { get; set; }
        internal bool zoomToPaper;
        internal override string DxfName => "PLOTSETTINGS";
        /// <summary>Paper size from the media name "... (W x H MM)", in millimetres, as the media stands upright.</summary>
        public Point2d PlotPaperSize => PlotSettingsValidator.Size(CanonicalMediaName);
        public Extents2d PlotPaperMargins => new Extents2d(0, 0, 0, 0);

        public void CopyFrom(RXObject other)
        {
            var o = (PlotSettings)other;
            PlotConfigurationName = o.PlotConfigurationName; CanonicalMediaName = o.CanonicalMediaName; CurrentStyleSheet = o.CurrentStyleSheet;
            PlotRotation = o.PlotRotation; PlotType = o.PlotType; PlotWindowArea = o.PlotWindowArea; PlotOrigin = o.PlotOrigin;
            PlotPaperUnits = o.PlotPaperUnits; UseStandardScale = o.UseStandardScale; StdScaleType = o.StdScaleType;
            CustomPrintScale = o.CustomPrintScale; PlotCentered = o.PlotCentered; PrintLineweights = o.PrintLineweights;
        }
    }

    public class Layout : PlotSettings
    {
        internal Layout(bool model) : base(model) { }
        public string LayoutName { get; set; }
        public ObjectId BlockTableRecordId { get; internal set; }
        internal override string DxfName => "LAYOUT";
    }

    /// <summary>Layouts of the working drawing: "Model" and "Layout1".</summary>
    public class LayoutManager : RXObject
    {
        public static LayoutManager Current { get; } = new LayoutManager();
        static Database Db => HostApplicationServices.WorkingDatabase;

        public string CurrentLayout
        {
            get => Db.currentLayout;
            set => Db.currentLayout = Db.layouts.ContainsKey(value) ? value : throw new GrxCAD.Runtime.Exception("eKeyNotFound: " + value);
        }

        public ObjectId GetLayoutId(string name) => Db.layouts.TryGetValue(name, out var id) ? id : ObjectId.Null;
    }

    public class PlotSettingsValidator : RXObject
    {
        public static PlotSettingsValidator Current { get; } = new PlotSettingsValidator();

        /// <summary>The configured plot devices with their canonical media names ("..._(W_x_H_MM)"; locale names show spaces).</summary>
        public static Dictionary<string, List<string>> Devices { get; } = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase)
        {
            ["None"] = new List<string>(),
            ["DWG to PDF.pc3"] = new List<string> { "ISO_full_bleed_A4_(297.00_x_210.00_MM)", "ISO_full_bleed_A3_(420.00_x_297.00_MM)", "ISO_full_bleed_A2_(594.00_x_420.00_MM)", "ISO_full_bleed_A1_(841.00_x_594.00_MM)" },
            ["ALNONO DWG To PDF.pc3"] = new List<string> { "UserDefinedMetric (420.00 x 297.00MM)_1", "ISO_full_bleed_A4_(297.00_x_210.00_MM)", "ISO_full_bleed_A3_(420.00_x_297.00_MM)" },
            ["Default Windows System Printer.pc3"] = new List<string> { "A4_(297.00_x_210.00_MM)", "A3_(420.00_x_297.00_MM)" },
            ["ALNONO DWG To PDF22.pc3"] = new List<string> { "User69633" },
        };

        /// <summary>The plot style tables on offer.</summary>
        public static List<string> StyleSheets { get; } = new List<string> { "monochrome.ctb", "acad.ctb", "ALNONO 건축.ctb" };

        static List<string> Media(PlotSettings ps) => Devices.TryGetValue(ps.PlotConfigurationName, out var m) ? m : new List<string>();

        internal static Point2d Size(string media)
        {
            var m = Regex.Match((media ?? "").Replace('_', ' '), @"\((\d+(?:\.\d*)?)\s*x\s*(\d+(?:\.\d*)?)");
            return m.Success ? new Point2d(double.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture), double.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture)) : new Point2d(0, 0);
        }

        public StringCollection GetPlotDeviceList() { var c = new StringCollection(); c.AddRange(Devices.Keys.ToArray()); return c; }
        public StringCollection GetPlotStyleSheetList() { var c = new StringCollection(); c.AddRange(StyleSheets.ToArray()); return c; }
        public StringCollection GetCanonicalMediaNameList(PlotSettings plotSet) { var c = new StringCollection(); c.AddRange(Media(plotSet).ToArray()); return c; }

        public string GetLocaleMediaName(PlotSettings plotSet, string canonicalName) =>
            Media(plotSet).Contains(canonicalName) ? canonicalName.Replace('_', ' ') : throw new GrxCAD.Runtime.Exception("eInvalidInput: " + canonicalName);

        public void RefreshLists(PlotSettings plotSet) { }

        /// <summary>Sets the device; a null media keeps the current one when the device has it, else its first.</summary>
        public void SetPlotConfigurationName(PlotSettings plotSet, string plotDeviceName, string mediaName)
        {
            if (!Devices.TryGetValue(plotDeviceName ?? "", out var media)) throw new GrxCAD.Runtime.Exception("eInvalidInput: no plot device " + plotDeviceName);
            plotSet.PlotConfigurationName = Devices.Keys.First(k => k.Equals(plotDeviceName, StringComparison.OrdinalIgnoreCase));
            if (mediaName != null) SetCanonicalMediaName(plotSet, mediaName);
            else if (!media.Contains(plotSet.CanonicalMediaName)) plotSet.CanonicalMediaName = media.FirstOrDefault() ?? "";
        }

        public void SetCanonicalMediaName(PlotSettings plotSet, string mediaName) =>
            plotSet.CanonicalMediaName = Media(plotSet).Contains(mediaName) ? mediaName : throw new GrxCAD.Runtime.Exception("eInvalidInput: no media " + mediaName);

        public void SetCurrentStyleSheet(PlotSettings plotSet, string styleSheetName) =>
            plotSet.CurrentStyleSheet = StyleSheets.Contains(styleSheetName) ? styleSheetName : throw new GrxCAD.Runtime.Exception("eInvalidInput: no plot style " + styleSheetName);

        public void SetCustomPrintScale(PlotSettings plotSet, CustomScale scale) { plotSet.CustomPrintScale = scale; plotSet.UseStandardScale = false; }
        public void SetPlotCentered(PlotSettings plotSet, bool isCentered) => plotSet.PlotCentered = isCentered;
        public void SetPlotOrigin(PlotSettings plotSet, Point2d origin) => plotSet.PlotOrigin = origin;
        public void SetPlotPaperUnits(PlotSettings plotSet, PlotPaperUnit paperUnits) => plotSet.PlotPaperUnits = paperUnits;
        public void SetPlotRotation(PlotSettings plotSet, PlotRotation rotationType) => plotSet.PlotRotation = rotationType;
        public void SetPlotType(PlotSettings plotSet, PlotType plotAreaType) => plotSet.PlotType = plotAreaType;
        public void SetPlotWindowArea(PlotSettings plotSet, Extents2d window) => plotSet.PlotWindowArea = window;
        public void SetStdScaleType(PlotSettings plotSet, StdScaleType scaleType) => plotSet.StdScaleType = scaleType;
        public void SetUseStandardScale(PlotSettings plotSet, bool useStandard) => plotSet.UseStandardScale = useStandard;
        public void SetZoomToPaperOnUpdate(PlotSettings plotSet, bool doZoom) => plotSet.zoomToPaper = doZoom;
    }
}

namespace GrxCAD.PlottingServices
{
    public enum ProcessPlotState { NotPlotting, BackgroundPlotting, ForegroundPlotting }
    public enum MatchingPolicy { MatchDisabled, MatchEnabled }
    public enum PlotMessageIndex { DialogTitle, CancelJobButtonMessage, CancelSheetButtonMessage, SheetSetProgressCaption, SheetProgressCaption, SheetName }

    public class PlotInfo : RXObject
    {
        public ObjectId Layout { get; set; }
        public PlotSettings OverrideSettings { get; set; }
        /// <summary>The settings the plot will use, set by PlotInfoValidator.Validate.</summary>
        internal PlotSettings ValidatedSettings { get; set; }
    }

    public class PlotInfoValidator : RXObject
    {
        public MatchingPolicy MediaMatchingPolicy { get; set; }

        public void Validate(PlotInfo info)
        {
            var s = info.OverrideSettings ?? info.Layout.Object as PlotSettings ?? throw new GrxCAD.Runtime.Exception("eInvalidInput: no layout");
            if (!PlotSettingsValidator.Devices.ContainsKey(s.PlotConfigurationName) || s.PlotConfigurationName == "None")
                throw new GrxCAD.Runtime.Exception("eInvalidInput: no plot device");
            info.ValidatedSettings = s;
        }
    }

    public class PlotPageInfo : RXObject { }

    /// <summary>Progress of a plot; there is no window to show it in, so it only keeps the values.</summary>
    public class PlotProgressDialog : RXObject
    {
        readonly Dictionary<PlotMessageIndex, string> messages = new Dictionary<PlotMessageIndex, string>();
        public PlotProgressDialog(bool isPreview, int numberOfSheets, bool showCancelSheetButton) { }
        public void set_PlotMsgString(PlotMessageIndex index, string value) => messages[index] = value;
        public bool IsVisible { get; set; }
        public int LowerPlotProgressRange { get; set; }
        public int UpperPlotProgressRange { get; set; }
        public int PlotProgressPos { get; set; }
        public int LowerSheetProgressRange { get; set; }
        public int UpperSheetProgressRange { get; set; }
        public int SheetProgressPos { get; set; }
        public void OnBeginPlot() { }
        public void OnEndPlot() { }
        public void OnBeginSheet() { }
        public void OnEndSheet() { }
    }

    public static class PlotFactory
    {
        internal static bool busy;
        public static ProcessPlotState ProcessPlotState => busy ? ProcessPlotState.ForegroundPlotting : ProcessPlotState.NotPlotting;
        /// <summary>Prints (plots not sent to a file) land here, in one folder per device.</summary>
        public static string SpoolFolder { get; set; } = Path.Combine(Path.GetTempPath(), "grxcad-spool");
        public static PlotEngine CreatePublishEngine() => new PlotEngine();
    }

    public class PlotEngine : RXObject
    {
        PlotInfo info;
        string docName, fileName;
        bool toFile;
        readonly List<string> pages = new List<string>();

        public void BeginPlot(PlotProgressDialog plotProgress, object parameters)
        {
            if (PlotFactory.busy) throw new GrxCAD.Runtime.Exception("eAnotherPlotInProgress");
            PlotFactory.busy = true;
        }

        public void BeginDocument(PlotInfo plotInfo, string documentName, object parameters, int copies, bool plotToFile, string fileName)
        {
            info = plotInfo; docName = documentName; toFile = plotToFile; this.fileName = fileName;
            if (plotToFile && string.IsNullOrEmpty(fileName)) throw new GrxCAD.Runtime.Exception("eInvalidInput: no plot file");
        }

        public void BeginPage(PlotPageInfo pageInfo, PlotInfo plotInfo, bool lastPage, object parameters) => info = plotInfo;
        public void BeginGenerateGraphics(object parameters) => pages.Add(Listing());
        public void EndGenerateGraphics(object parameters) { }
        public void EndPage(object parameters) { }

        public void EndDocument(object parameters)
        {
            var s = Settings;
            var path = toFile ? DwgFile.Local(fileName) : Spool(s.PlotConfigurationName);
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
            File.WriteAllBytes(path, Pdf(pages));
            pages.Clear();
        }

        public void EndPlot(object parameters) => PlotFactory.busy = false;

        public override void Dispose() { PlotFactory.busy = false; base.Dispose(); }

        PlotSettings Settings => info.ValidatedSettings ?? info.OverrideSettings ?? (PlotSettings)info.Layout.Object;

        string Spool(string device)
        {
            var dir = Path.Combine(PlotFactory.SpoolFolder, string.Concat(device.Select(c => Path.GetInvalidFileNameChars().Contains(c) ? '_' : c)));
            var name = Path.GetFileNameWithoutExtension(DwgFile.Local(docName ?? "plot"));
            for (int i = 1; ; i++) { var p = Path.Combine(dir, name + "-" + i + ".pdf"); if (!File.Exists(p)) return p; }
        }

        /// <summary>What the page shows: the settings, then one line per visible entity that lies in the plot window.</summary>
        string Listing()
        {
            var s = Settings;
            var layout = (Layout)info.Layout.Object;
            var space = (BlockTableRecord)layout.BlockTableRecordId.Object;
            var db = space.Database;
            var w = s.PlotWindowArea;
            var inv = CultureInfo.InvariantCulture;
            var b = new StringBuilder();
            b.AppendLine("Document: " + docName);
            b.AppendLine("Device: " + s.PlotConfigurationName);
            b.AppendLine("Media: " + s.CanonicalMediaName);
            b.AppendLine("Style: " + s.CurrentStyleSheet);
            b.AppendLine("Rotation: " + s.PlotRotation);
            b.AppendLine("Scale: " + (s.UseStandardScale ? s.StdScaleType.ToString() : string.Format(inv, "{0}:{1}", s.CustomPrintScale.Numerator, s.CustomPrintScale.Denominator)));
            b.AppendLine(s.PlotType == PlotType.Window ? string.Format(inv, "Window: {0},{1} {2},{3}", w.MinPoint.X, w.MinPoint.Y, w.MaxPoint.X, w.MaxPoint.Y) : "Area: " + s.PlotType);
            var layers = db.Table<LayerTable>(db.LayerTableId);
            foreach (var e in space.Entities)
            {
                var lay = layers.Has(e.Layer) ? (LayerTableRecord)layers[e.Layer].Object : null;
                if (!e.Visible || (lay != null && (lay.IsOff || lay.IsFrozen))) continue;
                var eb = e.Bounds;
                if (eb == null) continue;
                if (s.PlotType == PlotType.Window && (eb.Value.MaxPoint.X < w.MinPoint.X || eb.Value.MinPoint.X > w.MaxPoint.X || eb.Value.MaxPoint.Y < w.MinPoint.Y || eb.Value.MinPoint.Y > w.MaxPoint.Y)) continue;
                var text = e is DBText t ? " " + t.TextString : e is MText m ? " " + m.Text.Replace("\n", " ") : e is BlockReference r ? " " + r.Name : "";
                b.AppendLine(string.Format(inv, "{0} {1} {2}{3}", e.DxfName, e.Handle, e.Layer, text));
            }
            return b.ToString();
        }

        /// <summary>A one-page-per-listing PDF; the listing is the page's text.</summary>
        static byte[] Pdf(List<string> pages)
        {
            var enc = new UTF8Encoding(false);
            var objs = new List<string> { "<< /Type /Catalog /Pages 2 0 R >>", null, "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>" };
            var kids = new List<int>();
            foreach (var page in pages)
            {
                var content = new StringBuilder("BT /F1 9 Tf 36 806 Td 11 TL\n");
                foreach (var line in page.TrimEnd().Split('\n'))
                    content.Append("(" + line.TrimEnd('\r').Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") Tj T*\n");
                content.Append("ET");
                objs.Add("<< /Length " + enc.GetByteCount(content.ToString()) + " >>\nstream\n" + content + "\nendstream");
                objs.Add("<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 3 0 R >> >> /Contents " + objs.Count + " 0 R >>");
                kids.Add(objs.Count);
            }
            objs[1] = "<< /Type /Pages /Kids [" + string.Join(" ", kids.Select(k => k + " 0 R")) + "] /Count " + kids.Count + " >>";
            var pdf = new StringBuilder("%PDF-1.4\n");
            var offsets = new List<int>();
            for (int i = 0; i < objs.Count; i++)
            {
                offsets.Add(enc.GetByteCount(pdf.ToString()));
                pdf.Append((i + 1) + " 0 obj\n" + objs[i] + "\nendobj\n");
            }
            int xref = enc.GetByteCount(pdf.ToString());
            pdf.Append("xref\n0 " + (objs.Count + 1) + "\n0000000000 65535 f \n");
            foreach (var o in offsets) pdf.Append(o.ToString("D10") + " 00000 n \n");
            pdf.Append("trailer\n<< /Size " + (objs.Count + 1) + " /Root 1 0 R >>\nstartxref\n" + xref + "\n%%EOF\n");
            return enc.GetBytes(pdf.ToString());
        }
    }
}
