using System;
using System.Management;
using System.Runtime.InteropServices;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;

using System.Windows.Media;
using System.IO;

using GrxCAD.ApplicationServices;
using GrxCAD.DatabaseServices;
using GrxCAD.Geometry;
using GrxCAD.Runtime;
using GrxCAD.Colors;
using GrxCAD.GraphicsInterface;
using GrxCAD.EditorInput;

using Application = GrxCAD.ApplicationServices.Application;
using Font = GrxCAD.GraphicsInterface.Font;

namespace fendania
{
    /// <summary>
    /// Has no instance state: all members are static, and the methods that touch a drawing look up
    /// the active document or the working database on every call.
    /// </summary>
    class UtilP
    {
        /// <summary>
        /// Default tolerance for IsZero, IsEqual and Compare, and the value returned by Eps,
        /// MinLineLength and TolPointOnPlane, so changing it moves all of them together.
        /// </summary>
        public const double _eps = 1.0e-9;

        private const double _inchToMm = 25.4;            // 1inch = 25.4mm
        /// <summary>
        /// Works out to 304.8 mm per foot; FootToMm, MmToFoot and MmTo all scale by it.
        /// </summary>
        private const double _footToMm = 12.0 * _inchToMm;    // 1feet = 12inch
        /// <summary>
        /// Works out to 0.3048 metres per foot, used by FootToMetre.
        /// </summary>
        private const double _footToMeter = _footToMm / 1000.0; // 1feet = 0.3048m
        /// <summary>
        /// FeeToMm divides by this value and rounds; unlike the constants around it, it is not
        /// derived from _inchToMm.
        /// </summary>
        private const double _feet = 3.2808;
        /// <summary>
        /// Cube of _footToMeter, about 0.0283168 cubic metres per cubic foot.
        /// </summary>
        private const double _cubicFootToCubicMeter = _footToMeter * _footToMeter * _footToMeter;



        /// <summary>
        /// Win32 call that writes or replaces key=val under [section] in the given INI file,
        /// creating the section or file as needed; a null val removes the key and a null key
        /// removes the whole section.
        /// </summary>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

        /// <summary>
        /// Win32 call that copies the value of key into retVal, or def when the key or file is
        /// absent, truncating the text so it fits in size characters including the terminator.
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(
            string section,
            string key,
            string def,
            StringBuilder retVal,
            int size,
            string filePath);

        /// <summary>
        /// The Win32 result is discarded, so callers get no indication of whether the write
        /// succeeded.
        /// </summary>
        public static void add_ini(string section, string key, string val, string filePath)
        {
            WritePrivateProfileString(section, key, val, filePath);
        }

        public static StringBuilder read_ini(string section, string key, string def, int size, string filePath)
        {
            // StringBuilder throws on a negative capacity, so the requested size is clamped to 0
            // here before the buffer is handed to the native call.
            StringBuilder retVal = new StringBuilder(Math.Max(size, 0));
            // The count of characters copied is ignored; callers read the text with ToString on
            // the returned builder, which holds def when nothing was found.
            GetPrivateProfileString(section, key, def, retVal, size, filePath);
            return retVal;
        }


        /// <summary>
        /// 작은양수
        /// </summary>
        public static double Eps
        {
            get { return _eps; }
        }

        /// <summary>
        /// 선에대한 최소 길이
        /// </summary>
        public static double MinLineLength
        {
            get { return _eps; }
        }

        /// <summary>
        /// 점이 평명상에 놓여 있는지에 대한 판단 기준
        /// </summary>
        public static double TolPointOnPlane
        {
            get { return _eps; }
        }


        /// <summary>
        /// 0 이면  true
        /// </summary>
        public static bool IsZero(double a, double tolerance = _eps)
        {
            // Strict comparison: |a| must be below tolerance, so a tolerance of 0 makes every
            // value non-zero and a value exactly equal to the tolerance is not zero. Example:
            // IsZero(5e-10) is true, IsZero(1e-9) is false.
            return tolerance > Math.Abs(a);
        }

        /// <summary>
        /// 같으면 true
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="tolerance"></param>
        /// <returns></returns>
        public static bool IsEqual(double a, double b, double tolerance = _eps)
        {
            // Equality is judged on the difference, so the tolerance is absolute, not relative to
            // the size of the operands: IsEqual(1e12, 1e12 + 1) is false although the values
            // differ by one part in a trillion.
            return IsZero(b - a, tolerance);
        }


        /// <summary>
        /// 비교
        /// </summary>
        /// <param name="a"></param>
        /// <param name="b"></param>
        /// <param name="tolerance"></param>
        /// <returns>같으면(0) , 미만(-1), 초과(1)</returns>
        public static int Compare(double a, double b, double tolerance = _eps)
        {
            // Values within tolerance count as equal before the ordering test. Example:
            // Compare(1.0, 1.0 + 1e-10) gives 0, Compare(1.0, 2.0) gives -1 and Compare(2.0, 1.0)
            // gives 1.
            return IsEqual(a, b, tolerance) ? 0 : (a < b ? -1 : 1);
        }

        internal static void InfoMsg(string v, string name)
        {
            // Joins the two strings with a space and shows them in the host's modal alert dialog,
            // so execution waits until the user closes it.
            Application.ShowAlertDialog(v + " " + name);
            return;
        }

        /// <summary>
        /// Radian에서 Degree로 변경
        /// </summary>
        public static double ConRadToDeg(double radians)
        {
            // Example: π/2 gives 90 and π gives 180.
            double ret = 180.0 / Math.PI * radians;
            // Negative results are shifted up by one turn, so -π/2 gives 270 instead of -90; only
            // a single 360 is added, so inputs below -2π stay negative, and inputs above 2π are
            // not reduced.
            if (ret < 0.0) ret = 360.0 + ret;
            return ret;
        }
        /// <summary>
        /// Degree에서 Rad로  변경
        /// </summary>
        public static double ConDegToRad(double degree_)
        {
            // Example: 90 gives π/2; same formula as DegreeToRadian.
            return degree_ / 180.0 * Math.PI;
        }


        //**********************************************
        public static Point2d PolarPoints(Point2d pPt, double dAng, double dDist)
        {
            double X = 0.0;
            double Y = 0.0;
            // dAng is in radians measured counterclockwise from +X. Example: from (1,1) with dAng
            // π/2 and dDist 3 the result is about (1,4), since cos(π/2) is not exactly zero in
            // floating point.
            X = pPt.X + dDist * Math.Cos(dAng);
            Y = pPt.Y + dDist * Math.Sin(dAng);
            Point2d npoint = new Point2d(X, Y);
            return npoint;
        }
        public static Point3d PolarPoints(Point3d pPt, double dAng, double dDist)
        {
            double X = 0.0;
            double Y = 0.0;
            // Only X and Y move; the Z of pPt is carried over, so the offset lies in a plane
            // parallel to XY.
            X = pPt.X + dDist * Math.Cos(dAng);
            Y = pPt.Y + dDist * Math.Sin(dAng);
            Point3d npoint = new Point3d(X, Y, pPt.Z);
            return npoint;
        }

