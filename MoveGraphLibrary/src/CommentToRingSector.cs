using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Movable text of one sector of a ring (RingArea): its own text followed by the sector's value
    /// and percent. Its place is kept as an angle from the sector start and a coefficient between
    /// the inner (0) and outer (1) borders of the ring, so it follows the sector when the ring
    /// moves, turns or changes its radii.
    /// </summary>
    public class CommentToRingSector : TextMR
    {
        RingArea ringParent;
        int iSector;
        double angleToSectorStart;
        double coef;
        string m_puretext;

        public CommentToRingSector(Form form, RingArea ring, int iSeg, double angleToSeg, double coefAcross,
                                   string txt, Font fnt, double angleDegree, Color clr)
            : base(form, ring.PointByCoefficient(ring.SectorStartAngle(iSeg) + angleToSeg, coefAcross), CheckedText(txt), fnt, angleDegree, clr)
        {
            ringParent = ring;
            iSector = iSeg;
            angleToSectorStart = angleToSeg;
            coef = coefAcross;
            m_puretext = CheckedText(txt);
            ChangeCombinedText();
        }

        private static string CheckedText(string txt)
        {
            return string.IsNullOrEmpty(txt) ? "Undefined" : txt;
        }

        /// <summary>
        /// Text of the comment without the value and percent; empty text is refused
        /// </summary>
        public string PureText
        {
            get { return m_puretext; }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    m_puretext = value;
                    ChangeCombinedText();
                }
            }
        }

        /// <summary>
        /// Rebuilds the shown text from the pure text, the sector's value and its percent in the
        /// formats of the ring
        /// </summary>
        public void ChangeCombinedText()
        {
            Text = m_puretext + "\n" + ringParent.Values[iSector].ToString(ringParent.ValuesFormat) +
                   " (" + ringParent.Percents[iSector].ToString(ringParent.PercentsFormat) + "%)";
        }

        /// <summary>
        /// Puts the comment back to its place in the sector after the ring has moved, turned or
        /// changed its radii
        /// </summary>
        public void RingChanged()
        {
            Location = ringParent.PointByCoefficient(ringParent.SectorStartAngle(iSector) + angleToSectorStart, coef);
        }

        public override void Move(int dx, int dy)
        {
            base.Move(dx, dy);
            Point ptC = ringParent.Center;
            coef = Auxi_Geometry.CoefficientByCoor(ringParent.InnerRadius, ringParent.OuterRadius,
                                                   Convert.ToInt32(Auxi_Geometry.Distance(ptC, Location)));
            // screen y goes down, so the angle counted counterclockwise takes -dy
            angleToSectorStart = Auxi_Common.LimitedRadian(-Math.Atan2(Location.Y - ptC.Y, Location.X - ptC.X) -
                                                          ringParent.SectorStartAngle(iSector));
        }

        public sealed override bool ShowCover
        {
            get { return false; }
        }
    }
}
