namespace Zalvitec.ixleVan.Client.StartupWizardModule.Common.Interfaces
{
    /// <summary>The startup wizard's page for the licence file.</summary>
    public interface ILicenseView : IWizardPageView
    {
    }
}
