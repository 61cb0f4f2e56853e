/*
 * Captures, at construction, the state of a CommentedControl as read-only properties. It holds the
 * identity and visibility flags, the control's geometry and look, the cover settings, and the
 * comment's place and look. Nothing is read after the constructor, so changes to the
 * CommentedControl afterwards do not alter the snapshot.
 */
using System.Drawing;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Snapshot of the data of a CommentedControl, from which an equal one is built on another
    /// control (see the CommentedControl constructor with data)
    /// </summary>
    public class CommentedControl_Data
    {
        /// <summary>
        /// All fields are assigned only in the constructor, and no property has a setter.
        /// </summary>
        private long m_id;
        private long idParent;
        private bool bVisible;
        private bool bVisibleAsMember;
        private bool bMovable;
        private bool bTransparent;
        private Rectangle rc;
        private Size sizeMin;
        private Size sizeMax;
        private Resizing resize;
        private int nodesOut;
        private int m_framewidth;
        private double xCoef;
        private double yCoef;
        private string m_text;
        private Font fontCmnt;
        private double m_angle;
        private Color clrCmnt;
        private string m_tag;
        private Font fontControl;
        private Color clrControl;

        public CommentedControl_Data(CommentedControl cc)
        {
            this.m_id = cc.ID;
            this.idParent = cc.ParentID;
            this.bVisible = cc.Visible;
            this.bVisibleAsMember = cc.VisibleAsMember;
            this.bMovable = cc.Movable;
            this.bTransparent = cc.TransparentForMover;
            this.rc = cc.Control.Bounds;
            this.sizeMin = cc.Control.MinimumSize;
            this.sizeMax = cc.Control.MaximumSize;
            // Resizing, node size and frame width describe the cover around the control, not the
            // control itself.
            this.resize = cc.Resizing;
            this.nodesOut = cc.NodeSize;
            this.m_framewidth = cc.FrameWidth;
            // The coefficients and the angle come from the comment object, while the text, font
            // and colour are read through the CommentedControl's own properties.
            this.xCoef = cc.Comment.XCoefficient;
            this.yCoef = cc.Comment.YCoefficient;
            this.m_text = cc.CommentText;
            this.fontCmnt = cc.CommentFont;
            this.m_angle = cc.Comment.Angle_Degree;
            this.clrCmnt = cc.CommentColor;
            this.m_tag = cc.Tag;
            this.fontControl = cc.ControlFont;
            this.clrControl = cc.ControlColor;
        }

        public long ID => this.m_id;
        public long ParentID => this.idParent;
        public bool Visible => this.bVisible;
        public bool VisibleAsMember => this.bVisibleAsMember;
        public bool Movable => this.bMovable;
        public bool TransparentForMover => this.bTransparent;
        public Rectangle Bounds => this.rc;
        public Size MinimumSize => this.sizeMin;
        public Size MaximumSize => this.sizeMax;
        public Resizing Resizing => this.resize;
        public int NodeSize => this.nodesOut;
        public int FrameWidth => this.m_framewidth;
        public double XCoefficient => this.xCoef;
        public double YCoefficient => this.yCoef;
        public string Text => this.m_text;
        public Font CommentFont => this.fontCmnt;
        public double Angle_Degree => this.m_angle;
        public Color CommentColor => this.clrCmnt;
        public string Tag => this.m_tag;
        public Font ControlFont => this.fontControl;
        public Color ControlColor => this.clrControl;
    }
}
