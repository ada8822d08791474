/*
 * Declares a report column list with name and display-name lists and a by-name column indexer.
 */
using System.Collections.Generic;

namespace Zalvitec.ixleVan.Facade.ReportInterfaces
{
    public interface IReportColumns
    {
        List<string> Names { get; }
        List<string> DisplayNames { get; }
        List<IReportColumn> Columns { get; set; }
        IReportColumn this[string columnName] { get; }
    }
}
