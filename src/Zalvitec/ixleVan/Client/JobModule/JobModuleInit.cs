/*
 * Module entry point for the job module: once the root work item is injected, loading the module
 * adds a work item controlled by ModuleController beneath that root.
 */
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.JobModule.WorkItems;
using Microsoft.Practices.ObjectBuilder;

namespace Zalvitec.ixleVan.Client.JobModule
{
    public class JobModuleInit : ModuleInit
    {
        private readonly WorkItem _rootWorkItem;

        [InjectionConstructor]
        public JobModuleInit([ServiceDependency] WorkItem rootWorkItem)
        {
            _rootWorkItem = rootWorkItem;
        }
        
        public override void Load()
        {
            base.Load();
            // The new child is stored in the root's WorkItems collection under the key
            // ModuleNames.JOB_MODULE.
            _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>(ModuleNames.JOB_MODULE);
        }
    }
}
