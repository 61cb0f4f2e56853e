using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Control in a narrow frame: the control is moved by its frame and resized by the nodes of the
    /// frame, inside its MinimumSize and MaximumSize. A size can change only where the two limits
    /// differ, as for the other controls of the library.
    /// </summary>
    public class SolitaryControl : GraphicalObject
    {
        Control m_control;
        Resizing resize;
        int nodesize = 6;
        int m_framewidth = 6;
        int m_version = 601;
        const int minsize = 10;

        public SolitaryControl(Control ctrl, Resizing resizeForced)
        {
            m_control = ctrl;
            Size min = ctrl.MinimumSize, max = ctrl.MaximumSize;
            bool bWE = min.Width != max.Width && Math.Max(minsize, min.Width) < max.Width;
            bool bNS = min.Height != max.Height && Math.Max(minsize, min.Height) < max.Height;
            Resizing resizeByAnalysis = bWE ? (bNS ? Resizing.Any : Resizing.WE) : (bNS ? Resizing.NS : Resizing.None);
            // a forced resizing can only narrow what the size limits allow
            resize = (resizeByAnalysis == Resizing.Any || resizeForced == Resizing.None) ? resizeForced : resizeByAnalysis;
        }
        public SolitaryControl(Control ctrl) : this(ctrl, Resizing.Any) { }

        public Control Control { get { return m_control; } }

        public Rectangle RectAround { get { return m_control.Bounds; } }

        public Font Font
        {
            get { return m_control.Font; }
            set { m_control.Font = value; m_control.Update(); }
        }

        public new bool Visible
        {
            get { return base.Visible; }
            set { base.Visible = value; m_control.Visible = base.Visible && base.VisibleAsMember; }
        }

        public new bool VisibleAsMember
        {
            get { return base.VisibleAsMember; }
            set { base.VisibleAsMember = value; m_control.Visible = base.Visible && base.VisibleAsMember; }
        }

        /// <summary>
        /// The control paints itself; there is nothing more to draw
        /// </summary>
        public void Draw(Graphics grfx)
        {
        }

        public void IntoMover(Mover mover, int iPos)
        {
            if (iPos < 0 || mover.Count < iPos)
            {
                return;
            }
            mover.Insert(iPos, this);
        }

        public override void DefineCover()
        {
            cover = new Cover(m_control.Left, m_control.Right - 1, m_control.Top, m_control.Bottom - 1,
                              resize, Movable, nodesize, m_framewidth);
        }

        public override void Move(int dx, int dy)
        {
            m_control.Left += dx;
            m_control.Top += dy;
        }

        /// <summary>
        /// Node 8 (the frame) moves the control; nodes 0 to 7, clockwise from the top left corner,
        /// move their borders as long as the size stays inside the control's limits.
        /// </summary>
        public override bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons catcher)
        {
            if (catcher != MouseButtons.Left)
            {
                return false;
            }
            if (i == 8 || resize == Resizing.None)
            {
                Move(dx, dy);
                return false;
            }
            Rectangle rc = m_control.Bounds;
            Size min = m_control.MinimumSize, max = m_control.MaximumSize;
            // nodes 0 to 7 go as those of Cover(rc, Resizing.Any); a control resized WE or NS keeps its other size
            m_control.Bounds = Cover.ResizedRectangle(rc, Resizing.Any, i, resize != Resizing.NS ? dx : 0, resize != Resizing.WE ? dy : 0,
                                                      new Size(Math.Max(minsize, min.Width), Math.Max(minsize, min.Height)),
                                                      new Size(max.Width > 0 ? max.Width : int.MaxValue, max.Height > 0 ? max.Height : int.MaxValue));
            return m_control.Bounds != rc;
        }

        public void IntoRegistry(RegistryKey regkey, string name)
        {
            try
            {
                regkey.SetValue(name, new string[] {
                    m_version.ToString(), Visible.ToString(), VisibleAsMember.ToString(), Movable.ToString(), ID.ToString(),
                    m_control.Left.ToString(), m_control.Top.ToString(), m_control.Width.ToString(), m_control.Height.ToString(),
                    ((int)resize).ToString(), ParentID.ToString(),
                    m_control.Font.Name, m_control.Font.SizeInPoints.ToString(), ((int)m_control.Font.Style).ToString(),
                    TransparentForMover.ToString() }, RegistryValueKind.MultiString);
            }
            catch { }
        }

        public static SolitaryControl FromRegistry(RegistryKey regkey, string name, Control ctrl)
        {
            try
            {
                string[] strs = (string[])regkey.GetValue(name);
                if (strs == null || strs.Length != 15 || Convert.ToInt32(strs[0]) != 601)
                {
                    return null;
                }
                ctrl.Bounds = Auxi_Convert.ToRectangle(strs, 5);
                ctrl.Font = Auxi_Convert.ToFont(strs, 11);
                SolitaryControl sc = new SolitaryControl(ctrl, (Resizing)Convert.ToInt32(strs[9]));
                sc.ID = Convert.ToInt64(strs[4]);
                sc.ParentID = Convert.ToInt64(strs[10]);
                sc.Visible = Convert.ToBoolean(strs[1]);
                sc.VisibleAsMember = Convert.ToBoolean(strs[2]);
                sc.Movable = Convert.ToBoolean(strs[3]);
                sc.TransparentForMover = Convert.ToBoolean(strs[14]);
                return sc;
            }
            catch
            {
                return null;
            }
        }
    }
}
