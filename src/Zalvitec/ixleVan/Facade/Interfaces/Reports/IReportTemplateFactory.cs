/*
 * Builds ReportDTO templates from a query type string, and the second overload adds auto-run and
 * show-all-columns-used flags.
 */
namespace Zalvitec.ixleVan.Facade.Interfaces.Reports
{
    using Zalvitec.ixleVan.Facade.DTO;
    public interface IReportTemplateFactory
    {
        ReportDTO GetReportTemplateByType(string queryType);
        ReportDTO GetReportTemplateByType(string queryType, bool autoRun, bool showAllColumnsUsed);
    }
}
