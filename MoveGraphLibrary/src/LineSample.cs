using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Sample of a MarkedLine in a tuning dialog: a short line through its centre (vertical or
    /// horizontal) with the marker in the middle. The mouse moves it across its direction, so the
    /// samples of a panel can be put in another order.
    /// </summary>
    public class LineSample : GraphicalObject
    {
        Point ptCenter;
        int nHalfWidth;
        int nHalfLength;
        MarkedLine line;
        LineDir dir;

        /// <summary>
        /// Sample at the centre; halfwidth is half the width of the strip that the mouse catches,
        /// halflength half the length of the line
        /// </summary>
        public LineSample(Point center, int halfwidth, int halflength, MarkedLine ml, LineDir direction)
        {
            ptCenter = center;
            nHalfWidth = halfwidth;
            nHalfLength = halflength;
            line = ml;
            dir = direction;
        }

        public Point Center
        {
            get { return ptCenter; }
            set { ptCenter = value; }
        }

        public MarkedLine Line
        {
            get { return line; }
        }

        public Pen Pen
        {
            get { return line.Pen; }
        }

        public Color Color
        {
            get { return line.Color; }
            set { line.Color = value; }
        }

        public float Width
        {
            get { return line.Width; }
            set { line.Width = value; }
        }

        public DashStyle DashStyle
        {
            get { return line.DashStyle; }
            set { line.DashStyle = value; }
        }

        public MarkedLineType Type
        {
            get { return line.Type; }
            set { line.Type = value; }
        }

        public Marker Marker
        {
            get { return line.Marker; }
        }

        public MarkerType MarkerType
        {
            get { return line.MarkerType; }
            set { line.MarkerType = value; }
        }

        public Color MarkerColor
        {
            get { return line.MarkerColor; }
            set { line.MarkerColor = value; }
        }

        public int MarkerHalfSize
        {
            get { return line.MarkerHalfSize; }
            set { line.MarkerHalfSize = value; }
        }

        /// <summary>
        /// The line through the centre with the marker in the middle (MarkedLine.DrawSample)
        /// </summary>
        public void Draw(Graphics grfx)
        {
            if (dir == LineDir.Ver)
            {
                line.DrawSample(grfx, new PointF(ptCenter.X, ptCenter.Y - nHalfLength), new PointF(ptCenter.X, ptCenter.Y + nHalfLength), ptCenter);
            }
            else
            {
                line.DrawSample(grfx, new PointF(ptCenter.X - nHalfLength, ptCenter.Y), new PointF(ptCenter.X + nHalfLength, ptCenter.Y), ptCenter);
            }
        }

        /// <summary>
        /// One node: the strip along the line, as wide as the marker if it is wider
        /// </summary>
        public override void DefineCover()
        {
            int half = Math.Max(nHalfWidth, line.MarkerHalfSize);
            Rectangle rc = dir == LineDir.Ver
                ? new Rectangle(ptCenter.X - half, ptCenter.Y - nHalfLength, 2 * half, 2 * nHalfLength)
                : new Rectangle(ptCenter.X - nHalfLength, ptCenter.Y - half, 2 * nHalfLength, 2 * half);
            cover = new Cover(new CoverNode[] {
                new CoverNode(0, (RectangleF)rc, dir == LineDir.Ver ? Cursors.SizeWE : Cursors.SizeNS) });
        }

        /// <summary>
        /// Moves the sample across its line only
        /// </summary>
        public override void Move(int dx, int dy)
        {
            if (dir == LineDir.Ver)
            {
                ptCenter.X += dx;
            }
            else
            {
                ptCenter.Y += dy;
            }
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
