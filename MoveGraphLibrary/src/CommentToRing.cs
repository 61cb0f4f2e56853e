using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Comment to a set of rings: a comment to the circle of their outer border, so it keeps its
    /// angle and coefficient to the centre when the rings move or change their size.
    /// </summary>
    public class CommentToRing : CommentToCircle
    {
        public CommentToRing(Form form, Point ptC, int radius, double angleToC_Degree, double coefToCenter,
                             string txt, Font fnt, double angleDegree, Color clr)
            : base(form, ptC, radius, angleToC_Degree, coefToCenter, txt, fnt, angleDegree, clr)
        {
        }
    }
}
