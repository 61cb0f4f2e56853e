/*
 * A modal dialog that lists each format of Auxi_Convert.valueformats beside the sample 1234.5678
 * written in it, with the caller's current format selected. OK, Enter or a double-click runs
 * Choose, which copies the list's selected index into SelectedIndex and closes the dialog. Cancel,
 * Escape or closing the window leaves SelectedIndex at -1.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Dialog to pick one of the numeric formats of Auxi_Convert.valueformats; each is shown with
    /// a sample number. SelectedIndex is the number of the chosen format, or -1 when the dialog is
    /// closed without a choice.
    /// </summary>
    public class Form_SelectFormat : Form
    {
        const double sample = 1234.5678;
        ListBox listFormats = new ListBox();
        /// <summary>
        /// Stays at -1 unless Choose runs.
        /// </summary>
        int iSelected = -1;

        public Form_SelectFormat(string formatCurrent)
        {
            Text = "Numeric format";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;

            foreach (string format in Auxi_Convert.valueformats)
            {
                listFormats.Items.Add(format + "   " + sample.ToString(format));
            }
            // IndexOf gives -1 for a format not in the list, so no row is selected, and OK then
            // still returns -1.
            listFormats.SelectedIndex = Array.IndexOf(Auxi_Convert.valueformats, formatCurrent);
            // The list is made one row taller than the number of formats.
            listFormats.SetBounds(12, 12, 200, listFormats.ItemHeight * (Auxi_Convert.valueformats.Length + 1));
            listFormats.DoubleClick += delegate { Choose(); };

            Button btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.SetBounds(12, listFormats.Bottom + 12, 95, 28);
            btnOK.Click += delegate { Choose(); };
            Button btnCancel = new Button();
            btnCancel.Text = "Cancel";
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.SetBounds(listFormats.Right - 95, btnOK.Top, 95, 28);

            Controls.AddRange(new Control[] { listFormats, btnOK, btnCancel });
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(listFormats.Right + 12, btnOK.Bottom + 12);
        }

        public int SelectedIndex
        {
            get { return iSelected; }
        }

        void Choose()
        {
            iSelected = listFormats.SelectedIndex;
            // Setting DialogResult closes the modal dialog after the index is stored. btnOK has no
            // DialogResult of its own for this reason.
            DialogResult = DialogResult.OK;
        }
    }
}
