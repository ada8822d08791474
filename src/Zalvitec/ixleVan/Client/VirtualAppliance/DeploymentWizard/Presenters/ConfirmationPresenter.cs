// The deployment wizard's last page's presenter (missing in the first commit): when the wizard finishes, it deploys the
// appliance as the wizard's VADeploymentDTO describes (powered on if the page asks), and opens the deployment progress
// window ("StartVaDeploymentStatus", VADeploymentStatusWorkItemController) for the deployment task, like
// VADConfigurationPresenter does for a reconfiguration.
using System;
using System.Threading;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Constants;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Interfaces;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Presenters
{
    public class ConfirmationPresenter
    {
        internal readonly VADeploymentDTO _deploymentDTO;
        internal readonly WorkItem _workItem;

        [InjectionConstructor]
        public ConfirmationPresenter([ServiceDependency] WorkItem workItem)
        {
            _workItem = workItem;
            _workItem.Items.Add(this);
            _deploymentDTO = ((VADeploymentWizardWorkItem)_workItem).DeploymentDTO;
        }

        [ServiceDependency]
        public IVirtualApplianceProvider VAService { get; set; }

        internal IConfirmationView View { get; set; }

        [EventPublication("StartVaDeploymentStatus", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<ProgressConfigEventArgs>> DeploymentStarted;

        internal void DeployVA()
        {
            _deploymentDTO.PowerOnVA = View.PowerOnVa();
            if (DeploymentStarted != null)
            {
                var args = new ProgressConfigEventArgs(_deploymentDTO.ID, AddEditMode.Add, _deploymentDTO.VAName,
                    _deploymentDTO.SelectedHostNodeDTO == null ? string.Empty : _deploymentDTO.SelectedHostNodeDTO.Name);
                ThreadPool.QueueUserWorkItem(delegate { DeploymentStarted(this, new DataEventArgs<ProgressConfigEventArgs>(args)); });
            }
            VAService.DeployOVA(_deploymentDTO);
        }
    }
}
