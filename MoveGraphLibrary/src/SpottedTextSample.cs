using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Sample of a text placed by one of its points (TextBasis) at the anchor and turned around
    /// it. Its nodes are the basis points in the order of TextBasis, then the text itself: the
    /// left button moves the sample, the right one turns it.
    /// </summary>
    public class SpottedTextSample : GraphicalObject
    {
        // basis points of a text, the nodes ahead of the text itself
        const int nBasis = (int)TextBasis.Center + 1;

        Point ptAnchor;
        TextBasis basis;
        string m_text;
        Font m_font;
        double m_angle;     // radians
        Color m_color;
        SizeF sizeText;

        public SpottedTextSample(Form form, Point pt, TextBasis tb, string txt, Font fnt, double angleDegree, Color clr)
        {
            ptAnchor = pt;
            basis = tb;
            m_text = txt;
            m_font = fnt;
            m_angle = Auxi_Convert.DegreeToRadian(angleDegree);
            m_color = clr;
            sizeText = Auxi_Geometry.MeasureString(form, txt, fnt);
        }

        public Point AnchorPoint
        {
            get { return ptAnchor; }
        }

        /// <summary>
        /// Point of the text at the anchor; the anchor goes to the new point, the text stays
        /// </summary>
        public TextBasis TextBasis
        {
            get { return basis; }
            set
            {
                ptAnchor = Point.Round(Auxi_Geometry.TextPoint(ptAnchor, sizeText, basis, m_angle, value));
                basis = value;
            }
        }

        /// <summary>
        /// Angle in radians, counterclockwise
        /// </summary>
        public double Angle
        {
            get { return m_angle; }
        }

        public double Angle_Degree
        {
            get { return Auxi_Convert.RadianToDegree(m_angle); }
        }

        public void Relocate(Point pt, TextBasis tb, double angleDegree)
        {
            ptAnchor = pt;
            basis = tb;
            m_angle = Auxi_Convert.DegreeToRadian(angleDegree);
        }

        public void Draw(Graphics grfx)
        {
            Auxi_Drawing.DrawText(grfx, m_text, m_font, m_angle, m_color, ptAnchor, basis);
            for (int i = 0; i < nBasis; i++)
            {
                PointF pt = Auxi_Geometry.TextPoint(ptAnchor, sizeText, basis, m_angle, (TextBasis)i);
                grfx.FillEllipse(i == (int)basis ? Brushes.Red : Brushes.DarkGray, pt.X - 2, pt.Y - 2, 4, 4);
            }
        }

        /// <summary>
        /// Nodes 0 to 8: small circles on the basis points in the order of TextBasis; node 9: the text
        /// </summary>
        public override void DefineCover()
        {
            CoverNode[] nodes = new CoverNode[nBasis + 1];
            for (int i = 0; i < nBasis; i++)
            {
                nodes[i] = new CoverNode(i, Auxi_Geometry.TextPoint(ptAnchor, sizeText, basis, m_angle, (TextBasis)i), 3, Cursors.Hand);
            }
            nodes[nBasis] = new CoverNode(nBasis, Auxi_Geometry.TextCorners(ptAnchor, sizeText, basis, m_angle), Cursors.SizeAll);
            cover = new Cover(nodes);
        }

        public override void Move(int dx, int dy)
        {
            ptAnchor.X += dx;
            ptAnchor.Y += dy;
        }

        /// <summary>
        /// Left button moves the sample, right button turns it around the anchor
        /// </summary>
        public override bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons catcher)
        {
            if (catcher == MouseButtons.Left)
            {
                Move(dx, dy);
                return true;
            }
            if (catcher == MouseButtons.Right)
            {
                m_angle += Auxi_Geometry.TurnAngle(ptAnchor, ptM, dx, dy);
                return true;
            }
            return false;
        }
    }
}
