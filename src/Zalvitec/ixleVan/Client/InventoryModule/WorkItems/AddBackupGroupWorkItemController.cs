/*
 * Opens the add or edit dialog for a backup group after first placing the matching inventory tree
 * in the backup-group inventory workspace. Both public entry points call SetView and then
 * ShowDialog with input args that carry the add or edit mode and whether the group is physical.
 * SetView keeps one child work item under a fixed key, creating it on first use and reusing it on
 * later calls.
 */
namespace Zalvitec.ixleVan.Client.InventoryModule.WorkItems
{
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using Zalvitec.ixleVan.Client.Common;
    using Zalvitec.ixleVan.Client.InventoryModule.Presenters;
    using Zalvitec.ixleVan.Client.InventoryModule.Views;
    using Zalvitec.ixleVan.Client.InventoryModule.WorkItems.Arguments;
    using Zalvitec.ixleVan.Facade.Jobs;

    /// <summary>
    /// Controller for adding backup group views.
    /// </summary>
    public class AddBackupGroupWorkItemController
            : GenericWorkItemControllerBase<AddBackupGroupDialogView, AddBackupGroupPresenter,
                Interfaces.IBackupGroupView>
    {
        #region Constants

        private const string ADD_BACKUPGROUP_ID = "BackupGroupView";

        #endregion Constants

        #region Properties

        /// <summary>
        /// Get the default id for this work item controller
        /// </summary>
        public override string GetDefaultID
        {
            get
            {
                return ADD_BACKUPGROUP_ID;
            }
        }

        #endregion Properties

        #region Public Methods

        public override void Run()
        {
            base.Run();
            AddBackupGroupDialogView view;
            // Run ends by getting the view registered under the same ID that GetDefaultID returns.
            GetView(ADD_BACKUPGROUP_ID, out view);
        }

        /// <summary>
        /// Adds this backup group.
        /// </summary>
        public void AddBackupGroup(bool isPhysical)
        {
            // The tree is shown with the same physical flag that goes into the dialog args, so
            // both are of one kind.
            SetView(isPhysical);
            AddBackupGroupWorkItemInputArgs args = new AddBackupGroupWorkItemInputArgs(isPhysical);
            ShowDialog(args);
        }

        /// <summary>
        /// Edits the backup group.
        /// </summary>
        /// <param name="bgDTO">The bg DTO.</param>
        public void EditBackupGroup(BackupGroupDTO bgDTO)
        {
            // Edit mode takes the physical flag from the DTO, so bgDTO must not be null.
            SetView(bgDTO.IsPhysicalGroup);
            AddBackupGroupWorkItemInputArgs args = new AddBackupGroupWorkItemInputArgs(bgDTO);
            ShowDialog(args);
        }

        #endregion Public Methods

        #region Private Methods

        private void SetView(bool isPhysical)
        {
            string viewId = "BACKUPGROUP_INVENTORY_VIEW";
            // With no parent work item, the pane is left as it is and the caller still goes on to
            // open the dialog.
            if (base.WorkItem != null)
            {
                ControlledWorkItem<InventoryTreeWorkItemController> cwi =
                    base.WorkItem.WorkItems.Get<ControlledWorkItem<InventoryTreeWorkItemController>>(viewId);
                if (cwi == null)
                {
                    // A lookup miss creates the child under the same key, so later calls find and
                    // reuse it.
                    cwi = base.WorkItem.WorkItems.AddNew<ControlledWorkItem<InventoryTreeWorkItemController>>(viewId);
                }

                IWorkspace items_BGInventoryPane = base.WorkItem.Workspaces[WorkspaceNames.BACKUPGROUP_INVENTORY_VIEW];

                cwi.Controller.Show(items_BGInventoryPane, false, isPhysical);
            }
        }

        #endregion Private Methods
    }
}
