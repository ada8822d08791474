/*
 * Presenter behind the remove-connection view. It works out which job templates and virtual
 * appliances depend on the connection or inventory node being removed, and shows them to the user.
 * It then disables those jobs, removes those appliances and removes the connection. Initialize
 * reads the work item arguments and chooses between connection removal and backup group removal.
 * InitializeView resolves the connection and node, fills the two shared lists and stores
 * _inventorySourceConnectionID. That ID is read later by every job filter. For a physical machine
 * whose agent is uninstalled, the removal runs on a background delegate while a modal status box
 * shows progress.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.DelegateLibrary;
using Zalvitec.ixleVan.Client.InventoryModule.Interfaces;
using Zalvitec.ixleVan.Client.InventoryModule.Properties;
using Zalvitec.ixleVan.Client.InventoryModule.WorkItems;
using Zalvitec.ixleVan.Client.InventoryModule.WorkItems.Arguments;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.Windows.Forms.Dialogs;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.InventoryModule.Presenters
{
    public class RemoveConnectionPresenter :
        GenericPresenterBase<IRemoveConnectionView>
    {
        /// <summary>
        /// Assigned through the Controller setter, which also registers this presenter in the
        /// controller's work item.
        /// </summary>
        private RemoveConnectionWorkItemController _controller;
        private IJobProvider _jobService;
        private IConnectionProvider _connectionService;
        /// <summary>
        /// ID of the connection being removed, set in InitializeView before any job filter runs.
        /// Backup sources, restore save point connections and replication connections are all
        /// compared against it.
        /// </summary>
        private Guid _inventorySourceConnectionID;

        /// <summary>
        /// Filled in InitializeView, possibly pruned by GetVAJobsOnly, passed to the view and
        /// finally disabled and saved by DisableJobs.
        /// </summary>
        private List<JobTemplateDTO> _jobsAffected = new List<JobTemplateDTO>();
        /// <summary>
        /// Appliances tied to the removed host or vCenter; filled in InitializeView and removed in
        /// DisableJobs.
        /// </summary>
        private List<VirtualApplianceDTO> _vasAffected = new List<VirtualApplianceDTO>();

        /// <summary>
        /// Only the work item is taken here; the providers arrive later through the
        /// [ServiceDependency] setters.
        /// </summary>
        public RemoveConnectionPresenter(
            [ServiceDependency] WorkItem workItem)
            : base(workItem)
        {
        }

        [ServiceDependency]
        public IJobProvider JobService
        {
            set { _jobService = value; }
        }

        [ServiceDependency]
        public IConnectionProvider ConnectionService
        {
            set { _connectionService = value; }
        }

        public RemoveConnectionWorkItemController Controller
        {
            set
            {
                _controller = value;
                // A null value throws here, because the controller's work item is dereferenced to
                // register this presenter in its Items.
                _controller.WorkItem.Items.Add(this);
            }
        }

        public RemoveConnectionWorkItemInputArgs InputArgs
        {
            // Returns null when the base arguments are of another type; Initialize uses that to
            // tell connection removal from backup group removal.
            get { return base.InputArgs as RemoveConnectionWorkItemInputArgs; }
        }

        public RemoveBackupGroupWorkItemInputArgs BGInputArgs
        {
            // Returns null unless the base arguments are backup group removal arguments;
            // RemoveBackupGroupJobs depends on it being set.
            get { return base.InputArgs as RemoveBackupGroupWorkItemInputArgs; }
        }

        [ServiceDependency]
        public IVirtualApplianceProvider VAProvider
        {
            get;
            set;
        }

        [ServiceDependency]
        public IInventoryProvider InventoryService
        {
            get;
            set;
        }

        /// <summary>
        /// Set only when a VA deployment is passed to InitializeView; while non-null, the appliance
        /// lookup is skipped.
        /// </summary>
        public string VaReconfigName { get; set; }

        public bool RemoveVA { get; set; }
        public bool RemoveScratch { get; set; }
        #region Initialize

        public override void Initialize()
        {
            if (InputArgs != null)
            {
                // Flags are copied from the input arguments before the view is built.
                RemoveVA = InputArgs.RemoveVA;
                RemoveScratch = InputArgs.RemoveScratch;
                InitializeView(InputArgs.WebServiceConnectionDTO, InputArgs.InventoryNodeDTO, InputArgs.DeploymentDTO);
            }

            if (BGInputArgs != null)
            {
                // The backup group path hands the group and its job list straight to the view,
                // with no filtering here.
                InitializeJobs(BGInputArgs.bgDTO, BGInputArgs.jobDTO);
            }
        }

        public void InitializeJobs(BackupGroupDTO bgdto, List<JobTemplateDTO> jobDTOs)
        {
            View.Initialize(bgdto, jobDTOs);
        }

        internal void InitializeView(WebServiceConnectionDTO connection, IInventoryNode inventoryNode, VADeploymentDTO vaDeploymentDto)
        {
            // Hidden first and shown again only when the resolved node is a physical machine.
            View.ShowUninstallAgentCheckbox(false);

            // A VA deployment replaces both passed values. The connection is looked up by the
            // selected host's connection name, and the node becomes the host itself or, when the
            // VA is not on the host, the host's parent.
            if (vaDeploymentDto != null)
            {
                VaReconfigName = vaDeploymentDto.VAName;
                connection = InventoryService.GetConnectionByName(((InventoryNodeDTO)vaDeploymentDto.SelectedHostNodeDTO).ConnectionName);
                if (vaDeploymentDto.VAonHost)
                    inventoryNode = vaDeploymentDto.SelectedHostNodeDTO;
                else
                    inventoryNode = ((InventoryNodeDTO)vaDeploymentDto.SelectedHostNodeDTO).Parent;
            }

            // The connection must be non-null by this point; its ID has to be stored before
            // GetJobs, GetPhysicalJobs and GetVAJobsOnly compare against it.
            _inventorySourceConnectionID = connection.ID;

            lock (_vasAffected)
            {
                _vasAffected.Clear();
                if (VaReconfigName == null)
                {
                    // For a host node, an appliance is affected when any of its connections has a
                    // HostName equal to the node's connection name, ignoring case under the
                    // current culture.
                    if (inventoryNode is HostSystemNodeDTO)
                    {
                        _vasAffected =
                            VAProvider.GetAllVirtualAppliance().FindAll(va => va.VAConnections.Exists(conn => conn.HostName.Equals(inventoryNode.ConnectionName, StringComparison.CurrentCultureIgnoreCase)));
                    }
                    else
                    {
                        // For other nodes, an appliance is affected when one of its connections
                        // points at a host found under the node's connection name and that host
                        // has no host credentials of its own. Example: with appliance connections
                        // to "esx1" and "esx2", and only "esx2" found under the node and lacking
                        // host credentials, the appliance is included.
                        _vasAffected =
                            VAProvider.GetAllVirtualAppliance().FindAll(va => va.VAConnections.Exists(
                                conn => InventoryService.FindAllHostsInVc(inventoryNode.ConnectionName).Exists(
                                    host => host.Name.Equals(conn.HostName, StringComparison.CurrentCultureIgnoreCase)) &&
                                        InventoryService.CheckForHostCredentials(conn.HostName) == null));
                    }
                }
            }

            lock (_jobsAffected)
            {
                _jobsAffected.Clear();
                // A null node leaves the job list empty.
                if (inventoryNode != null)
                {
                    if (inventoryNode is PhysicalMachineInventoryNodeDTO)
                    {
                        // Physical machines use a separate lookup and are the only case that
                        // offers agent uninstall.
                        _jobsAffected.AddRange(GetPhysicalJobs(inventoryNode));
                        View.ShowUninstallAgentCheckbox(true);
                    }
                    else
                    {
                        _jobsAffected.AddRange(GetJobs(inventoryNode as InventoryNodeDTO));
                    }
                }
            }
            // Applies only to the VA reconfigure path on a non-physical node; it prunes the jobs
            // already collected above.
            if (vaDeploymentDto != null && inventoryNode != null && inventoryNode.VirtualizationObjectRefID != "PhysicalMachine") //Only true if running VAReconfigure command
            {
                GetVAJobsOnly(inventoryNode as InventoryNodeDTO);
            }

            bool canUninstall = false;

            // The uninstall permission is queried only for physical machine nodes and stays false
            // otherwise.
            if (inventoryNode is PhysicalMachineInventoryNodeDTO)
            {
                canUninstall = InventoryService.CanUninstallAgentService(connection);
            }

            // The view receives the presenter's own list instances, the same ones DisableJobs
            // later works on.
            View.Initialize(connection, _jobsAffected, _vasAffected, canUninstall);
        }

        /// <summary>
        /// Returns enabled backup jobs, outside any backup group, whose inventory source matches
        /// both the physical credentials found for the node's connection name and the removed
        /// connection ID. All other job types are ignored.
        /// </summary>
        private IEnumerable<JobTemplateDTO> GetPhysicalJobs(IInventoryNode inventoryNode)
        {
            List<JobTemplateDTO> effectedJobs = new List<JobTemplateDTO>();

            // Holds at most one ID, the physical credentials found for the node.
            List<Guid> connections = new List<Guid>();

            PhysicalMachineConnectionDTO pmcDTO = _connectionService.SearchForPhysicalCredentials(inventoryNode.ConnectionName);

            if (pmcDTO != null && !connections.Contains(pmcDTO.ID))
            {
                connections.Add(pmcDTO.ID);
            }

            List<string> pmTypeList = new List<string>();
            pmTypeList.Add("PhysicalMachine");

            // Listings are fetched with the single key "PhysicalMachine".
            List<JobTemplateDTO> jobDTOs = _jobService.GetJobTemplateListings(pmTypeList.ToArray());

            jobDTOs.ForEach(job =>
            {
                switch (job.Type)
                {
                    case JobTypes.Backup:
                        if (connections.Contains(((BackupJobTemplateDTO)job).InventorySourceId) && ((BackupJobTemplateDTO)job).BackupGroupId == Guid.Empty)
                        {
                            BackupJobTemplateDTO bjDTO = job as BackupJobTemplateDTO;
                            // This return leaves only the lambda for the current job, so it acts
                            // as a skip to the next job.
                            if (bjDTO == null || !job.IsEnabled) return;
                            if (bjDTO.InventorySourceId == _inventorySourceConnectionID)
                            {
                                if (!effectedJobs.Contains(job)) effectedJobs.Add(job);
                            }
                        }
                        break;
                }
            }
            );
            return effectedJobs;
        }

        #endregion Initialize

        /// <summary>
        /// Every affected job is disabled with its action cleared, and all are saved in one call;
        /// nothing is saved when the list is empty. The affected appliances are then removed.
        /// </summary>
        public void DisableJobs()
        {
            lock (_jobsAffected)
            {
                if (_jobsAffected.Count > 0)
                {
                    foreach (JobTemplateDTO job in _jobsAffected)
                    {
                        job.IsEnabled = false;
                        job.JobAction = JobActionTypes.None;
                    }
                    _jobService.SaveJobTemplate(_jobsAffected.ToArray());
                }
            }
            string messages;
            lock (_vasAffected)
            {
                VAProvider.RemoveVirtualAppliances(_vasAffected, false, out messages);
            }
        }

        /// <summary>
        /// Reads InputArgs, so it requires connection removal arguments. The event arguments depend
        /// on the connection type: host connections get the host variant with true, physical
        /// connections carry the uninstallAgent flag, and all others get the base type.
        /// </summary>
        public void RemoveConnection(bool uninstallAgent)
        {
            ConnectionDTOEventArgs args = InputArgs.WebServiceConnectionDTO is HostConnectionDTO ?
                new HostConnectionDTOEventArgs(NotificationTypes.Remove, InputArgs.WebServiceConnectionDTO, true) :
                    InputArgs.WebServiceConnectionDTO is PhysicalMachineConnectionDTO ? new PhysicalConnectionDTOEventArgs(NotificationTypes.Remove, InputArgs.WebServiceConnectionDTO, uninstallAgent) :
                        new ConnectionDTOEventArgs(NotificationTypes.Remove, InputArgs.WebServiceConnectionDTO);

            // Only an agent uninstall on a physical machine runs in the background; every other
            // case removes synchronously.
            if (uninstallAgent && InputArgs.WebServiceConnectionDTO is PhysicalMachineConnectionDTO)
            {
                // The status box is not disposed here; the background removal keeps using it after the window is closed.
                StatusBox statusBox = new StatusBox(string.Empty, 350, 175) { Text = "  " + ixleVanCommonStrings.RemovePhysicalMachineCredentials };
                {
                    statusBox.ClearStatusMessages();
                    // The first message tells the user that closing the window lets the removal
                    // continue in the background.
                    statusBox.UpdateStatusMessageWithClose(Guid.NewGuid(), null, ixleVanCommonStrings.CloseThisWindowToContinueInTheBackground);
                    statusBox.UpdateStatusMessageWithClose(Guid.NewGuid(), Properties.Resources.ConnectedGreen16x16, ixleVanCommonStrings.Connecting);

                    DoubleArgumentDelegate<ConnectionDTOEventArgs, StatusBox> delegateMethod = AgentDelegate;
                    // The delegate's BeginInvoke runs AgentDelegate on a thread pool thread, and
                    // the callback calls EndInvoke to complete the asynchronous call.
                    delegateMethod.BeginInvoke(args, statusBox, ar => delegateMethod.EndInvoke(ar), null);
                    try
                    {
                        // Blocks until the user closes the box or AgentDelegate closes it after a
                        // successful removal.
                        statusBox.ShowDialog();
                    }
                    catch (Exception e)
                    {
                        // The box is closed before the exception is rethrown to the caller.
                        StatusBoxClose(statusBox);
                        throw e;
                    }
                }
            }
            else
            {
                _connectionService.Remove(args);
            }
        }

        /// <summary>
        /// Runs on the background thread. On success it closes the status box, which ends the
        /// ShowDialog call in RemoveConnection. On failure it logs the error and shows it in the
        /// box, which stays open until the user closes it.
        /// </summary>
        private void AgentDelegate(ConnectionDTOEventArgs args, StatusBox statusBox)
        {
            try
            {
                statusBox.UpdateStatusMessageWithClose(Guid.NewGuid(), Properties.Resources.ConnectionRemove16x16, ixleVanCommonStrings.Uninstalling);
                _connectionService.Remove(args);
                StatusBoxClose(statusBox);
            }
            catch (Exception e)
            {
                Logger.Get().WriteError("Error uninstalling physical agent: {0}", e.Message);
                Logger.Get().WriteError(e);
                statusBox.ShowErrorMessage(e.Message);
            }
        }

        /// <summary>
        /// Any exception from Close is discarded, so neither the success path nor the error path in
        /// RemoveConnection throws from closing.
        /// </summary>
        private void StatusBoxClose(StatusBox statusBox)
        {
            try
            {
                statusBox.Close();
            }
            catch
            {

            }
        }

        internal void RemoveBackupGroupJobs()
        {
            // Uses BGInputArgs, so this only works when the presenter was started with backup
            // group removal arguments.
            _jobService.RemoveBackupGroup(BGInputArgs.bgDTO);
        }

        #region PRIVATE METHODS 

        /// <summary>
        /// Builds the object reference IDs for the node, its ancestors and its whole subtree, and
        /// for a host in a cluster the cluster's subtree as well. It fetches listings for those IDs
        /// and keeps backup, restore and replication jobs tied to the removed connection or to VMs
        /// under the node.
        /// </summary>
        private List<JobTemplateDTO> GetJobs(InventoryNodeDTO inventoryNode)
        {
            List<Guid> connections = new List<Guid>();

            WebServiceConnectionDTO wscDTO = _connectionService.SearchForCredentials(inventoryNode.ConnectionName);

            // Holds at most one ID, the credentials found for the node's connection name.
            if (wscDTO != null && !connections.Contains(wscDTO.ID))
            {
                connections.Add(wscDTO.ID);
            }

            List<string> objectRefIDs = new List<string>();
            // Ancestors must be included too, because jobs can be defined at a parent level such
            // as a datacenter or cluster.
            PullAllInheritedObjectRefIDs(objectRefIDs, inventoryNode);

            PullAllChildrenObjectRefIDs(objectRefIDs, inventoryNode);

            if (inventoryNode is HostSystemNodeDTO && inventoryNode.Parent is ClusterComputeResourceNodeDTO)
                PullAllChildrenObjectRefIDs(objectRefIDs, inventoryNode.Parent); //Remove node parent.

            List<JobTemplateDTO> effectedJobs = new List<JobTemplateDTO>();

            objectRefIDs.Add("ReturnAllReplicationJobs"); //Add string to hold return for replication jobs

            List<JobTemplateDTO> jobDTOs = _jobService.GetJobTemplateListings(objectRefIDs.ToArray());

            jobDTOs.ForEach(job =>
                {
                    switch (job.Type)
                    {
                        case JobTypes.Backup:
                            if (connections.Contains(((BackupJobTemplateDTO)job).InventorySourceId))
                            {
                                // Backup group members are left out here.
                                if (((BackupJobTemplateDTO)job).BackupGroupId == Guid.Empty)
                                {
                                    // A backup job is kept unless every VM under the node is in
                                    // its exclusion list.
                                    if (!ExcludeJob(inventoryNode, ((BackupJobTemplateDTO)job).ExcludedVms))
                                        effectedJobs.Add(job);

                                    // A host inside a cluster keeps the job even when all its VMs
                                    // are excluded.
                                    if (inventoryNode is HostSystemNodeDTO && inventoryNode.Parent is ClusterComputeResourceNodeDTO && !effectedJobs.Contains(job))
                                        effectedJobs.Add(job);
                                }
                            }
                            break;
                        case JobTypes.Restore:
                            RestoreJobTemplateBaseDTO restoreBase = job as RestoreJobTemplateBaseDTO;
                            if (restoreBase == null) return;
                            if (restoreBase is RestoreJobTemplateDTO)
                            {
                                ((RestoreJobTemplateDTO)restoreBase).SavePointSet.SavePoints.ForEach(
                                    delegate(RestoreSavePointBaseDTO sp)
                                    {
                                        // Restore jobs count when a save point's connection is the
                                        // one being removed.
                                        if (((RestoreSavePointDTO)sp).Connection.ID == _inventorySourceConnectionID)
                                        {
                                            effectedJobs.Add(job);
                                        }
                                    });
                            }
                            if (restoreBase is PhysicalRestoreJobTemplateDTO)
                            {
                                ((PhysicalRestoreJobTemplateDTO)restoreBase).SavePointSet.SavePoints.ForEach(
                                   delegate(RestoreSavePointBaseDTO sp)
                                   {
                                       if (((PhysicalRestoreSavePointDTO)sp).Connection.ID == _inventorySourceConnectionID)
                                       {
                                           effectedJobs.Add(job);
                                       }
                                   });
                            }
                            break;
                        case JobTypes.Replication:
                            ReplicationJobTemplateDTO replicationJobDTO = job as ReplicationJobTemplateDTO;
                            // Disabled replication jobs are skipped; the return leaves only the
                            // lambda for this job.
                            if (replicationJobDTO == null || !job.IsEnabled) return;

                            // A replication job is affected when the removed connection is its
                            // target host, target vCenter or source. Failing that, it is affected
                            // when its source VM lives under the node or under the host's cluster.
                            if (replicationJobDTO.TargetHostConnectionId == _inventorySourceConnectionID ||
                                replicationJobDTO.TargetVcConnectionId == _inventorySourceConnectionID ||
                                replicationJobDTO.SourceConnectionId == _inventorySourceConnectionID)
                            {
                                if (!effectedJobs.Contains(job))
                                    effectedJobs.Add(job);
                            }
                            else if (IsVMInHostsInventory(inventoryNode, replicationJobDTO.SourceVirtualMachineUuid))
                            {
                                if (!effectedJobs.Contains(job))
                                    effectedJobs.Add(job);
                            }
                            else if (inventoryNode is HostSystemNodeDTO && inventoryNode.Parent is ClusterComputeResourceNodeDTO)
                            {
                                if (IsVMInHostsInventory(inventoryNode.Parent, replicationJobDTO.SourceVirtualMachineUuid))
                                {
                                    if (!effectedJobs.Contains(job))
                                        effectedJobs.Add(job);
                                }
                            }
                            break;
                    }
                }
            );
            return effectedJobs;
        }

        /// <summary>
        /// Returns false as soon as a VM under the node is not in the exclusion list, and true when
        /// all VMs are excluded or the node has none. Example: VMs A and B with exclusions [A] give
        /// false, so the job is kept.
        /// </summary>
        private bool ExcludeJob(InventoryNodeDTO inventoryNode, List<string> excludedVMs)
        {
            foreach (InventoryNodeDTO vm in inventoryNode)
            {
                if (vm is VirtualMachineNodeDTO && !excludedVMs.Contains(((VirtualMachineNodeDTO)vm).UUID)) return false;
            }
            return true;
        }

        /// <summary>
        /// Walks from the node up through Parent, adding each ID once. "ha-host" nodes contribute
        /// their Name, VMs contribute their parent host's name and their own reference ID, and all
        /// other nodes contribute their reference ID.
        /// </summary>
        private void PullAllInheritedObjectRefIDs(List<string> objectRefIDs, InventoryNodeDTO inventoryNodeDTO)
        {
            if (inventoryNodeDTO.VirtualizationObjectRefID == "ha-host")
            {
                if (!IsHostAdded(objectRefIDs, inventoryNodeDTO.Name))
                    objectRefIDs.Add(inventoryNodeDTO.Name);
            }
            else if (inventoryNodeDTO is VirtualMachineNodeDTO)
            {
                if (!objectRefIDs.Contains(((VirtualMachineNodeDTO)inventoryNodeDTO).ParentHostSystemNodeDTO.Name))
                    objectRefIDs.Add(((VirtualMachineNodeDTO)inventoryNodeDTO).ParentHostSystemNodeDTO.Name);

                if (!objectRefIDs.Contains(inventoryNodeDTO.VirtualizationObjectRefID))
                    objectRefIDs.Add(inventoryNodeDTO.VirtualizationObjectRefID);
            }
            else if (!objectRefIDs.Contains(inventoryNodeDTO.VirtualizationObjectRefID))
            {
                objectRefIDs.Add(inventoryNodeDTO.VirtualizationObjectRefID);
            }

            if (inventoryNodeDTO.Parent != null)
            {
                PullAllInheritedObjectRefIDs(objectRefIDs, inventoryNodeDTO.Parent);
            }
        }

        /// <summary>
        /// Same ordinal string match that List.Contains performs.
        /// </summary>
        private bool IsHostAdded(List<string> objectRefIDs, string hostName)
        {
            foreach (string objectRefId in objectRefIDs)
            {
                if (objectRefId == hostName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Depth-first walk over Children, adding each reference ID once.
        /// </summary>
        private void PullAllChildrenObjectRefIDs(List<string> objectRefIDs, InventoryNodeDTO inventoryNodeDTO)
        {
            if (!objectRefIDs.Contains(inventoryNodeDTO.VirtualizationObjectRefID))
            {
                objectRefIDs.Add(inventoryNodeDTO.VirtualizationObjectRefID);
            }

            foreach (InventoryNodeDTO childNodeDTO in inventoryNodeDTO.Children)
            {
                PullAllChildrenObjectRefIDs(objectRefIDs, childNodeDTO);
            }
        }

        /// <summary>
        /// Matches UUIDs with ordinal, case-sensitive string equality against the VMs yielded by
        /// enumerating the node.
        /// </summary>
        private bool IsVMInHostsInventory(InventoryNodeDTO inventoryNode, string uuid)
        {
            foreach (InventoryNodeDTO vm in inventoryNode)
            {
                if (vm is VirtualMachineNodeDTO && ((VirtualMachineNodeDTO)vm).UUID == uuid)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Removes all jobs effected by current removal that are not VA jobs.  
        /// Since other jobs are user defined and must use a VA, they depend on the VA connection, not the VC.
        /// </summary>
        /// <param name="inventoryNode"></param>
        private void GetVAJobsOnly(InventoryNodeDTO inventoryNode)
        {
            List<JobTemplateDTO> removeJobs = new List<JobTemplateDTO>();
            foreach (JobTemplateDTO job in _jobsAffected)
            {
                switch (job.Type)
                {
                    // A backup is dropped when its transport is manually set to run locally and
                    // its source is some other connection.
                    case JobTypes.Backup:
                        if (!((BackupJobTemplateDTO)job).TransportConfiguration.AutoSelectTransport &&
                            ((BackupJobTemplateDTO)job).TransportConfiguration.RunLocal &&
                            ((BackupJobTemplateDTO)job).InventorySourceId != _inventorySourceConnectionID)
                            removeJobs.Add(job);
                        break;
                    case JobTypes.Restore:
                        // A restore is dropped when its transport is manually set to run locally.
                        if (!((RestoreJobTemplateDTO)job).TransportConfiguration.AutoSelectTransport &&
                            ((RestoreJobTemplateDTO)job).TransportConfiguration.RunLocal)
                            removeJobs.Add(job);
                        break;
                    case JobTypes.Replication:
                        // Replication jobs are pruned only for host nodes, and only when neither
                        // target connection is the removed one. Such a job is dropped when its
                        // source VM lies outside the cluster parent or outside the host. Both
                        // tests may add the same job to removeJobs.
                        if (inventoryNode is HostSystemNodeDTO &&
                            ((ReplicationJobTemplateDTO)job).TargetHostConnectionId != _inventorySourceConnectionID &&
                            ((ReplicationJobTemplateDTO)job).TargetVcConnectionId != _inventorySourceConnectionID)
                        {
                            if (inventoryNode.Parent is ClusterComputeResourceNodeDTO &&
                                !IsVMInHostsInventory(inventoryNode.Parent, ((ReplicationJobTemplateDTO)job).SourceVirtualMachineUuid))
                                removeJobs.Add(job);
                            if (inventoryNode.Parent != null &&
                                !IsVMInHostsInventory(inventoryNode, ((ReplicationJobTemplateDTO)job).SourceVirtualMachineUuid))
                                removeJobs.Add(job);
                        }
                        break;
                }
            }

            // Removal happens after the loop, because changing _jobsAffected inside the foreach
            // would throw. RemoveAll removes every job found in removeJobs, including one listed
            // twice.
            _jobsAffected.RemoveAll(removeJobs.Contains);
        }

        #endregion
    }
}
