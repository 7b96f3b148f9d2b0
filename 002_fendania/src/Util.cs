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

        #endregion

        #region 출력 (expoprt)

        #endregion
    }
}
