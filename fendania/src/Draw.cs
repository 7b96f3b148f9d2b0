using System;
using System.Collections.Generic;

using GrxCAD.ApplicationServices;
using GrxCAD.DatabaseServices;
using GrxCAD.PlottingServices;

using Application = GrxCAD.ApplicationServices.Application;

namespace fendania
{
    class Draw
    {
        #region 시작 (Login)

        // 프로그램이 쓰는 기본 레이어 (치수, 면적, 지시선, 문자, 출력 도면명/도면번호)
        static readonly string[] layers = { "DIM", "AREA", "LED", "TEX", "ALNONO 도면명", "ALNONO 도면번호" };

        // 출력장치 목록은 printc.txt, 플롯스타일 목록은 stylec.txt 에 저장
        public void GetPlotDeviceNames()
        {
            GetPlotDeviceNames_new();
            List<string> styles = new List<string>();
            foreach (string style in PlotSettingsValidator.Current.GetPlotStyleSheetList())
                styles.Add(style);
            System.IO.File.WriteAllLines(dbconn.ExePath + "stylec.txt", styles);
        }

        // 기본 레이어가 없으면 만든다 (현재 레이어는 그대로)
        public void FirstCreateLayers()
        {
            foreach (string name in layers)
                Util.CreateLayer(name);
        }

        // slm : 기본 레이어 만들기
        public void FirstCreateLayers_sub()
        {
            FirstCreateLayers();
        }

        // 레이어가 없으면 만들고, 켜고(동결해제) 현재 레이어로
        public void FirstCreateLayers_sub_case(string name)
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;
            ObjectId id = Util.CreateLayer(name);
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                LayerTableRecord ltr = (LayerTableRecord)tr.GetObject(id, OpenMode.ForWrite);
                ltr.IsOff = false;
                ltr.IsFrozen = false;
                db.Clayer = id;
                tr.Commit();
            }
        }

        #endregion

        #region 출력 (expoprt)

        // 선택한 객체들을 새 도면 파일로 저장 (덮어쓰기), basePosition "left" 는 선택영역 왼쪽 아래를 기준점으로
        public void JWBlock_do(GrxCAD.EditorInput.PromptSelectionResult sel, string fileName, string basePosition)
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            ObjectIdCollection ids = new ObjectIdCollection(sel.Value.GetObjectIds());
            GrxCAD.Geometry.Point3d basept = GrxCAD.Geometry.Point3d.Origin;

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                if (basePosition.Equals("left"))
                {
                    double x = double.MaxValue, y = double.MaxValue;
                    foreach (ObjectId id in ids)
                    {
                        Entity ent = tr.GetObject(id, OpenMode.ForRead) as Entity;
                        if (ent == null || !ent.Bounds.HasValue) continue;
                        x = Math.Min(x, ent.Bounds.Value.MinPoint.X);
                        y = Math.Min(y, ent.Bounds.Value.MinPoint.Y);
                    }
                    if (x != double.MaxValue) basept = new GrxCAD.Geometry.Point3d(x, y, 0);
                }
                tr.Commit();
            }

            using (Database newDb = new Database(true, true))
            {
                db.WblockCloneObjects(ids, SymbolUtilityServices.GetBlockModelSpaceId(newDb), new IdMapping(),
                    DuplicateRecordCloning.Replace, false);
                newDb.Insbase = basept;
                newDb.SaveAs(fileName, DwgVersion.Current);
            }
        }

        // 출력장치 목록만 다시 읽어 printc.txt 에 저장
        public void GetPlotDeviceNames_new()
        {
            Document doc = Application.DocumentManager.MdiActiveDocument;
            Database db = doc.Database;

            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                LayoutManager lm = LayoutManager.Current;
                Layout layout = (Layout)tr.GetObject(lm.GetLayoutId(lm.CurrentLayout), OpenMode.ForRead);

                PlotSettingsValidator psv = PlotSettingsValidator.Current;
                psv.RefreshLists(layout);

                List<string> devs = new List<string>();
                foreach (string dev in psv.GetPlotDeviceList())
                    devs.Add(dev);

                System.IO.File.WriteAllLines(dbconn.ExePath + "printc.txt", devs);
                tr.Commit();
            }
        }

        // 이름에 contains 가 들어간 레이어를 콤보에 넣는다
        public void getLayers(string contains, System.Windows.Forms.ComboBox combo)
        {
            Database db = Application.DocumentManager.MdiActiveDocument.Database;

            combo.Items.Clear();
            using (Transaction tr = db.TransactionManager.StartTransaction())
            {
                LayerTable lt = (LayerTable)tr.GetObject(db.LayerTableId, OpenMode.ForRead);
                foreach (ObjectId id in lt)
                {
                    LayerTableRecord ltr = (LayerTableRecord)tr.GetObject(id, OpenMode.ForRead);
                    if (ltr.Name.Contains(contains))
                        combo.Items.Add(ltr.Name);
                }
                tr.Commit();
            }
        }

        // CAD 버전 (ACADVER)
        public string GetAcadVersion()
        {
            return Application.GetSystemVariable("ACADVER").ToString();
        }

        #endregion
    }
}
