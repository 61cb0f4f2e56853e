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

        // shares of the width and height of a text at its basis points, in the order of TextBasis
        static float[] xBasis = { 0, 0.5f, 1, 1, 1, 0.5f, 0, 0, 0.5f };
        static float[] yBasis = { 0, 0, 0, 0.5f, 1, 1, 1, 0.5f, 0.5f };

        /// <summary>
        /// Basis point ptOfText of a text of the size whose basis point tb is at the anchor and
        /// which is turned around it by the angle (radians, counterclockwise)
        /// </summary>
        public static PointF TextPoint(Point anchor, SizeF size, TextBasis tb, double angle, TextBasis ptOfText)
        {
            double u = (xBasis[(int)ptOfText] - xBasis[(int)tb]) * size.Width;
            double v = (yBasis[(int)ptOfText] - yBasis[(int)tb]) * size.Height;
            double cos = Math.Cos(angle), sin = Math.Sin(angle);
            // screen y goes down, so a counterclockwise turn is x cos + y sin, -x sin + y cos
            return new PointF((float)(anchor.X + u * cos + v * sin), (float)(anchor.Y - u * sin + v * cos));
        }

        /// <summary>
        /// Corners of the same text, clockwise from its top left corner
        /// </summary>
        public static PointF[] TextCorners(Point anchor, SizeF size, TextBasis tb, double angle)
        {
            return new PointF[] { TextPoint(anchor, size, tb, angle, TextBasis.NW), TextPoint(anchor, size, tb, angle, TextBasis.NE),
                                  TextPoint(anchor, size, tb, angle, TextBasis.SE), TextPoint(anchor, size, tb, angle, TextBasis.SW) };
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

        public static SizeF MeasureString(Control ctrl, string str)
        {
            return MeasureString(ctrl, str, ctrl.Font);
        }

        public static Size RoundMeasureString(Control ctrl, string str, Font fnt)
        {
            return Size.Round(MeasureString(ctrl, str, fnt));
        }

        public static Size RoundMeasureString(Control ctrl, string str)
        {
            return RoundMeasureString(ctrl, str, ctrl.Font);
        }

        public static Size[] RoundMeasureStrings(Control ctrl, string[] strs, Font fnt)
        {
            Size[] sizes = new Size[strs.Length];
            for (int i = 0; i < strs.Length; i++)
            {
                sizes[i] = RoundMeasureString(ctrl, strs[i], fnt);
            }
            return sizes;
        }

        /// <summary>
        /// Point at the distance from pt in the direction of the angle (radians, counterclockwise)
        /// </summary>
        public static Point PointToPoint(Point pt, double angle, double distance)
        {
            return new Point(pt.X + Convert.ToInt32(distance * Math.Cos(angle)),
                             pt.Y - Convert.ToInt32(distance * Math.Sin(angle)));
        }

        /// <summary>
        /// Angle (radians, counterclockwise) by which the mouse turned around the centre when it
        /// moved by dx, dy to ptM
        /// </summary>
        public static double TurnAngle(Point ptCenter, Point ptM, int dx, int dy)
        {
            // screen y goes down, so an angle counted counterclockwise takes -y
            double angleWas = -Math.Atan2(ptM.Y - dy - ptCenter.Y, ptM.X - dx - ptCenter.X);
            double angleNow = -Math.Atan2(ptM.Y - ptCenter.Y, ptM.X - ptCenter.X);
            return angleNow - angleWas;
        }

        /// <summary>
        /// Point on the ray from the centre of a circle at the angle (radians, counterclockwise): a
        /// coefficient up to 1 is a part of the radius, a bigger one the distance in pixels beyond the rim
        /// </summary>
        public static Point CirclePointBySpecialCoefficient(Point ptCenter, int radius, double angle, double coef)
        {
            return PointToPoint(ptCenter, angle, coef <= 1.0 ? coef * radius : radius + coef);
        }

        /// <summary>
        /// Rectangle of the size placed by the side of rc at the distance space, centred along that side
        /// </summary>
        public static Rectangle RectangleToRectangleSide(Rectangle rc, Side side, Size size, int space)
        {
            Point ptMid = Middle(rc);
            switch (side)
            {
                case Side.N:
                    return new Rectangle(ptMid.X - size.Width / 2, rc.Top - space - size.Height, size.Width, size.Height);
                case Side.S:
                    return new Rectangle(ptMid.X - size.Width / 2, rc.Bottom + space, size.Width, size.Height);
                case Side.E:
                    return new Rectangle(rc.Right + space, ptMid.Y - size.Height / 2, size.Width, size.Height);
                default:
                    return new Rectangle(rc.Left - space - size.Width, ptMid.Y - size.Height / 2, size.Width, size.Height);
            }
        }

        /// <summary>
        /// Number of the strip that contains the point when the rectangle is divided into n equal
        /// strips: vertical strips (counted from the left) for LineDir.Ver, horizontal ones (from the top) for Hor
        /// </summary>
        public static int StripOfPointInRectangle(Rectangle rc, int n, LineDir dir, Point pt)
        {
            return dir == LineDir.Ver ? PartOfSegment(rc.Left, rc.Width, n, pt.X) : PartOfSegment(rc.Top, rc.Height, n, pt.Y);
        }

        /// <summary>
        /// Row and column of the cell that contains the point when the rectangle is divided into
        /// nRows by nCols equal cells
        /// </summary>
        public static void CellOfPointInRectangle(Rectangle rc, int nRows, int nCols, Point pt, out int iRow, out int iCol)
        {
            iRow = PartOfSegment(rc.Top, rc.Height, nRows, pt.Y);
            iCol = PartOfSegment(rc.Left, rc.Width, nCols, pt.X);
        }

        static int PartOfSegment(int start, int length, int n, int coor)
        {
            return length <= 0 ? 0 : Math.Min(Math.Max((coor - start) * n / length, 0), n - 1);
        }

        /// <summary>
        /// Coordinate of a value when the values val0 and val1 are at the coordinates c0 and c1
        /// </summary>
        public static int ValToCoor_Linear(int c0, int c1, double val0, double val1, double val)
        {
            double coor = c0 + (val - val0) * (c1 - c0) / (val1 - val0);
            return (int)Math.Round(Math.Min(Math.Max(coor, int.MinValue), int.MaxValue));
        }

        /// <summary>
        /// Value at a coordinate when the values val0 and val1 are at the coordinates c0 and c1
        /// </summary>
        public static double CoorToVal_Linear(int c0, int c1, double val0, double val1, int coor)
        {
            return val0 + (coor - c0) * (val1 - val0) / (c1 - c0);
        }

        /// <summary>
        /// Point of the segment pt0 - pt1 where the value is val, when the values at its ends are
        /// val0 and val1 and change linearly along it
        /// </summary>
        public static Point Line_ValueToPoint(Point pt0, Point pt1, double val0, double val1, double val)
        {
            double coef = val1 == val0 ? 0.0 : (val - val0) / (val1 - val0);
            return new Point(pt0.X + Convert.ToInt32((pt1.X - pt0.X) * coef), pt0.Y + Convert.ToInt32((pt1.Y - pt0.Y) * coef));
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
