/*
 * Draws a colour sample as a filled, bordered rectangle with centred text, which the mover can
 * drag. Position and size are stored as a centre point and a size. The rectangle used for drawing,
 * hit testing and the cover is worked out from them each time it is asked for. Move shifts only
 * the centre, so drawing and hit testing follow at once, and the cover follows the next time
 * DefineCover runs.
 */
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Sample of a colour: a filled rectangle with a short text in its middle, moved by the mouse
    /// (a tuning form reorders colours by moving their samples).
    /// </summary>
    public class RectSample : GraphicalObject
    {
        /// <summary>
        /// The centre is the only position state; RectAround derives the corner from it.
        /// </summary>
        Point ptCenter;
        Size size;
        Color clrFill, clrText, clrBorder;
        string m_text = "";
        Font m_font = Control.DefaultFont;

        public RectSample(Point center, int width, int height, Color fill, Color textColor, Color border, bool bMovable)
        {
            ptCenter = center;
            size = new Size(width, height);
            clrFill = fill;
            clrText = textColor;
            clrBorder = border;
            Movable = bMovable;
        }

        public Point Center
        {
            get { return ptCenter; }
            set { ptCenter = value; }
        }

        public int Y { get { return ptCenter.Y; } }

        public Rectangle RectAround
        {
            // Integer halves put an odd extra pixel to the right and bottom: width 7 at centre x
            // 10 gives left 7, so the area covers x 7 to 13.
            get { return new Rectangle(ptCenter.X - size.Width / 2, ptCenter.Y - size.Height / 2, size.Width, size.Height); }
        }

        public string Text
        {
            get { return m_text; }
            set { m_text = value; }
        }

        public Font Font
        {
            get { return m_font; }
            set { m_font = value; }
        }

        public Color TextColor
        {
            get { return clrText; }
            set { clrText = value; }
        }

        public bool Inside(Point pt)
        {
            return RectAround.Contains(pt);
        }

        public void Draw(Graphics grfx)
        {
            Rectangle rc = RectAround;
            using (SolidBrush brush = new SolidBrush(clrFill))
            using (SolidBrush brushText = new SolidBrush(clrText))
            using (Pen pen = new Pen(clrBorder))
            using (StringFormat format = new StringFormat())
            {
                grfx.FillRectangle(brush, rc);
                grfx.DrawRectangle(pen, rc);
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                grfx.DrawString(m_text, m_font, brushText, rc, format);
            }
        }

        public override void DefineCover()
        {
            // The cover is made from the rectangle as it is at this call.
            cover = new Cover(RectAround, Resizing.None);
            if (!Movable)
            {
                // A sample that is not movable still gets a cover, but it is frozen and shows the
                // default cursor.
                cover.SetBehaviourCursor(Behaviour.Frozen, Cursors.Default);
            }
        }

        public override void Move(int dx, int dy)
        {
            ptCenter.X += dx;
            ptCenter.Y += dy;
        }

        public override bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons catcher)
        {
            // Only the left button drags the sample, and whichever node was caught moves the whole
            // of it; other buttons report no move.
            if (catcher == MouseButtons.Left)
            {
                Move(dx, dy);
                return true;
            }
            return false;
        }
    }
}
