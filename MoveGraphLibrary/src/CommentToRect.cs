/*
 * Keeps a rotatable text comment tied to a rectangle through two coefficients instead of a fixed
 * point. One constructor and NewLocationByCoefficients go from coefficients to Location. The other
 * constructor and Move go from a Location back to coefficients. Setting ParentRect reapplies the
 * kept coefficients to the new rectangle, so the comment follows its rectangle after any drag.
 * Unlike the circle comment, the parent rectangle is saved with the comment and restored by
 * FromRegistry and FromFile.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Comment to a rectangle (a control, an area): a movable and rotatable text whose centre is
    /// kept by its coefficients against the rectangle, so it follows the rectangle when that one
    /// moves or changes its size.
    /// </summary>
    public class CommentToRect : TextMR
    {
        /// <summary>
        /// The rectangle that xCoef and yCoef refer to; Move needs it to recompute them for the new
        /// Location.
        /// </summary>
        Rectangle rcParent;
        double xCoef, yCoef;
        /// <summary>
        /// The number 603 is also written literally in FromRegistry and FromFile; changing only
        /// this field would make both readers reject what is written.
        /// </summary>
        int m_version = 603;

        public CommentToRect(Form form, Rectangle rect, double xcoef, double ycoef, string txt, Font fnt, double angleDegree, Color clr)
            : base(form, Auxi_Geometry.LocationByCoefficients(rect, xcoef, ycoef), txt, fnt, angleDegree, clr)
        {
            rcParent = rect;
            xCoef = xcoef;
            yCoef = ycoef;
        }

        /// <summary>
        /// Derives the coefficients from the given point, so a comment put anywhere by the caller
        /// keeps that place relative to rect.
        /// </summary>
        public CommentToRect(Form form, Rectangle rect, Point pt, string txt, Font fnt, double angleDegree, Color clr)
            : base(form, pt, txt, fnt, angleDegree, clr)
        {
            rcParent = rect;
            Auxi_Geometry.CoefficientsByLocation(rcParent, pt, out xCoef, out yCoef);
        }

        public double XCoefficient { get { return xCoef; } }
        public double YCoefficient { get { return yCoef; } }

        /// <summary>
        /// The rectangle to which the comment belongs; the comment keeps its coefficients
        /// </summary>
        public Rectangle ParentRect
        {
            get { return rcParent; }
            set
            {
                rcParent = value;
                Location = Auxi_Geometry.LocationByCoefficients(rcParent, xCoef, yCoef);
            }
        }

        public void NewLocationByCoefficients(double xcoef, double ycoef)
        {
            xCoef = xcoef;
            yCoef = ycoef;
            Location = Auxi_Geometry.LocationByCoefficients(rcParent, xCoef, yCoef);
        }

        public override void Move(int dx, int dy)
        {
            // base.Move comes first so the coefficients are computed from the shifted Location;
            // otherwise a later ParentRect change would put the comment back where it was before
            // the drag.
            base.Move(dx, dy);
            Auxi_Geometry.CoefficientsByLocation(rcParent, Location, out xCoef, out yCoef);
        }

        public void IntoRegistry(RegistryKey regkey, string name)
        {
            try
            {
                // FromRegistry expects 21 strings: version, ID, ParentID, Visible, Movable,
                // TransparentForMover, the rectangle as Left, Top, Width, Height from index 6,
                // xCoef, yCoef, text, the font from 13, the angle at 16 and the colour from 17. A
                // failed write is swallowed.
                regkey.SetValue(name, RegistryStrings(m_version, TransparentForMover.ToString(),
                                                      rcParent.Left.ToString(), rcParent.Top.ToString(), rcParent.Width.ToString(), rcParent.Height.ToString(),
                                                      xCoef.ToString(), yCoef.ToString()), RegistryValueKind.MultiString);
            }
            catch { }
        }

        public static CommentToRect FromRegistry(Form form, RegistryKey regkey, string name)
        {
            try
            {
                string[] strs = (string[])regkey.GetValue(name);
                if (strs == null || strs.Length != 21 || Convert.ToInt32(strs[0]) != 603)
                {
                    return null;
                }
                // Built by coefficients, so Location is recomputed from the stored rectangle and
                // coefficients rather than read.
                CommentToRect cmnt = new CommentToRect(form, Auxi_Convert.ToRectangle(strs, 6), Convert.ToDouble(strs[10]), Convert.ToDouble(strs[11]),
                                                       strs[12], Auxi_Convert.ToFont(strs, 13), Convert.ToDouble(strs[16]), Auxi_Convert.ToColor(strs, 17));
                cmnt.ID = Convert.ToInt64(strs[1]);
                cmnt.ParentID = Convert.ToInt64(strs[2]);
                cmnt.Visible = Convert.ToBoolean(strs[3]);
                cmnt.Movable = Convert.ToBoolean(strs[4]);
                cmnt.TransparentForMover = Convert.ToBoolean(strs[5]);
                return cmnt;
            }
            catch
            {
                // A missing value, a wrong count or version, or any parse error gives null.
                return null;
            }
        }

        public void IntoFile(BinaryWriter bw)
        {
            try
            {
                StateIntoFile(bw, m_version);
                // Written between the state and the rectangle. FromFile reads it at the same
                // place, before building the comment, because no constructor takes this flag.
                bw.Write(TransparentForMover);
                Auxi_IO.Write_Rectangle(bw, rcParent);
                bw.Write(xCoef);
                bw.Write(yCoef);
                ViewIntoFile(bw);
            }
            catch { }
        }

        public static CommentToRect FromFile(Form form, BinaryReader br)
        {
            try
            {
                // On a wrong version or a read error null is returned, and the reader stays where
                // reading stopped.
                if (br.ReadInt32() != 603)
                {
                    return null;
                }
                long id = br.ReadInt64();
                long idParent = br.ReadInt64();
                bool bVisible = br.ReadBoolean();
                bool bMovable = br.ReadBoolean();
                bool bTransparent = br.ReadBoolean();
                // arguments are read from left to right, in the order of IntoFile
                CommentToRect cmnt = new CommentToRect(form, Auxi_IO.Read_Rectangle(br), br.ReadDouble(), br.ReadDouble(), br.ReadString(),
                                                       Auxi_IO.Read_Font(br), br.ReadDouble(), Auxi_IO.Read_Color(br));
                cmnt.ID = id;
                cmnt.ParentID = idParent;
                cmnt.Visible = bVisible;
                cmnt.Movable = bMovable;
                cmnt.TransparentForMover = bTransparent;
                return cmnt;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Font, colour and angle of another comment
        /// </summary>
        public void CopyView(CommentToRect src)
        {
            // Only the look is copied; the text, coefficients and parent rectangle stay as they
            // are.
            Font = src.Font;
            Color = src.Color;
            Angle_Degree = src.Angle_Degree;
        }
    }
}
