/*
 * Tests PieChart, built by NewPie with five values and with sector texts that show both value and
 * percent, plus a title comment. A Mover driven through Catch, Move and Release moves, resizes and
 * turns the chart and its texts. A parameters dialog is worked through its named controls. Sector
 * angles and text formats are checked directly. A tuned chart goes through the registry and a
 * binary stream, and AssertSame compares the restored copy with the original field by field.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using MoveGraphLibrary;
using Xunit;

namespace MoveGraphTests
{
    public class PieChartTests
    {
        static PieChart NewPie(Form form)
        {
            // The values add up to 100, so each value equals its percent.
            PieChart pie = new PieChart(form, new Point(300, 300), 100, new double[] { 10, 20, 30, 25, 15 });
            foreach (CommentToCircleSector cmnt in pie.SectorComments)
            {
                cmnt.TextView = RoundPlotTextView.ValuePercent;
            }
            pie.AddComment(90, 20, "Title", form.Font, 0, Color.Black);
            return pie;
        }

        static double Offset(PieChart pie, int i)
        {
            // This is the angle of the comment measured from the start of its sector, passed
            // through LimitedRadian. If it stays the same after a turn, the text kept its place
            // within the sector.
            return Auxi_Common.LimitedRadian(pie.SectorComments[i].AngleToCenter - pie.SectorStartAngle(i));
        }

        [Fact]
        public void ChartMovesResizesTurnsAndItsSectorTextsFollow()
        {
            using (Form form = new Form())
            {
                PieChart pie = NewPie(form);
                Mover mover = new Mover(form);
                pie.IntoMover(mover, 0);
                Assert.Equal(pie.PositionsInMover, mover.Count);

                // inside: the chart moves with its texts
                Point ptText = pie.SectorComments[0].Location;
                // (300, 290) lies 10 above the center, inside the chart. Moving it to (320, 300)
                // shifts the chart by (20, 10), which puts the center at (320, 310).
                Assert.True(mover.Catch(new Point(300, 290), MouseButtons.Left));
                Assert.Same(pie, mover.CaughtSource);
                mover.Move(new Point(320, 300));
                mover.Release();
                Assert.Equal(new Point(320, 310), pie.Center);
                Assert.Equal(new Point(ptText.X + 20, ptText.Y + 10), pie.SectorComments[0].Location);

                // border: the radius follows the mouse
                Assert.True(mover.Catch(new Point(420, 310), MouseButtons.Left));
                mover.Move(new Point(440, 310));
                mover.Release();
                Assert.Equal(120, pie.Radius);

                // a sector text moves on its own, then keeps its place in its sector as the chart turns
                CommentToCircleSector cmnt = pie.SectorComments[2];
                Assert.True(mover.Catch(cmnt.Location, MouseButtons.Left));
                Assert.Same(cmnt, mover.CaughtSource);
                mover.Move(cmnt.Location + new Size(5, -8));
                mover.Release();
                double offset = Offset(pie, 2);
                // ptGrab is 70 below the center (320, 310), inside the radius of 120. The right
                // button together with StartRotation turns the chart, and the pointer ends 70 to
                // the right of the center.
                Point ptGrab = new Point(320, 380);
                Assert.True(mover.Catch(ptGrab, MouseButtons.Right));
                pie.StartRotation(ptGrab);
                mover.Move(new Point(390, 310));
                mover.Release();
                Assert.Equal(Math.PI / 2, pie.StartingAngle, 2);
                Assert.Equal(offset, Offset(pie, 2), 2);
            }
        }

        [Fact]
        public void ChartShrinksByItsLowerBorderThoughItsCoverLosesNodes()
        {
            using (Form form = new Form())
            {
                PieChart pie = NewPie(form);
                Mover mover = new Mover(form);
                pie.IntoMover(mover, 0);
                int nodes = pie.Cover.NodesCount;
                // (300, 400) lies on the lower border at radius 100, and the caught node is
                // expected among the last third of the cover's nodes.
                Assert.True(mover.Catch(new Point(300, 400), MouseButtons.Left));
                Assert.True(mover.CaughtNode > nodes * 2 / 3);
                // The pointer moves up in steps of 10 to y = 330, giving radius 30. As the radius
                // shrinks the cover loses more than half its nodes, yet the drag still applies to
                // the chart.
                for (int y = 390; y >= 330; y -= 10)
                {
                    mover.Move(new Point(300, y));
                }
                mover.Release();
                Assert.Equal(30, pie.Radius);
                Assert.True(pie.Cover.NodesCount < nodes / 2);
            }
        }

        [Fact]
        public void ParamsDialogChangesTheChartAtOnce()
        {
            using (Form form = new Form())
            {
                form.Show();
                PieChart pie = NewPie(form);
                int changes = 0;
                // The handler counts change notifications, and the three edits below are expected
                // to raise exactly three.
                pie.ParametersDialog(form, null, (s, e) => changes++, new Point(500, 100));
                Form_PieChartParams dlg = pie.ParamsForm;
                Assert.NotNull(dlg);
                Color[] clrs = pie.Colors.ToArray();

                ((ListBox)dlg.Controls["listSectors"]).SelectedIndex = 1;
                ((Button)dlg.Controls["btnDown"]).PerformClick();
                ((CheckBox)dlg.Controls["checkClockwise"]).Checked = false;
                ((CheckBox)dlg.Controls["checkBorders"]).Checked = false;

                // With the sector at index 1 selected, btnDown swaps its color with the next one.
                Assert.Equal(new[] { clrs[0], clrs[2], clrs[1], clrs[3], clrs[4] }, pie.Colors);
                Assert.Equal(Rotation.Counterclockwise, pie.DrawingDirection);
                Assert.False(pie.ShowBorders);
                Assert.Equal(3, changes);
                dlg.Close();
                // Closing the dialog clears the chart's reference to it.
                Assert.Null(pie.ParamsForm);
            }
        }

        [Fact]
        public void SectorsStartWhereTheEarlierOnesEnd()
        {
            using (Form form = new Form())
            {
                PieChart pie = new PieChart(form, new Point(200, 200), 80, new double[] { 1, 3 });
                // With values 1 and 3 and a starting angle of 1 radian, the first sector takes a
                // quarter turn. Sector 1 therefore starts at 1 - π/2 when drawn clockwise and at 1
                // + π/2 when drawn counterclockwise, and index 2 returns to the starting angle.
                pie.StartingAngle = 1;
                Assert.Equal(1 - Math.PI / 2, pie.SectorStartAngle(1), 6);
                Assert.Equal(1, pie.SectorStartAngle(2), 6);
                pie.DrawingDirection = Rotation.Counterclockwise;
                Assert.Equal(1 + Math.PI / 2, pie.SectorStartAngle(1), 6);

                CommentToCircleSector cmnt = pie.SectorComments[1];
                cmnt.TextView = RoundPlotTextView.Percent;
                // 3 out of a total of 4 gives 75%.
                Assert.Equal("75%", cmnt.Text);
                cmnt.PureText = "B";
                cmnt.TextView = RoundPlotTextView.TextValuePercent;
                pie.PercentsFormat = "F1";
                // The expected text is built with ToString so that the decimal separator matches
                // the current culture.
                Assert.Equal("B - 3 (" + 75.0.ToString("F1") + "%)", cmnt.Text);

                // All-zero values are rejected: the old values and angles stay as they were.
                pie.Values = new double[] { 0, 0 };
                Assert.Equal(new double[] { 1, 3 }, pie.Values);
                Assert.Equal(1 + Math.PI / 2, pie.SectorStartAngle(1), 6);
            }
        }

        static void AssertSame(PieChart pie, PieChart copy)
        {
            Assert.NotNull(copy);
            Assert.Equal(pie.Center, copy.Center);
            Assert.Equal(pie.Radius, copy.Radius);
            Assert.Equal(pie.Values, copy.Values);
            // Colors are compared by ARGB, because Color equality also compares names, and a named
            // color such as Gold would not equal the same color rebuilt from ARGB.
            Assert.Equal(pie.Colors.Select(c => c.ToArgb()), copy.Colors.Select(c => c.ToArgb()));
            Assert.Equal(pie.DrawingDirection, copy.DrawingDirection);
            Assert.Equal(pie.StartingAngle, copy.StartingAngle, 6);
            Assert.Equal(pie.ShowBorders, copy.ShowBorders);
            for (int i = 0; i < pie.Sectors; i++)
            {
                Assert.Equal(pie.SectorComments[i].Text, copy.SectorComments[i].Text);
                Assert.Equal(pie.SectorComments[i].Location, copy.SectorComments[i].Location);
            }
            Assert.Equal("Title", copy.Title);
            Assert.Equal(pie.Comments[0].Location, copy.Comments[0].Location);
        }

        static PieChart TunedPie(Form form)
        {
            // Each setting below is changed from NewPie's result, so a setting that the round trip
            // fails to restore shows up in AssertSame.
            PieChart pie = NewPie(form);
            pie.ChangeColor(3, Color.Gold);
            pie.DrawingDirection = Rotation.Counterclockwise;
            pie.StartingAngle = 0.5;
            pie.ShowBorders = false;
            pie.SectorComments[1].Move(12, -7);
            pie.Comments[0].Move(-30, 4);
            return pie;
        }

        [Fact]
        public void ChartComesBackFromTheRegistry()
        {
            using (Form form = new Form())
            {
                PieChart pie = TunedPie(form);
                const string strKey = @"Software\MoveGraphTests_PieChart";
                try
                {
                    using (RegistryKey regkey = Registry.CurrentUser.CreateSubKey(strKey))
                    {
                        pie.IntoRegistry(regkey, "pie");
                        AssertSame(pie, PieChart.FromRegistry(form, regkey, "pie"));
                    }
                }
                finally
                {
                    // The test key is removed under HKCU even when an assertion fails; false means
                    // a missing key raises no error.
                    Registry.CurrentUser.DeleteSubKeyTree(strKey, false);
                }
            }
        }

        [Fact]
        public void ChartComesBackFromAFile()
        {
            using (Form form = new Form())
            {
                PieChart pie = TunedPie(form);
                MemoryStream stream = new MemoryStream();
                pie.IntoFile(new BinaryWriter(stream));
                // The stream is rewound so that FromFile reads from the first byte that IntoFile
                // wrote.
                stream.Position = 0;
                AssertSame(pie, PieChart.FromFile(form, new BinaryReader(stream)));
            }
        }
    }
}
