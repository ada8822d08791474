/*
 * Module entry point that, on Load, creates the inventory module's controlled work item under the
 * injected root work item, then initializes and shows its controller.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

using Zalvitec.ixleVan.Client.Common;
using Infragistics.Win.UltraWinToolbars;

namespace Zalvitec.ixleVan.Client.InventoryModule
{
    public class InventoryDirectoryInit:ModuleInit
    {
        #region Fields
        private readonly WorkItem _rootWorkItem;
        #endregion

        #region Constructors

        [InjectionConstructor]
        public InventoryDirectoryInit([ServiceDependency] WorkItem rootWorkItem)
        {
            _rootWorkItem = rootWorkItem;
        }
        #endregion

        #region Base Overrides
        public override void Load()
        {
            base.Load();

            // The child work item is keyed by ModuleNames.INVENTORY_MODULE, and
            // InitializeController is called on its controller before Show.
            ControlledWorkItem<ModuleController> moduleWorkItem = _rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>(ModuleNames.INVENTORY_MODULE);
            moduleWorkItem.Controller.InitializeController();
            moduleWorkItem.Controller.Show();
        }
        #endregion
    }
}
