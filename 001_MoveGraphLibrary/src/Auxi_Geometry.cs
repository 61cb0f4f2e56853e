using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Geometry helpers. A coefficient tells where a coordinate stands against a segment: from 0
    /// at its start to 1 at its end inside, the distance in pixels before the start (negative),
    /// and 1 plus the distance beyond the end.
    /// </summary>
    public static class Auxi_Geometry
    {
        public static double Distance(PointF pt0, PointF pt1)
        {
            double dx = pt1.X - pt0.X;
            double dy = pt1.Y - pt0.Y;
            return Math.Sqrt(dx * dx + dy * dy);
        }

        public static Point Middle(Rectangle rc)
        {
            return new Point(rc.Left + rc.Width / 2, rc.Top + rc.Height / 2);
        }

        public static SizeF MeasureString(Control ctrl, string str, Font fnt)
        {
            using (Graphics grfx = ctrl.CreateGraphics())
            {
                return grfx.MeasureString(str, fnt);
            }
        }

        public static Size RoundMeasureString(Control ctrl, string str, Font fnt)
        {
            return Size.Round(MeasureString(ctrl, str, fnt));
        }

        public static Size RoundMeasureString(Control ctrl, string str)
        {
            return RoundMeasureString(ctrl, str, ctrl.Font);
        }

        public static double CoefficientByCoor(int start, int end, int coor)
        {
            if (coor < start)
            {
                return coor - start;
            }
            if (coor > end)
            {
                return 1.0 + (coor - end);
            }
            return end == start ? 0.0 : Convert.ToDouble(coor - start) / (end - start);
        }

        public static int CoorByCoefficient(int start, int end, double coef)
        {
            if (coef < 0.0)
            {
                return start + Convert.ToInt32(coef);
            }
            if (coef > 1.0)
            {
                return end + Convert.ToInt32(coef - 1.0);
            }
            return start + Convert.ToInt32((end - start) * coef);
        }

        public static PairCoef CoefficientsByLocation(Rectangle rc, Point pt)
        {
            return new PairCoef(CoefficientByCoor(rc.Left, rc.Right, pt.X), CoefficientByCoor(rc.Top, rc.Bottom, pt.Y));
        }

        public static void CoefficientsByLocation(Rectangle rc, Point pt, out double xcoef, out double ycoef)
        {
            xcoef = CoefficientByCoor(rc.Left, rc.Right, pt.X);
            ycoef = CoefficientByCoor(rc.Top, rc.Bottom, pt.Y);
        }

        public static Point LocationByCoefficients(Rectangle rc, double xcoef, double ycoef)
        {
            return new Point(CoorByCoefficient(rc.Left, rc.Right, xcoef), CoorByCoefficient(rc.Top, rc.Bottom, ycoef));
        }
    }
}
