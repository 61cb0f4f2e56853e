using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Standard distances of a tuning form, all derived from the height of a line of its text:
    /// to the borders of the form, between the frames of groups, inside a frame and between
    /// neighbouring elements.
    /// </summary>
    public class Spaces
    {
        int h;

        public Spaces(int heightOfString)
        {
            h = heightOfString;
        }
        public Spaces(Control ctrl) : this(Auxi_Geometry.RoundMeasureString(ctrl, "String").Height) { }

        public int FormSideSpace { get { return h; } }
        public int FormTopSpace { get { return h; } }
        public int FormBtmSpace { get { return h; } }
        public int Hor_betweenFrames { get { return h; } }
        public int Ver_betweenFrames { get { return h; } }
        /// <summary>
        /// from the top of a frame to its first element, leaving room for the title
        /// </summary>
        public int Top_inFrame { get { return h; } }
        public int Btm_inFrame { get { return h / 2; } }
        public int Left_inFrame { get { return h / 2; } }
        public int Right_inFrame { get { return h / 2; } }
        public int HorMin { get { return h / 2; } }
        public int VerMin { get { return h / 3; } }
    }
}
