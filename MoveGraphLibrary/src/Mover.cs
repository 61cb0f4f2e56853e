using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// One object registered in a mover
    /// </summary>
    public class MovableObject
    {
        GraphicalObject source;

        public MovableObject(GraphicalObject go)
        {
            source = go;
        }

        public GraphicalObject Source { get { return source; } }
    }

    /// <summary>
    /// Moves and resizes the graphical objects registered in it. The form calls Catch on a mouse
    /// press, Move on each mouse move and Release when the button goes up. Objects are checked in
    /// their order in the mover, so an object ahead of another is caught first.
    /// </summary>
    public class Mover
    {
        Control ctrlParent;
        List<MovableObject> objects = new List<MovableObject>();
        Clipping clipping = Clipping.Unsafe;
        int iCaught = -1;
        int iNode = -1;
        bool bFrozenNode = false;
        int iWasCaught = -1;
        MouseButtons catcher = MouseButtons.None;
        Point ptLast;

        public Mover()
        {
        }

        /// <summary>
        /// Mover for the objects of a form (or of another control on which they are drawn)
        /// </summary>
        public Mover(Control parent)
        {
            ctrlParent = parent;
        }

        public Clipping Clipping
        {
            get { return clipping; }
            set { clipping = value; }
        }

        public int Count
        {
            get { return objects.Count; }
        }

        public MovableObject this[int i]
        {
            get { return objects[i]; }
        }

        public void Add(GraphicalObject go)
        {
            Insert(objects.Count, go);
        }

        public void Insert(int iPos, GraphicalObject go)
        {
            if (go == null || iPos < 0 || objects.Count < iPos)
            {
                return;
            }
            go.DefineCover();
            objects.Insert(iPos, new MovableObject(go));
        }

        /// <summary>
        /// A control alone goes into the mover as a SolitaryControl
        /// </summary>
        public void Insert(int iPos, Control ctrl)
        {
            Insert(iPos, new SolitaryControl(ctrl));
        }

        public void Clear()
        {
            objects.Clear();
            iCaught = -1;
            iWasCaught = -1;
        }

        /// <summary>
        /// true while an object is caught
        /// </summary>
        public bool Caught
        {
            get { return iCaught >= 0; }
        }

        /// <summary>
        /// order of the caught object in the mover, or -1
        /// </summary>
        public int CaughtObject
        {
            get { return iCaught; }
        }

        /// <summary>
        /// number of the caught node in the cover of the caught object, or -1
        /// </summary>
        public int CaughtNode
        {
            get { return iCaught >= 0 ? iNode : -1; }
        }

        public GraphicalObject CaughtSource
        {
            get { return iCaught >= 0 ? objects[iCaught].Source : null; }
        }

        /// <summary>
        /// order of the object that was caught before the last Release, or -1
        /// </summary>
        public int WasCaughtObject
        {
            get { return iWasCaught; }
        }

        public GraphicalObject WasCaughtSource
        {
            get { return (0 <= iWasCaught && iWasCaught < objects.Count) ? objects[iWasCaught].Source : null; }
        }

        public bool Catch(Point ptMouse)
        {
            return Catch(ptMouse, MouseButtons.Left, false);
        }

        public bool Catch(Point ptMouse, MouseButtons mb)
        {
            return Catch(ptMouse, mb, false);
        }

        /// <summary>
        /// Catches the first object whose cover has a node under the mouse. Transparent and hidden
        /// objects and transparent nodes are passed over; a frozen node is caught only when
        /// bFrozenToo is true, otherwise the objects below it are checked.
        /// </summary>
        public bool Catch(Point ptMouse, MouseButtons mb, bool bFrozenToo)
        {
            iCaught = -1;
            for (int i = 0; i < objects.Count; i++)
            {
                int node = NodeUnder(objects[i].Source, ptMouse);
                if (node >= 0 && (bFrozenToo || objects[i].Source.Cover[node].Behaviour != Behaviour.Frozen))
                {
                    iCaught = i;
                    iNode = node;
                    bFrozenNode = objects[i].Source.Cover[node].Behaviour == Behaviour.Frozen;
                    catcher = mb;
                    ptLast = ptMouse;
                    return true;
                }
            }
            return false;
        }

        private int NodeUnder(GraphicalObject go, Point pt)
        {
            if (!go.Visible || !go.VisibleAsMember || go.TransparentForMover)
            {
                return -1;
            }
            go.DefineCover();
            return go.Cover == null ? -1 : go.Cover.NodeAt(pt);
        }

        /// <summary>
        /// Moves the caught node to the mouse; with nothing caught, shows the cursor of the node
        /// under the mouse. Returns true when an object was moved.
        /// </summary>
        public bool Move(Point ptMouse)
        {
            if (iCaught < 0)
            {
                ShowCursor(ptMouse);
                return false;
            }
            if (clipping == Clipping.Safe && ctrlParent != null && !ctrlParent.ClientRectangle.Contains(ptMouse))
            {
                return false;
            }
            int dx = ptMouse.X - ptLast.X;
            int dy = ptMouse.Y - ptLast.Y;
            GraphicalObject go = objects[iCaught].Source;
            if ((dx == 0 && dy == 0) || bFrozenNode)
            {
                return false;
            }
            ptLast = ptMouse;
            go.MoveNode(iNode, dx, dy, ptMouse, catcher);
            go.DefineCover();
            CheckDependentFrames();
            return true;
        }

        private void ShowCursor(Point ptMouse)
        {
            if (ctrlParent == null)
            {
                return;
            }
            Cursor cursor = Cursors.Default;
            for (int i = 0; i < objects.Count; i++)
            {
                int node = NodeUnder(objects[i].Source, ptMouse);
                if (node >= 0)
                {
                    cursor = objects[i].Source.Cover[node].Cursor;
                    break;
                }
            }
            if (ctrlParent.Cursor != cursor)
            {
                ctrlParent.Cursor = cursor;
            }
        }

        public bool Release()
        {
            int iObj, iPart;
            return Release(out iObj, out iPart);
        }

        /// <summary>
        /// Releases the caught object; iObj and iNode tell which object and node it was
        /// </summary>
        public bool Release(out int iObj, out int iNodeReleased)
        {
            iObj = iCaught;
            iNodeReleased = iCaught >= 0 ? iNode : -1;
            if (iCaught < 0)
            {
                return false;
            }
            iWasCaught = iCaught;
            iCaught = -1;
            catcher = MouseButtons.None;
            return true;
        }

        /// <summary>
        /// Frames that depend on their elements (the groups in the mover) take their places anew
        /// </summary>
        public void CheckDependentFrames()
        {
            foreach (MovableObject mo in objects)
            {
                if (mo.Source is ElasticGroup)
                {
                    (mo.Source as ElasticGroup).Update();
                }
            }
        }

        /// <summary>
        /// Shows the covers of the visible objects that allow it
        /// </summary>
        public void DrawCovers(Graphics grfx)
        {
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(60, Color.Blue)))
            {
                foreach (MovableObject mo in objects)
                {
                    GraphicalObject go = mo.Source;
                    if (go.ShowCover && go.Visible && go.VisibleAsMember)
                    {
                        go.DefineCover();
                        go.Cover.Draw(grfx, brush, Pens.Blue);
                    }
                }
            }
        }
    }
}
