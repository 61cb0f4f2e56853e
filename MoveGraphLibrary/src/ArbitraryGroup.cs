using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Frame with a title around any set of objects of a form. The form tells the group through
    /// delegates where its elements are (Delegate_Bounds), how to draw them, how to move them with
    /// the frame and how to put them into a mover (the delegate also inserts the group itself,
    /// after its elements). Update puts the frame around the elements anew.
    /// </summary>
    public class ArbitraryGroup : GraphicalObject
    {
        GroupVisibleParameters visparams;
        string m_title;
        Delegate_Bounds elemsArea;
        Delegate_Draw drawElems;
        Delegate_Move synchroMove;
        Delegate_IntoMover intoMover;
        Rectangle rcFrame;
        int m_version = 620;

        public ArbitraryGroup(Form form, GroupVisibleParameters vispar, string title, Delegate_Bounds onBounds,
                              Delegate_Draw onDraw, Delegate_Move onMove, Delegate_IntoMover onIntoMover)
        {
            visparams = vispar;
            m_title = title;
            elemsArea = onBounds;
            drawElems = onDraw;
            synchroMove = onMove;
            intoMover = onIntoMover;
            Update();
        }

        /// <summary>
        /// The group shows new parameters after its next Update
        /// </summary>
        public GroupVisibleParameters GroupVisibleParameters
        {
            get { return visparams; }
            set { visparams = value; }
        }

        public Rectangle FrameArea
        {
            get { return rcFrame; }
        }

        /// <summary>
        /// Top left corner of the frame; the whole group moves to it
        /// </summary>
        public Point Location
        {
            get { return rcFrame.Location; }
            set { Move(value.X - rcFrame.X, value.Y - rcFrame.Y); }
        }

        /// <summary>
        /// Puts the frame around the elements
        /// </summary>
        public void Update()
        {
            rcFrame = visparams.FrameAround(elemsArea(), m_title);
        }

        public void Draw(Graphics grfx)
        {
            if (Visible && VisibleAsMember)
            {
                visparams.Draw(grfx, rcFrame, m_title);
                drawElems(grfx);
            }
        }

        public void IntoMover(Mover mover, int iPos)
        {
            if (0 <= iPos && iPos <= mover.Count)
            {
                intoMover(mover, iPos);
            }
        }

        public override void DefineCover()
        {
            cover = new Cover(rcFrame, Resizing.None);
            if (!Movable)
            {
                cover.SetBehaviourCursor(Behaviour.Frozen, Cursors.Default);
            }
        }

        public override void Move(int dx, int dy)
        {
            synchroMove(dx, dy);
            rcFrame.Offset(dx, dy);
        }

        public override bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons catcher)
        {
            if (catcher == MouseButtons.Left)
            {
                Move(dx, dy);
            }
            return false;
        }

        /// <summary>
        /// The elements are saved by the form; the group keeps its ID, title and visible parameters
        /// </summary>
        public void IntoRegistry(RegistryKey regkey, string name)
        {
            try
            {
                Font fnt = visparams.TitleFont;
                Color clr = visparams.TitleColor, clrBack = visparams.BackColor;
                int[] spaces = visparams.FrameSpaces;
                regkey.SetValue(name, new string[] {
                    m_version.ToString(), ID.ToString(), m_title ?? "", fnt.Name, fnt.SizeInPoints.ToString(), ((int)fnt.Style).ToString(),
                    clr.A.ToString(), clr.R.ToString(), clr.G.ToString(), clr.B.ToString(), visparams.FillBackground.ToString(),
                    clrBack.A.ToString(), clrBack.R.ToString(), clrBack.G.ToString(), clrBack.B.ToString(), visparams.ShowFrame.ToString(),
                    spaces[0].ToString(), spaces[1].ToString(), spaces[2].ToString(), spaces[3].ToString() }, RegistryValueKind.MultiString);
            }
            catch { }
        }

        public static ArbitraryGroup FromRegistry(Form form, RegistryKey regkey, string name, Delegate_Bounds onBounds,
                                                  Delegate_Draw onDraw, Delegate_Move onMove, Delegate_IntoMover onIntoMover)
        {
            try
            {
                string[] strs = (string[])regkey.GetValue(name);
                if (strs == null || strs.Length != 20 || Convert.ToInt32(strs[0]) != 620)
                {
                    return null;
                }
                GroupVisibleParameters vispar = new GroupVisibleParameters(form, Convert.ToBoolean(strs[10]), Convert.ToBoolean(strs[15]));
                vispar.TitleFont = Auxi_Convert.ToFont(strs, 3);
                vispar.TitleColor = Auxi_Convert.ToColor(strs, 6);
                vispar.BackColor = Auxi_Convert.ToColor(strs, 11);
                vispar.FrameSpaces = new int[] { Convert.ToInt32(strs[16]), Convert.ToInt32(strs[17]), Convert.ToInt32(strs[18]), Convert.ToInt32(strs[19]) };
                ArbitraryGroup group = new ArbitraryGroup(form, vispar, strs[2], onBounds, onDraw, onMove, onIntoMover);
                group.ID = Convert.ToInt64(strs[1]);
                return group;
            }
            catch
            {
                return null;
            }
        }
    }
}
