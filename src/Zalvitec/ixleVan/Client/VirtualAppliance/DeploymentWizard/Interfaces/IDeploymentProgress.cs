// The deployment progress window's view interface (missing in the first commit): its presenter uses the base view's members only.
using Zalvitec.Windows.Forms.Interfaces;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Interfaces
{
    public interface IDeploymentProgress : IBaseView
    {
    }
}
