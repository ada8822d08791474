/*
 * Registers the virtual appliance module's work items when the module loads. The root work item
 * comes in through constructor injection and is kept for Load. Load runs the base load first, then
 * adds two child work items under the root: the module controller under its fixed module name, and
 * the deployment status controller with no explicit ID.
 */
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.VirtualAppliance.WorkItems;

namespace Zalvitec.ixleVan.Client.VirtualAppliance
{
    public class VirtualApplianceModuleInit : ModuleInit
    {
        readonly WorkItem _rootWorkItem;

        [Microsoft.Practices.ObjectBuilder.InjectionConstructorAttribute]
        public VirtualApplianceModuleInit([ServiceDependency] WorkItem rootWorkItem) 
        {
            _rootWorkItem = rootWorkItem;
        }

        public override void Load()
        {
            base.Load();

            _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>(ModuleNames.VIRTUALAPPLIANCE_MODULE);
            _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<DeploymentWizard.VADeploymentStatusWorkItemController>>();
        }
    }
}
