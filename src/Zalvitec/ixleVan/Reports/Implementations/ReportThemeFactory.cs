/*
 * Builds the default report theme from fixed constants each time it is called. The theme has a
 * bold header font and a regular body font, both from ReportFont.DefaultFont, and different white
 * and light cyan backgrounds for even and odd rows. It also shows page numbers and the date and
 * time, on a portrait page.
 */
using System.Drawing;
using Zalvitec.ixleVan.Facade.ReportInterfaces;
using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Reports.Implementations
{
    public static class ReportThemeFactory
    {

        public const int HEADER_FONT_SIZE = 10;
        public const int BODY_FONT_SIZE = 8;
        /// <summary>
        /// With 1 on each margin, the 8.5 by 11 page leaves a 6.5 by 9 content area.
        /// </summary>
        public const double PAGE_WIDTH = 8.5;
        public const double PAGE_HEIGHT = 11;
        public const double MARGIN_LEFT = 1;
        public const double MARGIN_RIGHT = 1;
        public const double MARGIN_TOP = 1;
        public const double MARGIN_BOTTOM = 1;
        public const double COLUMN_WIDTH = 0.5;
        public const double COLUMN_HEIGHT = 1;
        public const double HEADER_HEIGHT = 0.5;
        public const double FOOTER_HEIGHT = 0.5;

        public static IReportTheme GetReportTheme()
        {
            // Result holder
            IReportTheme reportTheme = new ReportTheme();
            if (reportTheme == null)
            {
                return null;
            }

            string zalvitecFont = ReportFont.DefaultFont;
            FontInfo headerFont = new FontInfo { FontName = zalvitecFont, Size = HEADER_FONT_SIZE, Style = "Bold" };
            FontInfo bodyFont = new FontInfo { FontName = zalvitecFont, Size = BODY_FONT_SIZE, Style = "Regular" };

            reportTheme.HeaderFont = headerFont;
            // The footer uses the same regular body font object as the body.
            reportTheme.FooterFont = bodyFont;
            reportTheme.BodyFont = bodyFont;
            reportTheme.BodyFont = bodyFont;
            reportTheme.EvenColor = Color.White;
            reportTheme.OddColor = Color.LightCyan;
            reportTheme.TitleBarColor = Color.Blue;
            reportTheme.PageNumbering = true;
            reportTheme.ShowDateTime = true;
            reportTheme.ColumnWidth = COLUMN_WIDTH;
            reportTheme.HeaderHeight = HEADER_HEIGHT;
            reportTheme.FooterHeight = FOOTER_HEIGHT;
            reportTheme.PageSize = new PageSize { Width = PAGE_WIDTH, Height = PAGE_HEIGHT };
            reportTheme.Orientation = PageOrientation.Portrait;
            reportTheme.Margins = new Margins { Left = MARGIN_LEFT, Right = MARGIN_RIGHT, Top = MARGIN_TOP, Bottom = MARGIN_BOTTOM };

            return reportTheme;
        }
    }
}
