/*
 * On module load, finds or creates a controlled work item for ModuleController in the root work
 * item under STARTUPWIZARD_MODULE and runs it. Running it starts the controller, which adds the
 * Startup Wizard menu entry. Because of the lookup, the controller work item is not duplicated if
 * it already exists.
 */
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.Common;

namespace Zalvitec.ixleVan.Client.StartupWizardModule
{
    public class StartupWizardModuleInit : ModuleInit
    {
        WorkItem rootWorkItem;

        [ServiceDependency]
        public WorkItem RootWorkItem
        {
            set { this.rootWorkItem = value; }
        }

        public override void Load()
        {
            // Base loading runs first so the root work item is already set up before the
            // controller work item is added to it.
            base.Load();

            ControlledWorkItem<ModuleController> workItemController =
                rootWorkItem.WorkItems.Get<ControlledWorkItem<ModuleController>>(ModuleNames.STARTUPWIZARD_MODULE);

            if (workItemController == null)
            {
                workItemController = rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>(ModuleNames.STARTUPWIZARD_MODULE);
            }

            workItemController.Run();
        }
    }
}
