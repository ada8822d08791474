// The appliance-file page's view interface (missing in the first commit): VASelectionPresenter tells the page whether the settings are valid.
namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Interfaces
{
    public interface IVASelectionView
    {
        void InvalidSettings();
        void ValidSettings();
    }
}
