using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Base of every object that a Mover moves and resizes: the object is caught by the nodes of
    /// its cover, moved as a whole by Move and by one node by MoveNode.
    /// </summary>
    public abstract class GraphicalObject
    {
        long m_id = Auxi_Common.UniqueID;
        long idParent = 0;
        bool bVisible = true;
        bool bVisibleAsMember = true;
        bool bMovable = true;
        bool bTransparent = false;

        /// <summary>
        /// Set of nodes by which the mover catches the object; built by DefineCover
        /// </summary>
        protected Cover cover;

        /// <summary>
        /// identification number, unique for each new object
        /// </summary>
        public long ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        /// <summary>
        /// identification number of the object to which this one belongs (0: none)
        /// </summary>
        public long ParentID
        {
            get { return idParent; }
            set { idParent = value; }
        }

        public bool Visible
        {
            get { return bVisible; }
            set { bVisible = value; }
        }

        /// <summary>
        /// if the object is visible as a member of a larger object
        /// </summary>
        public bool VisibleAsMember
        {
            get { return bVisibleAsMember; }
            set { bVisibleAsMember = value; }
        }

        public bool Movable
        {
            get { return bMovable; }
            set { bMovable = value; }
        }

        /// <summary>
        /// a transparent object is not seen by the mover
        /// </summary>
        public bool TransparentForMover
        {
            get { return bTransparent; }
            set { bTransparent = value; }
        }

        /// <summary>
        /// if the mover may show the cover of this object (Mover.DrawCovers)
        /// </summary>
        public virtual bool ShowCover
        {
            get { return true; }
        }

        /// <summary>
        /// Cover as it was last defined
        /// </summary>
        public Cover Cover
        {
            get { return cover; }
        }

        public abstract void DefineCover();

        public abstract void Move(int dx, int dy);

        /// <summary>
        /// Moves node i of the cover; ptM is the mouse point, catcher the button that caught it
        /// </summary>
        public abstract bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons catcher);
    }
}
