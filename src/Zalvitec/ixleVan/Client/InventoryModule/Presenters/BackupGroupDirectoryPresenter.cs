/*
 * Keeps a name-sorted list of backup groups for one tree view, holding only groups whose
 * IsPhysicalGroup matches the view's PhysicalGroup flag, and turns the view's actions into global
 * broker events. InitializeView fills the list from the job service, and the BackupGroupAdded,
 * Changed and Removed subscriptions then keep it in step, re-sorting after each change and moving
 * the view's selection. The view must be assigned through BGView first, because InitializeView and
 * those three handlers use it without a null check. Selection changes reach other modules through
 * OnBackupGroupSelected, where null arguments mean no group is selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Infragistics.Shared;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using WorkItem = Microsoft.Practices.CompositeUI.WorkItem;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.Common.Interfaces;
using Zalvitec.ixleVan.Client.Common.Logic;
using Zalvitec.ixleVan.Client.Common.Services;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.ixleVan.Client.InventoryModule.Interfaces;
using Zalvitec.ixleVan.Client.InventoryModule.Items;
using Zalvitec.ixleVan.Client.InventoryModule.Properties;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.InventoryModule.Presenters
{
    public class BackupGroupDirectoryPresenter : PresenterBase
    {
        /// <summary>
        /// The view's PhysicalGroup flag decides which groups this presenter keeps and which
        /// inventory selection events it reacts to.
        /// </summary>
        private IBackupGroupDirectoryView _bgview;
        /// <summary>
        /// Set by the add and change handlers. Cleared on removal, or when a changed group has no
        /// single matching item.
        /// </summary>
        private BackupGroupTreeItem _selectedBackupGroup;
        /// <summary>
        /// The list bound to the view. Every path that changes it re-sorts it ascending by Name.
        /// </summary>
        private readonly SortableBindingList<BackupGroupTreeItem> _bgRoot = new SortableBindingList<BackupGroupTreeItem>();
        #region Broker Events

        #region Addbackupgroup
        //These functions fires AddBackupGroup	
        [EventPublication("local://SaveBackupGroup", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<bool>> AddBackupGroup;
        #endregion

        #region EditBackupGroup
        [EventPublication("local://EditBackupGroup", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<BackupGroupDTO>> EditBackupGroup;
        #endregion

        #region RemovebackupgroupJobs
        [EventPublication("local://RemoveBackupgroupJobs", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<BackupGroupEventArgs>> BackupGroupRemoveJobs;
        #endregion

        #region BackupGroupNodeSelectedChangedHandler
        [EventPublication("Global::ixleVan//Client//BackupGroupSelectedChanged", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<BackupGroupEventArgs>> BackupGroupNodeSelectedChangedHandler;
        #endregion

        #region ChangeView
        [EventPublication("Global::ixleVan/Client/ChangeView", PublicationScope.Global)]
        public event EventHandler<MyJobsChangeViewEventArgs> ChangeView;
        #endregion

        #region AddBackupJobEvent
        [EventPublication("Global::ixleVan//AddBackupJob", PublicationScope.Global)]
        public event EventHandler<EventArgs> AddBackupJobEvent;
        #endregion

        #endregion
        #region Service Dependencies

        [ServiceDependency(Required = true)]
        public IJobProvider JobService { get; set; }

        [ServiceDependency(Required = true)]
        public IInventoryProvider InventoryService { get; set; }

        [ServiceDependency(Required = true)]
        public new WorkItem WorkItem { get; set; }

        #endregion

        #region constructors

        public BackupGroupDirectoryPresenter()
        {
        }

        /// <summary>
        /// This property is write-only. It must be set before InitializeView or any backup group
        /// broker event; the selection handlers return early while it is still null.
        /// </summary>
        internal IBackupGroupDirectoryView BGView
        {
            set { _bgview = value; }
        }

        #endregion constructors

        #region Public API - Methods

        /// <summary>
        /// Gets the currently selected BackupGroup.
        /// </summary>
        /// <value>The currently selected BackupGroup.</value>
        internal BackupGroupTreeItem SelectedBackupGroup
        {
            get { return _selectedBackupGroup; }
        }

        /// <summary>
        /// Fetches every group, keeps those matching the view's PhysicalGroup flag, and wraps each
        /// in a tree item named by BackupGroupName. It sorts by name and then hands the whole list
        /// to the view.
        /// </summary>
        internal void InitializeView()
        {
            List<BackupGroupDTO> jt = JobService.GetAllBackupGroups();

            foreach (BackupGroupDTO jl in jt)
            {
                if (jl.IsPhysicalGroup == _bgview.PhysicalGroup)
                {
                    BackupGroupTreeItem bgti = new BackupGroupTreeItem(jl.BackupGroupName, jl);
                    _bgRoot.Add(bgti);
                }
            }
            _bgRoot.ApplySort("Name", ListSortDirection.Ascending);
            _bgview.UpdateData(_bgRoot);
        }

        #region OnAddBackupGroup
        /// <summary>
        /// The flag tells subscribers whether the new group is physical. With no subscribers,
        /// nothing happens.
        /// </summary>
        internal void OnAddBackupGroup(bool isPhysical)
        {
            if (AddBackupGroup != null)
                AddBackupGroup(this, new DataEventArgs<bool>(isPhysical));
        }
        #endregion

        #region OnEditBackupGroup
        internal void OnEditBackupGroup(BackupGroupDTO dto)
        {
            if (EditBackupGroup != null)
                EditBackupGroup(this, new DataEventArgs<BackupGroupDTO>(dto));
        }
        #endregion

        #region AddBackupJob
        internal void OnAddBackupJob()
        {
            if (AddBackupJobEvent != null)
                AddBackupJobEvent(this, new EventArgs());
        }
        #endregion

        #region RemoveBackupGroup
        /// <summary>
        /// Returns early if no group is given or the job search yields null. GetBGJobs runs again
        /// to build the payload, and both calls return the same shared list instance. Selection is
        /// then published as null, so subscribers stop showing a group that may no longer exist.
        /// </summary>
        internal void RemoveBackupGroup(BackupGroupDTO bgdto)
        {
            if (bgdto == null || GetBGJobs(bgdto) == null) return;
            BackupGroupRemoveJobs(this,
                new DataEventArgs<BackupGroupEventArgs>(new BackupGroupEventArgs(bgdto, GetBGJobs(bgdto)))
                );
            //Since we could delete the currently displaying backup group, better change the display panel.
            OnBackupGroupSelected(null);
        }

        /// <summary>
        /// A buffer reused by every GetBGJobs call. Each caller gets this same instance, so a later
        /// call clears and refills a list an earlier caller may still hold.
        /// </summary>
        readonly List<JobTemplateDTO> _jobsAffected = new List<JobTemplateDTO>();

        /// <summary>
        /// Builds a search template with a fresh ID, marked changed, that filters for enabled
        /// backup jobs with the group's ID. It copies the search results into the shared buffer and
        /// returns it.
        /// </summary>
        internal List<JobTemplateDTO> GetBGJobs(BackupGroupDTO bgdto)
        {
            _jobsAffected.Clear();
            
            JobSearchTemplateDTO dto = new JobSearchTemplateDTO(Guid.NewGuid());
            dto.MarkChanged();
            dto.JobType = JobTypes.Backup;
            dto.BackupGroupID = bgdto.ID;
            dto.IsEnabled = true;

            var joblist = JobService.TemplateSearch(dto);
            foreach (JobTemplateDTO jobitem in joblist)
            {
                lock (_jobsAffected)
                {
                    _jobsAffected.Add(jobitem);
                }
            }

            return _jobsAffected;
        }

        #endregion

        #region RemoveBackupGroupMember
        /// <summary>
        /// A member with a matching ID is marked ToBeDeleted only if it is neither New nor already
        /// ToBeDeleted. For example, a member still in state New is not marked. The group is saved
        /// after the loop whether or not anything was marked. The selected object is then taken out
        /// of the local Members list if Contains finds it.
        /// </summary>
        internal void RemoveBackupGroupMember(BackupGroupDTO dto, BackupGroupMemberDTO selectedmember)
        {
            foreach (BackupGroupMemberDTO memberDto in dto.Members)
            {
                if (memberDto.ID == selectedmember.ID && (memberDto.ChangeState & (Zalvitec.Common.DTO.DTOState.New | Zalvitec.Common.DTO.DTOState.ToBeDeleted)) == 0)
                {
                    memberDto.MarkToBeDeleted();
                    dto.MarkChanged();
                }
            }
            JobService.SaveBackupGroup(dto, false);
            if (dto.Members.Contains(selectedmember))
            {
                dto.Members.Remove(selectedmember);
            }
        }
        #endregion

        #region GroupSelected
        /// <summary>
        /// A null node publishes a null selection. Otherwise it publishes the group, the member
        /// index passed in, and the inventory nodes the inventory service returns for that group.
        /// </summary>
        internal void GroupSelected(BackupGroupTreeItem groupNode, int memberIndex)
        {
            if (groupNode == null)
            {
                OnBackupGroupSelected(null);
                return;
            }

            OnBackupGroupSelected(new DataEventArgs<BackupGroupEventArgs>(new BackupGroupEventArgs(groupNode.BackupGroup, memberIndex, InventoryService.GetInventoryNodesForBackupGroup(groupNode.BackupGroup))));
        }
        #endregion

        #region GetImage

        /// <summary>
        /// Root nodes, which carry a BackupGroup, get the closed folder icon. Member nodes look up
        /// their inventory node in the cache by reference ID and source connection ID. The lookup
        /// also updates the tree item: on a hit the name becomes the node's unescaped name, and on
        /// a miss the name is kept and the item is flagged disconnected. Nodes with neither a group
        /// nor a member get no image.
        /// </summary>
        internal Image GetTypeImage(BackupGroupTreeItem rtNode)
        {
            if (rtNode.BackupGroup != null)
            {
                return Properties.Resources.ZalvitecFolderClosed16x16;
            }
            if (rtNode.BackupGroupMember != null)
            {
                IInventoryNode curMember = InventoryService.FindNodeInCache(rtNode.BackupGroupMember.InvNodeRefID, rtNode.BackupGroupMember.InvSrcConnID);
                rtNode.Name = curMember != null ? curMember.UnEscapedName() : rtNode.Name;
                rtNode.IsDisconnected = curMember == null || IsNodeDisconnected(curMember);
                return InventoryTreePresenter.GetNormalNodeImage(curMember, true);
            }
            return null;
        }

        /// <summary>
        /// Hosts, vCenter roots and virtual machines count as disconnected in any state other than
        /// Connected. Physical machines count as disconnected only when WarningConnected or
        /// Disconnected, so their other states count as connected. Any other node type returns
        /// false.
        /// </summary>
        private static bool IsNodeDisconnected(IInventoryNode node)
        {
            if (node is HostSystemNodeDTO)
                return ((HostSystemNodeDTO)node).ConnectionState != HostConnectionStateTypes.Connected;
            if (node is VirtualCenterRootNodeDTO)
                return ((VirtualCenterRootNodeDTO)node).LocalConnectionState != ClientConnectionState.Connected;
            if (node is VirtualMachineNodeDTO)
                return ((VirtualMachineNodeDTO)node).ConnectionState != VirtualMachineConnectionStateTypes.Connected;
            return node is PhysicalMachineInventoryNodeDTO && (((PhysicalMachineInventoryNodeDTO)node).LocalConnectionState == ClientConnectionState.WarningConnected || ((PhysicalMachineInventoryNodeDTO)node).LocalConnectionState == ClientConnectionState.Disconnected);
        }

        #endregion

        #endregion

        #region broker event handlers

        /// <summary>
        /// Ignores groups of the other kind. A group whose ID is not yet listed is appended and
        /// selected, and an existing one is just selected.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//BackupGroupAdded", ThreadOption.UserInterface)]
        public void BackupGroupAddedHandler(object sender, DataEventArgs<BackupGroupDTO> e)
        {
            BackupGroupDTO dto = e.Data;
            if (dto.IsPhysicalGroup != _bgview.PhysicalGroup)
            {
                return;
            }
            //Get list of root item for updating
            var rootList = from x in _bgRoot
                           where x.BackupGroup.ID == e.Data.ID
                           select x;
            //Retrieve first element from root item list.
            //If not available, add new element to root item list
            if (rootList.ToList().Count == 0)
            {
                BackupGroupTreeItem bgti = new BackupGroupTreeItem(dto.BackupGroupName, dto);
                _bgRoot.Add(bgti);
                _selectedBackupGroup = bgti;
            }
            else
            {
                _selectedBackupGroup = rootList.ToList()[0];
            }

            // When the list holds exactly one item, for example the first group after the removal
            // handler detached the binding for the last one, it is bound to the view again.
            if (_bgRoot.Count == 1)
            {
                _bgview.UpdateData(_bgRoot);
            }
            _bgRoot.ApplySort("Name", ListSortDirection.Ascending);
            
            _bgview.SelectBackupGroupNode(dto);
        }

        /// <summary>
        /// The item is updated in place only when exactly one item has the group's ID. The view is
        /// still asked to select the group even when no item was found.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//BackupGroupChanged", ThreadOption.UserInterface)]
        public void BackupGroupChangedHandler(object sender, DataEventArgs<BackupGroupDTO> e)
        {
            BackupGroupDTO dto = e.Data;
            if (dto.IsPhysicalGroup != _bgview.PhysicalGroup)
            {
                return;
            }
            
            var rootList = (from x in _bgRoot
                           where x.BackupGroup.ID == e.Data.ID
                           select x).ToList();

            if (rootList.Count == 1)
            {
                BackupGroupTreeItem bgti = rootList[0];
                bgti.Update(dto);
                _selectedBackupGroup = bgti;
            }
            else
            {
                _selectedBackupGroup = null;
            }
            _bgRoot.ApplySort("Name", ListSortDirection.Ascending);

            _bgview.SelectBackupGroupNode(dto);
        }

        /// <summary>
        /// Does nothing for a group of the other kind or for an ID that is not listed.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//BackupGroupRemoved", ThreadOption.UserInterface)]
        public void BackupGroupRemovedHandler(object sender, DataEventArgs<BackupGroupDTO> e)
        {
            BackupGroupDTO dto = e.Data;
            if (dto.IsPhysicalGroup != _bgview.PhysicalGroup)
            {
                return;
            }
            var bg = (from x in _bgRoot
                      where x.BackupGroup.ID == e.Data.ID
                      select x).FirstOrDefault();

            if ( bg == null)
                return;

            // Removing the last item first detaches the view's data source. The added handler
            // rebinds it when the count returns to one.
            if (_bgRoot.Count == 1)
            {
                _bgview.RemoveDatasourceBinding();
            }
            _selectedBackupGroup = null;
            _bgRoot.Remove(bg);
            _bgRoot.ApplySort("Name", ListSortDirection.Ascending);
        }
        
        /// <summary>
        /// Handles only non-physical views and non-empty selections. If the view reports that
        /// ClearSelection cleared something, a null group selection is published, so selecting
        /// inventory deselects any backup group.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//InventorySelectedChanged", ThreadOption.UserInterface)]
        public void InventoryNodeSelectedChangedHandler(object sender, DataEventArgs<IInventoryNode[]> e)
        {
            if (_bgview == null)
                return;
            if (_bgview.PhysicalGroup)
                return;
            if (e.Data.Length == 0)
                return;
            if (_bgview.ClearSelection())
            {
                OnBackupGroupSelected(null);
            }
        }

        /// <summary>
        /// The physical counterpart of the handler above. It reacts only when the view shows
        /// physical groups.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//PhysicalInventorySelectedChanged", ThreadOption.UserInterface)]
        public void PhysicalInventoryNodeSelectedChangedHandler(object sender, DataEventArgs<IInventoryNode[]> e)
        {
            if (_bgview == null)
                return;
            if (!_bgview.PhysicalGroup)
                return;
            if (e.Data.Length == 0)
                return;

            if (_bgview.ClearSelection())
            {
                OnBackupGroupSelected(null);
            }
        }
        
        /// <summary>
        /// When the Inventory group becomes active, the tree's current selection is published
        /// again. If the first selected node is a member, its parent group is sent along with the
        /// member's index among its siblings. A root node sends index -1. A list object that is not
        /// a BackupGroupTreeItem leaves selectedNode null, which publishes no selection.
        /// </summary>
        [EventSubscription("Global::ixleVan//ActiveGroupChanged", ThreadOption.UserInterface)]
        public void ActiveGroupChangedHandler(object sender, ActiveGroupChangedEventArgs e)
        {
            if (_bgview == null)
                return;

            if (e.GroupName == "Inventory")
            {
                if (_bgview.UITree != null && _bgview.UITree.SelectedNodes.Count >= 1 && _bgview.UITree.SelectedNodes[0].ListObject != null)
                {
                    BackupGroupTreeItem selectedNode = _bgview.UITree.SelectedNodes[0].ListObject as BackupGroupTreeItem;
                    int memberIndex = -1;

                    if (selectedNode != null && !selectedNode.IsRootNode)
                    {
                        selectedNode = _bgview.UITree.SelectedNodes[0].Parent.ListObject as BackupGroupTreeItem;
                        memberIndex = _bgview.UITree.SelectedNodes[0].Index;
                    }
                    GroupSelected(selectedNode, memberIndex);
                }
            }
        }

        /// <summary>
        /// Null arguments tell subscribers that no backup group is selected.
        /// </summary>
        private void OnBackupGroupSelected(DataEventArgs<BackupGroupEventArgs> dataEventArgs)
        {
            if (BackupGroupNodeSelectedChangedHandler != null)
                BackupGroupNodeSelectedChangedHandler(this, dataEventArgs);
        }
        #endregion

        #region Public Interface

        #region Add

        /// <summary>
        /// Walks the tree recursively. Nodes without a BackupGroup act as containers and their
        /// children are visited. A node with a group is added, and its children are not visited.
        /// </summary>
        private static void AddToBackupGroupList(List<BackupGroupDTO> l, BackupGroupTreeItem parentNode)
        {
            if (parentNode.BackupGroup == null)
            {
                foreach (BackupGroupTreeItem node in parentNode.Children)
                {
                    AddToBackupGroupList(l, node);
                }
            }
            else
            {
                l.Add(parentNode.BackupGroup);
            }
        }
        #endregion

        public BindingList<BackupGroupTreeItem> RefreshBackupGroupList(Dictionary<Guid, BindingList<BackupGroupDTO>> _bgItems)
        {
            return null;
        }
        #endregion Public Interface

        /// <summary>
        /// Switches to the MyJobs group first, then raises ChangeView for the whole group when the
        /// node is a root, or for its member otherwise. A null node only switches the group.
        /// </summary>
        internal void ViewBGHistory(ActivityTypes type, BackupGroupTreeItem node)
        {
            //call service
            SwitchSelectedGroup switchGroup = WorkItem.Services.Get<SwitchSelectedGroup>();
            switchGroup.SwitchGroup("MyJobs");
            //raise event            
            if (node != null)
            {
                if (node.IsRootNode)
                    ChangeView(this, new MyJobsChangeViewEventArgs(ActivityTypes.BackupGroup, node.BackupGroup));
                else
                    ChangeView(this, new MyJobsChangeViewEventArgs(ActivityTypes.BackupGroup, node.BackupGroupMember));
            }
        }
        
        /// <summary>
        /// Switches to MyJobs and asks for the backup group activity view without a specific group
        /// or member.
        /// </summary>
        internal void ViewHistory()
        {
            //call service
            SwitchSelectedGroup switchGroup = WorkItem.Services.Get<SwitchSelectedGroup>();
            switchGroup.SwitchGroup("MyJobs");
            //raise event            
            if (ChangeView != null)
                ChangeView(this, new MyJobsChangeViewEventArgs(ActivityTypes.BackupGroup));

        }

        /// <summary>
        /// Creates a member from the inventory node's name and virtualization reference ID and from
        /// the ID of its preferred connection. Both the group and the member are marked changed
        /// before the save so it includes them. Null arguments make it return without doing
        /// anything.
        /// </summary>
        internal void AddGroupItem(BackupGroupTreeItem backupGroupTreeItem, INodeItem inventoryNodeItem)
        {
            if (backupGroupTreeItem == null || inventoryNodeItem == null)
                return;
            BackupGroupMemberDTO dto = new BackupGroupMemberDTO(Guid.NewGuid());
            dto.NodeName = inventoryNodeItem.NodeDTO.Name;
            dto.InvNodeRefID = inventoryNodeItem.NodeDTO.VirtualizationObjectRefID;
            dto.InvSrcConnID = inventoryNodeItem.PreferredConnection.ID;
            backupGroupTreeItem.BackupGroup.Members.Add(dto);

            backupGroupTreeItem.BackupGroup.MarkChanged();
            dto.MarkChanged();
            JobService.SaveBackupGroup(backupGroupTreeItem.BackupGroup, true);
        }

        /// <summary>
        /// Returns true only when the work item exists and holds an item under the key
        /// "JobWizardModuleShellView".
        /// </summary>
        internal bool IsInJobWizard()
        {

            if (WorkItem == null || WorkItem.Items["JobWizardModuleShellView"] == null)
                return false;

            return true;
        }
    }
}
