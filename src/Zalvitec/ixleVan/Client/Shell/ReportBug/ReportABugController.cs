/*
 * Handles the report-bug event on the UI thread by showing the bug report wizard as a modal dialog
 * hosted in the work item.
 */
using Microsoft.Practices.CompositeUI.EventBroker;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Shell.ReportBug.Wizard;
using Zalvitec.ixleVan.Facade.BugReport;
using System;

namespace Zalvitec.ixleVan.Client.Shell.ReportBug
{
    public class ReportABugController : WorkItemController
    {
        #region Methods

        [EventSubscription("Global::ixleVan//ReportBug", ThreadOption.UserInterface)]
        public void OnReportBug(object sender, EventArgs e)
        {
            RunReport();
        }

        private void RunReport()
        {
            using (ReportBugWizardForm reportIxleVanBugWizardForm = WorkItem.SmartParts.AddNew<ReportBugWizardForm>())
            {
                reportIxleVanBugWizardForm.ShowDialog();
                // Removing the form from the work item before the using block disposes it leaves
                // no disposed form registered there.
                WorkItem.SmartParts.Remove(reportIxleVanBugWizardForm);
            }
        }

        public override void Run()
        {
        }

        public void SetData(BugReportInfo bugReportInfo)
        {

        }
        #endregion
    }
}
