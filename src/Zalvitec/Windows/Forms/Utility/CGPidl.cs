using System;
using System.Runtime.InteropServices;

namespace Zalvitec.Windows.Forms.Utility
{
    /// <summary>
    /// Holds a shell item id list (PIDL) parsed from a path (or the Desktop's) and frees it when disposed.
    /// Off Windows there is no shell: <see cref="Pidl"/> stays zero.
    /// </summary>
    public sealed class CGPidl : IDisposable
    {
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern int SHParseDisplayName(string pszName, IntPtr pbc, out IntPtr ppidl, uint sfgaoIn, out uint psfgaoOut);

        [DllImport("shell32.dll")]
        private static extern int SHGetSpecialFolderLocation(IntPtr hwndOwner, int nFolder, out IntPtr ppidl);

        public IntPtr Pidl { get; private set; }

        /// <summary>Parses <paramref name="path"/> (a file-system path or a shell path such as ::{GUID}).</summary>
        public void Open(string path)
        {
            Free();
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return;
            IntPtr pidl;
            uint attributes;
            if (SHParseDisplayName(path, IntPtr.Zero, out pidl, 0, out attributes) == 0)
                Pidl = pidl;
        }

        /// <summary>Takes the Desktop's id list.</summary>
        public void OpenDesktop()
        {
            Free();
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                return;
            IntPtr pidl;
            if (SHGetSpecialFolderLocation(IntPtr.Zero, 0, out pidl) == 0)
                Pidl = pidl;
        }

        private void Free()
        {
            if (Pidl != IntPtr.Zero)
            {
                Marshal.FreeCoTaskMem(Pidl);
                Pidl = IntPtr.Zero;
            }
        }

        public void Dispose()
        {
            Free();
        }
    }
}
