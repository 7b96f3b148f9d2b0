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

        #endregion

        #region 단축명령 (UtilShortCmd)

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

        // 폴더 아래 하위폴더 (dwg, pdf) 생성, folder 는 끝에 구분자 포함
        public static void CreateDir_busi_single(string folder, string sub)
        {
            Directory.CreateDirectory(folder + sub);
        }

        // 폴더가 없으면 생성
        public static void CreateDirM(string path)
        {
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
