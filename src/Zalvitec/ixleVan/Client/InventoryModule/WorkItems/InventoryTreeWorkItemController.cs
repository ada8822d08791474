/*
 * Shows a backup-group inventory tree in a workspace handed in by the caller, choosing the
 * physical or the standard tree type by a flag.
 */
namespace Zalvitec.ixleVan.Client.InventoryModule.WorkItems
{
    using Microsoft.Practices.CompositeUI.SmartParts;
    using Zalvitec.ixleVan.Client.Common;
    using Zalvitec.ixleVan.Client.InventoryModule.Views;

    /// <summary>
    /// Controller for viewing the inventory tree in the left nav bar
    /// </summary>
    internal class InventoryTreeWorkItemController : WorkItemController
    {
        #region Public Methods

        public override void Run()
        {
        }

        public void Show(IWorkspace parentWorkSpace, bool showToolbar, bool isPhysical)
        {
            object view = getView("BakcupGroupInventoryView", isPhysical);
            parentWorkSpace.Show(view);
        }

        /// <summary>
        /// Gets the view of the requested type stored under ID in this work item's items, or adds a
        /// new one under that ID, so repeated calls reuse one instance per type.
        /// </summary>
        private object getView(string ID, bool isPhysical)
        {
            
            // Both branches use the same ID and differ only in the tree type they ask for.
            if(isPhysical)
            {
                AddPhysBGInventoryTree view = WorkItem.Items.Get<AddPhysBGInventoryTree>(ID);
                if (view == null)
                {
                    view = WorkItem.Items.AddNew<AddPhysBGInventoryTree>(ID);
                }
                return view;
            }
            else
            {
                AddBGInventoryTree view = WorkItem.Items.Get<AddBGInventoryTree>(ID);
                if (view == null)
                {
                    view = WorkItem.Items.AddNew<AddBGInventoryTree>(ID);
                }
                return view;
            }
            
        }

        #endregion

    }
}
