using System.Drawing;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Properties
{
    /// <summary>
    /// The file-level restore module's images: placeholders of the sizes the views use (the first commit has no art); the
    /// toolbar's are plain squares, so its buttons can be seen.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap FileLevelRestore16x16 { get { return Placeholder(16, Color.SteelBlue); } }
        internal static Bitmap FileLevelRestoreFromManifest16x16 { get { return Placeholder(16, Color.DarkGoldenrod); } }
        internal static Bitmap FileLevelRestoreFromManifest32x32 { get { return new Bitmap(32, 32); } }
        internal static Bitmap VmFolder64x64 { get { return new Bitmap(64, 64); } }
        internal static Icon LocalDisc { get { return Icon.FromHandle(new Bitmap(16, 16).GetHicon()); } }
        internal static Icon MyComputer { get { return Icon.FromHandle(new Bitmap(16, 16).GetHicon()); } }

        private static Bitmap Placeholder(int size, Color color)
        {
            Bitmap bitmap = new Bitmap(size, size);
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (Brush brush = new SolidBrush(color))
            {
                graphics.FillRectangle(brush, size / 8, size / 8, size - size / 4, size - size / 4);
            }
            return bitmap;
        }
    }
}
