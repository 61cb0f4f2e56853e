using System.Drawing;
using System.Drawing.Drawing2D;

namespace MoveGraphLibrary
{
    /// <summary>
    /// How a plot draws one function: a line by its pen, markers at its points, or both.
    /// </summary>
    public class MarkedLine
    {
        MarkedLineType type;
        Pen pen;
        Marker marker;

        public MarkedLine(MarkedLineType linetype, Pen penLine, Marker markerOnLine)
        {
            type = linetype;
            pen = penLine;
            marker = markerOnLine;
        }

        /// <summary>
        /// New line with its own pen and marker
        /// </summary>
        public static MarkedLine Copy(MarkedLine src)
        {
            return new MarkedLine(src.type, (Pen)src.pen.Clone(), new Marker(src.MarkerType, src.MarkerColor, src.MarkerHalfSize));
        }

        public MarkedLineType Type
        {
            get { return type; }
            set { type = value; }
        }

        public Pen Pen
        {
            get { return pen; }
        }

        public Color Color
        {
            get { return pen.Color; }
            set { pen.Color = value; }
        }

        public float Width
        {
            get { return pen.Width; }
            set { pen.Width = value; }
        }

        public DashStyle DashStyle
        {
            get { return pen.DashStyle; }
            set { pen.DashStyle = value; }
        }

        public Marker Marker
        {
            get { return marker; }
        }

        public MarkerType MarkerType
        {
            get { return marker.Type; }
            set { marker.Type = value; }
        }

        public Color MarkerColor
        {
            get { return marker.Color; }
            set { marker.Color = value; }
        }

        public int MarkerHalfSize
        {
            get { return marker.HalfSize; }
            set { marker.HalfSize = value; }
        }

        /// <summary>
        /// Sample of the line in a tuning dialog: the segment pt0 - pt1 unless the line has markers
        /// only, then the marker at ptMarker unless it is a pure line
        /// </summary>
        public void DrawSample(Graphics grfx, PointF pt0, PointF pt1, Point ptMarker)
        {
            if (type != MarkedLineType.Markers)
            {
                grfx.DrawLine(pen, pt0, pt1);
            }
            if (type != MarkedLineType.PureLine)
            {
                marker.Draw(grfx, ptMarker);
            }
        }
    }
}
