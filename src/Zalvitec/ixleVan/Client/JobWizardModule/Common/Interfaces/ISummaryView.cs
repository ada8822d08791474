/*
 * Summary page contract adding InvalidSettings and ValidSettings to IWizardPageView.
 */
#region using
#endregion

namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces
{
    public interface ISummaryView : IWizardPageView
    {
        void InvalidSettings();

        void ValidSettings();
    }
}
