using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Panel painted through a buffer, so it does not flicker when redrawn while the mouse moves
    /// </summary>
    public class PanelWithoutFlickering : Panel
    {
        public PanelWithoutFlickering()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }
    }
}
