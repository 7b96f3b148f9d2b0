using System;
using System.Windows.Forms;

namespace fendania
{
    //대화상자 호출
    class WUtil
    {
        #region 옵션 (UtilShortCmd)

        #endregion

        #region 출력 (expoprt)

        #endregion
    }
}
