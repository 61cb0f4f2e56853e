using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Set of rings around one centre, each a pie of values (RingArea) with its sector texts, plus
    /// general comments. The left button moves the set by any ring and changes a radius by the
    /// border between rings; the right button turns the ring under it.
    /// </summary>
    public class RingSet : GraphicalObject
    {
        Form formParent;
        Point ptCenter;
        int[] radii;
        List<RingArea> rings = new List<RingArea>();
        List<CommentToRing> comments = new List<CommentToRing>();
        bool bShowBorders = true;
        Color clrBorder = Color.Black;
        Immutable m_immutableParams;
        Form_RingSetParams formParams;
        const int nrSmall = 5;              // half width of a border's node
        const int minWidth = 10;            // of a ring and of the inner hole
        const int distanceNeighbours = 8;   // between the corners of a node along a circle

        /// <summary>
        /// rads[0] is the radius of the inner hole, rads[i + 1] the outer radius of ring i, which
        /// shows the values vals[i]
        /// </summary>
        public RingSet(Form form, Point pt, int[] rads, double[][] vals)
        {
            formParent = form;
            ptCenter = pt;
            radii = (int[])rads.Clone();
            int iColor = 0;
            for (int i = 0; i < vals.Length; i++)
            {
                rings.Add(new RingArea(form, pt, radii[i], radii[i + 1], vals[i], iColor));
                iColor += vals[i].Length;
            }
        }

        public List<RingArea> Rings { get { return rings; } }

        public bool ShowBorders
        {
            get { return bShowBorders; }
            set { bShowBorders = value; }
        }

        public Color BorderColor
        {
            get { return clrBorder; }
            set { clrBorder = value; }
        }

        public Immutable ImmutableParams
        {
            get { return m_immutableParams; }
            set { m_immutableParams = value; }
        }

        public List<CommentToRing> Comments { get { return comments; } }

        /// <summary>
        /// angleToC_Degree from the centre; coefToCenter up to 1 is a part of the outer radius,
        /// beyond 1 the distance outside the outer border
        /// </summary>
        public void AddComment(double angleToC_Degree, double coefToCenter, string txt, Font fnt, double angleDegree, Color clr)
        {
            CommentToRing cmnt = new CommentToRing(formParent, ptCenter, radii[radii.Length - 1], angleToC_Degree, coefToCenter, txt, fnt, angleDegree, clr);
            cmnt.ParentID = ID;
            comments.Add(cmnt);
        }

        public bool RemoveComment(int iCmnt)
        {
            if (0 <= iCmnt && iCmnt < comments.Count)
            {
                comments.RemoveAt(iCmnt);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The tuning form while it is open
        /// </summary>
        public Form_RingSetParams ParamsForm
        {
            get { return formParams; }
            set { formParams = value; }
        }

        /// <summary>
        /// Opens the tuning form, unless it is open already
        /// </summary>
        public void ParametersDialog(Form formOwner, Delegate_NoParams moverRenew, EventHandler onChanged, string strTitle, Point ptScreen)
        {
            if (formParams == null)
            {
                Form_RingSetParams form = new Form_RingSetParams(this, strTitle, moverRenew, ptScreen);
                form.Owner = formOwner;
                if (onChanged != null)
                {
                    form.Changed += onChanged;
                }
                form.Show();
            }
        }

        /// <summary>
        /// The set and its visible texts; all are inserted at iPos, so the texts come ahead of the set
        /// </summary>
        public void IntoMover(Mover mover, int iPos)
        {
            if (iPos < 0 || mover.Count < iPos)
            {
                return;
            }
            mover.Insert(iPos, this);
            foreach (RingArea ring in rings)
            {
                foreach (CommentToRingSector cmnt in ring.Comments)
                {
                    if (cmnt.Visible)
                    {
                        mover.Insert(iPos, cmnt);
                    }
                }
            }
            foreach (CommentToRing cmnt in comments)
            {
                if (cmnt.Visible)
                {
                    mover.Insert(iPos, cmnt);
                }
            }
        }

        public void Draw(Graphics grfx)
        {
            foreach (RingArea ring in rings)
            {
                ring.Draw(grfx, bShowBorders, clrBorder);
            }
            foreach (RingArea ring in rings)
            {
                ring.DrawSectorComments(grfx);
            }
            foreach (CommentToRing cmnt in comments)
            {
                cmnt.Draw(grfx);
            }
        }

        /// <summary>
        /// Nodes 0 to radii.Length - 1 are the narrow circles along the borders (0: the inner one);
        /// then one node for each ring between its borders
        /// </summary>
        public override void DefineCover()
        {
            CoverNode[] nodes = new CoverNode[radii.Length + rings.Count];
            for (int i = 0; i < radii.Length; i++)
            {
                nodes[i] = new CoverNode(i, Annulus(radii[i] - nrSmall, radii[i] + nrSmall), Cursors.Hand);
            }
            for (int i = 0; i < rings.Count; i++)
            {
                nodes[radii.Length + i] = new CoverNode(radii.Length + i, Annulus(radii[i], radii[i + 1]), Cursors.SizeAll);
            }
            cover = new Cover(nodes);
        }

        /// <summary>
        /// Polygon of two circles joined at angle 0; a point is inside it when it lies between them
        /// </summary>
        PointF[] Annulus(int rIn, int rOut)
        {
            int qty = Math.Max(12, Convert.ToInt32(2 * Math.PI * rOut / distanceNeighbours));
            PointF[] pts = new PointF[2 * qty + 2];
            for (int i = 0; i <= qty; i++)
            {
                double angle = 2 * Math.PI * i / qty;
                pts[i] = Auxi_Geometry.PointToPoint(ptCenter, angle, rOut);
                pts[qty + 1 + i] = Auxi_Geometry.PointToPoint(ptCenter, -angle, Math.Max(0, rIn));
            }
            return pts;
        }

        public override void Move(int dx, int dy)
        {
            ptCenter += new Size(dx, dy);
            InformRelatedElements();
        }

        void InformRelatedElements()
        {
            for (int i = 0; i < rings.Count; i++)
            {
                rings[i].NewParams(ptCenter, radii[i], radii[i + 1]);
            }
            foreach (CommentToRing cmnt in comments)
            {
                cmnt.NewParentSizes(ptCenter, radii[radii.Length - 1]);
            }
        }

        public override bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons catcher)
        {
            if (catcher == MouseButtons.Left)
            {
                if (i >= radii.Length)
                {
                    Move(dx, dy);
                    return false;
                }
                // a border goes to the mouse, but each ring and the hole keep their minimal width
                int r = Convert.ToInt32(Auxi_Geometry.Distance(ptCenter, ptM));
                int rMin = (i == 0 ? minWidth : radii[i - 1] + minWidth);
                int rMax = (i == radii.Length - 1 ? int.MaxValue : radii[i + 1] - minWidth);
                if (r != radii[i] && rMin <= r && r <= rMax)
                {
                    radii[i] = r;
                    InformRelatedElements();
                    return true;
                }
            }
            else if (catcher == MouseButtons.Right && i >= radii.Length)
            {
                rings[i - radii.Length].Rotate(Auxi_Geometry.TurnAngle(ptCenter, ptM, dx, dy));
            }
            return false;
        }
    }
}
