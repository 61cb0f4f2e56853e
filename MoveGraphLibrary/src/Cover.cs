using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Set of nodes by which a mover catches a graphical object. The nodes are checked in their
    /// order, so a node listed earlier is caught before a later one that overlaps it.
    /// </summary>
    public class Cover
    {
        CoverNode[] nodes;

        public Cover(CoverNode[] nodesOfCover)
        {
            nodes = nodesOfCover;
        }

        /// <summary>
        /// Cover of a rectangle. None: one node, the whole rectangle. WE: node 0 is the left border,
        /// 1 the right one, 2 the whole rectangle; NS: the same with the top and bottom borders.
        /// Any: nodes 0 to 7 go clockwise from the top left corner (the sides end where the corners
        /// begin), 8 is the whole rectangle.
        /// </summary>
        public Cover(RectangleF rc, Resizing resize)
        {
            const float dh = 3;
            switch (resize)
            {
                case Resizing.WE:
                    nodes = new CoverNode[] {
                        new CoverNode(0, new RectangleF(rc.Left - dh, rc.Top, 2 * dh, rc.Height), Cursors.SizeWE),
                        new CoverNode(1, new RectangleF(rc.Right - dh, rc.Top, 2 * dh, rc.Height), Cursors.SizeWE),
                        new CoverNode(2, rc, Cursors.SizeAll) };
                    break;
                case Resizing.NS:
                    nodes = new CoverNode[] {
                        new CoverNode(0, new RectangleF(rc.Left, rc.Top - dh, rc.Width, 2 * dh), Cursors.SizeNS),
                        new CoverNode(1, new RectangleF(rc.Left, rc.Bottom - dh, rc.Width, 2 * dh), Cursors.SizeNS),
                        new CoverNode(2, rc, Cursors.SizeAll) };
                    break;
                case Resizing.Any:
                    nodes = new CoverNode[] {
                        new CoverNode(0, new RectangleF(rc.Left - dh, rc.Top - dh, 2 * dh, 2 * dh), Cursors.SizeNWSE),
                        new CoverNode(1, new RectangleF(rc.Left + dh, rc.Top - dh, rc.Width - 2 * dh, 2 * dh), Cursors.SizeNS),
                        new CoverNode(2, new RectangleF(rc.Right - dh, rc.Top - dh, 2 * dh, 2 * dh), Cursors.SizeNESW),
                        new CoverNode(3, new RectangleF(rc.Right - dh, rc.Top + dh, 2 * dh, rc.Height - 2 * dh), Cursors.SizeWE),
                        new CoverNode(4, new RectangleF(rc.Right - dh, rc.Bottom - dh, 2 * dh, 2 * dh), Cursors.SizeNWSE),
                        new CoverNode(5, new RectangleF(rc.Left + dh, rc.Bottom - dh, rc.Width - 2 * dh, 2 * dh), Cursors.SizeNS),
                        new CoverNode(6, new RectangleF(rc.Left - dh, rc.Bottom - dh, 2 * dh, 2 * dh), Cursors.SizeNESW),
                        new CoverNode(7, new RectangleF(rc.Left - dh, rc.Top + dh, 2 * dh, rc.Height - 2 * dh), Cursors.SizeWE),
                        new CoverNode(8, rc, Cursors.SizeAll) };
                    break;
                default:
                    nodes = new CoverNode[] { new CoverNode(0, rc, Cursors.SizeAll) };
                    break;
            }
        }

        /// <summary>
        /// Cover of a control (left, right, top, bottom are its first and last pixels) inside a
        /// frame of frwidth pixels. Nodes 0 to 7 go clockwise from the top left corner: the corners
        /// are squares of nodesize, the sides are handles in the middle of each side; node 8 is the
        /// whole frame, which moves the control. Nodes that the resizing does not use are empty,
        /// so the numbers stay the same; node 8 of a control that is not movable is frozen.
        /// </summary>
        public Cover(int left, int right, int top, int bottom, Resizing resize, bool bMovable, int nodesize, int frwidth)
        {
            Rectangle rcFrame = Rectangle.FromLTRB(left - frwidth, top - frwidth, right + 1 + frwidth, bottom + 1 + frwidth);
            int midX = (left + right) / 2;
            int midY = (top + bottom) / 2;
            int lenHor = Math.Max(nodesize, Math.Min((right - left) / 5, 50));
            int lenVer = Math.Max(nodesize, Math.Min((bottom - top) / 5, 50));
            Rectangle[] rects = {
                new Rectangle(rcFrame.Left, rcFrame.Top, nodesize, nodesize),
                new Rectangle(midX - lenHor / 2, rcFrame.Top, lenHor, frwidth),
                new Rectangle(rcFrame.Right - nodesize, rcFrame.Top, nodesize, nodesize),
                new Rectangle(rcFrame.Right - frwidth, midY - lenVer / 2, frwidth, lenVer),
                new Rectangle(rcFrame.Right - nodesize, rcFrame.Bottom - nodesize, nodesize, nodesize),
                new Rectangle(midX - lenHor / 2, rcFrame.Bottom - frwidth, lenHor, frwidth),
                new Rectangle(rcFrame.Left, rcFrame.Bottom - nodesize, nodesize, nodesize),
                new Rectangle(rcFrame.Left, midY - lenVer / 2, frwidth, lenVer) };
            Cursor[] cursors = { Cursors.SizeNWSE, Cursors.SizeNS, Cursors.SizeNESW, Cursors.SizeWE,
                                 Cursors.SizeNWSE, Cursors.SizeNS, Cursors.SizeNESW, Cursors.SizeWE };
            nodes = new CoverNode[9];
            for (int i = 0; i < 8; i++)
            {
                bool bUsed = resize == Resizing.Any ||
                             (resize == Resizing.NS && i != 3 && i != 7) ||
                             (resize == Resizing.WE && i != 1 && i != 5);
                Cursor cursor = resize == Resizing.NS ? Cursors.SizeNS : (resize == Resizing.WE ? Cursors.SizeWE : cursors[i]);
                nodes[i] = new CoverNode(i, bUsed ? rects[i] : RectangleF.Empty, cursor);
            }
            nodes[8] = new CoverNode(8, rcFrame, Cursors.SizeAll);
            if (!bMovable)
            {
                nodes[8].SetBehaviourCursor(Behaviour.Frozen, Cursors.Default);
            }
        }

        /// <summary>
        /// rc after node i of Cover(rc, resize) has moved by dx, dy: a corner moves its two borders,
        /// a side or a band its own one; a width or height outside min..max keeps its borders
        /// </summary>
        public static Rectangle ResizedRectangle(Rectangle rc, Resizing resize, int i, int dx, int dy, Size min, Size max)
        {
            int left = rc.Left, top = rc.Top, right = rc.Right, bottom = rc.Bottom;
            if (resize == Resizing.Any)
            {
                if (i == 0 || i == 6 || i == 7) left += dx;
                if (i == 2 || i == 3 || i == 4) right += dx;
                if (i == 0 || i == 1 || i == 2) top += dy;
                if (i == 4 || i == 5 || i == 6) bottom += dy;
            }
            else if (resize == Resizing.WE)
            {
                if (i == 0) left += dx; else if (i == 1) right += dx;
            }
            else if (resize == Resizing.NS)
            {
                if (i == 0) top += dy; else if (i == 1) bottom += dy;
            }
            if (right - left < min.Width || max.Width < right - left)
            {
                left = rc.Left; right = rc.Right;
            }
            if (bottom - top < min.Height || max.Height < bottom - top)
            {
                top = rc.Top; bottom = rc.Bottom;
            }
            return Rectangle.FromLTRB(left, top, right, bottom);
        }

        public int NodesCount
        {
            get { return nodes.Length; }
        }

        public CoverNode this[int i]
        {
            get { return nodes[i]; }
        }

        public void SetBehaviour(Behaviour behaviour)
        {
            foreach (CoverNode node in nodes)
            {
                node.Behaviour = behaviour;
            }
        }

        public void SetCursor(Cursor cursor)
        {
            foreach (CoverNode node in nodes)
            {
                node.Cursor = cursor;
            }
        }

        public void SetBehaviourCursor(Behaviour behaviour, Cursor cursor)
        {
            foreach (CoverNode node in nodes)
            {
                node.SetBehaviourCursor(behaviour, cursor);
            }
        }

        public void SetNodeClearance(int i, bool bClear)
        {
            if (0 <= i && i < nodes.Length)
            {
                nodes[i].Clearance = bClear;
            }
        }

        /// <summary>
        /// Number of the first node that is not transparent and contains the point, or -1
        /// </summary>
        public int NodeAt(Point pt)
        {
            for (int i = 0; i < nodes.Length; i++)
            {
                if (nodes[i].Behaviour != Behaviour.Transparent && nodes[i].Contains(pt))
                {
                    return i;
                }
            }
            return -1;
        }

        public void Draw(Graphics grfx, Brush brush, Pen pen)
        {
            foreach (CoverNode node in nodes)
            {
                node.Draw(grfx, brush, pen);
            }
        }
    }
}
