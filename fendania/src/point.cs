/*
 * Holds a 2D point in doubles that converts implicitly to System.Drawing.Point.
 */
namespace fendania
{
    public class Point
    {
        public double X;
        public double Y;
        public Point(double X, double Y)
        {
            this.X = X; this.Y = Y;
        }
        /// <summary>
        /// The int casts truncate toward zero, so (2.7, -2.7) becomes (2, -2).
        /// </summary>
        public static implicit operator System.Drawing.Point(Point p) => new System.Drawing.Point((int)p.X, (int)p.Y);
    }
}
