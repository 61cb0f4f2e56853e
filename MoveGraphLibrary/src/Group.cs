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
            Rectangle rc = Cover.ResizedRectangle(rcFrame, resize, i, dx, dy, new Size(range.MinWidth, range.MinHeight),
                                                  new Size(range.MaxWidth, range.MaxHeight));
            if (rc == rcFrame)
            {
                return false;
            }
            RectAround = rc;
            return true;
        }
    }
}
