/*
 * Snapshot of one element of a dependent frame as plain data: parent id, visibility, the element
 * type and a data object for either a solitary control or a commented control. The constructor
 * that takes a live element copies its state and builds the data object that matches its type. The
 * other two constructors wrap data that is already built and mark the element visible. Accessors
 * hand back a data object only when it matches the stored type, and ID forwards to whichever one
 * is held.
 */
namespace MoveGraphLibrary
{
    public class DependentFrameElement_Data
    {
        long idParent;
        bool bVisible;
        ElementType_DependentFrame elemtype;
        SolitaryControl_Data dataFC;
        CommentedControl_Data dataCC;

        public DependentFrameElement_Data(DependentFrameElement element)
        {
            idParent = element.ParentID;
            bVisible = element.Visible;
            elemtype = element.ElementType;
            // Every type other than CommentedControl is stored as a solitary control, so exactly
            // one of the two data fields is filled here.
            if (elemtype == ElementType_DependentFrame.CommentedControl)
                dataCC = new CommentedControl_Data(element.CommentedControl);
            else
                dataFC = new SolitaryControl_Data(element.FramedControl);
        }

        /// <summary>
        /// ParentID keeps its default of 0 here and in the next constructor until the property is
        /// set.
        /// </summary>
        public DependentFrameElement_Data(SolitaryControl_Data fcd)
        {
            bVisible = true;
            elemtype = ElementType_DependentFrame.Control;
            dataFC = fcd;
        }

        public DependentFrameElement_Data(CommentedControl_Data dcc)
        {
            elemtype = ElementType_DependentFrame.CommentedControl;
            bVisible = true;
            dataCC = dcc;
        }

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

        public ElementType_DependentFrame ElementType
        {
            get { return elemtype; }
        }

        /// <summary>
        /// Returns null for a commented element even when dataFC happens to be set, so callers must
        /// check ElementType or test for null.
        /// </summary>
        public SolitaryControl_Data FramedControl
        {
            get
            {
                if (elemtype == ElementType_DependentFrame.Control)
                    return dataFC;
                return null;
            }
        }

        public CommentedControl_Data CommentedControl
        {
            get
            {
                if(elemtype == ElementType_DependentFrame.CommentedControl)
                    return dataCC;
                return null;
            }

        }

        /// <summary>
        /// Takes the ID from dataCC for a commented element and from dataFC otherwise.
        /// </summary>
        public long ID
        {
            get
            {
                if (elemtype == ElementType_DependentFrame.CommentedControl)
                    return dataCC.ID;
                else
                    return dataFC.ID;
            }
        }
    }
}
