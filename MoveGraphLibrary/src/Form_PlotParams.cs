/*
 * Lets the user edit a Plot's look: its line samples and color map, comment texts, the visibility
 * and selection of scales, border styles, grid styles and colors, and the transparency and back
 * color of the underlayer. The layout is a set of movable, resizable graphical objects held in a
 * Mover. Mouse events pass through mover.Catch, Move and Release, and on release the handler picks
 * its action by the caught object's type and ID and writes the change into the plot. Each edit of
 * the plot raises Changed so the owner can redraw, and edits to comments or scales also call the
 * owner's RenewParentMover delegate. OnLoad first rebuilds the layout from the registry or,
 * failing that, from DefaultView, then fills the lists and registers all objects in the mover.
 * OnFormClosing writes the layout back to the registry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MoveGraphLibrary
{
    /// <summary>
    /// <para>Окно с параметрами графика для его модификации.</para>
    /// </summary>
    public class Form_PlotParams: Form
    {
        // Парамертры окна, задаваемые в реестре (HKEY_CURRENT_USER):
        private int version = 608;

        /// <summary>
        /// One MarkedLine_VerSample for each line of plot.Lines, rebuilt by CreateLineSamples. The
        /// position of a sample in this list equals the index of its line in the plot, and both the
        /// reordering code in OnMouseUp and Click_miDeleteSample depend on that.
        /// </summary>
        private List<MarkedLine_VerSample> lineSamples = new List<MarkedLine_VerSample>();
        /// <summary>
        /// Appended to the path from Auxi_DLL_Internal.PathDefinedByExecutable to form the
        /// HKEY_CURRENT_USER subkey. SaveInfoToRegistry and RestoreFromRegistry both use it, so
        /// they read and write the same key.
        /// </summary>
        private const string strAddRegKey = "Form_PlotParams";
        /// <summary>
        /// Name of the multi-string value that holds, in this order, the version, the font name,
        /// size and style, the client width and height, and the left/top pairs of four color
        /// buttons. That makes 14 strings, and RestoreFromRegistry accepts only that length.
        /// </summary>
        private const string nameSizes = "Sizes";

        private IContainer components;
        /// <summary>
        /// Holds every object the user can drag or resize. RenewMover clears it and fills it again
        /// whenever the objects are replaced, for example after samples are rebuilt or the default
        /// view is restored.
        /// </summary>
        private Mover mover;
        private Button buttonLogo;
        /// <summary>
        /// Backing delegate of the Changed event. Every place that raises it first checks it for
        /// null.
        /// </summary>
        private EventHandler changed;
        /// <summary>
        /// Screen point given by the caller. OnLoad passes it to Auxi_Common.FormPosition to place
        /// the form.
        /// </summary>
        private Point ptInit;
        /// <summary>
        /// Set in OnMouseDown. OnMouseUp measures the distance from it to the release point, and a
        /// distance of 3 pixels or less counts as a click rather than a drag.
        /// </summary>
        private Point ptMouse_Down;
        /// <summary>
        /// Release point of the last mouse-up. OnContextMenuChanged converts it to screen
        /// coordinates to place the context menu.
        /// </summary>
        private Point ptMouse_Up;
        private Plot plot;
        /// <summary>
        /// Owner callback invoked by MoverRenewAttempt after comments or scales change. If it is
        /// null, ViewByMoverStatus disables the whole comment group.
        /// </summary>
        private Delegate_NoParams RenewParentMover;
        /// <summary>
        /// Index of the line sample under the last right click, or -1 when the click was on the
        /// empty part of the samples area. Opening_menuOnLines disables Delete for -1, and
        /// Click_miDeleteSample passes this index to plot.RemoveLine.
        /// </summary>
        private int iTouchedSample = -1;
        private Button btnCommentClr;
        private Button btnHorGridClr;
        private Button btnCommentFont;
        private TextBox textNewComment;
        private Button btnBorderClr;
        private Button btnAdd;
        private Button btnModify;
        private ListView listComments;
        private ColumnHeader columnHeader1;
        private Button btnDelete;
        private Button btnVerGridClr;
        private Button btnBackClr;
        /// <summary>
        /// ctrlsComments and ctrlsNewComment become the two DominantControl elements of
        /// groupComments in DefaultView. ctrlsAllInCommentGroup is the flat list of all seven
        /// controls that ElasticGroup.FromRegistry needs to rebind a saved group.
        /// </summary>
        private Control[] ctrlsComments;
        private Control[] ctrlsNewComment;
        private Control[] ctrlsAllInCommentGroup;
        /// <summary>
        /// Thickness in pixels of each of the four strips drawn in the border sketch.
        /// </summary>
        private const int dwStrip = 8;
        /// <summary>
        /// The four border strips of the sketch, in the order left, top, right, bottom, which
        /// matches the indices of plot.Underlayer.ShowBorders. Draw_Sketch replaces them on every
        /// paint, and OnMouseUp hit-tests clicks against the rectangles from the last paint.
        /// </summary>
        private Rectangle[] rcBorder = new Rectangle[4];
        private ListView listScales;
        private ColumnHeader columnHeader4;
        private ColumnHeader columnHeader2;
        private ColumnHeader columnHeader3;
        /// <summary>
        /// Wraps listScales so the mover can drag and resize the list on its own, outside any
        /// group.
        /// </summary>
        private SolitaryControl scScales;
        /// <summary>
        /// Shown over the line samples or their area: add, modify, delete. menuOnEmpty, shown on a
        /// click over empty space, offers the default layout and the form font.
        /// </summary>
        private ContextMenuStrip menuOnLines;
        private ToolStripMenuItem miAddSample;
        private ToolStripMenuItem miModifySamples;
        private ToolStripMenuItem miDeleteSample;
        private ContextMenuStrip menuOnEmpty;
        private ToolStripMenuItem miFormDefaultView;
        private ToolStripMenuItem miFont;
        //--------------------------------------------------------------------------------------------------
        // Для перемещения и деформации:
        private double coefBtnX;
        /// <summary>
        /// This field and coefBtnX hold the position of a color button relative to a rectangle
        /// being resized. coef_X2 and coef_Y2 hold the same for rrSketch relative to
        /// rrBorderStyles. OnMouseDown captures them, and OnMouseMove turns them back into
        /// positions so the companions follow the resize.
        /// </summary>
        private double coefBtnY;
        private double coef_X2;
        private double coef_Y2;
        private ToolTip toolTip1;
        //--------------------------------------------------------------------------------------------------
        // Объекты для перемещения и деформации:
        private ArbitraryGroup groupLines;          // Группа объектов: Образцы цветов линий и Карта цветов. 
        /// <summary>
        /// Its Rectangle is copied into the Area of every sample whenever it moves or is resized,
        /// so the samples stay inside it.
        /// </summary>
        private ResizableRectangle rrLineSamples;   // Область образцов линий.
        private ResizableRectangle rrMap;           // Область цветовой карты.
        private ElasticGroup groupComments;         // Группа объектов: Заголовки и объекты для их настройки.
        /// <summary>
        /// Besides the two rectangles, btnBorderClr belongs to this group through its bounds, move
        /// and mover delegates.
        /// </summary>
        private ArbitraryGroup groupBorders;        // Группа объектов: Области образцов рамок и выбираемый образец.
        private ResizableRectangle rrBorderStyles;  // Область образцов рамок.
        private ResizableRectangle rrSketch;        // Область выбираемого образца рамок.
        /// <summary>
        /// Also carries btnVerGridClr and btnHorGridClr through its delegates.
        /// </summary>
        private ArbitraryGroup groupGrids;          // Группа: Области образцов вертикальной и горизонтальной линий сетки.
        private ResizableRectangle rrVerGrid;       // Область образцов вертикальный линий сетки.
        private ResizableRectangle rrHorGrid;       // Область образцов горизонтальный линий сетки.
        /// <summary>
        /// Also carries btnBackClr. Its title in DefaultView is "Main area".
        /// </summary>
        private ArbitraryGroup groupArea;           // Группа объектов главной левой области окна: Ползунок "Прозрачность" и кнопка "Цвет фона".
        private Trackbar trackbarTransparency;      // Ползунок "Прозрачность".
        //------------------------------------------------------------------------------------------
        // Для вывода на экран --------------------------------------------------------------------

        private SolidBrush brushOnBorderSketch;
        /// <summary>
        /// This pen and brushOnBorderSketch are created in the constructor from one color, which
        /// Auxi_Colours.IntermediateClr computes with coefficient 0.8 from the form's BackColor and
        /// ControlPaint.Dark of it. Draw_Sketch fills the shown borders with the brush and outlines
        /// all four with the pen.
        /// </summary>
        private Pen penOnBorderSketch;
        //--------------------------------------------------------------------------------------------------
        // Параметры вывода заголовков и маркеров:
        private Font fontComment;
        /// <summary>
        /// fontComment and clrComment start as the form's font and ForeColor. Once a comment is
        /// selected, they hold that comment's font and color. A new comment added with btnAdd takes
        /// whatever values they hold then.
        /// </summary>
        private Color clrComment;
        //------------------------------------------------------------------------------------------------
        // Параметры, влияющие на вывод сетки:
        private bool bDrawUnderlayer;
        /// <summary>
        /// bDrawUnderlayer is set once in OnLoad from the underlayer transparency. The brush is
        /// created there only when the flag is true, and each Draw_* method checks the flag before
        /// filling with it.
        /// </summary>
        private SolidBrush brushUnderlayer;
        //------------------------------------------------------------------------------------------
        // Для RestoreFromRegistry:
        private int nTypeColumnWidth;
        /// <summary>
        /// These sizes and the column widths are taken in the constructor from the designer layout,
        /// before the registry can change anything. Click_miRestoreFormDefaultView puts them back.
        /// </summary>
        private Size size_default_listComments;
        private Size size_default_textNewComment;
        private Size size_default_listScales;
        /// <summary>
        /// Designer widths of the three listScales columns. Index 1 is then replaced by
        /// nTypeColumnWidth.
        /// </summary>
        private int[] width_default_Cols = new int[3];
        //------------------------------------------------------------------------------------------
        // Управленческие параметры:
        private bool bSourceDeclared;
        /// <summary>
        /// bSourceDeclared lets CreateLineSamples work, and OnLoad sets it only after the
        /// underlayer settings are known. bAfterInit is set at the very end of OnLoad. Until then
        /// both ItemCheck handlers ignore the check events raised while the lists are first filled.
        /// </summary>
        private bool bAfterInit;
        /// <summary>
        /// True only when RestoreFromRegistry rebuilt every graphical object. Otherwise OnLoad
        /// falls back to DefaultView.
        /// </summary>
        private bool bRestore;
        //------------------------------------------------------------------------------------------
        /// <summary>
        /// <para>Конструктор формы.</para>
        /// </summary>
        /// <param name="plotSrc">Исходный график.</param>
        /// <param name="strTitle">Заголовок формы.</param>
        /// <param name="moverRenew">Делегат, реализующий функцию для обновления групп объектов объекта-владельца Mover.</param>
        /// <param name="ptScreen">Экранная точка позиционирования формы.</param>
        public Form_PlotParams(Plot plotSrc, string strTitle, Delegate_NoParams moverRenew, Point ptScreen)
        {
            // Must run first, because the control arrays and the default sizes below read the
            // controls it creates.
            InitializeComponent();
            // The mover works on this form. Clipping.Safe is set before any object is added.
            mover = new Mover(this);
            mover.Clipping = Clipping.Safe;
            plot = plotSrc;
            Text = strTitle;
            RenewParentMover = moverRenew;
            ptInit = ptScreen;
            //--------------------------------------------------------------------------------
            // Сохраняем формат списка образцов графиков и таблицы настроек заголовка: 
            ctrlsComments = new Control[] { listComments, btnDelete,
                                            btnCommentClr, btnCommentFont};

            // The editing box and its Modify and Add buttons, which form the second
            // DominantControl of groupComments.
            ctrlsNewComment = new Control[] { textNewComment, btnModify, btnAdd };

            ctrlsAllInCommentGroup = new Control[] { listComments, btnDelete,
                                                     btnCommentClr, btnCommentFont,
                                                     textNewComment, btnModify, btnAdd };
            //---------------------------------------------------------------------------------
            size_default_listComments = new Size(listComments.Width, listComments.Height);
            // Together with the line above and the next one, this records the designer sizes of
            // the three resizable lists, for the restore-default-view command.
            size_default_textNewComment = new Size(textNewComment.Width, textNewComment.Height);
            size_default_listScales = new Size(listScales.Width, listScales.Height);
            // Copies the three designer column widths of listScales into width_default_Cols.
            for (int j = 0; j < 3; j++)
                width_default_Cols[j] = listScales.Columns[j].Width;
            //---------------------------------------------------------------------------------
            nTypeColumnWidth =
                Convert.ToInt32(Math.Max(Auxi_Geometry.MeasureString(this, "Hor", Font).Width,
                                         Auxi_Geometry.MeasureString(this, "Ver", Font).Width)) + 8;
            // The direction column is made exactly wide enough for the wider of "Hor" and "Ver" in
            // the form font, plus 8 pixels. For example, widths of 25.3 and 24.1 give
            // Convert.ToInt32(25.3) = 25, so the column is 33. This width overrides the designer
            // value at index 1.
            width_default_Cols[1] = nTypeColumnWidth;
            //-----------------------------------------------------------------------------------
            // Параметры вывода заголовков и маркеров:
            fontComment = Font;
            // Defaults for new comments until a selection in listComments replaces them.
            clrComment = ForeColor;
            // A muted shade between the back color and its darker variant. The brush and pen built
            // from it draw the border sketch.
            Color clrBorder =
                Auxi_Colours.IntermediateClr(0.8, BackColor,
                    ControlPaint.Dark(BackColor));
            // Both objects are created once here and reused on every paint of the sketch.
            brushOnBorderSketch = new SolidBrush(clrBorder);
            penOnBorderSketch = new Pen(clrBorder);
        }
        //------------------------------------------------------------------------------
        /// <summary>
        /// <para>Деструктор формы.</para>
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // components owns the tooltip and the two context menus created in
            // InitializeComponent, so they are released with the form.
            if (disposing && components != null)
                components.Dispose();
            // The base Form releases its controls and window handle.
            base.Dispose(disposing);
        }
        //------------------------------------------------------------------------------
        /// <summary>
        /// <para>Создание элементов управления формы.</para>
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            buttonLogo = new Button();
            textNewComment = new TextBox();
            btnAdd = new Button();
            listComments = new ListView();
            columnHeader1 = new ColumnHeader();
            listScales = new ListView();
            columnHeader4 = new ColumnHeader();
            columnHeader2 = new ColumnHeader();
            columnHeader3 = new ColumnHeader();
            btnCommentClr = new Button();
            btnHorGridClr = new Button();
            btnCommentFont = new Button();
            btnBorderClr = new Button();
            btnModify = new Button();
            btnDelete = new Button();
            btnVerGridClr = new Button();
            btnBackClr = new Button();
            toolTip1 = new ToolTip(components);
            menuOnLines = new ContextMenuStrip(components);
            miAddSample = new ToolStripMenuItem();
            miModifySamples = new ToolStripMenuItem();
            miDeleteSample = new ToolStripMenuItem();
            menuOnEmpty = new ContextMenuStrip(components);
            miFormDefaultView = new ToolStripMenuItem();
            miFont = new ToolStripMenuItem();
            menuOnLines.SuspendLayout();
            menuOnEmpty.SuspendLayout();
            SuspendLayout();
            // buttonLogo
            buttonLogo.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            buttonLogo.Image = MoveGraphLibrary.Properties.Resources.Logo;
            buttonLogo.Location = new Point(0, 392);
            buttonLogo.Name = "buttonLogo";
            buttonLogo.Size = new Size(22, 22);
            buttonLogo.TabIndex = 100;
            buttonLogo.UseVisualStyleBackColor = true;
            buttonLogo.Click += new EventHandler(Click_logo);
            // textNewComment
            textNewComment.Location = new Point(22, 209);
            textNewComment.MaximumSize = new Size(700, 700);
            textNewComment.MinimumSize = new Size(70, 30);
            textNewComment.Multiline = true;
            textNewComment.Name = "textNewComment";
            textNewComment.ScrollBars = ScrollBars.Vertical;
            textNewComment.Size = new Size(200, 62);
            textNewComment.TabIndex = 92;
            // btnAdd
            btnAdd.Image = MoveGraphLibrary.Properties.Resources.Plus;
            btnAdd.Location = new Point(228, 243);
            btnAdd.Name = "btnAdd";
            btnAdd.Size = new Size(28, 28);
            btnAdd.TabIndex = 91;
            btnAdd.UseVisualStyleBackColor = true;
            btnAdd.Click += new EventHandler(Click_btnAddComment);
            // listComments
            listComments.CheckBoxes = true;
            listComments.Columns.AddRange(new ColumnHeader[] { columnHeader1 });
            listComments.FullRowSelect = true;
            listComments.HeaderStyle = ColumnHeaderStyle.None;
            listComments.HideSelection = false;
            listComments.Location = new Point(22, 119);
            listComments.MaximumSize = new Size(700, 700);
            listComments.MinimumSize = new Size(70, 40);
            listComments.MultiSelect = false;
            listComments.Name = "listComments";
            listComments.Size = new Size(200, 84);
            listComments.TabIndex = 89;
            listComments.UseCompatibleStateImageBehavior = false;
            listComments.View = View.Details;
            listComments.SelectedIndexChanged += new EventHandler(SelectedIndexChanged_listComments);
            listComments.SizeChanged += new EventHandler(ClientSizeChanged_listComments);
            listComments.ItemCheck += new ItemCheckEventHandler(ItemCheck_listComments);
            // columnHeader1
            columnHeader1.Text = "Text";
            columnHeader1.Width = 175;
            // listScales
            listScales.CheckBoxes = true;
            listScales.Columns.AddRange(new ColumnHeader[] { columnHeader4, columnHeader2, columnHeader3 });
            listScales.FullRowSelect = true;
            listScales.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            listScales.HideSelection = false;
            listScales.Location = new Point(22, 304);
            listScales.MaximumSize = new Size(400, 400);
            listScales.MinimumSize = new Size(70, 30);
            listScales.MultiSelect = false;
            listScales.Name = "listScales";
            listScales.Size = new Size(234, 82);
            listScales.TabIndex = 99;
            listScales.UseCompatibleStateImageBehavior = false;
            listScales.View = View.Details;
            listScales.SelectedIndexChanged += new EventHandler(SelectedIndexChanged_listScales);
            listScales.ItemCheck += new ItemCheckEventHandler(ItemCheck_listScales);
            // columnHeader4
            columnHeader4.Text = "   ";
            columnHeader4.Width = 30;
            // columnHeader2
            columnHeader2.Text = "Dir";
            columnHeader2.Width = 41;
            // columnHeader3
            columnHeader3.Text = "Scale";
            columnHeader3.Width = 117;
            // btnCommentClr
            btnCommentClr.Image = MoveGraphLibrary.Properties.Resources.palette_;
            btnCommentClr.Location = new Point(228, 147);
            btnCommentClr.Name = "btnCommentClr";
            btnCommentClr.Size = new Size(28, 28);
            btnCommentClr.TabIndex = 98;
            btnCommentClr.Click += new EventHandler(Click_btnCommentClr);
            // btnHorGridClr
            btnHorGridClr.Image = MoveGraphLibrary.Properties.Resources.palette_;
            btnHorGridClr.Location = new Point(404, 283);
            btnHorGridClr.Name = "btnHorGridClr";
            btnHorGridClr.Size = new Size(28, 28);
            btnHorGridClr.TabIndex = 95;
            btnHorGridClr.Click += new EventHandler(Click_btnHorGridClr);
            // btnCommentFont
            btnCommentFont.Image = MoveGraphLibrary.Properties.Resources.Font;
            btnCommentFont.Location = new Point(228, 175);
            btnCommentFont.Name = "btnCommentFont";
            btnCommentFont.Size = new Size(28, 28);
            btnCommentFont.TabIndex = 97;
            btnCommentFont.Click += new EventHandler(Click_btnCommentFont);
            // btnBorderClr
            btnBorderClr.Image = MoveGraphLibrary.Properties.Resources.palette_;
            btnBorderClr.Location = new Point(404, 131);
            btnBorderClr.Name = "btnBorderClr";
            btnBorderClr.Size = new Size(28, 28);
            btnBorderClr.TabIndex = 94;
            btnBorderClr.Click += new EventHandler(Click_btnBorderClr);
            // btnModify
            btnModify.Image = MoveGraphLibrary.Properties.Resources.Change;
            btnModify.Location = new Point(228, 209);
            btnModify.Name = "btnModify";
            btnModify.Size = new Size(28, 28);
            btnModify.TabIndex = 90;
            btnModify.UseVisualStyleBackColor = true;
            btnModify.Click += new EventHandler(Click_btnModifyComment);
            // btnDelete
            btnDelete.Image = MoveGraphLibrary.Properties.Resources.DELETE;
            btnDelete.Location = new Point(228, 119);
            btnDelete.Name = "btnDelete";
            btnDelete.Size = new Size(28, 28);
            btnDelete.TabIndex = 88;
            btnDelete.UseVisualStyleBackColor = true;
            btnDelete.Click += new EventHandler(Click_btnDeleteComment);
            // btnVerGridClr
            btnVerGridClr.Image = MoveGraphLibrary.Properties.Resources.palette_;
            btnVerGridClr.Location = new Point(404, 216);
            btnVerGridClr.Name = "btnVerGridClr";
            btnVerGridClr.Size = new Size(28, 28);
            btnVerGridClr.TabIndex = 96;
            btnVerGridClr.Click += new EventHandler(Click_btnVerGridClr);
            // btnBackClr
            btnBackClr.Image = MoveGraphLibrary.Properties.Resources.palette_;
            btnBackClr.Location = new Point(404, 372);
            btnBackClr.Name = "btnBackClr";
            btnBackClr.Size = new Size(28, 28);
            btnBackClr.TabIndex = 93;
            btnBackClr.Click += new EventHandler(Click_btnBackClr);
            // menuOnLines
            menuOnLines.Items.AddRange(new ToolStripItem[] { miAddSample, miModifySamples, miDeleteSample });
            menuOnLines.Name = "contextMenuOnClrSample";
            menuOnLines.ShowImageMargin = false;
            menuOnLines.Size = new Size(183, 70);
            menuOnLines.Opening += new CancelEventHandler(Opening_menuOnLines);
            // miAddSample
            miAddSample.Name = "miAddSample";
            miAddSample.Size = new Size(182, 22);
            miAddSample.Text = "Add sample...";
            miAddSample.Click += new EventHandler(Click_miAddSample);
            // miModifySamples
            miModifySamples.Name = "miModifySamples";
            miModifySamples.Size = new Size(182, 22);
            miModifySamples.Text = "Modify samples...";
            miModifySamples.Click += new EventHandler(Click_miModifySamples);
            // miDeleteSample
            miDeleteSample.Name = "miDeleteSample";
            miDeleteSample.Size = new Size(182, 22);
            miDeleteSample.Text = "Delete sample";
            miDeleteSample.Click += new EventHandler(Click_miDeleteSample);
            // menuOnEmpty
            menuOnEmpty.Items.AddRange(new ToolStripItem[] { miFormDefaultView, miFont });
            menuOnEmpty.Name = "contextMenuOnEmpty";
            menuOnEmpty.ShowImageMargin = false;
            menuOnEmpty.Size = new Size(193, 48);
            // miFormDefaultView
            miFormDefaultView.Name = "miFormDefaultView";
            miFormDefaultView.Size = new Size(192, 22);
            miFormDefaultView.Text = "Form's default view";
            miFormDefaultView.Click += new EventHandler(Click_miRestoreFormDefaultView);
            // miFont
            miFont.Name = "miFont";
            miFont.Size = new Size(192, 22);
            miFont.Text = "Font...";
            miFont.Click += new EventHandler(Click_miFont);
            // Form_PlotParams
            AutoScaleDimensions = new SizeF(8F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(454, 414);
            Controls.Add(buttonLogo);
            Controls.Add(btnCommentClr);
            Controls.Add(btnHorGridClr);
            Controls.Add(btnCommentFont);
            Controls.Add(textNewComment);
            Controls.Add(btnBorderClr);
            Controls.Add(btnAdd);
            Controls.Add(btnModify);
            Controls.Add(listComments);
            Controls.Add(btnDelete);
            Controls.Add(btnVerGridClr);
            Controls.Add(btnBackClr);
            Controls.Add(listScales);
            DoubleBuffered = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "Form_PlotParams";
            ShowIcon = false;
            Text = "Plot's parameters";
            Load += new EventHandler(OnLoad);
            MouseUp += new MouseEventHandler(OnMouseUp);
            MouseDoubleClick += new MouseEventHandler(OnMouseDoubleClick);
            Paint += new PaintEventHandler(OnPaint);
            ContextMenuStripChanged += new EventHandler(OnContextMenuChanged);
            MouseDown += new MouseEventHandler(OnMouseDown);
            FormClosing += new FormClosingEventHandler(OnFormClosing);
            MouseMove += new MouseEventHandler(OnMouseMove);
            menuOnLines.ResumeLayout(false);
            menuOnEmpty.ResumeLayout(false);
            ResumeLayout(false);
            PerformLayout();
        }
        //=========================================================================================
        /// <summary>
        /// <para>Событие изменения параметров графика.</para>
        /// </summary>
        public event EventHandler Changed
        {
            // The accessors forward to the private changed delegate. Subscribers hear about every
            // edit this form makes to the plot, so they can redraw it.
            add { changed += value; }
            remove { changed -= value; }
        }
        #region Графическое окружение
        //------------------------------------------------------------------------------------------
        /// <summary>
        /// <para>Метод, вызываемый перед первым отображением формы.</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLoad(object sender, System.EventArgs e)
        {
            // Восстановление конфигурации из реестра:
            RestoreFromRegistry();
            // bRestore stays false when the registry key or value is missing or does not match.
            // DefaultView then builds every graphical object, and all code below needs those
            // objects to exist.
            if (!bRestore)
                DefaultView();
            // ------------------------------------------
            bDrawUnderlayer = plot.Underlayer.Transparency < 1;
            // The underlayer is painted behind the samples only when its transparency is below 1.
            // The brush is created only in that case.
            if (bDrawUnderlayer)
                brushUnderlayer = new SolidBrush(plot.Underlayer.BackColor);
            // Set before CreateLineSamples, which does nothing while this flag is false.
            bSourceDeclared = true;
            // --------------------------------------
            CreateLineSamples();
            // ------------------------------------
            trackbarTransparency.SliderPositionCoefficient =
                Auxi_Colours.Transparency(plot.Underlayer.BackColor);
            // --------------------------------------
            FillCommentsList();
            // Fills the scale rows and selects the row at plot.HorScaleSelected, which raises
            // SelectedIndexChanged_listScales.
            ScalesInList();
            // --------------------------------------
            toolTip1.SetToolTip(btnBackClr,
                Auxi_Convert.Clr_RGBTransparency(plot.Underlayer.BackColor, ColorStr.IN_ROWS_WITH_LETTERS));
            // Each color button's tooltip shows its current color as text, so the value can be
            // read without opening the dialog.
            toolTip1.SetToolTip(btnBorderClr,
                Auxi_Convert.ClrToStr(plot.Underlayer.BorderColor, ColorStr.IN_ROWS_WITH_LETTERS));
            toolTip1.SetToolTip(btnHorGridClr,
                Auxi_Convert.ClrToStr(plot.Underlayer.HorGridColor, ColorStr.IN_ROWS_WITH_LETTERS));
            toolTip1.SetToolTip(btnVerGridClr,
                Auxi_Convert.ClrToStr(plot.Underlayer.VerGridColor, ColorStr.IN_ROWS_WITH_LETTERS));
            toolTip1.SetToolTip(btnCommentClr,
                Auxi_Convert.ClrToStr(clrComment, ColorStr.IN_ROWS_WITH_LETTERS));
            toolTip1.SetToolTip(btnCommentFont,
                Auxi_Convert.FontInDetails(fontComment));
            toolTip1.SetToolTip(buttonLogo, Auxi_Common.LogoText);
            //------------------------------------------------------------------------ 
            plot.ParamsForm = this;
            // Places the form near ptInit, passing three quarters of the primary monitor size as
            // further arguments. On a 1920 x 1080 monitor these are 1440 and 810.
            Location = Auxi_Common.FormPosition(this, ptInit,
                SystemInformation.PrimaryMonitorSize.Width * 3 / 4, SystemInformation.PrimaryMonitorSize.Height * 3 / 4, 0);
            //-------------------------------------------------------------
            RenewMover();
            // CommentButtonsView runs before the two view checks. That way, if they disable the
            // comment group, nothing enables its buttons again afterwards.
            CommentButtonsView();
            // Disables comment editing when the owner gave no RenewParentMover delegate.
            ViewByMoverStatus();
            // Disables comment editing when the plot marks its comments as immutable.
            ViewByImmutableParams();
            // From here on, check events in the lists are taken as user actions and written to the
            // plot.
            bAfterInit = true;
        }
        //------------------------------------------------------------------------------
        /// <summary>
        /// <para>При закрытии формы информацию о её конфигурации сохраняют в реестре.</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // Clears the back-reference that OnLoad set on the plot.
            plot.ParamsForm = null;
            // The layout is saved on every close, whether or not the user moved anything.
            SaveInfoToRegistry();
        }
        //------------------------------------------------------------------------------
        /// <summary>
        /// <para>Метод для принудительного отображения формы, вызываемый клиентом и рекурсивно.</para>
        /// </summary>
        public void RefreshView()
        {
            // --------------------------------------
            trackbarTransparency.SliderPositionCoefficient =
                Auxi_Colours.Transparency(plot.Underlayer.BackColor);
            // --------------------------------------
            FillCommentsList();
            // Like OnLoad, RefreshView reloads the transparency slider, the comment rows and the
            // scale rows from the current plot state, for when the owner changed the plot from
            // outside.
            ScalesInList();
            // --------------------------------------
            CommentButtonsView();
            // The view checks follow CommentButtonsView, so disabled comment controls stay
            // disabled.
            ViewByMoverStatus();
            ViewByImmutableParams();
            // --------------------------------------
            CreateLineSamples();
            // RenewMover must follow CreateLineSamples, because the mover still holds the old
            // sample objects.
            RenewMover();
            // Repaints the owner-drawn groups with the refreshed data.
            Invalidate();
        }
        /// <summary>
        /// <para>Обработчик события для отображения формы.</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnPaint(object sender, PaintEventArgs e)
        {
            // The groups are drawn in a fixed order. If two overlap, the later one paints over the
            // earlier one.
            Graphics grfx = e.Graphics;
            groupLines.Draw(grfx);
            groupComments.Draw(grfx);
            groupBorders.Draw(grfx);
            groupGrids.Draw(grfx);
            groupArea.Draw(grfx);
        }
        #endregion
        //-----------------------------------------------------------------------------------
        #region Мышиные события
        //------------------------------------------------------------------------------
        /// <summary>
        /// <para>Обработчик события "Нажатие кнопки мыши".</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            // Kept for OnMouseUp's click-versus-drag test.
            ptMouse_Down = e.Location;
            // Companions must be recorded at grab time, because OnMouseMove repositions them from
            // these ratios on every step of the resize.
            if (mover.Catch(e.Location, e.Button))
                if (mover.CaughtSource is ResizableRectangle)
                {
                    // Only resizable rectangles that have companions are handled here. A grab on
                    // rrMap, rrLineSamples or rrSketch records nothing.
                    ResizableRectangle rrTmp = mover.CaughtSource as ResizableRectangle;
                    long ID = mover.CaughtSource.ID;
                    // When the border-styles area is resized, both btnBorderClr and rrSketch keep
                    // their positions relative to it.
                    if (ID == rrBorderStyles.ID)
                    {
                        Auxi_Geometry.CoefficientsByLocation(rrTmp.Rectangle, btnBorderClr.Location, out coefBtnX, out coefBtnY);
                        Auxi_Geometry.CoefficientsByLocation(rrTmp.Rectangle, rrSketch.Location, out coef_X2, out coef_Y2);
                    }
                    else if (ID == rrVerGrid.ID)
                        Auxi_Geometry.CoefficientsByLocation(rrTmp.Rectangle, btnVerGridClr.Location, out coefBtnX, out coefBtnY);
                    else if (ID == rrHorGrid.ID)
                        Auxi_Geometry.CoefficientsByLocation(rrTmp.Rectangle, btnHorGridClr.Location, out coefBtnX, out coefBtnY);
                }
            // Reset on every press. The ContextMenuStripChanged event fires only when the value
            // actually changes, so this lets OnMouseUp assign the same menu again and still have
            // OnContextMenuChanged show it.
            ContextMenuStrip = null;
        }
        //------------------------------------------------------------------------------
        /// <summary>
        /// <para>Обработчик события "Отпускание кнопки мыши".</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            // OnContextMenuChanged uses this point to place any menu assigned below.
            ptMouse_Up = e.Location;
            // Pixel distance between press and release. At 3 or less the action counts as a click.
            double dist = Auxi_Geometry.Distance(ptMouse_Down, e.Location);
            int iGroup, iCtrl;
            // Release tells whether an object had been caught and gives its group and node
            // numbers. iCtrl tells which node of a ResizableRectangle was used.
            if (mover.Release(out iGroup, out iCtrl))
            {
                // WasCaughtSource is the object that has just been released. Its ID is compared
                // with the known rectangles below.
                GraphicalObject objectCaught = mover.WasCaughtSource;
                long ID = objectCaught.ID;
                // A left release commits drags and clicks. A right release only chooses a context
                // menu.
                if (e.Button == MouseButtons.Left)
                {
                    // Deformation or control changing (information):

                    if (objectCaught is ResizableRectangle)
                    {
                        // Only a near-stationary release on the node numbered NodesCount - 1 is
                        // taken as a pick of a sample. Releases on other nodes are ordinary
                        // resizes and only reach the overlap checks below.
                        if (dist <= 3 && ((objectCaught as ResizableRectangle).NodesCount - 1) == iCtrl)
                        {
                            // Brush styles control:
                            Rectangle rect = (objectCaught as ResizableRectangle).Rectangle;
                            if (ID == rrBorderStyles.ID)
                            {
                                // The area is split into five vertical strips, and the strip index
                                // is cast to DashStyle, so 0 to 4 map to Solid, Dash, Dot, DashDot
                                // and DashDotDot. A result of 3, for example, becomes DashDot.
                                plot.Underlayer.BorderStyle =
                                    (DashStyle)Auxi_Geometry.StripOfPointInRectangle(rect, 5, LineDir.Ver, e.Location);
                            }
                            else if (ID == rrVerGrid.ID)
                            {
                                // Grid samples have a sixth strip, index 5, meaning no grid. For 5
                                // the style is left as it was and ShowVerGrid becomes false. For 1
                                // the style becomes Dash and the grid is shown.
                                int iGrid = Auxi_Geometry.StripOfPointInRectangle(rect, 6, LineDir.Ver, e.Location);
                                if (iGrid < 5)
                                    plot.Underlayer.VerGridStyle = (DashStyle)iGrid;
                                plot.Underlayer.ShowVerGrid = iGrid < 5;
                            }
                            else if (ID == rrHorGrid.ID)
                            {
                                // Same as the vertical case, but the strips are laid out with
                                // LineDir.Hor.
                                int iGrid = Auxi_Geometry.StripOfPointInRectangle(rect, 6, LineDir.Hor, e.Location);
                                if (iGrid < 5)
                                    plot.Underlayer.HorGridStyle = (DashStyle)iGrid;
                                plot.Underlayer.ShowHorGrid = iGrid < 5;
                            }
                            else if (ID == rrSketch.ID)
                            {
                                // Show borders switching:
                                for (int i = 0; i < 4; i++)
                                {
                                    // Tests the click against the strips stored by the last
                                    // Draw_Sketch. The first strip that contains the point has its
                                    // border flag flipped.
                                    if (rcBorder[i].Contains(e.Location))
                                    {
                                        // The array is read, one flag is flipped, and the array is
                                        // written back through the property, so the setter sees
                                        // the change whether or not the getter returned a copy.
                                        bool[] newShowBorders = plot.Underlayer.ShowBorders;
                                        newShowBorders[i] = !newShowBorders[i];
                                        plot.Underlayer.ShowBorders = newShowBorders;
                                        break;
                                    }
                                }
                            }
                            // Raised for any accepted click on a samples area, including a sketch
                            // click that hit no strip.
                            if (changed != null)
                                changed(this, new System.EventArgs());
                        }
                        // After a drag or resize of the sketch, an overlap with the styles area
                        // pushes the sketch 8 pixels to the right of that area, top-aligned. For
                        // example, with the styles area's right edge at 120 and top at 30, a
                        // sketch at (100, 40) moves by (28, -10) to (128, 30).
                        if (ID == rrSketch.ID)
                        {
                            Rectangle rTmp = rrBorderStyles.Rectangle;
                            if (rTmp.IntersectsWith(rrSketch.Rectangle))
                            {
                                rrSketch.Move(rrBorderStyles.Rectangle.Right + 8 - rrSketch.Location.X, rrBorderStyles.Rectangle.Top - rrSketch.Location.Y);
                                // The group frame is recomputed because a member moved outside the
                                // drag.
                                groupBorders.Update();
                            }
                        }
                        else if (ID == rrBorderStyles.ID)
                        {
                            // The same overlap rule applies when the styles area itself was
                            // dragged or grown onto the sketch.
                            Rectangle rTmp = rrBorderStyles.Rectangle;
                            if (rTmp.IntersectsWith(rrSketch.Rectangle))
                            {
                                rrSketch.Move(rrBorderStyles.Rectangle.Right + 8 - rrSketch.Location.X, rrBorderStyles.Rectangle.Top - rrSketch.Location.Y);
                                groupBorders.Update();
                            }
                        }
                    }
                    else if (objectCaught is TrackbarSlider)
                    {
                        // The slider has already updated the plot's transparency during the drag.
                        // Here it is set once more from the final position and the back-color
                        // tooltip is refreshed, because that tooltip includes the transparency.
                        plot.Underlayer.Transparency = (objectCaught as TrackbarSlider).PositionCoefficient;
                        toolTip1.SetToolTip(btnBackClr,
                            Auxi_Convert.Clr_RGBTransparency(plot.Underlayer.BackColor, ColorStr.IN_ROWS_WITH_LETTERS));
                        if (changed != null)
                            changed(this, new System.EventArgs());
                    }
                    else if (objectCaught is MarkedLine_VerSample)
                    {
                        // iLine is found by searching lineSamples for the released sample's ID.
                        int iLine = 0;      // индекс объекта, который перетаскивают.
                        for (; iLine < lineSamples.Count; iLine++)
                            if (ID == lineSamples[iLine].ID)
                                break;

                        // The new index is the first earlier sample whose X is at or right of the
                        // dropped X. With samples at X = 10, 30, 50, 70, dropping sample 3 at X =
                        // 25 gives iLineNew = 1.
                        float itemX = lineSamples[iLine].Xcoor;
                        int iLineNew = 0;
                        for (; iLineNew < iLine; iLineNew++)
                            if (itemX <= lineSamples[iLineNew].Xcoor)
                                break;
                        // If no earlier sample qualified, the search runs from the end toward
                        // iLine for a later sample left of the dropped X. Dropping sample 0 at X =
                        // 55 checks 70 (no), then 50 (yes), so iLineNew = 2.
                        if (iLineNew == iLine)
                            for (iLineNew = lineSamples.Count - 1; iLineNew > iLine; iLineNew--)
                                if (itemX > lineSamples[iLineNew].Xcoor)
                                    break;
                        // A real move reorders plot.Lines and rebuilds the samples to match.
                        // Otherwise the sample's Order is reset to its own index, which snaps it
                        // back into place.
                        if (iLine != iLineNew)
                        {
                            plot.MoveLine(iLine, iLineNew);

                            CreateLineSamples();
                            RenewMover();
                            if (changed != null)
                                changed(this, new System.EventArgs());
                        }
                        else
                            lineSamples[iLine].Order = iLine;
                    }
                    else if (objectCaught is DominantControl)
                    {
                        (objectCaught as DominantControl).CheckSubordinates();
                        // After a drop, the dominant control checks its subordinates and the
                        // comment group frame is recomputed around the new positions.
                        groupComments.Update();
                    }
                    else if (objectCaught is SubordinateControl)
                    {
                        (objectCaught as SubordinateControl).CheckLocation();
                        // A dropped subordinate control checks its own location, and then the
                        // group frame is refitted.
                        groupComments.Update();
                    }
                    else if (objectCaught is SolitaryControl)
                    {
                        // If a color button is dropped onto the sample rectangle it belongs with,
                        // it is moved to 8 pixels right of that rectangle, top-aligned. Buttons
                        // dropped elsewhere stay where they are.
                        Control ctrlTmp = (objectCaught as SolitaryControl).Control;
                        Rectangle rectCtrl = ctrlTmp.Bounds;
                        if (ctrlTmp == btnBorderClr)
                        {
                            Rectangle rTmp = rrBorderStyles.Rectangle;
                            if (rTmp.IntersectsWith(rectCtrl))
                            {
                                // For example, a styles area with right edge 120 and top 30 puts
                                // the button at (128, 30).
                                btnBorderClr.Location = new Point(rrBorderStyles.Rectangle.Right + 8, rrBorderStyles.Rectangle.Top);
                                groupBorders.Update();
                            }
                        }
                        else if (ctrlTmp == btnVerGridClr)
                        {
                            Rectangle rTmp = rrVerGrid.Rectangle;
                            if (rTmp.IntersectsWith(rectCtrl))
                            {
                                btnVerGridClr.Location = new Point(rrVerGrid.Rectangle.Right + 8, rrVerGrid.Rectangle.Top);
                                groupGrids.Update();
                            }
                        }
                        else if (ctrlTmp == btnHorGridClr)
                        {
                            Rectangle rTmp = rrHorGrid.Rectangle;
                            if (rTmp.IntersectsWith(rectCtrl))
                            {
                                btnHorGridClr.Location = new Point(rrHorGrid.Rectangle.Right + 8, rrHorGrid.Rectangle.Top);
                                groupGrids.Update();
                            }
                        }
                    }
                    // A left release always repaints, whichever branch ran.
                    Invalidate();
                }
                else if (e.Button == MouseButtons.Right && dist <= 3)
                    if (objectCaught is MarkedLine_VerSample)
                    {
                        // Searches from the last sample down for the clicked ID. On a match, its
                        // index is stored and menuOnLines is assigned, which makes
                        // OnContextMenuChanged show the menu.
                        iTouchedSample = lineSamples.Count - 1;
                        while (iTouchedSample >= 0)
                        {
                            if (ID == lineSamples[iTouchedSample].ID)
                            {
                                ContextMenuStrip = this.menuOnLines;
                                return;
                            }
                            iTouchedSample--;
                        }
                    }
                    else if (objectCaught is ResizableRectangle && ID == rrLineSamples.ID)
                    {
                        // A right click on the empty part of the samples area stores -1, so the
                        // menu can add or modify lines but not delete one.
                        iTouchedSample = -1;
                        ContextMenuStrip = menuOnLines;
                    }
            }
            else if (e.Button == MouseButtons.Right && dist <= 3)
                ContextMenuStrip = menuOnEmpty;
        }
        //------------------------------------------------------------------------------
        /// <summary>
        /// <para>Обработчик события "Передвигание мыши".</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Move returns true only while the mover holds an object, so plain hovering does
            // nothing here.
            if (mover.Move(e.Location))
            {
                // CaughtSource is the object being dragged now. Its type decides which dependent
                // objects must follow.
                GraphicalObject objectCaught = mover.CaughtSource;
                // When controls or groups are dragged, Update forces the pending invalidated
                // regions to paint at once, so the drag looks smooth.
                if (objectCaught is DominantControl || objectCaught is SubordinateControl ||
                    objectCaught is ElasticGroup || objectCaught is ArbitraryGroup ||
                    objectCaught is SolitaryControl)
                {
                    Update();
                }
                else if (objectCaught is TrackbarSlider)
                {
                    // Замена цвета:
                    plot.Underlayer.Transparency = (objectCaught as TrackbarSlider).PositionCoefficient;
                    // The transparency applies live while the slider moves. A new brush with the
                    // resulting back color is made on each step so the sample areas show it.
                    brushUnderlayer = new SolidBrush(plot.Underlayer.BackColor);
                }
                else if (objectCaught is ResizableRectangle)
                {
                    long ID = objectCaught.ID;
                    ResizableRectangle rrTmp = objectCaught as ResizableRectangle;
                    // Resizing the samples area pushes the new rectangle into every sample.
                    if (ID == rrLineSamples.ID)
                        foreach (MarkedLine_VerSample mls in lineSamples)
                            mls.Area = rrLineSamples.Rectangle;
                    else if (ID == rrBorderStyles.ID)
                    {
                        // The button and the sketch are placed from the ratios captured in
                        // OnMouseDown, so they keep their relative place as the styles area
                        // changes size.
                        btnBorderClr.Location = Auxi_Geometry.LocationByCoefficients(rrTmp.Rectangle, coefBtnX, coefBtnY);
                        Point pt = Auxi_Geometry.LocationByCoefficients(rrTmp.Rectangle, coef_X2, coef_Y2);
                        rrSketch.Move(pt.X - rrSketch.Left, pt.Y - rrSketch.Top);
                    }
                    else if (ID == rrVerGrid.ID)
                        btnVerGridClr.Location = Auxi_Geometry.LocationByCoefficients(rrTmp.Rectangle, coefBtnX, coefBtnY);
                    else if (ID == rrHorGrid.ID)
                        btnHorGridClr.Location = Auxi_Geometry.LocationByCoefficients(rrTmp.Rectangle, coefBtnX, coefBtnY);
                }
                // All four arbitrary groups refit their frames after any move. groupComments is
                // refitted in OnMouseUp instead.
                groupLines.Update();
                groupBorders.Update();
                groupGrids.Update();
                groupArea.Update();
                Invalidate();
            }
        }
        //------------------------------------------------------------------------------
        /// <summary>
        /// <para>Обработчик события "Двойное нажатие кнопки мыши".</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Catch is asked as if with the left button, whichever button was double-clicked.
            if (mover.Catch(e.Location, MouseButtons.Left))
            {
                GraphicalObject objectCaught = mover.CaughtSource;
                if (objectCaught is MarkedLine_VerSample ||
                    objectCaught is ResizableRectangle && objectCaught.ID == rrLineSamples.ID)
                {
                    // The object is released before the modal dialog opens, so the mover does not
                    // go on holding it while the dialog runs.
                    mover.Release();
                    // The color dialog always opens on the first line here, even when another
                    // sample was double-clicked.
                    TuneColorParams(0);
                }
            }
        }
        /// <summary>
        /// <para>Обработчик события при изменении контектстного меню.</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnContextMenuChanged(object sender, EventArgs e)
        {
            // Assigning null in OnMouseDown also raises this event, and that case is skipped. The
            // menu opens at the last mouse-up point.
            if (ContextMenuStrip != null)
                ContextMenuStrip.Show(PointToScreen(ptMouse_Up));
        }
        #endregion
        //------------------------------------------------------------------------------------------
        /// <summary>
        /// <para>Метод, устанавливающий значения парамеров графического окружения для набора элементов управления по умолчанию.</para>
        /// </summary>
        private void DefaultView()
        {
            // Spaces gives the standard gaps for this form. strHeight is the height of one text
            // line, and half of it leaves room for a group title above each frame.
            Spaces dist = new Spaces(this);
            int strHeight = Auxi_Geometry.RoundMeasureString(this, "String").Height;
            // Index 0 of frameSpaces is added to horizontal offsets below and index 1 to vertical
            // offsets.
            int[] frameSpaces = ElasticGroup.DefaultFrameSpaces();

            #region Левая колонка элементов:
            //-----------------------------------------------------------------------------
            int cmWidthAvailable = listComments.Width + dist.HorMin + btnDelete.Width;
            //----------------------------------------------
            int x = 24;             // По левому краю панели
            // The left column starts at (24, 30). cx and cy are 40-pixel base sizes for the sample
            // areas.
            int y = 30;
            int cx = 40;
            int cy = 40;
            // cxTrue lets samples, gap and map together span the width of the comment list plus
            // its buttons. If HorMin were 6, with a 200-wide list and a 28-wide button, the
            // available width is 234 and cxTrue = 234 - 46 = 188, so the map ends at 24 + 234.
            int cxTrue = cmWidthAvailable - (dist.HorMin + cx);
            Rectangle rOuter = new Rectangle(x, y, cxTrue, cy);

            // The samples area can shrink to 60 x 40 and grow to 600 x 80.
            rrLineSamples = new ResizableRectangle(rOuter, new Size(cx + 20, cy), new Size(cx * 15, cy * 2),
                new Delegate_Draw(Draw_Lines));
            rrLineSamples.AreaCursor = Cursors.Hand;

            Rectangle rMap = new Rectangle(rOuter.Right + dist.HorMin, rOuter.Top, cx, cy);
            // The color map sits HorMin to the right of the samples and may range from 40 x 40 to
            // 80 x 80.
            rrMap = new ResizableRectangle(rMap, new Size(cx, cy), new Size(cx * 2, cy * 2),
                new Delegate_Draw(Draw_Map));
            rrMap.AreaCursor = Cursors.Hand;

            // The group is built after both rectangles, because its bounds delegate unions their
            // rectangles.
            groupLines = new ArbitraryGroup(this,
                new GroupVisibleParameters(this, false, true), "Functions' lines",
                new Delegate_Bounds(ElemsArea_groupLines),
                new Delegate_Draw(DrawElems_groupLines),
                new Delegate_Move(SynchroMove_groupLines),
                new Delegate_IntoMover(IntoMover_groupLines));

            // The comment list starts below the lines frame, with room for the Comments group
            // title.
            listComments.Location = new Point(x, groupLines.FrameArea.Bottom +
                dist.Ver_betweenFrames + strHeight / 2 + frameSpaces[1]);
            // The editing box sits VerMin below the list. The button column is then placed to the
            // right of both.
            textNewComment.Location = new Point(x, listComments.Bottom + dist.VerMin);

            // Delete, color and font are stacked from the list's top. Modify is top-aligned with
            // the text box, and Add is bottom-aligned with it.
            x = listComments.Right + dist.HorMin;
            btnDelete.Location = new Point(x, listComments.Top);
            btnCommentClr.Location = new Point(x, btnDelete.Bottom);
            btnCommentFont.Location = new Point(x, btnCommentClr.Bottom);
            btnModify.Location = new Point(x, textNewComment.Top);
            btnAdd.Location = new Point(x, textNewComment.Bottom - btnAdd.Height);

            // The comment group has two movable blocks: the list with its buttons, and the text
            // box with its buttons.
            groupComments = new ElasticGroup(this, new ElasticGroupElement[]
                { new ElasticGroupElement(new DominantControl(ctrlsComments)),
                    new ElasticGroupElement(new DominantControl(ctrlsNewComment))
            }, "Comments");

            // The scales list is placed below the comment frame and stretched to end at btnAdd's
            // right edge.
            listScales.Location = new Point(textNewComment.Left, groupComments.FrameArea.Bottom + dist.Ver_betweenFrames);
            listScales.Width = btnAdd.Right - listScales.Left;
            // Created after the list gets its final place and width.
            scScales = new SolitaryControl(listScales);
            #endregion
            #region Правая колонка элементов:
            //--------------------------------------------------------------------
            // Рамки:
            x = groupLines.FrameArea.Right + dist.Hor_betweenFrames + frameSpaces[0];
            // The right column starts one frame gap right of the lines frame, level with the
            // samples, using a 79 x 52 styles area.
            Rectangle r0 = new Rectangle(x, rrLineSamples.Top, 79, 52);
            // The styles area may range from 40 x 34 to 200 x 120.
            rrBorderStyles = new ResizableRectangle(r0, new Size(40, 34),
                new Size(200, 120), new Delegate_Draw(Draw_BorderStyles));
            rrBorderStyles.AreaCursor = Cursors.Hand;

            // The sketch is a 32-pixel square, 12 pixels right of the styles area. Its color
            // button sits another 12 pixels to the right.
            Rectangle r1 = new Rectangle(r0.Right + 12, r0.Top, cx - 8, cx - 8);
            rrSketch = new ResizableRectangle(r1, new Delegate_Draw(Draw_Sketch));
            rrSketch.AreaCursor = Cursors.Hand;
            btnBorderClr.Location = new Point(rrSketch.Rectangle.Right + 12, rrSketch.Rectangle.Top);

            // The borders group frames the styles area, the sketch and btnBorderClr.
            groupBorders = new ArbitraryGroup(this,
                new GroupVisibleParameters(this, false, true), "Borders",
                new Delegate_Bounds(ElemsArea_groupBorders),
                new Delegate_Draw(DrawElems_groupBorders),
                new Delegate_Move(SynchroMove_groupBorders),
                new Delegate_IntoMover(IntoMover_groupBorders));
            //------------------------------------------------------------------------
            // Линии сетки:
            int cxGrids = r1.Right - x;         // По правому краю образцов фигур
            // The grid areas start below the borders frame. Their width cxGrids runs from x to the
            // sketch's right edge; with the sizes above that is 79 + 12 + 32 = 123.
            y = groupBorders.FrameArea.Bottom + dist.Ver_betweenFrames + strHeight / 2 + frameSpaces[1];
            Rectangle rVerGrid = new Rectangle(x, y, cxGrids, 52);
            // The vertical-grid area may range from 40 x 34 to 240 x 240, and its color button
            // goes 12 pixels to the right.
            rrVerGrid = new ResizableRectangle(rVerGrid, new Size(cx, cx - 6),
                new Size(cx * 6, cx * 6), new Delegate_Draw(Draw_VerGrid));
            rrVerGrid.AreaCursor = Cursors.Hand;
            btnVerGridClr.Location = new Point(rrVerGrid.Rectangle.Right + 12, rrVerGrid.Rectangle.Top);

            // The horizontal-grid area sits 12 pixels below the vertical one with the same left
            // edge and width, and is 71 high.
            Rectangle rHorGrid = new Rectangle(rVerGrid.Left, rVerGrid.Bottom + 12, rVerGrid.Width, 71);
            rrHorGrid = new ResizableRectangle(rHorGrid, new Size(cx, cx - 6),
                new Size(cx * 6, cx * 6), new Delegate_Draw(Draw_HorGrid));
            rrHorGrid.AreaCursor = Cursors.Hand;
            btnHorGridClr.Location = new Point(rrHorGrid.Rectangle.Right + 12, rrHorGrid.Rectangle.Top);

            // The grids group frames both grid areas and both color buttons.
            groupGrids = new ArbitraryGroup(this,
                new GroupVisibleParameters(this, false, true), "Grids",
                new Delegate_Bounds(ElemsArea_groupGrids),
                new Delegate_Draw(DrawElems_groupGrids),
                new Delegate_Move(SynchroMove_groupGrids),
                new Delegate_IntoMover(IntoMover_groupGrids));

            //------------------------------------------------------------------------ 
            // Ползунок-регулятор прозрачности подложки:
            x += 4;
            // xTrackMark and trackHeight are also passed to the Trackbar. They are added to y so
            // the track clears the group title.
            int xTrackMark = 6;
            int trackHeight = 4;
            y = groupGrids.FrameArea.Bottom + dist.Ver_betweenFrames + strHeight / 2 + frameSpaces[1] +
                xTrackMark + trackHeight;
            int xTrk = rrHorGrid.Rectangle.Right;
            // The slider runs horizontally from x to the right edge of the horizontal-grid area.
            // Its starting position is the plot's current transparency.
            TrackbarSlider trkBack =
                new TrackbarSlider(Side.N, new Point(x, y), new Point(xTrk, y), plot.Underlayer.Transparency);
            trackbarTransparency = new Trackbar(this, trkBack, true, trackHeight, xTrackMark, 11, Draw_Transparency);
            int yCommentShift = strHeight / 2;
            // The comments are added in this order: the title at index 0, "0" at index 1, "1" at
            // index 2. Click_miFont removes indices 2 and 1 and relies on this order.
            trackbarTransparency.AddComment(0.5, yCommentShift, "Transparency", Font, 0, ForeColor, true);
            trackbarTransparency.AddComment(0, yCommentShift, "0", Font, 0, ForeColor, false);
            trackbarTransparency.AddComment(1, yCommentShift, "1", Font, 0, ForeColor, false);

            // The back-color button is placed 12 pixels past the track's right end, at the track's
            // height.
            btnBackClr.Location = new Point(xTrk + 12, y);

            // After this group is built, the client size is fitted to the right edge of the
            // borders frame and to the lower of listScales and this frame.
            groupArea = new ArbitraryGroup(this,
                new GroupVisibleParameters(this, false, true), "Main area",
                new Delegate_Bounds(ElemsArea_AreaGroup),
                new Delegate_Draw(DrawElems_AreaGroup),
                new Delegate_Move(SynchroMove_AreaGroup),
                new Delegate_IntoMover(IntoMover_AreaGroup));
            //------------------------------------------------------------------------ 
            // Определение клиентской области окна:
            ClientSize = new Size(
                groupBorders.FrameArea.Right + dist.FormSideSpace,
                Math.Max(listScales.Bottom, groupArea.FrameArea.Bottom) + dist.FormBtmSpace);
            #endregion
        }
        //------------------------------------------------------------------------------
        /// <summary>
        /// <para>Метод формирования образцов линий в соответствии с цветами, материалом и размером.</para>
        /// </summary>
        private void CreateLineSamples()
        {
            // Does nothing until OnLoad sets bSourceDeclared, so constructor-time or registry-time
            // calls cannot build samples early.
            if (bSourceDeclared)
            {
                // Each plot line is passed through MarkedLine.Copy before a sample wraps it.
                List<MarkedLine> lines = new List<MarkedLine>();
                for (int i = 0; i < plot.Lines.Count; i++)
                    lines.Add(MarkedLine.Copy(plot.Lines[i]));
                // The old samples are discarded. Callers must then call RenewMover, or the mover
                // still refers to them.
                lineSamples.Clear();
                // Each sample gets its index and the total count, which together with the area
                // rectangle fix where it is drawn.
                for (int i = 0; i < lines.Count; i++)
                    lineSamples.Add(new MarkedLine_VerSample(rrLineSamples.Rectangle, i,
                        lines.Count, lines[i]));
            }
        }
        #region Методы юстировки группы Lines:
        //----------------------------------------------------------------------
        /// <summary>
        /// <para>Метод для определения границ группы-образца линий.</para>
        /// </summary>
        /// <returns></returns>
        private Rectangle ElemsArea_groupLines()
        {
            // The lines group's element area is the smallest rectangle covering both the samples
            // area and the map.
            return Rectangle.Union(rrLineSamples.Rectangle, rrMap.Rectangle);
        }
        //----------------------------------------------------------------------
        /// <summary>
        /// <para>Метод вывода в окно группы-образца линий.</para>
        /// </summary>
        private void DrawElems_groupLines(Graphics grfx)
        {
            // The map is drawn before the samples area.
            Draw_Map(grfx);
            Draw_Lines(grfx);
        }
        /// <summary>
        /// <para>Метод вывода в окно области образцов линий.</para>
        /// </summary>
        private void Draw_Lines(Graphics grfx)
        {
            // The underlayer fill goes first. The samples are drawn from last to first, so sample
            // 0 ends up on top. The sunken border is drawn last.
            if (bDrawUnderlayer)
                grfx.FillRectangle(brushUnderlayer, rrLineSamples.Rectangle);
            // Образцы линий:
            for (int i = lineSamples.Count - 1; i >= 0; i--)
                lineSamples[i].Draw(grfx);
            ControlPaint.DrawBorder3D(grfx, rrLineSamples.Rectangle, Border3DStyle.Sunken);
        }
        /// <summary>
        /// <para>Метод вывода в окно области цветовой палитры.</para>
        /// </summary>
        private void Draw_Map(Graphics grfx)
        {
            // rect is a copy, because Rectangle is a struct, so shrinking it below does not change
            // rrMap.
            Rectangle rect = rrMap.Rectangle;
            int w = rect.Width;
            int h = rect.Height;
            // A 6-pixel band of the maximum color is drawn at the top and one of the minimum color
            // at the bottom. In a 40 x 40 map, the gradient fills the 28 pixels between them.
            int hMarg = 6;
            grfx.FillRectangle(new SolidBrush(plot.ColorMapMaxColor),
                rect.Left, rect.Top, w, hMarg);
            grfx.FillRectangle(new SolidBrush(plot.ColorMapMinColor),
                rect.Left, rect.Bottom - hMarg, w, hMarg);
            // Shrinks the copy by 6 pixels at top and bottom, leaving the strip between the bands.
            rect.Inflate(0, -hMarg);
            Point[] pts = new Point[] { new Point(rect.Left, rect.Top),
                                  new Point(rect.Right, rect.Top),
                                  new Point(rect.Right, rect.Bottom),
                                  new Point(rect.Left, rect.Bottom)}; // По часовой (ненормальные координаты).
            Color[] colors = new Color[] {plot.ColorMapMaxColor, plot.ColorMapMaxColor,
                                      plot.ColorMapMinColor, plot.ColorMapMinColor};
            // The top corners get the max color and the bottom corners the min color. The center
            // point given is the middle of the bottom edge, with the min color.
            Auxi_Drawing.FillChatoyantPolygon(grfx,
                new Point((rect.Left + rect.Right) / 2, rect.Bottom),
                pts, plot.ColorMapMinColor, colors);
            ControlPaint.DrawBorder3D(grfx, rrMap.Rectangle, Border3DStyle.Sunken);
        }        
        //----------------------------------------------------------------------
        /// <summary>
        /// <para>Метод, вызываемый при перемещении mover'ом группы-образца линий для обеспечения взаимности с полем lineSamples.</para>
        /// </summary>
        /// <param name="dx">Сдвиг по горизонтали.</param>
        /// <param name="dy">Сдвиг по вертикали.</param>
        private void SynchroMove_groupLines(int dx, int dy)
        {
            // The samples area moves first, and each sample then takes its new rectangle. Without
            // that, the samples would stay behind during a group drag.
            rrLineSamples.Move(dx, dy);
            foreach (MarkedLine_VerSample item in lineSamples)
                item.Area = rrLineSamples.Rectangle;
            rrMap.Move(dx, dy);
        }
        //----------------------------------------------------------------------
        /// <summary>
        /// <para>Метод, вызываемый при добавлении вспомогательных объектов группы-образца линий в массив mover.</para>
        /// </summary>
        /// <param name="mv">Массив-контейнер для объектов mover, создаваемый и заполняемый в методе.</param>
        /// <param name="iPos">Индекс первого заполняемого элемента.</param>
        private void IntoMover_groupLines(Mover mv, int iPos)
        {
            // Each Insert at iPos pushes the earlier ones back. The final order from iPos is
            // sample 0 to sample n-1, then rrLineSamples, rrMap and groupLines.
            mover.Insert(iPos, groupLines);
            mover.Insert(iPos, rrMap);
            mover.Insert(iPos, rrLineSamples);
            for (int i = lineSamples.Count - 1; i >= 0; i--)
                mover.Insert(iPos, lineSamples[i]);
        }
        #endregion
        //----------------------------------------------------------------------
        #region Методы юстировки группы Borders:
        /// <summary>
        /// <para>Метод для определения границ группы-образца рамок.</para>
        /// </summary>
        /// <returns></returns>
        private Rectangle ElemsArea_groupBorders()
        {
            // The borders group's element area covers the styles area, the sketch and the color
            // button.
            return Rectangle.Union(Rectangle.Union(rrBorderStyles.Rectangle, rrSketch.Rectangle),
                btnBorderClr.Bounds); ;
        }
        //----------------------------------------------------------------------
        /// <summary>
        /// <para>Метод вывода в окно группы-образца рамок.</para>
        /// </summary>
        private void DrawElems_groupBorders(Graphics grfx)
        {
            // The sketch is drawn first. That call also refreshes rcBorder, which mouse clicks are
            // tested against.
            Draw_Sketch(grfx);
            Draw_BorderStyles(grfx);
        }
        /// <summary>
        /// <para>Метод вывода в окно-образец применения стилей рамки.</para>
        /// </summary>
        private void Draw_Sketch(Graphics grfx)
        {
            Rectangle rect = rrSketch.Rectangle;
            // Each strip is inset by dwStrip from the corners, so the four never overlap. For a 32
            // x 32 sketch at (100, 30): left (100, 38, 8, 16), top (108, 30, 16, 8), right (124,
            // 38, 8, 16), bottom (108, 54, 16, 8).
            rcBorder = new Rectangle[]
            {
                new Rectangle( rect.Left, rect.Top + dwStrip, dwStrip, rect.Height - 2 * dwStrip),
                new Rectangle(rect.Left + dwStrip, rect.Top, rect.Width - 2 * dwStrip, dwStrip),
                new Rectangle(rect.Right - dwStrip, rect.Top + dwStrip, dwStrip, rect.Height - 2 * dwStrip),
                new Rectangle( rect.Left + dwStrip, rect.Bottom - dwStrip, rect.Width - 2 * dwStrip, dwStrip)
            };
            // Only the borders whose flag is set are filled, but all four strips get an outline,
            // so the hidden ones stay clickable and visible.
            bool[] showBorders = plot.Underlayer.ShowBorders;
            for (int i = 0; i < rcBorder.Length; i++)
                if (showBorders[i])
                    grfx.FillRectangle(brushOnBorderSketch, rcBorder[i]);
            grfx.DrawRectangles(penOnBorderSketch, rcBorder);
        }
        /// <summary>
        /// <para>Метод вывода в окно области образцов стилей рамки.</para>
        /// </summary>
        private void Draw_BorderStyles(Graphics grfx)
        {
            // The current border style is passed as an integer, the same numbering that OnMouseUp
            // casts back from the strip index.
            if (bDrawUnderlayer)
                grfx.FillRectangle(brushUnderlayer, rrBorderStyles.Rectangle);
            Auxi_Drawing.LineStyles(grfx, rrBorderStyles.Rectangle,
                (int)plot.Underlayer.BorderStyle, true, LineDir.Ver);
        }
        //----------------------------------------------------------------------
        /// <summary>
        /// <para>Метод, вызываемый при перемещении mover'ом группы-образца рамок для обеспечения взаимности.</para>
        /// </summary>
        /// <param name="dx">Сдвиг по горизонтали.</param>
        /// <param name="dy">Сдвиг по вертикали.</param>
        private void SynchroMove_groupBorders(int dx, int dy)
        {
            // The two rectangles move, and the button is shifted by the same offsets.
            rrBorderStyles.Move(dx, dy);
            rrSketch.Move(dx, dy);
            btnBorderClr.Left += dx;
            btnBorderClr.Top += dy;
        }
        //----------------------------------------------------------------------
        /// <summary>
        /// <para>Метод, вызываемый при добавлении вспомогательных объектов группы-образца рамки в массив mover.</para>
        /// </summary>
        /// <param name="mv">Массив-контейнер для объектов mover, создаваемый и заполняемый в методе.</param>
        /// <param name="iPos">Индекс первого заполняемого элемента.</param>
        private void IntoMover_groupBorders(Mover mv, int iPos)
        {
            // The final order from iPos is btnBorderClr, rrBorderStyles, rrSketch, groupBorders.
            mover.Insert(iPos, groupBorders);
            mover.Insert(iPos, rrSketch);
            mover.Insert(iPos, rrBorderStyles);
            mover.Insert(iPos, btnBorderClr);
        }
        #endregion
        //----------------------------------------------------------------------
        #region Методы юстировки группы  Grids (вертикальные и горизонтальные линии сетки):
        //------------------------------------------------------------------------------
        /// <summary>
        /// <para>Метод для определения границ группы-образца вертикальных и горизонтальных линий сетки.</para>
        /// </summary>
        private Rectangle ElemsArea_groupGrids()
        {
            // The grids group's element area covers both grid areas and both color buttons.
            return Rectangle.Union(Rectangle.Union(Rectangle.Union(rrVerGrid.Rectangle, rrHorGrid.Rectangle),
                btnVerGridClr.Bounds), btnHorGridClr.Bounds);
        }
        //------------------------------------------------------------------------------
        /// <summary>
        /// <para>Метод вывода в окно группы-образца вертикальных и горизонтальных линий сетки.</para>
        /// </summary>
        private void DrawElems_groupGrids(Graphics grfx)
        {
            // The vertical samples are drawn, then the horizontal ones.
            Draw_VerGrid(grfx);
            Draw_HorGrid(grfx);
        }
        /// <summary>
        /// <para>Метод вывода в окно области образцов стилей вертикальных линий сетки.</para>
        /// </summary>
        private void Draw_VerGrid(Graphics grfx)
        {
            // The empty-position variant gets ShowVerGrid, which matches the sixth "no grid" strip
            // handled in OnMouseUp.
            if (bDrawUnderlayer)
                grfx.FillRectangle(brushUnderlayer, rrVerGrid.Rectangle);
            Auxi_Drawing.LineStyles_WithEmptyPosition(grfx, rrVerGrid.Rectangle,
                (int)plot.Underlayer.VerGridStyle, plot.Underlayer.ShowVerGrid, LineDir.Ver);
        }
        /// <summary>
        /// <para>Метод вывода в окно области образцов стилей горизонтальных линий сетки.</para>
        /// </summary>
        private void Draw_HorGrid(Graphics grfx)
        {
            // The horizontal counterpart, laid out with LineDir.Hor.
            if (bDrawUnderlayer)
                grfx.FillRectangle(brushUnderlayer, rrHorGrid.Rectangle);
            Auxi_Drawing.LineStyles_WithEmptyPosition(grfx, rrHorGrid.Rectangle,
                (int)plot.Underlayer.HorGridStyle, plot.Underlayer.ShowHorGrid, LineDir.Hor);
        }
        //----------------------------------------------------------------------
        /// <summary>
        /// <para>Метод, вызываемый при перемещении mover'ом группы-образца Grids для обеспечения взаимности.</para>
        /// </summary>
        /// <param name="dx">Сдвиг по горизонтали.</param>
        /// <param name="dy">Сдвиг по вертикали.</param>
        private void SynchroMove_groupGrids(int dx, int dy)
        {
            // Both grid areas and both buttons shift together.
            rrVerGrid.Move(dx, dy);
            rrHorGrid.Move(dx, dy);
            btnVerGridClr.Left += dx;
            btnVerGridClr.Top += dy;
            btnHorGridClr.Left += dx;
            btnHorGridClr.Top += dy;
        }
        //----------------------------------------------------------------------
        /// <summary>
        /// <para>Метод, вызываемый при добавлении вспомогательных объектов группы-образца линий сетки в массив mover.</para>
        /// </summary>
        /// <param name="mv">Массив-контейнер для объектов mover, создаваемый и заполняемый в методе.</param>
        /// <param name="iPos">Индекс первого заполняемого элемента.</param>
        private void IntoMover_groupGrids(Mover mv, int iPos)
        {
            // The final order from iPos is btnHorGridClr, btnVerGridClr, rrHorGrid, rrVerGrid,
            // groupGrids.
            mover.Insert(iPos, groupGrids);
            mover.Insert(iPos, rrVerGrid);
            mover.Insert(iPos, rrHorGrid);
            mover.Insert(iPos, btnVerGridClr);
            mover.Insert(iPos, btnHorGridClr);
        }
        #endregion
        //----------------------------------------------------------------------
        #region Методы юстировки группы Главная левая область окна: 
        //----------------------------------------------------------------------
        /// <summary>
        /// <para>Метод дополнения к отображению трэкбара для изменения прозрачности.</para>
        /// </summary>
        /// <param name="grfx"></param>
        public void Draw_Transparency(Graphics grfx)
        {
            // SliderArea is copied, so moving it 10 pixels down and making it 4 high does not
            // affect the trackbar. A sunken 3D groove is drawn there.
            Rectangle rectSlider = trackbarTransparency.SliderArea;
            rectSlider.Y += 10;
            rectSlider.Height = 4;
            ControlPaint.DrawBorder3D(grfx, rectSlider, Border3DStyle.SunkenOuter);
        }
        //---------------------------------------------------------------------
        /// <summary>
        /// <para>Метод для определения границ группы <b>Главная левая область окна</b>.</para>
        /// </summary>
        /// <returns></returns>
        private Rectangle ElemsArea_AreaGroup()
        {
            // The element area of groupArea covers the trackbar and the back-color button.
            return Rectangle.Union(trackbarTransparency.RectAround, btnBackClr.Bounds);
        }
        //----------------------------------------------------------------------
        /// <summary>
        /// <para>Метод вывода в окно группы <b>Главная левая область окна</b>.</para>
        /// </summary>
        private void DrawElems_AreaGroup(Graphics grfx)
        {
            // The groove is drawn before the trackbar, so the slider appears over it.
            Draw_Transparency(grfx);
            trackbarTransparency.Draw(grfx);
        }
        //----------------------------------------------------------------------
        /// <summary>
        /// <para>Метод, вызываемый при перемещении mover'ом группы <b>Главная левая область окна</b> для обеспечения взаимности.</para>
        /// </summary>
        /// <param name="dx">Сдвиг по горизонтали.</param>
        /// <param name="dy">Сдвиг по вертикали.</param>
        private void SynchroMove_AreaGroup(int dx, int dy)
        {
            // The trackbar moves with the group, and the button shifts by the same offsets.
            trackbarTransparency.Move(dx, dy);
            btnBackClr.Left += dx;
            btnBackClr.Top += dy;
        }
        //----------------------------------------------------------------------
        /// <summary>
        /// <para>Метод, вызываемый при добавлении вспомогательных объектов группы <b>Главная левая область окна</b>в массив mover.</para>
        /// </summary>
        /// <param name="mv">Массив-контейнер для объектов mover, создаваемый и заполняемый в методе.</param>
        /// <param name="iPos">Индекс первого заполняемого элемента.</param>
        private void IntoMover_AreaGroup(Mover mv, int iPos)
        {
            // The final order from iPos is btnBackClr, then the trackbar's own objects, then
            // groupArea.
            mover.Insert(iPos, groupArea);
            trackbarTransparency.IntoMover(mv, iPos);
            mover.Insert(iPos, btnBackClr);
        }
        #endregion
        //--------------------------------------------------------------------------------------
        /// <summary>
        /// <para>Метод для вывода в связанный список образцов надписей и формулы графика.</para>
        /// </summary>
        private void FillCommentsList()
        {
            // The list is rebuilt from plot.Comments, so row i stays the comment at index i, which
            // the edit, delete and check handlers rely on.
            listComments.Items.Clear();
            foreach (CommentToRect comment in plot.Comments)
            {
                string[] strItem = new string[1];
                // Line breaks are shown as spaces so a multi-line comment fits on one row.
                strItem[0] = comment.Text.Replace("\r\n", " ");
                ListViewItem viewItem = new ListViewItem(strItem);
                // The check box mirrors the comment's Visible flag.
                viewItem.Checked = comment.Visible;
                listComments.Items.Add(viewItem);
            }
        }
        /// <summary>
        /// <para>Метод для вывода в связанный список образцов шкал.</para>
        /// </summary>
        private void ScalesInList()
        {
            // All horizontal scales are listed first, then all vertical ones. A row index below
            // plot.HorScalesCount is therefore horizontal, and the check and selection handlers
            // use that split.
            listScales.Items.Clear();
            foreach (Scale scale in plot.HorScales)
            {
                string[] strItem = new string[3];
                if (!string.IsNullOrEmpty(scale.Title))
                    strItem[2] = scale.Title;
                else
                    strItem[2] = "   ";
                // Column 0 is left blank for the check box. Column 1 shows the direction, and
                // column 2 the title, or blanks when there is none.
                strItem[0] = "   ";
                strItem[1] = "Hor";
                ListViewItem viewItem = new ListViewItem(strItem);
                viewItem.Checked = scale.Visible;
                listScales.Items.Add(viewItem);
            }
            foreach (Scale scale in plot.VerScales)
            {
                string[] strItem = new string[3];
                if (!string.IsNullOrEmpty(scale.Title))
                    strItem[2] = scale.Title;
                else
                    strItem[2] = "   ";
                strItem[0] = "   ";
                // For a vertical scale the direction column reads "Ver".
                strItem[1] = "Ver";
                ListViewItem viewItem = new ListViewItem(strItem);
                viewItem.Checked = scale.Visible;
                listScales.Items.Add(viewItem);
            }
            // Selecting the row raises SelectedIndexChanged_listScales, which writes the selection
            // back to the plot and raises Changed.
            listScales.Items[plot.HorScaleSelected].Selected = true;
            listScales.EnsureVisible(plot.HorScaleSelected);
        }
        /// <summary>
        /// <para>Метод добавления юстируемых объектов в массив mover.</para>
        /// </summary>
        private void RenewMover()
        {
            // Each group inserts at 0, so groups added later come first. The final order is
            // scScales, then the objects of groupArea, groupGrids, groupBorders, groupComments and
            // groupLines.
            mover.Clear();
            groupLines.IntoMover(mover, 0);
            groupComments.IntoMover(mover, 0);
            groupBorders.IntoMover(mover, 0);
            groupGrids.IntoMover(mover, 0);
            groupArea.IntoMover(mover, 0);
            mover.Insert(0, scScales);
        }
        //------------------------------------------------------------------------------
        /// <summary>
        /// <para>Метод для определения доступности кнопок в группе Comments.</para>
        /// </summary>
        private void CommentButtonsView()
        {
            // Modify, Delete, color and font need a selected comment. Add needs none and is not
            // touched here.
            bool bEnabled = listComments.Items.Count > 0 && listComments.SelectedIndices.Count > 0;
            btnModify.Enabled = bEnabled;
            btnDelete.Enabled = bEnabled;
            btnCommentClr.Enabled = bEnabled;
            btnCommentFont.Enabled = bEnabled;
        }
        /// <summary>
        /// <para>Метод, вызывающий делегат, обеспечивающий изменение контента его владельца.</para>
        /// </summary>
        private void MoverRenewAttempt()
        {
            // A safe call: the owner refreshes its own mover only when it gave a delegate.
            if (RenewParentMover != null)
                RenewParentMover();
        }
        /// <summary>
        /// <para>Метод для отказа от работы с подписями и с заголовком для случая отсутствия присоединённого делегата RenewParentMover.</para>
        /// </summary>
        private void ViewByMoverStatus()
        {
            // Without the delegate, the owner's mover could not follow added or changed comments,
            // so comment editing is switched off.
            if (RenewParentMover == null)
                DisableGroupComments();
        }
        /// <summary>
        /// <para>Метод для отказа от работы с подписями и заголовком для случая неизменяемости вышеупомянутых объектов графика.</para>
        /// </summary>
        private void ViewByImmutableParams()
        {
            // Tests the Comments bit of the plot's ImmutableParams flags.
            if ((plot.ImmutableParams & Immutable.Comments) != 0)
                DisableGroupComments();
        }
        /// <summary>
        /// <para>Метод отключения элементов для работы с подменю Comments.</para>
        /// </summary>
        private void DisableGroupComments()
        {
            // Disables all seven comment controls, including the list and Add, which
            // CommentButtonsView does not manage.
            listComments.Enabled = false;
            textNewComment.Enabled = false;
            btnDelete.Enabled = false;
            btnCommentClr.Enabled = false;
            btnCommentFont.Enabled = false;
            btnModify.Enabled = false;
            btnAdd.Enabled = false;
        }
        //---------------------------------------------------------------------------------------
        #region Обработчики сообщений от элементов окна
        //------------------------------------------------------------------------------
        /// <summary>
        /// <para>Восстановление исходного графического окружения формы.</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Click_miRestoreFormDefaultView(object sender, EventArgs e)
        {
            // Возвращаем размеры полей, переносимости и ширины колонок:
            listComments.Width = size_default_listComments.Width;
            // Resizing the lists here comes before DefaultView, which positions everything from
            // these sizes.
            listComments.Height = size_default_listComments.Height;
            textNewComment.Width = size_default_textNewComment.Width;
            textNewComment.Height = size_default_textNewComment.Height;
            listScales.Width = size_default_listScales.Width;
            listScales.Height = size_default_listScales.Height;
            for (int j = 0; j < 3; j++)
                listScales.Columns[j].Width = width_default_Cols[j];
            //-------------------------------------------
            listComments.Font = Font;
            // The three lists drop any font taken from a restored group and go back to the form
            // font.
            textNewComment.Font = Font;
            listScales.Font = Font;
            // Every graphical object is rebuilt. Samples must then be recreated in the new
            // rectangle, and the mover refilled with the new objects.
            DefaultView();
            CreateLineSamples();
            RenewMover();
            Invalidate();
        }
        //----------------------------------------------------------------------
        /// <summary>
        /// <para>Обобщённый шрифт для элементов окна.</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Click_miFont(object sender, EventArgs e)
        {
            // The chosen font goes to group titles, the comment group, the scales list and the
            // trackbar labels. The form's own Font is not changed.
            FontDialog dlg = new FontDialog();
            dlg.Font = Font;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // Висибл-параметры группового окружения:
                groupLines.GroupVisibleParameters.TitleFont = dlg.Font;
                // ElasticGroup and SolitaryControl take the font directly. The arbitrary groups
                // take it through their visible parameters.
                groupComments.Font = dlg.Font;
                scScales.Font = dlg.Font;
                groupBorders.GroupVisibleParameters.TitleFont = dlg.Font;
                groupGrids.GroupVisibleParameters.TitleFont = dlg.Font;
                trackbarTransparency.CommentsFont = dlg.Font;
                // Half the text height of the new font becomes the vertical offset of the end
                // labels.
                Size strSize = Auxi_Geometry.RoundMeasureString(this, "Transparency", dlg.Font);
                int trackbarShift = strSize.Height / 2;
                // The end labels are removed from the higher index first, so index 1 is still the
                // "0" label when it is removed. The title at index 0 is kept.
                trackbarTransparency.Comments.RemoveAt(2);      // Удаляем комментарии из ползунка, чтобы автоматически обновить отображения.
                trackbarTransparency.Comments.RemoveAt(1);
                trackbarTransparency.AddComment(0, trackbarShift, "0", dlg.Font, 0, ForeColor, false);
                trackbarTransparency.AddComment(1, trackbarShift, "1", dlg.Font, 0, ForeColor, false);

                groupArea.GroupVisibleParameters.TitleFont = dlg.Font;
                // Raised even though no plot setting changed.
                if (changed != null)
                    changed(this, new System.EventArgs());
                //--------------------------------------        
                Invalidate();
            }
        }
        //------------------------------------------------------------------------------
        /// <summary>
        /// <para>Добавление нового заголовка</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ea"></param>
        private void Click_btnAddComment(object sender, System.EventArgs ea)
        {
            // Trailing spaces and line breaks are trimmed, so text made only of whitespace counts
            // as empty and is refused.
            string strNew = textNewComment.Text.TrimEnd();
            if (string.IsNullOrEmpty(strNew))
            {
                MessageBox.Show("Text of the new comment is not ready", "Add comment",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // The new comment gets the current fontComment and clrComment, with 0.5, 0.5 as its
            // first two arguments.
            plot.AddComment(0.5, 0.5, strNew, fontComment, 0, clrComment);
            // The owner's mover is refreshed first, so the new comment can be dragged there.
            MoverRenewAttempt();
            if (changed != null)
                changed(this, new System.EventArgs());
            //-------------------------
            FillCommentsList();
            // The list is rebuilt, and its last row is selected as the new comment. Selecting it
            // loads its text, font and color into the editing fields.
            int i = listComments.Items.Count - 1;
            listComments.Items[i].Selected = true;
            listComments.EnsureVisible(i);
        }
        //------------------------------------------------------------------------------
        /// <summary>
        /// <para>Внесение изменений в выделенный заголовок.</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ea"></param>
        private void Click_btnModifyComment(object sender, System.EventArgs ea)
        {
            // Row i of the list is comment i of the plot, so the selected index addresses the
            // comment directly.
            if (listComments.SelectedIndices.Count > 0)
            {
                int iComment = listComments.SelectedIndices[0];
                string strChange = textNewComment.Text.TrimEnd();
                if (!string.IsNullOrEmpty(strChange))
                {
                    // The text is replaced and DefineCover is then called on the comment.
                    plot.Comments[iComment].Text = strChange;
                    plot.Comments[iComment].DefineCover();
                    //--------------------------
                    if (changed != null)
                        changed(this, new System.EventArgs());
                    //--------------------------
                    FillCommentsList();
                    // FillCommentsList cleared the selection, so the edited row is selected again
                    // and scrolled into view.
                    listComments.Items[iComment].Selected = true;
                    listComments.EnsureVisible(iComment);
                }
                else
                    MessageBox.Show("The comment's text cannot be modified to an empty string.",
                        "Modify comment", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
                MessageBox.Show("Comment to modify is not selected", "Modify comment",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        //------------------------------------------------------------------------------
        /// <summary>
        /// <para>Изменение свойства видимости заголовка и коррекция списка.</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ItemCheck_listComments(object sender, ItemCheckEventArgs e)
        {
            // ItemCheck fires before the check state changes, so NewValue holds the state being
            // set.
            if (bAfterInit)
            {
                plot.Comments[e.Index].Visible = e.NewValue == CheckState.Checked;
                // After the visibility change, plot.DefineCover is called and the owner's mover is
                // renewed.
                plot.DefineCover();
                MoverRenewAttempt();        // Обновление Mover'а клиентского окна.
                if (changed != null)
                    changed(this, new System.EventArgs());
            }
        }
        //------------------------------------------------------------------------------
        /// <summary>
        /// <para>Выделение в полях параметров заголовка, выделенного в списке.</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectedIndexChanged_listComments(object sender, EventArgs e)
        {
            // Copies the selected comment's font, color and text into the editing fields, so the
            // color, font and Modify buttons start from it. When the selection is empty, the
            // fields keep their last values and only the buttons are updated.
            ListView listTmp = sender as ListView;
            if (listTmp.SelectedIndices.Count > 0)
            {
                int index = listTmp.SelectedIndices[0];
                CommentToRect comment = plot.Comments[index];
                fontComment = comment.Font;
                clrComment = comment.Color;
                textNewComment.Text = comment.Text;
                toolTip1.SetToolTip(btnCommentFont,
                    Auxi_Convert.FontInDetails(fontComment));
                toolTip1.SetToolTip(btnCommentClr,
                    Auxi_Convert.ClrToStr(clrComment, ColorStr.IN_ROWS_WITH_LETTERS));
            }
            // Runs for both selection and deselection, enabling or disabling the four buttons.
            CommentButtonsView();
        }
        //------------------------------------------------------------------------------
        /// <summary>
        /// <para>Удаление выделенного в списке заголовка и коррекция окна и списка.</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ea"></param>
        private void Click_btnDeleteComment(object sender, System.EventArgs ea)
        {
            // Deletes the selected comment from the plot, refreshes the owner's mover, raises
            // Changed and rebuilds the list. Without a selection it only shows a message.
            if (listComments.SelectedIndices.Count > 0)
            {
                int nDel = listComments.SelectedIndices[0];
                plot.RemoveComment(nDel);
                MoverRenewAttempt();
                if (changed != null)
                    changed(this, new System.EventArgs());
                //------------------ 
                FillCommentsList();
            }
            else
                MessageBox.Show("Comment to delete is not selected", "Delete comment",
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }
        //------------------------------------------------------------------------------
        /// <summary>
        /// <para>Изменение цвета выделенных элементов с последующей коррекцией окна графика.</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ea"></param>
        private void Click_btnCommentClr(object sender, System.EventArgs ea)
        {
            // The chosen color is stored in clrComment even with no selection, and then becomes
            // the color of the next added comment.
            ColorDialog dlg = new ColorDialog();
            dlg.Color = clrComment;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                clrComment = dlg.Color;
                toolTip1.SetToolTip(btnCommentClr, Auxi_Convert.ClrToStr(clrComment, ColorStr.IN_ROWS_WITH_LETTERS));
                if (listComments.SelectedIndices.Count > 0)
                {
                    int iComment = listComments.SelectedIndices[0];
                    // With a selection, the color goes to that comment. Changed is raised only if
                    // the comment is visible.
                    plot.Comments[iComment].Color = clrComment;
                    if (plot.Comments[iComment].Visible)
                        if (changed != null)
                            changed(this, new System.EventArgs());
                }
            }
        }
        //------------------------------------------------------------------------------
        /// <summary>
        /// <para>Изменение шрифта выделенного заголовка и коррекция окна графика.</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Click_btnCommentFont(object sender, System.EventArgs e)
        {
            // As with color, the font is kept for future comments when nothing is selected.
            FontDialog dlg = new FontDialog();
            dlg.Font = fontComment;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                fontComment = dlg.Font;
                toolTip1.SetToolTip(btnCommentFont, Auxi_Convert.FontInDetails(fontComment));
                if (listComments.SelectedIndices.Count > 0)
                {
                    int iComment = listComments.SelectedIndices[0];
                    plot.Comments[iComment].Font = fontComment;
                    // With a selected comment, the owner's mover is refreshed after the font
                    // change, whether or not the comment is visible. Changed is raised only for a
                    // visible one.
                    MoverRenewAttempt();
                    if (plot.Comments[iComment].Visible)
                        if (changed != null)
                            changed(this, new System.EventArgs());
                }
            }
        }
        //------------------------------------------------------------------------------
        /// <summary>
        /// <para>Обработчик события "Изменение размеров списка".</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ClientSizeChanged_listComments(object sender, EventArgs e)
        {
            // Column width can be changed only after ClientSize has been established:
            listComments.Columns[0].Width = listComments.Width - (SystemInformation.VerticalScrollBarWidth + 4);
        }
        /// <summary>
        /// <para>Отображение шкалы в соответствии со свойством Visible.</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ItemCheck_listScales(object sender, ItemCheckEventArgs e)
        {
            if (bAfterInit)       // Списки не готовы до вызова процедуры FillCommentsList().
            {
                bool bHor;
                // Maps the row back to a scale. With HorScalesCount = 2, row 1 is HorScale(1) and
                // row 3 is VerScale(1).
                int i = e.Index;
                if (i < plot.HorScalesCount)
                    plot.HorScale(i, out bHor).Visible = e.NewValue == CheckState.Checked;
                else
                    plot.VerScale(i - plot.HorScalesCount, out bHor).Visible = e.NewValue == CheckState.Checked;
                // After the visibility change, plot.DefineCover is called and the owner's mover is
                // renewed.
                plot.DefineCover();
                MoverRenewAttempt();        // Обновление Mover'а клиентского окна.
                if (changed != null)
                    changed(this, new System.EventArgs());
            }
        }
        //----------------------------------------------------------------------
        /// <summary>
        /// <para>Выбор шкалы для панели Scales.</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SelectedIndexChanged_listScales(object sender, System.EventArgs e)
        {
            // index defaults to 0. Only an actual selection sets it and updates the plot.
            ListView listTmp = (ListView)sender;
            int index = 0;
            if (listTmp.SelectedIndices.Count > 0)
            {
                index = listTmp.SelectedIndices[0];
                // Uses the same split as ScalesInList. With two horizontal scales, row 2 sets
                // VerScaleSelected = 0.
                if (index < plot.HorScalesCount)
                    plot.HorScaleSelected = index;
                else if (index < plot.HorScalesCount + plot.VerScalesCount)
                    plot.VerScaleSelected = index - plot.HorScalesCount;
                if (changed != null)
                    changed(this, new System.EventArgs());
            }
        }
        //----------------------------------------------------------------------
        /// <summary>
        /// <para>Изменение цвета рамки.</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ea"></param>
        private void Click_btnBorderClr(object sender, System.EventArgs ea)
        {
            // The dialog opens on the current border color. On OK, the plot, the tooltip and the
            // Changed subscribers are updated.
            ColorDialog dlg = new ColorDialog();
            dlg.Color = plot.Underlayer.BorderColor;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                plot.Underlayer.BorderColor = dlg.Color;
                toolTip1.SetToolTip(btnBorderClr,
                    Auxi_Convert.ClrToStr(plot.Underlayer.BorderColor, ColorStr.IN_ROWS_WITH_LETTERS));
                if (changed != null)
                    changed(this, new System.EventArgs());
            }
        }
        /// <summary>
        /// <para>Изменение цвета линий сетки.</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ea"></param>
        private void Click_btnVerGridClr(object sender, System.EventArgs ea)
        {
            // The dialog opens on the current vertical grid color. On OK, the plot, the tooltip
            // and the Changed subscribers are updated.
            ColorDialog dlg = new ColorDialog();
            dlg.Color = plot.Underlayer.VerGridColor;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                plot.Underlayer.VerGridColor = dlg.Color;
                toolTip1.SetToolTip(btnVerGridClr,
                    Auxi_Convert.ClrToStr(plot.Underlayer.VerGridColor, ColorStr.IN_ROWS_WITH_LETTERS));
                if (changed != null)
                    changed(this, new System.EventArgs());
            }
        }
        //----------------------------------------------------------------------
        /// <summary>
        /// <para>Изменение цвета горизонтальных линий сетки.</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ea"></param>
        private void Click_btnHorGridClr(object sender, System.EventArgs ea)
        {
            // The horizontal grid color is edited the same way as the vertical one.
            ColorDialog dlg = new ColorDialog();
            dlg.Color = plot.Underlayer.HorGridColor;
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                plot.Underlayer.HorGridColor = dlg.Color;
                toolTip1.SetToolTip(btnHorGridClr,
                    Auxi_Convert.ClrToStr(plot.Underlayer.HorGridColor, ColorStr.IN_ROWS_WITH_LETTERS));
                if (changed != null)
                    changed(this, new System.EventArgs());
            }
        }
        //----------------------------------------------------------------------
        /// <summary>
        /// <para>Метод для выбора цвета подложки диаграммы.</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Click_btnBackClr(object sender, EventArgs e)
        {
            // The dialog shows the opaque version of the current back color.
            ColorDialog dlg = new ColorDialog();
            dlg.Color = Auxi_Colours.NontransparentColor(plot.Underlayer.BackColor);
            if (dlg.ShowDialog() == DialogResult.OK)
            {
                // The choice is stored as BasicBackColor. The tooltip and brush then read
                // BackColor after this assignment.
                plot.Underlayer.BasicBackColor = dlg.Color;
                toolTip1.SetToolTip(btnBackClr,
                    Auxi_Convert.Clr_RGBTransparency(plot.Underlayer.BackColor, ColorStr.IN_ROWS_WITH_LETTERS));
                // The brush is renewed only if the underlayer is drawn, the same condition under
                // which OnLoad created it.
                if (bDrawUnderlayer)
                    brushUnderlayer = new SolidBrush(plot.Underlayer.BackColor);
                if (changed != null)
                    changed(this, new System.EventArgs());
                Invalidate();
            }
        }
        //----------------------------------------------------------------------
        /// <summary>
        /// <para>Метод, вызывающий окно с информацией о библиотеке.</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Click_logo(object sender, EventArgs e)
        {
            // The about dialog opens at the screen point of the logo button's center and runs
            // modally.
            Form_AboutLibrary dlg = new Form_AboutLibrary(PointToScreen(Auxi_Geometry.Middle(buttonLogo.Bounds)));
            dlg.ShowDialog();
        }
        #endregion
        //----------------------------------------------------------------------------------
        #region Обработчики контекстного меню на графическом окружении

        //------------------------------------------------------------------------------
        /// <summary>
        /// <para>Подготовка контекстного меню над представлениями линий по переходам.</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Opening_menuOnLines(object sender, CancelEventArgs e)
        {
            // При однослойном графике удаление невозможно.
            menuOnLines.Items["miDeleteSample"].Enabled = iTouchedSample >= 0 && plot.Lines.Count > Plot.MinLines;
        }
        //----------------------------------------------------------------------------------
        /// <summary>
        /// <para>Добавление новой линии с последующей коррекцией mover'а, списков и графика.</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Click_miAddSample(object sender, EventArgs e)
        {
            // The new line's color comes from the predefined color list, indexed by the current
            // line count.
            Color clr = Auxi_Colours.ColorPredefined(plot.Lines.Count);
            // The new line is a plain line with a pen of that color and a circle marker of twice
            // Marker.MinHalfSize.
            plot.AddLine(new MarkedLine(MarkedLineType.PureLine, new Pen(clr), new Marker(MarkerType.Circle, clr,
                2 * Marker.MinHalfSize)));
            if (changed != null)
                changed(this, new System.EventArgs());
            //------------------------------
            CreateLineSamples();
            RenewMover();
            Invalidate();
            // Opens the color dialog on the new line, which is the last one.
            TuneColorParams(plot.Lines.Count - 1);
        }
        /// <summary>
        /// <para>Модификация выделенных линий.</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Click_miModifySamples(object sender, EventArgs e)
        {
            TuneColorParams(0);
        }
        /// <summary>
        /// <para>Удаление выбранного образца линии с последующей коррекцией окна графика.</para>
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Click_miDeleteSample(object sender, EventArgs e)
        {
            // The line count is checked against Plot.MinLines here as well as when the menu opens.
            if (plot.Lines.Count > Plot.MinLines)
            {
                // iTouchedSample comes from the right click in OnMouseUp. The menu disables this
                // item when that index is -1.
                plot.RemoveLine(iTouchedSample);
                //-------------------------------
                if (changed != null)
                    changed(this, new System.EventArgs());
                //----------------------------
                CreateLineSamples();
                RenewMover();
                Invalidate();
            }
        }
        //----------------------------------------------------------------------------------
        /// <summary>
        /// <para>Вызов формы для ввода цвета и шага образца выбранной линии по переходам.</para>
        /// </summary>
        /// <param name="iLine"></param>
        private void TuneColorParams(int iLine)
        {
           // The dialog edits the plot's lines starting at iLine.
           Form_PlotClrParams dlg = new Form_PlotClrParams(plot, iLine);
           if (DialogResult.OK == dlg.ShowDialog())
           {
              // Nothing is written to the plot unless the dialog returns OK. After saving, the
              // samples and the mover are rebuilt from the new line settings.
              dlg.SaveColorParams();
              // График оповещается об изменениях:
              if (changed != null)
                 changed(this, new System.EventArgs());
              CreateLineSamples();
              RenewMover();
              Invalidate();
           }
        }
        #endregion
        //----------------------------------------------------------------------------------
        #region Работа с реестром
        //------------------------------------------------------------------------------
        /// <summary>
        /// <para>Сохранение информации о состоянии окна методом SaveInfoToRegistry.</para>
        /// </summary>
        private void SaveInfoToRegistry()
        {
            // Проверка существования раздела:
            string strSubkey = Auxi_DLL_Internal.PathDefinedByExecutable();
            // The subkey is the path from the executable plus strAddRegKey.
            strSubkey += strAddRegKey;
            // Any exception while saving is swallowed by the empty catch, and the finally block
            // closes the key if it was opened.
            RegistryKey regkey = null;
            try
            {
                // CreateSubKey opens the key, or creates it if it is missing.
                regkey = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(strSubkey);
                if (regkey != null) // Если раздел ПРИЛОЖЕНИЯ найден или создан, то он открывается
                {
                    //------------------------------ Дополнительные компоненты информации:
                    regkey.SetValue(nameSizes, new string[]{version.ToString(),
                        // Обший шрифт:
                        Font.Name,
                        Font.SizeInPoints.ToString(),
                        ((int)Font.Style).ToString(),
                        // Форма:
                        ClientSize.Width.ToString(),
                        ClientSize.Height.ToString(),
                         // группа Borders:
                        btnBorderClr.Left.ToString(),
                        btnBorderClr.Top.ToString(),
                        // группа Grids:
                        btnVerGridClr.Left.ToString(),
                        btnVerGridClr.Top.ToString(),
                        btnHorGridClr.Left.ToString(),
                        btnHorGridClr.Top.ToString(),
                        // Ползунок:
                        btnBackClr.Left.ToString(),
                        btnBackClr.Top.ToString()}, RegistryValueKind.MultiString);
                    // Each object writes its own values under the name given here.
                    // RestoreFromRegistry must read the same names.
                    rrLineSamples.IntoRegistry(regkey, "RR_Lines");
                    rrMap.IntoRegistry(regkey, "RR_Map");
                    groupLines.IntoRegistry(regkey, "Lines");
                    groupComments.IntoRegistry(regkey, "Comments");
                    scScales.IntoRegistry(regkey, "Scales");
                    rrBorderStyles.IntoRegistry(regkey, "RR_BorderStyles");
                    rrSketch.IntoRegistry(regkey, "RR_Sketch");
                    groupBorders.IntoRegistry(regkey, "Borders");
                    rrVerGrid.IntoRegistry(regkey, "RR_VerGrid");
                    rrHorGrid.IntoRegistry(regkey, "RR_HorGrid");
                    groupGrids.IntoRegistry(regkey, "Grids");
                    trackbarTransparency.IntoRegistry(regkey, "Track");
                    groupArea.IntoRegistry(regkey, "Area");
                }
            }
            catch { }
            finally { if (regkey != null) regkey.Close(); }
        }
        //------------------------------------------------------------------------------
        /// <summary>
        /// <para>Восстановление графического окружения формы из реестра.</para>
        /// </summary>
        private void RestoreFromRegistry()
        {
            // Проверка существования раздела:
            string strSubkey = Auxi_DLL_Internal.PathDefinedByExecutable();
            // The path is built the same way as in SaveInfoToRegistry, so the saved key is found.
            strSubkey += strAddRegKey;
            // Any failure, such as a missing value of the wrong type or a non-numeric version, is
            // caught, and bRestore stays false.
            RegistryKey regkey = null;
            try
            {
                // OpenSubKey returns null when the key is absent. In that case nothing is restored
                // and OnLoad uses DefaultView.
                regkey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(strSubkey);
                if (regkey != null)
                {
                    string[] strTmp = (string[])regkey.GetValue(nameSizes);
                    // A layout is accepted only when it has exactly 14 entries and leads with
                    // version. Anything else keeps bRestore false, and OnLoad then builds the
                    // default layout.
                    if (strTmp != null && strTmp.Length == 14 && Convert.ToInt32(strTmp[0]) == version)
                    {
                        // Шрифты:
                        Font = Auxi_Convert.ToFont(strTmp, 1);
                        // Форма:
                        ClientSize = Auxi_Convert.ToSize(strTmp, 4);
                        // группа Borders:
                        btnBorderClr.Location = Auxi_Convert.ToPoint(strTmp, 6);
                        // группа Grids:
                        btnVerGridClr.Location = Auxi_Convert.ToPoint(strTmp, 8);
                        // The positions match the save order: the font is read from index 1 (name,
                        // size, style), the client size from 4, and the button points from 6, 8,
                        // 10 and 12.
                        btnHorGridClr.Location = Auxi_Convert.ToPoint(strTmp, 10);
                        // Ползунок:
                        btnBackClr.Location = Auxi_Convert.ToPoint(strTmp, 12);
                        // ResizableRectangle и ArbitraryGroup:
                        rrLineSamples = ResizableRectangle.FromRegistry(regkey, "RR_Lines",
                            new Delegate_Draw(Draw_Lines), null);
                        // bRestore becomes true only when all thirteen objects read below are
                        // non-null. Otherwise the method returns early and DefaultView replaces
                        // them, including the client size and button locations, while the restored
                        // Font stays.
                        if (rrLineSamples != null)
                            rrLineSamples.AreaCursor = Cursors.Hand;
                        //------------------------------------------------------
                        rrMap = ResizableRectangle.FromRegistry(regkey, "RR_Map",
                            new Delegate_Draw(Draw_Map), null);
                        // The lines group is read after both rectangles, because its bounds
                        // delegate unions them.
                        if (rrMap != null)
                            rrMap.AreaCursor = Cursors.Hand;
                        //------------------------------------------------------
                        groupLines = ArbitraryGroup.FromRegistry(this,
                            regkey,
                            "Lines",
                            new Delegate_Bounds(ElemsArea_groupLines),
                            new Delegate_Draw(DrawElems_groupLines),
                            new Delegate_Move(SynchroMove_groupLines),
                            new Delegate_IntoMover(IntoMover_groupLines));
                        //------------------------------------------------------
                        // ElasticGroup
                        groupComments = ElasticGroup.FromRegistry(this, regkey, "Comments", ctrlsAllInCommentGroup);
                        // SolitaryControl
                        scScales = SolitaryControl.FromRegistry(regkey, "Scales", listScales);
                        //------------------------------------------------------
                        rrBorderStyles = ResizableRectangle.FromRegistry(regkey, "RR_BorderStyles",
                            new Delegate_Draw(Draw_BorderStyles), null);
                        // The cursor is set only when the styles area was read. A null here
                        // prevents the restore.
                        if (rrBorderStyles != null)
                            rrBorderStyles.AreaCursor = Cursors.Hand;
                        //------------------------------------------------------
                        rrSketch = ResizableRectangle.FromRegistry(regkey, "RR_Sketch",
                            new Delegate_Draw(Draw_Sketch), null);
                        // The sketch is read before groupBorders, whose bounds delegate uses it.
                        if (rrSketch != null)
                            rrSketch.AreaCursor = Cursors.Hand;
                        //------------------------------------------------------
                        // ArbitraryGroup
                        groupBorders = ArbitraryGroup.FromRegistry(this,
                            regkey,
                            "Borders",
                            new Delegate_Bounds(ElemsArea_groupBorders),
                            new Delegate_Draw(DrawElems_groupBorders),
                            new Delegate_Move(SynchroMove_groupBorders),
                            new Delegate_IntoMover(IntoMover_groupBorders));
                        //------------------------------------------------------
                        rrVerGrid = ResizableRectangle.FromRegistry(regkey, "RR_VerGrid",
                            new Delegate_Draw(Draw_VerGrid), null);
                        // The vertical-grid area must be read before groupGrids. A null here
                        // prevents the restore.
                        if (rrVerGrid != null)
                            rrVerGrid.AreaCursor = Cursors.Hand;
                        //------------------------------------------------------
                        rrHorGrid = ResizableRectangle.FromRegistry(regkey, "RR_HorGrid",
                            new Delegate_Draw(Draw_HorGrid), null);
                        // The horizontal-grid area, also used by groupGrids' bounds delegate.
                        if (rrHorGrid != null)
                            rrHorGrid.AreaCursor = Cursors.Hand;
                        //------------------------------------------------------
                        // ArbitraryGroup
                        groupGrids = ArbitraryGroup.FromRegistry(this,
                            regkey,
                            "Grids",
                            new Delegate_Bounds(ElemsArea_groupGrids),
                            new Delegate_Draw(DrawElems_groupGrids),
                            new Delegate_Move(SynchroMove_groupGrids),
                            new Delegate_IntoMover(IntoMover_groupGrids));
                        //------------------------------------------------------
                        // Trackbar.
                        trackbarTransparency = Trackbar.FromRegistry(this, regkey, "Track",
                           new Delegate_Draw(Draw_Transparency));
                        // ArbitraryGroup:
                        groupArea = ArbitraryGroup.FromRegistry(this,
                            regkey,
                            "Area",
                            new Delegate_Bounds(ElemsArea_AreaGroup),
                            new Delegate_Draw(DrawElems_AreaGroup),
                            new Delegate_Move(SynchroMove_AreaGroup),
                            new Delegate_IntoMover(IntoMover_AreaGroup));
                        //------------------------------------------------------
                        if (rrLineSamples == null || rrMap == null || groupLines == null || groupComments == null ||
                            scScales == null || rrBorderStyles == null || rrSketch == null || groupBorders == null ||
                            rrVerGrid == null || rrHorGrid == null || groupGrids == null || trackbarTransparency == null || groupArea == null)
                            return;
                        else
                            bRestore = true;
                    }
                    // On the early return above, the key is still closed by the finally block.
                    regkey.Close();
                }
            }
            catch { }
            finally { if (regkey != null) regkey.Close(); }
        }
        #endregion
        //------------------------------------------------------------------------------    
    }
}
