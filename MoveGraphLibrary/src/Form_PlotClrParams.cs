/*
 * Runs a dialog for editing a Plot's line pens, line markers and color map. The constructor reads
 * the color map range and end colors. OnLoad restores the saved layout from the registry, or
 * builds the default one, and then makes a sample object for each plot line. Clicks on the style,
 * marker and color panels edit the copy held by the selected sample. Duplicate, delete and
 * drag-reorder act on plot.Lines at once and rebuild the samples from it. SaveColorParams writes
 * the edited lines, colors and range back to the plot. Every movable element is registered in one
 * Mover, rebuilt whenever the samples or groups are replaced, and the layout is saved to the
 * registry when the form closes.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Microsoft.Win32;


namespace MoveGraphLibrary
{
    /// <summary>
    /// Lets the user edit the lines of one Plot and its color map; the owner calls SaveColorParams
    /// to apply the changes to the plot.
    /// </summary>
    public class Form_PlotClrParams: Form
    {
        #region Fields

        /// <summary>
        /// Appended to the path returned by PathDefinedByExecutable, under HKEY_CURRENT_USER, to
        /// name the key holding this form's layout.
        /// </summary>
        private const string strAddRegKey = "Form_PlotClrParams";
        /// <summary>
        /// Name of the multi-string registry value holding the 14 layout fields, written by
        /// SaveInfoToRegistry and read by RestoreFromRegistry.
        /// </summary>
        private const string nameSizes = "Sizes";

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button buttonLogo;
        private System.Windows.Forms.TextBox textMaxValue;
        private System.Windows.Forms.TextBox textMinValue;
        private System.Windows.Forms.Button btnMaxClr;
        private System.Windows.Forms.Button btnMinClr;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.NumericUpDown numericLineWidth;
        private System.Windows.Forms.NumericUpDown numericMarkerSize;
        private System.Windows.Forms.Button btnMarkerClr;
        private System.Windows.Forms.Button btnPenClr;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ContextMenuStrip menuOnLines;
        private System.Windows.Forms.ToolStripMenuItem miDuplicateSample;
        private System.Windows.Forms.ToolStripMenuItem miDeleteSample;
        private System.Windows.Forms.ContextMenuStrip menuOnEmpty;
        private System.Windows.Forms.ToolStripMenuItem miFormDefaultView;
        private System.Windows.Forms.ToolStripMenuItem miFont;

        /// <summary>
        /// Recorded on mouse down; OnMouseUp compares it with the release point to tell a click (3
        /// pixels or less) from a drag.
        /// </summary>
        private Point ptMouse_Down;
        /// <summary>
        /// Screen position of the last release, converted in OnContextMenuChanged to place the
        /// context menu.
        /// </summary>
        private Point ptMouse_Up;

        private Plot plot;
        /// <summary>
        /// Index of the selected line, the one whose pen, marker, width and size the controls edit;
        /// it must be a valid index into plot.Lines.
        /// </summary>
        private int iLine;
        /// <summary>
        /// Index of the right-clicked sample, or -1 when the search in OnMouseUp found no sample
        /// with the released ID.
        /// </summary>
        private int iTouchedSample;
        /// <summary>
        /// Read from the plot only to fill the text boxes; SaveColorParams parses the text boxes,
        /// not these fields.
        /// </summary>
        private double fMin;
        private double fMax;
        /// <summary>
        /// Working copies of the color map end colors, written to the plot only by SaveColorParams.
        /// </summary>
        private Color clrMin;
        private Color clrMax;
        private Font fntSelected;

        /// <summary>
        /// Strip above the line samples where a red triangle points at the selected sample.
        /// </summary>
        private Rectangle rcTriangle;
        private Rectangle rcClrMap;
        /// <summary>
        /// Areas of the "Max" and "Min" labels, placed just east of their text boxes.
        /// </summary>
        private Rectangle rcTextMax;
        private Rectangle rcTextMin;

        private ResizableRectangle rrLineSamples;
        private ResizableRectangle rrStyles;
        private ResizableRectangle rrMarkers;
        private SolitaryControl scLineClr;
        private SolitaryControl scLineWidth;
        private SolitaryControl scMarkerClr;
        private SolitaryControl scMarkerSize;
        private SolitaryControl scOK;
        private ArbitraryGroup groupLines;
        private ArbitraryGroup groupClrMap;

        /// <summary>
        /// Offsets of the color button and numeric control from the top-left of rrStyles or
        /// rrMarkers, taken on mouse down so OnMouseMove can keep both controls attached to the
        /// panel being moved or resized.
        /// </summary>
        private Size sizeToButton;
        private Size sizeToNumeric;

        /// <summary>
        /// True when the plot's underlayer is not fully transparent; the three panels are then
        /// filled with its BackColor.
        /// </summary>
        private bool bDrawUnderlayer;
        private SolidBrush brushUnderlayer;
        /// <summary>
        /// Set at the end of OnLoad; until then the drawing routines that index lineSamples draw
        /// nothing.
        /// </summary>
        private bool bAfterInit;
        /// <summary>
        /// Set only when RestoreFromRegistry rebuilt every element; otherwise OnLoad builds the
        /// default layout.
        /// </summary>
        private bool bRestore;

        /// <summary>
        /// Written as the first layout field; a stored layout whose version differs is ignored.
        /// </summary>
        private int version = 608;
        private Mover mover = new Mover();
        private List<MarkedLine_VerSample> lineSamples = new List<MarkedLine_VerSample>();
        /// <summary>
        /// Group title followed by the labels of the max and min rows; the indices 0, 1 and 2 are
        /// used throughout.
        /// </summary>
        private string [] strsClrMap = new string [] { "Color map", "Max", "Min" };

        #endregion Fields

        #region Constructor, disposer, initializator

        public Form_PlotClrParams(
            Plot    plotSrc,
            int     iLn
        )
        {
            InitializeComponent();

            mover = new Mover( this );

            plot = plotSrc;
            iLine = iLn;

            // fMin and fMax feed only the text boxes, which use "G5" format, so a value such as
            // 123456.7 shows as 1.2346E+05.
            fMin = plot.ColorMapMinValue;
            fMax = plot.ColorMapMaxValue;

            clrMin = plot.ColorMapMinColor;
            clrMax = plot.ColorMapMaxColor;

            textMinValue.Text = fMin.ToString("G5");
            textMaxValue.Text = fMax.ToString("G5");
        }

        protected override void Dispose(
            bool                disposing
        )
        {
            if( disposing && (components != null) )
            {
                components.Dispose();
            }

            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.buttonLogo = new System.Windows.Forms.Button();
            this.textMaxValue = new System.Windows.Forms.TextBox();
            this.textMinValue = new System.Windows.Forms.TextBox();
            this.btnMaxClr = new System.Windows.Forms.Button();
            this.btnMinClr = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.numericLineWidth = new System.Windows.Forms.NumericUpDown();
            this.numericMarkerSize = new System.Windows.Forms.NumericUpDown();
            this.btnMarkerClr = new System.Windows.Forms.Button();
            this.btnPenClr = new System.Windows.Forms.Button();
            this.menuOnLines = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miDuplicateSample = new System.Windows.Forms.ToolStripMenuItem();
            this.miDeleteSample = new System.Windows.Forms.ToolStripMenuItem();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.menuOnEmpty = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miFormDefaultView = new System.Windows.Forms.ToolStripMenuItem();
            this.miFont = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.numericLineWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericMarkerSize)).BeginInit();
            this.menuOnLines.SuspendLayout();
            this.menuOnEmpty.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonLogo
            // 
            this.buttonLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonLogo.Image = global::MoveGraphLibrary.Properties.Resources.Logo;
            this.buttonLogo.Location = new System.Drawing.Point(0, 367);
            this.buttonLogo.Name = "buttonLogo";
            this.buttonLogo.Size = new System.Drawing.Size(22, 22);
            this.buttonLogo.TabIndex = 83;
            this.buttonLogo.UseVisualStyleBackColor = true;
            this.buttonLogo.Click += new System.EventHandler(this.Click_logo);
            // 
            // textMaxValue
            // 
            this.textMaxValue.Location = new System.Drawing.Point(186, 264);
            this.textMaxValue.Name = "textMaxValue";
            this.textMaxValue.Size = new System.Drawing.Size(80, 22);
            this.textMaxValue.TabIndex = 4;
            // 
            // textMinValue
            // 
            this.textMinValue.Location = new System.Drawing.Point(186, 309);
            this.textMinValue.Name = "textMinValue";
            this.textMinValue.Size = new System.Drawing.Size(80, 22);
            this.textMinValue.TabIndex = 3;
            // 
            // btnMaxClr
            // 
            this.btnMaxClr.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
            this.btnMaxClr.Location = new System.Drawing.Point(152, 261);
            this.btnMaxClr.Name = "btnMaxClr";
            this.btnMaxClr.Size = new System.Drawing.Size(28, 28);
            this.btnMaxClr.TabIndex = 2;
            this.btnMaxClr.UseVisualStyleBackColor = true;
            this.btnMaxClr.Click += new System.EventHandler(this.Click_btnMaxClr);
            // 
            // btnMinClr
            // 
            this.btnMinClr.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
            this.btnMinClr.Location = new System.Drawing.Point(152, 306);
            this.btnMinClr.Name = "btnMinClr";
            this.btnMinClr.Size = new System.Drawing.Size(28, 28);
            this.btnMinClr.TabIndex = 1;
            this.btnMinClr.UseVisualStyleBackColor = true;
            this.btnMinClr.Click += new System.EventHandler(this.Click_btnMinClr);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Location = new System.Drawing.Point(147, 349);
            this.buttonOK.MaximumSize = new System.Drawing.Size(200, 200);
            this.buttonOK.MinimumSize = new System.Drawing.Size(20, 20);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new System.Drawing.Size(100, 28);
            this.buttonOK.TabIndex = 81;
            this.buttonOK.Text = "OK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // numericLineWidth
            // 
            this.numericLineWidth.Location = new System.Drawing.Point(52, 132);
            this.numericLineWidth.Maximum = new decimal(new int[] {
            6,
            0,
            0,
            0});
            this.numericLineWidth.MaximumSize = new System.Drawing.Size(70, 0);
            this.numericLineWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericLineWidth.MinimumSize = new System.Drawing.Size(40, 0);
            this.numericLineWidth.Name = "numericLineWidth";
            this.numericLineWidth.Size = new System.Drawing.Size(46, 22);
            this.numericLineWidth.TabIndex = 8;
            this.numericLineWidth.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numericLineWidth.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericLineWidth.ValueChanged += new System.EventHandler(this.ValueChanged_numericLineWidth);
            // 
            // numericMarkerSize
            // 
            this.numericMarkerSize.Location = new System.Drawing.Point(160, 132);
            this.numericMarkerSize.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
            this.numericMarkerSize.MaximumSize = new System.Drawing.Size(70, 0);
            this.numericMarkerSize.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericMarkerSize.MinimumSize = new System.Drawing.Size(40, 0);
            this.numericMarkerSize.Name = "numericMarkerSize";
            this.numericMarkerSize.Size = new System.Drawing.Size(46, 22);
            this.numericMarkerSize.TabIndex = 7;
            this.numericMarkerSize.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.numericMarkerSize.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
            this.numericMarkerSize.ValueChanged += new System.EventHandler(this.ValueChanged_numericMarkerSize);
            // 
            // btnMarkerClr
            // 
            this.btnMarkerClr.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
            this.btnMarkerClr.Location = new System.Drawing.Point(126, 128);
            this.btnMarkerClr.Name = "btnMarkerClr";
            this.btnMarkerClr.Size = new System.Drawing.Size(28, 28);
            this.btnMarkerClr.TabIndex = 5;
            this.btnMarkerClr.UseVisualStyleBackColor = true;
            this.btnMarkerClr.Click += new System.EventHandler(this.Click_btnMarkerClr);
            // 
            // btnPenClr
            // 
            this.btnPenClr.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
            this.btnPenClr.Location = new System.Drawing.Point(18, 128);
            this.btnPenClr.Name = "btnPenClr";
            this.btnPenClr.Size = new System.Drawing.Size(28, 28);
            this.btnPenClr.TabIndex = 2;
            this.btnPenClr.UseVisualStyleBackColor = true;
            this.btnPenClr.Click += new System.EventHandler(this.Click_btnPenClr);
            // 
            // menuOnLines
            // 
            this.menuOnLines.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miDuplicateSample,
            this.miDeleteSample});
            this.menuOnLines.Name = "contextMenuOnLines";
            this.menuOnLines.Size = new System.Drawing.Size(201, 48);
            this.menuOnLines.Opening += new System.ComponentModel.CancelEventHandler(this.Opening_menuOnLines);
            // 
            // miDuplicateSample
            // 
            this.miDuplicateSample.Name = "miDuplicateSample";
            this.miDuplicateSample.Size = new System.Drawing.Size(200, 22);
            this.miDuplicateSample.Text = "Duplicate sample";
            this.miDuplicateSample.Click += new System.EventHandler(this.Click_miDuplicateSample);
            // 
            // miDeleteSample
            // 
            this.miDeleteSample.Name = "miDeleteSample";
            this.miDeleteSample.Size = new System.Drawing.Size(200, 22);
            this.miDeleteSample.Text = "Delete sample";
            this.miDeleteSample.Click += new System.EventHandler(this.Click_miDeleteSample);
            // 
            // menuOnEmpty
            // 
            this.menuOnEmpty.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miFormDefaultView,
            this.miFont});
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
            // miFont
            // 
            this.miFont.Name = "miFont";
            this.miFont.Size = new System.Drawing.Size(244, 22);
            this.miFont.Text = "Font...";
            this.miFont.Click += new System.EventHandler(this.Click_miFont);
            // 
            // Form_PlotClrParams
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(395, 389);
            this.Controls.Add(this.numericLineWidth);
            this.Controls.Add(this.textMaxValue);
            this.Controls.Add(this.textMinValue);
            this.Controls.Add(this.buttonLogo);
            this.Controls.Add(this.btnMaxClr);
            this.Controls.Add(this.numericMarkerSize);
            this.Controls.Add(this.btnMinClr);
            this.Controls.Add(this.btnMarkerClr);
            this.Controls.Add(this.btnPenClr);
            this.Controls.Add(this.buttonOK);
            this.DoubleBuffered = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Form_PlotClrParams";
            this.ShowIcon = false;
            this.Text = "Pens, markers, and color maps";
            this.Load += new System.EventHandler(this.OnLoad);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPaint);
            this.ContextMenuStripChanged += new System.EventHandler(this.OnContextMenuChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnMouseDown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.OnFormClosing);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnMouseMove);
            ((System.ComponentModel.ISupportInitialize)(this.numericLineWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericMarkerSize)).EndInit();
            this.menuOnLines.ResumeLayout(false);
            this.menuOnEmpty.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void OnLoad(
            object          sender,
            EventArgs       e
        )
        {
            // Restore is tried first; any failure leaves bRestore false, and DefaultView then
            // replaces every half-built element.
            RestoreFromRegistry();
            if( !bRestore )
            {
                DefaultView();
            }

            // A Transparency of 1.0 or more means the underlayer is invisible, so no fill brush is
            // made.
            bDrawUnderlayer = plot.Underlayer.Transparency < 1.0;
            if( bDrawUnderlayer )
            {
                brushUnderlayer = new SolidBrush( plot.Underlayer.BackColor );
            }

            // The samples take their area from rrLineSamples, so they can be made only after
            // either layout path has created it.
            CreateLineSamples();

            // Setting Value raises the ValueChanged handlers, which write the same values back to
            // lineSamples[iLine], so the samples must exist first. A width outside 1..6 or a half
            // size outside 3..12 is out of the controls' range, which NumericUpDown rejects with
            // an exception.
            numericLineWidth.Value = Convert.ToDecimal( lineSamples[iLine].MarkedLine.Width );
            numericMarkerSize.Value = lineSamples[iLine].MarkedLine.MarkerHalfSize;

            // The mover is filled only now that the groups, panels and samples all exist.
            RenewMover();
            
            toolTip1.SetToolTip( btnPenClr, Auxi_Convert.ClrToStr(
                lineSamples[iLine].MarkedLine.Color, ColorStr.IN_ROWS ) );
            toolTip1.SetToolTip( btnMarkerClr, Auxi_Convert.ClrToStr(
                lineSamples[iLine].MarkedLine.MarkerColor, ColorStr.IN_ROWS ) );
            toolTip1.SetToolTip( btnMinClr, Auxi_Convert.ClrToStr(
                clrMin, ColorStr.IN_ROWS ) );
            toolTip1.SetToolTip( btnMaxClr, Auxi_Convert.ClrToStr(
                clrMax, ColorStr.IN_ROWS ) );

            // From here on the draw routines may index lineSamples[iLine].
            bAfterInit = true;
        }

        private void OnFormClosing(
            object                          sender,
            FormClosingEventArgs            e
        )
        {
            // Layout is saved on every close, whichever button closes the form.
            SaveInfoToRegistry();
        }

        private void DefaultView()
        {
            // fntSelected must be set before CreateClrMapGroup, which measures the labels with it.
            fntSelected = this.Font;

            Spaces sp = new Spaces( this );
            int iPixLineHeight =
                Auxi_Geometry.RoundMeasureString( this, "String" ).Height;

            int [] a_iFrameSpaces = ElasticGroup.DefaultFrameSpaces();

            // Line params panel:

            int iLineSamplesWidth = 96;
            // Example: with a Hor_betweenFrames of 16 the panel is 96 + 16 + 251 = 363 pixels
            // wide, and the triangle strip and sample area share that width.
            int iMarkersWidth = 251;
            int iPanelWidth = iLineSamplesWidth + sp.Hor_betweenFrames + iMarkersWidth;

            int iTriangHeight = 11;
            int iLinesHeight = 71;
            int iStylesHeight = 62;
            int iLeft = 18;
            int iTriangTop = 33;

            rcTriangle = new Rectangle( iLeft, iTriangTop, iPanelWidth, iTriangHeight );
            // The samples area starts one pixel below the triangle strip; OnMouseMove uses the
            // same one-pixel gap when it moves the strip along with the area.
            Rectangle rcLines = new Rectangle( iLeft, rcTriangle.Bottom + 1,
                iPanelWidth, iLinesHeight );
            // Resizing is limited to between 100 by 44 and 700 by 120 pixels.
            rrLineSamples = new ResizableRectangle( rcLines,
                new Size( 100, 44 ), new Size( 700, 120 ),
                new Delegate_Draw( Draw_Lines ) );

            // The pen color button and width control sit under the samples; the styles panel goes
            // under them, and the marker panel goes to its right at the same top.
            btnPenClr.Location = new Point( iLeft, rcLines.Bottom + sp.Ver_betweenFrames );
            numericLineWidth.Location = new Point(
                btnPenClr.Right + sp.HorMin,
                btnPenClr.Top + btnPenClr.Height / 2 - numericLineWidth.Height / 2
            );
            scLineClr = new SolitaryControl( btnPenClr );
            scLineWidth = new SolitaryControl( numericLineWidth );

            Rectangle rcStyles = new Rectangle( iLeft, btnPenClr.Bottom + sp.VerMin,
                    iLineSamplesWidth, iStylesHeight );
            rrStyles = new ResizableRectangle( rcStyles,
                new Delegate_Draw( Draw_Styles ) );
            rrStyles.AreaCursor = Cursors.Hand;

            // Line marker params panel:

            int iMarkersLeft = rcStyles.Right + sp.Hor_betweenFrames;
            btnMarkerClr.Location = new Point( iMarkersLeft, btnPenClr.Top );
            numericMarkerSize.Location = new Point(
                btnMarkerClr.Right + sp.HorMin,
                numericLineWidth.Top
            );
            scMarkerClr = new SolitaryControl( btnMarkerClr );
            scMarkerSize = new SolitaryControl( numericMarkerSize );

            Rectangle rcMarkers = new Rectangle( iMarkersLeft, rcStyles.Top, iMarkersWidth,
                iStylesHeight );
            rrMarkers = new ResizableRectangle( rcMarkers,
                new Delegate_Draw( Draw_Markers ) );
            rrMarkers.AreaCursor = Cursors.Hand;

            // Built after all its elements are placed, since the group takes its frame from
            // ElemsArea_groupLines.
            groupLines = new ArbitraryGroup( this, new GroupVisibleParameters( this, false, true ),
                "Pens and markers",
                new Delegate_Bounds( ElemsArea_groupLines ),
                new Delegate_Draw( DrawElems_groupLines ),
                new Delegate_Move( SynchroMove_groupLines ),
                new Delegate_IntoMover( IntoMover_groupLines ) );

            // Color map params panel:

            int iGroupLinesBottom = groupLines.FrameArea.Bottom;
            // Leaves room above the color map for the group's title (half a text line) and its
            // frame space.
            int iClrMapTop = iGroupLinesBottom + sp.Ver_betweenFrames +
                iPixLineHeight / 2 + a_iFrameSpaces[1];
            // With the 28-pixel button this is 28 * 5 / 2 = 70, so the map is a 70 by 70 square.
            int iClrMapMetric = btnMaxClr.Height * 5 / 2;
            rcClrMap = new Rectangle( iLeft, iClrMapTop, iClrMapMetric, iClrMapMetric );

            CreateClrMapGroup();

            // The OK button sits right of the color map frame, with its bottom aligned to the
            // frame's bottom.
            buttonOK.Location = new Point( groupClrMap.FrameArea.Right + 2 * sp.Hor_betweenFrames,
                groupClrMap.FrameArea.Bottom - buttonOK.Height );
            scOK = new SolitaryControl( buttonOK );

            // The width takes whichever reaches further right, the lines group or the OK button.
            ClientSize = new Size(  // To show all the panel:
                Math.Max( groupLines.FrameArea.Right, buttonOK.Right ) + sp.FormSideSpace,
                buttonOK.Bottom + sp.FormBtmSpace
            );
        }

        /// <summary>
        /// Lays out the color map group around rcClrMap and creates it again; it needs rcClrMap and
        /// fntSelected already set, and it is called again after a font change or a restore.
        /// </summary>
        private void CreateClrMapGroup()
        {
            Spaces sp = new Spaces( this );
            int iClrMapClientR = rcClrMap.Right + 2 * sp.HorMin;

            // The max button is aligned with the map's top and the min button with its bottom,
            // matching the max color at the top of the map.
            btnMaxClr.Location = new Point( iClrMapClientR, rcClrMap.Top );
            btnMinClr.Location = new Point( iClrMapClientR, rcClrMap.Bottom - btnMinClr.Height );

            int iClrMapClientR2 = btnMaxClr.Right + sp.HorMin;
            // Each text box is vertically centred on its color button, one HorMin to its right.
            textMaxValue.Location = new Point( iClrMapClientR2,
                btnMaxClr.Top + btnMaxClr.Height / 2 - textMaxValue.Height / 2 );
            textMinValue.Location = new Point( iClrMapClientR2,
                btnMinClr.Top + btnMinClr.Height / 2 - textMinValue.Height / 2 );

            // Measures the title and both labels with the selected font; only entries 1 and 2 are
            // used for the label areas.
            Size [] a_szStrsClrMap = Auxi_Geometry.RoundMeasureStrings(
                this, strsClrMap, fntSelected );

            // Label areas are placed 4 pixels east of the text box bounds, so they follow a font
            // change.
            rcTextMax = Auxi_Geometry.RectangleToRectangleSide(
                textMaxValue.Bounds, Side.E, a_szStrsClrMap[1], 4
            );
            rcTextMin = Auxi_Geometry.RectangleToRectangleSide(
                textMinValue.Bounds, Side.E, a_szStrsClrMap[2], 4
            );

            GroupVisibleParameters gvp = new GroupVisibleParameters( this, false, true );
            gvp.TitleFont = fntSelected;

            // The group is made new each time, so the mover must be renewed after any call to this
            // method.
            groupClrMap = new ArbitraryGroup( this, gvp, strsClrMap[0],
                new Delegate_Bounds( ElemsArea_groupClrMap ),
                new Delegate_Draw( DrawElems_groupClrMap ),
                new Delegate_Move( SynchroMove_groupClrMap ),
                new Delegate_IntoMover( IntoMover_groupClrMap ) );
        }

        private void RenewMover()
        {
            // The mover's list is rebuilt from scratch because samples and groups are replaced
            // objects after many operations.
            mover.Clear();

            // Each group inserts at position 0, so later inserts sit ahead: the list ends with
            // scOK, then the color map group, then the lines group's elements.
            groupLines.IntoMover( mover, 0 );
            groupClrMap.IntoMover( mover, 0 );
            mover.Insert( 0, scOK );
        }

        #endregion Constructor, disposer, initializator

        #region Elements of panel as AG/SC (areas, draw, sunchromove, into mover)

        // Panel of lines:

        private Rectangle ElemsArea_groupLines()
        {
            // Gives the bounds of every element of the lines group, from which the group works out
            // its frame; any new element of the group must be added to this union.
            Rectangle rc = Rectangle.Union( rcTriangle, rrLineSamples.Rectangle );
            rc = Rectangle.Union( rc, rrStyles.Rectangle );
            rc = Rectangle.Union( rc, rrMarkers.Rectangle );
            rc = Rectangle.Union( rc, btnPenClr.Bounds );
            rc = Rectangle.Union( rc, btnMarkerClr.Bounds );
            rc = Rectangle.Union( rc, numericLineWidth.Bounds );
            rc = Rectangle.Union( rc, numericMarkerSize.Bounds );
            return rc;
        }

        /// <summary>
        /// Draw order puts the triangle and samples first and the style and marker panels after.
        /// </summary>
        private void DrawElems_groupLines(
            Graphics                    grfx
        )
        {
            Draw_Triangle( grfx );
            Draw_Lines( grfx );
            Draw_Styles( grfx );
            Draw_Markers( grfx );
        }

        private void SynchroMove_groupLines(
            int                 dx,
            int                 dy
        )
        {
            Size sz = new Size( dx, dy );

            rcTriangle.Location += sz;
            rrLineSamples.Move( dx, dy );
            // rrLineSamples MUST be firstly moved, as center of triangle moves:
            RelocateLineSamples();
            rrStyles.Move( dx, dy );
            rrMarkers.Move( dx, dy );
            
            scLineClr.Move( dx, dy );
            scLineWidth.Move( dx, dy );
            scMarkerClr.Move( dx, dy );
            scMarkerSize.Move( dx, dy );
        }

        private void IntoMover_groupLines(
            Mover                   mv,
            int                     iPos
        )
        {
            // Every insert goes to the same position, so the group ends behind its panels, the
            // panels behind the samples, and the four controls ahead of all of them. The field
            // mover is used, not the parameter.
            mover.Insert( iPos, groupLines );

            mover.Insert( iPos, rrLineSamples );
            mover.Insert( iPos, rrStyles );
            mover.Insert( iPos, rrMarkers );
            // Inserting from the last sample down leaves sample 0 first among the samples.
            for( int i = lineSamples.Count - 1; i >= 0; i-- )
            {
                mover.Insert( iPos, lineSamples[i] );
            }

            mover.Insert( iPos, scLineClr );
            mover.Insert( iPos, scLineWidth );
            mover.Insert( iPos, scMarkerClr );
            mover.Insert( iPos, scMarkerSize );
        }

        private void Draw_Triangle(
            Graphics                    grfx
        )
        {
            if( bAfterInit )
            {
                // The tip is at the selected sample's centre on the strip's bottom edge, and the
                // 12-pixel base lies on its top edge.
                Point ptCenter = Point.Round( lineSamples[iLine].Center );
                Point ptLineCenter = new Point( ptCenter.X, rcTriangle.Bottom );
                grfx.FillPolygon(Brushes.Red, new Point [] {
                    ptLineCenter,
                    new Point( ptLineCenter.X - 6, rcTriangle.Top ),
                    new Point( ptLineCenter.X + 6, rcTriangle.Top )
                });
            }
        }

        private void Draw_Lines(
            Graphics                    grfx
        )
        {
            if( bAfterInit )
            {
                Rectangle rc = rrLineSamples.Rectangle;
                if( bDrawUnderlayer )
                {
                    // To darken this panel with underlayer color:
                    grfx.FillRectangle( brushUnderlayer, rc );
                }
                // Samples are drawn from last to first, so the earlier samples are painted over
                // the later ones.
                for( int i = lineSamples.Count - 1; i >= 0; i-- )
                {
                    lineSamples[i].Draw( grfx );
                }
                ControlPaint.DrawBorder3D( grfx,
                    rc, Border3DStyle.Sunken );
            }
        }

        private void Draw_Styles(
            Graphics                    grfx
        )
        {
            if( bAfterInit )
            {
                Rectangle rc = rrStyles.Rectangle;
                if( bDrawUnderlayer )
                {
                    // To darken this panel with underlayer color:
                    grfx.FillRectangle( brushUnderlayer, rc );
                }
                // Passes the current dash style and whether a line is drawn at all, so the panel
                // can show a plain highlighted position for markers-only lines.
                Auxi_Drawing.LineStyles_WithEmptyPosition( grfx, rc,
                    (int) lineSamples[iLine].MarkedLine.DashStyle,
                    lineSamples[iLine].MarkedLine.Type != MarkedLineType.Markers,
                    LineDir.Ver );
                ControlPaint.DrawBorder3D( grfx,
                    rc, Border3DStyle.Sunken );
            }
        }

        private void Draw_Markers(
            Graphics                    grfx
        )
        {
            if( bAfterInit )
            {
                Rectangle rc = rrMarkers.Rectangle;
                if( bDrawUnderlayer )
                {
                    // To darken this panel with underlayer color:
                    grfx.FillRectangle( brushUnderlayer, rc );
                }

                // First row of markers:
                int iTop1 = rc.Top + rc.Height / 4;
                // Second row of markers:
                int iTop2 = rc.Top + rc.Height * 3 / 4;
                // The markers are laid out in two rows of 9 cells, and the cell at row 1, column 8
                // (index 17) stands for no marker.
                int iMarkerCount = Enum.GetNames( typeof( MarkerType ) ).Length;
                int iCountInLine = 9;
                int iMarkerWidth = rc.Width / iCountInLine;
                int iMarkerHeight = rc.Height / 2;

                int iRow, iMarker, iCol;
                // Example: a marker type of 11 gives row 11 / 9 = 1 and column 11 % 9 = 2.
                if( lineSamples[iLine].MarkedLine.Type != MarkedLineType.PureLine )
                {
                    iMarker = (int) lineSamples[iLine].MarkedLine.MarkerType;
                    iRow = iMarker / iCountInLine;
                    iCol = iMarker % iCountInLine;
                }
                else
                {
                    // Empty position, the last one in the second row:
                    iRow = 1;
                    iCol = iCountInLine - 1;
                }

                // Highlightened:
                grfx.FillRectangle( Brushes.White, new Rectangle(
                    new Point( rc.Left + iMarkerWidth * iCol, rc.Top + iMarkerHeight * iRow ),
                    new Size( iMarkerWidth, iMarkerHeight )
                ) );

                // The first row always shows types 0 to 8; the second row shows types 9 up to the
                // last enum value.
                for( int iMarkerType = 0; iMarkerType < iCountInLine; iMarkerType++ )
                {
                    Auxi_Drawing.DrawMarker( grfx,
                        new Point( rc.Left + iMarkerWidth / 2 + iMarkerType * iMarkerWidth,
                            iTop1 ),
                        (MarkerType) iMarkerType, Color.Blue, Marker.MinHalfSize * 2 );
                }
                for( int iMarkerType = iCountInLine, iCol2 = 0;
                     iMarkerType < iMarkerCount; iMarkerType++, iCol2++ )
                {
                    Auxi_Drawing.DrawMarker( grfx,
                        new Point( rc.Left + iMarkerWidth / 2 + iCol2 * iMarkerWidth,
                            iTop2 ),
                        (MarkerType) iMarkerType, Color.Blue, Marker.MinHalfSize * 2 );
                }
                ControlPaint.DrawBorder3D( grfx,
                    rc, Border3DStyle.Sunken );
            }
        }

        // Panel of color map:

        private Rectangle ElemsArea_groupClrMap()
        {
            // Spans from the map's top-left to the further of the two labels; the bottom also
            // covers a label reaching below the map.
            return Rectangle.FromLTRB( rcClrMap.Left, rcClrMap.Top,
                Math.Max( rcTextMax.Right, rcTextMin.Right ),
                Math.Max( rcClrMap.Bottom, rcTextMin.Bottom ) );
        }

        private void DrawElems_groupClrMap(
            Graphics                    grfx
        )
        {
            Draw_ClrMap( grfx );
            Auxi_Drawing.DrawText( grfx, strsClrMap[1], fntSelected, 0.0, this.ForeColor,
                rcTextMax.Location, TextBasis.NW );
            Auxi_Drawing.DrawText( grfx, strsClrMap[2], fntSelected, 0.0, this.ForeColor,
                rcTextMin.Location, TextBasis.NW );
        }

        private void Draw_ClrMap(
            Graphics                    grfx
        )
        {
            // Solid 8-pixel bands are drawn at the top and bottom; with a 70-pixel map the
            // gradient between them is 54 pixels high.
            int iEdgeMetric = 8;
            grfx.FillRectangle( new SolidBrush( clrMax ),
                Rectangle.FromLTRB( rcClrMap.Left, rcClrMap.Top,
                    rcClrMap.Right, rcClrMap.Top + iEdgeMetric ) );
            grfx.FillRectangle( new SolidBrush( clrMin ),
                Rectangle.FromLTRB( rcClrMap.Left, rcClrMap.Bottom - iEdgeMetric,
                    rcClrMap.Right, rcClrMap.Bottom ) );

            // The middle is a four-point polygon whose top corners take clrMax and bottom corners
            // clrMin, giving a vertical blend.
            Rectangle rc = new Rectangle( new Point( rcClrMap.Left, rcClrMap.Top + iEdgeMetric ),
                new Size( rcClrMap.Width, rcClrMap.Height - 2 * iEdgeMetric ) );
            Point [] a_ptPoints = new Point [] {
                new Point( rc.Left, rc.Top ), new Point( rc.Right, rc.Top ),
                new Point( rc.Right, rc.Bottom ), new Point( rc.Left, rc.Bottom )
            };
            Color [] a_clrColors = new Color [] {
                clrMax, clrMax, clrMin, clrMin
            };
            Auxi_Drawing.FillChatoyantPolygon( grfx,
                new Point( (rc.Left + rc.Right)/2, rc.Bottom ), a_ptPoints, clrMin, a_clrColors );

            ControlPaint.DrawBorder3D( grfx,
                rcClrMap, Border3DStyle.Sunken );
        }

        /// <summary>
        /// Moves the text boxes, buttons, map and label areas by the same offset when the color map
        /// group is dragged.
        /// </summary>
        private void SynchroMove_groupClrMap(
            int                 dx,
            int                 dy
        )
        {
            Size sz = new Size( dx, dy );
            textMaxValue.Location += sz;
            textMinValue.Location += sz;
            btnMaxClr.Location += sz;
            btnMinClr.Location += sz;

            rcClrMap.Location += sz;
            rcTextMax.Location += sz;
            rcTextMin.Location += sz;
        }

        private void IntoMover_groupClrMap(
            Mover                   mv,
            int                     iPos
        )
        {
            // Only the group itself is registered; its controls and map have no separate movers
            // and move only through SynchroMove_groupClrMap.
            mover.Insert( iPos, groupClrMap );
        }

        #endregion Elements of panel as AG/SC (areas, draw, sunchromove, into mover)
        // Interface as set and get (plot's internal - line samples):

        #region Interface as set and get (plot's internal - line samples)

        public void SaveColorParams()
        {
            // Replaces the plot's lines with the samples' MarkedLine objects, so the plot gets the
            // edited copies made by CreateLineSamples, in sample order.
            plot.Lines.Clear();
            for( int i = 0; i < lineSamples.Count; i++ )
            {
                plot.AddLine( lineSamples[i].MarkedLine );
            }

            plot.ColorMapMinColor = clrMin;
            plot.ColorMapMaxColor = clrMax;

            double fVal;
            // A bound is replaced only when its text parses as a double; otherwise the plot keeps
            // the old value.
            if( Auxi_Convert.GetDouble(
                textMinValue.Text, "Minimum value for ColorMap is not changed", out fVal, true ) )
            {
                plot.ColorMapMinValue = fVal;
            }
            if( Auxi_Convert.GetDouble( textMaxValue.Text,
                "Maximum value for ColorMap is not changed", out fVal, true ) )
            {
                plot.ColorMapMaxValue = fVal;
            }
        }
        
        /// <summary>
        /// Rebuilds the sample list from plot.Lines, giving each sample a copy made by
        /// MarkedLine.Copy together with its index and the total count within the current samples
        /// area.
        /// </summary>
        private void CreateLineSamples()
        {
            List<MarkedLine> mlSrc = new List<MarkedLine>();
            for( int i = 0; i < plot.Lines.Count; i++ )
            {
                mlSrc.Add( MarkedLine.Copy( plot.Lines[i] ) );
            }
            Rectangle rcArea = rrLineSamples.Rectangle;
            // Cleared after the copies are made and before the new samples are added; any edits
            // held only by the old samples are replaced by the plot's lines.
            lineSamples.Clear();
            for( int i = 0; i < mlSrc.Count; i++ )
            {
                lineSamples.Add( new MarkedLine_VerSample( rcArea, i, mlSrc.Count, mlSrc[i] ) );
            }
        }

        /// <summary>
        /// Called after rrLineSamples moves so that the samples follow it.
        /// </summary>
        private void RelocateLineSamples()
        {
            foreach( MarkedLine_VerSample mlvs in lineSamples )
            {
                // Samples take their positions from Area, so each is reset to rrLineSamples.
                mlvs.Area = rrLineSamples.Rectangle;
            }
        }

        #endregion Interface as set and get (plot's internal - line samples)

        #region Handlers: Colors

        // Colors:
        
        private void Opening_menuOnLines(
            object                            sender,
            CancelEventArgs                   e
        )
        {
            // Delete is offered only for a sample that was actually touched and only while more
            // than Plot.MinLines lines remain.
            menuOnLines.Items["miDeleteSample"].Enabled =
                 iTouchedSample >= 0 && plot.Lines.Count > Plot.MinLines;
        }

        private void Click_miDuplicateSample(
            object                          sender,
            EventArgs                       e
        )
        {
            // The duplicate gets a new Pen with the touched line's color, width and dash style,
            // and is appended to plot.Lines as the last line.
            Pen p = new Pen( lineSamples[iTouchedSample].MarkedLine.Color,
                lineSamples[iTouchedSample].MarkedLine.Width );
            p.DashStyle = lineSamples[iTouchedSample].MarkedLine.DashStyle;
            plot.Lines.Add( new MarkedLine(
                lineSamples[iTouchedSample].MarkedLine.Type,
                p,
                lineSamples[iTouchedSample].MarkedLine.Marker
            ) );
            // Samples are rebuilt from plot.Lines and the mover renewed, because the old sample
            // objects are no longer valid.
            CreateLineSamples();

            RenewMover();
            this.Invalidate();
        }

        private void Click_miDeleteSample(
            object                          sender,
            EventArgs                       e
        )
        {
            // The same checks as the menu opening, repeated here against the sample count.
            if( iTouchedSample >= 0 && lineSamples.Count > Plot.MinLines )
            {
                plot.Lines.RemoveAt( iTouchedSample );
                CreateLineSamples();

                RenewMover();
                // Keeps the selection in range; for example, with 3 lines and iLine 2, deleting
                // any line leaves 2 samples and iLine becomes 1.
                iLine = Math.Min( iLine, lineSamples.Count - 1 );
                this.Invalidate();
            }
        }
        
        private void Click_btnPenClr(
            object                          sender,
            EventArgs                       e
        )
        {
            // Edits the selected sample's copy only; the plot changes when SaveColorParams is
            // called.
            ColorDialog colorDlg = new ColorDialog();
            colorDlg.Color = lineSamples[iLine].MarkedLine.Color;
            if( colorDlg.ShowDialog() == DialogResult.OK )
            {
                lineSamples[iLine].MarkedLine.Color = colorDlg.Color;
                this.Invalidate();
                toolTip1.SetToolTip( btnPenClr, Auxi_Convert.ClrToStr(
                    lineSamples[iLine].MarkedLine.Color, ColorStr.IN_ROWS ) );
            }
        }

        private void ValueChanged_numericLineWidth(
            object                          sender,
            EventArgs                       e
        )
        {
            // Applies the new width to the selected line; the range 1..6 comes from the control.
            lineSamples[iLine].MarkedLine.Width =
                Convert.ToSingle( ((NumericUpDown) sender).Value );
            this.Invalidate();
        }

        private void Click_btnMarkerClr(
            object                          sender,
            EventArgs                       e
        )
        {
            ColorDialog colorDlg = new ColorDialog();
            colorDlg.Color = lineSamples[iLine].MarkedLine.MarkerColor;
            if( colorDlg.ShowDialog() == DialogResult.OK )
            {
                lineSamples[iLine].MarkedLine.MarkerColor = colorDlg.Color;
                this.Invalidate();
                toolTip1.SetToolTip( btnMarkerClr, Auxi_Convert.ClrToStr(
                    lineSamples[iLine].MarkedLine.MarkerColor, ColorStr.IN_ROWS ) );
            }
        }

        private void ValueChanged_numericMarkerSize(
            object                          sender,
            EventArgs                       e
        )
        {
            NumericUpDown nud = (NumericUpDown) sender;
            int iMarkerHalfSize = Convert.ToInt32( nud.Value );
            // Writing back the integer value snaps the control to a whole half size; the second
            // ValueChanged this raises finds an integer and changes nothing.
            nud.Value = iMarkerHalfSize;
            lineSamples[iLine].MarkedLine.MarkerHalfSize = iMarkerHalfSize;
            this.Invalidate();
        }

        private void InvalidateLinesPart()
        {
        }

        // Color map:

        private void Click_btnMinClr(
            object                            sender,
            EventArgs                       e
        )
        {
            ColorDialog colorDlg = new ColorDialog();
            colorDlg.Color = clrMin;
            if( colorDlg.ShowDialog() == DialogResult.OK )
            {
                clrMin = colorDlg.Color;
                this.Invalidate();
                toolTip1.SetToolTip( btnMinClr, Auxi_Convert.ClrToStr(
                    clrMin, ColorStr.IN_ROWS ) );
            }
        }

        private void Click_btnMaxClr(
            object                            sender,
            EventArgs                       e
        )
        {
            ColorDialog colorDlg = new ColorDialog();
            colorDlg.Color = clrMax;
            if( colorDlg.ShowDialog() == DialogResult.OK )
            {
                clrMax = colorDlg.Color;
                this.Invalidate();
                toolTip1.SetToolTip( btnMaxClr, Auxi_Convert.ClrToStr(
                    clrMax, ColorStr.IN_ROWS ) );
            }
        }

        private void Paint_panelColorMap(
            object                            sender,
            PaintEventArgs                  e
        )
        {
            Graphics grfx = e.Graphics;

            Panel panel = (Panel) sender;
            int pw = panel.Width;
            int ph = panel.Height;

            // Top - Max:
            int iEdge = 8;
            grfx.FillRectangle( new SolidBrush( clrMax), 0, 0, pw, iEdge );
            // Bottom - minimum:
            grfx.FillRectangle( new SolidBrush( clrMin), 0, ph - iEdge, pw, ph );
            // Middle - chatoyancy:
            Rectangle rc = new Rectangle( new Point( 0, iEdge ),
                new Size( pw, ph - 2*iEdge ) );
            Point [] a_ptPoints = new Point [] {
                new Point( rc.Left, rc.Top), new Point( rc.Right, rc.Top ),
                new Point( rc.Right, rc.Bottom ), new Point( rc.Left, rc.Bottom )
            };
            Color [] a_clrColors = new Color [] {
                clrMax, clrMax, clrMin, clrMin
            };
            Auxi_Drawing.FillChatoyantPolygon( grfx, new Point( (rc.Left + rc.Right)/2, rc.Bottom ),
                a_ptPoints, clrMin, a_clrColors );

            ControlPaint.DrawBorder3D( grfx,
                0, 0, pw, ph, Border3DStyle.Sunken );
        }

        #endregion Handlers: Colors

        // Interface with thee mouse:

        #region Handlers: Mouse

        private void Click_logo(
            object                          sender,
            EventArgs                       e
        )
        {
            // The About form gets the screen position of the logo button's centre.
            Form_AboutLibrary form = new Form_AboutLibrary(
                this.PointToScreen( Auxi_Geometry.Middle( buttonLogo.Bounds ) )
            );
            form.ShowDialog();
        }

        // Redraw:

        private void OnPaint(
                    object                  sender,
                    PaintEventArgs          e
        )
        {
            Graphics grfx = e.Graphics;

            // Each group draws its frame and, through its delegate, its own elements.
            groupLines.Draw( grfx );
            groupClrMap.Draw( grfx );
        }

        // Mover:

        private void OnMouseDown(
            object                          sender,
            MouseEventArgs                  e
        )
        {
            // Saved for the click-or-drag test in OnMouseUp.
            ptMouse_Down = e.Location;

            if( mover.Catch( e.Location, e.Button ) )
            {
                GraphicalObject goCaught = mover.CaughtSource;
                long iID = goCaught.ID;
                if( goCaught is ResizableRectangle )
                {
                    // Taken at mouse down because, while the panel is moved or resized, its
                    // top-left changes but the controls must keep the same offset from it.
                    if( iID == rrStyles.ID )
                    {
                        sizeToButton = new Size( btnPenClr.Left - rrStyles.Left,
                            btnPenClr.Top - rrStyles.Top );
                        sizeToNumeric = new Size(
                            numericLineWidth.Left - rrStyles.Left,
                            numericLineWidth.Top - rrStyles.Top );
                    }
                    else if( iID == rrMarkers.ID )
                    {
                        sizeToButton = new Size( btnMarkerClr.Left - rrMarkers.Left,
                            btnMarkerClr.Top - rrMarkers.Top );
                        sizeToNumeric = new Size(
                            numericMarkerSize.Left - rrMarkers.Left,
                            numericMarkerSize.Top - rrMarkers.Top );
                    }
                }
            }
            
            // Clearing the menu first makes the assignment in OnMouseUp a real change, so
            // ContextMenuStripChanged fires and the menu is shown even when the same menu is set
            // twice in a row.
            this.ContextMenuStrip = null;
        }

        private void OnMouseUp(
            object                  sender,
            MouseEventArgs          e
        )
        {
            ptMouse_Up = e.Location;
            // Distance between press and release; 3 pixels or less counts as a click.
            double fDist = Auxi_Geometry.Distance( ptMouse_Down, e.Location );

            int iComponent, iComponent2;

            // Release returns false when nothing was caught; the right-click on empty space is
            // handled in the else branch.
            if( mover.Release( out iComponent, out iComponent2 ) )
            {
                GraphicalObject goWasCaught = mover.WasCaughtSource;
                long iID = goWasCaught.ID;

                // A left release on a sample either reorders the lines or only selects that line;
                // a left click on a panel changes the selected line's style or marker.
                if( e.Button == MouseButtons.Left ) // On Uncapture
                {
                    if( goWasCaught is MarkedLine_VerSample )
                    {
                        // Finds the index of the released sample by its ID.
                        int iLine_was = 0;
                        for( ; iLine_was < lineSamples.Count; iLine_was++ )
                        {
                            if( iID == lineSamples[iLine_was].ID )
                                break;
                        }
                        // Searches left for the first sample whose X is at or past the dropped
                        // one. Example: with X values 10, 30, 50, 70, sample 3 dropped at 25 stops
                        // at index 1.
                        float fXcoor = lineSamples[iLine_was].Xcoor;
                        int iLine_willbe = 0;
                        for( ; iLine_willbe < iLine_was; iLine_willbe++ )
                        {
                            if( fXcoor <= lineSamples[iLine_willbe].Xcoor )
                                break;
                        }
                        // With nothing found on the left, searches from the right end for the
                        // first sample still left of the drop. Example: sample 0 dropped at 55
                        // stops at index 2.
                        if( iLine_willbe == iLine_was )
                        {
                            iLine_willbe = lineSamples.Count - 1;
                            for( ; iLine_willbe > iLine_was; iLine_willbe-- )
                            {
                                if( fXcoor > lineSamples[iLine_willbe].Xcoor )
                                    break;
                            }
                        }
                        // A move changes plot.Lines, so the samples and mover are rebuilt from it.
                        if( iLine_was != iLine_willbe )
                        {
                            plot.MoveLine( iLine_was, iLine_willbe );
                            CreateLineSamples();
                            RenewMover();
                        }
                        else
                        {
                            // Position unchanged: the sample's Order is set back to its own index.
                            lineSamples[iLine_was].Order = iLine_was;
                        }
                        // The dragged or clicked sample becomes the selected line, so a plain
                        // click on a sample selects it.
                        iLine = iLine_willbe;
                        this.Invalidate();
                    }
                    else if( goWasCaught is ResizableRectangle && fDist <= 3.0 &&
                             iComponent2 == ((ResizableRectangle) goWasCaught).NodesCount - 1 )
                    {
                        // Counts only as a click, with a release on the node whose index is
                        // NodesCount - 1.
                        Rectangle rc = ((ResizableRectangle) goWasCaught).Rectangle;
                        if( iID == rrStyles.ID )
                        {
                            // The styles panel is cut into 6 vertical strips: strips 0 to 4 give
                            // the DashStyle with the same number, and strip 5 gives markers only.
                            int iStyle = Auxi_Geometry.StripOfPointInRectangle(
                                rc, 6, LineDir.Ver, e.Location );

                            if( iStyle < 5 )    // Number of existing, 5
                            {
                                lineSamples[iLine].MarkedLine.DashStyle = (DashStyle) iStyle;
                                // Picking a dash style for a markers-only line turns it into line
                                // plus markers.
                                if( lineSamples[iLine].MarkedLine.Type ==
                                    MarkedLineType.Markers )
                                {
                                    lineSamples[iLine].MarkedLine.Type =
                                        MarkedLineType.LinePlusMarkers;
                                }
                            }
                            else
                            {
                                lineSamples[iLine].MarkedLine.Type = MarkedLineType.Markers;
                            }
                        }
                        else if( iID == rrMarkers.ID )
                        {
                            int iMarkerCount = Enum.GetNames( typeof( MarkerType ) ).Length;
                            
                            int iStrip, iPerStrip;
                            // The marker panel is split into 2 rows of 9 cells, the same grid
                            // Draw_Markers paints.
                            Auxi_Geometry.CellOfPointInRectangle( rc,
                                2, 9,
                                e.Location, out iStrip, out iPerStrip );

                            // Example: row 1, cell 3 gives 1 * 9 + 3 = 12.
                            int iPos = iStrip * 9 + iPerStrip;

                            // A cell past the last marker type removes the markers and leaves a
                            // pure line; picking a marker for a pure line adds the markers.
                            if( iPos < iMarkerCount )
                            {
                                if( lineSamples[iLine].MarkedLine.Type ==
                                    MarkedLineType.PureLine )
                                {
                                    lineSamples[iLine].MarkedLine.Type =
                                        MarkedLineType.LinePlusMarkers;
                                }
                                lineSamples[iLine].MarkedLine.MarkerType = (MarkerType) iPos;

                            }
                            else
                            {
                                lineSamples[iLine].MarkedLine.Type = MarkedLineType.PureLine;
                            }
                        }
                    }
                    this.Invalidate();
                }
                else if( e.Button == MouseButtons.Right && fDist <= 3.0 )
                {
                    if( goWasCaught is MarkedLine_VerSample )
                    {
                        // Searches the samples from the end for the released ID; if none matches,
                        // iTouchedSample ends at -1 and no menu is set.
                        this.iTouchedSample = lineSamples.Count - 1;
                        while( iTouchedSample >= 0 )
                        {
                            if( iID == lineSamples[iTouchedSample].ID )
                            {
                                this.ContextMenuStrip = menuOnLines;
                                break;
                            }
                            iTouchedSample--;
                        }
                    }
                }
            }
            else
            {
                // A right click on empty space offers the restore-view and font menu.
                if( e.Button == MouseButtons.Right && fDist <= 3.0 )
                {
                    this.ContextMenuStrip = menuOnEmpty;
                }
            }
        }

        private void OnMouseMove(
            object                      sender,
            MouseEventArgs              e
        )
        {
            // Move returns true only while an object is caught; the branches below then move the
            // controls bound to that object.
            if( mover.Move( e.Location ) )
            {
                GraphicalObject go = mover.CaughtSource;
                long iID = go.ID;
                // Groups and solitary controls move their contents through their own delegates;
                // Update repaints right away.
                if( go is ArbitraryGroup || go is SolitaryControl )
                {
                    // Delegates "Synchomove_..." do all the work
                    this.Update();
                }
                else if( go is ResizableRectangle )
                {
                    // When the samples area moves or is resized, the samples take its new
                    // rectangle and the triangle strip is placed one pixel above it, keeping its
                    // own width and height.
                    if( iID == rrLineSamples.ID )
                    {
                        foreach( MarkedLine_VerSample mlvs in lineSamples )
                        {
                            mlvs.Area = rrLineSamples.Rectangle;
                        }
                        rcTriangle.Location = new Point( rrLineSamples.Left,
                            rrLineSamples.Top - (rcTriangle.Height + 1) );
                    }
                    else if( iID == rrStyles.ID )
                    {
                        // Both controls are placed at the same offsets from the panel's top-left
                        // as at mouse down.
                        btnPenClr.Location = new Point( rrStyles.Left + sizeToButton.Width,
                            rrStyles.Top + sizeToButton.Height );
                        numericLineWidth.Location = new Point( rrStyles.Left + sizeToNumeric.Width,
                            rrStyles.Top + sizeToNumeric.Height );
                    }
                    else if( iID == rrMarkers.ID )
                    {
                        btnMarkerClr.Location = new Point( rrMarkers.Left + sizeToButton.Width,
                            rrMarkers.Top + sizeToButton.Height );
                        numericMarkerSize.Location = new Point( rrMarkers.Left + sizeToNumeric.Width,
                            rrMarkers.Top + sizeToNumeric.Height );
                    }
                }
                // Both groups recompute their frames, since moving any element can change them.
                groupLines.Update();
                groupClrMap.Update();
                this.Invalidate();
            }
        }

        private void OnContextMenuChanged(
            object                          sender,
            EventArgs                       e
        )
        {
            // Null is set on every mouse down, so only a menu assigned in OnMouseUp is shown, at
            // the release point.
            if( this.ContextMenuStrip != null )
            {
                this.ContextMenuStrip.Show( this.PointToScreen( ptMouse_Up ) );
            }

        }

        private void Click_miRestoreFormDefaultView(
            object                          sender,
            EventArgs                       e
        )
        {
            // DefaultView makes new panels and groups, so the samples need the new area and the
            // mover the new objects.
            DefaultView();

            CreateLineSamples();
            RenewMover();
            this.Invalidate();
        }

        private void Click_miFont(
            object                     sender,
            EventArgs                  e
        )
        {
            // A new font also resizes the text boxes and the measured labels, so the color map
            // group is created again.
            FontDialog fd = new FontDialog();
            fd.Font = fntSelected;
            if( fd.ShowDialog() == DialogResult.OK )
            {
                fntSelected = fd.Font;
                numericLineWidth.Font = fntSelected;
                numericMarkerSize.Font = fntSelected;

                // The title font is changed on a copy of the parameters and then assigned back to
                // the group.
                GroupVisibleParameters gvp = groupLines.GroupVisibleParameters;
                gvp.TitleFont = fntSelected;
                groupLines.GroupVisibleParameters = gvp;
                groupLines.Update();
                textMaxValue.Font = fntSelected;
                textMinValue.Font = fntSelected;

                textMaxValue.Update();
                textMinValue.Update();
                CreateClrMapGroup();

                scOK.Font = fntSelected;

                // Samples follow rrLineSamples, and the mover must hold the new color map group.
                RelocateLineSamples();
                RenewMover();
                this.Invalidate();
            }
        }

        #endregion Handlers: Mouse

        #region Registry I/O

        private void SaveInfoToRegistry()
        {
            // The key path is built in the same way as in RestoreFromRegistry, so both use the
            // same registry key.
            string keyName = Auxi_DLL_Internal.PathDefinedByExecutable();
            keyName += strAddRegKey;
            RegistryKey rkToSave = null;
            try
            {
                rkToSave = Registry.CurrentUser.CreateSubKey( keyName );
                if( rkToSave != null )
                {
                    // Field order must match RestoreFromRegistry: version, font name, size and
                    // style, client width and height, then rcClrMap and rcTriangle as left, top,
                    // width and height.
                    rkToSave.SetValue( nameSizes,
                         new string []{
                             version.ToString(),
                             fntSelected.Name,
                             fntSelected.SizeInPoints.ToString(),
                             ((int) fntSelected.Style).ToString(),
                             ClientSize.Width.ToString(),
                             ClientSize.Height.ToString(),
                             rcClrMap.Left.ToString(),
                             rcClrMap.Top.ToString(),
                             rcClrMap.Width.ToString(),
                             rcClrMap.Height.ToString(),
                             rcTriangle.Left.ToString(),
                             rcTriangle.Top.ToString(),
                             rcTriangle.Width.ToString(),
                             rcTriangle.Height.ToString(),
                         }, RegistryValueKind.MultiString
                    );

                    // The color map group is not stored; its layout is rebuilt from rcClrMap on
                    // restore. Any registry error is swallowed, and nothing is saved.
                    scLineClr.IntoRegistry( rkToSave, "LineClr" );
                    scLineWidth.IntoRegistry( rkToSave, "LineWidth" );
                    scMarkerClr.IntoRegistry( rkToSave, "MarkerClr" );
                    scMarkerSize.IntoRegistry( rkToSave, "MarkerSize" );
                    rrLineSamples.IntoRegistry( rkToSave, "RR_Lines" );
                    groupLines.IntoRegistry( rkToSave, "Group_Lines" );
                    rrStyles.IntoRegistry( rkToSave, "RR_Styles" );
                    rrMarkers.IntoRegistry( rkToSave, "RR_Markers" );
                    scOK.IntoRegistry( rkToSave, "OK" );
                }
            }
            catch
            {
            }
            finally
            {
                if( rkToSave != null )
                {
                    rkToSave.Close();
                }
            }
        }

        private void RestoreFromRegistry()
        {
            string keyName = Auxi_DLL_Internal.PathDefinedByExecutable();
            keyName += strAddRegKey;
            RegistryKey rkForRestore = null;
            try
            {
                // A missing key leaves bRestore false, so the default layout is used.
                rkForRestore = Registry.CurrentUser.OpenSubKey( keyName );
                if( rkForRestore != null )
                {
                    string[] a_strsInfo = (string[]) rkForRestore.GetValue( nameSizes );
                    // The value must hold exactly 14 fields and the current version number;
                    // otherwise it is ignored.
                    if( a_strsInfo != null && a_strsInfo.Length == 14 &&
                        Convert.ToInt32( a_strsInfo[0] ) == version )
                    {
                        // Reads the font from fields 1 to 3 and the client size from fields 4 and
                        // 5.
                        fntSelected = Auxi_Convert.ToFont( a_strsInfo, 1 );
                        this.ClientSize = Auxi_Convert.ToSize( a_strsInfo, 4 );

                        scLineClr = SolitaryControl.FromRegistry( rkForRestore, "LineClr",
                            btnPenClr );
                        scLineWidth = SolitaryControl.FromRegistry( rkForRestore, "LineWidth",
                            numericLineWidth );
                        scMarkerClr = SolitaryControl.FromRegistry( rkForRestore, "MarkerClr",
                            btnMarkerClr );
                        scMarkerSize = SolitaryControl.FromRegistry( rkForRestore, "MarkerSize",
                            numericMarkerSize );

                        // Any element that cannot be read aborts the restore; the fields assigned
                        // so far are replaced by DefaultView.
                        if( scLineClr == null || scLineWidth == null ||
                            scMarkerClr == null || scMarkerSize == null    )
                        {
                            return;
                        }

                        // Fields 10 to 13 give the triangle strip and fields 6 to 9 the color map,
                        // which CreateClrMapGroup needs before it runs.
                        rcTriangle = Auxi_Convert.ToRectangle( a_strsInfo, 10 );
                        rcClrMap = Auxi_Convert.ToRectangle( a_strsInfo, 6 );

                        textMaxValue.Font = fntSelected;
                        textMinValue.Font = fntSelected;
                        CreateClrMapGroup();
                        if( groupClrMap == null )
                        {
                            return;
                        }

                        // The panels get only their draw delegates here, as in DefaultView, where
                        // the size limits apply only to rrLineSamples.
                        rrLineSamples = ResizableRectangle.FromRegistry( rkForRestore, "RR_Lines",
                            new Delegate_Draw( Draw_Lines ), null );
                        if( rrLineSamples == null )
                        {
                            return;
                        }

                        rrStyles = ResizableRectangle.FromRegistry( rkForRestore, "RR_Styles",
                            new Delegate_Draw( Draw_Styles ), null );
                        if( rrStyles != null )
                        {
                            rrStyles.AreaCursor = Cursors.Hand;
                        }
                        else
                        {
                            return;
                        }

                        rrMarkers = ResizableRectangle.FromRegistry( rkForRestore, "RR_Markers",
                            new Delegate_Draw( Draw_Markers ), null );
                        if( rrMarkers != null )
                        {
                            rrMarkers.AreaCursor = Cursors.Hand;
                        }
                        else
                        {
                            return;
                        }

                        // The lines group is restored after all its elements, since its bounds
                        // delegate reads them.
                        groupLines = ArbitraryGroup.FromRegistry( this, rkForRestore, "Group_Lines",
                            new Delegate_Bounds( ElemsArea_groupLines ),
                            new Delegate_Draw( DrawElems_groupLines ),
                            new Delegate_Move( SynchroMove_groupLines ),
                            new Delegate_IntoMover( IntoMover_groupLines ) );
                        if( groupLines == null )
                        {
                            return;
                        }
                        groupLines.Update();

                        scOK = SolitaryControl.FromRegistry( rkForRestore, "OK", buttonOK );
                        if( scOK == null )
                        {
                            return;
                        }

                        numericLineWidth.Font = fntSelected;
                        numericMarkerSize.Font = fntSelected;
                        textMaxValue.Font = fntSelected;
                        textMinValue.Font = fntSelected;

                        // Reached only when every element was read; OnLoad then skips DefaultView.
                        bRestore = true;
                    }

                    rkForRestore.Close();
                }
            }
            catch
            {
            }
            finally
            {
                if( rkForRestore != null )
                {
                    rkForRestore.Close();
                }
            }
        }

        #endregion Registry I/O
    }
}
