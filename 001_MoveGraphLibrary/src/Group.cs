using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Frame with a title over an area of a form. The frame is moved by the mouse and, when a
    /// RectRange is given, resized inside it (a size changes only where its minimum and maximum
    /// differ); after each change the form's delegate places the controls inside the new area.
    /// </summary>
    public class Group : GraphicalObject
    {
        Rectangle rcFrame;
        RectRange range;
        Resizing resize = Resizing.None;
        string m_title;
        Delegate_NoParams renew;
        GroupVisibleParameters visparams;

        public Group(Form form, Rectangle rc, RectRange rr, string title, Delegate_NoParams onMoveResize)
        {
            rcFrame = rc;
            range = rr;
            if (rr != null)
            {
                bool bWE = rr.MinWidth < rr.MaxWidth, bNS = rr.MinHeight < rr.MaxHeight;
                resize = bWE ? (bNS ? Resizing.Any : Resizing.WE) : (bNS ? Resizing.NS : Resizing.None);
            }
            m_title = title;
            renew = onMoveResize;
            visparams = new GroupVisibleParameters(form, false, true);
        }
        public Group(Form form, Rectangle rc, string title, Delegate_NoParams onMoveResize) : this(form, rc, null, title, onMoveResize) { }

        /// <summary>
        /// Area of the group with its title; a new area is passed on to the form's delegate
        /// </summary>
        public Rectangle RectAround
        {
            get { return rcFrame; }
            set
            {
                rcFrame = value;
                if (renew != null) renew();
            }
        }

        public int Left { get { return rcFrame.Left; } }
        public int Top { get { return rcFrame.Top; } }
        public int Width { get { return rcFrame.Width; } }
        public int Height { get { return rcFrame.Height; } }

        public void Draw(Graphics grfx)
        {
            if (Visible && VisibleAsMember)
            {
                visparams.Draw(grfx, rcFrame, m_title);
            }
        }

        /// <summary>
        /// Nodes of Cover(rectangle, resizing): the last node is the whole area and moves the group
        /// </summary>
        public override void DefineCover()
        {
            cover = new Cover(rcFrame, resize);
            if (!Movable)
            {
                cover.SetBehaviourCursor(Behaviour.Frozen, Cursors.Default);
            }
        }

        public override void Move(int dx, int dy)
        {
            Rectangle rc = rcFrame;
            rc.Offset(dx, dy);
            RectAround = rc;
        }

        public override bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons catcher)
        {
            if (catcher != MouseButtons.Left)
            {
                return false;
            }
            if (i == cover.NodesCount - 1)
            {
                Move(dx, dy);
                return false;
            }
            bool bLeft = (resize == Resizing.WE && i == 0) || (resize == Resizing.Any && (i == 0 || i == 6 || i == 7));
            bool bRight = (resize == Resizing.WE && i == 1) || (resize == Resizing.Any && 2 <= i && i <= 4);
            bool bTop = (resize == Resizing.NS && i == 0) || (resize == Resizing.Any && i <= 2);
            bool bBottom = (resize == Resizing.NS && i == 1) || (resize == Resizing.Any && 4 <= i && i <= 6);
            int left = rcFrame.Left + (bLeft ? dx : 0), right = rcFrame.Right + (bRight ? dx : 0);
            int top = rcFrame.Top + (bTop ? dy : 0), bottom = rcFrame.Bottom + (bBottom ? dy : 0);
            if (right - left < range.MinWidth || range.MaxWidth < right - left)
            {
                left = rcFrame.Left; right = rcFrame.Right;
            }
            if (bottom - top < range.MinHeight || range.MaxHeight < bottom - top)
            {
                top = rcFrame.Top; bottom = rcFrame.Bottom;
            }
            Rectangle rc = Rectangle.FromLTRB(left, top, right, bottom);
            if (rc == rcFrame)
            {
                return false;
            }
            RectAround = rc;
            return true;
        }
    }
}
