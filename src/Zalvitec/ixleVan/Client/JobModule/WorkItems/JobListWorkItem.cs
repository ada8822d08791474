using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Practices.CompositeUI.WinForms;
using Infragistics.Win.UltraWinDock;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.CustomWorkspaces;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Client.JobModule.Constants;
using Zalvitec.ixleVan.Client.JobModule.Views;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.JobModule.WorkItems
{
    using Resources = Zalvitec.ixleVan.Client.JobModule.Properties.Resources;
    /// <summary>
    /// The job list: the job templates of the inventory nodes or backup group selected in the Inventory, in a pane
    /// docked under the inventory, with their toolbar buttons (add, remove, enable/disable, run, edit, fail over).
    /// </summary>
    public class JobListWorkItem : WorkItem, IToolbarController
    {
        /// <summary>
        /// The job list's actions (toolbar buttons and context menu items).
        /// </summary>
        public enum JobListAction
        {
            Add,
            Remove,
            EnableDisable,
            RunNow,
            Restore,
            Configure,
            Cancel,
            Edit,
            Failover,
            TestFailover,
            GoToMyJob
        }

        private const string JobListViewId = "JobTemplateListingView";
        private JobTemplateListingView _view;

        /// <summary>
        /// Shows the job list in the main dock workspace, in the Inventory group.
        /// </summary>
        protected override void OnRunStarted()
        {
            base.OnRunStarted();

            _view = SmartParts.AddNew<JobTemplateListingView>(JobListViewId);
            IWorkspace workspace = RootWorkItem.Workspaces[Zalvitec.ixleVan.Client.Common.WorkspaceNames.DockMainWorkSpace];
            if (workspace != null)
            {
                workspace.Show(_view, new HidableDockSmartPartInfo(ixleVanCommonStrings.JobListing, ixleVanCommonStrings.JobListing,
                                                                   DockedLocation.DockedBottom, ChildPaneStyle.HasCaption, "Inventory")
                                          {
                                              GroupKey = "Inventory"
                                          });
            }
        }

        public List<TbButton> GetToolbarButtons(string group)
        {
            List<TbButton> buttons = new List<TbButton>();

            if (group == "Inventory")
            {
                buttons.Add(new TbButton(ixleVanCommonStrings.Add, CommandNames.JOB_LISTING_ADD, Shortcut.None, Resources.JobAdd16x16, false, TbButton.ButtonType.Popup));
                buttons.Add(new TbButton(ixleVanCommonStrings.Remove, CommandNames.JOB_LISTING_REMOVE, Shortcut.None, Resources.JobRemove16x16, false, TbButton.ButtonType.Normal));
                buttons.Add(new TbButton(ixleVanCommonStrings.Edit, CommandNames.JOB_LISTING_EDIT, Shortcut.None, Resources.JobConfigure16x16, false, TbButton.ButtonType.Normal));
                buttons.Add(new TbButton(ixleVanCommonStrings.Disable, CommandNames.JOB_LISTING_ENABLEDISABLE, Shortcut.None, Resources.JobDisabled16x16, false, TbButton.ButtonType.Normal));
                buttons.Add(new TbButton(ixleVanCommonStrings.Run, CommandNames.JOB_LISTING_RUNNOW, Shortcut.None, Resources.JobRun16x16, false, TbButton.ButtonType.Normal));
                buttons.Add(new TbButton(ixleVanCommonStrings.ReplicationButtonFailover, CommandNames.REPLICATION_JOB_LISTING_FAILOVER, Shortcut.None, Resources.FailoverVirtualMachine16x16, false, TbButton.ButtonType.Normal));
                buttons.Add(new TbButton(ixleVanCommonStrings.ReplicationButtonTestFailover, CommandNames.REPLICATION_JOB_LISTING_TEST_FAILOVER, Shortcut.None, Resources.TestFailoverVirtualMachine16x16, false, TbButton.ButtonType.Normal));
            }

            return buttons;
        }

        /// <summary>
        /// The main toolbar's button for an action (null when the action has no toolbar button, or the toolbar has not
        /// got it).
        /// </summary>
        public ToolBase GetToolbarButton(JobListAction action)
        {
            string key = CommandName(action);
            UltraToolbarsManagerWorkspace manager = RootWorkItem.Workspaces[Zalvitec.ixleVan.Client.Common.WorkspaceNames.ToolbarMainWorkspace] as UltraToolbarsManagerWorkspace;
            if (key == null || manager == null || !manager.Tools.Exists(key))
            {
                return null;
            }
            return manager.Tools[key];
        }

        /// <summary>
        /// Asks how to test the failover: Yes with the network connected, No without, Cancel not at all.
        /// </summary>
        public DialogResult ShowTestFailoverDialog()
        {
            return MessageBox.Show(ixleVanCommonStrings.TestFailoverDialogDescription + "\n\n" + ixleVanCommonStrings.TestFailoverDialogLable1,
                                   ixleVanCommonStrings.ReplicationConfirmTestFailover, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
        }

        internal static string CommandName(JobListAction action)
        {
            switch (action)
            {
                case JobListAction.Add: return CommandNames.JOB_LISTING_ADD;
                case JobListAction.Remove: return CommandNames.JOB_LISTING_REMOVE;
                case JobListAction.EnableDisable: return CommandNames.JOB_LISTING_ENABLEDISABLE;
                case JobListAction.RunNow: return CommandNames.JOB_LISTING_RUNNOW;
                case JobListAction.Restore: return CommandNames.JOB_LISTING_RESTORE;
                case JobListAction.Configure: return CommandNames.JOB_LISTING_CONFIGURE;
                case JobListAction.Cancel: return CommandNames.JOB_LISTING_CANCEL;
                case JobListAction.Edit: return CommandNames.JOB_LISTING_EDIT;
                case JobListAction.Failover: return CommandNames.REPLICATION_JOB_LISTING_FAILOVER;
                case JobListAction.TestFailover: return CommandNames.REPLICATION_JOB_LISTING_TEST_FAILOVER;
                default: return null;
            }
        }
    }
}
