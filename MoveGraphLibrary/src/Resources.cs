using System.Drawing;

namespace MoveGraphLibrary.Properties
{
    /// <summary>
    /// Images of the buttons of the tuning forms. The art is missing: each image is a blank
    /// (transparent) placeholder of 16 x 16 pixels.
    /// </summary>
    internal static class Resources
    {
        static Bitmap Blank()
        {
            return new Bitmap(16, 16);
        }

        internal static Bitmap ArrowUp { get { return Blank(); } }
        internal static Bitmap Change { get { return Blank(); } }
        internal static Bitmap DELETE { get { return Blank(); } }
        internal static Bitmap FlipDrawingDirHor { get { return Blank(); } }
        internal static Bitmap FlipDrawingDirVer { get { return Blank(); } }
        internal static Bitmap FlipHorScale { get { return Blank(); } }
        internal static Bitmap FlipHorTicks { get { return Blank(); } }
        internal static Bitmap FlipVerScale { get { return Blank(); } }
        internal static Bitmap FlipVerTicks { get { return Blank(); } }
        internal static Bitmap Font { get { return Blank(); } }
        internal static Bitmap Logo { get { return Blank(); } }
        internal static Bitmap Plus { get { return Blank(); } }
        internal static Bitmap palette_ { get { return Blank(); } }
    }
}
