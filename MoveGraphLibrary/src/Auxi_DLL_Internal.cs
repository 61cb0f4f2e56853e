using System.IO;
using System.Windows.Forms;

namespace MoveGraphLibrary
{
    /// <summary>
    /// Helpers for the library's own forms
    /// </summary>
    public static class Auxi_DLL_Internal
    {
        /// <summary>
        /// Registry path (under HKEY_CURRENT_USER) named after the running executable, ending with
        /// a backslash; the tuning forms of the library keep their layout under it
        /// </summary>
        public static string PathDefinedByExecutable()
        {
            return "Software\\" + Path.GetFileNameWithoutExtension(Application.ExecutablePath) + "\\";
        }
    }
}
