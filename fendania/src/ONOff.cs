using System;
using System.Collections.Generic;
using System.Linq;

//CAD API
using GrxCAD.DatabaseServices;
using GrxCAD.ApplicationServices;
using GrxCAD.EditorInput;

namespace fendania
{
    /// <summary>
    /// 레이어/색상 켜기·끄기 (le, lf, lc, lo, sce, scf, sco, scc).
    /// 바꾼 레이어 이름과 숨긴 객체는 pubvar 에 남겨 두고 lo, sco 가 그것만 되돌린다.
    /// </summary>
    class ONOff
    {
        public ONOff()
        {
        }

        /// <summary>
        /// le: 선택한 객체의 레이어만 남기고 나머지 레이어를 끈다 (bOff = true).
        /// </summary>
        public void layer_except_sle(bool bOff)
        {
            layer_except(bOff, true, "\nSelect Entity LE: ");
        }

        /// <summary>
        /// lf: 선택한 객체의 레이어만 남기고 나머지 레이어를 동결한다 (bOff = false).
        /// </summary>
        public void layer_except_slf(bool bOff)
        {
            layer_except(bOff, true, "\nSelect Entity LF: ");
        }

        /// <summary>
        /// lc: 선택한 객체의 레이어를 끈다.
        /// </summary>
        public void layer_except_slc()
        {
            layer_except(true, false, "\nSelect Entity LC: ");
        }

        /// <summary>
        /// lo: le, lf, lc 가 끄거나 동결한 레이어를 다시 켜고 동결 해제한다.
        /// </summary>
        public void layer_except_on()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor ed = acDoc.Editor;

            try
            {
                using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                {
                    LayerTable lt = acTrans.GetObject(acCurDb.LayerTableId, OpenMode.ForRead) as LayerTable;

                    foreach (string name in pubvar.listleo)
                    {
                        if (!lt.Has(name)) continue;
                        LayerTableRecord ltr = acTrans.GetObject(lt[name], OpenMode.ForWrite) as LayerTableRecord;
                        ltr.IsOff = false;
                    }
                    foreach (string name in pubvar.listleo2)
                    {
                        if (!lt.Has(name)) continue;
                        LayerTableRecord ltr = acTrans.GetObject(lt[name], OpenMode.ForWrite) as LayerTableRecord;
                        ltr.IsFrozen = false;
                    }
                    acTrans.Commit();
                }
                ed.WriteMessage("\n레이어 {0}개 켜기", pubvar.listleo.Count + pubvar.listleo2.Count);
                pubvar.listleo.Clear();
                pubvar.listleo2.Clear();
                ed.Regen();
            }
            catch (System.Exception ex)
            {
                Util.InfoMsg("ONOff:", ex.Message.ToString());
            }
        }

        /// <summary>
        /// sce: 선택한 객체의 색상만 남기고 다른 색상의 객체를 숨긴다 (bExcept = true).
        /// </summary>
        public void color_except_sce(bool bExcept)
        {
            color_except(bExcept, pubvar.listceo, pubvar.listlse_object, "\nSelect Entity SCE: ");
        }

        /// <summary>
        /// scf: 선택한 객체의 색상인 객체를 숨긴다 (bExcept = false).
        /// </summary>
        public void color_except_scf(bool bExcept)
        {
            color_except(bExcept, pubvar.listceo2, pubvar.listlse_object2, "\nSelect Entity SCF: ");
        }

        /// <summary>
        /// sco: sce, scf 가 숨긴 객체를 다시 보이고 scc 가 끈 레이어를 켠다.
        /// 숨긴 객체 목록은 모든 도면이 함께 쓰므로 다른 도면의 객체는 남겨 둔다.
        /// </summary>
        public void color_except_off()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor ed = acDoc.Editor;

