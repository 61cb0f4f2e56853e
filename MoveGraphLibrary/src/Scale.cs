/*
 * Keeps a numeric scale: the values fLT and fRB at the two ends of the LineScale line, a grid of
 * whole multiples of a step, and the look of the ticks, subticks and numbers. The property setters
 * for the ends and the grid all call AdjustEnds, which can move an end outward onto the nearest
 * grid value. GridStep either returns the fixed step or searches for one from the minimal number
 * of lines. MultiplesInRange, AtEnd and ShownValues turn the grid into the ticks and numbers that
 * Draw paints and Frame measures. The state is saved to and read back from the registry, as 46
 * strings, and from a binary stream; both begin with version 608, and the comments follow under
 * derived names or later in the stream.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Numeric scale along one side of a rectangle (the main area of a plot), on the line of a
    /// LineScale: the values at both ends of the line give the value of each coordinate. Ticks and
    /// numbers stand at the grid values, which come by a step or by the minimal number of lines.
    /// </summary>
    public class Scale : LineScale
    {
        /// <summary>
        /// Written first by IntoRegistry and IntoFile; FromRegistry and FromFile reject any other
        /// number.
        /// </summary>
        int version = 608;
        /// <summary>
        /// The ends may come in either order; fRB smaller than fLT gives a scale that falls from
        /// left (top) to right (bottom).
        /// </summary>
        double fLT, fRB;
        GridOrigin gridOrigin;
        /// <summary>
        /// Used only by GridOrigin.ByStep, yet kept while the origin is ByMinLines, and both are
        /// saved.
        /// </summary>
        double fGridStep = 1.0;
        /// <summary>
        /// Used only by GridOrigin.ByMinLines.
        /// </summary>
        int nMinGridLines = 2;
        bool bAdjustLT, bAdjustRB;
        /// <summary>
        /// Text point of each number, its shift from the tick point in pixels, and its turn.
        /// </summary>
        TextBasis basisNums;
        int dxNums, dyNums;
        double angleNums;       // degrees
        Font fontNums;
        Color clrNums = Color.Black;
        bool bShowEndTicks = true, bShowInnerTicks = true;
        bool bShowNumLT = true, bShowNumInner = true, bShowNumRB = true;
        /// <summary>
        /// nSubIntervals of 1 draws no subticks.
        /// </summary>
        int lenSubTicks = 3, nSubIntervals = 1;
        string strFormat = "G";
        Form_HorScaleParams formHorParams;
        Form_VerScaleParams formVerParams;
        // more grid values than this are not shown
        const int maxGridValues = 1000;

        /// <summary>
        /// paramGrid is the step for GridOrigin.ByStep, the minimal number of lines for ByMinLines;
        /// coefPosition places the line across rc, sideOfTicks is the side to which the ticks go
        /// </summary>
        public Scale(Form form, double valLT, double valRB, GridOrigin origin, double paramGrid, bool adjustLT, bool adjustRB,
                     Rectangle rc, LineDir dir, double coefPosition, Side sideOfTicks, Lining lining)
            : base(form, rc, dir)
        {
            // A null form is allowed here; Frame then measures no numbers.
            fontNums = form != null ? form.Font : SystemFonts.DefaultFont;
            coefPos = coefPosition;
            sideTicks = sideOfTicks;
            basisNums = lining.Basis;
            dxNums = lining.XShift;
            dyNums = lining.YShift;
            angleNums = lining.Angle_Degree;
            // The adjust flags are set before Grid so that its AdjustEnds already uses them.
            bAdjustLT = adjustLT;
            bAdjustRB = adjustRB;
            Grid(valLT, valRB, origin, paramGrid);
        }

        /// <summary>
        /// Value at the left (top) end
        /// </summary>
        public double ValueLT
        {
            get { return fLT; }
            set
            {
                // With AdjustLT on, the new value can be moved outward at once: step 5 on a
                // growing scale turns 3.2 into 0.
                fLT = value;
                AdjustEnds();
            }
        }

        /// <summary>
        /// Value at the right (bottom) end
        /// </summary>
        public double ValueRB
        {
            get { return fRB; }
            set
            {
                fRB = value;
                AdjustEnds();
            }
        }

        /// <summary>
        /// New values at the ends and a new grid; paramGrid as in the constructor
        /// </summary>
        public void Grid(double valLT, double valRB, GridOrigin origin, double paramGrid)
        {
            fLT = valLT;
            fRB = valRB;
            gridOrigin = origin;
            if (origin == GridOrigin.ByStep)
            {
                // The sign is dropped, so a step of -2 works as 2.
                fGridStep = Math.Abs(paramGrid);
            }
            else
            {
                // Convert.ToInt32 rounds to the nearest even number on a half, so 2.5 lines
                // becomes 2.
                nMinGridLines = Convert.ToInt32(paramGrid);
            }
            AdjustEnds();
        }

        public GridOrigin GridOrigin
        {
            get { return gridOrigin; }
            set
            {
                // On a switch from ByMinLines to ByStep, the step the line search finds now is
                // kept as the fixed step, so the grid stays where it was. The getter must run
                // while gridOrigin still holds the old value.
                if (value == GridOrigin.ByStep && gridOrigin == GridOrigin.ByMinLines)
                {
                    fGridStep = GridStep;
                }
                gridOrigin = value;
                AdjustEnds();
            }
        }

        /// <summary>
        /// Step between the grid values; by the minimal number of lines it is the largest step of
        /// 1, 2 or 5 times a power of ten that gives at least that many lines
        /// </summary>
        public double GridStep
        {
            get
            {
                if (gridOrigin == GridOrigin.ByStep)
                {
                    return fGridStep;
                }
                // A zero, NaN or infinite span cannot be searched, so the stored step is returned.
                double span = Math.Abs(fRB - fLT);
                if (!(span > 0) || double.IsInfinity(span))
                {
                    return fGridStep;
                }
                // Steps are tried from large to small as 1, 0.5 and 0.2 times a power of ten,
                // starting at the power at or above the span. For ends 0 and 7 with 5 lines: 10
                // gives 1 line, 5 gives 2, 2 gives 4, then 1 gives 8, so the step is 1.
                double[] mult = { 1.0, 0.5, 0.2 };
                double power = Math.Pow(10, Math.Ceiling(Math.Log10(span)));
                double step = power;
                // The search also stops once the step reaches a millionth of the span, so a very
                // large MinGridLines cannot make it run forever.
                for (int i = 1; LinesCount(step) < nMinGridLines && step > span * 1e-6; i++)
                {
                    // After each 0.2 the power drops tenfold, and the cycle starts again at 1.
                    if (i % 3 == 0)
                    {
                        power /= 10;
                    }
                    step = power * mult[i % 3];
                }
                return step;
            }
            set
            {
                fGridStep = value;
                AdjustEnds();
            }
        }

        public int MinGridLines
        {
            get { return nMinGridLines; }
            set
            {
                nMinGridLines = value;
                AdjustEnds();
            }
        }

        /// <summary>
        /// The value at the left (top) end is put on the grid line outside it
        /// </summary>
        public bool AdjustLT
        {
            get { return bAdjustLT; }
            set
            {
                bAdjustLT = value;
                AdjustEnds();
            }
        }

        public bool AdjustRB
        {
            get { return bAdjustRB; }
            set
            {
                bAdjustRB = value;
                AdjustEnds();
            }
        }

        /// <summary>
        /// Moves each end that has its adjust flag set outward to a multiple of the current step.
        /// </summary>
        private void AdjustEnds()
        {
            double step = GridStep;
            // Nothing is adjusted when there is no usable step, when the ends are equal, or when
            // neither flag is set.
            if (!(step > 0) || fLT == fRB || (!bAdjustLT && !bAdjustRB))
            {
                return;
            }
            // Lets values that are already on the grid survive rounding: in doubles 0.3 / 0.1
            // comes out just under 3, and the eps keeps its floor at 3.
            const double eps = 1e-9;
            // Outward depends on the direction. Ends 1.5 and 8.3 with step 2 become 0 and 10; ends
            // 8.3 and 1.5 become 10 and 0.
            bool bGrows = fRB > fLT;
            if (bAdjustLT)
            {
                fLT = (bGrows ? Math.Floor(fLT / step + eps) : Math.Ceiling(fLT / step - eps)) * step;
            }
            if (bAdjustRB)
            {
                fRB = (bGrows ? Math.Ceiling(fRB / step - eps) : Math.Floor(fRB / step + eps)) * step;
            }
        }

        /// <summary>
        /// Number of multiples of the step between the values at both ends
        /// </summary>
        private double LinesCount(double step)
        {
            // Counts the multiples of the step in the closed range, with the same eps as
            // AdjustEnds. For 0.5 to 7.5 with step 2 it gives 3 - 1 + 1 = 3 (2, 4, 6); for 0.5 to
            // 1.5 it gives 0.
            double lo = Math.Min(fLT, fRB), hi = Math.Max(fLT, fRB);
            return Math.Floor(hi / step + 1e-9) - Math.Ceiling(lo / step - 1e-9) + 1;
        }

        /// <summary>
        /// Multiples of the step between the values at both ends, from the smaller one
        /// </summary>
        private List<double> MultiplesInRange(double step)
        {
            List<double> vals = new List<double>();
            // A step that is not positive, or one giving over maxGridValues values, yields an
            // empty list instead of a long loop.
            if (step > 0 && LinesCount(step) <= maxGridValues)
            {
                double lo = Math.Min(fLT, fRB), hi = Math.Max(fLT, fRB);
                // The loop starts from the smaller end, so the list is ascending whatever the
                // direction of the scale.
                for (double k = Math.Ceiling(lo / step - 1e-9); k <= Math.Floor(hi / step + 1e-9); k++)
                {
                    vals.Add(k * step);
                }
            }
            return vals;
        }

        private bool AtEnd(double val)
        {
            // The tolerance scales with the span; with equal ends it is zero, so only exact
            // matches count.
            double eps = 1e-9 * Math.Abs(fRB - fLT);
            return Math.Abs(val - fLT) <= eps || Math.Abs(val - fRB) <= eps;
        }

        private int ValueToCoor(double val)
        {
            return Auxi_Geometry.ValToCoor_Linear(StartCoor, EndCoor, fLT, fRB, val);
        }

        /// <summary>
        /// Coordinates of the grid values (x of a horizontal scale, y of a vertical one)
        /// </summary>
        public int[] TickCoordinates
        {
            // The end values are included here when they lie on the grid.
            get { return MultiplesInRange(GridStep).ConvertAll(ValueToCoor).ToArray(); }
        }

        public void FlipTicks()
        {
            // Only the ticks change sides; where the numbers stand and how they are placed is left
            // as it is.
            sideTicks = Auxi_Common.OppositeSide(sideTicks);
            InformComments();
        }

        /// <summary>
        /// Ticks and numbers go to the other side of the line
        /// </summary>
        public void Flip()
        {
            sideTicks = Auxi_Common.OppositeSide(sideTicks);
            // Each table is indexed by the numeric value of basisNums, so its nine entries must
            // follow the member order of TextBasis. The horizontal table swaps north and south,
            // the vertical one east and west.
            TextBasis[] mirror = dirLine == LineDir.Hor
                ? new TextBasis[] { TextBasis.SW, TextBasis.S, TextBasis.SE, TextBasis.E, TextBasis.NE, TextBasis.N, TextBasis.NW, TextBasis.W, TextBasis.Center }
                : new TextBasis[] { TextBasis.NE, TextBasis.N, TextBasis.NW, TextBasis.W, TextBasis.SW, TextBasis.S, TextBasis.SE, TextBasis.E, TextBasis.Center };
            basisNums = mirror[(int)basisNums];
            if (dirLine == LineDir.Hor)
            {
                // The shift across the line changes sign so the numbers move to the other side
                // along with the ticks.
                dyNums = -dyNums;
            }
            else
            {
                dxNums = -dxNums;
            }
            InformComments();
        }

        /// <summary>
        /// The values at both ends change places; false when the scale does not allow it
        /// </summary>
        public bool SwapEndValues()
        {
            // The two values change places as they are, with no AdjustEnds and no update of the
            // comments.
            if ((immutable & Immutable.ValuesSwap) != 0)
            {
                return false;
            }
            double f = fLT;
            fLT = fRB;
            fRB = f;
            return true;
        }

        public bool ShowEndTicks
        {
            get { return bShowEndTicks; }
            set { bShowEndTicks = value; }
        }

        public bool ShowInnerTicks
        {
            get { return bShowInnerTicks; }
            set { bShowInnerTicks = value; }
        }

        public bool ShowNumLT
        {
            get { return bShowNumLT; }
            set { bShowNumLT = value; }
        }

        public bool ShowNumInner
        {
            get { return bShowNumInner; }
            set { bShowNumInner = value; }
        }

        public bool ShowNumRB
        {
            get { return bShowNumRB; }
            set { bShowNumRB = value; }
        }

        public int SubTicksLen
        {
            get { return lenSubTicks; }
            set { lenSubTicks = value; }
        }

        /// <summary>
        /// Parts into which the subticks divide the interval between two grid values (1: no subticks)
        /// </summary>
        public int SubIntervals
        {
            get { return nSubIntervals; }
            set { nSubIntervals = value; }
        }

        public Color NumbersColor
        {
            get { return clrNums; }
            set { clrNums = value; }
        }

        public Font Font
        {
            get { return fontNums; }
            set { fontNums = value; }
        }

        /// <summary>
        /// Format of the numbers, one of Auxi_Convert.valueformats
        /// </summary>
        public string ValuesFormat
        {
            get { return strFormat; }
            set { strFormat = value; }
        }

        /// <summary>
        /// Point of each number (TextBasis) that stands at its tick shifted by RotCenterXshift,
        /// RotCenterYshift; the numbers turn around it
        /// </summary>
        public TextBasis RotationCenter
        {
            // Read-only; SetRotationCenter changes the basis and both shifts together.
            get { return basisNums; }
        }

        public int RotCenterXshift
        {
            get { return dxNums; }
            set { dxNums = value; }
        }

        public int RotCenterYshift
        {
            get { return dyNums; }
            set { dyNums = value; }
        }

        public void SetRotationCenter(TextBasis basis, int dx, int dy)
        {
            basisNums = basis;
            dxNums = dx;
            dyNums = dy;
        }

        /// <summary>
        /// Angle of the numbers in degrees, counterclockwise
        /// </summary>
        public double NumbersAngle
        {
            get { return angleNums; }
        }

        public double NumbersAngle_Radian
        {
            get { return Auxi_Convert.DegreeToRadian(angleNums); }
            // Only degrees are stored; this setter converts.
            set { angleNums = Auxi_Convert.RadianToDegree(value); }
        }

        /// <summary>
        /// Values of the numbers to show with the coordinates of their ticks
        /// </summary>
        private List<double> ShownValues()
        {
            List<double> vals = new List<double>();
            // The order is the left (top) value, then the inner grid values in ascending order,
            // then the right (bottom) value.
            if (bShowNumLT)
            {
                vals.Add(fLT);
            }
            if (bShowNumInner)
            {
                // Grid values at the ends are left out here, so an end that lies on the grid is
                // not shown twice.
                vals.AddRange(MultiplesInRange(GridStep).FindAll(v => !AtEnd(v)));
            }
            // With equal ends the right (bottom) number would repeat the left (top) one.
            if (bShowNumRB && fRB != fLT)
            {
                vals.Add(fRB);
            }
            return vals;
        }

        private Point NumberAnchor(double val)
        {
            // The number's text point sits at its tick on the line, moved by dxNums and dyNums.
            Point pt = LinePoint(ValueToCoor(val));
            return new Point(pt.X + dxNums, pt.Y + dyNums);
        }

        /// <summary>
        /// Rectangle of the line, ticks and numbers
        /// </summary>
        public override Rectangle Frame
        {
            get
            {
                // The line rectangle grows to take in the measured box of every shown number at
                // its angle and text point. Measuring needs a Graphics, so without a parent form
                // only the line rectangle is returned.
                Rectangle rc = LineRect;
                if (formParent != null)
                {
                    using (Graphics grfx = formParent.CreateGraphics())
                    {
                        foreach (double val in ShownValues())
                        {
                            rc = WithText(rc, NumberAnchor(val), grfx.MeasureString(val.ToString(strFormat), fontNums), basisNums, NumbersAngle_Radian);
                        }
                    }
                }
                return rc;
            }
        }

        /// <summary>
        /// Frame with the visible comments
        /// </summary>
        public Rectangle RectAround
        {
            get
            {
                Rectangle rc = Frame;
                foreach (CommentToRect cmnt in m_comments)
                {
                    if (cmnt.Visible)
                    {
                        // Hidden comments do not enlarge the area.
                        rc = Rectangle.Union(rc, cmnt.RectAround);
                    }
                }
                return rc;
            }
        }

        public bool Inside(Point pt)
        {
            // Hit testing uses Frame, so a point on a comment is not inside the scale.
            return Frame.Contains(pt);
        }

        /// <summary>
        /// Text of the first comment in one line, null if there are no comments
        /// </summary>
        public string Title
        {
            // Line breaks in the first comment become spaces, so the title fits on one line.
            get { return m_comments.Count > 0 ? m_comments[0].Text.Replace("\r\n", " ").Trim() : null; }
        }

        /// <summary>
        /// Hiding the scale hides its comments
        /// </summary>
        public new bool Visible
        {
            get { return base.Visible; }
            set
            {
                base.Visible = value;
                foreach (CommentToRect cmnt in m_comments)
                {
                    // A comment takes part only while the scale is both visible and visible as a
                    // member.
                    cmnt.VisibleAsMember = value && VisibleAsMember;
                }
                if (!value)
                {
                    // Hiding the scale also closes any open tuning form.
                    CloseTuningForm();
                }
            }
        }

        public new bool VisibleAsMember
        {
            get { return base.VisibleAsMember; }
            set
            {
                base.VisibleAsMember = value;
                foreach (CommentToRect cmnt in m_comments)
                {
                    cmnt.VisibleAsMember = value && Visible;
                }
            }
        }

        public Form_HorScaleParams HorParamsForm
        {
            get { return formHorParams; }
            set { formHorParams = value; }
        }

        public Form_VerScaleParams VerParamsForm
        {
            get { return formVerParams; }
            set { formVerParams = value; }
        }

        public void CloseTuningForm()
        {
            if (formHorParams != null)
            {
                formHorParams.Close();
            }
            if (formVerParams != null)
            {
                formVerParams.Close();
            }
        }

        /// <summary>
        /// New ID for the scale, new IDs for its comments
        /// </summary>
        public void ChangeIDs(long idNew)
        {
            ID = idNew;
            foreach (CommentToRect cmnt in m_comments)
            {
                // Each comment gets a fresh unique ID and points to the new ID of the scale.
                cmnt.ID = Auxi_Common.UniqueID;
                cmnt.ParentID = idNew;
            }
        }

        public void Freese()
        {
            Movable = false;
            foreach (CommentToRect cmnt in m_comments)
            {
                cmnt.Movable = false;
            }
        }

        public void Defreese()
        {
            Movable = true;
            foreach (CommentToRect cmnt in m_comments)
            {
                cmnt.Movable = true;
            }
        }

        /// <summary>
        /// Copy on the same rectangle
        /// </summary>
        public Scale Copy(Form form)
        {
            return Copy(form, rcRelated, this);
        }

        /// <summary>
        /// Copy of the scale on another rectangle, with copies of its comments
        /// </summary>
        public static Scale Copy(Form form, Rectangle rc, Scale src)
        {
            // The constructor gets only the grid value that fits the origin; CopyView then copies
            // both the step and the minimal number of lines.
            Scale scale = new Scale(form, src.fLT, src.fRB, src.gridOrigin, src.gridOrigin == GridOrigin.ByStep ? src.fGridStep : src.nMinGridLines,
                                    src.bAdjustLT, src.bAdjustRB, rc, src.dirLine, src.coefPos, src.sideTicks,
                                    new Lining(src.basisNums, src.dxNums, src.dyNums, src.angleNums));
            scale.CopyView(src);
            scale.immutable = src.immutable;
            foreach (CommentToRect cmnt in src.m_comments)
            {
                // Each comment copy keeps its coefficients, so it sits at the same relative place
                // on the new line rectangle.
                CommentToRect copy = new CommentToRect(form, scale.LineRect, cmnt.XCoefficient, cmnt.YCoefficient, cmnt.Text,
                                                       cmnt.Font, cmnt.Angle_Degree, cmnt.Color);
                copy.Visible = cmnt.Visible;
                scale.AddComment(copy);
            }
            // Set last so the copied comments already exist and take their member visibility from
            // it.
            scale.Visible = src.Visible;
            return scale;
        }

        /// <summary>
        /// Colours, font, format, lines, ticks, placement of the numbers and the grid of another
        /// scale; values, place and comments stay
        /// </summary>
        public void CopyView(Scale src)
        {
            // Only fields are copied, so AdjustEnds does not run and the end values stay as they
            // are.
            gridOrigin = src.gridOrigin;
            fGridStep = src.fGridStep;
            nMinGridLines = src.nMinGridLines;
            sideTicks = src.sideTicks;
            basisNums = src.basisNums;
            dxNums = src.dxNums;
            dyNums = src.dyNums;
            angleNums = src.angleNums;
            fontNums = src.fontNums;
            clrNums = src.clrNums;
            clrLine = src.clrLine;
            bShowLine = src.bShowLine;
            bShowEndTicks = src.bShowEndTicks;
            bShowInnerTicks = src.bShowInnerTicks;
            bShowNumLT = src.bShowNumLT;
            bShowNumInner = src.bShowNumInner;
            bShowNumRB = src.bShowNumRB;
            lenTicks = src.lenTicks;
            lenSubTicks = src.lenSubTicks;
            nSubIntervals = src.nSubIntervals;
            strFormat = src.strFormat;
            InformComments();
        }

        /// <summary>
        /// Line, ticks (end, inner, subticks), numbers and comments of the visible scale
        /// </summary>
        public void Draw(Graphics grfx)
        {
            // A scale that is hidden, or hidden as a member, draws nothing, not even its comments.
            if (!Visible || !VisibleAsMember)
            {
                return;
            }
            using (Pen pen = new Pen(clrLine))
            {
                if (bShowLine)
                {
                    grfx.DrawLine(pen, LinePoint(StartCoor), LinePoint(EndCoor));
                }
                if (bShowEndTicks)
                {
                    DrawTick(grfx, pen, StartCoor, lenTicks);
                    DrawTick(grfx, pen, EndCoor, lenTicks);
                }
                if (bShowInnerTicks)
                {
                    double step = GridStep;
                    foreach (double val in MultiplesInRange(step).FindAll(v => !AtEnd(v)))
                    {
                        DrawTick(grfx, pen, ValueToCoor(val), lenTicks);
                    }
                    // Subticks are drawn only while inner ticks are on.
                    if (nSubIntervals > 1)
                    {
                        // Subticks are multiples of step / nSubIntervals; those where k divides
                        // evenly by nSubIntervals sit on main grid values and are skipped. With
                        // step 10 and 4 parts, 2.5 gives k = 1 and is drawn, while 10 gives k = 4
                        // and is skipped.
                        List<double> subs = MultiplesInRange(step / nSubIntervals);
                        for (int i = 0; i < subs.Count; i++)
                        {
                            double k = Math.Round(subs[i] / step * nSubIntervals);
                            if (k % nSubIntervals != 0)
                            {
                                DrawTick(grfx, pen, ValueToCoor(subs[i]), lenSubTicks);
                            }
                        }
                    }
                }
            }
            // Each number is written with strFormat at its text point, turned by NumbersAngle.
            foreach (double val in ShownValues())
            {
                Auxi_Drawing.DrawText(grfx, val.ToString(strFormat), fontNums, NumbersAngle_Radian, clrNums, NumberAnchor(val), basisNums);
            }
            foreach (CommentToRect cmnt in m_comments)
            {
                cmnt.Draw(grfx);
            }
        }

        public int PositionsInMover
        {
            // The scale itself plus one place for each visible comment.
            get { return 1 + m_comments.FindAll(cmnt => cmnt.Visible).Count; }
        }

        public void IntoRegistry(RegistryKey regkey, string name)
        {
            try
            {
                // The position of each entry is what FromRegistry reads back: 46 strings, with
                // doubles in the round-trip format "R" and colours as A, R, G, B. The comment
                // count is the last entry.
                List<string> strs = new List<string> {
                    version.ToString(), ID.ToString(), ParentID.ToString(), Visible.ToString(), Movable.ToString(),
                    fLT.ToString("R"), fRB.ToString("R"), ((int)gridOrigin).ToString(), fGridStep.ToString("R"), nMinGridLines.ToString(),
                    bAdjustLT.ToString(), bAdjustRB.ToString(),
                    rcRelated.Left.ToString(), rcRelated.Top.ToString(), rcRelated.Width.ToString(), rcRelated.Height.ToString(),
                    ((int)dirLine).ToString(), coefPos.ToString("R"), ((int)sideTicks).ToString(),
                    ((int)basisNums).ToString(), dxNums.ToString(), dyNums.ToString(), angleNums.ToString("R"),
                    fontNums.Name, fontNums.SizeInPoints.ToString(), ((int)fontNums.Style).ToString(),
                    clrNums.A.ToString(), clrNums.R.ToString(), clrNums.G.ToString(), clrNums.B.ToString(),
                    clrLine.A.ToString(), clrLine.R.ToString(), clrLine.G.ToString(), clrLine.B.ToString(),
                    bShowLine.ToString(), bShowEndTicks.ToString(), bShowInnerTicks.ToString(),
                    bShowNumLT.ToString(), bShowNumInner.ToString(), bShowNumRB.ToString(),
                    lenTicks.ToString(), lenSubTicks.ToString(), nSubIntervals.ToString(), strFormat,
                    ((int)immutable).ToString(), m_comments.Count.ToString() };
                regkey.SetValue(name, strs.ToArray(), RegistryValueKind.MultiString);
                for (int i = 0; i < m_comments.Count; i++)
                {
                    // Each comment is stored as its own value, named after the scale with "_Cm_"
                    // and its index.
                    m_comments[i].IntoRegistry(regkey, name + "_Cm_" + i.ToString());
                }
            }
            catch
            {
            }
        }

        public static Scale FromRegistry(Form form, RegistryKey regkey, string name)
        {
            try
            {
                string[] strs = (string[])regkey.GetValue(name);
                // A missing value, a wrong count or another version gives null.
                if (strs == null || strs.Length != 46 || Convert.ToInt32(strs[0]) != 608)
                {
                    return null;
                }
                GridOrigin origin = (GridOrigin)Convert.ToInt32(strs[7]);
                Scale scale = new Scale(form, Convert.ToDouble(strs[5]), Convert.ToDouble(strs[6]), origin,
                                        origin == GridOrigin.ByStep ? Convert.ToDouble(strs[8]) : Convert.ToDouble(strs[9]),
                                        Convert.ToBoolean(strs[10]), Convert.ToBoolean(strs[11]), Auxi_Convert.ToRectangle(strs, 12),
                                        (LineDir)Convert.ToInt32(strs[16]), Convert.ToDouble(strs[17]), (Side)Convert.ToInt32(strs[18]),
                                        new Lining((TextBasis)Convert.ToInt32(strs[19]), Convert.ToInt32(strs[20]), Convert.ToInt32(strs[21]),
                                                   Convert.ToDouble(strs[22])));
                scale.ID = Convert.ToInt64(strs[1]);
                scale.ParentID = Convert.ToInt64(strs[2]);
                scale.Movable = Convert.ToBoolean(strs[4]);
                // The constructor set only one of the two grid values, so both are restored here.
                scale.fGridStep = Convert.ToDouble(strs[8]);
                scale.nMinGridLines = Convert.ToInt32(strs[9]);
                scale.fontNums = Auxi_Convert.ToFont(strs, 23);
                scale.clrNums = Auxi_Convert.ToColor(strs, 26);
                scale.clrLine = Auxi_Convert.ToColor(strs, 30);
                scale.bShowLine = Convert.ToBoolean(strs[34]);
                scale.bShowEndTicks = Convert.ToBoolean(strs[35]);
                scale.bShowInnerTicks = Convert.ToBoolean(strs[36]);
                scale.bShowNumLT = Convert.ToBoolean(strs[37]);
                scale.bShowNumInner = Convert.ToBoolean(strs[38]);
                scale.bShowNumRB = Convert.ToBoolean(strs[39]);
                scale.lenTicks = Convert.ToInt32(strs[40]);
                scale.lenSubTicks = Convert.ToInt32(strs[41]);
                scale.nSubIntervals = Convert.ToInt32(strs[42]);
                scale.strFormat = strs[43];
                scale.immutable = (Immutable)Convert.ToInt32(strs[44]);
                for (int i = 0, count = Convert.ToInt32(strs[45]); i < count; i++)
                {
                    CommentToRect cmnt = CommentToRect.FromRegistry(form, regkey, name + "_Cm_" + i.ToString());
                    // A comment whose stored ParentID differs from the scale's ID is dropped.
                    if (cmnt != null && cmnt.ParentID == scale.ID)
                    {
                        scale.AddComment(cmnt);
                    }
                }
                // Set after the comments are added so that their member visibility follows the
                // scale.
                scale.Visible = Convert.ToBoolean(strs[3]);
                return scale;
            }
            catch
            {
                // Any failure in reading or converting gives null rather than a half-built scale.
                return null;
            }
        }

        public void IntoFile(BinaryWriter bw)
        {
            // Each field is written in exactly the order FromFile reads it; unlike IntoRegistry,
            // exceptions are not caught here.
            bw.Write(version);
            bw.Write(ID);
            bw.Write(ParentID);
            bw.Write(Visible);
            bw.Write(Movable);
            bw.Write(fLT);
            bw.Write(fRB);
            bw.Write((int)gridOrigin);
            bw.Write(fGridStep);
            bw.Write(nMinGridLines);
            bw.Write(bAdjustLT);
            bw.Write(bAdjustRB);
            Auxi_IO.Write_Rectangle(bw, rcRelated);
            bw.Write((int)dirLine);
            bw.Write(coefPos);
            bw.Write((int)sideTicks);
            bw.Write((int)basisNums);
            bw.Write(dxNums);
            bw.Write(dyNums);
            bw.Write(angleNums);
            Auxi_IO.Write_Font(bw, fontNums);
            Auxi_IO.Write_Color(bw, clrNums);
            Auxi_IO.Write_Color(bw, clrLine);
            foreach (bool b in new bool[] { bShowLine, bShowEndTicks, bShowInnerTicks, bShowNumLT, bShowNumInner, bShowNumRB })
            {
                bw.Write(b);
            }
            bw.Write(lenTicks);
            bw.Write(lenSubTicks);
            bw.Write(nSubIntervals);
            bw.Write(strFormat);
            bw.Write((int)immutable);
            bw.Write(m_comments.Count);
            foreach (CommentToRect cmnt in m_comments)
            {
                cmnt.IntoFile(bw);
            }
        }

        /// <summary>
        /// Reads what IntoFile wrote; null for another version
        /// </summary>
        public static Scale FromFile(Form form, BinaryReader br)
        {
            // The version has been read by now, so on null the stream stands four bytes further
            // on.
            if (br.ReadInt32() != 608)
            {
                return null;
            }
            long id = br.ReadInt64();
            long idParent = br.ReadInt64();
            bool bVisible = br.ReadBoolean();
            bool bMovable = br.ReadBoolean();
            double valLT = br.ReadDouble();
            double valRB = br.ReadDouble();
            GridOrigin origin = (GridOrigin)br.ReadInt32();
            double step = br.ReadDouble();
            int minLines = br.ReadInt32();
            bool adjustLT = br.ReadBoolean();
            bool adjustRB = br.ReadBoolean();
            Rectangle rc = Auxi_IO.Read_Rectangle(br);
            LineDir dir = (LineDir)br.ReadInt32();
            double coef = br.ReadDouble();
            Side side = (Side)br.ReadInt32();
            // arguments are read from left to right, in the order of IntoFile
            Lining lining = new Lining((TextBasis)br.ReadInt32(), br.ReadInt32(), br.ReadInt32(), br.ReadDouble());
            // The ends were already adjusted when they were saved, so the AdjustEnds run in the
            // constructor normally leaves them where they are.
            Scale scale = new Scale(form, valLT, valRB, origin, origin == GridOrigin.ByStep ? step : minLines, adjustLT, adjustRB,
                                    rc, dir, coef, side, lining);
            scale.ID = id;
            scale.ParentID = idParent;
            scale.Movable = bMovable;
            // As in FromRegistry, the grid value the constructor did not take is restored.
            scale.fGridStep = step;
            scale.nMinGridLines = minLines;
            scale.fontNums = Auxi_IO.Read_Font(br);
            scale.clrNums = Auxi_IO.Read_Color(br);
            scale.clrLine = Auxi_IO.Read_Color(br);
            scale.bShowLine = br.ReadBoolean();
            scale.bShowEndTicks = br.ReadBoolean();
            scale.bShowInnerTicks = br.ReadBoolean();
            scale.bShowNumLT = br.ReadBoolean();
            scale.bShowNumInner = br.ReadBoolean();
            scale.bShowNumRB = br.ReadBoolean();
            scale.lenTicks = br.ReadInt32();
            scale.lenSubTicks = br.ReadInt32();
            scale.nSubIntervals = br.ReadInt32();
            scale.strFormat = br.ReadString();
            scale.immutable = (Immutable)br.ReadInt32();
            for (int i = 0, count = br.ReadInt32(); i < count; i++)
            {
                // Every comment is read, even one that is then dropped, so the stream stays in
                // step with what IntoFile wrote.
                CommentToRect cmnt = CommentToRect.FromFile(form, br);
                if (cmnt != null && cmnt.ParentID == scale.ID)
                {
                    scale.AddComment(cmnt);
                }
            }
            scale.Visible = bVisible;
            return scale;
        }
    }
}
