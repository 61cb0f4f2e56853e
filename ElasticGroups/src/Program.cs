using System;
using System.Windows.Forms;

namespace ElasticGroups
{
    /// <summary>
    /// Entry point; the main form supplies the registry root used by the dialogs.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Form_Main());
        }
    }
}
