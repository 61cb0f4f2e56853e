using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Win32;


namespace MoveGraphLibrary
 {
  public partial class Form_TextScaleParams : Form
   {
    int version = 609;  // 609=0.6.09

    const string strAddRegKey = "Form_TextScaleParams";
    const string nameSizes    = "Sizes";
    public event EventHandler Changed;

    TextScale scale;
    Delegate_NoParams RenewParentMover;
    Point ptInit;
    Point ptMouse_Up;
    Mover mover;
    ElasticGroup groupChecks;
    ElasticGroup groupComments;
    Control[] ctrlsChecks;
    Control[] ctrlsComments;
    Control[] ctrlsNewComment;
    Control[] ctrlsAllInCommentGroup;
    Size size_default_listComments;
    Size size_default_textNewComment;
    ScaleSketch sketch;
    int halfSketch = 30;
    SpottedTextSample spottedSample;
    string[] strsChecks = new string[] {"Texts", "Line", "Ticks"};
    Size[] sizeStrsChecks;
    Spaces spaces;                      // Spaces in the form
    int minWidth_listComments;
    int minHeight_listComments;
    Font  fontComment;
    Color clrComment;
    Font  fntSelected;           // Selected font for the form
    int[] spacesFrame;           // Spaces for frames
    int spaceTitleSide;          // Horizontal space between frame titles and their sides
    bool bSourceDeclared;        // Whether the scale is already declared
    bool bAfterInit;             // Whether the initialization is complete (is true after loading is complete)
    bool bRestore;               // Whether the form parameters are restored upon loading the form


    /// <summary>
    /// Constructor for "Form_TextScaleParams"
    /// </summary>
    /// <param name="scaleSrc">Scale to adjust</param>
    /// <param name="strTitle">Title for the form</param>
    /// <param name="moverRenew">The delegate within the "parent" Mover object for its renewal (if any)</param>
    /// <param name="ptScreen">Desired position for the form on the screen</param>

    public Form_TextScaleParams( TextScale scaleSrc, string strTitle, Delegate_NoParams moverRenew, Point ptScreen )
    {
     InitializeComponent();

     mover = new Mover( this );
     mover.Clipping = Clipping.Safe;

       scale = scaleSrc;

        Text = strTitle;
        RenewParentMover = moverRenew;
        ptInit = ptScreen;
       ctrlsChecks = new Control[] {checkTexts, checkLine, checkTicks, btnTextsClr, btnTextsFont,
                                    btnFlipDrawingDirHor, btnFlipDrawingDirVer, btnLineClr, posintTicksLen,
                                    btnFlipVerTicks, btnFlipHorTicks
                                   };
       ctrlsComments = new Control[] {listComments, btnDelete, btnCommentClr, btnCommentFont};
       ctrlsNewComment = new Control[] {textNewComment, btnModify, btnAdd};
       ctrlsAllInCommentGroup = new Control[] {listComments, btnDelete, btnCommentClr, btnCommentFont,
                                               textNewComment, btnModify, btnAdd};
       size_default_listComments = new Size( listComments.Width, listComments.Height );
       size_default_textNewComment = new Size( textNewComment.Width, textNewComment.Height );

     minWidth_listComments = listComments.Width*2/3;
     minHeight_listComments = 3*btnDelete.Height;

     fontComment = Font;
     clrComment = ForeColor;
     fntSelected = Font;
     spacesFrame = ElasticGroup.DefaultFrameSpaces();  // Spaces for frames are indispendable for the form construction
     spaceTitleSide = 4;       // It is assumed that frame titles - if any -  are near the right frame sides
     sizeStrsChecks = Auxi_Geometry.RoundMeasureStrings( this, strsChecks, fntSelected );
     spaces = new Spaces( this );
    }



    // Initialization
    // ==============
    void OnLoad( object sender, EventArgs e )
     {
     RestoreFromRegistry();
     // Restore must run before this test, and either branch must build the sketch and both groups
     // before the sample is created below.
     if (!bRestore) DefaultView();
     // CreateSpottedSample does nothing until this flag is set, because the sample is placed
     // relative to sketch.Anchor and the sketch exists only from here on.
     bSourceDeclared = true;

       CreateSpottedSample();

       // At this point the check boxes do not yet hold the scale's values. EnableTicksPart and
       // EnableTextsPart repeat this selection once they do.
       FlipButtonsSelection();

     checkLine.Checked = scale.ShowLine;    // "Line" part initialization
     checkTicks.Checked = scale.ShowTicks;  // "Ticks" part initialization
     posintTicksLen.Text = scale.TicksLen.ToString();

     EnableTicksPart();
     // checkTexts is set after EnableTicksPart, so EnableTextsPart must follow to redo the flip
     // buttons with both checks current.
     checkTexts.Checked = scale.ShowTexts;  // "Texts" part initialization

     EnableTextsPart();

     FillCommentsList();    // Initialization of comments list

     toolTip1.SetToolTip( btnLineClr, Auxi_Convert.ClrToStr(scale.LineColor, ColorStr.IN_ROWS) );
     toolTip1.SetToolTip( btnTextsClr, Auxi_Convert.ClrToStr(scale.TextsColor, ColorStr.IN_ROWS) );
     toolTip1.SetToolTip( btnTextsFont, Auxi_Convert.FontInDetails(scale.Font) );
     toolTip1.SetToolTip( btnCommentClr, Auxi_Convert.ClrToStr(clrComment, ColorStr.IN_ROWS) );
     toolTip1.SetToolTip( btnCommentFont, Auxi_Convert.FontInDetails(fontComment) );
     toolTip1.SetToolTip( buttonLogo, Auxi_Common.LogoText );

       // To create links for scale and this form
       scale.ParamsForm = this;

     // Receives 3/4 of the primary monitor size; for example, 1920x1080 gives 1440x810.
     Location = Auxi_Common.FormPosition( this, ptInit, (SystemInformation.PrimaryMonitorSize.Width*3)/4, (SystemInformation.PrimaryMonitorSize.Height*3)/4, 0 );

       RenewMover();

       CommentButtonsView();  // Accessibility of buttons

       ViewByMoverStatus();
       ViewByImmutableParams();
       // ItemCheck_listTexts ignores check changes until this is set, so changes raised while the
       // list is filled during load are not written back to the comments.
       bAfterInit = true;
      }


    // Renewals of various kinds
    // =========================
    void OnFormClosing( object sender, FormClosingEventArgs e )
     {
       // Brakes the link between (this) and scale
       scale.ParamsForm = null;

       // Saves the form parameters
       SaveInfoToRegistry();
     }


    /// <summary>
    /// To set default position to this (Form_TextScaleParams) form
    /// </summary>

    void DefaultView()
     {
      Size strSize = Auxi_Geometry.RoundMeasureString( this, "String", fntSelected );
      int strHeight = strSize.Height;

      // 1. Left elastic group
      CreateChecksGroup( new Point(spaces.FormSideSpace, spaces.FormTopSpace) );

      // 2. Right elastic group
      int x_new = groupChecks.FrameArea.Right + spaces.Hor_betweenFrames + spacesFrame[0];
      // Half a string height is left above the list for the group title drawn across the frame's
      // top edge.
      int y_new = groupChecks.FrameArea.Top + strHeight/2 + spacesFrame[1];

      listComments.Location = new Point( x_new, y_new );
      textNewComment.Location = new Point( x_new, listComments.Bottom + spaces.VerMin );

        // This part of "Comments" group is tuned to the size of "listComments"

        // "Delete" button
        int x = listComments.Right + spaces.HorMin;
      btnDelete.Location = new Point( x, listComments.Top );

        // Buttons "Color" and "Font" for comments
        btnCommentClr.Location = new Point( x, btnDelete.Bottom );
        btnCommentFont.Location = new Point( x, btnCommentClr.Bottom );

        // Buttons "Modify" and "Add" are tuned to the size of "textNewComment"
        btnModify.Location = new Point( x, textNewComment.Top );
        // The Add button's bottom is aligned with the bottom of the text box.
        btnAdd.Location = new Point( x, textNewComment.Bottom - btnAdd.Height );

      groupComments = new ElasticGroup( this, new ElasticGroupElement[] { new ElasticGroupElement(new DominantControl(ctrlsComments)),
                                                                     new ElasticGroupElement(new DominantControl(ctrlsNewComment))
                                                                   },
                                 "Comments"
                               );
      groupComments.Font = fntSelected;

      // 3. Construction of contour sample and its images
      sketch = new ScaleSketch( ScaleSketchOrigin.TextScale,
                                scale.LineDirection,
                                new Point( Auxi_Geometry.Middle( groupChecks.FrameArea ).X,
                                           groupChecks.FrameArea.Bottom + 2*halfSketch
                                         ),
                                halfSketch,
                                2,
                                scale.LineColor
                              );

       // Redefine sketch ticks
       SetSketchTicks();

      // 4. The form size
      ClientSize = new Size( groupComments.FrameArea.Right + spaces.FormSideSpace,
                             Math.Max(groupComments.FrameArea.Bottom + spaces.FormBtmSpace, sketch.LineEnds[1].Y + halfSketch)
                           );
     }


    // Left elastic group around "checks" and related aids creation
    // ------------------------------------------------------------
    void CreateChecksGroup( Point ptFrame )
     {
      int strHeight = Auxi_Geometry.RoundMeasureString( this, "String", fntSelected ).Height;
      // Row pitch is the tallest of a text line, a colour button and the length box. For example,
      // 16, 28 and 22 give 28.
      int fromFrameToButtonsHeight_Hor = Math.Max( Math.Max(strHeight, btnTextsClr.Height), posintTicksLen.Height );

      // First, checks locations are fixed
      int x_left = ptFrame.X + spacesFrame[0];
      checkTexts.Location = new Point(
                                       x_left,
                                       ptFrame.Y + spacesFrame[1] + fromFrameToButtonsHeight_Hor/2 - checkTexts.Height/2
                                     );
      checkLine.Location = new Point( x_left, checkTexts.Top + fromFrameToButtonsHeight_Hor );
      checkTicks.Location = new Point( x_left, checkLine.Top + fromFrameToButtonsHeight_Hor );

      // Locations of buttons related to checks
      int x = checkTexts.Left + checkTexts.Width + spaces.HorMin/2 +
              Math.Max( Math.Max(sizeStrsChecks[0].Width, sizeStrsChecks[1].Width), sizeStrsChecks[2].Width) +
              2*spaces.HorMin;

      int before_y = checkTexts.Top + checkTexts.Height/2 - btnTextsClr.Height/2;
        btnTextsClr.Location = new Point( x, before_y );
        btnTextsFont.Location = new Point( btnTextsClr.Left + btnTextsClr.Width, before_y );
        // Both drawing-direction buttons share one place. FlipButtonsSelection shows only the one
        // matching the line direction, and the tick flip buttons below work the same way.
        btnFlipDrawingDirHor.Location = btnFlipDrawingDirVer.Location = new Point( btnTextsFont.Left + btnTextsFont.Width, before_y );

      btnLineClr.Location = new Point( x, checkLine.Top + checkLine.Height/2 - btnLineClr.Height/2 );

      posintTicksLen.Location =
        new Point( x, checkTicks.Top + checkTicks.Height/2 - posintTicksLen.Height/2 );
        btnFlipVerTicks.Location = btnFlipHorTicks.Location =
                                   new Point( posintTicksLen.Left + posintTicksLen.Width + spaces.HorMin,
                                              checkTicks.Top + checkTicks.Height/2 - btnFlipVerTicks.Height/2
                                            );

      groupChecks = new ElasticGroup( this, ctrlsChecks );
      groupChecks.ElementsTransparent = true;
     }  // CreateChecksGroup


    void RenewMover()
     {
      mover.Clear();

      // Each later Insert at 0 goes ahead of earlier items. The final order is the comments group,
      // the checks group, the sample, then the sketch.
      mover.Add( sketch );                                 // m[0]
      mover.Insert( 0, spottedSample );                    // It will be removed and inserted after creation of a new sample
      groupChecks.IntoMover( mover, 0 );     // "Checks" and related aids group
	                                                      // "Comments" and related aids group
      groupComments.IntoMover( mover, 0 );
     }


   /// <summary>
   /// Calculates ticks length for the sketch using current length and side, sets the determined length for the sketch
   /// </summary>

    void SetSketchTicks()
     {
      int len = scale.TicksLen;
      // Ticks on side WN or N get a negative length, so the sketch draws them to the other side.
      // For example, TicksLen 8 on side N gives -8, and hidden ticks give 0 on any side.
      if ( scale.TicksSide == Side.WN || scale.TicksSide == Side.N )  len *= -1;
      if ( !scale.ShowTicks )  len = 0;

      sketch.TicksLen = len;
     }


   /// <summary>
   /// Creates or recreates spotted half-transparent sample of the scale's contents drawn onto itself conform to the scale's parameters
   /// </summary>

    void CreateSpottedSample()
     {
      // The sample's anchor is the sketch anchor plus the stored shifts. For example, an anchor at
      // (100, 200) with shifts (5, -12) places it at (105, 188).
      if ( bSourceDeclared )
       spottedSample = new SpottedTextSample( this,
                                              sketch.Anchor + new Size(scale.TextsBasisXshift, scale.TextsBasisYshift),
                                              scale.TextsBasis,
                                              "Sample",
                                              new Font("Courier", 12.0f),
                                              scale.TextsAngle,
                                              Color.Black
                                            );
     }


    /// <summary>
    /// Attempts to renew parent mover
    /// </summary>

    void MoverRenewAttempt()
     {
      if ( RenewParentMover != null ) RenewParentMover();
     }


    /// <summary>
    /// Visualizations by the status of the parent mover
    /// </summary>

    void ViewByMoverStatus()
     {
      // Without the parent's renewal delegate, the comment group stays disabled, since adding,
      // deleting or restyling a comment needs MoverRenewAttempt to refresh the parent mover.
      if ( RenewParentMover == null ) DisableGroupComments();
     }


    /// <summary>
    /// Visualizations consistent with immutable parameters
    /// </summary>

    void ViewByImmutableParams()
     {
      // A bit test, so the group is disabled whenever the Comments flag is among the immutable
      // parameters.
      if ( (scale.ImmutableParams & Immutable.Comments) != 0 ) DisableGroupComments();
     }


    /// <summary>
    /// Makes the "Comments" elastic group disabled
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
     }



    /// <summary>
    /// Refreshes the parameters related to the "scale"
    /// </summary>

    public void RefreshView()
     {
      // Refresh "Parts" group
      checkLine.Checked = scale.ShowLine;
      checkTicks.Checked = scale.ShowTicks;
      posintTicksLen.Text = scale.TicksLen.ToString();

      EnableTicksPart();
      checkTexts.Checked = scale.ShowTexts;

      EnableTextsPart();

      // Comments
      FillCommentsList();
      CommentButtonsView();

      ViewByMoverStatus();
      ViewByImmutableParams();

      RedrawSketch();  // The level of redraw is chosen
     }


    /// <summary>
    /// Sets the selection between images on the buttons "flip" to correspond the current line direction
    /// </summary>

    void FlipButtonsSelection()
     {
       if ( scale.LineDirection == LineDir.Hor )
        {
         btnFlipVerTicks.Enabled = true;
         btnFlipVerTicks.Show();
         btnFlipHorTicks.Enabled = false;
         btnFlipHorTicks.Hide();

         btnFlipDrawingDirHor.Enabled = true;
         btnFlipDrawingDirHor.Show();
         btnFlipDrawingDirVer.Enabled = false;
         btnFlipDrawingDirVer.Hide();
        }
       else
        {
         btnFlipVerTicks.Enabled = false;
         btnFlipVerTicks.Hide();
         btnFlipHorTicks.Enabled = true;
         btnFlipHorTicks.Show();

         btnFlipDrawingDirHor.Enabled = false;
         btnFlipDrawingDirHor.Hide();
         btnFlipDrawingDirVer.Enabled = true;
         btnFlipDrawingDirVer.Show();
        }
       // Unchecked parts leave their flip button visible but disabled.
       if ( !checkTexts.Checked ) { btnFlipDrawingDirHor.Enabled = false; btnFlipDrawingDirVer.Enabled = false; }
       if ( !checkTicks.Checked ) { btnFlipVerTicks.Enabled = false; btnFlipHorTicks.Enabled = false; }
     }


    /// <summary>
    /// Restores the whole "Ticks" part according to the "ShowTicks" flag value
    /// </summary>

    void EnableTicksPart()
     {
      posintTicksLen.Enabled = checkTicks.Checked;
      FlipButtonsSelection();
     }


    /// <summary>
    /// Restores the whole "Texts" part according to the "ShowTexts" flag value
    /// </summary>

    void EnableTextsPart()
     {
      btnTextsClr.Enabled = checkTexts.Checked;
      btnTextsFont.Enabled = checkTexts.Checked;
      FlipButtonsSelection();
     }


    /// <summary>
    /// Loads comments and related properties into the listView "Comments" on the form
    /// </summary>

    void FillCommentsList()
     {
      listComments.Items.Clear();

      string[] s;
      ListViewItem item;

       // To fill up the list to conform with the current scale
       foreach ( CommentToRect comment in scale.Comments )
        {
         s = new string[1];
         // Only CRLF pairs are joined with a space, so a multi-line comment fits one list row.
         s[0] = comment.Text.Replace("\r\n", " ");
         item = new ListViewItem( s );
         item.Checked = comment.Visible;
         listComments.Items.Add( item );
        }
     }  //  FillCommentsList()


    /// <summary>
    /// Sets Enable/Disable state for the controls on the form related to comments
    /// </summary>

    void CommentButtonsView()
     {
      bool state = listComments.Items.Count > 0 && listComments.SelectedIndices.Count > 0;
      btnModify.Enabled = state;
      btnDelete.Enabled = state;
      btnCommentClr.Enabled = state;
      btnCommentFont.Enabled = state;
     }
     //  CommentButtonsView()


    /// <summary>
    /// Changes the sketch in the form window and redraws all its contents if necessary conforming to the current state of the scale
    /// </summary>

    public void RedrawSketch()
     {
      FlipButtonsSelection();

      CreateSpottedSample();

      RenewMover();

      // Inform, if needed, that the required view should be redrawn in the form
      Invalidate();
     }



    // Form look and feel
    // ==================

    void OnPaint( object sender, PaintEventArgs e )
     {
       Graphics g = e.Graphics;

       groupChecks.Draw( g );

       // Title for the first check
       Auxi_Drawing.DrawTextToControl( g, checkTexts, Side.E, spaces.HorMin/2,
                                       strsChecks[0], fntSelected, ForeColor
                                     );

       // Title for the second check
        Auxi_Drawing.DrawTextToControl( g, checkLine, Side.E, spaces.HorMin/2, 
                                        strsChecks[1], fntSelected, ForeColor
                                      );

       // Title for the third check
       Auxi_Drawing.DrawTextToControl( g, checkTicks, Side.E, spaces.HorMin/2,
                                       strsChecks[2], fntSelected, ForeColor
                                     );

       groupComments.Draw( g );

       sketch.Draw( g );
       // The sample must exist before the first paint, and OnLoad creates it.
       spottedSample.Draw( g );
     }  // OnPaint()



    // Mouse events and same operations
    // ================================
    void OnMouseDown( object sender, MouseEventArgs e )
     {
      if ( mover.Catch( e.Location, e.Button, true ) )
       {
        int j;

        j = mover.CaughtObject;
        if ( e.Button == MouseButtons.Left &&  mover[j].Source is SpottedTextSample )
         {
          int i = mover.CaughtNode;
          // Node numbers below the count of TextBasis names are cast straight to TextBasis, so
          // sample nodes 0..n-1 must line up with the enum values in order. Other nodes are not
          // handled here.
          if ( i < Enum.GetNames(typeof(TextBasis)).Length )
           {
            Point ptAnchor = sketch.Anchor;

            // Changes the basis for drawing the contents of the scale on itself
            spottedSample.TextBasis = (TextBasis)i;
            // The position is passed relative to the sketch anchor. For example, a press at (130,
            // 90) with the anchor at (100, 120) gives (30, -30).
            scale.TextsPositioning( (TextBasis)i, e.X-ptAnchor.X, e.Y-ptAnchor.Y );

            // This event triggers the "master" event in Form_MoveGraph
            if ( Changed != null ) Changed( this, new EventArgs() );

            Invalidate();
           }
         }
       }

      // The menu is reset on every press. OnMouseUp can then assign menuOnEmpty again, and the
      // change from null raises ContextMenuStripChanged, which shows the menu.
      ContextMenuStrip = null;
     }  // OnMouseDown


    void OnMouseUp( object sender, MouseEventArgs e )
     {
     	ptMouse_Up = e.Location;

      if ( e.Button == MouseButtons.Left )
       {
       	// After a drop, a dominant control re-checks its subordinates and a subordinate re-checks
       	// its place, then the comments frame is recomputed.
       	if ( mover.Release() )
       	 {
       	 	GraphicalObject obj = mover.WasCaughtSource;
          if ( obj is DominantControl )
           { (obj as DominantControl).CheckSubordinates();
             groupComments.Update();
           }
          else if ( obj is SubordinateControl )
           { (obj as SubordinateControl).CheckLocation();
             groupComments.Update();
           }
         }
       }
      else if ( e.Button == MouseButtons.Right )
       {
        // Release returns false when nothing was caught, so only a right click on an empty spot
        // opens the menu.
        if ( !mover.Release() ) ContextMenuStrip = menuOnEmpty;
       }
     }  // OnMouseUp


    void OnMouseMove( object sender, MouseEventArgs e )
     {
      if ( mover.Move( e.Location ) )
       {
        int j = mover.CaughtObject;
        GraphicalObject obj = mover[j].Source;

        if ( obj is ScaleSketch )
         {
          Point ptAnchor = sketch.Anchor;
          // When the sketch is dragged, the sample keeps its basis and angle and is moved to the
          // sketch anchor plus the rotation centre shifts.
          Point ptSpottedRotCenter = new Point( ptAnchor.X+scale.RotCenterXshift, ptAnchor.Y+scale.RotCenterYshift );

          spottedSample.Relocate( ptSpottedRotCenter, spottedSample.TextBasis, spottedSample.Angle_Degree );
         }
        else if ( obj is SpottedTextSample )
         {
         	if ( e.Button == MouseButtons.Left )
         	 {
              Point ptSketchAnchor = sketch.Anchor;
              // A left drag moves the sample. Its new anchor is stored as an offset from the
              // sketch anchor, the same frame used in CreateSpottedSample.
              scale.TextsBasisXshift = spottedSample.AnchorPoint.X - ptSketchAnchor.X;
              scale.TextsBasisYshift = spottedSample.AnchorPoint.Y - ptSketchAnchor.Y;
         	 }
            else if ( e.Button == MouseButtons.Right )
         	 {
              // A right drag rotates the sample, and its angle is passed to the scale in radians.
              scale.TextsAngle_Radian = spottedSample.Angle;
         	 }

          // This event triggers the "master" event in Form_MoveGraph
          if ( Changed != null ) Changed( this, new EventArgs() );
         }
        else if ( obj is ElasticGroup || obj is DominantControl || obj is SubordinateControl )
         {
          // Controls moved with a group are repainted at once, before the form itself is
          // invalidated.
          Update();
         }

    	  Invalidate();
       }
     }  // OnMouseMove



    // Context menu actions
    // ====================

    void OnContextMenuChanged( object sender, EventArgs e )
     {
      // Shown at the screen point of the last mouse-up, which OnMouseUp stores before it assigns
      // the menu.
      if ( ContextMenuStrip != null ) ContextMenuStrip.Show( PointToScreen(ptMouse_Up) );
     }


    void Click_miFormDefaultView( object sender, EventArgs e )
     {
      int x, y;

       x = groupChecks.FrameArea.Left;
       y = groupChecks.FrameArea.Top;

        groupChecks.Move( x-spaces.FormSideSpace, y-spaces.FormTopSpace );

        DefaultView();

       // DefaultView replaces the sketch, so the sample must be rebuilt on the new anchor before
       // the mover is filled.
       CreateSpottedSample();  // Its proper location shold be maintained
       RenewMover();

       // Inform that the required view should be redrawn in the form
       Invalidate();
     }  // Click_miFormDefaultView

    void Click_miFont( object sender, EventArgs e )
     {
      FontDialog fd = new FontDialog();

     fd.Font = fntSelected;
    if ( fd.ShowDialog() == DialogResult.OK )
     {
      fntSelected = fd.Font;  // The selected font
      // The title sizes and spaces are remeasured with the new font, and the checks group is
      // rebuilt with its frame's top-left corner kept.
      sizeStrsChecks = Auxi_Geometry.RoundMeasureStrings( this, strsChecks, fntSelected );  // The sizes of the "check"-strings are recalculated
        int h = sizeStrsChecks[0].Height;     // Set to the height of first string with the selected font before construction of the form

       spaces = new Spaces( h );

      // To regroup elements and recreat images
      CreateChecksGroup( groupChecks.FrameArea.Location );

      groupComments.Font = fntSelected;

      RenewMover();

      // Inform that the required view should be redrawn in the form
      Invalidate();
     }
     }



    // Respond-methods
    // ===============

    void DisappearanceWarning()
     {
      MessageBox.Show("You can't delete the only visible part of the scale.\n"+
                      "To make the scale invisible, use the tuning form of the main area.",
                      "An attempt to erase the scale",
                      MessageBoxButtons.OK,
                      MessageBoxIcon.Warning
                     );
     }  

    void MouseClick_checkLine( object sender, MouseEventArgs e )
     {
      // At least one of line, ticks and texts must stay shown. MouseClick arrives after the box
      // has toggled, so sender.Checked already holds the new value. If both other parts are off,
      // the box is set back on.
      if ( checkTicks.Checked || checkTexts.Checked )
       {
        scale.ShowLine = ((CheckBox)sender).Checked;
        if ( Changed != null ) Changed( this, new EventArgs() ); // This event triggers the "master" event in Form_MoveGraph
       }
      else
       {
        ((CheckBox)sender).Checked = true;
        DisappearanceWarning();
        return;
       }
     }  //  MouseClick_checkLine()


    void MouseClick_checkTicks( object sender, MouseEventArgs e )
     {
      if ( checkLine.Checked || checkTexts.Checked )
       {
        scale.ShowTicks = ((CheckBox)sender).Checked;
        EnableTicksPart();
        if ( Changed != null ) Changed( this, new EventArgs() );
       }
      else
       {
        ((CheckBox)sender).Checked = true;
        DisappearanceWarning();
       }

      // This runs in both branches, so the sketch follows whatever ShowTicks holds after the
      // click.
      SetSketchTicks();

     	Invalidate();
     }  // MouseClick_checkTicks()


    void Click_LineClr( object sender, EventArgs e )
     {
    	ColorDialog clrDlg = new ColorDialog();
    	clrDlg.Color = scale.LineColor;
   	 if ( clrDlg.ShowDialog() == DialogResult.OK )
        {
         scale.LineColor = clrDlg.Color;
         toolTip1.SetToolTip( btnLineClr, Auxi_Convert.ClrToStr(scale.LineColor, ColorStr.IN_ROWS) );

         if ( Changed != null ) Changed( this, new EventArgs() );  // This event triggers the "master" event in Form_MoveGraph
         Invalidate();
    	  }
     }  //  Click_btnLineClr()


    void TextChanged_numericTicksLen( object sender, EventArgs e )
     {
      string s = ((PositiveIntTextBox)sender).Text;
      int i = 0;

      // An empty box passes 0 to the scale, and any other value is raised to at least 2; for
      // example "1" becomes 2.
      if ( !String.IsNullOrEmpty(s) )
       i = Math.Max( Convert.ToInt32(s), 2 );  // At least

      scale.TicksLen = i;

      ((PositiveIntTextBox)sender).Text = scale.TicksLen.ToString();

      SetSketchTicks();

      if ( Changed != null ) Changed( this, new EventArgs() );  // This event triggers the "master" event in Form_MoveGraph
      Invalidate();
     }  // TextChanged_numericTicksLen()


    void Click_FlipTicks( object sender, EventArgs e )
     {
       scale.FlipTicks();

       SetSketchTicks();

       if ( Changed != null ) Changed( this, new EventArgs() );  // This event triggers the "master" event in Form_MoveGraph
       Invalidate();
     }


    void MouseClick_checkTexts( object sender, MouseEventArgs e )
     {
      if ( checkLine.Checked || checkTicks.Checked )
       {
        scale.ShowTexts = ((CheckBox)sender).Checked;
        EnableTextsPart();
     	  if ( Changed != null ) Changed( this, new EventArgs() );  // This event triggers the "master" event in Form_MoveGraph
        Invalidate();
       }
      else
       {
        ((CheckBox)sender).Checked = true;
        DisappearanceWarning();
        return;
       }
     }  // MouseClick_checkTexts()


    void Click_btnTextsClr( object sender, EventArgs e )
     {
    	ColorDialog clrDlg = new ColorDialog();
    	clrDlg.Color = scale.TextsColor;
   	 if ( clrDlg.ShowDialog() == DialogResult.OK )
    	  {
         scale.TextsColor = clrDlg.Color;
         toolTip1.SetToolTip( btnTextsClr, Auxi_Convert.ClrToStr(scale.TextsColor, ColorStr.IN_ROWS) );

         // Activates the flag that reports about that some parameter on the form has been changed
         if ( Changed != null ) Changed( this, new EventArgs() );  // This event triggers the "master" event in Form_MoveGraph
    	  }
     }  //  Click_btnTextsClr()

    void Click_btnTextsFont( object sender, EventArgs e )
     {
    	FontDialog fd = new FontDialog();
    	fd.Font = scale.Font;
    	if ( fd.ShowDialog() == DialogResult.OK )
    	 {
    	  scale.Font = fd.Font;
         toolTip1.SetToolTip( btnTextsFont, Auxi_Convert.FontInDetails(scale.Font) );

         // Activates the flag that reports about that some parameter on the form has been changed
         if ( Changed != null ) Changed( this, new EventArgs() );  // This event triggers the "master" event in Form_MoveGraph
    	 }
     }  //  Click_btnTextsFont()


    void Click_btnFlipDrawingDir( object sender, EventArgs e )
     {
      scale.FlipTextsDrawingDirection();

       if ( Changed != null ) Changed( this, new EventArgs() );  // This event triggers the "master" event in Form_MoveGraph
     }


    void ItemCheck_listTexts( object sender, ItemCheckEventArgs e )
     {
       if ( bAfterInit )
        {
        	// ItemCheck fires before the item's Checked changes, so the new state must be read
        	// from e.NewValue.
        	scale.Comments[ e.Index ].Visible = e.NewValue == CheckState.Checked;
           scale.DefineCover();  // For the case of redraw

           MoverRenewAttempt();

           if ( Changed != null ) Changed( this, new EventArgs() );  // This event triggers the "master" event in Form_MoveGraph
        }
     }  // ItemCheck_listTexts()


    void SelectedIndexChanged_listTexts( object sender, EventArgs e )
     {
        ListView lV = sender as ListView;

        if ( lV.SelectedIndices.Count > 0 )
         {
         	// MultiSelect is off, so at most one index is selected. It matches scale.Comments
         	// because FillCommentsList adds items in the same order.
         	int currentIndex = lV.SelectedIndices[0];
         	CommentToRect comment = scale.Comments[ currentIndex ];
         	fontComment = comment.Font;
         	clrComment = comment.Color;
         	textNewComment.Text = comment.Text;

         	toolTip1.SetToolTip( btnCommentFont, Auxi_Convert.FontInDetails(fontComment) );
         	toolTip1.SetToolTip( btnCommentClr, Auxi_Convert.ClrToStr(clrComment, ColorStr.IN_ROWS) );
         }
        CommentButtonsView();
     }  // SelectedIndexChanged_listTexts()


    void ClientSizeChanged_listComments( object sender, EventArgs e )
     {
      // The column fills the list minus a scrollbar width and 4 pixels. For example, a 200-pixel
      // list with a 17-pixel scrollbar gives a 179-pixel column.
      listComments.Columns[0].Width = listComments.Width - ( SystemInformation.VerticalScrollBarWidth + 4 );
     }


    void Click_btnDeleteComment( object sender, EventArgs ea )
     {
      if ( listComments.SelectedIndices.Count > 0 )
       {
        int currentIndex = listComments.SelectedIndices[0];
        scale.RemoveComment( currentIndex );

         MoverRenewAttempt();

         if ( Changed != null ) Changed( this, new EventArgs() );  // This event triggers the "master" event in Form_MoveGraph
         // Refilling the list clears the selection, so the comment buttons stay as they were until
         // the next selection change.
         FillCommentsList();
       }
      else
       {
        MessageBox.Show( "Comment to delete is not selected",
        		       	   "Delete comment",
        		       	   MessageBoxButtons.OK,
        		       	   MessageBoxIcon.Warning
        		       	 );
       }
     }  // Click_btnDeleteComment()


    void Click_btnModifyComment( object sender, EventArgs ea )
     {
      if ( listComments.SelectedIndices.Count > 0 )
       {
        int currentIndex = listComments.SelectedIndices[0];
        // Only trailing white space is cut, so text made only of white space becomes empty and is
        // refused.
        string str = textNewComment.Text.TrimEnd();
        if ( !String.IsNullOrEmpty(str) )
         {
	     	scale.Comments[ currentIndex ].Text = str;
	    	scale.Comments[ currentIndex ].DefineCover();
	        if ( Changed != null ) Changed( this, new EventArgs() );  // This event triggers the "master" event in Form_MoveGraph

	     	FillCommentsList();
         }
        else
         {
          MessageBox.Show( "The comment's text cannot be modified to an empty string.",
          		       	   "Modify comment",
          		       	   MessageBoxButtons.OK,
          		       	   MessageBoxIcon.Warning
          		       	 );
         }
       }
      else
       {
        MessageBox.Show( "Comment to modify is not selected",
        		       	   "Modify comment",
        		       	   MessageBoxButtons.OK,
        		       	   MessageBoxIcon.Warning
        		       	 );
       }
     }  // Click_btnModifyComment()


    void Click_AddComment( object sender, EventArgs ea )
     {
      string str = textNewComment.Text.TrimEnd();
      if ( String.IsNullOrEmpty(str) )
       {
        MessageBox.Show( "Text of the new comment is not ready",
        		       	   "Add comment",
        		       	   MessageBoxButtons.OK,
        		       	   MessageBoxIcon.Warning
        		       	 );
        return;
       }


      // Determination of the comment's location, orientation and alignment
      // ------------------------------------------------------------------

      Rectangle lineRect = scale.LineRect;
      // Comments on a horizontal line are drawn at 0 degrees, all others at 90.
      int ang = (scale.LineDirection == LineDir.Hor) ? 0 : 90;

      Point lineRectMid = Auxi_Geometry.Middle( lineRect );
      Rectangle rectRel = scale.RelatedRect;
      Rectangle frameRect = scale.Frame;
      Point pt;
      // The comment goes 10 pixels outside the scale frame, on the side where the line middle lies
      // against RelatedRect, checked in the order left, right, top, bottom. For example, a middle
      // at x = 40, a related rect left at 60 and a frame left at 30 give (20, mid.Y). A middle
      // inside the rect is used as is.
      if ( lineRectMid.X <= rectRel.Left )
       pt = new Point( frameRect.Left - 10, lineRectMid.Y );
      else if ( rectRel.Right <= lineRectMid.X )
       pt = new Point( frameRect.Right + 10, lineRectMid.Y );
      else if ( lineRectMid.Y <= rectRel.Top )
       pt = new Point( lineRectMid.X, frameRect.Top - 10 );
      else if ( rectRel.Bottom <= lineRectMid.Y )
       pt = new Point( lineRectMid.X, frameRect.Bottom + 10 );
      else
       pt = lineRectMid;

      // The new comment takes fontComment and clrComment, which hold the last picked values or
      // those of the last selected comment.
      CommentToRect comment = new CommentToRect( scale.ParentForm, lineRect, pt, str, fontComment, ang, clrComment );
      scale.AddComment( comment );

       MoverRenewAttempt();

       if ( Changed != null ) Changed( this, new EventArgs() );  // This event triggers the "master" event in Form_MoveGraph
      FillCommentsList();  // To follow the addition
     }  // Click_AddComment()


    void Click_btnCommentClr( object sender, EventArgs e )
     {
    	ColorDialog clrDlg = new ColorDialog();
    	clrDlg.Color = clrComment;
   	  if ( clrDlg.ShowDialog() == DialogResult.OK )
   	   {
         // The colour is kept for later additions even with no comment selected. Changed is raised
         // only when a visible comment was recoloured.
         clrComment = clrDlg.Color;
         toolTip1.SetToolTip( btnCommentClr, Auxi_Convert.ClrToStr(clrComment, ColorStr.IN_ROWS) );

         if ( listComments.SelectedIndices.Count > 0 )
          {
            int i = listComments.SelectedIndices[0];
            scale.Comments[i].Color = clrComment;

            if ( scale.Comments[i].Visible && Changed != null )
             Changed( this, new EventArgs() );  // This event triggers the "master" event in Form_MoveGraph
          }
   	   }
     }  //  Click_btnCommentClr()


    void Click_btnCommentFont( object sender, EventArgs e )
     {
    	FontDialog fd = new FontDialog();
    	fd.Font = fontComment;
    	if ( fd.ShowDialog() == DialogResult.OK )
    	 {
    	  fontComment = fd.Font;
         toolTip1.SetToolTip( btnCommentFont, Auxi_Convert.FontInDetails(fontComment) );

         if ( listComments.SelectedIndices.Count > 0 )
          {
            int i = listComments.SelectedIndices[0];
            scale.Comments[i].Font = fontComment;
             // A new font can change the comment's size, so the parent mover is renewed. A colour
             // change skips this.
             MoverRenewAttempt();

            if ( scale.Comments[i].Visible && Changed != null )
             Changed( this, new EventArgs() );  // This event triggers the "master" event in Form_MoveGraph
          }
    	 }
     }  //  Click_btnCommentFont()


    void Click_logo( object sender, EventArgs e )
     {
      Form_AboutLibrary form = new Form_AboutLibrary( PointToScreen(Auxi_Geometry.Middle(buttonLogo.Bounds)) );
      form.ShowDialog();
     }



    // Save/Restore service
    // ====================

    /// <summary>
    /// To save form dimensions to the registry
    /// </summary>
    void SaveInfoToRegistry()
     {
      // The key under HKEY_CURRENT_USER is the executable-defined path followed by the form name,
      // so each program keeps its own layout.
      string strKeyName = Auxi_DLL_Internal.PathDefinedByExecutable();
      strKeyName += strAddRegKey;

      RegistryKey regKey = null;
      try
       {
        regKey = Registry.CurrentUser.CreateSubKey( strKeyName );
        if ( regKey != null )
         {
          // Entries are, in order: version, client width and height, font name, size and style,
          // four frame spaces, title side space, and sketch anchor X and Y. RestoreFromRegistry
          // reads them by these indexes.
          regKey.SetValue( nameSizes, new string[] {  version.ToString(),
                                                      ClientSize.Width.ToString(),
                                                      ClientSize.Height.ToString(),
                                                      fntSelected.Name,
                                                      fntSelected.SizeInPoints.ToString(),                   // "em" height for the selected font (a float value)
                                                      ((int)fntSelected.Style).ToString(),
                                                      spacesFrame[0].ToString(),
                                                      spacesFrame[1].ToString(),
                                                      spacesFrame[2].ToString(),
                                                      spacesFrame[3].ToString(),
                                                      spaceTitleSide.ToString(),
                                                      sketch.Anchor.X.ToString(),
                                                      sketch.Anchor.Y.ToString()
                                                    }, RegistryValueKind.MultiString
                         );

          // To save the form elements restriction descriptions to the registry
          groupChecks.IntoRegistry( regKey, "GroupChecks" );
          groupComments.IntoRegistry( regKey, "Comments" );

          // To save the point in relation to which the sketch anchorpoint is located (the sketch is located in relation to the picture box)
          sketch.IntoRegistry( regKey, "Sk" );
         }
       }
      catch {}
      finally
       {
        if ( regKey != null ) regKey.Close();
       }
     }  // SaveInfoToRegistry()


    /// <summary>
    /// Restores form parameters from registry (if any)
    /// </summary>

    void RestoreFromRegistry()
     {
      string strKeyName = Auxi_DLL_Internal.PathDefinedByExecutable();
      strKeyName += strAddRegKey;

      RegistryKey regKey = null;

      try
       {
        regKey = Registry.CurrentUser.OpenSubKey( strKeyName );
        if ( regKey != null )
         {
          string[] strs = (string[])regKey.GetValue( nameSizes );  // Loading dimensions and the selected font
           // A record is used only if it has all 13 entries and its first entry is version. Any other
           // record, or an exception while parsing, leaves bRestore false, so OnLoad builds the
           // default view instead.
           if ( strs != null && strs.Length == 13 && Convert.ToInt32(strs[0]) == version )
            {
             // Indexes 1-2 hold the size, 3-5 the font, 6-9 the frame spaces, 10 the title space
             // and 11-12 the sketch anchor.
             ClientSize = Auxi_Convert.ToSize( strs, 1 );
             fntSelected = Auxi_Convert.ToFont( strs, 3 );
             spacesFrame[0] = Convert.ToInt32( strs[6] );
             spacesFrame[1] = Convert.ToInt32( strs[7] );
             spacesFrame[2] = Convert.ToInt32( strs[8] );
             spacesFrame[3] = Convert.ToInt32( strs[9] );
             spaceTitleSide = Convert.ToInt32( strs[10] );

             // Spaces depend on the restored font, so they are rebuilt before the groups are read
             // back.
             sizeStrsChecks = Auxi_Geometry.RoundMeasureStrings( this, strsChecks, fntSelected );  // The sizes of the "check"-strings are recalculated
               int h = sizeStrsChecks[0].Height;     // Set to the height of first string with the selected font before construction of the form
              spaces = new Spaces( h );

             // For elastic group(s)
              groupChecks = ElasticGroup.FromRegistry( this, regKey, "GroupChecks", ctrlsChecks );
              // The comments group is restored from the flat list of all seven controls, not from
              // the two dominant sets DefaultView builds.
              groupComments = ElasticGroup.FromRegistry( this, regKey, "Comments", ctrlsAllInCommentGroup );
              sketch = new ScaleSketch( ScaleSketchOrigin.TextScale,
                                        scale.LineDirection,
                                        Auxi_Convert.ToPoint( strs, 11 ),
                                        halfSketch, 2,
                                        scale.LineColor
                                      );

              SetSketchTicks();

              // bRestore turns true only after both groups and the sketch are rebuilt. A partly
              // restored layout is replaced whole by DefaultView.
              if ( groupChecks != null && groupComments != null && sketch != null ) bRestore = true;  // Everything has been restored without an err
	         }

	      regKey.Close();
         }
       }
      catch {}
      finally
       {
        if ( regKey != null ) regKey.Close();
       }
     }  //  RestoreFromRegistry


   protected override void Dispose( bool disposing )
    {
     if ( disposing && components != null )
      {
       components.Dispose();
      }
     base.Dispose( disposing );
    }

  }
 }
