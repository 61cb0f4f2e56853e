using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Movable text that belongs to a set of rings. Its place is kept as an angle from the centre
    /// and a coefficient: up to 1 a part of the outer radius, beyond 1 the distance in pixels
    /// outside the outer border; so it follows the rings when they move or change their size.
    /// </summary>
    public class CommentToRing : TextMR
    {
        Point ptCenterParent;
        int radiusParent;
        double angleToCenter;
        double coef;

        public CommentToRing(Form form, Point ptC, int radius, double angleToC_Degree, double coefToCenter,
                             string txt, Font fnt, double angleDegree, Color clr)
            : base(form, Auxi_Geometry.CirclePointBySpecialCoefficient(ptC, radius, angleToC_Degree * Math.PI / 180, coefToCenter),
                   txt, fnt, angleDegree, clr)
        {
            ptCenterParent = ptC;
            radiusParent = radius;
            angleToCenter = angleToC_Degree * Math.PI / 180;
            coef = coefToCenter;
        }

        /// <summary>
        /// Centre and outer radius of the rings changed: the comment keeps its angle and coefficient
        /// </summary>
        public void NewParentSizes(Point ptC, int radius)
        {
            ptCenterParent = ptC;
            radiusParent = radius;
            Location = Auxi_Geometry.CirclePointBySpecialCoefficient(ptC, radius, angleToCenter, coef);
        }

        public override void Move(int dx, int dy)
        {
            base.Move(dx, dy);
            double dist = Auxi_Geometry.Distance(ptCenterParent, Location);
            coef = dist <= radiusParent ? dist / radiusParent : Math.Max(1.0, dist - radiusParent);
            angleToCenter = -Math.Atan2(Location.Y - ptCenterParent.Y, Location.X - ptCenterParent.X);
        }
    }
}
