/*
 * Builds the disk-selection data for the backup wizard's disk page. A table of numbered disk slots
 * is rebuilt by the populate methods for virtual machines, for a single physical machine, or for
 * every member of a backup group. A second table collects per-disk detail rows, with skip
 * messages, for physical machines. Machine-level rows come from the exclusion presenter's table,
 * either pushed by the exclusion-list event or pulled in RetryAPICall, which also decides whether
 * the view shows its refresh UI. The chosen disk indexes are finally written into the active job
 * template's IncludedDisks.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Common;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Backup.Interfaces;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Backup.Presenters
{
    public class VirtualDiskPresenter : PresenterBase, IDisposable
    {
        #region Const for Vm

        /// <summary>
        /// vmKey and PMDISK_KEY share the name "ID", so both tables hold a column called ID.
        /// Likewise, vmDiskSize and DiskSize are both "size".
        /// </summary>
        internal const string vmKey = "ID";
        internal const string vmDiskDisplayName = "displayName";
        internal const string vmDiskSize = "size";

        internal const string DiskDisplayName = "Name";
        internal const string DiskSize = "size";
        internal const string PmKey = "PM Connection";

        internal const string PMDISK_KEY = "ID";
        internal const string PMDISK_NUM = "Number";
        internal const string PMDiskError = "PmDiskError";

        #endregion

        #region Fields Private
        private readonly WorkItem _workItem;
        private IVirtualDiskView _view;
        /// <summary>
        /// The field initializer creates this table once. Afterwards it is only cleared and
        /// refilled, so anything holding the VirtualMachineDisks reference keeps seeing the current
        /// rows.
        /// </summary>
        DataTable _VirtualMachineDisks = createDiskTable();
        private IActiveJobTemplateService activeJobTemplateService;

        /// <summary>
        /// The machine-level table belongs to the exclusion presenter. It is replaced by reference
        /// on the exclusion-list event or in RetryAPICall, and PopulateDiskDetailTable needs it set
        /// before it runs.
        /// </summary>
        internal DataTable _virtualMachinesWithDiskInfo;
        internal readonly DataTable _physicalMachineDiskDetailTable;


        private bool disposedValue;
        private IInventoryProvider _inventoryService;
        private IJobWizardInitializationService _jobWizardInitializationService;
        private IJobProvider _jobService;
        #endregion

        #region Field Public
        internal readonly DataSet _physicalMachineDataSet = new DataSet();
        /// <summary>
        /// Sets how many disk slots each populate method creates. With 64, rows get IDs 0 to 63 and
        /// labels numbered 1 to 64.
        /// </summary>
        public int AllPossibleDisks = 64;
        #endregion

        #region Constructors

        [InjectionConstructor]
        public VirtualDiskPresenter([ServiceDependency] WorkItem workItem)
        {
            _physicalMachineDiskDetailTable = CreateDiskDetailTable();
            _workItem = workItem;
            // Paired with Dispose, which removes this presenter and its view from the same
            // collection.
            _workItem.Items.Add(this);
        }
        #endregion Constructors

        #region Properties
        internal IVirtualDiskView View
        {
            set { _view = value; }
        }

        // Dispose
        protected virtual void Dispose(bool disposing)
        {
            // The removal runs at most once. Later calls, and calls with disposing false, only set
            // the flag.
            if (!disposedValue)
            {
                if (disposing)
                {
                    if (_workItem != null)
                    {
                        _workItem.Items.Remove(this);
                        _workItem.Items.Remove(_view);
                    }
                }
            }
            disposedValue = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        [ServiceDependency]
        public IInventoryProvider InventoryService
        {
            set { _inventoryService = value; }
        }

        [ServiceDependency]
        public IJobWizardInitializationService JobWizardInitializationService
        {
            set { _jobWizardInitializationService = value; }
        }

        [ServiceDependency]
        public IJobProvider JobSevice
        {
            set { _jobService = value; }
        }

        public BackupJobTemplateDTO BackupJobTemplate
        {
            // The cast assumes the active template is a backup template, and
            // ActiveJobTemplateService must already have been injected.
            get { return (BackupJobTemplateDTO)activeJobTemplateService.ActiveJobTemplateDTO; }
            set { activeJobTemplateService.ActiveJobTemplateDTO = value; }
        }

        public DataTable VirtualMachineDisks
        {
            get
            {
                return (_VirtualMachineDisks);
            }
        }

        [ServiceDependency]
        public IActiveJobTemplateService ActiveJobTemplateService
        {
            get { return activeJobTemplateService; }
            set { activeJobTemplateService = value; }
        }

        public DataTable VirtualMachineDataTable
        {
            get { return (_virtualMachinesWithDiskInfo); }
        }

        public DataTable PhysicalMachineDiskDetailTable
        {
            get { return (_physicalMachineDiskDetailTable); }
        }

        #endregion Properties

        internal void InitializeView()
        {
            // The view switches its disk layout on whether the wizard is for a physical machine.
            _view.setVmDiskView(_jobWizardInitializationService.IsPhysicalMachine);
        }

        /// <summary>
        /// Runs on the UI thread and keeps only a reference to the sender's table, not a copy.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//NotifyVirtualMachineExclusionListModified", Thread = ThreadOption.UserInterface)]
        public void NotifyVirtualMachineExclusionListModified(object sender, DataEventArgs<DataTable> dTable)
        {
            _virtualMachinesWithDiskInfo = dTable.Data;
        }

        //copy the included disks to the job template
        internal void SetTemplateVirtualDisks(List<int> includedDisks)
        {
            // Replaces the list rather than merging into it, so disks dropped from the selection
            // also leave the template. An empty list clears it.
            BackupJobTemplate.IncludedDisks.Clear();
            BackupJobTemplate.IncludedDisks.AddRange(includedDisks);
        }

        // used when populating the view.
        internal void populateDiskTable()
        {
            // Clearing first keeps IDs unique across repeated calls. For i = 0 the row gets ID 0
            // and a display name made of the localized hard-disk label followed by 1.
            _VirtualMachineDisks.Clear();
            for (int i = 0; i < AllPossibleDisks; i++)
            {
                DataRow newDisk = _VirtualMachineDisks.NewRow();
                newDisk[vmKey] = i;
                newDisk[vmDiskDisplayName] = string.Format("{0} {1}", ixleVanCommonStrings.HardDisk, i + 1);
                _VirtualMachineDisks.Rows.Add(newDisk);
            }
        }
        // used when populating the view.
        internal void populateSelectedPhysicalMachineDiskTable(string ConnectionName)
        {
            // Resolves the machine by connection name and fetches its disk inclusion list. The 64
            // slots are added once per returned machine; an empty list leaves the table empty and
            // the view untouched.
            _VirtualMachineDisks.Clear();
            var pMInventoryNodeDTO = _inventoryService.FindPhysicalMachineByConnectionName(ConnectionName);
            List<PhysicalMachineInventoryNodeDTO> pmInventoryList = _inventoryService.GetPhysicalMachineDiskInclusionList(new List<PhysicalMachineInventoryNodeDTO>(pMInventoryNodeDTO));

            foreach (PhysicalMachineInventoryNodeDTO pmMachine in pmInventoryList)
            {
                for (int i = 0; i < AllPossibleDisks; i++)
                {
                    DataRow newDisk = _VirtualMachineDisks.NewRow();
                    newDisk[vmKey] = i;
                    newDisk[vmDiskDisplayName] = string.Format("{0} {1}", ixleVanCommonStrings.HardDisk, i + 1);
                    _VirtualMachineDisks.Rows.Add(newDisk);
                }

                // A machine with no disks still gets its slots. The view is told the settings are
                // invalid, and the disks are hidden afterwards in either case.
                if (pmMachine.Disks.Count == 0)
                {
                    _view.InvalidSettings();
                }

                _view.HideDisks();
            }
        }


        /// <summary>
        /// Populate the driver detail table. Used for populating detail view of Disk detail in Exclude filter.
        /// </summary>
        /// <param name="Connection"></param>
        internal void PopulateDiskDetailTable(string Connection)
        {
            // Needs at least one machine in the returned list, because only pmList[0] is read, and
            // VirtualMachineDataTable must already be set.
            var pMInventoryNodeDTO = _inventoryService.FindPhysicalMachineByConnectionName(Connection);
            List<PhysicalMachineInventoryNodeDTO> pmList = _inventoryService.GetPhysicalMachineDiskInclusionList((new List<PhysicalMachineInventoryNodeDTO>(pMInventoryNodeDTO)));

            var virtualMachineTable = VirtualMachineDataTable.Rows.OfType<DataRow>().ToList();
            var machineRow = virtualMachineTable.Find(row => row["UUID"].ToString() == pmList[0].UUID);
            // The machine row is matched by UUID. If no row matches, the machine table is left
            // alone, but detail rows are still built.
            if (machineRow != null)
            {
                //if we have disks now but previously we had no disks then we want to get rid of teh original no disks error
                //as all the disks have not been selected it shouldnt raise this error
                if ((pmList[0].Disks.Count > 0) && machineRow["Notes"].ToString() == ixleVanCommonStrings.ThePhysicalMachineHasNoDisks)
                {
                    machineRow["Notes"] = string.Empty;
                }
                // The Disks column always takes the fresh count, even when the existing note is
                // kept.
                machineRow["Disks"] = pmList[0].Disks.Count;
            }

            //used to determine if the physical machine is offline or something else is wrong.

            if (pmList[0].Disks.Count > 0)
            {
                // Adds one row per disk in the dictionary. Rows are appended without clearing the
                // detail table first.
                foreach (KeyValuePair<int, DiskInformation> di in pmList[0].Disks)
                {

                    DiskInformation diskInfo = di.Value;
                    DataRow newPmDisk = _physicalMachineDiskDetailTable.NewRow();
                    newPmDisk[PmKey] = pmList[0].ConnectionId;
                    newPmDisk[PMDISK_KEY] = diskInfo.DiskId;
                    newPmDisk[PMDISK_NUM] = diskInfo.Number + 1; // diskNumber starts with 0, so add 1.
                    newPmDisk[DiskDisplayName] = diskInfo.FriendlyName;
                    // Converts KB to MB by integer division. For example, 2,097,152 KB gives 2048
                    // and 1,500 KB gives 1.
                    newPmDisk[DiskSize] = diskInfo.CapacityInKb / 1024; // Size is shown in MB
                    newPmDisk[PMDiskError] = string.Empty;
                    if (diskInfo.Volumes.Count == 0)
                    {
                        newPmDisk[PMDiskError] = string.Format(ixleVanCommonStrings.SkippingDiskWithNoVolumeInfo, diskInfo.Number + 1, diskInfo.FriendlyName);
                    }
                    // The two checks never both match, because Any over an empty volume list is
                    // false. A disk whose volumes each have one extent keeps an empty error.
                    if (diskInfo.Volumes.Any(volume => volume.Extents.Count > 1))
                    {
                        newPmDisk[PMDiskError] = string.Format(ixleVanCommonStrings.SkippingDiskWithMultipleExtents, diskInfo.Number + 1, diskInfo.FriendlyName);
                    }
                    _physicalMachineDiskDetailTable.Rows.Add(newPmDisk);
                }
            }
            else
            {
                // A machine with no disks adds no detail rows and instead raises the shared
                // inventory-error flag on the initialization service.
                _jobWizardInitializationService.PhysicalInventoryError = true;
            }
        }

        public void populatePhysicalDiskTable()
        {
            _VirtualMachineDisks.Clear();
            List<PhysicalMachineInventoryNodeDTO> physicalInventoryNodesList = new List<PhysicalMachineInventoryNodeDTO>();



            BackupJobTemplateDTO job = activeJobTemplateService.ActiveJobTemplateDTO as BackupJobTemplateDTO;

            // An empty BackupGroupId means a single-machine job, looked up by its inventory source
            // connection. Otherwise, disks are gathered from every group member.
            if (job.BackupGroupId == Guid.Empty)
            {
                var pMInventoryNodeDTO = _inventoryService.FindPhysicalMachineNodeByConnectionId(job.InventorySourceId);
                List<PhysicalMachineInventoryNodeDTO> pmInventoryList = _inventoryService.GetPhysicalMachineDiskInclusionList((new List<PhysicalMachineInventoryNodeDTO>(pMInventoryNodeDTO)));
                physicalInventoryNodesList = pmInventoryList;
            }
            else
            {
                BackupGroupDTO backupGroupDTO = _jobService.GetBackupGroupById(job.BackupGroupId);
                // The edit wizard reads members from the stored group, while a new job uses the
                // group picked in the wizard. The stored group is fetched in both cases.
                List<BackupGroupMemberDTO> members = _jobWizardInitializationService.IsEditWizard ? backupGroupDTO.Members : _jobWizardInitializationService.SelectedBackupGroup.Members;
                foreach (var member in members)
                {
                    var pMInventoryNodeDTO = _inventoryService.FindPhysicalMachineNodeByConnectionId(member.InvSrcConnID);
                    List<PhysicalMachineInventoryNodeDTO> pmInventoryList = _inventoryService.GetPhysicalMachineDiskInclusionList((new List<PhysicalMachineInventoryNodeDTO>(pMInventoryNodeDTO)));

                    physicalInventoryNodesList.AddRange(pmInventoryList);
                }

            }

            // Only the first machine's disk count is checked, so the list must hold at least one
            // machine. Calling InvalidSettings does not stop the slots from being built below.
            if (physicalInventoryNodesList[0].Disks.Count == 0)
            {
                _view.InvalidSettings();
            }

            {
                // Unlike the single-connection method, the 64 slots are added once, however many
                // machines the group holds.
                for (int i = 0; i < AllPossibleDisks; i++)
                {
                    DataRow newDisk = _VirtualMachineDisks.NewRow();
                    newDisk[vmKey] = i;
                    newDisk[vmDiskDisplayName] = string.Format("{0} {1}", ixleVanCommonStrings.HardDisk, i + 1);
                    _VirtualMachineDisks.Rows.Add(newDisk);
                }


                _view.HideDisks();
            }
        }
        #region Create Tables

        /// <summary>
        /// In the detail table, the ID, connection and error columns are hidden mappings. Disk
        /// number (Int16), name (capped at 65 characters) and size in MB (Int32) are visible with
        /// localized captions.
        /// </summary>
        static internal DataTable CreateDiskDetailTable()
        {
            DataTable pmDetailDataTable = new DataTable("DiskDetailTable");

            DataColumn ConnectIdColumn = new DataColumn(vmKey, typeof(string));
            ConnectIdColumn.ColumnMapping = MappingType.Hidden;
            pmDetailDataTable.Columns.Add(ConnectIdColumn);

            DataColumn PmKeyColumn = new DataColumn(PmKey, typeof(string));
            PmKeyColumn.ColumnMapping = MappingType.Hidden;
            pmDetailDataTable.Columns.Add(PmKeyColumn);

            DataColumn pmDiskNumColumn = new DataColumn(PMDISK_NUM, typeof(Int16));
            pmDiskNumColumn.Caption = ixleVanCommonStrings.Disk;
            pmDetailDataTable.Columns.Add(pmDiskNumColumn);

            DataColumn pmDiskDisplayName = new DataColumn(DiskDisplayName, typeof(string));
            pmDiskDisplayName.Caption = ixleVanCommonStrings.DiskName;
            pmDiskDisplayName.MaxLength = 65;
            pmDetailDataTable.Columns.Add(pmDiskDisplayName);

            DataColumn pmDiskSizeColumn = new DataColumn(DiskSize, typeof(Int32));
            pmDiskSizeColumn.Caption = ixleVanCommonStrings.DiskSizeMB;
            pmDetailDataTable.Columns.Add(pmDiskSizeColumn);

            DataColumn pmErrorColumn = new DataColumn(PMDiskError, typeof(string));
            pmErrorColumn.ColumnMapping = MappingType.Hidden;
            pmDetailDataTable.Columns.Add(pmErrorColumn);

            return pmDetailDataTable;
        }

        /// <summary>
        /// The slot table has a hidden integer ID column, set as the primary key, and a visible
        /// display name.
        /// </summary>
        static internal DataTable createDiskTable()
        {
            DataColumn[] primaryKeyCol = new DataColumn[3];
            DataTable VirtualMachineDisks = new DataTable("AvailableDisksTable");

            DataColumn id = new DataColumn(vmKey, typeof(int));
            id.ColumnMapping = MappingType.Hidden;
            VirtualMachineDisks.Columns.Add(id);
            primaryKeyCol[0] = id;
            VirtualMachineDisks.PrimaryKey = primaryKeyCol;

            DataColumn diskName = new DataColumn(vmDiskDisplayName, typeof(string));
            diskName.Caption = ixleVanCommonStrings.Disk;
            VirtualMachineDisks.Columns.Add(diskName);

            return (VirtualMachineDisks);
        }

        #endregion Create Tables
        /// <summary>
        /// Calls GetVirtualMachineDiskInclusionList with the credentials for this physical machine and populates the modules inventory nodes from the backuphost. IE for Virtual Machine Disk Reconnect.
        /// </summary>
        /// 
        public void RetryAPICall()
        {
            List<VirtualMachineNodeDTO> virtualInventoryNodesList;
            List<PhysicalMachineInventoryNodeDTO> physicalInventoryNodesList;
            InventoryNodeDTO virtInventory = null;
            PhysicalMachineInventoryNodeDTO pysInventory = null;

            try
            {
                int originalInventoryNodesListCount;
                // A template that is not a backup template ends the call without touching the
                // view.
                var job = activeJobTemplateService.ActiveJobTemplateDTO as BackupJobTemplateDTO;

                if (job == null)
                {
                    return;
                }
                if (!_jobWizardInitializationService.IsPhysicalMachine)
                {


                    // On the virtual path, the job's node is found by its virtualization object
                    // and source connection, and its disk information is fetched.
                    virtInventory = _inventoryService.FindNodeByIdentifierAndConnectionId(job.InventoryNodeVirtualizationObjectId, job.InventorySourceId, true);

                    virtualInventoryNodesList = _inventoryService.GetVirtualMachineDiskInclusionList(virtInventory);

                    // Counts the VMs that are not disconnected. For example, 3 VMs with 1
                    // disconnected gives 2, which differs from 3, so the refresh UI is hidden;
                    // with all 3 connected it is shown.
                    originalInventoryNodesListCount = virtualInventoryNodesList.Count(vm => vm.ConnectionState != VirtualMachineConnectionStateTypes.Disconnected);

                    ((BackupAdvancedWorkItem)_workItem).VirtualMachineExcludePresenter.PopulateTableWithVirtualMachineInfo(virtualInventoryNodesList);
                    // The cast requires the work item to be a BackupAdvancedWorkItem. The
                    // exclusion presenter fills its table first, and this presenter then shares
                    // that table.
                    _virtualMachinesWithDiskInfo = ((BackupAdvancedWorkItem)_workItem).VirtualMachineExcludePresenter.VirtualMachineTable;

                    // The disk slots are rebuilt only when at least one machine row came back.
                    if (_virtualMachinesWithDiskInfo.Rows.Count > 0)
                    {
                        populateDiskTable();
                    }
                    if (virtualInventoryNodesList.Count != originalInventoryNodesListCount)
                    {
                        _view.HideRefreshUI();
                    }
                    else
                    {
                        _view.ShowRefreshUI();
                    }
                }

                else
                {

                    // On the physical path, the machine is found by the job's node name and
                    // wrapped in a one-item list for the inclusion lookup.
                    pysInventory = _inventoryService.FindPhysicalMachineByConnectionName(job.InventoryNodeName);

                    List<PhysicalMachineInventoryNodeDTO> Pm = new List<PhysicalMachineInventoryNodeDTO>() { pysInventory };

                    physicalInventoryNodesList = _inventoryService.GetPhysicalMachineDiskInclusionList(Pm);

                    // Both online and offline client connection states are counted. Any machine in
                    // another state makes the counts differ, which hides the refresh UI.
                    originalInventoryNodesListCount = physicalInventoryNodesList.Count(pm => pm.LocalConnectionState == ClientConnectionState.OnlineClientConnection || pm.LocalConnectionState == ClientConnectionState.OfflineClientConnection);

                    ((BackupAdvancedWorkItem)_workItem).VirtualMachineExcludePresenter.PopulateTableWithPhysicalMachineInfo(physicalInventoryNodesList);
                    _virtualMachinesWithDiskInfo = ((BackupAdvancedWorkItem)_workItem).VirtualMachineExcludePresenter.VirtualMachineTable;
                    if (_virtualMachinesWithDiskInfo.Rows.Count > 0)
                    {
                        populateSelectedPhysicalMachineDiskTable(job.InventoryNodeName);
                    }
                    if (physicalInventoryNodesList.Count != originalInventoryNodesListCount)
                    {
                        _view.HideRefreshUI();
                    }
                    else
                    {
                        _view.ShowRefreshUI();
                    }
                }

            }

            catch (Exception ex)
            {
                // Any exception from the calls above is logged, and the refresh UI is shown.
                Logger.Get().WriteObject("Exception from calling GetVirtualMachineDiskInclusionList:", ex, false);
                _view.ShowRefreshUI();

            }

        }
    }
}
