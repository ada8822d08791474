// The deployment wizard's constants (namespace ...DeploymentWizard.Constants, missing in the first commit): the names its views and work items use.
namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Constants
{
    public class WorkSpaceNames
    {
        /// <summary>The wizard workspace of VADeploymentShellView (its field mainWorkspace) that holds the deployment pages.</summary>
        public static readonly string MAIN_SHELL_WORKSPACE = "mainWorkspace";
    }
}
