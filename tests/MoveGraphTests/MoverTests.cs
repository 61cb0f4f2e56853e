/*
 * Drives a Mover by hand with Catch, Move and Release on objects placed over buttons of a form
 * that is never shown. Each test registers objects in order, then checks which object is caught
 * and where the controls end up.
 */
using System.Drawing;
using System.Windows.Forms;
using MoveGraphLibrary;
using Xunit;

namespace MoveGraphTests
{
    public class MoverTests
    {
        /// <summary>
        /// Places a 60 by 24 button at (x, y) on the form, so the tests can aim at known pixels.
        /// </summary>
        static Button NewButton(Form form, int x, int y)
        {
            Button btn = new Button();
            btn.Bounds = new Rectangle(x, y, 60, 24);
            form.Controls.Add(btn);
            return btn;
        }

        [Fact]
        public void CaughtFrameMovesItsControlUntilReleased()
        {
            using (Form form = new Form())
            {
                Button btn = NewButton(form, 100, 100);
                SolitaryControl sc = new SolitaryControl(btn);
                Mover mover = new Mover(form);
                mover.Add(sc);

                // (20, 20) is far from the only object, so nothing is caught. (97, 110) is 3
                // pixels left of the button's edge at x 100 and still catches its object.
                Assert.False(mover.Catch(new Point(20, 20), MouseButtons.Left));
                Assert.True(mover.Catch(new Point(97, 110), MouseButtons.Left));
                Assert.Same(sc, mover.CaughtSource);
                // Moving from (97, 110) to (107, 115) is a shift of (10, 5), which takes the
                // button from (100, 100) to (110, 105).
                Assert.True(mover.Move(new Point(107, 115)));
                Assert.Equal(new Point(110, 105), btn.Location);
                Assert.True(mover.Release());
                Assert.Same(sc, mover.WasCaughtSource);
                // After Release the mover holds nothing, so a further Move reports false and the
                // button keeps its place.
                Assert.False(mover.Move(new Point(150, 150)));
                Assert.Equal(new Point(110, 105), btn.Location);
            }
        }

        [Fact]
        public void EarlierObjectIsCaughtFirstAndTransparentOrFrozenOnesAreSkipped()
        {
            using (Form form = new Form())
            {
                Button btn = NewButton(form, 100, 100);
                SolitaryControl sc = new SolitaryControl(btn);
                ElasticGroup group = new ElasticGroup(form, new Control[] { NewButton(form, 10, 10) });
                // With the group at (80, 80), the test expects (97, 110) to hit both the group and
                // the solitary button.
                group.Location = new Point(80, 80);
                Mover mover = new Mover(form);
                mover.Add(sc);
                mover.Add(group);
                Point ptOnBoth = new Point(97, 110);

                // Both objects cover the point, and the one added first, index 0, is caught.
                Assert.True(mover.Catch(ptOnBoth, MouseButtons.Left));
                Assert.Equal(0, mover.CaughtObject);
                mover.Release();

                // A transparent object is passed over, so the group behind it is caught instead.
                sc.TransparentForMover = true;
                Assert.True(mover.Catch(ptOnBoth, MouseButtons.Left));
                Assert.Same(group, mover.CaughtSource);
                mover.Release();

                // With this property off, the plain catch fails. The catch with the extra true
                // argument is accepted, yet Move still reports false.
                group.MovableWithoutSpreadInside = false;
                Assert.False(mover.Catch(ptOnBoth, MouseButtons.Left));
                Assert.True(mover.Catch(ptOnBoth, MouseButtons.Left, true));
                Assert.False(mover.Move(new Point(120, 130)));
            }
        }

        [Fact]
        public void GroupFrameFollowsAMovedElement()
        {
            using (Form form = new Form())
            {
                Button btn = NewButton(form, 100, 100);
                ElasticGroup group = new ElasticGroup(form, new Control[] { btn, NewButton(form, 100, 140) });
                Mover mover = new Mover(form);
                // IntoMover gives three places for a group of two buttons, and the catch below
                // lands on the button's own object rather than on the group.
                group.IntoMover(mover, 0);
                Assert.Equal(3, mover.Count);
                int rightWas = group.FrameArea.Right;

                Assert.True(mover.Catch(new Point(97, 110), MouseButtons.Left));
                Assert.IsType<SolitaryControl>(mover.CaughtSource);
                // The button moves 50 pixels right. Both buttons started at x 100, so the moved
                // one now sets the group's right edge, and the frame grows by the same 50.
                mover.Move(new Point(147, 110));
                mover.Release();
                Assert.Equal(rightWas + 50, group.FrameArea.Right);
            }
        }
    }
}
