/*
 * Contract for a view that adds a report of a given type, edits one, and removes or runs a given
 * report.
 */
using Zalvitec.ixleVan.Client.ReportViewModule.Constants;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Client.ReportViewModule.Interfaces
{
    public interface IReportTemplateView
    {
        void AddReport(ReportType reportType);
        void EditReport();
        void RemoveReport(ReportDTO report);
        void RunReport(ReportDTO report);
    }
}
