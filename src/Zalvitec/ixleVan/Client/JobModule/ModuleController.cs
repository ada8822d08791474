/*
 * Controls the job module's work item. Run creates and starts a JobListWorkItem child.
 * OnAddingOptionsWorkItem reacts to the AddConfigOptionsWorkItem event by adding job-management
 * and backup/restore work items to the parent work item it is given. After adding them, it raises
 * AddJobNodesToOptionsTree with the options tree's extension-site name.
 * ToggleDockableControlPaneVisible lets callers show or hide the dock pane that hosts a given
 * view.
 */
using System;
using System.Windows.Forms;
using Infragistics.Practices.CompositeUI.WinForms;
using Infragistics.Win.UltraWinDock;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.JobModule.WorkItems;

namespace Zalvitec.ixleVan.Client.JobModule
{
    public class ModuleController : WorkItemController
    {
        #region EventsThatModuleWillSend
        /// <summary>
        /// Global scope lets subscribers in any work item receive this publication, not only those
        /// under this controller's work item.
        /// </summary>
        [EventPublication("AddJobNodesToOptionsTreeJob", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<string>> AddJobNodesToOptionsTree;
        #endregion

        #region WorkItem/Module Initilization
        public override void Run()
        {
            ExtendUI();
            // The child is registered under the ID "JobListWorkItem" and is run immediately after
            // being created.
            JobListWorkItem workItem = WorkItem.WorkItems.AddNew<JobListWorkItem>("JobListWorkItem");
            workItem.Run();
        }

        public void ToggleDockableControlPaneVisible(Control view)
        {
            // The "as" cast yields null when the DockMainWorkSpace entry is not an
            // UltraDockWorkspace, and in that case the method does nothing.
            UltraDockWorkspace workspace = this.WorkItem.Workspaces[WorkspaceNames.DockMainWorkSpace] as UltraDockWorkspace;
            if (workspace != null)
            {
                DockableControlPane pane = workspace.PaneFromControl(view);
                // Acts as a toggle: a visible pane is closed, and a hidden one is shown.
                if (pane.IsVisible)
                {
                    pane.Close();
                }
                else
                {
                    pane.Show();
                }
            }
        }
        private void ExtendUI()
        {
        }
        #endregion        

        #region Event SUbscriptions
        [EventSubscription("AddConfigOptionsWorkItem")]
        public void OnAddingOptionsWorkItem(object sender, WorkItemEventArgs e)
        {
            // Both child work items are attached to the parent carried in the event arguments
            // before the follow-up event is raised.
            e.ParentWorkItem.WorkItems.AddNew<ControlledWorkItem<JobManagementWorkItemController>>();
            e.ParentWorkItem.WorkItems.AddNew<ControlledWorkItem<BackupRestoreWorkItemController>>();
            // When there are no subscribers the delegate is null, so nothing is published.
            if (AddJobNodesToOptionsTree != null)
                AddJobNodesToOptionsTree(this, new DataEventArgs<string>(UIExtensionSiteNames.CONFIG_OPTIONS_TREE));
        }
        #endregion
    }
}
