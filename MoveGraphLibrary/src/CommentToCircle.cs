/*
 * Keeps a rotatable text comment tied to a circle through two numbers, an angle from the circle's
 * centre and a position coefficient, instead of a fixed point. The constructor and NewParentSizes
 * turn those numbers into the text's Location, and Move turns a dragged Location back into them.
 * After any drag, a later change of the circle's centre or radius therefore puts the comment in
 * the same relative place. The circle's centre and radius are not saved by IntoRegistry or
 * IntoFile, so FromRegistry and FromFile take them from the caller, who must pass the circle the
 * comment belongs to.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Comment to a circle (a pie chart): a movable and rotatable text whose centre is kept by its
    /// angle from the circle's centre and its coefficient to the centre (a part of the radius
    /// inside the circle, the distance beyond the rim outside), so it follows the circle when that
    /// one moves or changes its radius.
    /// </summary>
    public class CommentToCircle : TextMR
    {
        /// <summary>
        /// Centre and radius of the circle, kept so that Move can turn the new Location back into
        /// an angle and a coefficient.
        /// </summary>
        Point ptCenterParent;
        int radiusParent;
        double angleToCenter;       // radians, counterclockwise
        double coef;
        /// <summary>
        /// The number 605 is also written literally in FromRegistry and FromFile; changing only
        /// this field would make both readers reject what IntoRegistry and IntoFile write.
        /// </summary>
        int m_version = 605;

        /// <summary>
        /// A negative coefficient is taken by its absolute value, both for the starting point and
        /// for the stored coef.
        /// </summary>
        public CommentToCircle(Form form, Point ptC, int rad, double angleToC_Degree, double coefToCenter, string txt, Font fnt, double angleDegree, Color clr)
            : base(form, Auxi_Geometry.CirclePointBySpecialCoefficient(ptC, rad, Auxi_Convert.DegreeToRadian(angleToC_Degree), Math.Abs(coefToCenter)), txt, fnt, angleDegree, clr)
        {
            ptCenterParent = ptC;
            radiusParent = rad;
            angleToCenter = Auxi_Convert.DegreeToRadian(angleToC_Degree);
            coef = Math.Abs(coefToCenter);
        }

        public static CommentToCircle Copy(Form form, Point ptC, int rad, CommentToCircle src)
        {
            // Builds the comment for the circle ptC, rad with the source's angle and coefficient,
            // so it takes the same relative place there; ID and ParentID are not copied.
            CommentToCircle cmnt = new CommentToCircle(form, ptC, rad, src.AngleToCenter_Degree, src.PositionCoefficient, src.Text, src.Font, src.Angle_Degree, src.Color);
            cmnt.Visible = src.Visible;
            cmnt.Movable = src.Movable;
            return cmnt;
        }

        public double AngleToCenter_Degree { get { return Auxi_Convert.RadianToDegree(angleToCenter); } }

        public double PositionCoefficient { get { return coef; } }

        /// <summary>
        /// The circle has moved or changed its radius; the comment keeps its angle and coefficient
        /// </summary>
        public void NewParentSizes(Point ptC, int rad)
        {
            ptCenterParent = ptC;
            radiusParent = rad;
            Location = Auxi_Geometry.CirclePointBySpecialCoefficient(ptCenterParent, radiusParent, angleToCenter, coef);
        }

        public override void Move(int dx, int dy)
        {
            // base.Move must run first, because the angle and coefficient below are derived from
            // the already shifted Location.
            base.Move(dx, dy);
            double dist = Auxi_Geometry.Distance(ptCenterParent, Location);
            // Inside or on the rim the coefficient is the part of the radius: radius 100, distance
            // 50 gives 0.5. Outside it is the distance past the rim, at least 1: distance 130
            // gives 30.
            coef = dist <= radiusParent ? dist / radiusParent : Math.Max(1.0, dist - radiusParent);
            // Minus because screen Y grows downward, so the stored angle counts counterclockwise:
            // a point 10 pixels straight above the centre gives -Atan2(-10, 0) = π/2.
            angleToCenter = -Math.Atan2(Location.Y - ptCenterParent.Y, Location.X - ptCenterParent.X);
        }

        public void IntoRegistry(RegistryKey regkey, string name)
        {
            try
            {
                // Any failure of the write is swallowed, so the caller gets no sign that nothing
                // was stored.
                regkey.SetValue(name, RegistryStrings(m_version, AngleToCenter_Degree.ToString(), coef.ToString()), RegistryValueKind.MultiString);
            }
            catch { }
        }

        public static CommentToCircle FromRegistry(Form form, Point ptC, int rad, RegistryKey regkey, string name)
        {
            try
            {
                string[] strs = (string[])regkey.GetValue(name);
                // The value must hold exactly 16 strings: version, ID, ParentID, Visible, Movable,
                // angle to the centre in degrees, coefficient, text, the font from index 8, the
                // text's own angle at 11 and the colour from 12.
                if (strs == null || strs.Length != 16 || Convert.ToInt32(strs[0]) != 605)
                {
                    return null;
                }
                CommentToCircle cmnt = new CommentToCircle(form, ptC, rad, Convert.ToDouble(strs[5]), Convert.ToDouble(strs[6]), strs[7],
                                                           Auxi_Convert.ToFont(strs, 8), Convert.ToDouble(strs[11]), Auxi_Convert.ToColor(strs, 12));
                cmnt.ID = Convert.ToInt64(strs[1]);
                cmnt.ParentID = Convert.ToInt64(strs[2]);
                cmnt.Visible = Convert.ToBoolean(strs[3]);
                cmnt.Movable = Convert.ToBoolean(strs[4]);
                return cmnt;
            }
            catch
            {
                // A missing value, a wrong count or version, or any parse error all end here with
                // null.
                return null;
            }
        }

        public void IntoFile(BinaryWriter bw)
        {
            try
            {
                StateIntoFile(bw, m_version);
                // FromFile reads these two doubles right after the state fields and before the
                // view, so their order must stay the same as there.
                bw.Write(AngleToCenter_Degree);
                bw.Write(coef);
                ViewIntoFile(bw);
            }
            catch { }
        }

        public static CommentToCircle FromFile(Form form, Point ptC, int rad, BinaryReader br)
        {
            try
            {
                // The reader must stand at the start of a record written by IntoFile; on a wrong
                // version or a read error null is returned and the stream stays where reading
                // stopped.
                if (br.ReadInt32() != 605)
                {
                    return null;
                }
                long id = br.ReadInt64();
                long idParent = br.ReadInt64();
                bool bVisible = br.ReadBoolean();
                bool bMovable = br.ReadBoolean();
                // arguments are read from left to right, in the order of IntoFile
                CommentToCircle cmnt = new CommentToCircle(form, ptC, rad, br.ReadDouble(), br.ReadDouble(), br.ReadString(),
                                                           Auxi_IO.Read_Font(br), br.ReadDouble(), Auxi_IO.Read_Color(br));
                cmnt.ID = id;
                cmnt.ParentID = idParent;
                cmnt.Visible = bVisible;
                cmnt.Movable = bMovable;
                return cmnt;
            }
            catch
            {
                return null;
            }
        }
    }
}
