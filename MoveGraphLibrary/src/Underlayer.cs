/*
 * Keeps the rectangle of a plot's main area together with the look of its background, borders and
 * two grids, draws them, and carries them through the registry or a binary stream. Draw paints in
 * a fixed order: background, vertical grid, horizontal grid, then borders, so the borders lie over
 * any grid line. The grid coordinates are screen positions supplied by the caller, and only those
 * strictly inside the area are drawn. IntoRegistry and FromRegistry share one 30-string layout,
 * and IntoFile and FromFile share one field order. Each format starts with the number 608, and the
 * readers check it before reading anything else.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Main area of a plot: its rectangle, background (with transparency), borders and the grids
    /// whose lines stand at the coordinates given by the plot's scales.
    /// </summary>
    public class Underlayer
    {
        /// <summary>
        /// Written first by both savers. FromRegistry and FromFile compare with the literal 608,
        /// not with this field, so changing only this value makes newly saved data unreadable by
        /// this class.
        /// </summary>
        int version = 608;
        Rectangle rcArea;
        Color clrBack = Color.White;
        Color clrBorder = Color.DarkGray;
        DashStyle styleBorder = DashStyle.Solid;
        /// <summary>
        /// Order is left, top, right, bottom. Draw maps index i to the side running from pts[i] to
        /// pts[i + 1].
        /// </summary>
        bool[] bShowBorders = new bool[] { true, true, true, true };
        Color clrHorGrid = Color.LightGray;
        DashStyle styleHorGrid = DashStyle.Dot;
        bool bShowHorGrid = true;
        Color clrVerGrid = Color.LightGray;
        DashStyle styleVerGrid = DashStyle.Dot;
        bool bShowVerGrid = true;
        Board board = Board.Opaque;

        public Underlayer(Rectangle rc)
        {
            rcArea = rc;
        }

        /// <summary>
        /// Smallest width and height of the area when it is resized by the mouse
        /// </summary>
        public static int MinSize
        {
            get { return 20; }
        }

        public Rectangle Area
        {
            get { return rcArea; }
            set { rcArea = value; }
        }

        public void Move(int dx, int dy)
        {
            // Shifts only the location: the size is unchanged and nothing limits where the area
            // may go.
            rcArea.X += dx;
            rcArea.Y += dy;
        }

        public Color BackColor
        {
            get { return clrBack; }
            set { clrBack = value; }
        }

        /// <summary>
        /// New colour of the background that keeps the current transparency
        /// </summary>
        public Color BasicBackColor
        {
            // Only the RGB part of value is used and the current alpha stays. With alpha 128 and
            // opaque Red, the result is (128, 255, 0, 0).
            set { clrBack = Color.FromArgb(clrBack.A, value); }
        }

        /// <summary>
        /// From 0 (opaque background) to 1 (no background)
        /// </summary>
        public double Transparency
        {
            get { return Auxi_Colours.Transparency(clrBack); }
            // The value is clamped to [0, 1], then alpha = 255 * (1 - t), rounded by
            // Convert.ToInt32 (ties go to even). For example, 0.25 gives 191.25 and becomes 191,
            // 0.5 gives 127.5 and becomes 128, and -1 is clamped to 0 and gives 255. RGB is kept.
            set { clrBack = Color.FromArgb(Convert.ToInt32(255 * (1.0 - Math.Min(Math.Max(value, 0.0), 1.0))), clrBack); }
        }

        /// <summary>
        /// An opaque area is filled with its back colour, a transparent one is not filled
        /// </summary>
        public Board Board
        {
            get { return board; }
            set { board = value; }
        }

        public Color BorderColor
        {
            get { return clrBorder; }
            set { clrBorder = value; }
        }

        public DashStyle BorderStyle
        {
            get { return styleBorder; }
            set { styleBorder = value; }
        }

        /// <summary>
        /// Borders to show: left, top, right, bottom; a copy is given and taken
        /// </summary>
        public bool[] ShowBorders
        {
            // A clone, so changing the returned array does not change which borders are drawn.
            get { return (bool[])bShowBorders.Clone(); }
            // Exactly four elements are copied into the existing array, and any extra elements are
            // ignored. A null array or one shorter than four throws, and the flags stay as they
            // were.
            set { Array.Copy(value, bShowBorders, 4); }
        }

        public Color HorGridColor
        {
            get { return clrHorGrid; }
            set { clrHorGrid = value; }
        }

        public DashStyle HorGridStyle
        {
            get { return styleHorGrid; }
            set { styleHorGrid = value; }
        }

        public bool ShowHorGrid
        {
            get { return bShowHorGrid; }
            set { bShowHorGrid = value; }
        }

        public Color VerGridColor
        {
            get { return clrVerGrid; }
            set { clrVerGrid = value; }
        }

        public DashStyle VerGridStyle
        {
            get { return styleVerGrid; }
            set { styleVerGrid = value; }
        }

        public bool ShowVerGrid
        {
            get { return bShowVerGrid; }
            set { bShowVerGrid = value; }
        }

        /// <summary>
        /// Size of another underlayer; the location stays
        /// </summary>
        public void CopySize(Underlayer src)
        {
            // Only the Size of the rectangle is replaced, so X and Y stay.
            rcArea.Size = src.Area.Size;
        }

        /// <summary>
        /// Colours, styles and shown parts of another underlayer
        /// </summary>
        public void CopyView(Underlayer src)
        {
            // The area is not touched; CopySize takes the size separately.
            clrBack = src.clrBack;
            clrBorder = src.clrBorder;
            styleBorder = src.styleBorder;
            // Cloned, so the two underlayers never share one flags array.
            bShowBorders = (bool[])src.bShowBorders.Clone();
            clrHorGrid = src.clrHorGrid;
            styleHorGrid = src.styleHorGrid;
            bShowHorGrid = src.bShowHorGrid;
            clrVerGrid = src.clrVerGrid;
            styleVerGrid = src.styleVerGrid;
            bShowVerGrid = src.bShowVerGrid;
        }

        /// <summary>
        /// Background, the shown grids (vertical lines at cx, horizontal at cy) and the shown borders
        /// </summary>
        public void Draw(Graphics grfx, int[] cx, int[] cy)
        {
            // Filling is skipped for a transparent Board, and also when alpha is 0, since such a
            // fill would paint nothing.
            if (board == Board.Opaque && clrBack.A > 0)
            {
                using (SolidBrush brush = new SolidBrush(clrBack))
                {
                    grfx.FillRectangle(brush, rcArea);
                }
            }
            // Grids are drawn before the borders, so a border segment always lies over any grid
            // line under it.
            if (bShowVerGrid)
            {
                DrawVerGrid(grfx, cx);
            }
            if (bShowHorGrid)
            {
                DrawHorGrid(grfx, cy);
            }
            using (Pen pen = new Pen(clrBorder))
            {
                pen.DashStyle = styleBorder;
                // The corners go bottom-left, top-left, top-right, bottom-right. Segment i = 0 is
                // the left side, 1 the top, 2 the right and 3 the bottom.
                Point[] pts = { new Point(rcArea.Left, rcArea.Bottom), new Point(rcArea.Left, rcArea.Top),
                                new Point(rcArea.Right, rcArea.Top), new Point(rcArea.Right, rcArea.Bottom) };
                for (int i = 0; i < 4; i++)
                {
                    if (bShowBorders[i])
                    {
                        // The modulo closes the outline: for i = 3 the line runs from pts[3] back
                        // to pts[0], which is the bottom side.
                        grfx.DrawLine(pen, pts[i], pts[(i + 1) % 4]);
                    }
                }
            }
        }

        /// <summary>
        /// Both grids are drawn whatever ShowHorGrid and ShowVerGrid say, and neither the
        /// background nor the borders is painted.
        /// </summary>
        public void DrawGrids(Graphics grfx, int[] cx, int[] cy)
        {
            DrawVerGrid(grfx, cx);
            DrawHorGrid(grfx, cy);
        }

        /// <summary>
        /// Horizontal lines at the coordinates inside the area
        /// </summary>
        public void DrawHorGrid(Graphics grfx, int[] cy)
        {
            using (Pen pen = new Pen(clrHorGrid))
            {
                pen.DashStyle = styleHorGrid;
                foreach (int y in cy)
                {
                    // The comparison is strict, so lines on the top or bottom edge are skipped.
                    // With Top 10 and Bottom 110, cy {10, 50, 110} draws only y = 50.
                    if (rcArea.Top < y && y < rcArea.Bottom)
                    {
                        grfx.DrawLine(pen, rcArea.Left, y, rcArea.Right, y);
                    }
                }
            }
        }

        /// <summary>
        /// Vertical lines at the coordinates inside the area
        /// </summary>
        public void DrawVerGrid(Graphics grfx, int[] cx)
        {
            using (Pen pen = new Pen(clrVerGrid))
            {
                pen.DashStyle = styleVerGrid;
                foreach (int x in cx)
                {
                    // The comparison is strict, as for the horizontal grid. With Left 0 and Right
                    // 200, cx {0, 100, 200} draws only x = 100.
                    if (rcArea.Left < x && x < rcArea.Right)
                    {
                        grfx.DrawLine(pen, x, rcArea.Top, x, rcArea.Bottom);
                    }
                }
            }
        }

        public void IntoRegistry(RegistryKey regkey, string name)
        {
            // Any exception inside is swallowed: nothing is written and the caller gets no sign of
            // it.
            try
            {
                Color[] clrs = { clrBack, clrBorder, clrHorGrid, clrVerGrid };
                // 5 header strings (version and rectangle) + 16 colour components + 3 dash styles
                // + 4 border flags + 2 grid flags, 30 in all, which is the length FromRegistry
                // demands.
                string[] strs = new string[5 + 16 + 3 + 4 + 2];
                strs[0] = version.ToString();
                strs[1] = rcArea.Left.ToString();
                strs[2] = rcArea.Top.ToString();
                strs[3] = rcArea.Width.ToString();
                strs[4] = rcArea.Height.ToString();
                for (int i = 0; i < 4; i++)
                {
                    // Colour i takes four slots from 5 + 4i in A, R, G, B order. Back uses 5–8,
                    // border 9–12, horizontal grid 13–16 and vertical grid 17–20.
                    strs[5 + 4 * i] = clrs[i].A.ToString();
                    strs[6 + 4 * i] = clrs[i].R.ToString();
                    strs[7 + 4 * i] = clrs[i].G.ToString();
                    strs[8 + 4 * i] = clrs[i].B.ToString();
                    // The border flags are filled in the same loop, at slots 24–27.
                    strs[24 + i] = bShowBorders[i].ToString();
                }
                strs[21] = ((int)styleBorder).ToString();
                strs[22] = ((int)styleHorGrid).ToString();
                strs[23] = ((int)styleVerGrid).ToString();
                strs[28] = bShowHorGrid.ToString();
                strs[29] = bShowVerGrid.ToString();
                // The 30 strings are stored as a single REG_MULTI_SZ value under the given name.
                regkey.SetValue(name, strs, RegistryValueKind.MultiString);
            }
            catch
            {
            }
        }

        public static Underlayer FromRegistry(RegistryKey regkey, string name)
        {
            try
            {
                // GetValue gives null when the name is absent. A value of another registry type
                // fails the cast, which the catch turns into null.
                string[] strs = (string[])regkey.GetValue(name);
                // Returns null for a missing value, a wrong count or another version. A
                // non-numeric first string throws, which also ends in null.
                if (strs == null || strs.Length != 30 || Convert.ToInt32(strs[0]) != 608)
                {
                    return null;
                }
                // The offsets 1, 5, 9, 13 and 17 match where IntoRegistry put the rectangle and
                // the four colours.
                Underlayer underlayer = new Underlayer(Auxi_Convert.ToRectangle(strs, 1));
                underlayer.clrBack = Auxi_Convert.ToColor(strs, 5);
                underlayer.clrBorder = Auxi_Convert.ToColor(strs, 9);
                underlayer.clrHorGrid = Auxi_Convert.ToColor(strs, 13);
                underlayer.clrVerGrid = Auxi_Convert.ToColor(strs, 17);
                underlayer.styleBorder = (DashStyle)Convert.ToInt32(strs[21]);
                underlayer.styleHorGrid = (DashStyle)Convert.ToInt32(strs[22]);
                underlayer.styleVerGrid = (DashStyle)Convert.ToInt32(strs[23]);
                for (int i = 0; i < 4; i++)
                {
                    // Convert.ToBoolean accepts the "True" and "False" texts that bool.ToString
                    // wrote.
                    underlayer.bShowBorders[i] = Convert.ToBoolean(strs[24 + i]);
                }
                underlayer.bShowHorGrid = Convert.ToBoolean(strs[28]);
                underlayer.bShowVerGrid = Convert.ToBoolean(strs[29]);
                return underlayer;
            }
            catch
            {
                return null;
            }
        }

        public void IntoFile(BinaryWriter bw)
        {
            // This order differs from the registry layout: each grid's colour, style and flag are
            // written together. FromFile must read in exactly this sequence.
            bw.Write(version);
            Auxi_IO.Write_Rectangle(bw, rcArea);
            Auxi_IO.Write_Color(bw, clrBack);
            Auxi_IO.Write_Color(bw, clrBorder);
            bw.Write((int)styleBorder);
            for (int i = 0; i < 4; i++)
            {
                bw.Write(bShowBorders[i]);
            }
            Auxi_IO.Write_Color(bw, clrHorGrid);
            bw.Write((int)styleHorGrid);
            bw.Write(bShowHorGrid);
            Auxi_IO.Write_Color(bw, clrVerGrid);
            bw.Write((int)styleVerGrid);
            bw.Write(bShowVerGrid);
        }

        /// <summary>
        /// Reads what IntoFile wrote; null for another version
        /// </summary>
        public static Underlayer FromFile(BinaryReader br)
        {
            // The four version bytes are consumed even when the check fails, and the stream is not
            // moved back.
            if (br.ReadInt32() != 608)
            {
                return null;
            }
            // Any step out of the written order garbles every field after it. A stream that ends
            // early throws EndOfStreamException, which is not caught here.
            Underlayer underlayer = new Underlayer(Auxi_IO.Read_Rectangle(br));
            underlayer.clrBack = Auxi_IO.Read_Color(br);
            underlayer.clrBorder = Auxi_IO.Read_Color(br);
            underlayer.styleBorder = (DashStyle)br.ReadInt32();
            for (int i = 0; i < 4; i++)
            {
                underlayer.bShowBorders[i] = br.ReadBoolean();
            }
            underlayer.clrHorGrid = Auxi_IO.Read_Color(br);
            underlayer.styleHorGrid = (DashStyle)br.ReadInt32();
            underlayer.bShowHorGrid = br.ReadBoolean();
            underlayer.clrVerGrid = Auxi_IO.Read_Color(br);
            underlayer.styleVerGrid = (DashStyle)br.ReadInt32();
            underlayer.bShowVerGrid = br.ReadBoolean();
            return underlayer;
        }
    }
}
