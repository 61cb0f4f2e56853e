/*
 * Builds a dialog that edits how an MSPlot looks: the order and colors of its lines, its color
 * map, the main area's borders, grids and background, which scales are visible and selected, and
 * its text comments. The constructor lays out six movable, resizable groups and may then restore
 * their saved rectangles from the registry. InitParams must be called next to bind the plot; after
 * that, most handlers write straight into msplot and raise Changed so the owner can redraw. A
 * second mover lets the line samples be dragged to reorder the plot's lines.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Win32;

namespace MoveGraphLibrary {
  public class Form_MSPlotParams : Form {
    /// <summary>
    /// Raised after an edit has been written into the plot, so a subscriber can redraw it; moving
    /// or resizing the groups does not raise it.
    /// </summary>
    public event EventHandler Changed;

    /// <summary>
    /// fnt replaces the designer font only when not null, and must be applied first because the
    /// spacing and column widths below are measured with this.Font.
    /// </summary>
    public Form_MSPlotParams(Font fnt) {
      InitializeComponent();

      if (fnt != null)
        this.Font = fnt;

      mover = new Mover(this);
      mover.Clipping = Clipping.Safe;

      // Frame padding is derived from the height of the first group title, so the whole layout
      // scales with the font.
      spaces = new Spaces(Convert.ToInt32(Auxi_Geometry.MeasureString(this, strGroup[0]).Height));
      // The list keeps two thirds of its designer width as a lower bound, and DefaultView widens
      // the frame by 3/2 of it, which roughly restores the designer width: 200 * 2 / 3 = 133, then
      // 133 * 3 / 2 = 199.
      minWidth_listComments = listComments.Width * 2 / 3;
      // The type column must fit the wider of the two labels that ScalesInList writes into it,
      // plus 8 pixels.
      nTypeColumnWidth = Convert.ToInt32(Math.Max(Auxi_Geometry.MeasureString(this, "Hor", this.Font).Width,
                                                  Auxi_Geometry.MeasureString(this, "Ver", this.Font).Width)) + 8 /* for padding */;

      // The default layout runs first so that every group exists; RestoreFromRegistry only
      // overwrites their rectangles and the client size.
      DefaultView();

      RestoreFromRegistry();

      // Starting comment font and color; Click_AddComment uses them until a selected comment or
      // the font and color dialogs replace them.
      fontComment = this.Font;
      clrComment = this.ForeColor;
    }

    /// <summary>
    /// Clears the link back to this form that InitParams set on the plot, then stores the current
    /// layout for the next instance.
    /// </summary>
    private void OnFormClosing(object sender, FormClosingEventArgs e) {
      msplot.ParamsForm = null;
      SaveInfoToRegistry();
    }

    /// <summary>
    /// Sizes each frame from the designer sizes of its controls, then places the frames: colors
    /// across the top, comments and scales on the left below it, and borders, grids and main area
    /// on the right. It creates new Group objects each time, so callers must register them with the
    /// mover again afterwards.
    /// </summary>
    private void DefaultView() {
      // defining the sizes of the frame of the form first
      int widthCommentsFrame = spaces.Left_inFrame + minWidth_listComments * 3 / 2
                                                   + spaces.HorMin + btnDelete.Width
                                                   + spaces.Right_inFrame;
      int widthBordersFrame = spaces.Left_inFrame + panelBorderStyle.Width
                                                  + spaces.HorMin + panelBorderShow.Width
                                                  + spaces.HorMin + btnBorderClr.Width
                                                  + spaces.Right_inFrame;
      int widthColorsFrame = widthCommentsFrame + spaces.Hor_betweenFrames + widthBordersFrame;

      int heightColorsFrame = spaces.Top_inFrame + panelLines.Height + spaces.Btm_inFrame;
      // Five stacked buttons: delete, color and font at the top, modify and add at the bottom,
      // with two gaps between them.
      int heightCommentsFrame = spaces.Top_inFrame + 5 /* buttons */ * btnDelete.Height + 2 * spaces.VerMin + spaces.Btm_inFrame;
      int heightBordersFrame = spaces.Top_inFrame + panelBorderStyle.Height + spaces.Btm_inFrame;
      int heightGridsFrame = spaces.Top_inFrame + panelVGrid.Height + spaces.VerMin
                                                + panelHGrid.Height + spaces.Btm_inFrame;
      int heightMainAreaFrame = spaces.Top_inFrame + btnBackClr.Height + spaces.Btm_inFrame;
      int heightSumColumns = heightBordersFrame + heightGridsFrame + heightMainAreaFrame + 2 * spaces.Ver_betweenFrames;
      // The scales frame takes whatever height is left, so both columns end at the same bottom.
      // The left column is comments + gap + (sum − comments − gap), which equals sum, and the
      // right column is borders + grids + main + 2 gaps, which is also sum.
      int heightScalesFrame = heightSumColumns - (heightCommentsFrame + spaces.Ver_betweenFrames);

      // now the positions on the form
      int x0 = spaces.FormSideSpace;
      Rectangle rectColors = new Rectangle(x0, spaces.FormTopSpace, widthColorsFrame, heightColorsFrame);
      Rectangle rectComments = new Rectangle(x0, rectColors.Bottom + spaces.Ver_betweenFrames, widthCommentsFrame, heightCommentsFrame);

      Rectangle rectBorders = new Rectangle(rectComments.Right + spaces.Hor_betweenFrames,
                                            rectComments.Top, widthBordersFrame, heightBordersFrame);
      Rectangle rectGrids = new Rectangle(rectBorders.Left, rectBorders.Bottom + spaces.Ver_betweenFrames, widthBordersFrame, heightGridsFrame);
      Rectangle rectMainArea = new Rectangle(rectBorders.Left, rectGrids.Bottom + spaces.Ver_betweenFrames, widthBordersFrame, heightMainAreaFrame);
      Rectangle rectScales = new Rectangle(x0, rectComments.Bottom + spaces.Ver_betweenFrames, widthCommentsFrame, heightScalesFrame);

      // groups formed
      groupColors = new Group(this, rectColors, new RectRange(widthColorsFrame / 2, widthColorsFrame * 3, rectColors.Height, rectColors.Height),
                              strGroup[0], ColorsGroupMoveResize);
      groupComments = new Group(this, rectComments, new RectRange(widthCommentsFrame * 2 / 3, widthCommentsFrame * 3, heightCommentsFrame, heightCommentsFrame * 3),
                                strGroup[1], CommentsGroupMoveResize);
      // The borders and grids groups are created without a RectRange argument.
      groupBorders = new Group(this, rectBorders, strGroup[2], BordersGroupMoveResize);
      groupGrids = new Group(this, rectGrids, strGroup[3], GridsGroupMoveResize);

      // 70 pixels are reserved for comboBoard in the main area's lower width bound; the upper
      // bound passed is 400.
      int occupW = 70;
      groupMainArea = new Group(this, rectMainArea,
                                new RectRange(spaces.Left_inFrame + occupW + spaces.HorMin + btnBackClr.Width + spaces.Right_inFrame, 400,
                                              rectMainArea.Height, rectMainArea.Height),
                                strGroup[4], MainAreaGroupMoveResize);

      // The scales list may range from 100 to 400 pixels wide and from 1.5 to 9 button heights
      // tall inside the padding; with 28-pixel buttons, that is 42 to 252 pixels.
      int minWidthScales = 100, minHeightScales = btnDelete.Height * 3 / 2;
      groupScales = new Group(this, rectScales,
                              new RectRange(spaces.Left_inFrame + minWidthScales + spaces.Right_inFrame,
                                            spaces.Left_inFrame + 4 * minWidthScales + spaces.Right_inFrame,
                                            spaces.Top_inFrame + minHeightScales + spaces.Btm_inFrame,
                                            spaces.Top_inFrame + 6 * minHeightScales + spaces.Btm_inFrame),
                              strGroup[5], ScalesGroupMoveResize);

      // The same methods are passed to the groups above as their move/resize callbacks; here they
      // place the controls once for the new rectangles.
      ColorsGroupMoveResize();
      CommentsGroupMoveResize();
      BordersGroupMoveResize();
      GridsGroupMoveResize();
      MainAreaGroupMoveResize();
      ScalesGroupMoveResize();

      // The right column's right edge and the main area's bottom are the outermost edges of the
      // layout, so the client size is taken from them.
      int formW = groupBorders.RectAround.Right + spaces.FormSideSpace;
      int formH = groupMainArea.RectAround.Bottom + spaces.FormBtmSpace;

      this.ClientSize = new Size(formW, formH);
    }

    /// <summary>
    /// The color map panel is pinned to the right padding and the lines panel stretches to fill the
    /// rest of the frame.
    /// </summary>
    private void ColorsGroupMoveResize() {
      Rectangle rect = groupColors.RectAround;

      int w = panelLines.Width;

      int x0 = rect.X + spaces.Left_inFrame;
      int x1 = rect.Right - (panelColorMap.Width + spaces.Right_inFrame);
      int y0 = rect.Y + spaces.Top_inFrame;
      panelColorMap.Location = new Point(x1, y0);
      panelLines.Location = new Point(x0, y0);
      panelLines.Width = x1 - spaces.HorMin - x0;

      // Sample positions depend on the panel width, so the samples are rebuilt only when that
      // width actually changed.
      if (w != panelLines.Width) {
        CreateLineSamples();
        panelLines.Invalidate();
      }
    }

    /// <summary>
    /// Delete, color and font stack down from the top right; add sits at the bottom right with
    /// modify above it. The list fills the space to their left down to modify's top, and the text
    /// box sits beside modify and add.
    /// </summary>
    private void CommentsGroupMoveResize() {
      Rectangle rect = groupComments.RectAround;

      int ra = rect.Right - (btnDelete.Width + spaces.Right_inFrame);
      btnDelete.Location = new Point(ra, rect.Top + spaces.Top_inFrame);
      btnCommentClr.Location = new Point(ra, btnDelete.Bottom);
      btnCommentFont.Location = new Point(ra, btnCommentClr.Bottom);

      btnAdd.Location = new Point(ra, rect.Bottom - (btnAdd.Height + spaces.Btm_inFrame));
      btnModify.Location = new Point(ra, btnAdd.Top - (btnModify.Height + spaces.VerMin));

      int la = rect.X + spaces.Left_inFrame;
      listComments.Bounds = new Rectangle(la,
                                          rect.Y + spaces.Top_inFrame,
                                          ra - spaces.HorMin - la,
                                          btnModify.Top - spaces.VerMin - (rect.Y + spaces.Top_inFrame));

      // The single column spans the list width minus the vertical scrollbar and 4 pixels of
      // border.
      listComments.Columns[0].Width = listComments.Width - (SystemInformation.VerticalScrollBarWidth + 4 /*listView's border*/);

      textNewComment.Bounds = new Rectangle(la, btnModify.Top, listComments.Width, btnAdd.Bottom - btnModify.Top);

      this.Update();  // to avoid blinking when scrolling the list
    }

    /// <summary>
    /// The style panel sits at the top left and the show panel beside it, centred on its height;
    /// the color button is centred vertically at the right edge.
    /// </summary>
    private void BordersGroupMoveResize() {
      Rectangle rect = groupBorders.RectAround;

      int x0 = rect.X + spaces.Left_inFrame;
      int y0 = rect.Y + spaces.Top_inFrame;
      panelBorderStyle.Location = new Point(x0, y0);
      panelBorderShow.Location = new Point(panelBorderStyle.Right + spaces.HorMin,
                                           panelBorderStyle.Top + (panelBorderStyle.Height - panelBorderShow.Height) / 2);
      btnBorderClr.Location = new Point(rect.Right - (btnBorderClr.Width + spaces.Right_inFrame),
                                        (rect.Top + rect.Bottom) / 2 - btnBorderClr.Height / 2);
    }

    /// <summary>
    /// The vertical-grid panel sits above the horizontal one; each color button is centred on its
    /// own panel's height at the right edge.
    /// </summary>
    private void GridsGroupMoveResize() {
      Rectangle rect = groupGrids.RectAround;

      int x0 = rect.X + spaces.Left_inFrame;
      int y0 = rect.Y + spaces.Top_inFrame;
      panelVGrid.Location = new Point(x0, y0);
      panelHGrid.Location = new Point(panelVGrid.Left, panelVGrid.Bottom + spaces.VerMin);

      int xm = rect.Right - (btnVGridClr.Width + spaces.Right_inFrame);
      btnVGridClr.Location = new Point(xm, (panelVGrid.Top + panelVGrid.Bottom) / 2 - btnVGridClr.Height / 2);
      btnHGridClr.Location = new Point(xm, (panelHGrid.Top + panelHGrid.Bottom) / 2 - btnHGridClr.Height / 2);
    }

    /// <summary>
    /// The color button is pinned to the top right; the combo box is centred vertically and
    /// stretches up to a gap before the button.
    /// </summary>
    private void MainAreaGroupMoveResize() {
      Rectangle rect = groupMainArea.RectAround;

      int x0 = rect.X + spaces.Left_inFrame;
      int x1 = rect.Right - (btnBackClr.Width + spaces.Right_inFrame);
      btnBackClr.Location = new Point(x1, rect.Y + spaces.Top_inFrame);
      comboBoard.Location = new Point(x0, (rect.Top + rect.Bottom) / 2 - comboBoard.Height / 2);
      comboBoard.Width = x1 - x0 - spaces.HorMin;
    }

    /// <summary>
    /// The list fills the frame inside its padding. Column 0 is a fixed 26 pixels for the checkbox,
    /// column 1 holds Hor/Ver, and column 2 gets the remaining width after the scrollbar and
    /// border.
    /// </summary>
    private void ScalesGroupMoveResize() {
      Rectangle rect = groupScales.RectAround;

      listScales.Bounds = new Rectangle(rect.X + spaces.Left_inFrame,
                                        rect.Y + spaces.Top_inFrame,
                                        rect.Width - (spaces.Left_inFrame + spaces.Right_inFrame),
                                        rect.Height - (spaces.Top_inFrame + spaces.Btm_inFrame));

      listScales.Columns[0].Width = 26;
      listScales.Columns[1].Width = nTypeColumnWidth;
      listScales.Columns[2].Width = listScales.Width - (listScales.Columns[0].Width + listScales.Columns[1].Width
                                                        + SystemInformation.VerticalScrollBarWidth + 4 /*listView's border*/);
    }

    /// <summary>
    /// Binds the form to a plot and fills every control from it; every handler reads msplot, so
    /// this must run before the form is used. Setting comboBoard.SelectedIndex here raises
    /// SelectedIndexChanged_comboBoard, which writes the same board value back and raises Changed.
    /// </summary>
    public void InitParams(MSPlot plotSrc, string strTitle, Delegate_NoParams moverRenew) {
      msplot = plotSrc;
      this.Text = strTitle;
      RenewParentMover = moverRenew;

      // CreateLineSamples does nothing until this flag is set. DefaultView in the constructor
      // reaches CreateLineSamples through ColorsGroupMoveResize while msplot is still null.
      bSourceDeclared = true;

      comboBoard.SelectedIndex = (int)msplot.MainArea.Board;
      btnBackClr.Enabled = msplot.MainArea.Board == Board.Opaque;
      ViewByOriginBackColor();

      FillCommentsList();
      ScalesInList();

      toolTip1.SetToolTip(btnBackClr, Auxi_Convert.ClrToStr(msplot.MainArea.BackColor, ColorStr.IN_ROWS));
      toolTip1.SetToolTip(btnBorderClr, Auxi_Convert.ClrToStr(msplot.MainArea.BorderColor, ColorStr.IN_ROWS));
      toolTip1.SetToolTip(btnHGridClr, Auxi_Convert.ClrToStr(msplot.MainArea.HorGridColor, ColorStr.IN_ROWS));
      toolTip1.SetToolTip(btnVGridClr, Auxi_Convert.ClrToStr(msplot.MainArea.VerGridColor, ColorStr.IN_ROWS));
      toolTip1.SetToolTip(btnCommentClr, Auxi_Convert.ClrToStr(clrComment, ColorStr.IN_ROWS));
      toolTip1.SetToolTip(btnCommentFont, Auxi_Convert.FontInDetails(fontComment));
      toolTip1.SetToolTip(buttonLogo, Auxi_Common.LogoText);

      // The border toggle strips depend only on the panel's client size, so they are computed once
      // here.
      BorderShowRectangles();

      // The plot keeps this form in ParamsForm until OnFormClosing resets it to null.
      plotSrc.ParamsForm = this;

      CreateLineSamples();

      RenewMover();

      CommentButtonsView();

      // These run after CommentButtonsView, so their disabling overrides the selection-based
      // enabling.
      ViewByMoverStatus();
      ViewByImmutableParams();

      // Filling the lists sets item Checked states, which raises ItemCheck. The ItemCheck handlers
      // ignore those events until this flag is set, so loading does not write visibility back into
      // the plot.
      bAfterInit = true;
    }


    /// <summary>
    /// The lines panel previews the plot's back color only for an opaque board; otherwise it uses
    /// the form's own background.
    /// </summary>
    private void ViewByOriginBackColor() {
      Color clr = msplot.MainArea.Board == Board.Opaque ? msplot.MainArea.BackColor : this.BackColor;
      panelLines.BackColor = clr;
    }

    /// <summary>
    /// Calls the owner's callback passed to InitParams after edits that change covers or the
    /// comment set; it does nothing when no callback was given.
    /// </summary>
    private void MoverRenewAttempt() {
      if (RenewParentMover != null)
        RenewParentMover();
    }

    /// <summary>
    /// Comment editing is allowed only when the owner supplied a renew callback.
    /// </summary>
    private void ViewByMoverStatus() {
      if (RenewParentMover == null)
        DisableGroupComments();
    }

    /// <summary>
    /// Immutable is tested as a bit flag; any set Comments bit disables the whole comments group.
    /// </summary>
    private void ViewByImmutableParams() {
      if ((msplot.ImmutableParams & Immutable.Comments) != 0)
        DisableGroupComments();
    }

    /// <summary>
    /// Only disables controls. CommentButtonsView can set four of these buttons again, which is why
    /// the callers run this after it.
    /// </summary>
    private void DisableGroupComments() {
      listComments.Enabled = false;
      textNewComment.Enabled = false;
      btnDelete.Enabled = false;
      btnCommentClr.Enabled = false;
      btnCommentFont.Enabled = false;
      btnModify.Enabled = false;
      btnAdd.Enabled = false;
    }

    /// <summary>
    /// Re-reads the board, comments, scales and line samples from the plot and repaints every
    /// preview panel.
    /// </summary>
    public void RefreshView() {
      comboBoard.SelectedIndex = (int)msplot.MainArea.Board;
      btnBackClr.Enabled = msplot.MainArea.Board == Board.Opaque;

      FillCommentsList();
      ScalesInList();

      CommentButtonsView();
      ViewByMoverStatus();
      ViewByImmutableParams();
      CreateLineSamples();
      panelLines.Invalidate();
      panelColorMap.Invalidate();

      panelBorderShow.Invalidate();
      panelBorderStyle.Invalidate();

      panelVGrid.Invalidate();
      panelHGrid.Invalidate();
    }

    /// <summary>
    /// Rows are added in the plot's comment order, so a row index is the comment index used by
    /// every comment handler. Line breaks are shown as spaces so each comment fits on one row.
    /// </summary>
    private void FillCommentsList() {
      listComments.Items.Clear();

      foreach (CommentToRect cm in msplot.Comments) {
        string[] values = new string[1];
        values[0] = cm.Text.Replace("\r\n", " ");
        ListViewItem itm = new ListViewItem(values);
        itm.Checked = cm.Visible;
        listComments.Items.Add(itm);
      }
    }

    /// <summary>
    /// Horizontal scales are listed first, then vertical ones. Row i below HorScalesCount maps to
    /// HorScale(i), and any later row maps to VerScale(i − HorScalesCount). Column 0 is left blank
    /// beside the checkbox.
    /// </summary>
    private void ScalesInList() {
      listScales.Items.Clear();

      foreach (Scale scl in msplot.HorScales) {
        string[] values = new string[3];
        values[0] = "   ";
        values[1] = "Hor";
        values[2] = !String.IsNullOrEmpty(scl.Title) ? scl.Title : "   ";
        ListViewItem itm = new ListViewItem(values);
        itm.Checked = scl.Visible;
        listScales.Items.Add(itm);
      }

      foreach (Scale scl in msplot.VerScales) {
        string[] values = new string[3];
        values[0] = "   ";
        values[1] = "Ver";
        values[2] = !String.IsNullOrEmpty(scl.Title) ? scl.Title : "   ";
        ListViewItem itm = new ListViewItem(values);
        itm.Checked = scl.Visible;
        listScales.Items.Add(itm);
      }

      // Selects the row of the plot's selected horizontal scale; for example, HorScaleSelected = 1
      // selects row 1.
      listScales.Items[msplot.HorScaleSelected].Selected = true;
      listScales.EnsureVisible(msplot.HorScaleSelected);
    }

    /// <summary>
    /// Places four 8-pixel strips along the panel's edges, leaving the corners empty. On a 40×40
    /// panel, N = (9,0,22,8), S = (9,31,22,8), W = (0,9,8,22) and E = (31,9,8,22).
    /// </summary>
    private void BorderShowRectangles() {
      Rectangle rect = panelBorderShow.ClientRectangle;

      int size = 8;
      rcN = new Rectangle(rect.Left + (size + 1), rect.Top, rect.Width - 2 * (size + 1), size);
      rcS = new Rectangle(rcN.Left, rect.Bottom - (size + 1), rcN.Width, size);
      rcW = new Rectangle(rect.Left, rcN.Bottom + 1, size, rect.Height - 2 * (size + 1));
      rcE = new Rectangle(rect.Right - (size + 1) /* without this the right border would be invisible */,
                          rcW.Top, size, rcW.Height);
    }

    /// <summary>
    /// Splits the panel into n equal cells and puts one vertical sample, holding a copy of that
    /// line, at each cell centre. With width 337 and n = 4, dx = 84 and the centres are 42, 126,
    /// 210 and 294.
    /// </summary>
    private void CreateLineSamples() {
      if (bSourceDeclared) {
        lineSamples.Clear();

        int n = msplot.Lines.Count;

        int dx = panelLines.Width / n;
        int y = panelLines.Height / 2;
        for (int i = 0; i < n; i++)
          lineSamples.Add(new LineSample(new Point(dx / 2 + i * dx, y), 5, y,
                                    msplot.LineCopy(i), LineDir.Ver));

        // moverLines is refilled in the same order, so its caught object index equals the line
        // index in the plot.
        moverLines.Clear();
        for (int i = 0; i < lineSamples.Count; i++)
          moverLines.Add(lineSamples[i]);
      }
    }

    /// <summary>
    /// Modify, delete, color and font act on the selected comment, so they are enabled only while a
    /// row is selected.
    /// </summary>
    private void CommentButtonsView() {
      bool bSelected = listComments.Items.Count > 0 && listComments.SelectedIndices.Count > 0;
      btnModify.Enabled = bSelected;
      btnDelete.Enabled = bSelected;
      btnCommentClr.Enabled = bSelected;
      btnCommentFont.Enabled = bSelected;
    }

    /// <summary>
    /// Clears and re-adds all six groups, because DefaultView replaces the Group objects and the
    /// mover would otherwise keep the old ones.
    /// </summary>
    private void RenewMover() {
      mover.Clear();
      mover.Add(groupColors);
      mover.Add(groupBorders);
      mover.Add(groupGrids);
      mover.Add(groupMainArea);
      mover.Add(groupComments);
      mover.Add(groupScales);
    }

    #region Context menu on empty space
    private void Click_miRestoreFormDefaultView(object sender, EventArgs e) {
      FormBasicView();
    }

    private void Click_btnBasicView(object sender, EventArgs e) {
      FormBasicView();
    }

    /// <summary>
    /// Rebuilds the default layout, then re-registers the new groups and rebuilds the samples for
    /// the resized lines panel.
    /// </summary>
    private void FormBasicView() {
      DefaultView();
      CreateLineSamples();
      RenewMover();
      this.Invalidate();
      panelLines.Invalidate();
    }

    /// <summary>
    /// When set, OnPaint also draws the mover's covers; the empty-space menu toggles it.
    /// </summary>
    private bool bShowCovers = false;

    private void Click_miCoversSwitch(object sender, EventArgs e) {
      bShowCovers = !bShowCovers;
      this.Invalidate();
    }

    #endregion

    /// <summary>
    /// Frames are drawn on the form itself; the controls inside them paint on their own.
    /// </summary>
    private void OnPaint(object sender, PaintEventArgs e) {
      Graphics gr = e.Graphics;

      groupComments.Draw(gr);
      groupColors.Draw(gr);
      groupBorders.Draw(gr);
      groupGrids.Draw(gr);
      groupMainArea.Draw(gr);
      groupScales.Draw(gr);

      if (bShowCovers)
        mover.DrawCovers(gr);
    }

    /// <summary>
    /// Clearing the menu on every press ensures that OnMouseUp's assignment is a real change;
    /// assigning menuOnEmpty while it is already set would not raise ContextMenuStripChanged.
    /// </summary>
    private void OnMouseDown(object sender, MouseEventArgs e) {
      if (e.Button == MouseButtons.Left)
        mover.Catch(e.Location);
      this.ContextMenuStrip = null;
    }

    /// <summary>
    /// Remembered so OnContextMenuChanged can open the menu where the button was released.
    /// </summary>
    private Point ptMouse_Up;

    /// <summary>
    /// A right click that releases nothing in the mover counts as a click on empty space and opens
    /// menuOnEmpty through OnContextMenuChanged.
    /// </summary>
    private void OnMouseUp(object sender, MouseEventArgs e) {
      ptMouse_Up = e.Location;
      if (e.Button == MouseButtons.Left)
        mover.Release();
      else if (e.Button == MouseButtons.Right && !mover.Release()) {
        this.ContextMenuStrip = menuOnEmpty;
      }
    }

    /// <summary>
    /// When a group is dragged, its controls move first, so Update paints them before the frame is
    /// invalidated.
    /// </summary>
    private void OnMouseMove(object sender, MouseEventArgs e) {
      if (mover.Move(e.Location)) {
        if (mover.CaughtSource is Group)
          this.Update();        // to avoid blinking when scrolling the list
        this.Invalidate();
      }
    }

    /// <summary>
    /// Fires both when OnMouseDown clears the menu and when OnMouseUp sets it; only the non-null
    /// case shows the menu.
    /// </summary>
    private void OnContextMenuChanged(object sender, EventArgs e) {
      if (this.ContextMenuStrip != null)
        this.ContextMenuStrip.Show(this.PointToScreen(ptMouse_Up));
    }

    #region Line/color Samples: Paint / Mouse

    private void Paint_panelLines(object sender, PaintEventArgs e) {
      Graphics gr = e.Graphics;

      for (int i = 0; i < lineSamples.Count; i++)
        lineSamples[i].Draw(gr);

      // The sunken border is drawn after the samples so they cannot cover it.
      ControlPaint.DrawBorder3D(gr, 0, 0, ((Panel)sender).Width, ((Panel)sender).Height, Border3DStyle.Sunken);
    }

    /// <summary>
    /// Draws a 6-pixel band of the max color at the top and one of the min color at the bottom. The
    /// area between them is filled from the max color at the top corners to the min color at the
    /// bottom, centred on the bottom middle.
    /// </summary>
    private void Paint_panelColorMap(object sender, PaintEventArgs e) {
      Graphics gr = e.Graphics;
      Panel panel = (Panel)sender;
      int w = panel.Width;
      int h = panel.Height;
      int size = 6;
      gr.FillRectangle(new SolidBrush(msplot.ColorMapMinColor), 0, h - size, w, h);
      gr.FillRectangle(new SolidBrush(msplot.ColorMapMaxColor), 0, 0, w, size);

      Rectangle rc = new Rectangle(new Point(0, size), new Size(w, h - 2 * size));
      Point ptCenter = new Point((rc.Left + rc.Right) / 2, rc.Bottom);
      Point[] pts = new Point[] { new Point(rc.Left, rc.Top),
                                  new Point(rc.Right, rc.Top),
                                  new Point(rc.Right, rc.Bottom),
                                  new Point(rc.Left, rc.Bottom) };
      Color[] clrs = new Color[] { msplot.ColorMapMaxColor,
                                   msplot.ColorMapMaxColor,
                                   msplot.ColorMapMinColor,
                                   msplot.ColorMapMinColor };
      Auxi_Drawing.FillChatoyantPolygon(gr, ptCenter, pts, msplot.ColorMapMinColor, clrs);

      ControlPaint.DrawBorder3D(gr, 0, 0, w, h, Border3DStyle.Sunken);
    }

    /// <summary>
    /// While a sample is held, the cursor is confined to the panel less 4 pixels on each side.
    /// MouseUp_panelLines and the double-click handlers remove the confinement.
    /// </summary>
    private void MouseDown_panelLines(object sender, MouseEventArgs e) {
      Panel panel = (Panel)sender;

      if (e.Button == MouseButtons.Left && moverLines.Catch(e.Location)) {
        Rectangle rc = panel.ClientRectangle;
        rc.Inflate(-4, 0);
        Cursor.Clip = panel.RectangleToScreen(rc);
      }
    }

    /// <summary>
    /// The other samples have not moved, so their centres still mark their cells, and the dragged
    /// sample's centre decides its new index. Dragging sample 3 to x = 100 stops the first loop at
    /// 1 because 100 ≤ 126. Dragging sample 0 to x = 250 skips the first loop, and the second loop
    /// stops at 2 because 250 &gt; 210.
    /// </summary>
    private void MouseUp_panelLines(object sender, MouseEventArgs e) {
      Cursor.Clip = Rectangle.Empty;

      if (moverLines.Caught) {
        int iSrc = moverLines.CaughtObject;
        moverLines.Release();

        int iDst;
        // iDst == iSrc is the valid value as well
        for (iDst = 0; iDst < iSrc; iDst++) {
          Point ptSamp = lineSamples[iSrc].Center;
          if (ptSamp.X <= lineSamples[iDst].Center.X)
            break;
        }
        // The first loop found no earlier sample to the right of the drop point, so the search
        // runs from the last index down towards iSrc.
        if (iDst == iSrc) {
          int n = lineSamples.Count - 1;
          for (iDst = n; iDst > iSrc; iDst--) {
            Point ptSamp = lineSamples[iSrc].Center;
            if (ptSamp.X > lineSamples[iDst].Center.X)
              break;
          }
        }

        // The plot changes only when the index changes, but the samples are always rebuilt so the
        // dragged one snaps back to a cell centre.
        if (iSrc != iDst) {
          msplot.MoveLine(iSrc, iDst);
          if (Changed != null)
            Changed(this, new EventArgs());
        }

        CreateLineSamples();
        panelLines.Invalidate();
      }
      else if (e.Button == MouseButtons.Right) {
        int width = ((Panel)sender).Width;
        int cellWidth = width / lineSamples.Count;
        iTouchedLineSample = Math.Min(Math.Max(0, e.X / cellWidth), lineSamples.Count - 1);
        menuOnLines.Items["miModifySamples"].Enabled = iTouchedLineSample >= 0;
        menuOnLines.Items["miDeleteSample"].Enabled = lineSamples.Count > MSPlot.MinLines;
      }
    }

    private void MouseMove_panelLines(object sender, MouseEventArgs e) {
      if (moverLines.Move(e.Location))
        panelLines.Invalidate();
    }

    /// <summary>
    /// The first click of a double click may have confined the cursor through MouseDown, so the
    /// confinement is removed first. The cell follows from x: 200 / 84 = 2 on a 337-pixel panel
    /// with four samples.
    /// </summary>
    private void MouseDoubleClick_panelLines(object sender, MouseEventArgs e) {
      Cursor.Clip = Rectangle.Empty;

      Panel panel = (Panel)sender;
      int width = panel.Width;
      int cellWidth = width / lineSamples.Count;
      int i = e.X / cellWidth;
      i = Math.Min(Math.Max(0, i), lineSamples.Count - 1);

      TuneColorParams(i);
    }

    /// <summary>
    /// Opens the color dialog modally for one line. Only when it ends with OK are its values saved,
    /// Changed raised, and the samples and color map repainted from the plot.
    /// </summary>
    private void TuneColorParams(int iLine) {
      Form_MSPlotClrParams formPCP = new Form_MSPlotClrParams(msplot, iLine);
      if (DialogResult.OK == formPCP.ShowDialog()) {
        formPCP.SaveColorParams();
        if (Changed != null)
          Changed(this, new EventArgs());
        CreateLineSamples();
        panelLines.Invalidate();
        panelColorMap.Invalidate();
      }
    }

    /// <summary>
    /// The new line takes the predefined color for its index and is drawn as a pure line with a
    /// circle marker. The dialog then opens on it, and Changed is raised only if that dialog ends
    /// with OK.
    /// </summary>
    private void Click_miAddSample(object sender, EventArgs e) {
      Color clrLast = Auxi_Colours.ColorPredefined(msplot.Lines.Count);
      msplot.AddLine(new MarkedLine(MarkedLineType.PureLine, new Pen(clrLast),
                                    new Marker(MarkerType.Circle, clrLast, 2 * Marker.MinHalfSize)));
      CreateLineSamples();
      panelLines.Invalidate();

      TuneColorParams(msplot.Lines.Count - 1);
    }

    private void Click_miModifySamples(object sender, EventArgs e) {
      if (iTouchedLineSample >= 0)
        TuneColorParams(iTouchedLineSample);
    }

    /// <summary>
    /// The count check is repeated here, so the plot never drops to MSPlot.MinLines or fewer lines.
    /// </summary>
    private void Click_miDeleteSample(object sender, EventArgs e) {
      if (iTouchedLineSample >= 0 && msplot.Lines.Count > MSPlot.MinLines) {
        msplot.RemoveLine(iTouchedLineSample);
        if (Changed != null)
          Changed(this, new EventArgs());
        CreateLineSamples();
        panelLines.Invalidate();
      }
    }

    private void MouseDoubleClick_panelColorMap(object sender, MouseEventArgs e) {
      Cursor.Clip = Rectangle.Empty;
      TuneColorParams(0);
    }
    #endregion

    #region Borders
    private void Click_btnBorderClr(object sender, EventArgs ea) {
      ColorDialog dlg = new ColorDialog();
      dlg.Color = msplot.MainArea.BorderColor;
      if (dlg.ShowDialog() == DialogResult.OK) {
        msplot.MainArea.BorderColor = dlg.Color;
        toolTip1.SetToolTip(btnBorderClr, Auxi_Convert.ClrToStr(msplot.MainArea.BorderColor, ColorStr.IN_ROWS));
        if (Changed != null)
          Changed(this, new EventArgs());
      }
    }

    /// <summary>
    /// ShowBorders entries 0–3 map to the W, N, E and S strips. A shown border is filled; every
    /// strip is outlined in the same shade so hidden ones stay clickable.
    /// </summary>
    private void Paint_panelBorderShow(object sender, PaintEventArgs e) {
      Graphics gr = e.Graphics;

      Color clrNonCheckBrush = Auxi_Colours.IntermediateClr(0.8, this.BackColor, ControlPaint.Dark(this.BackColor));
      SolidBrush nonCheckBrush = new SolidBrush(clrNonCheckBrush);

      if (msplot.MainArea.ShowBorders[0])
        gr.FillRectangle(nonCheckBrush, rcW);
      if (msplot.MainArea.ShowBorders[1])
        gr.FillRectangle(nonCheckBrush, rcN);
      if (msplot.MainArea.ShowBorders[2])
        gr.FillRectangle(nonCheckBrush, rcE);
      if (msplot.MainArea.ShowBorders[3])
        gr.FillRectangle(nonCheckBrush, rcS);

      Pen penNonCheckBrush = new Pen(clrNonCheckBrush);
      gr.DrawRectangle(penNonCheckBrush, rcW);
      gr.DrawRectangle(penNonCheckBrush, rcN);
      gr.DrawRectangle(penNonCheckBrush, rcE);
      gr.DrawRectangle(penNonCheckBrush, rcS);
    }

    /// <summary>
    /// The hand cursor appears only over a strip, not over the empty centre or corners.
    /// </summary>
    private void MouseMove_panelBorderShow(object sender, MouseEventArgs e) {
      if (rcW.Contains(e.Location) || rcN.Contains(e.Location) ||
          rcE.Contains(e.Location) || rcS.Contains(e.Location))
        Cursor.Current = Cursors.Hand;
    }

    /// <summary>
    /// Toggles the border whose strip was clicked; a click anywhere else returns with nothing
    /// changed. The array is assigned back through the property before repainting.
    /// </summary>
    private void MouseDown_panelBorderShow(object sender, MouseEventArgs e) {
      if (e.Button == MouseButtons.Left) {
        bool[] bBorders = msplot.MainArea.ShowBorders;

        if (rcW.Contains(e.Location)) {
          bBorders[0] = !bBorders[0];
        }
        else if (rcN.Contains(e.Location)) {
          bBorders[1] = !bBorders[1];
        }
        else if (rcE.Contains(e.Location)) {
          bBorders[2] = !bBorders[2];
        }
        else if (rcS.Contains(e.Location)) {
          bBorders[3] = !bBorders[3];
        }
        else
          return;

        msplot.MainArea.ShowBorders = bBorders;

        panelBorderShow.Invalidate();
        if (Changed != null)
          Changed(this, new EventArgs());
      }
    }

    private void OnPaint_panelBorderStyle(object sender, PaintEventArgs e) {
      Auxi_Drawing.LineStyles(e.Graphics, (Panel)sender, (int)msplot.MainArea.BorderStyle, true, LineDir.Ver);
    }

    /// <summary>
    /// The panel is split into five cells that map to DashStyle values 0–4. With width 64, dx = 12,
    /// so x = 40 gives 3, which is DashDot; larger x values are clamped to 4.
    /// </summary>
    private void MouseDown_panelBorderStyle(object sender, MouseEventArgs e) {
      int width = ((Panel)sender).Width;
      int dx = width / 5;
      if (e.Button == MouseButtons.Left) {
        int i = e.X / dx;
        i = Math.Min(Math.Max(0, i), 4);
        msplot.MainArea.BorderStyle = (System.Drawing.Drawing2D.DashStyle)i;
        ((Panel)sender).Invalidate();
        if (Changed != null)
          Changed(this, new EventArgs());
      }
    }
    #endregion

    #region Grids

    private void Click_btnVerGridClr(object sender, EventArgs ea) {
      ColorDialog dlg = new ColorDialog();
      dlg.Color = msplot.MainArea.VerGridColor;
      if (dlg.ShowDialog() == DialogResult.OK) {
        msplot.MainArea.VerGridColor = dlg.Color;
        toolTip1.SetToolTip(btnVGridClr, Auxi_Convert.ClrToStr(msplot.MainArea.VerGridColor, ColorStr.IN_ROWS));
        if (Changed != null)
          Changed(this, new EventArgs());
      }
    }

    private void OnPaint_panelVerGridStyle(object sender, PaintEventArgs e) {
      Auxi_Drawing.LineStyles_WithEmptyPosition(e.Graphics, (Panel)sender,
                                                (int)msplot.MainArea.VerGridStyle,
                                                msplot.MainArea.ShowVerGrid, LineDir.Ver);
    }

    /// <summary>
    /// Six cells: the first five pick a DashStyle and turn the grid on, and the sixth hides it.
    /// With width 110, dx = 18, so x = 95 gives 5 and hides the grid; any i of 5 or more hides it
    /// too.
    /// </summary>
    private void MouseDown_panelVerGridStyle(object sender, MouseEventArgs e) {
      int width = ((Panel)sender).Width;
      int dx = width / 6;
      if (e.Button == MouseButtons.Left) {
        int i = e.X / dx;
        if (i < 5) {
          msplot.MainArea.ShowVerGrid = true;
          msplot.MainArea.VerGridStyle = (System.Drawing.Drawing2D.DashStyle)i;
        }
        else
          msplot.MainArea.ShowVerGrid = false;
        ((Panel)sender).Invalidate();
        if (Changed != null)
          Changed(this, new EventArgs());
      }
    }

    private void Click_btnHorGridClr(object sender, EventArgs ea) {
      ColorDialog dlg = new ColorDialog();
      dlg.Color = msplot.MainArea.HorGridColor;
      if (dlg.ShowDialog() == DialogResult.OK) {
        msplot.MainArea.HorGridColor = dlg.Color;
        toolTip1.SetToolTip(btnHGridClr, Auxi_Convert.ClrToStr(msplot.MainArea.HorGridColor, ColorStr.IN_ROWS));
        if (Changed != null)
          Changed(this, new EventArgs());
      }
    }

    private void OnPaint_panelHorGridStyle(object sender, PaintEventArgs e) {
      Auxi_Drawing.LineStyles_WithEmptyPosition(e.Graphics, (Panel)sender,
        (int)msplot.MainArea.HorGridStyle, msplot.MainArea.ShowHorGrid, LineDir.Hor);
    }

    /// <summary>
    /// Same scheme as the vertical grid, but in rows: with height 71, dy = 11, so y = 60 gives 5
    /// and hides the horizontal grid.
    /// </summary>
    private void MouseDown_panelHorGridStyle(object sender, MouseEventArgs e) {
      int height = ((Panel)sender).Height;
      int dy = height / 6;
      if (e.Button == MouseButtons.Left) {
        int i = e.Y / dy;
        if (i < 5) {
          msplot.MainArea.ShowHorGrid = true;
          msplot.MainArea.HorGridStyle = (System.Drawing.Drawing2D.DashStyle)i;
        }
        else
          msplot.MainArea.ShowHorGrid = false;
        ((Panel)sender).Invalidate();
        if (Changed != null)
          Changed(this, new EventArgs());
      }
    }
    #endregion

    #region MainArea
    /// <summary>
    /// The combo items are listed in the order of the Board values, so the index casts straight to
    /// Board. The background color button works only for an opaque board.
    /// </summary>
    private void SelectedIndexChanged_comboBoard(object sender, EventArgs e) {
      msplot.MainArea.Board = (Board)(((ComboBox)sender).SelectedIndex);
      btnBackClr.Enabled = msplot.MainArea.Board == Board.Opaque;
      ViewByOriginBackColor();
      if (Changed != null)
        Changed(this, new EventArgs());
    }

    /// <summary>
    /// The new color is also shown at once in the lines panel through ViewByOriginBackColor.
    /// </summary>
    private void Click_btnBackClr(object sender, EventArgs e) {
      ColorDialog dlg = new ColorDialog();
      dlg.Color = msplot.MainArea.BackColor;
      if (dlg.ShowDialog() == DialogResult.OK) {
        msplot.MainArea.BackColor = dlg.Color;
        toolTip1.SetToolTip(btnBackClr, Auxi_Convert.ClrToStr(msplot.MainArea.BackColor, ColorStr.IN_ROWS));

        ViewByOriginBackColor();

        if (Changed != null)
          Changed(this, new EventArgs());
      }
    }


    #endregion

    #region Scales
    /// <summary>
    /// ItemCheck fires before the check state changes, so e.NewValue is the value to apply. The row
    /// index is split into horizontal and vertical parts as in ScalesInList, and the cover is
    /// redefined before the owner's mover is renewed.
    /// </summary>
    private void ItemCheck_listScales(object sender, ItemCheckEventArgs e) {
      if (bAfterInit) {
        bool bIfHorScale;
        int i = e.Index;
        if (i < msplot.HorScalesCount)
          msplot.HorScale(i, out bIfHorScale).Visible = e.NewValue == CheckState.Checked;
        else
          msplot.VerScale(i - msplot.HorScalesCount, out bIfHorScale).Visible = e.NewValue == CheckState.Checked;
        msplot.DefineCover();

        MoverRenewAttempt();

        if (Changed != null)
          Changed(this, new EventArgs());
      }
    }

    /// <summary>
    /// Maps the selected row to the selected horizontal or vertical scale; a row past both counts
    /// changes nothing but still raises Changed.
    /// </summary>
    private void SelectedIndexChanged_listScales(object sender, EventArgs e) {
      ListView lstvMain = (ListView)sender;
      int i = 0;
      if (lstvMain.SelectedIndices.Count > 0) {
        i = lstvMain.SelectedIndices[0];
        if (i < msplot.HorScalesCount)
          msplot.HorScaleSelected = i;
        else if (i < msplot.HorScalesCount + msplot.VerScalesCount)
          msplot.VerScaleSelected = i - msplot.HorScalesCount;

        if (Changed != null)
          Changed(this, new EventArgs());
      }
    }
    #endregion

    #region Comments

    /// <summary>
    /// Loads the selected comment's font, color and text into the editor, so modify and add start
    /// from it. The buttons are updated even when the selection becomes empty.
    /// </summary>
    private void SelectedIndexChanged_listComments(object sender, EventArgs e) {
      ListView lstvMain = sender as ListView;
      if (lstvMain.SelectedIndices.Count > 0) {
        int i = lstvMain.SelectedIndices[0];
        CommentToRect cm = msplot.Comments[i];
        fontComment = cm.Font;
        clrComment = cm.Color;
        textNewComment.Text = cm.Text;
        toolTip1.SetToolTip(btnCommentFont, Auxi_Convert.FontInDetails(fontComment));
        toolTip1.SetToolTip(btnCommentClr, Auxi_Convert.ClrToStr(clrComment, ColorStr.IN_ROWS));
      }
      CommentButtonsView();
    }

    /// <summary>
    /// Keeps the single column matched to the list width whenever the list is resized, minus the
    /// scrollbar and border.
    /// </summary>
    private void ClientSizeChanged_listComments(object sender, EventArgs e) {
      listComments.Columns[0].Width = listComments.Width -
                                      (SystemInformation.VerticalScrollBarWidth +
                                       4 /*listView's border*/);
    }

    /// <summary>
    /// The chosen color becomes the editor's color for later additions and is applied to the
    /// selected comment if there is one. Changed is raised only when that comment is visible.
    /// </summary>
    private void Click_btnCommentClr(object sender, EventArgs ea) {
      ColorDialog dlg = new ColorDialog();
      dlg.Color = clrComment;
      if (dlg.ShowDialog() == DialogResult.OK) {
        clrComment = dlg.Color;
        toolTip1.SetToolTip(btnCommentClr, Auxi_Convert.ClrToStr(clrComment, ColorStr.IN_ROWS));
        if (listComments.SelectedIndices.Count > 0) {
          int i = listComments.SelectedIndices[0];
          msplot.Comments[i].Color = clrComment;
          if (msplot.Comments[i].Visible && Changed != null)
            Changed(this, new EventArgs());
        }
      }
    }

    /// <summary>
    /// A new font is applied to the selected comment if any, and the owner's mover is renewed.
    /// Changed is raised only when that comment is visible.
    /// </summary>
    private void Click_btnCommentFont(object sender, EventArgs e) {
      FontDialog dlg = new FontDialog();
      dlg.Font = fontComment;
      if (dlg.ShowDialog() == DialogResult.OK) {
        fontComment = dlg.Font;
        toolTip1.SetToolTip(btnCommentFont, Auxi_Convert.FontInDetails(fontComment));

        if (listComments.SelectedIndices.Count > 0) {
          int i = listComments.SelectedIndices[0];
          msplot.Comments[i].Font = fontComment;

          MoverRenewAttempt();

          if (msplot.Comments[i].Visible && Changed != null)
            Changed(this, new EventArgs());
        }
      }
    }

    /// <summary>
    /// Removing a comment shifts later indices, so the list is refilled from the plot to keep rows
    /// aligned with comments.
    /// </summary>
    private void Click_btnDeleteComment(object sender, EventArgs ea) {
      if (listComments.SelectedIndices.Count > 0) {
        int i = listComments.SelectedIndices[0];
        msplot.RemoveComment(i);

        MoverRenewAttempt();

        if (Changed != null)
          Changed(this, new EventArgs());
        FillCommentsList();
      }
      else
        MessageBox.Show("Comment to delete is not selected", "Delete comment",
                         MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    /// <summary>
    /// Same pattern as the scales list: NewValue is applied to the comment with the same index,
    /// then the covers are refreshed.
    /// </summary>
    private void ItemCheck_listComments(object sender, ItemCheckEventArgs e) {
      if (bAfterInit) {
        msplot.Comments[e.Index].Visible = e.NewValue == CheckState.Checked;
        msplot.DefineCover();
        MoverRenewAttempt();

        if (Changed != null)
          Changed(this, new EventArgs());
      }
    }

    /// <summary>
    /// TrimEnd with an empty array trims trailing white space, so text made only of white space is
    /// rejected. AddComment receives 0.5, 0.5 and 0 with the text and the editor's font and color.
    /// </summary>
    private void Click_AddComment(object sender, EventArgs ea) {
      string strText = textNewComment.Text.TrimEnd(new char[0]);
      if (String.IsNullOrEmpty(strText)) {
        MessageBox.Show("Text of the new comment is not ready", "Add comment",
                         MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return;
      }

      msplot.AddComment(0.5, 0.5, strText, fontComment, 0, clrComment);

      MoverRenewAttempt();

      if (Changed != null)
        Changed(this, new EventArgs());
      FillCommentsList();
    }

    /// <summary>
    /// Only the text is replaced; font and color were already applied by their own buttons. The
    /// comment's cover is redefined because its text changed.
    /// </summary>
    private void Click_btnModifyComment(object sender, EventArgs ea) {
      if (listComments.SelectedIndices.Count > 0) {
        int i = listComments.SelectedIndices[0];
        string strText = textNewComment.Text.TrimEnd(new char[0]);
        if (!String.IsNullOrEmpty(strText)) {
          msplot.Comments[i].Text = strText;
          msplot.Comments[i].DefineCover();
          if (Changed != null)
            Changed(this, new EventArgs());
          FillCommentsList();
        }
        else
          MessageBox.Show("The comment's text cannot be modified to an empty string.", "Modify comment",
                           MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
      else
        MessageBox.Show("Comment to modify is not selected", "Modify comment",
                         MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    #endregion

    private void Click_logo(object sender, EventArgs e) {
      Form_AboutLibrary form = new Form_AboutLibrary(this.PointToScreen(Auxi_Geometry.Middle(buttonLogo.Bounds)));
      form.ShowDialog();
    }

    #region Registry

    /// <summary>
    /// Appended to the executable-based registry path, giving each program its own key for this
    /// form's layout.
    /// </summary>
    const string strAddRegKey = "Form_MSPlotParams";
    const string nameSizes = "Sizes";

    /// <summary>
    /// Written as the first saved string; RestoreFromRegistry accepts saved values from 506 upward.
    /// </summary>
    const int version = 608;

    /// <summary>
    /// Stores 29 strings: version, font name, font size, client width and height, then X, Y, width
    /// and height for the colors, comments, borders, grids, main area and scales groups in that
    /// order. Any registry error is ignored.
    /// </summary>
    private void SaveInfoToRegistry() {
      string strFullAttrPath = Auxi_DLL_Internal.PathDefinedByExecutable();
      strFullAttrPath += strAddRegKey;

      RegistryKey key = null;
      try {
        key = Registry.CurrentUser.CreateSubKey(strFullAttrPath);
        if (key != null) {
          key.SetValue(nameSizes,
            new string[] { version.ToString(), 
                           this.Font.Name, this.Font.SizeInPoints.ToString(),
                           ClientSize.Width.ToString(), ClientSize.Height.ToString(),

                           groupColors.RectAround.X.ToString(), 
                           groupColors.RectAround.Y.ToString(), 
                           groupColors.Width.ToString(), 
                           groupColors.Height.ToString(),

                           groupComments.RectAround.X.ToString(), 
                           groupComments.RectAround.Y.ToString(), 
                           groupComments.Width.ToString(), 
                           groupComments.Height.ToString(),

                           groupBorders.RectAround.X.ToString(), 
                           groupBorders.RectAround.Y.ToString(),
                           groupBorders.Width.ToString(), 
                           groupBorders.Height.ToString(),

                           groupGrids.RectAround.X.ToString(), 
                           groupGrids.RectAround.Y.ToString(),
                           groupGrids.Width.ToString(), 
                           groupGrids.Height.ToString(),

                           groupMainArea.RectAround.X.ToString(), 
                           groupMainArea.RectAround.Y.ToString(),
                           groupMainArea.Width.ToString(), 
                           groupMainArea.Height.ToString(),

                           groupScales.RectAround.X.ToString(), 
                           groupScales.RectAround.Y.ToString(),
                           groupScales.Width.ToString(),
                           groupScales.Height.ToString(),
            }, RegistryValueKind.MultiString);
        }
      }
      catch { } 
      finally {
        if (key != null)
          key.Close();
      }
    }

    /// <summary>
    /// Applies a saved layout only if it has at least 29 entries, a version of 506 or higher, and
    /// the same font name and size, since the saved coordinates were laid out for that font. Client
    /// size comes from entries 3–4, and the groups from entries 5, 9, 13, 17, 21 and 25. Any error
    /// leaves the default layout in place.
    /// </summary>
    private void RestoreFromRegistry() {
      string strFullAttrPath = Auxi_DLL_Internal.PathDefinedByExecutable();
      strFullAttrPath += strAddRegKey;

      RegistryKey key = null;
      try {
        key = Registry.CurrentUser.OpenSubKey(strFullAttrPath);
        if (key != null) {
          string[] keyVal = (string[])key.GetValue(nameSizes);
          if (keyVal != null && keyVal.Length >= 29) {
            int ver = Convert.ToInt32(keyVal[0]);
            if (ver >= 506 &&
                this.Font.Name == keyVal[1] && 
                this.Font.SizeInPoints == Convert.ToSingle(keyVal[2])) {
              ClientSize = Auxi_Convert.ToSize(keyVal, 3);

              groupColors.RectAround = Auxi_Convert.ToRectangle(keyVal, 5);
              groupComments.RectAround = Auxi_Convert.ToRectangle(keyVal, 9);
              groupBorders.RectAround = Auxi_Convert.ToRectangle(keyVal, 13);
              groupGrids.RectAround = Auxi_Convert.ToRectangle(keyVal, 17);
              groupMainArea.RectAround = Auxi_Convert.ToRectangle(keyVal, 21);
              groupScales.RectAround = Auxi_Convert.ToRectangle(keyVal, 25);
            }
          }
          key.Close();
        }
      }
      catch { }
      finally {
        if (key != null)
          key.Close();
      }
    }

    #endregion

    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// Separate mover for the line samples, working in panelLines coordinates rather than the
    /// form's.
    /// </summary>
    private Mover moverLines = new Mover();

    /// <summary>
    /// One sample per plot line, in plot order; rebuilt by CreateLineSamples after every change to
    /// the lines or panel width.
    /// </summary>
    private List<LineSample> lineSamples = new List<LineSample>();

    /// <summary>
    /// Supplied by InitParams; a null value disables comment editing.
    /// </summary>
    private Delegate_NoParams RenewParentMover;

    private MSPlot msplot;

    /// <summary>
    /// Border toggle strips inside panelBorderShow, matched to ShowBorders indices 0–3 as W, N, E,
    /// S.
    /// </summary>
    private Rectangle rcW, rcN, rcE, rcS;

    private Font fontComment;
    private Color clrComment;

    /// <summary>
    /// Cell index set by a right click on the lines panel; the lines menu items act on it.
    /// </summary>
    private int iTouchedLineSample;

    private Mover mover;
    private Group groupColors, groupComments, groupBorders, groupGrids, groupMainArea, groupScales;

    /// <summary>
    /// Group titles in the order the groups are created; the first one's height also sets the frame
    /// spacing.
    /// </summary>
    private string[] strGroup = { "Data colors", "Comments", "Borders", "Grids", "Main area", "Scales" };

    private Spaces spaces;

    private int minWidth_listComments;

    private int nTypeColumnWidth;

    /// <summary>
    /// bSourceDeclared enables sample building once a plot is bound; bAfterInit lets the ItemCheck
    /// handlers write into the plot.
    /// </summary>
    private bool bSourceDeclared = false, bAfterInit = false;

    #region Windows Form Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      this.listScales = new System.Windows.Forms.ListView();
      this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
      this.textNewComment = new System.Windows.Forms.TextBox();
      this.listComments = new System.Windows.Forms.ListView();
      this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
      this.comboBoard = new System.Windows.Forms.ComboBox();
      this.panelHGrid = new System.Windows.Forms.Panel();
      this.panelVGrid = new System.Windows.Forms.Panel();
      this.panelBorderShow = new System.Windows.Forms.Panel();
      this.panelLines = new System.Windows.Forms.Panel();
      this.menuOnLines = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miAddSample = new System.Windows.Forms.ToolStripMenuItem();
      this.miModifySamples = new System.Windows.Forms.ToolStripMenuItem();
      this.miDeleteSample = new System.Windows.Forms.ToolStripMenuItem();
      this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
      this.btnAdd = new System.Windows.Forms.Button();
      this.btnModify = new System.Windows.Forms.Button();
      this.btnDelete = new System.Windows.Forms.Button();
      this.panelBorderStyle = new System.Windows.Forms.Panel();
      this.panelColorMap = new System.Windows.Forms.Panel();
      this.buttonLogo = new System.Windows.Forms.Button();
      this.btnCommentClr = new System.Windows.Forms.Button();
      this.btnHGridClr = new System.Windows.Forms.Button();
      this.btnCommentFont = new System.Windows.Forms.Button();
      this.btnBorderClr = new System.Windows.Forms.Button();
      this.btnVGridClr = new System.Windows.Forms.Button();
      this.btnBackClr = new System.Windows.Forms.Button();
      this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.miFormDefaultView = new System.Windows.Forms.ToolStripMenuItem();
      this.miCoversSwitch = new System.Windows.Forms.ToolStripMenuItem();
      this.menuOnLines.SuspendLayout();
      this.menuOnEmpty.SuspendLayout();
      this.SuspendLayout();
      // 
      // listScales
      // 
      this.listScales.CheckBoxes = true;
      this.listScales.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader4,
            this.columnHeader2,
            this.columnHeader3});
      this.listScales.FullRowSelect = true;
      this.listScales.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
      this.listScales.HideSelection = false;
      this.listScales.Location = new System.Drawing.Point(22, 304);
      this.listScales.MultiSelect = false;
      this.listScales.Name = "listScales";
      this.listScales.Size = new System.Drawing.Size(234, 96);
      this.listScales.TabIndex = 37;
      this.listScales.UseCompatibleStateImageBehavior = false;
      this.listScales.View = System.Windows.Forms.View.Details;
      this.listScales.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged_listScales);
      this.listScales.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ItemCheck_listScales);
      // 
      // columnHeader4
      // 
      this.columnHeader4.Text = "Btn";
      this.columnHeader4.Width = 40;
      // 
      // columnHeader2
      // 
      this.columnHeader2.Text = "Dir";
      this.columnHeader2.Width = 30;
      // 
      // columnHeader3
      // 
      this.columnHeader3.Text = "Name";
      this.columnHeader3.Width = 100;
      // 
      // textNewComment
      // 
      this.textNewComment.Location = new System.Drawing.Point(22, 209);
      this.textNewComment.Multiline = true;
      this.textNewComment.Name = "textNewComment";
      this.textNewComment.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.textNewComment.Size = new System.Drawing.Size(200, 62);
      this.textNewComment.TabIndex = 5;
      // 
      // columnHeader1
      // 
      this.columnHeader1.Text = "Text";
      this.columnHeader1.Width = 175;
      // 
      // listComments
      // 
      this.listComments.CheckBoxes = true;
      this.listComments.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
      this.listComments.FullRowSelect = true;
      this.listComments.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
      this.listComments.HideSelection = false;
      this.listComments.Location = new System.Drawing.Point(22, 119);
      this.listComments.MultiSelect = false;
      this.listComments.Name = "listComments";
      this.listComments.Size = new System.Drawing.Size(200, 84);
      this.listComments.TabIndex = 2;
      this.listComments.UseCompatibleStateImageBehavior = false;
      this.listComments.View = System.Windows.Forms.View.Details;
      this.listComments.ClientSizeChanged += new System.EventHandler(this.ClientSizeChanged_listComments);
      this.listComments.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged_listComments);
      this.listComments.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.ItemCheck_listComments);
      // 
      // comboBoard
      // 
      this.comboBoard.FormattingEnabled = true;
      this.comboBoard.Items.AddRange(new object[] {
            "Transparent",
            "Opaque"});
      this.comboBoard.Location = new System.Drawing.Point(288, 374);
      this.comboBoard.Name = "comboBoard";
      this.comboBoard.Size = new System.Drawing.Size(110, 24);
      this.comboBoard.TabIndex = 21;
      this.comboBoard.SelectedIndexChanged += new System.EventHandler(this.SelectedIndexChanged_comboBoard);
      // 
      // panelHGrid
      // 
      this.panelHGrid.Cursor = System.Windows.Forms.Cursors.Hand;
      this.panelHGrid.Location = new System.Drawing.Point(288, 262);
      this.panelHGrid.Name = "panelHGrid";
      this.panelHGrid.Size = new System.Drawing.Size(110, 71);
      this.panelHGrid.TabIndex = 26;
      this.panelHGrid.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint_panelHorGridStyle);
      this.panelHGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_panelHorGridStyle);
      // 
      // panelVGrid
      // 
      this.panelVGrid.Cursor = System.Windows.Forms.Cursors.Hand;
      this.panelVGrid.Location = new System.Drawing.Point(288, 204);
      this.panelVGrid.Name = "panelVGrid";
      this.panelVGrid.Size = new System.Drawing.Size(110, 52);
      this.panelVGrid.TabIndex = 29;
      this.panelVGrid.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint_panelVerGridStyle);
      this.panelVGrid.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_panelVerGridStyle);
      // 
      // panelBorderShow
      // 
      this.panelBorderShow.Location = new System.Drawing.Point(358, 125);
      this.panelBorderShow.Name = "panelBorderShow";
      this.panelBorderShow.Size = new System.Drawing.Size(40, 40);
      this.panelBorderShow.TabIndex = 33;
      this.panelBorderShow.Paint += new System.Windows.Forms.PaintEventHandler(this.Paint_panelBorderShow);
      this.panelBorderShow.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MouseMove_panelBorderShow);
      this.panelBorderShow.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_panelBorderShow);
      // 
      // panelLines
      // 
      this.panelLines.ContextMenuStrip = this.menuOnLines;
      this.panelLines.Cursor = System.Windows.Forms.Cursors.Hand;
      this.panelLines.Location = new System.Drawing.Point(50, 30);
      this.panelLines.Name = "panelLines";
      this.panelLines.Size = new System.Drawing.Size(337, 56);
      this.panelLines.TabIndex = 38;
      this.panelLines.Paint += new System.Windows.Forms.PaintEventHandler(this.Paint_panelLines);
      this.panelLines.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MouseMove_panelLines);
      this.panelLines.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.MouseDoubleClick_panelLines);
      this.panelLines.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_panelLines);
      this.panelLines.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MouseUp_panelLines);
      // 
      // menuOnLines
      // 
      this.menuOnLines.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miAddSample,
            this.miModifySamples,
            this.miDeleteSample});
      this.menuOnLines.Name = "contextMenuOnClrSample";
      this.menuOnLines.ShowImageMargin = false;
      this.menuOnLines.Size = new System.Drawing.Size(183, 70);
      // 
      // miAddSample
      // 
      this.miAddSample.Name = "miAddSample";
      this.miAddSample.Size = new System.Drawing.Size(182, 22);
      this.miAddSample.Text = "Add sample...";
      this.miAddSample.Click += new System.EventHandler(this.Click_miAddSample);
      // 
      // miModifySamples
      // 
      this.miModifySamples.Name = "miModifySamples";
      this.miModifySamples.Size = new System.Drawing.Size(182, 22);
      this.miModifySamples.Text = "Modify samples...";
      this.miModifySamples.Click += new System.EventHandler(this.Click_miModifySamples);
      // 
      // miDeleteSample
      // 
      this.miDeleteSample.Name = "miDeleteSample";
      this.miDeleteSample.Size = new System.Drawing.Size(182, 22);
      this.miDeleteSample.Text = "Delete sample";
      this.miDeleteSample.Click += new System.EventHandler(this.Click_miDeleteSample);
      // 
      // btnAdd
      // 
      this.btnAdd.Image = global::MoveGraphLibrary.Properties.Resources.Plus;
      this.btnAdd.Location = new System.Drawing.Point(228, 243);
      this.btnAdd.Name = "btnAdd";
      this.btnAdd.Size = new System.Drawing.Size(28, 28);
      this.btnAdd.TabIndex = 4;
      this.toolTip1.SetToolTip(this.btnAdd, "Add new comment");
      this.btnAdd.UseVisualStyleBackColor = true;
      this.btnAdd.Click += new System.EventHandler(this.Click_AddComment);
      // 
      // btnModify
      // 
      this.btnModify.Image = global::MoveGraphLibrary.Properties.Resources.ArrowUp;
      this.btnModify.Location = new System.Drawing.Point(228, 209);
      this.btnModify.Name = "btnModify";
      this.btnModify.Size = new System.Drawing.Size(28, 28);
      this.btnModify.TabIndex = 3;
      this.toolTip1.SetToolTip(this.btnModify, "Modify selected comment");
      this.btnModify.UseVisualStyleBackColor = true;
      this.btnModify.Click += new System.EventHandler(this.Click_btnModifyComment);
      // 
      // btnDelete
      // 
      this.btnDelete.Image = global::MoveGraphLibrary.Properties.Resources.DELETE;
      this.btnDelete.Location = new System.Drawing.Point(228, 119);
      this.btnDelete.Name = "btnDelete";
      this.btnDelete.Size = new System.Drawing.Size(28, 28);
      this.btnDelete.TabIndex = 0;
      this.toolTip1.SetToolTip(this.btnDelete, "Delete selected comment");
      this.btnDelete.UseVisualStyleBackColor = true;
      this.btnDelete.Click += new System.EventHandler(this.Click_btnDeleteComment);
      // 
      // panelBorderStyle
      // 
      this.panelBorderStyle.Cursor = System.Windows.Forms.Cursors.Hand;
      this.panelBorderStyle.Location = new System.Drawing.Point(288, 119);
      this.panelBorderStyle.Name = "panelBorderStyle";
      this.panelBorderStyle.Size = new System.Drawing.Size(64, 52);
      this.panelBorderStyle.TabIndex = 23;
      this.panelBorderStyle.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint_panelBorderStyle);
      this.panelBorderStyle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_panelBorderStyle);
      // 
      // panelColorMap
      // 
      this.panelColorMap.Cursor = System.Windows.Forms.Cursors.Hand;
      this.panelColorMap.Location = new System.Drawing.Point(393, 30);
      this.panelColorMap.Name = "panelColorMap";
      this.panelColorMap.Size = new System.Drawing.Size(39, 56);
      this.panelColorMap.TabIndex = 75;
      this.panelColorMap.Paint += new System.Windows.Forms.PaintEventHandler(this.Paint_panelColorMap);
      this.panelColorMap.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.MouseDoubleClick_panelColorMap);
      // 
      // buttonLogo
      // 
      this.buttonLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.buttonLogo.Image = global::MoveGraphLibrary.Properties.Resources.Logo;
      this.buttonLogo.Location = new System.Drawing.Point(0, 392);
      this.buttonLogo.Name = "buttonLogo";
      this.buttonLogo.Size = new System.Drawing.Size(22, 22);
      this.buttonLogo.TabIndex = 74;
      this.buttonLogo.UseVisualStyleBackColor = true;
      this.buttonLogo.Click += new System.EventHandler(this.Click_logo);
      // 
      // btnCommentClr
      // 
      this.btnCommentClr.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
      this.btnCommentClr.Location = new System.Drawing.Point(228, 147);
      this.btnCommentClr.Name = "btnCommentClr";
      this.btnCommentClr.Size = new System.Drawing.Size(28, 28);
      this.btnCommentClr.TabIndex = 33;
      this.btnCommentClr.Click += new System.EventHandler(this.Click_btnCommentClr);
      // 
      // btnHGridClr
      // 
      this.btnHGridClr.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
      this.btnHGridClr.Location = new System.Drawing.Point(404, 283);
      this.btnHGridClr.Name = "btnHGridClr";
      this.btnHGridClr.Size = new System.Drawing.Size(28, 28);
      this.btnHGridClr.TabIndex = 27;
      this.btnHGridClr.Click += new System.EventHandler(this.Click_btnHorGridClr);
      // 
      // btnCommentFont
      // 
      this.btnCommentFont.Image = global::MoveGraphLibrary.Properties.Resources.Font;
      this.btnCommentFont.Location = new System.Drawing.Point(228, 175);
      this.btnCommentFont.Name = "btnCommentFont";
      this.btnCommentFont.Size = new System.Drawing.Size(28, 28);
      this.btnCommentFont.TabIndex = 32;
      this.btnCommentFont.Click += new System.EventHandler(this.Click_btnCommentFont);
      // 
      // btnBorderClr
      // 
      this.btnBorderClr.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
      this.btnBorderClr.Location = new System.Drawing.Point(404, 131);
      this.btnBorderClr.Name = "btnBorderClr";
      this.btnBorderClr.Size = new System.Drawing.Size(28, 28);
      this.btnBorderClr.TabIndex = 24;
      this.btnBorderClr.Click += new System.EventHandler(this.Click_btnBorderClr);
      // 
      // btnVGridClr
      // 
      this.btnVGridClr.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
      this.btnVGridClr.Location = new System.Drawing.Point(404, 216);
      this.btnVGridClr.Name = "btnVGridClr";
      this.btnVGridClr.Size = new System.Drawing.Size(28, 28);
      this.btnVGridClr.TabIndex = 30;
      this.btnVGridClr.Click += new System.EventHandler(this.Click_btnVerGridClr);
      // 
      // btnBackClr
      // 
      this.btnBackClr.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
      this.btnBackClr.Location = new System.Drawing.Point(404, 372);
      this.btnBackClr.Name = "btnBackClr";
      this.btnBackClr.Size = new System.Drawing.Size(28, 28);
      this.btnBackClr.TabIndex = 20;
      this.btnBackClr.Click += new System.EventHandler(this.Click_btnBackClr);
      // 
      // menuOnEmpty
      // 
      this.menuOnEmpty.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFormDefaultView,
            this.miCoversSwitch});
      this.menuOnEmpty.Name = "contextMenuOnEmpty";
      this.menuOnEmpty.ShowImageMargin = false;
      this.menuOnEmpty.Size = new System.Drawing.Size(245, 48);
      // 
      // miFormDefaultView
      // 
      this.miFormDefaultView.Name = "miFormDefaultView";
      this.miFormDefaultView.Size = new System.Drawing.Size(244, 22);
      this.miFormDefaultView.Text = "Restore form\'s default view";
      this.miFormDefaultView.Click += new System.EventHandler(this.Click_miRestoreFormDefaultView);
      // 
      // miCoversSwitch
      // 
      this.miCoversSwitch.Name = "miCoversSwitch";
      this.miCoversSwitch.Size = new System.Drawing.Size(244, 22);
      this.miCoversSwitch.Text = "Covers On / Off";
      this.miCoversSwitch.Click += new System.EventHandler(this.Click_miCoversSwitch);
      // 
      // Form_MSPlotParams
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(454, 414);
      this.Controls.Add(this.buttonLogo);
      this.Controls.Add(this.btnCommentClr);
      this.Controls.Add(this.panelLines);
      this.Controls.Add(this.panelColorMap);
      this.Controls.Add(this.btnHGridClr);
      this.Controls.Add(this.btnCommentFont);
      this.Controls.Add(this.panelHGrid);
      this.Controls.Add(this.textNewComment);
      this.Controls.Add(this.btnBorderClr);
      this.Controls.Add(this.panelVGrid);
      this.Controls.Add(this.btnAdd);
      this.Controls.Add(this.panelBorderShow);
      this.Controls.Add(this.btnModify);
      this.Controls.Add(this.listComments);
      this.Controls.Add(this.btnDelete);
      this.Controls.Add(this.btnVGridClr);
      this.Controls.Add(this.panelBorderStyle);
      this.Controls.Add(this.btnBackClr);
      this.Controls.Add(this.comboBoard);
      this.Controls.Add(this.listScales);
      this.DoubleBuffered = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "Form_MSPlotParams";
      this.ShowIcon = false;
      this.Text = "Form_MSPlotParams";
      this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
      this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
      this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
      this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
      this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
      this.menuOnLines.ResumeLayout(false);
      this.menuOnEmpty.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    private ListView listScales;
    /// <summary>
    /// The first scales column holds only the checkbox; ScalesGroupMoveResize fixes its width at 26
    /// pixels.
    /// </summary>
    private ColumnHeader columnHeader4;
    private Button btnCommentClr;
    private Button btnCommentFont;
    private TextBox textNewComment;
    private Button btnAdd;
    private Button btnModify;
    private ListView listComments;
    private ColumnHeader columnHeader1;
    private Button btnDelete;
    /// <summary>
    /// Its two items follow the order of the Board values, which SelectedIndexChanged_comboBoard
    /// relies on.
    /// </summary>
    private ComboBox comboBoard;
    private Button btnBackClr;
    private Panel panelHGrid;
    private Button btnHGridClr;
    private Panel panelVGrid;
    private Button btnVGridClr;
    private Button btnBorderClr;
    private Panel panelBorderShow;
    private Panel panelLines;
    private ToolTip toolTip1;
    private Panel panelBorderStyle;
    /// <summary>
    /// Opened over the lines panel; its items use iTouchedLineSample set by a right click.
    /// </summary>
    private ContextMenuStrip menuOnLines;
    private ToolStripMenuItem miAddSample;
    private ToolStripMenuItem miModifySamples;
    private ToolStripMenuItem miDeleteSample;
    private Panel panelColorMap;
    private ColumnHeader columnHeader2;
    private ColumnHeader columnHeader3;
    private ContextMenuStrip menuOnEmpty;
    private ToolStripMenuItem miFormDefaultView;
    private ToolStripMenuItem miCoversSwitch;
    private Button buttonLogo;
  }
}