        public static Point3d InterSectionPoint(Line pl1, Line pl2)
        {
            Point3dCollection point3d = new Point3dCollection();

            // ExtendBoth treats both lines as infinite, so a crossing beyond either end still
            // yields a point.
            pl1.IntersectWith(pl2, Intersect.ExtendBoth, point3d, System.IntPtr.Zero, System.IntPtr.Zero);

            Point3d r_p = new Point3d(0.0, 0.0, 0.0);
            // If several points come back the last one wins; when the lines do not meet the
            // collection is empty and (0,0,0) is returned.
            foreach (Point3d item in point3d)
            {
                r_p = item;
            }
            return r_p;
        }

        public static Point GetIntersectionPoint(Point p1, Point p2, Point p3, Point p4)
        {
            // Determinant of the two direction vectors; it is zero when the lines are parallel or
            // coincident, and only an exact 0 is caught, so nearly parallel lines give a very
            // distant point.
            double d = ((p1.X - p2.X) * (p3.Y - p4.Y)) - ((p1.Y - p2.Y) * (p3.X - p4.X));
            if (d == 0)
            {
                return null;
            }

            // Cross products of each line's end points, used in the two-line intersection formula.
            // Example: p1(0,0), p2(2,2), p3(0,2), p4(2,0) give d = -8, xy1 = 0 and xy2 = -4, so x
            // = (0 - 8) / -8 = 1 and y = (0 - 8) / -8 = 1.
            double xy1 = (p1.X * p2.Y) - (p1.Y * p2.X);
            double xy2 = (p3.X * p4.Y) - (p3.Y * p4.X);

            // The four points define infinite lines, not segments, so the result can lie outside
            // both pairs of points.
            double x = ((xy1 * (p3.X - p4.X)) - ((p1.X - p2.X) * xy2)) / d;
            double y = ((xy1 * (p3.Y - p4.Y)) - ((p1.Y - p2.Y) * xy2)) / d;

            return new Point(x, y);
        }



        public static Point3d ConPoint3d(Point p1)
        {
            // Copies X and Y and sets Z to 0.
            return new Point3d(p1.X, p1.Y, 0);
        }


        public static System.Drawing.PointF ConPointF(Point3d p1)
        {
            // Conversion to float keeps about seven significant digits, so large drawing
            // coordinates lose precision in the PointF.
            return new System.Drawing.PointF(Convert.ToSingle(p1.X), Convert.ToSingle(p1.Y));
        }
        public static System.Drawing.PointF ConPointF(Point p1)
        {
            return new System.Drawing.PointF(Convert.ToSingle(p1.X), Convert.ToSingle(p1.Y));
        }
        public static double DegreeToRadian(double deg)
        {
            return deg * (Math.PI / 180.0);
        }
        public static double RadianToDegree(double rad)
        {
            // Unlike ConRadToDeg, negative angles stay negative here.
            return rad * (180.0 / Math.PI);
        }
        public static double GetDistance(System.Drawing.PointF p1, System.Drawing.PointF p2)
        {
            double dx = p2.X - p1.X;
            double dy = p2.Y - p1.Y;
            // Euclidean distance; the float coordinates are widened to double before squaring.
            return Math.Sqrt(Math.Pow(dx, 2) + Math.Pow(dy, 2));
        }
        public static double GetAngle(System.Drawing.PointF p1, System.Drawing.PointF p2)
        {
            double dx = p2.X - p1.X;
            double dy = p2.Y - p1.Y;
            // Math.Atan2 returns a value in (-π, π], so the result lies in (-180, 180],
            // counterclockwise from +X. Example: (0,0) to (0,-1) gives -90.
            return RadianToDegree(Math.Atan2(dy, dx)) + 0.0;
        }

        /// <summary>
        /// 방향
        /// </summary>
        public static System.Drawing.PointF GetDirection(double deg)
        {
            // Returns the unit vector at deg + 90 degrees, since cos(deg+90) = -sin(deg) and
            // sin(deg+90) = cos(deg). Example: deg 0 gives (0,1) and deg 90 gives (-1,0).
            return new System.Drawing.PointF(
                -(float)Math.Sin(DegreeToRadian(deg)),
                (float)Math.Cos(DegreeToRadian(deg))
            );
        }



        public static double angleBetween(double x1, double y1, double x2, double y2)
        {
            System.Windows.Vector a = new System.Windows.Vector(x1, y1);
            System.Windows.Vector b = new System.Windows.Vector(x2, y2);
            // Vector.AngleBetween returns signed degrees from a to b, positive counterclockwise:
            // (1,0) then (0,1) gives 90, the reverse order gives -90.
            return System.Windows.Vector.AngleBetween(a, b);
        }

        public static double getBetweenLineAndPoint(Line line, System.Drawing.PointF s1, System.Drawing.PointF e1)
        {
            //텍스트의 방향 회전 각도
            double targetAngle = ConRadToDeg(line.Angle);

            // Folds the line direction into [0,180) so a line and its reversed copy give the same
            // angle. Example: a line at 200 degrees becomes 20; text from (0,0) to (1,1) has angle
            // 45, so the result is 25. GetAngle can be negative, so the difference can exceed 180.
            if (targetAngle >= 180.0)
            {
                targetAngle -= 180.0;
            }

            //타겟 텍스트의 누운 정도
            double angle = GetAngle(s1, e1);

            //타겟 텍스트의 누운 정도에서 지시선의 방향회전 각도를 뺀 각도
            return Math.Abs(targetAngle - angle);
        }



        /// <summary>
        /// 원의  중심    
        /// </summary>
        public static Point3d getcenter_twopoint(double x1, double y1, double x2, double y2)
        {
            // Midpoint of the two points with Z set to 0, which is the centre of a circle whose
            // diameter joins them.
            return new Point3d((x1 + x2) / 2.0, (y1 + y2) / 2.0, 0.0);
        }



        /// <summary>
        /// Foot을 Millimeter로 변환한다
        /// </summary>
        /// <param name="length">Foot 값</param>
        /// <returns>Millimeter 값</returns>
        public static double FootToMm(double length)
        {
            // Rounded to whole millimetres with Math.Round's default rule, which sends exact
            // halves to the even neighbour. Example: 1.5 ft is 457.2 mm and gives 457.
            return Math.Round(length * UtilP._footToMm);
        }

