/*
 * Declares a report column: name, display name, type and a cell-building ColumnOperation.
 */
using System;

namespace Zalvitec.ixleVan.Facade.ReportInterfaces
{
    public interface IReportColumn
    {
        string Name { get; set; }
        string DisplayName { get; set; }
        Type DataType { get; set; }
        ColumnOperation Operation { get; set; }
    }
}
