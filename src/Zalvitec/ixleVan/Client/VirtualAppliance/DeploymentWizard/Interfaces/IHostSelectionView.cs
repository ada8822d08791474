/*
 * Defines what a host selection view offers its presenter: a host choice query, switches between
 * valid and invalid state, error and license text, and a settings refresh.
 */
namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Interfaces
{
    internal interface IHostSelectionView
    {
        bool GetVaOnHost();
        void InvalidSettings();
        void ValidSettings();
        void SetLabelErrorText(string message);
        void SetLicenseInfo(string info);
        void UpdateViewSettings();
    }
}
