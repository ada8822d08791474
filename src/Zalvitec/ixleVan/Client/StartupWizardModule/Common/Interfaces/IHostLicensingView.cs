namespace Zalvitec.ixleVan.Client.StartupWizardModule.Common.Interfaces
{
    /// <summary>The startup wizard's page for the licences of the ESX hosts.</summary>
    public interface IHostLicensingView : IWizardPageView
    {
    }
}
