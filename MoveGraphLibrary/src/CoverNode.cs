using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// One node of a cover: a rectangle, a circle or a polygon, with the cursor shown over it and
    /// its behaviour for the mover. A clear node is shown by its outline only when covers are drawn.
    /// </summary>
    public class CoverNode
    {
        enum NodeShape { Rectangle, Circle, Polygon }

        NodeShape shape;
        RectangleF rc;
        PointF ptCenter;
        float radius;
        PointF[] pts;
        Behaviour behaviour = Behaviour.Moveable;
        Cursor cursor;
        bool bClearance = false;

        /// <summary>
        /// i is the number of the node, which is its place in the cover
        /// </summary>
        public CoverNode(int i, RectangleF rect, Cursor cursorShown)
        {
            shape = NodeShape.Rectangle;
            rc = rect;
            cursor = cursorShown;
        }
        public CoverNode(int i, RectangleF rect) : this(i, rect, Cursors.SizeAll) { }

        public CoverNode(int i, PointF center, float rad, Cursor cursorShown)
        {
            shape = NodeShape.Circle;
            ptCenter = center;
            radius = Math.Abs(rad);
            cursor = cursorShown;
        }
        public CoverNode(int i, PointF center, float rad) : this(i, center, rad, Cursors.Hand) { }

        public CoverNode(int i, PointF[] corners, Cursor cursorShown)
        {
            shape = NodeShape.Polygon;
            pts = corners;
            cursor = cursorShown;
        }
        public CoverNode(int i, PointF[] corners) : this(i, corners, Cursors.SizeAll) { }
        public CoverNode(int i, Point[] corners, Cursor cursorShown)
            : this(i, Array.ConvertAll(corners, pt => (PointF)pt), cursorShown) { }

        public Behaviour Behaviour
        {
            get { return behaviour; }
            set { behaviour = value; }
        }

        public Cursor Cursor
        {
            get { return cursor; }
            set { cursor = value; }
        }

        public bool Clearance
        {
            get { return bClearance; }
            set { bClearance = value; }
        }

        public void SetBehaviourCursor(Behaviour bhv, Cursor cursorShown)
        {
            behaviour = bhv;
            cursor = cursorShown;
        }

        /// <summary>
        /// if the point is inside the node
        /// </summary>
        public bool Contains(Point pt)
        {
            switch (shape)
            {
                case NodeShape.Rectangle:
                    return rc.Left <= pt.X && pt.X <= rc.Right && rc.Top <= pt.Y && pt.Y <= rc.Bottom && rc.Width > 0 && rc.Height > 0;
                case NodeShape.Circle:
                    return Auxi_Geometry.Distance(ptCenter, pt) <= radius;
                default:
                    bool bIn = false;
                    for (int i = 0, j = pts.Length - 1; i < pts.Length; j = i++)
                    {
                        if ((pts[i].Y > pt.Y) != (pts[j].Y > pt.Y) &&
                            pt.X < (pts[j].X - pts[i].X) * (pt.Y - pts[i].Y) / (pts[j].Y - pts[i].Y) + pts[i].X)
                        {
                            bIn = !bIn;
                        }
                    }
                    return bIn;
            }
        }

        /// <summary>
        /// Shows the node: a clear node by its outline, any other one filled and outlined
        /// </summary>
        public void Draw(Graphics grfx, Brush brush, Pen pen)
        {
            switch (shape)
            {
                case NodeShape.Rectangle:
                    if (!bClearance) grfx.FillRectangle(brush, rc);
                    grfx.DrawRectangle(pen, rc.X, rc.Y, rc.Width, rc.Height);
                    break;
                case NodeShape.Circle:
                    RectangleF rcCircle = new RectangleF(ptCenter.X - radius, ptCenter.Y - radius, 2 * radius, 2 * radius);
                    if (!bClearance) grfx.FillEllipse(brush, rcCircle);
                    grfx.DrawEllipse(pen, rcCircle);
                    break;
                default:
                    if (!bClearance) grfx.FillPolygon(brush, pts);
                    grfx.DrawPolygon(pen, pts);
                    break;
            }
        }
    }
}
