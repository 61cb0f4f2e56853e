using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Vertical sample of a MarkedLine in a tuning dialog. The samples of all lines share one
    /// area, sample i of n standing at i + 1 parts of n + 1 of its width; the mouse moves it along
    /// the area to give it another order.
    /// </summary>
    public class MarkedLine_VerSample : GraphicalObject
    {
        Rectangle rcArea;
        int iOrder;
        int nCount;
        float fX;
        MarkedLine line;

        public MarkedLine_VerSample(Rectangle rc, int order, int count, MarkedLine ml)
        {
            rcArea = rc;
            nCount = Math.Max(count, 1);
            line = ml;
            Order = order;
        }

        public MarkedLine MarkedLine
        {
            get { return line; }
        }

        /// <summary>
        /// Area of all samples; the sample takes the place of its order in it
        /// </summary>
        public Rectangle Area
        {
            get { return rcArea; }
            set
            {
                rcArea = value;
                Order = iOrder;
            }
        }

        /// <summary>
        /// Number of the sample; it puts the sample on its place in the area
        /// </summary>
        public int Order
        {
            get { return iOrder; }
            set
            {
                iOrder = value;
                fX = rcArea.Left + (float)rcArea.Width * (iOrder + 1) / (nCount + 1);
            }
        }

        public float Xcoor
        {
            get { return fX; }
        }

        public PointF Center
        {
            get { return new PointF(fX, rcArea.Top + rcArea.Height / 2f); }
        }

        public void Draw(Graphics grfx)
        {
            line.DrawSample(grfx, new PointF(fX, rcArea.Top + 2), new PointF(fX, rcArea.Bottom - 2), Point.Round(Center));
        }

        /// <summary>
        /// One node: the strip of the sample, as wide as its marker and at least 6 pixels
        /// </summary>
        public override void DefineCover()
        {
            float half = Math.Max(3, Math.Max(line.MarkerHalfSize, line.Width / 2 + 1));
            cover = new Cover(new CoverNode[] {
                new CoverNode(0, new RectangleF(fX - half, rcArea.Top, 2 * half, rcArea.Height), Cursors.SizeWE) });
        }

        /// <summary>
        /// Moves the sample along the area, not beyond it
        /// </summary>
        public override void Move(int dx, int dy)
        {
            fX = Math.Min(Math.Max(fX + dx, rcArea.Left), rcArea.Right);
        }

        public override bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons catcher)
        {
            if (catcher == MouseButtons.Left)
            {
                Move(dx, dy);
                return true;
            }
            return false;
        }
    }
}
