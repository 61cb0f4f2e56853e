using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Four corner nodes of a rectangle (the main area of a plot): a corner moved by the mouse
    /// changes the rectangle, which is handed to the owner through the delegate.
    /// </summary>
    public class RectCorners : GraphicalObject
    {
        Rectangle rc;
        Delegate_Rect RectChanged;
        const int halfNode = 4;

        public RectCorners(Rectangle rect, Delegate_Rect onChange)
        {
            rc = rect;
            RectChanged = onChange;
        }

        public Rectangle Rectangle
        {
            get { return rc; }
            set { rc = value; }
        }

        /// <summary>
        /// Nodes 0 to 3 go clockwise from the top left corner; frozen when not movable
        /// </summary>
        public override void DefineCover()
        {
            Point[] pts = { rc.Location, new Point(rc.Right, rc.Top), new Point(rc.Right, rc.Bottom), new Point(rc.Left, rc.Bottom) };
            CoverNode[] nodes = new CoverNode[4];
            for (int i = 0; i < 4; i++)
            {
                nodes[i] = new CoverNode(i, new RectangleF(pts[i].X - halfNode, pts[i].Y - halfNode, 2 * halfNode, 2 * halfNode),
                                         i % 2 == 0 ? Cursors.SizeNWSE : Cursors.SizeNESW);
            }
            cover = new Cover(nodes);
            if (!Movable)
            {
                cover.SetBehaviourCursor(Behaviour.Frozen, Cursors.Default);
            }
        }

        public override void Move(int dx, int dy)
        {
            rc.X += dx;
            rc.Y += dy;
        }

        /// <summary>
        /// Moves one corner while the opposite one stays; a rectangle narrower or lower than
        /// Underlayer.MinSize is refused
        /// </summary>
        public override bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons catcher)
        {
            if (catcher != MouseButtons.Left)
            {
                return false;
            }
            int left = rc.Left, top = rc.Top, right = rc.Right, bottom = rc.Bottom;
            if (i == 0 || i == 3)
            {
                left += dx;
            }
            else
            {
                right += dx;
            }
            if (i < 2)
            {
                top += dy;
            }
            else
            {
                bottom += dy;
            }
            if (right - left < Underlayer.MinSize || bottom - top < Underlayer.MinSize)
            {
                return false;
            }
            rc = Rectangle.FromLTRB(left, top, right, bottom);
            if (RectChanged != null)
            {
                RectChanged(rc);
            }
            return true;
        }
    }
}
