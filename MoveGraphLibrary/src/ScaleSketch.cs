using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using MoveGraphLibrary;

namespace MoveGraphLibrary
{
    public class ScaleSketch : GraphicalObject
    {
        /// <summary>
        /// Prefix of the registry value name; the caller's suffix tells several sketches apart.
        /// </summary>
        const string nameMain = "Sketch_";

        private ScaleSketchOrigin origin;
        private LineDir dirLine;
        private Point ptAnchor;
        private int nHalfLength;
        private int nTicks;
        private Pen pen;

        int minhalflength = 6;

        public ScaleSketch(ScaleSketchOrigin src, LineDir dir, Point ptC, int halflen, int ticks, Color clr)
        {
            origin   = src;
            dirLine = dir;
            ptAnchor  = ptC;
            // Half lengths below minhalflength are raised, so 4 becomes 6. Sketches read back from
            // the registry or a file pass through here too.
            nHalfLength = Math.Max(halflen, minhalflength); ;
            nTicks = ticks;
            pen = new Pen(clr);
        }

        //_______________ Индентификация _______________
        public LineDir LineDir
        {
            get { return dirLine; }
            set 
            { 
                dirLine = value;
                // The cover is rebuilt so the hit area follows the new direction; TicksLen does
                // the same for a new tick length.
                DefineCover();
            }
        }
        public Point Anchor { get { return ptAnchor; }}
        
        public int TicksLen
        {
            set
            {
                nTicks = value;
                DefineCover();
            }
        }

        public Color Color
        {
            get { return pen.Color; }
            // The pen is recoloured in place, so the next Draw uses the new colour; the cover is
            // unchanged.
            set { pen.Color = value; }
        }
        
        public Point[] LineEnds
        {
            get
            {
                // A new array is built on each call, holding the two ends of the main line: left
                // then right, or top then bottom.
                Point[] ret = new Point[2];
                if (dirLine == LineDir.Horizontal)
                {
                    ret[0] = new Point(ptAnchor.X - nHalfLength, ptAnchor.Y);
                    ret[1] = new Point(ptAnchor.X + nHalfLength, ptAnchor.Y);
                }
                else
                {
                    ret[0] = new Point(ptAnchor.X, ptAnchor.Y - nHalfLength);
                    ret[1] = new Point(ptAnchor.X, ptAnchor.Y + nHalfLength);
                }
                return ret;
            }
        }

        public void Draw(Graphics grfx)
        {
            // The MinimalCoord style draws a single tick from the anchor, or a small filled mark
            // at the anchor when there are no ticks. The other style ticks both ends of the line
            // and always marks the anchor.
            if (origin == ScaleSketchOrigin.MinimalCoord) // Меньшая координата 
            {
                if (dirLine == LineDir.Horizontal) // Горизонтальная
                {
                    grfx.DrawLine(pen,
                                    ptAnchor.X - nHalfLength,
                                    ptAnchor.Y,
                                    ptAnchor.X + nHalfLength,
                                    ptAnchor.Y);
                    if (nTicks != 0)
                    {
                        // A positive nTicks puts the tick below a horizontal line and to the right
                        // of a vertical one, since screen Y grows downward; a negative value flips
                        // the side.
                        grfx.DrawLine(pen,
                                        ptAnchor.X, ptAnchor.Y + nTicks,
                                        ptAnchor.X, ptAnchor.Y);
                    }
                }
                else // Вертикальная
                {
                    grfx.DrawLine(pen,
                                    ptAnchor.X, ptAnchor.Y - nHalfLength,
                                    ptAnchor.X, ptAnchor.Y + nHalfLength);
                    if (nTicks != 0)
                    {
                        grfx.DrawLine(pen,
                                        ptAnchor.X + nTicks, ptAnchor.Y,
                                        ptAnchor.X, ptAnchor.Y);
                    }
                }
                if (nTicks == 0)
                {
                    Auxi_Drawing.FillEllipse(grfx, ptAnchor, 2, pen.Color);
                }
            }
            else // Нулевая координата
            {
                if (dirLine == LineDir.Horizontal) // Горихонтальная
                {
                    grfx.DrawLine(pen,
                                    ptAnchor.X - nHalfLength,
                                    ptAnchor.Y,
                                    ptAnchor.X + nHalfLength,
                                    ptAnchor.Y);
                    if (nTicks != 0)
                    {
                        grfx.DrawLine(pen,
                                        ptAnchor.X - nHalfLength, ptAnchor.Y + nTicks,
                                        ptAnchor.X - nHalfLength, ptAnchor.Y);
                        grfx.DrawLine(pen,
                                        ptAnchor.X + nHalfLength, ptAnchor.Y + nTicks,
                                        ptAnchor.X + nHalfLength, ptAnchor.Y);
                    }
                }
                else // Вертикальная
                {
                    grfx.DrawLine(pen,
                                    ptAnchor.X,
                                    ptAnchor.Y - nHalfLength,
                                    ptAnchor.X,
                                    ptAnchor.Y + nHalfLength);
                    if (nTicks != 0)
                    {
                        grfx.DrawLine(pen,
                                        ptAnchor.X + nTicks, ptAnchor.Y - nHalfLength,
                                        ptAnchor.X, ptAnchor.Y - nHalfLength);
                        grfx.DrawLine(pen,
                                        ptAnchor.X + nTicks, ptAnchor.Y + nHalfLength,
                                        ptAnchor.X, ptAnchor.Y + nHalfLength);
                    }
                }
                // In this style the anchor mark is drawn whatever the tick length.
                Auxi_Drawing.FillEllipse(grfx, ptAnchor, 2, pen.Color);
            }
        }

