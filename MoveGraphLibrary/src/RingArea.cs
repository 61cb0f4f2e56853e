using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// One ring of a RingSet: a pie of values between an inner and an outer radius, drawn clockwise
    /// from its start angle, with a comment to each sector.
    /// </summary>
    public class RingArea
    {
        Point ptCenter;
        int rInner, rOuter;
        double[] vals;
        List<Color> clrs = new List<Color>();
        double angleStart = Math.PI / 2;
        double[] sweepRadian;
        bool bEasyToReadOnRotation = true;
        bool bFixedSectorTextsAngles = true;
        string formatValues = "F0", formatPercents = "F0";
        List<CommentToRingSector> m_sectorcomments = new List<CommentToRingSector>();

        /// <summary>
        /// The sector colours are the predefined ones from number iFirstColor on
        /// </summary>
        public RingArea(Form form, Point pt, int radiusIn, int radiusOut, double[] fVals, int iFirstColor)
        {
            ptCenter = pt;
            rInner = radiusIn;
            rOuter = radiusOut;
            vals = fVals;
            sweepRadian = new double[vals.Length];
            double sum = Auxi_Common.SumArray(vals, false);
            for (int i = 0; i < vals.Length; i++)
            {
                clrs.Add(Auxi_Colours.ColorPredefined(iFirstColor + i));
                // clockwise drawing: negative sweeps
                sweepRadian[i] = -2 * Math.PI * vals[i] / sum;
            }
            for (int i = 0; i < vals.Length; i++)
            {
                // each text starts in the middle of its sector, halfway between the borders
                m_sectorcomments.Add(new CommentToRingSector(form, this, i, sweepRadian[i] / 2, 0.5, null, form.Font, 0, form.ForeColor));
            }
        }

        public Point Center { get { return ptCenter; } }
        public int InnerRadius { get { return rInner; } }
        public int OuterRadius { get { return rOuter; } }
        public double[] Values { get { return vals; } }
        public int Sectors { get { return vals.Length; } }

        public double[] Percents
        {
            get
            {
                double sum = Auxi_Common.SumArray(vals, false);
                double[] pers = new double[vals.Length];
                for (int i = 0; i < vals.Length; i++)
                {
                    pers[i] = vals[i] * 100 / sum;
                }
                return pers;
            }
        }

        public List<Color> Colors { get { return clrs; } }

        public void ChangeColor(int i, Color clr)
        {
            if (0 <= i && i < clrs.Count)
            {
                clrs[i] = clr;
            }
        }

        /// <summary>
        /// Moves the colour of sector iFrom to sector iTo, the colours between them shift by one;
        /// the colours of the sector texts move in the same way, so each stays with its sector colour
        /// </summary>
        public bool MoveSectorColors(int iFrom, int iTo)
        {
            if (0 <= iFrom && iFrom < clrs.Count && 0 <= iTo && iTo < clrs.Count && iFrom != iTo)
            {
                Color clr = clrs[iFrom];
                clrs.RemoveAt(iFrom);
                clrs.Insert(iTo, clr);
                Color clrText = m_sectorcomments[iFrom].Color;
                int dI = (iFrom < iTo ? 1 : -1);
                for (int i = iFrom; i != iTo; i += dI)
                {
                    m_sectorcomments[i].Color = m_sectorcomments[i + dI].Color;
                }
                m_sectorcomments[iTo].Color = clrText;
                return true;
            }
            return false;
        }

        public List<CommentToRingSector> Comments { get { return m_sectorcomments; } }

        public string ValuesFormat
        {
            get { return formatValues; }
            set
            {
                formatValues = value;
                foreach (CommentToRingSector cmnt in m_sectorcomments)
                {
                    cmnt.ChangeCombinedText();
                }
            }
        }

        public string PercentsFormat
        {
            get { return formatPercents; }
            set
            {
                formatPercents = value;
                foreach (CommentToRingSector cmnt in m_sectorcomments)
                {
                    cmnt.ChangeCombinedText();
                }
            }
        }

        /// <summary>
        /// if the sector texts keep their angles when the ring turns
        /// </summary>
        public bool FixedSectorTextsAngles
        {
            get { return bFixedSectorTextsAngles; }
            set { bFixedSectorTextsAngles = value; }
        }

        /// <summary>
        /// if the sector texts turned with the ring are put into an angle that is easy to read
        /// </summary>
        public bool EasyToReadOnRotation
        {
            get { return bEasyToReadOnRotation; }
            set
            {
                bEasyToReadOnRotation = value;
                EasyToReadAngles();
            }
        }

        void EasyToReadAngles()
        {
            if (bEasyToReadOnRotation)
            {
                foreach (CommentToRingSector cmnt in m_sectorcomments)
                {
                    cmnt.Angle = Auxi_Common.EasyToReadRadian(cmnt.Angle);
                }
            }
        }

        public double SectorStartAngle(int iSector)
        {
            double res = angleStart;
            for (int i = 0; i < iSector && i < vals.Length; i++)
            {
                res += sweepRadian[i];
            }
            return res;
        }

        /// <summary>
        /// Point at the angle from the centre; its distance is given by the coefficient between the
        /// inner and outer radii
        /// </summary>
        public Point PointByCoefficient(double angle, double coef)
        {
            return Auxi_Geometry.PointToPoint(ptCenter, angle, Auxi_Geometry.CoorByCoefficient(rInner, rOuter, coef));
        }

        /// <summary>
        /// New centre and radii; the sector texts follow
        /// </summary>
        public void NewParams(Point pt, int radiusIn, int radiusOut)
        {
            ptCenter = pt;
            rInner = radiusIn;
            rOuter = radiusOut;
            foreach (CommentToRingSector cmnt in m_sectorcomments)
            {
                cmnt.RingChanged();
            }
        }

        /// <summary>
        /// Turns the ring by the angle (radians, counterclockwise); the sector texts go with their
        /// sectors and, unless their angles are fixed, turn by the same angle
        /// </summary>
        public void Rotate(double dAngle)
        {
            angleStart = Auxi_Common.LimitedRadian(angleStart + dAngle);
            foreach (CommentToRingSector cmnt in m_sectorcomments)
            {
                cmnt.RingChanged();
                if (!bFixedSectorTextsAngles)
                {
                    cmnt.Angle = Auxi_Common.LimitedRadian(cmnt.Angle + dAngle);
                }
            }
            if (!bFixedSectorTextsAngles)
            {
                EasyToReadAngles();
            }
        }

        public void Draw(Graphics grfx, bool bBorders, Color clrBorder)
        {
            Rectangle rcOut = new Rectangle(ptCenter.X - rOuter, ptCenter.Y - rOuter, 2 * rOuter, 2 * rOuter);
            Rectangle rcIn = new Rectangle(ptCenter.X - rInner, ptCenter.Y - rInner, 2 * rInner, 2 * rInner);
            // angles are counterclockwise in radians, GDI+ wants degrees clockwise
            float start = -(float)Auxi_Convert.RadianToDegree(angleStart);
            using (Pen pen = new Pen(clrBorder))
            {
                for (int i = 0; i < vals.Length; i++)
                {
                    float sweep = -(float)Auxi_Convert.RadianToDegree(sweepRadian[i]);
                    using (GraphicsPath path = new GraphicsPath())
                    using (SolidBrush brush = new SolidBrush(clrs[i]))
                    {
                        path.AddArc(rcOut, start, sweep);
                        path.AddArc(rcIn, start + sweep, -sweep);
                        path.CloseFigure();
                        grfx.FillPath(brush, path);
                        if (bBorders)
                        {
                            grfx.DrawPath(pen, path);
                        }
                    }
                    start += sweep;
                }
            }
        }

        public void DrawSectorComments(Graphics grfx)
        {
            foreach (CommentToRingSector cmnt in m_sectorcomments)
            {
                cmnt.Draw(grfx);
            }
        }
    }
}
