/*
 * Keeps the wrapped control's top left corner as a pair of coefficients against a stored copy of
 * the dominant's bounds. Changing either side recomputes the other: setting ParentRect moves the
 * control, and setting Location recalculates the coefficients. ParentRect, Location and
 * CheckLocation all use rcParent, which only the Dominant setter and ParentRect fill in. A second
 * coefficient pair, saved by SaveCurrentPositionAsForced, is where CheckLocation returns the
 * control. State is written to the registry or to a binary stream in a fixed order, and both
 * readers rebuild the object through Restored.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Control that follows its dominant control: its top left corner keeps its coefficients
    /// against the dominant's bounds (see Auxi_Geometry.CoefficientByCoor), so it stays beside the
    /// dominant control when that one is moved or resized. It can be moved on its own by its frame;
    /// dropped on the dominant control, it goes back to its forced place (CheckLocation).
    /// </summary>
    public class SubordinateControl : GraphicalObject
    {
        Control m_control;
        DominantControl m_dominant;
        Rectangle rcParent;
        PairCoef coefs;         // of the top left corner against the parent's bounds
        PairCoef coefsForced;
        int m_framewidth = 4;
        /// <summary>
        /// Written first in both formats; both readers return null unless they find 602, so
        /// changing this alone makes newly saved data unreadable.
        /// </summary>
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
                // Copies the dominant's current bounds and takes coefs from the control's present
                // location, so attaching a dominant does not move the control.
                m_dominant = value;
                ParentID = value.ID;
                rcParent = value.Control.Bounds;
                coefs = Auxi_Geometry.CoefficientsByLocation(rcParent, m_control.Location);
            }
        }

        /// <summary>
        /// Bounds of the dominant control; the subordinate keeps its coefficients against them
        /// </summary>
        public Rectangle ParentRect
        {
            get { return rcParent; }
            // With coefs unchanged, new bounds put the control at the same relative place beside a
            // moved or resized dominant.
            set { rcParent = value; m_control.Location = Auxi_Geometry.LocationByCoefficients(rcParent, coefs.Xcoef, coefs.Ycoef); }
        }

        public Point Location
        {
            get { return m_control.Location; }
            // Updating coefs here makes a later ParentRect change keep this new place.
            set { m_control.Location = value; coefs = Auxi_Geometry.CoefficientsByLocation(rcParent, value); }
        }

        public Font Font
        {
            get { return m_control.Font; }
            set { m_control.Font = value; }
        }

        public new bool Visible
        {
            get { return base.Visible; }
            // The control is shown only when both flags are true, so each of the two setters
            // re-evaluates both flags.
            set { base.Visible = value; m_control.Visible = base.Visible && base.VisibleAsMember; }
        }

        public new bool VisibleAsMember
        {
            get { return base.VisibleAsMember; }
            set { base.VisibleAsMember = value; m_control.Visible = base.Visible && base.VisibleAsMember; }
        }

        public void SaveCurrentPositionAsForced()
        {
            coefsForced = coefs;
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
                // Inflating by the dominant's frame width counts touching its frame as overlap;
                // without a dominant, only the bare bounds are tested.
                rcDominant.Inflate(m_dominant.FrameWidth, m_dominant.FrameWidth);
            }
            if (rcDominant.IntersectsWith(m_control.Bounds))
            {
                coefs = coefsForced;
                // Reassigning the same rectangle runs the ParentRect setter, which recomputes the
                // location from the restored coefficients.
                ParentRect = rcParent;
                return true;
            }
            return false;
        }

        public override void DefineCover()
        {
            // The cover is the control's own rectangle with a frame of m_framewidth; Resizing.None
            // leaves moving as the only action.
            cover = new Cover(m_control.Left, m_control.Right - 1, m_control.Top, m_control.Bottom - 1,
                              Resizing.None, Movable, m_framewidth, m_framewidth);
        }

        public override void Move(int dx, int dy)
        {
            Location = new Point(m_control.Left + dx, m_control.Top + dy);
        }

        /// <summary>
        /// A left-button drag goes through Location, so the coefficients follow the control; every
        /// button returns false.
        /// </summary>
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
                // Thirteen strings in a fixed order; FromRegistry reads them by index, with the
                // font at 9 to 11 and TransparentForMover at 12.
                regkey.SetValue(name, new string[] {
                    m_version.ToString(), Visible.ToString(), VisibleAsMember.ToString(), Movable.ToString(), ID.ToString(),
                    coefs.Xcoef.ToString(), coefs.Ycoef.ToString(), coefsForced.Xcoef.ToString(), coefsForced.Ycoef.ToString(),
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
                // A wrong count or version returns null instead of reading fields from the wrong
                // positions.
                if (strs == null || strs.Length != 13 || Convert.ToInt32(strs[0]) != 602)
                {
                    return null;
                }
                ctrl.Font = Auxi_Convert.ToFont(strs, 9);
                // Dominant is not assigned here; setting it afterwards derives coefs anew from the
                // location that Restored gives the control.
                return Restored(ctrl, dom, Convert.ToInt64(strs[4]),
                                new PairCoef(Convert.ToDouble(strs[5]), Convert.ToDouble(strs[6])), new PairCoef(Convert.ToDouble(strs[7]), Convert.ToDouble(strs[8])),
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
                // The order of writes must match the reads in FromFile exactly, since the stream
                // has no field markers.
                bw.Write(m_version);
                bw.Write(Visible);
                bw.Write(VisibleAsMember);
                bw.Write(Movable);
                bw.Write(ID);
                bw.Write(coefs.Xcoef);
                bw.Write(coefs.Ycoef);
                bw.Write(coefsForced.Xcoef);
                bw.Write(coefsForced.Ycoef);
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
                // Arguments are evaluated left to right, so Xcoef is read before Ycoef, as they
                // were written.
                PairCoef coefsRead = new PairCoef(br.ReadDouble(), br.ReadDouble());
                PairCoef coefsForcedRead = new PairCoef(br.ReadDouble(), br.ReadDouble());
                ctrl.Font = Auxi_IO.Read_Font(br);
                // TransparentForMover is the last value in the stream and is read after the font.
                return Restored(ctrl, dom, id, coefsRead, coefsForcedRead, bVisible, bVisibleAsMember, bMovable, br.ReadBoolean());
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Subordinate placed by its coefficients against the dominant control
        /// </summary>
        private static SubordinateControl Restored(Control ctrl, DominantControl dom, long id, PairCoef coefsRead, PairCoef coefsForcedRead,
                                                   bool bVisible, bool bVisibleAsMember, bool bMovable, bool bTransparent)
        {
            // Placed from the dominant's current bounds, so the control lands relative to wherever
            // the dominant is now.
            ctrl.Location = Auxi_Geometry.LocationByCoefficients(dom.Control.Bounds, coefsRead.Xcoef, coefsRead.Ycoef);
            SubordinateControl sub = new SubordinateControl(ctrl);
            sub.ID = id;
            sub.coefsForced = coefsForcedRead;
            // Visible is set before VisibleAsMember; the second setter recomputes the control's
            // visibility from both restored flags.
            sub.Visible = bVisible;
            sub.VisibleAsMember = bVisibleAsMember;
            sub.Movable = bMovable;
            sub.TransparentForMover = bTransparent;
            return sub;
        }
    }
}
