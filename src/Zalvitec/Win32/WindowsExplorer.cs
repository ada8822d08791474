using System.Diagnostics;

namespace Zalvitec.Win32
{
    /// <summary>
    /// Opens Windows Explorer on a folder (where restored files were written).
    /// </summary>
    public static class WindowsExplorer
    {
        public static void ShowInExplorer(string path)
        {
            Process.Start("explorer.exe", "\"" + path + "\"");
        }
    }
}