        public static double FeeToMm(double length)
        {
            // Divides by _feet and rounds to a whole number. Example: 1000 / 3.2808 is about
            // 304.80, giving 305.
            return Math.Round(length / UtilP._feet);
        }


        /// <summary>
        /// Foot을 Metre로
        /// </summary>
        public static double FootToMetre(double length)
        {
            // Not rounded. Example: 10 gives 3.048.
            return length * _footToMeter;
        }
        public static double MmToFoot(double length)
        {
            // Not rounded. Example: 304.8 gives 1.
            return length / _footToMm;
        }





        public static string StrToZero(string str)
        {
            string r = "0";
            // Only an empty string is replaced; whitespace is returned as is, and a null argument
            // throws NullReferenceException on str.Length.
            if (str.Length > 0) r = str;
            return r;
        }


        public static void DelaySystem(int MS)
        {
            // Busy-waits until the current time passes the target, calling DoEvents on every spin
            // so the window keeps painting; DoEvents can also run other queued event handlers
            // before this method returns, and the loop keeps a processor core busy for the whole
            // delay. A negative MS skips the loop.
            DateTime dtCur = DateTime.Now;
            TimeSpan tsCur = new TimeSpan(0, 0, 0, 0, MS);
            DateTime dtNow = dtCur.Add(tsCur);

            while (dtNow >= dtCur)
            {
                System.Windows.Forms.Application.DoEvents();
                dtCur = DateTime.Now;
            }
            return;
        }

        /// <summary>
        /// Foot를 Mm 변환한다
        /// </summary>
        /// <param name="length">Foot 값</param>
        /// <returns>Mm 값</returns>
        public static double MmTo(double length)
        {
            // Multiplies by 304.8 without rounding, the same scale FootToMm applies before its
            // rounding step.
            return length * _footToMm;
        }


        /// <summary>
        /// 가로
        /// </summary>
        /// <param name="minX"></param>
        /// <param name="minY"></param>
        /// <param name="widthX"></param>
        /// <param name="widthY"></param>
        /// <returns></returns>
        public static Polyline draw_box(double minX, double minY, double widthX, double widthY)
        {
            // The polyline is not added to any database; the caller owns it and must append it to
            // a drawing or dispose it.
            Polyline objPoly = new Polyline();
            objPoly.SetDatabaseDefaults();
            // For positive widths the vertices run counterclockwise: bottom-left, bottom-right,
            // top-right, top-left, then bottom-left again, so the outline closes through a
            // repeated fifth vertex while Closed is left unset. Negative widths mirror the
            // rectangle and reverse that order.
            objPoly.AddVertexAt(0, new Point2d(minX, minY), 0, 0, 0);
            objPoly.AddVertexAt(1, new Point2d(minX + widthX, minY), 0, 0, 0);
            objPoly.AddVertexAt(2, new Point2d(minX + widthX, minY + widthY), 0, 0, 0);
            objPoly.AddVertexAt(3, new Point2d(minX, minY + widthY), 0, 0, 0);
            objPoly.AddVertexAt(4, new Point2d(minX, minY), 0, 0, 0);

            return objPoly;
        }

