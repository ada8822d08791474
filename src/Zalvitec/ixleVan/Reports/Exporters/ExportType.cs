/*
 * Internal list of report export formats: plain text is 0 and HTML is 1.
 */
using Zalvitec.ixleVan.Facade.ReportInterfaces; 


namespace Zalvitec.ixleVan.Reports.Exporters
{
    internal enum ExportType
    {
        PlainText = 0,
        HTML = 1
    }
}
