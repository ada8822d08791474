using System.Drawing;

namespace Zalvitec.ixleVan.Client.LicensingModule.Properties
{
    /// <summary>
    /// The licensing module's images (the first commit has no art: plain placeholders drawn here, one colour each).
    /// </summary>
    internal class Resources
    {
        internal static Bitmap License32x32 { get { return Placeholder(32, Color.DarkGoldenrod); } }

        internal static Bitmap Licensing32x32 { get { return Placeholder(32, Color.SteelBlue); } }

        internal static Bitmap Licensing16x16 { get { return Placeholder(16, Color.SteelBlue); } }

        internal static Bitmap Licensed16x16 { get { return Placeholder(16, Color.SeaGreen); } }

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
