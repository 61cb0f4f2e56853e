/*
 * Checks the button layout of the calculator in ElasticGroups: the main form's two placement
 * dialogs, a placement dialog's stored layout, and how a sketch fits its places into its grid.
 * Private fields and protected mouse handlers are reached through reflection, and a timer confirms
 * each dialog while the menu handler that opened it is still running. The constructor and Dispose
 * swap Form_Main.strRegKey for a test key and wipe that key around every test.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ElasticGroups;
using Microsoft.Win32;
using Xunit;

namespace MoveGraphTests
{
    public class PlacementTests : IDisposable
    {
        const string testKey = @"Software\MoveGraphTests_Placement";
        /// <summary>
        /// Holds the static key's value from before the test, which Dispose puts back.
        /// </summary>
        readonly string keyWas = Form_Main.strRegKey;

        public PlacementTests()
        {
            // xUnit builds a new instance per test, so this runs before each one. The false
            // argument allows the key to be absent.
            Registry.CurrentUser.DeleteSubKeyTree(testKey, false);
            Form_Main.strRegKey = testKey + @"\";
        }

        public void Dispose()
        {
            Form_Main.strRegKey = keyWas;
            Registry.CurrentUser.DeleteSubKeyTree(testKey, false);
        }

        static object Field(object obj, string name)
        {
            // Reads a private instance field by name. A wrong name makes GetField return null, and
            // the call then throws.
            return obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(obj);
        }

        static void SetField(object obj, string name, object value)
        {
            obj.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(obj, value);
        }

        static void Raise(Control ctrl, string method, MouseButtons button, Point pt)
        {
            // Calls a protected Control handler such as OnMouseDown, as a real mouse event would,
            // with one click and no wheel delta.
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(ctrl, new object[] { new MouseEventArgs(button, 1, pt.X, pt.Y, 0) });
        }

        static Button Btn(Form form, string text)
        {
            // Returns the first button with the given text; First throws if none matches.
            return form.Controls.OfType<Button>().First(btn => btn.Text == text);
        }

        /// <summary>
        /// Opens a dialog from the main form's menu handler and presses its OK button
        /// </summary>
        static void OpenAndConfirm(Form_Main form, string handler)
        {
            // The handler does not return until its dialog is answered, so a 50 ms timer polls
            // from inside that wait for the first visible form other than the main one.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                Form dlg = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Visible);
                if (dlg != null)
                {
                    timer.Stop();
                    dlg.AcceptButton = null;
                    dlg.Controls.OfType<Button>().First(btn => btn.Text == "OK").PerformClick();
                }
            };
            timer.Start();
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
            // The timer is disposed once the handler has returned.
            timer.Dispose();
        }

        [Fact]
        public void NumbersDialogPutsTheButtonsInTheChosenView()
        {
            using (Form_Main form = new Form_Main())
            {
                form.Show();
                // The view and spacings are set in the fields before the dialog opens, and OK is
                // expected to apply them to the main form's buttons.
                SetField(form, "viewDigits", Calculator_DigitsGroupView.III);
                SetField(form, "horSpaceDigits", 8);
                SetField(form, "verSpaceDigits", 2);
                OpenAndConfirm(form, "Click_miNumbers");

                // view III: two rows of six buttons
                Assert.Equal(Btn(form, "7").Left + Btn(form, "7").Width + 8, Btn(form, "8").Left);
                Assert.Equal(Btn(form, "7").Top, Btn(form, "6").Top);
                Assert.Equal(Btn(form, "7").Left, Btn(form, "1").Left);
                Assert.Equal(Btn(form, "7").Bottom + 2, Btn(form, "1").Top);
            }
        }

        [Fact]
        public void FunctionsDialogPutsTheButtonsInTheChosenView()
        {
            using (Form_Main form = new Form_Main())
            {
                form.Show();
                SetField(form, "viewFunctions", Calculator_FunctionsGroupView.View4);
                OpenAndConfirm(form, "Click_miFunctions");

                // view 4: a column of six buttons, two more beside its top
                Assert.Equal(Btn(form, "+").Left, Btn(form, "C").Left);
                // The 4 pixel gaps are not set by this test and come from the form's own state.
                Assert.Equal(Btn(form, "+").Bottom + 4, Btn(form, "−").Top);
                Assert.Equal(Btn(form, "+").Top, Btn(form, "CE").Top);
                Assert.Equal(Btn(form, "+").Right + 4, Btn(form, "CE").Left);
            }
        }

        [Fact]
        public void DialogLayoutIsKeptInTheRegistry()
        {
            Point ptMoved;
            // Both openings use the same three arguments, so the second dialog reads what the
            // first one stored.
            using (Form_BtnsPlacement_Numbers dlg = new Form_BtnsPlacement_Numbers(0, 4, 4))
            {
                dlg.Show();
                ButtonsSketch sketch = ((List<ButtonsSketch>)Field(dlg, "sketches"))[3];
                // Grabs the sketch 2 pixels inside its lower left corner.
                Point pt = new Point(sketch.RectAround.Left + 2, sketch.RectAround.Bottom - 2);
                Raise(dlg, "OnMouseDown", MouseButtons.Left, pt);
                Raise(dlg, "OnMouseMove", MouseButtons.Left, pt + new Size(30, 40));
                Raise(dlg, "OnMouseUp", MouseButtons.Left, pt + new Size(30, 40));
                ptMoved = sketch.RectAround.Location;
                // From the grab point (L + 2, B − 2), a drag of (30, 40) puts the corner at (L +
                // 30, B + 40 − H), which is the old top-left moved by (30, 40).
                Assert.Equal(pt + new Size(28, 42 - sketch.RectAround.Height), ptMoved);
                dlg.Close();
            }
            using (Form_BtnsPlacement_Numbers dlg = new Form_BtnsPlacement_Numbers(0, 4, 4))
            {
                dlg.Show();
                List<ButtonsSketch> sketches = (List<ButtonsSketch>)Field(dlg, "sketches");
                // The reopened dialog has 14 sketches and shows sketch 3 where it was dropped.
                Assert.Equal(14, sketches.Count);
                Assert.Equal(ptMoved, sketches[3].RectAround.Location);
                Assert.Equal("Spaces between buttons", ((MoveGraphLibrary.ElasticGroup)Field(dlg, "group")).Title);
            }
        }

        [Fact]
        public void SketchClampsPlacesIntoItsGrid()
        {
            int[] places = { -3, 2, 70 };
            ButtonsSketch sketch = new ButtonsSketch(0, false, new Point(10, 10), places, new SolidBrush(Color.Gray));
            // -3 is raised to 0 and 70 lowered to 8, while 2 is kept.
            Assert.Equal(new[] { 0, 2, 8 }, sketch.Places);
        }
    }
}
