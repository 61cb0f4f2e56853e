using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Common helpers of the library
    /// </summary>
    public static class Auxi_Common
    {
        static long idLast = DateTime.Now.Ticks;

        /// <summary>
        /// New identification number, different from all the numbers given before
        /// </summary>
        public static long UniqueID
        {
            get { return Interlocked.Increment(ref idLast); }
        }

        /// <summary>
        /// Tooltip of the logo button of the tuning forms
        /// </summary>
        public static string LogoText
        {
            get { return "About the library"; }
        }

        /// <summary>
        /// Location of a form opened at the screen point pt: its top left corner goes shift pixels
        /// right and down of the point, but not further than xMax, yMax and not off the screen
        /// </summary>
        public static Point FormPosition(Form form, Point pt, int xMax, int yMax, int shift)
        {
            Rectangle rcScreen = Screen.FromPoint(pt).WorkingArea;
            int x = Math.Min(Math.Min(pt.X + shift, xMax), rcScreen.Right - form.Width);
            int y = Math.Min(Math.Min(pt.Y + shift, yMax), rcScreen.Bottom - form.Height);
            return new Point(Math.Max(x, rcScreen.Left), Math.Max(y, rcScreen.Top));
        }
        public static Point FormPosition(Form form, Point pt, int xMax, int yMax)
        {
            return FormPosition(form, pt, xMax, yMax, 0);
        }

        /// <summary>
        /// Angle in radians brought into [0, 2π)
        /// </summary>
        public static double LimitedRadian(double angle)
        {
            angle %= 2 * Math.PI;
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }

        /// <summary>
        /// Angle changed by delta, brought into [0, 2π)
        /// </summary>
        public static double ChangedRadianAngle(double angle, double delta)
        {
            return LimitedRadian(angle + delta);
        }

        /// <summary>
        /// Angle of a text turned by a half turn when the text would be upside down (between 90 and
        /// 270 degrees), so it reads from left to right
        /// </summary>
        public static double EasyToReadRadian(double angle)
        {
            angle = LimitedRadian(angle);
            return (Math.PI / 2 < angle && angle < 3 * Math.PI / 2) ? angle - Math.PI : angle;
        }

        /// <summary>
        /// N and S, W and E change places; any other side stays
        /// </summary>
        public static Side OppositeSide(Side side)
        {
            switch (side)
            {
                case Side.N: return Side.S;
                case Side.S: return Side.N;
                case Side.W: return Side.E;
                case Side.E: return Side.W;
                default: return side;
            }
        }

        /// <summary>
        /// Sum of the values, or of their magnitudes when bAbsolute
        /// </summary>
        public static double SumArray(double[] vals, bool bAbsolute)
        {
            double sum = 0.0;
            foreach (double val in vals)
            {
                sum += bAbsolute ? Math.Abs(val) : val;
            }
            return sum;
        }

        /// <summary>
        /// Minimum and maximum of the values; with bSkipUndefined NaN and infinite values are left out
        /// </summary>
        public static void Range(double[] vals, bool bSkipUndefined, out double min, out double max)
        {
            min = double.MaxValue;
            max = double.MinValue;
            foreach (double val in vals)
            {
                if (!bSkipUndefined || !(double.IsNaN(val) || double.IsInfinity(val)))
                {
                    min = Math.Min(min, val);
                    max = Math.Max(max, val);
                }
            }
        }
        public static void Range(double[,] vals, bool bSkipUndefined, out double min, out double max)
        {
            double[] all = new double[vals.Length];
            int k = 0;
            foreach (double val in vals)
            {
                all[k++] = val;
            }
            Range(all, bSkipUndefined, out min, out max);
        }

        /// <summary>
        /// If val lies between the ends (in either order); EXCLUDE_SECOND leaves the second end out
        /// </summary>
        public static bool ValueInRange(double val, double first, double second, ValueInRangeMask mask)
        {
            bool bInside = Math.Min(first, second) <= val && val <= Math.Max(first, second);
            return mask == ValueInRangeMask.EXCLUDE_SECOND ? bInside && val != second : bInside;
        }
    }
}
