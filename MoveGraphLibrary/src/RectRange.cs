/*
 * Holds four size limits of a rectangle, min and max width and height, given once to the
 * constructor and only read afterwards.
 */
namespace MoveGraphLibrary
{
    /// <summary>
    /// Range of allowed sizes of a rectangle.
    /// </summary>
    public class RectRange
    {
        int minW, maxW, minH, maxH;

        /// <summary>
        /// The limits are kept exactly as given.
        /// </summary>
        public RectRange(int minWidth, int maxWidth, int minHeight, int maxHeight)
        {
            minW = minWidth;
            maxW = maxWidth;
            minH = minHeight;
            maxH = maxHeight;
        }

        public int MinWidth { get { return minW; } }
        public int MaxWidth { get { return maxW; } }
        public int MinHeight { get { return minH; } }
        public int MaxHeight { get { return maxH; } }
    }
}
