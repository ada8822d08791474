using System.Drawing;
using System.Drawing.Drawing2D;

namespace Zalvitec.Windows.Forms.Properties
{
    /// <summary>
    /// The images of the framework. No image files came with the sources: each is drawn once, in code.
    /// </summary>
    public static class Resources
    {
        private static Bitmap _exclamation16x16;
        private static Icon _exclamationIcon16x16;
        private static Bitmap _arrowRight16x16;
        private static Bitmap _refresh16x16;

        public static Bitmap Exclamation16x16
        {
            get { return _exclamation16x16 ?? (_exclamation16x16 = DrawExclamation()); }
        }

        public static Icon ExclamationIcon16x16
        {
            get { return _exclamationIcon16x16 ?? (_exclamationIcon16x16 = Icon.FromHandle(Exclamation16x16.GetHicon())); }
        }

        public static Bitmap arrow_right16x16
        {
            get
            {
                if (_arrowRight16x16 == null)
                {
                    _arrowRight16x16 = new Bitmap(16, 16);
                    using (Graphics g = Graphics.FromImage(_arrowRight16x16))
                    {
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        g.FillPolygon(Brushes.ForestGreen, new[] { new Point(3, 2), new Point(13, 8), new Point(3, 14) });
                    }
                }
                return _arrowRight16x16;
            }
        }

        public static Bitmap refresh16x16
        {
            get
            {
                if (_refresh16x16 == null)
                {
                    _refresh16x16 = new Bitmap(16, 16);
                    using (Graphics g = Graphics.FromImage(_refresh16x16))
                    using (var pen = new Pen(Color.ForestGreen, 2))
                    {
                        g.SmoothingMode = SmoothingMode.AntiAlias;
                        g.DrawArc(pen, 2, 2, 12, 12, 30, 300);
                        g.FillPolygon(Brushes.ForestGreen, new[] { new Point(10, 1), new Point(15, 5), new Point(10, 8) });
                    }
                }
                return _refresh16x16;
            }
        }

        private static Bitmap DrawExclamation()
        {
            var bitmap = new Bitmap(16, 16);
            using (Graphics g = Graphics.FromImage(bitmap))
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;
                g.FillPolygon(Brushes.Gold, new[] { new Point(8, 1), new Point(15, 14), new Point(1, 14) });
                g.DrawPolygon(Pens.DarkGoldenrod, new[] { new Point(8, 1), new Point(15, 14), new Point(1, 14) });
                g.FillRectangle(Brushes.Black, 7, 5, 2, 5);
                g.FillRectangle(Brushes.Black, 7, 11, 2, 2);
            }
            return bitmap;
        }
    }
}
