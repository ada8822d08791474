/*
 * Wizard page view that can be told to refresh its report.
 */
namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Interfaces
{
    interface IPublication : IWizardPageView
    {
        void RefreshReport();
    }
}
