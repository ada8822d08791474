/*
 * Lets a presenter set the deployment wizard shell's title; the property is write-only.
 */
namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard
{
    internal interface IVADeploymentWizardModuleShellView
    {
        string WizardTitle { set; }
    }
}
