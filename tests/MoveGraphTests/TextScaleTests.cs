/*
 * Tests a scale that shows a list of texts, here the twelve month names, along a line next to a
 * rectangle. The dialog test reaches private controls of Form_TextScaleParams by name through
 * Field and calls its protected mouse handlers through Raise. A renamed member therefore breaks it
 * at run time, not at compile time. The dialog steps run in order on one scale, each expecting the
 * state the previous one left.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using MoveGraphLibrary;
using Xunit;

namespace MoveGraphTests
{
    public class TextScaleTests
    {
        static string[] Months
        {
            // MonthNames has 13 entries to allow 13-month calendars; Take(12) keeps January to
            // December.
            get { return CultureInfo.InvariantCulture.DateTimeFormat.MonthNames.Take(12).ToArray(); }
        }

        static T Field<T>(object obj, string name)
        {
            // Reads a private instance field by name. A wrong name makes GetField return null and
            // this call throw.
            return (T)obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);
        }

        static void Raise(Control ctrl, string method, MouseButtons button, Point pt)
        {
            // Calls a protected mouse handler with a one-click MouseEventArgs, so no real input is
            // needed.
            ctrl.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(MouseEventArgs) }, null)
                .Invoke(ctrl, new object[] { new MouseEventArgs(button, 1, pt.X, pt.Y, 0) });
        }

        [Fact]
        public void MonthsUnderRectangleMoveWithMouseAndStandAtTheirAngle()
        {
            using (Form form = new Form())
            {
                TextScale scale = new TextScale(form, new Rectangle(100, 100, 480, 20), LineDir.Hor, Months);
                scale.TextsPositioning(TextBasis.E, 0, 8);
                scale.TextsAngle_Radian = Math.PI / 2;
                // LineRect starts 2 pixels above 120, the bottom edge of the rectangle.
                Assert.Equal(120, scale.LineRect.Top + 2);
                // turned by 90 degrees the texts go down from their basis points by their widths
                float wSeptember = Auxi_Geometry.MeasureString(form, "September", form.Font).Width;
                // 128 is the line at 120 plus the distance 8 given to TextsPositioning. The frame
                // reaches within 2 pixels of the measured width below it.
                Assert.InRange(scale.Frame.Bottom - 128, wSeptember - 2, wSeptember + 2);

                Mover mover = new Mover(form);
                scale.IntoMover(mover, 0);
                Assert.True(mover.Catch(new Point(300, 140), MouseButtons.Left));
                // (300,140) lies among the texts below the line. A 30-pixel drag down moves the
                // line to 150 while RelatedRect stays put.
                mover.Move(new Point(310, 170));
                mover.Release();
                Assert.Equal(150, scale.LineRect.Top + 2);
                Assert.Equal(new Rectangle(100, 100, 480, 20), scale.RelatedRect);
            }
        }

        [Fact]
        public void DialogTunesTheScaleAndItsComments()
        {
            string strKey = Auxi_DLL_Internal.PathDefinedByExecutable() + "Form_TextScaleParams";
            // Deleted before and after, so the dialog starts without a layout saved by an earlier
            // run.
            Registry.CurrentUser.DeleteSubKeyTree(strKey, false);
            using (Form form = new Form())
            {
                TextScale scale = new TextScale(form, new Rectangle(100, 100, 480, 20), LineDir.Hor, Months);
                scale.TextsPositioning(TextBasis.W, 0, 0);
                int nRenew = 0, nChanged = 0;
                using (Form_TextScaleParams dlg = new Form_TextScaleParams(scale, "Months", () => nRenew++, Point.Empty))
                {
                    dlg.Show();
                    // Subscribed after Show, so changes made while loading are not counted.
                    dlg.Changed += (s, e) => nChanged++;
                    Assert.Same(dlg, scale.ParamsForm);

                    // a right drag of the sample's east point turns the texts by 30 degrees
                    Point ptAnchor = Field<ScaleSketch>(dlg, "sketch").Anchor;
                    // The sample's east point is the anchor plus the width of "Sample" in Courier
                    // 12.
                    int w = (int)Math.Round(Auxi_Geometry.MeasureString(dlg, "Sample", new Font("Courier", 12.0f)).Width);
                    Raise(dlg, "OnMouseDown", MouseButtons.Right, ptAnchor + new Size(w, 0));
                    // The move goes to (w cos 30°, -w/2), 30 degrees above east. The release point
                    // is elsewhere, yet the angle stays near 30, so the angle is set by the move.
                    Raise(dlg, "OnMouseMove", MouseButtons.Right, ptAnchor + new Size((int)Math.Round(w * Math.Cos(Math.PI / 6)), -w / 2));
                    Raise(dlg, "OnMouseUp", MouseButtons.Right, ptAnchor + new Size(0, -w / 2));
                    Assert.InRange(scale.TextsAngle, 28, 32);

                    TextBox textNew = Field<TextBox>(dlg, "textNewComment");
                    ListView list = Field<ListView>(dlg, "listComments");
                    textNew.Text = "Months";
                    Field<Button>(dlg, "btnAdd").PerformClick();
                    Assert.Equal("Months", scale.Comments[0].Text);
                    // A new comment is placed 10 pixels below the scale's frame.
                    Assert.Equal(scale.Frame.Bottom + 10, scale.Comments[0].Location.Y);
                    list.Items[0].Selected = true;
                    textNew.Text = "Twelve months";
                    Field<Button>(dlg, "btnModify").PerformClick();
                    Assert.Equal("Twelve months", scale.Comments[0].Text);
                    // The item is selected again before Delete.
                    list.Items[0].Selected = true;
                    Field<Button>(dlg, "btnDelete").PerformClick();
                    Assert.Empty(scale.Comments);

                    Field<Button>(dlg, "btnFlipVerTicks").PerformClick();
                    Assert.Equal(Side.N, scale.TicksSide);
                    Field<Button>(dlg, "btnFlipDrawingDirHor").PerformClick();
                    // After the flip the texts start from December.
                    Assert.Equal("December", scale.Texts[0]);
                    CheckBox checkLine = Field<CheckBox>(dlg, "checkLine");
                    // The new state is set and then the click is raised, so the dialog receives a
                    // mouse click on the box, not only a changed value.
                    checkLine.Checked = false;
                    Raise(checkLine, "OnMouseClick", MouseButtons.Left, Point.Empty);
                    Assert.False(scale.ShowLine);
                    Assert.Equal(2, nRenew);
                    Assert.Equal(7, nChanged);

                    dlg.Close();
                    // Closing clears the scale's reference to the dialog.
                    Assert.Null(scale.ParamsForm);
                }
            }
            Registry.CurrentUser.DeleteSubKeyTree(strKey, false);
        }

        [Fact]
        public void DrawingDirectionFlippedTwiceGivesTheFirstOrder()
        {
            using (Form form = new Form())
            {
                TextScale scale = new TextScale(form, new Rectangle(100, 100, 480, 20), LineDir.Hor, Months);
                // Each flip reverses the texts, so two flips restore the first order.
                scale.FlipTextsDrawingDirection();
                Assert.Equal(Months.Reverse(), scale.Texts);
                scale.FlipTextsDrawingDirection();
                Assert.Equal(Months, scale.Texts);
            }
        }
    }
}
