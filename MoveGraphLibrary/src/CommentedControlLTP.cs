/*
 * Joins a Windows Forms control and a text comment at one of its sides into one object that a
 * mover drags as a whole. The comment is not a separate object: CommentArea recomputes its
 * rectangle from the control's bounds on each read. Move therefore only shifts the control, and
 * the comment, the cover built by DefineCover and the text painted by Draw all follow. The control
 * paints itself, so Draw paints only the comment. Saving and restoring go through
 * CommentedControlLTP_Data, and FromRegistry needs the control from its caller.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Control with a comment linked to one of its sides: the comment stands at that side, with
    /// the given alignment along it and the given space from it, and moves with the control.
    /// Both are moved by the frame around the control or by the comment.
    /// </summary>
    public class CommentedControlLTP : GraphicalObject
    {
        Form formParent;
        Control m_control;
        /// <summary>
        /// Size of the corner squares and width of the frame around the control; DefineCover passes
        /// both to Cover.
        /// </summary>
        int nodesOut = 6;
        int m_framewidth = 6;
        Side sideCmnt;
        SideAlignment alignCmnt;
        /// <summary>
        /// Gap in pixels between the control and the comment; the constructor stores it as an
        /// absolute value.
        /// </summary>
        int m_space;
        string m_cmnt;
        Font fontCmnt;
        Color clrCmnt;
        /// <summary>
        /// Set only by the ControlColor setter, so a restored copy changes the control's back
        /// colour only if the saved object had set it.
        /// </summary>
        bool bControlColorChanged = false;
        int m_version = 0x261;

        public CommentedControlLTP(Form form, Control ctrl, Side side, SideAlignment alignment, int space, string txt, Font fnt, Color clr)
        {
            formParent = form;
            m_control = ctrl;
            sideCmnt = side;
            alignCmnt = alignment;
            m_space = Math.Abs(space);
            m_cmnt = txt;
            fontCmnt = fnt;
            clrCmnt = clr;
        }
        /// <summary>
        /// Defaults: comment centred along the side, 4 pixels away, in the form's fore colour; the
        /// next constructor also puts it on side E in the form's font.
        /// </summary>
        public CommentedControlLTP(Form form, Control ctrl, Side side, string txt, Font fnt)
            : this(form, ctrl, side, SideAlignment.Center, 4, txt, fnt, form.ForeColor) { }
        public CommentedControlLTP(Form form, Control ctrl, string txt)
            : this(form, ctrl, Side.E, SideAlignment.Center, 4, txt, form.Font, form.ForeColor) { }

        public CommentedControlLTP(Form form, Control ctrl, CommentedControlLTP_Data data)
            : this(form, ctrl, data.CommentSide, data.CommentAlignment, data.SpaceToComment, data.Comment, data.CommentFont, data.CommentColor)
        {
            // The control is set up from the saved bounds, size limits and font. The back colour
            // is applied only if it had been changed, so otherwise the control keeps its own.
            ctrl.Bounds = data.Area;
            ctrl.MinimumSize = data.MinimumSize;
            ctrl.MaximumSize = data.MaximumSize;
            ctrl.Font = data.ControlFont;
            if (data.ControlColorChanged)
            {
                ControlColor = data.ControlColor;
            }
            nodesOut = data.NodeSize;
            m_framewidth = data.FrameWidth;
            ID = data.ID;
            ParentID = data.ParentID;
            // This is the class's own Visible, so it also shows or hides the control.
            Visible = data.Visible;
            Movable = data.Movable;
            TransparentForMover = data.Transparent;
        }

        public int Version { get { return m_version; } }
        public Control Control { get { return m_control; } }
        public int NodeSize { get { return nodesOut; } }
        public int FrameWidth { get { return m_framewidth; } }
        public SideAlignment CommentAlignment { get { return alignCmnt; } }
        public int SpaceToComment { get { return m_space; } }
        public bool ControlColorChanged { get { return bControlColorChanged; } }

        public Side CommentSide
        {
            get { return sideCmnt; }
            set { sideCmnt = value; }
        }

        public string Comment
        {
            get { return m_cmnt; }
            set { m_cmnt = value; }
        }

        public Font CommentFont
        {
            get { return fontCmnt; }
            set { fontCmnt = value; }
        }

        public Color CommentColor
        {
            get { return clrCmnt; }
            set { clrCmnt = value; }
        }

        public Font ControlFont
        {
            get { return m_control.Font; }
            // Update repaints the control at once after the font change.
            set { m_control.Font = value; m_control.Update(); }
        }

        /// <summary>
        /// Common font of the control and its comment
        /// </summary>
        public Font Font
        {
            get { return m_control.Font; }
            set { ControlFont = value; fontCmnt = value; }
        }

        public Color ControlColor
        {
            get { return m_control.BackColor; }
            set { m_control.BackColor = value; bControlColorChanged = true; }
        }

        /// <summary>
        /// Declared with new, not override, so only calls through a CommentedControlLTP reference
        /// update the control; a call through a GraphicalObject reference changes just the base
        /// flag. The control is shown only while both Visible and VisibleAsMember are true.
        /// </summary>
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
        /// Area of the comment by its side, alignment and space
        /// </summary>
        public Rectangle CommentArea
        {
            get
            {
                Size sz = Auxi_Geometry.RoundMeasureString(formParent, m_cmnt, fontCmnt);
                Rectangle rc = m_control.Bounds;
                int x, y;
                // Example: control at (100, 50) sized 80 by 20, comment 40 by 14, space 4. Side E,
                // Center gives x = 180 + 4 = 184, y = 50 + (20 - 14) / 2 = 53. Side N, Right gives
                // x = 180 - 40 = 140, y = 50 - 4 - 14 = 32.
                if (sideCmnt == Side.N || sideCmnt == Side.S)
                {
                    x = alignCmnt == SideAlignment.Left ? rc.Left : (alignCmnt == SideAlignment.Right ? rc.Right - sz.Width : rc.Left + (rc.Width - sz.Width) / 2);
                    y = sideCmnt == Side.N ? rc.Top - m_space - sz.Height : rc.Bottom + m_space;
                }
                else
                {
                    // Any side other than N, S and W is placed as E; on these sides, Left
                    // alignment means the top edge and Right the bottom edge.
                    x = sideCmnt == Side.W ? rc.Left - m_space - sz.Width : rc.Right + m_space;
                    y = alignCmnt == SideAlignment.Left ? rc.Top : (alignCmnt == SideAlignment.Right ? rc.Bottom - sz.Height : rc.Top + (rc.Height - sz.Height) / 2);
                }
                return new Rectangle(x, y, sz.Width, sz.Height);
            }
        }

        public Rectangle RectAround
        {
            get { return Rectangle.Union(m_control.Bounds, CommentArea); }
        }

        public int PositionsInMover { get { return 1; } }

        public void Draw(Graphics grfx)
        {
            if (Visible && VisibleAsMember)
            {
                using (SolidBrush brush = new SolidBrush(clrCmnt))
                {
                    grfx.DrawString(m_cmnt, fontCmnt, brush, CommentArea.Location);
                }
            }
        }

        public void IntoMover(Mover mover, int iPos)
        {
            // iPos may equal Count, which appends; a hidden object is not put into the mover at
            // all.
            if (iPos < 0 || mover.Count < iPos || !Visible || !VisibleAsMember)
            {
                return;
            }
            mover.Insert(iPos, this);
        }

        public void IntoMover(Mover mover)
        {
            IntoMover(mover, mover.Count);
        }

        /// <summary>
        /// Nodes 0 to 8 are those of the frame around the control (8 is the whole frame); node 9
        /// is the comment. Any of them moves the whole.
        /// </summary>
        public override void DefineCover()
        {
            // Right and Bottom lie one past the last pixel, hence the -1 for a Cover that takes
            // the first and last pixels. With Resizing.None that Cover gives nodes 0 to 7 empty
            // areas, so only the frame (8) and the comment (9) can be caught.
            Cover ctrlCover = new Cover(m_control.Left, m_control.Right - 1, m_control.Top, m_control.Bottom - 1,
                                        Resizing.None, Movable, nodesOut, m_framewidth);
            CoverNode[] nodes = new CoverNode[10];
            for (int i = 0; i < 9; i++)
            {
                nodes[i] = ctrlCover[i];
            }
            nodes[9] = new CoverNode(9, CommentArea, Movable ? Cursors.SizeAll : Cursors.Default);
            if (!Movable)
            {
                // Matches node 8, which the Cover constructor freezes for a control that is not
                // movable.
                nodes[9].Behaviour = Behaviour.Frozen;
            }
            cover = new Cover(nodes);
        }

        public override void Move(int dx, int dy)
        {
            // Moving the control is enough, since CommentArea and the cover are derived from its
            // bounds.
            m_control.Left += dx;
            m_control.Top += dy;
        }

        public override bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons catcher)
        {
            // Only the left button moves the object, and the method returns false in every case.
            if (catcher == MouseButtons.Left)
            {
                Move(dx, dy);
            }
            return false;
        }

        public void IntoRegistry(RegistryKey regkey, string name)
        {
            new CommentedControlLTP_Data(this).IntoRegistry(regkey, name);
        }

        public static CommentedControlLTP FromRegistry(Form form, RegistryKey regkey, string name, Control ctrl)
        {
            CommentedControlLTP_Data data = CommentedControlLTP_Data.FromRegistry(regkey, name);
            // A null from the data reader gives null here; otherwise the given control receives
            // the saved bounds and settings.
            return data == null ? null : new CommentedControlLTP(form, ctrl, data);
        }
    }
}
