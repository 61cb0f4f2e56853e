using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Strip with a coloured part between two ends: the empty part before it (LeftEmpty) and the
    /// coloured part (FilledPart) are shares of the strip's width. The mouse moves either end
    /// (ticks under the strip mark them) or the coloured part as a whole, always inside the strip
    /// and with the coloured part never narrower than minFilled pixels.
    /// </summary>
    public class TwoEndFiller : GraphicalObject
    {
        Rectangle rc;
        double coefEmpty, coefFilled;
        const int lenTicks = 6, minFilled = 4, dh = 3;

        public TwoEndFiller(Rectangle rect, double leftEmpty, double filledPart)
        {
            rc = rect;
            coefEmpty = leftEmpty;
            coefFilled = filledPart;
        }

        /// <summary>
        /// The strip; the shares stay when it changes
        /// </summary>
        public Rectangle Rectangle
        {
            get { return rc; }
            set { rc = value; }
        }

        public double LeftEmpty
        {
            get { return coefEmpty; }
        }

        public double FilledPart
        {
            get { return coefFilled; }
        }

        private double StartX
        {
            get { return rc.Left + coefEmpty * rc.Width; }
        }

        private double EndX
        {
            get { return StartX + coefFilled * rc.Width; }
        }

        private void Ends(double xStart, double xEnd)
        {
            coefEmpty = (xStart - rc.Left) / rc.Width;
            coefFilled = Math.Min((xEnd - xStart) / rc.Width, 1 - coefEmpty);
        }

        public void Draw(Graphics grfx)
        {
            int xS = Convert.ToInt32(StartX), xE = Convert.ToInt32(EndX);
            grfx.FillRectangle(SystemBrushes.Window, rc);
            grfx.FillRectangle(SystemBrushes.Highlight, xS, rc.Top, xE - xS, rc.Height);
            grfx.DrawRectangle(SystemPens.ControlDark, rc);
            grfx.DrawLine(SystemPens.ControlText, xS, rc.Bottom, xS, rc.Bottom + lenTicks);
            grfx.DrawLine(SystemPens.ControlText, xE, rc.Bottom, xE, rc.Bottom + lenTicks);
        }

        /// <summary>
        /// Node 0 is the start of the coloured part, 1 its end, 2 the coloured part
        /// </summary>
        public override void DefineCover()
        {
            float xS = (float)StartX, xE = (float)EndX;
            cover = new Cover(new CoverNode[] {
                new CoverNode(0, RectangleF.FromLTRB(xS - dh, rc.Top - dh, xS + dh, rc.Bottom + lenTicks), Cursors.SizeWE),
                new CoverNode(1, RectangleF.FromLTRB(xE - dh, rc.Top - dh, xE + dh, rc.Bottom + lenTicks), Cursors.SizeWE),
                new CoverNode(2, RectangleF.FromLTRB(xS + dh, rc.Top - dh, xE - dh, rc.Bottom + dh), Cursors.Hand) });
        }

        public override void Move(int dx, int dy)
        {
            rc.Offset(dx, dy);
        }

        /// <summary>
        /// An end follows the mouse, the coloured part moves by dx
        /// </summary>
        public override bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons catcher)
        {
            if (catcher != MouseButtons.Left)
            {
                return false;
            }
            double xS = StartX, xE = EndX;
            if (i == 0)
            {
                Ends(Math.Max(rc.Left, Math.Min(ptM.X, xE - minFilled)), xE);
            }
            else if (i == 1)
            {
                Ends(xS, Math.Min(rc.Right, Math.Max(ptM.X, xS + minFilled)));
            }
            else
            {
                double d = Math.Max(rc.Left - xS, Math.Min(dx, rc.Right - xE));
                Ends(xS + d, xE + d);
            }
            return true;
        }
    }
}
