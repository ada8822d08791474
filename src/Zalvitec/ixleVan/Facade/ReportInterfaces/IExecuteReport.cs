/*
 * Declares an executable report that holds a connection, a query, input filters, row filters and
 * input and output tables, and whose Run returns a ReportResponse. It can point to a NextReport of
 * the same type, and it also supplies report columns and XML serialization.
 */
using System.Collections.Generic;
using System.Data;
using System.Xml.Serialization;

namespace Zalvitec.ixleVan.Facade.ReportInterfaces
{
    public interface IExecuteReport : IReportColumns, IXmlSerializable
    {
        IDbConnection Connection { get; set; }
        IReportQuery  ReportQuery { get; set; }
        string Query { get; set; }
        string ParameterQuery { get; }
        Dictionary<string, IInputFilter> InputFilters { get; set; }
        Dictionary<string, object> Outputs { get; set; }
        DataTable InputData { get; set; }
        DataTable OutputData { get; set; }
        List<RowFilter> RowFilters { get; set; }
        IExecuteReport NextReport { get; set; }
        Dictionary<string, string> ReportColumnNames { get; set; }
        ReportResponse Run();
    }
}
