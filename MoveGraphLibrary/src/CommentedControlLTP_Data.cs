/*
 * Holds a snapshot of a CommentedControlLTP's settings: bounds and size limits, visibility and
 * movability, comment text, side, alignment, spacing, fonts, colors and IDs. One constructor
 * copies them from a live object. The other takes them one by one and is the one FromFile and
 * FromRegistry call after reading. IntoFile and IntoRegistry write the fields in fixed orders that
 * those readers depend on. Both readers accept only version 0x261 and return null for anything
 * else or on any exception. Every public member is read-only, so a snapshot does not change once
 * built.
 */
namespace MoveGraphLibrary
{
    using Microsoft.Win32;
    using System;
    using System.Drawing;
    using System.IO;

    public class CommentedControlLTP_Data
    {
        private long m_id;
        private long idParent;
        private bool bVisible;
        private bool bMovable;
        /// <summary>
        /// Transparency for the mover, written last in both formats.
        /// </summary>
        private bool bTransparent;
        private Rectangle rc;
        private Size sizeMin;
        private Size sizeMax;
        private int nodesOut;
        private int m_framewidth;
        private Side sideCmnt;
        private SideAlignment alignCmnt;
        private int m_spaceToCmnt;
        private string m_cmnt;
        private Font fontCmnt;
        private Color clrCmnt;
        private Font fontControl;
        /// <summary>
        /// Flag stored alongside the control's back color.
        /// </summary>
        private bool bControlColorChanged;
        private Color clrbackControl;
        /// <summary>
        /// The field-value constructor leaves this at 0x261; the copying constructor takes the
        /// control's own Version.
        /// </summary>
        private int m_version = 0x261;

        /// <summary>
        /// Bounds, MinimumSize and MaximumSize are read from the wrapped Control, the rest from the
        /// CommentedControlLTP itself.
        /// </summary>
        public CommentedControlLTP_Data(CommentedControlLTP cc)
        {
            this.m_version = cc.Version;
            this.m_id = cc.ID;
            this.idParent = cc.ParentID;
            this.bVisible = cc.Visible;
            this.bMovable = cc.Movable;
            this.bTransparent = cc.TransparentForMover;
            this.rc = cc.Control.Bounds;
            this.sizeMin = cc.Control.MinimumSize;
            this.sizeMax = cc.Control.MaximumSize;
            this.nodesOut = cc.NodeSize;
            this.m_framewidth = cc.FrameWidth;
            this.sideCmnt = cc.CommentSide;
            this.alignCmnt = cc.CommentAlignment;
            this.m_spaceToCmnt = cc.SpaceToComment;
            this.m_cmnt = cc.Comment;
            this.fontCmnt = cc.CommentFont;
            this.clrCmnt = cc.CommentColor;
            this.fontControl = cc.ControlFont;
            this.bControlColorChanged = cc.ControlColorChanged;
            this.clrbackControl = cc.ControlColor;
        }

        /// <summary>
        /// Parameters are stored as given, with no checks; rad becomes NodeSize, strip becomes
        /// FrameWidth, and the version keeps its field value.
        /// </summary>
        public CommentedControlLTP_Data(long iden, bool bVis, bool bMov, Rectangle rect, Size minsize, Size maxsize, int rad, int strip, Side txtside, SideAlignment alignAlongSide, int space, string txt, Font fnt, Color clr, long idPar, Font fntCtrl, bool bBackChanged, Color clrCtrlBack, bool bTransp)
        {
            this.m_id = iden;
            this.idParent = idPar;
            this.bVisible = bVis;
            this.bMovable = bMov;
            this.bTransparent = bTransp;
            this.rc = rect;
            this.sizeMin = minsize;
            this.sizeMax = maxsize;
            this.nodesOut = rad;
            this.m_framewidth = strip;
            this.sideCmnt = txtside;
            this.alignCmnt = alignAlongSide;
            this.m_spaceToCmnt = space;
            this.m_cmnt = txt;
            this.fontCmnt = fnt;
            this.clrCmnt = clr;
            this.fontControl = fntCtrl;
            this.bControlColorChanged = bBackChanged;
            this.clrbackControl = clrCtrlBack;
        }

