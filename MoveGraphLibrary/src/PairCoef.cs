namespace MoveGraphLibrary
{
    /// <summary>
    /// Pair of coefficients of a point relative to a rectangle (see Auxi_Geometry.CoefficientByCoor)
    /// </summary>
    public struct PairCoef
    {
        double xcoef, ycoef;

        public PairCoef(double x, double y)
        {
            xcoef = x;
            ycoef = y;
        }

        public double Xcoef { get { return xcoef; } }
        public double Ycoef { get { return ycoef; } }
    }
}
