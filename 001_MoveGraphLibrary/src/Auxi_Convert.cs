using System;
using System.Drawing;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Values restored from the strings that are saved in the registry. Each method reads the
    /// strings that begin at index i, in the order in which they are written.
    /// </summary>
    public static class Auxi_Convert
    {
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
    }
}
