/*
 * Wizard page view that initializes itself and displays a given report's information.
 */
namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Interfaces
{
    interface ISummaryView : IWizardPageView
    {
        void Initialize();
        void PopulateInformation(Zalvitec.ixleVan.Facade.DTO.ReportDTO report);
    }
}
