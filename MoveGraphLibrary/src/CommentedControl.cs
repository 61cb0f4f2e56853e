using Microsoft.Win32;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace MoveGraphLibrary
{
    //---------
    /// <summary>
    /// Control and its comment as one ensemble
    /// </summary>
    public class CommentedControl : MoveGraphLibrary.GraphicalObject
    {
        //--- local data -----
        Form formParent;                    // reference to designated form
        int m_version = 609;                // supported data-version

        Control m_control;                  // control as object
        CommentToRect m_comment;            // comment as object

        int nodesOut = 6;                   // frame's nodes' size 
        int m_framewidth = 6;               // width of frame
        Resizing resize;                    // allowed resizing
        RectRange range;                    // range of allowed resizing
        Rectangle rcFrame;                  // area of frame (can reach an area beyond comment's one)
        Resizing resizeByAnalysis;


        // auxiliary
        string m_tag = "  ";                // general purpose
        int minsize = 10;                   // lower size in resizing the comment's height/width


        #region Constructors public

        /// <summary>
        /// Constructor restoring an object from its data
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="data"></param>
        public CommentedControl(Form form, Control ctrl, CommentedControl_Data data)
        {
            formParent = form;
            base.ID = data.ID;
            ParentID = data.ParentID;
            m_control = ctrl;
            // Bounds and size limits must be set on the control before the comment is built and
            // the resizing analysis is done, since both read them.
            m_control.Bounds = data.Bounds;
            m_control.MinimumSize = data.MinimumSize;
            m_control.MaximumSize = data.MaximumSize;
            m_control.Font = data.ControlFont;
            this.ControlColor = data.ControlColor;

            nodesOut = data.NodeSize;
            m_framewidth = data.FrameWidth;
            m_comment = new CommentToRect(
                form, m_control.Bounds, data.XCoefficient, data.YCoefficient, data.Text, data.CommentFont, data.Angle_Degree, data.CommentColor);

            // base.ID is used because the new ID setter would also touch m_comment, which is only
            // assigned on the line above.
            m_comment.ParentID = base.ID;

            // The analysis has to come first, because the Resizing setter below checks the
            // requested value against resizeByAnalysis.
            ResizingAndRange();  // first
            this.Resizing = data.Resizing;     // subsequently
            rcFrame = FrameArea;

            m_tag = data.Tag;
            this.Visible = data.Visible;
            this.VisibleAsMember = data.VisibleAsMember;
            this.Movable = data.Movable;
            this.TransparentForMover = data.TransparentForMover;
        }

        /// <summary>
        /// Comment relative to the control in x/y-coefficients of rectangle-area
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="resizeForced"></param>
        /// <param name="nodesize"></param>
        /// <param name="frwidth"></param>
        /// <param name="xCoef"></param>       x-coefficient in the rectangle area of the control
        /// <param name="yCoef"></param>       y-coefficient
        /// <param name="txt"></param>
        /// <param name="fnt"></param>
        /// <param name="angDeg"></param>      counterclockwise angle in degrees
        /// <param name="clr"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Resizing resizeForced,
            int nodesize, int frwidth,
            double xCoef, double yCoef,
            string txt,
            Font fnt,
            double angDeg,
            Color clr)
        {
            formParent = form;
            m_control = ctrl;

            // The frame is at least 2 pixels wide, and the node size is never smaller than the
            // frame width. For example, frwidth -1 and nodesize 3 give a frame of 2 and nodes of
            // 3.
            m_framewidth = Math.Max(Math.Abs(frwidth), 2);
            nodesOut = Math.Max(m_framewidth, Math.Abs(nodesize));

            m_comment = new CommentToRect(form, m_control.Bounds, xCoef, yCoef, txt, fnt, angDeg, clr);
            // ID here goes through the new property, which sets the comment's ParentID as well.
            m_comment.ParentID = ID;

            // The analysis must come before DefineResize, which reads resizeByAnalysis.
            ResizingAndRange();  // first
            DefineResize(resizeForced); // subsequently

            rcFrame = FrameArea;
        }

        /// <summary>
        /// same as above, but with angle=0° as given value
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="resizeForced"></param>
        /// <param name="nodesize"></param>
        /// <param name="frwidth"></param>
        /// <param name="xCoef"></param>
        /// <param name="yCoef"></param>
        /// <param name="txt"></param>
        /// <param name="fnt"></param>
        /// <param name="clr"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Resizing resizeForced,
            int nodesize, int frwidth,
            double xCoef, double yCoef,
            string txt,
            Font fnt,
            Color clr)
            : this(form, ctrl, resizeForced, nodesize, frwidth, xCoef, yCoef, txt, fnt,
            0.0, clr)
        { }

        /// <summary>
        /// frwidth and nodesize as default
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="resizeForced"></param>
        /// <param name="xCoef"></param>
        /// <param name="yCoef"></param>
        /// <param name="txt"></param>
        /// <param name="fnt"></param>
        /// <param name="angDeg"></param>
        /// <param name="clr"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Resizing resizeForced,
            double xCoef, double yCoef,
            string txt,
            Font fnt,
            double angDeg,
            Color clr)
            : this(form, ctrl, resizeForced, 6, 6, xCoef, yCoef, txt, fnt, angDeg, clr)
        { }

        /// <summary>
        /// with angDeg = 0°
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="resizeForced"></param>
        /// <param name="xCoef"></param>
        /// <param name="yCoef"></param>
        /// <param name="txt"></param>
        /// <param name="fnt"></param>
        /// <param name="clr"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Resizing resizeForced,
            double xCoef, double yCoef,
            string txt,
            Font fnt,
            Color clr)
            : this(form, ctrl, resizeForced, 6, 6, xCoef, yCoef, txt, fnt, 0.0, clr)
        { }

        /// <summary>
        /// as default up to angle and color
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="resizeForced"></param>
        /// <param name="xCoef"></param>
        /// <param name="yCoef"></param>
        /// <param name="txt"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Resizing resizeForced,
            double xCoef, double yCoef,
            string txt)
            : this(form, ctrl, resizeForced, 6, 6, xCoef, yCoef, txt, form.Font, 0.0, form.ForeColor)
        { }

        /// <summary>
        /// frame's and frame node's width given, resizing as default
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="nodesize"></param>
        /// <param name="frwidth"></param>
        /// <param name="xCoef"></param>
        /// <param name="yCoef"></param>
        /// <param name="txt"></param>
        /// <param name="fnt"></param>
        /// <param name="angDeg"></param>
        /// <param name="clr"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            int nodesize, int frwidth,
            double xCoef, double yCoef,
            string txt,
            Font fnt,
            double angDeg,
            Color clr)
            : this(form, ctrl, Resizing.Any, nodesize, frwidth, xCoef, yCoef, txt, fnt, angDeg, clr)
        { }

        /// <summary>
        /// with angle = 0.0
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="nodesize"></param>
        /// <param name="frwidth"></param>
        /// <param name="xCoef"></param>
        /// <param name="yCoef"></param>
        /// <param name="txt"></param>
        /// <param name="fnt"></param>
        /// <param name="clr"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            int nodesize, int frwidth,
            double xCoef, double yCoef,
            string txt,
            Font fnt,
            Color clr)
            : this(form, ctrl, nodesize, frwidth, xCoef, yCoef, txt, fnt, 0.0, clr)
        { }

        /// <summary>
        /// to frame and node widths as default
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="xCoef"></param>
        /// <param name="yCoef"></param>
        /// <param name="txt"></param>
        /// <param name="fnt"></param>
        /// <param name="angDeg"></param>
        /// <param name="clr"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            double xCoef, double yCoef,
            string txt,
            Font fnt,
            double angDeg,
            Color clr)
            : this(form, ctrl, 6, 6, xCoef, yCoef, txt, fnt, angDeg, clr)
        { }

        /// <summary>
        /// with angle = 0.0
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="xCoef"></param>
        /// <param name="yCoef"></param>
        /// <param name="txt"></param>
        /// <param name="fnt"></param>
        /// <param name="clr"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            double xCoef, double yCoef,
            string txt,
            Font fnt,
            Color clr)
            : this(form, ctrl, 6, 6, xCoef, yCoef, txt, fnt, 0.0, clr)
        { }

        /// <summary>
        /// as default to angle and color
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="xCoef"></param>
        /// <param name="yCoef"></param>
        /// <param name="txt"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            double xCoef, double yCoef,
            string txt)
            : this(form, ctrl, 6, 6, xCoef, yCoef, txt, form.Font, 0.0, form.ForeColor)
        { }

        /// <summary>
        /// position of comment in local-point-position-coordinates
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="resizeForced"></param>
        /// <param name="nodesize"></param>
        /// <param name="frwidth"></param>
        /// <param name="pt"></param>          point in local-point-position-coordinates
        /// <param name="txt"></param>
        /// <param name="fnt"></param>
        /// <param name="angDeg"></param>
        /// <param name="clr"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Resizing resizeForced,
            int nodesize, int frwidth,
            Point pt,
            string txt,
            Font fnt,
            double angDeg,
            Color clr)
            : this(form, ctrl, resizeForced, nodesize, frwidth,
            Auxi_Geometry.CoefficientByCoor(ctrl.Bounds.Left, ctrl.Bounds.Right, pt.X),
            Auxi_Geometry.CoefficientByCoor(ctrl.Bounds.Top, ctrl.Bounds.Bottom, pt.Y),
            txt, fnt, angDeg, clr)
        { }

        /// <summary>
        /// wit nodesize and frame width as default
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl">embracing reference</param>
        /// <param name="resizeForced"></param>
        /// <param name="pt"></param>
        /// <param name="txt"></param>
        /// <param name="fnt"></param>
        /// <param name="angDeg"></param>
        /// <param name="clr"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Resizing resizeForced,
            Point pt,
            string txt,
            Font fnt,
            double angDeg,
            Color clr)
            : this(form, ctrl, resizeForced, 6, 6, pt, txt, fnt, angDeg, clr)
        { }

        /// <summary>
        /// with angle=0° and color value for the comment's text
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="resizeForced"></param>
        /// <param name="pt"></param>        point in local point-position-coordinates
        /// <param name="txt"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Resizing resizeForced,
            Point pt,
            string txt)
            : this(form, ctrl, resizeForced, 6, 6, pt, txt, form.Font, 0.0, form.ForeColor)
        { }

        /// <summary>
        /// nodesize and framewidth explicit, resizing as default
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="nodesize"></param>
        /// <param name="frwidth"></param>
        /// <param name="pt"></param>
        /// <param name="txt"></param>
        /// <param name="fnt"></param>
        /// <param name="angDeg"></param>
        /// <param name="clr"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            int nodesize, int frwidth,
            Point pt,
            string txt,
            Font fnt,
            double angDeg,
            Color clr)
            : this(form, ctrl, Resizing.Any, nodesize, frwidth, pt, txt, fnt, angDeg, clr)
        { }

        /// <summary>
        /// nodesize and frame width as default values
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl">embracing reference</param>
        /// <param name="pt"></param>
        /// <param name="txt"></param>
        /// <param name="fnt"></param>
        /// <param name="angDeg"></param>
        /// <param name="clr"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Point pt,
            string txt,
            Font fnt,
            double angDeg,
            Color clr)
            : this(form, ctrl, 6, 6, pt, txt, fnt, angDeg, clr)
        { }

        /// <summary>
        /// nodesize etc default, angDeg=0°
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="pt">point in local point-position-coordinates</param>
        /// <param name="txt"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Point pt,
            string txt)
            : this(form, ctrl, 6, 6, pt, txt, form.Font, 0.0, form.ForeColor)
        { }

        /// <summary>
        /// comment given as object
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="resizeForced"></param>
        /// <param name="nodesize"></param>
        /// <param name="frwidth"></param>
        /// <param name="cmnt"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Resizing resizeForced,
            int nodesize, int frwidth,
            CommentToRect cmnt)
        {
            // The comment object is attached to this control, and its parent rectangle is reset to
            // the control's current bounds.
            cmnt.ParentRect = ctrl.Bounds;

            formParent = form;
            m_control = ctrl;

            m_framewidth = Math.Max(Math.Abs(frwidth), 2);
            nodesOut = Math.Max(m_framewidth, Math.Abs(nodesize));
            m_comment = cmnt;
            m_comment.ParentID = ID;

            ResizingAndRange();  // first
            DefineResize(resizeForced); // subsequently

            rcFrame = FrameArea;
        }

        /// <summary>
        /// nodesize and framewidth as default
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="resizeForced"></param>
        /// <param name="cmnt"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Resizing resizeForced,
            CommentToRect cmnt)
            : this(form, ctrl, resizeForced, 6, 6, cmnt)
        { }

        /// <summary>
        /// cmnt and width default for angDeg = 0° and no frame-offset
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="radCorners"></param>
        /// <param name="frwidth"></param>
        /// <param name="cmnt"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            int radCorners, int frwidth,
            CommentToRect cmnt)
            : this(form, ctrl, Resizing.Any, radCorners, frwidth, cmnt)
        { }


        /// <summary>
        /// nodesize and radCorners as default and angDeg=0°
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="cmnt"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            CommentToRect cmnt)
            : this(form, ctrl, Resizing.Any, 6, 6, cmnt)
        { }

        /// <summary>
        /// Commentposition relative to one of the sides of the control's rectangle area
        /// The side's center is the zero-coefficient for each direction
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="resizeForced"></param>
        /// <param name="nodesize"></param>
        /// <param name="frwidth"></param>
        /// <param name="side">N/E/S/W-side of the control's rectangle area</param>
        /// <param name="space">in pixels for standstill</param>
        /// <param name="txt"></param>
        /// <param name="fnt"></param>
        /// <param name="angDeg">counterclockwise angle in degrees</param>
        /// <param name="clr"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Resizing resizeForced,
            int nodesize, int frwidth,
            Side side, int space,
            string txt,
            Font fnt,
            double angDeg,
            Color clr)
        {
            formParent = form;
            m_control = ctrl;

            m_framewidth = Math.Max(Math.Abs(frwidth), 2);
            nodesOut = Math.Max(m_framewidth, Math.Abs(nodesize));

            // The measured text size sets the comment's centre, so it is half the text width or
            // height plus space away from the chosen side.
            Size szText = Auxi_Geometry.RoundMeasureString(form, txt, fnt);
            space = Math.Abs(space);

            Point pt;
            switch (side)
            {
                // Any side not listed falls to E.
                case Side.E:
                default:
                    {
                        Point pMid = Auxi_Geometry.Middle(ctrl.Bounds);
                        // For example, with Right 100, space 4 and a text 40 pixels wide, the
                        // comment centre is at x = 100 + 4 + 20 = 124.
                        pt = new Point(ctrl.Right + (space + szText.Width / 2), pMid.Y);
                        break;
                    }

                case Side.W:
                    {
                        Point pMid = Auxi_Geometry.Middle(ctrl.Bounds);
                        pt = new Point(ctrl.Left - (space + szText.Width / 2), pMid.Y);
                        break;
                    }

                case Side.N:
                    {
                        Point pMid = Auxi_Geometry.Middle(ctrl.Bounds);
                        pt = new Point(pMid.X, ctrl.Top - (space + szText.Height / 2));
                        break;
                    }

                case Side.S:
                    {
                        Point pMid = Auxi_Geometry.Middle(ctrl.Bounds);
                        pt = new Point(pMid.X, ctrl.Bottom + (space + szText.Height / 2));
                        break;
                    }
            }

            m_comment = new CommentToRect(form, m_control.Bounds, pt, txt, fnt, angDeg, clr);
            m_comment.ParentID = ID;

            ResizingAndRange();  // first
            DefineResize(resizeForced); // subsequently

            rcFrame = FrameArea;
        }

        /// <summary>
        /// as above, but with angDeg=0° as value
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="resizeForced"></param>
        /// <param name="nodesize"></param>
        /// <param name="frwidth"></param>
        /// <param name="side"></param>
        /// <param name="space"></param>
        /// <param name="txt"></param>
        /// <param name="fnt"></param>
        /// <param name="clr"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Resizing resizeForced,
            int nodesize, int frwidth,
            Side side, int space,
            string txt,
            Font fnt,
            Color clr)
            : this(form, ctrl, resizeForced, nodesize, frwidth, side, space, txt, fnt, 0.0, clr)
        { }

        /// <summary>
        /// frame's and node's width as default
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="resizeForced"></param>
        /// <param name="side"></param>
        /// <param name="space"></param>
        /// <param name="txt"></param>
        /// <param name="fnt"></param>
        /// <param name="angDeg"></param>
        /// <param name="clr"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Resizing resizeForced,
            Side side, int space,
            string txt,
            Font fnt,
            double angDeg,
            Color clr)
            : this(form, ctrl, resizeForced, 6, 6, side, space, txt, fnt, angDeg, clr)
        { }

        /// <summary>
        /// with angDeg = 0.0
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="resizeForced"></param>
        /// <param name="side"></param>
        /// <param name="space"></param>
        /// <param name="txt"></param>
        /// <param name="fnt"></param>
        /// <param name="clr"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Resizing resizeForced,
            Side side, int space,
            string txt,
            Font fnt,
            Color clr)
            : this(form, ctrl, resizeForced, 6, 6, side, space, txt, fnt, 0.0, clr)
        {
        }

        /// <summary>
        /// as default to angle and color
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="resizeForced"></param>
        /// <param name="side"></param>
        /// <param name="space"></param>
        /// <param name="txt"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Resizing resizeForced,
            Side side, int space,
            string txt)
            : this(form, ctrl, resizeForced, 6, 6, side, space, txt, form.Font, 0.0, form.ForeColor)
        { }

        /// <summary>
        /// space as default
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="resizeForced"></param>
        /// <param name="side"></param>
        /// <param name="txt"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Resizing resizeForced,
            Side side,
            string txt)
            : this(form, ctrl, resizeForced, 6, 6, side, 4, txt, form.Font, 0.0, form.ForeColor)
        { }

        /// <summary>
        /// angle = 0° and control's color as comment's color
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="resizeForced"></param>
        /// <param name="side"></param>
        /// <param name="txt"></param>
        /// <param name="fnt"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Resizing resizeForced,
            Side side,
            string txt,
            Font fnt)
            : this(form, ctrl, resizeForced, 6, 6, side, 4, txt, fnt, 0.0, form.ForeColor)
        { }

        /// <summary>
        /// node size and framewidth given explicit, resizing as default
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="nodesize"></param>
        /// <param name="frwidth"></param>
        /// <param name="side"></param>
        /// <param name="space"></param>
        /// <param name="txt"></param>
        /// <param name="fnt"></param>
        /// <param name="angDeg"></param>
        /// <param name="clr"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            int nodesize, int frwidth,
            Side side, int space,
            string txt,
            Font fnt,
            double angDeg,
            Color clr)
            : this(form, ctrl, Resizing.Any, nodesize, frwidth, side, space, txt, fnt, angDeg, clr)
        { }

        /// <summary>
        /// node and framewidth default
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="side"></param>
        /// <param name="space"></param>
        /// <param name="txt"></param>
        /// <param name="fnt"></param>
        /// <param name="angDeg"></param>
        /// <param name="clr"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Side side, int space,
            string txt,
            Font fnt,
            double angDeg,
            Color clr)
            : this(form, ctrl, 6, 6, side, space, txt, fnt, angDeg, clr)
        { }

        /// <summary>
        /// angle = 0°
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="side"></param>
        /// <param name="space"></param>
        /// <param name="txt"></param>
        /// <param name="fnt"></param>
        /// <param name="clr"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Side side, int space,
            string txt,
            Font fnt,
            Color clr)
            : this(form, ctrl, 6, 6, side, space, txt, fnt, 0.0, clr)
        {
        }

        /// <summary>
        /// as default to angle and color
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="side"></param>
        /// <param name="space"></param>
        /// <param name="txt"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Side side, int space,
            string txt)
            : this(form, ctrl, 6, 6, side, space, txt, form.Font, 0.0, form.ForeColor)
        { }

        /// <summary>
        /// space as default
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="side"></param>
        /// <param name="txt"></param>
        /// <param name="fnt"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Side side,
            string txt,
            Font fnt)
            : this(form, ctrl, 6, 6, side, 4, txt, fnt, 0.0, form.ForeColor)
        { }

        /// <summary>
        /// no angle and no color
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="side"></param>
        /// <param name="txt"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Side side,
            string txt)
            : this(form, ctrl, 6, 6, side, 4, txt, form.Font, 0.0, form.ForeColor)
        { }

        /// <summary>
        /// relative side-position of the comment and an alignment to obtain a more detailed position
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="resizeForced"></param>
        /// <param name="nodesize"></param>
        /// <param name="frwidth"></param>
        /// <param name="side"></param>
        /// <param name="alignment"></param>
        /// <param name="space"></param>
        /// <param name="txt"></param>
        /// <param name="fnt"></param>
        /// <param name="angDeg"></param>
        /// <param name="clr"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Resizing resizeForced,
            int nodesize, int frwidth,
            Side side, SideAlignment alignment, int space,
            string txt,
            Font fnt,
            double angDeg,
            Color clr)
        {
            formParent = form;
            m_control = ctrl;

            m_framewidth = Math.Max(Math.Abs(frwidth), 2);
            nodesOut = Math.Max(m_framewidth, Math.Abs(nodesize));

            Size szText = Auxi_Geometry.RoundMeasureString(form, txt, fnt);
            space = Math.Abs(space);

            Point pMid = Auxi_Geometry.Middle(ctrl.Bounds);
            int x = pMid.X;
            int y = pMid.Y;
            switch (side)
            {
                case Side.E:
                // Any side not listed falls to E. For E and W, Left and Right alignment mean the
                // top and bottom edges of the control. An alignment not listed keeps the middle y.
                default:
                    {
                        x = ctrl.Right + space + szText.Width / 2;
                        switch (alignment)
                        {
                            case SideAlignment.Left: { y = ctrl.Top + szText.Height / 2; break; }
                            case SideAlignment.Center: { y = pMid.Y; break; }
                            case SideAlignment.Right: { y = ctrl.Bottom - szText.Height / 2; break; }
                        }
                        break;
                    }

                case Side.W:
                    {
                        x = ctrl.Left - (space + szText.Width / 2);
                        switch (alignment)
                        {
                            case SideAlignment.Left: { y = ctrl.Top + szText.Height / 2; break; }
                            case SideAlignment.Center: { y = pMid.Y; break; }
                            case SideAlignment.Right: { y = ctrl.Bottom - szText.Height / 2; break; }
                        }
                        break;
                    }

                case Side.N:
                    {
                        y = ctrl.Top - (space + szText.Height / 2);
                        switch (alignment)
                        {
                            case SideAlignment.Left: { x = ctrl.Left + szText.Width / 2; break; }
                            case SideAlignment.Center: { x = pMid.X; break; }
                            case SideAlignment.Right: { x = ctrl.Right - szText.Width / 2; break; }
                        }
                        break;
                    }

                case Side.S:
                    {
                        y = ctrl.Bottom + space + szText.Height / 2;
                        switch (alignment)
                        {
                            case SideAlignment.Left: { x = ctrl.Left + szText.Width / 2; break; }
                            case SideAlignment.Center: { x = pMid.X; break; }
                            case SideAlignment.Right: { x = ctrl.Right - szText.Width / 2; break; }
                        }
                        break;
                    }
            }

            m_comment = new CommentToRect(form, m_control.Bounds, new Point(x, y), txt, fnt, angDeg, clr);
            m_comment.ParentID = ID;

            ResizingAndRange();  // first
            DefineResize(resizeForced); // subsequently

            rcFrame = FrameArea;
        }

        /// <summary>
        /// node and frame widths default
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="resizeForced"></param>
        /// <param name="side"></param>
        /// <param name="alignment"></param>
        /// <param name="space"></param>
        /// <param name="txt"></param>
        /// <param name="fnt"></param>
        /// <param name="angDeg"></param>
        /// <param name="clr"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Resizing resizeForced,
            Side side, SideAlignment alignment, int space,
            string txt,
            Font fnt,
            double angDeg,
            Color clr)
            : this(form, ctrl, resizeForced, 6, 6, side, alignment, space, txt, fnt, angDeg, clr)
        { }

        /// <summary>
        /// first frame and node widths default WITHOUT angle given. Color is explicit
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="resizeForced"></param>
        /// <param name="side"></param>
        /// <param name="alignment"></param>
        /// <param name="space"></param>
        /// <param name="txt"></param>
        /// <param name="fnt"></param>
        /// <param name="clr"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Resizing resizeForced,
            Side side, SideAlignment alignment, int space,
            string txt,
            Font fnt,
            Color clr)
            : this(form, ctrl, resizeForced, 6, 6, side, alignment, space, txt, fnt, 0.0, clr)
        { }

        /// <summary>
        /// frame and node widths as default to angle and color
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="resizeForced"></param>
        /// <param name="side"></param>
        /// <param name="alignment"></param>
        /// <param name="space"></param>
        /// <param name="txt"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Resizing resizeForced,
            Side side, SideAlignment alignment, int space,
            string txt)
            : this(form, ctrl, resizeForced, 6, 6, side, alignment, space, txt, form.Font, 0.0, form.ForeColor)
        { }

        /// <summary>
        /// same as above, but with space as default
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="resizeForced"></param>
        /// <param name="side"></param>
        /// <param name="alignment"></param>
        /// <param name="txt"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Resizing resizeForced,
            Side side, SideAlignment alignment,
            string txt)
            : this(form, ctrl, resizeForced, 6, 6, side, alignment, 4, txt, form.Font, 0.0, form.ForeColor)
        { }

        /// <summary>
        /// resizing as default
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="nodesize"></param>
        /// <param name="frwidth"></param>
        /// <param name="side"></param>
        /// <param name="alignment"></param>
        /// <param name="space"></param>
        /// <param name="txt"></param>
        /// <param name="fnt"></param>
        /// <param name="angDeg"></param>
        /// <param name="clr"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            int nodesize, int frwidth,
            Side side, SideAlignment alignment,
            int space,
            string txt,
            Font fnt,
            double angDeg,
            Color clr)
            : this(form, ctrl, Resizing.Any, nodesize, frwidth, side, alignment, space, txt, fnt, angDeg, clr)
        { }

        /// <summary>
        /// node and frame widths as default
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="side"></param>
        /// <param name="alignment"></param>
        /// <param name="space"></param>
        /// <param name="txt"></param>
        /// <param name="fnt"></param>
        /// <param name="angDeg"></param>
        /// <param name="clr"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Side side, SideAlignment alignment, int space,
            string txt,
            Font fnt,
            double angDeg,
            Color clr)
            : this(form, ctrl, 6, 6, side, alignment, space, txt, fnt, angDeg, clr)
        { }

        /// <summary>
        /// WITHOUT angle
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="side"></param>
        /// <param name="alignment"></param>
        /// <param name="space"></param>
        /// <param name="txt"></param>
        /// <param name="fnt"></param>
        /// <param name="clr"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Side side, SideAlignment alignment, int space,
            string txt,
            Font fnt,
            Color clr)
            : this(form, ctrl, 6, 6, side, alignment, space, txt, fnt, 0.0, clr)
        { }

        /// <summary>
        /// as default to angle and color
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="side"></param>
        /// <param name="alignment"></param>
        /// <param name="space"></param>
        /// <param name="txt"></param>
        /// <param name="fnt"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Side side, SideAlignment alignment, int space,
            string txt,
            Font fnt)
            : this(form, ctrl, 6, 6, side, alignment, space, txt, fnt, 0.0, form.ForeColor)
        { }

        /// <summary>
        /// font as default 
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="side"></param>
        /// <param name="alignment"></param>
        /// <param name="space"></param>
        /// <param name="txt"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Side side, SideAlignment alignment, int space,
            string txt)
            : this(form, ctrl, 6, 6, side, alignment, space, txt, form.Font, 0.0, form.ForeColor)
        { }

        /// <summary>
        /// no angle and color
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="side"></param>
        /// <param name="alignment"></param>
        /// <param name="txt"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Side side, SideAlignment alignment,
            string txt)
            : this(form, ctrl, 6, 6, side, alignment, 4, txt, form.Font, 0.0, form.ForeColor)
        { }

        /// <summary>
        /// relative side-position of the comment along a side of the rectangle-area of the control
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="resizeForced"></param>
        /// <param name="nodesize"></param>
        /// <param name="frwidth"></param>
        /// <param name="side"></param>
        /// <param name="coefAlongSide">coefficient named e_s. 0 &lt;= e_s &lt;= 1</param>
        /// <param name="space"></param>
        /// <param name="txt"></param>
        /// <param name="fnt"></param>
        /// <param name="angDeg"></param>
        /// <param name="clr"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Resizing resizeForced,
            int nodesize, int frwidth,
            Side side, double coefAlongSide, int space,
            string txt,
            Font fnt,
            double angDeg,
            Color clr)
        {
            formParent = form;
            m_control = ctrl;

            m_framewidth = Math.Max(Math.Abs(frwidth), 2);
            nodesOut = Math.Max(m_framewidth, Math.Abs(nodesize));

            Size szText = Auxi_Geometry.RoundMeasureString(form, txt, fnt);
            space = Math.Abs(space);
            // The coefficient is clamped to 0..1. At 0 the text lines up with the top or left end
            // of the side, and at 1 with the bottom or right end.
            coefAlongSide = Math.Min(Math.Max(0.0, coefAlongSide), 1.0);

            int x = 0;
            int y = 0;
            Rectangle rc = ctrl.Bounds;
            switch (side)
            {
                case Side.W:
                case Side.E:
                    {
                        int top = rc.Top + szText.Height / 2;
                        int bottom = rc.Bottom - szText.Height / 2;
                        // For example, Top 0, Bottom 100, a text 20 high and a coefficient of 0.5
                        // give top 10, bottom 90 and y = 50. If the text is taller than the
                        // control, bottom falls below top and the order is reversed.
                        y = top + Convert.ToInt32((bottom - top) * coefAlongSide);
                        x = (side == Side.W ? (rc.Left - (szText.Width / 2 + space)) : (rc.Right + (szText.Width / 2 + space)));
                        break;
                    }

                case Side.N:
                case Side.S:
                    {
                        int left = rc.Left + szText.Width / 2;
                        int right = rc.Right - szText.Width / 2;
                        x = left + Convert.ToInt32((right - left) * coefAlongSide);
                        y = (side == Side.N ? rc.Top - (szText.Height / 2 + space) : (rc.Bottom + szText.Height / 2 + space));
                        break;
                    }

            }

            m_comment = new CommentToRect(form, m_control.Bounds, new Point(x, y), txt, fnt, angDeg, clr);
            m_comment.ParentID = ID;

            ResizingAndRange();  // first
            DefineResize(resizeForced); // subsequently

            rcFrame = FrameArea;
        }

        /// <summary>
        /// node and frame widths as default
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="resizeForced"></param>
        /// <param name="side"></param>
        /// <param name="coefAlongSide">range 0..1</param>
        /// <param name="space"></param>
        /// <param name="txt"></param>
        /// <param name="fnt"></param>
        /// <param name="angDeg"></param>
        /// <param name="clr"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Resizing resizeForced,
            Side side, double coefAlongSide, int space,
            string txt,
            Font fnt,
            double angDeg,
            Color clr)
            : this(form, ctrl, resizeForced, 6, 6, side, coefAlongSide, space, txt, fnt, angDeg, clr)
        { }

        /// <summary>
        /// angle as default, color for the comment-text explicit
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="resizeForced"></param>
        /// <param name="side"></param>
        /// <param name="coefAlongSide">range 0..1</param>
        /// <param name="space"></param>
        /// <param name="txt"></param>
        /// <param name="fnt"></param>
        /// <param name="clr"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Resizing resizeForced,
            Side side, double coefAlongSide, int space,
            string txt,
            Font fnt,
            Color clr)
            : this(form, ctrl, resizeForced, 6, 6, side, coefAlongSide, space, txt, fnt, 0.0, clr)
        {
        }

        /// <summary>
        /// font, angle and color as default
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="resizeForced"></param>
        /// <param name="side"></param>
        /// <param name="coefAlongSide">range 0..1</param>
        /// <param name="space"></param>
        /// <param name="txt"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Resizing resizeForced,
            Side side, double coefAlongSide, int space,
            string txt)
            : this(form, ctrl, resizeForced, 6, 6, side, coefAlongSide, space, txt, form.Font, 0.0, form.ForeColor)
        {
        }

        /// <summary>
        /// space as default (explicit by angle and color not given)
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="resizeForced"></param>
        /// <param name="side"></param>
        /// <param name="coefAlongSide"></param>
        /// <param name="txt"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Resizing resizeForced,
            Side side, double coefAlongSide,
            string txt)
            : this(form, ctrl, resizeForced, 6, 6, side, coefAlongSide, 0, txt, form.Font, 0.0, form.ForeColor)
        { }

        /// <summary>
        /// resizing as default
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="side"></param>
        /// <param name="coefAlongSide"></param>
        /// <param name="txt"></param>
        /// <param name="fnt"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Side side, double coefAlongSide,
            string txt,
            Font fnt)
            : this(form, ctrl, Resizing.Any, 6, 6, side, coefAlongSide, 0, txt, fnt, 0.0, form.ForeColor)
        { }

        /// <summary>
        /// space, angle, color and resizing as default
        /// </summary>
        /// <param name="form"></param>
        /// <param name="ctrl"></param>
        /// <param name="side"></param>
        /// <param name="coefAlongSide"></param>
        /// <param name="txt"></param>
        public CommentedControl(
            Form form,
            Control ctrl,
            Side side, double coefAlongSide,
            string txt)
            : this(form, ctrl, Resizing.Any, 6, 6, side, coefAlongSide, 0, txt, form.Font, 0.0, form.ForeColor)
        { }

        #endregion


        #region Properties public

        /// <summary>
        /// rectangle of frame. Is a bit larger than the control's one.
        /// </summary>
        public Rectangle FrameArea
        {
            get
            {
                return new Rectangle(
                    m_control.Left - m_framewidth, m_control.Top - m_framewidth,
                    m_control.Width + 2 * m_framewidth, m_control.Height + 2 * m_framewidth);
            }
        }

        /// <summary>
        /// Rectangle around control plus its comment
        /// </summary>
        public Rectangle RectAround
        {
            get
            {
                Rectangle rc = m_control.Bounds;
                return Rectangle.Union(rc, m_comment.RectAround);
            }
        }


        /// <summary>
        /// Shift of control relative to RectAround
        /// </summary>
        public Size ControlShift
        {
            get
            {
                Rectangle rcR = RectAround;
                return new Size(m_control.Left - rcR.Left, m_control.Top - rcR.Top);
            }
        }

        /// <summary>
        /// This derives the resize directions the control's size limits allow, and the pixel range,
        /// from MinimumSize and MaximumSize, with every lower bound at least minsize. In WinForms a
        /// zero in MaximumSize means no limit, but here it is clamped up to the minimum. For
        /// example, min 0x0 and max 0x0 gives Resizing.None with range fixed at the current size,
        /// but no smaller than 10.
        /// </summary>
        private void ResizingAndRange()
        {
            int minW = m_control.MinimumSize.Width;
            int maxW = m_control.MaximumSize.Width;
            int minH = m_control.MinimumSize.Height;
            int maxH = m_control.MaximumSize.Height;

            // When width min equals max, width is fixed and only height can vary.
            if (minW == maxW)
            {
                if (minH == maxH)
                {
                    resizeByAnalysis = Resizing.None;
                    // With both dimensions fixed, the range is pinned to the current size, raised
                    // to minsize, so the size stays put.
                    minW = Math.Max(minsize, m_control.Width);
                    minH = Math.Max(minsize, m_control.Height);
                    range = new RectRange(minW, minW, minH, minH);
                }
                else
                {
                    minW = Math.Max(minsize, minW);
                    minH = Math.Max(minsize, minH);
                    // Raising maxH to at least minH keeps the range ordered. If max was below min,
                    // the dimension becomes fixed and the result is None or one-directional.
                    maxH = Math.Max(minH, maxH);
                    resizeByAnalysis = minH < maxH ? Resizing.NS : Resizing.None;
                    range = new RectRange(minW, minW, minH, maxH);
                }
            }
            else
            {
                minW = Math.Max(minsize, minW);
                maxW = Math.Max(minW, maxW);
                if (minH == maxH)
                {
                    minH = Math.Max(minsize, minH);
                    resizeByAnalysis = minW < maxW ? Resizing.WE : Resizing.None;
                    range = new RectRange(minW, maxW, minH, minH);
                }
                else
                {
                    minH = Math.Max(minsize, minH);
                    maxH = Math.Max(minH, maxH);
                    // When minW equals maxW here, it can only be because clamping made them equal,
                    // so width counts as fixed.
                    if (minW != maxW)
                    {
                        resizeByAnalysis = minH < maxH ? Resizing.Any : Resizing.WE;
                    }
                    else
                    {
                        resizeByAnalysis = minH < maxH ? Resizing.NS : Resizing.None;
                    }
                    range = new RectRange(minW, maxW, minH, maxH);
                }
            }
        }

        /// <summary>
        /// A forced resizing can only narrow what the size limits allow. Any takes whatever is
        /// forced, NS or WE can only be reduced to None, and None stays None. It must run after
        /// ResizingAndRange has set resizeByAnalysis.
        /// </summary>
        private void DefineResize(Resizing resizeForced)
        {
            switch (resizeByAnalysis)
            {
                case Resizing.Any: resize = resizeForced; break;
                // Any forced value except None, even WE, keeps NS, because the limits do not allow
                // width changes.
                case Resizing.NS: resize = (resizeForced == Resizing.None) ? resizeForced : resizeByAnalysis; break;
                case Resizing.WE: resize = (resizeForced == Resizing.None) ? resizeForced : resizeByAnalysis; break;
                case Resizing.None: resize = resizeByAnalysis; break;
            }
        }

        /// <summary>
        /// Overriden property indicating no need to cover this graphical object by
        /// a circle-shaped small object
        /// </summary>
        public sealed override bool ShowCover
        {
            // A false value means no cover circle is drawn over this object.
            get { return false; }
        }

        /// <summary>
        /// Supported version of the data-format. Needed for registry / file
        /// </summary>
        public int Version
        {
            get { return m_version; }
        }

        /// <summary>
        /// Form on which the control and its comment are placed
        /// </summary>
        public Form ParentForm
        {
            get { return formParent; }
        }

        /// <summary>
        /// identification number; the comment gets it as its parent ID
        /// </summary>
        public new long ID
        {
            get { return base.ID; }
            // The comment's parent ID is kept in step with this ID.
            set { base.ID = value; m_comment.ParentID = base.ID; }
        }

        /// <summary>
        /// if this object should be visible
        /// </summary>
        public new bool Visible
        {
            get { return base.Visible; }
            // The control is shown only when both Visible and VisibleAsMember are true.
            set { base.Visible = value; m_control.Visible = base.Visible && base.VisibleAsMember; }
        }

        /// <summary>
        /// if this object should be visible when it is a member of a mover
        /// </summary>
        public new bool VisibleAsMember
        {
            get { return base.VisibleAsMember; }
            set { base.VisibleAsMember = value; m_control.Visible = base.Visible && base.VisibleAsMember; }
        }

        /// <summary>
        /// if the object is movable
        /// </summary>
        public new bool Movable
        {
            get { return base.Movable; }
            set { m_comment.Movable = value; base.Movable = value; }
        }

        /// <summary>
        /// if this object is transparent for mouse-down, i.e. 'does not exist' for the mover with movable objects
        /// </summary>
        public new bool TransparentForMover
        {
            get
            {
                return base.TransparentForMover;
            }
            set
            {
                m_comment.TransparentForMover = value; base.TransparentForMover = value;
            }
        }

        /// <summary>
        /// Object for the control
        /// </summary>
        public Control Control
        {
            get { return m_control; }
        }

        /// <summary>
        /// Object for the comment
        /// </summary>
        public CommentToRect Comment
        {
            get { return m_comment; }
        }

        /// <summary>
        /// Color of the comment (given as Color-definition)
        /// </summary>
        public Color CommentColor
        {
            get { return m_comment.Color; }
            set { m_comment.Color = value; }
        }

        /// <summary>
        /// Font of the comment (given as Font-definition)
        /// </summary>
        public Font CommentFont
        {
            get { return m_comment.Font; }
            set { m_comment.Font = value; CheckOverlapByControl(); DefineCover(); }
        }

        /// <summary>
        /// Text of the comment
        /// </summary>
        public string CommentText
        {
            get { return m_comment.Text; }
            set
            {
                // Null or empty text is ignored, so the comment always keeps some text.
                if (string.IsNullOrEmpty(value)) return;
                m_comment.Text = value; CheckOverlapByControl(); DefineCover();
            }
        }

        /// <summary>
        /// If the comment lies fully inside the control inflated by twice the frame width, it is
        /// moved with coefficient y = -12, which places it above the control.
        /// </summary>
        private void CheckOverlapByControl()
        {
            Rectangle rcC = m_comment.RectAround;
            Rectangle rcCt = m_control.Bounds;
            rcCt.Inflate(m_framewidth * 2, m_framewidth * 2);
            if (rcCt.Contains(rcC))
            {
                m_comment.NewLocationByCoefficients(0.0, -12.0);
            }
        }

        /// <summary>
         /// Common font of the comment and the control (given as Font-definition)
         /// </summary>
        public Font Font
        {
            get { return m_control.Font; }
            // The comment's parent rectangle is updated after the control's font change, since the
            // control may have resized itself.
            set { m_control.Font = value; m_control.Update(); InformRelatedElements(); m_comment.Font = value; CheckOverlapByControl(); DefineCover(); }
        }
        
        /// <summary>
        /// Font of the control (given as Font-definition)
        /// </summary>
        public Font ControlFont
        {
            get { return m_control.Font; }
            set { m_control.Font = value; m_control.Update(); InformRelatedElements(); CheckOverlapByControl(); DefineCover(); }
        }

        /// <summary>
        /// Control's color of background
        /// </summary>
        public Color ControlColor
        {
            get { return m_control.BackColor; }
            set { m_control.BackColor = value; }
        }

        /// <summary>
        /// Position of the control (i.e. of its upper left corner)
        /// </summary>
        public Point ControlLocation
        {
            get { return m_control.Location; }
            // Relocation goes through Move, so the frame and the comment's parent rectangle follow
            // the control.
            set { this.Move(value.X - m_control.Left, value.Y - m_control.Top); }
        }

        /// <summary>
        /// Size of nodes in pixel
        /// </summary>
        public int NodeSize
        {
            get { return nodesOut; }
        }

        /// <summary>
        /// Width of frame around control. (2 &lt;= value)
        /// </summary>
        public int FrameWidth
        {
            get { return m_framewidth; }
            // The frame is kept at 2 pixels or more, and the frame rectangle and cover are
            // refreshed to match.
            set { m_framewidth = Math.Max(2, Math.Abs(value)); rcFrame = FrameArea; CheckOverlapByControl(); DefineCover(); }
        }

        /// <summary>
        /// Resizing behavior. Limited by the resizing-behavior of the
        /// control (if Min/MaxWidth etc.)
        /// </summary>
        public Resizing Resizing
        {
            get { return resize; }
            // This setter uses the same narrowing rules as DefineResize. For NS or WE, a value
            // other than None keeps the direction found by the analysis rather than widening it.
            set
            {
                if (resizeByAnalysis == Resizing.Any)
                {
                    resize = value;
                }
                else if (resizeByAnalysis == Resizing.NS || resizeByAnalysis == Resizing.WE)
                {
                    resize = (value == Resizing.None) ? Resizing.None : resizeByAnalysis;
                }
                else if (resizeByAnalysis == Resizing.None)
                {
                    resize = Resizing.None;
                }
                // The cover is rebuilt because its node layout depends on resize.
                DefineCover();
            }
        }
        #endregion

        #region Methods public

        /// <summary>
        /// Draws this object to a device context of this form (Graphics-object)
        /// </summary>
        /// <param name="grfx"></param>
        public void Draw(Graphics grfx)
        {
            // Only the comment is drawn here. The control is shown by the form itself, through its
            // Visible flag.
            if (!base.Visible || !base.VisibleAsMember)
            {
                return;
            }
            m_comment.Draw(grfx);
        }

        /// <summary>
        /// Putting all in a mover, one after the other, at a certain position
        /// </summary>
        /// <param name="mover"></param>
        /// <param name="iPos"></param>
        public void IntoMover(Mover mover, int iPos)
        {
            // A position beyond Count is ignored, and so is an object that is hidden.
            if (iPos < 0 || (mover.Count < iPos))
            {
                return;
            }
            if (!base.Visible || !base.VisibleAsMember)
            {
                return;
            }
            // The comment is inserted first and this object second at the same index, so this
            // object ends up ahead of its comment in the mover.
            mover.Insert(iPos, m_comment);
            mover.Insert(iPos, this);
        }

        /// <summary>
        /// Number to store all objects of this ensemble as one member in a mover
        /// </summary>
        public int PositionsInMover
        {
            // One position is for this object and the rest are for the comment, matching what
            // IntoMover inserts.
            get { return 1 + m_comment.PositionsInMover; }
        }

        /// <summary>
        /// general purpose, e.g. key for a dictionary, ...
        /// </summary>
        public string Tag
        {
            get { return m_tag; }
            set
            {
                // An empty tag is replaced by two spaces, so Tag is never null or empty.
                if (!string.IsNullOrEmpty(value)) { m_tag = value; return; }
                m_tag = "  ";
            }
        }

        /// <summary>
        /// A certain check of the comment's position relative to the control. If the control's frame overlaps with the comment, then improvement needed
        /// </summary>
        /// <param name="mover"></param>
        /// <returns></returns>     true if relocation was activated
        public bool CommentEnforcedRelocation(Mover mover)
        {
            // This uses the same overlap test as CheckOverlapByControl. After the move it also
            // lets the mover recheck its frames and asks the form to repaint.
            bool redraw = false;
            Rectangle rcC = m_comment.RectAround;      // how big the comment is
            Rectangle rcCt = m_control.Bounds;
            rcCt.Inflate(m_framewidth * 2, m_framewidth * 2);
            if (rcCt.Contains(rcC))
            {
                m_comment.NewLocationByCoefficients(0.0, -12.0);
                mover.CheckDependentFrames();
                formParent.Invalidate();
                redraw = true;
            }

            return redraw;
        }

        #endregion


        #region Overrides public

        /// <summary>
        /// override version with consideration of the lines around a control with location and size to recalculate as cover
        /// </summary>
        public override void DefineCover()
        {
            rcFrame = FrameArea;
            // Right and Bottom are exclusive in Rectangle, so minus 1 gives the last pixel covered
            // by the control.
            cover = new Cover(
                m_control.Left, m_control.Right - 1, m_control.Top, m_control.Bottom - 1,
                resize, this.Movable, nodesOut, m_framewidth);
            if (base.TransparentForMover)
            {
                cover.SetBehaviour(Behaviour.Transparent);
            }
        }

        /// <summary>
        /// overriden method
        /// </summary>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        public override void Move(int dx, int dy)
        {
            m_control.Left += dx;
            m_control.Top += dy;
            rcFrame.X += dx;
            rcFrame.Y += dy;
            InformRelatedElements();
        }

        private void InformRelatedElements()
        {
            m_comment.ParentRect = m_control.Bounds;    // pass control's actual bounds
        }

        /// <summary>
        /// overloaded method
        /// </summary>
        /// <param name="i"></param>
        /// <param name="dx"></param>
        /// <param name="dy"></param>
        /// <param name="ptM"></param>
        /// <param name="mb"></param>
        /// <returns></returns>
        public override bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons mb)
        {
            bool isMoved = false;
            if (mb == MouseButtons.Left)
            {
                // Node numbers go clockwise from the top left corner, 0 to 7, and 8 is the body
                // that moves the whole object. Each border moves only if the new size stays within
                // range, so a corner can change one dimension and not the other. A body move does
                // not set isMoved.
                switch (resize)
                {
                    case Resizing.Any:
                        {
                            int newWidth, newHeight;
                            switch (i)
                            {
                                case 0:
                                    {
                                        newHeight = m_control.Height - dy;
                                        if (range.MinHeight <= newHeight && newHeight <= range.MaxHeight)
                                        {
                                            MoveBorder_Top(dy);
                                            isMoved = true;
                                        }
                                        newWidth = m_control.Width - dx;
                                        if (range.MinWidth <= newWidth && newWidth <= range.MaxWidth)
                                        {
                                            MoveBorder_Left(dx);
                                            isMoved = true;
                                        }
                                        break;
                                    }

                                case 1:
                                    {
                                        newHeight = m_control.Height - dy;
                                        if (range.MinHeight <= newHeight && newHeight <= range.MaxHeight)
                                        {
                                            MoveBorder_Top(dy);
                                            isMoved = true;
                                        }
                                        break;
                                    }

                                case 2:
                                    {
                                        newHeight = m_control.Height - dy;
                                        if (range.MinHeight <= newHeight && newHeight <= range.MaxHeight)
                                        {
                                            MoveBorder_Top(dy);
                                            isMoved = true;
                                        }
                                        newWidth = m_control.Width + dx;
                                        if (range.MinWidth <= newWidth && newWidth <= range.MaxWidth)
                                        {
                                            MoveBorder_Right(dx);
                                            isMoved = true;
                                        }
                                        break;
                                    }

                                case 3:
                                    {
                                        newWidth = m_control.Width + dx;
                                        if (range.MinWidth <= newWidth && newWidth <= range.MaxWidth)
                                        {
                                            MoveBorder_Right(dx);
                                            isMoved = true;
                                        }
                                        break;
                                    }

                                case 4:
                                    {
                                        newHeight = m_control.Height + dy;
                                        if (range.MinHeight <= newHeight && newHeight <= range.MaxHeight)
                                        {
                                            MoveBorder_Bottom(dy);
                                            isMoved = true;
                                        }
                                        newWidth = m_control.Width + dx;
                                        if (range.MinWidth <= newWidth && newWidth <= range.MaxWidth)
                                        {
                                            MoveBorder_Right(dx);
                                            isMoved = true;
                                        }
                                        break;
                                    }

                                case 5:
                                    {
                                        newHeight = m_control.Height + dy;
                                        if (range.MinHeight <= newHeight && newHeight <= range.MaxHeight)
                                        {
                                            MoveBorder_Bottom(dy);
                                            isMoved = true;
                                        }
                                        break;
                                    }

                                case 6:
                                    {
                                        newHeight = m_control.Height + dy;
                                        if (range.MinHeight <= newHeight && newHeight <= range.MaxHeight)
                                        {
                                            MoveBorder_Bottom(dy);
                                            isMoved = true;
                                        }
                                        newWidth = m_control.Width - dx;
                                        if (range.MinWidth <= newWidth && newWidth <= range.MaxWidth)
                                        {
                                            MoveBorder_Left(dx);
                                            isMoved = true;
                                        }
                                        break;
                                    }

                                case 7:
                                    {
                                        newWidth = m_control.Width - dx;
                                        if (range.MinWidth <= newWidth && newWidth <= range.MaxWidth)
                                        {
                                            MoveBorder_Left(dx);
                                            isMoved = true;
                                        }
                                        break;
                                    }

                                case 8:
                                    {
                                        this.Move(dx, dy);
                                        break;
                                    }
                            }
                            break;
                        }


                    case Resizing.NS:
                        {
                            int newHeight;
                            switch (i)
                            {
                                case 0:
                                case 1:
                                case 2:
                                    {
                                        newHeight = m_control.Height - dy;
                                        if (range.MinHeight <= newHeight && newHeight <= range.MaxHeight)
                                        {
                                            MoveBorder_Top(dy);
                                            isMoved = true;
                                        }
                                        break;
                                    }

                                case 4:
                                case 5:
                                case 6:
                                    {
                                        newHeight = m_control.Height + dy;
                                        if (range.MinHeight <= newHeight && newHeight <= range.MaxHeight)
                                        {
                                            MoveBorder_Bottom(dy);
                                            isMoved = true;
                                        }
                                        break;
                                    }

                                case 8:
                                    {
                                        this.Move(dx, dy);
                                        break;
                                    }
                            }
                            break;
                        }


                    case Resizing.WE:
                        {
                            int newWidth;
                            switch (i)
                            {
                                case 0:
                                case 6:
                                case 7:
                                    {
                                        newWidth = m_control.Width - dx;
                                        if (range.MinWidth <= newWidth && newWidth <= range.MaxWidth)
                                        {
                                            MoveBorder_Left(dx);
                                            isMoved = true;
                                        }
                                        break;
                                    }

                                case 2:
                                case 3:
                                case 4:
                                    {
                                        newWidth = m_control.Width + dx;
                                        if (range.MinWidth <= newWidth && newWidth <= range.MaxWidth)
                                        {
                                            MoveBorder_Right(dx);
                                            isMoved = true;
                                        }
                                        break;
                                    }

                                case 8:
                                    {
                                        this.Move(dx, dy);
                                        break;
                                    }
                            }
                            break;
                        }


                    // With no resizing, any node drags the whole object.
                    case Resizing.None: { this.Move(dx, dy); break; }
                }
            }
            return isMoved;
        }

        /// <summary>
        /// Moving the top border changes Top and Height by opposite amounts, so the bottom stays
        /// where it is.
        /// </summary>
        private void MoveBorder_Top(int dy)
        {
            m_control.Top += dy;
            m_control.Height -= dy;
            rcFrame = FrameArea;
            InformRelatedElements();
        }

        private void MoveBorder_Bottom(int dy)
        {
            m_control.Height += dy;
            rcFrame = FrameArea;
            InformRelatedElements();
        }

        /// <summary>
        /// Left and Width change in opposite directions, so the right edge stays fixed.
        /// </summary>
        private void MoveBorder_Left(int dx)
        {
            m_control.Left += dx;
            m_control.Width -= dx;
            rcFrame = FrameArea;
            InformRelatedElements();
        }

        private void MoveBorder_Right(int dx)
        {
            m_control.Width += dx;
            rcFrame = FrameArea;
            InformRelatedElements();
        }

        #endregion

        #region Registry / File public

        /// <summary>
        /// stores all to the registry
        /// </summary>
        /// <param name="regkey"></param>
        /// <param name="name">name of the container for all data</param>
        public void IntoRegistry(RegistryKey regkey, string name)
        {
            try
            {
                // The item order here is the layout FromRegistry reads, 37 items in all. Numbers
                // are written with the current culture, and the reader parses them the same way.
                regkey.SetValue(name,
                    new string[] {
                        m_version.ToString(), Visible.ToString(), this.VisibleAsMember.ToString(), this.Movable.ToString(),
                        ID.ToString(), m_control.Left.ToString(), m_control.Top.ToString(), m_control.Width.ToString(), m_control.Height.ToString(),
                        m_control.MinimumSize.Width.ToString(), m_control.MinimumSize.Height.ToString(), m_control.MaximumSize.Width.ToString(), m_control.MaximumSize.Height.ToString(),
                        ((int)resize).ToString(), nodesOut.ToString(), m_framewidth.ToString(),
                        m_comment.XCoefficient.ToString(), m_comment.YCoefficient.ToString(), m_comment.Text, this.CommentFont.Name.ToString(), this.CommentFont.SizeInPoints.ToString(), ((int)this.CommentFont.Style).ToString(),
                        m_comment.Angle_Degree.ToString(),
                        m_comment.Color.A.ToString(), m_comment.Color.R.ToString(), m_comment.Color.G.ToString(), m_comment.Color.B.ToString(),
                        ParentID.ToString(), m_tag,
                        this.ControlFont.Name.ToString(), this.ControlFont.SizeInPoints.ToString(), ((int)this.ControlFont.Style).ToString(),
                        ControlColor.A.ToString(), ControlColor.R.ToString(), ControlColor.G.ToString(), ControlColor.B.ToString(),
                        TransparentForMover.ToString()
                    }, RegistryValueKind.MultiString);
            }
            catch { }
        }

        // static methods ----------

        /// <summary>
        /// builds up a control from a stored registry
        /// </summary>
        /// <param name="form"></param>
        /// <param name="regkey"></param>
        /// <param name="name">name of the container for all retrieved data</param>
        /// <param name="ctrl"></param>
        /// <returns></returns>
        public static CommentedControl FromRegistry(Form form, RegistryKey regkey, string name, Control ctrl)
        {
            try
            {
                string[] Arr;
                Arr = (string[])regkey.GetValue(name);

                if (Arr != null)
                {
                    // The registry array must hold exactly 37 items, the count IntoRegistry
                    // writes; any other length returns null instead of guessing at the field
                    // positions.
                    if (Arr.Length == 37)       // sufficient amount of items there
                    {
                        // version as first item
                        int actualVersion = int.Parse(Arr[0]);
                        // Only data written with version 609 is accepted, so a change to the
                        // stored layout needs a new version number here, in m_version and in
                        // FromFile together.
                        if (actualVersion == 609)
                        {
                            // Bounds and size limits go onto the control before the constructor
                            // runs, because ResizingAndRange reads MinimumSize and MaximumSize to
                            // fix the allowed resizing.
                            ctrl.Bounds = Auxi_Convert.ToRectangle(Arr, 5);
                            ctrl.MinimumSize = Auxi_Convert.ToSize(Arr, 9);
                            ctrl.MaximumSize = Auxi_Convert.ToSize(Arr, 11);

                            // ------------
                            CommentedControl clControl = new CommentedControl(
                                    form, ctrl,
                                    (Resizing)int.Parse(Arr[13]), int.Parse(Arr[14]), int.Parse(Arr[15]),
                                    double.Parse(Arr[16]), double.Parse(Arr[17]), Arr[18], Auxi_Convert.ToFont(Arr, 19), double.Parse(Arr[22]),
                                    Auxi_Convert.ToColor(Arr, 23));
                            if (clControl != null)
                            {
                                // Setting ID after construction also passes it to the comment as
                                // its parent ID, through the ID setter.
                                clControl.ID = long.Parse(Arr[4]);
                                clControl.ParentID = long.Parse(Arr[27]);
                                clControl.Tag = Arr[28];
                                clControl.ControlFont = Auxi_Convert.ToFont(Arr, 29);
                                clControl.ControlColor = Auxi_Convert.ToColor(Arr, 32);

                                // Visibility goes through the overriding setters, so the control's
                                // own Visible ends up as Visible and VisibleAsMember combined.
                                clControl.Visible = Boolean.Parse(Arr[1]);
                                clControl.VisibleAsMember = Boolean.Parse(Arr[2]);
                                clControl.Movable = Boolean.Parse(Arr[3]);
                                // TransparentForMover is only ever switched on here, so a fresh
                                // object keeps its default when the stored value is false.
                                if (Boolean.Parse(Arr[36])) { clControl.TransparentForMover = true; }
                            }
                            return clControl;
                        }
                    }
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        // file ----------

        /// <summary>
        /// all into a file given with a BinaryWriter
        /// </summary>
        /// <param name="bw">BinaryWriter object to given file to store the object</param>
        public void IntoFile(BinaryWriter bw)
        {
            try
            {
                // The version is written first so FromFile can reject other formats before it
                // reads anything else.
                bw.Write(m_version);    // always as first

                bw.Write(Visible);
                bw.Write(this.VisibleAsMember);
                bw.Write(this.Movable);

                bw.Write(ID);

                Auxi_IO.Write_Rectangle(bw, m_control.Bounds);
                Auxi_IO.Write_Size(bw, m_control.MinimumSize);
                Auxi_IO.Write_Size(bw, m_control.MaximumSize);
                bw.Write((int)resize);
                bw.Write(nodesOut);
                bw.Write(m_framewidth);

                // The write order from here must match the order of arguments read in FromFile's
                // constructor call, since the reader takes the fields in sequence.
                bw.Write(m_comment.XCoefficient);
                bw.Write(m_comment.YCoefficient);
                bw.Write(m_comment.Text);
                Auxi_IO.Write_Font(bw, this.CommentFont);
                bw.Write(m_comment.Angle_Degree);
                Auxi_IO.Write_Color(bw, m_comment.Color);

                bw.Write(ParentID);
                bw.Write(m_tag);
                Auxi_IO.Write_Font(bw, this.ControlFont);
                Auxi_IO.Write_Color(bw, this.ControlColor);

                bw.Write(this.TransparentForMover);
            }
            catch { }
        }

        /// <summary>
        /// builds up the 'commentedcontrol'-object again from a file
        /// </summary>
        /// <param name="form">owning form for comment-placing</param>
        /// <param name="br">file to read from</param>
        /// <param name="ctrl">control that will be owned subsequently also by the mover</param>
        /// <returns></returns>
        public static CommentedControl FromFile(Form form, BinaryReader br, Control ctrl)
        {
            try
            {
                // FromFile assumes the reader is at the start of one record written by IntoFile,
                // and it advances the stream past that record.
                int checkVersion = br.ReadInt32();
                if (checkVersion != 609)
                {
                    return null;        // wrong version
                }

                bool visible = br.ReadBoolean();
                bool visMem = br.ReadBoolean();
                bool movable = br.ReadBoolean();
                long id = br.ReadInt64();

                // Bounds and limits are set on the control before construction because the
                // resizing analysis reads them.
                ctrl.Bounds = Auxi_IO.Read_Rectangle(br);
                ctrl.MinimumSize = Auxi_IO.Read_Size(br);
                ctrl.MaximumSize = Auxi_IO.Read_Size(br);

                // C# evaluates arguments left to right, so these reads happen in the same order
                // IntoFile wrote resizing, node size, frame width, coefficients, text, font, angle
                // and color.
                CommentedControl cc = new CommentedControl(
                        form, ctrl,
                        (Resizing)br.ReadInt32(), br.ReadInt32(), br.ReadInt32(),
                        br.ReadDouble(), br.ReadDouble(), br.ReadString(), Auxi_IO.Read_Font(br), br.ReadDouble(),
                        Auxi_IO.Read_Color(br));

                if (cc != null)
                {
                    cc.ID = id;
                    // The remaining fields are read after construction, in the written order:
                    // parent ID, tag, control font, control color, then the transparency flag
                    // last.
                    cc.ParentID = br.ReadInt64();
                    cc.Tag = br.ReadString();
                    cc.ControlFont = Auxi_IO.Read_Font(br);
                    cc.ControlColor = Auxi_IO.Read_Color(br);

                    cc.Visible = visible;
                    cc.VisibleAsMember = visMem;
                    cc.Movable = movable;
                    if (br.ReadBoolean()) { cc.TransparentForMover = true; }
                }
                return cc;
            }
            catch
            {
                return null;
            }
        }

        #endregion
    }
}
