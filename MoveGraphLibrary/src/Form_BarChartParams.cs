/*
 * Edits the appearance of one BarChart: the colors of its sets and their filling proportions, the
 * chart's comments, which scales are shown, the base level, the border style and visibility, the
 * grid styles and colors, and the background color and transparency. Every edit writes straight
 * into the chart object given to the constructor and then raises Changed so the owner can redraw.
 * OnLoad either restores the form's layout from the registry or builds it in DefaultView. It then
 * creates the color samples and the filler and registers every movable element with a Mover
 * through RenewMover. The mouse handlers go through that Mover: a drag moves or resizes groups and
 * elements, while a short click (at most 3 pixels between press and release) on a style rectangle
 * picks a style. On closing, the font, the sizes and every element's position are saved under a
 * registry key built from the executable's path plus strAddRegKey.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Microsoft.Win32; // for accessing to the Windows registry
using System.Drawing.Drawing2D;
using MoveGraphLibrary.Properties;


namespace MoveGraphLibrary
{
/// <summary>
/// The form holds one reference to the chart and changes it in place. While the form is open, the
/// chart's ParamsForm points back to it: it is set at the end of OnLoad and cleared in
/// OnFormClosing. RefreshView is the public entry that resyncs the form after the chart has been
/// changed elsewhere.
/// </summary>
public class Form_BarChartParams :Form
    {
	  /// <summary>
	  /// Serves as the form's Name, as its initial Text, and as the last segment of the registry
	  /// path in SaveInfoToRegistry and RestoreFromRegistry. The constructor later replaces Text
	  /// with the caller's title.
	  /// </summary>
	  const string strAddRegKey = "Form_BarChartParams";

	  /// <summary>
	  /// Name of the multi-string registry value that holds the layout version, the selected font,
	  /// the client size and the locations of four color buttons, 14 strings in all.
	  /// </summary>
	  const string nameSizes       = "Sizes";

      /// <summary>
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      /// <summary>
      /// The components container owns the tooltip and both context menus, so disposing it here
      /// releases them together with the form.
      /// </summary>
      protected override void Dispose( bool disposing )
         {
         if( disposing && components != null )
            {
                components.Dispose();
            }
         base.Dispose( disposing );
         }

      /// <summary>
      /// Creates the controls with provisional positions, which DefaultView or RestoreFromRegistry
      /// later replace. It also wires every event handler. ContextMenuStripChanged is hooked to
      /// OnContextMenuChanged, and that handler is what actually shows a context menu after
      /// OnMouseUp assigns one.
      /// </summary>
      private void InitializeComponent()
         {
            this.components = new System.ComponentModel.Container();
            this.menuOnSamples = new System.Windows.Forms.ContextMenuStrip( this.components );
            this.miAddColor = new System.Windows.Forms.ToolStripMenuItem();
            this.miModifyColor = new System.Windows.Forms.ToolStripMenuItem();
            this.miDeleteColor = new System.Windows.Forms.ToolStripMenuItem();
            this.miReverseColors = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip( this.components );
            this.btnCommentClr = new System.Windows.Forms.Button();
            this.btnCommentFont = new System.Windows.Forms.Button();
            this.textNewComment = new System.Windows.Forms.TextBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnModify = new System.Windows.Forms.Button();
            this.listComments = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.btnDelete = new System.Windows.Forms.Button();
            this.btnHorGridClr = new System.Windows.Forms.Button();
            this.btnVerGridClr = new System.Windows.Forms.Button();
            this.btnBorderClr = new System.Windows.Forms.Button();
            this.btnBackClr = new System.Windows.Forms.Button();
            this.checkNumScale = new System.Windows.Forms.CheckBox();
            this.checkTextScale = new System.Windows.Forms.CheckBox();
            this.textBaseLevel = new System.Windows.Forms.TextBox();
            this.buttonLogo = new System.Windows.Forms.Button();
            this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip( this.components );
            this.miFormDefaultView = new System.Windows.Forms.ToolStripMenuItem();
            this.miFont = new System.Windows.Forms.ToolStripMenuItem();
            this.menuOnSamples.SuspendLayout();
            this.menuOnEmpty.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuOnSamples
            // 
            this.menuOnSamples.Items.AddRange( new System.Windows.Forms.ToolStripItem[] {
            this.miAddColor,
            this.miModifyColor,
            this.miDeleteColor,
            this.miReverseColors} );
            this.menuOnSamples.Name = "contextMenuOnClrSample";
            this.menuOnSamples.ShowImageMargin = false;
            this.menuOnSamples.Size = new System.Drawing.Size( 162, 92 );
            this.menuOnSamples.Opening += new System.ComponentModel.CancelEventHandler( this.OnOpening_menuOnSamples );
            // 
            // miAddColor
            // 
            this.miAddColor.Name = "miAddColor";
            this.miAddColor.Size = new System.Drawing.Size( 161, 22 );
            this.miAddColor.Text = "Add color...";
            this.miAddColor.Click += new System.EventHandler( this.Click_miAddColor );
            // 
            // miModifyColor
            // 
            this.miModifyColor.Name = "miModifyColor";
            this.miModifyColor.Size = new System.Drawing.Size( 161, 22 );
            this.miModifyColor.Text = "Modify color...";
            this.miModifyColor.Click += new System.EventHandler( this.Click_miModifyColor );
            // 
            // miDeleteColor
            // 
            this.miDeleteColor.Name = "miDeleteColor";
            this.miDeleteColor.Size = new System.Drawing.Size( 161, 22 );
            this.miDeleteColor.Text = "Delete color";
            this.miDeleteColor.Click += new System.EventHandler( this.Click_miDeleteColor );
            // 
            // miReverseColors
            // 
            this.miReverseColors.Name = "miReverseColors";
            this.miReverseColors.Size = new System.Drawing.Size( 161, 22 );
            this.miReverseColors.Text = "Reverse colors";
            this.miReverseColors.Click += new System.EventHandler( this.Click_miReverseColors );
            // 
            // btnCommentClr
            // 
            this.btnCommentClr.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
            this.btnCommentClr.Location = new System.Drawing.Point( 228, 147 );
            this.btnCommentClr.Name = "btnCommentClr";
            this.btnCommentClr.Size = new System.Drawing.Size( 28, 28 );
            this.btnCommentClr.TabIndex = 33;
            this.btnCommentClr.Click += new System.EventHandler( this.Click_btnCommentClr );
            // 
            // btnCommentFont
            // 
            this.btnCommentFont.Image = global::MoveGraphLibrary.Properties.Resources.Font;
            this.btnCommentFont.Location = new System.Drawing.Point( 228, 175 );
            this.btnCommentFont.Name = "btnCommentFont";
            this.btnCommentFont.Size = new System.Drawing.Size( 28, 28 );
            this.btnCommentFont.TabIndex = 32;
            this.btnCommentFont.Click += new System.EventHandler( this.Click_btnCommentFont );
            // 
            // textNewComment
            // 
            this.textNewComment.Location = new System.Drawing.Point( 22, 209 );
            this.textNewComment.MaximumSize = new System.Drawing.Size( 700, 700 );
            this.textNewComment.MinimumSize = new System.Drawing.Size( 70, 30 );
            this.textNewComment.Multiline = true;
            this.textNewComment.Name = "textNewComment";
            this.textNewComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textNewComment.Size = new System.Drawing.Size( 200, 62 );
            this.textNewComment.TabIndex = 5;
            // 
            // btnAdd
            // 
            this.btnAdd.Image = global::MoveGraphLibrary.Properties.Resources.Plus;
            this.btnAdd.Location = new System.Drawing.Point( 228, 243 );
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size( 28, 28 );
            this.btnAdd.TabIndex = 4;
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler( this.Click_AddComment );
            // 
            // btnModify
            // 
            this.btnModify.Image = global::MoveGraphLibrary.Properties.Resources.Change;
            this.btnModify.Location = new System.Drawing.Point( 228, 209 );
            this.btnModify.Name = "btnModify";
            this.btnModify.Size = new System.Drawing.Size( 28, 28 );
            this.btnModify.TabIndex = 3;
            this.btnModify.UseVisualStyleBackColor = true;
            this.btnModify.Click += new System.EventHandler( this.Click_btnModifyComment );
            // 
            // listComments
            // 
            this.listComments.CheckBoxes = true;
            this.listComments.Columns.AddRange( new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1} );
            this.listComments.FullRowSelect = true;
            this.listComments.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listComments.HideSelection = false;
            this.listComments.Location = new System.Drawing.Point( 22, 119 );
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
            this.listComments.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler( this.ItemCheck_listComments );
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Text";
            this.columnHeader1.Width = 175;
            // 
            // btnDelete
            // 
            this.btnDelete.Image = global::MoveGraphLibrary.Properties.Resources.DELETE;
            this.btnDelete.Location = new System.Drawing.Point( 228, 119 );
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size( 28, 28 );
            this.btnDelete.TabIndex = 0;
            this.btnDelete.UseVisualStyleBackColor = true;
            this.btnDelete.Click += new System.EventHandler( this.Click_btnDeleteComment );
            // 
            // btnHorGridClr
            // 
            this.btnHorGridClr.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
            this.btnHorGridClr.Location = new System.Drawing.Point( 404, 283 );
            this.btnHorGridClr.Name = "btnHorGridClr";
            this.btnHorGridClr.Size = new System.Drawing.Size( 28, 28 );
            this.btnHorGridClr.TabIndex = 27;
            this.btnHorGridClr.Click += new System.EventHandler( this.Click_btnHorGridClr );
            // 
            // btnVerGridClr
            // 
            this.btnVerGridClr.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
            this.btnVerGridClr.Location = new System.Drawing.Point( 404, 216 );
            this.btnVerGridClr.Name = "btnVerGridClr";
            this.btnVerGridClr.Size = new System.Drawing.Size( 28, 28 );
            this.btnVerGridClr.TabIndex = 30;
            this.btnVerGridClr.Click += new System.EventHandler( this.Click_btnVerGridClr );
            // 
            // btnBorderClr
            // 
            this.btnBorderClr.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
            this.btnBorderClr.Location = new System.Drawing.Point( 404, 131 );
            this.btnBorderClr.Name = "btnBorderClr";
            this.btnBorderClr.Size = new System.Drawing.Size( 28, 28 );
            this.btnBorderClr.TabIndex = 24;
            this.btnBorderClr.Click += new System.EventHandler( this.Click_btnBorderClr );
            // 
            // btnBackClr
            // 
            this.btnBackClr.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
            this.btnBackClr.Location = new System.Drawing.Point( 404, 366 );
            this.btnBackClr.Name = "btnBackClr";
            this.btnBackClr.Size = new System.Drawing.Size( 28, 28 );
            this.btnBackClr.TabIndex = 20;
            this.btnBackClr.Click += new System.EventHandler( this.Click_btnBackClr );
            // 
            // checkNumScale
            // 
            this.checkNumScale.AutoSize = true;
            this.checkNumScale.ForeColor = System.Drawing.SystemColors.Highlight;
            this.checkNumScale.Location = new System.Drawing.Point( 22, 331 );
            this.checkNumScale.Name = "checkNumScale";
            this.checkNumScale.Size = new System.Drawing.Size( 18, 17 );
            this.checkNumScale.TabIndex = 2;
            this.checkNumScale.UseVisualStyleBackColor = true;
            this.checkNumScale.Click += new System.EventHandler( this.Click_checkNumScale );
            // 
            // checkTextScale
            // 
            this.checkTextScale.AutoSize = true;
            this.checkTextScale.ForeColor = System.Drawing.SystemColors.Highlight;
            this.checkTextScale.Location = new System.Drawing.Point( 22, 304 );
            this.checkTextScale.Name = "checkTextScale";
            this.checkTextScale.Size = new System.Drawing.Size( 18, 17 );
            this.checkTextScale.TabIndex = 1;
            this.checkTextScale.UseVisualStyleBackColor = true;
            this.checkTextScale.Click += new System.EventHandler( this.Click_checkTextScale );
            // 
            // textBaseLevel
            // 
            this.textBaseLevel.Location = new System.Drawing.Point( 152, 330 );
            this.textBaseLevel.Name = "textBaseLevel";
            this.textBaseLevel.Size = new System.Drawing.Size( 70, 22 );
            this.textBaseLevel.TabIndex = 77;
            this.textBaseLevel.KeyDown += new System.Windows.Forms.KeyEventHandler( this.KeyDown_textBaseLevel );
            // 
            // buttonLogo
            // 
            this.buttonLogo.Anchor = ( (System.Windows.Forms.AnchorStyles)( ( System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left ) ) );
            this.buttonLogo.Image = global::MoveGraphLibrary.Properties.Resources.Logo;
            this.buttonLogo.Location = new System.Drawing.Point( 0, 390 );
            this.buttonLogo.Name = "buttonLogo";
            this.buttonLogo.Size = new System.Drawing.Size( 22, 22 );
            this.buttonLogo.TabIndex = 78;
            this.buttonLogo.UseVisualStyleBackColor = true;
            this.buttonLogo.Click += new System.EventHandler( this.Click_logo );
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
            this.miFormDefaultView.Click += new System.EventHandler( this.Click_miRestoreFormDefaultView );
            // 
            // miFont
            // 
            this.miFont.Name = "miFont";
            this.miFont.Size = new System.Drawing.Size( 192, 22 );
            this.miFont.Text = "Font...";
            this.miFont.Click += new System.EventHandler( this.Click_miFont );
            // 
            // Form_BarChartParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF( 8F, 16F );
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size( 454, 412 );
            this.Controls.Add( this.checkNumScale );
            this.Controls.Add( this.checkTextScale );
            this.Controls.Add( this.btnBackClr );
            this.Controls.Add( this.btnHorGridClr );
            this.Controls.Add( this.btnCommentClr );
            this.Controls.Add( this.buttonLogo );
            this.Controls.Add( this.btnVerGridClr );
            this.Controls.Add( this.btnBorderClr );
            this.Controls.Add( this.btnCommentFont );
            this.Controls.Add( this.btnAdd );
            this.Controls.Add( this.textNewComment );
            this.Controls.Add( this.listComments );
            this.Controls.Add( this.btnModify );
            this.Controls.Add( this.textBaseLevel );
            this.Controls.Add( this.btnDelete );
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = Form_BarChartParams.strAddRegKey;
            this.ShowIcon = false;
            this.Text = Form_BarChartParams.strAddRegKey;
            this.Load += new System.EventHandler( this.OnLoad );
            this.MouseUp += new System.Windows.Forms.MouseEventHandler( this.OnMouseUp );
            this.Paint += new System.Windows.Forms.PaintEventHandler( this.OnPaint );
            this.ContextMenuStripChanged += new System.EventHandler( this.OnContextMenuChanged );
            this.MouseDown += new System.Windows.Forms.MouseEventHandler( this.OnMouseDown );
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler( this.OnFormClosing );
            this.MouseMove += new System.Windows.Forms.MouseEventHandler( this.OnMouseMove );
            this.menuOnSamples.ResumeLayout( false );
            this.menuOnEmpty.ResumeLayout( false );
            this.ResumeLayout( false );
            this.PerformLayout();

         } // closing of InitializeComponent method

      #region event Validate

      /// <summary>
      /// Raised with this form as sender after nearly every edit of the chart. Each raise site
      /// checks it for null first, because it stays null until someone subscribes.
      /// </summary>
      event EventHandler changed = null;   // invoked if barchart on a form has been changed

         /// <summary>
         /// Exposes the private field only for subscribing and unsubscribing, so only code inside
         /// the form can raise it.
         /// </summary>
         public event EventHandler Changed
            {
            add    { changed += value; }
            remove { changed -= value; }
            }
      #endregion event Validate


	  ToolTip toolTip1;

      ContextMenuStrip menuOnSamples;

        ToolStripMenuItem miAddColor;
        ToolStripMenuItem miDeleteColor;
        ToolStripMenuItem miReverseColors;

        Button btnCommentClr;
        Button btnCommentFont;
        TextBox textNewComment;
        Button btnAdd;
        Button btnModify;
        ListView listComments;
        ColumnHeader columnHeader1;
        Button btnDelete;
        Button btnHorGridClr;
        Button btnVerGridClr;
        Button btnBorderClr;
        Button btnBackClr;
        CheckBox checkTextScale;
        CheckBox checkNumScale;
        TextBox textBaseLevel;
        Button buttonLogo;
        ToolStripMenuItem miModifyColor;
        ContextMenuStrip menuOnEmpty;
        ToolStripMenuItem miFormDefaultView;
        ToolStripMenuItem miFont;



      /// <summary>
      /// Written as the first string of the saved layout. RestoreFromRegistry accepts a saved
      /// layout only when that string parses to the same number, so any change to the layout's
      /// format or order must change this value too.
      /// </summary>
      const int version = 609;
      /// <summary>
      /// One RectInsideRect per chart color, kept in the same order as barchart.Colors, so sample i
      /// shows color i. CreateRectSamples rebuilds the list each time the colors change.
      /// </summary>
      List<RectInsideRect> samples = new List<RectInsideRect>();

      BarChart barchart;

      /// <summary>
      /// May be null. When it is, ViewByMoverStatus disables the whole comments group.
      /// MoverRenewAttempt calls it after changes that alter what is shown on the owner's side:
      /// scale visibility and comment edits.
      /// </summary>
      Delegate_NoParams RenewParentMover;

      /// <summary>
      /// Screen point passed to Auxi_Common.FormPosition in OnLoad to place the form.
      /// </summary>
      Point ptInit; // screen point for positioning the form

      /// <summary>
      /// Inner margin between rrFilling's edges and the filler strip. It is used on the left, top
      /// and right sides when the strip is placed.
      /// </summary>
      int spaceAroundFiller = 10;
      /// <summary>
      /// Together with spaceAroundFiller these give rrFilling a fixed height of 10+4+6+10 = 30
      /// pixels, and the filler strip a height of 4.
      /// </summary>
      int hFiller = 4, hTicks = 6;

      /// <summary>
      /// Relative position of a color button (coefBtnX, coefBtnY) and of the sketch (coef_X2,
      /// coef_Y2) inside a style rectangle. They are captured in OnMouseDown and applied in
      /// OnMouseMove, so those elements keep the same relative place while the rectangle is resized
      /// or moved.
      /// </summary>
      double coefBtnX, coefBtnY,
             coef_X2, coef_Y2;

      /// <summary>
      /// Holds every movable element of the form, in the order RenewMover builds. All mouse
      /// handling goes through it.
      /// </summary>
      Mover mover;
      /// <summary>
      /// The distance between these two points decides whether a mouse release counts as a click
      /// (at most 3 pixels). ptMouse_Up also sets where a context menu appears.
      /// </summary>
      Point ptMouse_Down, ptMouse_Up;

      /// <summary>
      /// groupColors frames rrSamples, which holds the samples, and rrFilling, which holds the
      /// filler. Its area is the union of those two rectangles.
      /// </summary>
      ArbitraryGroup groupColors;
            ResizableRectangle rrSamples;
            ResizableRectangle rrFilling;
            TwoEndFiller       filler;

      /// <summary>
      /// The two smaller arrays each become one DominantControl in DefaultView. The flat
      /// ctrlsAllInCommentGroup array is what ElasticGroup.FromRegistry receives when the group is
      /// restored.
      /// </summary>
      ElasticGroup groupComments;
            Control[] ctrlsComments,
                      ctrlsNewComment,
                      ctrlsAllInCommentGroup;

      ElasticGroup groupScales;
            Control[]         ctrlsScales;
      CommentedControl ccBaseLevel;

      /// <summary>
      /// rrBorderStyles shows the line styles to choose from. rrSketch is a small square whose four
      /// edge strips switch the individual borders on and off.
      /// </summary>
      ArbitraryGroup groupBorders;
            ResizableRectangle rrBorderStyles,
                               rrSketch;
            /// <summary>
            /// The brush fills the strips of visible borders, and the pen outlines all four strips.
            /// Both use the shade computed in the constructor.
            /// </summary>
            SolidBrush         brushOnBorderSketch;
            Pen                penOnBorderSketch;
            /// <summary>
            /// Thickness in pixels of each edge strip on the sketch.
            /// </summary>
            int                dwStrip = 8;
            /// <summary>
            /// Refilled on every Draw_Sketch, in the order left, top, right, bottom, which is also
            /// the index order of Underlayer.ShowBorders. OnMouseUp hit-tests against the
            /// rectangles from the last paint.
            /// </summary>
            Rectangle[]        rcBorder = new Rectangle[4];
                  // clickable rectangles perceived as the borders on the sketch

      ArbitraryGroup groupGrids;
            ResizableRectangle rrVerGrid,
                               rrHorGrid;

      /// <summary>
      /// The trackbar sets the transparency of the chart's background color. btnBackClr in the same
      /// group sets the color itself.
      /// </summary>
      ArbitraryGroup groupArea; // color area around the main rectangle
            Trackbar trackbarTransparency;

      /// <summary>
      /// Index of the right-clicked sample, or -1 when the right click landed on rrSamples outside
      /// any sample. The Modify and Delete menu items act on this index.
      /// </summary>
      int          iTouchedSample = -1;

      /// <summary>
      /// Font for group titles, control comments and trackbar labels. It is saved to and restored
      /// from the registry.
      /// </summary>
      Font  fntSelected;

        /// <summary>
        /// Font and color for a new comment. They also track the comment selected in the list, so
        /// the font and color buttons edit that comment.
        /// </summary>
        Font  fontComment;
        Color clrComment;

      /// <summary>
      /// bDrawUnderlayer is decided once in OnLoad, from Transparency &lt; 1.0, and is not
      /// recomputed later. When it is true, the sample, style and grid areas are painted with
      /// brushUnderlayer. OnMouseMove recreates that brush as the transparency slider moves.
      /// </summary>
      bool           bDrawUnderlayer;
      SolidBrush     brushUnderlayer;

      /// <summary>
      /// Sizes the controls had before any layout was applied. The constructor records them, and
      /// Click_miRestoreFormDefaultView puts them back.
      /// </summary>
      Size size_default_listComments,
           size_default_textNewComment,
           size_default_textBaseLevel;

      /// <summary>
      /// bSourceDeclared keeps CreateRectSamples idle until OnLoad has read the chart. bAfterInit
      /// keeps ItemCheck from editing the chart while the list is filled during loading. bRestore
      /// becomes true only when every element was restored from the registry.
      /// </summary>
      bool bSourceDeclared = false,
           bAfterInit      = false,
           bRestore        = false;


      /// <summary>
      /// Builds the controls and the fixed arrays of controls, records the default sizes, and
      /// prepares the sketch brush and pen. The groups and movable elements are built later, in
      /// OnLoad.
      /// </summary>
      public Form_BarChartParams(BarChart chartSrc,
                                 string   strTitle,
                                 Delegate_NoParams moverRenew,
                                 Point ptScreen)
         {

         InitializeComponent();

         // The Mover is bound to this form and receives its elements later, in RenewMover.
         mover = new Mover(this);
         mover.Clipping = Clipping.Safe;

         // The chart is kept by reference, so every edit on this form changes the caller's chart
         // at once.
         barchart = chartSrc; // save external link for constants

         this.Text = strTitle;

         // Stored as given; a null delegate is allowed and disables comment editing.
         RenewParentMover = moverRenew;

         ptInit = ptScreen;

       // Collections of subordinates
         ctrlsComments = new Control[] { listComments,
                                         btnDelete,
                                         btnCommentClr,
                                         btnCommentFont };

         // The new-comment text box and its Modify and Add buttons move as one unit inside
         // groupComments.
         ctrlsNewComment = new Control[] { textNewComment,
                                           btnModify,
                                           btnAdd };

         // Same seven controls as the two arrays above, as one list for restoring the group from
         // the registry.
         ctrlsAllInCommentGroup = new Control[] {
                                           listComments,
                                           btnDelete,
                                           btnCommentClr,
                                           btnCommentFont,

                                           textNewComment,
                                           btnModify,
                                           btnAdd
                                           };

         // The two scale checkboxes, passed as a group when the scales group is restored.
         ctrlsScales = new Control[] { checkTextScale,
                                       checkNumScale
                                     };

       // Remembering the sizes which has been chosen on the form's designer
         size_default_listComments = listComments.Size;
         size_default_textNewComment = textNewComment.Size;
         size_default_textBaseLevel = textBaseLevel.Size;

         // The group fonts start as the form's own font until the registry or the Font menu
         // changes them.
         fntSelected = this.Font;

         // New comments start with the form's font and text color.
         fontComment = this.Font;
         clrComment  = this.ForeColor;

       //
       // Constructing a sketch of borders selected
         Color clrShade = Auxi_Colours.IntermediateClr(0.8, // coefficient for light distillation
                                                       BackColor,
                                                       ControlPaint.Dark(BackColor));

         // The shade lies between the back color and its darker variant, with coefficient 0.8, so
         // the sketch strips stand out only slightly from the form.
         brushOnBorderSketch = new SolidBrush(clrShade);
         penOnBorderSketch   = new Pen(clrShade);
         } // closing of constructor


   /// <summary>
   /// The order here matters. Layout comes first, then the chart-dependent pictures, then the
   /// control values, then the Mover, and finally enabling the event handlers.
   /// </summary>
   void OnLoad(object sender, EventArgs e)
      {
        // Restoring either succeeds for every element and sets bRestore, or DefaultView rebuilds
        // all elements, replacing any partially restored ones.
        RestoreFromRegistry();
      if (! bRestore)
         DefaultView();

      // A fully transparent background (coefficient 1.0) is never painted behind the sample, style
      // and grid areas.
      bDrawUnderlayer = (barchart.Underlayer.Transparency < 1.0);
      if (bDrawUnderlayer)
          brushUnderlayer = new SolidBrush(barchart.Underlayer.BackColor);

      // Must be set before the next call. Otherwise CreateRectSamples returns without building
      // anything, which is what happened during DefaultView.
      bSourceDeclared = true;

      CreateRectSamples();

      // The filler strip is inset by spaceAroundFiller from rrFilling's left, top and right edges
      // and is hFiller high. For example, with Left 24, Top 82 and Right 256, the strip runs from
      // (34, 92) to (246, 96).
      Rectangle rcMain = rrFilling.Rectangle;
      int top    = rcMain.Top   +spaceAroundFiller,
          bottom = top + hFiller;
          Rectangle rcStrip = Rectangle.FromLTRB(rcMain.Left  +spaceAroundFiller,
                                               top,
                                               rcMain.Right -spaceAroundFiller,
                                               bottom);
      CreateFiller(rcStrip);

        checkTextScale.Checked = barchart.ShowTextScale;
        checkNumScale.Checked = barchart.ShowNumScale;

        // The base level is shown in the numeric scale's format, the same format
        // KeyDown_textBaseLevel uses after an edit.
        textBaseLevel.Text = barchart.BaseLevel.ToString(barchart.NumScale.ValuesFormat);

      // The slider's initial position comes from the alpha of the background color, not from
      // Underlayer.Transparency.
      trackbarTransparency.SliderPositionCoefficient =
                                 Auxi_Colours.Transparency(barchart.Underlayer.BackColor);

      // Runs while bAfterInit is still false, so checking the visible comments here does not
      // trigger chart edits in ItemCheck_listComments.
      FillCommentsList();

      toolTip1.SetToolTip(btnBackClr,      Auxi_Convert.Clr_RGBTransparency(barchart.Underlayer.BackColor,  ColorStr.IN_ROWS_WITH_LETTERS));
      toolTip1.SetToolTip(btnBorderClr,    Auxi_Convert.ClrToStr(barchart.Underlayer.BorderColor,   ColorStr.IN_ROWS_WITH_LETTERS));
      toolTip1.SetToolTip(btnVerGridClr,   Auxi_Convert.ClrToStr(barchart.Underlayer.VerGridColor,  ColorStr.IN_ROWS_WITH_LETTERS));
      toolTip1.SetToolTip(btnHorGridClr,   Auxi_Convert.ClrToStr(barchart.Underlayer.HorGridColor,  ColorStr.IN_ROWS_WITH_LETTERS));
      toolTip1.SetToolTip(btnCommentClr,   Auxi_Convert.ClrToStr(clrComment, ColorStr.IN_ROWS_WITH_LETTERS));
      toolTip1.SetToolTip(btnCommentFont,  Auxi_Convert.FontInDetails(fontComment));
      toolTip1.SetToolTip(buttonLogo,      Auxi_Common.LogoText);

      // From here on the chart can reach this form, for example to call RefreshView.
      barchart.ParamsForm = this;

      // Places the form relative to ptInit, within three quarters of the primary monitor's size.
      // On a 1920x1080 screen that is 1440 by 810.
      Location = Auxi_Common.FormPosition(this,
                                          ptInit,
                                          SystemInformation.PrimaryMonitorSize.Width  * 3 / 4,
                                          SystemInformation.PrimaryMonitorSize.Height * 3 / 4,
                                          0);

      // Must follow the creation of the samples and the filler, because those objects are
      // registered by reference.
      RenewMover();

      CommentButtonsView();

      // Both checks can only disable the comments group, so they come after CommentButtonsView,
      // which may have enabled some of its buttons.
      ViewByMoverStatus();
      ViewByImmutableParams();

      // From now on, checkbox changes in the comments list are written to the chart.
      bAfterInit = true;

      } // closing of method OnLoad



   /// <summary>
   /// Breaks the chart's link to the form before saving the layout.
   /// </summary>
   void OnFormClosing(object sender, FormClosingEventArgs fcea)
      {
      barchart.ParamsForm = null;
      SaveInfoToRegistry();
      } // closing of method OnFormClosing



   /// <summary>
   /// Builds every movable element and group from scratch and places them in three areas: colors,
   /// then comments, then scales and base level on the left; borders, grids and the main area on
   /// the right. It finishes by sizing the client area to fit. It replaces any elements made by
   /// RestoreFromRegistry.
   /// </summary>
   void DefaultView()  // defining the shapes and locations of the elements on the form
      {

      Spaces spaces = new Spaces(this);
      // Height of a line of text in the selected font. Half of it is added above the first element
      // of a group, where the group's title sits.
      int hLabel = Auxi_Geometry.RoundMeasureString(this, "String", fntSelected).Height;

      // Element 0 is used as the horizontal frame space and element 1 as the top frame space in
      // the offsets below.
      int[] rgFrameSpaces = ElasticGroup.DefaultFrameSpaces();


      // rrSamples and rrFilling are made as wide as the comments list plus the gap plus the delete
      // button, so that the color row spans the comments group beneath it.
      int widthCmnt = size_default_listComments.Width,
          rlFilling = widthCmnt + spaces.HorMin + btnDelete.Width,
          top, height;

     // Entities
      top    = 30;
      height = 40;

      Rectangle rcSamples = new Rectangle(24, top, rlFilling, height);

      // With a list width of 200 and a height of 40, the sample area can be resized between 66x20
      // and 400x80.
      rrSamples = new ResizableRectangle(rcSamples,
                                         new Size(widthCmnt/3, height/2),
                                         new Size(widthCmnt*2, height*2),
                                         Draw_RR_Samples);
      rrSamples.AreaCursor = Cursors.Hand;

      // Does nothing on the first layout, because bSourceDeclared is still false. It takes effect
      // when the default view is restored from the menu.
      CreateRectSamples();

      Rectangle rcMain = rrSamples.Rectangle;

      // 10 + 4 + 6 + 10 = 30 pixels. The minimum and maximum sizes below share this height, so
      // only the width of rrFilling can change.
      int height_rrFilling_rect = spaceAroundFiller+hFiller+hTicks+spaceAroundFiller;

      Rectangle rcFilling = new Rectangle(rcMain.Left,
                                          rcMain.Bottom + 12,
                                          rcMain.Width,
                                          height_rrFilling_rect);

      // Change_RR_Filling is the callback that refits the filler strip whenever rrFilling changes.
      rrFilling = new ResizableRectangle(rcFilling,
                                         new Size(widthCmnt/3, height_rrFilling_rect),
                                         new Size(widthCmnt*2, height_rrFilling_rect),
                                         Draw_RR_Filling,
                                         Change_RR_Filling);

      rcMain = rrFilling.Rectangle;

      int top_strip    = rcMain.Top    +spaceAroundFiller,
          bottom_strip = top_strip + hFiller;

          Rectangle rcStrip = Rectangle.FromLTRB(rcMain.Left  +spaceAroundFiller,
                                               top_strip,
                                               rcMain.Right -spaceAroundFiller,
                                               bottom_strip);

      CreateFiller(rcStrip);

      // The group's frame is computed from ElemsArea_groupColors. Setting its Location then moves
      // its elements through SynchroMove_groupColors.
      groupColors = new ArbitraryGroup(this, 
                                       new GroupVisibleParameters(this, false, true),
                                       "Colors and filling",
                                       ElemsArea_groupColors, DrawElems_groupColors,
                                       SynchroMove_groupColors, IntoMover_groupColors);

      groupColors.Location = new Point(spaces.FormSideSpace, spaces.FormTopSpace); // needed for groupScales


      int left;
      left = rrSamples.Left;

      // Places the list below the colors frame, with room for the Comments title: half a label
      // height plus the top frame space.
      listComments.Location = new Point(left, groupColors.FrameArea.Bottom+spaces.Ver_betweenFrames+hLabel/2+rgFrameSpaces[1]);

      textNewComment.Location = new Point(left, listComments.Bottom + spaces.VerMin);

      left = listComments.Right + spaces.HorMin;

      btnDelete.Location = new Point(left, listComments.Top);
      btnCommentClr.Location = new Point(left, btnDelete.Bottom);
      btnCommentFont.Location = new Point(left, btnCommentClr.Bottom);

      btnModify.Location = new Point(left, textNewComment.Top);
      // The Add button is aligned to the bottom of the text box and the Modify button to its top.
      btnAdd.Location = new Point(left, textNewComment.Bottom-btnAdd.Height);

     // Groups

      List<ElasticGroupElement> elems = new List<ElasticGroupElement>();

      elems.Add(new ElasticGroupElement(new DominantControl(ctrlsComments)));
      elems.Add(new ElasticGroupElement(new DominantControl(ctrlsNewComment)));

      groupComments = new ElasticGroup(this, elems, "Comments");
      groupComments.TitleFont = fntSelected;

      // The comments group starts at the same left edge as the colors group, one frame gap below
      // it.
      groupComments.Location = new Point(groupColors.Location.X,
                                         groupColors.FrameArea.Bottom+spaces.Ver_betweenFrames);



      // The second checkbox sits one text line plus the minimal gap below the first.
      checkNumScale.Location = new Point(checkTextScale.Left,
                                         checkTextScale.Top+hLabel+spaces.VerMin);

      groupScales = new ElasticGroup(this, 
                                     new CommentedControl[] {
                                            new CommentedControl(this, checkTextScale, Side.E, 0.5, "Texts", fntSelected),
                                            new CommentedControl(this, checkNumScale, Side.E, 0.5, "Numbers", fntSelected)
                                     }, 
                                     "Scales");

      groupScales.TitleFont = fntSelected;

      // The scales group starts to the right of the logo button and below the comments group.
      groupScales.Location = new Point(buttonLogo.Right + spaces.Hor_betweenFrames,
                                       groupComments.FrameArea.Bottom + spaces.Ver_betweenFrames);

      // The base-level box is bottom-aligned with the scales frame, and its "Base level" label
      // (Side.N) sits above it.
      textBaseLevel.Location = new Point(groupScales.FrameArea.Right + 2*spaces.Hor_betweenFrames,
                                         groupScales.FrameArea.Bottom - textBaseLevel.Height);

      ccBaseLevel = new CommentedControl(this, textBaseLevel, Side.N, 0,
                                         "Base level", fntSelected);

      Rectangle rcGrpColors = groupColors.FrameArea;

      // The right-hand column starts after the colors frame, one frame gap plus the horizontal
      // frame space to the right.
      left = rcGrpColors.Right + spaces.Hor_betweenFrames + rgFrameSpaces[0];

      // The style picker starts at 79x52 and can be resized between 40x34 and 200x120. It starts
      // on the same top line as the samples.
      Rectangle rcBorderStyles = new Rectangle(left, rrSamples.Top, 79, 52);

      rrBorderStyles = new ResizableRectangle(rcBorderStyles,
                                              new Size(40, 34), new Size(200, 120), // bounds for {width,height}
                                              Draw_BorderStyles);
      rrBorderStyles.AreaCursor = Cursors.Hand;

      // The sketch is 32x32 and sits 12 pixels right of the style picker. It is built without size
      // limits.
      Rectangle rcSketch = new Rectangle(rcBorderStyles.Right + 12,
                                         rcBorderStyles.Top,
                                         32, 32);

      rrSketch = new ResizableRectangle(rcSketch,
                                        Draw_Sketch);
      rrSketch.AreaCursor = Cursors.Hand;

      btnBorderClr.Location = new Point(rrSketch.Rectangle.Right + 12,
                                        rrSketch.Rectangle.Top);

      groupBorders = new ArbitraryGroup(this,
                                        new GroupVisibleParameters(this, false, true),
                                        "Borders",
                                        ElemsArea_groupBorders, DrawElems_groupBorders,
                                        SynchroMove_groupBorders, IntoMover_groupBorders);
      groupBorders.GroupVisibleParameters.TitleFont = fntSelected;
      groupBorders.Update();   // for defining frame bounds with the current shadow
        // It is not enough to execute the same by changing group's properties

      int widthGrid = rcSketch.Right - left;
      // The vertical-grid picker starts below the borders frame, leaving room for the Grids title.
      top = groupBorders.FrameArea.Bottom + spaces.Ver_betweenFrames + hLabel/2+rgFrameSpaces[1];

      // Both grid pickers are as wide as the style picker and the sketch together, measured from
      // the picker's left edge.
      Rectangle rcVerGrid = new Rectangle(left, top, widthGrid, 52);

      rrVerGrid = new ResizableRectangle(rcVerGrid,
                                         new Size(40,34), new Size(240, 240),
                                         Draw_VerGrid);
      rrVerGrid.AreaCursor = Cursors.Hand;

      btnVerGridClr.Location = new Point(rrVerGrid.Rectangle.Right + 12,
                                         rrVerGrid.Rectangle.Top);

      // The horizontal-grid picker sits 12 pixels below the vertical one and is 71 pixels high.
      rrHorGrid = new ResizableRectangle(new Rectangle(rcVerGrid.Left, rcVerGrid.Bottom+12,
                                                       rcVerGrid.Width, 71),
                                         new Size(40,34), new Size(240, 240),
                                         Draw_HorGrid);
      rrHorGrid.AreaCursor = Cursors.Hand;

      btnHorGridClr.Location = new Point(rrHorGrid.Rectangle.Right + 12,
                                         rrHorGrid.Rectangle.Top);

      groupGrids = new ArbitraryGroup(this, 
                                      new GroupVisibleParameters(this, false, true),
                                      "Grids",
                                      ElemsArea_groupGrids, DrawElems_groupGrids,
                                      SynchroMove_groupGrids, IntoMover_groupGrids);

     // Trackbar
      left += 4;
      // deltaTop and deltaHeight go both into the trackbar's top position and into its trough
      // parameters below.
      int deltaTop = 6,  
          deltaHeight = 4;
          
      int right = rrHorGrid.Rectangle.Right;
      top   = groupGrids.FrameArea.Bottom + spaces.Ver_betweenFrames
              + hLabel/2+rgFrameSpaces[1] + deltaTop + deltaHeight;

      // A horizontal slider from left to right with its marks on the north side, starting at the
      // chart's current transparency coefficient.
      TrackbarSlider skin = new TrackbarSlider(Side.N,
                                               new Point(left, top),
                                               new Point(right, top),
                                               barchart.Underlayer.Transparency);

      trackbarTransparency = new Trackbar(this, skin, true, deltaHeight, deltaTop, 11,   // parameters for trough
                                          Draw_Transparency);

     // Comments
      int radiusSlider = hLabel / 2;
      // Three labels are added in order: the title at the middle (index 0), "0" at the start
      // (index 1) and "1" at the end (index 2). Click_miFont depends on this order when it
      // replaces the end labels.
      trackbarTransparency.AddComment(0.5, radiusSlider, "Transparency",
                                      Font, 0, ForeColor, true); 
      trackbarTransparency.AddComment(0, radiusSlider, "0",
                                      Font, 0, ForeColor, false);
      trackbarTransparency.AddComment(1, radiusSlider, "1",
                                      Font, 0, ForeColor, false);

      // The background color button sits 12 pixels right of the slider's end, on the slider's top
      // line.
      btnBackClr.Location = new Point(right + 12, top);


      // Built last, because its frame bottom takes part in computing the client height below.
      groupArea = new ArbitraryGroup(this,
                                     new GroupVisibleParameters(this, false, true),
                                     "Main area",
                                     ElemsArea_AreaGroup, DrawElems_AreaGroup,
                                     SynchroMove_AreaGroup, IntoMover_AreaGroup);


      // Dimensioning the form
      ClientSize = new Size(groupBorders.FrameArea.Right  + spaces.FormSideSpace,
                            Math.Max(groupScales.FrameArea.Bottom, groupArea.FrameArea.Bottom) + spaces.FormBtmSpace);
      } // closing of method DefaultView



// groupColors

   void Draw_RR_Samples(Graphics grfx)
      {
      // The chart's background color is painted first, so the samples appear over it as they will
      // on the chart.
      if (bDrawUnderlayer)
          grfx.FillRectangle(brushUnderlayer, rrSamples.Rectangle);

      // Drawn from the last sample to the first, so sample 0 ends up on top where samples overlap.
      for (int i = samples.Count-1; i >= 0; i--)
          samples[i].Draw(grfx);

      ControlPaint.DrawBorder3D(grfx, rrSamples.Rectangle, Border3DStyle.Sunken);
      } // closing of method Draw_RR_Samples



   /// <summary>
   /// The filler draws its empty and colored parts. The sunken border frames the whole resizable
   /// area.
   /// </summary>
   void Draw_RR_Filling(Graphics grfx)
      {
      filler.Draw(grfx);

      ControlPaint.DrawBorder3D(grfx, rrFilling.Rectangle, Border3DStyle.Sunken);
      } // closing of method Draw_RR_Filling



   /// <summary>
   /// Keeps the filler strip 10 pixels inside rrFilling's left, top and right edges, 4 pixels high.
   /// For a rectangle from x 24 to x 256 the strip runs from 34 to 246.
   /// </summary>
   void Change_RR_Filling()
      {
      Rectangle rcFill = rrFilling.Rectangle;

     filler.Rectangle = Rectangle.FromLTRB(rcFill.Left   +spaceAroundFiller,
                                           rcFill.Top    +spaceAroundFiller,
                                           rcFill.Right  -spaceAroundFiller,
                                           rcFill.Top    +spaceAroundFiller +hFiller);
      } // closing of method Change_RR_Filling



   /// <summary>
   /// Rebuilds one sample per chart color, evenly spaced across rrSamples. The step is width/(n+1):
   /// for a width of 240 and 3 colors the step is 60, and the centers lie at Left+60, +120 and
   /// +180. Each sample is 10 wide and 6 pixels shorter than the area. With no colors the list ends
   /// up empty.
   /// </summary>
   void CreateRectSamples()
      {
      // Returns before the chart has been read in OnLoad.
      if (! bSourceDeclared)
          return;

      Color clrBack = BackColor,
            clrBold = ControlPaint.Dark(clrBack);

      Rectangle rcMain = rrSamples.Rectangle;
      int top     = rcMain.Top,
          bottom  = rcMain.Bottom;

      int y0 = (top + bottom) / 2,
          w  = 10, 
          h  = rcMain.Height - 6;
          
      int n      = barchart.Colors.Count,
          mainW  = rcMain.Width,
          step_x = mainW / (n+1),
          cntr_x = rcMain.Left + step_x;

      samples.Clear();

      for (int i = 0; i < n; i++, cntr_x += step_x)
         samples.Add(new RectInsideRect(rcMain, 
                                        new Point(cntr_x-w/2, y0-h/2), w,h,
                                        barchart.Colors[i],
                                        Color.Black, true));
      } // closing of method CreateRectSamples



   /// <summary>
   /// Re-spaces the existing samples with the same rule as CreateRectSamples, but keeps their
   /// current width and height. It reads samples[0], so at least one sample must exist.
   /// </summary>
   void SamplesStandardPlaces()
      {
      Rectangle rcMain = rrSamples.Rectangle;
      int top     = rcMain.Top,
          bottom  = rcMain.Bottom;

      int y0 = (top + bottom) / 2,
          w  = samples[0].Width,
          h  = samples[0].Height;
      int n      = samples.Count,
          mainW  = rcMain.Width,
          step_x = mainW / (n+1),
          cntr_x = rcMain.Left + step_x;

      for (int i = 0; i < n; i++, cntr_x += step_x)
          samples[i].Location = new Point(cntr_x-w/2, y0-h/2);

      } // closing of method SamplesStandardPlaces



   /// <summary>
   /// Creates a new filler object each time. The Mover must be renewed afterward, because the
   /// previous object is the one still registered.
   /// </summary>
   void CreateFiller(Rectangle rcStrip)
      {
      filler = new TwoEndFiller(rcStrip,
                                barchart.EmptyStartPart,
                                barchart.ColoredPart);
      } // closing of method CreateFiller



// other methods dealing with the pictures



   Rectangle ElemsArea_groupColors()
      {
      // The colors frame surrounds both resizable areas together.
      return Rectangle.Union(rrSamples.Rectangle, rrFilling.Rectangle);
      } // closing of method ElemsArea_groupColors



   /// <summary>
   /// Draws the samples and then the filler.
   /// </summary>
   void DrawElems_groupColors(Graphics grfx)
      {
      Draw_RR_Samples(grfx);
      Draw_RR_Filling(grfx);
      } // closing of method DrawElems_groupColors


   /// <summary>
   /// The sample area moves first. Each sample's bounding area is then set to the already shifted
   /// rectangle, and only after that is the sample itself shifted by the same delta.
   /// </summary>
   void SynchroMove_groupColors(int dx, int dy)
      {
      rrSamples.Move(dx, dy);
      foreach (RectInsideRect rr in samples)
          {
          rr.Areal = rrSamples.Rectangle; // deliberately executed BEFORE MOVING
          rr.Move(dx, dy);
          }

      rrFilling.Move(dx, dy);
      } // closing of method SynchroMove_groupColors



   /// <summary>
   /// Every insert goes to position iPos, pushing the previous ones behind it. The resulting order
   /// is filler, rrFilling, samples 0 to n-1, rrSamples, and groupColors last.
   /// </summary>
   void IntoMover_groupColors(Mover mv, int iPos)
      {
      mover.Insert(iPos, groupColors);
      mover.Insert(iPos, rrSamples);

      for (int i = samples.Count - 1; i >= 0; i--)
        mover.Insert(iPos, samples[i]);

      mover.Insert(iPos, rrFilling);
      mover.Insert(iPos, filler);
      } // closing of method IntoMover_groupColors



// groupBorders



   Rectangle ElemsArea_groupBorders()
      {
      // The borders frame covers the style picker, the sketch and the border color button.
      return Rectangle.Union(Rectangle.Union(rrBorderStyles.Rectangle, rrSketch.Rectangle),
                             btnBorderClr.Bounds);
      } // closing of method ElemsArea_groupBorders



   void DrawElems_groupBorders(Graphics grfx)
      {
      Draw_Sketch(grfx);
      Draw_BorderStyles(grfx);
      } // closing of method DrawElems_groupBorders



   /// <summary>
   /// Recomputes the four edge strips from the current sketch rectangle. For a 32x32 sketch at
   /// (100,30): left is (100,38,8,16), top is (108,30,16,8), right is (124,38,8,16) and bottom is
   /// (108,54,16,8). The corners belong to no strip.
   /// </summary>
   void Draw_Sketch(Graphics grfx)
      {
      Rectangle rcShade = rrSketch.Rectangle;

      rcBorder = new Rectangle[] {
                            new Rectangle(rcShade.Left,
                                          rcShade.Top  + dwStrip,
                                          dwStrip,
                                          rcShade.Height - 2*dwStrip),
                            new Rectangle(rcShade.Left + dwStrip,
                                          rcShade.Top,
                                          rcShade.Width - 2*dwStrip,
                                          dwStrip),
                            new Rectangle(rcShade.Right - dwStrip,
                                          rcShade.Top    + dwStrip,
                                          dwStrip,
                                          rcShade.Height - 2*dwStrip),
                            new Rectangle(rcShade.Left   + dwStrip,
                                          rcShade.Bottom - dwStrip,
                                          rcShade.Width  - 2*dwStrip,
                                          dwStrip)
                                  };
      // This array is indexed in the same left, top, right, bottom order as rcBorder.
      bool[] showBorder = barchart.Underlayer.ShowBorders;

      for (int i = 0; i < rcBorder.Length; i++)
          if (showBorder[i])
             grfx.FillRectangle(brushOnBorderSketch, rcBorder[i]);

      // All four strips are outlined, so hidden borders still show where to click.
      grfx.DrawRectangles(penOnBorderSketch, rcBorder);
      } // closing of method Draw_Sketch



   /// <summary>
   /// The highlighted style is the chart's BorderStyle cast to int. OnMouseUp divides this
   /// rectangle into 5 strips to read a click back.
   /// </summary>
   void Draw_BorderStyles(Graphics grfx)
      {
      if (bDrawUnderlayer)
          grfx.FillRectangle(brushUnderlayer, rrBorderStyles.Rectangle);

      Auxi_Drawing.LineStyles(grfx,
                              rrBorderStyles.Rectangle,
                              (int)barchart.Underlayer.BorderStyle,
                              true,  // without empty choice
                              LineDir.Ver); // always vertical
      } // closing of method Draw_BorderStyles



   /// <summary>
   /// Controls are moved by shifting Left and Top directly, by the same delta as the drawn
   /// elements.
   /// </summary>
   void SynchroMove_groupBorders(int dx, int dy)
      {
      rrBorderStyles.Move(dx, dy);
      rrSketch.Move(dx, dy);
      btnBorderClr.Left += dx;
      btnBorderClr.Top += dy;
      } // closing of method SynchroMove_groupBorders



   /// <summary>
   /// The resulting order puts btnBorderClr first, then rrBorderStyles, rrSketch and groupBorders.
   /// </summary>
   void IntoMover_groupBorders(Mover mv, int iPos)
      {
      mover.Insert(iPos, groupBorders);
      mover.Insert(iPos, rrSketch);
      mover.Insert(iPos, rrBorderStyles);
      mover.Insert(iPos, btnBorderClr);
      } // closing of method IntoMover_groupBorders



// groupGrids



   Rectangle ElemsArea_groupGrids()
      {
      // The grids frame covers both pickers and both color buttons.
      return Rectangle.Union(Rectangle.Union(Rectangle.Union(rrVerGrid.Rectangle,
                                                             rrHorGrid.Rectangle),
                                             btnVerGridClr.Bounds),
                             btnHorGridClr.Bounds);
      } // closing of method ElemsArea_groupGrids



   /// <summary>
   /// Draws the vertical-grid picker and then the horizontal one.
   /// </summary>
   void DrawElems_groupGrids(Graphics grfx)
      {
      Draw_VerGrid(grfx);
      Draw_HorGrid(grfx);
      } // closing of method DrawElems_groupGrids



   /// <summary>
   /// This picker adds an extra empty position for "no grid" after the styles. OnMouseUp splits the
   /// rectangle into 6 strips, where strip 5 switches the grid off.
   /// </summary>
   void Draw_VerGrid(Graphics grfx)
      {
      if (bDrawUnderlayer)
         grfx.FillRectangle(brushUnderlayer, rrVerGrid.Rectangle);

      Auxi_Drawing.LineStyles_WithEmptyPosition(grfx,
                                                rrVerGrid.Rectangle,
                                                (int)barchart.Underlayer.VerGridStyle,
                                                barchart.Underlayer.ShowVerGrid,
                                                LineDir.Ver); // vertical
      } // closing of method Draw_VerGrid



   /// <summary>
   /// Same layout as the vertical picker, but with horizontal lines and strips.
   /// </summary>
   void Draw_HorGrid(Graphics grfx)
      {
      if (bDrawUnderlayer)
          grfx.FillRectangle(brushUnderlayer, rrHorGrid.Rectangle);

      Auxi_Drawing.LineStyles_WithEmptyPosition(grfx,
                                                rrHorGrid.Rectangle,
                                                (int)barchart.Underlayer.HorGridStyle,
                                                barchart.Underlayer.ShowHorGrid,
                                                LineDir.Hor); // horizontal
      } // closing of method Draw_HorGrid



   /// <summary>
   /// Both pickers and both color buttons shift by the same delta.
   /// </summary>
   void SynchroMove_groupGrids(int dx, int dy)
      {
      rrVerGrid.Move(dx, dy);
      rrHorGrid.Move(dx, dy);
      btnVerGridClr.Left += dx;
      btnVerGridClr.Top  += dy;
      btnHorGridClr.Left += dx;
      btnHorGridClr.Top  += dy;
      } // closing of method SynchroMove_groupGrids



   /// <summary>
   /// The resulting order puts btnHorGridClr first, then btnVerGridClr, rrHorGrid, rrVerGrid and
   /// groupGrids.
   /// </summary>
   void IntoMover_groupGrids(Mover mv, int iPos)
      {
      mover.Insert(iPos, groupGrids);
      mover.Insert(iPos, rrVerGrid);
      mover.Insert(iPos, rrHorGrid);
      mover.Insert(iPos, btnVerGridClr);
      mover.Insert(iPos, btnHorGridClr);
      } // closing of method IntoMover_groupGrids



// groupArea


   public void Draw_Transparency(Graphics grfx)
      {
      // Draws a 4-pixel sunken trough 10 pixels below the top of the slider area. Only the local
      // copy of the rectangle is changed.
      Rectangle rcTrough = trackbarTransparency.SliderArea; 
      rcTrough.Y += 10; rcTrough.Height = 4;
      ControlPaint.DrawBorder3D(grfx, rcTrough, Border3DStyle.SunkenOuter);
      } // closing of method Draw_Transparency



   Rectangle ElemsArea_AreaGroup()
      {
      // The main-area frame covers the trackbar with its labels and the background color button.
      return Rectangle.Union(trackbarTransparency.RectAround, btnBackClr.Bounds);
      } // closing of method ElemsArea_AreaGroup



   void DrawElems_AreaGroup(Graphics grfx)
      {
      // The trough is drawn before the trackbar, so the slider paints over it.
      Draw_Transparency(grfx);
      trackbarTransparency.Draw(grfx);
      } // closing of method DrawElems_AreaGroup



   /// <summary>
   /// Shifts the trackbar and the background color button by the same delta.
   /// </summary>
   void SynchroMove_AreaGroup(int dx, int dy)
      {
      trackbarTransparency.Move(dx, dy);
      btnBackClr.Left += dx;
      btnBackClr.Top  += dy;
      } // closing of method SynchroMove_AreaGroup


   /// <summary>
   /// The trackbar registers its own parts at the same position. The background color button ends
   /// up first.
   /// </summary>
   void IntoMover_AreaGroup(Mover mv, int iPos)
      {
      mover.Insert(iPos, groupArea);
      trackbarTransparency.IntoMover(mv, iPos);
      mover.Insert(iPos, btnBackClr);
      } // closing of method IntoMover_AreaGroup



// other issues

   void MoverRenewAttempt()
     {
     // Asks the owner to renew its movable objects after changes that alter what the chart shows.
     // Nothing happens if no delegate was given.
     if (RenewParentMover != null)
         RenewParentMover();
     } // closing of method MoverRenewAttempt



   /// <summary>
   /// With no way to renew the owner's Mover, comment editing is switched off.
   /// </summary>
   void ViewByMoverStatus()
      {
      if (RenewParentMover == null)
          DisableGroupComments();
      } // closing of method ViewByMoverStatus



   /// <summary>
   /// The chart can forbid comment editing through its Immutable.Comments flag.
   /// </summary>
   void ViewByImmutableParams()
      {
      if ((barchart.ImmutableParams & Immutable.Comments) != 0)
         DisableGroupComments();
      } // closing of method ViewByImmutableParams



   /// <summary>
   /// Disables all seven controls of the comments group. CommentButtonsView may enable four of them
   /// again, so callers run this after it.
   /// </summary>
   void DisableGroupComments()
      {
       listComments.Enabled = false;
       textNewComment.Enabled = false;
       btnDelete.Enabled = false;
       btnCommentClr.Enabled = false;
       btnCommentFont.Enabled = false;
       btnModify.Enabled = false;
       btnAdd.Enabled = false;
      } // closing of method DisableGroupComments



   /// <summary>
   /// Resyncs the form from the chart: the trackbar, the comments, the checkboxes, the samples and
   /// the filler. The Mover is renewed because the sample and filler objects are new. The layout is
   /// left unchanged.
   /// </summary>
   public void RefreshView()
      {
      trackbarTransparency.SliderPositionCoefficient = Auxi_Colours.Transparency(barchart.Underlayer.BackColor);

      // By now bAfterInit is true, so check states set while filling can reach
      // ItemCheck_listComments.
      FillCommentsList();
      CommentButtonsView();

      ViewByMoverStatus();
      ViewByImmutableParams();

     // Recreating images of objects
        checkTextScale.Checked = barchart.ShowTextScale;
        checkNumScale.Checked = barchart.ShowNumScale;


      CreateRectSamples();

      // Rebuilds the filler strip with the same geometry as in OnLoad, inset by spaceAroundFiller
      // inside rrFilling.
      Rectangle rcMain = rrFilling.Rectangle;

      int top_strip    = rcMain.Top    +spaceAroundFiller,
          bottom_strip = top_strip + hFiller;
      Rectangle rcStrip = Rectangle.FromLTRB(rcMain.Left  +spaceAroundFiller,
                                               top_strip,
                                               rcMain.Right -spaceAroundFiller,
                                               bottom_strip);
      CreateFiller(rcStrip);

      RenewMover();

      Invalidate();
      } // closing of method RefreshView



   /// <summary>
   /// Rebuilds the list so that row i matches barchart.Comments[i]. Line breaks become spaces so
   /// each comment fits one row. The checkbox shows the comment's Visible flag.
   /// </summary>
   void FillCommentsList()
      {
      listComments.Items.Clear();

      foreach (CommentToRect word in barchart.Comments)
         {
         string[] items = new string[] { word.Text.Replace("\r\n", " ") };
         ListViewItem anItem = new ListViewItem(items);
         anItem.Checked = word.Visible;
         listComments.Items.Add(anItem);
         } // closing of foreach circle

      } // closing of method FillCommentsList



   void CommentButtonsView()
      {
      // Modify, Delete, color and font need a selected comment. Add does not.
      bool enbl = listComments.Items.Count > 0 &&
                  listComments.SelectedIndices.Count > 0;

      btnModify.Enabled = enbl;
      btnDelete.Enabled = enbl;
      btnCommentClr.Enabled = enbl;
      btnCommentFont.Enabled = enbl;
      } // closing of method CommentButtonsView



   /// <summary>
   /// Rebuilds the Mover from scratch, because the sample and filler objects are replaced. Each
   /// group is inserted at position 0, so the last one added, groupArea, ends up first and
   /// groupColors last.
   /// </summary>
   void RenewMover()
      {
      mover.Clear();

      groupColors.IntoMover(mover, 0);

      groupComments.IntoMover(mover, 0);

      groupScales.IntoMover(mover, 0);
      ccBaseLevel.IntoMover(mover, 0);

      groupBorders.IntoMover(mover, 0);

      groupGrids.IntoMover(mover, 0);

      groupArea.IntoMover(mover, 0);
      } // closing of method RenewMover


   /// <summary>
   /// Resets the font and the three control sizes before DefaultView, because DefaultView places
   /// other elements from these controls' Right and Bottom edges.
   /// </summary>
   void Click_miRestoreFormDefaultView(object sender, EventArgs e)
      {
      fntSelected = Font;  // restored

      listComments.Font = fntSelected;
      textNewComment.Font = fntSelected;
      textBaseLevel.Font = fntSelected;

      listComments.Size = size_default_listComments;
      textNewComment.Size = size_default_textNewComment;
      textBaseLevel.Size = size_default_textBaseLevel;

      DefaultView();  // ALL positions are restored

      // Unlike the call inside DefaultView during loading, this one builds samples, because
      // bSourceDeclared is already true.
      CreateRectSamples();

      Rectangle rcMain = rrFilling.Rectangle;

      int top_strip    = rcMain.Top    +spaceAroundFiller,
          bottom_strip = top_strip + hFiller;
      Rectangle rcStrip = Rectangle.FromLTRB(rcMain.Left  +spaceAroundFiller,
                                               top_strip,
                                               rcMain.Right -spaceAroundFiller,
                                               bottom_strip);
      CreateFiller(rcStrip);

      // The Mover is renewed because DefaultView replaced every group and element.
      RenewMover();

      Invalidate();
      } // closing of method Click_miRestoreFormDefaultView



   /// <summary>
   /// Applies a chosen font to every group title, to the base-level label and to the trackbar
   /// labels. Nothing changes if the dialog is cancelled.
   /// </summary>
   void Click_miFont(object sender, EventArgs e)
      {
      FontDialog dlg = new FontDialog();
      dlg.Font = fntSelected;

      var res = dlg.ShowDialog();
      if (res == DialogResult.OK)
         {
         fntSelected = dlg.Font; // save the chosen font

         groupColors.GroupVisibleParameters.TitleFont = fntSelected;
         groupComments.Font = fntSelected;
         groupScales.Font = fntSelected;
         ccBaseLevel.Font = fntSelected;
         groupBorders.GroupVisibleParameters.TitleFont = fntSelected;
         groupGrids.GroupVisibleParameters.TitleFont = fntSelected;

         trackbarTransparency.CommentsFont = fntSelected;
         // The label height in the new font sets the radius used to place the two end labels.
         int hLabel = Auxi_Geometry.RoundMeasureString(this, "Transparency", fntSelected).Height,
             radiusSlider = hLabel / 2;

         // Index 2 is removed before index 1 so the second index still points to the right label.
         // The title at index 0 is kept, and the "0" and "1" labels are re-added with the new
         // font.
         trackbarTransparency.Comments.RemoveAt(2); trackbarTransparency.Comments.RemoveAt(1);

         trackbarTransparency.AddComment(0, radiusSlider, "0", fntSelected, 0, ForeColor, false);
         trackbarTransparency.AddComment(1, radiusSlider, "1", fntSelected, 0, ForeColor, false);

         groupArea.GroupVisibleParameters.TitleFont = fntSelected;

         if (changed != null)  changed(this, new EventArgs());

         Invalidate();
         }
      } // closing of method Click_miFont



   /// <summary>
   /// Starts a drag. It records the press point and, for the resizable style and grid pickers, the
   /// relative position of their companion elements, so OnMouseMove can keep them in place. A
   /// caught sample is told where the drag started.
   /// </summary>
   void OnMouseDown(object sender, MouseEventArgs p_e)
      {
      ptMouse_Down = p_e.Location;

      if (mover.Catch(p_e.Location, p_e.Button))
         if (mover.CaughtSource is ResizableRectangle)
            {
            ResizableRectangle rr = mover.CaughtSource as ResizableRectangle;

            // Elements are identified by their ID, not by reference.
            long iRR = mover.CaughtSource.ID;
            // specifically for groupBorders /  groupGrids
            if (iRR == rrBorderStyles.ID)
               {
                // The style picker carries two companions: the border color button and the sketch.
                // Each gets its own pair of coefficients.
                Auxi_Geometry.CoefficientsByLocation(rr.Rectangle, btnBorderClr.Location,
                                                     out coefBtnX, out coefBtnY);
                Auxi_Geometry.CoefficientsByLocation(rr.Rectangle, rrSketch.Location,
                                                     out coef_X2, out coef_Y2);
               }
            else
            if (iRR == rrVerGrid.ID)
               {
               Auxi_Geometry.CoefficientsByLocation(rr.Rectangle, btnVerGridClr.Location,
                                                    out coefBtnX, out coefBtnY);
               }
            else
            if (iRR == rrHorGrid.ID)
               {
               Auxi_Geometry.CoefficientsByLocation(rr.Rectangle, btnHorGridClr.Location,
                                                    out coefBtnX, out coefBtnY);
               }
            } // ResizableRectangle ready to move
         else
         if (mover.CaughtSource is RectInsideRect)
            (mover.CaughtSource as RectInsideRect).StartMove(p_e.Location);

      // Clearing the menu here means a later assignment in OnMouseUp always changes the property,
      // even when the same menu is chosen twice. That change raises ContextMenuStripChanged, which
      // shows the menu.
      ContextMenuStrip = null;

      } // closing of method OnMouseDown



   /// <summary>
   /// Finishes a drag or treats it as a click. A left-button release applies style clicks,
   /// straightens overlapping elements, applies the transparency, or reorders colors. A
   /// right-button click assigns a context menu. A click on empty space gets menuOnEmpty.
   /// </summary>
   void OnMouseUp(object sender, MouseEventArgs p_e)
      {
      ptMouse_Up = p_e.Location;

      // A release within 3 pixels of the press is treated as a click rather than a drag.
      double dist = Auxi_Geometry.Distance(ptMouse_Down, p_e.Location);

      int stripNumber, nRelease;

      // Returns false when nothing was caught. nRelease is the node of the caught object where the
      // release happened.
      if (mover.Release(out stripNumber, out nRelease))
         {
         GraphicalObject goRelease = mover.WasCaughtSource;
         long iRelease = goRelease.ID;

         if (p_e.Button == MouseButtons.Left)
            {
            if (goRelease is ResizableRectangle)
               {
               // A click counts only on the rectangle's last node. A release on any other node
               // skips style selection.
               if (dist <= 3 &&
                   nRelease == (goRelease as ResizableRectangle).NodesCount-1)
                  {
                  Rectangle rcMain = (goRelease as ResizableRectangle).Rectangle;

                 // determine the strip containing the point of releasing
                 // the left mouse button

                  if (iRelease == rrBorderStyles.ID)
                     {
                     // The picker is split into 5 strips, and the strip index 0 to 4 is cast to
                     // DashStyle (Solid through DashDotDot).
                     barchart.Underlayer.BorderStyle =
                           (DashStyle)Auxi_Geometry.StripOfPointInRectangle(rcMain, 5,
                                                                            LineDir.Ver,
                                                                            p_e.Location);
                     }
                  else
                  if (iRelease == rrVerGrid.ID)
                     {
                     // 6 strips: 0 to 4 select a style, and 5 is the empty position. For 5, the
                     // style is kept and the grid is hidden.
                     int iGrid = Auxi_Geometry.StripOfPointInRectangle(rcMain, 6,
                                                                       LineDir.Ver,
                                                                       p_e.Location);

                     if (iGrid < 5)
                        barchart.Underlayer.VerGridStyle = (DashStyle)iGrid;

                     barchart.Underlayer.ShowVerGrid = (iGrid < 5);
                     }
                  else
                  if (iRelease == rrHorGrid.ID)
                     {
                     int iGrid = Auxi_Geometry.StripOfPointInRectangle(rcMain, 6,
                                                                       LineDir.Hor,
                                                                       p_e.Location);

                     if (iGrid < 5)
                         barchart.Underlayer.HorGridStyle = (DashStyle)iGrid;

                     barchart.Underlayer.ShowHorGrid = (iGrid < 5);
                     }
                  else
                  if (iRelease == rrSketch.ID) // the region of the selection for showing the borders
                     {
                    // Define the number of the clicked rectangle out of 4
                    // (in case the click wasn't somewhere between them)
                     for (int i = 0; i < 4; i++)
                         if (rcBorder[i].Contains(p_e.Location))
                            {
                            // Toggles one border and reassigns the whole array, so the Underlayer
                            // setter runs with the new values. A click in a corner matches no
                            // strip and changes nothing.
                            bool[] showBorder = barchart.Underlayer.ShowBorders;
                            showBorder[i] = ! showBorder[i];
                            barchart.Underlayer.ShowBorders = showBorder;
                            break;
                            }
                     } // click on a strip switches the visibility of that border; else -- nothing

                  // Raised after any body click on any resizable rectangle, whether or not a value
                  // changed.
                  if (changed != null) changed(this, new EventArgs());

                  } // closing of case click on grid's or sketch's rectangle


               // After any release on the sketch, if it overlaps the style picker it snaps 8
               // pixels to the right of the picker, top-aligned. The frame is then recomputed.
               if (iRelease == rrSketch.ID)
                  { // need to shift the sketch if it overlaps the border styles
                  Rectangle rcRRBorderStyles = rrBorderStyles.Rectangle;
                  if (rcRRBorderStyles.IntersectsWith(rrSketch.Rectangle))
                     {
                     rrSketch.Move(rrBorderStyles.Rectangle.Right + 8 - rrSketch.Location.X,
                                   rrBorderStyles.Rectangle.Top - rrSketch.Location.Y);
                     groupBorders.Update();
                     }
                  } // completion of if correcting the sketch used for border style specifying
               else
               if (iRelease == rrBorderStyles.ID)
                  { // need to shift the sketch if it overlaps the border styles
                  // The same snap applies after the style picker itself was moved or resized onto
                  // the sketch.
                  Rectangle rcRRBorderStyles = rrBorderStyles.Rectangle;
                  if (rcRRBorderStyles.IntersectsWith(rrSketch.Rectangle))
                     {
                     rrSketch.Move(rrBorderStyles.Rectangle.Right + 8 - rrSketch.Location.X,
                                   rrBorderStyles.Rectangle.Top - rrSketch.Location.Y);
                     groupBorders.Update();
                     }
                  } // completion of if correcting the sketch used for border style specifying
                  else
               if (iRelease == rrSamples.ID || iRelease == rrFilling.ID)
                  { // need to shift the filler if it overlaps the samples

                  // If the samples and the filler area overlap, the filler area is put back 12
                  // pixels below the samples, left-aligned.
                  Rectangle rcRRSamples = rrSamples.Rectangle;
                  if (rcRRSamples.IntersectsWith(rrFilling.Rectangle))
                     {
                     rrFilling.Move(rrSamples.Left - rrFilling.Left,
                                    (rrSamples.Bottom + 12) - rrFilling.Top);
                   groupColors.Update();
                    }

                   } // completion of if correcting the filler used for color specifying
                } // closing of release on ResizableRectangle
            else
            if (goRelease is TrackbarSlider)
               {
               // The final slider position is written to the chart. The tooltip is refreshed
               // because the back color's transparency changed.
               barchart.Underlayer.Transparency = (goRelease as TrackbarSlider).PositionCoefficient;
               toolTip1.SetToolTip(btnBackClr,
                                   Auxi_Convert.Clr_RGBTransparency(barchart.Underlayer.BackColor, ColorStr.IN_ROWS_WITH_LETTERS));

               if (changed != null) changed(this, new EventArgs());
               }
            else
            if (goRelease is RectInsideRect)
               {
               // Finds the released sample's index by its ID.
               int iRect = 0;
               for (; iRect < samples.Count; iRect++)

                   if (iRelease == samples[iRect].ID) break;

               // The dropped sample's X position is compared with the other samples' X positions
               // to find its new index.
               Point pointR = samples[iRect].Location; // position after an attempt to move it
               int x_center = pointR.X;

               // First the samples left of iRect are searched for the first one at or right of the
               // drop. If there is none, the samples right of iRect are searched from the end for
               // the last one left of the drop. With X positions 60, 120, 180, 240: sample 3
               // dropped at 100 gives 1, and sample 0 dropped at 200 gives 2.
               int iCloser = 0;
               for (; iCloser < iRect; iCloser++) // until iCloser < iRect

                   if (x_center <= samples[iCloser].Location.X) break;

               if (iCloser == iRect) // then need subsequent cycle: looking for iRect from the end
                  {
                  iCloser = samples.Count-1;

                  for (; iCloser > iRect; iCloser--)
                      if (x_center > samples[iCloser].Location.X) break;
                  }

               // A drop between the neighbours it already had leaves the order unchanged, and
               // every sample is put back on its slot.
               if (iRect == iCloser) // nowhere to move -- return the sample to its place
                  SamplesStandardPlaces();
               else
                  {
                  // The chart reorders its colors. The samples are then rebuilt from the new order
                  // rather than moved in the list.
                  barchart.MoveColor(iRect, iCloser); // determining new place of the chosen color

                  CreateRectSamples();

                  RenewMover(); // adding new rectangles

                  if (changed != null) changed(this, new EventArgs());
                  }
               } // closing of release on RectInsideRect
            else
            if (goRelease is DominantControl)
               {
                (goRelease as DominantControl).CheckSubordinates();
               // After a dominant control is dropped, its subordinates are checked and the
               // comments frame is recomputed.
               groupComments.Update();
               }
            else
            if (goRelease is SubordinateControl)
               {
               (goRelease as SubordinateControl).CheckLocation();
               groupComments.Update();
               }
            else
            if (goRelease is SolitaryControl)
               {
               // A color button dropped onto its own picker is moved 8 pixels right of the picker,
               // top-aligned.
               Control here = (goRelease as SolitaryControl).Control;
               Rectangle rcHere = here.Bounds;
               if (here == btnBorderClr)
                  {
                  Rectangle rcROBorder = rrBorderStyles.Rectangle;
                  if (rcROBorder.IntersectsWith(rcHere))
                     {
                     btnBorderClr.Location = new Point(rrBorderStyles.Rectangle.Right + 8,
                                                       rrBorderStyles.Rectangle.Top);
                     groupBorders.Update();
                     }
                  } // ClrBorderStyles drop on rrBorderStyles
               else
               if (here == btnVerGridClr)
                  {
                  Rectangle rcROVerGrid = rrVerGrid.Rectangle;
                  if (rcROVerGrid.IntersectsWith(rcHere))
                     {
                     btnVerGridClr.Location = new Point(rrVerGrid.Rectangle.Right + 8,
                                                        rrVerGrid.Rectangle.Top);
                     groupGrids.Update();
                     }
                  } // ClrBorders on rrVerGrid
               else
               if (here == btnHorGridClr)
                  {
                  Rectangle rcROHorGrid = rrHorGrid.Rectangle;
                  if (rcROHorGrid.IntersectsWith(rcHere))
                     {
                     btnHorGridClr.Location = new Point(rrHorGrid.Rectangle.Right + 8,
                                                        rrHorGrid.Rectangle.Top);
                     groupGrids.Update();
                     }
                  } // ClrBorders on rrHorGrid
                
               } // closing of any solitary control drop

            Invalidate();
            } // completing the event of release with the LEFT BUTTON of the MOUSE

         else
         if (p_e.Button == MouseButtons.Right && dist <= 3)
            {
            if (goRelease is RectInsideRect)
               {
               // Finds which sample was right-clicked. If none matches, the index ends at -1 and
               // no menu is assigned.
               iTouchedSample = samples.Count-1; // until non-negative

               for (; iTouchedSample >= 0; --iTouchedSample)

                   if (iRelease == samples[iTouchedSample].ID)
                      {
                      this.ContextMenuStrip = menuOnSamples;
                      break;
                      }
               }
            else
            if (goRelease is ResizableRectangle && iRelease == rrSamples.ID)
               {
               // A right click on the sample area outside any sample still opens the menu, but
               // only Add and Reverse stay enabled.
               iTouchedSample = -1;
               this.ContextMenuStrip = menuOnSamples;
               }
            } // release of RIGHT BUTTON of the MOUSE
         } // mover has caught something able to be caught
      else
      if (p_e.Button == MouseButtons.Right && dist <= 3)
          this.ContextMenuStrip = menuOnEmpty;
      }  // closing of method OnMouseUp



   /// <summary>
   /// Moves one sample to another index within the list. It returns false when either index is out
   /// of range or both are equal.
   /// </summary>
   bool MoveSample(int iFrom, int iTo)
      {
      if ( 0 <= iFrom && iFrom < samples.Count &&
           0 <= iTo   && iTo   < samples.Count && iFrom != iTo)
         {
         RectInsideRect sample = samples[iFrom];
         samples.RemoveAt(iFrom);
         samples.Insert(iTo, sample);
         return true;
         }
      return false;
      } // closing of method MoveSample



   /// <summary>
   /// Applies live feedback while something is dragged. Controls and groups force an immediate
   /// repaint. The slider updates the chart's transparency, and the filler updates the chart's fill
   /// coefficients. Resizing a picker carries its companions along. All four arbitrary group frames
   /// are then recomputed.
   /// </summary>
   void OnMouseMove(object sender, MouseEventArgs p_e)
      {
      if (mover.Move(p_e.Location))
         {
         GraphicalObject what = mover.CaughtSource;

         if (what is DominantControl      ||
             what is SubordinateControl   ||
             what is ElasticGroup         ||
             what is ArbitraryGroup       ||
             what is SolitaryControl      ||
             what is CommentedControl     )

             Update();

         else
         if (what is TrackbarSlider)
            {
            // The brush is recreated so the painted background follows the new transparency during
            // the drag.
            barchart.Underlayer.Transparency = (what as TrackbarSlider).PositionCoefficient;
            brushUnderlayer = new SolidBrush(barchart.Underlayer.BackColor);
            }
         else
         if (what is TwoEndFiller)
            {
            // The chart is updated and notified on every mouse move of the filler, not only on
            // release.
            barchart.FillCoefficients(filler.LeftEmpty, filler.FilledPart);

            if (changed != null) changed(this, new EventArgs());
            } // trying to shift filler
         else
         if (what is ResizableRectangle)
            {
            long iMoved = what.ID;

            ResizableRectangle rrMoved = what as ResizableRectangle;

            if (iMoved == rrSamples.ID)
               {
               // Samples take the area's new height minus 6 and are re-spaced across the new
               // width.
               foreach (RectInsideRect rr in samples)
                  {
                  rr.Areal = rrSamples.Rectangle;
                  rr.Height = rr.Areal.Height - 6;
                  }

               SamplesStandardPlaces();
               }
            else
            if (iMoved == rrBorderStyles.ID)
               {
               // Uses the coefficients captured in OnMouseDown, so the button and the sketch keep
               // their relative spots on the resized picker.
               btnBorderClr.Location =
                           Auxi_Geometry.LocationByCoefficients(rrMoved.Rectangle,
                                                               coefBtnX, coefBtnY);

               Point pt = Auxi_Geometry.LocationByCoefficients(rrMoved.Rectangle,
                                                               coef_X2, coef_Y2);

               rrSketch.Move(pt.X - rrSketch.Left, pt.Y - rrSketch.Top);
               }
            else
            if (iMoved == rrVerGrid.ID)
               {
               btnVerGridClr.Location =
                             Auxi_Geometry.LocationByCoefficients(rrMoved.Rectangle,
                                                                 coefBtnX, coefBtnY);
               }
            else
            if (iMoved == rrHorGrid.ID)
               {
               btnHorGridClr.Location =
                             Auxi_Geometry.LocationByCoefficients(rrMoved.Rectangle,
                                                                 coefBtnX, coefBtnY);
               }
            } // closing of trying to shift the ResizableRectangle

          // Frames are recomputed whichever object moved, because a moved element can change its
          // group's bounds.
          groupColors.Update();
          groupBorders.Update();
          groupGrids.Update();
          groupArea.Update();

          Invalidate();
          } // closing of object capture by mover
      } // closing of method OnMouseMove



   /// <summary>
   /// Shows the newly assigned menu at the mouse release point. A null assignment, as in
   /// OnMouseDown, shows nothing.
   /// </summary>
   protected void OnContextMenuChanged(object sender, EventArgs e)
       {
       if (ContextMenuStrip != null)
           ContextMenuStrip.Show(PointToScreen(ptMouse_Up));
       } // closing of method OnContextMenuChanged



   /// <summary>
   /// Painting follows group order. Each group draws its frame and its own elements through its
   /// delegates.
   /// </summary>
   void OnPaint(object sender, PaintEventArgs p_e)
      {
      Graphics grfx = p_e.Graphics;

      groupColors.Draw(grfx);

      groupComments.Draw(grfx);

      groupScales.Draw(grfx);
      ccBaseLevel.Draw(grfx);

      groupBorders.Draw(grfx);

      groupGrids.Draw(grfx);

      groupArea.Draw(grfx);
      } // closing of method OnPaint



// menuOnSamples



   void OnOpening_menuOnSamples(object sender, CancelEventArgs cea)
      {
      // Modify needs a specific sample. Delete also requires more colors than the chart has sets:
      // with 3 sets and 3 colors it stays disabled.
      menuOnSamples.Items["miModifyColor"].Enabled = (iTouchedSample >= 0);

      menuOnSamples.Items["miDeleteColor"].Enabled =
                       (iTouchedSample >= 0) && (barchart.Sets < barchart.Colors.Count);
      }



   /// <summary>
   /// The dialog starts with the last sample's color, so at least one sample must exist. The new
   /// color is appended to the chart's colors.
   /// </summary>
   void Click_miAddColor(object sender, EventArgs e)
      {
      ColorDialog dlg = new ColorDialog();
      dlg.Color = samples[samples.Count-1].Color;

      if (dlg.ShowDialog() == DialogResult.OK)
         {
         barchart.Colors.Add(dlg.Color);

         CreateRectSamples();

         RenewMover();

         Invalidate();
         }
      } // closing of method Click_miAddColor



   /// <summary>
   /// Replaces the color at iTouchedSample through the chart, then rebuilds the samples and the
   /// Mover.
   /// </summary>
   void Click_miModifyColor(object sender, EventArgs e)
      {
      ColorDialog dlg = new ColorDialog();
      dlg.Color = samples[iTouchedSample].Color;

      if (dlg.ShowDialog() == DialogResult.OK)
         {
         barchart.ChangeColor(iTouchedSample, dlg.Color);
         if (changed != null) changed(this, new EventArgs());

         CreateRectSamples();
         RenewMover();
         Invalidate();
         }
      } // closing of method Click_miModifyColor



   void Click_miDeleteColor(object sender, EventArgs e)
      {
      // The menu item is enabled only when iTouchedSample is a valid index and the colors
      // outnumber the sets.
      barchart.Colors.RemoveAt(iTouchedSample);
      if (changed != null) changed(this, new EventArgs());

      CreateRectSamples();
      RenewMover();

      Invalidate();
      } // closing of method Click_miDeleteColor



   void Click_miReverseColors(object sender, EventArgs e)
      {
      // Reverses the chart's color list in place, then rebuilds the samples in the new order.
      barchart.Colors.Reverse();
      if (changed != null) changed(this, new EventArgs());

      CreateRectSamples();
      RenewMover();

      Invalidate();
      } // closing of method Click_miReverseColors



   /// <summary>
   /// On OK, the new border color goes to the chart and the tooltip shows its value.
   /// </summary>
   void Click_btnBorderClr(object sender, EventArgs ea)
      {
      ColorDialog dlg = new ColorDialog();
      dlg.Color = barchart.Underlayer.BorderColor;
      DialogResult res = dlg.ShowDialog();

      if (res == DialogResult.OK)
         {
         barchart.Underlayer.BorderColor = dlg.Color;
         toolTip1.SetToolTip(btnBorderClr,
                             Auxi_Convert.ClrToStr(barchart.Underlayer.BorderColor, ColorStr.IN_ROWS_WITH_LETTERS));

         if (changed != null) changed(this, new EventArgs());
         }
      } // closing of method Click_btnBorderClr



   /// <summary>
   /// Changing the back color can change its transparency too, so the tooltip shows the
   /// transparency form of the color.
   /// </summary>
   void Click_btnBackClr(object sender, EventArgs e)
      {
      ColorDialog dlg = new ColorDialog();
      dlg.Color = barchart.Underlayer.BackColor;
      DialogResult res = dlg.ShowDialog();

      if (res == DialogResult.OK)
         {
         barchart.Underlayer.BackColor = dlg.Color;
         toolTip1.SetToolTip(btnBackClr,
                             Auxi_Convert.Clr_RGBTransparency(barchart.Underlayer.BackColor, ColorStr.IN_ROWS_WITH_LETTERS));
         if (changed != null) changed(this, new EventArgs());
         }
      } // closing of method Click_btnBackClr



   /// <summary>
   /// Writes the checkbox state to the chart. The owner is asked to renew its Mover because showing
   /// or hiding a scale changes the chart's shape.
   /// </summary>
   void Click_checkTextScale(object sender, EventArgs e)
      {
      barchart.ShowTextScale = (sender as CheckBox).Checked;

      if (changed != null) changed(this, new EventArgs());

     // Below -- trial repetition to follow the possible change of the form's layout
     // - making the chart visible, in particular.
      MoverRenewAttempt();
      } // closing of method Click_checkTextScale



   /// <summary>
   /// Same as the text-scale handler, for the numeric scale.
   /// </summary>
   void Click_checkNumScale(object sender, EventArgs e)
      {
        barchart.ShowNumScale = (sender as CheckBox).Checked;

        if (changed != null) changed(this, new EventArgs());

     // Below -- trial repetition to follow the possible change of the form's layout
     // - making the chart visible, in particular.
      MoverRenewAttempt();
      } // closing of method Click_checkNumScale



   /// <summary>
   /// On OK, the vertical grid color goes to the chart and the tooltip is refreshed.
   /// </summary>
   void Click_btnVerGridClr(object sender, EventArgs ea)
      {
      ColorDialog dlg  = new ColorDialog();
      dlg.Color = barchart.Underlayer.VerGridColor;
      DialogResult res = dlg.ShowDialog();

      if (res == DialogResult.OK)
         {
         barchart.Underlayer.VerGridColor = dlg.Color;
         toolTip1.SetToolTip(btnVerGridClr,
                             Auxi_Convert.ClrToStr(barchart.Underlayer.VerGridColor, ColorStr.IN_ROWS_WITH_LETTERS));

         if (changed != null) changed(this, new EventArgs());
         }
      } // closing of method Click_btnVerGridClr



   /// <summary>
   /// On OK, the horizontal grid color goes to the chart and the tooltip is refreshed.
   /// </summary>
   void Click_btnHorGridClr(object sender, EventArgs ea)
      {
      ColorDialog dlg = new ColorDialog();
      dlg.Color = barchart.Underlayer.HorGridColor;
      DialogResult res = dlg.ShowDialog();

      if (res == DialogResult.OK)
         {
         barchart.Underlayer.HorGridColor = dlg.Color;
         toolTip1.SetToolTip(btnHorGridClr, Auxi_Convert.ClrToStr(barchart.Underlayer.HorGridColor, ColorStr.IN_ROWS_WITH_LETTERS));

         if (changed != null) changed(this, new EventArgs());
         }
      } // closing of method Click_btnHorGridClr



   /// <summary>
   /// The base level is read only when Enter is pressed. Other keys just edit the text.
   /// </summary>
   void KeyDown_textBaseLevel(object sender, KeyEventArgs kea)
      {
      TextBox tBox = (TextBox)sender;
      if (kea.KeyCode == Keys.Return)
         {
         double dValue;
         // Parses the text as a double, with "Base level" as the value's name. On failure the
         // chart is left unchanged.
         bool ok = Auxi_Convert.GetDouble(tBox.Text, "Base level", 
                                          out dValue, true);
         if (ok)
            {
            barchart.BaseLevel = dValue;

            // The text is rewritten from the chart's stored value in the numeric scale's format,
            // so the box shows what the chart actually keeps.
            tBox.Text = barchart.BaseLevel.ToString(barchart.NumScale.ValuesFormat);

           if (changed != null) changed(this, new EventArgs());
            }
         }
      } // closing of method KeyDown_textBaseLevel



   void SelectedIndexChanged_listTexts(object sender,
                                       EventArgs e)
    {
    // Row i is comment i. The selected comment's font, color and text become the current values
    // for the edit buttons and the text box.
    ListView lv = sender as ListView;
	if (lv.SelectedIndices.Count > 0 )
       {
       int iSelected = lv.SelectedIndices[0];
       CommentToRect word = barchart.Comments[iSelected];
       fontComment       = word.Font;
       clrComment        = word.Color;
       textNewComment.Text = word.Text;
       CommentButtonsView();

       toolTip1.SetToolTip(btnCommentFont, Auxi_Convert.FontInDetails(fontComment));
       toolTip1.SetToolTip(btnCommentClr,  Auxi_Convert.ClrToStr(clrComment, ColorStr.IN_ROWS_WITH_LETTERS));
       } // ready to take all selected comment's properties
    else
        CommentButtonsView();

    } // closing of method SelectedIndexChanged_listTexts



   /// <summary>
   /// e.NewValue is the state the box is about to take, so the chart receives the new visibility
   /// before the list itself changes.
   /// </summary>
   private void ItemCheck_listComments(object sender, ItemCheckEventArgs e)
      {
      if (bAfterInit) // beginning of the event is also invoked while the form initialization !
         {
         barchart.Comments[e.Index].Visible = (e.NewValue == CheckState.Checked);
         // The chart recomputes its cover after a comment is shown or hidden.
         barchart.DefineCover();

         MoverRenewAttempt();

         if (changed != null) changed(this, new EventArgs());
         }
      } // closing of method ItemCheck_listComments



  void ClientSizeChanged_listComments(object sender, EventArgs e)
      {
      // Keeps the single column within the list, leaving room for a vertical scrollbar plus 4
      // pixels. A 200-pixel list with a 17-pixel scrollbar gets a 179-pixel column.
      listComments.Columns[0].Width = listComments.Width - (SystemInformation.VerticalScrollBarWidth + 4);
      } // closing of method ClientSizeChanged_listComments



  /// <summary>
  /// The chosen color always becomes the color for new comments. It is also applied to the selected
  /// comment, and Changed is raised only when that comment is visible.
  /// </summary>
  void Click_btnCommentClr(object sender, EventArgs ea)
    {
    ColorDialog dlg = new ColorDialog();
    dlg.Color = clrComment;
    if (dlg.ShowDialog() == DialogResult.OK)
        {
        clrComment = dlg.Color;
        toolTip1.SetToolTip(btnCommentClr, Auxi_Convert.ClrToStr(clrComment, ColorStr.IN_ROWS_WITH_LETTERS));

        if (listComments.SelectedIndices.Count > 0)
          {
          int iSelected = listComments.SelectedIndices[0];

          barchart.Comments[iSelected].Color = clrComment;

          if (barchart.Comments[iSelected].Visible && changed != null)
             changed(this, new EventArgs());
           }
        }
    } // closing of method Click_btnCommentClr



  /// <summary>
  /// The chosen font always becomes the font for new comments. It is also applied to the selected
  /// comment, and the owner's Mover is renewed because the comment's size may change.
  /// </summary>
  void Click_btnCommentFont(object sender, EventArgs e)
    {
    FontDialog dlg = new FontDialog();
    dlg.Font = fontComment;
    if (dlg.ShowDialog() == DialogResult.OK)
       {
       fontComment = dlg.Font;
       toolTip1.SetToolTip(btnCommentFont, Auxi_Convert.FontInDetails(fontComment));

       if (listComments.SelectedIndices.Count > 0)
          {
          int iSelected = listComments.SelectedIndices[0];

          barchart.Comments[iSelected].Font = fontComment;

          MoverRenewAttempt();

          if (barchart.Comments[iSelected].Visible && changed != null)
             changed(this, new EventArgs());
          }
       }
    } // closing of method Click_btnCommentFont



   /// <summary>
   /// Removes the selected comment from the chart and rebuilds the list, so row indices again match
   /// comment indices.
   /// </summary>
   void Click_btnDeleteComment(object sender, EventArgs ea)
      {
      if (listComments.SelectedIndices.Count > 0)
         {
         int iSelected = listComments.SelectedIndices[0];
         barchart.RemoveComment(iSelected);

         MoverRenewAttempt();

         if (changed != null)
             changed(this, new EventArgs());

         FillCommentsList();
         }
      else
         MessageBox.Show("Comment to delete is not selected", "Delete comment",
                         MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      } // closing of method Click_btnDeleteComment



   /// <summary>
   /// Trailing whitespace is trimmed. Whitespace-only text ends up empty and is rejected with a
   /// message.
   /// </summary>
   void Click_AddComment(object sender, EventArgs ea)
      {
      string strCommentIn = textNewComment.Text.TrimEnd();

      if (String.IsNullOrEmpty(strCommentIn))
         {
         MessageBox.Show("Text of the new comment is not ready", "Add comment",
                         MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
         }
      else
         {
         // The new comment is placed at coefficients 0.5, 0.5 with angle 0, using the current
         // comment font and color.
         barchart.AddComment(0.5, 0.5, strCommentIn, fontComment, 0.0, clrComment);

         MoverRenewAttempt();

         if (changed != null) changed(this, new EventArgs());

         FillCommentsList();
         }
      } // closing of method Click_AddComment



   /// <summary>
   /// Replaces the selected comment's text, after trimming trailing whitespace. The comment
   /// recomputes its cover for the new size.
   /// </summary>
   void Click_btnModifyComment(object sender, EventArgs ea)
      {
      if (listComments.SelectedIndices.Count > 0)
         {
         int iSelected = listComments.SelectedIndices[0];

         string strModified = textNewComment.Text.TrimEnd();

         if (! string.IsNullOrEmpty(strModified))
            {
            barchart.Comments[iSelected].Text = strModified;
            barchart.Comments[iSelected].DefineCover();

            if (changed != null) changed(this, new EventArgs());

            FillCommentsList();
            }
         else
            MessageBox.Show("The comment's text cannot be modified to an empty string.", "Modify comment",
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
         }
      else
         MessageBox.Show("Comment to modify is not selected", "Modify comment",
                         MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
      } // closing of method Click_btnModifyComment



   /// <summary>
   /// Opens the library's about box centred on the logo button.
   /// </summary>
   void Click_logo(object sender, EventArgs e)
      {
      Form_AboutLibrary dlg = new Form_AboutLibrary(PointToScreen(Auxi_Geometry.Middle(buttonLogo.Bounds)));
      dlg.ShowDialog();
      } // closing of method Click_logo



   /// <summary>
   /// Writes 14 strings: [0] version; [1..3] font name, size in points and style; [4..5] client
   /// width and height; [6..13] the left and top of the border, vertical grid, horizontal grid and
   /// back color buttons. Each element then saves itself under its own value name. Any exception is
   /// swallowed.
   /// </summary>
   void SaveInfoToRegistry()
      {
      string pathRegistry = Auxi_DLL_Internal.PathDefinedByExecutable() + strAddRegKey;

      RegistryKey subkey = null;
      try {
         subkey = Registry.CurrentUser.CreateSubKey(pathRegistry);

         if (subkey != null)
            {
            subkey.SetValue(nameSizes, new string[]
                                               { // let the first value be the version of preservation
                                                      version.ToString(),

                                                      fntSelected.Name,
                                                      fntSelected.SizeInPoints.ToString(),
                                                      ((int)fntSelected.Style).ToString(),

                                                      ClientSize.Width.ToString(),
                                                      ClientSize.Height.ToString(),

                                                      btnBorderClr.Left.ToString(),  btnBorderClr.Top.ToString(),
                                                      btnVerGridClr.Left.ToString(), btnVerGridClr.Top.ToString(),
                                                      btnHorGridClr.Left.ToString(), btnHorGridClr.Top.ToString(),
                                                      btnBackClr.Left.ToString(),    btnBackClr.Top.ToString()
                                                 },
                             RegistryValueKind.MultiString);

            rrSamples.IntoRegistry(subkey, "RR_Samples");

            rrFilling.IntoRegistry(subkey, "RR_Filling");

            groupColors.IntoRegistry(subkey, "Colors");

            groupComments.IntoRegistry(subkey, "Comments");

            groupScales.IntoRegistry(subkey, "Scales");

            ccBaseLevel.IntoRegistry(subkey, "BaseLevel");

            rrBorderStyles.IntoRegistry(subkey, "RR_BorderStyles");

            rrSketch.IntoRegistry(subkey, "RR_Sketch");

            groupBorders.IntoRegistry(subkey, "Borders");

            rrVerGrid.IntoRegistry(subkey, "RR_VerGrid");

            rrHorGrid.IntoRegistry(subkey, "RR_HorGrid");

            groupGrids.IntoRegistry(subkey, "Grids");

            trackbarTransparency.IntoRegistry(subkey, "Track");

            groupArea.IntoRegistry(subkey, "Area");

            } // subkey != null

         } catch { } finally {
         if (subkey != null)  subkey.Close();
         }
      }



   /// <summary>
   /// Accepts the saved layout only when the value has exactly 14 strings and the version matches.
   /// Index 0 is the version, 1 to 3 the font, 4 and 5 the client size, and 6 to 13 four button
   /// points. A conversion exception ends the restore through the empty catch, and bRestore stays
   /// false.
   /// </summary>
   void RestoreFromRegistry()
      {
      string pathRegistry = Auxi_DLL_Internal.PathDefinedByExecutable() + strAddRegKey;

      RegistryKey subkey = null;
      try {
         subkey = Registry.CurrentUser.OpenSubKey(pathRegistry);

         if (subkey != null)
            {
            string[] strSizes = subkey.GetValue(nameSizes) as string[];
            if (strSizes != null && strSizes.Length == 14 &&
                Convert.ToInt32(strSizes[0]) == version)
               {
              // Retrieve the font and adjust corresponding sizes
               fntSelected = Auxi_Convert.ToFont(strSizes, 1);

               ClientSize = Auxi_Convert.ToSize(strSizes, 4);

               btnBorderClr.Location  = Auxi_Convert.ToPoint(strSizes, 6);
               btnVerGridClr.Location = Auxi_Convert.ToPoint(strSizes, 8);
               btnHorGridClr.Location = Auxi_Convert.ToPoint(strSizes, 10);
               btnBackClr.Location    = Auxi_Convert.ToPoint(strSizes, 12);

               // Each element is rebuilt with the same draw and change delegates that DefaultView
               // uses.
               rrSamples = ResizableRectangle.FromRegistry(subkey, "RR_Samples", Draw_RR_Samples, null);
               if (rrSamples != null)
                  rrSamples.AreaCursor = Cursors.Hand;

               rrFilling = ResizableRectangle.FromRegistry(subkey, "RR_Filling", Draw_RR_Filling, Change_RR_Filling);
               if (rrFilling != null)
                  rrFilling.AreaCursor = Cursors.Hand;

               groupColors = ArbitraryGroup.FromRegistry(this, subkey, "Colors",
                                                         ElemsArea_groupColors, DrawElems_groupColors,
                                                         SynchroMove_groupColors, IntoMover_groupColors);

               // The comments group is rebuilt from the flat list of all seven of its controls.
               groupComments = ElasticGroup.FromRegistry(this, subkey, "Comments", ctrlsAllInCommentGroup);

               groupScales = ElasticGroup.FromRegistry(this, subkey, "Scales", ctrlsScales);

               ccBaseLevel = CommentedControl.FromRegistry(this, subkey, "BaseLevel", textBaseLevel);

               rrBorderStyles = ResizableRectangle.FromRegistry(subkey, "RR_BorderStyles", Draw_BorderStyles, null);
               if (rrBorderStyles != null)
                  rrBorderStyles.AreaCursor = Cursors.Hand;

               rrSketch = ResizableRectangle.FromRegistry(subkey, "RR_Sketch", Draw_Sketch, null);
               if (rrSketch != null)
                  rrSketch.AreaCursor = Cursors.Hand;

               groupBorders = ArbitraryGroup.FromRegistry(this, subkey, "Borders",
                                                          ElemsArea_groupBorders, DrawElems_groupBorders,
                                                          SynchroMove_groupBorders, IntoMover_groupBorders);

               rrVerGrid = ResizableRectangle.FromRegistry(subkey, "RR_VerGrid", Draw_VerGrid, null);
               if (rrVerGrid != null)
                  rrVerGrid.AreaCursor = Cursors.Hand;

               rrHorGrid = ResizableRectangle.FromRegistry(subkey, "RR_HorGrid", Draw_HorGrid, null);
               if (rrHorGrid != null)
                  rrHorGrid.AreaCursor = Cursors.Hand;

               groupGrids = ArbitraryGroup.FromRegistry(this, subkey, "Grids",
                                                        ElemsArea_groupGrids, DrawElems_groupGrids,
                                                        SynchroMove_groupGrids, IntoMover_groupGrids);

               // The trackbar is restored with its own saved position and labels.
               trackbarTransparency = Trackbar.FromRegistry(this, subkey, "Track",
                                                            Draw_Transparency);

               groupArea = ArbitraryGroup.FromRegistry(this, subkey, "Area",
                                                       ElemsArea_AreaGroup, DrawElems_AreaGroup,
                                                       SynchroMove_AreaGroup, IntoMover_AreaGroup);

              // Controls of the form successfully retrieved; correct sizes have been given as well

               if (rrSamples != null && rrFilling != null &&
                   groupColors != null && 
                   groupComments != null && groupScales != null && ccBaseLevel != null && 
                   rrBorderStyles != null && rrSketch != null && groupBorders != null && 
                   rrVerGrid != null && rrHorGrid != null && groupGrids != null && 
                   trackbarTransparency != null && groupArea != null)
                  bRestore = true;
               } // verified correctness of the sizes data

            // The key is also closed in finally.
            subkey.Close();
            } // key for the external library is successfully open

         } catch { } finally {
         if (subkey != null) subkey.Close();
         }
      } // closing of method RestoreFromRegistry
   } // closing of class Form_BarChartParams
} // closing of namespace MoveGraphLibrary
