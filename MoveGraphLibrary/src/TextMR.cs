using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Movable and rotatable text. Location is the centre of the text; the angle is counted
    /// counterclockwise in degrees. The left button moves the text, the right one turns it around
    /// its centre.
    /// </summary>
    public class TextMR : GraphicalObject
    {
        Form formParent;
        Point ptCenter;
        string m_text;
        Font m_font;
        double m_angle;         // degrees
        Color m_color;
        SizeF sizeText;

        public TextMR(Form form, Point pt, string txt, Font fnt, double angleDegree, Color clr)
        {
            formParent = form;
            ptCenter = pt;
            m_text = txt;
            m_font = fnt;
            m_angle = angleDegree;
            m_color = clr;
            MeasureText();
        }

        private void MeasureText()
        {
            sizeText = Auxi_Geometry.MeasureString(formParent, m_text, m_font);
        }

        public Point Location
        {
            get { return ptCenter; }
            set { ptCenter = value; }
        }

        public string Text
        {
            get { return m_text; }
            set { m_text = value; MeasureText(); }
        }

        public Font Font
        {
            get { return m_font; }
            set { m_font = value; MeasureText(); }
        }

        public Color Color
        {
            get { return m_color; }
            set { m_color = value; }
        }

        public double Angle_Degree
        {
            get { return m_angle; }
            set { m_angle = value; }
        }

        public double Angle
        {
            get { return Auxi_Convert.DegreeToRadian(m_angle); }
            set { m_angle = Auxi_Convert.RadianToDegree(value); }
        }

        /// <summary>
        /// Corners of the turned rectangle of the text
        /// </summary>
        public PointF[] Frame
        {
            get { return Auxi_Geometry.TextCorners(ptCenter, sizeText, TextBasis.Center, Angle); }
        }

        /// <summary>
        /// Rectangle around the turned text
        /// </summary>
        public Rectangle RectAround
        {
            get
            {
                PointF[] pts = Frame;
                float left = pts[0].X, right = pts[0].X, top = pts[0].Y, bottom = pts[0].Y;
                foreach (PointF pt in pts)
                {
                    left = Math.Min(left, pt.X); right = Math.Max(right, pt.X);
                    top = Math.Min(top, pt.Y); bottom = Math.Max(bottom, pt.Y);
                }
                return Rectangle.FromLTRB((int)Math.Floor(left), (int)Math.Floor(top), (int)Math.Ceiling(right), (int)Math.Ceiling(bottom));
            }
        }

        /// <summary>
        /// Number of places that the text takes in a mover
        /// </summary>
        public int PositionsInMover
        {
            get { return 1; }
        }

        public void Draw(Graphics grfx)
        {
            if (!Visible || !VisibleAsMember)
            {
                return;
            }
            System.Drawing.Drawing2D.GraphicsState state = grfx.Save();
            grfx.TranslateTransform(ptCenter.X, ptCenter.Y);
            grfx.RotateTransform(-(float)m_angle);
            using (SolidBrush brush = new SolidBrush(m_color))
            {
                grfx.DrawString(m_text, m_font, brush, -sizeText.Width / 2, -sizeText.Height / 2);
            }
            grfx.Restore(state);
        }

        public override void DefineCover()
        {
            cover = new Cover(new CoverNode[] { new CoverNode(0, Frame, Cursors.SizeAll) });
            if (!Movable)
            {
                cover.SetBehaviourCursor(Behaviour.Frozen, Cursors.Default);
            }
        }

        public override void Move(int dx, int dy)
        {
            ptCenter.X += dx;
            ptCenter.Y += dy;
        }

        /// <summary>
        /// Strings of a comment in the registry: version, ID, parent's ID, visibility and
        /// movability, the fields of the subclass, then text, font, angle and colour
        /// </summary>
        protected string[] RegistryStrings(int version, params string[] fields)
        {
            List<string> strs = new List<string> { version.ToString(), ID.ToString(), ParentID.ToString(), Visible.ToString(), Movable.ToString() };
            strs.AddRange(fields);
            strs.AddRange(new string[] { m_text, m_font.Name, m_font.SizeInPoints.ToString(), ((int)m_font.Style).ToString(), m_angle.ToString(),
                                         m_color.A.ToString(), m_color.R.ToString(), m_color.G.ToString(), m_color.B.ToString() });
            return strs.ToArray();
        }

        /// <summary>
        /// Start of a comment in a file: version, ID, parent's ID, visibility and movability; the
        /// fields of the subclass and ViewIntoFile follow
        /// </summary>
        protected void StateIntoFile(BinaryWriter bw, int version)
        {
            bw.Write(version);
            bw.Write(ID);
            bw.Write(ParentID);
            bw.Write(Visible);
            bw.Write(Movable);
        }

        /// <summary>
        /// End of a comment in a file: text, font, angle and colour
        /// </summary>
        protected void ViewIntoFile(BinaryWriter bw)
        {
            bw.Write(m_text);
            Auxi_IO.Write_Font(bw, m_font);
            bw.Write(m_angle);
            Auxi_IO.Write_Color(bw, m_color);
        }

        public override bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons catcher)
        {
            if (catcher == MouseButtons.Left)
            {
                Move(dx, dy);
                return true;
            }
            if (catcher == MouseButtons.Right)
            {
                Angle += Auxi_Geometry.TurnAngle(ptCenter, ptM, dx, dy);
                return true;
            }
            return false;
        }
    }
}
