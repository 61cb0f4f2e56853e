using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Line of a scale along one side of a rectangle (Scale, TextScale). The line crosses the
    /// rectangle at a coefficient (0 the top or left border, 1 the bottom or right one, pixels
    /// beyond them as in Auxi_Geometry.CoorByCoefficient); its ticks go to one side of it and the
    /// comments of the scale belong to the line's rectangle. The mouse moves the scale across its
    /// direction.
    /// </summary>
    public abstract class LineScale : GraphicalObject
    {
        protected Form formParent;
        protected Rectangle rcRelated;
        protected LineDir dirLine;
        protected double coefPos;
        protected Side sideTicks;
        protected int lenTicks = 6;
        protected Color clrLine = Color.Black;
        protected bool bShowLine = true;
        protected Immutable immutable = Immutable.None;
        protected List<CommentToRect> m_comments = new List<CommentToRect>();

        protected LineScale(Form form, Rectangle rc, LineDir dir)
        {
            formParent = form;
            rcRelated = rc;
            dirLine = dir;
        }

        public Form ParentForm
        {
            get { return formParent; }
        }

        public LineDir LineDirection
        {
            get { return dirLine; }
        }

        /// <summary>
        /// Rectangle along which the scale goes; its comments follow it
        /// </summary>
        public Rectangle RelatedRect
        {
            get { return rcRelated; }
            set
            {
                rcRelated = value;
                InformComments();
            }
        }

        public Side TicksSide
        {
            get { return sideTicks; }
        }

        protected int TicksSign
        {
            get { return (sideTicks == Side.N || sideTicks == Side.W || sideTicks == Side.WN) ? -1 : 1; }
        }

        public bool ShowLine
        {
            get { return bShowLine; }
            set { bShowLine = value; }
        }

        public int TicksLen
        {
            get { return lenTicks; }
            set
            {
                lenTicks = value;
                InformComments();
            }
        }

        public Color LineColor
        {
            get { return clrLine; }
            set { clrLine = value; }
        }

        public Immutable ImmutableParams
        {
            get { return immutable; }
            set { immutable = value; }
        }

        protected int StartCoor
        {
            get { return dirLine == LineDir.Hor ? rcRelated.Left : rcRelated.Top; }
        }

        protected int EndCoor
        {
            get { return dirLine == LineDir.Hor ? rcRelated.Right : rcRelated.Bottom; }
        }

        /// <summary>
        /// Coordinate of the line across its direction
        /// </summary>
        protected int LineCoor
        {
            get
            {
                return dirLine == LineDir.Hor ? Auxi_Geometry.CoorByCoefficient(rcRelated.Top, rcRelated.Bottom, coefPos)
                                              : Auxi_Geometry.CoorByCoefficient(rcRelated.Left, rcRelated.Right, coefPos);
            }
        }

        /// <summary>
        /// Point of the line at the coordinate along it
        /// </summary>
        protected Point LinePoint(int coor)
        {
            return dirLine == LineDir.Hor ? new Point(coor, LineCoor) : new Point(LineCoor, coor);
        }

        protected void DrawTick(Graphics grfx, Pen pen, int coor, int len)
        {
            Point pt = LinePoint(coor);
            int d = TicksSign * len;
            grfx.DrawLine(pen, pt, dirLine == LineDir.Hor ? new Point(pt.X, pt.Y + d) : new Point(pt.X + d, pt.Y));
        }

        /// <summary>
        /// Rectangle of the line with its ticks; the comments of the scale belong to it
        /// </summary>
        public Rectangle LineRect
        {
            get
            {
                int before = Math.Max(2, TicksSign < 0 ? lenTicks : 0);
                int after = Math.Max(2, TicksSign > 0 ? lenTicks : 0);
                int c = LineCoor;
                return dirLine == LineDir.Hor ? Rectangle.FromLTRB(StartCoor, c - before, EndCoor, c + after)
                                              : Rectangle.FromLTRB(c - before, StartCoor, c + after, EndCoor);
            }
        }

        /// <summary>
        /// Rectangle of the line, ticks and texts; the mouse catches the scale by it
        /// </summary>
        public abstract Rectangle Frame { get; }

        /// <summary>
        /// rc widened to the corners of a text of the size whose basis point is at the anchor and
        /// which is turned around it by the angle (radians, counterclockwise)
        /// </summary>
        protected static Rectangle WithText(Rectangle rc, Point anchor, SizeF size, TextBasis basis, double angle)
        {
            foreach (PointF pt in Auxi_Geometry.TextCorners(anchor, size, basis, angle))
            {
                rc = Rectangle.Union(rc, new Rectangle(Point.Truncate(pt), new Size(1, 1)));
            }
            return rc;
        }

        public List<CommentToRect> Comments
        {
            get { return m_comments; }
        }

        public void AddComment(CommentToRect comment)
        {
            comment.ParentRect = LineRect;
            comment.ParentID = ID;
            m_comments.Add(comment);
        }

        public void RemoveComment(int iCmnt)
        {
            if (0 <= iCmnt && iCmnt < m_comments.Count)
            {
                m_comments.RemoveAt(iCmnt);
            }
        }

        protected void InformComments()
        {
            Rectangle rc = LineRect;
            foreach (CommentToRect cmnt in m_comments)
            {
                cmnt.ParentRect = rc;
            }
        }

        /// <summary>
        /// The scale, then its visible comments ahead of it
        /// </summary>
        public void IntoMover(Mover mover, int iPos)
        {
            if (iPos < 0 || mover.Count < iPos)
            {
                return;
            }
            mover.Insert(iPos, this);
            foreach (CommentToRect cmnt in m_comments)
            {
                if (cmnt.Visible)
                {
                    mover.Insert(iPos, cmnt);
                }
            }
        }

        /// <summary>
        /// One node, the frame; it moves the scale across its line
        /// </summary>
        public override void DefineCover()
        {
            cover = new Cover(new CoverNode[] { new CoverNode(0, Frame, dirLine == LineDir.Hor ? Cursors.SizeNS : Cursors.SizeWE) });
            if (!Movable)
            {
                cover.SetBehaviourCursor(Behaviour.Frozen, Cursors.Default);
            }
        }

        /// <summary>
        /// Only the shift across the line counts; the comments go with the line
        /// </summary>
        public override void Move(int dx, int dy)
        {
            if (dirLine == LineDir.Hor)
            {
                coefPos = Auxi_Geometry.CoefficientByCoor(rcRelated.Top, rcRelated.Bottom, LineCoor + dy);
            }
            else
            {
                coefPos = Auxi_Geometry.CoefficientByCoor(rcRelated.Left, rcRelated.Right, LineCoor + dx);
            }
            InformComments();
        }

        public override bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons catcher)
        {
            if (catcher == MouseButtons.Left)
            {
                Move(dx, dy);
                return true;
            }
            return false;
        }
    }
}
