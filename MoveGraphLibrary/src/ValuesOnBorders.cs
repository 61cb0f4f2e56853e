namespace MoveGraphLibrary
{
    /// <summary>
    /// Values that the scales of a plot give to the borders of its main area.
    /// </summary>
    public class ValuesOnBorders
    {
        double fLeft, fRight, fTop, fBottom;

        public ValuesOnBorders(double left, double right, double top, double bottom)
        {
            fLeft = left;
            fRight = right;
            fTop = top;
            fBottom = bottom;
        }

        public double Left { get { return fLeft; } }
        public double Right { get { return fRight; } }
        public double Top { get { return fTop; } }
        public double Bottom { get { return fBottom; } }
    }
}
