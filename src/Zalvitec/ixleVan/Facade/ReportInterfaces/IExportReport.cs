/*
 * Declares an exporter that takes a theme, a DataTable and a column-name map, exports as PDF or
 * Excel, and returns a ReportResponse.
 */
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;

namespace Zalvitec.ixleVan.Facade.ReportInterfaces
{
    public interface IExportReport : IXmlSerializable
    {
        object Data { get; set; }
        string SaveTo { get; set; }
        ReportExportType ExportType { get; set; }

        ReportResponse Export(IReportTheme viewSettings, DataTable inputData, Dictionary<string, string> columnNames);
    } 
}
