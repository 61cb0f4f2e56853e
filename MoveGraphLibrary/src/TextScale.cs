using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Scale of texts along one side of a rectangle, on the line of a LineScale (it starts on the
    /// bottom side of the rectangle for a horizontal scale, on the left side for a vertical one):
    /// the line is divided into equal segments, one for each text, with ticks at their ends. The
    /// basis point of each text (TextsBasis) stands at the middle of its segment shifted by
    /// TextsBasisXshift, TextsBasisYshift, and the texts turn around it.
    /// </summary>
    public class TextScale : LineScale
    {
        string[] m_texts;
        TextBasis basisTexts;
        int dxTexts, dyTexts;
        double angleTexts;      // degrees
        Font fontTexts;
        Color clrTexts = Color.Black;
        bool bShowTicks = true, bShowTexts = true;
        Form_TextScaleParams formParams;

        /// <summary>
        /// Ticks go out of the rectangle (down or to the left), the texts beyond them
        /// </summary>
        public TextScale(Form form, Rectangle rc, LineDir dir, string[] texts)
            : base(form, rc, dir)
        {
            fontTexts = form.Font;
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
        /// Ticks go to the other side: N or S for a horizontal line, WN or E for a vertical one
        /// </summary>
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

        /// <summary>
        /// Coordinate along the line at the share of its length
        /// </summary>
        private int CoorAt(double share)
        {
            return StartCoor + Convert.ToInt32((EndCoor - StartCoor) * share);
        }

        private Point TextAnchor(int i)
        {
            Point pt = LinePoint(CoorAt((i + 0.5) / m_texts.Length));
            return new Point(pt.X + dxTexts, pt.Y + dyTexts);
        }

        /// <summary>
        /// Rectangle of the line, ticks and texts
        /// </summary>
        public override Rectangle Frame
        {
            get
            {
                Rectangle rc = LineRect;
                if (bShowTexts)
                {
                    for (int i = 0; i < m_texts.Length; i++)
                    {
                        rc = WithText(rc, TextAnchor(i), Auxi_Geometry.MeasureString(formParent, m_texts[i], fontTexts), basisTexts, TextsAngle_Radian);
                    }
                }
                return rc;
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
                    grfx.DrawLine(pen, LinePoint(StartCoor), LinePoint(EndCoor));
                }
                if (bShowTicks)
                {
                    for (int i = 0; i <= m_texts.Length; i++)
                    {
                        DrawTick(grfx, pen, CoorAt((double)i / m_texts.Length), lenTicks);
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
    }
}
