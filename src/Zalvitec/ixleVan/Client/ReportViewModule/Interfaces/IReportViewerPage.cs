/*
 * Contract for a page that displays one report and prints it.
 */
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.ReportViewModule.Interfaces
{
    public interface IReportViewerPage
    {
        void ShowReport(ReportDTO report);
        void PrintReport();
    }
}