        public override void DefineCover()
        {
            // ext gives the cover a 3-pixel margin across the line so a one-pixel line can still
            // be hit. Along the line the cover ends exactly at the line ends.
            int ext = 3;

            int left, right, up, down;
            if (dirLine == LineDir.Horizontal) // Горизонтальная
            {
                left = ptAnchor.X - nHalfLength;
                right = ptAnchor.X + nHalfLength;
                // The tick may reach past the margin on either side, so each bound takes whichever
                // reaches further. Anchor (100, 50), half length 10 and ticks 5 give left 90,
                // right 110, up 47 and down 55, a 20 × 8 rectangle. With ticks -8, up becomes 42
                // and the height 11.
                up = Math.Min(ptAnchor.Y - ext, ptAnchor.Y + nTicks);
                down = Math.Max(ptAnchor.Y + ext, ptAnchor.Y + nTicks);
            }
            else // Вертикальная
            {
                up = ptAnchor.Y - nHalfLength;
                down = ptAnchor.Y + nHalfLength;
                left = Math.Min(ptAnchor.X - ext, ptAnchor.X + nTicks);
                right = Math.Max(ptAnchor.X + ext, ptAnchor.X + nTicks);
            }
            int width = right - left;
            int height = down - up;
            // Resizing.None means the cover offers no resizing.
            cover = new Cover(new RectangleF(left, up, width, height), Resizing.None);
        }

        public override void Move(int dx, int dy)
        {
            // Only the anchor moves; the cover is not rebuilt here.
            ptAnchor.X += dx;
            ptAnchor.Y += dy;
        }

        public override bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons catcher)
        {
            // Only a left-button drag moves the sketch, and it moves as a whole, since the node
            // index and mouse point are not used. The result is always false.
            bool ret = false;
            if (catcher == MouseButtons.Left) 
            {
                this.Move(dx, dy);
            }
            return ret;
        }

        public void IntoRegistry(RegistryKey regkey, string strAdd)
        {
            // Any exception while building or writing the value is swallowed, so the caller gets
            // no sign of failure.
            try
            {
                // Ten strings in a fixed order: origin, direction, anchor X and Y, half length,
                // ticks, then colour A, R, G and B. FromRegistry reads the same positions.
                string[] asValue = new string[] {
                    ((int)origin).ToString(),
                    ((int)dirLine).ToString(),
                    ptAnchor.X.ToString(),
                    ptAnchor.Y.ToString(),
                    nHalfLength.ToString(),
                    nTicks.ToString(),
                    ((int)pen.Color.A).ToString(),
                    ((int)pen.Color.R).ToString(),
                    ((int)pen.Color.G).ToString(),
                    ((int)pen.Color.B).ToString() };

                regkey.SetValue(nameMain + strAdd, asValue, RegistryValueKind.MultiString);
            }
            catch { }
        }

        public static ScaleSketch FromRegistry(RegistryKey regkey, string strAdd)
        {
            try
            {
                string[] asValue = (string[])regkey.GetValue(nameMain + strAdd);
                // A missing value, or one whose count differs from the ten that IntoRegistry
                // writes, gives null. The helpers read the Point from entries 2 and 3 and the
                // Color from entry 6 onward. A value that is not a string array, or holds
                // non-numeric text, throws inside the try and also yields null.
                if (asValue != null && asValue.Length == 10)
                {
                    return new ScaleSketch((ScaleSketchOrigin)Convert.ToInt32(asValue[0]),
                                                            (LineDir)Convert.ToInt32(asValue[1]),
                                                            Auxi_Convert.ToPoint(asValue, 2),
                                                            Convert.ToInt32(asValue[4]),
                                                            Convert.ToInt32(asValue[5]),
                                                            Auxi_Convert.ToColor(asValue, 6));
                }
                return null;
            }
            catch { return null; }
        }

        public void IntoFile(BinaryWriter bw)
        {
            try
            {
                // Fields are written in the order FromFile reads them, so a change on one side
                // needs the same change on the other.
                bw.Write((int)origin);
                bw.Write((int)dirLine);

                Auxi_IO.Write_Point(bw, ptAnchor);
                bw.Write(nHalfLength);
                bw.Write(nTicks);
                Auxi_IO.Write_Color(bw, pen.Color);
            }
            catch { }
        }

        public static ScaleSketch FromFile(BinaryReader br)
        {
            try
            {
                // C# evaluates arguments left to right, so the reads happen in the order IntoFile
                // wrote them. Any read or conversion failure, such as a truncated stream, returns
                // null, and the bytes already read stay consumed.
                return new ScaleSketch((ScaleSketchOrigin)br.ReadInt32(),
                                                    (LineDir)br.ReadInt32(),
                                                    Auxi_IO.Read_Point(br),
                                                    br.ReadInt32(),
                                                    br.ReadInt32(),
                                                    Auxi_IO.Read_Color(br));
            }
            catch { return null; }
        }
    }
}
