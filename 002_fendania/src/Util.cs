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

        #endregion
    }
}
