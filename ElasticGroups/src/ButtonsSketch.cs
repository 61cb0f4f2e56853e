/*
 * Draws a small preview of one button arrangement inside a frame with a check box, lets the whole
 * frame be dragged, and saves or restores it through the registry or a binary stream. The
 * constructor turns each placement entry into a cell of an nBtns by nBtns grid and computes every
 * button position and the surrounding rectangle from the given top-left corner. Move shifts all
 * stored rectangles and points together, and MoveNode calls it only for a left-button drag of the
 * frame node. The save methods keep just the corner, placement indices and colour, so loading goes
 * back through the constructor to rebuild the geometry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;
using MoveGraphLibrary;
using System.IO;

namespace ElasticGroups
{
    public class ButtonsSketch : GraphicalObject
    {
        private const string nameMain = "BtnsSketch_";
        private const string namePlaces = "BtnsSketchPlaces_";
        /// <summary>
        /// Written first by both save methods, but both loaders compare the stored value with the
        /// literal 606 rather than with this field.
        /// </summary>
        private int version = 606;
        //
        private int idCode;
        private bool bSelected;
        private Rectangle rc;
        private Rectangle rcSelect;
        //
        private int nBtns;
        private int[] places;
        private Point[] ptBtn;
        //
        private SolidBrush brushBtns;
        //
        private int w = 16, h = 8;
        /// <summary>
        /// Pixel gaps: spaceInside between neighbouring buttons, spaceOnBorders between buttons and
        /// frame; sideSelectSquare is the check box side.
        /// </summary>
        private int spaceInside = 4, spaceOnBorders = 6, sideSelectSquare = 14;
        private Pen penFrame = new Pen(SystemColors.Highlight);
        //
        public ButtonsSketch(int nView, bool bSelect, Point pt, int[] placement, SolidBrush brushButtons) //pt: top-left corner
        {
            idCode = nView;
            bSelected = bSelect;
            //
            int left = pt.X, top = pt.Y;
            int right = left, bottom = top;
            nBtns = placement.Length;
            // The caller's array is kept by reference and clamped in place by the loop below, so
            // Places hands back that same array.
            places = placement;
            ptBtn = new Point[nBtns];
            int nRow, nCol;
            // With 8 buttons the grid is 8 by 8, so valid indices run 0..63 and anything outside
            // is clamped into that range.
            int maxIndex = (nBtns*nBtns - 1);
            for (int i = 0; i < nBtns; i++)
            {
                places[i] = Math.Min(Math.Max(0, places[i]), maxIndex);
                // With 8 buttons, place 9 is row 1, column 1; place 5 is row 0, column 5, giving X
                // = left + 6 + 5*20 = left + 106.
                nRow = places[i] / nBtns;
                nCol = places[i] % nBtns;
                ptBtn[i] = new Point(left + spaceOnBorders + nCol * (w + spaceInside), top + spaceOnBorders + nRow * (h + spaceInside));
                // For places 0..7 the last button starts at left+146, so right becomes left+168
                // and bottom top+20.
                right = Math.Max(right, ptBtn[i].X + w + spaceOnBorders);
                bottom = Math.Max(bottom, ptBtn[i].Y + h + spaceOnBorders);
            }
            rc = Rectangle.FromLTRB(left, top, right, bottom);
            // Adds a strip of 14+4 pixels for the check box, so the example above ends 186 pixels
            // wide.
            rc.Width += (sideSelectSquare + 4);
            // The check box sits in that strip, 4 pixels below the top edge.
            rcSelect = new Rectangle(rc.Right - (sideSelectSquare + 4), rc.Top + 4, sideSelectSquare, sideSelectSquare);
            //
            brushBtns = brushButtons;
        }
        //
        public int Code { get { return idCode; } }
        public bool Selected
        {
            get { return bSelected; }
            set { bSelected = value; }
        }
        public Rectangle RectAround { get { return rc; } }
        public int[] Places { get { return places; } }
        public void Draw(Graphics grfx)
        {
            Pen penLink = new Pen(brushBtns.Color, 2.0f);
            Auxi_Drawing.CurvedFrame(grfx, rc, penFrame);
            for (int i = 0; i < ptBtn.Length; i++)
            {
                grfx.FillRectangle(brushBtns, ptBtn[i].X, ptBtn[i].Y, w, h);
                grfx.DrawRectangle(Pens.DarkGray, ptBtn[i].X, ptBtn[i].Y, w, h);
                if (i > 0)
                {
                    // Consecutive buttons are linked only when they share a column or row; with 8
                    // buttons, place 5 (row 0, column 5) and place 8 (row 1, column 0) get no
                    // line.
                    if (ptBtn[i].X == ptBtn[(i-1)].X || ptBtn[i].Y == ptBtn[(i - 1)].Y)
                        grfx.DrawLine(penLink, ptBtn[i].X + w / 2, ptBtn[i].Y + h / 2, ptBtn[(i - 1)].X + w / 2, ptBtn[(i - 1)].Y + h / 2);
                }
            }
            ControlPaint.DrawCheckBox(grfx, rcSelect, bSelected ? ButtonState.Checked : ButtonState.Normal);
        }
        public override void DefineCover()
        {
            // Node 0, the check box, is listed before node 1, the frame that contains it; the form
            // treats a left release on node 0 as selecting this sketch.
            CoverNode[] aCover =
            {
                new CoverNode(0, rcSelect, Cursors.Hand),
                new CoverNode(1, rc, Cursors.SizeAll),
            };
            cover = new Cover(aCover);
        }
        public override void Move(int dx, int dy)
        {
            // Every stored coordinate shifts by the same delta, so nothing is recomputed from
            // places and the parts stay aligned.
            rc.X += dx; rc.Y += dy;
            for (int i = 0; i < ptBtn.Length; i++)
            {
                ptBtn[i].X += dx;
                ptBtn[i].Y += dy;
            }
            rcSelect.X += dx;
            rcSelect.Y += dy;
        }
        public override bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons catcher)
        {
            bool bOK = false;
            if (catcher == MouseButtons.Left)
            {
                // Only node 1 moves the sketch; node 0 returns false, so pressing the check box
                // does not drag it.
                switch (i)
                {
                    case 1:
                        Move(dx, dy);
                        bOK = true;
                        break;
                    default:
                        break;
                }
            }
            return bOK;
        }
        //
        public void IntoRegistry(RegistryKey regkey, string strA)
        {
            try
            {
                string strKey = nameMain + strA;
                Color clrBrush = brushBtns.Color;
                // Ten strings in fixed order: version, code, selected flag, left, top, button
                // count, then colour as A, R, G, B; FromRegistry reads them by these positions.
                string[] aData =
                {
                    version.ToString(), idCode.ToString(), bSelected.ToString(), rc.Left.ToString(), rc.Top.ToString(),
                    nBtns.ToString(), clrBrush.A.ToString(), clrBrush.R.ToString(), clrBrush.G.ToString(), clrBrush.B.ToString()
                };
                regkey.SetValue(strKey, aData, RegistryValueKind.MultiString);
                //
                string[] interm = new string[nBtns];
                for (int i = 0; i < nBtns; i++)
                    interm[i] = places[i].ToString();
                // Placement indices go under a second value name that carries the same suffix
                // strA.
                regkey.SetValue(namePlaces + strA, interm, RegistryValueKind.MultiString);
            }
            catch { }
        }
        public static ButtonsSketch FromRegistry(RegistryKey regkey, string strA)
        {
            try
            {
                string strKey = nameMain + strA;
                string[] restData = (string[])regkey.GetValue(strKey);
                string strKeyPlaces = namePlaces + strA;
                string[] restPlaces = (string[])regkey.GetValue(strKeyPlaces);
                // Restores only when there are ten fields, the version is 606 and the number of
                // places equals the stored button count; otherwise, or on any exception, returns
                // null.
                if ((restData != null) && (restData.Length == 10) &&
                    Convert.ToInt32(restData[0]) == 606 && (restPlaces != null) &&
                    restPlaces.Length == Convert.ToInt32(restData[5]))
                {
                    // The constructor rebuilds all button positions from the saved corner and
                    // places.
                    int n = restPlaces.Length;
                    int[] iplaces = new int[n];
                    for (int i = 0; i < n; i++)
                        iplaces[i] = Convert.ToInt32(restPlaces[i]);
                    //
                    return new ButtonsSketch(Convert.ToInt32(restData[1]), Convert.ToBoolean(restData[2]),
                        Auxi_Convert.ToPoint(restData, 3), iplaces, new SolidBrush(Auxi_Convert.ToColor(restData, 6)));
                }
                else
                    return null;
            }
            catch
            { return null; }
        }
        public void IntoFile(BinaryWriter bw)
        {
            try
            {
                // The stream carries no field names, so FromFile must read in exactly this order.
                bw.Write(version);
                bw.Write(idCode);
                bw.Write(bSelected);
                Auxi_IO.Write_Point(bw, rc.Location);
                bw.Write(nBtns);
                Auxi_IO.Write_Color(bw, brushBtns.Color);
                //
                for (int i = 0; i < nBtns; i++)
                    bw.Write(places[i]);
            }
            catch { }
        }
        public static ButtonsSketch FromFile(BinaryReader br)
        {
            try
            {
                int restVersion = br.ReadInt32();
                // A wrong version returns null after consuming only that one integer; any read
                // exception also yields null.
                if (restVersion != 606)
                    return null;
                int restIdCode = br.ReadInt32();
                bool restbSelected = br.ReadBoolean();
                Point ptRest = Auxi_IO.Read_Point(br);
                int nRest = br.ReadInt32();
                Color restBrushColor = Auxi_IO.Read_Color(br);
                // nRest comes from the stream and sets how many place indices are read.
                int[] iplaces = new int[nRest];
                for (int i = 0; i < nRest; i++)
                    iplaces[i] = br.ReadInt32();
                //
                return new ButtonsSketch(restIdCode, restbSelected, ptRest, iplaces, new SolidBrush(restBrushColor));
            }
            catch
            { return null; }
        }
    }
}