        public long ID =>
            this.m_id;

        public bool Visible =>
            this.bVisible;

        public bool Movable =>
            this.bMovable;

        public bool Transparent =>
            this.bTransparent;

        public int Version =>
            this.m_version;

        public Rectangle Area =>
            this.rc;

        public Size MinimumSize =>
            this.sizeMin;

        public Size MaximumSize =>
            this.sizeMax;

        public int NodeSize =>
            this.nodesOut;

        public int FrameWidth =>
            this.m_framewidth;

        public Side CommentSide =>
            this.sideCmnt;

        /// <summary>
        /// TextSide, TextAlignment, SpaceToText and Text are aliases returning the same values as
        /// the Comment-named properties.
        /// </summary>
        public Side TextSide =>
            this.CommentSide;

        public SideAlignment CommentAlignment =>
            this.alignCmnt;

        public SideAlignment TextAlignment =>
            this.CommentAlignment;

        public int SpaceToComment =>
            this.m_spaceToCmnt;

        public int SpaceToText =>
            this.SpaceToComment;

        public string Comment =>
            this.m_cmnt;

        public string Text =>
            this.Comment;

        public Font CommentFont =>
            this.fontCmnt;

        public Color CommentColor =>
            this.clrCmnt;

        public Font ControlFont =>
            this.fontControl;

        public long ParentID =>
            this.idParent;

        public bool ControlColorChanged =>
            this.bControlColorChanged;

        public Color ControlColor =>
            this.clrbackControl;

