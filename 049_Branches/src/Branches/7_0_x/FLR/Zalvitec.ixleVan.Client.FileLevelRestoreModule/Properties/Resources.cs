using System.Drawing;

namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Properties
{
    /// <summary>
    /// The file-level restore module's images: blank placeholders of the sizes the views use (the first commit has no art).
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap FileLevelRestore16x16 { get { return new Bitmap(16, 16); } }
        internal static Bitmap FileLevelRestoreFromManifest16x16 { get { return new Bitmap(16, 16); } }
        internal static Bitmap FileLevelRestoreFromManifest32x32 { get { return new Bitmap(32, 32); } }
        internal static Bitmap VmFolder64x64 { get { return new Bitmap(64, 64); } }
        internal static Icon LocalDisc { get { return Icon.FromHandle(new Bitmap(16, 16).GetHicon()); } }
        internal static Icon MyComputer { get { return Icon.FromHandle(new Bitmap(16, 16).GetHicon()); } }
    }
}
