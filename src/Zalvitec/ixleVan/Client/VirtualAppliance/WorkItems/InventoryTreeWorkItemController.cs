/*
 * Shows the appliance inventory tree inside a workspace that the caller supplies. Show looks up
 * the tree view under its fixed view name in the work item's items and creates it only on first
 * use, so repeated calls reuse one view instance per work item.
 */
using Microsoft.Practices.CompositeUI.SmartParts;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.InventoryModule.Views;
using Zalvitec.ixleVan.Client.VirtualAppliance.Common;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.WorkItems
{
    internal class InventoryTreeWorkItemController : WorkItemController
    {
        #region public methods
        #region void Run()
        public override void Run()
        {
        }
        #endregion

        public void Show(IWorkspace parentWorkSpace, bool showToolbar)
        {
            InventoryTreeView view = getView(ViewNames.INVENTORY_TREE);
            parentWorkSpace.Show(view);
        }

        #endregion

        #region private methods

        #region InventoryTreeView getView(string ID)
        /// <summary>
        /// Returns the VAInventoryTree stored under ID and adds a new one under that ID only when
        /// none is found; the caller receives it typed as its InventoryTreeView base.
        /// </summary>
        private InventoryTreeView getView(string ID)
        {
            VAInventoryTree view = WorkItem.Items.Get<VAInventoryTree>(ID);
            if(view != null) return view;
            return WorkItem.Items.AddNew<VAInventoryTree>(ID);
        }
        #endregion
        #endregion
    }
}
