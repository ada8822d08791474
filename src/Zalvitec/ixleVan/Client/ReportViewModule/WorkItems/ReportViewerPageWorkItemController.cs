/*
 * Creates or reuses one ReportViewerPage per report, keyed in WorkItem.Items by the report's id
 * string; Run does nothing.
 */
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.ReportViewModule.Views;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.ReportViewModule.WorkItems
{
    public class ReportViewerPageWorkItemController : WorkItemController
    {
        #region Run and Methods Called from MES Modules

        public override void Run()
        {

        }
        
        #endregion

        #region Report Methods

        public ReportViewerPage CreateReportViewerPage(ReportDTO report)
        {
            // A page already open for this id is returned as is, and its presenter keeps the DTO
            // it was created with.
            ReportViewerPage reportViewerPage = WorkItem.Items.Get<ReportViewerPage>(report.Id.ToString());
            if(reportViewerPage == null)
            {
                reportViewerPage = WorkItem.Items.AddNew<ReportViewerPage>(report.Id.ToString());
                reportViewerPage.Presenter.ReportDTO = report; 
            }
            return reportViewerPage;
        }

        #endregion
    }
}
