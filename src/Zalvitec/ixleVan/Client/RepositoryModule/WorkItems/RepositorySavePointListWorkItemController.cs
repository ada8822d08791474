/*
 * Shows a save-point list view in a workspace the caller supplies, keeping one view per ID in the
 * work item's Items collection; Run does nothing.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;

using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.RepositoryModule.Presenters;
using Zalvitec.ixleVan.Client.RepositoryModule.Views;

namespace Zalvitec.ixleVan.Client.RepositoryModule.WorkItems
{
    public class RepositorySavePointListWorkItemController : WorkItemController
    {
        public const string VIEW_ID_REPOSITORY_SAVEPOINT_LIST = "RepositorySavePointListViewId";

        public override void Run()
        {
        }

        public void Show(IWorkspace parentWorkSpace, string ID)
        {
            RepositorySavePointListView view = GetView(ID);
            parentWorkSpace.Show(view);
        }

        private RepositorySavePointListView GetView(string ID)
        {
            // Looks the view up by ID first and creates it only when missing, so repeated Show
            // calls with the same ID reuse one view.
            RepositorySavePointListView view = WorkItem.Items.Get<RepositorySavePointListView>(ID);

            if (view == null)
            {
                view = WorkItem.Items.AddNew<RepositorySavePointListView>(ID);
            }

            return view;
        }
    }
}