        /// <summary>
        /// Order: version, ID, visibility, movability, bounds, minimum and maximum size, node size,
        /// frame width, side, alignment, spacing, comment, comment font and color, parent ID,
        /// control font, color-changed flag, back color, transparency. Exceptions are caught and
        /// ignored.
        /// </summary>
        public void IntoFile(BinaryWriter bw)
        {
            try
            {
                bw.Write(this.m_version);
                bw.Write(this.m_id);
                bw.Write(this.bVisible);
                bw.Write(this.bMovable);
                Auxi_IO.Write_Rectangle(bw, this.rc);
                Auxi_IO.Write_Size(bw, this.sizeMin);
                Auxi_IO.Write_Size(bw, this.sizeMax);
                bw.Write(this.nodesOut);
                bw.Write(this.m_framewidth);
                bw.Write((int) this.sideCmnt);
                bw.Write((int) this.alignCmnt);
                bw.Write(this.m_spaceToCmnt);
                bw.Write(this.m_cmnt);
                Auxi_IO.Write_Font(bw, this.fontCmnt);
                Auxi_IO.Write_Color(bw, this.clrCmnt);
                bw.Write(this.idParent);
                Auxi_IO.Write_Font(bw, this.fontControl);
                bw.Write(this.bControlColorChanged);
                Auxi_IO.Write_Color(bw, this.clrbackControl);
                bw.Write(this.bTransparent);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes 35 entries: 0 version, 1 ID, 2-3 visible and movable, 4-7 left, top, width and
        /// height, 8-11 minimum then maximum size, 12 node size, 13 frame width, 14 side, 15
        /// alignment, 16 spacing, 17 comment, 18-20 comment font, 21-24 comment color A, R, G and
        /// B, 25 parent ID, 26-28 control font, 29 color-changed flag, 30-33 back color, 34
        /// transparency.
        /// </summary>
        public void IntoRegistry(RegistryKey regkey, string name)
        {
            try
            {
                string[] strArray = new string[] { 
                    this.m_version.ToString(), this.m_id.ToString(), this.bVisible.ToString(), this.bMovable.ToString(), this.rc.Left.ToString(), this.rc.Top.ToString(), this.rc.Width.ToString(), this.rc.Height.ToString(), this.sizeMin.Width.ToString(), this.sizeMin.Height.ToString(), this.sizeMax.Width.ToString(), this.sizeMax.Height.ToString(), this.nodesOut.ToString(), this.m_framewidth.ToString(), ((int) this.sideCmnt).ToString(), ((int) this.alignCmnt).ToString(), 
                    this.m_spaceToCmnt.ToString(), this.m_cmnt, this.fontCmnt.Name.ToString(), this.fontCmnt.SizeInPoints.ToString(), ((int) this.fontCmnt.Style).ToString(), this.clrCmnt.A.ToString(), this.clrCmnt.R.ToString(), this.clrCmnt.G.ToString(), this.clrCmnt.B.ToString(), this.idParent.ToString(), this.fontControl.Name.ToString(), this.fontControl.SizeInPoints.ToString(), ((int) this.fontControl.Style).ToString(), this.bControlColorChanged.ToString(), 
                    this.clrbackControl.A.ToString(), this.clrbackControl.R.ToString(), this.clrbackControl.G.ToString(), this.clrbackControl.B.ToString(), this.bTransparent.ToString()
                 };
                regkey.SetValue(name, strArray, RegistryValueKind.MultiString);
            }
            catch
            {
            }
        }

        /// <summary>
        /// The reads run in the constructor's argument order because C# evaluates arguments left to
        /// right, and that order matches IntoFile's write order. Any version other than 0x261, or
        /// any read failure, gives null.
        /// </summary>
        public static CommentedControlLTP_Data FromFile(BinaryReader br)
        {
            try
            {
                int nVersion = br.ReadInt32();
                return ((nVersion != 0x261) ? null : new CommentedControlLTP_Data(br.ReadInt64(), br.ReadBoolean(), br.ReadBoolean(), Auxi_IO.Read_Rectangle(br), Auxi_IO.Read_Size(br), Auxi_IO.Read_Size(br), br.ReadInt32(), br.ReadInt32(), (Side) br.ReadInt32(), (SideAlignment) br.ReadInt32(), br.ReadInt32(), br.ReadString(), Auxi_IO.Read_Font(br), Auxi_IO.Read_Color(br), br.ReadInt64(), Auxi_IO.Read_Font(br), br.ReadBoolean(), Auxi_IO.Read_Color(br), br.ReadBoolean()));
            }
            catch
            {
                return null;
            }
        }

        public static CommentedControlLTP_Data FromRegistry(RegistryKey regkey, string name)
        {
            try
            {
                string[] strArray = (string[]) regkey.GetValue(name);
                // Requires exactly 35 entries and version 0x261. The start indices given to the
                // Auxi_Convert helpers are the positions IntoRegistry assigns to each rectangle,
                // size, font and color group, so the two methods must change together.
                return (((strArray != null) && ((strArray.Length == 0x23) && (Convert.ToInt32(strArray[0]) == 0x261))) ? new CommentedControlLTP_Data(Convert.ToInt64(strArray[1]), Convert.ToBoolean(strArray[2]), Convert.ToBoolean(strArray[3]), Auxi_Convert.ToRectangle(strArray, 4), Auxi_Convert.ToSize(strArray, 8), Auxi_Convert.ToSize(strArray, 10), Convert.ToInt32(strArray[12]), Convert.ToInt32(strArray[13]), (Side) Convert.ToInt32(strArray[14]), (SideAlignment) Convert.ToInt32(strArray[15]), Convert.ToInt32(strArray[0x10]), strArray[0x11], Auxi_Convert.ToFont(strArray, 0x12), Auxi_Convert.ToColor(strArray, 0x15), Convert.ToInt64(strArray[0x19]), Auxi_Convert.ToFont(strArray, 0x1a), Convert.ToBoolean(strArray[0x1d]), Auxi_Convert.ToColor(strArray, 30), Convert.ToBoolean(strArray[0x22])) : null);
            }
            catch
            {
                return null;
            }
        }
    }
}
