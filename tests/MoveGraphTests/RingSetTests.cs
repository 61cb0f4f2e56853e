/*
 * Tests a set of concentric rings split into sectors: moving, resizing and turning it through a
 * Mover, its parameters dialog, reordering sector colours and the number formats in sector texts.
 * NewRingSet places borders at radii 30, 60 and 100 around (300,300). The inner ring holds values
 * 5, 3, 2 and the outer 40, 25, 20, 15, and a title comment is added. The drag test runs its steps
 * in order, each catching points that depend on where the previous step left the set.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using MoveGraphLibrary;
using Xunit;

namespace MoveGraphTests
{
    public class RingSetTests
    {
        static RingSet NewRingSet(Form form)
        {
            RingSet ringset = new RingSet(form, new Point(300, 300), new int[] { 30, 60, 100 },
                                          new double[][] { new double[] { 5, 3, 2 }, new double[] { 40, 25, 20, 15 } });
            ringset.AddComment(-90, 20, "Title", form.Font, 0, Color.Black);
            return ringset;
        }

        [Fact]
        public void RingSetMovesResizesTurnsAndItsTextsFollow()
        {
            using (Form form = new Form())
            {
                RingSet ringset = NewRingSet(form);
                Mover mover = new Mover(form);
                ringset.IntoMover(mover, 0);
                Assert.Equal(9, mover.Count);
                RingArea inner = ringset.Rings[0], outer = ringset.Rings[1];

                // a ring moves the whole set with its texts
                Point ptText = inner.Comments[0].Location, ptTitle = ringset.Comments[0].Location;
                // (357,357) is about 81 pixels from the centre, inside the outer ring and clear of
                // its borders, so the set itself is caught and moves by (20,10).
                Assert.True(mover.Catch(new Point(357, 357), MouseButtons.Left));
                Assert.Same(ringset, mover.CaughtSource);
                mover.Move(new Point(377, 367));
                mover.Release();
                Assert.Equal(new Point(320, 310), inner.Center);
                Assert.Equal(ptText + new Size(20, 10), inner.Comments[0].Location);
                Assert.Equal(ptTitle + new Size(20, 10), ringset.Comments[0].Location);

                // the outer border follows the mouse; the text stays halfway across its ring
                Assert.True(mover.Catch(new Point(420, 310), MouseButtons.Left));
                // (420,310) is 100 pixels right of the new centre (320,310), on the outer border.
                // Moving it 20 further makes the radius 120, and comment 1 of the outer ring sits
                // at (60+120)/2 = 90.
                mover.Move(new Point(440, 310));
                mover.Release();
                Assert.Equal(120, outer.OuterRadius);
                Assert.Equal(90, Auxi_Geometry.Distance(outer.Center, outer.Comments[1].Location), 0);

                // the middle border cannot leave the inner ring thinner than 10 pixels
                Assert.True(mover.Catch(new Point(320, 370), MouseButtons.Left));
                // (320,370) is 60 pixels below the centre, on the middle border. Radius 35 would
                // leave the inner ring 5 pixels thick, so the radius stays 60 instead of stopping
                // at 40.
                mover.Move(new Point(320, 345));
                mover.Release();
                Assert.Equal(60, inner.OuterRadius);

                // the right button turns the ring under it; its texts go with their sectors
                Assert.True(mover.Catch(new Point(342, 271), MouseButtons.Right));
                // Both points are about 45 pixels from (320,310), inside the inner ring and a
                // quarter turn apart. Afterwards sector 0 starts at pi, and its comment stands 45
                // pixels straight above the centre, halfway between radii 30 and 60.
                mover.Move(new Point(281, 288));
                mover.Release();
                Assert.Equal(Math.PI, inner.SectorStartAngle(0), 6);
                Assert.Equal(new Point(320, 265), inner.Comments[0].Location);
            }
        }

        [Fact]
        public void ParamsDialogChangesTheRingSetAtOnceAndKeepsItsLayout()
        {
            // The dialog saves its layout under this key. The finally block deletes it so no later
            // run starts from this layout.
            string strKey = Auxi_DLL_Internal.PathDefinedByExecutable() + "Form_RingSetParams";
            using (Form form = new Form())
            {
                try
                {
                    form.Show();
                    RingSet ringset = NewRingSet(form);
                    int changes = 0, renews = 0;
                    ringset.ParametersDialog(form, () => renews++, (s, e) => changes++, "Rings", new Point(500, 100));
                    Form_RingSetParams dlg = ringset.ParamsForm;
                    Assert.NotNull(dlg);
                    changes = 0;    // loading sets the check boxes

                    ((NumericUpDown)dlg.Controls["numericUD_Ring"]).Value = 2;
                    // The numeric control counts rings from 1 and CurrentRingNumber from 0, so the
                    // value 2 selects ring 1, the outer ring with four sectors.
                    Assert.Equal(1, dlg.CurrentRingNumber);
                    ListView listSectors = (ListView)dlg.Controls["listSectorComments"];
                    Assert.Equal(4, listSectors.Items.Count);
                    listSectors.Items[3].Checked = false;
                    // Unchecking a sector's item hides that sector's comment at once.
                    Assert.False(ringset.Rings[1].Comments[3].Visible);
                    ((CheckBox)dlg.Controls["checkBorders"]).Checked = false;
                    Assert.False(ringset.ShowBorders);

                    // The new comment goes after the title, so selecting item 0 and deleting it
                    // removes the title and leaves only Note.
                    dlg.Controls["textNewComment"].Text = "Note";
                    ((Button)dlg.Controls["btnAdd"]).PerformClick();
                    ((ListView)dlg.Controls["listComments"]).Items[0].Selected = true;
                    ((Button)dlg.Controls["btnDelete"]).PerformClick();
                    Assert.Equal(new[] { "Note" }, ringset.Comments.Select(c => c.Text));
                    Assert.Equal(4, changes);
                    Assert.Equal(3, renews);

                    // A size other than the default, so the next dialog's size shows the saved
                    // layout was read back.
                    Size size = dlg.ClientSize + new Size(30, 40);
                    dlg.ClientSize = size;
                    dlg.Close();
                    // Closing clears the ring set's reference to the dialog.
                    Assert.Null(ringset.ParamsForm);

                    // the next dialog takes the layout saved by the last one
                    ringset.ParametersDialog(form, null, null, "Rings", new Point(500, 100));
                    Assert.Equal(size, ringset.ParamsForm.ClientSize);
                    ringset.ParamsForm.Close();

                    // a ring of one sector
                    RingSet single = new RingSet(form, new Point(300, 300), new int[] { 30, 60 }, new double[][] { new double[] { 7 } });
                    // Opens for a single ring with one sector and null callbacks.
                    single.ParametersDialog(form, null, null, "Ring", new Point(500, 100));
                    Assert.True(single.ParamsForm.Visible);
                    single.ParamsForm.Close();
                }
                finally
                {
                    Registry.CurrentUser.DeleteSubKeyTree(strKey, false);
                }
            }
        }

        [Fact]
        public void MovedSectorColourTakesItsTextColourAlong()
        {
            using (Form form = new Form())
            {
                RingArea ring = NewRingSet(form).Rings[1];
                // Copied before the move so the expected order is built from the old colours.
                Color[] clrs = ring.Colors.ToArray();
                Color[] texts = { Color.Red, Color.Green, Color.Blue, Color.Black };
                for (int i = 0; i < texts.Length; i++)
                {
                    ring.Comments[i].Color = texts[i];
                }
                // Moving sector 0's colour to place 2 shifts colours 1 and 2 down one place,
                // giving [1, 2, 0, 3]. The comment colours follow in the same order.
                Assert.True(ring.MoveSectorColors(0, 2));
                Assert.Equal(new[] { clrs[1], clrs[2], clrs[0], clrs[3] }, ring.Colors);
                Assert.Equal(new[] { texts[1], texts[2], texts[0], texts[3] }, ring.Comments.Select(c => c.Color));
                // A ring of four sectors has places 0 to 3, so place 4 makes the call return
                // false.
                Assert.False(ring.MoveSectorColors(1, 4));
            }
        }

        [Fact]
        public void FormatsGoIntoTheSectorTexts()
        {
            using (Form form = new Form())
            {
                RingArea ring = NewRingSet(form).Rings[0];
                // The inner values 5, 3, 2 sum to 10, so sector 1 shows 3 and 30%. The text is the
                // pure text, a line break, the value, and the percent in brackets.
                ring.Comments[1].PureText = "Gas";
                Assert.Equal("Gas\n3 (30%)", ring.Comments[1].Text);
                ring.ValuesFormat = "F2";
                ring.PercentsFormat = "F1";
                // The expected numbers use the same format strings in the current culture, so the
                // test holds whatever the decimal separator.
                Assert.Equal("Gas\n" + 3.0.ToString("F2") + " (" + 30.0.ToString("F1") + "%)", ring.Comments[1].Text);
            }
        }
    }
}
