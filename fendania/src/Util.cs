using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;

using GrxCAD.ApplicationServices;
using GrxCAD.DatabaseServices;
using GrxCAD.Geometry;
using GrxCAD.EditorInput;

using Application = GrxCAD.ApplicationServices.Application;

namespace fendania
{
    //UtilP 에 없는 공용함수
    class Util : UtilP
    {
        #region 공통

        /// <summary>
        /// ini 값 읽기 (문자열). 키가 없으면 def
        /// </summary>
        public static new string read_ini(string section, string key, string def, int size, string filePath)
        {
            return UtilP.read_ini(section, key, def, size, filePath).ToString();
        }

        // 암호화/파일/날짜: 관리자프로그램(CADGS_Setup)과 같은 구현과 키를 쓴다
        public static string en(string s) => CADGS_Setup.Util.en(s);
        public static string de(string s) => CADGS_Setup.Util.de(s);
        public static string read_txt(string path) => CADGS_Setup.Util.read_txt(path);
        public static int getday_remain(string dt1, string dt2) => CADGS_Setup.Util.getday_remain(dt1, dt2);

        /// <summary>
        /// 숫자로 바꿀수 없으면 0
        /// </summary>
        public static double ConvDou(string s)
        {
            return double.TryParse(s, out double v) ? v : 0;
        }

        /// <summary>
        /// 현재 레이어를 dbconn.CLAYER 에 저장
        /// </summary>
        public static void getCurrentLayer()
        {
            dbconn.CLAYER = (string)Application.GetSystemVariable("CLAYER");
        }

        /// <summary>
        /// getCurrentLayer 로 저장한 레이어를 현재 레이어로
        /// </summary>
        public static void setCurrentLayer()
        {
            Application.SetSystemVariable("CLAYER", dbconn.CLAYER);
        }

        /// <summary>
        /// 현재 공간에 선을 그린다. layer/linetype 이 "" 이면 현재값, colorindex -1 은 ByLayer.
        /// </summary>
        public static Line Draw_LineDo(Point3d p1, Point3d p2, string layer, string linetype, int colorindex)
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                BlockTableRecord btr = (BlockTableRecord)trans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);

                Line line = new Line(p1, p2);
                line.SetDatabaseDefaults();
                if (layer.Length > 0) line.Layer = layer;
                if (linetype.Length > 0) line.Linetype = linetype;
                if (colorindex != -1) line.ColorIndex = colorindex;

