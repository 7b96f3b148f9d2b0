using GrxCAD.EditorInput;
using GrxCAD.Geometry;
using GrxCAD.DatabaseServices;

namespace fendania
{
    static class ExtensionMethods
    {
        /// <summary>
        /// 두 점(WCS)을 꼭짓점으로 하는 창으로 확대
        /// </summary>
        public static void ZoomWindow20(this Editor ed, Point3d p1, Point3d p2)
        {
            using (ViewTableRecord view = ed.GetCurrentView())
            {
                view.Width = System.Math.Abs(p2.X - p1.X);
                view.Height = System.Math.Abs(p2.Y - p1.Y);
                view.CenterPoint = new Point2d((p1.X + p2.X) / 2, (p1.Y + p2.Y) / 2);
                ed.SetCurrentView(view);
            }
        }
    }
}
