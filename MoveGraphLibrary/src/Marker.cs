using System.Drawing;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Marker drawn at the points of a line: its shape, colour and half size in pixels.
    /// </summary>
    public class Marker
    {
        MarkerType type;
        Color clr;
        int nHalfSize;

        public Marker(MarkerType markertype, Color color, int halfsize)
        {
            type = markertype;
            clr = color;
            nHalfSize = halfsize;
        }

        /// <summary>
        /// Smallest half size that the tuning dialogs allow
        /// </summary>
        public static int MinHalfSize
        {
            get { return 3; }
        }

        public MarkerType Type
        {
            get { return type; }
            set { type = value; }
        }

        public Color Color
        {
            get { return clr; }
            set { clr = value; }
        }

        public int HalfSize
        {
            get { return nHalfSize; }
            set { nHalfSize = value; }
        }

        public void Draw(Graphics grfx, Point pt)
        {
            Auxi_Drawing.DrawMarker(grfx, pt, type, clr, nHalfSize);
        }
    }
}
