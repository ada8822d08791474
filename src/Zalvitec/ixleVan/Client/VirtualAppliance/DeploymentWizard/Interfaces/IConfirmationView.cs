/*
 * Lets the wizard ask the confirmation view whether to power on the appliance.
 */
namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Interfaces
{
    internal interface IConfirmationView
    {
        bool PowerOnVa();
    }
}
