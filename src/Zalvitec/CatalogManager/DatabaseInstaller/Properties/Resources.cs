using System.Drawing;

namespace Zalvitec.CatalogManager.DatabaseInstaller.Properties
{
    /// <summary>
    /// The catalog database installer's images (the first commit has no art: drawn here).
    /// </summary>
    internal class Resources
    {
        private static Bitmap _greencheckmark;

        /// <summary>The "verified" mark: a green tick, 16x16.</summary>
        internal static Bitmap greencheckmark
        {
            get
            {
                if (_greencheckmark == null)
                {
                    Bitmap bitmap = new Bitmap(16, 16);
                    using (Graphics graphics = Graphics.FromImage(bitmap))
                    using (Pen pen = new Pen(Color.Green, 3))
                    {
                        graphics.DrawLines(pen, new[] { new Point(2, 8), new Point(6, 12), new Point(14, 3) });
                    }
                    _greencheckmark = bitmap;
                }
                return _greencheckmark;
            }
        }
    }
}
