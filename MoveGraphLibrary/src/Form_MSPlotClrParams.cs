/*
 * Lets the user edit the lines and color map of an MSPlot in a dialog, and writes the results back
 * to the plot on request. The constructor builds one LineSample per plot line, spaces them evenly
 * across panelLines, and registers them with a Mover so they can be dragged into a new order.
 * iLine picks the sample that the pen, dash style, marker and width controls edit. Releasing a
 * drag reorders lineSamples and lays the samples out again, and a right click picks the sample
 * that the context menu duplicates or deletes. The plot changes only when the caller runs
 * SaveColorParams.
 */
#region Using directives

using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;


#endregion

namespace MoveGraphLibrary
{
	public class Form_MSPlotClrParams: Form
	{
		/// <summary>
		/// Designer container that holds the tool tip and the context menu; Dispose releases it.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", Justification="The control altready has 'Dispose'")]
		private System.ComponentModel.IContainer components;
		private GroupBox groupLines;
		/// <summary>
		/// Hosts the draggable line samples; the left-to-right order of the samples becomes the
		/// plot's line order.
		/// </summary>
		private PanelWithoutFlickering panelLines;
		private Button btnPenClr;
		/// <summary>
		/// Shares its left edge and width with panelLines, so the pointer's x can be taken straight
		/// from a sample's center.
		/// </summary>
		private PanelWithoutFlickering panelCurLinePointer;
		/// <summary>
		/// Split into six cells: five dash styles and a final cell meaning "no line".
		/// </summary>
		private PanelWithoutFlickering panelStyle;
		private Button buttonOK;
		private ToolTip toolTip1;
		/// <summary>
		/// A 2 x 9 grid of marker shapes; a cell past the last marker type means "no markers".
		/// </summary>
		private PanelWithoutFlickering panelMarkerForms;
		private Button btnMarkerClr;
		/// <summary>
		/// Limited to 3..12, so the constructor and InvalidateLinesPart must only feed it values in
		/// that range.
		/// </summary>
		private NumericUpDown numericMarkerHalfSize;
		private GroupBox groupColorMap;
		private Button btnMinClr;
		private PanelWithoutFlickering panelColorMap;
		private Label label2;
		private Label label1;
		private TextBox textMaxValue;
		private TextBox textMinValue;
		private Button btnMaxClr;
		/// <summary>
		/// Limited to 1..6; assigning a width outside this range to Value throws.
		/// </summary>
		private NumericUpDown numericLineWidth;
		private System.Windows.Forms.ContextMenuStrip contextMenuOnLines;
		private System.Windows.Forms.ToolStripMenuItem miDuplicateSample;
		private System.Windows.Forms.ToolStripMenuItem miDeleteSample;
		private Button buttonLogo;

		// The data is located in MSPlot
		private MSPlot plot;
		// The current line's index
		private int iLine;
		// Touched line sample's index
		private int iTouchedLineSample;
		// These values are located in the text boxes
		// Variables are necessary for parsing
		private double fMin;
		/// <summary>
		/// Fills the text boxes only; SaveColorParams parses the text boxes again and does not read
		/// these fields.
		/// </summary>
		private double fMax;
		// Colors for the color map
		private Color clrMin;
		/// <summary>
		/// Edited by the color buttons and read by Paint_panelColorMap and SaveColorParams.
		/// </summary>
		private Color clrMax;
		// Painting is allowed after the initialization
		private bool bAfterInit;

