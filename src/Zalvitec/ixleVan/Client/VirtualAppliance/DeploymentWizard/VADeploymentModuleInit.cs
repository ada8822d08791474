/*
 * Module entry point that, on load, finds or creates the deployment module's controlled work item
 * under the root work item and runs it.
 */
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.Common;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard
{
    public class VADeploymentModuleInit : ModuleInit
    {
        private WorkItem rootWorkItem;

        #region Dependency Service

        [ServiceDependency]
        public WorkItem RootWorkItem
        {
            set
            {
                rootWorkItem = value;
            }
        }

        /// <summary>
        /// Looks the work item up by module name before adding one, so a repeated load reuses the
        /// existing work item instead of adding another under the same name.
        /// </summary>
        public override void Load()
        {
            base.Load();

            ControlledWorkItem<ModuleController> controlledWorkItem =
                rootWorkItem.WorkItems.Get<ControlledWorkItem<ModuleController>>(ModuleNames.VADEPLOYMENT_MODULE);
            if (controlledWorkItem == null)
            {
                controlledWorkItem = rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>(ModuleNames.VADEPLOYMENT_MODULE);
            }
            controlledWorkItem.Run();
        }
        #endregion

    }
}
