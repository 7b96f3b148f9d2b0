// Stand-in of the CAD program's API (GrxCAD), plain and in memory, for running the plug-in outside the CAD.
// Namespaces that the plug-in imports but whose types it barely uses.

namespace GrxCAD.Internal
{
    public static class Utils
    {
        /// <summary>There is no drawing window here; focus has nowhere to go.</summary>
        public static void SetFocusToDwgView() { }
    }
}

namespace GrxCAD.GraphicsInterface
{
    public class Font { }
}

namespace GrxCAD.Windows { internal static class Placeholder { } }
namespace GrxCAD.Interop { internal static class Placeholder { } }
namespace GrxCAD.DatabaseServices.Filters { internal static class Placeholder { } }
namespace GrxCAD.DatabaseServices.Styles { internal static class Placeholder { } }
