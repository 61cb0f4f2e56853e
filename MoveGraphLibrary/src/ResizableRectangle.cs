using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Rectangular area that the mover moves by its inside and resizes by its borders, inside the
    /// minimum and maximum sizes; a size can change only where the two limits differ. The owner
    /// draws the area itself (the draw delegate is its own) and may be told of every change of
    /// the rectangle.
    /// The last node of the cover is the inside of the rectangle.
    /// </summary>
    public class ResizableRectangle : GraphicalObject
    {
        Rectangle rc;
        Size sizeMin, sizeMax;
        Delegate_NoParams onChange;
        Cursor cursorArea = Cursors.SizeAll;
        int m_version = 601;

        public ResizableRectangle(Rectangle rect, Size min, Size max, Delegate_Draw draw, Delegate_NoParams changed)
        {
            rc = rect;
            sizeMin = min;
            sizeMax = max;
            onChange = changed;
        }
        public ResizableRectangle(Rectangle rect, Size min, Size max, Delegate_Draw draw) : this(rect, min, max, draw, null) { }
        /// <summary>
        /// rectangle that only moves
        /// </summary>
        public ResizableRectangle(Rectangle rect, Delegate_Draw draw) : this(rect, rect.Size, rect.Size, draw, null) { }

        public Rectangle Rectangle { get { return rc; } }
        public Point Location { get { return rc.Location; } }
        public int Left { get { return rc.Left; } }
        public int Top { get { return rc.Top; } }
        public int Bottom { get { return rc.Bottom; } }

        public Resizing Resizing
        {
            get
            {
                bool bWE = sizeMin.Width != sizeMax.Width, bNS = sizeMin.Height != sizeMax.Height;
                return bWE ? (bNS ? Resizing.Any : Resizing.WE) : (bNS ? Resizing.NS : Resizing.None);
            }
        }

        /// <summary>
        /// Cursor over the inside of the rectangle
        /// </summary>
        public Cursor AreaCursor
        {
            get { return cursorArea; }
            set { cursorArea = value; }
        }

        public int NodesCount
        {
            get { return Resizing == Resizing.Any ? 9 : (Resizing == Resizing.None ? 1 : 3); }
        }

        public override void DefineCover()
        {
            cover = new Cover(rc, Resizing);
            cover[cover.NodesCount - 1].Cursor = cursorArea;
            if (!Movable)
            {
                cover[cover.NodesCount - 1].SetBehaviourCursor(Behaviour.Frozen, Cursors.Default);
            }
        }

        public override void Move(int dx, int dy)
        {
            rc.Offset(dx, dy);
            if (onChange != null)
            {
                onChange();
            }
        }

        /// <summary>
        /// The last node moves the rectangle; the others (see Cover) move their borders as long as
        /// the size stays inside the limits
        /// </summary>
        public override bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons catcher)
        {
            if (catcher != MouseButtons.Left)
            {
                return false;
            }
            if (i == NodesCount - 1)
            {
                Move(dx, dy);
                return true;
            }
            Rectangle rcOld = rc;
            rc = Cover.ResizedRectangle(rc, Resizing, i, dx, dy, sizeMin, sizeMax);
            if (rc != rcOld && onChange != null)
            {
                onChange();
            }
            return rc != rcOld;
        }

        public void IntoRegistry(RegistryKey regkey, string name)
        {
            try
            {
                regkey.SetValue(name, new string[] {
                    m_version.ToString(), ID.ToString(), ParentID.ToString(), Visible.ToString(), Movable.ToString(), TransparentForMover.ToString(),
                    rc.Left.ToString(), rc.Top.ToString(), rc.Width.ToString(), rc.Height.ToString(),
                    sizeMin.Width.ToString(), sizeMin.Height.ToString(), sizeMax.Width.ToString(), sizeMax.Height.ToString() },
                    RegistryValueKind.MultiString);
            }
            catch { }
        }

        public static ResizableRectangle FromRegistry(RegistryKey regkey, string name, Delegate_Draw draw, Delegate_NoParams changed)
        {
            try
            {
                string[] strs = (string[])regkey.GetValue(name);
                if (strs == null || strs.Length != 14 || Convert.ToInt32(strs[0]) != 601)
                {
                    return null;
                }
                ResizableRectangle rr = new ResizableRectangle(Auxi_Convert.ToRectangle(strs, 6), Auxi_Convert.ToSize(strs, 10),
                                                               Auxi_Convert.ToSize(strs, 12), draw, changed);
                rr.ID = Convert.ToInt64(strs[1]);
                rr.ParentID = Convert.ToInt64(strs[2]);
                rr.Visible = Convert.ToBoolean(strs[3]);
                rr.Movable = Convert.ToBoolean(strs[4]);
                rr.TransparentForMover = Convert.ToBoolean(strs[5]);
                return rr;
            }
            catch
            {
                return null;
            }
        }
    }
}
