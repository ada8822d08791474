/*
 * Lets a presenter mark the options view valid or invalid and start the view's own validation.
 */
namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Interfaces
{
    internal interface ISelectOptionsView
    {
        void InvalidSettings();
        void ValidSettings();
        void ValidateViewSettings();
    }
}
