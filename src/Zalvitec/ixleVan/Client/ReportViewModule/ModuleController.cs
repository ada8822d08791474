/*
 * Creates the report module's template and viewer child work items. It also stops the user from
 * redocking panes or toggling their dock state while the My Reports group is current. Run
 * registers both child work items, and the two handlers receive global docking events on the UI
 * thread and cancel them for that group.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;

using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.ReportViewModule.WorkItems;

using Infragistics.Win.UltraWinDock;
using Zalvitec.ixleVan.Client.Common.CustomWorkspaces;

namespace Zalvitec.ixleVan.Client.ReportViewModule
{
    public class ModuleController: WorkItemController
    {

        /// <summary>
        /// A fresh GUID for each controller instance gives its child work items ids that never
        /// clash with other entries in the parent's Items collection.
        /// </summary>
        readonly string _reportViewerId = Guid.NewGuid().ToString();
        readonly string _reportTemplateId = Guid.NewGuid().ToString();

        public override void Run()
        {
            WorkItem.Items.AddNew<ControlledWorkItem<ReportTemplateWorkItemController>>(
                _reportTemplateId);
            WorkItem.Items.AddNew<ControlledWorkItem<ReportViewerWorkItemController>>(
                _reportViewerId);

        }


        [EventSubscription("Global::ixleVan//Client//BeforeDockChange", ThreadOption.UserInterface)]
        public void BeforeDockChange(object sender, BeforeDockChangeEventArgs e)
        {

            DockingWorkspace dockWorkspace = sender as DockingWorkspace;
            // Cancel any dock changes if dock group is my Reports since it can only have one pane
            if (dockWorkspace != null)
            {
                // This is a plain, case-sensitive comparison against the same group-name literal
                // that ReportViewerPresenter checks when the active group changes.
                if (dockWorkspace.CurrentGroup == "My Reports")
                    e.Cancel = true;
            }
        }

        [EventSubscription("Global::ixleVan//Client//CancelablePaneEventArgs", ThreadOption.UserInterface)]
        public void DockWorkspace_BeforeToggleDockState(object sender, CancelablePaneEventArgs e)
        {
            DockingWorkspace dockWorkspace = sender as DockingWorkspace;
            if (dockWorkspace != null)
            {
                if (dockWorkspace.CurrentGroup == "My Reports")
                    e.Cancel = true;
            }
        }
    }
}
