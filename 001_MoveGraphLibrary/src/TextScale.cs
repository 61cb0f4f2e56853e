using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Scale of texts along one side of a rectangle: the line is divided into equal segments, one
    /// for each text, with ticks at their ends. The basis point of each text (TextsBasis) stands at
    /// the middle of its segment shifted by TextsBasisXshift, TextsBasisYshift, and the texts turn
    /// around it. The line crosses the rectangle at a coefficient as the line of a Scale does (it
    /// starts on the bottom side of the rectangle for a horizontal scale, on the left side for a
    /// vertical one); comments belong to the line's rectangle. The mouse moves the scale across
    /// its direction.
    /// </summary>
    public class TextScale : GraphicalObject
    {
        Form formParent;
        Rectangle rcRelated;
        LineDir dirLine;
        double coefPos;
        string[] m_texts;
        Side sideTicks;
        TextBasis basisTexts;
        int dxTexts, dyTexts;
        double angleTexts;      // degrees
        Font fontTexts;
        Color clrTexts = Color.Black;
        Color clrLine = Color.Black;
        bool bShowLine = true, bShowTicks = true, bShowTexts = true;
        int lenTicks = 6;
        Immutable immutable = Immutable.None;
        List<CommentToRect> m_comments = new List<CommentToRect>();
        Form_TextScaleParams formParams;

        /// <summary>
        /// Ticks go out of the rectangle (down or to the left), the texts beyond them
        /// </summary>
        public TextScale(Form form, Rectangle rc, LineDir dir, string[] texts)
        {
            formParent = form;
            fontTexts = form.Font;
            rcRelated = rc;
            dirLine = dir;
            m_texts = texts;
            if (dir == LineDir.Hor)
            {
                coefPos = 1.0;
                sideTicks = Side.S;
                basisTexts = TextBasis.N;
                dyTexts = lenTicks + 2;
            }
            else
            {
                coefPos = 0.0;
                sideTicks = Side.WN;
                basisTexts = TextBasis.E;
                dxTexts = -(lenTicks + 2);
            }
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
        /// Rectangle along which the scale goes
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

        /// <summary>
        /// Texts in their order from the left (top) end of the line
        /// </summary>
        public string[] Texts
        {
            get { return m_texts; }
        }

        /// <summary>
        /// The texts go along the line in the opposite order
        /// </summary>
        public void FlipTextsDrawingDirection()
        {
            Array.Reverse(m_texts);
        }

        /// <summary>
        /// N or S for a horizontal line, WN or E for a vertical one
        /// </summary>
        public Side TicksSide
        {
            get { return sideTicks; }
        }

        private int TicksSign
        {
            get { return (sideTicks == Side.N || sideTicks == Side.WN) ? -1 : 1; }
        }

        public void FlipTicks()
        {
            if (dirLine == LineDir.Hor)
            {
                sideTicks = sideTicks == Side.N ? Side.S : Side.N;
            }
            else
            {
                sideTicks = sideTicks == Side.WN ? Side.E : Side.WN;
            }
            InformComments();
        }

        public bool ShowLine
        {
            get { return bShowLine; }
            set { bShowLine = value; }
        }

        public bool ShowTicks
        {
            get { return bShowTicks; }
            set { bShowTicks = value; }
        }

        public bool ShowTexts
        {
            get { return bShowTexts; }
            set { bShowTexts = value; }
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

        public Color TextsColor
        {
            get { return clrTexts; }
            set { clrTexts = value; }
        }

        public Font Font
        {
            get { return fontTexts; }
            set { fontTexts = value; }
        }

        public Immutable ImmutableParams
        {
            get { return immutable; }
            set { immutable = value; }
        }

        /// <summary>
        /// Point of each text that stands at the middle of its segment shifted by TextsBasisXshift,
        /// TextsBasisYshift
        /// </summary>
        public TextBasis TextsBasis
        {
            get { return basisTexts; }
        }

        public int TextsBasisXshift
        {
            get { return dxTexts; }
            set { dxTexts = value; }
        }

        public int TextsBasisYshift
        {
            get { return dyTexts; }
            set { dyTexts = value; }
        }

        /// <summary>
        /// The texts turn around their basis points, so the centre of rotation has the same shifts
        /// </summary>
        public int RotCenterXshift
        {
            get { return dxTexts; }
        }

        public int RotCenterYshift
        {
            get { return dyTexts; }
        }

        public void TextsPositioning(TextBasis basis, int dx, int dy)
        {
            basisTexts = basis;
            dxTexts = dx;
            dyTexts = dy;
        }

        /// <summary>
        /// Angle of the texts in degrees, counterclockwise
        /// </summary>
        public double TextsAngle
        {
            get { return angleTexts; }
        }

        public double TextsAngle_Radian
        {
            get { return Auxi_Convert.DegreeToRadian(angleTexts); }
            set { angleTexts = Auxi_Convert.RadianToDegree(value); }
        }

        private int StartCoor
        {
            get { return dirLine == LineDir.Hor ? rcRelated.Left : rcRelated.Top; }
        }

        private int EndCoor
        {
            get { return dirLine == LineDir.Hor ? rcRelated.Right : rcRelated.Bottom; }
        }

        /// <summary>
        /// Coordinate of the line across its direction
        /// </summary>
        private int LineCoor
        {
            get
            {
                return dirLine == LineDir.Hor ? Auxi_Geometry.CoorByCoefficient(rcRelated.Top, rcRelated.Bottom, coefPos)
                                              : Auxi_Geometry.CoorByCoefficient(rcRelated.Left, rcRelated.Right, coefPos);
            }
        }

        /// <summary>
        /// Point of the line at the share of its length
        /// </summary>
        private Point LinePoint(double share)
        {
            int coor = StartCoor + Convert.ToInt32((EndCoor - StartCoor) * share);
            return dirLine == LineDir.Hor ? new Point(coor, LineCoor) : new Point(LineCoor, coor);
        }

        private Point TextAnchor(int i)
        {
            Point pt = LinePoint((i + 0.5) / m_texts.Length);
            return new Point(pt.X + dxTexts, pt.Y + dyTexts);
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
        /// Rectangle of the line, ticks and texts
        /// </summary>
        public Rectangle Frame
        {
            get
            {
                Rectangle rc = LineRect;
                if (bShowTexts)
                {
                    for (int i = 0; i < m_texts.Length; i++)
                    {
                        PointF[] pts = SpottedTextSample.TextCorners(TextAnchor(i), Auxi_Geometry.MeasureString(formParent, m_texts[i], fontTexts),
                                                                     basisTexts, TextsAngle_Radian);
                        foreach (PointF pt in pts)
                        {
                            rc = Rectangle.Union(rc, new Rectangle(Point.Truncate(pt), new Size(1, 1)));
                        }
                    }
                }
                return rc;
            }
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

        private void InformComments()
        {
            Rectangle rc = LineRect;
            foreach (CommentToRect cmnt in m_comments)
            {
                cmnt.ParentRect = rc;
            }
        }

        public Form_TextScaleParams ParamsForm
        {
            get { return formParams; }
            set { formParams = value; }
        }

        /// <summary>
        /// Line, ticks, texts and comments of the visible scale
        /// </summary>
        public void Draw(Graphics grfx)
        {
            if (!Visible)
            {
                return;
            }
            using (Pen pen = new Pen(clrLine))
            {
                if (bShowLine)
                {
                    grfx.DrawLine(pen, LinePoint(0), LinePoint(1));
                }
                if (bShowTicks)
                {
                    int d = TicksSign * lenTicks;
                    for (int i = 0; i <= m_texts.Length; i++)
                    {
                        Point pt = LinePoint((double)i / m_texts.Length);
                        grfx.DrawLine(pen, pt, dirLine == LineDir.Hor ? new Point(pt.X, pt.Y + d) : new Point(pt.X + d, pt.Y));
                    }
                }
            }
            if (bShowTexts)
            {
                for (int i = 0; i < m_texts.Length; i++)
                {
                    Auxi_Drawing.DrawText(grfx, m_texts[i], fontTexts, TextsAngle_Radian, clrTexts, TextAnchor(i), basisTexts);
                }
            }
            foreach (CommentToRect cmnt in m_comments)
            {
                cmnt.Draw(grfx);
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
