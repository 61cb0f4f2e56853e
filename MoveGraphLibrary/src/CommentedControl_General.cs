/*
 * Wraps a Windows Forms control as a GraphicalObject that a Mover can drag and resize, with any
 * number of CommentToRect labels tied to the control's bounds. Each constructor first derives the
 * allowed resize directions and size range from the control's MinimumSize and MaximumSize in
 * ResizingAndRange, then merges them with a caller's forced choice in DefineResize. DefineCover
 * builds one cover from the control's nine nodes plus one node per comment. MoveNode turns node
 * drags into border moves or whole moves, and every geometry change pushes the new control bounds
 * to the comments. Comments lying wholly inside the frame around the control are relocated. State
 * is saved to and restored from the registry or a binary stream in one fixed order, keyed by
 * version 616.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    public class CommentedControl_General : GraphicalObject
    {
        /// <summary>
        /// Form that owns the control; used to measure comment text, to build comments and to
        /// repaint after a forced relocation.
        /// </summary>
        Form formParent;

        Control m_control;
        /// <summary>
        /// Effective resize mode used by DefineCover and MoveNode; it is the analysed mode after
        /// DefineResize merges in the forced value.
        /// </summary>
        Resizing resize;
        /// <summary>
        /// Allowed width and height limits; every border move in MoveNode is accepted only while
        /// the new size stays inside this range.
        /// </summary>
        RectRange range;
        /// <summary>
        /// Cached frame rectangle, refreshed from FrameArea after each border move or frame width
        /// change and shifted by Move.
        /// </summary>
        Rectangle rcFrame;
        /// <summary>
        /// Resize directions that the control's size limits allow, set only by ResizingAndRange and
        /// read by DefineResize.
        /// </summary>
        Resizing resizeByAnalysis;

        /// <summary>
        /// Comments attached to the control; their list order decides cover node numbers, Mover
        /// insertion order and saved indices.
        /// </summary>
        List<CommentToRect> m_comments = new List<CommentToRect>();

        /// <summary>
        /// Format number written first by IntoRegistry and IntoFile; both readers reject any other
        /// value.
        /// </summary>
        int m_version = 616;

        /// <summary>
        /// Node size passed to the control's Cover in DefineCover; it is saved but is not restored
        /// from saved data.
        /// </summary>
        const int nodesOut = 6;
        /// <summary>
        /// Width of the band around the control; it sets FrameArea, the zone that pushes comments
        /// away, and the border node width.
        /// </summary>
        int m_framewidth = 6;

        /// <summary>
        /// Lower limit in pixels for any width or height placed in range, so a control whose limits
        /// are zero still gets a size of at least 10.
        /// </summary>
        const int minsize = 10;

        public CommentedControl_General(Form form, Control ctrl, Resizing resizeForced)
        {
            formParent = form;
            m_control = ctrl;

            // ResizingAndRange must run before DefineResize, because DefineResize reads the
            // resizeByAnalysis value it sets.
            ResizingAndRange();
            DefineResize(resizeForced);

            rcFrame = FrameArea;
        }
        public CommentedControl_General(Form form, Control ctrl) : this(form, ctrl, Resizing.Any) { }

        public CommentedControl_General(Form form, Control ctrl, Resizing resizeForced, double xcoef, double ycoef, string txt, Font fnt, double angDeg, Color clr)
        {
            formParent = form;
            m_control = ctrl;

            ResizingAndRange();
            DefineResize(resizeForced);

            // The comment is built only after m_control is set, because ApprovedComment reads the
            // control's bounds and the object's ID.
            CommentToRect cmnt = ApprovedComment(xcoef, ycoef, txt, fnt, angDeg, clr);
            m_comments.Add(cmnt);

            rcFrame = FrameArea;
        }
        public CommentedControl_General(Form form, Control ctrl, double xCoef, double yCoef, string txt, Font fnt, double angDeg, Color clr)
            : this(form, ctrl, Resizing.Any, xCoef, yCoef, txt, fnt, angDeg, clr) { }

        public CommentedControl_General(Form form, Control ctrl, Resizing resizeForced, Side side, SideAlignment alignment, int space,
                                string txt, Font fnt, double angDeg, Color clr)
        {
            // The text is measured with the given form and font, and the side placement is turned
            // into coefficients relative to the control's current bounds; a negative space acts
            // like its absolute value.
            PairCoef coef = CoefficientsForSideLocation(ctrl.Bounds, side, alignment, Math.Abs(space), Auxi_Geometry.RoundMeasureString(form, txt, fnt));

            formParent = form;
            m_control = ctrl;

            ResizingAndRange();
            DefineResize(resizeForced);

            CommentToRect cmnt = ApprovedComment(coef.Xcoef, coef.Ycoef, txt, fnt, angDeg, clr);
            m_comments.Add(cmnt);

            rcFrame = FrameArea;
        }
        public CommentedControl_General(Form form, Control ctrl, Side side, SideAlignment alignment, int space,
                                string txt, Font fnt, double angDeg, Color clr)
            : this(form, ctrl, Resizing.Any, side, alignment, space, txt, fnt, angDeg, clr) { }


        /****************************/

        private void ResizingAndRange()
        {
            // Equal minimum and maximum on an axis means that axis cannot be resized; a control
            // whose MinimumSize and MaximumSize are both left at (0,0) therefore gets None, with
            // its range fixed at its current size (each at least 10).
            int minW = m_control.MinimumSize.Width, maxW = m_control.MaximumSize.Width;
            int minH = m_control.MinimumSize.Height, maxH = m_control.MaximumSize.Height;

            if (minW == maxW)
            {
                if (minH == maxH) // None
                {
                    resizeByAnalysis = Resizing.None;

                    int W = Math.Max(minsize, m_control.Width);
                    int H = Math.Max(minsize, m_control.Height);

                    range = new RectRange(W, W, H, H);
                }
                else  // N-S
                {
                    // Only height may change here: for example MinimumSize (100,20) and
                    // MaximumSize (100,80) give NS with range 100..100 by 20..80; a maximum below
                    // the raised minimum collapses to it and gives None.
                    int W = Math.Max(minsize, minW);
                    minH = Math.Max(minsize, minH); maxH = Math.Max(minH, maxH);

                    if (minH < maxH) { resizeByAnalysis = Resizing.NS; } else { resizeByAnalysis = Resizing.None; }
                    range = new RectRange(W, W, minH, maxH);
                }
            }
            else
            {
                // The maximum is raised to at least the minimum, so MaximumSize width 0 with
                // minimum 50 gives range 50..50 rather than an empty one.
                minW = Math.Max(minsize, minW); maxW = Math.Max(minW, maxW);

                if (minH == maxH) // W-E
                {
                    int H = Math.Max(minsize, minH);

                    if (minW < maxW) { resizeByAnalysis = Resizing.WE; } else { resizeByAnalysis = Resizing.None; }
                    range = new RectRange(minW, maxW, H, H);
                }
                else // Any or W-E or N-S or None
                {
                    // After clamping to minsize the two widths can become equal (min 0, max 5 both
                    // become 10), so the direction is chosen again from the adjusted values and
                    // may end up WE, NS or None.
                    minH = Math.Max(minsize, minH); maxH = Math.Max(minH, maxH);

                    if (minW != maxW) { if (minH == maxH) { resizeByAnalysis = Resizing.WE; } else { resizeByAnalysis = Resizing.Any; } }
                    else { if (minH != maxH) { resizeByAnalysis = Resizing.NS; } else { resizeByAnalysis = Resizing.None; } }

                    range = new RectRange(minW, maxW, minH, maxH);
                }
            }
        }

        /// <summary>
        /// If the analysis allows Any, the forced value is taken as is. For NS or WE, a forced None
        /// is kept and any other forced value yields the analysed direction. For None, resizing
        /// stays off whatever was forced.
        /// </summary>
        private void DefineResize(Resizing resizeForced)
        {
            switch (resizeByAnalysis)
            {
                case Resizing.Any: resize = resizeForced; return;
                case Resizing.NS: case Resizing.WE: resize = (resizeForced == Resizing.None) ? resizeForced : resizeByAnalysis; return;
                case Resizing.None: resize = resizeByAnalysis; return;
                // An unknown analysed value leaves resize at its default.
                default: return;
            }
        }

        /****************************/

        private PairCoef CoefficientsForSideLocation
            (Rectangle rcCtrl, Side side, SideAlignment alignment, int space, Size sizeTxt)
        {
            // Starts from the control's centre, so the coordinate along the chosen side defaults
            // to the middle; alignment Left and Right mean top and bottom on the W and E sides.
            Point pt = Auxi_Geometry.Middle(rcCtrl);
            int x = pt.X, y = pt.Y;

            switch (side)
            {
                case Side.W:
                    x = rcCtrl.Left - (space + sizeTxt.Width / 2);
                    switch (alignment)
                    {
                        case SideAlignment.Left: y = rcCtrl.Top + sizeTxt.Height / 2; break;
                        case SideAlignment.Center: y = pt.Y; break;
                        case SideAlignment.Right: y = rcCtrl.Bottom - sizeTxt.Height / 2; break;
                    }
                    break;

                case Side.N:
                    // The text centre is placed half its height plus the gap outside the edge; for
                    // a control at (100,100) sized 200 by 50, space 5 and text 60 by 14, Side.N
                    // with Center gives the point (200,88).
                    y = rcCtrl.Top - (space + sizeTxt.Height / 2);
                    switch (alignment)
                    {
                        case SideAlignment.Left: x = rcCtrl.Left + sizeTxt.Width / 2; break;
                        case SideAlignment.Center: x = pt.X; break;
                        case SideAlignment.Right: x = rcCtrl.Right - sizeTxt.Width / 2; break;
                    }
                    break;

                case Side.E:
                    x = rcCtrl.Right + (space + sizeTxt.Width / 2);
                    switch (alignment)
                    {
                        case SideAlignment.Left: y = rcCtrl.Top + sizeTxt.Height / 2; break;
                        case SideAlignment.Center: y = pt.Y; break;
                        case SideAlignment.Right: y = rcCtrl.Bottom - sizeTxt.Height / 2; break;
                    }
                    break;

                case Side.S:
                    y = rcCtrl.Bottom + (space + sizeTxt.Height / 2);
                    switch (alignment)
                    {
                        case SideAlignment.Left: x = rcCtrl.Left + sizeTxt.Width / 2; break;
                        case SideAlignment.Center: x = pt.X; break;
                        case SideAlignment.Right: x = rcCtrl.Right - sizeTxt.Width / 2; break;
                    }
                    break;
            }

            // The absolute point is turned into coefficients relative to the control rectangle,
            // the form the CommentToRect constructor takes.
            return Auxi_Geometry.CoefficientsByLocation(rcCtrl, new Point(x, y));
        }

        private CommentToRect ApprovedComment(double xcoef, double ycoef, string txt, Font fnt, double angDeg, Color clr)
        {
            // The comment is created against the control's current bounds and given this object's
            // ID as its parent ID.
            CommentToRect cmnt = new CommentToRect(formParent, m_control.Bounds, xcoef, ycoef, txt, fnt, angDeg, clr);
            cmnt.ParentID = ID;

            // This local rcFrame hides the field; it is the control bounds grown by the frame
            // width on every side.
            Rectangle rc = cmnt.RectAround, rcFrame = m_control.Bounds;
            rcFrame.Inflate(m_framewidth, m_framewidth);

            // Only a comment lying entirely inside that grown rectangle is moved, using the
            // coefficients (0.0, -12.0); a comment that only partly overlaps stays where it is.
            if (rcFrame.Contains(rc))
            {
                cmnt.NewLocationByCoefficients(0.0, -12.0);
            }

            return cmnt;
        }

        /// <summary>
        /// Applies the same containment test to every comment, for example after a font or frame
        /// width change, then rebuilds the cover so the comment nodes follow the new positions.
        /// </summary>
        public void CheckCommentsLocation()
        {
            Rectangle rc, rcFrame = m_control.Bounds;
            rcFrame.Inflate(m_framewidth, m_framewidth);

            foreach (var cmnt in m_comments)
            {
                rc = cmnt.RectAround;
                if (rcFrame.Contains(rc))
                {
                    cmnt.NewLocationByCoefficients(0.0, -12.0);
                }
            }

            DefineCover();
        }

        /// <summary>
        /// Single-comment form of the check above; the comment need not belong to this object's
        /// list, but the cover is rebuilt from the listed comments only.
        /// </summary>
        public void CheckCommentLocation(CommentToRect cmnt)
        {
            Rectangle rcFrame = m_control.Bounds;
            rcFrame.Inflate(m_framewidth, m_framewidth);

            if (rcFrame.Contains(cmnt.RectAround))
            {
                cmnt.NewLocationByCoefficients(0.0, -12.0);
            }

            DefineCover();
        }

        /****************************/

        public Rectangle FrameArea
        {
            // Control rectangle grown by m_framewidth on each side; with a frame width of 6 a
            // control at (10,10) sized 100 by 20 gives the rectangle from (4,4) to (116,36).
            get { return Rectangle.FromLTRB(m_control.Left - m_framewidth, m_control.Top - m_framewidth, 
                                            m_control.Right + m_framewidth, m_control.Bottom + m_framewidth); }
        }

        /// <summary>
        /// Smallest rectangle holding the control and every comment; with no comments it is just
        /// the control bounds.
        /// </summary>
        public Rectangle RectAround
        {
            get { 
                    Rectangle rc = m_control.Bounds;

                    foreach (var cmnt in m_comments)
                    {
                        rc = Rectangle.Union(rc, cmnt.RectAround);
                    }

                    return rc;
                }
        }
        /// <summary>
        /// Offset of the control's top-left from that union's top-left, never negative; for example
        /// a comment sticking out 30 pixels above the control gives a height of 30.
        /// </summary>
        public Size ControlShift
        {
            get { Rectangle rc = RectAround;
                  return new Size(m_control.Left - rc.Left, m_control.Top - rc.Top);
                }
        }

        public sealed override bool ShowCover { get { return false; } }

        public int Version { get { return m_version; } }

        public Form ParentForm { get { return formParent; } }

        /// <summary>
        /// Setting the ID also stamps it on every comment as ParentID, which FromRegistry later
        /// compares to accept a saved comment.
        /// </summary>
        new public long ID {
            get { return base.ID; }
            set {
                    base.ID = value;

                    for (int i = 0; i < m_comments.Count; i++)
                    {
                        m_comments[i].ParentID = base.ID;
                    }
                }
        }

        new public bool Visible {
            get { return base.Visible; }
            set { base.Visible = value;

                  // The wrapped control is shown only while both the own and the member visibility
                  // flags are true.
                  m_control.Visible = base.Visible && base.VisibleAsMember;
                }
        }
        new public bool VisibleAsMember {
            get { return base.VisibleAsMember; }
            set { base.VisibleAsMember = value;

                  m_control.Visible = base.Visible && base.VisibleAsMember;
                }
        }
        new public bool Movable {
            get { return base.Movable; }
            // Comments get the new value first, so they share the object's movability.
            set { for (int i = 0; i < m_comments.Count; i++)
                  { m_comments[i].Movable = value; }
                  base.Movable = value;
                }
        }

        new public bool TransparentForMover {
            get { return base.TransparentForMover; }
            set { for (int i = 0; i < m_comments.Count; i++)
                  { m_comments[i].TransparentForMover = value; }
                  base.TransparentForMover = value;
                }
        }

        public Control Control { get { return m_control; } }

        /// <summary>
        /// Sets the same font on the control and on every comment.
        /// </summary>
        public Font Font { get { return m_control.Font; } set { ControlFont = value; CommentsFont = value; } }
        public Font ControlFont { get { return m_control.Font; }
                                  // After the font changes, the comments get the control's current
                                  // bounds, comments now wholly inside the frame are moved, and
                                  // the cover is rebuilt.
                                  set { m_control.Font = value;
                                        m_control.Update();
                                        InformRelatedElements();
                                        CheckCommentsLocation();
                                        DefineCover();
                                } }
        public Color ControlColor { get { return m_control.BackColor; } set { m_control.BackColor = value; } }

        public Point ControlLocation { get { return m_control.Location; }
                                       // Turns an absolute location into a shift, so the cached
                                       // frame and the comments move with the control.
                                       set { Move(value.X - m_control.Left, value.Y - m_control.Top); } }

        public int NodeSize { get { return nodesOut; } }
        public int FrameWidth { get { return m_framewidth; }
                                // The width is taken as an absolute value with a floor of 2: -8
                                // becomes 8 and 1 becomes 2.
                                set { m_framewidth = Math.Max(2, Math.Abs(value));
                                      rcFrame = FrameArea;
                                      CheckCommentsLocation(); DefineCover();
                    } }

        /****************************/

        public int CommentOrderByID(long idCmnt)
        {
            // Searches from the end, so if several comments share an ID the highest index is
            // returned; -1 means none matches.
            for (int pos = m_comments.Count - 1; pos >= 0; pos--)
            {
                if (idCmnt == m_comments[pos].ID) return pos;
            }

            return -1;
        }

        public int CommentsNumber { get { return m_comments.Count; } }

        /// <summary>
        /// Each SetCommentFont call rebuilds the cover; the final CheckCommentsLocation then moves
        /// comments that now fall inside the frame.
        /// </summary>
        public Font CommentsFont { set { for (int i = m_comments.Count - 1; i >= 0; i--) { SetCommentFont(i, value); } CheckCommentsLocation(); } }
        public Color CommentsColor { set { for (int i = m_comments.Count - 1; i >= 0; i--) { SetCommentColor(i, value); } } }
        /// <summary>
        /// A movable comment is one that is not transparent for the Mover.
        /// </summary>
        public bool CommentsMovable { set { for (int i = m_comments.Count - 1; i >= 0; i--) { m_comments[i].TransparentForMover = !value; } } }

        /****************************/

        public void InsertComment(int iPos, CommentToRect cmnt)
        {
            // This overload does not run the frame containment test, so a supplied comment keeps
            // its position even if it lies inside the frame.
            cmnt.ParentID = ID;
            // The position is clamped to 0..Count, so -3 inserts at the front and 99 with two
            // comments appends.
            iPos = Math.Min(Math.Max(0, iPos), m_comments.Count);
            m_comments.Insert(iPos, cmnt);
            DefineCover();
        }
        public void InsertComment(int iPos, double xcoef, double ycoef, string txt, Font fnt, double angDeg, Color clr)
        {
            CommentToRect cmnt = ApprovedComment(xcoef, ycoef, txt, fnt, angDeg, clr);
            cmnt.ParentID = ID;
            iPos = Math.Min(Math.Max(0, iPos), m_comments.Count);
            m_comments.Insert(iPos, cmnt);
            DefineCover();
        }
        public void InsertComment(int iPos, Side side, SideAlignment alignment, int space, string txt, Font fnt, double angDeg, Color clr)
        {
            // Measures the text with the parent form and the given font, then places it against
            // the control's current bounds as the side constructor does.
            PairCoef coef = CoefficientsForSideLocation(m_control.Bounds, side, alignment, Math.Abs(space), Auxi_Geometry.RoundMeasureString(formParent, txt, fnt));

            CommentToRect cmnt = ApprovedComment(coef.Xcoef, coef.Ycoef, txt, fnt, angDeg, clr);
            cmnt.ParentID = ID;
            iPos = Math.Min(Math.Max(0, iPos), m_comments.Count);
            m_comments.Insert(iPos, cmnt);
            DefineCover();
        }

        public void AddComment(double xcoef, double ycoef, string txt, Font fnt, double angDeg, Color clr)
        {
            InsertComment(m_comments.Count, xcoef, ycoef, txt, fnt, angDeg, clr);
        }
        public void AddComment(Side side, SideAlignment alignment, int space, string txt, Font fnt, double angDeg, Color clr)
        {
            InsertComment(m_comments.Count, side, alignment, space, txt, fnt, angDeg, clr);
        }
        public void AddComment(CommentToRect cmnt)
        {
            InsertComment(m_comments.Count, cmnt);
        }

        public void RemoveComment(int iPos)
        {
            // Out-of-range indexes are ignored without an error.
            if ((0 <= iPos) && (iPos < m_comments.Count))
            {
                m_comments.RemoveAt(iPos);
                DefineCover();
            }
        }

        /// <summary>
        /// The index is clamped to 0..Count-1, so any index picks an existing comment; with no
        /// comments the clamped index is -1 and the list indexer throws.
        /// </summary>
        public bool CommentIsFixed(int iPos) { return m_comments[Math.Min(Math.Max(0, iPos), m_comments.Count - 1)].TransparentForMover; }
        public void FixComment(int iPos) { if ((0 <= iPos) && (iPos < m_comments.Count)) { m_comments[iPos].TransparentForMover = true; } }
        public void UnfixComment(int iPos) { if ((0 <= iPos) && (iPos < m_comments.Count)) { m_comments[iPos].TransparentForMover = false; } }

        /// <summary>
        /// Gives null for an invalid index rather than throwing.
        /// </summary>
        public Font GetCommentFont(int iPos) { if ((0 <= iPos) && (iPos < m_comments.Count)) { return m_comments[iPos].Font; } else { return null; } }
        public void SetCommentFont(int iPos, Font fnt) { if ((0 <= iPos) && (iPos < m_comments.Count)) { m_comments[iPos].Font = fnt; DefineCover(); } }

        /// <summary>
        /// Gives Color.Black for an invalid index.
        /// </summary>
        public Color GetCommentColor(int iPos) { if ((0 <= iPos) && (iPos < m_comments.Count)) { return m_comments[iPos].Color; } else { return Color.Black; } }
        public void SetCommentColor(int iPos, Color clr) { if ((0 <= iPos) && (iPos < m_comments.Count)) { m_comments[iPos].Color = clr; } }

        public string GetCommentText(int iPos) { return m_comments[Math.Min(Math.Max(0, iPos), m_comments.Count - 1)].Text; }

        public CommentToRect Comment(int iPos) { return m_comments[Math.Min(Math.Max(0, iPos), m_comments.Count - 1)]; }

        /// <summary>
        /// Only the comments are painted here; the wrapped control is a child control and paints
        /// itself.
        /// </summary>
        public void Draw(Graphics grfx)
        {
            if (Visible && VisibleAsMember)
            {
                for (int i = 0; i < m_comments.Count; i++)
                {
                    m_comments[i].Draw(grfx);
                }
            }
        }

        /****************************/

        public void IntoMover(Mover mover, int iPos)
        {
            // iPos may equal mover.Count, which places the items at the end of the Mover.
            if ((iPos < 0) || (mover.Count < iPos)) return;

            if (Visible && VisibleAsMember)
            {
                // Each comment is inserted at the same position after the object, so each one
                // pushes the earlier ones back: with comments c0 and c1 the Mover ends up with c1,
                // c0, this object from iPos on.
                mover.Insert(iPos, this);
                for (int i = 0; i < m_comments.Count; i++)
                {
                    mover.Insert(iPos, m_comments[i]);
                }
            }
        }

        /// <summary>
        /// Number of Mover entries IntoMover adds while the object is visible.
        /// </summary>
        public int PositionsInMover { get { return 1 + m_comments.Count; } }

        /// <summary>
        /// Mover-driven version of the containment check; for each comment lying wholly inside
        /// FrameArea it moves the comment, lets the Mover update dependent frames and repaints the
        /// form, and reports whether any comment moved.
        /// </summary>
        public bool CommentsEnforcedRelocation(Mover mover)
        {
            bool moved = false;

            Rectangle rc, rcFrame = FrameArea;

            for (int i = 0; i < m_comments.Count; i++)
            {
                rc = m_comments[i].RectAround;
                if (rcFrame.Contains(rc))
                {
                    m_comments[i].NewLocationByCoefficients(0.0, -12.0);
                    mover.CheckDependentFrames();
                    formParent.Invalidate();

                    moved = true;
                }
            }

            return moved;
        }

        /****************************/
        /****************************/

        public override void DefineCover()
        {
            // Refreshes the cached frame before the cover is rebuilt.
            rcFrame = FrameArea;

            // Right and Bottom are reduced by one so the cover uses the last pixel inside the
            // control rather than the first one outside it.
            Cover CtrlCover = new Cover(m_control.Left, m_control.Right - 1, m_control.Top, m_control.Bottom - 1, resize, Movable, nodesOut, m_framewidth);

            // The control always supplies nine nodes; comment i becomes node 9 + i, which MoveNode
            // treats as a plain move of the whole object.
            CoverNode[] nodes = new CoverNode[9 + m_comments.Count];

            for (int i = 0; i < 9; i++) { nodes[i] = CtrlCover[i]; }
            for (int i = 0; i < m_comments.Count; i++) { nodes[9 + i] = new CoverNode(9 + i, m_comments[i].Frame); }

            cover = new Cover(nodes);

            // A transparent object keeps its cover but the Mover is told not to catch it.
            if (TransparentForMover) { cover.SetBehaviour(Behaviour.Transparent); }
        }

        /****************************/

        public override void Move(int dx, int dy)
        {
            // The control, the cached frame and, through InformRelatedElements, the comments'
            // parent rectangle are all shifted by the same amount.
            m_control.Left += dx; m_control.Top += dy;
            rcFrame.X += dx; rcFrame.Y += dy;

            InformRelatedElements();
        }

        /// <summary>
        /// Gives each comment the control's current bounds as its parent rectangle; every position
        /// or size change calls this afterwards.
        /// </summary>
        private void InformRelatedElements()
        {
            for (int i = 0; i < m_comments.Count; i++)
            {
                m_comments[i].ParentRect = m_control.Bounds;
            }
        }

        /// <summary>
        /// Node numbers follow the checks below: 0 top-left corner, 1 top, 2 top-right, 3 right, 4
        /// bottom-right, 5 bottom, 6 bottom-left, 7 left; any other node, including 8 and the
        /// comment nodes, moves the whole object.
        /// </summary>
        public override bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons mb)
        {
            bool modified = false;

            // Only the left mouse button changes anything; other buttons leave the object as it is
            // and return false.
            if (mb == MouseButtons.Left)
            {
                int newS;

                switch (resize)
                {
                    case Resizing.Any:
                        switch (i)
                        {
                            case 0:
                                // Each axis is checked on its own, so a corner drag can resize one
                                // direction while the other is refused: height 50, range 20..100
                                // and dy 10 give 40, so the top moves down 10.
                                newS = m_control.Height - dy; if ((range.MinHeight <= newS) && (newS <= range.MaxHeight)) { MoveBorder_Top(dy); modified = true; }
                                // Dragging the left edge right (positive dx) shrinks the width, so
                                // the new width is the current width minus dx.
                                newS = m_control.Width - dx; if ((range.MinWidth <= newS) && (newS <= range.MaxWidth)) { MoveBorder_Left(dx); modified = true; }
                                break;
                            case 1:
                                newS = m_control.Height - dy; if ((range.MinHeight <= newS) && (newS <= range.MaxHeight)) { MoveBorder_Top(dy); modified = true; }
                                break;
                            case 2:
                                newS = m_control.Height - dy; if ((range.MinHeight <= newS) && (newS <= range.MaxHeight)) { MoveBorder_Top(dy); modified = true; }
                                newS = m_control.Width + dx; if ((range.MinWidth <= newS) && (newS <= range.MaxWidth)) { MoveBorder_Right(dx); modified = true; }
                                break;
                            case 3:
                                newS = m_control.Width + dx; if ((range.MinWidth <= newS) && (newS <= range.MaxWidth)) { MoveBorder_Right(dx); modified = true; }
                                break;
                            case 4:
                                newS = m_control.Height + dy; if ((range.MinHeight <= newS) && (newS <= range.MaxHeight)) { MoveBorder_Bottom(dy); modified = true; }
                                newS = m_control.Width + dx; if ((range.MinWidth <= newS) && (newS <= range.MaxWidth)) { MoveBorder_Right(dx); modified = true; }
                                break;
                            case 5:
                                newS = m_control.Height + dy; if ((range.MinHeight <= newS) && (newS <= range.MaxHeight)) { MoveBorder_Bottom(dy); modified = true; }
                                break;
                            case 6:
                                newS = m_control.Height + dy; if ((range.MinHeight <= newS) && (newS <= range.MaxHeight)) { MoveBorder_Bottom(dy); modified = true; }
                                newS = m_control.Width - dx; if ((range.MinWidth <= newS) && (newS <= range.MaxWidth)) { MoveBorder_Left(dx); modified = true; }
                                break;
                            case 7:
                                newS = m_control.Width - dx; if ((range.MinWidth <= newS) && (newS <= range.MaxWidth)) { MoveBorder_Left(dx); modified = true; }
                                break;
                            default:
                                Move(dx, dy);
                                break;
                        } break;
                    // In NS mode the corner nodes act as top or bottom edges, and the left and
                    // right edge nodes fall through to a whole move.
                    case Resizing.NS:
                        switch (i)
                        {
                            case 0: case 1: case 2:
                                newS = m_control.Height - dy; if ((range.MinHeight <= newS) && (newS <= range.MaxHeight)) { MoveBorder_Top(dy); modified = true; }
                                break;
                            case 4: case 5: case 6:
                                newS = m_control.Height + dy; if ((range.MinHeight <= newS) && (newS <= range.MaxHeight)) { MoveBorder_Bottom(dy); modified = true; }
                                break;
                            default:
                                Move(dx, dy);
                                break;
                        } break;
                    // In WE mode the corner nodes act as left or right edges, and the top and
                    // bottom edge nodes fall through to a whole move.
                    case Resizing.WE:
                        switch (i)
                        {
                            case 0: case 6: case 7:
                                newS = m_control.Width - dx; if ((range.MinWidth <= newS) && (newS <= range.MaxWidth)) { MoveBorder_Left(dx); modified = true; }
                                break;
                            case 2: case 3: case 4:
                                newS = m_control.Width + dx; if ((range.MinWidth <= newS) && (newS <= range.MaxWidth)) { MoveBorder_Right(dx); modified = true; }
                                break;
                            default:
                                Move(dx, dy);
                                break;
                        } break;
                    case Resizing.None:
                        Move(dx, dy);
                        break;
                }
            }

            // True only when a border moved; whole moves report false.
            return modified;
        }

        private void MoveBorder_Top(int dy)
        {
            // Top and Left moves shift the location and shrink the size by the same amount, so the
            // opposite edge stays where it was.
            m_control.Top += dy; m_control.Height -= dy; rcFrame = FrameArea;
            InformRelatedElements();
        }
        private void MoveBorder_Bottom(int dy)
        {
            m_control.Height += dy; rcFrame = FrameArea;
            InformRelatedElements();
        }
        private void MoveBorder_Left(int dx)
        {
            m_control.Left += dx; m_control.Width -= dx; rcFrame = FrameArea;
            InformRelatedElements();
        }
        private void MoveBorder_Right(int dx)
        {
            m_control.Width += dx; rcFrame = FrameArea;
            InformRelatedElements();
        }

        /***************************** */

        public void IntoRegistry(RegistryKey regkey, string name)
        {
            try
            {
                // Writes 25 strings in a fixed order: 0 version, 1-3 flags, 4 ID, 5-8 bounds, 9-12
                // minimum and maximum size, 13 resize, 14 node size, 15 frame width, 16 comment
                // count, 17-19 font, 20-23 colour ARGB, 24 transparency; FromRegistry reads these
                // same indexes.
                int i; regkey.SetValue(name, new string[] { m_version.ToString(),
                                                            Visible.ToString(),
                                                            VisibleAsMember.ToString(),
                                                            Movable.ToString(),
                                                            ID.ToString(),
                                                            m_control.Left.ToString(),
                                                            m_control.Top.ToString(),
                                                            m_control.Width.ToString(),
                                                            m_control.Height.ToString(),
                                                            m_control.MinimumSize.Width.ToString(),
                                                            m_control.MinimumSize.Height.ToString(),
                                                            m_control.MaximumSize.Width.ToString(),
                                                            m_control.MaximumSize.Height.ToString(),
                                                            ((int)resize).ToString(),
                                                            nodesOut.ToString(),
                                                            m_framewidth.ToString(),
                                                            (m_comments.Count).ToString(),
                                                            ControlFont.Name.ToString(),
                                                            ControlFont.SizeInPoints.ToString(),
                                                            ((int)ControlFont.Style).ToString(),
                                                            ControlColor.A.ToString(),
                                                            ControlColor.R.ToString(),
                                                            ControlColor.G.ToString(),
                                                            ControlColor.B.ToString(),
                                                            TransparentForMover.ToString() },
                                             RegistryValueKind.MultiString);

                // Each comment is saved under its own value named after this one plus its index,
                // which is how FromRegistry finds it.
                for (i = 0; i < m_comments.Count; i++)
                {
                    m_comments[i].IntoRegistry(regkey, name + "_cmnt_" + i.ToString());
                }
            }
            catch { }
        }

        static public CommentedControl_General FromRegistry(Form form, RegistryKey regkey, string name, Control ctrl)
        {
            try
            {
                string[] pr = (string[])regkey.GetValue(name);
                // Only a value with exactly 25 entries and version 616 is accepted; anything else,
                // or any exception while parsing, yields null.
                if ((pr != null) && (pr.Length == 25) && (Convert.ToInt32(pr[0]) == 616))
                {
                    // Bounds and size limits are restored on the control before construction, so
                    // ResizingAndRange analyses the saved limits.
                    ctrl.Bounds = Auxi_Convert.ToRectangle(pr, 5);
                    ctrl.MinimumSize = Auxi_Convert.ToSize(pr, 9);
                    ctrl.MaximumSize = Auxi_Convert.ToSize(pr, 11);
                    CommentedControl_General cmctrl = new CommentedControl_General(form, ctrl, (Resizing)Convert.ToInt32(pr[13]));

                    if (cmctrl != null)
                    {
                        // The ID is set before any comments are added, so the ParentID check below
                        // compares against the restored ID.
                        cmctrl.ID = Convert.ToInt64(pr[4]);
                        cmctrl.FrameWidth = Convert.ToInt32(pr[15]);
                        cmctrl.ControlFont = Auxi_Convert.ToFont(pr, 17);
                        cmctrl.ControlColor = Auxi_Convert.ToColor(pr, 20);
                        cmctrl.Visible = Convert.ToBoolean(pr[1]); cmctrl.VisibleAsMember = Convert.ToBoolean(pr[2]);
                        cmctrl.Movable = Convert.ToBoolean(pr[3]);

                        if (Convert.ToBoolean(pr[24])) { cmctrl.TransparentForMover = true; }

                        int N = Convert.ToInt32(pr[16]);

                        for (int i = 0; i < N; i++)
                        {
                            CommentToRect cmtor = CommentToRect.FromRegistry(form, regkey, name + "_cmnt_" + i.ToString());
                            // A saved comment is kept only if it names this object as parent and
                            // was saved against the same control bounds; others are dropped
                            // without error.
                            if ((cmtor != null) && (cmtor.ParentID == cmctrl.ID) && (cmtor.ParentRect == ctrl.Bounds)) { cmctrl.AddComment(cmtor); }
                        }
                    }

                    return cmctrl;
                }

                return null;
            }
            catch { return null; }
        }

        /***************************** */

        public void IntoFile(BinaryWriter bw)
        {
            // Writes the fields in the exact order FromFile reads them, followed by each comment's
            // own data; write errors are silently ignored.
            try
            {
                bw.Write(m_version);
                bw.Write(Visible);
                bw.Write(VisibleAsMember);
                bw.Write(Movable);
                bw.Write(ID);
                Auxi_IO.Write_Rectangle(bw, m_control.Bounds);
                Auxi_IO.Write_Size(bw, m_control.MinimumSize);
                Auxi_IO.Write_Size(bw, m_control.MaximumSize);
                bw.Write((int)resize);
                bw.Write(nodesOut);
                bw.Write(m_framewidth);
                bw.Write(m_comments.Count);
                Auxi_IO.Write_Font(bw, ControlFont);
                Auxi_IO.Write_Color(bw, ControlColor);
                bw.Write(TransparentForMover);
                for (int i = 0; i < m_comments.Count; i++)
                {
                    m_comments[i].IntoFile(bw);
                }
            }
            catch { }
        }

        static public CommentedControl_General FromFile(Form form, BinaryReader br, Control ctrl)
        {
            try
            {
                // A version other than 616 stops reading at once and returns null, leaving the
                // stream just past the version number.
                int ver = br.ReadInt32();
                if (ver != 616) return null;
                bool visi = br.ReadBoolean(), visi_as_mbr = br.ReadBoolean(), movable = br.ReadBoolean();
                long id = br.ReadInt64();
                // Bounds and size limits are applied to the control before construction so the
                // resize analysis uses them.
                ctrl.Bounds = Auxi_IO.Read_Rectangle(br);
                ctrl.MinimumSize = Auxi_IO.Read_Size(br);
                ctrl.MaximumSize = Auxi_IO.Read_Size(br);
                int rsz = br.ReadInt32(), nodesz = br.ReadInt32(), frwdth = br.ReadInt32();
                CommentedControl_General cmctrl = new CommentedControl_General(form, ctrl, (Resizing)rsz);

                if (cmctrl != null)
                {
                    cmctrl.ID = id;
                    cmctrl.FrameWidth = frwdth;

                    // The comment count is read only here, after the object is built, matching its
                    // place in the write order.
                    int cmnts = br.ReadInt32();
                    cmctrl.ControlFont = Auxi_IO.Read_Font(br);
                    cmctrl.ControlColor = Auxi_IO.Read_Color(br);

                    bool transp_for_mover = br.ReadBoolean();

                    for (int i = 0; i < cmnts; i++)
                    {
                        CommentToRect cmt = CommentToRect.FromFile(form, br);
                        // A comment that fails to load is skipped and the rest are still read.
                        if (cmt != null) { cmctrl.AddComment(cmt); }
                    }

                    // The flags are applied after the comments are added, so the Movable and
                    // TransparentForMover setters also reach the restored comments.
                    cmctrl.Visible = visi; cmctrl.VisibleAsMember = visi_as_mbr;
                    cmctrl.Movable = movable;
                    if (transp_for_mover) { cmctrl.TransparentForMover = transp_for_mover; }
                }

                return cmctrl;
            }
            catch { return null; }
        }
    }
}
