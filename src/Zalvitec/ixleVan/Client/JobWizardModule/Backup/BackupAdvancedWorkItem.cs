/*
 * Builds the pages of the advanced backup wizard and fills the virtual machine exclusion table
 * they share. When the run starts, AddSmartParts reuses or creates each named smart part in this
 * work item. It then uses the active backup template (a single inventory node, or the members of a
 * backup group) to decide how the exclusion presenter's table is filled, and raises an event
 * carrying that table. Finally it shows the pages in the main shell workspace. FindRootNode and
 * TestForVMsInInventoryNode supply the root node and the count of connected virtual machines that
 * drive that choice. RemoveSmartParts closes from the workspace whichever of those pages it
 * currently holds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Backup.Constants;
using Zalvitec.ixleVan.Client.JobWizardModule.Backup.Presenters;
using Zalvitec.ixleVan.Client.JobWizardModule.Backup.Views;
using Zalvitec.ixleVan.Client.JobWizardModule.Common;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Views;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.Windows.Forms.Workspaces;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Backup
{
    internal class BackupAdvancedWorkItem : WorkItem, IWizardWorkItem
    {
        #region Dependency Injection

        /// <summary>
        /// Owns VirtualMachineTable, which AddSmartParts clears or fills and which
        /// OnNotifyVirtualMachineExclusionListModified sends to subscribers.
        /// </summary>
        [CreateNew]
        public VirtualMachineExcludePresenter VirtualMachineExcludePresenter { get; set; }

        /// <summary>
        /// Set only through injection; AddSmartParts reads it for every node lookup and for the
        /// disk inclusion list.
        /// </summary>
        private IInventoryProvider _inventoryService;
        [ServiceDependency]
        public IInventoryProvider InventoryService
        {
            set { _inventoryService = value; }
        }

        [ServiceDependency]
        public IJobProvider JobService { get; set; }

        [ServiceDependency]
        public IActiveJobTemplateService ActiveJobTemplateService { private get; set; }

        [ServiceDependency]
        public IJobWizardInitializationService JobWizardInitializationService { private get; set; }
        #endregion

        #region Event Broker

        /// <summary>
        /// Raised after the exclusion table is cleared or repopulated. It reaches subscribers in
        /// descendant work items, and its payload is the presenter's table itself.
        /// </summary>
        [EventPublication("Global::ixleVan//Client//NotifyVirtualMachineExclusionListModified",
     PublicationScope.Descendants)]
        public event EventHandler<DataEventArgs<DataTable>> NotifyVirtualMachineExclusionListModified;

        #endregion

        #region Workitem Methods

        /// <summary>
        /// The base run start completes first, so the pages are built only once this work item is
        /// running.
        /// </summary>
        protected override void OnRunStarted()
        {
            base.OnRunStarted();
            AddSmartParts();
        }

        /// <summary>
        /// Add smartparts to workspace
        /// </summary>
        public void AddSmartParts()
        {
            // The workspace is cast to WizardWorkSpace because its CurrentPageIndex sets where the
            // pages are placed further down.
            WizardWorkSpace wkspace = Workspaces[JobWizardModule.Constants.WorkSpaceNames.MAIN_SHELL_WORKSPACE] as WizardWorkSpace;

            VirtualDiskView diskView = null;
            VirtualMachineExcludeView machineView = null;

            // add repository
            RepositorySelView repository;
            // Each page is looked up by name before it is created, so a second call reuses the
            // existing part instead of adding another one under the same key.
            if (SmartParts.Contains(SmartPartNames.REPOSITORY_VIEW))
            {
                repository = SmartParts.Get<RepositorySelView>(SmartPartNames.REPOSITORY_VIEW);
            }
            else
            {
                repository = SmartParts.AddNew<RepositorySelView>(SmartPartNames.REPOSITORY_VIEW);
            }
            
            // add virtual disk page
            if (SmartParts.Contains(SmartPartNames.VIRTUAL_DISK_VIEW))
            {
                diskView = SmartParts.Get<VirtualDiskView>(SmartPartNames.VIRTUAL_DISK_VIEW);
            }
            else
            {
                diskView = SmartParts.AddNew<VirtualDiskView>(SmartPartNames.VIRTUAL_DISK_VIEW);
            }

            // add transport page
            TransportConfigurationView transportSelView = null;
            // The transport page exists only for virtual-machine jobs. Otherwise transportSelView
            // stays null, and it is shown below only under the same condition.
            if (!JobWizardInitializationService.IsPhysicalMachine)
            {
                if (SmartParts.Contains(Common.Constants.SmartPartNames.TRANSPORTCONFIG_VIEW))
                {
                    transportSelView = SmartParts.Get<TransportConfigurationView>(
                        Common.Constants.SmartPartNames.TRANSPORTCONFIG_VIEW);
                }
                else
                {
                    transportSelView = SmartParts.AddNew<TransportConfigurationView>(Common.Constants.SmartPartNames.TRANSPORTCONFIG_VIEW);
                }
            }

            BackupJobTemplateDTO backupJobTemplate = ActiveJobTemplateService.ActiveJobTemplateDTO as BackupJobTemplateDTO;

            // With no backup template, the method stops here. The parts created above stay
            // registered in this work item, but none of them is shown.
            if (backupJobTemplate == null)
            {
                return;
            }

            // When exactly one connected virtual machine is counted, this is the node whose disk
            // inclusion list is requested.
            InventoryNodeDTO nodeToBackup = null;
            #region Set exclude page view data
            // set data for virtual machines - what shouldn't be backed up
            //Add Virtual machine exclude view
            if (JobWizardInitializationService.IsPhysicalMachine == false)
            {
                InventoryNodeDTO firstNode = null;
                int countMachineNodes = 0;

                // An empty BackupGroupId means the template targets one node, found by its
                // virtualization object id and inventory source id.
                if (backupJobTemplate.BackupGroupId == Guid.Empty)
                {
                    nodeToBackup = _inventoryService.FindNodeByIdentifierAndConnectionId(
                    backupJobTemplate.InventoryNodeVirtualizationObjectId,
                    backupJobTemplate.InventorySourceId, true);

                    if (nodeToBackup != null)
                    {
                        nodeToBackup = FindRootNode(nodeToBackup);
                        // The number of connected virtual machines under the root node decides, in
                        // the switch below, how the exclusion page is set up.
                        countMachineNodes = TestForVMsInInventoryNode(nodeToBackup);
                    }
                }
                else
                {
                    // In the edit wizard the group is reloaded by the template's BackupGroupId;
                    // otherwise the group selected in the wizard is used.
                    List<BackupGroupMemberDTO> members = JobWizardInitializationService.IsEditWizard == true
                                                             ? GetEditBackupGroup().Members
                                                             : JobWizardInitializationService.SelectedBackupGroup.
                                                                   Members;
                    foreach (BackupGroupMemberDTO member in members)
                    {
                        nodeToBackup = _inventoryService.FindNodeByIdentifierAndConnectionId(member.InvNodeRefID,
                                                                                            member.InvSrcConnID, true);

                        if (nodeToBackup != null)
                        {
                            //only keep the first node for exclusion table setup, we can't exclude more than one
                            if (firstNode == null)
                            {
                                firstNode = nodeToBackup;
                            }

                            nodeToBackup = FindRootNode(nodeToBackup);
                            countMachineNodes += TestForVMsInInventoryNode(nodeToBackup);

                            // Scanning stops once more than one connected machine is counted,
                            // because the switch only tells apart 0, 1 and more. For example,
                            // members giving 1 and then 1 reach 2, and the loop breaks.
                            if (firstNode != null && countMachineNodes > 1)
                            {
                                break;
                            }
                        }
                    }

                    // firstNode is a member's own node from before FindRootNode, so the
                    // single-machine case passes that node and not its cluster or datacenter root.
                    if (firstNode != null)
                    {
                        // assign the first node found on backup group members
                        // we only set info with one machine, not multiple
                        nodeToBackup = firstNode;
                    }
                }

                // A count of 0 clears the table and notifies, 1 fills the table from one machine's
                // disk inclusion list, and 2 or more sets up the machine exclusion page without
                // changing the table.
                switch (countMachineNodes)
                {
                    case 0:// nothing is found!
                        VirtualMachineExcludePresenter.VirtualMachineTable.Clear();
                        OnNotifyVirtualMachineExclusionListModified();
                        break;
                    case 1:
                        List<VirtualMachineNodeDTO> list = null;
                        try
                        {
                            // The first entry of the returned list is given a host. That is the
                            // node's parent when the parent is a host system, otherwise the host
                            // recorded on the virtual machine node.
                            list = _inventoryService.GetVirtualMachineDiskInclusionList(nodeToBackup);
                            if (nodeToBackup != null)
                            {
                                if (nodeToBackup.Parent is HostSystemNodeDTO)
                                {
                                    list[0].ParentHostSystemNodeDTO = nodeToBackup.Parent as HostSystemNodeDTO;
                                }
                                else if (nodeToBackup is VirtualMachineNodeDTO)
                                {
                                    list[0].ParentHostSystemNodeDTO =
                                        (nodeToBackup as VirtualMachineNodeDTO).ParentHostSystemNodeDTO;
                                }
                            }
                        }
                        catch(Exception e)
                        {
                            Logger.Get().WriteError("BAWI add exception: {0}", e.Message);
                            Logger.Get().WriteError(e);
                            if (diskView != null)
                            {
                                diskView.setVmDiskView(false);
                                diskView.ShowRefreshUI();
                            }
                            break;
                        }
                        VirtualMachineExcludePresenter.PopulateTableWithVirtualMachineInfo(list);
                        OnNotifyVirtualMachineExclusionListModified();
                        break;
                    // With two or more connected machines, the exclusion page is created or reused
                    // here so that it can be shown at the end.
                    default:
                        if (SmartParts.Contains(SmartPartNames.VIRTUAL_MACHINE_EXCL_VIEW))
                        {
                            machineView = SmartParts.Get<VirtualMachineExcludeView>(SmartPartNames.VIRTUAL_MACHINE_EXCL_VIEW);
                        }
                        else
                        {
                            machineView = SmartParts.AddNew<VirtualMachineExcludeView>(SmartPartNames.VIRTUAL_MACHINE_EXCL_VIEW);
                        }
                        break;
                }
            }
            else
            {
                // For physical machines the list comes from the template's node name, or from each
                // group member's connection id. Only the member lookups skip null results; the
                // single-node lookup is added as returned, so its count is 1.
                List<PhysicalMachineInventoryNodeDTO> physicalMachineList = new List<PhysicalMachineInventoryNodeDTO>();
                PhysicalMachineInventoryNodeDTO nodeMachToBackup = null;
                if (backupJobTemplate.BackupGroupId == Guid.Empty)
                {
                    nodeMachToBackup = _inventoryService.FindPhysicalMachineByConnectionName(backupJobTemplate.InventoryNodeName);
                    physicalMachineList.Add(nodeMachToBackup);
                }
                else
                {
                    List<BackupGroupMemberDTO> members = JobWizardInitializationService.IsEditWizard == true
                                                             ? GetEditBackupGroup().Members
                                                             : JobWizardInitializationService.SelectedBackupGroup.
                                                                   Members;
                    foreach (BackupGroupMemberDTO member in members)
                    {
                        nodeMachToBackup = _inventoryService.FindNodeByConnectionId(member.InvSrcConnID);

                        if (nodeMachToBackup != null)
                        {
                            physicalMachineList.Add(nodeMachToBackup);
                        }
                    }
                }

                int nodeCount = physicalMachineList.Count;

                // Zero machines clears the table. Otherwise the table is filled from the list and
                // the exclusion page is created, although the final Show step shows it only for
                // virtual jobs.
                if (nodeCount == 0)
                {
                    VirtualMachineExcludePresenter.VirtualMachineTable.Clear();
                    OnNotifyVirtualMachineExclusionListModified();
                }
                else
                {
                    VirtualMachineExcludePresenter.PopulateTableWithPhysicalMachineInfo(physicalMachineList);
                    OnNotifyVirtualMachineExclusionListModified();

                    if (SmartParts.Contains(SmartPartNames.VIRTUAL_MACHINE_EXCL_VIEW))
                    {
                        machineView = SmartParts.Get<VirtualMachineExcludeView>(SmartPartNames.VIRTUAL_MACHINE_EXCL_VIEW);
                    }
                    else
                    {
                        machineView = SmartParts.AddNew<VirtualMachineExcludeView>(SmartPartNames.VIRTUAL_MACHINE_EXCL_VIEW);
                    }
                }
            }
            #endregion

            // add management page parts
            RetentionPolicyView RPView;
            if (SmartParts.Contains(SmartPartNames.SPACE_SAVING_TECH_VIEW))
            {
                RPView = SmartParts.Get<RetentionPolicyView>(SmartPartNames.SPACE_SAVING_TECH_VIEW);
            }
            else
            {
                RPView = SmartParts.AddNew<RetentionPolicyView>(SmartPartNames.SPACE_SAVING_TECH_VIEW);
            }

            // add options
            OptionsSelectView<BackupFlagTypes> optionSelView;
            if (SmartParts.Contains(Common.Constants.SmartPartNames.OPTIONS_VIEW))
            {
                optionSelView = SmartParts.Get<OptionsSelectView<BackupFlagTypes>>(Common.Constants.SmartPartNames.OPTIONS_VIEW);
            }
            else
            {
                optionSelView = SmartParts.AddNew<OptionsSelectView<BackupFlagTypes>>(Common.Constants.SmartPartNames.OPTIONS_VIEW);
            }

            // One info object is shared, so every page gets the same index, CurrentPageIndex + 1.
            // For example, from page 2 each Show call targets index 3, which makes the order of
            // the calls below matter.
            WizardSmartPartInfo eachPartInfo = new WizardSmartPartInfo { Index = wkspace.CurrentPageIndex + 1 };

            // add schedule via recurrence view
            RecurrenceScheduleView scheduleView;
            if (SmartParts.Contains(Common.Constants.SmartPartNames.RECURRENCE_SCHEDULE_VIEW))
            {
                scheduleView = SmartParts.Get<RecurrenceScheduleView>(Common.Constants.SmartPartNames.RECURRENCE_SCHEDULE_VIEW);
            }
            else
            {
                scheduleView = SmartParts.AddNew<RecurrenceScheduleView>(Common.Constants.SmartPartNames.RECURRENCE_SCHEDULE_VIEW);
            }

            // add notification
            NotificationView notificationView;
            if (SmartParts.Contains(Common.Constants.SmartPartNames.NOTIFICATION_VIEW))
            {
                notificationView = SmartParts.Get<NotificationView>(Common.Constants.SmartPartNames.NOTIFICATION_VIEW);
            }
            else
            {
                notificationView = SmartParts.AddNew<NotificationView>(Common.Constants.SmartPartNames.NOTIFICATION_VIEW);
            }

            // add summary
            SummaryView summaryView;
            if (SmartParts.Contains(Common.Constants.SmartPartNames.SUMMARY_VIEW))
            {
                summaryView = SmartParts.Get<SummaryView>(Common.Constants.SmartPartNames.SUMMARY_VIEW);
            }
            else
            {
                summaryView = SmartParts.AddNew<SummaryView>(Common.Constants.SmartPartNames.SUMMARY_VIEW);
            }

            // smartparts should be added in the order they were created
            wkspace.Show(summaryView, eachPartInfo);
            // The pages are shown in reverse of the order in which they were gathered above:
            // summary first, then the rest, and the machine exclusion page last.
            wkspace.Show(notificationView, eachPartInfo);
            wkspace.Show(scheduleView, eachPartInfo);
            wkspace.Show(RPView, eachPartInfo);
            wkspace.Show(optionSelView, eachPartInfo);
            if (!JobWizardInitializationService.IsPhysicalMachine)
            {
                wkspace.Show(transportSelView, eachPartInfo);
            }
            wkspace.Show(repository, eachPartInfo);
            wkspace.Show(diskView, eachPartInfo);
            // machineView is set only by the multi-machine case or the physical branch, and the
            // physical branch is excluded here. So this page appears only for virtual jobs with
            // two or more connected machines.
            if(machineView != null && !(JobWizardInitializationService.IsPhysicalMachine))
            {
                wkspace.Show(machineView, eachPartInfo);
            }
        }

        /// <summary>
        /// Removes the jobs smartparts.
        /// </summary>
        public void RemoveSmartParts()
        {
            // Each part is closed only if the workspace currently holds it. This covers pages such
            // as transport or machine exclusion that are not shown on every run. The parts stay
            // registered in this work item.
            IWorkspace workSpace = Workspaces[JobWizardModule.Constants.WorkSpaceNames.MAIN_SHELL_WORKSPACE];

            object part = SmartParts.Get(SmartPartNames.REPOSITORY_VIEW);
            if (workSpace.SmartParts.Contains(part))
                workSpace.Close(part);
            object part1 = SmartParts.Get(SmartPartNames.VIRTUAL_MACHINE_EXCL_VIEW);
            if (workSpace.SmartParts.Contains(part1))
                workSpace.Close(part1);
            object part2 = SmartParts.Get(SmartPartNames.VIRTUAL_DISK_VIEW);
            if (workSpace.SmartParts.Contains(part2))
                workSpace.Close(part2);
            object part3 = SmartParts.Get(SmartPartNames.SPACE_SAVING_TECH_VIEW);
            if (workSpace.SmartParts.Contains(part3))
                workSpace.Close(part3);
            object part4 = SmartParts.Get(Common.Constants.SmartPartNames.RECURRENCE_SCHEDULE_VIEW);
            if (workSpace.SmartParts.Contains(part4))
                workSpace.Close(part4);
            object part5 = SmartParts.Get(Common.Constants.SmartPartNames.OPTIONS_VIEW);
            if (workSpace.SmartParts.Contains(part5))
                workSpace.Close(part5);
            object part6 = SmartParts.Get(Common.Constants.SmartPartNames.TRANSPORTCONFIG_VIEW);
            if (workSpace.SmartParts.Contains(part6))
                workSpace.Close(part6);
            object part7 = SmartParts.Get(Common.Constants.SmartPartNames.NOTIFICATION_VIEW);
            if (workSpace.SmartParts.Contains(part7))
                workSpace.Close(part7);
            object part8 = SmartParts.Get(Common.Constants.SmartPartNames.SUMMARY_VIEW);
            if (workSpace.SmartParts.Contains(part8))
                workSpace.Close(part8);
        }

        /// <summary>
        /// Walks up from a node to the node a backup is counted from. A host whose parent is a
        /// cluster becomes that cluster. A folder becomes its nearest datacenter ancestor, or stays
        /// as it is when none is found before the top. Any other node is returned unchanged. For
        /// example, host H in cluster C gives C, which is not a folder, so the folder step does not
        /// apply.
        /// </summary>
        private static InventoryNodeDTO FindRootNode(InventoryNodeDTO nodeToBackup)
        {
            if (nodeToBackup is HostSystemNodeDTO && nodeToBackup.Parent != null && nodeToBackup.Parent is ClusterComputeResourceNodeDTO)
            {
                nodeToBackup = nodeToBackup.Parent;
            }
            if (nodeToBackup is FolderNodeDTO && nodeToBackup.Parent != null)
            {
                InventoryNodeDTO parent = nodeToBackup.Parent;
                while (true)
                {
                    if (parent is DatacenterNodeDTO)
                    {
                        nodeToBackup = parent;
                        break;
                    }
                    if (parent.Parent == null)
                    {
                        break;
                    }
                    parent = parent.Parent;
                }
            }

            return nodeToBackup;
        }
        /// <summary>
        /// Recursively counts virtual machine nodes in the Connected state. A virtual machine node
        /// counts 0 or 1 and its children are not examined; other nodes sum their children. For
        /// example, a host with three machines, two of them connected, returns 2.
        /// </summary>
        private static int TestForVMsInInventoryNode(InventoryNodeDTO node)
        {
            var retVal = 0;

            if (node is VirtualMachineNodeDTO)
            {
                if (((VirtualMachineNodeDTO)node).ConnectionState == Facade.Enumerations.VirtualMachineConnectionStateTypes.Connected)
                {
                    retVal++;
                }

                return retVal;
            }

            foreach (InventoryNodeDTO node2 in node.Children)
            {
                retVal += TestForVMsInInventoryNode(node2);
            }

            return retVal;
        }

        /// <summary>
        /// Gets the backup group of the active backup job template in edit mode.
        /// </summary>
        /// <returns></returns>
        private BackupGroupDTO GetEditBackupGroup()
        {
            // Returns null when the active template is not a backup template; otherwise it fetches
            // the group by the template's BackupGroupId.
            BackupGroupDTO backupGroup = null;
            BackupJobTemplateDTO backupJobTemplate =
                ActiveJobTemplateService.ActiveJobTemplateDTO as BackupJobTemplateDTO;

            if (backupJobTemplate != null)
            {
                backupGroup = JobService.GetBackupGroupById(backupJobTemplate.BackupGroupId);
            }

            return backupGroup;
        }

        #endregion

        /// <summary>
        /// Raises the event with the presenter's current table and does nothing when there are no
        /// subscribers.
        /// </summary>
        private void OnNotifyVirtualMachineExclusionListModified()
        {
            if (NotifyVirtualMachineExclusionListModified != null)
            {
                NotifyVirtualMachineExclusionListModified(this,
                                                          new DataEventArgs<DataTable>(
                                                              VirtualMachineExcludePresenter.VirtualMachineTable));
            }
        }
    }
}
