using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace MoveGraphLibrary
{
  /// <summary>
  /// Представляет элемент, котоый можно поместить в элемент типа <see cref="ElasticGroup"/>.
  /// Обычно такой елемент - элемент управления, размещенный на форме, но также может быть объект 
  /// <see cref="Group"/>.
  /// Объект этого класса строится из объекта типа <see cref="Group"/> для хранения в
  /// <see cref="ElasticGroup"/>.
  /// </summary>
  public class ElasticGroupElement
  {
    /// <summary>
    /// Идентификатор объекта, содержащего экземпляр объекта <see cref="ElasticGroupElement"/>.
    /// </summary>
    private Int64 idParent;
    //
    /// <summary>
    /// Истина, если элемент можно перемещать.
    /// </summary>
    private bool bMovable;
    //
    /// <summary>
    /// Истина, если элемент прозрачен для объекта <see cref="Mover"/>.
    /// </summary>
    private bool bTransparent;
    //
    /// <summary>
    /// Тип этого объекта.
    /// </summary>
    private ElementType_ElasticGroup elemtype;
    //
    /// <summary>
    /// Количество элементов управления, которые содержаться в данном объекте.
    /// </summary>
    private int nControls;
    /// <summary>
    /// Одиночный элемент управления.
    /// </summary>
    private SolitaryControl solctrl;
    /// <summary>
    /// Элемент управления с примечанием.
    /// </summary>
    private CommentedControl comctrl;
    /// <summary>
    /// Элемент управления с примечанием.
    /// LTP - примечание слева вверху.
    /// </summary>
    private CommentedControlLTP comctrlLTP;
    /// <summary>
    /// Доминирующий элемент управления.
    /// </summary>
    private DominantControl domctrl;
    /// <summary>
    /// Группа.
    /// </summary>
    private ElasticGroup m_group;
    //
    /// <summary>
    /// Конструктор из одиночного элемента управления.
    /// </summary>
    /// <param name="elem">Одиночный элемент управления.</param>
    public ElasticGroupElement (SolitaryControl elem)
    {
      elemtype = ElementType_ElasticGroup.SolitaryControl;
      //
      bMovable = elem.Movable;
      bTransparent = elem.TransparentForMover;
      //
      solctrl = elem;
      //
      nControls = 1;
    } // ElasticGroupElement (SolitaryControl)
    //
    /// <summary>
    /// Конструктор из элемента управления с возможным его переразмещением.
    /// </summary>
    /// <param name="ctrl">Элемент управления.</param>
    public ElasticGroupElement(Control ctrl) : this(new SolitaryControl(ctrl)) { }
    //
    /// <summary>
    /// Конструктор из элемента управления с возможным его переразмещением.
    /// </summary>
    /// <param name="ctrl">Элемент управления.</param>
    public ElasticGroupElement(Control ctrl, Resizing resize) :
      this(new SolitaryControl(ctrl, resize))
    { }
    //
    /// <summary>
    /// Конструктор из элемента управления с примечанием.
    /// </summary>
    /// <param name="elem">Элемент управления с примечанием.</param>
    public ElasticGroupElement (CommentedControl elem)
    {
      elemtype = ElementType_ElasticGroup.CommentedControl;
      //
      bMovable = elem.Movable;
      bTransparent = elem.TransparentForMover;
      //
      comctrl = elem;
      //
      nControls = 1;
    } // ElasticGroupElement (CommentedControl)
    //
    /// <summary>
    /// Конструктор из элемента управления с примечанием.
    /// </summary>
    /// <param name="elem">Элемент управления с примечанием.</param>
    public ElasticGroupElement(CommentedControlLTP elem)
    {
      elemtype = ElementType_ElasticGroup.CommentedControlLTP;
      //
      bMovable = elem.Movable;
      bTransparent = elem.TransparentForMover;
      //
      comctrlLTP = elem;
      //
      nControls = 1;
    } // ElasticGroupElement (CommentedControlLTP)
    //
    /// <summary>
    /// Конструктор из элемента типа <see cref="DominantControl"/>.
    /// </summary>
    /// <param name="elem">Доминирующий элемент управления.</param>
    public ElasticGroupElement (DominantControl elem)
    {
      elemtype = ElementType_ElasticGroup.DominantControl;
      //
      bMovable = elem.Movable;
      bTransparent = elem.TransparentForMover;
      //
      domctrl = elem;
      //
      nControls = 1 + domctrl.Subordinates.Count;
    } // ElasticGroupElement (DominantControl)
    //
    /// <summary>
    /// Конструктор из элемента типа <see cref="ElasticGroup"/>.
    /// </summary>
    /// <param name="elem">Группа.</param>
    public ElasticGroupElement (ElasticGroup elem)
    {
      elemtype = ElementType_ElasticGroup.Group;
      //
      bMovable = elem.Movable;
      //
      m_group = elem;
      //
      nControls = elem.ControlsNumber;
    } // ElasticGroupElement (ElasticGroup)
    //
    /// <summary>
    /// Конструктор из массива объектов <see cref="CommentedControl"/>.
    /// </summary>
    /// <param name="form">Форма, содержащая элементы управления.</param>
    /// <param name="ccs">Массив объектов из элементов управления, для которых нужно добавить примечания.</param>
    /// <param name="framespaces">Массив целых чисел - отступов до внутренней рамки объекта <see cref="ElasticGroup"/> 
    /// от его внешней рамки (слева, справа, сверху, снизу).</param>
    /// <param name="str">Заголовок объекта <see cref="ElasticGroup"/>.</param>
    public ElasticGroupElement(Form form, CommentedControl[] ccs,
      int[] framespaces, string str) : this(new ElasticGroup(form, ccs, framespaces, str))
    { }
    //
    /// <summary>
    /// Конструктор из массива объектов <see cref="CommentedControl"/>.
    /// </summary>
    /// <param name="form">Форма, содержащая элементы управления.</param>
    /// <param name="ccs">Массив объектов из элементов управления, для которых нужно добавить примечания.</param>
    /// <param name="space">Отступы до внутренней рамки объекта <see cref="ElasticGroup"/> от его внешней рамки.</param>
    /// <param name="str">Заголовок объекта <see cref="ElasticGroup"/>.</param>
    public ElasticGroupElement(Form form, CommentedControl[] ccs,
      int space, string str) : this(new ElasticGroup (form, ccs, new int[] { space, space, space, space }, str))
    { }
    //
    /// <summary>
    /// Конструктор из массива объектов <see cref="CommentedControl"/>.
    /// </summary>
    /// <param name="form">Форма, содержащая элементы управления.</param>
    /// <param name="ccs">Массив объектов из элементов управления, для которых нужно добавить примечания.</param>
    /// <param name="framespaces">Массив целых чисел - отступов до внутренней рамки объекта <see cref="ElasticGroup"/> 
    /// от его внешней рамки (слева, справа, сверху, снизу).</param>
    public ElasticGroupElement(Form form, CommentedControl[] ccs,
      int[] framespaces) : this(new ElasticGroup(form, ccs, framespaces, null))
    { }
    //
    /// <summary>
    /// Конструктор из массива объектов <see cref="CommentedControl"/>.
    /// </summary>
    /// <param name="form">Форма, содержащая элементы управления.</param>
    /// <param name="ccs">Массив объектов из элементов управления, для которых нужно добавить примечания.</param>
    /// <param name="space">Отступы до внутренней рамки объекта <see cref="ElasticGroup"/> от его внешней рамки.</param>
    public ElasticGroupElement(Form form, CommentedControl[] ccs, int space) :
      this(new ElasticGroup (form, ccs, new int[] { space, space, space, space }, null))
    { }
    //
    /// <summary>
    /// Конструктор из массива объектов <see cref="CommentedControl"/>.
    /// </summary>
    /// <param name="form">Форма, содержащая элементы управления.</param>
    /// <param name="ccs">Массив объектов из элементов управления, для которых нужно добавить примечания.</param>
    /// <param name="str">Заголовок объекта <see cref="ElasticGroup"/>.</param>
    public ElasticGroupElement(Form form, CommentedControl[] ccs, string str) :
      this(new ElasticGroup (form, ccs, new int[] { 6, 6, 6, 6 }, str))
    { }
    //
    /// <summary>
    /// Конструктор из массива объектов <see cref="CommentedControl"/>.
    /// </summary>
    /// <param name="form">Форма, содержащая элементы управления.</param>
    /// <param name="ccs">Массив объектов из элементов управления, для которых нужно добавить примечания.</param>
    public ElasticGroupElement(Form form, CommentedControl[] ccs) :
      this(new ElasticGroup (form, ccs, new int[] { 6, 6, 6, 6 }, null))
    { }
    //
    /// <summary>
    /// Конструктор из массива объектов <see cref="Control"/>.
    /// </summary>
    /// <param name="form">Форма, содержащая элементы управления.</param>
    /// <param name="ctrls">Массив элементов управления.</param>
    /// <param name="framespaces">Массив целых чисел - отступов до внутренней рамки объекта <see cref="ElasticGroup"/> 
    /// от его внешней рамки (слева, справа, сверху, снизу).</param>
    /// <param name="str">Заголовок объекта <see cref="ElasticGroup"/>.</param>
    public ElasticGroupElement(Form form, Control[] ctrls,
      int[] framespaces, string str) : this(new ElasticGroup(form, ctrls, framespaces, str))
    { }
    //
    /// <summary>
    /// Конструктор из массива объектов <see cref="Control"/>.
    /// </summary>
    /// <param name="form">Форма, содержащая элементы управления.</param>
    /// <param name="ctrls">Массив элементов управления.</param>
    /// <param name="space">Отступы до внутренней рамки объекта <see cref="ElasticGroup"/> от его внешней рамки.</param>
    /// <param name="str">Заголовок объекта <see cref="ElasticGroup"/>.</param>
    public ElasticGroupElement(Form form, Control[] ctrls,
      int space, string str) : this(new ElasticGroup(form, ctrls, space, str))
    { }
    //
    /// <summary>
    /// Конструктор из массива объектов <see cref="Control"/>.
    /// </summary>
    /// <param name="form">Форма, содержащая элементы управления.</param>
    /// <param name="ctrls">Массив элементов управления.</param>
    /// <param name="framespaces">Массив целых чисел - отступов до внутренней рамки объекта <see cref="ElasticGroup"/> 
    /// от его внешней рамки (слева, справа, сверху, снизу).</param>
    public ElasticGroupElement(Form form, Control[] ctrls,
      int[] framespaces) : this(new ElasticGroup(form, ctrls, framespaces, null))
    { }
    //
    /// <summary>
    /// Конструктор из массива объектов <see cref="Control"/>.
    /// </summary>
    /// <param name="form">Форма, содержащая элементы управления.</param>
    /// <param name="ctrls">Массив элементов управления.</param>
    /// <param name="space">Отступы до внутренней рамки объекта <see cref="ElasticGroup"/> от его внешней рамки.</param>
    public ElasticGroupElement(Form form, Control[] ctrls, int space) :
      this(new ElasticGroup(form, ctrls, space, null))
    { }
    //
    /// <summary>
    /// Конструктор из массива объектов <see cref="Control"/>.
    /// </summary>
    /// <param name="form">Форма, содержащая элементы управления, для которых нужно добавить примечания.</param>
    /// <param name="ctrls">Массив элементов управления.</param>
    /// <param name="str">Заголовок объекта <see cref="ElasticGroup"/>.</param>
    public ElasticGroupElement(Form form, Control[] ctrls, string str) :
      this(new ElasticGroup (form, ctrls, str))
    { }
    //
    /// <summary>
    /// Конструктор из массива объектов <see cref="Control"/>.
    /// </summary>
    /// <param name="form">Форма, содержащая элементы управления, для которых нужно добавить примечания.</param>
    /// <param name="ctrls">Массив элементов управления.</param>
    public ElasticGroupElement(Form form, Control[] ctrls) :
      this(new ElasticGroup (form, ctrls))
    { }
    #region Свойства и методы, дублирующие свойства и методы классов типа Group
    //
    /// <summary>
    /// Идентификатор объекта, содержащего экземпляр объекта <see cref="ElasticGroupElement"/>.
    /// </summary>
    public Int64 ParentID
    {
      // The stored id is returned as set here; it is not read back from the wrapped element, so a
      // parent id given to that element directly is not seen through this property.
      get { return idParent; }
      set
      {
        // The id is kept here and also pushed down, so the wrapped element and this wrapper agree
        // on which parent owns them.
        idParent = value;
        switch (elemtype)
        {
          case ElementType_ElasticGroup.SolitaryControl:
            solctrl.ParentID = value;
            break;
          case ElementType_ElasticGroup.CommentedControl:
            comctrl.ParentID = value;
            break;
          case ElementType_ElasticGroup.CommentedControlLTP:
            comctrlLTP.ParentID = value;
            break;
          case ElementType_ElasticGroup.DominantControl:
            domctrl.ParentID = value;
            break;
          case ElementType_ElasticGroup.Group:
            m_group.ParentID = value;
            break;
        } // switch (elemtype)
      } // ParentID установка
    } // ParentID
    //
    /// <summary>
    /// Свойство, отражающее независимую видимость объекта.
    /// </summary>
    public bool Visible
    {
      get
      {
        // Anything that is not one of the four single kinds falls to the default branch and is
        // read from the group.
        switch (elemtype)
        {
          case ElementType_ElasticGroup.SolitaryControl:
            return solctrl.Visible;
          case ElementType_ElasticGroup.CommentedControl:
            return comctrl.Visible;
          case ElementType_ElasticGroup.CommentedControlLTP:
            return comctrlLTP.Visible;
          case ElementType_ElasticGroup.DominantControl:
            return domctrl.Visible;
          default:
            return m_group.Visible;
        } // switch (elemtype)
      } // Visible get
      set
      {
        // Every kind is listed, so an unknown kind leaves visibility untouched; the getter instead
        // reads the group.
        switch (elemtype)
        {
          case ElementType_ElasticGroup.SolitaryControl:
            solctrl.Visible = value;
            break;
          case ElementType_ElasticGroup.CommentedControl:
            comctrl.Visible = value;
            break;
          case ElementType_ElasticGroup.CommentedControlLTP:
            comctrlLTP.Visible = value;
            break;
          case ElementType_ElasticGroup.DominantControl:
            domctrl.Visible = value;
            break;
          case ElementType_ElasticGroup.Group:
            m_group.Visible = value;
            break;
        } // switch (elemtype)
      } // Visible set
    } // Visible
    //
    /// <summary>
    /// Свойство, отражающее видимость объекта как члена родительского объекта.
    /// </summary>
    public bool VisibleAsMember
    {
      get
      {
        // Member visibility is the second, independent flag; an element shows only when both this
        // and Visible are true, as the check in AllVisibleInside shows.
        switch (elemtype)
        {
          case ElementType_ElasticGroup.SolitaryControl:
            return solctrl.VisibleAsMember;
          case ElementType_ElasticGroup.CommentedControl:
            return comctrl.VisibleAsMember;
          case ElementType_ElasticGroup.CommentedControlLTP:
            return comctrlLTP.VisibleAsMember;
          case ElementType_ElasticGroup.DominantControl:
            return domctrl.VisibleAsMember;
          default:
            return m_group.VisibleAsMember;
        } // switch (elemtype)
      } // VisibleAsMember get
      set
      {
        switch (elemtype)
        {
          case ElementType_ElasticGroup.SolitaryControl:
            solctrl.VisibleAsMember = value;
            break;
          case ElementType_ElasticGroup.CommentedControl:
            comctrl.VisibleAsMember = value;
            break;
          case ElementType_ElasticGroup.CommentedControlLTP:
            comctrlLTP.VisibleAsMember = value;
            break;
          case ElementType_ElasticGroup.DominantControl:
            domctrl.VisibleAsMember = value;
            break;
          case ElementType_ElasticGroup.Group:
            m_group.VisibleAsMember = value;
            break;
        } // switch (elemtype)
      } // VisibleAsMember set
    } // VisibleAsMember
    //
    /// <summary>
    /// Устанавливает все видимости в истину.
    /// </summary>
    public void VisibleAll()
    {
      // Single and commented controls have no inner parts, so setting both flags on them is
      // enough; dominant controls and groups are told to open everything inside as well.
      switch (elemtype)
      {
        case ElementType_ElasticGroup.SolitaryControl:
          solctrl.Visible = true; solctrl.VisibleAsMember = true;
          break;
        case ElementType_ElasticGroup.CommentedControl:
          comctrl.Visible = true; comctrl.VisibleAsMember = true;
          break;
        case ElementType_ElasticGroup.CommentedControlLTP:
          comctrlLTP.Visible = true; comctrlLTP.VisibleAsMember = true;
          break;
        case ElementType_ElasticGroup.DominantControl:
          domctrl.VisibleAll();
          break;
        case ElementType_ElasticGroup.Group:
          m_group.VisibleAll();
          break;
      } // switch (elemtype)
    } // VisibleAll()
    //
    /// <summary>
    /// Если истина, то все видимости установлены в истину.
    /// </summary>
    public bool AllVisibleInside
    {
      get
      {
        // True only when every flag reachable through the element is set: both own flags and, for
        // composites, every inner part.
        switch (elemtype)
        {
          case ElementType_ElasticGroup.SolitaryControl:
            return solctrl.Visible && solctrl.VisibleAsMember;
          case ElementType_ElasticGroup.CommentedControl:
            return comctrl.Visible && comctrl.VisibleAsMember;
          case ElementType_ElasticGroup.CommentedControlLTP:
            return comctrlLTP.Visible && comctrlLTP.VisibleAsMember;
          case ElementType_ElasticGroup.DominantControl:
            // A dominant control counts as fully visible only if the number of visible
            // subordinates equals their total, for example 3 of 3 and not 2 of 3.
            return domctrl.Visible && domctrl.VisibleAsMember &&
              domctrl.Subordinates.Count == domctrl.VisibleSubordinates;
          default:
            // This reads this wrapper's own Group property, which returns the group because the
            // default branch is reached only for the group kind.
            return m_group.Visible && m_group.VisibleAsMember && Group.AllVisibleInside;
        } // switch (elemtype)
      } // VisibleAllInside get
    } // VisibleAllInside
    //
    /// <summary>
    /// Если истина, то элемент можно перемещать.
    /// </summary>
    public bool Movable
    {
      get
      {
        // The cached flag is returned, so a movability change made on the wrapped element directly
        // is not reflected here.
        return bMovable;
      } // IsMovable get
      set
      {
        // For a group, only the group frame is made movable or fixed; the inner elements keep
        // their own movability, hence MovableWithoutSpreadInside rather than Movable.
        bMovable = value;
        switch (elemtype)
        {
          case ElementType_ElasticGroup.SolitaryControl:
            solctrl.Movable = value;
            break;
          case ElementType_ElasticGroup.CommentedControl:
            comctrl.Movable = value;
            break;
          case ElementType_ElasticGroup.CommentedControlLTP:
            comctrlLTP.Movable = value;
            break;
          case ElementType_ElasticGroup.DominantControl:
            domctrl.Movable = value;
            break;
          case ElementType_ElasticGroup.Group:
            // Using Movable here would spread the value to every inner element and override their
            // individual settings.
            m_group.MovableWithoutSpreadInside = value;
            break;
        } // switch (elemtype)
      } // IsMovable set
    } // IsMovable
    //
    /// <summary>
    /// Если истина, то данный элемент будет прозрачен для метода объектов типа <see cref="Mover"/>.
    /// </summary>
    public bool TransparentForMover
    {
      get
      {
        // Like Movable, this returns the cached flag. The group constructor never copies it, so
        // for a group it starts false until set through this property.
        return bTransparent;
      } // IsTransparentForMover get
      set
      {
        // A transparent element is passed over when the Mover looks for an object under the
        // cursor.
        bTransparent = value;
        switch (elemtype)
        {
          case ElementType_ElasticGroup.SolitaryControl:
            solctrl.TransparentForMover = value;
            break;
          case ElementType_ElasticGroup.CommentedControl:
            comctrl.TransparentForMover = value;
            break;
          case ElementType_ElasticGroup.CommentedControlLTP:
            comctrlLTP.TransparentForMover = value;
            break;
          case ElementType_ElasticGroup.DominantControl:
            domctrl.TransparentForMover = value;
            break;
          case ElementType_ElasticGroup.Group:
            m_group.TransparentForMover = value;
            break;
        } // switch (elemtype)
      } // IsTransparentForMover set
    } // IsTransparentForMover
    //
    /// <summary>
    /// Закрывает все окна настройки.
    /// </summary>
    public void CloseAllTuningForms()
    {
      // Only groups own tuning forms; for other kinds this does nothing.
      if (elemtype == ElementType_ElasticGroup.Group)
      {
        // Inner forms are closed before the group's own form.
        m_group.CloseInnerTuningForms();
        m_group.CloseTuningForm();
      }
    } // CloseAllTuningForms()
    //
    #endregion Свойства и методы, дублирующие свойства и методы классов типа Group
    //
    #region Свойства и методы для получения известной информации о сохраненных элемментах элемента управления
    //
    /// <summary>
    /// Тип элемента.
    /// </summary>
    public ElementType_ElasticGroup ElementType
    {
      get { return elemtype; }
    } // ElementType
    //
    /// <summary>
    /// Возвращает количество элементов управления, которые есть в данном объекте.
    /// </summary>
    public int ControlsNumber
    {
      get { return nControls; }
    } // ControlsNumber
    //
    /// <summary>
    /// Одиночный элемент управления.
    /// </summary>
    public SolitaryControl SolitaryControl
    {
      get
      {
        // Each typed accessor returns null unless it matches the stored kind, so callers check
        // ElementType or test for null before use.
        if (elemtype == ElementType_ElasticGroup.SolitaryControl)
          return solctrl;
        else
          return null;
      } // get
    }  // SolitaryControl
    //
    /// <summary>
    /// Элемент управления с примечанием.
    /// </summary>
    public CommentedControl CommentedControl
    {
      get
      {
        if (elemtype == ElementType_ElasticGroup.CommentedControl)
          return comctrl;
        else
          return null;
      } // get
    } // CommentedControl
    //
    /// <summary>
    /// Элемент управления с примечанием.
    /// </summary>
    public CommentedControlLTP CommentedControlLTP
    {
      get
      {
        if (elemtype == ElementType_ElasticGroup.CommentedControlLTP)
          return comctrlLTP;
        else
          return null;
      } // get
    } // CommentedControlLTP
    //
    /// <summary>
    /// Доминирующий элемент управления.
    /// </summary>
    public DominantControl DominantControl
    {
      get
      {
        if (elemtype == ElementType_ElasticGroup.DominantControl)
          return domctrl;
        else
          return null;
      } // get
    } // DominantControl
    //
    /// <summary>
    /// Экземпляр объекта типа <see cref="ElasticGroup"/>.
    /// </summary>
    public ElasticGroup Group
    {
      get
      {
        if (elemtype == ElementType_ElasticGroup.Group)
          return m_group;
        else
          return null;
      } // get
    } // Component
    //
    /// <summary>
    /// Текст примечания.
    /// </summary>
    public string Comment
    {
      get
      {
        if (elemtype == ElementType_ElasticGroup.CommentedControl)
          return comctrl.CommentText;
        else if (elemtype == ElementType_ElasticGroup.CommentedControlLTP)
          return comctrlLTP.Comment;
        else
          return null;
      } // get
      set
      {
        // Null or empty text is ignored, so this setter cannot clear a comment. Kinds without a
        // comment also ignore the value.
        if (!string.IsNullOrEmpty(value))
        {
          if (elemtype == ElementType_ElasticGroup.CommentedControl)
            comctrl.CommentText = value;
          else if (elemtype == ElementType_ElasticGroup.CommentedControlLTP)
            comctrlLTP.Comment = value;
        }
      } // set
    } // Comment
    //
    /// <summary>
    /// Список объектов одного из элементов управления, содержащихся в объекте данного класса.
    /// Элементом управления может быть объект типа <see cref="Control"/>,
    /// <see cref="CommentedControl"/>, <see cref="CommentedControlLTP"/>.
    /// </summary>
    public List<Control> Controls
    {
      get
      {
        // A new list is built on every read. Adding to it or removing from it does not change the
        // element.
        List<Control> ctrls = new List<Control>();
        switch (elemtype)
        {
          case ElementType_ElasticGroup.SolitaryControl:
            ctrls.Add(solctrl.Control);
            break;
          case ElementType_ElasticGroup.CommentedControl:
            ctrls.Add(comctrl.Control);
            break;
          case ElementType_ElasticGroup.CommentedControlLTP:
            ctrls.Add(comctrlLTP.Control);
            break;
          case ElementType_ElasticGroup.DominantControl:
            ctrls.Add(domctrl.Control);
            // The dominant control comes first, then its subordinates in their stored order, so a
            // dominant with 2 subordinates gives 3 entries, matching ControlsNumber.
            for (int i = 0; i < domctrl.Subordinates.Count; i++)
              ctrls.Add(domctrl.Subordinates[i].Control);
            break;
          case ElementType_ElasticGroup.Group:
            // The group's own list supplies nested controls, flattened into one list.
            ctrls.AddRange(m_group.Controls);
            break;
        }
        return ctrls;
      }
    } // Control
    //
    /// <summary>
    /// Идентификатор содержащегося элемента.
    /// </summary>
    public Int64 ID
    {
      get
      {
        if (elemtype == ElementType_ElasticGroup.SolitaryControl)
          return solctrl.ID;
        else if (elemtype == ElementType_ElasticGroup.CommentedControl)
          return comctrl.ID;
        else if (elemtype == ElementType_ElasticGroup.CommentedControlLTP)
          return comctrlLTP.ID;
        else if (elemtype == ElementType_ElasticGroup.DominantControl)
          return domctrl.ID;
        else
          return m_group.ID;
      } // get
    } // ID
    //
    /// <summary>
    /// Прямоугольник, объемлющий данный объект.
    /// </summary>
    public Rectangle Bounds
    {
      get
      {
        if (elemtype == ElementType_ElasticGroup.SolitaryControl)
          return solctrl.RectAround;
        else if (elemtype == ElementType_ElasticGroup.CommentedControl)
          return comctrl.RectAround;
        else if (elemtype == ElementType_ElasticGroup.CommentedControlLTP)
          return comctrlLTP.RectAround;
        else if (elemtype == ElementType_ElasticGroup.DominantControl)
          return domctrl.RectAround;
        else
          return m_group.RectAround;
      } // get
    } // Bounds
    //
    /// <summary>
    /// Текущий шрифт.
    /// </summary>
    public Font Font
    {
      get
      {
        // For a group, the title font is returned, while the setter assigns the group's general
        // font, so the value read back need not equal the value set.
        if (elemtype == ElementType_ElasticGroup.SolitaryControl)
          return solctrl.Control.Font;
        else if (elemtype == ElementType_ElasticGroup.CommentedControl)
          return comctrl.ControlFont;
        else if (elemtype == ElementType_ElasticGroup.CommentedControlLTP)
          return comctrlLTP.ControlFont;
        else if (elemtype == ElementType_ElasticGroup.DominantControl)
          return domctrl.Font;
        else
          return m_group.TitleFont;
      } // get
      set
      {
        if (elemtype == ElementType_ElasticGroup.SolitaryControl)
          solctrl.Font = value;
        else if (elemtype == ElementType_ElasticGroup.CommentedControl)
          comctrl.Font = value;
        else if (elemtype == ElementType_ElasticGroup.CommentedControlLTP)
          comctrlLTP.Font = value;
        else if (elemtype == ElementType_ElasticGroup.DominantControl)
        {
          // The subordinates are given the same font so that the dominant control and its
          // subordinates stay alike.
          domctrl.Font = value;
          domctrl.SubordinatesFont = value;
        }
        else
          m_group.Font = value;
      } // set
    } // Font get/set
    //
    /// <summary>
    /// Цвет примечания.
    /// </summary>
    public System.Drawing.Color CommentsColor
    {
      set
      {
        // Colour applies only to kinds with comments and to groups; single and dominant controls
        // ignore it.
        if (elemtype == ElementType_ElasticGroup.CommentedControl)
          comctrl.Comment.Color = value;
        else if (elemtype == ElementType_ElasticGroup.CommentedControlLTP)
          comctrlLTP.CommentColor = value;
        else if (elemtype == ElementType_ElasticGroup.Group)
          m_group.CommentsColor = value;
      } // set
    } // CommentsColor
    //
    /// <summary>
    /// Цвет фона. Устанавливается только для элемента типа группа.
    /// </summary>
    public System.Drawing.Color BackColor
    {
      set
      {
        // Only a group has a background that can be filled; other kinds ignore the value.
        if (elemtype == ElementType_ElasticGroup.Group)
          m_group.BackColor = value;
      } // set
    } // BackColor
    //
    #endregion Свойства и методы для получения информации о сохраненных элементах управления
    //
    #region Методы
    //
    /// <summary>
    /// Вывод на графическую поверхность. Метод выводит объекты типа <see cref="CommentedControl"/>,
    /// <see cref="CommentedControlLTP"/>, <see cref="ElasticGroup"/>, <see cref="SolitaryControl"/>.
    /// Для объекта <see cref="DominantControl"/> метод не выполняет никаких действий.
    /// </summary>
    /// <param name="grfx">Графическая поверхность, на которую нужно вывести объект.</param>
    public void Draw(Graphics grfx)
    {
      // A dominant control draws nothing here; its parts are real controls that paint themselves.
      if (elemtype == ElementType_ElasticGroup.CommentedControl)
        comctrl.Draw(grfx);
      else if (elemtype == ElementType_ElasticGroup.CommentedControlLTP)
        comctrlLTP.Draw(grfx);
      else if (elemtype == ElementType_ElasticGroup.Group)
        m_group.Draw(grfx);
      else if (elemtype == ElementType_ElasticGroup.DominantControl)
        return;
      else solctrl.Draw(grfx);
    } // Draw(Graphics grfx)
    //
    /// <summary>
    /// Смещает фигуру.
    /// </summary>
    /// <param name="dx">Горизонтальное расстояние для смещения.</param>
    /// <param name="dy">Вертикальное расстояние для смещения.</param>
    public void Move(int dx, int dy)
    {
      // Moving passes the offset straight to the wrapped element; a group moves all its inner
      // elements with it.
      switch (elemtype)
      {
        case ElementType_ElasticGroup.SolitaryControl:
          solctrl.Move(dx, dy);
          break;
        case ElementType_ElasticGroup.CommentedControl:
          comctrl.Move(dx, dy);
          break;
        case ElementType_ElasticGroup.CommentedControlLTP:
          comctrlLTP.Move(dx, dy);
          break;
        case ElementType_ElasticGroup.DominantControl:
          domctrl.Move(dx, dy);
          break;
        case ElementType_ElasticGroup.Group:
          m_group.Move(dx, dy);
          break;
      }
    } // Move(dx, dy)
    //
    /// <summary>
    /// Этот метод помещает данный дочерний объект в объект <see cref="Mover"/>.
    /// В случае составных объектов, например <see cref="ElasticGroup"/>, 
    /// количество добавленных объектов может быть больше 1.
    /// </summary>
    /// <param name="mover">Мувер, в который нужно поместить данный объект.</param>
    /// <param name="iPos">Позиция в <see cref="Mover"/>, где будет находиться данный дочерний объект.
    /// Если 0, то сначала, если <see cref="Mover.Count"/>, то в конце.</param>
    public void IntoMover(Mover mover, int iPos)
    {
      // A position outside 0..mover.Count is ignored without error; mover.Count itself means
      // appending at the end.
      if (iPos < 0 || mover.Count < iPos)
        return;
      //
      switch (elemtype)
      {
        case ElementType_ElasticGroup.SolitaryControl:
          // A single control takes exactly one Mover slot, so it is inserted directly. Composites
          // insert themselves and may take several slots, starting at iPos.
          mover.Insert(iPos, solctrl);
          break;
        case ElementType_ElasticGroup.CommentedControl:
          comctrl.IntoMover(mover, iPos);
          break;
        case ElementType_ElasticGroup.CommentedControlLTP:
          comctrlLTP.IntoMover(mover, iPos);
          break;
        case ElementType_ElasticGroup.DominantControl:
          domctrl.IntoMover(mover, iPos);
          break;
        case ElementType_ElasticGroup.Group:
          m_group.IntoMover(mover, iPos);
          break;
      } // switch)
    } // IntoMover(Mover mover, int iPos)
    //
    /// <summary>
    /// Количество позиций в <see cref="Mover"/>, занимаемых данным объектом и его дочерними
    /// объектами.
    /// </summary>
    public int PositionsInMover
    {
      get
      {
        switch (elemtype)
        {
          // This count must match the number of slots IntoMover fills, so callers can work out
          // where the next element goes.
          case ElementType_ElasticGroup.SolitaryControl:
            return 1;
          case ElementType_ElasticGroup.CommentedControl:
            return comctrl.PositionsInMover;
          case ElementType_ElasticGroup.CommentedControlLTP:
            return comctrlLTP.PositionsInMover;
          case ElementType_ElasticGroup.DominantControl:
            return domctrl.PositionsInMover;
          default:
            return m_group.PositionsInMover;
        }
      } // get
    } // PositionsInMover
    //
    /// <summary>
    /// Обновляет текущие координаты объекта <see cref="ElasticGroup"/>,
    /// если она является текущим сохраненным элементом.
    /// </summary>
    public void Update()
    {
      // Only a group recomputes its frame from its contents; other kinds have nothing to
      // recalculate.
      if (elemtype == ElementType_ElasticGroup.Group)
        m_group.Update();
    }
    #endregion Методы
  } // ElasticGroupElement
} // namespace MoveGraphLibrary
