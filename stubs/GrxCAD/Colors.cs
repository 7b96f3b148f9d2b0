// Stand-in of the CAD program's API (GrxCAD), plain and in memory, for running the plug-in outside the CAD.
// Colors: colour by index (256 = by layer, 0 = by block).

namespace GrxCAD.Colors
{
    public enum ColorMethod { ByLayer = 192, ByBlock = 193, ByAci = 195 }

    public class Color
    {
        Color(ColorMethod method, short index) { ColorMethod = method; ColorIndex = index; }
        public ColorMethod ColorMethod { get; }
        public short ColorIndex { get; }
        public bool IsByLayer => ColorIndex == 256;
        public static Color FromColorIndex(ColorMethod colorMethod, short colorIndex) =>
            new Color(colorIndex == 256 ? ColorMethod.ByLayer : colorIndex == 0 ? ColorMethod.ByBlock : colorMethod, colorIndex);
        public override string ToString() => ColorIndex.ToString();
    }
}
