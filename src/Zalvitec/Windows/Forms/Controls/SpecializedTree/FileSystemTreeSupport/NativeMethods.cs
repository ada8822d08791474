using System;
using System.Runtime.InteropServices;

namespace Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport
{
    /// <summary>The Win32 calls of the file-system support.</summary>
    internal static class NativeMethods
    {
        [DllImport("kernel32.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool FindClose(IntPtr hFindFile);
    }
}
