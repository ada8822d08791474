namespace Zalvitec.ixleVan.Client.StartupWizardModule.Common.Interfaces
{
    /// <summary>The startup wizard's page for the licences of the physical machines.</summary>
    public interface IPhysicalLicensingView : IWizardPageView
    {
    }
}
