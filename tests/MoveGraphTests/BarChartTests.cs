/*
 * Tests BarChart in four ways: moving and resizing it with its scales through a Mover, drawing it
 * with the scales shown and hidden, tuning it live through Form_BarChartParams, and checking the
 * limits of its fill coefficients and colour reordering. The helpers use reflection to read
 * private fields and call non-public handlers, and they raise mouse events directly on a control,
 * so no real mouse or message loop is needed. The dialog test deletes the registry key named after
 * the dialog before and after it runs, because a second dialog is checked for the group positions
 * the first one left behind.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using MoveGraphLibrary;
using Xunit;

namespace MoveGraphTests
{
    public class BarChartTests
    {
        /// <summary>
        /// The chart sits on a 200×150 area at (100,100) and has three data sets of four values.
        /// The values run from 8 to 41, and the scale and pixel assertions below depend on that
        /// range.
        /// </summary>
        static BarChart NewChart(Form form)
        {
            return new BarChart(form, new Rectangle(100, 100, 200, 150),
                                new double[,] { { 12, 30, 25, 41 }, { 20, 17, 36, 28 }, { 8, 24, 31, 15 } });
        }

        /// <summary>
        /// Reads a non-public instance field by name. If the name is wrong, GetField returns null
        /// and the call throws a NullReferenceException.
        /// </summary>
        static T Field<T>(object obj, string name)
        {
            return (T)obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);
        }

        /// <summary>
        /// Invokes a non-public instance method, such as a dialog's event handler, with the
        /// arguments given.
        /// </summary>
        static void Call(object obj, string name, params object[] args)
        {
            obj.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(obj, args);
        }

        static void Raise(Control ctrl, string method, MouseButtons button, Point pt)
        {
            // The lookup asks for the overload that takes MouseEventArgs, so it finds the
            // control's own On... mouse handler. The event carries one click and no wheel delta.
            ctrl.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(MouseEventArgs) }, null)
                .Invoke(ctrl, new object[] { new MouseEventArgs(button, 1, pt.X, pt.Y, 0) });
        }

        /// <summary>
        /// Sends a down, a single move and an up. The whole drag is therefore one jump to pt + (dx,
        /// dy), with no steps in between.
        /// </summary>
        static void Drag(Control ctrl, Point pt, int dx, int dy)
        {
            Raise(ctrl, "OnMouseDown", MouseButtons.Left, pt);
            Raise(ctrl, "OnMouseMove", MouseButtons.Left, pt + new Size(dx, dy));
            Raise(ctrl, "OnMouseUp", MouseButtons.Left, pt + new Size(dx, dy));
        }

        /// <summary>
        /// Counts the pixels inside rc whose brightness is under 0.3. The tests use this to tell
        /// whether scale text was drawn in an area.
        /// </summary>
        static int DarkPixels(Bitmap bmp, Rectangle rc)
        {
            int n = 0;
            for (int x = rc.Left; x < rc.Right; x++)
                for (int y = rc.Top; y < rc.Bottom; y++)
                    if (bmp.GetPixel(x, y).GetBrightness() < 0.3) n++;
            return n;
        }

        [Fact]
        public void ChartMovesAndResizesWithItsScalesAndDrawsThem()
        {
            using (Form form = new Form())
            {
                BarChart chart = NewChart(form);
                Mover mover = new Mover(form);
                chart.IntoMover(mover, 0);
                // IntoMover with position 0 puts three movable objects into the mover.
                Assert.Equal(3, mover.Count);

                // The point (200,170) is well inside the area, so the chart is caught for moving,
                // not resizing. The move of (+30,+10) shifts the area to (130,110,200,150).
                Assert.True(mover.Catch(new Point(200, 170), MouseButtons.Left));
                Assert.Same(chart, mover.CaughtSource);
                mover.Move(new Point(230, 180));
                mover.Release();
                // After the move, the bottom-right corner is at (330,260), so (332,262) catches
                // that corner. Dragging it by (+20,-20) gives 220×130.
                Assert.True(mover.Catch(new Point(332, 262), MouseButtons.Left));
                mover.Move(new Point(352, 242));
                mover.Release();
                Assert.Equal(new Rectangle(130, 110, 220, 130), chart.Underlayer.Area);
                // The numeric scale follows the area. Its ticks split the 130-pixel height into
                // five steps of 26, from the bottom at 240 up to the top at 110.
                Assert.Equal(chart.Underlayer.Area, chart.NumScale.RelatedRect);
                // values 8..41 over the base level 0: the scale goes from 50 down to 0 by tens
                Assert.Equal(new int[] { 240, 214, 188, 162, 136, 110 }, chart.NumScale.TickCoordinates);

                // The first bitmap is drawn with both scales shown and the second with both
                // hidden. Comparing the two shows where scale text is painted.
                Bitmap[] bmps = { new Bitmap(400, 300), new Bitmap(400, 300) };
                for (int i = 0; i < 2; i++)
                {
                    // The chained assignment sets both flags to true for i = 0 and to false for i
                    // = 1.
                    chart.ShowNumScale = chart.ShowTextScale = i == 0;
                    using (Graphics grfx = Graphics.FromImage(bmps[i]))
                    {
                        grfx.Clear(Color.White);
                        chart.Draw(grfx);
                    }
                }
                // the first bar of set 0 (12) goes from 240 up to 209 at x 141..152
                Assert.Equal(Color.Blue.ToArgb(), bmps[1].GetPixel(146, 220).ToArgb());
                // y = 205 lies above the bar's top at 209, so the white background shows there.
                Assert.Equal(Color.White.ToArgb(), bmps[1].GetPixel(146, 205).ToArgb());
                // rcNumbers covers x 100..128, left of the area that starts at 130. rcTexts covers
                // y 246..266, below the area's bottom at 240. Both lie outside the area, so the
                // bars never reach them.
                Rectangle rcNumbers = new Rectangle(100, 100, 28, 150), rcTexts = new Rectangle(130, 246, 220, 20);
                Assert.True(DarkPixels(bmps[0], rcNumbers) > 20 && DarkPixels(bmps[0], rcTexts) > 20);
                // With the scales hidden, neither strip may hold a single dark pixel.
                Assert.Equal(0, DarkPixels(bmps[1], rcNumbers) + DarkPixels(bmps[1], rcTexts));
            }
        }

        [Fact]
        public void DialogTunesTheChartAtOnce()
        {
            // The key sits under HKCU, built from the executable's path plus the dialog's name.
            // Passing false means an absent key raises no exception.
            string strKey = Auxi_DLL_Internal.PathDefinedByExecutable() + "Form_BarChartParams";
            Registry.CurrentUser.DeleteSubKeyTree(strKey, false);
            using (Form form = new Form())
            {
                BarChart chart = NewChart(form);
                int nRenew = 0, nChanged = 0;
                Rectangle rcMoved;
                // The third argument is the renew callback, which counts its calls in nRenew. The
                // last argument is the dialog's location.
                using (Form_BarChartParams dlg = new Form_BarChartParams(chart, "Bars", () => nRenew++, Point.Empty))
                {
                    dlg.Show();
                    dlg.Changed += (s, e) => nChanged++;
                    Assert.Same(dlg, chart.ParamsForm);

                    // the first colour dropped beyond the last sample goes to the end
                    List<RectInsideRect> samples = Field<List<RectInsideRect>>(dlg, "samples");
                    // The press lands 3 px inside the first sample, and the move goes 200 px to
                    // the right, past the last sample.
                    Point pt = samples[0].Location + new Size(3, 3);
                    Raise(dlg, "OnMouseDown", MouseButtons.Left, pt);
                    Raise(dlg, "OnMouseMove", MouseButtons.Left, pt + new Size(200, 0));
                    // During the drag, the sample's right side is held at the right edge of
                    // rrSamples, not at the mouse position.
                    Assert.Equal(Field<ResizableRectangle>(dlg, "rrSamples").Rectangle.Right, samples[0].Location.X + samples[0].Width);
                    Raise(dlg, "OnMouseUp", MouseButtons.Left, pt + new Size(200, 0));
                    // The colours start as Blue, Red, Green, as the last test shows. Moving the
                    // first one to the end gives Red, Green, Blue.
                    Assert.Equal(new Color[] { Color.Red, Color.Green, Color.Blue }, chart.Colors);

                    // the start of the coloured part moved to the start of the strip
                    TwoEndFiller filler = Field<TwoEndFiller>(dlg, "filler");
                    Rectangle rcStrip = filler.Rectangle;
                    // xStart is where the coloured part begins while EmptyStartPart is 0.2. The
                    // drag ends 5 px left of the strip, and the start is clamped to 0.
                    int xStart = rcStrip.Left + Convert.ToInt32(rcStrip.Width * 0.2);
                    Drag(dlg, new Point(xStart, rcStrip.Top), rcStrip.Left - 5 - xStart, 0);
                    Assert.Equal(0, chart.EmptyStartPart);
                    // The last argument is the precision, in decimal places, used to compare these
                    // doubles.
                    Assert.Equal(0.8, chart.ColoredPart, 9);

                    TextBox textBase = Field<TextBox>(dlg, "textBaseLevel");
                    textBase.Text = "60";
                    // Setting the text alone does not change the chart. The Return key passes the
                    // value to BaseLevel, and NumScale.ValueLT follows it.
                    Call(dlg, "KeyDown_textBaseLevel", textBase, new KeyEventArgs(Keys.Return));
                    Assert.Equal(60, chart.BaseLevel);
                    Assert.Equal(60, chart.NumScale.ValueLT);

                    CheckBox checkNum = Field<CheckBox>(dlg, "checkNumScale");
                    checkNum.Checked = false;
                    // Changing Checked in code does not run the dialog's handler, so the test
                    // calls the click handler itself, as the check box would.
                    Call(dlg, "Click_checkNumScale", checkNum, EventArgs.Empty);
                    Assert.False(chart.ShowNumScale);

                    Field<TextBox>(dlg, "textNewComment").Text = "Sales";
                    // PerformClick runs the Add button's handler, which takes the text from
                    // textNewComment.
                    Field<Button>(dlg, "btnAdd").PerformClick();
                    Assert.Equal("Sales", chart.Comments[0].Text);
                    Field<ListView>(dlg, "listComments").Items[0].Selected = true;
                    Field<Button>(dlg, "btnDelete").PerformClick();
                    Assert.Empty(chart.Comments);
                    // These totals count the renew callbacks and Changed events raised by the
                    // steps above. Changed was subscribed after Show.
                    Assert.Equal(3, nRenew);
                    Assert.Equal(6, nChanged);

                    // a group moves by its frame with its elements
                    ArbitraryGroup group = Field<ArbitraryGroup>(dlg, "groupColors");
                    Rectangle rcGroup = group.FrameArea, rcSamples = Field<ResizableRectangle>(dlg, "rrSamples").Rectangle;
                    // The point (Right - 3, Bottom - 3) lies on the group's frame. Dragging it
                    // moves the frame and rrSamples inside it by the same (12, 5).
                    Drag(dlg, new Point(rcGroup.Right - 3, rcGroup.Bottom - 3), 12, 5);
                    Assert.Equal(rcGroup.Location + new Size(12, 5), group.FrameArea.Location);
                    // Keeps the moved frame to compare with the one in the next dialog.
                    rcMoved = group.FrameArea;
                    Assert.Equal(rcSamples.Location + new Size(12, 5), Field<ResizableRectangle>(dlg, "rrSamples").Rectangle.Location);
                    dlg.Close();
                    Assert.Null(chart.ParamsForm);
                }
                // the next dialog comes with the groups where they were left
                using (Form_BarChartParams dlg = new Form_BarChartParams(chart, "Bars", null, Point.Empty))
                {
                    dlg.Show();
                    Assert.Equal(rcMoved, Field<ArbitraryGroup>(dlg, "groupColors").FrameArea);
                    dlg.Close();
                }
            }
            // Deletes the key again so that later runs do not start with the layout saved by this
            // one.
            Registry.CurrentUser.DeleteSubKeyTree(strKey, false);
        }

        [Fact]
        public void FillCoefficientsStayInsideTheSegment()
        {
            using (Form form = new Form())
            {
                BarChart chart = NewChart(form);
                // 0.5 + 0.6 would end past the end of the segment, so the call is rejected. The
                // same happens below for a negative start and for a zero coloured part.
                Assert.False(chart.FillCoefficients(0.5, 0.6));
                Assert.False(chart.FillCoefficients(-0.1, 0.5));
                Assert.False(chart.FillCoefficients(0.3, 0));
                // None of the rejected calls changed the chart; EmptyStartPart is still 0.2.
                Assert.Equal(0.2, chart.EmptyStartPart);
                // 0.1 + 0.9 ends exactly at 1, which is accepted.
                Assert.True(chart.FillCoefficients(0.1, 0.9));

                // the ends of the filler never cross nor leave the strip
                TwoEndFiller filler = new TwoEndFiller(new Rectangle(0, 0, 190, 4), 0.1, 0.5);
                // Node 1 is pulled far past the strip's right end, yet the filled part still ends
                // inside the strip. Its coefficients are then accepted by the chart.
                filler.MoveNode(1, 0, 0, new Point(500, 0), MouseButtons.Left);
                Assert.True(filler.LeftEmpty + filler.FilledPart <= 1);
                Assert.True(chart.FillCoefficients(filler.LeftEmpty, filler.FilledPart));
                // Node 0 is pushed to x = 300, beyond the strip. The filled part stops at 4 px,
                // that is 4 / 190 of the width.
                filler.MoveNode(0, 0, 0, new Point(300, 0), MouseButtons.Left);
                Assert.Equal(4, filler.FilledPart * 190, 6);
                // Node 2 is shifted by dx = -400 and ends with no empty part at the start.
                filler.MoveNode(2, -400, 0, Point.Empty, MouseButtons.Left);
                Assert.Equal(0, filler.LeftEmpty);
            }
        }

        [Fact]
        public void MovedColourShiftsThoseBetween()
        {
            using (Form form = new Form())
            {
                BarChart chart = NewChart(form);
                // Adding Black makes the list Blue, Red, Green, Black.
                chart.Colors.Add(Color.Black);
                // Black moves from index 3 to index 0, and the colours between shift one place to
                // the right.
                Assert.True(chart.MoveColor(3, 0));
                Assert.Equal(new Color[] { Color.Black, Color.Blue, Color.Red, Color.Green }, chart.Colors);
                // Blue moves from index 1 to index 2, and Red shifts back to index 1.
                Assert.True(chart.MoveColor(1, 2));
                Assert.Equal(new Color[] { Color.Black, Color.Red, Color.Blue, Color.Green }, chart.Colors);
                // Index 4 is past the last colour at index 3, so the call returns false.
                Assert.False(chart.MoveColor(0, 4));
            }
        }
    }
}
