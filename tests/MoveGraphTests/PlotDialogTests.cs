/*
 * Opens each tuning dialog of a Plot on a shown 600 by 400 form and feeds it clicks, drags, typed
 * text and answers to the modal forms it raises. After each step it checks the plot, its scales
 * and its lines. Mouse and key input go through Control's protected On handlers by reflection, and
 * Answer uses a timer to handle a modal form while the call that showed it is still running.
 * nChanged and nRenew count the Changed and renew callbacks that Open passes in, and the tests
 * reset them before the steps they count. The constructor and Dispose clear the dialogs' registry
 * keys, and Dispose also disposes the dialogs the form owns.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using MoveGraphLibrary;
using Xunit;

namespace MoveGraphTests
{
    /// <summary>
    /// The plot's tuning dialogs opened as the library example opens them; the dialogs keep their
    /// layout under Auxi_DLL_Internal.PathDefinedByExecutable (the test runner's name), which the
    /// tests clean before and after
    /// </summary>
    public class PlotDialogTests : IDisposable
    {
        /// <summary>
        /// Holds one key per dialog kind, in the order Plot, Colors, Hor, Ver, Line that the layout
        /// test uses to pick a key.
        /// </summary>
        static readonly string[] dialogKeys = { "Form_PlotParams", "Form_PlotClrParams", "Form_HorScaleParams",
                                                "Form_VerScaleParams", "Form_MarkedLineParameters" };
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets a fresh form and plot.
        /// </summary>
        Form form = new Form();
        Plot plot;
        /// <summary>
        /// Screen point given to the dialogs that take one.
        /// </summary>
        Point ptScreen = new Point(300, 200);
        /// <summary>
        /// nChanged counts Changed callbacks, and nRenew counts calls of the renew delegate.
        /// </summary>
        int nChanged, nRenew;

        public PlotDialogTests()
        {
            // Clearing first keeps a layout stored by an earlier run from being restored into this
            // test's dialogs.
            ClearRegistry();
            form.ClientSize = new Size(600, 400);
            form.Show();
            // The horizontal scale spans pixels 100 to 440 of this rectangle, which the tick
            // coordinates in the horizontal scale test rely on.
            plot = new Plot(form, new Rectangle(100, 60, 340, 250), Side.S, -10, 10, GridOrigin.ByStep, 2.5,
                            Side.W, 10, -10, GridOrigin.ByMinLines, 4);
        }

        public void Dispose()
        {
            // The list is copied with ToList before disposing, since disposing a form changes
            // Application.OpenForms while it is being enumerated.
            foreach (Form dlg in Application.OpenForms.Cast<Form>().Where(f => f.Owner == form).ToList())
            {
                dlg.Dispose();
            }
            form.Dispose();
            ClearRegistry();
        }

        static void ClearRegistry()
        {
            string path = Auxi_DLL_Internal.PathDefinedByExecutable();
            foreach (string name in dialogKeys)
            {
                // Deleting with false skips keys that are missing.
                Registry.CurrentUser.DeleteSubKeyTree(path + name, false);
            }
            using (RegistryKey regkey = Registry.CurrentUser.OpenSubKey(path))
            {
                // The parent key is removed only when it exists and holds nothing else, so other
                // entries under the runner's path stay.
                if (regkey == null || regkey.SubKeyCount > 0 || regkey.ValueCount > 0)
                {
                    return;
                }
            }
            Registry.CurrentUser.DeleteSubKey(path, false);
        }

        static object Field(object obj, string name)
        {
            return obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);
        }

        static T Ctrl<T>(Form dlg, string name) where T : Control
        {
            // Searches nested containers too; an absent name makes the [0] index throw.
            return (T)dlg.Controls.Find(name, true)[0];
        }

        static void Raise(Control ctrl, string method, EventArgs e)
        {
            // Invokes a protected handler such as OnMouseDown or OnKeyPress, as if the event had
            // come through Windows Forms.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(ctrl, new object[] { e });
        }

        static void Mouse(Control ctrl, string method, Point pt)
        {
            // Always uses the left button with one click.
            Raise(ctrl, method, new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0));
        }

        /// <summary>
        /// A left click (press and release) or a drag by the mouse on a dialog
        /// </summary>
        static void Drag(Control ctrl, Point pt, int dx, int dy)
        {
            Mouse(ctrl, "OnMouseDown", pt);
            // With no offset this is a plain click. Otherwise the mouse passes the halfway point
            // before the end: dx 30 and dy 20 go through (+15, +10) to (+30, +20).
            if (dx != 0 || dy != 0)
            {
                Mouse(ctrl, "OnMouseMove", new Point(pt.X + dx / 2, pt.Y + dy / 2));
                Mouse(ctrl, "OnMouseMove", new Point(pt.X + dx, pt.Y + dy));
            }
            Mouse(ctrl, "OnMouseUp", new Point(pt.X + dx, pt.Y + dy));
        }

        /// <summary>
        /// Text typed into a box and confirmed by Enter
        /// </summary>
        static void Enter(Control box, string txt)
        {
            box.Text = txt;
            // A carriage return key press stands for Enter.
            Raise(box, "OnKeyPress", new KeyPressEventArgs('\r'));
        }

        /// <summary>
        /// Runs an action that opens a modal form; answer() handles the form when it shows
        /// </summary>
        static void Answer(Action open, Action<Form> answer)
        {
            // Forms already open are remembered, so only a form that appears afterwards is taken
            // as the answer.
            List<Form> before = Application.OpenForms.Cast<Form>().ToList();
            Form shown = null;
            // open() does not return while the modal form is up, so the 50 ms timer ticks during
            // that wait and hands the new form to answer().
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                shown = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !before.Contains(f) && f.Visible);
                if (shown != null)
                {
                    timer.Stop();
                    answer(shown);
                }
            };
            timer.Start();
            open();
            timer.Dispose();
            // Fails the test if the action never showed a new form.
            Assert.NotNull(shown);
        }

        /// <summary>
        /// Mono's colour dialog returns the colour of its sample panel
        /// </summary>
        static Action<Form> PickColor(Color clr)
        {
            return dlg =>
            {
                // The exact type check skips classes derived from Panel, and the last plain panel
                // is taken as the sample.
                dlg.Controls.OfType<Panel>().Last(p => p.GetType() == typeof(Panel)).BackColor = clr;
                dlg.Controls.OfType<Button>().First(btn => btn.Text == "OK").PerformClick();
            };
        }

        static void Click(Form dlg, string button, Action<Form> answer)
        {
            // Presses a dialog button that opens a modal form, and lets answer handle that form.
            Answer(() => Ctrl<Button>(dlg, button).PerformClick(), answer);
        }

        /// <summary>
        /// The Plot dialog is opened by the plot itself and returned through ParamsForm. The others
        /// are built directly, and any kind other than the four named ones gives the line dialog.
        /// </summary>
        Form Open(string kind)
        {
            Form dlg;
            switch (kind)
            {
                case "Plot":
                    plot.ParametersDialog(form, () => nRenew++, delegate { nChanged++; }, ptScreen);
                    return plot.ParamsForm;
                case "Colors":
                    dlg = new Form_PlotClrParams(plot, 1);
                    break;
                case "Hor":
                    Form_HorScaleParams formHor = new Form_HorScaleParams(plot.HorScales[0], "Horizontal scale", () => nRenew++, ptScreen);
                    formHor.Changed += delegate { nChanged++; };
                    dlg = formHor;
                    break;
                case "Ver":
                    Form_VerScaleParams formVer = new Form_VerScaleParams(plot.VerScales[0], "Vertical scale", () => nRenew++, ptScreen);
                    formVer.Changed += delegate { nChanged++; };
                    dlg = formVer;
                    break;
                default:
                    dlg = new Form_MarkedLineParams(plot.Line(0), ptScreen);
                    break;
            }
            // Owning the dialog by the test form lets Dispose find it.
            dlg.Owner = form;
            dlg.Show();
            return dlg;
        }

        [Fact]
        public void PlotParamsMoveTheirGroupsAndChangeThePlotAtOnce()
        {
            Form dlg = Open("Plot");
            ArbitraryGroup groupBorders = (ArbitraryGroup)Field(dlg, "groupBorders");
            Rectangle rcFrame = groupBorders.FrameArea;
            Rectangle rcStyles = ((ResizableRectangle)Field(dlg, "rrBorderStyles")).Rectangle;
            // Grabbing 2 pixels inside the lower-left corner of the borders frame and dragging by
            // (30, 20) moves both the frame and the styles rectangle inside it by that amount.
            Drag(dlg, new Point(rcFrame.Left + 2, rcFrame.Bottom - 2), 30, 20);
            Assert.Equal(new Point(rcFrame.X + 30, rcFrame.Y + 20), groupBorders.FrameArea.Location);
            rcStyles.Offset(30, 20);
            Assert.Equal(rcStyles, ((ResizableRectangle)Field(dlg, "rrBorderStyles")).Rectangle);

            nChanged = 0;
            // the second of five strips: dashed borders; the last of six grid strips: no grid
            Drag(dlg, new Point(rcStyles.Left + rcStyles.Width * 3 / 10, rcStyles.Top + 5), 0, 0);
            Assert.Equal(DashStyle.Dash, plot.Underlayer.BorderStyle);
            Rectangle rcHorGrid = ((ResizableRectangle)Field(dlg, "rrHorGrid")).Rectangle;
            Drag(dlg, new Point(rcHorGrid.Left + 10, rcHorGrid.Bottom - 6), 0, 0);
            Assert.False(plot.Underlayer.ShowHorGrid);
            Click(dlg, "btnBackClr", PickColor(Color.Olive));
            // Compared by ARGB, since the dialog's color may lack the known-color name.
            Assert.Equal(Color.Olive.ToArgb(), plot.Underlayer.BackColor.ToArgb());
            Ctrl<ListView>(dlg, "listScales").Items[0].Checked = false;
            Assert.False(plot.HorScales[0].Visible);
            // The style, grid, background color and scale visibility changes each raise Changed
            // once, four in all.
            Assert.Equal(4, nChanged);

            nRenew = 0;
            Ctrl<TextBox>(dlg, "textNewComment").Text = "new comment";
            Ctrl<Button>(dlg, "btnAdd").PerformClick();
            Assert.Equal("new comment", plot.Comments[0].Text);
            Ctrl<TextBox>(dlg, "textNewComment").Text = "modified";
            Ctrl<Button>(dlg, "btnModify").PerformClick();
            Assert.Equal("modified", plot.Comments[0].Text);
            Ctrl<Button>(dlg, "btnDelete").PerformClick();
            Assert.Empty(plot.Comments);
            // Adding and deleting a comment each call the renew delegate; modifying one does not.
            Assert.Equal(2, nRenew);
            // the plot refreshes the dialog after a comment is added or removed, which selects
            // the scale in the list again and raises Changed once more
            Assert.Equal(9, nChanged);
        }

        [Fact]
        public void ColorsDialogChangesTheLinesOfThePlot()
        {
            // Remembered to show that the dialog leaves the line alone until saving.
            Color clrWas = plot.Line(1).Color;
            Form dlg = Open("Colors");
            Click(dlg, "btnPenClr", PickColor(Color.Navy));
            Click(dlg, "btnMarkerClr", PickColor(Color.Lime));
            Click(dlg, "btnMaxClr", PickColor(Color.Yellow));
            Ctrl<NumericUpDown>(dlg, "numericLineWidth").Value = 3;
            Ctrl<TextBox>(dlg, "textMaxValue").Text = "2.5";
            // the second marker of the panel's nine in a row
            Rectangle rcMarkers = ((ResizableRectangle)Field(dlg, "rrMarkers")).Rectangle;
            // Each of the nine markers takes 2/18 of the width, so 3/18 is the middle of the
            // second.
            Drag(dlg, new Point(rcMarkers.Left + rcMarkers.Width * 3 / 18, rcMarkers.Top + 5), 0, 0);
            // The dialog holds its choices until they are saved, so the line still has its old
            // color.
            Assert.Equal(clrWas, plot.Line(1).Color);
            // a new font for the dialog keeps the changes not yet saved
            Answer(() => ((ContextMenuStrip)Field(dlg, "menuOnEmpty")).Items["miFont"].PerformClick(),
                   f => f.Controls.OfType<Button>().First(btn => btn.Text == "OK").PerformClick());

            // Form_PlotParams calls it when the dialog is closed by OK
            ((Form_PlotClrParams)dlg).SaveColorParams();
            MarkedLine line = plot.Line(1);
            Assert.Equal(Color.Navy.ToArgb(), line.Color.ToArgb());
            Assert.Equal(3, line.Width);
            Assert.Equal(MarkedLineType.LinePlusMarkers, line.Type);
            Assert.Equal(MarkerType.Square, line.MarkerType);
            Assert.Equal(Color.Lime.ToArgb(), line.MarkerColor.ToArgb());
            Assert.Equal(Color.Yellow.ToArgb(), plot.ColorMapMaxColor.ToArgb());
            Assert.Equal(2.5, plot.ColorMapMaxValue);
        }

        [Fact]
        public void HorScaleDialogChangesTheScaleOfThePlot()
        {
            Form dlg = Open("Hor");
            Scale scale = plot.HorScales[0];
            nChanged = nRenew = 0;
            // From -5 to 10 with step 5 the ticks are at -5, 0, 5 and 10 over pixels 100 to 440:
            // 100 + 340 × k / 3 rounds to 100, 213, 327, 440.
            Enter(Ctrl<TextBox>(dlg, "textLT"), "-5");
            Enter(Ctrl<TextBox>(dlg, "textStep"), "5");
            Assert.Equal(new int[] { 100, 213, 327, 440 }, scale.TickCoordinates);
            Ctrl<RadioButton>(dlg, "radioMinLines").Checked = true;
            // With at least six lines over this range, the scale is expected to pick a step of 2.
            Enter(Ctrl<TextBox>(dlg, "textMinLines"), "6");
            Assert.Equal(GridOrigin.ByMinLines, scale.GridOrigin);
            Assert.Equal(2, scale.GridStep);
            // Swapping the ends makes 10 the left value and -5 the right one.
            Ctrl<Button>(dlg, "btnSwapValues").PerformClick();
            Assert.Equal(10, scale.ValueLT);
            Assert.Equal(-5, scale.ValueRB);
            Ctrl<Button>(dlg, "btnFlipTicks").PerformClick();
            Assert.Equal(Side.S, scale.TicksSide);
            Click(dlg, "btnNumsClr", PickColor(Color.Blue));
            Assert.Equal(Color.Blue.ToArgb(), scale.NumbersColor.ToArgb());
            Click(dlg, "btnSelectFormat", f =>
            {
                ((ListBox)f.Controls[0]).SelectedIndex = 2;
                f.Controls.OfType<Button>().First(btn => btn.Text == "OK").PerformClick();
            });
            Assert.Equal("F2", scale.ValuesFormat);

            Ctrl<TextBox>(dlg, "textNewComment").Text = "argument";
            Ctrl<Button>(dlg, "btnAdd").PerformClick();
            Assert.Equal("argument", scale.Comments[0].Text);
            // The new comment is placed below the scale's frame.
            Assert.True(scale.Comments[0].Location.Y > scale.Frame.Bottom);
            ListView list = Ctrl<ListView>(dlg, "listComments");
            // The item is selected again before each action on the list.
            list.Items[0].Selected = true;
            Ctrl<TextBox>(dlg, "textNewComment").Text = "x";
            Ctrl<Button>(dlg, "btnModify").PerformClick();
            Assert.Equal("x", scale.Comments[0].Text);
            list.Items[0].Selected = true;
            Ctrl<Button>(dlg, "btnDelete").PerformClick();
            Assert.Empty(scale.Comments);
            // As in the plot dialog, adding and deleting call renew and modifying does not.
            // Changed is only checked to have been raised at least 11 times.
            Assert.Equal(2, nRenew);
            Assert.True(nChanged >= 11);
        }

        [Fact]
        public void VerScaleDialogTurnsTheSketchTicksWithTheScale()
        {
            Form dlg = Open("Ver");
            Scale scale = plot.VerScales[0];
            Enter(Ctrl<TextBox>(dlg, "textRB"), "-20");
            Assert.Equal(-20, scale.ValueRB);
            ScaleSketch sketch = (ScaleSketch)Field(dlg, "sketch");
            // This point is 5 pixels left of the sketch's anchor, and the sketch's first cover
            // area is expected to reach it only once the ticks face west.
            Point ptLeft = new Point(sketch.Anchor.X - 5, sketch.Anchor.Y);
            Assert.Equal(Side.E, scale.TicksSide);
            Assert.False(sketch.Cover[0].Contains(ptLeft));
            Ctrl<Button>(dlg, "btnFlipTicks").PerformClick();
            Assert.Equal(Side.W, scale.TicksSide);
            Assert.True(sketch.Cover[0].Contains(ptLeft));
        }

        [Theory]
        [InlineData("Hor")]
        [InlineData("Ver")]
        public void LineGroupMenuHidesAndShowsTheNamedPart(string kind)
        {
            Form dlg = Open(kind);
            ContextMenuStrip menu = (ContextMenuStrip)Field(dlg, "menuOnGroupLines");
            ((ToolStripMenuItem)menu.Items["miMainLine"]).PerformClick();
            Assert.False(Ctrl<CheckBox>(dlg, "checkMainLine").Visible);
            Assert.True(Ctrl<Button>(dlg, "btnLineClr").Visible);
            // The check marks are read with the menu open: the hidden main line is unchecked,
            // while inner ticks stay checked.
            menu.Show(dlg, Point.Empty);
            Assert.False(((ToolStripMenuItem)menu.Items["miMainLine"]).Checked);
            Assert.True(((ToolStripMenuItem)menu.Items["miInnerTicks"]).Checked);
            menu.Close();
        }

        [Theory]
        [InlineData("Hor", "textLT", "10", "Values on two ends must be different")]
        [InlineData("Ver", "textRB", "10", "Values on two ends must be different")]
        [InlineData("Hor", "textStep", "0", "Grid step must be > 0")]
        [InlineData("Ver", "textMinLines", "1", "Min number of Grid lines must be >= 2")]
        [InlineData("Hor", "textRB", "ten", "\"ten\" is not a number")]
        public void WrongEntryOfAScaleShowsItsMessageAndChangesNothing(string kind, string box, string txt, string message)
        {
            Form dlg = Open(kind);
            Scale scale = kind == "Hor" ? plot.HorScales[0] : plot.VerScales[0];
            int[] ticks = scale.TickCoordinates;
            nChanged = 0;
            string shown = null;
            // The entry is refused through a message box whose text is read from its private
            // msgbox_text field. For example, the horizontal scale runs from -10 to 10, so 10
            // typed at the left end matches the right end.
            Answer(() => Enter(Ctrl<TextBox>(dlg, box), txt), msg =>
            {
                shown = (string)Field(msg, "msgbox_text");
                msg.Close();
            });
            Assert.Equal(message, shown);
            // A refused entry leaves the ticks and the Changed count as they were, and the box no
            // longer shows the typed text.
            Assert.Equal(ticks, scale.TickCoordinates);
            Assert.Equal(0, nChanged);
            Assert.NotEqual(txt, Ctrl<TextBox>(dlg, box).Text);
        }

        [Fact]
        public void LineDialogChangesTheLineOfThePlot()
        {
            Form dlg = Open("Line");
            MarkedLine line = plot.Line(0);
            Ctrl<ComboBox>(dlg, "comboMarkedLineType").SelectedIndex = 1;
            Ctrl<NumericUpDown>(dlg, "numericLineWidth").Value = 4;
            Panel panel = Ctrl<Panel>(dlg, "panelLineStyles");
            // 3/10 of the width lands in the second of five style strips, which is expected to
            // give Dash.
            Raise(panel, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, panel.Width * 3 / 10, 5, 0));
            panel = Ctrl<Panel>(dlg, "panelMarkerTypes");
            // A click at this point of the marker panel is expected to select Square.
            Raise(panel, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 27 + 13, 13, 0));
            Click(dlg, "btnLineClr", PickColor(Color.Green));
            Assert.Equal(MarkedLineType.LinePlusMarkers, line.Type);
            Assert.Equal(4, line.Width);
            Assert.Equal(DashStyle.Dash, line.DashStyle);
            Assert.Equal(MarkerType.Square, line.MarkerType);
            Assert.Equal(Color.Green.ToArgb(), line.Color.ToArgb());
        }

        [Theory]
        [InlineData("Plot", "groupGrids")]
        [InlineData("Colors", "groupLines")]
        [InlineData("Hor", "groupLines")]
        [InlineData("Ver", "groupLines")]
        [InlineData("Line", "groupMarkers")]
        public void LogoShowsTheLibraryAndLayoutComesBackFromTheRegistry(string kind, string group)
        {
            Form dlg = Open(kind);
            Button logo = Ctrl<Button>(dlg, "buttonLogo");
            // The logo's center in screen coordinates, used to check where the about box appears.
            Point ptLogo = dlg.PointToScreen(Auxi_Geometry.Middle(logo.Bounds));
            AssemblyName name = typeof(Plot).Assembly.GetName();
            Answer(() => logo.PerformClick(), about =>
            {
                Assert.IsType<Form_AboutLibrary>(about);
                // The about box is expected to be centered on the logo within a pixel, or to sit
                // at Left 0.
                Assert.True(Math.Abs(about.Left + about.Width / 2 - ptLogo.X) <= 1 || about.Left == 0);
                Assert.Equal(name.Name + "\nVersion " + name.Version, about.Controls[0].Text);
                about.Close();
            });

            // The groups differ in type between dialogs, so FrameArea is read by reflection rather
            // than through one class.
            PropertyInfo frame = Field(dlg, group).GetType().GetProperty("FrameArea");
            Rectangle rcFrame = (Rectangle)frame.GetValue(Field(dlg, group));
            // The dialog is enlarged by (40, 30), and this size is expected to come back after
            // reopening.
            dlg.ClientSize += new Size(40, 30);
            // Dragging from 3 pixels inside the top-right corner by (20, 10) moves the frame by
            // the same offset.
            Drag(dlg, new Point(rcFrame.Right - 3, rcFrame.Top + 3), 20, 10);
            rcFrame.Offset(20, 10);
            Assert.Equal(rcFrame, frame.GetValue(Field(dlg, group)));
            Size size = dlg.ClientSize;
            dlg.Close();
            // Closing writes the dialog's key, which is found by the kind's index into dialogKeys.
            Assert.NotNull(Registry.CurrentUser.OpenSubKey(Auxi_DLL_Internal.PathDefinedByExecutable() + dialogKeys[
                Array.IndexOf(new[] { "Plot", "Colors", "Hor", "Ver", "Line" }, kind)]));

            dlg = Open(kind);
            // The reopened dialog reports that it restored its layout, and its size and group
            // frame match those saved on closing.
            Assert.True((bool)Field(dlg, "bRestore"));
            Assert.Equal(size, dlg.ClientSize);
            Assert.Equal(rcFrame, frame.GetValue(Field(dlg, group)));
            dlg.Close();
        }
    }
}
