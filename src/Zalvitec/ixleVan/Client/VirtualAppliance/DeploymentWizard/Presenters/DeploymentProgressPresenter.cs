// The deployment progress window's presenter (missing in the first commit): its input is the ProgressConfigEventArgs
// of the deployment it follows; it reads the deployment's last status from the service when the window opens.
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Constants;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Interfaces;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Presenters
{
    public class DeploymentProgressPresenter : GenericPresenterBase<IDeploymentProgress>
    {
        public DeploymentProgressPresenter([ServiceDependency] WorkItem workItem) : base(workItem)
        {
        }

        [ServiceDependency]
        public IVirtualApplianceProvider VAService { get; set; }

        public DeploymentStatusDTO GetDefaultStatus()
        {
            return VAService.GetDeploymentStatus(((ProgressConfigEventArgs)InputArgs).ID);
        }
    }
}
