/*
 * Tests MSPlot in the mover and through its two dialogs. The plot moves with its scales and is
 * resized by its corner. Form_MSPlotParams changes the board, the grid-controlling scale, the
 * comments and the order of lines at once. Form_MSPlotClrParams changes a line only when it is
 * saved. The helpers reach the dialogs' private controls and handlers by reflection. xUnit
 * disposes the class after each test, and Dispose then deletes the dialog's registry key.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using MoveGraphLibrary;
using Xunit;

namespace MoveGraphTests
{
    /// <summary>
    /// Form_MSPlotParams is shown (its lists raise events only then); the handlers of both
    /// dialogs are called as their controls call them
    /// </summary>
    public class MSPlotTests : IDisposable
    {
        // Form_MSPlotParams keeps its layout here when it closes
        readonly string dlgKey = Auxi_DLL_Internal.PathDefinedByExecutable() + "Form_MSPlotParams";

        public void Dispose()
        {
            Registry.CurrentUser.DeleteSubKeyTree(dlgKey, false);
        }

        static MSPlot NewPlot(Form form)
        {
            MSPlot plot = new MSPlot(form, new Rectangle(100, 100, 200, 160));
            plot.AddScale(form, Side.N, 0, -3, 3, GridOrigin.ByStep, 1);
            return plot;
        }

        static object Field(object obj, string name)
        {
            return obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);
        }

        /// <summary>
        /// Calls a handler with the sender and event arguments a control would pass.
        /// </summary>
        static void Call(Form dlg, string handler, object sender, EventArgs e)
        {
            dlg.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(dlg, new object[] { sender, e });
        }

        /// <summary>
        /// Builds a single left click at pt for one of the mouse handlers.
        /// </summary>
        static void Mouse(Form dlg, string handler, Control sender, Point pt)
        {
            Call(dlg, handler, sender, new MouseEventArgs(MouseButtons.Left, 1, pt.X, pt.Y, 0));
        }

        /// <summary>
        /// Drags line sample i of a dialog to x on its panel of samples
        /// </summary>
        static void DragSample(Form dlg, int i, int x)
        {
            // The positions are in the coordinates of panelLines. The drop keeps the sample's y
            // and changes only x.
            Control panel = (Control)Field(dlg, "panelLines");
            Point pt = ((List<LineSample>)Field(dlg, "lineSamples"))[i].Center;
            Mouse(dlg, "MouseDown_panelLines", panel, pt);
            Mouse(dlg, "MouseMove_panelLines", panel, new Point(x, pt.Y));
            Mouse(dlg, "MouseUp_panelLines", panel, new Point(x, pt.Y));
        }

        /// <summary>
        /// Colour of a point of the plot's area, between its grid lines, drawn on gray
        /// </summary>
        static int PixelInArea(MSPlot plot)
        {
            // The point (110,110) is drawn on gray, so a transparent board lets the gray show
            // through.
            using (Bitmap bmp = new Bitmap(400, 300))
            {
                using (Graphics grfx = Graphics.FromImage(bmp))
                {
                    grfx.Clear(Color.Gray);
                    plot.Draw(grfx);
                }
                return bmp.GetPixel(110, 110).ToArgb();
            }
        }

        static int SampleX(Form dlg, int i)
        {
            return ((List<LineSample>)Field(dlg, "lineSamples"))[i].Center.X;
        }

        [Fact]
        public void MSPlotMovesByItsAreaAndResizesByCornerWithBothHorizontalScales()
        {
            using (Form form = new Form())
            {
                MSPlot plot = NewPlot(form);
                Mover mover = new Mover(form);
                plot.IntoMover(mover, 0);
                // Every object in the mover belongs to the plot.
                Assert.Equal(mover.Count, plot.PositionsInMover);

                // Moving from (200,180) to (230,190) shifts the area to (130,110). The catch at
                // (330,270) then takes its new bottom-right corner, and the drag of (+40,+20)
                // makes it 240×180.
                Assert.True(mover.Catch(new Point(200, 180), MouseButtons.Left));
                Assert.Same(plot, mover.CaughtSource);
                mover.Move(new Point(230, 190));
                mover.Release();
                Assert.True(mover.Catch(new Point(330, 270), MouseButtons.Left));
                mover.Move(new Point(370, 290));
                mover.Release();

                Assert.Equal(new Rectangle(130, 110, 240, 180), plot.MainArea.Area);
                Assert.Equal(2, plot.HorScalesCount);
                // Each scale's RelatedRect must match the new area.
                Assert.All(plot.HorScales, scale => Assert.Equal(plot.MainArea.Area, scale.RelatedRect));
                Assert.Equal(plot.MainArea.Area, plot.VerScales[0].RelatedRect);
            }
        }

        [Fact]
        public void ParamsDialogChangesBoardScaleCommentsAndLineOrderOfThePlot()
        {
            using (Form form = new Form())
            {
                MSPlot plot = NewPlot(form);
                int renewed = 0, changed = 0;
                // InitParams links the dialog to the plot before Show. Changed is subscribed only
                // after Show.
                Form_MSPlotParams dlg = new Form_MSPlotParams(form.Font);
                dlg.InitParams(plot, "MSPlot", delegate { renewed++; });
                dlg.Show();
                dlg.Changed += delegate { changed++; };
                Assert.Same(dlg, plot.ParamsForm);

                // The default board is painted white.
                Assert.Equal(Color.White.ToArgb(), PixelInArea(plot));
                ((ComboBox)Field(dlg, "comboBoard")).SelectedIndex = (int)Board.Transparent;
                Assert.Equal(Color.Gray.ToArgb(), PixelInArea(plot));
                Assert.Equal(1, changed);

                ((ListView)Field(dlg, "listScales")).Items[1].Selected = true;
                // Selecting row 1 makes the second horizontal scale the controller of the vertical
                // grid.
                Assert.Same(plot.HorScales[1], plot.VerGridController);
                Assert.Equal(2, changed);

                ((TextBox)Field(dlg, "textNewComment")).Text = "note";
                // The handler is called with a null sender. It reads the text from textNewComment.
                Call(dlg, "Click_AddComment", null, EventArgs.Empty);
                Assert.Equal("note", plot.Comments[0].Text);
                ListView listComments = (ListView)Field(dlg, "listComments");
                listComments.Items[0].Selected = true;
                Call(dlg, "Click_btnDeleteComment", null, EventArgs.Empty);
                Assert.Empty(plot.Comments);
                // Deleting a comment removes it from both the plot and the list.
                Assert.Empty(listComments.Items);
                Assert.Equal(2, renewed);

                MarkedLine line = plot.Lines[0];
                // Sample 0 is dropped midway between samples 1 and 2, so its line moves to index
                // 1.
                DragSample(dlg, 0, (SampleX(dlg, 1) + SampleX(dlg, 2)) / 2);
                Assert.Same(line, plot.Lines[1]);
                Assert.Equal(5, changed);
                dlg.Close();
                Assert.Null(plot.ParamsForm);
            }
        }

        [Fact]
        public void ColorDialogChangesWidthDashAndMarkerOfTheLineOnSave()
        {
            using (Form form = new Form())
            {
                MSPlot plot = NewPlot(form);
                using (Form_MSPlotClrParams dlg = new Form_MSPlotClrParams(plot, 1))
                {
                    ((NumericUpDown)Field(dlg, "numericLineWidth")).Value = 4;
                    Control panelStyle = (Control)Field(dlg, "panelStyle");
                    // x = Width/6*2 + 1 falls just inside the third sixth of the style panel,
                    // which the asserts map to Dot.
                    Mouse(dlg, "MouseDown_panelStyle", panelStyle, new Point(panelStyle.Width / 6 * 2 + 1, 5));
                    Control panelMarkers = (Control)Field(dlg, "panelMarkerForms");
                    // x = Width/9 + 1 falls just inside the second ninth of the marker panel,
                    // which gives Square with LinePlusMarkers.
                    Mouse(dlg, "MouseDown_panelMarkerForm", panelMarkers, new Point(panelMarkers.Width / 9 + 1, 5));
                    // Before the save, the line still has its old width.
                    Assert.Equal(1f, plot.Lines[1].Width);

                    dlg.SaveColorParams();
                }
                MarkedLine line = plot.Lines[1];
                Assert.Equal(4f, line.Width);
                Assert.Equal(DashStyle.Dot, line.DashStyle);
                Assert.Equal(MarkedLineType.LinePlusMarkers, line.Type);
                Assert.Equal(MarkerType.Square, line.MarkerType);
                // Saving does not change the number of lines.
                Assert.Equal(MSPlot.MinLines, plot.Lines.Count);
            }
        }

        [Fact]
        public void DraggedSampleTakesThePlaceWhereItIsDroppedInBothDialogs()
        {
            using (Form form = new Form())
            {
                MSPlot plot = NewPlot(form);
                // Copies the original references, so identity can be checked after the reorder.
                List<MarkedLine> lines = new List<MarkedLine>(plot.Lines);
                Form_MSPlotParams dlg = new Form_MSPlotParams(form.Font);
                dlg.InitParams(plot, "MSPlot", null);
                dlg.Show();
                // Sample 0 is dropped just right of sample 2's centre, giving 1,2,0,3,4,5,6,7.
                // Sample 5 is dropped just left of position 1, giving 1,5,2,0,3,4,6,7. Sample 3
                // moves only 2 px past its own centre, so it stays where it is.
                DragSample(dlg, 0, SampleX(dlg, 2) + 1);
                DragSample(dlg, 5, SampleX(dlg, 1) - 1);
                DragSample(dlg, 3, SampleX(dlg, 3) + 2);
                dlg.Close();
                int[] order = { 1, 5, 2, 0, 3, 4, 6, 7 };
                for (int i = 0; i < order.Length; i++)
                {
                    Assert.Same(lines[order[i]], plot.Lines[i]);
                }

                // the colour dialog keeps its own order of copies until it is saved
                using (Form_MSPlotClrParams dlgClr = new Form_MSPlotClrParams(plot, 0))
                {
                    // Sample 7 is dropped left of sample 0. The plot is unchanged until the dialog
                    // saves.
                    DragSample(dlgClr, 7, SampleX(dlgClr, 0) - 1);
                    Assert.Same(lines[1], plot.Lines[0]);
                    dlgClr.SaveColorParams();
                }
                Assert.Equal(lines[7].Color.ToArgb(), plot.Lines[0].Color.ToArgb());
                Assert.Equal(lines[1].Color.ToArgb(), plot.Lines[1].Color.ToArgb());
            }
        }

        [Fact]
        public void ScaleRowsSelectHorizontalScalesFirstThenVerticalOnes()
        {
            using (Form form = new Form())
            {
                MSPlot plot = NewPlot(form);
                // Adding a vertical scale on the east side gives two vertical scales, so rows 0
                // and 1 are horizontal and rows 2 and 3 are vertical.
                plot.AddScale(form, Side.E, 0, 0, 1, GridOrigin.ByStep, 0.5);
                plot.HorScaleSelected = 1;
                Form_MSPlotParams dlg = new Form_MSPlotParams(form.Font);
                dlg.InitParams(plot, "MSPlot", null);
                dlg.Show();
                ListView list = (ListView)Field(dlg, "listScales");
                // The row shown as selected reflects HorScaleSelected = 1.
                Assert.True(list.Items[1].Selected);

                // Row 3 is the second vertical scale. Selecting it changes only VerScaleSelected
                // and sets the horizontal grid controller.
                list.Items[3].Selected = true;
                Assert.Equal(1, plot.VerScaleSelected);
                Assert.Equal(1, plot.HorScaleSelected);
                Assert.Same(plot.VerScales[1], plot.HorGridController);

                // Row 0 selects the first horizontal scale and leaves the vertical choice at 1.
                list.Items[0].Selected = true;
                Assert.Equal(0, plot.HorScaleSelected);
                Assert.Equal(1, plot.VerScaleSelected);
                dlg.Close();
            }
        }
    }
}
