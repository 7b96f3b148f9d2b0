using System;
using System.Windows.Forms;

namespace fendania
{
    //대화상자 호출
    class WUtil
    {
        #region 옵션 (UtilShortCmd)

        // 단축명령 옵션 (TCS, CT, APY), 확인이면 "tag=값" 을 eparam 으로
        public static DialogResult Call_FormOption(string title, string tag, ref string eparam)
        {
            using (FormOption frm = new FormOption())
            {
                frm.Text = title;
                frm.paramtag = tag;
                frm.StartPosition = FormStartPosition.CenterParent;
                DialogResult dr = frm.ShowDialog();
                if (dr == DialogResult.OK) eparam = frm.ReturnValue1;
                return dr;
            }
        }

        #endregion

        #region 출력 (expoprt)

        // tag 로 대화상자 선택 (DWG, PDF, PRINT, FONT), 확인이면 ReturnValue1 을 result 로
        public static DialogResult Call_FormSelExport_Print(string tag, string param, ref string result)
        {
            DialogResult dr;

            if (tag.Equals("PDF"))
            {
                FormSelExport_pdf frm = new FormSelExport_pdf();
                frm.paramtag = tag;
                frm.paramtype = param;
                dr = frm.ShowDialog();
                if (dr == DialogResult.OK) result = frm.ReturnValue1;
            }
            else if (tag.Equals("PRINT"))
            {
                FormSelExport_print frm = new FormSelExport_print();
                frm.paramtag = tag;
                frm.paramtype = param;
                dr = frm.ShowDialog();
                if (dr == DialogResult.OK) result = frm.ReturnValue1;
            }
            else if (tag.Equals("FONT"))
            {
                FormSelFont frm = new FormSelFont();
                frm.paramtag = tag;
                frm.paramtype = param;
                dr = frm.ShowDialog();
                if (dr == DialogResult.OK) result = frm.ReturnValue1;
            }
            else
            {
                FormSelExport_dwgn frm = new FormSelExport_dwgn();
                frm.paramtag = tag;
                frm.paramtype = param;
                dr = frm.ShowDialog();
                if (dr == DialogResult.OK) result = frm.ReturnValue1;
            }
            return dr;
        }

        // 폴더의 DWG 합치기 (DWGU): 폴더는 DWG 분리 대화상자에서 고른다
        public static DialogResult Call_FormSelExport_union(string tag, string param, ref string result)
        {
            FormSelExport_dwgn frm = new FormSelExport_dwgn();
            frm.paramtag = tag;
            frm.paramtype = param;
            DialogResult dr = frm.ShowDialog();
            if (dr == DialogResult.OK) result = frm.ReturnValue1;
            return dr;
        }

        #endregion
    }
}
