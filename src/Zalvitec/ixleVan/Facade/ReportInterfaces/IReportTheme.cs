/*
 * Declares a cloneable, XML-serializable report theme: header and footer text, images, fonts and
 * heights, body font, margins, page size and orientation, column width, page numbering, three
 * colours, items per page and a date-time display flag.
 */
using System;
using System.Xml.Serialization;
using System.Drawing;

namespace Zalvitec.ixleVan.Facade.ReportInterfaces
{
    public interface IReportTheme : IXmlSerializable
    {
        IReportTheme Clone();

        Guid      Id { get; set; }
        string    Name { get; set; }
        string    Description { get; set; }
        string    SaveTo { get; set; }
        string    HeaderImage { get; set; }
        string    FooterImage { get; set; }
        string    Header { get; set; }
        string    Footer { get; set; }
        FontInfo  HeaderFont { get; set; }
        FontInfo  FooterFont { get; set; }
        FontInfo  BodyFont { get; set; }
        Margins   Margins { get; set; }
        PageSize  PageSize { get; set; }
        PageOrientation Orientation { get; set; }
        double    ColumnWidth { get; set; }
        double    HeaderHeight { get; set; }
        double    FooterHeight { get; set; }
        bool      PageNumbering { get; set; }
        /// <summary>
        /// These use System.Drawing.Color, so values such as Color.LightGray can be assigned
        /// directly.
        /// </summary>
        Color     EvenColor { get; set; }
        Color     OddColor { get; set; }
        Color     TitleBarColor { get; set; }
        int       ItemsPerPage { get; set; }
        bool      ShowDateTime { get; set; }
    }
}
