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

        #endregion

        #region 출력 (expoprt)

        #endregion
    }
}
