/*
 * Tests that MoveGraphLibrary objects built from Windows Forms controls can be moved and resized
 * through a Mover using simulated mouse drags. NewControls places eight controls at fixed bounds
 * on a form, and AllKinds wraps them into an outer ElasticGroup that holds one element of each
 * kind. Drag catches a point, moves the mouse in twenty steps and releases it. The tests then
 * check the frame geometry, whole-group movement, comments that move on their own or follow their
 * control, dominant-control size limits, and the Resizing value derived from a control's size
 * limits.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using MoveGraphLibrary;
using Xunit;

namespace MoveGraphTests
{
    public class ElasticFamilyTests
    {
        /// <summary>
        /// Solitary button, commented text box, LTP text box, dominant panel with two buttons,
        /// inner group of two check boxes
        /// </summary>
        internal static Control[] NewControls(Form form)
        {
            // The two arrays pair by index, so rects[i] becomes the bounds of ctrls[i]; the tests
            // below depend on both these indices and these coordinates.
            Control[] ctrls = { new Button(), new TextBox(), new TextBox(), new Panel(), new Button(), new Button(), new CheckBox(), new CheckBox() };
            Rectangle[] rects = { new Rectangle(40, 50, 90, 26), new Rectangle(150, 100, 100, 24), new Rectangle(40, 140, 60, 24),
                                  new Rectangle(40, 200, 140, 90), new Rectangle(190, 200, 60, 26), new Rectangle(190, 230, 60, 26),
                                  new Rectangle(50, 340, 100, 22), new Rectangle(50, 366, 100, 22) };
            for (int i = 0; i < ctrls.Length; i++)
            {
                ctrls[i].Text = "ctrl " + i;
                ctrls[i].Bounds = rects[i];
                form.Controls.Add(ctrls[i]);
            }
            // These limits keep the panel between 80x50 and 260x160; the dominant-control test
            // expects its drags to be clamped to exactly these sizes.
            ctrls[3].MinimumSize = new Size(80, 50);
            ctrls[3].MaximumSize = new Size(260, 160);
            return ctrls;
        }

        internal static ElasticGroup AllKinds(Form form, Control[] c)
        {
            // The int array gives the spaces that the first test expects around the elements: 12
            // on the left, 8 above (plus the title height), 14 on the right and 16 below.
            ElasticGroup group = new ElasticGroup(form, new ElasticGroupElement[] {
                new ElasticGroupElement(new SolitaryControl(c[0])),
                new ElasticGroupElement(new CommentedControl(form, c[1], Side.W, "Commented")),
                new ElasticGroupElement(new CommentedControlLTP(form, c[2], Side.E, SideAlignment.Center, 4, "LTP", new Font("Serif", 11), Color.Red)),
                new ElasticGroupElement(new DominantControl(new Control[] { c[3], c[4], c[5] })),
                new ElasticGroupElement(new ElasticGroup(form, new Control[] { c[6], c[7] }, "Inner")) },
                new int[] { 12, 8, 14, 16 }, "Outer");
            // The title font is set after construction; the first test measures "Outer" in this
            // font to find the title height within the frame.
            group.TitleFont = new Font("Serif", 12, FontStyle.Bold);
            return group;
        }

        static void Drag(Mover mover, Point pt, int dx, int dy)
        {
            // The catch is asserted, so a point that misses fails here rather than at a later
            // location check.
            Assert.True(mover.Catch(pt, MouseButtons.Left));
            for (int i = 1; i <= 20; i++)
            {
                // Integer division makes the intermediate steps uneven (dx = 30 gives 1 at i = 1),
                // but at i = 20 the pointer lands exactly on pt plus (dx, dy).
                mover.Move(new Point(pt.X + dx * i / 20, pt.Y + dy * i / 20));
            }
            mover.Release();
        }

        [Fact]
        public void GroupOfEveryKindMovesByItsFrameAndItsFrameFollowsAnElement()
        {
            using (Form form = new Form())
            {
                Control[] ctrls = NewControls(form);
                ElasticGroup group = AllKinds(form, ctrls);
                Mover mover = new Mover(form);
                group.IntoMover(mover, 0);
                // Counts the positions that IntoMover registered for the whole group, starting at
                // position 0.
                Assert.Equal(11, mover.Count);
                Rectangle rcElems = group.Elements.Select(elem => elem.Bounds).Aggregate(Rectangle.Union);
                int hTitle = Auxi_Geometry.RoundMeasureString(form, "Outer", group.TitleFont).Height;
                // The frame is the union of the element bounds, widened by the group's spaces, and
                // raised further at the top by the height of the title.
                Assert.Equal(Rectangle.FromLTRB(rcElems.Left - 12, rcElems.Top - 8 - hTitle, rcElems.Right + 14, rcElems.Bottom + 16), group.FrameArea);

                Point[] locations = ctrls.Select(ctrl => ctrl.Location).ToArray();
                // This point lies 3 pixels inside the lower-left corner of the frame, within the
                // 12-pixel left space, so the frame is caught rather than an element.
                Point ptFrame = new Point(group.FrameArea.Left + 3, group.FrameArea.Bottom - 3);
                Drag(mover, ptFrame, 30, 20);
                // Each of the eight controls moved by (30, 20), so moving the frame carries every
                // element, including the inner group.
                Assert.Equal(locations.Select(pt => pt + new Size(30, 20)), ctrls.Select(ctrl => ctrl.Location));

                CommentedControlLTP ltp = group.Elements[2].CommentedControlLTP;
                int rightWas = group.FrameArea.Right;
                Drag(mover, Auxi_Geometry.Middle(ltp.CommentArea), 300, 0);
                // Dragging the LTP comment moves its control too: 30 from the frame drag plus 300
                // from this one gives 330.
                Assert.Equal(locations[2] + new Size(330, 20), ctrls[2].Location);
                // After the element moves, the frame's right edge follows it and keeps the
                // 14-pixel right space.
                Assert.Equal(ltp.RectAround.Right + 14, group.FrameArea.Right);
                Assert.True(group.FrameArea.Right > rightWas);
            }
        }

        [Fact]
        public void CommentsOfGeneralControlMoveAloneAndFollowTheControl()
        {
            using (Form form = new Form())
            {
                TextBox text = new TextBox();
                text.Bounds = new Rectangle(200, 200, 100, 24);
                form.Controls.Add(text);
                // The "north" comment sits above the text box, aligned to its left with a gap of
                // 4; a second, rotated comment on the east side is added next.
                CommentedControl_General cc = new CommentedControl_General(form, text, Side.N, SideAlignment.Left, 4, "north", form.Font, 0, Color.Blue);
                cc.AddComment(Side.E, SideAlignment.Center, 4, "east", form.Font, 90, Color.Red);
                Mover mover = new Mover(form);
                cc.IntoMover(mover, 0);
                CommentToRect north = cc.Comment(0), east = cc.Comment(1);
                Point ptEast = east.Location;

                // Dragging one comment moves only that comment; the control and the other comment
                // stay where they were.
                Drag(mover, north.Location, -50, -30);
                Assert.Equal(new Point(200, 200), text.Location);
                Assert.Equal(ptEast, east.Location);
                Point ptNorth = north.Location;

                // (197, 210) is 3 pixels left of the text box's left edge at x = 200 and within
                // its height, so the control itself is caught; both comments shift with it by (40,
                // 60).
                Drag(mover, new Point(197, 210), 40, 60);
                Assert.Equal(new Point(240, 260), text.Location);
                Assert.Equal(ptNorth + new Size(40, 60), north.Location);
                Assert.Equal(ptEast + new Size(40, 60), east.Location);

                TextBox line = new TextBox();
                line.Bounds = new Rectangle(400, 400, 100, 24);
                line.MinimumSize = new Size(60, 24);
                line.MaximumSize = new Size(300, 24);
                form.Controls.Add(line);
                new CommentedControl_General(form, line, Resizing.None, Side.N, SideAlignment.Left, 4, "fixed", form.Font, 0, Color.Blue).IntoMover(mover, 0);
                // (503, 412) is 3 pixels beyond the right edge at x = 500. With Resizing.None the
                // drag moves the whole box 40 to the right instead of widening it, as the bounds
                // checked next show.
                Drag(mover, new Point(503, 412), 40, 0);
                Assert.Equal(new Rectangle(440, 400, 100, 24), line.Bounds);
            }
        }

        [Fact]
        public void DominantControlIsResizedInsideItsLimitsAndSubordinatesFollow()
        {
            using (Form form = new Form())
            {
                Control[] ctrls = NewControls(form);
                DominantControl dc = new DominantControl(new Control[] { ctrls[3], ctrls[4], ctrls[5] });
                Mover mover = new Mover(form);
                dc.IntoMover(mover, 0);

                // The grab is 3 pixels past the panel's lower-right corner at (180, 290). Moving
                // it by (200, 200) would give a size of 340x290, which is clamped to the 260x160
                // maximum.
                Drag(mover, new Point(ctrls[3].Right + 3, ctrls[3].Bottom + 3), 200, 200);
                Assert.Equal(new Rectangle(40, 200, 260, 160), ctrls[3].Bounds);
                // The subordinate keeps the 10-pixel gap it started with (panel right edge 180,
                // button at 190), now measured from the new right edge at 300.
                Assert.Equal(new Point(ctrls[3].Right + 10, 200), ctrls[4].Location);

                // The right and bottom edges stay at 300 and 360. Moving the top-left by (200,
                // 200) would leave a 60 by -40 box, so the 80x50 minimum puts the left edge at 220
                // and the top at 310.
                Drag(mover, new Point(ctrls[3].Left - 3, ctrls[3].Top - 3), 200, 200);
                Assert.Equal(new Rectangle(220, 310, 80, 50), ctrls[3].Bounds);
                // The subordinate moved down with the panel's top edge and stays 10 pixels right
                // of it.
                Assert.Equal(new Point(310, 310), ctrls[4].Location);

                // a subordinate dropped onto the dominant control goes back beside it
                Drag(mover, new Point(ctrls[4].Left - 2, ctrls[4].Top + 5), -60, 0);
                // The button's left edge falls from 310 to 250, inside the panel's span of 220 to
                // 300; the check returns true and the next assertion finds the button back at
                // (310, 310).
                Assert.True(dc.CheckSubordinates());
                Assert.Equal(new Point(310, 310), ctrls[4].Location);
            }
        }

        [Theory]
        [InlineData(0, 0, 0, 0, Resizing.Any, Resizing.None)]
        [InlineData(0, 20, 0, 80, Resizing.Any, Resizing.NS)]
        [InlineData(50, 0, 200, 0, Resizing.Any, Resizing.WE)]
        [InlineData(50, 20, 40, 80, Resizing.Any, Resizing.NS)]
        [InlineData(50, 20, 200, 80, Resizing.NS, Resizing.NS)]
        [InlineData(50, 0, 200, 0, Resizing.NS, Resizing.WE)]
        [InlineData(50, 0, 200, 0, Resizing.None, Resizing.None)]
        public void DominantResizingComesFromTheSizeLimitsAndCanOnlyBeNarrowed(int minW, int minH, int maxW, int maxH, Resizing forced, Resizing expected)
        {
            using (Panel panel = new Panel())
            {
                panel.MinimumSize = new Size(minW, minH);
                panel.MaximumSize = new Size(maxW, maxH);
                // Per the rows above, a size is resizable in a direction only where its maximum
                // exceeds its minimum: the 0..0 limits give None, and the 50..40 width in row four
                // leaves only NS.
                Assert.Equal(expected, new DominantControl(panel, forced).Resizing);
            }
        }
    }
}
