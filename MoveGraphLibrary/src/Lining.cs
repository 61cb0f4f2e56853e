namespace MoveGraphLibrary
{
    /// <summary>
    /// Placement of the numbers of a scale: the point of each number (TextBasis) that stands at
    /// its tick shifted by dx, dy pixels, and the angle of the numbers in degrees.
    /// </summary>
    public class Lining
    {
        TextBasis basis;
        int dx, dy;
        double angle;

        public Lining(TextBasis textbasis, int xShift, int yShift, double angleDegree)
        {
            basis = textbasis;
            dx = xShift;
            dy = yShift;
            angle = angleDegree;
        }

        public TextBasis Basis { get { return basis; } }
        public int XShift { get { return dx; } }
        public int YShift { get { return dy; } }
        public double Angle_Degree { get { return angle; } }
    }
}
