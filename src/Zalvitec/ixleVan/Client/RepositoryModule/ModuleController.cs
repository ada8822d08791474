/*
 * Builds the repository module's UI when run: it adds the save-point list work item and view,
 * docks the view on the left of the main dock workspace in the "Repositories" group, and then
 * creates and shows the repository list work item. Global event handlers copy newly selected
 * repositories into the shared IActiveRepositoriesService. They also cancel dock changes and
 * dock-state toggles raised by a docking workspace whose current group is "Repositories", so that
 * pane stays where it was placed.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Infragistics.Win.UltraWinDock;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.CustomWorkspaces;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Client.RepositoryModule.WorkItems;
using Zalvitec.ixleVan.Client.RepositoryModule.Views;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.RepositoryModule
{
    public class ModuleController : WorkItemController
    {
        private const string WORKITEM_ID_REPOSITORY_LIST = "RepositoryListWorkItem";
        private const string WORKITEM_ID_REPOSITORY_SAVEPOINT_LIST = "RepositorySavePointListWorkItem";
        private const string VIEW_ID_REPOSITORY_SAVEPOINT_LIST = "RepositorySavePointListView";

        /// <summary>
        /// Placement settings for the docked save-point list pane, kept after AddViews shows it.
        /// </summary>
        private HidableDockSmartPartInfo _workSpaceContainerInfo;

        /// <summary>
        /// Order is services, then views, then UI extensions; the first and last are empty, so all
        /// the work happens in AddViews.
        /// </summary>
        public override void Run()
        {
            AddServices();

            this.AddViews();

            ExtendUI();
        }

        private static void AddServices()
        {
        }

        private void AddViews()
        {
            this.WorkItem.WorkItems.AddNew<ControlledWorkItem<RepositorySavePointListWorkItemController>>(WORKITEM_ID_REPOSITORY_SAVEPOINT_LIST);

            var sp = this.WorkItem.SmartParts.AddNew<RepositorySavePointListView>(VIEW_ID_REPOSITORY_SAVEPOINT_LIST);

            // GroupKey "Repositories" is the value the two dock handlers below compare with
            // CurrentGroup to block moving or toggling this pane.
            _workSpaceContainerInfo = new HidableDockSmartPartInfo(ixleVanCommonStrings.WorkingRepository, ixleVanCommonStrings.WorkingRepository, DockedLocation.DockedLeft, ChildPaneStyle.HorizontalSplit, ixleVanCommonStrings.WorkingRepository)
                                          {PreferredSize = new System.Drawing.Size(100, 500), GroupKey = "Repositories", TabText = ixleVanCommonStrings.WorkingRepository};
            WorkItem.Workspaces[WorkspaceNames.DockMainWorkSpace].Show(sp, _workSpaceContainerInfo);

            // The repository list work item is created after the save-point pane is docked, and
            // its controller shows it at once.
            var folderItem = this.WorkItem.WorkItems.AddNew<ControlledWorkItem<RepositoryListWorkItemController>>(WORKITEM_ID_REPOSITORY_LIST);
            
            folderItem.Controller.Show();
        }

        private static void ExtendUI()
        {
        }

        #region local event handler
        [EventSubscription("Global://SelectedRepositoryChanged", ThreadOption.UserInterface)]
        public void OnSelectedRepositoryChanged(object sender, RepositoryDTOEventArgs e)
        {
            try
            {
                if (e == null)
                {
                    return;
                }
                // Wizard events skip the checks that the save-point view and the main dock
                // workspace exist. Other events return quietly if either is missing, leaving the
                // active repositories unchanged.
                if (!e.IsWizard)
                {
                    var view = WorkItem.SmartParts.Get<RepositorySavePointListView>(VIEW_ID_REPOSITORY_SAVEPOINT_LIST);
                    if (view == null)
                    {
                        return;
                    }
                    IWorkspace workspace = WorkItem.Workspaces.Get(WorkspaceNames.DockMainWorkSpace);
                    if (workspace == null)
                    {
                        return;
                    }
                }

                // The selected repositories replace the service's active set; any exception in
                // this block is caught below and only logged.
                IActiveRepositoriesService activeRepoService = WorkItem.Services.Get<IActiveRepositoriesService>();
                activeRepoService.ActiveRepositories = e.Repositories;
            }
            catch (Exception ex)
            {
                // Errors are logged twice, once as a message and once with the full exception, and
                // are not rethrown to the event publisher.
                Logger.Get().WriteError("MC selected repo changed exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }
        }

        //Lock down repository workspace
        [EventSubscription("Global::ixleVan//Client//BeforeDockChange", ThreadOption.UserInterface)]
        public void BeforeDockChange(object sender, BeforeDockChangeEventArgs e)
        {
            var dock = sender as DockingWorkspace;
            // Only a sender that is a DockingWorkspace in the Repositories group is blocked; other
            // senders and groups proceed unchanged.
            if (dock != null && dock.CurrentGroup == "Repositories")
            {
                e.Cancel = true;
            }
        }

        //Lock down repository workspace
        [EventSubscription("Global::ixleVan//Client//CancelablePaneEventArgs", ThreadOption.UserInterface)]
        public void DockWorkspaceBeforeToggleDockState(object sender, CancelablePaneEventArgs e)
        {
            var dock = sender as DockingWorkspace;
            if (dock != null && dock.CurrentGroup == "Repositories")
            {
                e.Cancel = true;
            }
        }

        #endregion
    }
}
