/*
 * Drives a dialog for adding or editing a backup group and turns the user's node selection into
 * the group's member list. ViewReady runs first and, in Edit mode, fills the view from the
 * supplied group and publishes a global event carrying it. When the user confirms,
 * AddNewBackupGroup creates a new group or loads the existing one from JobService. It then
 * reconciles the members against the selected nodes, using the physical or virtual rules chosen by
 * InputArgs.IsPhysical, saves the group and closes the view with OK. CheckDuplicateBackupGroupName
 * lets callers reject a name already used by a different group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.Interfaces;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Client.InventoryModule.Interfaces;
using Zalvitec.ixleVan.Client.InventoryModule.WorkItems;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.InventoryModule.WorkItems.Arguments;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace Zalvitec.ixleVan.Client.InventoryModule.Presenters
{
    public class AddBackupGroupPresenter : GenericPresenterBase<IBackupGroupView>
    {
        public AddBackupGroupPresenter([ServiceDependency] WorkItem workItem)
            : base(workItem)
        { }

        /// <summary>
        /// The as-cast yields null when the base arguments are of another type, and every member
        /// that reads InputArgs dereferences it directly.
        /// </summary>
        public AddBackupGroupWorkItemInputArgs InputArgs
        {
            get
            {
                return base.InputArgs as AddBackupGroupWorkItemInputArgs;
            }
        }

        [ServiceDependency(Required = true)]
        public IJobProvider JobService { get; set; }

        [EventPublication("Global::ixleVan//Client//BackupGroupEditInitialized", PublicationScope.Global)]
        public event EventHandler<BackupGroupEditIntitializedEventArgs> BackupGroupEditIntitialized;
        private void OnBackupGroupEditInitialized(BackupGroupDTO backupGroup)
        {
            if (BackupGroupEditIntitialized != null)
            {
                BackupGroupEditIntitialized(this, new BackupGroupEditIntitializedEventArgs(backupGroup));
            }
        }

        /// <summary>
        /// Physical members are matched on connection ID alone. Members with no selected node are
        /// only marked for deletion and stay in the list; each selected node without a member then
        /// gets a new one.
        /// </summary>
        private void CreatePhysBackUpGroup(BackupGroupDTO dto, List<PhysicalInventoryNodeItem> selectedItems, List<BackupGroupMemberDTO> securedItems)
        {
            foreach (BackupGroupMemberDTO member in dto.Members)
            {
                if (!selectedItems.Exists(x => x.PreferredConnection.ID == member.InvSrcConnID))
                {
                    member.MarkToBeDeleted();
                }
            }

            foreach (PhysicalInventoryNodeItem node in selectedItems)
            {
                if (!dto.Members.Exists(x => x.InvSrcConnID == node.PreferredConnection.ID))
                {
                    BackupGroupMemberDTO itemToAdd = new BackupGroupMemberDTO(Guid.NewGuid());
                    itemToAdd.NodeName = node.NodeDTO.Name;
                    // Physical members store this fixed text as their node reference instead of a
                    // virtualization reference.
                    itemToAdd.InvNodeRefID = "PhysicalMachine";
                    itemToAdd.InvSrcConnID = node.PreferredConnection.ID;
                    itemToAdd.MarkChanged();
                    dto.Members.Add(itemToAdd);
                }
            }
        }

        private void CreateVirtBackupGroup(BackupGroupDTO dto, List<InventoryNodeItem> selectedItems, List<BackupGroupMemberDTO> securedItems)
        {
            //Remove the unchecked virtual machines that are not secured from the backup list
            foreach (BackupGroupMemberDTO member in dto.Members)
            {
                // A member is kept if a selected node matches both its connection ID and
                // virtualization reference, or a secured item matches both. For example, member
                // (A, vm-1) with no matching selection but a secured item (A, vm-1) survives.
                if (!selectedItems.Exists(x => x.PreferredConnection.ID == member.InvSrcConnID && x.NodeDTO.VirtualizationObjectRefID == member.InvNodeRefID) &&
                    !securedItems.Exists(x => x.InvSrcConnID == member.InvSrcConnID && x.InvNodeRefID == member.InvNodeRefID))
                {
                    member.MarkToBeDeleted();
                }
            }

            //Add the Newly checked items to the Back up group
            foreach (InventoryNodeItem node in selectedItems)
            {
                // Matching needs both IDs, so the same virtualization reference on a different
                // connection counts as a separate member and is added.
                if (!dto.Members.Exists(x => x.InvNodeRefID == node.NodeDTO.VirtualizationObjectRefID && x.InvSrcConnID == node.PreferredConnection.ID))
                {
                    BackupGroupMemberDTO itemToAdd = new BackupGroupMemberDTO(Guid.NewGuid());
                    itemToAdd.NodeName = node.NodeDTO.Name;
                    itemToAdd.InvNodeRefID = node.NodeDTO.VirtualizationObjectRefID;
                    itemToAdd.InvSrcConnID = node.PreferredConnection.ID;
                    itemToAdd.MarkChanged();
                    dto.Members.Add(itemToAdd);
                }
            }
        }

        /// <summary>
        /// Only one of the two filtered lists is used. Selected nodes of the other type are ignored
        /// for this group.
        /// </summary>
        private void CreateBackupGroup(BackupGroupDTO dto, List<INodeItem> selectedItems, List<BackupGroupMemberDTO> securedItems)
        {
            //Create Virtual, unless we specifically want physical
            List<InventoryNodeItem> virtNodes = selectedItems.OfType<InventoryNodeItem>().ToList();
            List<PhysicalInventoryNodeItem> physNodes =
                selectedItems.OfType<PhysicalInventoryNodeItem>().ToList();

            if (InputArgs.IsPhysical)
            {
                CreatePhysBackUpGroup(dto, physNodes, securedItems);
            }
            else
            {
                CreateVirtBackupGroup(dto, virtNodes, securedItems);
            }
        }


        internal void InitializeView(string bg)
        {
        }

        internal void InitializeView(BackupGroupDTO bgdto)
        {
            // Gives the view the group's ID so a later save or duplicate check refers to this same
            // group.
            View.SetEditBackupGroup(bgdto.BackupGroupName, bgdto.ID);
        }

        /// <summary>
        /// Names are compared after ToLower, so "Nightly" clashes with an existing "NIGHTLY". The
        /// group whose ID is passed is skipped, which lets an edited group keep its own name.
        /// </summary>
        internal bool CheckDuplicateBackupGroupName(string groupName, Guid BackupGroupID)
        {
            //List - find unique name
            List<BackupGroupDTO> nodes = JobService.GetAllBackupGroups();

            foreach (BackupGroupDTO node in nodes)
            {
                if (node.BackupGroupName.ToLower() == groupName.ToLower() &&
                    node.ID != BackupGroupID)
                {
                    return true;
                }
            }

            return false;
        }

        internal void AddNewBackupGroup(string groupName, List<INodeItem> selectedItems, Guid BackupGroupID, List<BackupGroupMemberDTO> securedItems)
        {
            BackupGroupDTO dto;
            // Guid.Empty marks a new group. Only new groups take the physical flag from InputArgs;
            // a loaded group keeps its stored flag.
            if (BackupGroupID == Guid.Empty)
            {
                dto = new BackupGroupDTO(Guid.NewGuid());
                dto.IsPhysicalGroup = InputArgs.IsPhysical;
            }
            else
            {
                dto = JobService.GetBackupGroupById(BackupGroupID);
            }
            dto.BackupGroupName = groupName;

            // Members are reconciled before the group is marked changed. The save comes before
            // Close, so an exception from SaveBackupGroup leaves the dialog open.
            CreateBackupGroup(dto, selectedItems, securedItems);
            dto.MarkChanged();

            //update
            JobService.SaveBackupGroup(dto, true);

            View.Close(System.Windows.Forms.DialogResult.OK);
        }

        internal void ViewReady()
        {
            switch (InputArgs.Mode)
            {
                // The string overload of InitializeView has an empty body, so Add mode leaves the
                // view as it is.
                case AddEditMode.Add:
                    InitializeView(InputArgs.BackupGroupName);
                    break;
                case AddEditMode.Edit:
                    InitializeView(InputArgs.DTO);
                    // The event is raised only after the view has been filled with the group's
                    // name and ID.
                    OnBackupGroupEditInitialized(InputArgs.DTO);
                    break;
                default:
                    break;
            }
        }
    }
}
