namespace Zalvitec.ixleVan.Client.StartupWizardModule.Common.Interfaces
{
    /// <summary>The startup wizard's page for the virtual appliances.</summary>
    public interface IVirtualApplianceView : IWizardPageView
    {
    }
}
