// The inventory's image helper (missing in the first commit): a node or host image with a small overlay (credentials,
// vCenter, virtual appliance) drawn over its bottom right corner.
using System.Drawing;

namespace Zalvitec.ixleVan.Client.InventoryModule
{
    internal static class UIHelpers
    {
        public static Bitmap OverlayImage(Image image, Image overlay)
        {
            if (image == null)
            {
                return overlay == null ? null : new Bitmap(overlay);
            }
            var result = new Bitmap(image.Width, image.Height);
            using (Graphics g = Graphics.FromImage(result))
            {
                g.DrawImage(image, 0, 0, image.Width, image.Height);
                if (overlay != null)
                {
                    g.DrawImage(overlay, image.Width - overlay.Width, image.Height - overlay.Height, overlay.Width, overlay.Height);
                }
            }
            return result;
        }
    }
}
