/*
 * Keeps a titled frame around a set of elements and moves, draws, hides and stores them as one
 * unit. Update recomputes the frame from the bounds of the visible elements, the four frame spaces
 * and the title size, after each element has updated itself, so nested groups resize from the
 * inside out. IntoMover puts the group and its elements into a Mover with the elements ahead of
 * the frame. Move and MoveNode shift every element and the frame by the same offset. IntoRegistry
 * writes 25 fixed strings plus two per element, and FromRegistry rebuilds the group from them and
 * from the controls passed in the saved element order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Group of elements (controls alone or with comments, dominant controls, inner groups) in a
    /// frame with a title. The frame follows the elements: Update puts it around them with the
    /// frame spaces (left, top, right, bottom) and the title. The group is moved by its frame,
    /// together with all its elements.
    /// </summary>
    public class ElasticGroup : GraphicalObject
    {
        /// <summary>
        /// Used to measure the title and, when no back colour is set, to paint behind it.
        /// </summary>
        Form formParent;
        List<ElasticGroupElement> elements = new List<ElasticGroupElement>();
        string m_title;
        Font fontTitle;
        Color clrTitle;
        /// <summary>
        /// Always four non-negative values (left, top, right, bottom), because every assignment
        /// goes through CheckedSpaces.
        /// </summary>
        int[] spaces;
        bool bShowFrame = true;
        Color clrBack = Color.Empty;
        Pen penFrame = new Pen(Color.DarkGray);
        /// <summary>
        /// Set by Update and shifted by Move; its top includes the title height.
        /// </summary>
        Rectangle rcFrame;
        /// <summary>
        /// Written first to the registry; FromRegistry accepts only data that starts with 612.
        /// </summary>
        int m_version = 612;

        /// <summary>
        /// Each element is tagged with this group's ID, and Update runs last so the frame is valid
        /// before any drawing or cover. A null title takes no space.
        /// </summary>
        public ElasticGroup(Form form, ElasticGroupElement[] elems, int[] framespaces, string title)
        {
            formParent = form;
            elements.AddRange(elems);
            spaces = CheckedSpaces(framespaces);
            m_title = title;
            fontTitle = form.Font;
            clrTitle = form.ForeColor;
            foreach (ElasticGroupElement elem in elements)
            {
                elem.ParentID = ID;
            }
            Update();
        }
        public ElasticGroup(Form form, ElasticGroupElement[] elems, string title) : this(form, elems, DefaultFrameSpaces(), title) { }
        public ElasticGroup(Form form, ElasticGroupElement[] elems) : this(form, elems, DefaultFrameSpaces(), null) { }
        public ElasticGroup(Form form, List<ElasticGroupElement> elems, string title) : this(form, elems.ToArray(), DefaultFrameSpaces(), title) { }
        public ElasticGroup(Form form, CommentedControl[] ccs, int[] framespaces, string title)
            : this(form, Array.ConvertAll(ccs, cc => new ElasticGroupElement(cc)), framespaces, title) { }
        public ElasticGroup(Form form, CommentedControl[] ccs, string title) : this(form, ccs, DefaultFrameSpaces(), title) { }
        public ElasticGroup(Form form, Control[] ctrls, int[] framespaces, string title)
            : this(form, Array.ConvertAll(ctrls, ctrl => new ElasticGroupElement(ctrl)), framespaces, title) { }
        public ElasticGroup(Form form, Control[] ctrls, int space, string title) : this(form, ctrls, new int[] { space, space, space, space }, title) { }
        public ElasticGroup(Form form, Control[] ctrls, string title) : this(form, ctrls, DefaultFrameSpaces(), title) { }
        public ElasticGroup(Form form, Control[] ctrls) : this(form, ctrls, DefaultFrameSpaces(), null) { }

        /// <summary>
        /// Spaces between the elements and the frame: left, top, right, bottom
        /// </summary>
        public static int[] DefaultFrameSpaces()
        {
            return new int[] { 6, 6, 6, 6 };
        }

        /// <summary>
        /// Starts from the defaults and overrides only as many entries as are given, up to four,
        /// taking absolute values. For example, {-3, 10} gives {3, 10, 6, 6}, and null gives {6, 6,
        /// 6, 6}.
        /// </summary>
        private static int[] CheckedSpaces(int[] framespaces)
        {
            int[] checkedSpaces = DefaultFrameSpaces();
            for (int i = 0; framespaces != null && i < Math.Min(4, framespaces.Length); i++)
            {
                checkedSpaces[i] = Math.Abs(framespaces[i]);
            }
            return checkedSpaces;
        }

        /// <summary>
        /// This is the live list, so changes to it reach the group, but the frame is not recomputed
        /// until Update is called.
        /// </summary>
        public List<ElasticGroupElement> Elements { get { return elements; } }

        /// <summary>
        /// Declared with new, so only a set made through an ElasticGroup reference also re-tags the
        /// elements' ParentID.
        /// </summary>
        public new long ID
        {
            get { return base.ID; }
            set
            {
                base.ID = value;
                foreach (ElasticGroupElement elem in elements)
                {
                    elem.ParentID = value;
                }
            }
        }

        public string Title
        {
            get { return m_title; }
            // The title height and width shape the frame, hence the Update.
            set { m_title = value; Update(); }
        }

        public Font TitleFont
        {
            get { return fontTitle; }
            set { fontTitle = value; Update(); }
        }

        public Color TitleColor
        {
            get { return clrTitle; }
            // Only the colour changes, so the frame needs no Update.
            set { clrTitle = value; }
        }

        /// <summary>
        /// Font of the title and of all the elements
        /// </summary>
        public Font Font
        {
            get { return fontTitle; }
            set
            {
                // Elements take the font first so that the Update below measures them with it.
                foreach (ElasticGroupElement elem in elements)
                {
                    elem.Font = value;
                }
                fontTitle = value;
                Update();
            }
        }

        public int[] FrameSpaces
        {
            // Returns a copy, so the stored spaces can change only through the setter.
            get { return (int[])spaces.Clone(); }
            set { spaces = CheckedSpaces(value); Update(); }
        }

        public bool ShowFrame
        {
            get { return bShowFrame; }
            // Affects drawing only; the frame rectangle stays the same.
            set { bShowFrame = value; }
        }

        /// <summary>
        /// Colour that fills the frame (a transparent one: none)
        /// </summary>
        public Color BackColor
        {
            get { return clrBack; }
            // Draw fills only when alpha is above zero, so the default Color.Empty means no fill.
            set { clrBack = value; }
        }

        public Rectangle FrameArea { get { return rcFrame; } }

        public Rectangle RectAround { get { return rcFrame; } }

        /// <summary>
        /// Top left corner of the frame; the whole group moves to it
        /// </summary>
        public Point Location
        {
            get { return rcFrame.Location; }
            // Moves by the difference from the current corner. For example, a frame at (100,50)
            // set to (120,40) calls Move(20,-10).
            set { Move(value.X - rcFrame.X, value.Y - rcFrame.Y); }
        }

        public int ControlsNumber
        {
            get
            {
                // Inner groups report their own totals, so the count covers every nested control;
                // FromRegistry uses these counts to split its control array.
                int n = 0;
                foreach (ElasticGroupElement elem in elements) n += elem.ControlsNumber;
                return n;
            }
        }

        public List<Control> Controls
        {
            get
            {
                // A new list on each call, in element order, which is the order FromRegistry
                // expects.
                List<Control> ctrls = new List<Control>();
                foreach (ElasticGroupElement elem in elements) ctrls.AddRange(elem.Controls);
                return ctrls;
            }
        }

        public int ElementsInvisibleNumber
        {
            get { return elements.FindAll(elem => !elem.AllVisibleInside).Count; }
        }

        public bool AllVisibleInside
        {
            get { return elements.TrueForAll(elem => elem.AllVisibleInside); }
        }

        public bool ElementsMovable
        {
            set { foreach (ElasticGroupElement elem in elements) elem.Movable = value; }
        }

        public bool ElementsTransparent
        {
            set { foreach (ElasticGroupElement elem in elements) elem.TransparentForMover = value; }
        }

        /// <summary>
        /// Comments of the elements can be moved on their own or not
        /// </summary>
        public bool CommentsMovable
        {
            set
            {
                foreach (ElasticGroupElement elem in elements)
                {
                    // For a commented control, the comment becomes transparent for the mover when
                    // comments must not move; inner groups pass the value down, and other kinds
                    // are left alone.
                    if (elem.CommentedControl != null)
                        elem.CommentedControl.Comment.TransparentForMover = !value;
                    else if (elem.Group != null)
                        elem.Group.CommentsMovable = value;
                }
            }
        }

        public Color CommentsColor
        {
            set { foreach (ElasticGroupElement elem in elements) elem.CommentsColor = value; }
        }

        /// <summary>
        /// The group and all its elements become movable or fixed
        /// </summary>
        public new bool Movable
        {
            get { return base.Movable; }
            set { base.Movable = value; ElementsMovable = value; }
        }

        /// <summary>
        /// Only the frame becomes movable or fixed; the elements keep their own setting
        /// </summary>
        public bool MovableWithoutSpreadInside
        {
            // Used by FromRegistry so that restored elements keep their own saved Movable
            // settings.
            set { base.Movable = value; }
        }

        public new bool Visible
        {
            get { return base.Visible; }
            set { base.Visible = value; SpreadVisibility(); }
        }

        public new bool VisibleAsMember
        {
            get { return base.VisibleAsMember; }
            set { base.VisibleAsMember = value; SpreadVisibility(); }
        }

        private void SpreadVisibility()
        {
            foreach (ElasticGroupElement elem in elements)
            {
                // An element is shown as a member only while the group is both visible and visible
                // as a member; the elements' own Visible flags stay untouched. The frame is not
                // recomputed here.
                elem.VisibleAsMember = base.Visible && base.VisibleAsMember;
            }
        }

        public void VisibleAll()
        {
            // Base flags are set directly to skip SpreadVisibility, since each element's
            // VisibleAll resets its own flags; Update follows because every element now counts
            // toward the frame.
            base.Visible = true;
            base.VisibleAsMember = true;
            foreach (ElasticGroupElement elem in elements)
            {
                elem.VisibleAll();
            }
            Update();
        }

        /// <summary>
        /// A group has no tuning form of its own here; the forms of inner groups are closed
        /// </summary>
        public void CloseTuningForm()
        {
        }

        public void CloseInnerTuningForms()
        {
            foreach (ElasticGroupElement elem in elements)
            {
                elem.CloseAllTuningForms();
            }
        }

        public int PositionsInMover
        {
            get
            {
                // One position for the group's own frame, matching its single Insert in IntoMover,
                // plus whatever each element takes.
                int n = 1;
                foreach (ElasticGroupElement elem in elements) n += elem.PositionsInMover;
                return n;
            }
        }

        private Size TitleSize
        {
            // An empty or null title adds neither height nor width to the frame.
            get { return string.IsNullOrEmpty(m_title) ? Size.Empty : Auxi_Geometry.RoundMeasureString(formParent, m_title, fontTitle); }
        }

        /// <summary>
        /// Puts the frame around the visible elements, after the inner groups have done the same
        /// </summary>
        public void Update()
        {
            Size szTitle = TitleSize;
            Rectangle rcElems = Rectangle.Empty;
            foreach (ElasticGroupElement elem in elements)
            {
                // Elements update first so that inner groups report current bounds before they are
                // combined.
                elem.Update();
                if (elem.Visible && elem.VisibleAsMember)
                {
                    // The first bounds are taken as they are, because a union with the empty
                    // rectangle at (0,0) would stretch the frame to the origin.
                    rcElems = rcElems.IsEmpty ? elem.Bounds : Rectangle.Union(rcElems, elem.Bounds);
                }
            }
            if (rcElems.IsEmpty)
            {
                // With nothing visible, the frame keeps its current top-left corner and shrinks to
                // spaces and title. For example, a frame at (100,50) with spaces of 6 and a title
                // 13 high gives elements at (106,69,0,0) and a frame from (100,50) to (112,75).
                rcElems = new Rectangle(rcFrame.Left + spaces[0], rcFrame.Top + spaces[1] + szTitle.Height, 0, 0);
            }
            // For example, elements spanning (20,40) to (120,100), spaces of 6 and a title 15 high
            // give a frame from (14,19) to (126,106).
            rcFrame = Rectangle.FromLTRB(rcElems.Left - spaces[0], rcElems.Top - spaces[1] - szTitle.Height,
                                         rcElems.Right + spaces[2], rcElems.Bottom + spaces[3]);
            if (!szTitle.IsEmpty)
            {
                // Keeps room for the title, which is drawn 10 pixels in from the left. For
                // example, a title 150 wide widens a frame 112 wide to 170.
                rcFrame.Width = Math.Max(rcFrame.Width, szTitle.Width + 20);
            }
        }

        public void Draw(Graphics grfx)
        {
            // A hidden group draws none of its elements either.
            if (!Visible || !VisibleAsMember)
            {
                return;
            }
            Size szTitle = TitleSize;
            // The outline starts half a title height down, so the frame line passes through the
            // middle of the title.
            Rectangle rcLine = Rectangle.FromLTRB(rcFrame.Left, rcFrame.Top + szTitle.Height / 2, rcFrame.Right, rcFrame.Bottom);
            if (clrBack.A > 0)
            {
                using (SolidBrush brush = new SolidBrush(clrBack))
                {
                    grfx.FillRectangle(brush, rcLine);
                }
            }
            if (bShowFrame)
            {
                Auxi_Drawing.CurvedFrame(grfx, rcLine, penFrame);
            }
            if (!szTitle.IsEmpty)
            {
                Rectangle rcTitle = new Rectangle(rcFrame.Left + 10, rcFrame.Top, szTitle.Width, szTitle.Height);
                // The back colour, or the form's when none is set, is painted under the title so
                // the frame line looks broken behind the text; this is done only when the frame is
                // shown.
                using (SolidBrush brushBack = new SolidBrush(clrBack.A > 0 ? clrBack : formParent.BackColor))
                using (SolidBrush brushText = new SolidBrush(clrTitle))
                {
                    if (bShowFrame) grfx.FillRectangle(brushBack, rcTitle);
                    grfx.DrawString(m_title, fontTitle, brushText, rcTitle.Location);
                }
            }
            // Elements are drawn after the frame, so they appear over it.
            foreach (ElasticGroupElement elem in elements)
            {
                elem.Draw(grfx);
            }
        }

        /// <summary>
        /// Elements go ahead of the frame, so they are caught before it
        /// </summary>
        public void IntoMover(Mover mover, int iPos)
        {
            // An out-of-range position or a hidden group inserts nothing, not even the elements.
            if (iPos < 0 || mover.Count < iPos || !Visible || !VisibleAsMember)
            {
                return;
            }
            mover.Insert(iPos, this);
            // Each later insertion at iPos lands before the earlier ones, so element 0 comes first
            // and the frame last.
            for (int i = elements.Count - 1; i >= 0; i--)
            {
                elements[i].IntoMover(mover, iPos);
            }
        }

        public void IntoMover(Mover mover)
        {
            // Appends the group and its elements at the end of the mover.
            IntoMover(mover, mover.Count);
        }

        public override void DefineCover()
        {
            // One rectangular node covers the whole frame, title strip included; the elements are
            // separate mover objects placed ahead of it.
            cover = new Cover(new CoverNode[] { new CoverNode(0, rcFrame, Cursors.SizeAll) });
            if (!Movable)
            {
                cover.SetBehaviourCursor(Behaviour.Frozen, Cursors.Default);
            }
        }

        /// <summary>
        /// Everything shifts by the same offset, so no Update is needed.
        /// </summary>
        public override void Move(int dx, int dy)
        {
            foreach (ElasticGroupElement elem in elements)
            {
                elem.Move(dx, dy);
            }
            rcFrame.Offset(dx, dy);
        }

        public override bool MoveNode(int i, int dx, int dy, Point ptM, MouseButtons catcher)
        {
            // Only a left-button drag moves the group.
            if (catcher == MouseButtons.Left)
            {
                Move(dx, dy);
            }
            return false;
        }

        /// <summary>
        /// The group's own data, then each element under name_Elem_i
        /// </summary>
        public void IntoRegistry(RegistryKey regkey, string name)
        {
            // Any exception is swallowed, so a failed save is silent. Element values are written
            // inside the loop, before the group's own value is set at the end.
            try
            {
                // Fixed layout, 25 entries: 0 version, 1 ID, 2 ParentID, 3 and 4 visibility, 5
                // Movable, 6 transparency, 7 title (a null title is stored as empty), 8 to 10
                // font, 11 to 14 title ARGB, 15 to 18 spaces, 19 ShowFrame, 20 to 23 back ARGB, 24
                // element count.
                List<string> strs = new List<string> {
                    m_version.ToString(), ID.ToString(), ParentID.ToString(), Visible.ToString(), VisibleAsMember.ToString(),
                    base.Movable.ToString(), TransparentForMover.ToString(), m_title ?? "",
                    fontTitle.Name, fontTitle.SizeInPoints.ToString(), ((int)fontTitle.Style).ToString(),
                    clrTitle.A.ToString(), clrTitle.R.ToString(), clrTitle.G.ToString(), clrTitle.B.ToString(),
                    spaces[0].ToString(), spaces[1].ToString(), spaces[2].ToString(), spaces[3].ToString(),
                    bShowFrame.ToString(), clrBack.A.ToString(), clrBack.R.ToString(), clrBack.G.ToString(), clrBack.B.ToString(),
                    elements.Count.ToString() };
                for (int i = 0; i < elements.Count; i++)
                {
                    ElasticGroupElement elem = elements[i];
                    // Each element saves under its own name, so an inner group's elements become
                    // name_Elem_i_Elem_j.
                    string nameElem = name + "_Elem_" + i.ToString();
                    // Each element adds a pair after the fixed part: its type at 25+2i and its
                    // control count at 26+2i.
                    strs.Add(((int)elem.ElementType).ToString());
                    strs.Add(elem.ControlsNumber.ToString());
                    switch (elem.ElementType)
                    {
                        case ElementType_ElasticGroup.SolitaryControl: elem.SolitaryControl.IntoRegistry(regkey, nameElem); break;
                        case ElementType_ElasticGroup.CommentedControl: elem.CommentedControl.IntoRegistry(regkey, nameElem); break;
                        case ElementType_ElasticGroup.CommentedControlLTP: elem.CommentedControlLTP.IntoRegistry(regkey, nameElem); break;
                        case ElementType_ElasticGroup.DominantControl: elem.DominantControl.IntoRegistry(regkey, nameElem); break;
                        case ElementType_ElasticGroup.Group: elem.Group.IntoRegistry(regkey, nameElem); break;
                    }
                }
                regkey.SetValue(name, strs.ToArray(), RegistryValueKind.MultiString);
            }
            catch { }
        }

        /// <summary>
        /// ctrls: the controls of all the elements, in the order of the elements
        /// </summary>
        public static ElasticGroup FromRegistry(Form form, RegistryKey regkey, string name, Control[] ctrls)
        {
            try
            {
                string[] strs = (string[])regkey.GetValue(name);
                // Missing data, a short array or another version yields null. A value of another
                // kind makes the cast throw, which is caught below.
                if (strs == null || strs.Length < 25 || Convert.ToInt32(strs[0]) != 612)
                {
                    return null;
                }
                int nElems = Convert.ToInt32(strs[24]);
                // The length must be exactly the fixed 25 entries plus one pair for each element.
                if (strs.Length != 25 + 2 * nElems)
                {
                    return null;
                }
                ElasticGroupElement[] elems = new ElasticGroupElement[nElems];
                int iCtrl = 0;
                for (int i = 0; i < nElems; i++)
                {
                    string nameElem = name + "_Elem_" + i.ToString();
                    int nCtrls = Convert.ToInt32(strs[26 + 2 * i]);
                    Control[] ctrlsElem = new Control[nCtrls];
                    // Takes the next nCtrls controls in order. A ctrls array that is too short
                    // throws, which is caught and yields null.
                    Array.Copy(ctrls, iCtrl, ctrlsElem, 0, nCtrls);
                    iCtrl += nCtrls;
                    switch ((ElementType_ElasticGroup)Convert.ToInt32(strs[25 + 2 * i]))
                    {
                        case ElementType_ElasticGroup.SolitaryControl:
                            SolitaryControl sc = SolitaryControl.FromRegistry(regkey, nameElem, ctrlsElem[0]);
                            elems[i] = sc == null ? null : new ElasticGroupElement(sc);
                            break;
                        case ElementType_ElasticGroup.CommentedControl:
                            CommentedControl cc = CommentedControl.FromRegistry(form, regkey, nameElem, ctrlsElem[0]);
                            elems[i] = cc == null ? null : new ElasticGroupElement(cc);
                            break;
                        case ElementType_ElasticGroup.CommentedControlLTP:
                            CommentedControlLTP ltp = CommentedControlLTP.FromRegistry(form, regkey, nameElem, ctrlsElem[0]);
                            elems[i] = ltp == null ? null : new ElasticGroupElement(ltp);
                            break;
                        case ElementType_ElasticGroup.DominantControl:
                            DominantControl dc = DominantControl.FromRegistry(regkey, nameElem, ctrlsElem);
                            elems[i] = dc == null ? null : new ElasticGroupElement(dc);
                            break;
                        // Any type value other than the four above, Group included, is read as an
                        // inner group, by recursion.
                        default:
                            ElasticGroup group = FromRegistry(form, regkey, nameElem, ctrlsElem);
                            elems[i] = group == null ? null : new ElasticGroupElement(group);
                            break;
                    }
                    // One element that fails to load makes the whole group fail.
                    if (elems[i] == null)
                    {
                        return null;
                    }
                }
                // The constructor tags the elements with its fresh ID; setting the saved ID next,
                // through the new property, re-tags them.
                ElasticGroup eg = new ElasticGroup(form, elems, new int[] {
                    Convert.ToInt32(strs[15]), Convert.ToInt32(strs[16]), Convert.ToInt32(strs[17]), Convert.ToInt32(strs[18]) }, strs[7]);
                eg.ID = Convert.ToInt64(strs[1]);
                eg.ParentID = Convert.ToInt64(strs[2]);
                eg.Visible = Convert.ToBoolean(strs[3]);
                eg.VisibleAsMember = Convert.ToBoolean(strs[4]);
                // Restores the frame's own Movable flag without overwriting the elements' restored
                // settings.
                eg.MovableWithoutSpreadInside = Convert.ToBoolean(strs[5]);
                eg.TransparentForMover = Convert.ToBoolean(strs[6]);
                // Reads the title colour from index 11 on, where IntoRegistry wrote alpha, red,
                // green and blue.
                eg.TitleColor = Auxi_Convert.ToColor(strs, 11);
                eg.ShowFrame = Convert.ToBoolean(strs[19]);
                eg.BackColor = Auxi_Convert.ToColor(strs, 20);
                // Set last, so its Update measures the title with the restored font.
                eg.TitleFont = Auxi_Convert.ToFont(strs, 8);
                return eg;
            }
            catch
            {
                // Any conversion or registry error yields null.
                return null;
            }
        }
    }
}
