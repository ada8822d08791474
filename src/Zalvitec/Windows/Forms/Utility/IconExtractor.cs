using System;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

namespace Zalvitec.Windows.Forms.Utility
{
    /// <summary>
    /// The shell's small icons of files, folders and shell items. On Windows they come from SHGetFileInfo; elsewhere a
    /// plain folder / file / desktop glyph is drawn.
    /// </summary>
    public static class IconExtractor
    {
        private const uint SHGFI_ICON = 0x100;
        private const uint SHGFI_SMALLICON = 0x1;
        private const uint SHGFI_PIDL = 0x8;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        [DllImport("shell32.dll", EntryPoint = "SHGetFileInfoW")]
        private static extern IntPtr SHGetFileInfo(IntPtr pidl, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        [DllImport("user32.dll")]
        private static extern bool DestroyIcon(IntPtr hIcon);

        private static bool IsWindows
        {
            get { return Environment.OSVersion.Platform == PlatformID.Win32NT; }
        }

        /// <summary>The small icon of the file or folder at <paramref name="path"/> (the caller disposes it).</summary>
        public static Icon GetSmallIcon(string path)
        {
            if (IsWindows)
            {
                var info = new SHFILEINFO();
                SHGetFileInfo(path, 0, ref info, (uint)Marshal.SizeOf(info), SHGFI_ICON | SHGFI_SMALLICON);
                return FromHandle(info.hIcon);
            }
            return Draw(Directory.Exists(path) || path.StartsWith(@"\\") ? Glyph.Folder : Glyph.File);
        }

        /// <summary>The small icon of the shell item <paramref name="pidl"/> (the caller disposes it).</summary>
        public static Icon GetSmallIcon(IntPtr pidl)
        {
            if (IsWindows && pidl != IntPtr.Zero)
            {
                var info = new SHFILEINFO();
                SHGetFileInfo(pidl, 0, ref info, (uint)Marshal.SizeOf(info), SHGFI_ICON | SHGFI_SMALLICON | SHGFI_PIDL);
                return FromHandle(info.hIcon);
            }
            return Draw(Glyph.Folder);
        }

        /// <summary>The small icon of the file or folder at <paramref name="path"/> as a bitmap.</summary>
        public static Bitmap GetSmallIconImage(string path)
        {
            using (Icon icon = GetSmallIcon(path))
            {
                return icon == null ? null : icon.ToBitmap();
            }
        }

        /// <summary>The small icon of the Desktop (the caller disposes it).</summary>
        public static Icon GetDesktopIcon()
        {
            if (IsWindows)
            {
                using (var pidl = new CGPidl())
                {
                    pidl.OpenDesktop();
                    return GetSmallIcon(pidl.Pidl);
                }
            }
            return Draw(Glyph.Desktop);
        }

        private static Icon FromHandle(IntPtr hIcon)
        {
            if (hIcon == IntPtr.Zero)
                return null;
            var icon = (Icon)Icon.FromHandle(hIcon).Clone();
            DestroyIcon(hIcon);
            return icon;
        }

        private enum Glyph
        {
            Folder,
            File,
            Desktop
        }

        private static Icon Draw(Glyph glyph)
        {
            using (var bitmap = new Bitmap(16, 16))
            {
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    switch (glyph)
                    {
                        case Glyph.Folder:
                            g.FillRectangle(Brushes.Goldenrod, 1, 3, 6, 2);
                            g.FillRectangle(Brushes.Gold, 1, 4, 14, 10);
                            g.DrawRectangle(Pens.DarkGoldenrod, 1, 4, 13, 9);
                            break;
                        case Glyph.File:
                            g.FillRectangle(Brushes.White, 3, 1, 10, 14);
                            g.DrawRectangle(Pens.Gray, 3, 1, 9, 13);
                            break;
                        default:
                            g.FillRectangle(Brushes.SteelBlue, 1, 2, 14, 10);
                            g.DrawRectangle(Pens.DimGray, 1, 2, 13, 9);
                            g.FillRectangle(Brushes.DimGray, 5, 12, 6, 2);
                            break;
                    }
                }
                return Icon.FromHandle(bitmap.GetHicon());
            }
        }
    }
}
