/*
 * Module entry point that, when loaded, registers a controlled work item for the job view under
 * the root work item.
 */
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.Common.Interfaces;
using Zalvitec.ixleVan.Client.Common;

namespace Zalvitec.ixleVan.Client.MyJobsModule
{
    public class JobViewModuleInit : ModuleInit
    {
        private readonly WorkItem _rootWorkItem;

        [InjectionConstructor]
        public JobViewModuleInit([ServiceDependency] WorkItem rootWorkItem)
        {
            _rootWorkItem = rootWorkItem;
        }

        public override void Load()
        {
            // The base load runs before the module's own work item is added.
            base.Load();

            // Add a controlled work item for the job view module.
            _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>(ModuleNames.JOBVIEW_MODULE);
        }
    }
}
