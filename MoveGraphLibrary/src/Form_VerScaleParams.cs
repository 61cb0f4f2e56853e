/*
 * Lets a user edit a vertical numeric scale: its end values, how the grid is built (by step or by
 * a minimum number of lines), which numbers and lines are shown, tick lengths, colours, fonts,
 * number format and attached comment texts. Most edits write straight into the shared Scale object
 * and raise Changed so the owner can redraw, and adding or removing comments also calls the
 * owner's renew delegate. The dialog is laid out as three ElasticGroup frames plus a scale sketch
 * and a text sample, all registered in one Mover, so the mouse handlers drag them, set the
 * sample's basis, shift and angle, and choose which context menu to show. OnLoad restores the
 * layout from the current user's registry when a matching record exists and otherwise builds it
 * with DefaultView. OnFormClosing saves the layout back and clears the scale's link to this form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
  {
  /// <summary>
  /// Параметры вертикальной числацентричной шкалы.
  /// </summary>
  public partial class Form_VerScaleParams : Form
    {
    //-------------- Поля:
    #region Главная оболочка шкалы
    /// <summary>
    /// Вместе с кодовым блоком, определяющим версию библиотеки, это имя формирует имя для вызова из реестра.
    /// </summary>
    private const string strAddRegKey = @"Form_VerScaleParams";
    /// <summary>
    /// Written as the first entry of the "Sizes" registry record by SaveInfoToRegistry.
    /// RestoreFromRegistry accepts a record only when that entry equals versionRegistry, so
    /// changing one number without the other makes every saved layout be ignored and rebuilt by
    /// DefaultView.
    /// </summary>
    private int version = 609;

    /// <summary>
    /// Представляемая шкала.
    /// </summary>
    private Scale scale;

    /// <summary>
    /// Событие изменения параметров шкалы.
    /// </summary>
    public event EventHandler Changed;

    /// <summary>
    /// Номер версии элементов сохраняемых в реестре.
    /// </summary>
    const int versionRegistry = 609;

    /// <summary>
    /// Название ключа, под которым в реестре хранятся размеры и состояния шкалы.
    /// </summary>
    const string nameSizes = "Sizes";

    /// <summary>
    /// Метод перестроения списка фигур, подлежащих движению.
    /// </summary>
    Delegate_NoParams RenewParentMover;

    /// <summary>
    /// Инициализирует исходное положение окна параметров.
    /// </summary>
    Point ptInit;

    /// <summary>
    /// Шрифт комментариев при создании новых.
    /// Он же параметр отображения комментариев (вместе с цветом), если список комментариев пуст.
    /// </summary>
    Font fontComment;

    /// <summary>
    /// Цвет комментариев при создании новых.
    /// Он же параметр отображения комментариев (вместе с шрифтом), если список комментариев пуст.
    /// </summary>
    Color clrComment;

    /// <summary>
    /// Объект, задачей которого слежение за перемещениями и изменениями форм внутри нее. В том числе, за перемещения форм по экрану.
    /// </summary>
    Mover mover;

    /// <summary>
    /// Точка, в которой нажата кнопка мыши.
    /// </summary>
    Point ptMouse_Down;

    /// <summary>
    /// Точка, в которой отпущена кнопка мыши.
    /// </summary>
    Point ptMouse_Up;
    #endregion Главная оболочка шкалы

    #region Цифровой раздел
    /// <summary>
    /// Группа элементов левой части формы.
    /// </summary>
    ElasticGroup groupNumbers;

    /// <summary>
    /// Флаг, который можно включить, запомнив смещение кнопки-специфика оси до вызова формы.
    /// </summary>
    bool bSaveBtnFormatPosition;

    /// <summary>
    /// Смещение кнопки-специфика оси по горизонтали.
    /// </summary>
    int dxBtnShift;

    /// <summary>
    /// Смещение кнопки-специфика оси по вертикали.
    /// </summary>
    int dyBtnShift;

    /// <summary>
    /// Управляющие элементы цифрового раздела.
    /// </summary>
    System.Windows.Forms.Control[] ctrlsAllInNumbersGroup;
    /// <summary>
    /// Все поименованные строки цифрового раздела.
    /// </summary>
    string[] strsNumbers = { "Numbers", "Top", "Adjust to grid", "Inner", "step", "lines", "Bottom", "Adjust to grid" };
    #endregion Цифровой раздел

    #region Комментарии
    /// <summary>
    /// Группа элементов правой части формы.
    /// </summary>
    ElasticGroup groupComments;

    /// <summary>
    /// Управляющие элементы раздела комментариев.
    /// </summary>
    System.Windows.Forms.Control[] ctrlsAllInCommentGroup;

    /// <summary>
    /// Начальный размер по умолчанию для <see cref="listComments"/>.
    /// </summary>
    Size size_default_listComments;

    /// <summary>
    /// Начальный размер по умолчанию для textNewComment.
    /// </summary>
    Size size_default_textNewComment;
    #endregion Комментарии

    #region Ось, образец и линии
    /// <summary>
    /// Эскиз шкалы.
    /// </summary>
    ScaleSketch sketch;

    /// <summary>
    /// Образец текста для оценки варианта оси.
    /// </summary>
    SpottedTextSample spottedSample;

    /// <summary>
    /// Группа элементов средней части формы.
    /// </summary>
    ElasticGroup groupLines;

    /// <summary>
    /// Управляющие элементы линейного раздела.
    /// </summary>
    System.Windows.Forms.Control[] ctrlsLines;

    /// <summary>
    /// Все поименованные строки линейного раздела.
    /// </summary>
    string[] strsLines = { "Main line", "Inner ticks", "End ticks", "Ticks", "Subticks", "Subintervals" };
    #endregion Ось, образец и линии

    #region Все, что пригодится для текущего изменения вида и содержания формы
    /// <summary>
    /// Размеры строк элементов цифрового раздела в текущем шрифте.
    /// </summary>
    Size[] sizeStrsNumbers;

    /// <summary>
    /// Размеры пространств вокруг текстов и индикаторов в текущем шрифте.
    /// </summary>
    Spaces spaces;

    /// <summary>
    /// Min ширина listComments.
    /// </summary>
    int minWidth_listComments;

    /// <summary>
    /// Min высота listComments.
    /// </summary>
    int minHeight_listComments;

    /// <summary>
    /// Выбранный шрифт.
    /// </summary>
    Font fntSelected;

    /// <summary>
    /// Массив с отступами frame-элемента элемента в группе-frame`е.
    /// </summary>
    int[] spacesFrame;
    #endregion Все, что пригодится для текущего изменения вида и содержания формы

    #region Во времени
    /// <summary>
    /// Флаг, запрещающий реагировать на вертикальную разметку цифрового раздела, пока не закончена инициализация полей и свойств элементов раздела значениями, позаимствованыыми в объекте scale.
    /// </summary>
    bool bSourceDeclared;

    /// <summary>
    /// Флаг, запрещающий реагировать на горизонтальную разметку раздела о линиях, пока не закончены инициализация полей и свойств элементов раздела.
    /// </summary>
    bool bAfterInit;

    /// <summary>
    /// Флаг, который устанавливается при инициализации формы, если в реестре есть сведения о размерах,положениях и видимостях составляющих формы.
    /// </summary>
    bool bRestore;
    #endregion Во времени

    /// <summary>
    /// InitializeComponent creates toolTip1, menuOnEmpty and menuOnGroupLines with this container,
    /// and Dispose releases it.
    /// </summary>
    System.ComponentModel.IContainer components;
    System.Windows.Forms.Button buttonLogo;
    System.Windows.Forms.Button btnSwapValues;
    System.Windows.Forms.CheckBox checkAdjustRB;
    System.Windows.Forms.Panel panelOrigin;
    System.Windows.Forms.RadioButton radioMinLines;
    System.Windows.Forms.RadioButton radioStep;
    System.Windows.Forms.TextBox textRB;
    System.Windows.Forms.TextBox textStep;
    System.Windows.Forms.Button btnNumsClr;
    System.Windows.Forms.Button btnNumsFont;
    System.Windows.Forms.CheckBox checkAdjustLT;
    System.Windows.Forms.TextBox textMinLines;
    System.Windows.Forms.CheckBox checkNumRB;
    System.Windows.Forms.TextBox textLT;
    System.Windows.Forms.CheckBox checkNumInner;
    System.Windows.Forms.CheckBox checkNumLT;
    System.Windows.Forms.NumericUpDown numericSubIntervals;
    MoveGraphLibrary.PositiveIntTextBox posintSubTicksLen;
    System.Windows.Forms.CheckBox checkEndTicks;
    MoveGraphLibrary.PositiveIntTextBox posintTicksLen;
    System.Windows.Forms.CheckBox checkInnerTicks;
    System.Windows.Forms.CheckBox checkMainLine;
    System.Windows.Forms.Button btnLineClr;
    System.Windows.Forms.ToolTip toolTip1;
    System.Windows.Forms.Button btnCommentClr;
    System.Windows.Forms.Button btnCommentFont;
    System.Windows.Forms.TextBox textNewComment;
    System.Windows.Forms.Button btnAdd;
    System.Windows.Forms.Button btnModify;
    System.Windows.Forms.ListView listComments;
    System.Windows.Forms.ColumnHeader columnHeader1;
    System.Windows.Forms.Button btnDelete;
    System.Windows.Forms.Button btnFlipTicks;
    System.Windows.Forms.ContextMenuStrip menuOnEmpty;
    System.Windows.Forms.ToolStripMenuItem miFormDefaultView;
    System.Windows.Forms.ContextMenuStrip menuOnGroupLines;
    System.Windows.Forms.ToolStripMenuItem miMainLine;
    System.Windows.Forms.ToolStripMenuItem miInnerTicks;
    System.Windows.Forms.ToolStripMenuItem miEndTicks;
    System.Windows.Forms.ToolStripMenuItem miTicksLength;
    System.Windows.Forms.ToolStripMenuItem miSubticksLength;
    System.Windows.Forms.ToolStripMenuItem miSubintervals;
    System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    System.Windows.Forms.ToolStripMenuItem miShowAllElements;
    System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
    System.Windows.Forms.ToolStripMenuItem miFixUnfixElements;
    System.Windows.Forms.ToolStripMenuItem miCheckBoxesTextsToOpposite;
    System.Windows.Forms.ToolStripMenuItem miGroupDefaultView;
    System.Windows.Forms.ToolStripMenuItem miFont;
    System.Windows.Forms.Button btnSelectFormat;

    //-------------- Методы:
    #region Инициализация формы

    /// <summary>
    /// Инициализация формы.
    /// </summary>
    /// <param name="scaleSrc">Числацентричная ось, чьи параметры подлежат изменению.</param>
    /// <param name="strTitle">Заголовок для окна.</param>
    /// <param name="moverRenew">Метод перестроения списка фигур, подлежащих движению.</param>
    /// <param name="ptScreen">Точка экрана, где следует расположить окно.</param>
    public Form_VerScaleParams( Scale scaleSrc, String strTitle, Delegate_NoParams moverRenew, Point ptScreen )
      {
      // Обязательный вызов для поддержки конструктора форм Windows.
      InitializeComponent();
      // The mover holds every object the user can drag on this form; RenewMover fills it, and the
      // mouse handlers query it with Catch, Move and Release.
      mover = new Mover( this );
      mover.Clipping = Clipping.Safe;

      // The form edits this scale object directly rather than a copy of its values, so each
      // accepted change is visible to the owner as soon as Changed is raised.
      scale = scaleSrc;
      this.Text = strTitle;
      // This may be null; ViewByMoverStatus then disables the whole comments group, and
      // MoverRenewAttempt skips the call.
      RenewParentMover = moverRenew;
      this.ptInit = ptScreen;

      // Перегруппировка текстовых полей для удобства дальнейшей работы
      ctrlsAllInNumbersGroup = new System.Windows.Forms.Control[]
        {
        // Разметка левой части для числового состояния
        this.checkNumLT, this.textLT, this.checkAdjustLT, this.checkNumInner, this.panelOrigin,
        this.textStep, this.textMinLines, this.checkNumRB, this.textRB, this.checkAdjustRB,
        this.btnSwapValues, this.btnNumsClr, this.btnNumsFont, this.btnSelectFormat
        };

      // The index order of this array is relied on: GroupLinesDefaultView positions
      // ctrlsLines[0..7] by number, and the group built from them keeps that order. Indices 2 to 7
      // (the three check boxes and three length/count fields) are the elements that the six
      // visibility menu items toggle.
      ctrlsLines = new System.Windows.Forms.Control[]
        {
        // Разметка для линий шкалы
        this.btnLineClr, this.btnFlipTicks, this.checkMainLine, this.checkInnerTicks,
        this.checkEndTicks, this.posintTicksLen, this.posintSubTicksLen, this.numericSubIntervals
        };

      // This array, like the two above, is passed to ElasticGroup.FromRegistry when a saved layout
      // is rebuilt around the existing controls.
      ctrlsAllInCommentGroup = new System.Windows.Forms.Control[] 
        {
        // Разметка правой части
        listComments, btnDelete, btnCommentClr, btnCommentFont, textNewComment, btnModify, btnAdd
        };

      // The defaults and minimums come from the designer sizes. For a 200 by 84 list and a 28
      // pixel Delete button, the minimum width is 200*2/3 = 133 (integer division) and the minimum
      // height is 3*28 = 84.
      size_default_listComments = new System.Drawing.Size( listComments.Width, listComments.Height );
      size_default_textNewComment = new System.Drawing.Size( textNewComment.Width, textNewComment.Height );
      minWidth_listComments = (listComments.Width * 2) / 3;
      minHeight_listComments = 3 * btnDelete.Height;

      // Until the user picks a comment font or colour, or selects an existing comment, new
      // comments take the form's own font and text colour.
      fontComment = this.Font;
      clrComment = this.ForeColor;

      fntSelected = this.Font;
      spacesFrame = ElasticGroup.DefaultFrameSpaces();

      // These first measurements use the form font. OnLoad measures again after the registry may
      // have replaced fntSelected. spaces is sized from the height of the first string, "Numbers".
      sizeStrsNumbers = Auxi_Geometry.RoundMeasureStrings( this, strsNumbers, fntSelected );
      spaces = new Spaces( sizeStrsNumbers[ 0 ].Height );
      }
    // Конструктор
    //--------------------
    /// <summary>
    /// Инициализация формы значениями параметров перед ее выводом на экран.
    /// </summary>
    private void OnLoad( object sender, EventArgs e )
      {
      // This must run first. It can replace fntSelected, the client size, the button-offset
      // fields, all three groups and the sketch, and it sets bRestore only when all four objects
      // were rebuilt.
      RestoreFromRegistry();

      // The strings are measured again in the font that is now selected, which may have come from
      // the registry, so the label sizes match what will be drawn.
      sizeStrsNumbers = Auxi_Geometry.RoundMeasureStrings( this, strsNumbers, fntSelected );

      // Without a restored layout, DefaultView creates groupNumbers, groupComments, groupLines and
      // the sketch. Later steps use all four, so one of the two paths must have produced them.
      if(!bRestore)
        DefaultView();

      // CreateSpottedSample does nothing while this flag is false. Setting the flag just before
      // the call lets the sample be built around the sketch that now exists.
      bSourceDeclared = true;
      CreateSpottedSample();
      FillCommentsList();

      // Each tooltip shows the current value behind its button: colours as text rows, fonts in
      // detail, and the format string itself.
      this.toolTip1.SetToolTip( btnLineClr, Auxi_Convert.ClrToStr( scale.LineColor, ColorStr.IN_ROWS ) );
      this.toolTip1.SetToolTip( btnNumsClr, Auxi_Convert.ClrToStr( scale.NumbersColor, ColorStr.IN_ROWS ) );
      this.toolTip1.SetToolTip( btnNumsFont, Auxi_Convert.FontInDetails( scale.Font ) );
      this.toolTip1.SetToolTip( btnCommentClr, Auxi_Convert.ClrToStr( clrComment, ColorStr.IN_ROWS ) );
      this.toolTip1.SetToolTip( btnCommentFont, Auxi_Convert.FontInDetails( fontComment ) );
      this.toolTip1.SetToolTip( btnSelectFormat, scale.ValuesFormat );
      this.toolTip1.SetToolTip( buttonLogo, Auxi_Common.LogoText );

      // Linking the form to the scale lets outside code reach it, for example through the public
      // RefreshView. OnFormClosing sets the link back to null.
      scale.VerParamsForm = this;

      // The position is worked out from the requested screen point, passing three quarters of the
      // primary monitor's size. For a 1920 by 1080 monitor these are 1440 and 810.
      this.Location = Auxi_Common.FormPosition( this, ptInit, (SystemInformation.PrimaryMonitorSize.Width * 3) / 4, (SystemInformation.PrimaryMonitorSize.Height * 3) / 4, 0 );

      // Формирование списка фигур, подлежащих перемещению
      RenewMover();

      // The comment buttons start enabled only if a list item is already selected.
      // ViewByMoverStatus then disables the whole comments group when no renew delegate was given.
      CommentButtonsView();
      ViewByMoverStatus();

      //--------- Правая часть - показ состояния
      this.ViewByImmutableParams();
      // The radio buttons are set from GridOrigin after the text fields are filled. Checking a
      // radio button raises CheckedChanged_GridCalcType, which writes GridOrigin back, enables the
      // matching text box and raises Changed.
      this.ShowPhysParams();
      radioStep.Checked = (scale.GridOrigin == GridOrigin.ByStep);
      radioMinLines.Checked = (scale.GridOrigin == GridOrigin.ByMinLines);
      this.checkNumLT.Checked = scale.ShowNumLT;
      this.checkNumInner.Checked = scale.ShowNumInner;
      this.checkNumRB.Checked = scale.ShowNumRB;
      FillGroupLines();
      // This is set last. Any ItemCheck raised while the comment list and its check boxes were
      // being filled during loading therefore does not write visibility back into the scale.
      this.bAfterInit = true;
      }

    // OnLoad
    //----------------------
    /// <summary>
    /// Отсоединение формы от шкалы при закрытии.
    /// </summary>
    private void OnFormClosing( object sender, FormClosingEventArgs e )
      {
      // The link is cleared before the layout is saved, so the scale no longer refers to a form
      // that is closing.
      scale.VerParamsForm = null;

      // Save the dialog box size in the registry (if possible) so the user can set the size and
      // it will be the default size the next time the user runs the 
      // application.

      SaveInfoToRegistry();
      }
    // OnFormClosing
    #endregion Инициализация формы

    #region Работа, не касающаяся обмена информацией со шкалой

    //---------------------
    /// <summary>
    /// Перестроение списка перемещаемых объектов формы.
    /// </summary>
    private void RenewMover()
      {
      // The list is cleared and rebuilt from the current field values. Whenever a group, the
      // sketch or the sample is replaced by a new object, this must be called, or the mover keeps
      // tracking the old objects.
      mover.Clear();
      groupComments.IntoMover( mover, 0 );
      groupLines.IntoMover( mover, 0 );
      groupNumbers.IntoMover( mover, 0 );
      mover.Add( spottedSample );
      mover.Add( sketch );
      }
    // RenewMover
    //-----------------------
    /// <summary>
    /// Устанавливает первоначальной экранный вид формы.
    /// </summary>
    void DefaultView()
      {
      // GroupNumbersDefaultView positions every numeric control relative to checkNumLT. Moving the
      // finished group afterwards places its frame at the form's side and top margins.
      GroupNumbersDefaultView();
      groupNumbers.Location = new Point( spaces.FormSideSpace, spaces.FormTopSpace );

      // Правая (она же - верхняя) часть

      System.Windows.Forms.Control[]
        comments1 = {
                    listComments, btnDelete, btnCommentClr, btnCommentFont
                    },
        comments2 = {
                    textNewComment, btnModify, btnAdd
                    };

      // The height of one text line in the selected font sets the vertical offset of the list
      // inside the comments frame.
      int
        y_step = Auxi_Geometry.RoundMeasureString( this, "String", fntSelected ).Height,    // высота строки
        x0, y0, x;

      // listComments is placed inside the future comments frame. x0 is one frame gap plus the
      // frame's left padding to the right of the numbers group, and y0 is half a text line plus
      // the top padding below the numbers group's top.
      x0 = groupNumbers.RectAround.Right + spaces.Hor_betweenFrames + spacesFrame[ 0 ];
      y0 = groupNumbers.RectAround.Top + y_step / 2 + spacesFrame[ 1 ];

      listComments.Location = new Point( x0, y0 );
      textNewComment.Location = new Point( x0, listComments.Bottom + spaces.VerMin );

      // The Delete, colour and font buttons are stacked edge to edge in a column just right of the
      // list, starting at its top.
      x = listComments.Right + spaces.HorMin;
      btnDelete.Location = new Point( x, listComments.Top );
      btnCommentClr.Location = new Point( x, btnDelete.Bottom );
      btnCommentFont.Location = new Point( x, btnCommentClr.Bottom );

      // Modify is aligned with the top of the new-comment text box and Add with its bottom, so the
      // two buttons sit at its two ends whatever its height.
      btnModify.Location = new Point( x, textNewComment.Top );
      btnAdd.Location = new Point( x, textNewComment.Bottom - btnAdd.Height );

      // The group has two elements: the list with its three buttons, and the text box with Modify
      // and Add. Each is a DominantControl that carries its buttons along.
      groupComments = new ElasticGroup( this,
        new ElasticGroupElement[] {
        new ElasticGroupElement(new DominantControl(comments1)),
        new ElasticGroupElement(new DominantControl(comments2))
        },
        "Comments" );

      groupComments.Font = fntSelected;

      // After the group is built, its frame is moved so its top lines up with the numbers frame,
      // one frame gap to the right.
      groupComments.Location = new Point( groupNumbers.FrameArea.Right + spaces.Hor_betweenFrames,
        groupNumbers.FrameArea.Top );

      // The lines group is built under the comments frame, its left edge level with that frame's
      // left edge.
      GroupLinesDefaultView( groupComments.FrameArea.Left, groupComments.FrameArea.Bottom + spaces.Ver_betweenFrames );

      const int LINESCALING = 30;  // длина линий шкалы

      // The sketch sits halfway between the form's left edge and the lines frame, at mid-height
      // between the numbers group bottom and the lines frame bottom. For example, a lines frame
      // left of 300 with bottoms of 320 and 400 gives the point (150, 360). It is drawn vertically
      // in the scale's line colour.
      sketch = new ScaleSketch( ScaleSketchOrigin.NumScale,
        LineDir.Ver,
        new Point( groupLines.FrameArea.Left / 2, (groupNumbers.RectAround.Bottom + groupLines.FrameArea.Bottom) / 2 ),
        LINESCALING,
        0,
        scale.LineColor );

      // Tick length and side can only be applied once the sketch exists.
      SetSketchTicks();

      // Размер формы - по размерам групп
      this.ClientSize = new Size( groupComments.FrameArea.Right + spaces.FormSideSpace,
        groupLines.FrameArea.Bottom + spaces.FormBtmSpace );
      }
    // DefaultView
    //-----------------------
    /// <summary>
    /// Задает первоначальный вид цифровой группы.
    /// </summary>
    void GroupNumbersDefaultView()
      {
      //-------- Первая - левая, но она же - цифровая - часть диалогового окна

      int y_step = sizeStrsNumbers[ 0 ].Height;
      // Margins and gaps are rebuilt from the current font's line height, so a new font from
      // Click_miFont also resizes the spacing.
      spaces = new Spaces( y_step );
      // Насчитываем места под подписи.
      CommentedControl
        comm_LT, comm_RB;

      int
        comm_LT_Right,       // Правая граница подписи левой-верхней оси
              line2_x;             // Правая граница панели выбора способа расчета сетки

      System.Windows.Forms.Control[]
        ctrlsLT = { checkNumLT, textLT, checkAdjustLT },
        ctrlsInner = { checkNumInner, panelOrigin, textStep, textMinLines },
        ctrlsRB = { checkNumRB, textRB, checkAdjustRB };

      // Fonts are set before any CommentedControl is created, so the label sizes measured next
      // match the font that will be drawn.
      foreach(System.Windows.Forms.Control ctrl in ctrlsLT)
        ctrl.Font = fntSelected;
      foreach(System.Windows.Forms.Control ctrl in ctrlsInner)
        ctrl.Font = fntSelected;
      foreach(System.Windows.Forms.Control ctrl in ctrlsRB)
        ctrl.Font = fntSelected;
      btnSelectFormat.Font = fntSelected;

      // The "Top" label goes to the east of checkNumLT and is vertically centred on it (0.5).
      comm_LT = new CommentedControl( this,
        checkNumLT,
        Side.E,
        0.5,
        strsNumbers[ 1 ],
        fntSelected );

      // checkNumRB is placed at a temporary spot here. comm_RB is built only so the width of the
      // "Bottom" label can be compared below, and the box is placed again further down.
      this.checkNumRB.Location = new Point( checkNumLT.Left, checkNumLT.Bottom + 100 );

      comm_RB = new CommentedControl( this,
        checkNumRB,
        Side.E,
        0.5,
        strsNumbers[ 6 ],
        fntSelected );

      // Координата начала панельки grIndType
      int
        line1_x = checkNumLT.Right + spaces.HorMin / 2;

      // Координата конца панельки grIndType
      line2_x = line1_x + panelOrigin.Width + 2;

      // The right edge of the "Top" label feeds the column calculation below.
      comm_LT_Right = comm_LT.RectAround.Right;

      // Text boxes start right of whichever is wider: the labels, or the radio panel plus the
      // longer of "step" and "lines". Example: labels ending at 110, panel ending at 125 and texts
      // 30 and 35 wide give max(110, 160) = 160, so x0 is 160 plus the minimum gap.
      int
        xLabelsRight = Math.Max( comm_LT_Right, comm_RB.RectAround.Right ),
        xWidestRight = Math.Max( xLabelsRight, line2_x +
                                   Math.Max( sizeStrsNumbers[ 4 ].Width, sizeStrsNumbers[ 5 ].Width )
                       );

      int x0 = xWidestRight + spaces.HorMin;

      // textLT is vertically centred on checkNumLT's row.
      textLT.Location = new Point( x0, (checkNumLT.Top + checkNumLT.Bottom) / 2 - textLT.Height / 2 );

      // The Adjust box goes under textLT at line1_x, just right of the number check boxes, and is
      // centred in a half-gap plus one text line.
      checkAdjustLT.Location = new Point( line1_x, textLT.Bottom + spaces.VerMin / 2 + y_step / 2 - checkAdjustLT.Height / 2 );
      CommentedControl
        comm_Adjust_LT = new CommentedControl( this,
        checkAdjustLT,
        Side.E,
        0.5,
        strsNumbers[ 2 ],
        fntSelected );

      // groupLT has no frame and is marked TransparentForMover. groupInner and groupRB below get
      // the same settings before all three go into groupNumbers.
      ElasticGroup groupLT = new ElasticGroup( this,
        new ElasticGroupElement[]{
        new ElasticGroupElement(comm_LT),
        new ElasticGroupElement(textLT),
        new ElasticGroupElement(comm_Adjust_LT)
        }
        );
      groupLT.ShowFrame = false;
      groupLT.TransparentForMover = true;


      // The Inner row starts one text line plus two minimum gaps below the top Adjust box.
      checkNumInner.Location = new Point( checkNumLT.Left, checkAdjustLT.Top + y_step + 2 * spaces.VerMin );

      // comm_LT is reused here for the "Inner" label. The earlier object stays inside groupLT.
      comm_LT = new CommentedControl( this,
        checkNumInner,
        Side.E,
        0.5,
        strsNumbers[ 3 ],
        fntSelected );
      // textStep goes under the Inner label, and textMinLines goes one minimum gap under textStep,
      // both in the shared text column x0.
      textStep.Location = new Point( x0,
        comm_LT.RectAround.Bottom + spaces.VerMin ); textMinLines.Location = new Point( x0, textStep.Bottom + spaces.VerMin );

      // The radio panel spans from the top of textStep to the bottom of textMinLines.
      panelOrigin.Location = new Point( checkAdjustLT.Left, textStep.Top );
      panelOrigin.Height = textMinLines.Bottom - textStep.Top;

      // radioStep is centred on textStep's height. radioMinLines sits the same distance lower as
      // textMinLines is below textStep, so each radio lines up with its own field.
      radioStep.Top = textStep.Height / 2 - radioStep.Height / 2;
      radioMinLines.Top = radioStep.Top + (textMinLines.Top - textStep.Top);

      // groupInner holds the Inner label, the radio panel and both grid fields.
      ElasticGroup groupInner = new ElasticGroup( this,
        new ElasticGroupElement[] {
        new ElasticGroupElement(comm_LT),
        new ElasticGroupElement(panelOrigin),
        new ElasticGroupElement(textStep),
        new ElasticGroupElement(textMinLines)
        }
        );
      groupInner.ShowFrame = false;
      groupInner.TransparentForMover = true;

      // The bottom row starts two minimum gaps below textMinLines.
      int yn = textMinLines.Bottom + 2 * spaces.VerMin;
      // This is checkNumRB's final position, vertically centred on textRB, which is placed at yn
      // below. The label object built next replaces the measuring one from above.
      this.checkNumRB.Location = new Point( this.checkNumLT.Left, yn + textRB.Height / 2 - checkNumRB.Height / 2 );
      comm_LT = new CommentedControl( this,
          checkNumRB,
          Side.E,
          0.5,
          strsNumbers[ 6 ],
          fntSelected );
      textRB.Location = new Point( x0, yn );

      // checkAdjustRB is placed under textRB in the same way checkAdjustLT was placed under
      // textLT.
      checkAdjustRB.Location = new Point( line1_x, textRB.Bottom + spaces.VerMin / 2 + y_step / 2 - checkAdjustRB.Height / 2 );
      comm_Adjust_LT = new CommentedControl( this,
        checkAdjustRB,
        Side.E,
        0.5,
        strsNumbers[ 7 ],
        fntSelected );

      // groupRB holds the "Bottom" label, textRB and the bottom Adjust box.
      ElasticGroup groupRB = new ElasticGroup( this,
        new ElasticGroupElement[] {
        new ElasticGroupElement(comm_LT),
        new ElasticGroupElement(textRB),
        new ElasticGroupElement(comm_Adjust_LT)
        }
        );
      groupRB.ShowFrame = false;
      groupRB.TransparentForMover = true;

      // Доп. функции
      int ydt = checkAdjustRB.Top + y_step + spaces.VerMin;
      // Swap, colour and font buttons are laid edge to edge in one row, one text line plus a gap
      // below the bottom Adjust box.
      btnSwapValues.Location = new Point( this.checkNumRB.Left, ydt );

      this.btnNumsClr.Location = new Point( btnSwapValues.Right, ydt );
      this.btnNumsFont.Location = new Point( btnNumsClr.Right, ydt );

      // When the flag is set by Click_miFont or restored from the registry, btnSelectFormat keeps
      // its stored offset from checkNumLT. For example, an offset of (86, 198) with checkNumLT at
      // (20, 40) puts it at (106, 238). Otherwise it continues the button row.
      if(bSaveBtnFormatPosition)
        btnSelectFormat.Location = new Point( checkNumLT.Left + dxBtnShift, checkNumLT.Top + dyBtnShift );
      else
        btnSelectFormat.Location = new Point( btnNumsFont.Right, ydt );

      // Обертывание в групповую раму
      groupNumbers = new ElasticGroup( this,
        new ElasticGroupElement[]{
        new ElasticGroupElement(groupLT),
        new ElasticGroupElement(groupInner),
        new ElasticGroupElement(groupRB),
        new ElasticGroupElement(btnSwapValues),
        new ElasticGroupElement(btnNumsClr),
        new ElasticGroupElement(btnNumsFont),
        new ElasticGroupElement(btnSelectFormat)
        },
          strsNumbers[ 0 ] );
      // The title font follows the selected font, so "Numbers" is drawn at the same size as the
      // labels.
      groupNumbers.TitleFont = fntSelected;
      // Elements 3 to 5 are the swap, colour and font buttons. Element 6, btnSelectFormat, is not
      // given this flag here.
      groupNumbers.Elements[ 3 ].TransparentForMover = true;
      groupNumbers.Elements[ 4 ].TransparentForMover = true;
      groupNumbers.Elements[ 5 ].TransparentForMover = true;
      }
    // GroupNumbersDefaultView
    //------------------------------
    /// <summary>
    /// Задает первоначальный вид группы линий.
    /// </summary>
    /// <param name="cxL_frame">Обобщенная левая координата панели.</param>
    /// <param name="cyT_frame">Обобщенная верхняя координата панели.</param>
    void GroupLinesDefaultView( int cxL_frame, int cyT_frame )
      {
      // ------ Вторая - линейная - часть диалогового окна
      int i;
      // Every line control is made visible first. This undoes any hiding done through
      // menuOnGroupLines when the group's default view is rebuilt.
      for(i = 0; i < ctrlsLines.Length; i++)
        ctrlsLines[ i ].Visible = true;
      // сначала вертикальные положения
      int
        x0,          // Левая координата всего, что в лересыпи
        y0,
        y1;

      // x0 is the left edge of the check box column inside the frame.
      x0 = cxL_frame + spacesFrame[ 0 ];

      int hstr, wstr;
      // The height of "Main line" in the selected font sets the row step for the check boxes.
      Size size0 = Auxi_Geometry.RoundMeasureString( this, strsLines[ 0 ], fntSelected );
      hstr = size0.Height;

      // The first check box is centred in a row one text line high that starts half a line plus
      // the frame's top padding below the frame top. With a 16 pixel line and a 17 pixel box: top
      // + 8 + padding + 8 - 8.
      y0 = cyT_frame + hstr / 2 + spacesFrame[ 1 ] +
        Math.Max( hstr, ctrlsLines[ 2 ].Height ) / 2 - ctrlsLines[ 2 ].Height / 2;

      // Rows 2 to 4 (the check boxes) are stepped by one text line plus a gap. Rows 5 to 7 (the
      // numeric fields) are stepped by their own heights plus a gap.
      ctrlsLines[ 2 ].Location = new Point( x0, y0 );
      ctrlsLines[ 3 ].Location = new Point( x0, ctrlsLines[ 2 ].Top + hstr + spaces.VerMin );
      ctrlsLines[ 4 ].Location = new Point( x0, ctrlsLines[ 3 ].Top + hstr + spaces.VerMin );
      ctrlsLines[ 5 ].Location = new Point( x0, ctrlsLines[ 4 ].Top + ctrlsLines[ 4 ].Height / 2 + (hstr / 2) + spaces.VerMin );
      ctrlsLines[ 6 ].Location = new Point( x0, ctrlsLines[ 5 ].Top + ctrlsLines[ 5 ].Height + spaces.VerMin );
      ctrlsLines[ 7 ].Location = new Point( x0, ctrlsLines[ 6 ].Top + ctrlsLines[ 6 ].Height + spaces.VerMin );

      // The two buttons go right of the check box column, past the width of the "Inner ticks"
      // label plus four minimum gaps, which leaves room for the box labels.
      x0 = ctrlsLines[ 2 ].Right + 1;
      Size size1 = Auxi_Geometry.RoundMeasureString( this, strsLines[ 1 ], fntSelected );
      wstr = size1.Width;
      x0 += wstr + 4 * spaces.HorMin;

      y1 = y0;

      // The colour button is level with the first check box, and the flip button sits two gaps
      // below it.
      ctrlsLines[ 0 ].Location = new System.Drawing.Point( x0, y1 );
      ctrlsLines[ 1 ].Location = new System.Drawing.Point( x0, ctrlsLines[ 0 ].Bottom + 2 * spaces.VerMin );

      // Only the three numeric fields get the selected font. The three check boxes are labelled by
      // CommentedControlLTP objects.
      ctrlsLines[ 5 ].Font = fntSelected;
      ctrlsLines[ 6 ].Font = fntSelected;
      ctrlsLines[ 7 ].Font = fntSelected;

      // Update processes any pending repaint of the form before the group measures its elements.
      this.Update();
      // Element order follows ctrlsLines: the two buttons first, then the three labelled check
      // boxes, then the three numeric fields labelled on their east side. Opening_menuOnGroupLines
      // and SwitchVisibility rely on the elements at indices 2 to 7.
      groupLines = new ElasticGroup( this,
        new ElasticGroupElement[] {
        new ElasticGroupElement(ctrlsLines[0]),
        new ElasticGroupElement(ctrlsLines[1]),
        new ElasticGroupElement(new CommentedControlLTP(this, ctrlsLines[2], strsLines[0])),
        new ElasticGroupElement(new CommentedControlLTP(this, ctrlsLines[3], strsLines[1])),
        new ElasticGroupElement(new CommentedControlLTP(this, ctrlsLines[4], strsLines[2])),
        new ElasticGroupElement(new CommentedControl(this, ctrlsLines[5], Side.E, strsLines[3], fntSelected)),
        new ElasticGroupElement(new CommentedControl(this, ctrlsLines[6], Side.E, strsLines[4], fntSelected)),
        new ElasticGroupElement(new CommentedControl(this, ctrlsLines[7], Side.E, strsLines[5], fntSelected))
        },
        "Line and ticks" );
      // The group's own font is set after construction, the same as for groupComments in
      // DefaultView.
      groupLines.Font = fntSelected;
      }
    // GroupLinesDefaultView
    //------------------------
    /// <summary>
    /// Задает длину и направление ticks образца.
    /// </summary>
    void SetSketchTicks()
      {
      // The sign of the sketch tick length chooses the side the ticks are drawn on.
      int len = scale.TicksLen;

      // Ticks on the west side of a vertical scale go to the left of the sample: TicksLen 8 gives
      // -8.
      if(scale.TicksSide == Side.W)
        // Против ориентира
        len *= -1;

      // With neither end ticks nor inner ticks shown, the sketch shows none, whatever TicksLen
      // holds.
      if(!scale.ShowEndTicks && !scale.ShowInnerTicks)
        len = 0;

      sketch.TicksLen = len;
      }
    // SetSketchTicks
    //------------------
    /// <summary>
    /// Создает образец текста данной длины с некоторой данной опорой, и присоединяет его к форме.
    /// </summary>
    void CreateSpottedSample()
      {
      // Объект не создается, если еще не связаны инструменты класса с интерфейсом уравнения (источником информации).
      if(bSourceDeclared)
        {
        // Each call creates a new sample at the sketch anchor shifted by the scale's stored
        // rotation-centre offset. It uses the current basis and number angle, with a Courier 12
        // font in black. The old object is not in the mover any more, so RenewMover must follow,
        // as in RedrawSketch and Click_miFormDefaultView.
        spottedSample = new SpottedTextSample( this, sketch.Anchor + new Size( scale.RotCenterXshift, scale.RotCenterYshift ), scale.RotationCenter, "Sample", new System.Drawing.Font( "Courier", 12 ), scale.NumbersAngle, Color.Black );
        }
      }
    // CreateSpottedSamples
    //------------------------
    /// <summary>
    /// Если метод перестроения существует, он используется - при добавлении и удалении комментариев.
    /// </summary>
    void MoverRenewAttempt()
      {
      // The call is skipped when no delegate was given.
      if(RenewParentMover != null)
        RenewParentMover();
      }
    // MoverRenewAttempt
    //--------------------
    /// <summary>
    /// При отсутствии схемы, правящей перемещением, невозможно понятно сообщить о данном событии пользователю, поэтому просто запрещается перемещать группу "комментарии".
    /// </summary>
    void ViewByMoverStatus()
      {
      // This is applied in OnLoad and again by RefreshView.
      if(RenewParentMover == null)
        DisableGroupComments();
      }
    // ViewByMoverStatus
    //--------------------
    /// <summary>
    /// Запрещает изменение параметров, объявленных шкалой неизменными.
    /// </summary>
    void ViewByImmutableParams()
      {
      // Each Immutable flag is tested as a bit in ImmutableParams. A set bit disables its
      // controls; a clear bit leaves them as they are, so this method never re-enables anything.
      if((scale.ImmutableParams & Immutable.ValueLT) != 0)
        {
        textLT.Enabled = false;
        checkAdjustLT.Enabled = false;
        }
      if((scale.ImmutableParams & Immutable.ValueRB) != 0)
        {
        textRB.Enabled = false;
        checkAdjustRB.Enabled = false;
        }
      if((scale.ImmutableParams & Immutable.ValuesSwap) != 0)
        btnSwapValues.Enabled = false;
      if((scale.ImmutableParams & Immutable.Comments) != 0)
        DisableGroupComments();
      }
    // ViewByImmutableParams
    //--------------------
    /// <summary>
    /// Запрещает все элементы группы комментариев.
    /// </summary>
    void DisableGroupComments()
      {
      // Every control of the comments group is disabled, including the list, so no comment can be
      // selected, added or changed.
      listComments.Enabled = false;
      textNewComment.Enabled = false;
      btnDelete.Enabled = false;
      btnCommentClr.Enabled = false;
      btnCommentFont.Enabled = false;
      btnModify.Enabled = false;
      btnAdd.Enabled = false;
      }
    // DisableGroupComments
    #endregion Работа, не касающаяся обмена информацией со шкалой

    #region Перенесение параметров в зависимости от состояния формы или шкалы

    //-------------------------
    /// <summary>
    /// Открытое устройство - может быть вызвано при определении формы как непустого свойства ее шкалы.
    /// </summary>
    public void RefreshView()
      {
      // The numeric fields, the number check boxes, the line group and the comment list are all
      // reloaded from the scale, and then enable states are applied again. The grid radio buttons
      // are not touched here.
      ShowPhysParams();
      checkNumLT.Checked = scale.ShowNumLT;
      checkNumInner.Checked = scale.ShowNumInner;
      checkNumRB.Checked = scale.ShowNumRB;
      FillGroupLines();
      FillCommentsList();
      this.CommentButtonsView();
      ViewByMoverStatus();
      ViewByImmutableParams();
      }
    // RefreshView
    //--------------------------
    /// <summary>
    /// Устройство, от которого зависит заполнение группы линий.
    /// </summary>
    private void FillGroupLines()
      {
      // Setting Checked in code does not raise the MouseClick handlers, so the rule that keeps at
      // least one part visible is not checked here. Setting the two length texts raises their
      // TextChanged handlers, which write the values back into the scale.
      checkMainLine.Checked = scale.ShowLine;
      checkInnerTicks.Checked = scale.ShowInnerTicks;
      checkEndTicks.Checked = scale.ShowEndTicks;
      posintTicksLen.Text = scale.TicksLen.ToString();
      posintSubTicksLen.Text = scale.SubTicksLen.ToString();
      numericSubIntervals.Value = scale.SubIntervals;
      }
    // FillGroupLines
    //-----------------------
    /// <summary>
    /// Устройство заполнения списка комментариев разметки оси.
    /// </summary>
    private void FillCommentsList()
      {
      // The list is rebuilt in the same order as scale.Comments, and every comment handler relies
      // on that: a list index is used directly as a comment index. Line breaks are shown as
      // spaces, so "Max\r\nvalue" appears as "Max value", and each check box shows the comment's
      // visibility.
      listComments.Items.Clear();
      foreach(CommentToRect comm in scale.Comments)
        {
        ListViewItem lvi = new ListViewItem( new String[] { comm.Text.Replace( "\r\n", " " ) } );
        lvi.Checked = comm.Visible;
        listComments.Items.Add( lvi );
        }
      }
    // FillCommentsList
    //----------------------
    /// <summary>
    /// Задает способность нажатия кнопок из раздела комментариев.
    /// </summary>
    void CommentButtonsView()
      {
      // Modify, Delete and the two style buttons are enabled only when an item is selected. The
      // list is built with MultiSelect off, so the handlers read only SelectedIndices[0].
      bool enab = listComments.Items.Count > 0 && listComments.SelectedIndices.Count > 0;

      btnModify.Enabled = enab;
      btnDelete.Enabled = enab;
      btnCommentClr.Enabled = enab;
      btnCommentFont.Enabled = enab;
      }
    // CommentsButtonsView
    //-------------------------
    /// <summary>
    /// Устройство, от которого зависит разметка образца.
    /// </summary>
    public void RedrawSketch()
      {
      // A new sample replaces the old one, the mover is refilled so it tracks the new object, and
      // the form is repainted.
      CreateSpottedSample();
      RenewMover();
      this.Invalidate();
      }
    // RedrawSketch
    // -------------------
    /// <summary>
    /// Вызывается при некоторых изменениях параметров шкалы. 
    /// </summary>
    private void ShowPhysParams()
      {
      // The end values and the step use the scale's ValuesFormat; the line count is written as a
      // plain integer. Setting the Adjust check boxes raises their CheckedChanged handlers only if
      // the state actually changes.
      textLT.Text = scale.ValueLT.ToString( scale.ValuesFormat );
      textRB.Text = scale.ValueRB.ToString( scale.ValuesFormat );
      textStep.Text = scale.GridStep.ToString( scale.ValuesFormat );
      textMinLines.Text = scale.MinGridLines.ToString();
      checkAdjustLT.Checked = scale.AdjustLT;
      checkAdjustRB.Checked = scale.AdjustRB;
      }
    //ShowPhysParams
    #endregion Перенесение параметров в зависимости от состояния формы или шкалы

    #region Рисование

    //------------------------
    /// <summary>
    /// Перерисовка диалогового окна  при его обнаружении.
    /// </summary>
    /// <param name="e"></param>
    private void OnPaint( object sender, PaintEventArgs e )
      {
      // Painting order sets which item covers which: the sketch and sample first, then the numbers
      // group, the two radio labels, then the lines and comments groups.
      Graphics gr = e.Graphics;
      sketch.Draw( gr );
      spottedSample.Draw( gr );
      groupNumbers.Draw( gr );

      // "step" and "lines" are not controls, so they are drawn here, 2 pixels right of the radio
      // panel and vertically centred on each radio button. This matches the +2 used for line2_x in
      // GroupNumbersDefaultView.
      int x = panelOrigin.Right + 2;
      Auxi_Drawing.DrawText( gr, strsNumbers[ 4 ], fntSelected, 0d, this.ForeColor,
        new Point( x, panelOrigin.Top + radioStep.Top + radioStep.Height / 2 ), TextBasis.W );
      Auxi_Drawing.DrawText( gr, strsNumbers[ 5 ], fntSelected, 0d, this.ForeColor,
        new Point( x, panelOrigin.Top + radioMinLines.Top + radioMinLines.Height / 2 ), TextBasis.W );

      groupLines.Draw( gr );
      groupComments.Draw( gr );
      }
    // RedrawDialog
    #endregion Рисование

    #region Реакции на мышл 

    //----------------------
    private void OnMouseDown( object sender, System.Windows.Forms.MouseEventArgs e )
      {
      // The press point is kept so OnMouseUp can tell a click from a drag.
      ptMouse_Down = e.Location;
      if(mover.Catch( e.Location, e.Button, true ))
        {
        // A left press on the sample chooses its text basis. The node number caught is used as a
        // TextBasis value only when it is below the number of TextBasis names; other nodes of the
        // sample give no basis change.
        int i = mover.CaughtObject;
        if(e.Button == System.Windows.Forms.MouseButtons.Left &&
           mover[ i ].Source is SpottedTextSample )
          // Захвачен образец левой кнопкой - выбор базы
          {
          int u = mover.CaughtNode;
          if(u < Enum.GetNames( typeof( TextBasis ) ).Length)
            {
            Point ptOriginSketch = sketch.Anchor;       // Центр шкалы

            // The rotation centre is stored relative to the sketch anchor. A press at (230, 140)
            // with the anchor at (200, 100) stores an offset of (30, 40).
            spottedSample.TextBasis = (TextBasis)u;
            // Координаты относят к абсолютной системе в центре шкалы (выносного перпендикуляра)
            scale.SetRotationCenter( (TextBasis)u, e.X - ptOriginSketch.X, e.Y - ptOriginSketch.Y );

            // Текст после изменения базы перерисовать.
            if(Changed != null)
              Changed( this, new EventArgs() );
            this.Invalidate();
            }
          }
        }
      // Setting the property to null on every press means the assignment made in OnMouseUp is
      // always a change, so ContextMenuStripChanged fires and OnContextMenuChanged shows the menu.
      // Assigning the same menu twice in a row would not raise the event.
      this.ContextMenuStrip = null;      // Если уже существующего контекстного меню а нет - реакции ОС на правую кнопку не будет.
      }
    // onMouseDown
    //----------------------
    private void OnMouseUp( object sender, MouseEventArgs e )
      {
      ptMouse_Up = e.Location;

      // This distance separates a right click from a right drag in the branch below. A press at
      // (100, 100) and a release at (102, 102) are about 2.83 pixels apart, which counts as a
      // click.
      double len = Auxi_Geometry.Distance( ptMouse_Down, ptMouse_Up );

      if(e.Button == MouseButtons.Left)
        {
        if(mover.Release())
          // Нажата левая кнопка, при этом - отпущена. Какую фигуру прощупывали?
          {
          // After a left drag, the object that was caught is made to keep its related controls in
          // place. groupComments is then updated so its frame follows.
          GraphicalObject go = mover.WasCaughtSource;
          if(go is DominantControl)
            {
            ((DominantControl)go).CheckSubordinates();
            groupComments.Update();              // изменяет кооординаты frame группы
            }
          else if(go is SubordinateControl)
            {
            ((SubordinateControl)go).CheckLocation();
            groupComments.Update();
            }
          }
        } // Нажата левая кнопка

      else if(e.Button == MouseButtons.Right)
        {
        // A right click on a caught object opens menuOnGroupLines only when the object is the
        // lines group itself and the mouse moved at most 3 pixels. A right release with nothing
        // caught opens menuOnEmpty, whatever the distance.
        if(mover.Release())
          {
          // !! Для групп - только прямоугольник группы.
          if(len <= 3)
            {
            GraphicalObject go = mover[ mover.WasCaughtObject ].Source;
            if(go is ElasticGroup && go.ID == this.groupLines.ID)     // Группа из линий
              {
              this.ContextMenuStrip = menuOnGroupLines;
              }
            }
          }
        else
          {
          this.ContextMenuStrip = menuOnEmpty;
          }
        }
      }
    // onMouseUp
    //---------------------
    private void OnMouseMove( object sender, MouseEventArgs e )
      {
      // Move returns true only while an object is being dragged. groupLines is updated on each
      // such move, whichever object is being dragged.
      if(mover.Move( e.Location ))
        {
        groupLines.Update();

        GraphicalObject obj = mover.CaughtSource;

        if(obj is ScaleSketch)
          {
          // Dragging the sketch carries the sample along, keeping the scale's stored offset from
          // the sketch anchor, with the basis and angle unchanged.
          Point pt = sketch.Anchor;

          Point pt1 = new Point( pt.X + scale.RotCenterXshift, pt.Y + scale.RotCenterYshift );
          spottedSample.Relocate( pt1, spottedSample.TextBasis, spottedSample.Angle_Degree );
          }
        else if(obj is SpottedTextSample)
          {
          if(e.Button == MouseButtons.Left)
            {
            // A left drag of the sample stores its anchor's new offset from the sketch anchor in
            // the scale. A right drag rotates it, and the new angle is stored as the number angle.
            Point ptAnchor = sketch.Anchor;
            scale.RotCenterXshift = spottedSample.AnchorPoint.X - ptAnchor.X;
            scale.RotCenterYshift = spottedSample.AnchorPoint.Y - ptAnchor.Y;
            }
          else if(e.Button == MouseButtons.Right)
            {
            scale.NumbersAngle_Radian = spottedSample.Angle;
            }
          if(Changed != null)
            Changed( this, new EventArgs() );
          }
        // Update repaints pending areas at once, and Invalidate asks for a full repaint of the
        // form.
        this.Update();
        this.Invalidate();
        }
      }
    // onMouseMove
    //----------------------
    void OnContextMenuChanged( object sender, EventArgs e )
      {
      // The menu is opened at the release point, converted to screen coordinates. The null case
      // happens when OnMouseDown clears the property.
      if(this.ContextMenuStrip != null)
        this.ContextMenuStrip.Show( this.PointToScreen( ptMouse_Up ) );
      }
    #endregion Реакции на мышл

    #region Меню горизонтального отдела

    //------------------------
    /// <summary>
    /// Восстановление вида формы по умолчанию.
    /// </summary>
    void Click_miFormDefaultView( object sender, EventArgs e )
      {
      // Если был произведен так называемый транслет кнопки-специфика оси, его следует ликвидировать.
      bSaveBtnFormatPosition = false;

      // The numbers frame and checkNumLT's position are read before DefaultView rebuilds the
      // group.
      Rectangle rectFrame = groupNumbers.FrameArea;      // Перед вызовом DefaultView()
      Point ptControlLT = checkNumLT.Location;     // checkNumLT - первый дочерний сборки groupNumbers

      // Написанная ниже формула сохраняет положение по отношению к frameю группы, задаваемое в DefaultView()
      checkNumLT.Location = new Point( spaces.FormSideSpace + (ptControlLT.X - rectFrame.Left),
        spaces.FormTopSpace + (ptControlLT.Y - rectFrame.Top) );
      // Moving checkNumLT first keeps its offset from the frame, so the rebuilt frame lands at the
      // form margins. With the frame at (200, 150), checkNumLT at (215, 175) and margins of 10,
      // checkNumLT moves to (25, 35).
      this.DefaultView();
      // DefaultView replaced the sketch, so the sample is rebuilt around the new anchor and the
      // mover is refilled with the new objects.
      CreateSpottedSample();
      RenewMover();
      this.Invalidate();
      }
    // Click_miDefaultView
    //------------------------
    private void Click_miFont( Object sender, EventArgs e )
      {
      FontDialog fd = new FontDialog();
      fd.Font = fntSelected;
      if(fd.ShowDialog() == DialogResult.OK)
        {
        // The new font changes the string sizes and the spacing. Only groupNumbers is rebuilt; the
        // lines and comments groups just receive the font.
        fntSelected = fd.Font;
        sizeStrsNumbers = Auxi_Geometry.RoundMeasureStrings( this, strsNumbers, fntSelected );
        // Новый шрифт предполагает перекладывание кнопки-специфика оси
        bSaveBtnFormatPosition = true;
        // The format button's offset from checkNumLT is stored and the flag is set, so
        // GroupNumbersDefaultView puts the button back where the user had it relative to the
        // group.
        dxBtnShift = btnSelectFormat.Left - checkNumLT.Left;
        dyBtnShift = btnSelectFormat.Top - checkNumLT.Top;

        spaces = new Spaces( sizeStrsNumbers[ 0 ].Height );
        GroupNumbersDefaultView();

        groupLines.Font = fntSelected;
        groupComments.Font = fntSelected;
        RenewMover();
        this.Invalidate();
        }
      }
    #endregion Меню горизонтального отдела

    #region Отдел цифровой разметки

    //--------------------------
    private void CheckedChanged_GridCalcType( object sender, EventArgs e )
      {
      // Both radio buttons call this handler, so one switch runs it twice. Each run reads only
      // radioStep.Checked, so both runs give the same result.
      if(radioStep.Checked)
        scale.GridOrigin = GridOrigin.ByStep;
      else
        scale.GridOrigin = GridOrigin.ByMinLines;

      // Only the field for the active grid method can be edited.
      textStep.Enabled = scale.GridOrigin == GridOrigin.ByStep;
      textMinLines.Enabled = scale.GridOrigin == GridOrigin.ByMinLines;

      // Если перешел на шаги, в step будет новый вычисленный
      if(scale.GridOrigin == GridOrigin.ByStep)
        textStep.Text = scale.GridStep.ToString( scale.ValuesFormat );

      if(Changed != null)
        Changed( this, new EventArgs() );
      }
    //-----------------------
    private void Click_btnSwapValues( object sender, EventArgs e )
      {
      // Equal ends are not swapped at all. The text fields and Changed are updated only when
      // SwapEndValues returns true.
      if((scale.ValueLT != scale.ValueRB) && scale.SwapEndValues())
        {
        textLT.Text = scale.ValueLT.ToString( scale.ValuesFormat );
        textRB.Text = scale.ValueRB.ToString( scale.ValuesFormat );
        if(Changed != null)
          Changed( this, new EventArgs() );
        }
      }

    // Click_btnSwapValues
    //------------------------
    /// <summary>
    /// Перерисовка оси после изменения первой координаты.
    /// </summary>
    private void KeyPress_textLT( object sender, KeyPressEventArgs e )
      {
      TextBox textBox = (TextBox)sender;
      // Input is taken only when Enter is pressed. Whatever the outcome, the field is rewritten
      // from the scale, so rejected text disappears and accepted text shows in ValuesFormat;
      // "3.14159" with "F2" would show as "3.14".
      if(e.KeyChar == '\r')
        {
        double y;
        // Измененеие внешности шкалы зависит от соответствия новых значений необходимым границам.
        if(Auxi_Convert.GetDouble( textBox.Text, "Top value", out y, true ))
          {
          // Новое значение не должно совпадать со значением на противоположном конце.
          if(y != scale.ValueRB)
            {
            scale.ValueLT = y;
            if(Changed != null)
              Changed( this, new EventArgs() );
            }
          else
            {
            MessageBox.Show( "Values on two ends must be different", "New range", MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
          }
        // В поле возвращается текущее значение шкалы
        textBox.Text = scale.ValueLT.ToString( scale.ValuesFormat );
        }
      }
    // KeyPressed_textLT
    //------------------------------------
    /// <summary>
    /// Перерисовка оси после изменения второй координаты.
    /// </summary>
    private void KeyPress_textRB( object sender, KeyPressEventArgs e )
      {
      TextBox textBox = (TextBox)sender;
      // This works like KeyPress_textLT, but a new bottom value must differ from the current top
      // value.
      if(e.KeyChar == '\r')
        {
        double y;
        // Измененеие внешности шкалы зависит от соответствия новых значений необходимым границам. 
        if(Auxi_Convert.GetDouble( textBox.Text, "Bottom value", out y, true ))
          {
          // Новое значение не должно совпадать со значением на противоположном конце.
          if(y != scale.ValueLT)
            {
            scale.ValueRB = y;
            if(Changed != null)
              Changed( this, new EventArgs() );
            }
          else
            {
            MessageBox.Show( "Values on two ends must be different", "New range", MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
          }
        textBox.Text = scale.ValueRB.ToString( scale.ValuesFormat );
        }
      }
    // KeyPressed_textRB
    //-------------------------
    /// <summary>
    /// Перерисовка оси после изменения шага.
    /// </summary>
    private void KeyPress_Step( object sender, KeyPressEventArgs e )
      {
      TextBox textBox = (TextBox)sender;
      if(e.KeyChar == '\r')
        {
        // Функция преобразования возвращает истину, если строка корректна, и в результате вычислений получились реальные значения.
        double y;
        // Only a step above zero is accepted. ShowPhysParams then rewrites the end values, the
        // step, the line count and the Adjust boxes so every field shows what the scale now holds.
        if(Auxi_Convert.GetDouble( textBox.Text, "Step value", out y, true ))
          {
          if(y > 0)
            {
            scale.GridStep = y;
            ShowPhysParams();
            if(Changed != null)
              Changed( this, new EventArgs() );
            }
          else
            {
            MessageBox.Show( "Grid step must be > 0", "Wrong value", MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
          }
        // The field shows the scale's step afterwards, so text that failed to parse or a value of
        // zero or below is replaced by the current step.
        textBox.Text = scale.GridStep.ToString( scale.ValuesFormat );
        }
      }
    // KeyPressed_Step
    //-------------
    /// <summary>
    /// Перерисовка оси после изменения числа линий.
    /// </summary>
    private void KeyPress_MinLines( object sender, KeyPressEventArgs e )
      {
      TextBox textBox = (TextBox)sender;
      if(e.KeyChar == '\r')
        {
        int v;
        // The text must parse as an integer of at least 2. "1" and "abc" each bring up their own
        // message, and in both cases the field is reset to the scale's current value.
        if(Int32.TryParse( textBox.Text, out v ))
          {
          if(v >= 2)
            {
            scale.MinGridLines = v;
            ShowPhysParams();
            if(Changed != null)
              Changed( this, new EventArgs() );
            }
          else
            {
            MessageBox.Show( "Min number of Grid lines must be >= 2", "Wrong value", MessageBoxButtons.OK, MessageBoxIcon.Error );
            }
          }
        else
          {
          MessageBox.Show( "Error with number of Grid lines", "Wrong value", MessageBoxButtons.OK, MessageBoxIcon.Error );
          }
        textBox.Text = scale.MinGridLines.ToString();
        }
      }
    // KeyPressed_minLines
    //----------------------
    /// <summary>
    /// Перерисовка оси после изменения изменения AdjustLeftTop.
    /// </summary>
    private void CheckChanged_AdjustLT( object sender, EventArgs e )
      {
      // The handler also runs when ShowPhysParams sets the box in code, and then it writes the
      // same state back and raises Changed.
      scale.AdjustLT = ((CheckBox)sender).Checked;
      ShowPhysParams();
      if(Changed != null)
        Changed( this, new EventArgs() );
      }
    // Checked_AdjustLT
    //----------------------
    /// <summary>
    /// Перерисовка оси после изменения изменения AdjustRightBottom.
    /// </summary>
    private void CheckChanged_AdjustRB( object sender, EventArgs e )
      {
      // This mirrors CheckChanged_AdjustLT for the bottom end.
      scale.AdjustRB = ((CheckBox)sender).Checked;
      ShowPhysParams();
      if(Changed != null)
        Changed( this, new EventArgs() );
      }
    // Checked_AdjustLT
    #endregion Отдел цифровой разметки

    #region Отдел линий
    /// <summary>
    /// Предупреждение о попытке скрыть все видимые части шкалы.
    /// </summary>
    private void DisappearanceWarning()
      {
      // Called by the six visibility handlers when a change would leave no part of the scale
      // visible.
      MessageBox.Show( "You can't delete the only visible part of the scale.\r\nTo make the scale invisible, use the tuning form of the main area.",
       "An attempt to erase the scale", MessageBoxButtons.OK, MessageBoxIcon.Warning );
      }
    //----------------
    /// <summary>
    /// Касание CheckBox-а, содержащего основную линию.
    /// </summary>
    private void MouseClick_checkMainLine( object sender, MouseEventArgs e )
      {
      // By the time MouseClick fires, the box already shows its new state. The change is accepted
      // if any other visibility box is on; otherwise the box is checked again and the warning
      // shown, so at least one of the six parts stays visible.
      if(checkNumLT.Checked || checkNumInner.Checked || checkNumRB.Checked ||
        checkInnerTicks.Checked || checkEndTicks.Checked)
        {
        scale.ShowLine = ((CheckBox)sender).Checked;
        if(Changed != null)
          Changed( this, new EventArgs() );
        }
      else
        {
        ((CheckBox)sender).Checked = true;
        DisappearanceWarning();
        }
      }
    // MouseClick_checkMainLine
    //-----------------
    /// <summary>
    /// Касание CheckBox-составляющей линий внутренних ticks.
    /// </summary>
    private void MouseClick_checkInnerTicks( object sender, MouseEventArgs e )
      {
      // This uses the same visibility rule as the main line box. The sketch's ticks are then
      // recomputed, because tick visibility can set their length to zero.
      if(checkNumLT.Checked || checkNumInner.Checked || checkNumRB.Checked ||
        checkMainLine.Checked || checkEndTicks.Checked)
        {
        scale.ShowInnerTicks = ((CheckBox)sender).Checked;
        if(Changed != null)
          Changed( this, new EventArgs() );
        }
      else
        {
        ((CheckBox)sender).Checked = true;
        DisappearanceWarning();
        }
      SetSketchTicks();
      this.Invalidate();
      }
    // checkInnerTicks_Clicked
    //--------
    /// <summary>
    /// Касание CheckBox-составляющей внешних ticks.
    /// </summary>
    private void MouseClick_checkEndTicks( object sender, MouseEventArgs e )
      {
      // Same rule again, for end ticks, followed by the sketch update.
      if(checkNumLT.Checked || checkNumInner.Checked || checkNumRB.Checked ||
        checkMainLine.Checked || checkInnerTicks.Checked)
        {
        scale.ShowEndTicks = ((CheckBox)sender).Checked;
        if(Changed != null)
          Changed( this, new EventArgs() );
        }
      else
        {
        ((CheckBox)sender).Checked = true;
        DisappearanceWarning();
        }
      SetSketchTicks();
      this.Invalidate();

      }
    // checkEndTicks_Clicked
    //------
    private void Click_LineClr( object sender, EventArgs e )
      {
      ColorDialog clrDialog = new ColorDialog();
      // Устанавливает непустое значениме цвета согласно установкам шкалы 
      clrDialog.Color = scale.LineColor;
      if(clrDialog.ShowDialog() == DialogResult.OK)
        {
        // The new line colour goes both to the scale and to the sketch, so the preview matches.
        scale.LineColor = clrDialog.Color;
        // Изменяет цвет образца.
        sketch.Color = clrDialog.Color;
        this.toolTip1.SetToolTip( btnLineClr, Auxi_Convert.ClrToStr( scale.LineColor, ColorStr.IN_ROWS ) );

        this.Invalidate();
        if(Changed != null)
          Changed( this, new EventArgs() );
        }
      }
    // Click_ColorScaleLine
    //----------
    private void Click_FlipTicks( object sender, EventArgs e )
      {
      // The scale switches the side of its ticks. SetSketchTicks reads TicksSide again and changes
      // the sign of the sketch length to match.
      scale.FlipTicks();
      SetSketchTicks();
      this.Invalidate();
      if(Changed != null)
        Changed( this, new EventArgs() );
      }
    // Click_FlipTicks
    //--------
    private void TextChanged_numericTicksLen( object sender, EventArgs e )
      {
      // Empty text counts as 0. The subtick length is clamped to the new tick length: ticks of 5
      // with subticks of 8 make the subticks 5. Writing the subtick field raises its own
      // TextChanged handler, which clamps it again to the same value.
      string s = ((PositiveIntTextBox)sender).Text;
      int len = 0;
      if(!String.IsNullOrEmpty( s ))
        len = Convert.ToInt32( s );
      scale.TicksLen = len;
      scale.SubTicksLen = Math.Min( len, scale.SubTicksLen );
      SetSketchTicks();
      posintSubTicksLen.Text = scale.SubTicksLen.ToString();
      ((PositiveIntTextBox)sender).Text = scale.TicksLen.ToString();

      this.Invalidate();
      if(Changed != null)
        Changed( this, new EventArgs() );
      }
    // numericTicksLen_ValueChanged
    //--------
    private void TextChanged_numercSubTicksLen( object sender, EventArgs e )
      {
      // Subticks are clamped to the current tick length, so typing 12 with ticks of 8 stores 8 and
      // puts 8 back in the field.
      string s = ((PositiveIntTextBox)sender).Text;
      int len = 0;
      if(!String.IsNullOrEmpty( s ))
        len = Convert.ToInt32( s );

      //----- Подделения не длиннее делений
      len = Math.Min( len, scale.TicksLen );
      scale.SubTicksLen = len;
      ((PositiveIntTextBox)sender).Text = scale.SubTicksLen.ToString();

      if(Changed != null)
        Changed( this, new EventArgs() );
      }
    // numericSubTicksLen_ValueChanged
    //--------
    private void ValueChanged_numericSubIntervals( object sender, EventArgs e )
      {
      // The designer limits this control to the range 1 to 10, so the cast always receives a whole
      // number in that range.
      scale.SubIntervals = (int)((NumericUpDown)sender).Value;

      if(Changed != null)
        Changed( this, new EventArgs() );
      }
    // numericSubIntervals_ValueChanged
    //------
    /// <summary>
    /// Взаиимодействие с CheckBox-составляющей надписи координаты левого-верхнего конца.
    /// </summary>
    private void MouseClick_checkNumLT( object sender, MouseEventArgs e )
      {
      // Same visibility rule as the line boxes, with the top number box excluded from its own
      // test.
      if(checkNumInner.Checked || checkNumRB.Checked ||
        checkMainLine.Checked || checkInnerTicks.Checked || checkEndTicks.Checked)
        {
        scale.ShowNumLT = ((CheckBox)sender).Checked;
        if(Changed != null)
          Changed( this, new EventArgs() );
        }
      else
        {
        ((CheckBox)sender).Checked = true;
        DisappearanceWarning();
        }
      }
    // MouseClick_checkNumLT
    //----------------
    private void MouseClick_checkNumInner( object sender, MouseEventArgs e )
      {
      // The inner numbers are hidden only while some other part of the scale stays visible.
      if(checkNumLT.Checked || checkNumRB.Checked ||
        checkMainLine.Checked || checkInnerTicks.Checked || checkEndTicks.Checked)
        {
        scale.ShowNumInner = ((CheckBox)sender).Checked;
        if(Changed != null)
          Changed( this, new EventArgs() );
        }
      else
        {
        ((CheckBox)sender).Checked = true;
        DisappearanceWarning();
        }
      }
    // MouseClick_checkNumInner
    //----------------
    private void MouseClick_checkNumRB( object sender, MouseEventArgs e )
      {
      // The bottom number follows the same rule.
      if(checkNumLT.Checked || checkNumInner.Checked ||
        checkMainLine.Checked || checkInnerTicks.Checked || checkEndTicks.Checked)
        {
        scale.ShowNumRB = ((CheckBox)sender).Checked;
        if(Changed != null)
          Changed( this, new EventArgs() );
        }
      else
        {
        ((CheckBox)sender).Checked = true;
        DisappearanceWarning();
        }
      }
    // MouseClick_checkNumRB
    //-------------------
    /// <summary>
    /// Выбор формата подписей.
    /// </summary>
    private void Click_btnSelectFormat( object sender, EventArgs e )
      {
      // A negative SelectedIndex means no format was chosen, and the scale keeps its format.
      // Otherwise the index picks the format from Auxi_Convert.valueformats.
      Form_SelectFormat fsf = new Form_SelectFormat( scale.ValuesFormat );
      fsf.ShowDialog();
      if(fsf.SelectedIndex >= 0)
        {
        scale.ValuesFormat = Auxi_Convert.valueformats[ fsf.SelectedIndex ];
        this.toolTip1.SetToolTip( btnSelectFormat, scale.ValuesFormat );

        if(Changed != null)
          Changed( this, new EventArgs() );
        }
      }
    // Click_btnSelectFormat
    //------------
    private void Click_btnNumsFont( object sender, EventArgs e )
      {
      FontDialog fd = new FontDialog();
      fd.Font = scale.Font;
      if(fd.ShowDialog() == DialogResult.OK)
        {
        // The font of the scale's numbers is separate from fntSelected, which only sets the
        // dialog's own layout.
        scale.Font = fd.Font;
        this.toolTip1.SetToolTip( btnNumsFont, Auxi_Convert.FontInDetails( scale.Font ) );
        if(Changed != null)
          Changed( this, new EventArgs() );
        }
      }
    // Click_btnNumsFont
    //----------
    private void Click_btnNumsClr( object sender, EventArgs e )
      {
      ColorDialog clrDialog = new ColorDialog();
      // Устанавливает непустое значениме цвета согласно установкам шкалы
      clrDialog.Color = scale.NumbersColor;
      if(clrDialog.ShowDialog() == DialogResult.OK)
        {
        // The new colour is stored in the scale and shown in the tooltip before Changed is raised.
        scale.NumbersColor = clrDialog.Color;
        this.toolTip1.SetToolTip( btnNumsClr, Auxi_Convert.ClrToStr( scale.NumbersColor, ColorStr.IN_ROWS ) );
        if(Changed != null)
          Changed( this, new EventArgs() );
        }
      }
    // Click_btnNumsClr
    #endregion Отдел линий

    #region Комментарии

    //--------------------
    private void Click_btnCommentClr( object sender, EventArgs e )
      {
      ColorDialog clrDialog = new ColorDialog();
      clrDialog.Color = clrComment;
      if(clrDialog.ShowDialog() == DialogResult.OK)
        {
        // The chosen colour always becomes the colour for new comments. It is also applied to the
        // selected comment, if there is one, and Changed is raised only when that comment is
        // visible.
        clrComment = clrDialog.Color;
        this.toolTip1.SetToolTip( btnCommentClr, Auxi_Convert.ClrToStr( clrComment, ColorStr.IN_ROWS ) );
        if(listComments.SelectedIndices.Count > 0)
          {
          int iInd = listComments.SelectedIndices[ 0 ];
          scale.Comments[ iInd ].Color = clrComment;
          if(scale.Comments[ iInd ].Visible && Changed != null)
            Changed( this, new EventArgs() );
          }
        }
      }
    // Click_btbCommentClr
    //-------------
    private void Click_btnCommentFont( object sender, EventArgs e )
      {
      FontDialog fd = new FontDialog();
      fd.Font = fontComment;
      if(fd.ShowDialog() == DialogResult.OK)
        {
        // Like the colour button, but after changing the selected comment's font the parent's
        // mover list is also rebuilt.
        fontComment = fd.Font;
        this.toolTip1.SetToolTip( btnCommentFont, Auxi_Convert.FontInDetails( fontComment ) );

        if(listComments.SelectedIndices.Count > 0)
          {
          int iInd = listComments.SelectedIndices[ 0 ];
          scale.Comments[ iInd ].Font = fontComment;
          MoverRenewAttempt();
          if(scale.Comments[ iInd ].Visible && Changed != null)
            Changed( this, new EventArgs() );
          }
        }
      }
    // Click_btbCommentFont
    //------------
    private void Click_btnDeleteComment( object sender, EventArgs ea )
      {
      // The list index equals the comment index, because FillCommentsList mirrors scale.Comments.
      // The list is refilled after removal so later indices stay in step.
      if(listComments.SelectedIndices.Count > 0)
        {
        int iInd = listComments.SelectedIndices[ 0 ];
        scale.RemoveComment( iInd );
        MoverRenewAttempt();
        if(Changed != null)
          Changed( this, new EventArgs() );
        FillCommentsList();
        }
      else
        {
        MessageBox.Show( "Comment to delete is not selected",
          "Delete comment", MessageBoxButtons.OK, MessageBoxIcon.Exclamation ); ;
        }
      }
    // Click_btnDelete

    private void ItemCheck_listTexts( object sender, ItemCheckEventArgs e )
      {
      // ItemCheck fires before the check box changes, so the new state is read from e.NewValue
      // rather than from the item. The scale's cover and the parent's mover list are rebuilt
      // because a hidden comment is taken out of what can be moved.
      if(bAfterInit)
        {
        scale.Comments[ e.Index ].Visible = e.NewValue == CheckState.Checked;
        scale.DefineCover();
        MoverRenewAttempt();
        if(Changed != null)
          Changed( this, new EventArgs() );
        }
      }
    //--------
    private void Click_btnModifyComment( object sender, EventArgs ea )
      {
      if(listComments.SelectedIndices.Count > 0)
        {
        int iInd = listComments.SelectedIndices[ 0 ];
        // Only trailing white space is trimmed, so "  abc \r\n" becomes "  abc", while text of
        // spaces only becomes empty and is rejected.
        string modifyLine = textNewComment.Text.TrimEnd();
        // Пустая строка не принимается.
        if(!String.IsNullOrEmpty( modifyLine ))
          {
          scale.Comments[ iInd ].Text = modifyLine;
          scale.Comments[ iInd ].DefineCover();
          if(Changed != null)
            Changed( this, new EventArgs() );
          FillCommentsList();
          }
        else
          {
          MessageBox.Show( "The comment's text cannot be modified to an empty string.",
            "Modify comment", MessageBoxButtons.OK, MessageBoxIcon.Exclamation ); ;
          }
        }
      else
        {
        MessageBox.Show( "Comment to modify is not selected",
          "Modify comment", MessageBoxButtons.OK, MessageBoxIcon.Exclamation ); ;
        }
      }
    // Click_btnModifyComment
    //----------
    private void Click_AddComment( object sender, EventArgs ea )
      {
      // Empty text after trimming the end is rejected before any comment is built.
      string sNew = textNewComment.Text.TrimEnd();
      if(String.IsNullOrEmpty( sNew ))
        {
        MessageBox.Show( "Text of the new comment is not ready",
          "Add comment", MessageBoxButtons.OK, MessageBoxIcon.Exclamation ); ;
        return;
        }

      // Номер направления шкалы
      int indDir = (int)scale.LineDirection;
      // Горизонтальная ориентация - индекс 0

      Rectangle rectLine = scale.LineRect;
      // A direction value of 0 gives horizontal text; any other value gives text turned 90
      // degrees.
      int angle = (indDir == 0 ? 0 : 90);

      // Координаты текста зависят от положения линии шкалы относительно связанной с ней области.
      Point ptAnchor;
      Point ptMid = Auxi_Geometry.Middle( rectLine );
      Rectangle rectAround = scale.RelatedRect, rectFrame = scale.Frame;

      // The new comment is placed just outside the scale's frame, on the side where the line's
      // midpoint lies beyond the related area, 10 pixels out. A midpoint X of 40 with the area
      // starting at 60 gives (Frame.Left - 10, mid Y). A midpoint inside the area is used as it
      // is.
      if(ptMid.X <= rectAround.Left)
        ptAnchor = new Point( rectFrame.Left - 10, ptMid.Y );
      else if(rectAround.Right <= ptMid.X)
        ptAnchor = new Point( rectFrame.Right + 10, ptMid.Y );
      else if(ptMid.Y <= rectAround.Top)
        ptAnchor = new Point( ptMid.X, rectFrame.Top - 10 );
      else if(rectAround.Bottom <= ptMid.Y)
        ptAnchor = new Point( ptMid.X, rectFrame.Bottom + 10 );
      else
        ptAnchor = ptMid;

      // The comment is created on the scale's parent form with the current comment font and
      // colour. It is added to the scale, the parent's movers are renewed, Changed is raised and
      // the list is refilled.
      CommentToRect comm = new CommentToRect( scale.ParentForm, rectLine, ptAnchor,
                  sNew, fontComment, angle, clrComment );
      scale.AddComment( comm );
      MoverRenewAttempt();
      if(Changed != null)
        Changed( this, new EventArgs() );

      FillCommentsList();
      }
    // Click_AddComment
    //----------------
    private void SelectedIndexChanged_listTexts( object sender, EventArgs e )
      {
      ListView lv = sender as ListView;
      if(lv.SelectedIndices.Count > 0)
        {
        // Selecting a comment loads its font, colour and text into the editing controls, so Modify
        // and Add start from that comment's values.
        int iInd = lv.SelectedIndices[ 0 ];
        CommentToRect comm = scale.Comments[ iInd ];

        fontComment = comm.Font;
        clrComment = comm.Color;
        textNewComment.Text = comm.Text;
        this.toolTip1.SetToolTip( btnCommentFont, Auxi_Convert.FontInDetails( fontComment ) );
        this.toolTip1.SetToolTip( btnCommentClr, Auxi_Convert.ClrToStr( clrComment, ColorStr.IN_ROWS ) );
        }
      CommentButtonsView();
      }
    //-----------
    private void ClientSizeChanged_listComments( object sender, EventArgs e )
      {
      // The single column fills the list except for a vertical scroll bar and 4 pixels. A 200
      // pixel list with a 17 pixel bar gives a column of 179.
      listComments.Columns[ 0 ].Width = listComments.Width -
          (System.Windows.Forms.SystemInformation.VerticalScrollBarWidth + 4);
      }
    // listComments_ClientSizeChanged
    //------------
    void Click_logo( object sender, EventArgs e )
      {
      // The about box is given the logo button's centre in screen coordinates.
      Form_AboutLibrary f = new Form_AboutLibrary( this.PointToScreen( Auxi_Geometry.Middle( buttonLogo.Bounds ) ) );
      f.ShowDialog();
      }
    // Click_logo
    #endregion Комментарии

    #region menuOnGroupLines

    //------------
    void Opening_menuOnGroupLines( object sender, System.ComponentModel.CancelEventArgs e )
      {
      ToolStripItemCollection itc = menuOnGroupLines.Items;
      int i;
      // The first six menu items match groupLines elements 2 to 7. Each item is ticked when its
      // element is visible.
      for(i = 0; i < 6; i++)
        {
        ((ToolStripMenuItem)itc[ i ]).Checked = groupLines.Elements[ i + 2 ].Visible;
        }

      // "Show all" is enabled only when some element is hidden. The fix/unfix text follows element
      // 0's Movable state, which stands for the whole group.
      itc[ "miShowAllElements" ].Enabled = groupLines.ElementsInvisibleNumber > 0;
      bool b = groupLines.Elements[ 0 ].Movable;
      itc[ "miFixUnfixElements" ].Text = (b) ? "Fix group's elements" : "Unfix group's elements";
      }
    // Opening_menuOnGroupLines
    //-----------
    void Click_miMainLine( object sender, EventArgs ea )
      {
      SwitchVisibility( 0 );
      }
    // Click_miMainLine
    //------------
    void Click_miInnerTicks( object sender, EventArgs ea )
      {
      SwitchVisibility( 1 );
      }
    // Click_miInnerTicks
    //--------------
    void Click_miEndTicks( object sender, EventArgs ea )
      {
      SwitchVisibility( 2 );
      }
    // Click_miEndTicks
    //------------
    void Click_miTicksLength( object sender, EventArgs ea )
      {
      SwitchVisibility( 3 );
      }
    // Click_miTicksLength
    //-------------
    void Click_miSubticksLength( object sender, EventArgs ea )
      {
      SwitchVisibility( 4 );
      }
    // Click_miSubticksLength
    //-------------
    void Click_miSubintervals( object sender, EventArgs ea )
      {
      SwitchVisibility( 5 );
      }
    // Click_miSubintervals
    //-------------
    void SwitchVisibility( int iPart )
      {
      // iPart counts from the main line box, so group element iPart + 2 is toggled, skipping the
      // two buttons. The group is then updated, and the mover is refilled because the visible set
      // has changed.
      groupLines.Elements[ iPart + 2 ].Visible = !groupLines.Elements[ iPart + 2 ].Visible;
      groupLines.Update();
      this.RenewMover();
      this.Invalidate();
      }
    // Click_miCheckingVisible
    //--------------
    void Click_miShowAllElements( object sender, EventArgs e )
      {
      // This loop covers every element, the two buttons included, not only the six listed in the
      // menu.
      for(int i = 0; i < groupLines.Elements.Count; i++)
        {
        groupLines.Elements[ i ].Visible = true;
        }
      groupLines.Update();
      this.RenewMover();
      this.Invalidate();
      }
    // Click_miShowAllElements
    //------------
    void Click_miFixUnfixElements( object sender, EventArgs e )
      {
      // Element 0's state decides the toggle for the whole group: its elements and their labels
      // are set to the opposite state together.
      bool bFixed = groupLines.Elements[ 0 ].Movable;
      groupLines.ElementsMovable = !bFixed;
      groupLines.CommentsMovable = !bFixed;
      this.RenewMover();
      }
    // Click_miFixUnfixElements
    //--------------
    void Click_miCheckBoxesTextsToOpposite( object sender, EventArgs e )
      {
      // Only the three labelled check boxes have a label side. Each label moves to the opposite
      // side, and the group is then updated and re-registered.
      for(int i = 0; i < groupLines.Elements.Count; i++)
        {
        if(groupLines.Elements[ i ].ElementType == ElementType_ElasticGroup.CommentedControlLTP)
          {
          groupLines.Elements[ i ].CommentedControlLTP.CommentSide =
           Auxi_Common.OppositeSide( groupLines.Elements[ i ].CommentedControlLTP.CommentSide );
          }
        }
      groupLines.Update();
      this.RenewMover();
      this.Invalidate();
      }
    // Click_miCheckBoxesTextsToOpposite
    //------------
    void Click_miGroupLinesDefaultView( object sender, EventArgs e )
      {
      // The group is rebuilt at its current frame's top-left corner, so it keeps its place but
      // gets its default inner layout.
      GroupLinesDefaultView( groupLines.FrameArea.Left, groupLines.FrameArea.Top );
      this.RenewMover();
      this.Invalidate();
      }
    // Click_miGroupLinesDefaultView
    #endregion menuOnGroupLines

    #region Вызовы из реестра
    /// <summary>
    /// Сохранение сведений о размерах и положениях групп в реестре.
    /// </summary>
    void SaveInfoToRegistry()
      {
      // The key path is the executable-based path plus the form's name, under the current user's
      // hive.
      string sRegistry = Auxi_DLL_Internal.PathDefinedByExecutable();
      // Создание ключа
      sRegistry += strAddRegKey;
      RegistryKey regkey = null;
      try
        {
        // One MultiString value holds nine strings: version, client width and height, font name,
        // size in points and style, the format-button flag and its two offsets.
        // RestoreFromRegistry reads them by these same positions.
        regkey = Registry.CurrentUser.CreateSubKey( sRegistry );
        if(regkey != null)
          {
          // значения переменной, определяющей номер версии, достаточно для анализа состояния.
          regkey.SetValue( nameSizes, new String[] {
          this.version.ToString(),
          this.ClientSize.Width.ToString(), this.ClientSize.Height.ToString(),
          fntSelected.Name, fntSelected.SizeInPoints.ToString(), ((int)fntSelected.Style).ToString(),
          bSaveBtnFormatPosition.ToString(), dxBtnShift.ToString(), dyBtnShift.ToString()},
             RegistryValueKind.MultiString );

          // Each group and the sketch write their own layout under a name. RestoreFromRegistry
          // reads back these same names.
          groupNumbers.IntoRegistry( regkey, "GroupNumbers" );
          groupLines.IntoRegistry( regkey, "GroupLines" );
          groupComments.IntoRegistry( regkey, "GroupComments" );
          sketch.IntoRegistry( regkey, "Sk" );
          }
        }
      catch
        {
        }
      finally
        {
        // Any error while saving is swallowed, so closing the form goes on either way. The key is
        // closed in all cases.
        if(regkey != null)
          regkey.Close();
        }
      }
    // SaveInfoToRegistry
    //----------------

    /// <summary>
    /// Восстановление сведений о размерах и положениях групп, хранимых в реестре.
    /// </summary>
    void RestoreFromRegistry()
      {
      string sRegistry = Auxi_DLL_Internal.PathDefinedByExecutable();
      // 1) Доступ к ключу
      sRegistry += strAddRegKey;
      RegistryKey regkey = null;
      try
        {
        // The key is opened read-only. A missing key leaves bRestore false, so OnLoad builds the
        // default view.
        regkey = Registry.CurrentUser.OpenSubKey( sRegistry );

        if(regkey != null)
          {
          String[] sizes = (String[])regkey.GetValue( nameSizes );
          // A record is used only if it has exactly nine entries and its first entry equals
          // versionRegistry. A record that does not match is ignored.
          if(sizes != null && sizes.Length == 9 && Convert.ToInt32( sizes[ 0 ] ) == versionRegistry)
            {
            // The client size is read from entries 1 and 2 and the font from entries 3 to 5, the
            // same positions SaveInfoToRegistry wrote.
            this.ClientSize = Auxi_Convert.ToSize( sizes, 1 );
            fntSelected = Auxi_Convert.ToFont( sizes, 3 );

            bSaveBtnFormatPosition = Convert.ToBoolean( sizes[ 6 ] );
            dxBtnShift = Convert.ToInt32( sizes[ 7 ] );
            dyBtnShift = Convert.ToInt32( sizes[ 8 ] );

            // The groups are rebuilt around the existing controls in the array order set up in the
            // constructor.
            groupNumbers = ElasticGroup.FromRegistry( this, regkey, "GroupNumbers", ctrlsAllInNumbersGroup );
            groupLines = ElasticGroup.FromRegistry( this, regkey, "GroupLines", ctrlsLines );
            groupComments = ElasticGroup.FromRegistry( this, regkey, "GroupComments", ctrlsAllInCommentGroup );
            sketch = ScaleSketch.FromRegistry( regkey, "Sk" );
            // If any of the four objects cannot be restored, bRestore stays false. OnLoad then
            // runs DefaultView, which creates all four objects again.
            if(groupNumbers == null || groupLines == null || groupComments == null || sketch == null)
              return;

            // This is reached only when all four objects were restored. OnLoad then skips
            // DefaultView.
            bRestore = true;
            }
          regkey.Close();
          }
        }
      catch
        {
        }
      finally
        {
        if(regkey != null)
          regkey.Close();
        }
      }
    // RestoreFromRegistry
    #endregion Вызовы из реестра

    #region Designer stuff
    /// <summary>
    /// Освободить все используемые ресурсы.
    /// </summary>
    protected override void Dispose( bool disposing )
      {
      // Only the components container is disposed here. It holds the tooltip and both context
      // menus, and base.Dispose deals with the form's controls.
      if(disposing && (components != null))
        {
        components.Dispose();
        }
      base.Dispose( disposing );
      }

    #region Код, автоматически созданный конструктором форм Windows

    /// <summary>
    /// Требуемый метод для поддержки конструктора — не изменяйте 
    /// содержимое этого метода с помощью редактора кода.
    /// </summary>
    private void InitializeComponent()
      {
      this.components = new System.ComponentModel.Container();
      this.checkAdjustRB = new System.Windows.Forms.CheckBox();
      this.panelOrigin = new System.Windows.Forms.Panel();
      this.radioMinLines = new System.Windows.Forms.RadioButton();
      this.radioStep = new System.Windows.Forms.RadioButton();
      this.textRB = new System.Windows.Forms.TextBox();
      this.textStep = new System.Windows.Forms.TextBox();
      this.checkAdjustLT = new System.Windows.Forms.CheckBox();
      this.textMinLines = new System.Windows.Forms.TextBox();
      this.checkNumRB = new System.Windows.Forms.CheckBox();
      this.textLT = new System.Windows.Forms.TextBox();
      this.checkNumInner = new System.Windows.Forms.CheckBox();
      this.checkNumLT = new System.Windows.Forms.CheckBox();
      this.numericSubIntervals = new System.Windows.Forms.NumericUpDown();
      this.checkEndTicks = new System.Windows.Forms.CheckBox();
      this.checkInnerTicks = new System.Windows.Forms.CheckBox();
      this.checkMainLine = new System.Windows.Forms.CheckBox();
      this.toolTip1 = new System.Windows.Forms.ToolTip( this.components );
      this.btnFlipTicks = new System.Windows.Forms.Button();
      this.btnAdd = new System.Windows.Forms.Button();
      this.btnModify = new System.Windows.Forms.Button();
      this.btnSwapValues = new System.Windows.Forms.Button();
      this.btnDelete = new System.Windows.Forms.Button();
      this.textNewComment = new System.Windows.Forms.TextBox();
      this.listComments = new System.Windows.Forms.ListView();
      this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
      this.btnLineClr = new System.Windows.Forms.Button();
      this.buttonLogo = new System.Windows.Forms.Button();
      this.btnCommentClr = new System.Windows.Forms.Button();
      this.btnNumsClr = new System.Windows.Forms.Button();
      this.btnCommentFont = new System.Windows.Forms.Button();
      this.btnNumsFont = new System.Windows.Forms.Button();
      this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip( this.components );
      this.miFormDefaultView = new System.Windows.Forms.ToolStripMenuItem();
      this.miFont = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOnGroupLines = new System.Windows.Forms.ContextMenuStrip( this.components );
      this.miMainLine = new System.Windows.Forms.ToolStripMenuItem();
      this.miInnerTicks = new System.Windows.Forms.ToolStripMenuItem();
      this.miEndTicks = new System.Windows.Forms.ToolStripMenuItem();
      this.miTicksLength = new System.Windows.Forms.ToolStripMenuItem();
      this.miSubticksLength = new System.Windows.Forms.ToolStripMenuItem();
      this.miSubintervals = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.miShowAllElements = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
      this.miCheckBoxesTextsToOpposite = new System.Windows.Forms.ToolStripMenuItem();
      this.miFixUnfixElements = new System.Windows.Forms.ToolStripMenuItem();
      this.miGroupDefaultView = new System.Windows.Forms.ToolStripMenuItem();
      this.btnSelectFormat = new System.Windows.Forms.Button();
      this.posintSubTicksLen = new MoveGraphLibrary.PositiveIntTextBox();
      this.posintTicksLen = new MoveGraphLibrary.PositiveIntTextBox();
      this.panelOrigin.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericSubIntervals)).BeginInit();
      this.menuOnEmpty.SuspendLayout();
      this.menuOnGroupLines.SuspendLayout();
      this.SuspendLayout();
      // 
      // checkAdjustRB
      // 
      this.checkAdjustRB.AutoSize = true;
      this.checkAdjustRB.Location = new System.Drawing.Point( 82, 226 );
      this.checkAdjustRB.Name = "checkAdjustRB";
      this.checkAdjustRB.Size = new System.Drawing.Size( 18, 17 );
      this.checkAdjustRB.TabIndex = 11;
      this.checkAdjustRB.CheckedChanged += new System.EventHandler( this.CheckChanged_AdjustRB );
      // 
      // panelOrigin
      // 
      this.panelOrigin.Controls.Add( this.radioMinLines );
      this.panelOrigin.Controls.Add( this.radioStep );
      this.panelOrigin.Location = new System.Drawing.Point( 87, 135 );
      this.panelOrigin.Name = "panelOrigin";
      this.panelOrigin.Size = new System.Drawing.Size( 17, 50 );
      this.panelOrigin.TabIndex = 12;
      // 
      // radioMinLines
      // 
      this.radioMinLines.AutoSize = true;
      this.radioMinLines.Location = new System.Drawing.Point( 0, 32 );
      this.radioMinLines.Name = "radioMinLines";
      this.radioMinLines.Size = new System.Drawing.Size( 17, 16 );
      this.radioMinLines.TabIndex = 1;
      this.radioMinLines.TabStop = true;
      this.radioMinLines.UseVisualStyleBackColor = true;
      this.radioMinLines.CheckedChanged += new System.EventHandler( this.CheckedChanged_GridCalcType );
      // 
      // radioStep
      // 
      this.radioStep.AutoSize = true;
      this.radioStep.Location = new System.Drawing.Point( 0, 2 );
      this.radioStep.Name = "radioStep";
      this.radioStep.Size = new System.Drawing.Size( 17, 16 );
      this.radioStep.TabIndex = 0;
      this.radioStep.TabStop = true;
      this.radioStep.UseVisualStyleBackColor = true;
      this.radioStep.CheckedChanged += new System.EventHandler( this.CheckedChanged_GridCalcType );
      // 
      // textRB
      // 
      this.textRB.Location = new System.Drawing.Point( 160, 197 );
      this.textRB.MaxLength = 20;
      this.textRB.Name = "textRB";
      this.textRB.Size = new System.Drawing.Size( 90, 22 );
      this.textRB.TabIndex = 8;
      this.textRB.Text = "textRB";
      this.textRB.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.KeyPress_textRB );
      // 
      // textStep
      // 
      this.textStep.Location = new System.Drawing.Point( 160, 135 );
      this.textStep.MaxLength = 20;
      this.textStep.Name = "textStep";
      this.textStep.Size = new System.Drawing.Size( 90, 22 );
      this.textStep.TabIndex = 4;
      this.textStep.Text = "textStep";
      this.textStep.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.KeyPress_Step );
      // 
      // checkAdjustLT
      // 
      this.checkAdjustLT.AutoSize = true;
      this.checkAdjustLT.Location = new System.Drawing.Point( 87, 81 );
      this.checkAdjustLT.Name = "checkAdjustLT";
      this.checkAdjustLT.Size = new System.Drawing.Size( 18, 17 );
      this.checkAdjustLT.TabIndex = 10;
      this.checkAdjustLT.CheckedChanged += new System.EventHandler( this.CheckChanged_AdjustLT );
      // 
      // textMinLines
      // 
      this.textMinLines.Location = new System.Drawing.Point( 160, 163 );
      this.textMinLines.MaxLength = 6;
      this.textMinLines.Name = "textMinLines";
      this.textMinLines.Size = new System.Drawing.Size( 47, 22 );
      this.textMinLines.TabIndex = 6;
      this.textMinLines.Text = "textMinLines";
      this.textMinLines.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.KeyPress_MinLines );
      // 
      // checkNumRB
      // 
      this.checkNumRB.AutoSize = true;
      this.checkNumRB.Location = new System.Drawing.Point( 54, 197 );
      this.checkNumRB.Name = "checkNumRB";
      this.checkNumRB.Size = new System.Drawing.Size( 18, 17 );
      this.checkNumRB.TabIndex = 2;
      this.checkNumRB.MouseClick += new System.Windows.Forms.MouseEventHandler( this.MouseClick_checkNumRB );
      // 
      // textLT
      // 
      this.textLT.Location = new System.Drawing.Point( 160, 53 );
      this.textLT.MaxLength = 20;
      this.textLT.Name = "textLT";
      this.textLT.Size = new System.Drawing.Size( 90, 22 );
      this.textLT.TabIndex = 1;
      this.textLT.Text = "textLT";
      this.textLT.KeyPress += new System.Windows.Forms.KeyPressEventHandler( this.KeyPress_textLT );
      // 
      // checkNumInner
      // 
      this.checkNumInner.AutoSize = true;
      this.checkNumInner.Location = new System.Drawing.Point( 54, 113 );
      this.checkNumInner.Name = "checkNumInner";
      this.checkNumInner.Size = new System.Drawing.Size( 18, 17 );
      this.checkNumInner.TabIndex = 1;
      this.checkNumInner.MouseClick += new System.Windows.Forms.MouseEventHandler( this.MouseClick_checkNumInner );
      // 
      // checkNumLT
      // 
      this.checkNumLT.AutoSize = true;
      this.checkNumLT.Location = new System.Drawing.Point( 54, 57 );
      this.checkNumLT.Name = "checkNumLT";
      this.checkNumLT.Size = new System.Drawing.Size( 18, 17 );
      this.checkNumLT.TabIndex = 0;
      this.checkNumLT.MouseClick += new System.Windows.Forms.MouseEventHandler( this.MouseClick_checkNumLT );
      // 
      // numericSubIntervals
      // 
      this.numericSubIntervals.Location = new System.Drawing.Point( 344, 182 );
      this.numericSubIntervals.Maximum = new decimal( new int[] {
            10,
            0,
            0,
            0} );
      this.numericSubIntervals.MaximumSize = new System.Drawing.Size( 70, 0 );
      this.numericSubIntervals.Minimum = new decimal( new int[] {
            1,
            0,
            0,
            0} );
      this.numericSubIntervals.MinimumSize = new System.Drawing.Size( 40, 0 );
      this.numericSubIntervals.Name = "numericSubIntervals";
      this.numericSubIntervals.Size = new System.Drawing.Size( 46, 22 );
      this.numericSubIntervals.TabIndex = 40;
      this.numericSubIntervals.Value = new decimal( new int[] {
            1,
            0,
            0,
            0} );
      this.numericSubIntervals.ValueChanged += new System.EventHandler( this.ValueChanged_numericSubIntervals );
      // 
      // checkEndTicks
      // 
      this.checkEndTicks.AutoSize = true;
      this.checkEndTicks.Location = new System.Drawing.Point( 344, 103 );
      this.checkEndTicks.Name = "checkEndTicks";
      this.checkEndTicks.Size = new System.Drawing.Size( 18, 17 );
      this.checkEndTicks.TabIndex = 22;
      this.checkEndTicks.MouseClick += new System.Windows.Forms.MouseEventHandler( this.MouseClick_checkEndTicks );
      // 
      // checkInnerTicks
      // 
      this.checkInnerTicks.AutoSize = true;
      this.checkInnerTicks.Location = new System.Drawing.Point( 344, 80 );
      this.checkInnerTicks.Name = "checkInnerTicks";
      this.checkInnerTicks.Size = new System.Drawing.Size( 18, 17 );
      this.checkInnerTicks.TabIndex = 21;
      this.checkInnerTicks.MouseClick += new System.Windows.Forms.MouseEventHandler( this.MouseClick_checkInnerTicks );
      // 
      // checkMainLine
      // 
      this.checkMainLine.AutoSize = true;
      this.checkMainLine.Location = new System.Drawing.Point( 344, 57 );
      this.checkMainLine.Name = "checkMainLine";
      this.checkMainLine.Size = new System.Drawing.Size( 18, 17 );
      this.checkMainLine.TabIndex = 20;
      this.checkMainLine.MouseClick += new System.Windows.Forms.MouseEventHandler( this.MouseClick_checkMainLine );
      // 
      // btnFlipTicks
      // 
      this.btnFlipTicks.Image = global::MoveGraphLibrary.Properties.Resources.FlipHorTicks;
      this.btnFlipTicks.Location = new System.Drawing.Point( 475, 91 );
      this.btnFlipTicks.Name = "btnFlipTicks";
      this.btnFlipTicks.Size = new System.Drawing.Size( 28, 28 );
      this.btnFlipTicks.TabIndex = 41;
      this.toolTip1.SetToolTip( this.btnFlipTicks, "Flip ticks" );
      this.btnFlipTicks.UseVisualStyleBackColor = true;
      this.btnFlipTicks.Click += new System.EventHandler( this.Click_FlipTicks );
      // 
      // btnAdd
      // 
      this.btnAdd.Image = global::MoveGraphLibrary.Properties.Resources.Plus;
      this.btnAdd.Location = new System.Drawing.Point( 243, 463 );
      this.btnAdd.Name = "btnAdd";
      this.btnAdd.Size = new System.Drawing.Size( 28, 28 );
      this.btnAdd.TabIndex = 4;
      this.toolTip1.SetToolTip( this.btnAdd, "Add new comment" );
      this.btnAdd.UseVisualStyleBackColor = true;
      this.btnAdd.Click += new System.EventHandler( this.Click_AddComment );
      // 
      // btnModify
      // 
      this.btnModify.Image = global::MoveGraphLibrary.Properties.Resources.Change;
      this.btnModify.Location = new System.Drawing.Point( 243, 429 );
      this.btnModify.Name = "btnModify";
      this.btnModify.Size = new System.Drawing.Size( 28, 28 );
      this.btnModify.TabIndex = 3;
      this.toolTip1.SetToolTip( this.btnModify, "Modify selected comment" );
      this.btnModify.UseVisualStyleBackColor = true;
      this.btnModify.Click += new System.EventHandler( this.Click_btnModifyComment );
      // 
      // btnSwapValues
      // 
      this.btnSwapValues.Image = global::MoveGraphLibrary.Properties.Resources.FlipHorScale;
      this.btnSwapValues.Location = new System.Drawing.Point( 53, 255 );
      this.btnSwapValues.Name = "btnSwapValues";
      this.btnSwapValues.Size = new System.Drawing.Size( 28, 28 );
      this.btnSwapValues.TabIndex = 32;
      this.toolTip1.SetToolTip( this.btnSwapValues, "Swap end values" );
      this.btnSwapValues.UseVisualStyleBackColor = true;
      this.btnSwapValues.Click += new System.EventHandler( this.Click_btnSwapValues );
      // 
      // btnDelete
      // 
      this.btnDelete.Image = global::MoveGraphLibrary.Properties.Resources.DELETE;
      this.btnDelete.Location = new System.Drawing.Point( 243, 339 );
      this.btnDelete.Name = "btnDelete";
      this.btnDelete.Size = new System.Drawing.Size( 28, 28 );
      this.btnDelete.TabIndex = 0;
      this.toolTip1.SetToolTip( this.btnDelete, "Delete selected comment" );
      this.btnDelete.UseVisualStyleBackColor = true;
      this.btnDelete.Click += new System.EventHandler( this.Click_btnDeleteComment );
      // 
      // textNewComment
      // 
      this.textNewComment.Location = new System.Drawing.Point( 37, 429 );
      this.textNewComment.MaximumSize = new System.Drawing.Size( 700, 700 );
      this.textNewComment.MinimumSize = new System.Drawing.Size( 70, 30 );
      this.textNewComment.Multiline = true;
      this.textNewComment.Name = "textNewComment";
      this.textNewComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.textNewComment.Size = new System.Drawing.Size( 200, 62 );
      this.textNewComment.TabIndex = 5;
      // 
      // listComments
      // 
      this.listComments.CheckBoxes = true;
      this.listComments.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1} );
      this.listComments.FullRowSelect = true;
      this.listComments.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
      this.listComments.HideSelection = false;
      this.listComments.Location = new System.Drawing.Point( 37, 339 );
      this.listComments.MaximumSize = new System.Drawing.Size( 700, 700 );
      this.listComments.MinimumSize = new System.Drawing.Size( 70, 40 );
      this.listComments.MultiSelect = false;
      this.listComments.Name = "listComments";
      this.listComments.Size = new System.Drawing.Size( 200, 84 );
      this.listComments.TabIndex = 2;
      this.listComments.UseCompatibleStateImageBehavior = false;
      this.listComments.View = System.Windows.Forms.View.Details;
      this.listComments.ClientSizeChanged += new System.EventHandler( this.ClientSizeChanged_listComments );
      this.listComments.SelectedIndexChanged += new System.EventHandler( this.SelectedIndexChanged_listTexts );
      this.listComments.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler( this.ItemCheck_listTexts );
      // 
      // columnHeader1
      // 
      this.columnHeader1.Text = "Text";
      this.columnHeader1.Width = 175;
      // 
      // btnLineClr
      // 
      this.btnLineClr.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
      this.btnLineClr.Location = new System.Drawing.Point( 475, 57 );
      this.btnLineClr.Name = "btnLineClr";
      this.btnLineClr.Size = new System.Drawing.Size( 28, 28 );
      this.btnLineClr.TabIndex = 19;
      this.btnLineClr.Click += new System.EventHandler( this.Click_LineClr );
      // 
      // buttonLogo
      // 
      this.buttonLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.buttonLogo.Image = global::MoveGraphLibrary.Properties.Resources.Logo;
      this.buttonLogo.Location = new System.Drawing.Point( 0, 568 );
      this.buttonLogo.Name = "buttonLogo";
      this.buttonLogo.Size = new System.Drawing.Size( 22, 22 );
      this.buttonLogo.TabIndex = 52;
      this.buttonLogo.UseVisualStyleBackColor = true;
      this.buttonLogo.Click += new System.EventHandler( this.Click_logo );
      // 
      // btnCommentClr
      // 
      this.btnCommentClr.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
      this.btnCommentClr.Location = new System.Drawing.Point( 243, 367 );
      this.btnCommentClr.Name = "btnCommentClr";
      this.btnCommentClr.Size = new System.Drawing.Size( 28, 28 );
      this.btnCommentClr.TabIndex = 33;
      this.btnCommentClr.Click += new System.EventHandler( this.Click_btnCommentClr );
      // 
      // btnNumsClr
      // 
      this.btnNumsClr.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
      this.btnNumsClr.Location = new System.Drawing.Point( 82, 255 );
      this.btnNumsClr.Name = "btnNumsClr";
      this.btnNumsClr.Size = new System.Drawing.Size( 28, 28 );
      this.btnNumsClr.TabIndex = 37;
      this.btnNumsClr.Click += new System.EventHandler( this.Click_btnNumsClr );
      // 
      // btnCommentFont
      // 
      this.btnCommentFont.Image = global::MoveGraphLibrary.Properties.Resources.Font;
      this.btnCommentFont.Location = new System.Drawing.Point( 243, 395 );
      this.btnCommentFont.Name = "btnCommentFont";
      this.btnCommentFont.Size = new System.Drawing.Size( 28, 28 );
      this.btnCommentFont.TabIndex = 32;
      this.btnCommentFont.Click += new System.EventHandler( this.Click_btnCommentFont );
      // 
      // btnNumsFont
      // 
      this.btnNumsFont.Image = global::MoveGraphLibrary.Properties.Resources.Font;
      this.btnNumsFont.Location = new System.Drawing.Point( 111, 255 );
      this.btnNumsFont.Name = "btnNumsFont";
      this.btnNumsFont.Size = new System.Drawing.Size( 28, 28 );
      this.btnNumsFont.TabIndex = 36;
      this.btnNumsFont.Click += new System.EventHandler( this.Click_btnNumsFont );
      // 
      // menuOnEmpty
      // 
      this.menuOnEmpty.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.miFormDefaultView,
            this.miFont} );
      this.menuOnEmpty.Name = "contextMenuOnEmpty";
      this.menuOnEmpty.ShowImageMargin = false;
      this.menuOnEmpty.Size = new System.Drawing.Size( 193, 48 );
      // 
      // miFormDefaultView
      // 
      this.miFormDefaultView.Name = "miFormDefaultView";
      this.miFormDefaultView.Size = new System.Drawing.Size( 192, 22 );
      this.miFormDefaultView.Text = "Form\'s default view";
      this.miFormDefaultView.Click += new System.EventHandler( this.Click_miFormDefaultView );
      // 
      // miFont
      // 
      this.miFont.Name = "miFont";
      this.miFont.Size = new System.Drawing.Size( 192, 22 );
      this.miFont.Text = "Font...";
      this.miFont.Click += new System.EventHandler( this.Click_miFont );
      // 
      // menuOnGroupLines
      // 
      this.menuOnGroupLines.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.miMainLine,
            this.miInnerTicks,
            this.miEndTicks,
            this.miTicksLength,
            this.miSubticksLength,
            this.miSubintervals,
            this.toolStripSeparator1,
            this.miShowAllElements,
            this.toolStripSeparator6,
            this.miCheckBoxesTextsToOpposite,
            this.miFixUnfixElements,
            this.miGroupDefaultView} );
      this.menuOnGroupLines.Name = "menuOnGroupLines";
      this.menuOnGroupLines.Size = new System.Drawing.Size( 326, 236 );
      this.menuOnGroupLines.Opening += new System.ComponentModel.CancelEventHandler( this.Opening_menuOnGroupLines );
      // 
      // miMainLine
      // 
      this.miMainLine.Name = "miMainLine";
      this.miMainLine.Size = new System.Drawing.Size( 325, 22 );
      this.miMainLine.Text = "Element in group - Main line";
      this.miMainLine.Click += new System.EventHandler( this.Click_miMainLine );
      // 
      // miInnerTicks
      // 
      this.miInnerTicks.Name = "miInnerTicks";
      this.miInnerTicks.Size = new System.Drawing.Size( 325, 22 );
      this.miInnerTicks.Text = "Element in group - Inner ticks";
      this.miInnerTicks.Click += new System.EventHandler( this.Click_miInnerTicks );
      // 
      // miEndTicks
      // 
      this.miEndTicks.Name = "miEndTicks";
      this.miEndTicks.Size = new System.Drawing.Size( 325, 22 );
      this.miEndTicks.Text = "Element in group - End ticks";
      this.miEndTicks.Click += new System.EventHandler( this.Click_miEndTicks );
      // 
      // miTicksLength
      // 
      this.miTicksLength.Name = "miTicksLength";
      this.miTicksLength.Size = new System.Drawing.Size( 325, 22 );
      this.miTicksLength.Text = "Element in group - Ticks\' length";
      this.miTicksLength.Click += new System.EventHandler( this.Click_miTicksLength );
      // 
      // miSubticksLength
      // 
      this.miSubticksLength.Name = "miSubticksLength";
      this.miSubticksLength.Size = new System.Drawing.Size( 325, 22 );
      this.miSubticksLength.Text = "Element in group - Subticks\' length";
      this.miSubticksLength.Click += new System.EventHandler( this.Click_miSubticksLength );
      // 
      // miSubintervals
      // 
      this.miSubintervals.Name = "miSubintervals";
      this.miSubintervals.Size = new System.Drawing.Size( 325, 22 );
      this.miSubintervals.Text = "Element in group - Subintervals";
      this.miSubintervals.Click += new System.EventHandler( this.Click_miSubintervals );
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size( 322, 6 );
      // 
      // miShowAllElements
      // 
      this.miShowAllElements.Name = "miShowAllElements";
      this.miShowAllElements.Size = new System.Drawing.Size( 325, 22 );
      this.miShowAllElements.Text = "Show all inner elements";
      this.miShowAllElements.Click += new System.EventHandler( this.Click_miShowAllElements );
      // 
      // toolStripSeparator6
      // 
      this.toolStripSeparator6.Name = "toolStripSeparator6";
      this.toolStripSeparator6.Size = new System.Drawing.Size( 322, 6 );
      // 
      // miCheckBoxesTextsToOpposite
      // 
      this.miCheckBoxesTextsToOpposite.Name = "miCheckBoxesTextsToOpposite";
      this.miCheckBoxesTextsToOpposite.Size = new System.Drawing.Size( 325, 22 );
      this.miCheckBoxesTextsToOpposite.Text = "CheckBoxes - texts to opposite side";
      this.miCheckBoxesTextsToOpposite.Click += new System.EventHandler( this.Click_miCheckBoxesTextsToOpposite );
      // 
      // miFixUnfixElements
      // 
      this.miFixUnfixElements.Name = "miFixUnfixElements";
      this.miFixUnfixElements.Size = new System.Drawing.Size( 325, 22 );
      this.miFixUnfixElements.Text = "Fix/unfix elements";
      this.miFixUnfixElements.Click += new System.EventHandler( this.Click_miFixUnfixElements );
      // 
      // miGroupDefaultView
      // 
      this.miGroupDefaultView.Name = "miGroupDefaultView";
      this.miGroupDefaultView.Size = new System.Drawing.Size( 325, 22 );
      this.miGroupDefaultView.Text = "Group\'s default view";
      this.miGroupDefaultView.Click += new System.EventHandler( this.Click_miGroupLinesDefaultView );
      // 
      // btnSelectFormat
      // 
      this.btnSelectFormat.Location = new System.Drawing.Point( 140, 255 );
      this.btnSelectFormat.MaximumSize = new System.Drawing.Size( 200, 200 );
      this.btnSelectFormat.MinimumSize = new System.Drawing.Size( 20, 20 );
      this.btnSelectFormat.Name = "btnSelectFormat";
      this.btnSelectFormat.Size = new System.Drawing.Size( 90, 28 );
      this.btnSelectFormat.TabIndex = 56;
      this.btnSelectFormat.Text = "Format";
      this.btnSelectFormat.UseVisualStyleBackColor = true;
      this.btnSelectFormat.Click += new System.EventHandler( this.Click_btnSelectFormat );
      // 
      // posintSubTicksLen
      // 
      this.posintSubTicksLen.Location = new System.Drawing.Point( 344, 154 );
      this.posintSubTicksLen.MaximumSize = new System.Drawing.Size( 70, 50 );
      this.posintSubTicksLen.MinimumSize = new System.Drawing.Size( 30, 20 );
      this.posintSubTicksLen.Name = "posintSubTicksLen";
      this.posintSubTicksLen.ShortcutsEnabled = false;
      this.posintSubTicksLen.Size = new System.Drawing.Size( 46, 22 );
      this.posintSubTicksLen.TabIndex = 39;
      this.posintSubTicksLen.TextChanged += new System.EventHandler( this.TextChanged_numercSubTicksLen );
      // 
      // posintTicksLen
      // 
      this.posintTicksLen.Location = new System.Drawing.Point( 344, 126 );
      this.posintTicksLen.MaximumSize = new System.Drawing.Size( 70, 50 );
      this.posintTicksLen.MinimumSize = new System.Drawing.Size( 30, 20 );
      this.posintTicksLen.Name = "posintTicksLen";
      this.posintTicksLen.ShortcutsEnabled = false;
      this.posintTicksLen.Size = new System.Drawing.Size( 46, 22 );
      this.posintTicksLen.TabIndex = 38;
      this.posintTicksLen.TextChanged += new System.EventHandler( this.TextChanged_numericTicksLen );
      // 
      // Form_VerScaleParams
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF( 8F, 16F );
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size( 708, 590 );
      this.Controls.Add( this.btnSelectFormat );
      this.Controls.Add( this.checkMainLine );
      this.Controls.Add( this.buttonLogo );
      this.Controls.Add( this.checkInnerTicks );
      this.Controls.Add( this.btnFlipTicks );
      this.Controls.Add( this.numericSubIntervals );
      this.Controls.Add( this.btnCommentClr );
      this.Controls.Add( this.checkEndTicks );
      this.Controls.Add( this.btnNumsClr );
      this.Controls.Add( this.btnLineClr );
      this.Controls.Add( this.posintSubTicksLen );
      this.Controls.Add( this.btnCommentFont );
      this.Controls.Add( this.posintTicksLen );
      this.Controls.Add( this.textNewComment );
      this.Controls.Add( this.btnNumsFont );
      this.Controls.Add( this.btnAdd );
      this.Controls.Add( this.listComments );
      this.Controls.Add( this.btnModify );
      this.Controls.Add( this.btnSwapValues );
      this.Controls.Add( this.btnDelete );
      this.Controls.Add( this.checkAdjustRB );
      this.Controls.Add( this.panelOrigin );
      this.Controls.Add( this.checkAdjustLT );
      this.Controls.Add( this.textStep );
      this.Controls.Add( this.textRB );
      this.Controls.Add( this.checkNumLT );
      this.Controls.Add( this.checkNumInner );
      this.Controls.Add( this.textMinLines );
      this.Controls.Add( this.checkNumRB );
      this.Controls.Add( this.textLT );
      this.DoubleBuffered = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = Form_VerScaleParams.strAddRegKey;
      this.ShowIcon = false;
      this.Text = Form_VerScaleParams.strAddRegKey;
      this.Load += new System.EventHandler( this.OnLoad );
      this.MouseUp += new System.Windows.Forms.MouseEventHandler( this.OnMouseUp );
      this.Paint += new System.Windows.Forms.PaintEventHandler( this.OnPaint );
      this.ContextMenuStripChanged += new System.EventHandler( this.OnContextMenuChanged );
      this.MouseDown += new System.Windows.Forms.MouseEventHandler( this.OnMouseDown );
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.OnFormClosing );
      this.MouseMove += new System.Windows.Forms.MouseEventHandler( this.OnMouseMove );
      this.panelOrigin.ResumeLayout( false );
      this.panelOrigin.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.numericSubIntervals)).EndInit();
      this.menuOnEmpty.ResumeLayout( false );
      this.menuOnGroupLines.ResumeLayout( false );
      this.ResumeLayout( false );
      this.PerformLayout();

      }

    #endregion
  #endregion Designer stuff
  }
}
