using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Drawing helpers
    /// </summary>
    public static class Auxi_Drawing
    {
        /// <summary>
        /// Frame with rounded corners
        /// </summary>
        public static void CurvedFrame(Graphics grfx, Rectangle rc, Pen pen)
        {
            int rad = Math.Max(1, Math.Min(6, Math.Min(rc.Width, rc.Height) / 4));
            using (GraphicsPath path = new GraphicsPath())
            {
                path.AddArc(rc.Left, rc.Top, 2 * rad, 2 * rad, 180, 90);
                path.AddArc(rc.Right - 2 * rad, rc.Top, 2 * rad, 2 * rad, 270, 90);
                path.AddArc(rc.Right - 2 * rad, rc.Bottom - 2 * rad, 2 * rad, 2 * rad, 0, 90);
                path.AddArc(rc.Left, rc.Bottom - 2 * rad, 2 * rad, 2 * rad, 90, 90);
                path.CloseFigure();
                grfx.DrawPath(pen, path);
            }
        }

        /// <summary>
        /// Text whose basis point is at pt, turned around that point by the angle (radians,
        /// counterclockwise); pts gets the corners of the turned text, clockwise from its left top
        /// corner, and its centre as the fifth point
        /// </summary>
        public static void DrawText(Graphics grfx, string txt, Font fnt, double angle, Color clr, Point pt, TextBasis basis,
                                    out Point[] pts)
        {
            SizeF size = grfx.MeasureString(txt, fnt);
            PointF[] corners = Auxi_Geometry.TextCorners(pt, size, basis, angle);
            pts = new Point[] { Point.Round(corners[0]), Point.Round(corners[1]), Point.Round(corners[2]), Point.Round(corners[3]),
                                Point.Round(Auxi_Geometry.TextPoint(pt, size, basis, angle, TextBasis.Center)) };
            // top left corner of the text that is not turned, from the basis point
            PointF ptNW = Auxi_Geometry.TextPoint(Point.Empty, size, basis, 0.0, TextBasis.NW);
            GraphicsState state = grfx.Save();
            grfx.TranslateTransform(pt.X, pt.Y);
            grfx.RotateTransform(-(float)Auxi_Convert.RadianToDegree(angle));
            using (SolidBrush brush = new SolidBrush(clr))
            {
                grfx.DrawString(txt, fnt, brush, ptNW);
            }
            grfx.Restore(state);
        }
        public static void DrawText(Graphics grfx, string txt, Font fnt, double angle, Color clr, Point pt, TextBasis basis)
        {
            Point[] pts;
            DrawText(grfx, txt, fnt, angle, clr, pt, basis, out pts);
        }

        /// <summary>
        /// Text by the side of a control at the distance space, centred along that side
        /// </summary>
        public static void DrawTextToControl(Graphics grfx, Control ctrl, Side side, int space, string txt, Font fnt, Color clr)
        {
            Rectangle rc = ctrl.Bounds;
            Point ptMid = Auxi_Geometry.Middle(rc);
            switch (side)
            {
                case Side.N:
                    DrawText(grfx, txt, fnt, 0.0, clr, new Point(ptMid.X, rc.Top - space), TextBasis.S);
                    break;
                case Side.S:
                    DrawText(grfx, txt, fnt, 0.0, clr, new Point(ptMid.X, rc.Bottom + space), TextBasis.N);
                    break;
                case Side.E:
                    DrawText(grfx, txt, fnt, 0.0, clr, new Point(rc.Right + space, ptMid.Y), TextBasis.W);
                    break;
                default:
                    DrawText(grfx, txt, fnt, 0.0, clr, new Point(rc.Left - space, ptMid.Y), TextBasis.E);
                    break;
            }
        }

        /// <summary>
        /// Circle of the radius around the point filled with the colour
        /// </summary>
        public static void FillEllipse(Graphics grfx, Point pt, int radius, Color clr)
        {
            using (SolidBrush brush = new SolidBrush(clr))
            {
                grfx.FillEllipse(brush, pt.X - radius, pt.Y - radius, 2 * radius, 2 * radius);
            }
        }

        /// <summary>
        /// Polygon filled with colours that change from clrCenter at ptCenter to the colours of
        /// its vertices (clrs[i] for pts[i]) and along its sides. It is filled by narrow triangles
        /// from the centre, each with one colour at its outer side, so that it looks the same
        /// where a gradient brush takes only one surrounding colour (Mono)
        /// </summary>
        public static void FillChatoyantPolygon(Graphics grfx, Point ptCenter, Point[] pts, Color clrCenter, Color[] clrs)
        {
            for (int i = 0; i < pts.Length; i++)
            {
                int j = (i + 1) % pts.Length;
                int nParts = Math.Max(1, Convert.ToInt32(Auxi_Geometry.Distance(pts[i], pts[j]) / 2));
                for (int k = 0; k < nParts; k++)
                {
                    PointF[] triangle = { ptCenter, PointOfSide(pts[i], pts[j], (double)k / nParts),
                                          PointOfSide(pts[i], pts[j], (double)(k + 1) / nParts) };
                    float area = (triangle[1].X - ptCenter.X) * (triangle[2].Y - ptCenter.Y) -
                                 (triangle[1].Y - ptCenter.Y) * (triangle[2].X - ptCenter.X);
                    if (Math.Abs(area) < 0.5)
                    {
                        continue;
                    }
                    using (PathGradientBrush brush = new PathGradientBrush(triangle))
                    {
                        brush.CenterPoint = ptCenter;
                        brush.CenterColor = clrCenter;
                        brush.SurroundColors = new Color[] { Auxi_Colours.IntermediateClr((k + 0.5) / nParts, clrs[i], clrs[j]) };
                        grfx.FillPolygon(brush, triangle);
                    }
                }
            }
        }

        static PointF PointOfSide(Point pt0, Point pt1, double coef)
        {
            return new PointF((float)(pt0.X + (pt1.X - pt0.X) * coef), (float)(pt0.Y + (pt1.Y - pt0.Y) * coef));
        }

        /// <summary>
        /// Marker of the type with its centre at the point; halfsize is half of its width
        /// </summary>
        public static void DrawMarker(Graphics grfx, Point pt, MarkerType type, Color clr, int halfsize)
        {
            int r = halfsize;
            Rectangle rc = new Rectangle(pt.X - r, pt.Y - r, 2 * r, 2 * r);
            Point[] diamond = { new Point(pt.X, pt.Y - r), new Point(pt.X + r, pt.Y), new Point(pt.X, pt.Y + r), new Point(pt.X - r, pt.Y) };
            Point[] triangleUp = { new Point(pt.X, pt.Y - r), new Point(pt.X + r, pt.Y + r), new Point(pt.X - r, pt.Y + r) };
            Point[] triangleDown = { new Point(pt.X, pt.Y + r), new Point(pt.X - r, pt.Y - r), new Point(pt.X + r, pt.Y - r) };
            using (Pen pen = new Pen(clr))
            using (SolidBrush brush = new SolidBrush(clr))
            {
                switch (type)
                {
                    case MarkerType.Circle: grfx.DrawEllipse(pen, rc); break;
                    case MarkerType.Square: grfx.DrawRectangle(pen, rc); break;
                    case MarkerType.Diamond: grfx.DrawPolygon(pen, diamond); break;
                    case MarkerType.TriangleUp: grfx.DrawPolygon(pen, triangleUp); break;
                    case MarkerType.TriangleDown: grfx.DrawPolygon(pen, triangleDown); break;
                    case MarkerType.FilledCircle: grfx.FillEllipse(brush, rc.X, rc.Y, rc.Width + 1, rc.Height + 1); break;
                    case MarkerType.FilledSquare: grfx.FillRectangle(brush, rc.X, rc.Y, rc.Width + 1, rc.Height + 1); break;
                    case MarkerType.FilledDiamond: grfx.FillPolygon(brush, diamond); break;
                    case MarkerType.FilledTriangleUp: grfx.FillPolygon(brush, triangleUp); break;
                    case MarkerType.FilledTriangleDown: grfx.FillPolygon(brush, triangleDown); break;
                    default:
                        if (type != MarkerType.Cross)
                        {
                            grfx.DrawLine(pen, pt.X - r, pt.Y, pt.X + r, pt.Y);
                            grfx.DrawLine(pen, pt.X, pt.Y - r, pt.X, pt.Y + r);
                        }
                        if (type != MarkerType.Plus)
                        {
                            grfx.DrawLine(pen, rc.Left, rc.Top, rc.Right, rc.Bottom);
                            grfx.DrawLine(pen, rc.Left, rc.Bottom, rc.Right, rc.Top);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Samples of the five dash styles (Solid, Dash, Dot, DashDot, DashDotDot) in equal strips of
        /// the rectangle: vertical lines side by side for LineDir.Ver, horizontal lines one under
        /// another for Hor; with bShowSelected the strip of the style iSelected is highlighted
        /// </summary>
        public static void LineStyles(Graphics grfx, Rectangle rc, int iSelected, bool bShowSelected, LineDir dir)
        {
            StyleStrips(grfx, rc, 5, bShowSelected ? iSelected : -1, dir);
        }
        public static void LineStyles(Graphics grfx, Panel panel, int iSelected, bool bShowSelected, LineDir dir)
        {
            LineStyles(grfx, panel.ClientRectangle, iSelected, bShowSelected, dir);
        }

        /// <summary>
        /// The five dash style samples and a sixth empty strip (no line); the strip of iSelected is
        /// highlighted when bLine, the empty one otherwise
        /// </summary>
        public static void LineStyles_WithEmptyPosition(Graphics grfx, Rectangle rc, int iSelected, bool bLine, LineDir dir)
        {
            StyleStrips(grfx, rc, 6, bLine ? iSelected : 5, dir);
        }
        public static void LineStyles_WithEmptyPosition(Graphics grfx, Panel panel, int iSelected, bool bLine, LineDir dir)
        {
            LineStyles_WithEmptyPosition(grfx, panel.ClientRectangle, iSelected, bLine, dir);
        }

        static void StyleStrips(Graphics grfx, Rectangle rc, int nStrips, int iMarked, LineDir dir)
        {
            using (Pen pen = new Pen(Color.Black, 2))
            {
                for (int i = 0; i < nStrips; i++)
                {
                    Rectangle rcStrip = dir == LineDir.Ver
                        ? Rectangle.FromLTRB(rc.Left + rc.Width * i / nStrips, rc.Top, rc.Left + rc.Width * (i + 1) / nStrips, rc.Bottom)
                        : Rectangle.FromLTRB(rc.Left, rc.Top + rc.Height * i / nStrips, rc.Right, rc.Top + rc.Height * (i + 1) / nStrips);
                    if (i == iMarked)
                    {
                        grfx.FillRectangle(Brushes.White, rcStrip);
                    }
                    if (i < 5)
                    {
                        pen.DashStyle = (DashStyle)i;
                        Point ptMid = Auxi_Geometry.Middle(rcStrip);
                        if (dir == LineDir.Ver)
                        {
                            grfx.DrawLine(pen, ptMid.X, rcStrip.Top + 3, ptMid.X, rcStrip.Bottom - 3);
                        }
                        else
                        {
                            grfx.DrawLine(pen, rcStrip.Left + 3, ptMid.Y, rcStrip.Right - 3, ptMid.Y);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Curve through the points (fx[i], fy[i]) inside rc, whose borders have the values argLeft,
        /// argRight, valTop, valBottom: nDot points (all of them when nDot &lt; 2), points with an
        /// undefined value skipped, segments chosen by their place against rc
        /// </summary>
        public static void XYcurve(Graphics grfx, Rectangle rc, MarkedLine line, double argLeft, double argRight,
                                   double valTop, double valBottom, double[] fx, double[] fy, int nDot, SegmentLocation segments)
        {
            int n = nDot < 2 ? Math.Min(fx.Length, fy.Length) : Math.Min(nDot, Math.Min(fx.Length, fy.Length));
            Point[] pts = new Point[Math.Max(n, 0)];
            bool[] bDefined = new bool[pts.Length];
            for (int i = 0; i < n; i++)
            {
                bDefined[i] = !double.IsNaN(fx[i]) && !double.IsInfinity(fx[i]) && !double.IsNaN(fy[i]) && !double.IsInfinity(fy[i]);
                if (bDefined[i])
                {
                    pts[i] = new Point(Math.Min(Math.Max(-9000, Auxi_Geometry.ValToCoor_Linear(rc.Left, rc.Right, argLeft, argRight, fx[i])), 10000),
                                       Math.Min(Math.Max(-9000, Auxi_Geometry.ValToCoor_Linear(rc.Top, rc.Bottom, valTop, valBottom, fy[i])), 10000));
                }
            }
            grfx.SetClip(rc);
            for (int i = 0; i < n - 1 && line.Type != MarkedLineType.Markers; i++)
            {
                bool bIn0 = rc.Contains(pts[i]), bIn1 = rc.Contains(pts[i + 1]);
                if (bDefined[i] && bDefined[i + 1] && (segments == SegmentLocation.Anywhere ||
                    (segments == SegmentLocation.Fully_Inside ? bIn0 && bIn1 : bIn0 || bIn1)))
                {
                    grfx.DrawLine(line.Pen, pts[i], pts[i + 1]);
                }
            }
            for (int i = 0; i < n && line.Type != MarkedLineType.PureLine; i++)
            {
                if (bDefined[i])
                {
                    line.Marker.Draw(grfx, pts[i]);
                }
            }
            grfx.ResetClip();
        }
        public static void XYcurve(Graphics grfx, Rectangle rc, MarkedLine line, double argLeft, double argRight,
                                   double valTop, double valBottom, List<double> fx, List<double> fy, int nDot, SegmentLocation segments)
        {
            XYcurve(grfx, rc, line, argLeft, argRight, valTop, valBottom, fx.ToArray(), fy.ToArray(), nDot, segments);
        }
    }
}
