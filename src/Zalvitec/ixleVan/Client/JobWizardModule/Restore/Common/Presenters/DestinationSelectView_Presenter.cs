/*
 * Backs the restore wizard page where each save point gets a destination host, primary datastore,
 * restore name and per-disk datastores. InitializeView reads the active restore job template and
 * builds one grid row per save point. It fills each row in a set order: name, then host, then
 * disks. ValidateData checks the rows and reports errors per save point and column to the view.
 * UpdateModel writes the grid choices back into the job's save points. Hosts come from a list
 * stored in the parent work item and are shared by every lookup here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.FileSystem.Unix;
using Zalvitec.Logging;
using Zalvitec.Vmware.Vim;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Constants;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Items;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Views;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Licensing;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.ixleVan.Localization.Properties;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Presenters
{
    /// <summary>
    /// Presenter for DestinationSelectView. The composite UI container supplies its services
    /// through the ServiceDependency setters, and the view is attached through the View setter
    /// before InitializeView runs.
    /// </summary>
    public class DestinationSelectView_Presenter : PresenterBase
    {
        private readonly WorkItem _ParentWorkItem;
        private DestinationSelectView _view;
        private RestoreJobTemplateBaseDTO _jobDTO;
        /// <summary>
        /// Grid rows, one per save point of the job. PrepareGridData rebuilds this list and
        /// UpdateModel reads it back, matching rows to save points by save point ID.
        /// </summary>
        private BindingList<GridSavePointDestinationEdit> _root;
        private IActiveJobTemplateService activeJobTemplateService;

        #region Providers
        private IConnectionProvider _connectionService;
        private ILicensingProvider _licensingService;
        private IInventoryProvider _inventoryService;
        #endregion

        #region Contants
        /// <summary>
        /// Characters that ValidateData rejects in a Restore As name.
        /// </summary>
        internal char[] invalidVMNameChars = new char[] { '/', '\\', '%' };
        #endregion

        /// <summary>
        /// Errors from the last ValidateData pass, keyed by save point ID, each holding at most one
        /// ValidationError per column key. ValidateData clears it before each pass.
        /// </summary>
        private Dictionary<Guid, List<ValidationError>> _validationErrors = new Dictionary<Guid, List<ValidationError>>();

        [InjectionConstructor]
        public DestinationSelectView_Presenter([ServiceDependency] WorkItem workItem)
        {
            _ParentWorkItem = workItem;
            // Registers the presenter in the parent work item's items.
            _ParentWorkItem.Items.Add(this);
        }

        [ServiceDependency]
        public IActiveJobTemplateService ActiveJobTemplateService
        {
            set { this.activeJobTemplateService = value; }
        }

        [ServiceDependency]
        public IConnectionProvider ConnectionService
        {
            set { this._connectionService = value; }
        }

        [ServiceDependency]
        public ILicensingProvider LicensingService
        {
            set { this._licensingService = value; }
        }

        [ServiceDependency]
        public IInventoryProvider InventoryService
        {
            set { this._inventoryService = value; }
        }

        internal DestinationSelectView View
        {
            set { this._view = value; }
        }

        internal List<IHostSystem> Hosts
        {
            // Hosts the wizard stored in the parent work item under the WORKITEM_HOSTS key. All
            // host matching here searches this list.
            get { return _ParentWorkItem.Items.Get<List<IHostSystem>>(Common.Constants.Constants.WORKITEM_HOSTS); }
        }

        /// <summary>
        /// The template must be loaded before PrepareGridData, because the grid is built from its
        /// save points. The view then gets the rows and checks them at once.
        /// </summary>
        internal void InitializeView()
        {
            _jobDTO = null;

            GetJobTemplate();
            PrepareGridData();
            _view.SetData(_root);
            _view.ValidateSettings();
        }

        /// <summary>
        /// Returns the stored connection credentials for the host name, or null when none are
        /// found. ValidateData treats null as "no credentials".
        /// </summary>
        internal WebServiceConnectionDTO IsHostCredentialed(string hostName)
        {
            WebServiceConnectionDTO credentials = _connectionService.SearchForCredentials(hostName);
            return credentials;
        }

        internal void GetJobTemplate()
        {
            // The 'as' cast leaves _jobDTO null when the active template is not a
            // RestoreJobTemplateDTO, and PrepareGridData then builds an empty grid.
            _jobDTO = activeJobTemplateService.ActiveJobTemplateDTO as RestoreJobTemplateDTO;
        }

        /// <summary>
        /// Writes the grid back into the job: each save point's RestoreDisks list is rebuilt from
        /// scratch, so disks the user set to skip are dropped. The target host, connection and
        /// machine name come from the row with the same save point ID. The inner loop stops at the
        /// first such row.
        /// </summary>
        public void UpdateModel()
        {
            if (_jobDTO != null && _jobDTO is RestoreJobTemplateDTO)
            {
                foreach (RestoreSavePointDTO savePointDTO in (_jobDTO as RestoreJobTemplateDTO).SavePointSet.SavePoints)
                {
                    savePointDTO.RestoreDisks = new List<RestoreDisk>();

                    //Retrieve the results from the grid...
                    foreach (GridSavePointDestinationEdit item in _root)
                    {
                        if (savePointDTO.SavePoint.ID == item.DTO.SavePoint.ID)
                        {
                            foreach (GridVMDisk disk in item.Disks)
                            {
                                // A disk counts as assigned only when it has a datastore whose
                                // text differs from that of a blank DatastoreDTO.
                                if (disk.HostDatastore != null
                                    && disk.HostDatastore.ToString() != (new DatastoreDTO().ToString()))
                                {
                                    savePointDTO.RestoreDisks.Add(disk.Disk);
                                }
                            }

                            if (item.DestinationHost != null)
                            {
                                // Destination HostSystemNode
                                savePointDTO.RestoreTargetHost = _inventoryService.GetHostSytemNodeByHostName(item.DestinationHost.Name);

                                // Credentials are looked up by host name first, then by the
                                // connection name the host was reached through. If neither is
                                // found, the save point keeps the connection it already had.
                                WebServiceConnectionDTO wsc = _connectionService.SearchForCredentials(item.DestinationHost.Name);

                                if (wsc == null)
                                {
                                    wsc = _connectionService.SearchForCredentials(item.DestinationHost.ConnectionName);
                                }

                                if (wsc != null)
                                {
                                    savePointDTO.Connection = wsc;
                                }
                            }

                            // A valid Restore As entry wins. Otherwise the name falls back to the
                            // virtual machine config name, and if that is empty, to the save
                            // point's machine name.
                            savePointDTO.MachineName = IsRestoreAsValid(item.RestoreAs)
                                                           ? item.RestoreAs
                                                           : savePointDTO != null
                                                                 ? savePointDTO.SavePoint.VirtualMachineConfig.Name
                                                                 : savePointDTO.SavePoint.MachineName;

                            if (string.IsNullOrEmpty(savePointDTO.MachineName))
                            {
                                savePointDTO.MachineName = savePointDTO.SavePoint.MachineName;
                            }

                            break;
                        }
                    }
                }
            }
        }

        internal List<LicenseFeature> GetFeaturesHostIsLicensedFor(string hostName,
                                                                   string hostConnectionName)
        {
            return _licensingService.GetFeaturesHostIsLicensedFor(hostName, hostConnectionName);
        }

        /// <summary>
        /// True only for a non-null, non-blank name that is not the RESTORE_AS placeholder. The
        /// placeholder check ignores case, so "restore as" typed in any casing counts as unset.
        /// </summary>
        internal bool IsRestoreAsValid(string restoreAs)
        {
            return restoreAs != null
                   && restoreAs.Trim() != string.Empty
                   && restoreAs.ToLower() != Common.Constants.Constants.RESTORE_AS.ToLower();
        }

        /// <summary>
        /// True when the name holds none of '/', '\\' or '%'. For example, "web/01" fails and
        /// "web01" passes.
        /// </summary>
        internal bool IsVMNameValid(string vmName)
        {
            return vmName.IndexOfAny(invalidVMNameChars) < 0;
        }

        /// <summary>
        /// Adds a message under a save point and column. When the save point has no entry yet,
        /// FirstOrDefault returns a default pair whose Value is null, so a new list is created. A
        /// second message for the same column is appended to the existing error after a newline, so
        /// the column shows one combined error.
        /// </summary>
        private void AddValidationError(Guid savepointID, string columnKey, string message)
        {
            KeyValuePair<Guid, List<ValidationError>> valPair = _validationErrors.FirstOrDefault(delegate(KeyValuePair<Guid, List<ValidationError>> entry)
                                                                                                      { return entry.Key == savepointID; });

            if (valPair.Equals(null) || valPair.Value == null)
            {
                _validationErrors.Add(savepointID, new List<ValidationError>() { new ValidationError(columnKey, message) });
                return;
            }

            ValidationError valError = valPair.Value.Find(each => each.ColumnKey == columnKey);

            if (valError != null)
            {
                valError.ErrorMessage = valError.ErrorMessage + "\n" + message;
                return;
            }

            valPair.Value.Add(new ValidationError(columnKey, message));
        }

        /// <summary>
        /// Rebuilds _validationErrors from scratch for every row and then either marks the page
        /// valid or hands the error map to the view. Rows with no destination host get only the
        /// name, datastore and "destination empty" checks and take no part in the name conflict
        /// checks.
        /// </summary>
        public void ValidateData(BindingList<GridSavePointDestinationEdit> data)
        {
            _validationErrors.Clear();
            // Holds one entry per earlier row that had a destination host. Each later row is
            // compared against all of them.
            var availableRestoreAsDestination = new List<RestoreDestinationHelper>();

            foreach (GridSavePointDestinationEdit spe in data)
            {
                if (!IsVMNameValid(spe.RestoreAs))
                {
                    AddValidationError(spe.DTO.SavePoint.ID, "RestoreAs", ixleVanCommonStrings.ThenamespecifiedinRestore);
                }

                if (spe.PrimaryDatastoreIsNull())
                {
                    AddValidationError(spe.DTO.SavePoint.ID, "PrimaryDatastoreName", ixleVanCommonStrings.PrimarydatatoreIsEmpty);
                }

                if (spe.DestinationHost == null)
                {
                    AddValidationError(spe.DTO.SavePoint.ID, "Destination", ixleVanCommonStrings.DestinationIsEmpty);
                }
                else
                {
                    if (spe.DestinationHost.ConnectionState != HostConnectionStateTypes.Connected)
                    {
                        AddValidationError(spe.DTO.SavePoint.ID, "Destination", ixleVanCommonStrings.DISCONNECTED_HOST_SELECTED);
                    }

                    if (string.IsNullOrEmpty(spe.DestinationHost.Version))
                    {
                        AddValidationError(spe.DTO.SavePoint.ID, "Destination", ixleVanCommonStrings.InternalError + " " +
                                                                ixleVanCommonStrings.DestinationHostVersionIsCorrupt);

                        // The host object is logged so the missing version can be inspected.
                        Logger.Get().WriteObject("spe.DestinationHost.Version is incorrect", spe.DestinationHost, false);
                    }

                    if (spe.DTO != null && spe.DTO.SavePoint.VirtualMachineConfig.Version != null &&
                        !string.IsNullOrEmpty(spe.DestinationHost.Version))
                    {
                        // Takes the last two characters of the virtual machine config version as
                        // an integer. For example, a version ending in "08" gives 8. int.Parse and
                        // the Version constructor throw if the text is not in the expected format.
                        int spev = int.Parse(spe.DTO.SavePoint.VirtualMachineConfig.Version.Substring(
                            spe.DTO.SavePoint.VirtualMachineConfig.Version.Length - 2, 2));

                        var ver = new Version(spe.DestinationHost.Version);

                        // Traced: spev 8 with host 4.1.0 fails the second clause, since 8 > 7 and
                        // 4.1.0 <= 4.1.0. spev 7 with host 4.0.0 passes, because the first clause
                        // needs a host below 4.0.0 and the second needs spev above 7.
                        if ((spev >= 7 && ver < new Version(4, 0, 0)) ||
                            (spev > 7 && ver <= new Version(4, 1, 0)))
                        {
                            AddValidationError(spe.DTO.SavePoint.ID, "Destination", string.Format(ixleVanCommonStrings.Thesavepoint0versionis,
                                                                    spe.Name, ver));
                        }
                    }

                    // An error is raised only when neither the host name nor its connection name
                    // has stored credentials. This mirrors the lookup order in UpdateModel.
                    if (IsHostCredentialed(spe.DestinationHost.Name) == null &&
                        IsHostCredentialed(spe.DestinationHost.ConnectionName) == null)
                    {
                        AddValidationError(spe.DTO.SavePoint.ID, "Destination",
                                           string.Format(ixleVanCommonStrings.Theselecteddestinationhost0, spe.DestinationHost.Name));
                    }

                    #region Potential conflict
                    // The first row with a host has nothing to conflict with. It is recorded and
                    // the loop moves on, which also skips the Add at the end of the loop.
                    if (availableRestoreAsDestination.Count == 0)
                    {
                        availableRestoreAsDestination.Add(new RestoreDestinationHelper(spe));
                        continue;
                    }

                    foreach (RestoreDestinationHelper rdh in availableRestoreAsDestination)
                    {
                        // The effective restore name is the Restore As text. When that text is the
                        // placeholder or blank, a name is taken from the save point instead.
                        string restoreAs = spe.RestoreAs == Common.Constants.Constants.RESTORE_AS
                                           || spe.RestoreAs.Trim() == string.Empty
                                               ? spe.DTO.SavePoint == null
                                                     ? spe.DTO.SavePoint.MachineName
                                                     : spe.DTO.SavePoint.VirtualMachineConfig.Name
                                               : spe.RestoreAs;

                        if (restoreAs == rdh.RestoreAs)
                        {
                            Guid speID = spe.DTO.SavePoint.ID;

                            // Same effective name and same host name: the conflict is reported on
                            // the later row only, not on the earlier row it collides with.
                            if (spe.DestinationHost.Name == rdh.Destination)
                            {
                                string message = string.Format(ixleVanCommonStrings.Twoormoreofyour, restoreAs,
                                                               spe.DestinationHost.Name);

                                // Skips the message if this row already has it under Destination.
                                // For example, with three rows named "web01" on one host, the
                                // third row matches both earlier entries but gets the message
                                // once, not twice joined by a newline.
                                if (!_validationErrors.ToList<KeyValuePair<Guid, List<ValidationError>>>().
                                        Exists(
                                            delegate(
                                                KeyValuePair
                                                    <Guid, List<ValidationError>>
                                                entry)
                                            {
                                                return
                                                    entry.Key == speID &&
                                                    entry.Value.Exists(
                                                        (val => (val.ErrorMessage.Contains(message) &&
                                                          val.ColumnKey == "Destination")));
                                            }))
                                {
                                    AddValidationError(spe.DTO.SavePoint.ID, "Destination", message);
                                }
                            }

                            // The same check at connection level: two rows with one restore name
                            // that go through the same connection name clash even if their hosts
                            // differ.
                            if (spe.DestinationHost.ConnectionName == rdh.Connection)
                            {
                                string message = string.Format(ixleVanCommonStrings.TwoormoreofyourVC, restoreAs,
                                                               spe.DestinationHost.ConnectionName);

                                if (!_validationErrors.ToList<KeyValuePair<Guid, List<ValidationError>>>().
                                        Exists(
                                            delegate(
                                                KeyValuePair
                                                    <Guid, List<ValidationError>>
                                                entry)
                                            {
                                                return
                                                    entry.Key == speID &&
                                                    entry.Value.Exists(
                                                        (val =>
                                                         (val.ErrorMessage.Contains(message) &&
                                                          val.ColumnKey == "Destination")));
                                            }))
                                {
                                    AddValidationError(spe.DTO.SavePoint.ID, "Destination",
                                                         message);
                                }
                            }
                        }
                    }
                    #endregion

                    // Recorded after its own comparisons, so a row is never compared with itself.
                    availableRestoreAsDestination.Add(new RestoreDestinationHelper(spe));
                }
            }

            if (_validationErrors.Count == 0)
            {
                _view.ValidSettings();
            }
            else
            {
                _view.ShowValidationErrors(_validationErrors);
            }
        }

        /// <summary>
        /// Each row is filled in a set order. ConfigureHostGridData may replace the saved target
        /// host's datastore list with the configured host's list, and ConfigureDiskGridData then
        /// looks disks up against that list.
        /// </summary>
        private void PrepareGridData()
        {
            _root = new BindingList<GridSavePointDestinationEdit>();

            if (_jobDTO is RestoreJobTemplateDTO)
            {
                foreach (RestoreSavePointDTO dto in (_jobDTO as RestoreJobTemplateDTO).SavePointSet.SavePoints)
                {
                    var spTEd = new GridSavePointDestinationEdit(dto);

                    ConfigureRestoreAsGridData(spTEd, dto);
                    ConfigureHostGridData(spTEd, dto);
                    ConfigureDiskGridData(spTEd, dto);
                    _root.Add(spTEd);
                }
            }
        }

        /// <summary>
        /// Shows a saved machine name only when it differs from the name taken from the save point.
        /// Otherwise the row shows the RESTORE_AS placeholder, which UpdateModel and ValidateData
        /// read as "keep the original name". Other DTO types leave RestoreAs untouched.
        /// </summary>
        private void ConfigureRestoreAsGridData(GridSavePointDestinationEdit spde, RestoreSavePointBaseDTO dto)
        {
            if (dto is RestoreSavePointDTO)
            {
                if (!string.IsNullOrEmpty((dto as RestoreSavePointDTO).MachineName))
                {
                    if ((dto as RestoreSavePointDTO).MachineName !=
                        (((dto as RestoreSavePointDTO).SavePoint != null)
                             ? (dto as RestoreSavePointDTO).SavePoint.VirtualMachineConfig.Name
                             : (dto as RestoreSavePointDTO).SavePoint.MachineName))
                    {
                        spde.RestoreAs = (dto as RestoreSavePointDTO).MachineName;
                        return;
                    }
                }

                spde.RestoreAs = Common.Constants.Constants.RESTORE_AS;
            }
        }

        /// <summary>
        /// Builds one grid disk per disk in the save point's VM config and decides whether it can
        /// be restored (Enabled) and to which datastore.
        /// </summary>
        private void ConfigureDiskGridData(GridSavePointDestinationEdit spde, RestoreSavePointDTO dto)
        {
            IHostSystem host = dto.RestoreTargetHost;

            // The two flags tell apart a job whose saved disk list has entries and one whose saved
            // list exists but is empty. A null list leaves both false, which is the only case that
            // allows default datastore matching below.
            bool isModelContainingDiskList = false;
            bool wasModelWithoutDisk = false;

            if (dto.RestoreDisks != null)
            {
                if (dto.RestoreDisks.Count > 0)
                {
                    isModelContainingDiskList = true;
                }
                else
                {
                    wasModelWithoutDisk = true;
                }
            }

            if (host == null)
            {
                // Without a saved target host, the configured host matching the save point's
                // inventory source is used, and may stay null.
                host = IsConfiguredHost(dto.SavePoint.InventorySourceName);
            }

            if (dto.SavePoint != null)
            {
                VirtualSavePointDTO dt = dto.SavePoint;

                foreach (VirtualMachineDisk entry in dt.VirtualMachineConfig.GetDisks())
                {
                    var rDisk = new RestoreDisk(entry);
                    var disk = new GridVMDisk(rDisk);
                    string diskFullPath = entry.StubFileName;

                    // Thin detection is only attempted for VMwareConfig40 configs, using their
                    // device list. Every other config is marked not thin.
                    disk.IsThinDisk = ((dt.VirtualMachineConfig is Zalvitec.ixleVan.VirtualizationService.Vmware.
                                        VMwareConfig40)
                                           ? Utilities.IsThinDisk(
                                               ((dt.VirtualMachineConfig as
                                                 Zalvitec.ixleVan.VirtualizationService.Vmware.VMwareConfig40).
                                                VMConfig.hardware.device), diskFullPath)
                                           : false);

                    // Legacy save points are matched by file name against the manifest's file
                    // maps. A disk is enabled only if the maps hold both its flat file and its
                    // stub file.
                    if (dto.SavePoint.SavePointTypeID.Equals(SavePointTypes.LegacyRecovery))
                    {
                        bool found = false;
                        bool foundMatchingStub = false;

                        foreach (FileMapEntry anEntry in spde.DTO.SavePoint.ManifestFileDTO.FileMaps)
                        {
                            LegacyFileMapEntry fileMap = (LegacyFileMapEntry) anEntry;
                            // A map with a SCSI ID is skipped unless its ID, cut to the disk's ID
                            // length, equals the disk's ID. For example, disk "ab" passes map
                            // "abc" but not "ac". A map with an empty SCSI ID is never skipped.
                            if (fileMap.ScsiId.Length > 0 &&
                                (entry.SCSIID != fileMap.ScsiId.Substring(0, Math.Min(entry.SCSIID.Length, fileMap.ScsiId.Length))))
                            {
                                continue;
                            }

                            string name = fileMap.Name;

                            if (name.EndsWith(".vzsnp"))
                            {
                                // Strips the 6-character ".vzsnp" suffix so a snapshot map entry
                                // compares under its base file name.
                                name = name.Remove(name.Length - 6);
                            }

                            if (name == entry.FlatFileName)
                            {
                                // file mach flat name
                                found = true;
                            }
                            else if (entry.FlatFileName.EndsWith("/" + name))
                            {
                                found = true;
                            }
                            else if (name == entry.StubFileName)
                            {
                                // file match stub name
                                foundMatchingStub = true;
                            }
                            else if (entry.StubFileName.EndsWith("/" + name))
                            {
                                foundMatchingStub = true;
                            }
                            else
                            {
                                // Last resort: remove a leading "scsiN-N-N-" prefix, for example
                                // "scsi0-0-1-disk.vmdk" becomes "disk.vmdk". If there is no
                                // prefix, map a "-delta.vmdk" ending to "-flat.vmdk". The result
                                // is only compared when one of the rewrites changed the name.
                                string name2 = System.Text.RegularExpressions.Regex.Replace(name, "^scsi\\d-\\d-\\d-", "");
                                if(name2 == name)
                                    name2 = System.Text.RegularExpressions.Regex.Replace(name, "-delta.vmdk$", "-flat.vmdk");

                                if (name2 != name)
                                {
                                    if (name2 == entry.FlatFileName)
                                    {
                                        // file mach flat name
                                        found = true;
                                    }
                                    else if (name2 == entry.StubFileName)
                                    {
                                        // file match stub name
                                        foundMatchingStub = true;
                                    }
                                }
                            }
                        }

                        disk.Enabled = found && foundMatchingStub;
                    }
                    else
                    {
                        // For non-legacy save points, the disk is enabled when IsDiskInManifest
                        // finds its stub file in the manifest.
                        disk.Enabled = IsDiskInManifest(spde.DTO.SavePoint.ManifestFileDTO,
                            entry, host);
                    }

                    // The datastore saved in the job for this disk, if any. It is used only for
                    // enabled disks and only when it is not a blank DatastoreDTO.
                    DatastoreDTO nameHostDs = DiskExistsInModel(dto, entry);

                    if (disk.Enabled && nameHostDs != null && (nameHostDs.ToString() != new DatastoreDTO().ToString()))
                    {
                        disk.HostDatastore = nameHostDs;
                        disk.RestoreToDatastoreName = nameHostDs.Description;
                    }
                    else if (host != null && !isModelContainingDiskList && !wasModelWithoutDisk)
                    {
                        foreach (DatastoreDTO ds in host.Datastores)
                        {
                            // Matches the host datastore by reference ID or UUID against the
                            // disk's recorded datastore IDs, taking the first hit in host order.
                            // Disabled disks never match.
                            if (disk.Enabled && (ds.VirtualizationObjectRefID == entry.DatastoreVirtualizationObjectRefID ||
                                ds.VirtualizationObjectRefID == entry.DatastoreID ||
                                ds.UUID == entry.DatastoreID))
                            {
                                disk.HostDatastore = ds;
                                disk.RestoreToDatastoreName = ds.Description;
                                break;
                            }
                        }

                        if (disk.HostDatastore == null)
                        {
                            disk.RestoreToDatastoreName = Common.Constants.Constants.SKIP_THIS_DISK;
                        }
                    }
                    else
                    {
                        disk.RestoreToDatastoreName = Common.Constants.Constants.SKIP_THIS_DISK;
                    }

                    spde.Disks.Add(disk);
                }
            }
        }

        /// <summary>
        /// Compares each manifest source file name with the disk's stub file name, ignoring case.
        /// Before comparing, a trailing quote and any "-flat", "-delta" or "-rdm" are removed. For
        /// example, "vm-flat.vmdk" becomes "vm.vmdk". A name match also needs equal SCSI IDs, or an
        /// IDE disk whose map entry is SCSI.
        /// </summary>
        private bool IsDiskInManifest(ManifestFileDTO manifest, VirtualMachineDisk entry, IHostSystem host)
        {
            var dp = new DatastorePath(entry.StubFileName);
            var stubFileName = dp.Filename;

            foreach (FileMapEntry fme in manifest.FileMaps)
            {
                string fileName = UnixPath.GetFileName(fme.SourceFile).TrimEnd('\'').Replace("-flat", "").Replace("-delta","").Replace("-rdm","");
                if (fileName.Equals(stubFileName, StringComparison.OrdinalIgnoreCase))
                {
                    if (entry.SCSIID.Equals(fme.ScsiID, StringComparison.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                    if(entry.SCSIID.Contains("IDE") && fme.ScsiID.Contains("SCSI"))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the datastore the job saved for this disk, or null. It searches only when the
        /// job has saved disks and a target host, and the first matching saved disk decides.
        /// </summary>
        private DatastoreDTO DiskExistsInModel(RestoreSavePointDTO dto, VirtualMachineDisk entry)
        {
            if (dto.RestoreDisks != null && dto.RestoreDisks.Count > 0 && dto.RestoreTargetHost != null)
            {
                foreach (RestoreDisk rdisk in dto.RestoreDisks)
                {
                    if (rdisk.VMDKName == null)
                    {
                        // Disks saved without a VMDK name are matched on the text "SCSIID
                        // FriendlyName". The result is the host's own datastore with the same
                        // reference ID and name, which is null if the host no longer lists it.
                        if (rdisk.DiskEntry == entry.SCSIID + " " + entry.FriendlyName
                            && rdisk.DiskDatastore != null)
                        {
                            List<DatastoreDTO> datastores = dto.RestoreTargetHost.Datastores;
                            return
                                datastores.Find(
                                    each =>
                                    each.VirtualizationObjectRefID == rdisk.DiskDatastore.VirtualizationObjectRefID &&
                                    each.Name == rdisk.DiskDatastore.Name);
                        }
                    }
                    else if (rdisk.VMDKName.Equals(entry.StubFileName))
                    {
                        // Disks saved with a VMDK name are matched on the exact stub file name,
                        // and the saved datastore is returned as stored.
                        return rdisk.DiskDatastore;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Fills the row's host and primary datastore. Saved job choices come first, then the
        /// configured hosts, then the save point's origin.
        /// </summary>
        private void ConfigureHostGridData(GridSavePointDestinationEdit spde, RestoreSavePointDTO dto)
        {
            string ds = string.Empty;
            bool isModelForWorkstation = false;
            bool isDataAvailableInDataModel = false;
            IHostSystem configuredHost = null;

            if (dto.RestoreTargetHost != null)
            {
                // Resolves the saved host against the configured hosts. When found, that host's
                // datastore list is copied onto the saved host object, so later lookups through
                // dto.RestoreTargetHost use the configured host's datastores.
                configuredHost = IsConfiguredHost(dto.RestoreTargetHost.Name);

                if (configuredHost == null)
                {
                    configuredHost = dto.RestoreTargetHost;
                }
                else
                {
                    dto.RestoreTargetHost.Datastores = configuredHost.Datastores;
                }

                spde.DestinationHost = configuredHost;
                spde.Destination = configuredHost.Name;

                // Set true when the template subtype is not WorkstationRestore.
                // isDataAvailableInDataModel below uses the same test, and the two decide how much
                // of the later defaulting runs.
                isModelForWorkstation = !_jobDTO.TemplateSubType.Equals(RestoreTemplateSubTypes.WorkstationRestore);
                spde.Destination = configuredHost != null ? configuredHost.Name : dto.RestoreTargetHost.Name;
            }

            if (dto.PrimaryDatastore != null && dto.RestoreTargetHost != null)
            {
                if (string.IsNullOrEmpty(dto.PrimaryDatastore.URL)) // as the job keeps it: no URL (its UUID is then its name), found on the host
                {
                    DatastoreDTO rds = configuredHost.Datastores.Find(
                                      each =>
                                      each.VirtualizationObjectRefID == dto.PrimaryDatastore.VirtualizationObjectRefID &&
                                      each.Name == dto.PrimaryDatastore.Name);

                    if (rds == null)
                    {
                        spde.PrimaryDatastoreName = Common.Constants.Constants.SELECT_A_DATASTORE;
                    }
                    else
                    {
                        spde.PrimaryDatastore = rds;
                        spde.PrimaryDatastoreName = rds.Description;
                    }
                }
                else
                {
                    // A datastore saved with a URL is taken as stored, without checking it against
                    // the host.
                    spde.PrimaryDatastore = dto.PrimaryDatastore;
                    spde.PrimaryDatastoreName = dto.PrimaryDatastore.Description;
                }

                isDataAvailableInDataModel = !_jobDTO.TemplateSubType.Equals(RestoreTemplateSubTypes.WorkstationRestore);
            }

            // Non-workstation jobs that saved both a target host and a primary datastore are
            // complete, so nothing more is derived.
            if (isModelForWorkstation && isDataAvailableInDataModel)
            {
                return;
            }

            // Reached for WorkstationRestore jobs, or when no target host was saved. The host is
            // re-resolved by name, then by connection name, then from the save point's inventory
            // source. If none of these match and exactly one host is configured, that host is
            // used; otherwise the row asks the user to pick.
            if (!isModelForWorkstation)
            {
                if(configuredHost != null)
                {
                    IHostSystem cfgHost = IsConfiguredHost(configuredHost.Name);
                    if (cfgHost == null)
                    {
                        cfgHost = IsConfiguredHost(configuredHost.ConnectionName);
                    }
                    configuredHost = cfgHost;
                }

                if (configuredHost == null)
                {
                    configuredHost = IsConfiguredHost(dto.SavePoint.InventorySourceName);
                }

                if (configuredHost != null)
                {
                    spde.DestinationHost = configuredHost;
                    spde.Destination = configuredHost.Name;
                }
                else if (Hosts.Count == 1)
                {
                    spde.DestinationHost = Hosts[0];
                    spde.Destination = Hosts[0].Name;
                    configuredHost = IsConfiguredHost(Hosts[0].Name);
                }
                else
                {
                    spde.Destination = Common.Constants.Constants.SELECT_A_HOST;
                    spde.DestinationHost = null;
                }
            }

            // When no primary datastore came from the job, or for WorkstationRestore jobs, a
            // restore back onto the save point's origin host preselects the datastore named in the
            // VM path.
            if (!isDataAvailableInDataModel)
            {
                if (configuredHost != null)
                {
                    if (IsHostOriginAndDestination(configuredHost, dto.SavePoint.InventorySourceName) &&
                        spde.DTO.SavePoint != null)
                    {
                        if (DatastorePath.IsDatastorePath(spde.DTO.SavePoint.VMPath) ||
                            _jobDTO.TemplateSubType.Equals(RestoreTemplateSubTypes.WorkstationRestore))
                        {
                            var dPath = new DatastorePath(spde.DTO.SavePoint.VMPath);
                            // The datastore name is URL-unescaped before comparing, so
                            // "my%20store" matches a datastore named "my store".
                            ds = Uri.UnescapeDataString(dPath.Datastore);

                            if (configuredHost.Datastores != null)
                            {
                                foreach (DatastoreDTO store in configuredHost.Datastores)
                                {
                                    if (store.Name == ds)
                                    {
                                        spde.PrimaryDatastore = store;
                                        spde.PrimaryDatastoreName = store.Description;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }

                // If no datastore was chosen, the row shows the SELECT_A_DATASTORE placeholder,
                // which ValidateData reports as empty.
                if (spde.PrimaryDatastoreIsNull())
                {
                    spde.PrimaryDatastoreName = Common.Constants.Constants.SELECT_A_DATASTORE;
                }
            }
        }

        /// <summary>
        /// True when originHost names this host by case-insensitive name, by one of its service
        /// console IPs, or by an IP its name resolves to. An empty origin is never a match.
        /// </summary>
        private bool IsHostOriginAndDestination(IHostSystem host, string originHost)
        {
            if (String.IsNullOrEmpty(originHost))
            {
                return false;
            }

            if (host.Name.Equals(originHost, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            foreach (IPAddress ip in host.ServiceConsoleNicIPs)
            {
                if (originHost.Equals(ip.ToString()))
                {
                    return true;
                }
            }

            IPAddress[] ips = ResolveIPsForHost(host.Name);

            foreach (IPAddress ip in ips)
            {
                if (ip.ToString().Equals(originHost, StringComparison.OrdinalIgnoreCase))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Any resolution failure yields an empty array, so an unresolvable name counts as "no
        /// match" instead of throwing.
        /// </summary>
        private IPAddress[] ResolveIPsForHost(string hostName)
        {
            try
            {
                return HostResolver.RetrieveIpAddresses(hostName);
            }
            catch (Exception)
            {
                return new IPAddress[] {};
            }
        }

        /// <summary>
        /// Finds the configured host for a name or IP text. The first pass checks every host's name
        /// and console IPs before any DNS lookup runs. The second pass resolves each host's name
        /// and compares the IPs, so name resolution only happens when the cheap matches all fail.
        /// </summary>
        private IHostSystem IsConfiguredHost(string hostName)
        {
            if(string.IsNullOrEmpty(hostName))
            {
                return null;
            }

            foreach (IHostSystem host in Hosts)
            {
                if (host.Name.Equals(hostName, StringComparison.OrdinalIgnoreCase))
                {
                    return host;
                }

                foreach (IPAddress ip in host.ServiceConsoleNicIPs)
                {
                    if (hostName.Equals(ip.ToString()))
                    {
                        return host;
                    }
                }
            }

            foreach (IHostSystem host in Hosts)
            {
                IPAddress[] ips = null;

                try
                {
                    ips = HostResolver.RetrieveIpAddresses(host.Name);
                }
                catch(Exception ex)
                {
                    // A host whose name fails to resolve is logged and skipped, and the search
                    // goes on with the next host.
                    Logger.Get().WriteWarning(ex);
                }

                if (ips != null)
                {
                    foreach (IPAddress ip in ips)
                    {
                        if (ip.ToString().Equals(hostName, StringComparison.OrdinalIgnoreCase))
                        {
                            return host;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Snapshot of a validated row's effective restore name, host name and connection name,
        /// used for the conflict checks in ValidateData. It reads DestinationHost without a null
        /// check and is only built for rows that have a host.
        /// </summary>
        private class RestoreDestinationHelper
        {
            public readonly string RestoreAs;
            public readonly string Destination;
            public readonly string Connection;

            public RestoreDestinationHelper(GridSavePointDestinationEdit spe)
            {
                RestoreAs = spe.RestoreAs == Common.Constants.Constants.RESTORE_AS
                    || spe.RestoreAs.Trim() == string.Empty ? (spe.DTO.SavePoint != null)
                                                                  ? spe.DTO.SavePoint.VirtualMachineConfig.Name
                                                                  : spe.DTO.SavePoint.MachineName : spe.RestoreAs;
                Destination = spe.DestinationHost.Name;
                Connection = spe.DestinationHost.ConnectionName;
            }
        }
    }
}
