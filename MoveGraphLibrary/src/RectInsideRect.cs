using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Coloured rectangle that the mouse moves inside another one (its areal): from StartMove on it
    /// keeps its place against the mouse and stops at the sides of the areal. A move of the
    /// whole (Move) goes with its areal and is not limited.
    /// </summary>
    public class RectInsideRect : GraphicalObject
    {
        Rectangle rcAreal;
        Rectangle rc;
        Color clrInside, clrFrame;
        bool bFrame;
        Size sizeToMouse;

        /// <summary>
        /// pt is the top left corner; the frame is drawn in clrBorder when bBorder
        /// </summary>
        public RectInsideRect(Rectangle areal, Point pt, int w, int h, Color clr, Color clrBorder, bool bBorder)
        {
            rcAreal = areal;
            rc = new Rectangle(pt, new Size(w, h));
            clrInside = clr;
            clrFrame = clrBorder;
            bFrame = bBorder;
        }

        public Rectangle Areal
        {
            get { return rcAreal; }
            set { rcAreal = value; }
        }

        public Point Location
        {
            get { return rc.Location; }
            set { rc.Location = value; }
        }

        public int Width
        {
            get { return rc.Width; }
        }

        public int Height
        {
            get { return rc.Height; }
            set { rc.Height = value; }
        }

        public Color Color
        {
            get { return clrInside; }
        }

        /// <summary>
        /// The mouse point at which the move begins
        /// </summary>
        public void StartMove(Point ptMouse)
        {
            sizeToMouse = new Size(ptMouse.X - rc.X, ptMouse.Y - rc.Y);
        }

        public void Draw(Graphics grfx)
        {
            using (SolidBrush brush = new SolidBrush(clrInside))
            {
                grfx.FillRectangle(brush, rc);
            }
            if (bFrame)
            {
                using (Pen pen = new Pen(clrFrame))
                {
                    grfx.DrawRectangle(pen, rc);
                }
            }
        }

        public override void DefineCover()
        {
            cover = new Cover(new CoverNode[] { new CoverNode(0, rc, Cursors.SizeAll) });
        }

        public override void Move(int dx, int dy)
        {
            rc.Offset(dx, dy);
        }

        /// <summary>
        /// The left button places the rectangle by the mouse inside the areal
        /// </summary>
        public override bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons catcher)
        {
            if (catcher != MouseButtons.Left)
            {
                return false;
            }
            rc.X = Math.Max(rcAreal.Left, Math.Min(ptM.X - sizeToMouse.Width, rcAreal.Right - rc.Width));
            rc.Y = Math.Max(rcAreal.Top, Math.Min(ptM.Y - sizeToMouse.Height, rcAreal.Bottom - rc.Height));
            return true;
        }
    }
}
