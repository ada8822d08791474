/*
 * Declares a delegate that turns a raw value into a report cell.
 */
namespace Zalvitec.ixleVan.Facade.ReportInterfaces
{
    public delegate IReportCell ColumnOperation(object ValueIn);
}
