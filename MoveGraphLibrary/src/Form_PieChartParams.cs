/*
 * Edits a PieChart while it is shown: each control's handler writes one chart property and then
 * calls ChartChanged, which renews the parent's mover, raises Changed and repaints the chart's
 * form. The form puts itself into piechart.ParamsForm in OnLoad and clears it on closing.
 * RefreshView copies the chart's state into the controls. While it does so, bRefreshing is set, so
 * the CheckedChanged and ValueChanged handlers it triggers return without writing back to the
 * chart.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Tuning of a pie chart: colours of its sectors, drawing direction, starting angle, borders,
    /// formats of values and percents, angles of sector texts and visibility of the comments.
    /// Every change applies to the chart at once.
    /// </summary>
    public class Form_PieChartParams : Form
    {
        PieChart piechart;
        /// <summary>
        /// May be null; ChartChanged then skips it.
        /// </summary>
        Delegate_NoParams RenewParentMover;
        /// <summary>
        /// Kept from the constructor only until OnLoad places the form.
        /// </summary>
        Point ptInit;
        /// <summary>
        /// True only inside RefreshView; every CheckedChanged and ValueChanged handler returns at
        /// once while it is set.
        /// </summary>
        bool bRefreshing = false;

        /// <param name="pieSrc">PieChart to be tuned</param>
        /// <param name="strTitle">Form's title</param>
        /// <param name="moverRenew">Delegate for renewing the parent's mover after changes (may be null)</param>
        /// <param name="ptScreen">For calculating the initial location of the form</param>
        public Form_PieChartParams(PieChart pieSrc, string strTitle, Delegate_NoParams moverRenew, Point ptScreen)
        {
            InitializeComponent();
            piechart = pieSrc;
            Text = strTitle;
            RenewParentMover = moverRenew;
            ptInit = ptScreen;
        }

        /// <summary>
        /// Raised after each change of the chart
        /// </summary>
        public event EventHandler Changed;

        private void OnLoad(object sender, EventArgs e)
        {
            piechart.ParamsForm = this;
            // The form is placed from ptInit by Auxi_Common.FormPosition, which is passed three
            // quarters of the primary monitor's width and height.
            Location = Auxi_Common.FormPosition(this, ptInit,
                                                SystemInformation.PrimaryMonitorSize.Width * 3 / 4,
                                                SystemInformation.PrimaryMonitorSize.Height * 3 / 4);
            // The controls hold no chart values until this first refresh.
            RefreshView();
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            piechart.ParamsForm = null;
        }

        /// <summary>
        /// Brings the controls up to date with the chart, which may have been changed outside
        /// </summary>
        public void RefreshView()
        {
            bRefreshing = true;
            // The selection is kept across the rebuild of the list.
            int iSel = listSectors.SelectedIndex;
            listSectors.Items.Clear();
            // Row i shows the text of sector comment i, and DrawItem_listSectors paints it with
            // piechart.Colors[i].
            foreach (CommentToCircleSector cmnt in piechart.SectorComments)
            {
                listSectors.Items.Add(cmnt.Text);
            }
            // The old index is clamped into the new list. Nothing selected (-1) becomes 0, and 5
            // with three rows becomes 2. With no rows, Min(0, -1) gives -1, so nothing is
            // selected.
            listSectors.SelectedIndex = Math.Min(Math.Max(0, iSel), listSectors.Items.Count - 1);
            checkClockwise.Checked = piechart.DrawingDirection == Rotation.Clockwise;
            // Radians become whole degrees, and % 360 keeps the result inside the control's
            // -360..360 range: 401° shows as 41, and -400° as -40, because % keeps the sign.
            numericStartAngle.Value = Convert.ToDecimal(Math.Round(Auxi_Convert.RadianToDegree(piechart.StartingAngle)) % 360);
            checkBorders.Checked = piechart.ShowBorders;
            btnBorderClr.Enabled = piechart.ShowBorders;
            checkFixedAngles.Checked = piechart.FixedSectorTextsAngles;
            checkEasyToRead.Checked = piechart.EasyToReadOnRotation;
            // The same rule is kept by CheckedChanged_checkFixedAngles.
            checkEasyToRead.Enabled = !piechart.FixedSectorTextsAngles;
            checkSectorComments.Checked = piechart.ExistVisibleSectorComments;
            checkComments.Checked = piechart.ExistVisibleComments;
            // Enabled only when the chart has comments and Immutable.Comments is not set in
            // ImmutableParams.
            checkComments.Enabled = piechart.Comments.Count > 0 && (piechart.ImmutableParams & Immutable.Comments) == 0;
            // The tooltips show the current format strings; Click_btnFormat calls RefreshView so
            // that they follow a new choice.
            toolTip1.SetToolTip(btnFormatValues, piechart.ValuesFormat);
            toolTip1.SetToolTip(btnFormatPercents, piechart.PercentsFormat);
            bRefreshing = false;
            Invalidate();
        }

        /// <summary>
        /// Tells about the change and redraws the chart in its form
        /// </summary>
        private void ChartChanged()
        {
            // Order: the mover is renewed first, then Changed is raised, then the chart's form is
            // repainted.
            if (RenewParentMover != null) RenewParentMover();
            if (Changed != null) Changed(this, new EventArgs());
            piechart.ParentForm.Invalidate();
        }

        private void DrawItem_listSectors(object sender, DrawItemEventArgs e)
        {
            // Rows without a matching colour are not painted at all, and neither is the index -1.
            if (e.Index < 0 || e.Index >= piechart.Colors.Count) return;
            e.DrawBackground();
            // With ItemHeight 20, the colour sample is 24 × 16 pixels, inset by 2, and the text
            // starts 4 pixels to its right.
            Rectangle rcSample = new Rectangle(e.Bounds.Left + 2, e.Bounds.Top + 2, 24, e.Bounds.Height - 4);
            using (SolidBrush brush = new SolidBrush(piechart.Colors[e.Index]))
            {
                e.Graphics.FillRectangle(brush, rcSample);
            }
            e.Graphics.DrawRectangle(Pens.Black, rcSample);
            TextRenderer.DrawText(e.Graphics, listSectors.Items[e.Index].ToString(), e.Font,
                                  new Point(rcSample.Right + 4, e.Bounds.Top + 1), e.ForeColor);
            e.DrawFocusRectangle();
        }

        private void Click_btnSectorClr(object sender, EventArgs e)
        {
            int i = listSectors.SelectedIndex;
            // Without a selected sector, there is no colour to change.
            if (i < 0) return;
            ColorDialog dialog = new ColorDialog();
            dialog.Color = piechart.Colors[i];
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                piechart.ChangeColor(i, dialog.Color);
                listSectors.Invalidate();
                ChartChanged();
            }
        }

        /// <summary>
        /// Moves the colour of the selected sector (with the colour of its text) one place up or down
        /// </summary>
        private void Click_btnMoveColor(object sender, EventArgs e)
        {
            int i = listSectors.SelectedIndex;
            // btnUp moves towards index 0; btnDown is the only other sender and moves one place
            // further.
            int iTo = i + (sender == btnUp ? -1 : 1);
            // The selection follows the colour only when MoveSectorColors returns true.
            if (i >= 0 && piechart.MoveSectorColors(i, iTo))
            {
                listSectors.SelectedIndex = iTo;
                listSectors.Invalidate();
                ChartChanged();
            }
        }

        private void CheckedChanged_checkClockwise(object sender, EventArgs e)
        {
            if (bRefreshing) return;
            piechart.DrawingDirection = checkClockwise.Checked ? Rotation.Clockwise : Rotation.Counterclockwise;
            ChartChanged();
        }

        private void ValueChanged_numericStartAngle(object sender, EventArgs e)
        {
            if (bRefreshing) return;
            // The control's degrees are turned back into radians for the chart.
            piechart.StartingAngle = Auxi_Convert.DegreeToRadian(Convert.ToDouble(numericStartAngle.Value));
            ChartChanged();
        }

        private void CheckedChanged_checkBorders(object sender, EventArgs e)
        {
            if (bRefreshing) return;
            piechart.ShowBorders = checkBorders.Checked;
            // The border colour button is usable only while borders are shown.
            btnBorderClr.Enabled = piechart.ShowBorders;
            ChartChanged();
        }

        private void Click_btnBorderClr(object sender, EventArgs e)
        {
            ColorDialog dialog = new ColorDialog();
            dialog.Color = piechart.BorderColor;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                piechart.BorderColor = dialog.Color;
                ChartChanged();
            }
        }

        /// <summary>
        /// Format of the values or of the percents, by the button
        /// </summary>
        private void Click_btnFormat(object sender, EventArgs e)
        {
            // One handler serves both format buttons, and the sender decides which format is
            // edited.
            bool bValues = sender == btnFormatValues;
            Form_SelectFormat dialog = new Form_SelectFormat(bValues ? piechart.ValuesFormat : piechart.PercentsFormat);
            dialog.ShowDialog();
            // The dialog leaves its index at -1 when it is closed without a choice, and then
            // nothing changes.
            if (dialog.SelectedIndex >= 0)
            {
                if (bValues)
                {
                    // The chosen index is taken into valueformats or percentformats, according to
                    // the button.
                    piechart.ValuesFormat = Auxi_Convert.valueformats[dialog.SelectedIndex];
                }
                else
                {
                    piechart.PercentsFormat = Auxi_Convert.percentformats[dialog.SelectedIndex];
                }
                RefreshView();
                ChartChanged();
            }
        }

        private void CheckedChanged_checkFixedAngles(object sender, EventArgs e)
        {
            if (bRefreshing) return;
            piechart.FixedSectorTextsAngles = checkFixedAngles.Checked;
            // Fixed text angles switch off the Easy-to-read option, as in RefreshView.
            checkEasyToRead.Enabled = !piechart.FixedSectorTextsAngles;
            ChartChanged();
        }

        private void CheckedChanged_checkEasyToRead(object sender, EventArgs e)
        {
            if (bRefreshing) return;
            piechart.EasyToReadOnRotation = checkEasyToRead.Checked;
            ChartChanged();
        }

        private void CheckedChanged_checkSectorComments(object sender, EventArgs e)
        {
            if (bRefreshing) return;
            piechart.SectorCommentsVisibility = checkSectorComments.Checked;
            ChartChanged();
        }

        private void CheckedChanged_checkComments(object sender, EventArgs e)
        {
            if (bRefreshing) return;
            piechart.CommentsVisibility = checkComments.Checked;
            ChartChanged();
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Owns toolTip1, so that Dispose releases it with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ListBox listSectors;
        private Button btnSectorClr, btnUp, btnDown, btnBorderClr, btnFormatValues, btnFormatPercents;
        private CheckBox checkClockwise, checkBorders, checkFixedAngles, checkEasyToRead, checkSectorComments, checkComments;
        private NumericUpDown numericStartAngle;
        private Label labelSectors, labelStartAngle;
        private ToolTip toolTip1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            toolTip1 = new ToolTip(components);
            labelSectors = new Label { Text = "Sectors", Location = new Point(12, 8), AutoSize = true };
            listSectors = new ListBox { Name = "listSectors", Bounds = new Rectangle(12, 28, 190, 130), DrawMode = DrawMode.OwnerDrawFixed, ItemHeight = 20 };
            listSectors.DrawItem += new DrawItemEventHandler(DrawItem_listSectors);
            btnSectorClr = new Button { Name = "btnSectorClr", Text = "Colour...", Bounds = new Rectangle(212, 28, 90, 26) };
            btnSectorClr.Click += new EventHandler(Click_btnSectorClr);
            btnUp = new Button { Name = "btnUp", Text = "Up", Bounds = new Rectangle(212, 60, 90, 26) };
            btnUp.Click += new EventHandler(Click_btnMoveColor);
            btnDown = new Button { Name = "btnDown", Text = "Down", Bounds = new Rectangle(212, 92, 90, 26) };
            btnDown.Click += new EventHandler(Click_btnMoveColor);
            checkClockwise = new CheckBox { Name = "checkClockwise", Text = "Clockwise", Location = new Point(12, 168), AutoSize = true };
            checkClockwise.CheckedChanged += new EventHandler(CheckedChanged_checkClockwise);
            labelStartAngle = new Label { Text = "Starting angle", Location = new Point(130, 170), AutoSize = true };
            numericStartAngle = new NumericUpDown { Name = "numericStartAngle", Bounds = new Rectangle(238, 166, 64, 24), Minimum = -360, Maximum = 360 };
            numericStartAngle.ValueChanged += new EventHandler(ValueChanged_numericStartAngle);
            checkBorders = new CheckBox { Name = "checkBorders", Text = "Borders", Location = new Point(12, 200), AutoSize = true };
            checkBorders.CheckedChanged += new EventHandler(CheckedChanged_checkBorders);
            btnBorderClr = new Button { Name = "btnBorderClr", Text = "Border colour...", Bounds = new Rectangle(130, 196, 172, 26) };
            btnBorderClr.Click += new EventHandler(Click_btnBorderClr);
            btnFormatValues = new Button { Name = "btnFormatValues", Text = "Values format", Bounds = new Rectangle(12, 230, 140, 26) };
            btnFormatValues.Click += new EventHandler(Click_btnFormat);
            btnFormatPercents = new Button { Name = "btnFormatPercents", Text = "Percents format", Bounds = new Rectangle(162, 230, 140, 26) };
            btnFormatPercents.Click += new EventHandler(Click_btnFormat);
            checkFixedAngles = new CheckBox { Name = "checkFixedAngles", Text = "Fixed texts angles", Location = new Point(12, 264), AutoSize = true };
            checkFixedAngles.CheckedChanged += new EventHandler(CheckedChanged_checkFixedAngles);
            checkEasyToRead = new CheckBox { Name = "checkEasyToRead", Text = "Easy to read", Location = new Point(162, 264), AutoSize = true };
            checkEasyToRead.CheckedChanged += new EventHandler(CheckedChanged_checkEasyToRead);
            checkSectorComments = new CheckBox { Name = "checkSectorComments", Text = "Sector texts", Location = new Point(12, 292), AutoSize = true };
            checkSectorComments.CheckedChanged += new EventHandler(CheckedChanged_checkSectorComments);
            checkComments = new CheckBox { Name = "checkComments", Text = "Comments", Location = new Point(162, 292), AutoSize = true };
            checkComments.CheckedChanged += new EventHandler(CheckedChanged_checkComments);

            Controls.AddRange(new Control[] { labelSectors, listSectors, btnSectorClr, btnUp, btnDown, checkClockwise, labelStartAngle,
                                              numericStartAngle, checkBorders, btnBorderClr, btnFormatValues, btnFormatPercents,
                                              checkFixedAngles, checkEasyToRead, checkSectorComments, checkComments });
            ClientSize = new Size(314, 322);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            ShowInTaskbar = false;
            Load += new EventHandler(OnLoad);
            FormClosing += new FormClosingEventHandler(OnFormClosing);
        }

        #endregion
    }
}