		/// <summary>
		/// Disposes the designer container when disposing is true, then lets the base form release
		/// the controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		// Designer's code
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification="Generated code.")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification="Generated code.")]
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.groupLines = new System.Windows.Forms.GroupBox();
			this.numericLineWidth = new System.Windows.Forms.NumericUpDown();
			this.numericMarkerHalfSize = new System.Windows.Forms.NumericUpDown();
			this.panelMarkerForms = new PanelWithoutFlickering();
			this.btnMarkerClr = new System.Windows.Forms.Button();
			this.panelStyle = new PanelWithoutFlickering();
			this.btnPenClr = new System.Windows.Forms.Button();
			this.panelCurLinePointer = new PanelWithoutFlickering();
			this.panelLines = new PanelWithoutFlickering();
			this.contextMenuOnLines = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.miDuplicateSample = new System.Windows.Forms.ToolStripMenuItem();
			this.miDeleteSample = new System.Windows.Forms.ToolStripMenuItem();
			this.buttonOK = new System.Windows.Forms.Button();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.groupColorMap = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.textMaxValue = new System.Windows.Forms.TextBox();
			this.textMinValue = new System.Windows.Forms.TextBox();
			this.btnMaxClr = new System.Windows.Forms.Button();
			this.btnMinClr = new System.Windows.Forms.Button();
			this.panelColorMap = new PanelWithoutFlickering();
			this.buttonLogo = new System.Windows.Forms.Button();
			this.groupLines.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericLineWidth)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericMarkerHalfSize)).BeginInit();
			this.contextMenuOnLines.SuspendLayout();
			this.groupColorMap.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupLines
			// 
			this.groupLines.Controls.Add(this.numericLineWidth);
			this.groupLines.Controls.Add(this.numericMarkerHalfSize);
			this.groupLines.Controls.Add(this.panelMarkerForms);
			this.groupLines.Controls.Add(this.btnMarkerClr);
			this.groupLines.Controls.Add(this.panelStyle);
			this.groupLines.Controls.Add(this.btnPenClr);
			this.groupLines.Controls.Add(this.panelCurLinePointer);
			this.groupLines.Controls.Add(this.panelLines);
			this.groupLines.Location = new System.Drawing.Point(12, 12);
			this.groupLines.Name = "groupLines";
			this.groupLines.Size = new System.Drawing.Size(371, 218);
			this.groupLines.TabIndex = 0;
			this.groupLines.TabStop = false;
			this.groupLines.Text = " Pens and markers ";
			// 
			// numericLineWidth
			// 
			this.numericLineWidth.Location = new System.Drawing.Point(40, 120);
			this.numericLineWidth.Maximum = new decimal(new int[] {
            6,
            0,
            0,
            0});
			this.numericLineWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.numericLineWidth.Name = "numericLineWidth";
			this.numericLineWidth.Size = new System.Drawing.Size(46, 22);
			this.numericLineWidth.TabIndex = 8;
			this.numericLineWidth.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
			this.numericLineWidth.ValueChanged += new System.EventHandler(this.ValueChanged_numericLineWidth);
			// 
			// numericMarkerHalfSize
			// 
			this.numericMarkerHalfSize.Location = new System.Drawing.Point(148, 120);
			this.numericMarkerHalfSize.Maximum = new decimal(new int[] {
            12,
            0,
            0,
            0});
			this.numericMarkerHalfSize.Minimum = new decimal(new int[] {
            3,
            0,
            0,
            0});
			this.numericMarkerHalfSize.Name = "numericMarkerHalfSize";
			this.numericMarkerHalfSize.Size = new System.Drawing.Size(46, 22);
			this.numericMarkerHalfSize.TabIndex = 7;
			this.toolTip1.SetToolTip(this.numericMarkerHalfSize, "Half(!) of the marker's size");
			this.numericMarkerHalfSize.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
			this.numericMarkerHalfSize.ValueChanged += new System.EventHandler(this.ValueChanged_numericMarkerHalfSize);
			// 
			// panelMarkerForms
			// 
			this.panelMarkerForms.Cursor = System.Windows.Forms.Cursors.Hand;
			this.panelMarkerForms.Location = new System.Drawing.Point(114, 150);
			this.panelMarkerForms.Name = "panelMarkerForms";
			this.panelMarkerForms.Size = new System.Drawing.Size(251, 62);
			this.panelMarkerForms.TabIndex = 6;
			this.panelMarkerForms.Paint += new System.Windows.Forms.PaintEventHandler(this.Paint_panelMarkerForms);
			this.panelMarkerForms.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_panelMarkerForm);
			// 
			// btnMarkerClr
			// 
			this.btnMarkerClr.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
			this.btnMarkerClr.Location = new System.Drawing.Point(114, 116);
			this.btnMarkerClr.Name = "btnMarkerClr";
			this.btnMarkerClr.Size = new System.Drawing.Size(28, 28);
			this.btnMarkerClr.TabIndex = 5;
			this.btnMarkerClr.UseVisualStyleBackColor = true;
			this.btnMarkerClr.Click += new System.EventHandler(this.Click_btnMarkerClr);
			// 
			// panelStyle
			// 
			this.panelStyle.Cursor = System.Windows.Forms.Cursors.Hand;
			this.panelStyle.Location = new System.Drawing.Point(6, 150);
			this.panelStyle.Name = "panelStyle";
			this.panelStyle.Size = new System.Drawing.Size(96, 62);
			this.panelStyle.TabIndex = 3;
			this.panelStyle.Paint += new System.Windows.Forms.PaintEventHandler(this.Paint_panelStyle);
			this.panelStyle.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_panelStyle);
			// 
			// btnPenClr
			// 
			this.btnPenClr.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
			this.btnPenClr.Location = new System.Drawing.Point(6, 116);
			this.btnPenClr.Name = "btnPenClr";
			this.btnPenClr.Size = new System.Drawing.Size(28, 28);
			this.btnPenClr.TabIndex = 2;
			this.btnPenClr.UseVisualStyleBackColor = true;
			this.btnPenClr.Click += new System.EventHandler(this.Click_btnPenClr);
			// 
			// panelCurLinePointer
			// 
			this.panelCurLinePointer.Location = new System.Drawing.Point(6, 21);
			this.panelCurLinePointer.Name = "panelCurLinePointer";
			this.panelCurLinePointer.Size = new System.Drawing.Size(359, 11);
			this.panelCurLinePointer.TabIndex = 1;
			this.panelCurLinePointer.Paint += new System.Windows.Forms.PaintEventHandler(this.Paint_panelCurLinePointer);
			// 
			// panelLines
			// 
			this.panelLines.ContextMenuStrip = this.contextMenuOnLines;
			this.panelLines.Location = new System.Drawing.Point(6, 33);
			this.panelLines.Name = "panelLines";
			this.panelLines.Size = new System.Drawing.Size(359, 71);
			this.panelLines.TabIndex = 0;
			this.panelLines.Paint += new System.Windows.Forms.PaintEventHandler(this.Paint_panelLines);
			this.panelLines.MouseMove += new System.Windows.Forms.MouseEventHandler(this.MouseMove_panelLines);
			this.panelLines.MouseDown += new System.Windows.Forms.MouseEventHandler(this.MouseDown_panelLines);
			this.panelLines.MouseUp += new System.Windows.Forms.MouseEventHandler(this.MouseUp_panelLines);
			// 
			// contextMenuOnLines
			// 
			this.contextMenuOnLines.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miDuplicateSample,
            this.miDeleteSample});
			this.contextMenuOnLines.Name = "contextMenuOnLines";
			this.contextMenuOnLines.Size = new System.Drawing.Size(201, 48);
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
			// buttonOK
			// 
			this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.buttonOK.Location = new System.Drawing.Point(147, 349);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.Size = new System.Drawing.Size(100, 28);
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			this.buttonOK.UseVisualStyleBackColor = true;
			// 
			// groupColorMap
			// 
			this.groupColorMap.Controls.Add(this.label2);
			this.groupColorMap.Controls.Add(this.label1);
			this.groupColorMap.Controls.Add(this.textMaxValue);
			this.groupColorMap.Controls.Add(this.textMinValue);
			this.groupColorMap.Controls.Add(this.btnMaxClr);
			this.groupColorMap.Controls.Add(this.btnMinClr);
			this.groupColorMap.Controls.Add(this.panelColorMap);
			this.groupColorMap.Location = new System.Drawing.Point(12, 236);
			this.groupColorMap.Name = "groupColorMap";
			this.groupColorMap.Size = new System.Drawing.Size(371, 104);
			this.groupColorMap.TabIndex = 2;
			this.groupColorMap.TabStop = false;
			this.groupColorMap.Text = " Color map ";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(15, 31);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(33, 17);
			this.label2.TabIndex = 6;
			this.label2.Text = "Max";
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(15, 76);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(30, 17);
			this.label1.TabIndex = 5;
			this.label1.Text = "Min";
			// 
			// textMaxValue
			// 
			this.textMaxValue.Location = new System.Drawing.Point(54, 28);
			this.textMaxValue.Name = "textMaxValue";
			this.textMaxValue.Size = new System.Drawing.Size(80, 22);
			this.textMaxValue.TabIndex = 4;
			// 
			// textMinValue
			// 
			this.textMinValue.Location = new System.Drawing.Point(54, 73);
			this.textMinValue.Name = "textMinValue";
			this.textMinValue.Size = new System.Drawing.Size(80, 22);
			this.textMinValue.TabIndex = 3;
			// 
			// btnMaxClr
			// 
			this.btnMaxClr.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
			this.btnMaxClr.Location = new System.Drawing.Point(140, 25);
			this.btnMaxClr.Name = "btnMaxClr";
			this.btnMaxClr.Size = new System.Drawing.Size(28, 28);
			this.btnMaxClr.TabIndex = 2;
			this.btnMaxClr.UseVisualStyleBackColor = true;
			this.btnMaxClr.Click += new System.EventHandler(this.Click_btnMaxClr);
			// 
			// btnMinClr
			// 
			this.btnMinClr.Image = global::MoveGraphLibrary.Properties.Resources.palette_;
			this.btnMinClr.Location = new System.Drawing.Point(140, 70);
			this.btnMinClr.Name = "btnMinClr";
			this.btnMinClr.Size = new System.Drawing.Size(28, 28);
			this.btnMinClr.TabIndex = 1;
			this.btnMinClr.UseVisualStyleBackColor = true;
			this.btnMinClr.Click += new System.EventHandler(this.Click_btnMinClr);
			// 
			// panelColorMap
			// 
			this.panelColorMap.Location = new System.Drawing.Point(185, 21);
			this.panelColorMap.Name = "panelColorMap";
			this.panelColorMap.Size = new System.Drawing.Size(86, 77);
			this.panelColorMap.TabIndex = 0;
			this.panelColorMap.Paint += new System.Windows.Forms.PaintEventHandler(this.Paint_panelColorMap);
			// 
			// buttonLogo
			// 
			this.buttonLogo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.buttonLogo.Image = global::MoveGraphLibrary.Properties.Resources.Logo;
			this.buttonLogo.Location = new System.Drawing.Point(0, 367);
			this.buttonLogo.Name = "buttonLogo";
			this.buttonLogo.Size = new System.Drawing.Size(22, 22);
			this.buttonLogo.TabIndex = 75;
			this.buttonLogo.UseVisualStyleBackColor = true;
			this.buttonLogo.Click += new System.EventHandler(this.Click_logo);
			// 
			// Form_MSPlotClrParams
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(394, 389);
			this.Controls.Add(this.buttonLogo);
			this.Controls.Add(this.groupColorMap);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.groupLines);
			this.DoubleBuffered = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_MSPlotClrParams";
			this.Text = "Pens, markers, and color maps";
			this.groupLines.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.numericLineWidth)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericMarkerHalfSize)).EndInit();
			this.contextMenuOnLines.ResumeLayout(false);
			this.groupColorMap.ResumeLayout(false);
			this.groupColorMap.PerformLayout();
			this.ResumeLayout(false);

		}

		// During the color parameters form's work times
		// there are two sample's sets:
		// 1) Mover moverLines
		// 2) List<LineSample> lineSamples
		// Because of rearraning
		// the second list is necessary to edit visible data

		// A collection of line samples
		private Mover moverLines = new Mover();
		/// <summary>
		/// Indexed by iLine and iTouchedLineSample; its order is the order SaveColorParams gives
		/// the plot.
		/// </summary>
		private List<LineSample> lineSamples = new List<LineSample>();

		// Constructors
		public Form_MSPlotClrParams(MSPlot plotSrc, int iLn)
			: base()
		{
			// Must run before anything below, because the rest of the constructor touches the
			// controls it creates.
			InitializeComponent();

			// Settings
			plot = plotSrc;
			// Select the line that has been selected in MSPlot.lineCurPointer
			iLine = iLn;
			// With an opaque board, the samples are shown on the same background as the plot's
			// main area.
			if (plot.MainArea.Board == Board.Opaque)
			{
				panelLines.BackColor = plot.MainArea.BackColor;
			}
			
			// Lines
			CreateLineSamples();
			// iLn must be a valid line index, and the width must fit 1..6, or these assignments
			// fail.
			numericLineWidth.Value = Convert.ToDecimal(lineSamples[iLine].Width);
			numericMarkerHalfSize.Value = lineSamples[iLine].MarkerHalfSize;

			// Maps
			fMin = plot.ColorMapMinValue;
			fMax = plot.ColorMapMaxValue;
			clrMin = plot.ColorMapMinColor;
			clrMax = plot.ColorMapMaxColor;
			// "G5" keeps five significant digits, so 1234.567 shows as "1234.6".
			textMinValue.Text = fMin.ToString("G5");
			textMaxValue.Text = fMax.ToString("G5");

			// Labels that show exact values
			toolTip1.SetToolTip(this.btnPenClr, Auxi_Convert.ClrToStr(lineSamples[iLine].Color, ColorStr.IN_ROWS));
			toolTip1.SetToolTip(this.btnMarkerClr, Auxi_Convert.ClrToStr(lineSamples[iLine].MarkerColor, ColorStr.IN_ROWS));
			toolTip1.SetToolTip(this.btnMinClr, Auxi_Convert.ClrToStr(clrMin, ColorStr.IN_ROWS));
			toolTip1.SetToolTip(this.btnMaxClr, Auxi_Convert.ClrToStr(clrMax, ColorStr.IN_ROWS));

			// Set last so that the paint handlers, which index lineSamples[iLine], draw nothing
			// until the samples exist.
			bAfterInit = true;
		} // Form_MSPlotClrParams

		// Save color params and return them in MSPlot
		public void SaveColorParams()
		{
			// Delete all lines in MSPlot
			plot.Lines.Clear();
			// Add line by line
			for (int i = 0; i < lineSamples.Count; i++)
			{
				// Lines are added in the current sample order, so dragging samples reorders the
				// plot's lines.
				plot.AddLine(lineSamples[i].Line);
			}

			// Color map
			plot.ColorMapMinColor = clrMin;
			plot.ColorMapMaxColor = clrMax;
			// These min and max values can be filled incorrectly,
			// but even if they are not parsed, 
			// it is not a fatal error, the started state of plot will be kept
			double fVal;
			// When parsing fails the plot keeps its previous minimum, and the maximum is still
			// tried independently.
			if (Auxi_Convert.GetDouble(
				textMinValue.Text, 
				"Minimum value for ColorMap is not changed", 
				out fVal, 
				true))
			{
				plot.ColorMapMinValue = fVal;
			}
			// Same rule for the maximum: it is replaced only on a successful parse.
			if (Auxi_Convert.GetDouble(
				textMaxValue.Text, 
				"Maximum value for ColorMap is not changed", 
				out fVal, 
				true))
			{
				plot.ColorMapMaxValue = fVal;
			}
		} // SaveColorParams
		
		// Private methods

		// Creates samples located in panel filling the panel horizontal space
		private void CreateLineSamples()
		{
			// Both collections are rebuilt together so that Mover index i and lineSamples index i
			// refer to the same sample.
			moverLines.Clear();
			lineSamples.Clear();
			// A panel is filled with samples by initializing 
			// the samples location
			int iLines = plot.Lines.Count;
			// The plot must hold at least one line, or this divides by zero. With width 359 and 3
			// lines, w = 119 and the centres are at x = 59, 178 and 297.
			int w = panelLines.Width / iLines;
			// Every sample is centered vertically in the panel.
			int cy = panelLines.Height / 2;
			for (int i = 0; i < iLines; i++)
			{
				lineSamples.Add
					(new LineSample
						(new System.Drawing.Point(w / 2 + i * w, cy), 5, cy, plot.LineCopy(i), LineDir.Ver) ); 
				moverLines.Add(lineSamples[i]);
			}
		} // CreateLineSamples

		// Reformats lines samples for panelLines
		private void RelocateLineSamples()
		{
			// Uses the same spacing as CreateLineSamples, but for the current count, which may
			// have changed through duplicate or delete.
			int iLines = lineSamples.Count;
			int w = panelLines.Width / iLines;
			int cy = panelLines.Height / 2;

			// Relocate and recreate lines samples in their new order
			for (int i = 0; i < iLines; i++)
			{
				// Snaps every sample, including one left off-grid by a drag, back to the slot for
				// its index.
				lineSamples[i].Center = new System.Drawing.Point(w / 2 + i * w, cy);
			}
			// Rebuilds the Mover in list order so that WasCaughtObject keeps matching lineSamples
			// indices.
			moverLines.Clear();
			for (int i = 0; i < lineSamples.Count; i++)
			{
				moverLines.Add(lineSamples[i]);
			}
		} // RelocateLineSamples

		// Designer's and custom code

		private void MouseDown_panelLines(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Mouse down

			System.Windows.Forms.Panel pnl = (System.Windows.Forms.Panel) sender;
			// Only a left press that lands on a sample starts a drag.
			if ((e.Button == System.Windows.Forms.MouseButtons.Left) && moverLines.Catch(e.Location))
			{
				// Mouse capturing
				// Limiting moving dot bounds
				System.Drawing.Rectangle rectClip = pnl.ClientRectangle;
				// Clipping the cursor to the panel, inset by 4 px on each side, keeps the dragged
				// sample inside the panel.
				rectClip.Inflate(-4, 0);
				System.Windows.Forms.Cursor.Clip = pnl.RectangleToScreen(rectClip);
			}
		} // MouseDown_panelLines
		private void MouseUp_panelLines(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// If mouse is captured release it
			System.Windows.Forms.Cursor.Clip = System.Drawing.Rectangle.Empty;

			// A drag was in progress; otherwise the right-button branch below handles the context
			// menu.
			if (moverLines.Caught)
			{
				moverLines.Release();
				// Change lineSamples order
				int iMovObj = moverLines.WasCaughtObject;
				int iNewPos = 0;
				for (; iNewPos < iMovObj; iNewPos++)
				{
					// Moving left: the first earlier sample whose center is at or right of the
					// dropped x gives the slot. Sample 2 dropped at x=100 stops at index 1 (100 <=
					// 178), giving A, C, B.
					if (lineSamples[iMovObj].Center.X <= lineSamples[iNewPos].Center.X)
						break;
				}
				// No earlier sample lies to the right, so the drop either stayed in place or moved
				// right.
				if (iNewPos == iMovObj)
				{
					// Dot stayed at the same position or
					// Dot must be moved right side
					for (iNewPos = lineSamples.Count - 1; iNewPos > iMovObj; iNewPos--)
					{
						if (lineSamples[iMovObj].Center.X > lineSamples[iNewPos].Center.X)
							break;
					}
				}
				// RemoveAt followed by Insert at iNewPos puts the sample between its new
				// neighbours.
				if (iMovObj != iNewPos)
				{
					LineSample smp;
					smp = lineSamples[iMovObj];
					lineSamples.RemoveAt(iMovObj);
					lineSamples.Insert(iNewPos, smp);
				}
				// The dragged sample becomes the one the other controls edit.
				iLine = iNewPos;

				// Relocation must come before invalidation, so the pointer triangle is drawn at
				// the snapped center.
				RelocateLineSamples();
				InvalidateLinesPart();

			}
			else if (e.Button == System.Windows.Forms.MouseButtons.Right)
			{
				// Ask to delete or duplicate a sample
				int cx = ((System.Windows.Forms.Panel) sender).Width;
				int iSamples = lineSamples.Count;
				int w = cx / iSamples;
				// Maps x to a slot. Example: width 359 and 3 samples give w=119; x=358 gives 3,
				// which is clamped to 2.
				iTouchedLineSample = Math.Min(e.Location.X / w, iSamples - 1);
				// Delete might be enabled
				contextMenuOnLines.Items["miDeleteSample"].Enabled =
					(lineSamples.Count > MSPlot.MinLines);
			}
		} // MouseUp_panelLines
		private void MouseMove_panelLines(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Repaints only when the Mover reports that a caught sample moved.
			if (moverLines.Move(e.Location))
			{
				panelLines.Invalidate();
			}
		} // MouseMove_panelLines

		// Ask to duplicate a sample under the cursor
		private void Click_miDuplicateSample(object sender, System.EventArgs e)
		{
			// The new line takes the touched sample's color, width, dash style, type and Marker.
			Pen pen = new Pen
				(lineSamples[iTouchedLineSample].Color, lineSamples[iTouchedLineSample].Width);
			pen.DashStyle = lineSamples[iTouchedLineSample].DashStyle;

			// The starting point does not matter, because RelocateLineSamples moves the new last
			// sample into the final slot.
			lineSamples.Add(new LineSample
				(new Point(panelLines.Right, panelLines.Bottom),
			    5, panelLines.Height / 2,
			    new MarkedLine(lineSamples[iTouchedLineSample].Line.Type, pen, lineSamples[iTouchedLineSample].Marker), LineDir.Ver));

			RelocateLineSamples();
			// The duplicate, now last in the list, becomes the current line.
			iLine = lineSamples.Count - 1;
			// Reset appearance of buttons
			InvalidateLinesPart();
			// Reset tooltips
			toolTip1.SetToolTip(this.btnPenClr, Auxi_Convert.ClrToStr(lineSamples[iLine].Color, ColorStr.IN_ROWS));
			toolTip1.SetToolTip(this.btnMarkerClr, Auxi_Convert.ClrToStr(lineSamples[iLine].MarkerColor, ColorStr.IN_ROWS));
		} // Click_miDuplicateSample

		// Ask to delete a sample under the cursor
		private void Click_miDeleteSample(object sender, System.EventArgs e)
		{
			// The count is checked again because the menu item's enabled state was set at the last
			// right click.
			if (iTouchedLineSample >= 0 && lineSamples.Count > MSPlot.MinLines)
			{
				lineSamples.RemoveAt(iTouchedLineSample);
				RelocateLineSamples();
				// Keeps iLine in range. Example: 3 samples with iLine=2; after a delete the count
				// is 2 and iLine becomes 1.
				iLine = Math.Min(iLine, lineSamples.Count - 1);

				// Update the view
				InvalidateLinesPart();
			}
		} // Click_miDeleteSample

		private void Click_btnPenClr(object sender, System.EventArgs e)
		{
			System.Windows.Forms.ColorDialog cdlg = new System.Windows.Forms.ColorDialog();
			// The dialog opens on the current line's pen color.
			cdlg.Color = lineSamples[iLine].Pen.Color;
			if (cdlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				lineSamples[iLine].Color = cdlg.Color;
				panelLines.Invalidate();
				// Tooltips
				toolTip1.SetToolTip(this.btnPenClr, Auxi_Convert.ClrToStr(lineSamples[iLine].Color, ColorStr.IN_ROWS));
			}
		} // Click_btnPenClr
		private void ValueChanged_numericLineWidth(object sender, System.EventArgs e)
		{
			// Applies the new width to the current sample and repaints both the samples and the
			// marker grid.
			lineSamples[iLine].Width = Convert.ToSingle((sender as System.Windows.Forms.NumericUpDown).Value);
			panelLines.Invalidate();
			panelMarkerForms.Invalidate();
		} // ValueChanged_numericLineWidth

		private void MouseDown_panelStyle(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			System.Windows.Forms.Panel pnl = (System.Windows.Forms.Panel) sender;
			// Six equal cells. Example: width 96 gives w=16; x=50 gives idx 3, the fourth
			// DashStyle value, and x=90 gives idx 5, marker-only.
			int cx = pnl.Width;
			int cDashes = 6;
			int w = cx / cDashes;
			int idx = e.Location.X / w;
			if (idx < 5)
			{
				// Cells 0..4 are cast straight to System.Drawing.Drawing2D.DashStyle values Solid
				// through DashDotDot.
				lineSamples[iLine].DashStyle = (System.Drawing.Drawing2D.DashStyle) idx;
				// Picking a dash style for a marker-only line turns the pen back on, keeping the
				// markers.
				if (lineSamples[iLine].Type == MarkedLineType.Markers)
				{
					// The line should not be empty
					lineSamples[iLine].Type = MarkedLineType.LinePlusMarkers;
				}
			}
			else
			{
				// Enable a line without pen
				lineSamples[iLine].Type = MarkedLineType.Markers;
			}
			InvalidateLinesPart();
		} // MouseDown_panelStyle

		private void Click_btnMarkerClr(object sender, System.EventArgs e)
		{
			System.Windows.Forms.ColorDialog cdlg = new System.Windows.Forms.ColorDialog();
			cdlg.Color = lineSamples[iLine].MarkerColor;
			if (cdlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				lineSamples[iLine].MarkerColor = cdlg.Color;
				// Update view
				panelLines.Invalidate();
				// Tooltips
				toolTip1.SetToolTip(this.btnMarkerClr, Auxi_Convert.ClrToStr(lineSamples[iLine].MarkerColor, ColorStr.IN_ROWS));
			}
		} // Click_btnMarkerClr

		private void ValueChanged_numericMarkerHalfSize(object sender, System.EventArgs e)
		{
			System.Windows.Forms.NumericUpDown nud = (sender as System.Windows.Forms.NumericUpDown);
			// Rounds the value to an integer and writes it back, so the event raised by the write
			// sees an integer and the sample always gets a whole half-size.
			int iVal = Convert.ToInt32(nud.Value);
			// Prevents from parsing problems
			nud.Value = iVal;
			lineSamples[iLine].MarkerHalfSize = iVal;
			panelLines.Invalidate();
		} // ValueChanged_numericMarkerHalfSize

		private void MouseDown_panelMarkerForm(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			System.Windows.Forms.Panel pnl = (System.Windows.Forms.Panel) sender;
			// Number of marker types; grid cells at or past this count mean "no markers".
			int cMarkers = System.Enum.GetNames(typeof(MarkerType)).Length;
			int cRows = 2;
			int cCols = 9;
			int cx = pnl.Width;
			int cy = pnl.Height;
			// Example: width 251 gives w=27; x=250 gives 9, which is clamped to column 8.
			int w = cx / cCols;
			int idx, rw, cl;
			// Find row and column
			if (e.Location.Y < cy / cRows)
			{
				rw = 0;
				cl = Math.Min(e.Location.X / w, cCols - 1);
			}
			else
			{
				rw = 1;
				cl = Math.Min(e.Location.X / w, cCols - 1);
			}
			// Row-major index: row 1, column 2 gives 11.
			idx = rw * cCols + cl;
			if (0 <= idx && idx < cMarkers)
			{
				// Choosing a marker for a pure line switches it to line plus markers.
				if (lineSamples[iLine].Type == MarkedLineType.PureLine)
				{
					// The marker's index should not be empty
					lineSamples[iLine].Type = MarkedLineType.LinePlusMarkers;
				}
				lineSamples[iLine].MarkerType = (MarkerType) idx;
			}
			else
			{
				lineSamples[iLine].Type = MarkedLineType.PureLine;
			}
			InvalidateLinesPart();
		} // MouseDown_panelMarkerForm

		/// <summary>
		/// Repaints every per-line view and resyncs the width, half-size and tool tips to the
		/// sample at iLine. Callers must change iLine before calling this.
		/// </summary>
		private void InvalidateLinesPart()
		{
			panelCurLinePointer.Invalidate();
			panelLines.Invalidate();
			panelStyle.Invalidate();
			panelMarkerForms.Invalidate();
			// These assignments can raise ValueChanged, which writes the same values back into the
			// current sample.
			numericLineWidth.Value = Convert.ToDecimal(lineSamples[iLine].Width);
			numericMarkerHalfSize.Value = lineSamples[iLine].MarkerHalfSize;
			toolTip1.SetToolTip(this.btnPenClr, Auxi_Convert.ClrToStr(lineSamples[iLine].Color, ColorStr.IN_ROWS));
			toolTip1.SetToolTip(this.btnMarkerClr, Auxi_Convert.ClrToStr(lineSamples[iLine].MarkerColor, ColorStr.IN_ROWS));
		} // InvalidateLinesPart

		/// <summary>
		/// Draws the current-line indicator above the sample at iLine.
		/// </summary>
		private void Paint_panelCurLinePointer(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			System.Drawing.Graphics g = e.Graphics;
			if (bAfterInit)
			{
				System.Windows.Forms.Panel pnl = (System.Windows.Forms.Panel) sender;

				// Draw a red triangle above a line sample that is currently shown
				int cy = pnl.Height;
				Point pDown = lineSamples[iLine].Center;
				// The apex sits at the bottom edge, at the sample's x; the base runs 6 px to each
				// side along the top edge.
				Point pUp = new Point(pDown.X, cy);
				g.FillPolygon(Brushes.Red,
					new Point[] {pUp,
							new Point(pUp.X - 6, pUp.Y - cy),
							new Point(pUp.X + 6, pUp.Y - cy)});
			}
		} // Paint_panelCurLinePointer

		/// <summary>
		/// Draws every sample; the sunken border is drawn even before initialization.
		/// </summary>
		private void Paint_panelLines(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			System.Drawing.Graphics g = e.Graphics;
			if (bAfterInit)
			{
				// Draw lines
				for (int i = 0; i < lineSamples.Count; i++)
				{
					lineSamples[i].Draw(g);
				}
			}
			// Draw a border near the panel. 
			System.Windows.Forms.Panel pnl = (System.Windows.Forms.Panel) sender;
			System.Windows.Forms.ControlPaint.DrawBorder3D(g, 0, 0, pnl.Width, pnl.Height, System.Windows.Forms.Border3DStyle.Sunken); 
			
		} // Paint_panelLines

		private void Paint_panelStyle(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (bAfterInit)
			{
				// Highlights the current dash style; the boolean tells the helper whether the line
				// has a pen.
				Auxi_Drawing.LineStyles_WithEmptyPosition
					(e.Graphics, 
					(sender as System.Windows.Forms.Panel), 
					(int) lineSamples[iLine].DashStyle, 
					lineSamples[iLine].Type != MarkedLineType.Markers, 
					LineDir.Ver);
			}
			System.Windows.Forms.ControlPaint.DrawBorder3D
				(e.Graphics, 0, 0, 
				(sender as System.Windows.Forms.Panel).Width, 
				(sender as System.Windows.Forms.Panel).Height, 
				System.Windows.Forms.Border3DStyle.Sunken); 
		} // Paint_panelStyle

		/// <summary>
		/// Draws the marker grid and highlights the current marker, or the "no markers" cell.
		/// </summary>
		private void Paint_panelMarkerForms(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			System.Windows.Forms.Panel pnl = (System.Windows.Forms.Panel) sender;
			System.Drawing.Graphics g = e.Graphics;

			if (bAfterInit)
			{
				// Draw markerform tiles
				// There can be 2 x 9 markers
				int cMarkers = System.Enum.GetNames(typeof(MarkerType)).Length;
				int cRows = 2;
				int cCols = 9;
				int cx = pnl.Width;
				int cy = pnl.Height;
				int w = cx / cCols;
				int h = cy / cRows;
				int rw, cl;
				// A pure line highlights the last cell of row 1, the grid's "no markers" position.
				if (lineSamples[iLine].Type == MarkedLineType.PureLine)
				{
					rw = 1;
					cl = cCols - 1;
				}
				else
				{
					int idxMarker = (int) lineSamples[iLine].MarkerType;
					// Example: marker type 11 gives row 1, column 2.
					rw = idxMarker / cCols;
					cl = idxMarker % cCols;
				}
				// The white cell is filled before the markers, so the markers are drawn on top of
				// it.
				g.FillRectangle
					(Brushes.White,
					new Rectangle(w * cl, h * rw, w, h));
				// - The 1st row
				for (int i = 0; i < cCols; i++)
				{
					// Row 1 draws marker types 0..8, centered at a quarter of the panel height.
					Auxi_Drawing.DrawMarker(g, new Point(w / 2 + i * w, cy / 4), (MarkerType) i, Color.Blue, 2 * Marker.MinHalfSize);
				}
				// - The 2nd row
				for (int i = cCols, j = 0; i < cMarkers; i++, j++)
				{
					// Row 2 continues from type 9 up to the last type, at three quarters of the
					// height.
					Auxi_Drawing.DrawMarker(g, new Point(w / 2 + j * w, cy * 3 / 4), (MarkerType) i, Color.Blue, 2 * Marker.MinHalfSize);
				}
				
			}

			System.Windows.Forms.ControlPaint.DrawBorder3D
				(e.Graphics, 0, 0, 
				pnl.Width, 
				pnl.Height, 
				System.Windows.Forms.Border3DStyle.Sunken);
		} // Paint_panelMarkerForms

		private void Click_btnMinClr(object sender, System.EventArgs e)
		{
			System.Windows.Forms.ColorDialog cdlg = new System.Windows.Forms.ColorDialog();
			// The dialog opens on the current minimum color; the new choice is kept in clrMin
			// until SaveColorParams.
			cdlg.Color = clrMin;
			if (cdlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				clrMin = cdlg.Color;
				// Update view
				panelColorMap.Invalidate();
				// Tooltips
				toolTip1.SetToolTip(this.btnMinClr, Auxi_Convert.ClrToStr(clrMin, ColorStr.IN_ROWS));
			}
		} // Click_btnMinClr

		private void Click_btnMaxClr(object sender, System.EventArgs e)
		{
			System.Windows.Forms.ColorDialog cdlg = new System.Windows.Forms.ColorDialog();
			// Same pattern for the maximum color, kept in clrMax.
			cdlg.Color = clrMax;
			if (cdlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				clrMax = cdlg.Color;
				// Update view
				panelColorMap.Invalidate();
				// Tooltips
				toolTip1.SetToolTip(this.btnMaxClr, Auxi_Convert.ClrToStr(clrMax, ColorStr.IN_ROWS));
			}
		} // Click_btnMaxClr

		/// <summary>
		/// Previews the color map: a solid bar of the maximum color on top, a bar of the minimum
		/// color at the bottom, and a gradient between them.
		/// </summary>
		private void Paint_panelColorMap(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// Draw a color map
			System.Drawing.Graphics g = e.Graphics;
			System.Windows.Forms.Panel pnl = (System.Windows.Forms.Panel) sender;
			int cx = pnl.Width;
			int cy = pnl.Height;
			// - Offsets for color pads
			int cyPad = 8;
			// Example: height 77 with cyPad 8 puts the maximum bar at y 0..8, the gradient at y
			// 8..69 and the minimum bar below.
			g.FillRectangle(new SolidBrush(clrMax), 0, 0, cx, cyPad);
			g.FillRectangle(new SolidBrush(clrMin), 0, cy - cyPad, cx, cy);
			// - Inner rectangle
			Rectangle rectInner = new Rectangle(new Point(0, cyPad), new Size(cx, cy - 2 * cyPad));
			// - Redraw a map
			Point[] pntMapOut = new Point[] {
				new Point(rectInner.Left, rectInner.Top),
				new Point(rectInner.Right, rectInner.Top),
				new Point(rectInner.Right, rectInner.Bottom),
				new Point(rectInner.Left, rectInner.Bottom) };
			// Vertex colors follow pntMapOut, so the top corners get the maximum color and the
			// bottom corners the minimum.
			Color[] clrMapOut = new Color[] { clrMax, clrMax, clrMin, clrMin};
				// The center point at the bottom middle takes clrMin.
				Auxi_Drawing.FillChatoyantPolygon
					(g, 
					new Point(
					(rectInner.Left + rectInner.Right) / 2, 
					rectInner.Bottom), 
					pntMapOut, 
					clrMin, 
					clrMapOut);
			System.Windows.Forms.ControlPaint.DrawBorder3D
				(g, 0, 0, cx, cy, System.Windows.Forms.Border3DStyle.Sunken);
		} // Paint_panelColorMap

		private void Click_logo(object sender, EventArgs e)
		{
			// Opens the about dialog at the logo button's middle, converted to screen coordinates.
			Form_AboutLibrary form = new Form_AboutLibrary
				(PointToScreen(Auxi_Geometry.Middle(this.buttonLogo.Bounds)));
			form.ShowDialog();
		}
	}
}