            try
            {
                int n = 0;
                using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                {
                    foreach (ObjectId asObj in pubvar.listlse_object.Concat(pubvar.listlse_object2))
                    {
                        if (asObj.Database != acCurDb || asObj.IsErased) continue;
                        Entity ent = acTrans.GetObject(asObj, OpenMode.ForWrite) as Entity;
                        ent.Visible = true;
                        n++;
                    }

                    LayerTable lt = acTrans.GetObject(acCurDb.LayerTableId, OpenMode.ForRead) as LayerTable;
                    foreach (string name in pubvar.listlse)
                    {
                        if (!lt.Has(name)) continue;
                        LayerTableRecord ltr = acTrans.GetObject(lt[name], OpenMode.ForWrite) as LayerTableRecord;
                        ltr.IsOff = false;
                    }
                    acTrans.Commit();
                }
                ed.WriteMessage("\n객체 {0}개, 레이어 {1}개 보이기", n, pubvar.listlse.Count);
                pubvar.listlse_object.RemoveAll(id => id.Database == acCurDb);
                pubvar.listlse_object2.RemoveAll(id => id.Database == acCurDb);
                pubvar.listlse.Clear();
                pubvar.listceo.Clear();
                pubvar.listceo2.Clear();
                pubvar.listlco.Clear();
                ed.Regen();
            }
            catch (System.Exception ex)
            {
                Util.InfoMsg("ONOff:", ex.Message.ToString());
            }
        }

        /// <summary>
        /// scc: 선택한 객체의 색상과 레이어 색상이 같은 레이어만 남기고 나머지 레이어를 끈다.
        /// </summary>
        public void layer_except_scc()
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor ed = acDoc.Editor;

            ObjectId[] ids = Get_Select(ed, "\nSelect Entity SCC: ");
            if (ids == null) return;

            try
            {
                List<short> listsel = new List<short>();
                List<string> listout = new List<string>();

                using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                {
                    LayerTable lt = acTrans.GetObject(acCurDb.LayerTableId, OpenMode.ForRead) as LayerTable;
                    listsel = Get_Colors(acTrans, lt, ids);

                    foreach (ObjectId asObj in lt)
                    {
                        LayerTableRecord ltr = acTrans.GetObject(asObj, OpenMode.ForRead) as LayerTableRecord;
                        if (ltr.IsOff || listsel.Contains(ltr.Color.ColorIndex)) continue;
                        ltr.UpgradeOpen();
                        ltr.IsOff = true;
                        listout.Add(ltr.Name);
                    }
                    acTrans.Commit();
                }
                pubvar.listlco.AddRange(listsel);
                pubvar.listlse.AddRange(listout);
                ed.WriteMessage("\n색상 {0} 외 레이어 {1}개 끄기", string.Join(",", listsel), listout.Count);
                ed.Regen();
            }
            catch (System.Exception ex)
            {
                Util.InfoMsg("ONOff:", ex.Message.ToString());
            }
        }

        /// <summary>
        /// bExcept 가 true 이면 선택한 객체의 레이어가 아닌 레이어를, false 이면 선택한 객체의 레이어를
        /// 끄거나 (bOff = true) 동결한다 (bOff = false). 바꾼 레이어는 pubvar.listleo / listleo2 에 남긴다.
        /// </summary>
        void layer_except(bool bOff, bool bExcept, string msg)
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor ed = acDoc.Editor;

            ObjectId[] ids = Get_Select(ed, msg);
            if (ids == null) return;

            try
            {
                List<string> listsel = new List<string>();
                List<string> listout = new List<string>();

                using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                {
                    foreach (ObjectId asObj in ids)
                    {
                        Entity ent = acTrans.GetObject(asObj, OpenMode.ForRead) as Entity;
                        if (ent != null && !Has_Name(listsel, ent.Layer)) listsel.Add(ent.Layer);
                    }

                    LayerTable lt = acTrans.GetObject(acCurDb.LayerTableId, OpenMode.ForRead) as LayerTable;

                    // 현재 레이어는 동결할 수 없으므로 선택한 레이어를 현재 레이어로 한다.
                    LayerTableRecord cur = acTrans.GetObject(acCurDb.Clayer, OpenMode.ForRead) as LayerTableRecord;
                    if (!bOff && bExcept && listsel.Count > 0 && !Has_Name(listsel, cur.Name)) acCurDb.Clayer = lt[listsel[0]];

                    foreach (ObjectId asObj in lt)
                    {
                        LayerTableRecord ltr = acTrans.GetObject(asObj, OpenMode.ForRead) as LayerTableRecord;
                        if (Has_Name(listsel, ltr.Name) == bExcept) continue;
                        if (bOff ? ltr.IsOff : (ltr.IsFrozen || asObj == acCurDb.Clayer)) continue;

                        ltr.UpgradeOpen();
                        if (bOff) ltr.IsOff = true;
                        else ltr.IsFrozen = true;
                        listout.Add(ltr.Name);
                    }
                    acTrans.Commit();
                }
                if (bOff) pubvar.listleo.AddRange(listout);
                else pubvar.listleo2.AddRange(listout);
                ed.WriteMessage("\n레이어 {0}개 {1}", listout.Count, bOff ? "끄기" : "동결");
                ed.Regen();
            }
            catch (System.Exception ex)
            {
                Util.InfoMsg("ONOff:", ex.Message.ToString());
            }
        }

        /// <summary>
        /// bExcept 가 true 이면 선택한 객체의 색상이 아닌 객체를, false 이면 그 색상인 객체를 현재 공간에서 숨긴다.
        /// 선택한 색상은 listcolor 에, 숨긴 객체는 listobj 에 남긴다.
        /// </summary>
        void color_except(bool bExcept, List<short> listcolor, List<ObjectId> listobj, string msg)
        {
            Document acDoc = Application.DocumentManager.MdiActiveDocument;
            Database acCurDb = acDoc.Database;
            Editor ed = acDoc.Editor;

            ObjectId[] ids = Get_Select(ed, msg);
            if (ids == null) return;

            try
            {
                List<short> listsel = new List<short>();
                List<ObjectId> listout = new List<ObjectId>();

                using (Transaction acTrans = acCurDb.TransactionManager.StartTransaction())
                {
                    LayerTable lt = acTrans.GetObject(acCurDb.LayerTableId, OpenMode.ForRead) as LayerTable;
                    listsel = Get_Colors(acTrans, lt, ids);

                    BlockTableRecord btr = acTrans.GetObject(acCurDb.CurrentSpaceId, OpenMode.ForRead) as BlockTableRecord;
                    foreach (ObjectId asObj in btr)
                    {
                        Entity ent = acTrans.GetObject(asObj, OpenMode.ForRead) as Entity;
                        if (ent == null || !ent.Visible) continue;
                        if (listsel.Contains(Get_Color(acTrans, lt, ent)) == bExcept) continue;

                        ent.UpgradeOpen();
                        ent.Visible = false;
                        listout.Add(asObj);
                    }
                    acTrans.Commit();
                }
                listcolor.AddRange(listsel);
                listobj.AddRange(listout);
                ed.WriteMessage("\n색상 {0} : 객체 {1}개 숨김", string.Join(",", listsel), listout.Count);
                ed.Regen();
            }
            catch (System.Exception ex)
            {
                Util.InfoMsg("ONOff:", ex.Message.ToString());
            }
        }

        /// <summary>
        /// 객체 선택. 선택이 없거나 취소하면 null.
        /// </summary>
        ObjectId[] Get_Select(Editor ed, string msg)
        {
            PromptSelectionOptions pso = new PromptSelectionOptions();
            pso.MessageForAdding = msg;
            pso.MessageForRemoval = "\nRemove Objects: ";
            PromptSelectionResult selRes = ed.GetSelection(pso);

            if (selRes.Status != PromptStatus.OK) return null;
            return selRes.Value.GetObjectIds();
        }

        /// <summary>
        /// 레이어 이름은 대소문자를 가리지 않는다.
        /// </summary>
        bool Has_Name(List<string> list, string name)
        {
            return list.Exists(s => string.Equals(s, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// 선택한 객체들의 색상 번호 (중복 없이).
        /// </summary>
        List<short> Get_Colors(Transaction acTrans, LayerTable lt, ObjectId[] ids)
        {
            List<short> listsel = new List<short>();
            foreach (ObjectId asObj in ids)
            {
                Entity ent = acTrans.GetObject(asObj, OpenMode.ForRead) as Entity;
                if (ent == null) continue;
                short color = Get_Color(acTrans, lt, ent);
                if (!listsel.Contains(color)) listsel.Add(color);
            }
            return listsel;
        }

        /// <summary>
        /// 객체의 색상 번호. ByLayer 이면 그 레이어의 색상 번호.
        /// </summary>
        short Get_Color(Transaction acTrans, LayerTable lt, Entity ent)
        {
            if (!ent.Color.IsByLayer) return ent.Color.ColorIndex;
            LayerTableRecord ltr = acTrans.GetObject(lt[ent.Layer], OpenMode.ForRead) as LayerTableRecord;
            return ltr.Color.ColorIndex;
        }
    }
}
