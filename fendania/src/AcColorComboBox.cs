using System;
using System.Drawing;

namespace fendania
{
    /// <summary>
    /// 색상 콤보 항목: 색번호(ACI 1~255)와 그 RGB. 콤보에는 번호만 보이고, 그 번호가 ini 에 저장된다.
    /// </summary>
    public class AcColorComboBox
    {
        public class ColorItem
        {
            public ColorItem(short colorIndex, Color color)
            {
                ColorIndex = colorIndex;
                Color = color;
            }

            public short ColorIndex { get; }
            public Color Color { get; }

            public override string ToString()
            {
                return ColorIndex.ToString();
            }
        }

        /// <summary>
        /// ACI 번호의 RGB. 1~9 기본색, 10~249 는 색상 24단계(15도) x 명도 5단계 x 채도 2단계, 250~255 회색.
        /// </summary>
        public static Color ColorOf(short aci)
        {
            Color[] basic = { Color.Black, Color.Red, Color.Yellow, Color.Lime, Color.Cyan, Color.Blue, Color.Magenta, Color.White,
                Color.FromArgb(128, 128, 128), Color.FromArgb(192, 192, 192) };
            if (aci < 10) { return basic[Math.Max((int)aci, 0)]; }
            if (aci >= 250)
            {
                int g = new[] { 51, 80, 105, 130, 190, 255 }[Math.Min(aci - 250, 5)];
                return Color.FromArgb(g, g, g);
            }
            double hue = (aci / 10 - 1) * 15.0;
            double v = new[] { 1.0, 0.65, 0.5, 0.3, 0.15 }[(aci % 10) / 2];
            double s = aci % 2 == 0 ? 1.0 : 0.5;
            // HSV -> RGB
            double c = v * s, x = c * (1 - Math.Abs(hue / 60.0 % 2 - 1)), m = v - c;
            double[] rgb = hue < 60 ? new[] { c, x, 0 } : hue < 120 ? new[] { x, c, 0 } : hue < 180 ? new[] { 0, c, x }
                : hue < 240 ? new[] { 0, x, c } : hue < 300 ? new[] { x, 0, c } : new[] { c, 0, x };
            return Color.FromArgb((int)((rgb[0] + m) * 255), (int)((rgb[1] + m) * 255), (int)((rgb[2] + m) * 255));
        }
    }
}
