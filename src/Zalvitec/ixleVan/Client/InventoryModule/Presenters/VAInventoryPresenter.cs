/*
 * Extends InventoryTreePresenter, passing the work item and repository service to the base
 * constructor. It holds an IVATreeInventory view set within the assembly. It subscribes on the UI
 * thread to the global inventory-selection-changed topic, whose arguments carry an array of
 * inventory nodes.
 */
namespace Zalvitec.ixleVan.Client.InventoryModule.Presenters {
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.EventBroker;
    using Microsoft.Practices.CompositeUI.Utility;
    using Microsoft.Practices.ObjectBuilder;
    
    using Zalvitec.ixleVan.Client.Common;
    using Zalvitec.ixleVan.Client.Common.Services;
    using Zalvitec.ixleVan.Client.InventoryModule.Interfaces;
    using Zalvitec.ixleVan.Facade.Interfaces.Inventory;

    public class VAInventoryPresenter : InventoryTreePresenter {
        [InjectionConstructor]
        public VAInventoryPresenter([ServiceDependency]
            WorkItem workItem, RepositoryService _repositoryService)
            : base(workItem, _repositoryService) { }

        internal IVATreeInventory View { get; set; }

        /// <summary>
        /// Runs on the UI thread for every global selection change, receiving the selected nodes as
        /// an array.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//InventorySelectedChanged", ThreadOption.UserInterface)]
        public void InventoryNodeSelectedChangedHandler(object sender, DataEventArgs<IInventoryNode[]> e) {
        }
    }
}
