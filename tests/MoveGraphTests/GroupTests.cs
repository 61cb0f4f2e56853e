/*
 * Tests both group kinds. An ArbitraryGroup is built from delegates that give its elements' area,
 * draw them, move them and register the group. Its frame follows the area they report, both when
 * the group is dragged and after Update. A Group is dragged by its border within a RectRange and
 * by its inside, and its renew callback is counted after each release.
 */
using System.Drawing;
using System.Windows.Forms;
using MoveGraphLibrary;
using Xunit;

namespace MoveGraphTests
{
    public class GroupTests
    {
        [Fact]
        public void ArbitraryGroupMovesItsElementsAndItsFrameFollowsThem()
        {
            using (Form form = new Form())
            {
                Rectangle rcElem = new Rectangle(100, 100, 80, 40);
                // The group starts as null so that the registering lambda can refer to the
                // variable before construction finishes.
                ArbitraryGroup group = null;
                group = new ArbitraryGroup(form, new GroupVisibleParameters(form, false, true), null, () => rcElem,
                                           grfx => { }, (dx, dy) => rcElem.Offset(dx, dy), (mv, iPos) => mv.Insert(iPos, group));
                // With these parameters, the frame keeps 6 px around the 80×40 element: 100 - 6 =
                // 94 and 80 + 12 = 92.
                Assert.Equal(new Rectangle(94, 94, 92, 52), group.FrameArea);
                Mover mover = new Mover(form);
                group.IntoMover(mover, 0);

                // (96,96) lies on the frame. Moving it by (+20,+10) shifts the element to
                // (120,110) and the frame to (114,104).
                Assert.True(mover.Catch(new Point(96, 96), MouseButtons.Left));
                mover.Move(new Point(116, 106));
                mover.Release();
                Assert.Equal(new Point(120, 110), rcElem.Location);
                Assert.Equal(new Point(114, 104), group.Location);

                rcElem.Width = 200;
                group.Update();
                // Update reads the area again, so the right edge becomes 120 + 200 + 6 = 326.
                Assert.Equal(326, group.FrameArea.Right);
            }
        }

        [Fact]
        public void GroupIsResizedInsideItsRangeAndPlacesItsControlsAnew()
        {
            using (Form form = new Form())
            {
                int nRenewed = 0;
                // The width may range from 150 to 300; the height is fixed at 100.
                Group group = new Group(form, new Rectangle(50, 50, 200, 100), new RectRange(150, 300, 100, 100), "Group", () => nRenewed++);
                Mover mover = new Mover(form);
                mover.Add(group);

                // (250,100) is on the right border. The two moves would reach 330 px of width, but
                // the width stops at 300. The drag counts one renew call.
                Assert.True(mover.Catch(new Point(250, 100), MouseButtons.Left));
                mover.Move(new Point(350, 120));
                mover.Move(new Point(380, 120));
                mover.Release();
                Assert.Equal(new Rectangle(50, 50, 300, 100), group.RectAround);
                Assert.Equal(1, nRenewed);

                // (100,100) is inside the group, so it moves by (10,20) without a change of size.
                Assert.True(mover.Catch(new Point(100, 100), MouseButtons.Left));
                mover.Move(new Point(110, 120));
                mover.Release();
                Assert.Equal(new Rectangle(60, 70, 300, 100), group.RectAround);
                Assert.Equal(2, nRenewed);
            }
        }
    }
}
