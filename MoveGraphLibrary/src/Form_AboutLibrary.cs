using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Dialog with the name and the version of the library, as its assembly gives them; the
    /// dialog is centred on the screen point that the caller passes (kept on the screen)
    /// </summary>
    public class Form_AboutLibrary : Form
    {
        public Form_AboutLibrary(Point ptScreen)
        {
            AssemblyName name = typeof(Form_AboutLibrary).Assembly.GetName();
            Text = "About";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;

            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(16, 16);
            label.Text = name.Name + "\nVersion " + name.Version;
            Size sizeText = label.PreferredSize;
            int width = Math.Max(sizeText.Width, 120) + 32;
            Button btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.DialogResult = DialogResult.OK;
            btnOK.SetBounds((width - 80) / 2, label.Top + sizeText.Height + 16, 80, 28);
            Controls.AddRange(new Control[] { label, btnOK });
            AcceptButton = btnOK;
            CancelButton = btnOK;
            ClientSize = new Size(width, btnOK.Bottom + 16);

            StartPosition = FormStartPosition.Manual;
            Rectangle rcScreen = Screen.FromPoint(ptScreen).WorkingArea;
            Location = new Point(Math.Max(rcScreen.Left, Math.Min(ptScreen.X - Width / 2, rcScreen.Right - Width)),
                                 Math.Max(rcScreen.Top, Math.Min(ptScreen.Y - Height / 2, rcScreen.Bottom - Height)));
        }
    }
}
