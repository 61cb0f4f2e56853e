using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Control that follows its dominant control: it keeps its shift from the dominant's top left
    /// corner. It can be moved on its own by its frame; dropped on the dominant control, it goes
    /// back to its forced place (CheckLocation).
    /// </summary>
    public class SubordinateControl : GraphicalObject
    {
        Control m_control;
        DominantControl m_dominant;
        Rectangle rcParent;
        Size shift;             // from the parent's top left corner
        Size shiftForced;
        int m_framewidth = 4;
        int m_version = 602;

        public SubordinateControl(Control ctrl)
        {
            m_control = ctrl;
        }

        public Control Control { get { return m_control; } }

        public DominantControl Dominant
        {
            get { return m_dominant; }
            set
            {
                m_dominant = value;
                ParentID = value.ID;
                rcParent = value.Control.Bounds;
                shift = new Size(m_control.Left - rcParent.Left, m_control.Top - rcParent.Top);
            }
        }

        /// <summary>
        /// Bounds of the dominant control; the subordinate keeps its shift from them
        /// </summary>
        public Rectangle ParentRect
        {
            get { return rcParent; }
            set { rcParent = value; m_control.Location = rcParent.Location + shift; }
        }

        public Point Location
        {
            get { return m_control.Location; }
            set { m_control.Location = value; shift = new Size(value.X - rcParent.Left, value.Y - rcParent.Top); }
        }

        public Font Font
        {
            get { return m_control.Font; }
            set { m_control.Font = value; }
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

        public void SaveCurrentPositionAsForced()
        {
            shiftForced = shift;
        }

        /// <summary>
        /// A subordinate that overlaps the frame of its dominant control goes back to its forced
        /// place; returns true if it was moved
        /// </summary>
        public bool CheckLocation()
        {
            Rectangle rcDominant = rcParent;
            if (m_dominant != null)
            {
                rcDominant.Inflate(m_dominant.FrameWidth, m_dominant.FrameWidth);
            }
            if (rcDominant.IntersectsWith(m_control.Bounds))
            {
                shift = shiftForced;
                m_control.Location = rcParent.Location + shift;
                return true;
            }
            return false;
        }

        public override void DefineCover()
        {
            cover = new Cover(m_control.Left, m_control.Right - 1, m_control.Top, m_control.Bottom - 1,
                              Resizing.None, Movable, m_framewidth, m_framewidth);
        }

        public override void Move(int dx, int dy)
        {
            Location = new Point(m_control.Left + dx, m_control.Top + dy);
        }

        public override bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons catcher)
        {
            if (catcher == MouseButtons.Left)
            {
                Move(dx, dy);
            }
            return false;
        }

        public void IntoRegistry(RegistryKey regkey, string name)
        {
            try
            {
                regkey.SetValue(name, new string[] {
                    m_version.ToString(), Visible.ToString(), VisibleAsMember.ToString(), Movable.ToString(), ID.ToString(),
                    shift.Width.ToString(), shift.Height.ToString(), shiftForced.Width.ToString(), shiftForced.Height.ToString(),
                    m_control.Font.Name, m_control.Font.SizeInPoints.ToString(), ((int)m_control.Font.Style).ToString(),
                    TransparentForMover.ToString() }, RegistryValueKind.MultiString);
            }
            catch { }
        }

        public static SubordinateControl FromRegistry(RegistryKey regkey, string name, Control ctrl, DominantControl dom)
        {
            try
            {
                string[] strs = (string[])regkey.GetValue(name);
                if (strs == null || strs.Length != 13 || Convert.ToInt32(strs[0]) != 602)
                {
                    return null;
                }
                ctrl.Font = Auxi_Convert.ToFont(strs, 9);
                return Restored(ctrl, dom, Convert.ToInt64(strs[4]), Auxi_Convert.ToSize(strs, 5), Auxi_Convert.ToSize(strs, 7),
                                Convert.ToBoolean(strs[1]), Convert.ToBoolean(strs[2]), Convert.ToBoolean(strs[3]), Convert.ToBoolean(strs[12]));
            }
            catch
            {
                return null;
            }
        }

        public void IntoFile(BinaryWriter bw)
        {
            try
            {
                bw.Write(m_version);
                bw.Write(Visible);
                bw.Write(VisibleAsMember);
                bw.Write(Movable);
                bw.Write(ID);
                Auxi_IO.Write_Size(bw, shift);
                Auxi_IO.Write_Size(bw, shiftForced);
                Auxi_IO.Write_Font(bw, m_control.Font);
                bw.Write(TransparentForMover);
            }
            catch { }
        }

        public static SubordinateControl FromFile(BinaryReader br, Control ctrl, DominantControl dom)
        {
            try
            {
                if (br.ReadInt32() != 602)
                {
                    return null;
                }
                bool bVisible = br.ReadBoolean();
                bool bVisibleAsMember = br.ReadBoolean();
                bool bMovable = br.ReadBoolean();
                long id = br.ReadInt64();
                Size shiftRead = Auxi_IO.Read_Size(br);
                Size shiftForcedRead = Auxi_IO.Read_Size(br);
                ctrl.Font = Auxi_IO.Read_Font(br);
                return Restored(ctrl, dom, id, shiftRead, shiftForcedRead, bVisible, bVisibleAsMember, bMovable, br.ReadBoolean());
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Subordinate placed at its shift from the dominant control
        /// </summary>
        private static SubordinateControl Restored(Control ctrl, DominantControl dom, long id, Size shiftRead, Size shiftForcedRead,
                                                   bool bVisible, bool bVisibleAsMember, bool bMovable, bool bTransparent)
        {
            ctrl.Location = dom.Control.Location + shiftRead;
            SubordinateControl sub = new SubordinateControl(ctrl);
            sub.ID = id;
            sub.shiftForced = shiftForcedRead;
            sub.Visible = bVisible;
            sub.VisibleAsMember = bVisibleAsMember;
            sub.Movable = bMovable;
            sub.TransparentForMover = bTransparent;
            return sub;
        }
    }
}
