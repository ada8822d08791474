/*
 * Presenter for the deployment wizard shell view. It registers itself in the injected work item's
 * items and only stores the view reference it is given.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;

using vzCommon= Zalvitec.Logging;

using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Constants;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard
{
    public class VADeploymentModuleShellPresenter
    {
        private readonly WorkItem _ParentWorkItem;

        IVADeploymentWizardModuleShellView _view;

        [InjectionConstructor]
        public VADeploymentModuleShellPresenter([ServiceDependency] WorkItem workItem)
        {
            _ParentWorkItem = workItem;
            // Adding itself to the work item's items lets other code in the work item find this
            // presenter there.
            _ParentWorkItem.Items.Add(this);
        }

        internal IVADeploymentWizardModuleShellView View
        {
            set { _view = value; }
        }
    }
}
