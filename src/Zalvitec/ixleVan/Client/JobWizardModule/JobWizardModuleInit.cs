using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;

namespace Zalvitec.ixleVan.Client.JobWizardModule
{
    /// <summary>
    /// Loads the job wizard: its work item, under the root work item as "JobWizardModule" (where My Jobs finds it),
    /// whose shell presenter answers the add, edit and restore events.
    /// </summary>
    public class JobWizardModuleInit : ModuleInit
    {
        private readonly WorkItem _rootWorkItem;

        [InjectionConstructor]
        public JobWizardModuleInit([ServiceDependency] WorkItem rootWorkItem)
        {
            _rootWorkItem = rootWorkItem;
        }

        public override void Load()
        {
            base.Load();
            _rootWorkItem.WorkItems.AddNew<JobWizardModuleWorkItem>("JobWizardModule").Run();
        }
    }
}
