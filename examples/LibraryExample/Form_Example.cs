/*
 * Sets up a demo window of library objects, all registered in one Mover so the mouse can move and
 * resize them. Construction order matters: controls get their bounds and texts first, then the
 * five saved objects come either from the registry or from DefaultView, then the objects rebuilt
 * at every start are created, and last RenewMover registers everything. The mouse handlers hand
 * presses, moves and releases to the mover. A right-button release close to the press point counts
 * as a click and opens a dialog; any other release runs the checks that keep dependent objects
 * consistent. On closing, the five saved objects go back to the registry, and the pie chart also
 * goes to a file beside the executable.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using MoveGraphLibrary;

namespace LibraryExample
{
    /// <summary>
    /// The library's example: objects created with sample values, drawn in Paint and registered in
    /// one mover, so the mouse moves and resizes them; a right click on an object opens its tuning
    /// dialog. The objects are saved to the registry on closing and restored on the next start.
    /// </summary>
    public class Form_Example : Form
    {
        /// <summary>
        /// A subkey under HKEY_CURRENT_USER, opened in RestoreFromRegistry and created or opened in
        /// OnFormClosing.
        /// </summary>
        const string strRegKey = "Software\\LibraryExample";

        Mover mover;
        /// <summary>
        /// The press point. OnMouseUp uses it to tell a click from a drag, and OpenTuningDialog
        /// uses it to place dialogs.
        /// </summary>
        Point ptMouse_Down;

        // the elastic group with every kind of element, and a control with several comments
        Button btnSolitary = new Button();
        TextBox textCommented = new TextBox();
        NumericUpDown numericLTP = new NumericUpDown();
        ListBox listDominant = new ListBox();
        Button btnAdd = new Button(), btnDelete = new Button();
        CheckBox checkInner0 = new CheckBox(), checkInner1 = new CheckBox();
        TextBox textGeneral = new TextBox();
        ElasticGroup group;
        CommentedControl_General ccGeneral;
        RingSet ringset;

        // the pie chart: texts of value and percent on its sectors, a title; it is also saved to a
        // file, from which it comes back when the registry holds no view
        PieChart pie;
        /// <summary>
        /// Read only through NewPieChart, which runs from DefaultView, so the file matters only
        /// when the registry restore has failed.
        /// </summary>
        string strPieFile = Path.Combine(Application.StartupPath, "PieChart.bin");

        // a plot with a function typed as a formula and one from a delegate whose amplitude is the
        // value of the trackbar; Ctrl+C copies the plot
        TextBox textFormula = new TextBox();
        /// <summary>
        /// Replaced only when a formula parses, so a mistyped formula leaves the last valid
        /// function on the plot.
        /// </summary>
        List<Elem> polishFormula = new List<Elem>();
        /// <summary>
        /// Empty while the formula is valid; OnPaint draws it in red under the formula box.
        /// </summary>
        string strFormulaError = "";
        Plot plot;
        Trackbar trackbar;

        // a scale of the month names under a rectangle (not saved); a right click opens its dialog
        Rectangle rcMonths = new Rectangle(660, 540, 580, 16);
        TextScale scaleMonths;

        // a bar chart of three sets of four values (not saved); a right click opens its dialog
        BarChart chart;

        // a plot of several scales: two horizontal (the top one for the second line), one vertical
        MSPlot msplot;

        public Form_Example()
        {
            Text = "MoveGraphLibrary example";
            ClientSize = new Size(1260, 1000);
            // Double buffering matters because every caught mouse move repaints the whole form.
            DoubleBuffered = true;
            mover = new Mover(this);
            mover.Clipping = Clipping.Safe;

            // The controls get their bounds and texts here, before DefaultView or
            // RestoreFromRegistry wraps them into groups.
            AddControl(btnSolitary, "Solitary", new Rectangle(40, 50, 90, 26));
            AddControl(textCommented, "text", new Rectangle(150, 100, 100, 24));
            AddControl(numericLTP, null, new Rectangle(40, 140, 60, 24));
            AddControl(listDominant, null, new Rectangle(40, 200, 140, 90));
            listDominant.Items.AddRange(new object[] { "Dominant", "list box", "with two", "subordinates" });
            listDominant.IntegralHeight = false;
            listDominant.MinimumSize = new Size(80, 50);
            listDominant.MaximumSize = new Size(260, 160);
            AddControl(btnAdd, "Add", new Rectangle(190, 200, 60, 26));
            AddControl(btnDelete, "Delete", new Rectangle(190, 230, 60, 26));
            AddControl(checkInner0, "Inner one", new Rectangle(50, 340, 100, 22));
            AddControl(checkInner1, "Inner two", new Rectangle(50, 366, 100, 22));
            AddControl(textGeneral, "several comments", new Rectangle(470, 150, 160, 60));
            textGeneral.Multiline = true;
            textGeneral.MinimumSize = new Size(60, 30);
            textGeneral.MaximumSize = new Size(300, 160);
            AddControl(textFormula, "sin(x)*x", new Rectangle(780, 390, 200, 24));
            // The handler is attached after AddControl has set the text, so the initial formula
            // must be parsed explicitly on the next line.
            textFormula.TextChanged += delegate { AnalyseFormula(); Invalidate(); };
            AnalyseFormula();

            // If any of the five saved objects cannot be restored, DefaultView rebuilds all five,
            // replacing whatever was restored.
            if (!RestoreFromRegistry())
            {
                DefaultView();
            }
            // For the invariant culture, MonthNames has thirteen entries; Take(12) keeps only the
            // twelve month names.
            scaleMonths = new TextScale(this, rcMonths, LineDir.Hor, CultureInfo.InvariantCulture.DateTimeFormat.MonthNames.Take(12).ToArray());
            scaleMonths.TextsPositioning(TextBasis.NE, 0, 8);
            scaleMonths.TextsAngle_Radian = Math.PI / 4;
            // The ring set, month scale, bar chart and multi-scale plot are not saved, so they are
            // built fresh at every start.
            NewRingSet();
            chart = new BarChart(this, new Rectangle(690, 660, 230, 270),
                                 new double[,] { { 12, 30, 25, 41 }, { 20, 17, 36, 28 }, { 8, 24, 31, 15 } });
            msplot = new MSPlot(this, new Rectangle(1010, 675, 220, 280));
            msplot.AddScale(this, Side.N, 0, -3, 3, GridOrigin.ByStep, 1);
            // Must run after every object exists, since RenewMover registers each of them.
            RenewMover();

            MouseDown += OnMouseDown;
            MouseMove += OnMouseMove;
            MouseUp += OnMouseUp;
            Paint += OnPaint;
            FormClosing += OnFormClosing;
            // Lets OnKeyDown see Ctrl+C even while a child control has the focus.
            KeyPreview = true;
            KeyDown += OnKeyDown;
        }

        private void AddControl(Control ctrl, string txt, Rectangle rc)
        {
            // A null text keeps the control's own text, as for the numeric box and the list box.
            if (txt != null)
            {
                ctrl.Text = txt;
            }
            ctrl.Bounds = rc;
            Controls.Add(ctrl);
        }

        /// <summary>
        /// The objects with their sample values
        /// </summary>
        private void DefaultView()
        {
            // The nested group is built first because it becomes one element of the outer group.
            ElasticGroup groupInner = new ElasticGroup(this, new Control[] { checkInner0, checkInner1 }, "Nested group");
            group = new ElasticGroup(this, new ElasticGroupElement[] {
                new ElasticGroupElement(new SolitaryControl(btnSolitary)),
                new ElasticGroupElement(new CommentedControl(this, textCommented, Side.W, "Commented")),
                new ElasticGroupElement(new CommentedControlLTP(this, numericLTP, Side.E, "CommentedControlLTP", Font)),
                new ElasticGroupElement(new DominantControl(new Control[] { listDominant, btnAdd, btnDelete })),
                new ElasticGroupElement(groupInner) }, new int[] { 12, 4, 12, 12 }, "ElasticGroup");
            group.TitleFont = new Font(Font, FontStyle.Bold);
            group.TitleColor = Color.DarkBlue;

            ccGeneral = new CommentedControl_General(this, textGeneral, Side.N, SideAlignment.Left, 4,
                                                     "CommentedControl_General", new Font(Font, FontStyle.Bold), 0, Color.DarkGreen);
            ccGeneral.AddComment(Side.E, SideAlignment.Center, 4, "east", Font, 90, Color.Blue);
            ccGeneral.AddComment(Side.S, SideAlignment.Right, 4, "south, right", Font, 0, Color.Brown);
            ccGeneral.AddComment(-40, 1.0, "turned", new Font(Font.FontFamily, 12), 30, Color.Red);

            plot = new Plot(this, new Rectangle(760, 60, 340, 250), Side.S, -10, 10, GridOrigin.ByStep, 2.5,
                            Side.W, 10, -10, GridOrigin.ByMinLines, 4);
            plot.AddComment(0.5, -14, "sin(x)*x and a*cos(x)", new Font(Font, FontStyle.Bold), 0, Color.DarkBlue);
            trackbar = new Trackbar(this, Side.N, new Point(780, 470), new Point(1040, 470), 0.5, true, 3, 5, 11, null);
            trackbar.AddComment(0.5, -22, "amplitude a", Font, 0, Color.Black, true);
            // The pie chart comes from its file if possible, otherwise from sample values.
            NewPieChart();
        }

        /// <summary>
        /// The pie chart as it was saved in its file, or with sample values
        /// </summary>
        private void NewPieChart()
        {
            // Cleared first, so a missing file or a FromFile result of null leads to the sample
            // chart.
            pie = null;
            if (File.Exists(strPieFile))
            {
                using (BinaryReader br = new BinaryReader(File.OpenRead(strPieFile)))
                {
                    pie = PieChart.FromFile(this, br);
                }
            }
            if (pie == null)
            {
                pie = new PieChart(this, new Point(200, 620), 90, new double[] { 35, 20, 15, 20, 10 });
                foreach (CommentToCircleSector cmnt in pie.SectorComments)
                {
                    // Each sector comment shows both its value and its percent.
                    cmnt.TextView = RoundPlotTextView.ValuePercent;
                }
                pie.AddComment(90, 14, "PieChart", new Font(Font, FontStyle.Bold), 0, Color.DarkBlue);
            }
        }

        /// <summary>
        /// A set of two rings with the texts of their sectors; the left button moves it by a ring and
        /// changes a radius by a border, the right one turns a ring, a right click opens its dialog
        /// </summary>
        private void NewRingSet()
        {
            ringset = new RingSet(this, new Point(480, 640), new int[] { 30, 62, 100 },
                                  new double[][] { new double[] { 5, 3, 2 }, new double[] { 40, 25, 20, 15 } });
            string[][] texts = { new string[] { "Coal", "Gas", "Oil" }, new string[] { "North", "East", "South", "West" } };
            // The loop bounds come from texts. Its 3 and 4 names match the three and four values
            // of the two rings, so every sector gets exactly one name.
            for (int i = 0; i < texts.Length; i++)
            {
                for (int j = 0; j < texts[i].Length; j++)
                {
                    ringset.Rings[i].Comments[j].PureText = texts[i][j];
                }
            }
            ringset.AddComment(-90, 20, "Ring set", new Font(Font, FontStyle.Bold), 0, Color.DarkBlue);
        }

        /// <summary>
        /// Postfix form of the typed formula, or the message of its error
        /// </summary>
        private void AnalyseFormula()
        {
            List<Elem> polish = new List<Elem>();
            int iError, iPlace;
            // On success, polish holds the postfix form. On failure, iError is the error code and
            // iPlace the position of the error.
            if (FunctionInterpreter.Analyse(textFormula.Text, ref polish, out iError, out iPlace))
            {
                polishFormula = polish;
                strFormulaError = "";
            }
            else
            {
                // The position is appended only when it is not negative. Code e with iPlace 5
                // gives the message of e followed by " (at 5)".
                strFormulaError = FunctionInterpreter.GetErrorMessage(iError) + (iPlace >= 0 ? " (at " + iPlace + ")" : "");
            }
        }

        private double Amplitude
        {
            // Scales the slider coefficient by 10: a coefficient of 0.5 gives a = 5, shown in
            // OnPaint as "a = 5.00".
            get { return 10 * trackbar.SliderPositionCoefficient; }
        }

        /// <summary>
        /// Also passed to IntoClipboard, so the copied picture is drawn by the same calls as the
        /// screen.
        /// </summary>
        private void DrawPlot(Graphics grfx)
        {
            plot.Draw(grfx);
            plot.DrawYofX(grfx, new PlotAuxi(0, SegmentLocation.Anywhere), polishFormula);
            // The lambda reads Amplitude on each call, so moving the trackbar reshapes the cosine
            // at the next paint.
            plot.DrawYofX(grfx, new PlotAuxi(1, SegmentLocation.Anywhere), x => Amplitude * Math.Cos(x));
        }

        private void DrawMSPlot(Graphics grfx)
        {
            msplot.Draw(grfx);
            msplot.DrawYofX(grfx, new PlotAuxi(0, 0, 0, SegmentLocation.Anywhere), x => 8 * Math.Sin(x / 8));
            msplot.DrawYofX(grfx, new PlotAuxi(1, 1, 0, SegmentLocation.Anywhere), x => x * x * x / 3);
        }

        private void OpenMSPlotParams()
        {
            // A second dialog is not opened while one is already shown.
            if (msplot.ParamsForm == null)
            {
                Form_MSPlotParams form = new Form_MSPlotParams(Font);
                // RenewMover is passed so the dialog can re-register the plot after changes that
                // alter its parts.
                form.InitParams(msplot, "Plot of several scales", RenewMover);
                form.Changed += delegate { Invalidate(); };
                form.Owner = this;
                form.Show();
            }
        }

        private void RenewMover()
        {
            // Every object is appended at index mover.Count, that is, after those already
            // registered, in the order listed here.
            mover.Clear();
            ringset.IntoMover(mover, mover.Count);
            group.IntoMover(mover, mover.Count);
            ccGeneral.IntoMover(mover, mover.Count);
            plot.IntoMover(mover, mover.Count);
            trackbar.IntoMover(mover, mover.Count);
            scaleMonths.IntoMover(mover, mover.Count);
            pie.IntoMover(mover, mover.Count);
            chart.IntoMover(mover, mover.Count);
            msplot.IntoMover(mover, mover.Count);
        }

        private void OnPaint(object sender, PaintEventArgs e)
        {
            // Later calls paint over earlier ones: the charts at the end cover anything drawn
            // earlier in the same place.
            group.Draw(e.Graphics);
            ccGeneral.Draw(e.Graphics);
            DrawPlot(e.Graphics);
            DrawMSPlot(e.Graphics);
            // The "y =" label sits 30 pixels left of the formula box, lined up with its text.
            e.Graphics.DrawString("y =", Font, Brushes.Black, textFormula.Left - 30, textFormula.Top + 4);
            e.Graphics.DrawString(strFormulaError, Font, Brushes.Red, textFormula.Left, textFormula.Bottom + 4);
            trackbar.Draw(e.Graphics);
            e.Graphics.DrawString("a = " + Amplitude.ToString("F2"), Font, Brushes.Black, trackbar.SliderArea.Right + 12, trackbar.SliderArea.Top);
            // The rectangle is filled before the scale is drawn, so the month texts appear over
            // the colour.
            e.Graphics.FillRectangle(Brushes.LightSteelBlue, rcMonths);
            scaleMonths.Draw(e.Graphics);
            ringset.Draw(e.Graphics);
            pie.Draw(e.Graphics);
            chart.Draw(e.Graphics);
        }

        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.C)
            {
                // The plot is copied with its full area, using DrawPlot so both functions are
                // included.
                plot.IntoClipboard(DrawPlot, CopyPart.FullPlotArea, Color.White, Color.White);
            }
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            ptMouse_Down = e.Location;
            // Catch runs on every press. Rotation starts only when it caught something, the right
            // button was used and the caught object is the pie.
            if (mover.Catch(e.Location, e.Button) && e.Button == MouseButtons.Right && mover.CaughtSource == pie)
            {
                pie.StartRotation(e.Location);
            }
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Move returns true only while an object is caught. In that case Update flushes any
            // pending paint before Invalidate asks for a new one.
            if (mover.Move(e.Location))
            {
                Update();
                Invalidate();
            }
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            int iObj, iNode;
            // Release returns false when nothing was caught, so there is nothing to check or open.
            if (!mover.Release(out iObj, out iNode))
            {
                return;
            }
            GraphicalObject go = mover[iObj].Source;
            // A click is a right-button release within 3 pixels of the press. Press (100,100) and
            // release (102,102) are about 2.83 apart, so this counts as a click.
            if (e.Button == MouseButtons.Right && Auxi_Geometry.Distance(ptMouse_Down, e.Location) <= 3)
            {
                OpenTuningDialog(go);
            }
            else if (go is SubordinateControl)
            {
                (go as SubordinateControl).CheckLocation();
            }
            else if (go is DominantControl)
            {
                (go as DominantControl).CheckSubordinates();
            }
            else if (go is CommentToRect && go.ParentID == ccGeneral.ID)
            {
                ccGeneral.CommentsEnforcedRelocation(mover);
            }
            else if (go == pie && pie.ParamsForm != null)
            {
                pie.ParamsForm.RefreshView();
            }
            // Runs after every release of a caught object, click or drag alike.
            mover.CheckDependentFrames();
            Invalidate();
        }

        /// <summary>
        /// A right click on an object that has a tuning dialog opens it
        /// </summary>
        private void OpenTuningDialog(GraphicalObject go)
        {
            // Dialogs and the menu open at the press point, converted to screen coordinates.
            Point ptScreen = PointToScreen(ptMouse_Down);
            Scale scale = go as Scale;
            // Scales of the plot are tested before the general plot branch, so they get their own
            // dialogs and not the plot menu.
            if (scale != null && scale.ParentID == plot.ID)
            {
                Form form;
                if (scale.LineDirection == LineDir.Hor && scale.HorParamsForm == null)
                {
                    Form_HorScaleParams formHor = new Form_HorScaleParams(scale, "Horizontal scale", RenewMover, ptScreen);
                    formHor.Changed += delegate { Invalidate(); };
                    form = formHor;
                }
                else if (scale.LineDirection == LineDir.Ver && scale.VerParamsForm == null)
                {
                    Form_VerScaleParams formVer = new Form_VerScaleParams(scale, "Vertical scale", RenewMover, ptScreen);
                    formVer.Changed += delegate { Invalidate(); };
                    form = formVer;
                }
                else
                {
                    // A dialog for this scale direction is already open, so nothing more is shown.
                    return;
                }
                form.Owner = this;
                form.Show();
            }
            else if (go == plot || go.ParentID == plot.ID)
            {
                // the plot has two dialogs: its parameters and its line
                ContextMenuStrip menu = new ContextMenuStrip();
                menu.Items.Add("Plot's parameters...", null,
                               delegate { plot.ParametersDialog(this, RenewMover, delegate { Invalidate(); }, ptScreen); });
                menu.Items.Add("Line...", null, delegate
                {
                    // Modal, so the form repaints only after the line dialog is closed.
                    new Form_MarkedLineParams(plot.Line(0), ptScreen).ShowDialog();
                    Invalidate();
                });
                menu.Show(ptScreen);
            }
            else if ((go == scaleMonths || go.ParentID == scaleMonths.ID) && scaleMonths.ParamsForm == null)
            {
                Form_TextScaleParams form = new Form_TextScaleParams(scaleMonths, "Months", RenewMover, ptScreen);
                form.Owner = this;
                form.Changed += delegate { Invalidate(); };
                form.Show();
            }
            else if (go == pie)
            {
                // No change callback is passed for the pie, unlike the other dialogs here.
                pie.ParametersDialog(this, RenewMover, null, ptScreen);
            }
            else if (go == ringset)
            {
                ringset.ParametersDialog(this, RenewMover, delegate { Invalidate(); }, "Ring set", ptScreen);
            }
            else if ((go == chart || go.ParentID == chart.ID) && chart.ParamsForm == null)
            {
                Form_BarChartParams form = new Form_BarChartParams(chart, "Bar chart", RenewMover, ptScreen);
                form.Owner = this;
                form.Changed += delegate { Invalidate(); };
                form.Show();
            }
            else if (go == msplot || go.ParentID == msplot.ID)
            {
                OpenMSPlotParams();
            }
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // CreateSubKey opens the key or creates it on the first run.
            RegistryKey regkey = Registry.CurrentUser.CreateSubKey(strRegKey);
            // The value names match those read back in RestoreFromRegistry.
            group.IntoRegistry(regkey, "Group");
            ccGeneral.IntoRegistry(regkey, "General");
            plot.IntoRegistry(regkey, "Plot");
            trackbar.IntoRegistry(regkey, "Trackbar");
            pie.IntoRegistry(regkey, "Pie");
            regkey.Close();
            // File.Create overwrites any earlier pie file.
            using (BinaryWriter bw = new BinaryWriter(File.Create(strPieFile)))
            {
                pie.IntoFile(bw);
            }
        }

        private bool RestoreFromRegistry()
        {
            // Null on a first run, before the key has ever been written.
            RegistryKey regkey = Registry.CurrentUser.OpenSubKey(strRegKey);
            if (regkey == null)
            {
                return false;
            }
            // The list holds all eight controls that DefaultView places in the outer and nested
            // groups.
            group = ElasticGroup.FromRegistry(this, regkey, "Group", new Control[] {
                btnSolitary, textCommented, numericLTP, listDominant, btnAdd, btnDelete, checkInner0, checkInner1 });
            ccGeneral = CommentedControl_General.FromRegistry(this, regkey, "General", textGeneral);
            plot = Plot.FromRegistry(this, regkey, "Plot");
            trackbar = Trackbar.FromRegistry(this, regkey, "Trackbar", null);
            pie = PieChart.FromRegistry(this, regkey, "Pie");
            regkey.Close();
            // True only when all five objects came back; otherwise the constructor falls back to
            // DefaultView.
            return group != null && ccGeneral != null && plot != null && trackbar != null && pie != null;
        }
    }
}
