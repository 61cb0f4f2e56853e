using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Drawing helpers
    /// </summary>
    public static class Auxi_Drawing
    {
        /// <summary>
        /// Frame with rounded corners
        /// </summary>
        public static void CurvedFrame(Graphics grfx, Rectangle rc, Pen pen)
        {
            int rad = Math.Max(1, Math.Min(6, Math.Min(rc.Width, rc.Height) / 4));
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddArc(rc.Left, rc.Top, 2 * rad, 2 * rad, 180, 90);
                path.AddArc(rc.Right - 2 * rad, rc.Top, 2 * rad, 2 * rad, 270, 90);
                path.AddArc(rc.Right - 2 * rad, rc.Bottom - 2 * rad, 2 * rad, 2 * rad, 0, 90);
                path.AddArc(rc.Left, rc.Bottom - 2 * rad, 2 * rad, 2 * rad, 90, 90);
                path.CloseFigure();
                grfx.DrawPath(pen, path);
            }
        }
    }
}
