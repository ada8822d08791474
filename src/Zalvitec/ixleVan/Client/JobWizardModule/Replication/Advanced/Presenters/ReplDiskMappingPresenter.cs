/*
 * Drives the disk mapping page of the replication wizard. It builds one row per source disk of the
 * replicated machine, fills the target datastore list from the chosen host, and checks that every
 * enabled row has a datastore. Rows live in lists owned by the view, while the job template and
 * disk data are read from the replication work item cast from the injected WorkItem. Event
 * subscriptions flag the page dirty when the target host or preseed machine changes, and
 * SetPreseedDiskValues copies preseed disks into the template once per such change. Target VMDK
 * names that collide get numeric suffixes so each stays distinct.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Infragistics.Win.UltraWinGrid;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.JobWizardModule.Common;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Items;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Advanced.Interfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Adapters;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Replication;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.Windows.Forms.Dialogs;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Advanced.Presenters
{
    public class ReplDiskMappingPresenter : WizardPagePresenter
    {
        /// <summary>
        /// Maps datastore UUID to name for the current target host; rebuilt by
        /// PopulateTargetDatastore and read by SetDefaultDataStore to find the saved primary
        /// datastore.
        /// </summary>
        private readonly Dictionary<string, string> _dataStores;
        [InjectionConstructor]
        public ReplDiskMappingPresenter([ServiceDependency] WorkItem workItem)
            : base(workItem)
        {
            _workItem.Items.Add(this);
            _dataStores = new Dictionary<string, string>();
        }

        public IReplDiskMappingView View { get; set; }

        public bool IsDirty { get; set; }

        public bool IsPreseedDirty { get; set; }

        #region Private Properties

        /// <summary>
        /// Uses an 'as' cast, so it is null when the WorkItem does not implement
        /// IReplicationWorkItem; nearly every member below reads through it.
        /// </summary>
        private IReplicationWorkItem ReplicationWorkItem
        {
            get { return _workItem as IReplicationWorkItem; }
        }

        #endregion

        #region Delegates

        private delegate void RetrieveDisksDelegate();

        #endregion

        #region Public Methods

        /// <summary>
        /// Failed-over jobs get disabled controls; either way the controls are hidden around the
        /// call that hands RetrieveDisks to WaitForm with the gather-disks message, then shown
        /// again.
        /// </summary>
        public void Initialize()
        {
            if (ReplicationWorkItem.ReplicationJobTemplate.IsFailedOver)
            {
                View.DisableControls();
            }
            else
            {
                View.EnableControls();
            }

            View.HideControls();
            //get the disks
            WaitForm.Show(ixleVanCommonStrings.ReplicationWizardGatherDisksMessage, new RetrieveDisksDelegate(ReplicationWorkItem.RetrieveDisks));
            View.ShowControls();
        }

        public void TemplateNameChanged(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                View.InvalidSettings();
                return;
            }

            View.ValidSettings();
        }


        public void UpdateTemplateName(string templateName)
        {
        }

        public void UpdateTemplateDescription(string templateDescription)
        {
        }

        #endregion

        #region Event Receivers

        /// <summary>
        /// Runs on the UI thread; a new target host only flags the page dirty, and the datastores
        /// are not reloaded here.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//TargetHostChanged", ThreadOption = ThreadOption.UserInterface)]
        public void HostChanged(object sender, HostChangedEventArgs e)
        {
            IsDirty = true;
        }

        [EventSubscription("Global::ixleVan//Client//TargetPreseedVmChanged", ThreadOption = ThreadOption.UserInterface)]
        public void PreseedChanged(object sender, PreseedVirtualMachineChangedEventArgs e)
        {
            IsPreseedDirty = true;
        }

        [EventSubscription("Global::ixleVan//Client//JobWizardClearResources", ThreadOption = ThreadOption.UserInterface)]
        public void WizardClearResources(object sender, DataEventArgs<JobTemplateDTO> e)
        {
            IsDirty = true;
            View.Reset();
        }

        #endregion
        /// <summary>
        /// Returns false and changes nothing unless a preseed change is pending. Otherwise it
        /// clears the flag first, so a second call returns false. It then copies the preseed
        /// primary datastore and replaces DiskMappings with one mapping per preseed disk (device
        /// key to datastore ID). With no preseed disks the list stays empty and true is still
        /// returned.
        /// </summary>
        public bool SetPreseedDiskValues()
        {
            if (!IsPreseedDirty) return false;

            IsPreseedDirty = false;

            ReplicationWorkItem.ReplicationJobTemplate.PrimaryTargetDatastoreUuid = ReplicationWorkItem.PreseedPrimaryTargetDatastoreUuid;

            ReplicationWorkItem.ReplicationJobTemplate.DiskMappings = new List<ReplicationDiskMapping>();

            if (ReplicationWorkItem.PreseedDisks == null) return true;

            foreach (var diskMapping in ReplicationWorkItem.PreseedDisks)
            {
                ReplicationWorkItem.ReplicationJobTemplate.DiskMappings.Add(new ReplicationDiskMapping(diskMapping.DeviceKey, diskMapping.DatastoreID));
            }

            return true;
        }


        internal void PopulateSourceDisk()
        {
            string inventoryNodeName = ReplicationWorkItem.ReplicationJobTemplate.InventoryNodeName;

            //save off any prior settings
            List<DatastoreMappingRow> oldRows = new List<DatastoreMappingRow>();
            // The rows are copied before Clear, since Clear empties the very list the old target
            // datastores are read back from.
            oldRows.AddRange(View.DatastoreMappingRowList);

            //rebuild
            View.DatastoreMappingRowList.Clear();

            if (ReplicationWorkItem.Disks != null)
            {
                #region edition/existing job hassles

                // Disk 0 is named after the inventory node with no suffix, and later disks get _N.
                // For node vm1, disk 0 gives vm1.vmdk and disk 2 gives vm1_2.vmdk, with source
                // location []/vm1/vm1_2.vmdk.
                for (int cnt = 0; cnt < ReplicationWorkItem.Disks.Count; cnt++)
                {
                    string vmdkFileName = string.Format("{0}{1}.vmdk",
                                            inventoryNodeName,
                                            (cnt == 0) ? string.Empty : "_" + cnt);

                    string sourceVmdkLocation = string.Format("[{0}]/{1}/{2}",
                        string.Empty,
                        inventoryNodeName,
                        vmdkFileName);

                    // In edit mode, a disk whose device key already has a mapping in the template
                    // counts as protected; independent disks are passed false for this flag
                    // regardless.
                    bool targetLocationProtected = ReplicationWorkItem.IsInEditMode &&
                        ReplicationWorkItem.ReplicationJobTemplate.DiskMappings.Exists(x => x.Key == ReplicationWorkItem.Disks[cnt].DeviceKey);

                    bool isIndendent = ReplicationWorkItem.Disks[cnt].IsIndependent;

                    View.DatastoreMappingRowList.Add(new DatastoreMappingRow(
                        targetLocationProtected && !isIndendent,
                        isIndendent,
                        string.Format("Hard Disk {0}", cnt + 1),
                        ReplicationWorkItem.Disks[cnt].DeviceKey,
                        ReplicationWorkItem.Disks[cnt].UnitNumber,
                        ReplicationWorkItem.Disks[cnt].FlatFileName,
                        sourceVmdkLocation,
                        ReplicationWorkItem.Disks[cnt].BusNumber));
                }

                #endregion
            }


            #region Old Job Retain Info

            // Each new row takes the target datastore of the old row with the same ControllerKey.
            // Rows with no match get an empty datastore, which ValidateSettings rejects if the row
            // is enabled.
            if (oldRows.Count > 0)
            {
                foreach (DatastoreMappingRow mappingRow in View.DatastoreMappingRowList)
                {
                    DatastoreMappingRow found = oldRows.Find(y => y.ControllerKey == mappingRow.ControllerKey);
                    mappingRow.TargetDatastore = (found == null) ? "" : found.TargetDatastore;
                }
            }
            #endregion

            // When no row was built, because Disks is null or empty, a single placeholder row with
            // the could-not-load message and zero keys is shown instead.
            if (View.DatastoreMappingRowList.Count == 0)
            {
                View.DatastoreMappingRowList.Add(new DatastoreMappingRow(false,
                    false,
                    ixleVanCommonStrings.CouldNotLoadDisks,
                    0,
                    0,
                    "",
                    "",
                    0));
            }

            //Order target files;
            OrderTargetFiles();
        }

        /// <summary>
        /// Gives rows that share a TargetVmdkLocation distinct names: the first match keeps the
        /// base name and the rest get _1, _2 and so on, so three rows at x.vmdk become x.vmdk,
        /// x_1.vmdk and x_2.vmdk. Unlike SortTargetVmdkLocations, this ignores the target
        /// datastore.
        /// </summary>
        private void OrderTargetFiles()
        {
            foreach (var row in View.DatastoreMappingRowList)
            {
                var currentDestinationLocation = row.TargetVmdkLocation;

                var matches = View.DatastoreMappingRowList.FindAll(x => x.TargetVmdkLocation == currentDestinationLocation);

                if (matches.Count > 1)
                {
                    for (var i = 0; i < matches.Count; i++)
                    {
                        var newLocation = Regex.Replace(matches[0].TargetVmdkLocation, ".vmdk", string.Empty);
                        matches[i].TargetVmdkLocation = String.Format("{0}{1}.vmdk", newLocation, (i == 0) ? string.Empty : "_" + i);
                    }
                   
                }
            }
        }

        /// <summary>
        /// Renumbers target file names per datastore. First every _N suffix is stripped (x_2.vmdk
        /// becomes x.vmdk). Then rows sharing both the file name and the target datastore are
        /// numbered as in OrderTargetFiles, so the same name on two different datastores keeps no
        /// suffix.
        /// </summary>
        public void SortTargetVmdkLocations()
        {
            
            foreach (var row in View.DatastoreMappingRowList)
            {
                row.TargetVmdkLocation = Regex.Replace(row.TargetVmdkLocation, @"_\d*\.vmdk", ".vmdk");
            }

            foreach (var row in View.DatastoreMappingRowList)
            {
                var currentTargetDatastore = row.TargetDatastore;
                var currentDestinationLocation = row.TargetVmdkLocation;

                var matches = View.DatastoreMappingRowList.FindAll(x => x.TargetVmdkLocation == currentDestinationLocation);

                matches = matches.FindAll(x => x.TargetDatastore == currentTargetDatastore);

                if (matches.Count > 1)
                {
                    for (var i = 0; i < matches.Count; i++)
                    {
                        var newLocation = Regex.Replace(matches[0].TargetVmdkLocation, ".vmdk", string.Empty);
                        matches[i].TargetVmdkLocation = String.Format("{0}{1}.vmdk", newLocation, (i == 0) ? string.Empty : "_" + i);
                    }
                }
            }
        }

        /// <summary>
        /// A UUID listed twice by the host is added only once, the first occurrence winning. Rows
        /// are then sorted by name with string.CompareTo, which follows the current culture.
        /// </summary>
        internal void PopulateTargetDatastore()
        {
            View.DatastoreStatisticRowList.Clear();
            _dataStores.Clear();

            var hostDto = ReplicationWorkItem.TargetHostSystemNodeDTO;

            foreach (var dataStore in hostDto.Datastores)
            {
                if (!_dataStores.ContainsKey(dataStore.UUID))
                {
                    _dataStores.Add(dataStore.UUID, dataStore.Name);
                    View.DatastoreStatisticRowList.Add(new DatastoreEntityRow(dataStore));
                }
            }
            View.DatastoreStatisticRowList.Sort((d1, d2) => d1.DatastoreName.CompareTo(d2.DatastoreName));
        }

        /// <summary>
        /// Loads the saved primary datastore and per-disk datastore choices into the view; a
        /// repeated mapping Key would make Dictionary.Add throw.
        /// </summary>
        public void SetForEdit()
        {
            View.SetPrimaryDatastore(ReplicationWorkItem.ReplicationJobTemplate.PrimaryTargetDatastoreUuid);

            var diskMappings = new Dictionary<int, string>();

            if (ReplicationWorkItem.ReplicationJobTemplate.DiskMappings != null)
            {
                ReplicationWorkItem.ReplicationJobTemplate.DiskMappings.ForEach(x => diskMappings.Add(x.Key, x.TargetDatastoreUuid));
            }

            View.SetDiskDatastores(diskMappings);
        }

        /// <summary>
        /// When no primary datastore is selected, this picks the row with the most free space. Only
        /// the integer part of FreeSpace is compared, cut at the current culture's decimal
        /// separator, so 120.75 gives 120. Because the test is strict, the first of equal rows
        /// wins, and max starts at -1 so any non-negative value beats it.
        /// </summary>
        public void SetDefaults()
        {
            if (View.CboPrimaryDatastore.SelectedRow == null)
            {
                UltraGridRow selectedRow = null;
                long max = -1;

                foreach (UltraGridRow dg in View.CboPrimaryDatastore.Rows)
                {
                    string freeSpaceRaw = ((DatastoreEntityRow)dg.ListObject).FreeSpace;
                    var freeSpaceRawNoDecimal = freeSpaceRaw.Substring(0, freeSpaceRaw.IndexOf(System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator));
                    var val = long.Parse(freeSpaceRawNoDecimal);
                    if (val > max)
                    {
                        max = val;
                        selectedRow = dg;
                    }
                }

                View.CboPrimaryDatastore.SelectedRow = selectedRow;
            }

            // In edit mode the saved primary datastore is then selected, whether or not a default
            // was just chosen above.
            if (ReplicationWorkItem.IsInEditMode)
            {
                SetDefaultDataStore();
            }

            View.CboPrimaryDatastore.Select();
        }

        /// <summary>
        /// Returns silently when the saved UUID is not among the host's datastores. Otherwise it
        /// looks up that datastore's name and selects the first combo row carrying it.
        /// </summary>
        private void SetDefaultDataStore()
        {
            if (!_dataStores.ContainsKey(ReplicationWorkItem.ReplicationJobTemplate.PrimaryTargetDatastoreUuid))
                return;

            var targetDataStore = _dataStores[ReplicationWorkItem.ReplicationJobTemplate.PrimaryTargetDatastoreUuid];
            foreach (UltraGridRow dg in View.CboPrimaryDatastore.Rows)
            {
                if (((DatastoreEntityRow)dg.ListObject).DatastoreName == targetDataStore)
                {
                    dg.Selected = true;
                    break;
                }
            }
        }

        /// <summary>
        /// The page is invalid as soon as one enabled row lacks a target datastore; rows whose
        /// Enable is false are not checked.
        /// </summary>
        internal void ValidateSettings()
        {
            foreach (DatastoreMappingRow row in View.DatastoreMappingRowList)
            {
                if (row.Enable && string.IsNullOrEmpty(row.TargetDatastore))
                {
                    View.InvalidSettings();
                    return;
                }
            }

            View.ValidSettings();
        }
    }
}