        /// <summary>
        /// Thickness is the extrusion height, not the line width.
        /// </summary>
        public static void draw_box_do(double minX, double minY, double widthX, double widthY, string layer, int Thickness, int colorindex)
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction trans = db.TransactionManager.StartTransaction()) {
                BlockTable acBlkTbl = trans.GetObject(db.BlockTableId, OpenMode.ForWrite) as BlockTable;
                // Model space is opened for write because the new entity is appended to it.
                BlockTableRecord btr = trans.GetObject(acBlkTbl[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;
                Polyline polyLine = draw_box(minX, minY, widthX, widthY);
                // Runs again on the polyline draw_box already initialised; the layer, thickness
                // and colour set next override those defaults.
                polyLine.SetDatabaseDefaults();
                polyLine.Layer = layer;
                polyLine.Thickness = Thickness;
                // ColorIndex is an AutoCAD Color Index number, where 256 means ByLayer and 0
                // ByBlock.
                polyLine.ColorIndex = colorindex;

                btr.AppendEntity(polyLine);
                // AddNewlyCreatedDBObject must follow AppendEntity so the transaction takes charge
                // of the new polyline and closes it on commit.
                trans.AddNewlyCreatedDBObject(polyLine, true);
                trans.Commit();
            }
        }

        /// <summary>
        /// Here widthX and widthY are the end point coordinates, not offsets.
        /// </summary>
        public static Line Draw_LineDo(double minX, double minY, double widthX, double widthY, string layer_)
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction trans = db.TransactionManager.StartTransaction()) {

                BlockTable acBlkTbl = trans.GetObject(db.BlockTableId, OpenMode.ForRead) as BlockTable;
                BlockTableRecord btr = trans.GetObject(acBlkTbl[BlockTableRecord.ModelSpace], OpenMode.ForWrite) as BlockTableRecord;

                // The end point is (widthX, widthY) itself, while draw_line adds the widths to the
                // start point.
                Line objLine1 = new Line(new Point3d(minX, minY, 0),
                                          new Point3d(widthX, widthY, 0));
                // 새로 생성한 Entity(Line)의 속성初期化
                objLine1.SetDatabaseDefaults();
                objLine1.Layer = layer_;
                // 도면에 등록한다.
                btr.AppendEntity(objLine1);
                trans.AddNewlyCreatedDBObject(objLine1, true);
                trans.Commit();

                // The Line is returned after the transaction that created it has committed; it is
                // already part of model space.
                return objLine1;
            }
        }

        /// <summary>
        /// line
        /// </summary>
        public static Line draw_line(double minX, double minY, double widthX, double widthY)
        {
            Line objLine;

            // End point is start plus (widthX, widthY) with Z 0 at both ends; the line is not
            // added to any database.
            objLine = new Line(new Point3d(minX, minY, 0), new Point3d(minX + widthX, minY + widthY,0));
            return objLine;
        }


        /// <summary>
        /// line
        /// </summary>
        public static GrxCAD.DatabaseServices.Line draw_line2(double minX, double minY, double widthX, double widthY)
        {
            GrxCAD.DatabaseServices.Line objLine;

            // Same end-point rule as Draw_LineDo, but nothing is added to a database and the
            // caller owns the Line.
            objLine = new GrxCAD.DatabaseServices.Line(new Point3d(minX, minY, 0), new Point3d(widthX, widthY, 0));
            return objLine;
        }

        ///<summary>
        ///폴더 안에 있는 ￥ext의 파일을 리스트에 넣어준다
        ///</summary>
        public static List<string> Get_FileList_ByFolder(string folder, string ext)
        {
            List<string> slist = new List<string>();
            slist.Clear();
            // Only the top level of folder is scanned; a folder that does not exist throws
            // DirectoryNotFoundException.
            DirectoryInfo directoryInfo = new DirectoryInfo(folder);
            foreach (FileInfo files in directoryInfo.GetFiles())
            {
                // The file's extension is lower-cased and compared with "." + ext, so ext must be
                // given without the dot and in lower case: "dwg" matches A.DWG, while "DWG"
                // matches nothing.
                if (files.Extension.ToLower().CompareTo("." + ext) == 0)
                {
                    string filename = files.Name.Substring(0, files.Name.Length - 4);
                    string fullname = files.FullName;
                    // Full paths are collected in the order GetFiles returns them, which is not
                    // guaranteed to be sorted.
                    slist.Add(fullname);
                }
            }
            return slist;
        }


        public static void CreateMText(Point3d insPt, int Height, string content, int colorindex)
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction trans = db.TransactionManager.StartTransaction()) {

                var acBlkTbl = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead);
                var btr = (BlockTableRecord)trans.GetObject(acBlkTbl[BlockTableRecord.ModelSpace], OpenMode.ForWrite);

                MText mText = new MText();
                mText.SetDatabaseDefaults();

                mText.Location = insPt;
                // Height is taken as a whole number of drawing units; colorindex follows the same
                // colour numbering as draw_box_do.
                mText.TextHeight = Height;
                mText.ColorIndex = colorindex;
                mText.Contents = content;

                btr.AppendEntity(mText);
                trans.AddNewlyCreatedDBObject(mText, true);
                trans.Commit();
            }
        }







        public static Point3dCollection selectlter_PointCol(Point3d minp_, Point3d maxp_, string seltag, int addvalue)
        {
            // Returns an empty collection when seltag is neither POLYWINDOW nor POLYCROSS; the tag
            // test is case-sensitive.
            Point3dCollection p3d = new Point3dCollection();
            if (seltag.Equals("POLYWINDOW")) {

                // The box is the min/max rectangle grown by one drawing unit on every side with Z
                // set to 0, listed clockwise from top-left. Example: min (0,0) and max (10,5) give
                // (-1,6), (11,6), (11,-1), (-1,-1).
                Point3d p1 = new Point3d(minp_.X - 1, maxp_.Y + 1, 0.0);
                Point3d p2 = new Point3d(maxp_.X + 1, maxp_.Y + 1, 0.0);
                Point3d p3 = new Point3d(maxp_.X + 1, minp_.Y - 1, 0.0);
                Point3d p4 = new Point3d(minp_.X - 1, minp_.Y - 1, 0.0);

                p3d.Add(p1);
                p3d.Add(p2);
                p3d.Add(p3);
                p3d.Add(p4);

            }
            else if (seltag.Equals("POLYCROSS")) {

                // Same padded box, listed clockwise from the bottom-left corner instead.
                Point3d p1 = new Point3d(minp_.X - 1, minp_.Y - 1, 0.0);
                Point3d p2 = new Point3d(minp_.X - 1, maxp_.Y + 1, 0.0);
                Point3d p3 = new Point3d(maxp_.X + 1, maxp_.Y + 1, 0.0);
                Point3d p4 = new Point3d(maxp_.X + 1, minp_.Y - 1, 0.0);

                p3d.Add(p1);
                p3d.Add(p2);
                p3d.Add(p3);
                p3d.Add(p4);

            }

            return p3d;
        }

        public static SelectionFilter selFilter_ENTITY_NAME(string ENTITY_NAME_, string bname_, string flag)
        {
            // Both conditions must hold for an entity to be selected: its DXF type (code 0) equals
            // ENTITY_NAME_ and its block name (code 2) equals bname_.
            TypedValue[] tvs = new TypedValue[2];
            tvs.SetValue(new TypedValue((int)DxfCode.Start, ENTITY_NAME_), 0);
            tvs.SetValue(new TypedValue((int)DxfCode.BlockName, bname_), 1);
            SelectionFilter selFilter_ = new SelectionFilter(tvs);
            return selFilter_;
        }


        public static SelectionFilter selFilter_ENTITY_LAYERNAME(string ENTITY_NAME_, string LayerName_, string flag)
        {
            // Both conditions must hold: the DXF type (code 0) equals ENTITY_NAME_ and the layer
            // name (code 8) equals LayerName_.
            TypedValue[] tvs = new TypedValue[2];
            tvs.SetValue(new TypedValue((int)DxfCode.Start, ENTITY_NAME_), 0);
            tvs.SetValue(new TypedValue((int)DxfCode.LayerName, LayerName_), 1);
            SelectionFilter selFilter_ = new SelectionFilter(tvs);
            return selFilter_;
        }




        public static PromptSelectionResult execFilter_All_Poly(SelectionFilter selFilter_, Point3d minp_, Point3d maxp_, string seltag_, int addvalue)
        {
            GrxCAD.EditorInput.Editor ed_ = Application.DocumentManager.MdiActiveDocument.Editor;
            // Stays null when seltag_ is not POLYWINDOW, POLYCROSS or ALL, so callers must check
            // for null before reading Status.
            PromptSelectionResult prT = null;
            if (seltag_.Equals("POLYWINDOW")) {
                Point3dCollection p3d = new Point3dCollection();
                // The empty collection made above is replaced by the one selectlter_PointCol
                // builds; the margin there is fixed at one unit whatever addvalue holds.
                p3d = selectlter_PointCol(minp_, maxp_, seltag_, addvalue);
                prT = ed_.SelectWindowPolygon(p3d, selFilter_);
            }
            else if (seltag_.Equals("POLYCROSS")) {
                Point3dCollection p3d = new Point3dCollection();
                p3d = selectlter_PointCol(minp_, maxp_, seltag_, addvalue);
                prT = ed_.SelectCrossingPolygon(p3d, selFilter_);
            }
            else if (seltag_.Equals("ALL")) {
                // SelectAll does not use minp_ or maxp_; it searches the whole drawing through the
                // filter.
                prT = ed_.SelectAll(selFilter_);
            }

            return prT;
        }

        /// <summary>
        /// POLYWINDOW selects the entities wholly inside the box, POLYCROSS also those that only
        /// touch it.
        /// </summary>
        public static PromptSelectionResult execFilter_Entity_all(SelectionFilter selFilter, Point3d minp_, Point3d maxp_, string seltag)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            var db = doc.Database;
            var ed_ = doc.Editor;

            PromptSelectionResult prT = null;
            // Same dispatch as execFilter_All_Poly: minp_ and maxp_ are padded by one unit in
            // selectlter_PointCol, and any other tag returns null.
            if (seltag.Equals("POLYWINDOW")) {
                Point3dCollection p3d = new Point3dCollection();
                p3d = selectlter_PointCol(minp_, maxp_, seltag, 1);
                prT = ed_.SelectWindowPolygon(p3d, selFilter);
            }
            else if (seltag.Equals("POLYCROSS")) {
                Point3dCollection p3d = new Point3dCollection();
                p3d = selectlter_PointCol(minp_, maxp_, seltag, 1);
                prT = ed_.SelectCrossingPolygon(p3d, selFilter);
            }
            else if (seltag.Equals("ALL")) {
                prT = ed_.SelectAll(selFilter);
            }

            return prT;
        }

        /// <summary>
        /// Probes outward from insPt_ at right angles to linangle (radians), one drawing unit per
        /// step for distances 1 to maxdist-1, and returns the first step point where a LINE on
        /// layer is found near it. Example: insPt_ (0,0) and linangle 0 probe about (0,1), (0,2)
        /// and so on until a hit.
        /// </summary>
        public static Point3d GetPoint_AddDistance(Point3d insPt_, string layer, double linangle, int maxdist)
        {
            Point3d rpt = new Point3d(0, 0, 0);

            // Local function that returns its argument when the crossing selection around it finds
            // a LINE on layer, and (0,0,0) otherwise; it also writes the shared rpt.
            Point3d get_point_pos(Point3d insPt)
            {
                rpt = new Point3d(0, 0, 0);
                // The box reaches one unit each way from insPt, and selectlter_PointCol pads it by
                // one more, so the crossing polygon is 4 by 4 units centred on the probe point.
                Point3d ptm = new Point3d(insPt.X - 1, insPt.Y - 1, 0.0);
                Point3d ptM = new Point3d(insPt.X + 1, insPt.Y + 1, 0.0);
                PromptSelectionResult res = execFilter_All_Poly(selFilter_ENTITY_LAYERNAME("LINE", layer, "1"), ptm, ptM, "POLYCROSS", 1);

                // Status is tested first, so Value is read only after a successful selection.
                if (res.Status == PromptStatus.OK && res.Value.GetObjectIds().Length > 0) {
                    // When a line is hit, the step point that found it is returned.
                    rpt = insPt;
                    return rpt;
                }
                return rpt;
            }


            Point3d spt = new Point3d(0, 0, 0);

            // With maxdist of 1 or less no probe runs and (0,0,0) is returned.
            for (int i = 1; i < maxdist; i++) {
                spt = get_point_pos(PolarPoints(new Point3d(insPt_.X, insPt_.Y, 0), linangle + ConDegToRad(90.0), i));
                // A miss comes back as (0,0,0), so a result with nonzero X and Y ends the search.
                if (spt.X != 0 && spt.Y != 0) { return spt; }
            }
            // Reached only without a hit, so the result is (0,0,0).
            return spt;
        }



        /// <summary>
        /// Places one reference to blockName at insPt_ in the current space, rotated by ang
        /// degrees, first loading the definition from the DWG at filename when the drawing lacks
        /// it, and returns the new reference's ObjectId.
        /// </summary>
        public static ObjectId InsertBlock(Point3d insPt_, string filename, string blockName, double ang, double xplus, double yplus)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            var editor = doc.Editor;

            //블록 불러오기
            using (Transaction trans = db.TransactionManager.StartTransaction()) {
                var blockTable = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead);

                if (!blockTable.Has(blockName)) {
                    try {
                        // A side database without a default drawing is filled from the DWG, opened
                        // for shared reading; db.Insert then copies that drawing's model space
                        // into the active drawing as a block definition named blockName.
                        using (Database acDbSrc = new Database(false, true)) {
                            acDbSrc.ReadDwgFile(filename, FileOpenMode.OpenForReadAndAllShare, true, "");
                            ObjectId blkDefId = db.Insert(blockName, acDbSrc, true);
                            db.TransactionManager.GetObject(blkDefId, OpenMode.ForRead);
                        }
                    }
                    catch {
                        // A failure while reading or inserting is only written to the command
                        // line; the method then goes on to build the reference.
                        editor.WriteMessage("\nBlock '" + blockName + "' not found.");
                    }
                }

                // This reference is never added to the drawing; only its Bounds are read here.
                BlockReference bref = new BlockReference(new Point3d(insPt_.X, insPt_.Y, 0), blockTable[blockName]);

                var retX = Math.Abs(bref.Bounds.Value.MaxPoint.X - bref.Bounds.Value.MinPoint.X);
                var retY = Math.Abs(bref.Bounds.Value.MaxPoint.Y - bref.Bounds.Value.MinPoint.Y);

                using (BlockReference blkRef = new BlockReference(new Point3d(insPt_.X, insPt_.Y, 0), blockTable[blockName])) {
                    var rotation = blkRef.Rotation;

                    // CurrentSpaceId is model space or the active layout's paper space, whichever
                    // the user is working in.
                    var btr = (BlockTableRecord)trans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);

                    // ang is taken in degrees and stored as radians.
                    blkRef.Rotation = ConDegToRad(ang);

                    btr.AppendEntity(blkRef);
                    trans.AddNewlyCreatedDBObject(blkRef, true);

                    trans.Commit();

                    // The id stays valid after commit because the reference now lives in the
                    // database; the using only releases the managed wrapper.
                    return blkRef.ObjectId;
                }
            }
        }




        /// <summary>
        /// Selects everything inside a square of half-width addint around insPt and returns the
        /// first selected object only if it is a Line. Any other type shows the retry message and
        /// gives null.
        /// </summary>
        public static Line GetObjectId_Point(Transaction trans, Point3d insPt, int addint)
        {
            Line line = null;
            // selectlter_PointCol widens this square by one more unit per side, so the crossing
            // polygon has half-width addint + 1. Example: insPt (10,10) with addint 2 gives
            // corners from (7,7) to (13,13).
            Point3d ptm = new Point3d(insPt.X - addint, insPt.Y - addint, 0.0);
            Point3d ptM = new Point3d(insPt.X + addint, insPt.Y + addint, 0.0);
            // No filter is passed, so entities of every type in the polygon are selected.
            PromptSelectionResult res = execFilter_All_Poly(null, ptm, ptM, "POLYCROSS", 1);

            if (res.Status == PromptStatus.OK) {
                if (res.Value.GetObjectIds().Length < 1) {
                    InfoMsg("Error", "Line을  다시 클릭하세요1!");
                    return null;
                }
                // Only the first selected id is examined: the loop body returns on its first pass
                // either way.
                foreach (ObjectId obj in res.Value.GetObjectIds()) {
                    // Opened for read through the caller's transaction, so the returned Line can
                    // be used only while that transaction is open.
                    var item = trans.GetObject(obj, OpenMode.ForRead);
                    try {
                        line = item as Line;
                        if (line != null) {
                            return line;
                        }
                        else {
                            InfoMsg("Error", "Line을  다시 클릭하세요2!");
                            return null;
                        }
                    }
                    catch (System.Exception e) {
                        InfoMsg("Error", "Line을  다시 클릭하세요3!" + e.Message.ToString());
                        // The alert is shown and the same exception is then rethrown to the
                        // caller.
                        throw;
                    }
                }
            }
            else {
                InfoMsg("Error", "Line을  다시 클릭하세요4!");
                return null;
            }

            return line;
        }

        /// <summary>
        /// Returns only the X extent of the block definition named by the reference, so the
        /// reference's own scale and rotation do not affect it; gives 0 when the name is not
        /// defined or a GrxCAD runtime error occurs.
        /// </summary>
        public static double GetBlockWidthAndHeight(BlockReference blockReference)
        {
            try {
                Database db = HostApplicationServices.WorkingDatabase;
                String name = blockReference.Name;
                double width = 0.0;
                using (Transaction transaction = db.TransactionManager.StartTransaction()) {
                    BlockTable blockTable = (BlockTable)transaction.GetObject(db.BlockTableId, OpenMode.ForRead);
                    if (blockTable.Has(name)) {
                        // Bounds of the definition record are tried first; when it reports none, a
                        // temporary reference at the origin with default scale and rotation is
                        // measured and disposed.
                        Extents3d? xxy = ((BlockTableRecord)transaction.GetObject(blockTable[name], OpenMode.ForRead, false)).Bounds;
                        if (xxy != null) {
                            Extents3d ext = xxy.Value;
                            width = ext.MaxPoint.X - ext.MinPoint.X;
                            double b_height = ext.MaxPoint.Y - ext.MinPoint.Y;
                        }
                        else {
                            BlockReference bk2 = new BlockReference(Point3d.Origin, blockTable[name]);
                            xxy = bk2.Bounds;
                            Extents3d ext = xxy.Value;
                            width = ext.MaxPoint.X - ext.MinPoint.X;
                            double b_height = ext.MaxPoint.Y - ext.MinPoint.Y;
                            bk2.Dispose();
                        }
                        // Commit only ends the read-only transaction; nothing in the drawing is
                        // changed.
                        transaction.Commit();
                    }
                    else {
                        return 0.0;
                    }
                }
                return width;
            }
            catch (GrxCAD.Runtime.Exception) {

            }
            return 0.0;
        }




        /// <summary>
        /// Returns the full path for Flag "all", the file name without extension for Flag "name",
        /// and an empty string for any other flag or when the lookup throws.
        /// </summary>
        public static string GetFileName_Current(string Flag)
        {
            string fnm = "";
            try {
                Document doc = Application.DocumentManager.MdiActiveDocument;
                // FindFile resolves the document name through the host's file search.
                string filefullname = HostApplicationServices.Current.FindFile(doc.Name, doc.Database, FindFileHint.Default);

                if (Flag.Equals("all")) {
                    fnm = filefullname;
                }
                else if (Flag.Equals("name")) {
                    fnm = Path.GetFileNameWithoutExtension(filefullname);
                }

            }
            catch (System.Exception e) {
                // The failure is reported through Util.InfoMsg and the empty string is still
                // returned.
                Util.InfoMsg("", "GetFileName_Current=>" + e.Message.ToString() + "\n파일을 열기바랍니다.");
            }
            return fnm;
        }


        /// <summary>
        /// Finds where a ray from insPt, turned ang_ degrees from the line's direction, meets the
        /// infinite line through line's end points. Example: for a line along X, insPt (5,3), ang_
        /// 90 and skipxy_ 10, pt2 is (5,13) and the result is (5,0).
        /// </summary>
        public static Point3d get_point_line_point(Line line, Point3d insPt, double ang_, double skipxy_)
        {
            var spt = line.StartPoint;
            var ept = line.EndPoint;
            if (Math.Round(line.EndPoint.X) < Math.Round(line.StartPoint.X) || Math.Round(line.EndPoint.Y) < Math.Round(line.StartPoint.Y)) {
                ept = line.StartPoint;
                spt = line.EndPoint;
            }
            var vec = spt.GetVectorTo(ept).GetNormal();

            // The line's direction is rounded to whole degrees and folded into [0,180), so a
            // reversed line gives the same probe direction; the rounding can shift it by up to
            // half a degree, and a rounded 360 is brought back to 0.
            double linang = Math.Round(ConRadToDeg(line.Angle));
            if (linang >= 360.0) { linang = linang - 360; }
            if (linang >= 180.0) { linang = linang - 180; }

            // skipxy_ sets how far pt2 lies along the probe direction; any nonzero value gives the
            // same intersection, while 0 makes both probe points coincide, so GetIntersectionPoint
            // returns null.
            Point3d pt2 = PolarPoints(new Point3d(insPt.X, insPt.Y, 0), ConDegToRad(linang) + ConDegToRad(ang_), skipxy_);


            Point p1 = new Point(line.StartPoint.X, line.StartPoint.Y);
            Point p2 = new Point(line.EndPoint.X, line.EndPoint.Y);
            Point p3 = new Point(insPt.X, insPt.Y);
            Point p4 = new Point(pt2.X, pt2.Y);


            return ConPoint3d(GetIntersectionPoint(p1, p2, p3, p4));
        }

        /// <summary>
        /// Works inside the caller's transaction and commits it once the reference is placed, so
        /// that transaction has ended after a successful return; on the early returns it is left
        /// open and uncommitted. A missing DWG file or a failed load returns before anything is
        /// placed.
        /// </summary>
        public static ObjectId InsertBlock_doc(Document doc, Database db, Transaction tr,
            Point3d insPt_, string filename,
                   string blockName, double ang,
                   double xplus, double yplus, string color, string scale, string layer = "")
        {
            var editor = doc.Editor;

            //블록 불러오기
            ObjectId outid = ObjectId.Null;




            var blockTable = (BlockTable)tr.GetObject(db.BlockTableId, OpenMode.ForRead);

            BlockReference bref = null;
            if (!blockTable.Has(blockName)) {
                try {
                    using (Database acDbSrc = new Database(false, true)) {
                        if (File.Exists(filename)) {
                            acDbSrc.ReadDwgFile(filename, FileOpenMode.OpenForReadAndAllShare, true, "");
                            ObjectId blkDefId = db.Insert(blockName, acDbSrc, true);
                            // outid holds the new definition's id at this point, but is replaced
                            // below.
                            outid = db.TransactionManager.GetObject(blkDefId, OpenMode.ForRead).ObjectId;
                        }
                        else {
                            Util.InfoMsg("Error", "해당 파일이 없습니다!\n" + filename);
                            return outid;
                        }
                    }
                }
                catch {
                    editor.WriteMessage("\nBlock '" + blockName + "' not found.");
                    Util.InfoMsg("Error", "생성 에러1\n" + filename);
                    return outid;
                }
            }

            try {
                bref = new BlockReference(new Point3d(insPt_.X, insPt_.Y, 0), blockTable[blockName]);
                // bref is a temporary reference that is never added to the database, so its
                // ObjectId is null; it exists only so its Bounds can be read.
                outid = bref.ObjectId;
            }
            catch {
                editor.WriteMessage("\nBlock '" + blockName + "' not create.");
                Util.InfoMsg("Error", "생성 에러2\n" + filename);
                return outid;
            }

            if (bref.Bounds != null) {
                var retX = Math.Abs(bref.Bounds.Value.MaxPoint.X - bref.Bounds.Value.MinPoint.X);
                var retY = Math.Abs(bref.Bounds.Value.MaxPoint.Y - bref.Bounds.Value.MinPoint.Y);
            }




            using (BlockReference blkRef = new BlockReference(new Point3d(insPt_.X, insPt_.Y, 0), blockTable[blockName])) {
                var rotation = blkRef.Rotation;

                var btr = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);

                // ang goes through Util.ConDegToRad before becoming the rotation.
                blkRef.Rotation = Util.ConDegToRad(ang);

                // Empty layer or scale strings leave those properties at the values a new
                // reference gets by default.
                if (layer.Length > 0) { blkRef.Layer = layer; }

                if (scale.Length > 0) {
                    GrxCAD.Geometry.Scale3d scale3D = new GrxCAD.Geometry.Scale3d(Convert.ToDouble(scale));
                    blkRef.ScaleFactors = scale3D;
                }

                btr.AppendEntity(blkRef);
                tr.AddNewlyCreatedDBObject(blkRef, true);

                // Commits the transaction passed in by the caller.
                tr.Commit();

                return blkRef.ObjectId;
            }
        }


        /// <summary>
        /// Like the overload above, this one loads the definition only when blockName is not yet
        /// defined, and places a reference on every call.
        /// </summary>
        public static ObjectId InsertBlock(Point3d insPt_, string filename,
                       string blockName, double ang,
                       double xplus, double yplus, string color, string scale, string layer = "", bool isErase = false)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;
            var editor = doc.Editor;

            //블록 불러오기
            using (Transaction trans = db.TransactionManager.StartTransaction()) {
                ObjectId outid = ObjectId.Null;
                var blockTable = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead);

                BlockReference bref = null;
                if (!blockTable.Has(blockName)) {
                    try {
                        using (Database acDbSrc = new Database(false, true)) {
                            // Unlike the first InsertBlock overload, a missing file ends the call
                            // before any reference is built.
                            if (File.Exists(filename)) {
                                acDbSrc.ReadDwgFile(filename, FileOpenMode.OpenForReadAndAllShare, true, "");
                                ObjectId blkDefId = db.Insert(blockName, acDbSrc, true);
                                outid = db.TransactionManager.GetObject(blkDefId, OpenMode.ForRead).ObjectId;
                            }
                            else {
                                Util.InfoMsg("Error", "해당 파일이 없습니다!\n" + filename);
                                return outid;
                            }
                        }
                    }
                    catch {
                        editor.WriteMessage("\nBlock '" + blockName + "' not found.");
                        Util.InfoMsg("Error", "생성 에러1\n" + filename);
                        return outid;
                    }
                }

                try {
                    bref = new BlockReference(new Point3d(insPt_.X, insPt_.Y, 0), blockTable[blockName]);
                    outid = bref.ObjectId;
                }
                catch {
                    editor.WriteMessage("\nBlock '" + blockName + "' not create.");
                    Util.InfoMsg("Error", "생성 에러2\n" + filename);
                    return outid;
                }

                if (bref.Bounds != null) {
                    var retX = Math.Abs(bref.Bounds.Value.MaxPoint.X - bref.Bounds.Value.MinPoint.X);
                    var retY = Math.Abs(bref.Bounds.Value.MaxPoint.Y - bref.Bounds.Value.MinPoint.Y);
                }




                using (BlockReference blkRef = new BlockReference(new Point3d(insPt_.X, insPt_.Y, 0), blockTable[blockName])) {
                    var rotation = blkRef.Rotation;

                    var btr = (BlockTableRecord)trans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);

                    blkRef.Rotation = Util.ConDegToRad(ang);

                    if (layer.Length > 0) { blkRef.Layer = layer; }

                    if (scale.Length > 0) {
                        Scale3d scale3D = new Scale3d(Convert.ToDouble(scale));
                        blkRef.ScaleFactors = scale3D;
                    }

                    btr.AppendEntity(blkRef);
                    trans.AddNewlyCreatedDBObject(blkRef, true);

                    // With isErase the reference is appended and then erased in the same
                    // transaction, so the definition stays loaded in the block table while no
                    // visible reference remains; the returned id then points to an erased object.
                    if (isErase) {
                        blkRef.UpgradeOpen();
                        blkRef.Erase();
                    }

                    trans.Commit();

                    return blkRef.ObjectId;
                }
            }
        }


        /// <summary>
        /// Same steps as the InsertBlock overload with isErase, but it catches only GrxCAD runtime
        /// exceptions, adds their message to the alerts, and also guards the placement step,
        /// returning outid when that step fails.
        /// </summary>
        public static ObjectId InsertBlock_font(Point3d insPt_, string filename,
                       string blockName, double ang,
                       double xplus, double yplus, string color, string scale, string layer = "", bool isErase = false)
        {
            var doc = Application.DocumentManager.MdiActiveDocument;
            var db = doc.Database;
            var editor = doc.Editor;

            //블록 불러오기
            using (Transaction trans = db.TransactionManager.StartTransaction()) {
                ObjectId outid = ObjectId.Null;
                var blockTable = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead);

                BlockReference bref = null;
                if (!blockTable.Has(blockName)) {
                    try {
                        using (Database acDbSrc = new Database(false, true)) {
                            if (File.Exists(filename)) {
                                acDbSrc.ReadDwgFile(filename, FileOpenMode.OpenForReadAndAllShare, true, "");
                                ObjectId blkDefId = db.Insert(blockName, acDbSrc, true);
                                outid = db.TransactionManager.GetObject(blkDefId, OpenMode.ForRead).ObjectId;
                            }
                            else {
                                Util.InfoMsg("Error", "해당 파일이 없습니다!\n" + filename);
                                return outid;
                            }
                        }
                    }
                    catch (GrxCAD.Runtime.Exception ex) {
                        Util.InfoMsg("Error", "생성 에러1\n" + filename + ex.Message.ToString());
                        return outid;
                    }
                }

                try {
                    bref = new BlockReference(new Point3d(insPt_.X, insPt_.Y, 0), blockTable[blockName]);
                    outid = bref.ObjectId;
                }
                catch (GrxCAD.Runtime.Exception ex) {
                    editor.WriteMessage("\nBlock '" + blockName + "' not create.");
                    Util.InfoMsg("Error", "생성 에러2\n" + ex.Message.ToString());
                    return outid;
                }

                // A GrxCAD runtime failure while placing the reference leaves the transaction
                // uncommitted, so nothing from this step is kept; a scale string that does not
                // parse throws FormatException, which this catch does not handle.
                try {
                    if (bref.Bounds != null) {
                        var retX = Math.Abs(bref.Bounds.Value.MaxPoint.X - bref.Bounds.Value.MinPoint.X);
                        var retY = Math.Abs(bref.Bounds.Value.MaxPoint.Y - bref.Bounds.Value.MinPoint.Y);
                    }




                    using (BlockReference blkRef = new BlockReference(new Point3d(insPt_.X, insPt_.Y, 0), blockTable[blockName])) {
                        var rotation = blkRef.Rotation;

                        var btr = (BlockTableRecord)trans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);

                        blkRef.Rotation = Util.ConDegToRad(ang);

                        if (layer.Length > 0) { blkRef.Layer = layer; }

                        if (scale.Length > 0) {
                            Scale3d scale3D = new Scale3d(Convert.ToDouble(scale));
                            blkRef.ScaleFactors = scale3D;
                        }

                        btr.AppendEntity(blkRef);
                        trans.AddNewlyCreatedDBObject(blkRef, true);

                        if (isErase) {
                            blkRef.UpgradeOpen();
                            blkRef.Erase();
                        }

                        trans.Commit();

                        return blkRef.ObjectId;
                    }
                }
                catch (GrxCAD.Runtime.Exception ex) {
                    editor.WriteMessage("\nBlock '" + blockName + "' not create.");
                    Util.InfoMsg("Error", "생성 에러3\n" + ex.Message.ToString());
                    return outid;
                }

            }
        }

        /// <summary>
        /// Grows the box by addvalue on every side and returns its corners in pmin and pmax with Z
        /// set to 0. Example: minp (0,0), maxp (10,5) and addvalue 2 give pmin (-2,-2) and pmax
        /// (12,7).
        /// </summary>
        public static void Convert_MinMax(Point3d minp, Point3d maxp, double addvalue, ref Point3d pmin, ref Point3d pmax)
        {
            Point3dCollection p3d = new Point3dCollection();

            Point3d p1 = new Point3d(minp.X - addvalue, minp.Y - addvalue, 0.0);
            Point3d p2 = new Point3d(minp.X - addvalue, maxp.Y + addvalue, 0.0);
            Point3d p3 = new Point3d(maxp.X + addvalue, maxp.Y + addvalue, 0.0);
            Point3d p4 = new Point3d(maxp.X + addvalue, minp.Y - addvalue, 0.0);

            p3d.Add(p1);
            p3d.Add(p2);
            p3d.Add(p3);
            p3d.Add(p4);

            //MaxX,minx , maxy,miny
            double MinX = 999999999.0, MaxX = -9999999990.0, MinY = 999999999.0, MaxY = -9999999990.0;
            // The starting values are always replaced, since all four corners are visited.
            for (int i = 0; i < p3d.Count; i++) {

                if (p3d[i].X < MinX) { MinX = p3d[i].X; }
                if (p3d[i].X > MaxX) { MaxX = p3d[i].X; }

                if (p3d[i].Y < MinY) { MinY = p3d[i].Y; }
                if (p3d[i].Y > MaxY) { MaxY = p3d[i].Y; }

            }

            pmin = new Point3d(MinX, MinY, 0.0);
            pmax = new Point3d(MaxX, MaxY, 0.0);

        }



        /// <summary>
        /// Returns the vertex positions of a lightweight, 2D or 3D polyline in vertex order; any
        /// other curve type yields an empty collection.
        /// </summary>
        public static Point3dCollection GetVertices(Curve polyline)
        {
            Point3dCollection points = new Point3dCollection();
            if (polyline is Polyline) {
                Polyline pl = (Polyline)polyline;
                for (int i = 0; i < pl.NumberOfVertices; i++) {
                    // GetPoint3dAt gives each vertex as a 3D point that includes the polyline's
                    // elevation; bulges between vertices are not represented.
                    points.Add(pl.GetPoint3dAt(i));
                }
            }
            else {
                // A separate transaction on the working database is used only to open vertex
                // objects for read, and it is disposed without Commit since nothing is modified.
                Transaction transaction = HostApplicationServices.WorkingDatabase.TransactionManager.StartTransaction();
                if (polyline is Polyline2d) {
                    Polyline2d pl2d = (Polyline2d)polyline;
                    // Enumeration can produce Vertex2d objects or ObjectIds, so both are handled;
                    // ids are opened for read through the local transaction.
                    foreach (var vert in pl2d) {
                        if (vert is Vertex2d) {
                            points.Add(((Vertex2d)vert).Position);
                        }
                        else if (vert is ObjectId) {
                            var verObj = (Vertex2d)transaction.GetObject((ObjectId)vert, OpenMode.ForRead);
                            points.Add(verObj.Position);
                        }
                    }
                }
                else if (polyline is Polyline3d) {
                    Polyline3d pl3d = (Polyline3d)polyline;
                    foreach (ObjectId vertId in pl3d) {
                        // Each enumerated item is treated as an ObjectId and opened for read to
                        // get its position.
                        PolylineVertex3d vert3d = (PolylineVertex3d)transaction.GetObject(vertId, OpenMode.ForRead);
                        points.Add(vert3d.Position);
                    }
                }
                transaction.Dispose();
            }
            return points;
        }


    }
}
