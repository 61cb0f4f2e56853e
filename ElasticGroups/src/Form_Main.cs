/*
 * Calculator form whose text display and two framed groups of buttons can be dragged with the
 * mouse. The constructor builds the buttons, sets them in grid cells, wraps each set in an
 * ElasticGroup and registers the groups and the display with the Mover. The mouse handlers pass
 * events to the mover, and a short right click on an empty place opens a menu for the two
 * placement dialogs. When a dialog closes with OK, Rearrange moves the buttons to the places it
 * returns, refreshes the frame and rebuilds the mover. Button clicks drive the calculator state in
 * strEntry, bNewEntry, fAccumulated and strOperation.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using MoveGraphLibrary;

namespace ElasticGroups
{
    /// <summary>
    /// Calculator whose display and two groups of buttons (numbers and functions) are moved with
    /// the mouse: a group by its frame, a button by the narrow frame around it.
    /// </summary>
    public class Form_Main : Form
    {
        /// <summary>
        /// Registry root of the program; the dialogs keep their settings under it
        /// </summary>
        public static string strRegKey = "Software\\ElasticGroups\\";

        /// <summary>
        /// Button size, also used as the grid step in PlaceButtons, so changing it changes both the
        /// buttons and their spacing.
        /// </summary>
        const int btnWidth = 44, btnHeight = 32;
        /// <summary>
        /// Index i here is button i, so places[i] in PlaceButtons refers to this order; Click_Digit
        /// tests the texts "±" and ".", so those two must stay as written.
        /// </summary>
        static readonly string[] digitTexts = { "7", "8", "9", "4", "5", "6", "1", "2", "3", "0", ".", "±" };
        /// <summary>
        /// Click_Function and Calculate match these exact characters, including the minus,
        /// multiplication and division signs rather than ASCII ones.
        /// </summary>
        static readonly string[] functionTexts = { "+", "−", "×", "÷", "=", "C", "CE", "←" };

        Mover mover;
        /// <summary>
        /// Kept to tell a click from a drag in OnMouseUp.
        /// </summary>
        Point ptMouse_Down, ptMouse_Up;
        ContextMenuStrip menuOnEmpty = new ContextMenuStrip();
        TextBox textDisplay = new TextBox();
        SolitaryControl scDisplay;
        Button[] btnsDigits = new Button[digitTexts.Length];
        Button[] btnsFunctions = new Button[functionTexts.Length];
        ElasticGroup groupDigits, groupFunctions;
        /// <summary>
        /// Current views and spaces are passed to the dialogs as starting values and replaced only
        /// when a dialog returns OK.
        /// </summary>
        Calculator_DigitsGroupView viewDigits = Calculator_DigitsGroupView.VI;
        Calculator_FunctionsGroupView viewFunctions = Calculator_FunctionsGroupView.View2;
        int horSpaceDigits = 4, verSpaceDigits = 4, horSpaceFunctions = 4, verSpaceFunctions = 4;

        // calculator
        string strEntry = "0";
        /// <summary>
        /// True when the next digit starts a new number instead of being appended; set after an
        /// operator, C and CE.
        /// </summary>
        bool bNewEntry = true;
        /// <summary>
        /// Left operand of the operation waiting in strOperation.
        /// </summary>
        double fAccumulated = 0.0;
        /// <summary>
        /// Null means no operation is waiting, as after "=" or C.
        /// </summary>
        string strOperation = null;

        public Form_Main()
        {
            Text = "Calculator";
            ClientSize = new Size(440, 330);
            DoubleBuffered = true;
            mover = new Mover(this);
            mover.Clipping = Clipping.Safe;

            textDisplay.ReadOnly = true;
            textDisplay.TextAlign = HorizontalAlignment.Right;
            textDisplay.Font = new Font(Font.FontFamily, 14);
            textDisplay.Bounds = new Rectangle(20, 20, 400, 30);
            // A height of 0 in MinimumSize and MaximumSize leaves the height unlimited, so only
            // the width is bounded (100 to 800).
            textDisplay.MinimumSize = new Size(100, 0);
            textDisplay.MaximumSize = new Size(800, 0);
            Controls.Add(textDisplay);
            scDisplay = new SolitaryControl(textDisplay);

            for (int i = 0; i < digitTexts.Length; i++)
            {
                btnsDigits[i] = NewButton(digitTexts[i], Click_Digit);
            }
            for (int i = 0; i < functionTexts.Length; i++)
            {
                btnsFunctions[i] = NewButton(functionTexts[i], Click_Function);
            }
            // With 12 buttons the grid is 12 wide: place 13 is column 1, row 1, so x = 30 +
            // 1*(44+4) = 78 and y = 90 + 1*(32+4) = 126; these places give 3 columns and 4 rows.
            PlaceButtons(btnsDigits, new int[] { 0, 1, 2, 12, 13, 14, 24, 25, 26, 36, 37, 38 }, new Point(30, 90), horSpaceDigits, verSpaceDigits);
            PlaceButtons(btnsFunctions, new int[] { 0, 1, 2, 8, 9, 10, 16, 17 }, new Point(240, 90), horSpaceFunctions, verSpaceFunctions);
            // The groups are created only after the buttons have their places; the four numbers
            // are the frame spaces.
            groupDigits = new ElasticGroup(this, btnsDigits, new int[] { 12, 8, 12, 12 }, "Numbers");
            groupFunctions = new ElasticGroup(this, btnsFunctions, new int[] { 12, 8, 12, 12 }, "Functions");
            ShowEntry();
            // RenewMover uses both groups and scDisplay, so it must come after they are created.
            RenewMover();

            menuOnEmpty.ShowImageMargin = false;
            menuOnEmpty.Items.Add("Buttons for numbers...", null, Click_miNumbers);
            menuOnEmpty.Items.Add("Buttons for functions...", null, Click_miFunctions);

            MouseDown += OnMouseDown;
            MouseMove += OnMouseMove;
            MouseUp += OnMouseUp;
            Paint += OnPaint;
        }

        private Button NewButton(string txt, EventHandler onClick)
        {
            Button btn = new Button();
            btn.Text = txt;
            btn.Size = new Size(btnWidth, btnHeight);
            btn.Click += onClick;
            Controls.Add(btn);
            return btn;
        }

        /// <summary>
        /// Button i goes to cell places[i] of an n by n grid (n buttons) that starts at ptLT
        /// </summary>
        private void PlaceButtons(Button[] btns, int[] places, Point ptLT, int horSpace, int verSpace)
        {
            // The button count doubles as the grid width, so places[i] % n is the column and
            // places[i] / n the row; places needs at least n entries.
            int n = btns.Length;
            for (int i = 0; i < n; i++)
            {
                btns[i].Location = new Point(ptLT.X + (places[i] % n) * (btnWidth + horSpace),
                                             ptLT.Y + (places[i] / n) * (btnHeight + verSpace));
            }
        }

        /// <summary>
        /// Buttons go to the places of the chosen view with the chosen spaces; without places
        /// (Arbitrary) they stay where they are
        /// </summary>
        private void Rearrange(Button[] btns, ElasticGroup group, int[] places, int horSpace, int verSpace)
        {
            if (places != null)
            {
                // The smallest left and the smallest top over all buttons become the new corner,
                // so the layout stays where the user dragged it. For example, buttons at (78,126)
                // and (30,162) give (30,126).
                Point ptLT = btns[0].Location;
                foreach (Button btn in btns)
                {
                    ptLT = new Point(Math.Min(ptLT.X, btn.Left), Math.Min(ptLT.Y, btn.Top));
                }
                PlaceButtons(btns, places, ptLT, horSpace, verSpace);
            }
            // Runs for Arbitrary too (places null), refreshing the frame, the mover and the
            // picture.
            group.Update();
            RenewMover();
            Invalidate();
        }

        private void Click_miNumbers(object sender, EventArgs e)
        {
            // The view is passed as its int value; on Cancel nothing is read back and the layout
            // is unchanged.
            Form_BtnsPlacement_Numbers form = new Form_BtnsPlacement_Numbers((int)viewDigits, horSpaceDigits, verSpaceDigits);
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                viewDigits = form.SelectedView;
                horSpaceDigits = form.HorSpaces;
                verSpaceDigits = form.VerSpaces;
                Rearrange(btnsDigits, groupDigits, form.Places, horSpaceDigits, verSpaceDigits);
            }
        }

        private void Click_miFunctions(object sender, EventArgs e)
        {
            Form_BtnsPlacement_Functions form = new Form_BtnsPlacement_Functions((int)viewFunctions, horSpaceFunctions, verSpaceFunctions);
            if (form.ShowDialog(this) == DialogResult.OK)
            {
                viewFunctions = form.SelectedView;
                horSpaceFunctions = form.HorSpaces;
                verSpaceFunctions = form.VerSpaces;
                Rearrange(btnsFunctions, groupFunctions, form.Places, horSpaceFunctions, verSpaceFunctions);
            }
        }

        private void RenewMover()
        {
            // The mover is cleared and refilled so it matches the current groups; each item goes
            // to the end, after the ones already added.
            mover.Clear();
            groupDigits.IntoMover(mover, mover.Count);
            groupFunctions.IntoMover(mover, mover.Count);
            scDisplay.IntoMover(mover, mover.Count);
        }

        private void OnMouseDown(object sender, MouseEventArgs e)
        {
            ptMouse_Down = e.Location;
            mover.Catch(e.Location, e.Button);
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            // Move returns true only when something moved; Update repaints the controls at once,
            // then Invalidate redraws the frames.
            if (mover.Move(e.Location))
            {
                Update();
                Invalidate();
            }
        }

        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            ptMouse_Up = e.Location;
            // a right click (not a drag) on an empty place opens the menu
            if (!mover.Release() && e.Button == MouseButtons.Right && Auxi_Geometry.Distance(ptMouse_Down, ptMouse_Up) <= 3)
            {
                menuOnEmpty.Show(this, ptMouse_Up);
            }
        }

        private void OnPaint(object sender, PaintEventArgs e)
        {
            groupDigits.Draw(e.Graphics);
            groupFunctions.Draw(e.Graphics);
        }

        private void ShowEntry()
        {
            textDisplay.Text = strEntry;
        }

        private void Click_Digit(object sender, EventArgs e)
        {
            string key = ((Button)sender).Text;
            if (key == "±")
            {
                // A leading minus is removed or added, and "0" stays unsigned: "12" becomes "-12",
                // then "12" again. Clearing bNewEntry means a negated result takes appended
                // digits.
                strEntry = strEntry.StartsWith("-") ? strEntry.Substring(1) : (strEntry == "0" ? strEntry : "-" + strEntry);
                bNewEntry = false;
            }
            else if (bNewEntry)
            {
                // The first key of a new number replaces the entry; "." gives "0.".
                strEntry = key == "." ? "0." : key;
                bNewEntry = false;
            }
            else if (key != "." || !strEntry.Contains("."))
            {
                // A second "." is ignored, and a digit typed over a lone "0" replaces it.
                strEntry = (strEntry == "0" && key != ".") ? key : strEntry + key;
            }
            ShowEntry();
        }

        private void Click_Function(object sender, EventArgs e)
        {
            string key = ((Button)sender).Text;
            switch (key)
            {
                case "C":
                    strOperation = null;
                    fAccumulated = 0.0;
                    strEntry = "0";
                    bNewEntry = true;
                    break;
                case "CE":
                    strEntry = "0";
                    bNewEntry = true;
                    break;
                case "←":
                    if (!bNewEntry)
                    {
                        // Works only while a number is being typed: "7" becomes "0", and "-5"
                        // becomes "-", which the next line turns into "0".
                        strEntry = strEntry.Length > 1 && strEntry != "-0" ? strEntry.Substring(0, strEntry.Length - 1) : "0";
                        if (strEntry == "-") strEntry = "0";
                    }
                    break;
                default:
                    // + − × ÷ and =: the waiting operation is done first
                    double fEntry = double.Parse(strEntry, CultureInfo.InvariantCulture);
                    // Calculation happens only if a number was typed after the last operator, so
                    // pressing "+" twice changes the operation without calculating. For 2 + 3 =,
                    // "+" stores 2 and "+", and "=" computes 5, shows it and clears strOperation.
                    if (strOperation != null && !bNewEntry)
                    {
                        fEntry = Calculate(fAccumulated, strOperation, fEntry);
                        strEntry = fEntry.ToString(CultureInfo.InvariantCulture);
                    }
                    // The result, or the typed number, becomes the left operand of the next
                    // operation.
                    fAccumulated = fEntry;
                    strOperation = key == "=" ? null : key;
                    bNewEntry = true;
                    break;
            }
            ShowEntry();
        }

        private static double Calculate(double fLeft, string operation, double fRight)
        {
            switch (operation)
            {
                case "+": return fLeft + fRight;
                case "−": return fLeft - fRight;
                case "×": return fLeft * fRight;
                // "÷" reaches this branch, as would any other text.
                default: return fLeft / fRight;
            }
        }
    }
}
