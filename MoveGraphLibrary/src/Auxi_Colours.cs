using System;
using System.Drawing;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Colour helpers. Transparency goes from 0 (opaque) to 1 (fully transparent).
    /// </summary>
    public static class Auxi_Colours
    {
        static Color[] clrsPredefined = { Color.Blue, Color.Red, Color.Green, Color.Magenta, Color.DarkOrange,
                                          Color.DarkCyan, Color.Brown, Color.Olive, Color.DarkViolet, Color.Black,
                                          Color.DeepPink, Color.SteelBlue };

        /// <summary>
        /// Colour number i of a fixed list, the list repeated for bigger numbers
        /// </summary>
        public static Color ColorPredefined(int i)
        {
            return clrsPredefined[Math.Abs(i) % clrsPredefined.Length];
        }

        /// <summary>
        /// Colour between two others: clr0 for coef 0, clr1 for coef 1 (coef is kept inside [0, 1])
        /// </summary>
        public static Color IntermediateClr(double coef, Color clr0, Color clr1)
        {
            coef = Math.Min(Math.Max(coef, 0.0), 1.0);
            return Color.FromArgb(clr0.A + Convert.ToInt32((clr1.A - clr0.A) * coef),
                                  clr0.R + Convert.ToInt32((clr1.R - clr0.R) * coef),
                                  clr0.G + Convert.ToInt32((clr1.G - clr0.G) * coef),
                                  clr0.B + Convert.ToInt32((clr1.B - clr0.B) * coef));
        }

        /// <summary>
        /// n colours changing evenly from clrFirst to clrLast
        /// </summary>
        public static Color[] SmoothChangedColors(int n, Color clrFirst, Color clrLast)
        {
            Color[] clrs = new Color[n];
            for (int i = 0; i < n; i++)
            {
                clrs[i] = IntermediateClr(n > 1 ? Convert.ToDouble(i) / (n - 1) : 0.0, clrFirst, clrLast);
            }
            return clrs;
        }

        public static double Transparency(Color clr)
        {
            return 1.0 - clr.A / 255.0;
        }

        /// <summary>
        /// The same colour without transparency
        /// </summary>
        public static Color NontransparentColor(Color clr)
        {
            return Color.FromArgb(255, clr);
        }
    }
}
