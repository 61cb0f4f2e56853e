using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Bar chart: sets of values shown as bars over a main area (Underlayer). The area is divided
    /// into equal segments along its text scale, one for each value of a set; in each segment the
    /// bars of all sets stand side by side, set i in colour i. A bar goes from the base level to
    /// its value by the numeric scale, whose range always holds the values and the base level.
    /// The empty start part and the coloured part are shares of a segment: the bars begin after
    /// the empty part and fill the coloured one. The chart moves by its area and resizes by its
    /// borders and corners; its scales and comments move on their own.
    /// </summary>
    public class BarChart : GraphicalObject
    {
        Form formParent;
        double[,] m_values;
        double fBase = 0.0;
        double coefEmpty = 0.2, coefColored = 0.6;
        List<Color> clrs = new List<Color>();
        Underlayer m_underlayer;
        Scale scaleNum;
        TextScale scaleText;
        List<CommentToRect> m_comments = new List<CommentToRect>();
        Immutable immutable = Immutable.None;
        Form_BarChartParams formParams;

        /// <summary>
        /// Values: one row for each set; the text scale names the columns 1, 2, ...
        /// </summary>
        public BarChart(Form form, Rectangle rc, double[,] values)
        {
            formParent = form;
            m_values = values;
            m_underlayer = new Underlayer(rc);
            for (int i = 0; i < Sets; i++)
            {
                clrs.Add(Auxi_Colours.ColorPredefined(i));
            }
            scaleNum = new Scale(form, 1, 0, GridOrigin.ByMinLines, 4, true, true, rc, LineDir.Ver, 0.0, Side.W,
                                 new Lining(TextBasis.E, -8, 0, 0));
            scaleNum.ParentID = ID;
            ScaleToValues();
            string[] texts = new string[values.GetLength(1)];
            for (int j = 0; j < texts.Length; j++)
            {
                texts[j] = (j + 1).ToString();
            }
            scaleText = new TextScale(form, rc, LineDir.Hor, texts);
            scaleText.ParentID = ID;
        }

        public int Sets
        {
            get { return m_values.GetLength(0); }
        }

        public Underlayer Underlayer
        {
            get { return m_underlayer; }
        }

        public Scale NumScale
        {
            get { return scaleNum; }
        }

        /// <summary>
        /// Colours of the sets in their order; there are never fewer colours than sets
        /// </summary>
        public List<Color> Colors
        {
            get { return clrs; }
        }

        public void ChangeColor(int i, Color clr)
        {
            if (0 <= i && i < clrs.Count)
            {
                clrs[i] = clr;
            }
        }

        /// <summary>
        /// Colour iFrom takes the place iTo, the colours between them shift by one place
        /// </summary>
        public bool MoveColor(int iFrom, int iTo)
        {
            if (0 <= iFrom && iFrom < clrs.Count && 0 <= iTo && iTo < clrs.Count && iFrom != iTo)
            {
                Color clr = clrs[iFrom];
                clrs.RemoveAt(iFrom);
                clrs.Insert(iTo, clr);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Level from which the bars go up or down; the numeric scale takes it in
        /// </summary>
        public double BaseLevel
        {
            get { return fBase; }
            set
            {
                fBase = value;
                ScaleToValues();
            }
        }

        /// <summary>
        /// The numeric scale goes from the largest (top) to the smallest (bottom) of the values
        /// and the base level, its ends on the grid
        /// </summary>
        private void ScaleToValues()
        {
            double min = fBase, max = fBase;
            foreach (double val in m_values)
            {
                min = Math.Min(min, val);
                max = Math.Max(max, val);
            }
            scaleNum.Grid(max, min, scaleNum.GridOrigin,
                          scaleNum.GridOrigin == GridOrigin.ByStep ? scaleNum.GridStep : scaleNum.MinGridLines);
        }

        /// <summary>
        /// Share of a segment before its bars
        /// </summary>
        public double EmptyStartPart
        {
            get { return coefEmpty; }
        }

        /// <summary>
        /// Share of a segment that its bars fill
        /// </summary>
        public double ColoredPart
        {
            get { return coefColored; }
        }

        /// <summary>
        /// Both parts at once; they are taken only when the coloured part is not empty and both
        /// stay inside the segment
        /// </summary>
        public bool FillCoefficients(double empty, double colored)
        {
            if (empty >= 0 && colored > 0 && empty + colored <= 1)
            {
                coefEmpty = empty;
                coefColored = colored;
                return true;
            }
            return false;
        }

        public bool ShowNumScale
        {
            get { return scaleNum.Visible; }
            set { scaleNum.Visible = value; }
        }

        public bool ShowTextScale
        {
            get { return scaleText.Visible; }
            set { scaleText.Visible = value; }
        }

        public List<CommentToRect> Comments
        {
            get { return m_comments; }
        }

        public void AddComment(double xcoef, double ycoef, string txt, Font fnt, double ang_Deg, Color clr)
        {
            CommentToRect ctr = new CommentToRect(formParent, m_underlayer.Area, xcoef, ycoef, txt, fnt, ang_Deg, clr);
            ctr.ParentID = ID;
            m_comments.Add(ctr);
        }

        public bool RemoveComment(int iCmnt)
        {
            if (0 <= iCmnt && iCmnt < m_comments.Count)
            {
                m_comments.RemoveAt(iCmnt);
                return true;
            }
            return false;
        }

        public Immutable ImmutableParams
        {
            get { return immutable; }
            set { immutable = value; }
        }

        public Form_BarChartParams ParamsForm
        {
            get { return formParams; }
            set { formParams = value; }
        }

        /// <summary>
        /// Rectangle of bar iSet in segment j
        /// </summary>
        private Rectangle BarRect(int iSet, int j)
        {
            Rectangle rc = m_underlayer.Area;
            double wSegment = (double)rc.Width / m_values.GetLength(1);
            double start = rc.Left + wSegment * (j + coefEmpty);
            double wBar = wSegment * coefColored / Sets;
            int left = Convert.ToInt32(start + wBar * iSet),
                right = Convert.ToInt32(start + wBar * (iSet + 1));
            int yBase = Auxi_Geometry.ValToCoor_Linear(rc.Top, rc.Bottom, scaleNum.ValueLT, scaleNum.ValueRB, fBase),
                yVal = Auxi_Geometry.ValToCoor_Linear(rc.Top, rc.Bottom, scaleNum.ValueLT, scaleNum.ValueRB, m_values[iSet, j]);
            return Rectangle.FromLTRB(left, Math.Min(yBase, yVal), right, Math.Max(yBase, yVal));
        }

        /// <summary>
        /// Area with its grids (vertical lines between the segments, horizontal ones at the
        /// numbers), bars, comments and the shown scales
        /// </summary>
        public void Draw(Graphics grfx)
        {
            if (!Visible)
            {
                return;
            }
            Rectangle rc = m_underlayer.Area;
            int nSegments = m_values.GetLength(1);
            int[] cx = new int[nSegments - 1];
            for (int j = 1; j < nSegments; j++)
            {
                cx[j - 1] = rc.Left + rc.Width * j / nSegments;
            }
            m_underlayer.Draw(grfx, cx, scaleNum.TickCoordinates);
            for (int i = 0; i < Sets; i++)
            {
                using (SolidBrush brush = new SolidBrush(clrs[i]))
                {
                    for (int j = 0; j < nSegments; j++)
                    {
                        grfx.FillRectangle(brush, BarRect(i, j));
                    }
                }
            }
            for (int i = m_comments.Count - 1; i >= 0; i--)
            {
                m_comments[i].Draw(grfx);
            }
            scaleNum.Draw(grfx);
            scaleText.Draw(grfx);
        }

        /// <summary>
        /// The visible comments, then the chart, then its visible scales: a scale is caught where
        /// it goes out of the area, the borders of the area resize the chart
        /// </summary>
        public void IntoMover(Mover mover, int iPos)
        {
            if (iPos < 0 || mover.Count < iPos)
            {
                return;
            }
            if (scaleText.Visible)
            {
                scaleText.IntoMover(mover, iPos);
            }
            if (scaleNum.Visible)
            {
                scaleNum.IntoMover(mover, iPos);
            }
            mover.Insert(iPos, this);
            foreach (CommentToRect ctr in m_comments)
            {
                if (ctr.Visible)
                {
                    mover.Insert(iPos, ctr);
                }
            }
        }

        /// <summary>
        /// Nodes 0 to 7 (corners and borders) resize the area, node 8 moves it
        /// </summary>
        public override void DefineCover()
        {
            cover = new Cover(m_underlayer.Area, Resizing.Any);
        }

        public override void Move(int dx, int dy)
        {
            m_underlayer.Move(dx, dy);
            InformRelatedElements();
        }

        public override bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons catcher)
        {
            if (catcher != MouseButtons.Left)
            {
                return false;
            }
            if (i == 8)
            {
                Move(dx, dy);
                return true;
            }
            Rectangle rc = m_underlayer.Area;
            m_underlayer.Area = Cover.ResizedRectangle(rc, Resizing.Any, i, dx, dy, new Size(Underlayer.MinSize, Underlayer.MinSize),
                                                       new Size(int.MaxValue, int.MaxValue));
            InformRelatedElements();
            return m_underlayer.Area != rc;
        }

        private void InformRelatedElements()
        {
            Rectangle rc = m_underlayer.Area;
            scaleNum.RelatedRect = rc;
            scaleText.RelatedRect = rc;
            foreach (CommentToRect ctr in m_comments)
            {
                ctr.ParentRect = rc;
            }
        }
    }
}
