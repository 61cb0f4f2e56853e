/*
 * Builds a trackbar from one slider on an axis, an optional row of evenly spaced tick marks on the
 * slider's head side, and a list of text comments bound to the combined area, and keeps these
 * parts in step when the trackbar is moved, resized or stored. Geometry flows one way: the
 * slider's axis area becomes rcSlider, CalcAreas derives rcTicks and rcArea from it, and
 * InformRelatedElements hands rcArea to the comments and rebuilds the slider's end points from
 * rcSlider. A trackbar is either free, so it can be stretched from either end along its axis, or
 * dependent on a parent rectangle, so it only slides across its axis and its place is kept in
 * coef. Registry and binary-file storage write the settings in a fixed order, and the matching
 * readers rebuild the object through the constructors.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Collections.Generic;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Reports its parts to a Mover through IntoMover and PositionsInMover. Its own cover spans
    /// only SliderTicksArea, and the slider and the comments are inserted into the Mover as
    /// separate objects.
    /// </summary>
    public class Trackbar : GraphicalObject
    {
        /// <summary>
        /// Free (non-dependent) trackbar around a slider the caller has already built; the slider
        /// is used as given, not copied. Inputs are normalised: spaceToTicks -5 becomes 5,
        /// ticklength 1 becomes 2 and ticknum 0 becomes 2, so the tick spacing in Draw never
        /// divides by zero.
        /// </summary>
        public Trackbar(Form form, TrackbarSlider slider, bool showticks, int spaceToTicks, int ticklength, int ticknum, Delegate_Draw onDraw)
        {
            formParent = form;
            DrawTrackbar = onDraw;
            m_slider = slider;
            // Links the slider to this trackbar's ID; the ID setter below repeats this whenever
            // the ID changes.
            m_slider.ParentID = ID;
            bShowTicks = showticks;
            spaceSliderToTicks = Math.Abs(spaceToTicks);
            lenTicks = Math.Max(ticklength, minTickLength);
            nTicks = Math.Max(ticknum, minTicksNum);
            penTicks = new Pen(Color.DarkGray);
            // Needs m_slider, bShowTicks, lenTicks and spaceSliderToTicks to be set first, because
            // CalcAreas reads all of them.
            CalcAreas();

            bDependent = false;
            bShowAreaBorder = true;
            BorderPen(Color.Black);
        }
        /// <summary>
        /// Free trackbar that builds its own slider with an explicit shape from head, straight-part
        /// and back-slope lengths and a half width.
        /// </summary>
        public Trackbar(Form form, Side side_head, Point ptLT, Point ptRB, double slidercoef, SliderShape shape, int h_headslope, int h_straight, int h_backslope, int w_half,
            bool showticks, int spaceToTicks, int ticklength, int ticknum, Delegate_Draw onDraw) : this(form, new TrackbarSlider(side_head, ptLT, ptRB, slidercoef, shape, h_headslope, h_straight, h_backslope, w_half),
            showticks, spaceToTicks, ticklength, ticknum, onDraw)
        {
        }
        /// <summary>
        /// Free trackbar with a slider built by TrackbarSlider's shorter constructor, which takes
        /// no shape arguments.
        /// </summary>
        public Trackbar(Form form, Side side_head, Point ptLT, Point ptRB, double slidercoef, bool showticks, int spaceToTicks, int ticklength, int ticknum, Delegate_Draw onDraw)
            : this(form, new TrackbarSlider(side_head, ptLT, ptRB, slidercoef),
            showticks, spaceToTicks, ticklength, ticknum, onDraw)
        {
        }
        /// <summary>
        /// Dependent trackbar whose axis spans rc completely and sits at trackbarcoef across it.
        /// ParentRect and MoveNode later keep the axis in that relation to the parent rectangle.
        /// </summary>
        public Trackbar(Form form, Rectangle rc, double trackbarcoef, Side side_head, double slidercoef,
            bool showticks, int spaceToTicks, int ticklength, int ticknum, Delegate_Draw onDraw)
        {
            Point ptLT, ptRB;
            // An E or W head means a vertical axis, so trackbarcoef is the horizontal coefficient
            // and the ends take 0.0 and 1.0 vertically. N or S heads swap the roles to give a
            // horizontal axis.
            if (side_head == Side.E || side_head == Side.W)
            {
                ptLT = Auxi_Geometry.LocationByCoefficients(rc, trackbarcoef, 0.0);
                ptRB = Auxi_Geometry.LocationByCoefficients(rc, trackbarcoef, 1.0);
            }
            else
            {
                ptLT = Auxi_Geometry.LocationByCoefficients(rc, 0.0, trackbarcoef);
                ptRB = Auxi_Geometry.LocationByCoefficients(rc, 1.0, trackbarcoef);
            }
            formParent = form;
            DrawTrackbar = onDraw;
            m_slider = new TrackbarSlider(side_head, ptLT, ptRB, slidercoef);
            m_slider.ParentID = ID;
            bShowTicks = showticks;
            spaceSliderToTicks = Math.Abs(spaceToTicks);
            lenTicks = Math.Max(ticklength, minTickLength);
            nTicks = Math.Max(ticknum, minTicksNum);
            penTicks = new Pen(Color.DarkGray);
            CalcAreas();

            // Dependent mode switches DefineCover to a non-resizing cover and makes ParentRect and
            // MoveNode keep the axis tied to rcParent through coef.
            bDependent = true;
            rcParent = rc;
            coef = trackbarcoef;
            bShowAreaBorder = true;
            BorderPen(Color.Black);
        }
        /// <summary>
        /// Same dependent construction as the constructor above, but the slider gets an explicit
        /// shape. FromRegistry and FromFile use this overload to rebuild a stored dependent
        /// trackbar.
        /// </summary>
        public Trackbar(Form form, Rectangle rc, double trackbarcoef, Side side_head, double slidercoef, SliderShape shape, int h_headslope, int h_straight, int h_backslope, int w_half,
            bool showticks, int spaceToTicks, int ticklength, int ticknum, Delegate_Draw onDraw)
        {
            Point ptLT, ptRB;
            if (side_head == Side.E || side_head == Side.W)
            {
                ptLT = Auxi_Geometry.LocationByCoefficients(rc, trackbarcoef, 0.0);
                ptRB = Auxi_Geometry.LocationByCoefficients(rc, trackbarcoef, 1.0);
            }
            else
            {
                ptLT = Auxi_Geometry.LocationByCoefficients(rc, 0.0, trackbarcoef);
                ptRB = Auxi_Geometry.LocationByCoefficients(rc, 1.0, trackbarcoef);
            }
            formParent = form;
            DrawTrackbar = onDraw;
            m_slider = new TrackbarSlider(side_head, ptLT, ptRB, slidercoef, shape, h_headslope, h_straight, h_backslope, w_half);
            m_slider.ParentID = ID;
            bShowTicks = showticks;
            spaceSliderToTicks = Math.Abs(spaceToTicks);
            lenTicks = Math.Max(ticklength, minTickLength);
            nTicks = Math.Max(ticknum, minTicksNum);
            penTicks = new Pen(Color.DarkGray);
            CalcAreas();

            bDependent = true;
            rcParent = rc;
            coef = trackbarcoef;
            bShowAreaBorder = true;
            BorderPen(Color.Black);
        }
        /// <summary>
        /// Makes a new dotted border pen with a dash pattern of 1 on and 3 off, so a restored
        /// border color always comes back with this same dash style.
        /// </summary>
        private void BorderPen(Color clr)
        {
            this.penBorder = new Pen(clr);
            this.penBorder.DashStyle = System.Drawing.Drawing2D.DashStyle.Dot;
            this.penBorder.DashPattern = new float[] { 1f, 3f };
        }
        /// <summary>
        /// Recomputes rcSlider from the slider and then the tick strip and the full area. Example:
        /// rcSlider (10,50,200,20), head N, lenTicks 8, space 4 gives rcTicks (10,38,200,8) and
        /// rcArea (10,38,200,32). With ticks hidden, rcTicks is left unchanged and rcArea equals
        /// rcSlider.
        /// </summary>
        private void CalcAreas()
        {
            rcSlider = m_slider.AxisMovingArea;
            // Copies rcSlider field by field, so later edits to rcArea do not change rcSlider.
            this.rcArea = Rectangle.FromLTRB(rcSlider.Left, rcSlider.Top, rcSlider.Right, rcSlider.Bottom);
            if (bShowTicks)
            {
                switch (m_slider.HeadSide)
                {
                    case Side.N:
                        {
                            rcTicks = new Rectangle(rcSlider.Left, rcSlider.Top - (lenTicks + spaceSliderToTicks), rcSlider.Width, lenTicks);
                            break;
                        }
                    case Side.S:
                        {
                            rcTicks = new Rectangle(rcSlider.Left, rcSlider.Bottom + spaceSliderToTicks, rcSlider.Width, lenTicks);
                            break;
                        }
                    case Side.W:
                        {
                            rcTicks = new Rectangle(rcSlider.Left - (lenTicks + spaceSliderToTicks), rcSlider.Top, lenTicks, rcSlider.Height);
                            break;
                        }
                    case Side.E:
                        {
                            rcTicks = new Rectangle(rcSlider.Right + spaceSliderToTicks, rcSlider.Top, lenTicks, rcSlider.Height);
                            break;
                        }
                }
                // The union grows rcArea to include the tick strip, which sits outside the slider
                // area on the head side and is offset by spaceSliderToTicks.
                rcArea = Rectangle.Union(rcArea, rcTicks);
            }
        }

        /// <summary>
        /// Hides the base ID with new, so the link to the slider and the comments is updated only
        /// when the ID is set through a Trackbar reference. FromRegistry and FromFile rely on this
        /// when they restore the stored ID.
        /// </summary>
        public new long ID
        {
            set
            {
                base.ID = value;
                m_slider.ParentID = ID;
                for (int i = 0; i < m_comments.Count; i++)
                {
                    m_comments[i].ParentID = ID;
                }
            }
            get
            {
                return base.ID;
            }
        }
        /// <summary>
        /// Setting the end points reshapes the slider and then, in order, recalculates the areas,
        /// updates the comments and slider ends, and rebuilds the cover so the mouse-sensitive area
        /// matches the new size.
        /// </summary>
        public Point[] SliderEndPoints { 
            get { return m_slider.SliderEndPoints; }
            set { 
                m_slider.SliderEndPoints = value;
                CalcAreas();
                InformRelatedElements();
                DefineCover();
            }
        }
        /// <summary>
        /// Calls CalcAreas before reading rcArea, so the result follows the slider's current axis
        /// area, then widens it by each comment's own bounds.
        /// </summary>
        public Rectangle RectAround
        {
            get
            {
                CalcAreas();
                Rectangle rectBound = new Rectangle(rcArea.Left, rcArea.Top, rcArea.Width, rcArea.Height);
                for (int i = 0; i < m_comments.Count; i++)
                {
                    rectBound = Rectangle.Union(rectBound, m_comments[i].RectAround);
                }
                return rectBound;
            }
        }
        public Rectangle SliderTicksArea
        {
            get
            {
                return rcArea;
            }
        }
        public Rectangle SliderArea
        {
            get
            {
                return rcSlider;
            }
        }
        /// <summary>
        /// Returns Rectangle.Empty while ticks are hidden, because rcTicks is not updated in that
        /// state and may hold an old position.
        /// </summary>
        public Rectangle TicksArea
        {
            get
            {
                if (!bShowTicks)
                {
                    return Rectangle.Empty;
                }
                return rcTicks;
            }
        }
        public TrackbarSlider Slider
        {
            get
            {
                return m_slider;
            }
        }
        public Side SliderHeadSide
        {
            get
            {
                return m_slider.HeadSide;
            }
        }
        /// <summary>
        /// Switching ticks on or off changes rcArea, so the areas and then the cover are rebuilt in
        /// that order.
        /// </summary>
        public bool ShowTicks
        {
            get
            {
                return bShowTicks;
            }
            set
            {
                bShowTicks = value;
                CalcAreas();
                DefineCover();
            }
        }
        public int TicksNumber
        {
            get
            {
                return nTicks;
            }
        }
        public int TicksLength
        {
            get
            {
                return lenTicks;
            }
        }
        /// <summary>
        /// The pen is stored as given, so the caller and the trackbar share the same object.
        /// </summary>
        public Pen TicksPen
        {
            get
            {
                return penTicks;
            }
            set
            {
                penTicks = value;
            }
        }
        public bool ShowAreaBorder
        {
            get
            {
                return bShowAreaBorder;
            }
            set
            {
                bShowAreaBorder = value;
            }
        }
        public Color BorderColor
        {
            get
            {
                return this.penBorder.Color;
            }
            set
            {
                penBorder.Color = value;
            }
        }
        /// <summary>
        /// Clamps the value to [0, 1] before passing it on: 1.3 becomes 1.0 and -0.2 becomes 0.0.
        /// </summary>
        public double SliderPositionCoefficient
        {
            get
            {
                return m_slider.PositionCoefficient;
            }
            set
            {
                m_slider.PositionCoefficient = Math.Min(Math.Max(0.0, value), 1.0);
            }
        }
        /// <summary>
        /// Paints in layers, each drawn over the ones before it: dotted border, the optional caller
        /// callback, ticks, slider, then comments.
        /// </summary>
        public void Draw(Graphics grfx)
        {
            if (bShowAreaBorder)
            {
                grfx.DrawRectangle(penBorder, rcArea);
            }
            if (DrawTrackbar != null)
                DrawTrackbar(grfx);
            if (bShowTicks)
            {
                int coor;
                switch (m_slider.HeadSide)
                {
                    case Side.N:
                    case Side.S:
                        {
                            // Tick i sits at fraction i/(nTicks-1) along the strip. With nTicks 5
                            // the fractions are 0, 0.25, 0.5, 0.75 and 1, so the first and last
                            // ticks fall on the strip's edges. nTicks is never below 2, so the
                            // divisor is at least 1.
                            for (int i = 0; i < nTicks; i++)
                            {
                                coor = Auxi_Geometry.CoorByCoefficient(rcTicks.Left, rcTicks.Right, (i / (double)(nTicks - 1)));
                                grfx.DrawLine(penTicks, coor, rcTicks.Top, coor, rcTicks.Bottom);
                            }
                            break;
                        }
                    case Side.W:
                    case Side.E:
                        {
                            for (int i = 0; i < nTicks; i++)
                            {
                                coor = Auxi_Geometry.CoorByCoefficient(rcTicks.Top, rcTicks.Bottom, (i / (double)(nTicks - 1)));
                                grfx.DrawLine(penTicks, rcTicks.Left, coor, rcTicks.Right, coor);
                            }
                            break;
                        }
                }
            }
            m_slider.Draw(grfx);
            for (int i = 0; i < m_comments.Count; i++)
            {
                m_comments[i].Draw(grfx);
            }
        }
        /// <summary>
        /// Gives rcArea to every comment, then rebuilds the slider's two end points from rcSlider's
        /// corners. For each head side it uses one edge of rcSlider: left for W, top for N, right
        /// for E and bottom for S. Move and MoveNode change rcSlider directly and call this method
        /// so the slider follows.
        /// </summary>
        private void InformRelatedElements()
        {
            foreach (CommentToRect cmnt in m_comments)
            {
                cmnt.ParentRect = rcArea;
            }
            Point ptHead, ptTail;
            switch (m_slider.HeadSide)
            {
                case Side.W:
                    {
                        ptHead = rcSlider.Location;
                        ptTail = new Point(rcSlider.Left, rcSlider.Bottom);
                        break;
                    }
                case Side.N:
                    {
                        ptHead = rcSlider.Location;
                        ptTail = new Point(rcSlider.Right, rcSlider.Top);
                        break;
                    }
                case Side.E:
                    {
                        ptHead = new Point(rcSlider.Right, rcSlider.Top);
                        ptTail = new Point(rcSlider.Right, rcSlider.Bottom);
                        break;
                    }
                // Every side other than W, N and E lands here and is treated as S.
                default://case Side.S:			
                    {
                        ptHead = new Point(rcSlider.Left, rcSlider.Bottom);
                        ptTail = new Point(rcSlider.Right, rcSlider.Bottom);
                        break;
                    }
            }
            m_slider.SliderEndPoints = new Point[] { ptHead, ptTail };
        }
        /// <summary>
        /// For a free trackbar the setter does nothing, so the stored parent rectangle keeps its
        /// old value.
        /// </summary>
        public Rectangle ParentRect
        {
            get
            {
                return rcParent;
            }
            set
            {
                if (bDependent)
                {
                    rcParent = value;
                    int coor;
                    Point ptA, ptB;
                    // An N or S head means a horizontal axis that spans the parent's width at coef
                    // of its height. Any other head gives a vertical axis that spans the height at
                    // coef of the width.
                    switch (m_slider.HeadSide)
                    {
                        case Side.S:
                        case Side.N:
                            {
                                coor = Auxi_Geometry.CoorByCoefficient(rcParent.Top, rcParent.Bottom, coef);
                                ptA = new Point(rcParent.Left, coor);
                                ptB = new Point(rcParent.Right, coor);
                                break;
                            }
                        default:
                            {
                                coor = Auxi_Geometry.CoorByCoefficient(rcParent.Left, rcParent.Right, coef);
                                ptA = new Point(coor, rcParent.Top);
                                ptB = new Point(coor, rcParent.Bottom);
                                break;
                            }
                    }
                    // The slider is reshaped first because CalcAreas reads its axis area, and the
                    // comments then need the recomputed rcArea.
                    m_slider.SliderEndPoints = new Point[] { ptA, ptB };
                    CalcAreas();
                    foreach (CommentToRect cmnt in m_comments)
                    {
                        cmnt.ParentRect = rcArea;
                    }
                }
            }
        }
        /// <summary>
        /// Any iPos from 0 up to mover.Count, inclusive, is accepted; other values are ignored.
        /// Each insert goes to the same index, so the final order is the comments in reverse list
        /// order, then the slider, then the trackbar itself.
        /// </summary>
        public void IntoMover(Mover mover, int iPos)
        {
            if (iPos < 0 || mover.Count < iPos)
            {
                return;
            }
            mover.Insert(iPos, this);
            mover.Insert(iPos, m_slider);
            for (int i = 0; i < m_comments.Count; i++)
            {
                mover.Insert(iPos, m_comments[i]);
            }
        }
        /// <summary>
        /// Counts 2 for the trackbar and its slider, plus the positions of visible comments only.
        /// </summary>
        public int PositionsInMover
        {
            get
            {
                int res = 2;
                foreach (CommentToRect cmnt in m_comments)
                {
                    if (cmnt.Visible)
                    {
                        res += cmnt.PositionsInMover;
                    }
                }
                return res;
            }
        }
        public List<CommentToRect> Comments 
        {
            get 
            {
                return m_comments; 
            }
        }
        /// <summary>
        /// A null comment is ignored. The comment is bound to this ID and to SliderTicksArea, so
        /// later moves reach it through InformRelatedElements and ParentRect.
        /// </summary>
        public void AddComment(CommentToRect comment)
        {
            if (comment != null)
            {
                comment.ParentID = this.ID;
                comment.ParentRect = this.SliderTicksArea;
                m_comments.Add(comment);
            }
        }
        /// <summary>
        /// Null or empty text adds nothing. Otherwise a new comment is built on SliderTicksArea,
        /// placed by the two coefficients.
        /// </summary>
        public void AddComment(double xcoef, double ycoef, string txt, Font fnt, double ang_Deg, Color clr, bool bMove)
        {
            if (string.IsNullOrEmpty(txt))
            {
                return;
            }
            CommentToRect cmnt = new CommentToRect(formParent, this.SliderTicksArea, xcoef, ycoef, txt, fnt, ang_Deg, clr);
            cmnt.Movable = bMove;
            cmnt.ParentID = this.ID;
            m_comments.Add(cmnt);
        }
        /// <summary>
        /// Only indexes of existing comments, 0 to Count-1, are accepted; to add at the end use
        /// AddComment.
        /// </summary>
        public void InsertComment(CommentToRect comment, int iComment)
        {
            if (comment != null && 0 <= iComment && iComment < m_comments.Count)
            {
                comment.ParentID = this.ID;
                comment.ParentRect = this.SliderTicksArea;
                m_comments.Insert(iComment, comment);
            }
        }
        /// <summary>
        /// An index out of range is ignored without error.
        /// </summary>
        public void RemoveComment(int iComment)
        {
            if (0 <= iComment && iComment < m_comments.Count)
            {
                m_comments.RemoveAt(iComment);
            }
        }
        /// <summary>
        /// Write-only; it changes the font of the comments present now, and comments added later
        /// keep their own fonts.
        /// </summary>
        public Font CommentsFont
        {
            set
            {
                for (int i = 0; i < m_comments.Count; i++)
                {
                    m_comments[i].Font = value;
                }
            }
        }
        /// <summary>
        /// Hides the base property so that changing movability also rebuilds the cover.
        /// </summary>
        public new bool Movable
        {
            get
            {
                return base.Movable;
            }
            set
            {
                base.Movable = value;
                DefineCover();
            }
        }
        /// <summary>
        /// Builds the mouse cover over SliderTicksArea. A dependent trackbar gets one non-resizing
        /// cover, with a SizeNS cursor for an N or S head and SizeWE otherwise. A free one can be
        /// resized along its axis: WE for the horizontal axis of N or S heads, NS otherwise. An
        /// immovable trackbar gets a frozen cover with the default cursor.
        /// </summary>
        public override void DefineCover()
        {
            if (this.Movable)
            {
                if (bDependent)// направление перемещения задается относительно родительского прямоугольника
                {
                    cover = new Cover(this.SliderTicksArea, Resizing.None); ;
                    if (m_slider.HeadSide == Side.N || m_slider.HeadSide == Side.S)
                    {
                        cover.SetCursor(Cursors.SizeNS);
                    }
                    else
                    {
                        cover.SetCursor(Cursors.SizeWE);
                    }
                }
                else
                {
                    if (m_slider.HeadSide == Side.N || m_slider.HeadSide == Side.S)
                    {
                        cover = new Cover(this.SliderTicksArea, Resizing.WE);
                    }
                    else
                    {
                        cover = new Cover(this.SliderTicksArea, Resizing.NS);
                    }
                }
            }
            else
            {
                cover = new Cover(this.SliderTicksArea, Resizing.None);
                cover[0].SetBehaviourCursor(Behaviour.Frozen, Cursors.Default);
            }
        }
        /// <summary>
        /// Shifts all three rectangles by the same offset. rcTicks is shifted only while ticks are
        /// shown, because ShowTicks recomputes it when they are switched back on. rcParent and coef
        /// are not updated here.
        /// </summary>
        public override void Move(int dx, int dy)
        {
            if (bShowTicks)
            {
                rcTicks.X += dx;
                rcTicks.Y += dy;
            }
            rcSlider.X += dx;
            rcSlider.Y += dy;
            rcArea.X += dx;
            rcArea.Y += dy;
            InformRelatedElements();
        }
        /// <summary>
        /// Always returns false. Only the left button has any effect. A dependent trackbar slides
        /// only across its axis. For a free one, node 0 moves the left or top end, node 1 moves the
        /// right or bottom end, and node 2 moves the whole trackbar.
        /// </summary>
        public override bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons catcher)
        {
            bool bBreak = false;
            if (catcher == MouseButtons.Left)
            {
                if (bDependent)
                {
                    if (m_slider.HeadSide == Side.N || m_slider.HeadSide == Side.S)
                    {
                        Move(0, dy);
                        // After the move, coef is recalculated from the first end point so that a
                        // later ParentRect change puts the axis back where it was dragged.
                        coef = Auxi_Geometry.CoefficientByCoor(rcParent.Top, rcParent.Bottom, SliderEndPoints[0].Y);
                    }
                    else
                    {
                        Move(dx, 0);
                        coef = Auxi_Geometry.CoefficientByCoor(rcParent.Left, rcParent.Right, SliderEndPoints[0].X);
                    }
                }
                else
                {
                    switch (i)
                    {
                        case 0:
                            if (m_slider.HeadSide == Side.N || m_slider.HeadSide == Side.S)
                            {
                                // Moves the left end by dx and keeps the right end still. Example:
                                // width 100 and dx 30 gives X+30 and width 70. A dx of 85 would
                                // leave 15, below minTrackbarLength 20, so the drag is ignored.
                                if (rcSlider.Width - dx >= minTrackbarLength)
                                {
                                    rcSlider.X += dx; rcSlider.Width -= dx;
                                    if (bShowTicks)
                                    {
                                        rcTicks.X = rcSlider.X; rcTicks.Width = rcSlider.Width;
                                    }
                                    rcArea.X = rcSlider.X; rcArea.Width = rcSlider.Width;
                                    InformRelatedElements();
                                }
                            }
                            else
                            {
                                if (rcSlider.Height - dy >= minTrackbarLength)
                                {
                                    rcSlider.Y += dy; rcSlider.Height -= dy;
                                    if (bShowTicks)
                                    {
                                        rcTicks.Y = rcSlider.Y; rcTicks.Height = rcSlider.Height;
                                    }
                                    rcArea.Y = rcSlider.Y; rcArea.Height = rcSlider.Height;
                                    InformRelatedElements();
                                }
                            }
                            break;
                        case 1:
                            if (m_slider.HeadSide == Side.N || m_slider.HeadSide == Side.S)
                            {
                                // Moves the right end: width 100 with dx -90 would leave 10, which
                                // is less than 20, so nothing changes.
                                if (rcSlider.Width + dx >= minTrackbarLength)
                                {
                                    rcSlider.Width += dx;
                                    if (bShowTicks)
                                    {
                                        rcTicks.Width = rcSlider.Width;
                                    }
                                    rcArea.Width = rcSlider.Width;
                                    InformRelatedElements();
                                }
                            }
                            else
                            {
                                if (rcSlider.Height + dy >= minTrackbarLength)
                                {
                                    rcSlider.Height += dy;
                                    if (bShowTicks)
                                    {
                                        rcTicks.Height = rcSlider.Height;
                                    }
                                    rcArea.Height = rcSlider.Height;
                                    InformRelatedElements();
                                }
                            }
                            break;
                        case 2:
                            Move(dx, dy);
                            break;
                    }
                }
            }
            return bBreak;
        }
        /// <summary>
        /// Stores 25 strings under one MultiString value. The indexes are: version 0, IDs 1-2,
        /// dependent flag 3, parent rectangle 4-7, coef 8, tick settings 9-12, tick pen 13-18,
        /// border flag 19, border ARGB 20-23 and comment count 24. FromRegistry reads by these same
        /// indexes. Any exception is swallowed, so a failed write gives no signal.
        /// </summary>
        public void IntoRegistry(RegistryKey regkey, string name)
        {
            try
            {
                regkey.SetValue(name, new string[] {
                    version.ToString(), ID.ToString(), ParentID.ToString(), bDependent.ToString(),
                    rcParent.Left.ToString(), rcParent.Top.ToString(), rcParent.Width.ToString(), rcParent.Height.ToString(),
                    coef.ToString(),
                    bShowTicks.ToString(), spaceSliderToTicks.ToString(), lenTicks.ToString(), nTicks.ToString(),
                    penTicks.Color.A.ToString(), penTicks.Color.R.ToString(), penTicks.Color.G.ToString(), penTicks.Color.B.ToString(), 
                    penTicks.Width.ToString(), ((int)penTicks.DashStyle).ToString(),
                    bShowAreaBorder.ToString(), penBorder.Color.A.ToString(), penBorder.Color.R.ToString(), penBorder.Color.G.ToString(), penBorder.Color.B.ToString(), 
                    m_comments.Count.ToString()
                }, RegistryValueKind.MultiString);
                // The slider and each comment are stored under derived value names, name_Slider
                // and name_Cmnt_i, which FromRegistry rebuilds by the same scheme.
                m_slider.IntoRegistry(regkey, name + "_Slider");
                for (int i = 0; i < m_comments.Count; i++)
                {
                    m_comments[i].IntoRegistry(regkey, name + "_Cmnt_" + i.ToString());
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Returns null when the form is null, the value is missing or not 25 strings long, the
        /// version is below 608, the slider cannot be read, or anything throws.
        /// </summary>
        public static Trackbar FromRegistry(Form form, RegistryKey regkey, string name, Delegate_Draw onDrawBar)
        {
            try
            {
                string[] param = (string[])regkey.GetValue(name);
                if (form == null || param == null || param.Length != 25 || Convert.ToInt32(param[0]) < 608)
                {
                    return null;
                }
                TrackbarSlider slider = TrackbarSlider.FromRegistry(regkey, name + "_Slider");
                if (slider == null)
                {
                    return null;
                }
                Trackbar tbar;
                // A dependent trackbar is rebuilt through the rectangle constructor, so its
                // slider's ends come from the stored parent rectangle and coef. Only the shape and
                // position come from the stored slider, and its edge, pen and brush are copied
                // across afterwards. A free trackbar uses the stored slider as is.
                if (Convert.ToBoolean(param[3]))//bDependent
                {
                    tbar = new Trackbar(form, Auxi_Convert.ToRectangle(param, 4), Convert.ToDouble(param[8]),
                        slider.HeadSide, slider.PositionCoefficient, slider.Shape, slider.HeadLength, slider.BodyLength, slider.TailLength, slider.HalfWidth,
                        Convert.ToBoolean(param[9]), Convert.ToInt32(param[10]), Convert.ToInt32(param[11]), Convert.ToInt32(param[12]), onDrawBar);
                    if (tbar != null)
                    {
                        tbar.Slider.ShowEdge = slider.ShowEdge;
                        tbar.Slider.Pen = slider.Pen;
                        tbar.Slider.Brush = slider.Brush;
                    }
                }
                else
                {
                    tbar = new Trackbar(form, slider, Convert.ToBoolean(param[9]), Convert.ToInt32(param[10]), Convert.ToInt32(param[11]), Convert.ToInt32(param[12]), onDrawBar);
                }
                if (tbar != null)
                {
                    // Setting ID through the Trackbar property also relinks the slider to the
                    // restored ID.
                    tbar.ID = Convert.ToInt64(param[1]);
                    tbar.ParentID = Convert.ToInt64(param[2]);
                    tbar.TicksPen = Auxi_Convert.ToPen(param, 13);
                    tbar.ShowAreaBorder = Convert.ToBoolean(param[19]);
                    tbar.BorderPen(Auxi_Convert.ToColor(param, 20));

                    int cmntscount = Convert.ToInt32(param[24]);
                    Rectangle rcSliderTicks = tbar.SliderTicksArea;
                    for (int i = 0; i < cmntscount; i++)
                    {
                        CommentToRect cmnt = CommentToRect.FromRegistry(form, regkey, name + "_Cmnt_" + i.ToString());
                        // A stored comment is kept only if its parent ID and parent rectangle
                        // match the rebuilt trackbar exactly; any other comment is dropped.
                        if (cmnt != null && cmnt.ParentID == tbar.ID && cmnt.ParentRect == rcSliderTicks)
                        {
                            tbar.AddComment(cmnt);
                        }
                    }
                }
                return tbar;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Binary layout in write order: version, slider, ID, ParentID, dependent flag, parent
        /// rectangle, coef, tick flag, spacing, length, count, tick pen, border flag, border color,
        /// comment count and then each comment. FromFile must read in exactly this order. Write
        /// errors are swallowed.
        /// </summary>
        public void IntoFile(BinaryWriter bw)
        {
            try
            {
                bw.Write(version);
                m_slider.IntoFile(bw);
                bw.Write(ID);
                bw.Write(ParentID);
                bw.Write(bDependent);
                Auxi_IO.Write_Rectangle(bw, rcParent);
                bw.Write(coef);
                bw.Write(bShowTicks);
                bw.Write(spaceSliderToTicks);
                bw.Write(lenTicks);
                bw.Write(nTicks);
                Auxi_IO.Write_Pen(bw, penTicks);
                bw.Write(bShowAreaBorder);
                Auxi_IO.Write_Color(bw, penBorder.Color);
                bw.Write(m_comments.Count);
                for (int i = 0; i < m_comments.Count; i++)
                {
                    m_comments[i].IntoFile(bw);
                }
            }
            catch
            {
            }
        }
        /// <summary>
        /// Reads the fields in the order IntoFile writes them. Returns null for a null form, a
        /// version below 608, an unreadable slider or any exception, which may leave the reader
        /// partway through the record.
        /// </summary>
        public static Trackbar FromFile(Form form, BinaryReader br, Delegate_Draw onDrawBar)
        {
            try
            {
                int _version = br.ReadInt32();
                if (form == null || _version < 608)
                {
                    return null;
                }
                TrackbarSlider slider = TrackbarSlider.FromFile(br);
                if (slider == null)
                {
                    return null;
                }
                long trackbarID = br.ReadInt64();
                long parentID = br.ReadInt64();
                bool bDependent = br.ReadBoolean();
                Rectangle rcParent = Auxi_IO.Read_Rectangle(br);
                double coef = br.ReadDouble();
                Trackbar tbar;
                if (bDependent)
                {
                    // C# evaluates arguments left to right, so the four reads inside the call
                    // consume the tick flag, spacing, length and count in their written order.
                    tbar = new Trackbar(form, rcParent, coef, slider.HeadSide, slider.PositionCoefficient, slider.Shape, slider.HeadLength, slider.BodyLength, slider.TailLength, slider.HalfWidth,
                        br.ReadBoolean(), br.ReadInt32(), br.ReadInt32(), br.ReadInt32(), onDrawBar);
                    if (tbar != null)
                    {
                        tbar.Slider.ShowEdge = slider.ShowEdge;
                        tbar.Slider.Pen = slider.Pen;
                        tbar.Slider.Brush = slider.Brush;
                    }
                }
                else
                {
                    tbar = new Trackbar(form, slider, br.ReadBoolean(), br.ReadInt32(), br.ReadInt32(), br.ReadInt32(), onDrawBar);
                }
                if (tbar != null)
                {
                    tbar.ID = trackbarID;
                    tbar.ParentID = parentID;
                    tbar.TicksPen = Auxi_IO.Read_Pen(br);
                    tbar.ShowAreaBorder = br.ReadBoolean();
                    tbar.BorderPen(Auxi_IO.Read_Color(br));

                    int cmntscount = br.ReadInt32();
                    Rectangle rcSliderTicks = tbar.SliderTicksArea;
                    for (int i = 0; i < cmntscount; i++)
                    {
                        CommentToRect cmnt = CommentToRect.FromFile(form, br);
                        // Comments that do not match the rebuilt trackbar's ID and area are
                        // dropped. Their bytes have already been read, so the stream stays in
                        // step.
                        if (cmnt != null && cmnt.ParentID == tbar.ID && cmnt.ParentRect == rcSliderTicks)
                        {
                            tbar.AddComment(cmnt);
                        }
                    }
                }
                return tbar;
            }
            catch
            {
                return null;
            }
        }
        #region fields
        /// <summary>
        /// Stored only to be passed to comments created by AddComment.
        /// </summary>
        private Form formParent;
        private Rectangle rcSlider;
        private Rectangle rcTicks;
        private Rectangle rcArea;
        private bool bShowTicks;
        private int spaceSliderToTicks;
        private int lenTicks;
        private int nTicks;
        private Pen penTicks;
        private bool bShowAreaBorder;
        private Pen penBorder;
        private bool bDependent;
        /// <summary>
        /// Default parent rectangle and coefficient, written to storage even for a free trackbar,
        /// which never uses them.
        /// </summary>
        private Rectangle rcParent = new Rectangle(100, 100, 100, 100);
        private double coef = 0.5;
        private TrackbarSlider m_slider;
        /// <summary>
        /// Optional callback run by Draw after the border and before the ticks; a null value is
        /// skipped.
        /// </summary>
        private Delegate_Draw DrawTrackbar;
        private List<CommentToRect> m_comments = new List<CommentToRect>();
        /// <summary>
        /// Shortest length, in pixels, that MoveNode allows a free trackbar to be stretched or
        /// squeezed to.
        /// </summary>
        private int minTrackbarLength = 20;
        private int minTickLength = 2;
        private int minTicksNum = 2;

        /// <summary>
        /// Written first by both storage formats and checked on reading: stored data with a lower
        /// number is rejected.
        /// </summary>
        private int version = 608;
        #endregion
    }
}
