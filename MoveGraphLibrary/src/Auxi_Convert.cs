using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Conversions. The To... methods restore values from the strings that are saved in the
    /// registry: each reads the strings that begin at index i, in the order in which they are written.
    /// </summary>
    public static class Auxi_Convert
    {
        public const char OpenBracket = '(';
        public const char CloseBracket = ')';

        /// <summary>
        /// Numeric formats offered for the shown values (Form_SelectFormat lists them)
        /// </summary>
        public static readonly string[] valueformats = { "F0", "F1", "F2", "F3", "F4", "F5", "F6",
                                                         "E0", "E1", "E2", "E3", "E4", "G" };

        /// <summary>
        /// Formats of the shown percents; they are picked in the same dialog as the values, so the
        /// list is the same
        /// </summary>
        public static readonly string[] percentformats = valueformats;

        /// <summary>
        /// x, y
        /// </summary>
        public static Point ToPoint(string[] strs, int i)
        {
            return new Point(Convert.ToInt32(strs[i]), Convert.ToInt32(strs[i + 1]));
        }

        /// <summary>
        /// width, height
        /// </summary>
        public static Size ToSize(string[] strs, int i)
        {
            return new Size(Convert.ToInt32(strs[i]), Convert.ToInt32(strs[i + 1]));
        }

        /// <summary>
        /// left, top, width, height
        /// </summary>
        public static Rectangle ToRectangle(string[] strs, int i)
        {
            return new Rectangle(Convert.ToInt32(strs[i]), Convert.ToInt32(strs[i + 1]),
                                 Convert.ToInt32(strs[i + 2]), Convert.ToInt32(strs[i + 3]));
        }

        /// <summary>
        /// A, R, G, B
        /// </summary>
        public static Color ToColor(string[] strs, int i)
        {
            return Color.FromArgb(Convert.ToInt32(strs[i]), Convert.ToInt32(strs[i + 1]),
                                  Convert.ToInt32(strs[i + 2]), Convert.ToInt32(strs[i + 3]));
        }

        /// <summary>
        /// name, size in points, style
        /// </summary>
        public static Font ToFont(string[] strs, int i)
        {
            return new Font(strs[i], Convert.ToSingle(strs[i + 1]), (FontStyle)Convert.ToInt32(strs[i + 2]));
        }

        /// <summary>
        /// A, R, G, B, width, dash style
        /// </summary>
        public static Pen ToPen(string[] strs, int i)
        {
            Pen pen = new Pen(ToColor(strs, i), Convert.ToSingle(strs[i + 4]));
            pen.DashStyle = (DashStyle)Convert.ToInt32(strs[i + 5]);
            return pen;
        }

        public static double DegreeToRadian(double angle)
        {
            return angle * Math.PI / 180;
        }

        public static double RadianToDegree(double angle)
        {
            return angle * 180 / Math.PI;
        }

        /// <summary>
        /// R, G, B one to a row, with or without their letters
        /// </summary>
        public static string ClrToStr(Color clr, ColorStr view)
        {
            if (view == ColorStr.IN_ROWS_WITH_LETTERS)
            {
                return "R = " + clr.R + "\nG = " + clr.G + "\nB = " + clr.B;
            }
            return clr.R + "\n" + clr.G + "\n" + clr.B;
        }

        /// <summary>
        /// ClrToStr and one more row with the transparency (0 opaque, 1 transparent)
        /// </summary>
        public static string Clr_RGBTransparency(Color clr, ColorStr view)
        {
            string strTransparency = Auxi_Colours.Transparency(clr).ToString("F2");
            return ClrToStr(clr, view) + "\n" + (view == ColorStr.IN_ROWS_WITH_LETTERS ? "Transparency = " : "") + strTransparency;
        }

        /// <summary>
        /// Name, size and style of a font
        /// </summary>
        public static string FontInDetails(Font fnt)
        {
            string str = fnt.Name + ", " + fnt.SizeInPoints + " pt";
            return fnt.Style == FontStyle.Regular ? str : str + ", " + fnt.Style;
        }

        /// <summary>
        /// Number from a text typed by the user; a text that is not a number gives false and, with
        /// bShowMessage, a message under the given title
        /// </summary>
        public static bool GetDouble(string str, string title, out double val, bool bShowMessage)
        {
            if (double.TryParse(str, NumberStyles.Float, CultureInfo.CurrentCulture, out val))
            {
                return true;
            }
            if (bShowMessage)
            {
                MessageBox.Show("\"" + str + "\" is not a number", title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            return false;
        }

        /// <summary>
        /// Number written at position iStart of a formula (digits, a decimal point, an exponent);
        /// returns the number of characters read, 0 when there is no number
        /// </summary>
        public static int GetDouble(string str, int iStart, ref double val)
        {
            int j = SkipDigits(str, iStart);
            if (j < str.Length && str[j] == '.')
            {
                j = SkipDigits(str, j + 1);
            }
            if (j > iStart && j < str.Length && (str[j] == 'e' || str[j] == 'E'))
            {
                int k = j + 1;
                if (k < str.Length && (str[k] == '+' || str[k] == '-'))
                {
                    k++;
                }
                if (SkipDigits(str, k) > k)
                {
                    j = SkipDigits(str, k);
                }
            }
            double d;
            if (!double.TryParse(str.Substring(iStart, j - iStart), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
            {
                return 0;
            }
            val = d;
            return j - iStart;
        }

        static int SkipDigits(string str, int i)
        {
            while (i < str.Length && '0' <= str[i] && str[i] <= '9')
            {
                i++;
            }
            return i;
        }
    }
}
