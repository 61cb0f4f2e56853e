/*
 * Runs Form_Example as the main window, with visual styles turned on.
 */
using System;
using System.Windows.Forms;

namespace LibraryExample
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new Form_Example());
        }
    }
}