                btr.AppendEntity(line);
                trans.AddNewlyCreatedDBObject(line, true);
                trans.Commit();
                return line;
            }
        }

        /// <summary>
        /// 레이어가 없으면 만든다 (현재 레이어는 그대로)
        /// </summary>
        public static ObjectId CreateLayer(string name)
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                LayerTable lt = (LayerTable)trans.GetObject(db.LayerTableId, OpenMode.ForRead);
                ObjectId id;
                if (lt.Has(name))
                {
                    id = lt[name];
                }
                else
                {
                    lt.UpgradeOpen();
                    LayerTableRecord ltr = new LayerTableRecord();
                    ltr.Name = name;
                    id = lt.Add(ltr);
                    trans.AddNewlyCreatedDBObject(ltr, true);
                }
                trans.Commit();
                return id;
            }
        }

        /// <summary>
        /// p1-p2 와 p3-p4 (무한 직선, XY 평면) 의 교점. 평행하면 p1 을 돌려준다
        /// </summary>
        public static Point3d GetIntersectionPoint3d(Point3d p1, Point3d p2, Point3d p3, Point3d p4)
        {
            Point p = GetIntersectionPoint(new Point(p1.X, p1.Y), new Point(p2.X, p2.Y), new Point(p3.X, p3.Y), new Point(p4.X, p4.Y));
            return p == null ? p1 : new Point3d(p.X, p.Y, p1.Z);
        }

        #endregion

        #region 단축명령 (UtilShortCmd)

        /// <summary>
        /// 현재 공간에 TEXT 를 그린다 (호출한 쪽의 트랜잭션 안에서). color/style/layer 가 "" 이면 기본값,
        /// rotation 은 도, justify "RIGHT" 는 (x,y) 오른쪽 정렬. IsTrans 가 true 이면 여기서 Commit 한다.
        /// </summary>
        public static void DrawText2(Document doc, Database db, Transaction tr, double x, double y, string text, double height,
            double rotation, string color, string style, string layer, string widthfactor, string justify, bool IsTrans)
        {
            BlockTableRecord btr = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);

            DBText dbt = new DBText();
            dbt.SetDatabaseDefaults();
            dbt.Position = new Point3d(x, y, 0);
            dbt.Height = height;
            dbt.TextString = text;
            dbt.Rotation = ConDegToRad(rotation);
            if (ConvDou(widthfactor) > 0) dbt.WidthFactor = ConvDou(widthfactor);
            if (color.Length > 0) dbt.ColorIndex = Convert.ToInt32(color);
            if (layer.Length > 0) dbt.Layer = layer;
            if (style.Length > 0)
            {
                TextStyleTable tst = (TextStyleTable)tr.GetObject(db.TextStyleTableId, OpenMode.ForRead);
                dbt.TextStyleId = tst[style];
            }
            if (justify.Equals("RIGHT"))
            {
                dbt.Justify = AttachmentPoint.BaseRight;
                dbt.AlignmentPoint = dbt.Position;
            }

            btr.AppendEntity(dbt);
            tr.AddNewlyCreatedDBObject(dbt, true);
            if (IsTrans) tr.Commit();
        }

        /// <summary>
        /// 선을 두 점 사이에서 끊는다: p1, p2 에서 선에 내린 수선의 발 사이 부분을 지우고 바깥 두 부분을 남긴다.
        /// IsTrans 가 true 이면 여기서 Commit 한다.
        /// </summary>
        public static void draw_eq_inline(Database db, Transaction tr, Line line, Point3d p1, Point3d p2, bool IsTrans)
        {
            Point3d sp = line.StartPoint, ep = line.EndPoint;
            double dx = ep.X - sp.X, dy = ep.Y - sp.Y, dz = ep.Z - sp.Z;
            double len2 = dx * dx + dy * dy + dz * dz;
            if (len2 > 0)
            {
                // 선 위의 위치 (0 = 시작점, 1 = 끝점)
                double t1 = ((p1.X - sp.X) * dx + (p1.Y - sp.Y) * dy + (p1.Z - sp.Z) * dz) / len2;
                double t2 = ((p2.X - sp.X) * dx + (p2.Y - sp.Y) * dy + (p2.Z - sp.Z) * dz) / len2;
                if (t1 > t2) { double t = t1; t1 = t2; t2 = t; }

                if (t2 > 0 && t1 < 1)
                {
                    line.UpgradeOpen();
                    Point3d q1 = new Point3d(sp.X + dx * t1, sp.Y + dy * t1, sp.Z + dz * t1);
                    Point3d q2 = new Point3d(sp.X + dx * t2, sp.Y + dy * t2, sp.Z + dz * t2);
                    if (t1 > 0 && t2 < 1)
                    {
                        // 뒷부분은 같은 속성의 새 선으로
                        BlockTableRecord btr = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                        Line line2 = new Line(q2, ep);
                        line2.SetDatabaseDefaults();
                        line2.Layer = line.Layer;
                        line2.Linetype = line.Linetype;
                        line2.ColorIndex = line.ColorIndex;
                        btr.AppendEntity(line2);
                        tr.AddNewlyCreatedDBObject(line2, true);
                        line.EndPoint = q1;
                    }
                    else if (t1 > 0) line.EndPoint = q1;
                    else if (t2 < 1) line.StartPoint = q2;
                    else line.Erase();
                }
            }
            if (IsTrans) tr.Commit();
        }

        /// <summary>
        /// 두 선의 끝점끼리 잰 네 거리 중 가장 짧은 것. p1, p2 에 그 두 끝점을 넣는다.
        /// </summary>
        public static double GetDistance_Line(Line line1, Line line2, ref Point3d p1, ref Point3d p2)
        {
            return GetDistance_LineEnds(line1, line2, ref p1, ref p2, false);
        }

        /// <summary>
        /// 두 선의 끝점끼리 잰 네 거리 중 가장 긴 것. p1, p2 에 그 두 끝점(이은 선의 양 끝)을 넣는다.
        /// </summary>
        public static double GetDistance_Line_Max(Line line1, Line line2, ref Point3d p1, ref Point3d p2)
        {
            return GetDistance_LineEnds(line1, line2, ref p1, ref p2, true);
        }

        static double GetDistance_LineEnds(Line line1, Line line2, ref Point3d p1, ref Point3d p2, bool max)
        {
            Point3d[] a = { line1.StartPoint, line1.EndPoint };
            Point3d[] b = { line2.StartPoint, line2.EndPoint };
            double dist = -1;
            foreach (Point3d pa in a)
            {
                foreach (Point3d pb in b)
                {
                    double d = pa.DistanceTo(pb);
                    if (dist < 0 || (max ? d > dist : d < dist))
                    {
                        dist = d;
                        p1 = pa;
                        p2 = pb;
                    }
                }
            }
            return dist;
        }

        /// <summary>
        /// 현재 공간에 원을 그린다. layer/linetype 이 "" 이면 현재값, colorindex -1 은 ByLayer.
        /// </summary>
        public static Circle Draw_CircleDo(double cx, double cy, double radius, string layer, string linetype, int colorindex)
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                BlockTableRecord btr = (BlockTableRecord)trans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);

                Circle circle = new Circle(new Point3d(cx, cy, 0), Vector3d.ZAxis, radius);
                circle.SetDatabaseDefaults();
                if (layer.Length > 0) circle.Layer = layer;
                if (linetype.Length > 0) circle.Linetype = linetype;
                if (colorindex != -1) circle.ColorIndex = colorindex;

                btr.AppendEntity(circle);
                trans.AddNewlyCreatedDBObject(circle, true);
                trans.Commit();
                return circle;
            }
        }

        #endregion

        #region 치수 (DimensionDraw)

        /// <summary>
        /// p1 에서 p2 방향의 각도 (degree, +X 기준 반시계, 0 이상 360 미만)
        /// </summary>
        public static double GetAngle2(System.Drawing.PointF p1, System.Drawing.PointF p2)
        {
            return ConRadToDeg(Math.Atan2(p2.Y - p1.Y, p2.X - p1.X));
        }

        /// <summary>
        /// 각도(degree)가 가리키는 축 방향: "X+", "Y+", "X-", "Y-" (각 축 ±45도)
        /// </summary>
        public static string GetDirection_Dir(double deg)
        {
            double a = ((deg % 360.0) + 360.0) % 360.0;
            if (a >= 45 && a < 135) { return "Y+"; }
            if (a >= 135 && a < 225) { return "X-"; }
            if (a >= 225 && a < 315) { return "Y-"; }
            return "X+";
        }

        public static void OrthoOn()
        {
            Application.SetSystemVariable("ORTHOMODE", 1);
        }

        public static void OrthoOff()
        {
            Application.SetSystemVariable("ORTHOMODE", 0);
        }

        /// <summary>
        /// 현재 문자유형 지정. 도면에 없는 이름이면 예외
        /// </summary>
        public static void SetTextStyle(string name)
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                TextStyleTable tst = (TextStyleTable)tr.GetObject(db.TextStyleTableId, OpenMode.ForRead);
                if (!tst.Has(name))
                {
                    throw new System.Exception("Not found: " + name);
                }
                tr.Commit();
            }
            Application.SetSystemVariable("TEXTSTYLE", name);
        }

        /// <summary>
        /// 문자유형 ID, 없으면 Standard
        /// </summary>
        public static ObjectId GetTextStyle(string name)
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                TextStyleTable tst = (TextStyleTable)tr.GetObject(db.TextStyleTableId, OpenMode.ForRead);
                ObjectId id = tst.Has(name) ? tst[name] : tst["Standard"];
                tr.Commit();
                return id;
            }
        }

        /// <summary>
        /// 도면의 문자유형 이름 목록
        /// </summary>
        public static List<string> TextStyleToList(Database db)
        {
            List<string> list = new List<string>();
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                SymbolTable tst = (SymbolTable)tr.GetObject(db.TextStyleTableId, OpenMode.ForRead);
                foreach (ObjectId id in tst)
                {
                    string name = ((TextStyleTableRecord)tr.GetObject(id, OpenMode.ForRead)).Name;
                    if (name.Length > 0) { list.Add(name); }
                }
                tr.Commit();
            }
            return list;
        }

        /// <summary>
        /// 객체 삭제. 이미 지워진 ID 나 Null 은 그냥 넘어간다
        /// </summary>
        public static void deleteEntityID(ObjectId id)
        {
            if (id == ObjectId.Null) { return; }
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                DBObject obj = tr.GetObject(id, OpenMode.ForWrite, true);
                if (!obj.IsErased) { obj.Erase(); }
                tr.Commit();
            }
        }

        /// <summary>
        /// 현재 공간에 DBText 생성. justify: "MiddleMid", "MiddleLeft", "MiddleRight" (isJustify 일 때), rotDeg: degree
        /// </summary>
        public static void CreateDBText(Point3d pos, double height, string text, string layer, string style, int colorIndex, bool isJustify, string justify, double rotDeg)
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            if (layer.Length > 0) { CreateLayer(layer); }
            ObjectId styleId = GetTextStyle(style);
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                BlockTableRecord btr = (BlockTableRecord)tr.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                DBText txt = new DBText();
                txt.SetDatabaseDefaults();
                txt.Position = pos;
                txt.Height = height;
                txt.TextString = text;
                txt.TextStyleId = styleId;
                txt.Rotation = ConDegToRad(rotDeg);
                if (layer.Length > 0) { txt.Layer = layer; }
                if (colorIndex > 0) { txt.ColorIndex = colorIndex; }
                if (isJustify)
                {
                    if (justify.Equals("MiddleLeft")) { txt.Justify = AttachmentPoint.MiddleLeft; }
                    else if (justify.Equals("MiddleRight")) { txt.Justify = AttachmentPoint.MiddleRight; }
                    else { txt.Justify = AttachmentPoint.MiddleCenter; }
                    txt.AlignmentPoint = pos;
                }
                btr.AppendEntity(txt);
                tr.AddNewlyCreatedDBObject(txt, true);
                tr.Commit();
            }
        }

        /// <summary>
        /// 블럭참조의 폭(isWidth) 또는 높이
        /// </summary>
        public static double GetBlockWidthAndHeight(BlockReference blockReference, bool isWidth)
        {
            Extents3d? ext = blockReference.Bounds;
            if (ext == null) { return 0.0; }
            return isWidth ? ext.Value.MaxPoint.X - ext.Value.MinPoint.X : ext.Value.MaxPoint.Y - ext.Value.MinPoint.Y;
        }

        #endregion

        #region 출력 (expoprt)

        // 빈값은 0, 숫자가 아니면 0
        public static int ConSpaceZero(string s)
        {
            int n;
            if (s == null || s.Trim().Length == 0 || !int.TryParse(s.Trim(), out n))
                return 0;
            return n;
        }

        // 폴더 아래 하위폴더 (dwg, pdf) 생성, folder 는 끝에 구분자 포함 (역슬래시도 구분자)
        public static void CreateDir_busi_single(string folder, string sub)
        {
            CreateDirM(folder + sub);
        }

        // 폴더가 없으면 생성 (역슬래시도 구분자, Windows 와 같게)
        public static void CreateDirM(string path)
        {
            path = path.Replace('\\', Path.DirectorySeparatorChar);
            if (path.Length > 0 && !Directory.Exists(path))
                Directory.CreateDirectory(path);
        }

        // "3" => "003"
        public static string PaddingLeftByZero(string value, int width)
        {
            return value.PadLeft(width, '0');
        }

        // 파일명에 쓸수 없는 문자는 '_' 로
        public static string replace_sr(string s)
        {
            foreach (char c in "\\/:*?\"<>|\r\n\t")
                s = s.Replace(c, '_');
            return s.Trim();
        }

        // DWG 파일을 블럭으로 삽입, width 는 삽입된 블럭의 X 크기
        public static ObjectId InsertBlock6(Point3d insPt_, string filename, string blockName, double ang,
            ref double width, double yplus, string color, string scale, string layer)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            using (Transaction trans = db.TransactionManager.StartTransaction())
            {
                BlockTable blockTable = (BlockTable)trans.GetObject(db.BlockTableId, OpenMode.ForRead);

                if (!blockTable.Has(blockName))
                {
                    using (Database acDbSrc = new Database(false, true))
                    {
                        acDbSrc.ReadDwgFile(filename, FileOpenMode.OpenForReadAndAllShare, true, "");
                        db.Insert(blockName, acDbSrc, true);
                    }
                }

                BlockReference blkRef = new BlockReference(new Point3d(insPt_.X, insPt_.Y + yplus, 0), blockTable[blockName]);
                blkRef.Rotation = ConDegToRad(ang);
                if (layer.Length > 0) blkRef.Layer = layer;
                if (scale.Length > 0) blkRef.ScaleFactors = new Scale3d(Convert.ToDouble(scale));

                BlockTableRecord btr = (BlockTableRecord)trans.GetObject(db.CurrentSpaceId, OpenMode.ForWrite);
                btr.AppendEntity(blkRef);
                trans.AddNewlyCreatedDBObject(blkRef, true);

                if (blkRef.Bounds.HasValue)
                    width = Math.Abs(blkRef.Bounds.Value.MaxPoint.X - blkRef.Bounds.Value.MinPoint.X);

                trans.Commit();
                return blkRef.ObjectId;
            }
        }

        #endregion
    }
}
