/*
 * Tests plots, their scales, the formula interpreter, a trackbar and clipboard copying, all on
 * Form objects that are never shown. Several tests build the same plot with NewPlot. Mouse drags
 * go through a Mover in the order Catch, Move, Release, which Drag wraps up. Formulas are turned
 * into a polish list by FunctionInterpreter.Analyse and then evaluated by Calculate, or Analyse
 * reports an error code and place. Saving writes the plot to the registry and to a memory stream,
 * and AssertSamePlots compares each copy with the source.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.Win32;
using MoveGraphLibrary;
using Xunit;

namespace MoveGraphTests
{
    public class PlotTests
    {
        /// <summary>
        /// Builds a 200 by 100 plotting area at (100,100). The horizontal scale runs from 0 to 100
        /// with step 20, and the vertical one from 10 to -10 with 4 minimal grid lines; later tick
        /// coordinates bear these out. The blue title becomes the plot's comment 0.
        /// </summary>
        static Plot NewPlot(Form form)
        {
            Plot plot = new Plot(form, new Rectangle(100, 100, 200, 100), Side.S, 0, 100, GridOrigin.ByStep, 20,
                                 Side.W, 10, -10, GridOrigin.ByMinLines, 4);
            plot.AddComment(0.5, -10, "title", form.Font, 0, Color.Blue);
            return plot;
        }

        /// <summary>
        /// Presses the left button at pt and asserts that something is caught there, then moves by
        /// (dx, dy) and releases.
        /// </summary>
        static void Drag(Mover mover, Point pt, int dx, int dy)
        {
            Assert.True(mover.Catch(pt, MouseButtons.Left));
            mover.Move(new Point(pt.X + dx, pt.Y + dy));
            mover.Release();
        }

        [Fact]
        public void PlotMovesByItsAreaResizesByCornerAndItsScaleMovesAlone()
        {
            using (Form form = new Form())
            {
                Plot plot = NewPlot(form);
                Mover mover = new Mover(form);
                // Registered at position 0 of an empty mover, so the mover's count must equal the
                // number of positions the plot takes.
                plot.IntoMover(mover, 0);
                Assert.Equal(mover.Count, plot.PositionsInMover);
                Scale hor = plot.HorScales[0];
                Point ptComment = plot.Comments[0].Location;

                // (200,150) lies inside the plotting area and away from its corners, so the whole
                // plot moves. The area, the scale's related rectangle and the title all shift by
                // (30,10).
                Drag(mover, new Point(200, 150), 30, 10);
                Assert.Equal(new Rectangle(130, 110, 200, 100), plot.PlottingArea);
                Assert.Equal(plot.PlottingArea, hor.RelatedRect);
                Assert.Equal(new Point(ptComment.X + 30, ptComment.Y + 10), plot.Comments[0].Location);

                // (330,210) is the bottom right corner of the moved area (130+200, 110+100), so a
                // RectCorners object catches it. Dragging it by (40,40) makes the area 240 by 140.
                Assert.True(mover.Catch(new Point(330, 210), MouseButtons.Left));
                Assert.IsType<RectCorners>(mover.CaughtSource);
                mover.Move(new Point(370, 250));
                mover.Release();
                Assert.Equal(new Rectangle(130, 110, 240, 140), plot.PlottingArea);
                // Values 0 to 100 by 20 give five intervals over 240 pixels, 48 each: 130, 178,
                // 226, 274, 322, 370.
                Assert.Equal(new int[] { 130, 178, 226, 274, 322, 370 }, hor.TickCoordinates);

                // The frame is read before the drag for comparison. A catch 2 pixels above its
                // bottom takes the scale itself, and the 20-pixel drag moves only the scale,
                // leaving the plotting area as it was.
                Rectangle rcFrame = hor.Frame;
                Assert.True(mover.Catch(new Point(200, rcFrame.Bottom - 2), MouseButtons.Left));
                Assert.Same(hor, mover.CaughtSource);
                mover.Move(new Point(200, rcFrame.Bottom + 18));
                mover.Release();
                Assert.Equal(rcFrame.Top + 20, hor.Frame.Top);
                Assert.Equal(new Rectangle(130, 110, 240, 140), plot.PlottingArea);
            }
        }

        [Fact]
        public void FormulaAndDelegateDrawTheSameCurve()
        {
            using (Form form = new Form())
            {
                Plot plot = NewPlot(form);
                List<Elem> polish = new List<Elem>();
                int iError, iPlace;
                // This is the same function as the delegate used in the second pass.
                Assert.True(FunctionInterpreter.Analyse("sin(x/10)*x/10", ref polish, out iError, out iPlace));
                Bitmap[] bmps = { new Bitmap(400, 300), new Bitmap(400, 300) };
                // Each pass draws the plot and the curve into its own bitmap: the first from the
                // polish list, the second from the delegate.
                for (int i = 0; i < 2; i++)
                {
                    using (Graphics grfx = Graphics.FromImage(bmps[i]))
                    {
                        plot.Draw(grfx);
                        if (i == 0)
                        {
                            plot.DrawYofX(grfx, new PlotAuxi(1, SegmentLocation.Anywhere), polish);
                        }
                        else
                        {
                            plot.DrawYofX(grfx, new PlotAuxi(1, SegmentLocation.Anywhere), x => Math.Sin(x / 10) * x / 10);
                        }
                    }
                }
                int nRed = 0;
                for (int x = 100; x < 300; x++)
                {
                    for (int y = 100; y < 200; y++)
                    {
                        Assert.Equal(bmps[0].GetPixel(x, y), bmps[1].GetPixel(x, y));
                        nRed += bmps[0].GetPixel(x, y).ToArgb() == plot.Line(1).Color.ToArgb() ? 1 : 0;
                    }
                }
                Assert.True(nRed > 100);
            }
        }

        [Fact]
        public void FormulaGivesItsValueOrItsError()
        {
            List<Elem> polish = new List<Elem>();
            int iError, iPlace;
            double val = 0;
            // Multiplication goes first: 2+3*2 = 8.
            Assert.True(FunctionInterpreter.Analyse("2+3*x", ref polish, out iError, out iPlace));
            Assert.True(FunctionInterpreter.Calculate(polish, 2, ref val));
            Assert.Equal(8, val);
            // An unclosed bracket fails with place -1. The polish list comes back empty even
            // though it still held the list of the previous formula.
            Assert.False(FunctionInterpreter.Analyse("sin(", ref polish, out iError, out iPlace));
            Assert.Equal("Number of  (  more than number of   )", FunctionInterpreter.GetErrorMessage(iError));
            Assert.Equal(-1, iPlace);
            Assert.Empty(polish);
        }

        /// <summary>
        /// Worked cases: (2+3)*2 = 10. 0-2-3 = -5 and 8/2/2 = 2 group from the left. 2^3^2 = 64 is
        /// (2^3)^2, not 2^9 = 512. 1+sqrt(16)*2^2 = 1+4*4 = 17. -3+ln(e^2)*3 = 3, with capital X
        /// also taken as the argument. Last is the arctangent of 2.
        /// </summary>
        [Theory]
        [InlineData("(2+3)*x", 2, 10)]
        [InlineData("x-2-3", 0, -5)]
        [InlineData("8/x/2", 2, 2)]
        [InlineData("2^3^x", 2, 64)]
        [InlineData("1+sqrt(x)*2^2", 16, 17)]
        [InlineData("-x+ln(exp(2))*X", 3, 3)]
        [InlineData("arctg(x)", 2, 1.1071487177940904)]
        public void OperationsGoByTheirPrioritiesAndFunctionsGiveTheirValues(string formula, double arg, double result)
        {
            List<Elem> polish = new List<Elem>();
            int iError, iPlace;
            double val = 0;
            Assert.True(FunctionInterpreter.Analyse(formula, ref polish, out iError, out iPlace));
            Assert.True(FunctionInterpreter.Calculate(polish, arg, ref val));
            // Compared to 9 decimal places.
            Assert.Equal(result, val, 9);
        }

        /// <summary>
        /// The place is the zero-based index of the offending character: ')' at 1, the 'x' after
        /// the digit at 1, the 'x' after "sin" at 5, "foo" starting at 2, the second '*' at 2, the
        /// second '(' at 3 and the '-' at 2. It is -1 when the formula ends too early.
        /// </summary>
        [Theory]
        [InlineData("x)+(1", 1, "Error with brackets -  ) before (")]
        [InlineData("2x", 1, "Bad environment for operand")]
        [InlineData("1+sinx", 5, "Missing  (  before argument of function")]
        [InlineData("x*foo(x)", 2, "Undefined function")]
        [InlineData("x**2", 2, "Lost operand before the operation")]
        [InlineData("(x)(x)", 3, "Bad place for  (")]
        [InlineData("x*-1", 2, "Missing operand or  (  before this minus")]
        [InlineData("x+", -1, "Missing operand at the end")]
        public void ErrorIsReportedWithItsPlace(string formula, int place, string message)
        {
            List<Elem> polish = new List<Elem>();
            int iError, iPlace;
            Assert.False(FunctionInterpreter.Analyse(formula, ref polish, out iError, out iPlace));
            Assert.Equal(place, iPlace);
            Assert.Equal(message, FunctionInterpreter.GetErrorMessage(iError));
        }

        [Fact]
        public void ScaleGivesCoordinatesOfItsGridValues()
        {
            using (Form form = new Form())
            {
                Rectangle rc = new Rectangle(100, 100, 200, 100);
                // Runs from 10 to -10 over a 100-pixel height. A grid step of 5 gives four
                // intervals of 25 pixels.
                Scale ver = new Scale(form, 10, -10, GridOrigin.ByMinLines, 4, false, false, rc, LineDir.Ver, 0.0, Side.E,
                                      new Lining(TextBasis.E, 0, 0, 0));
                Assert.Equal(5, ver.GridStep);
                Assert.Equal(new int[] { 200, 175, 150, 125, 100 }, ver.TickCoordinates);
                // Six minimal lines bring the step down to 2, giving eleven ticks 10 pixels apart.
                // After SwapEndValues the coordinates run from 100 up to 200.
                ver.MinGridLines = 6;
                Assert.Equal(2, ver.GridStep);
                Assert.True(ver.SwapEndValues());
                Assert.Equal(new int[] { 100, 110, 120, 130, 140, 150, 160, 170, 180, 190, 200 }, ver.TickCoordinates);

                // The given ends 0.3 and 9.6 come back as 0 and 10. Step 2 then gives five
                // 40-pixel intervals over the 200-pixel width.
                Scale hor = new Scale(form, 0.3, 9.6, GridOrigin.ByStep, 2, true, true, rc, LineDir.Hor, 1.0, Side.N,
                                      new Lining(TextBasis.N, 0, 0, 0));
                Assert.Equal(0, hor.ValueLT);
                Assert.Equal(10, hor.ValueRB);
                Assert.Equal(new int[] { 100, 140, 180, 220, 260, 300 }, hor.TickCoordinates);
                // With 3 minimal lines over 0..10 the step becomes 5.
                hor.GridOrigin = GridOrigin.ByMinLines;
                hor.MinGridLines = 3;
                Assert.Equal(5, hor.GridStep);
            }
        }

        static void AssertSamePlots(Plot src, Plot copy)
        {
            Assert.NotNull(copy);
            Assert.Equal(src.ID, copy.ID);
            Assert.Equal(src.PlottingArea, copy.PlottingArea);
            Assert.Equal(src.Underlayer.BackColor, copy.Underlayer.BackColor);
            Assert.Equal(src.HorScalesCount, copy.HorScalesCount);
            Assert.Equal(src.VerScalesCount, copy.VerScalesCount);
            for (int i = 0; i < src.HorScalesCount; i++)
            {
                Assert.Equal(src.HorScales[i].ValueLT, copy.HorScales[i].ValueLT);
                Assert.Equal(src.HorScales[i].ValueRB, copy.HorScales[i].ValueRB);
                Assert.Equal(src.HorScales[i].TickCoordinates, copy.HorScales[i].TickCoordinates);
                Assert.Equal(src.HorScales[i].Frame, copy.HorScales[i].Frame);
            }
            Assert.Equal(src.VerScales[0].TickCoordinates, copy.VerScales[0].TickCoordinates);
            Assert.Equal(src.VerScales[0].Comments[0].Location, copy.VerScales[0].Comments[0].Location);
            Assert.Equal(src.Comments.Count, copy.Comments.Count);
            Assert.Equal(src.Comments[0].Text, copy.Comments[0].Text);
            Assert.Equal(src.Comments[0].Location, copy.Comments[0].Location);
            Assert.Equal(src.Lines.Count, copy.Lines.Count);
            Assert.Equal(src.Line(2).Color.ToArgb(), copy.Line(2).Color.ToArgb());
        }

        [Fact]
        public void PlotComesBackFromRegistryAndFile()
        {
            using (Form form = new Form())
            {
                Plot plot = NewPlot(form);
                // The changes below set values other than those NewPlot gives, so defaults alone
                // cannot make the copy match.
                plot.AddScale(form, Side.N, 0, 5, 1, GridOrigin.ByMinLines, 3);
                plot.HorScales[0].SwapEndValues();
                plot.HorScales[1].Move(0, -30);
                plot.VerScales[0].AddComment(new CommentToRect(form, plot.VerScales[0].LineRect, new Point(60, 150), "y", form.Font, 90, Color.Red));
                plot.Underlayer.Transparency = 0.5;
                plot.Comments[0].Move(15, -5);
                plot.Line(2).Color = Color.Olive;

                const string strKey = "Software\\MoveGraphTests_PlotRoundTrip";
                // Uses a key of its own under CurrentUser. The finally block closes and deletes it
                // even when the comparison fails.
                RegistryKey regkey = Registry.CurrentUser.CreateSubKey(strKey);
                try
                {
                    plot.IntoRegistry(regkey, "P");
                    AssertSamePlots(plot, Plot.FromRegistry(form, regkey, "P"));
                }
                finally
                {
                    regkey.Close();
                    Registry.CurrentUser.DeleteSubKeyTree(strKey);
                }

                MemoryStream stream = new MemoryStream();
                plot.IntoFile(new BinaryWriter(stream));
                // Rewound so FromFile reads from the first byte IntoFile wrote.
                stream.Position = 0;
                AssertSamePlots(plot, Plot.FromFile(form, new BinaryReader(stream)));
            }
        }

        [Fact]
        public void SliderMovesAlongTheTrackAndGivesItsValue()
        {
            using (Form form = new Form())
            {
                // The track runs from (100,50) to (300,50) with the slider at coefficient 0.5,
                // that is x 200. (200,62), 12 pixels below the track, still catches the slider.
                Trackbar trackbar = new Trackbar(form, Side.N, new Point(100, 50), new Point(300, 50), 0.5, true, 3, 5, 11, null);
                Mover mover = new Mover(form);
                trackbar.IntoMover(mover, 0);
                Assert.True(mover.Catch(new Point(200, 62), MouseButtons.Left));
                Assert.Same(trackbar.Slider, mover.CaughtSource);
                mover.Move(new Point(250, 80));
                // The first move puts the slider at x 250, coefficient (250-100)/200 = 0.75. As
                // the assertion shows, the second move past the track's end at 300 leaves it at
                // 0.75, not 1.
                mover.Move(new Point(350, 80));
                mover.Release();
                Assert.Equal(0.75, trackbar.SliderPositionCoefficient, 6);
                Assert.Equal(new Rectangle(100, 50, 200, 20), trackbar.SliderArea);
            }
        }

        [Fact]
        public void PlotPictureIsDrawnForClipboardAndPlotStaysInPlace()
        {
            using (Form form = new Form())
            {
                Plot plot = NewPlot(form);
                Rectangle rcAround = plot.RectAround, rcDrawn = Rectangle.Empty;
                // The callback reads RectAround while drawing, and it has the plot's size at
                // (0,0), so the plot is drawn shifted to the picture's origin. The PlottingArea
                // check afterwards shows the plot is put back.
                plot.IntoClipboard(grfx => { rcDrawn = plot.RectAround; plot.Draw(grfx); }, CopyPart.FullPlotArea, Color.White, Color.White);
                Assert.Equal(new Rectangle(Point.Empty, rcAround.Size), rcDrawn);
                Assert.Equal(new Rectangle(100, 100, 200, 100), plot.PlottingArea);
                // Mono's X11 clipboard keeps no pictures
                if (Clipboard.ContainsImage())
                {
                    Assert.Equal(rcAround.Size, Clipboard.GetImage().Size);
                }
            }
        }
    }
}
