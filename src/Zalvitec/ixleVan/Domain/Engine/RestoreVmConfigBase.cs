/*
 * Restores a virtual machine's configuration from a save point onto a target host, either by
 * creating a new VM or by overwriting an existing one, and then replays the saved snapshot chain
 * and BIOS settings. RestoreVmConfig chooses the path: creation goes through CreateNewVm, and
 * overwrite goes through subclass hooks that lead into the reconfigure and relocate completion
 * handlers. Every host operation runs through RunTask, which links a progress monitor to a
 * sub-task and then calls a completion handler with the monitor's result. The handlers refresh
 * _restoredVmBE through SetRestoredVm and then call AddSnapshots, which restores one snapshot per
 * round and chains itself until every layout is done and _isConfigComplete is set. Subclasses
 * supply the disk ID lookup, thin-disk, template and snapshot-removal details.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Domain.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.VirtualMachines;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.VirtualizationService;
using Zalvitec.ixleVan.Domain.Repositories;
using Zalvitec.Vmware.Exceptions;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.TaskFramework;
using Zalvitec.Core.Domain.Vmware;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Logging;
using System.Text.RegularExpressions;
using Zalvitec.Vmware.Vim20;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.ixleVan.Exceptions;
using Zalvitec.ixleVan.Facade.Interfaces;
using ManagedObjectReference = Zalvitec.Vmware.Vim20.ManagedObjectReference;
using VirtualMachineAdapter = Zalvitec.ixleVan.Facade.VirtualMachine.VirtualMachineAdapter;
using VirtualMachineDisk = Zalvitec.ixleVan.Facade.VirtualMachine.VirtualMachineDisk;

namespace Zalvitec.ixleVan.Domain.Engine
{
    abstract internal partial class RestoreVmConfigBase  
    {
        /// <summary>
        /// Disk list exposed through Disks; this class only creates it empty, and it is filled
        /// elsewhere.
        /// </summary>
        protected List<DiskDTO> _disks;
        protected NativeRestoreEngineBase _nativeRestoreEngineBase;
        /// <summary>
        /// Refreshed by SetRestoredVm after each create, reconfigure, relocate or snapshot step, so
        /// readers always see the latest state fetched from the host.
        /// </summary>
        protected VirtualMachineNodeBE _restoredVmBE;
        /// <summary>
        /// Set to true only at the end of a chain: when there are no snapshots, or when
        /// AddSnapshots has used up every snapshot layout.
        /// </summary>
        protected bool _isConfigComplete;
        protected readonly IHostSystemNodeBE _targetHostBE;
        /// <summary>
        /// Index of the next snapshot layout for AddSnapshots to restore, which is also the depth
        /// in the first-child chain below the root snapshot.
        /// </summary>
        protected Int32 _snapshotIndex;
        protected readonly RestoreSavePointDTO _targetVmSavePoint;
        protected IVirtualMachineConfig _virtualMachineConfig;
        protected Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec _newSpecs;
        protected VirtualMachine _createdVirtualMachine;

        /// <summary>
        /// Per-name override read by DontWriteZeroBlocks; a name that is absent counts as true.
        /// </summary>
        protected Dictionary<string, bool> _dontWriteZeroBlocks = new Dictionary<string, bool>();
        
        /// <summary>
        /// Caches the save point and target host from the engine; the cast throws
        /// InvalidCastException if RestoreSavePoint is some other type.
        /// </summary>
        protected RestoreVmConfigBase(NativeRestoreEngineBase nativeRestoreEngineBase)
        {
            _nativeRestoreEngineBase = nativeRestoreEngineBase;
            _targetVmSavePoint = (RestoreSavePointDTO)nativeRestoreEngineBase.RestoreSavePoint;
            _targetHostBE = nativeRestoreEngineBase.TargetHostBE;
            _disks = new List<DiskDTO>();
        }

        protected IVirtualMachineNodeBE ExistingVmBE
        {
            get { return _nativeRestoreEngineBase.ExistingVmBE; }
        }

        protected Boolean ShouldOverwrite
        {
            get { return _nativeRestoreEngineBase.ShouldOverwrite; }
        }

        public abstract Boolean IsTemplate { get; }

        public Boolean IsComplete { get { return _isConfigComplete; } }

        public VirtualMachineNodeBE RestoredVmBE { get { return _restoredVmBE; } }
        public List<DiskDTO> Disks { get { return _disks; } }
        public abstract String GetVirtualDiskScsiID(int vdiskKey, int vdiskControllerKey, int vdiskUnitNumber);
        public abstract String GetVirtualDiskScsiIdFromIde(int vdiskKey, int vdiskControllerKey);
        public abstract Boolean IsThinDisk(String stubFileName);

        /// <summary>
        /// Returns false for a null or empty name. Returns true when the map is empty or has no
        /// entry for the name. Otherwise it returns the stored value. For example, with the map
        /// {"disk1": false}, "disk1" gives false and "disk2" gives true. An exception while reading
        /// is logged, and the result then stays false.
        /// </summary>
        public virtual Boolean DontWriteZeroBlocks(String name)
        {
            Boolean dontWriteZeroBlocks = false;

            if (!string.IsNullOrEmpty(name))
            {
                if (_dontWriteZeroBlocks.Count() < 1)
                    dontWriteZeroBlocks = true;
                else if (!_dontWriteZeroBlocks.ContainsKey(name))
                    dontWriteZeroBlocks = true;
                else
                {
                    try
                    {
                        dontWriteZeroBlocks = _dontWriteZeroBlocks[name];
                    }
                    catch (Exception ex)
                    {
                        Logger.Get().WriteError("RVCB zero blocks exception: {0}", ex.Message);
                        Logger.Get().WriteError(ex);
                    }
                }
            }

            return dontWriteZeroBlocks;
        }

        /// <summary>
        /// Entry point. With no existing VM, a new one is created. With an existing VM and
        /// overwrite allowed, the overwrite path is tried; with overwrite not allowed,
        /// NonOverwriteRestoreException is thrown. The BIOS step runs last on every path that does
        /// not throw.
        /// </summary>
        public void RestoreVmConfig(IProgressable task)
        {
            if (ExistingVmBE != null)
            {
                Logger.Get().WriteMessage(ixleVanCommonStrings.DetectedExistingVM, ExistingVmBE.Name);

                if (ShouldOverwrite)
                {
                    Logger.Get().WriteMessage(ixleVanCommonStrings.PreparingOverwriteVM, ExistingVmBE.Name);
                    try
                    {
                        // On hosts that are not ESX, CheckFileExistence returns a non-empty
                        // message when files conflict. Throwing that message sends control to the
                        // catch below, so the VM is replaced instead of overwritten.
                        if (ExistingVmBE.ParentHostSystemNodeBE.GetHostType() != Zalvitec.Common.Types.HostTypes.ESX)
                        {
                            String filesExistAtPath = _nativeRestoreEngineBase.CheckFileExistence();
                            if (filesExistAtPath != String.Empty)
                                throw new Exception(filesExistAtPath);
                        }
                        // Snapshots must be removed before overwriting; OnRemoveAllSnaps_Complete,
                        // from the subclass, continues the flow after removal.
                        if (HasSnapshots)
                        {
                            RunTask(task, new RemoveSnapshotsTask(task), ExistingVmBE.RemoveAllSnapshotsWithEvents(task), OnRemoveAllSnaps_Complete);
                        }
                        else
                        {
                            RestoreVmNoSnapshotsOverwrite(task);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Any failure in the overwrite path ends here: the VM is refreshed,
                        // powered off if it is on, handed to the engine for destruction, and then
                        // rebuilt from scratch by CreateNewVm.
                        Logger.Get().WriteMessage(ixleVanCommonStrings.OverwriteFailedWithErrorVMIsRemoved, ExistingVmBE.Name, ex.Message);

                        ExistingVmBE.RetrieveFullProperties(task);

                        if (ExistingVmBE.PowerState == PowerStateTypes.On)
                        {
                            Logger.Get().WriteDebug("Attempting to power off  Restored_Vm: {0}", ExistingVmBE.Name);
                            RunTask(task, new PowerOffTask(task, _targetVmSavePoint.MachineName), this.ExistingVmBE.PowerOff(), null);
                        }
                        _nativeRestoreEngineBase.VmToDestroy = ExistingVmBE;
                        _nativeRestoreEngineBase.DestroyRestoredVm(task);
                        CreateNewVm(task);
                    }
                }
                else
                {
                    Logger.Get().WriteMessage(ixleVanCommonStrings.OverwriteFlagFalseUnableToPerform, ExistingVmBE.Name);
                    throw new NonOverwriteRestoreException();
                }
            }
            else
            {
                CreateNewVm(task);
            }

            RestoreBiosConfig(task);
        }

        /// <summary>
        /// Post-restore checks that only write messages to the user log: a MAC mismatch, and a
        /// restored UUID that differs from the one recorded in the save point.
        /// </summary>
        internal void VerifyConfiguration (Loggers.IUserLogger UserLogger)
        {
            CheckMacAddress(UserLogger);

            if (RestoredVmBE != null &&_targetVmSavePoint != null && _targetVmSavePoint.SavePoint != null 
                && RestoredVmBE.UUID != _targetVmSavePoint.SavePoint.VMUUID)
            {
                UserLogger.WriteMessage(ixleVanCommonStrings.RestoredUUIDDiffferent);
            }
        }
        /// <summary>
        /// Compares adapter MAC addresses between the restored VM's current configuration and the
        /// configuration being restored. If either list is empty, the check is skipped.
        /// </summary>
        private void CheckMacAddress (Loggers.IUserLogger UserLogger)
        {
            List<VirtualMachineAdapter> backupVmMacs = _restoredVmBE.VMConfiguration.GetAdapters();
            List<VirtualMachineAdapter> restoredVmMacs = _virtualMachineConfig.GetAdapters();

            if (restoredVmMacs.Count == 0 || backupVmMacs.Count ==0)
            {
                //this for when restoring template on ESX server 3.5/3.0.2/3.0.x
                return;
            }

            Boolean hasChanged = true;
            // The loop stops at the first adapter of the first list whose MAC is absent from the
            // second list. For example, with MACs {A, B} and {A, C}, the flag becomes false at B
            // and the message is logged.
            foreach (VirtualMachineAdapter vm in backupVmMacs)
            {
                hasChanged = restoredVmMacs.Exists(x => x.macAddress == vm.macAddress);

                if (!hasChanged)
                    break;
            }

            if (!hasChanged)
            {
                UserLogger.WriteMessage(ixleVanCommonStrings.MACAddressdifferent);
            }
        }


        
        /// <summary>
        /// Runs only when at least one snapshot has been restored. It compares the current snapshot
        /// position against the last restored index (_snapshotIndex - 1) and, if they differ,
        /// reverts the restored VM to the snapshot found at depth currSnapshot in its own tree.
        /// </summary>
        public void RevertToSnapshot(IProgressable task)
        {
                //restore snapshot if needed VirtualMachine backup has snapshots
                if (_snapshotIndex > 0)
                {
                    Int32 currSnapshot = CurrentSnapshotIndex;

                    // revert to previous snapshot if needed
                    if (currSnapshot != _snapshotIndex - 1) 
                    {
                        // Snapshot information is reloaded first, because the walk below reads
                        // RootSnapshot from the restored VM.
                        _restoredVmBE.RetrieveSnapshotInfos(task);
                        ISnapshotBE snapshotBe = GetSnapshotBySnapshotIndex(_restoredVmBE.RootSnapshot, currSnapshot);
                        RunTask(task, new RevertToSnapshotTask(task, _restoredVmBE.Name, snapshotBe.Name), 
                                _restoredVmBE.RevertToSnapshot(snapshotBe), null);
                    }                    
                }        
        }


        /// <summary>
        /// Strips the "vmx-" prefix and parses the rest, so "vmx-07" gives 7. A version string that
        /// is not numeric after stripping makes Int32.Parse throw.
        /// </summary>
        public virtual int VersionNumber
        {
            get {
                int version = 0;
                    
                    version = Int32.Parse(_virtualMachineConfig.Version.Replace("vmx-", ""));

                    return version;
                }
        }

        /// <summary>
        /// True only when the configuration holds at least one snapshot layout; a null list counts
        /// as none.
        /// </summary>
        protected virtual Boolean HasSnapshots { get { return _virtualMachineConfig.SnapshotLayouts != null && _virtualMachineConfig.SnapshotLayouts.Count > 0; } }
        
        public virtual List<SnapshotLayoutDTO> SnapshotLayouts
        {   
    	    get { return _virtualMachineConfig.SnapshotLayouts; }
        }

        /// <summary>
        /// Returns the position of the layout whose key equals CurrentSnapshot. For example, with
        /// layout keys [k1, k2, k3] and current k2, it returns 1. If none match, it falls back to
        /// _snapshotIndex.
        /// </summary>
        protected virtual Int32 CurrentSnapshotIndex
        {
            get
            {
                Int32 currentSnapshotIndex = _snapshotIndex;

                for (Int32 c = 0; c < _virtualMachineConfig.SnapshotLayouts.Count; c++)
                {
                    if (_virtualMachineConfig.CurrentSnapshot == _virtualMachineConfig.SnapshotLayouts[c].keyVirtualizationId)
                    {
                        currentSnapshotIndex = c;
                        break;
                    }
                }
                return currentSnapshotIndex;
            }
        }

        /// <summary>
        /// Signature of the completion callbacks used by RunTask; result is the monitor's Result
        /// object.
        /// </summary>
        protected delegate void ProgressMonitorHandler(Object result, IProgressable task);

        /// <summary>
        /// One round of the snapshot loop: it takes the snapshot at depth _snapshotIndex, advances
        /// the index, and restores it, and OnSnapshot_Complete then calls back here. With 3
        /// layouts, the rounds restore indexes 0, 1 and 2, and the fourth call sets
        /// _isConfigComplete.
        /// </summary>
        protected virtual void AddSnapshots(IProgressable task)
        {
            if (_virtualMachineConfig != null && _snapshotIndex < _virtualMachineConfig.SnapshotLayouts.Count)
            {
                SnapshotDTO snapshotDto = GetSnapshotBySnapshotIndex(_virtualMachineConfig.RootSnapshot, _snapshotIndex);
                // The index is advanced before the task runs, because the completion callback
                // re-enters this method inside RunTask and must pick the next snapshot.
                _snapshotIndex++;
                RunTask(task, new RestoreSnapshotTask(task, snapshotDto.Name, _restoredVmBE.Name),
                        _restoredVmBE.RestoreSnapshot(snapshotDto.Name, snapshotDto.Description),
                        OnSnapshot_Complete);
            }
            else
            {
                _isConfigComplete = true;
            }                
        }

        protected virtual void RestoreBiosConfig(IProgressable task)
        {

            // The BIOS settings are copied only when the restored VM's version string equals the
            // saved one; otherwise this step does nothing.
            if (_restoredVmBE.Version == _virtualMachineConfig.Version)
            {
                _restoredVmBE.VMConfiguration.Bios = _virtualMachineConfig.Bios;

                _restoredVmBE.RestoreVMBiosConfig(task);
            }
        }

        /// <summary>
        /// Builds disk, network and datastore mappings from the save point, creates the VM on the
        /// target host, and then starts the snapshot chain or marks the configuration complete.
        /// </summary>
        protected virtual void CreateNewVm(IProgressable task)
        {
            HostSystem hostSystem = null;
            // A vCenter connection needs the host's object reference to load the host system; a
            // direct host connection loads the connected host itself.
            if (_targetHostBE.PreferredConnection is VcConnectionDTO)
            {
                VcConnection vcConnection = AutoMapper.Mapper.Map<VcConnectionDTO, VcConnection>
                    (_targetHostBE.PreferredConnection as VcConnectionDTO);
                hostSystem = HostSystem.Load(vcConnection, _targetHostBE.VirtualizationObjectRefID);
            }        
            else
            {
                HostConnection hostConnection = AutoMapper.Mapper.Map<HostConnectionDTO, HostConnection>
                    (_targetHostBE.PreferredConnection as HostConnectionDTO);
                hostSystem = HostSystem.Load(hostConnection);
            }

            List<Facade.Repositories.FileMapEntry> fileMaps = new List<Facade.Repositories.FileMapEntry>(_targetVmSavePoint.SavePoint.ManifestFileDTO.FileMaps);
            
            List<DiskMapping> diskMaps = new List<DiskMapping>();

            // Each restore disk must name a datastore that exists on the target host, or
            // DatastoreNotFoundException is thrown before anything is created.
            foreach (RestoreDisk tempDiskMap in _targetVmSavePoint.RestoreDisks)
            {                                                        
                DatastoreDTO be = _targetHostBE.Datastores.Find(ds => ds.Name == tempDiskMap.DiskDatastore.Name);
                if (be == null)
                {
                    throw new DatastoreNotFoundException(tempDiskMap.DiskDatastore.Name, _targetHostBE.Name);                    
                }

                DiskMapping diskMapping = new DiskMapping(tempDiskMap.Key, be.UUID);
                // The file map entry is chosen when its SCSI ID appears anywhere in the disk
                // entry, ignoring case; the first such entry wins, and without a match no original
                // size is set.
                Facade.Repositories.FileMapEntry fileMapEntry = fileMaps.Find(m => (tempDiskMap.DiskEntry.ToUpper().Contains(m.ScsiID.ToUpper())));
                if (fileMapEntry != null) { diskMapping.OriginalDiskSize = fileMapEntry.OriginalSizeInBytes; }                
                diskMaps.Add(diskMapping);
            }
            
            List<NetworkMapping> networkMappings = new List<NetworkMapping>();
            foreach (RestoreAdapter tempNetMap in _targetVmSavePoint.NetworkMapping)
            {
                // Adapters are matched by label, ignoring case. A network mapping whose label is
                // not in the configuration aborts creation with KeyNotFoundException.
                List<VirtualMachineAdapter> vmAdapters = _virtualMachineConfig.GetAdapters();
                VirtualMachineAdapter targetVMAdapter = vmAdapters.Find(a => a.Label.ToLower() == tempNetMap.VMAdapter.Label.ToLower());
                if (targetVMAdapter == null)
                {
                    throw new KeyNotFoundException(
                        String.Format("Unable to find adapter {0} in the virtual machine configuration.",
                        tempNetMap.VMAdapter.Label));
                }
                networkMappings.Add(new NetworkMapping(targetVMAdapter.key, tempNetMap.AdapterNetwork.Name));
            }
            DatastoreDTO dto = _targetHostBE.Datastores.Find(ds => ds.Name == _targetVmSavePoint.PrimaryDatastore.Name);
            if (dto == null)
            {
                throw new DatastoreNotFoundException(_targetVmSavePoint.PrimaryDatastore.Name, _targetHostBE.Name);
            }

            VirtualMachine newManagedObject = VirtualMachine.CreateNew(hostSystem,
                                                               networkMappings,
                                                               diskMaps,
                                                               dto.UUID,
                                                               _virtualMachineConfig,
                                                               _targetVmSavePoint.MachineName,
                                                               null,
                                                               new CreateVMTask(task, _targetVmSavePoint.MachineName, _targetVmSavePoint.RestoreTargetHost.Name),
                                                               _nativeRestoreEngineBase.RestoreJobTaskBE.AdapterFactory,
                                                               GetVMUuid());
            // The VM is loaded again by its managed object ID, so that the snapshot steps act on a
            // freshly fetched object.
            SetRestoredVm(newManagedObject.MoRefId);
            
            if (HasSnapshots)
            {
                _snapshotIndex = 0;
                AddSnapshots(task);
                
            }
            else
            {
                _isConfigComplete = true;
            }
        }

        /// <summary>
        /// Returns the save point's UUID only when no VM reachable through the target connection
        /// already has it; otherwise, or without a save point, it returns null for CreateNew.
        /// </summary>
        private String GetVMUuid()
        {
            VirtualSavePointDTO savePoint = _targetVmSavePoint.SavePoint;

            //No virtual save point returned, lets return null.
            if (savePoint == null)
            {
                return null;
            }

            VirtualMachineNodeDTO find = (VirtualizationAccess.VirtualMachineManager(_targetHostBE.PreferredConnection).GetVirtualMachineByUUID(savePoint.VMUUID));

            if (find != null)
            {
                return null;
            }

            return savePoint.VMUUID;
        }

        /// <summary>
        /// Looks for the file named by backingFileName on the save point's primary datastore. It
        /// returns true and sets newPath to the found location, or returns false; names shorter
        /// than 2 characters, or failed searches, give false.
        /// </summary>
        protected bool NewDatastoreContainDeviceBacking(FileQuery fileQuery, String backingFileName, out String newPath)
        {
            bool diskExist = false;
            newPath = String.Empty;

            if (backingFileName.Trim().Length < 2)
                return false;

            DatastoreDTO dto = _targetHostBE.Datastores.Where(x => x.VirtualizationObjectRefID == _targetVmSavePoint.PrimaryDatastore.VirtualizationObjectRefID).FirstOrDefault();

            if (dto != null)
            {  
                // The first pattern splits "[ds] folder/file.iso" into datastorePath "[ds] folder"
                // and filename "file.iso", breaking at the last slash. The fallback pattern
                // handles "[ds] file.iso" with no folder, and the trim below then removes the
                // leading space from the filename.
                Match datastore = Regex.Match(backingFileName, @"^(?<datastorePath>\[.*\].*)/(?<filename>.*$)");

                if(!datastore.Success)
                    datastore = Regex.Match(backingFileName, @"^(?<datastorePath>\[.*\])(?<filename>.*$)");

                if (datastore.Success)
                {
                    String fileName = datastore.Groups["filename"].Value.Trim();

                    if (fileName.Trim().Length < 2)
                        return false;

                    HostDatastoreBrowserSearchSpec hdbss = new HostDatastoreBrowserSearchSpec();
                    hdbss.details = new FileQueryFlags();
                    hdbss.details.fileType = true;

                    // The pattern drops the first character and adds a leading wildcard, so
                    // "file.iso" becomes "*ile.iso". The exact comparison on fileInfo.path below
                    // then narrows the results again.
                    hdbss.matchPattern = new string[] { "*" + fileName.Substring(1) };
                    hdbss.query = new FileQuery[1] { fileQuery };

                    // The search is rooted at the whole primary datastore, "[name]", so a match
                    // may come from any folder; if several folders hold the file, the last result
                    // read sets newPath.
                    using (IProgressMonitor monitor = Zalvitec.ixleVan.Domain.Inventory.DatastoreBE.SearchDatastore(_targetHostBE.PreferredConnection, dto.BrowserRefId, "[" + _targetVmSavePoint.PrimaryDatastore.Name + "]", hdbss))
                    {
                        try
                        {
                            monitor.Start();
                            HostDatastoreBrowserSearchResults[] results = monitor.Result as HostDatastoreBrowserSearchResults[];
                            if (results != null)
                            {
                                foreach (HostDatastoreBrowserSearchResults res in results)
                                {
                                    if (res.file != null)
                                        foreach (FileInfo fileInfo in res.file)
                                        {
                                            if (fileInfo.path == fileName)
                                            {
                                                diskExist = true;
                                                newPath = res.folderPath + fileInfo.path;
                                            }
                                        }
                                }
                            }
                        }
                        catch
                        {
                            diskExist = false;
                        }
                    }
                }
            }
            return diskExist;
        }

    	/// <summary>
    	/// Matches a target-host datastore by either UUID or object reference ID and returns the
    	/// name of the first match; if nothing matches, RestoreDiskDatastoreNotFoundException is
    	/// thrown.
    	/// </summary>
    	protected String GetHostDatastoreName(String identifier)
        {
            foreach (DatastoreDTO be in _targetVmSavePoint.RestoreTargetHost.Datastores)
            {
                if (be.UUID == identifier  || be.VirtualizationObjectRefID == identifier)
                    return be.Name;
            }

            throw new RestoreDiskDatastoreNotFoundException(_targetVmSavePoint.RestoreTargetHost.Name, identifier);
        }

        /// <summary>
        /// Fetches the VM by object reference at the target host's version and replaces
        /// _restoredVmBE with a new wrapper; every completion handler calls this before reading VM
        /// state.
        /// </summary>
        protected void SetRestoredVm(String vmMORef)
        {
            VirtualMachineNodeDTO vmDTO = VirtualizationAccess.VirtualMachineManager(_targetHostBE.PreferredConnection).GetVirtualMachineByRefID(vmMORef, _targetHostBE.Version);
            _restoredVmBE = new VirtualMachineNodeBE(vmDTO, _targetVmSavePoint.RestoreTargetHost, _targetHostBE.HostConnection, _targetHostBE.VcConnection, false);
        }

        /// <summary>
        /// Follows the first child index times; index 0 returns the node itself. For example, index
        /// 2 gives root.Children[0].Children[0]. The snapshot chain is therefore treated as linear.
        /// </summary>
        protected static ISnapshotBE GetSnapshotBySnapshotIndex(ISnapshotBE snapshot, Int32 index)
        {
                return index != 0 
                ? GetSnapshotBySnapshotIndex(snapshot.Children[0], index - 1)
                : snapshot;                
        }

        /// <summary>
        /// Same first-child walk for the saved snapshot tree used by AddSnapshots.
        /// </summary>
        protected static SnapshotDTO GetSnapshotBySnapshotIndex(SnapshotDTO snapshot, Int32 index)
        {
            return index != 0 
                ? GetSnapshotBySnapshotIndex(snapshot.Children[0], index - 1)
                : snapshot;                
        }

        /// <summary>
        /// Same walk for version 4.0 snapshot objects; each child is cast to that type on the way
        /// down.
        /// </summary>
        protected static Snapshot40DTO GetSnapshotBySnapshotIndex(Snapshot40DTO snapshot, Int32 index)
        {
            return index != 0
                ? GetSnapshotBySnapshotIndex(snapshot.Children[0] as Snapshot40DTO, index - 1)
                : snapshot;
        }

        /// <summary>
        /// Same walk for version 5.0 snapshot objects.
        /// </summary>
        protected static Snapshot50DTO GetSnapshotBySnapshotIndex(Snapshot50DTO snapshot, Int32 index)
        {
            return index != 0
                ? GetSnapshotBySnapshotIndex(snapshot.Children[0] as Snapshot50DTO, index - 1)
                : snapshot;
        }
    
        /// <summary>
        /// Refreshes the VM after each restored snapshot and starts the next round of AddSnapshots.
        /// </summary>
        protected void OnSnapshot_Complete(Object result, IProgressable task)
	    {
            SetRestoredVm(_restoredVmBE.VirtualizationObjectRefID);
            AddSnapshots(task);
	    }

        protected abstract void RestoreVmNoSnapshotsOverwrite(IProgressable task);
        protected abstract void OnRemoveAllSnaps_Complete(Object result, IProgressable task);

        /// <summary>
        /// Continues an overwrite after reconfiguration. If the VM sits on a datastore other than
        /// the primary one, it is relocated first; otherwise the snapshot chain starts at index 0.
        /// </summary>
        protected virtual void OnReconfigureVm_Complete(Object result, IProgressable task)
        {
            SetRestoredVm(ExistingVmBE.VirtualizationObjectRefID);

            if (_restoredVmBE.Path.Datastore != _targetVmSavePoint.PrimaryDatastore.Name)
            {
                VirtualMachineRelocateSpec spec = new VirtualMachineRelocateSpec();
                spec.datastore = new ManagedObjectReference();
                spec.datastore.type = "Datastore";
                spec.datastore.Value = _targetVmSavePoint.PrimaryDatastore.VirtualizationObjectRefID;

                // Each disk gets a locator pointing at the datastore it is already on, so only the
                // VM's own files move to the primary datastore.
                List<VirtualMachineRelocateSpecDiskLocator> listDisk = new List<VirtualMachineRelocateSpecDiskLocator>();

                
                foreach (VirtualMachineDisk disk in _restoredVmBE.Disks)
                {                    
                    VirtualMachineRelocateSpecDiskLocator locator = new VirtualMachineRelocateSpecDiskLocator();
                    ManagedObjectReference reference = new ManagedObjectReference();
                    reference.type = "Datastore";
                    reference.Value = disk.DatastoreVirtualizationObjectRefID;
                    locator.datastore = reference;
                    locator.diskId = disk.DeviceKey;
                    listDisk.Add(locator);
                }

                spec.disk = listDisk.ToArray();

                RunTask(task, new RelocateVMTask(task, ExistingVmBE.Name, _targetVmSavePoint.PrimaryDatastore.Name), ExistingVmBE.Relocate(spec), OnRelocateVm_Complete);
            }
            else
            {
                if (HasSnapshots)
                {
                    _snapshotIndex = 0;
                    AddSnapshots(task);
                }
                else
                {
                    _isConfigComplete = true;
                }                
            }       
        }
       
        /// <summary>
        /// Accepts either object-reference type as the creation result. A null result leaves
        /// _restoredVmBE and the completion flag unchanged.
        /// </summary>
        protected void OnCreateVm_Complete(Object result, IProgressable task)
        {
            if (result != null)
            {
                if (result is Zalvitec.Vmware.Vim20.ManagedObjectReference)
                {
                    SetRestoredVm(((Zalvitec.Vmware.Vim20.ManagedObjectReference)result).Value);
                }

                if (result is Zalvitec.Vmware.Vim40.ManagedObjectReference)
                {
                    SetRestoredVm(((Zalvitec.Vmware.Vim40.ManagedObjectReference)result).Value);
                }

                if (HasSnapshots)
                {
                    _snapshotIndex = 0;
                    AddSnapshots(task);
                }
                else
                {
                    _isConfigComplete = true;
                }
            }
        }

        /// <summary>
        /// Runs one host operation with progress reporting. Progress is copied to subTask, an error
        /// is recorded, and completion calls the handler with the monitor's result and then sets
        /// the status to 100. Because the handler runs before status 100, chained steps such as
        /// AddSnapshots nest inside this call. The monitor and subTask are disposed on exit.
        /// </summary>
        protected static void RunTask(IProgressable task, Task subTask, IProgressMonitor monitor, ProgressMonitorHandler OnCompleteHandler)
        {            
	        using (subTask)
	        {
                bool taskFailed = false;
                TaskErrorEventArgs errorArgs = null;
                using (monitor)
                {
                    monitor.OnProgressChanged += delegate(Object sender, ProgressEventArgs e)
                    {
                        subTask.SetStatus(e.Value);
                    };

                    monitor.OnError += delegate(Object sender, TaskErrorEventArgs e)
                    {
                        taskFailed = true;
                        errorArgs = e;
                    };

                    if (OnCompleteHandler != null)
                    {
                        monitor.OnCompleted += delegate(Object a, ProgressEventArgs c)
                        {
                            OnCompleteHandler.Invoke(monitor.Result, task);
                            subTask.SetStatus(100);
                        };
                    }
                    else
                    {
                        monitor.OnCompleted += delegate(object sender, ProgressEventArgs args)
                        {
                            subTask.SetStatus(100);
                        };

                    }
                    monitor.Start();
                }
                // A failure reported through OnError is raised only after the monitor is disposed,
                // as TaskFailedException carrying the error message.
                if (taskFailed)
                {
                    throw new TaskFailedException(errorArgs.Message);
                }
            }
        }

        /// <summary>
        /// This method would check virtual device in virtual machine spec. If device type is VirtualCdrom,
        /// also the backing type is iso, then it would check whether the back file exist in the host.
        /// Provided the iso is not present, it get changed to PassThngoru
        /// </summary>
        /// <param name="newSpecs"></param>
        protected void CheckDeviceBackingInfo(Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec newSpecs)
        {
            // The spec is changed in place. A found ISO keeps its backing but gets its file path
            // rewritten to the location found on the primary datastore.
            foreach (Zalvitec.Vmware.Vim40.VirtualDeviceConfigSpec deviceConfigSpec in newSpecs.deviceChange)
            {
                if (deviceConfigSpec.device is Zalvitec.Vmware.Vim40.VirtualCdrom)
                {
                    Zalvitec.Vmware.Vim40.VirtualCdrom virtualCdrom = ((Zalvitec.Vmware.Vim40.VirtualCdrom)(deviceConfigSpec.device));
                    Zalvitec.Vmware.Vim40.VirtualCdromIsoBackingInfo virtualCdromIsoBacking = virtualCdrom.backing as Zalvitec.Vmware.Vim40.VirtualCdromIsoBackingInfo;
                    if (virtualCdromIsoBacking != null)
                    {
                        string newPath;
                        Zalvitec.Vmware.Vim20.IsoImageFileQuery iso = new Zalvitec.Vmware.Vim20.IsoImageFileQuery();
                        bool diskExist = this.NewDatastoreContainDeviceBacking(iso, virtualCdromIsoBacking.fileName, out newPath);
                        if (diskExist)
                        {
                            virtualCdromIsoBacking.fileName = newPath;
                        }
                        else
                        {
                            // A missing ISO is replaced with a remote passthrough backing that has
                            // no device name. The drive is left disconnected at power-on and guest
                            // control is allowed.
                            Zalvitec.Vmware.Vim40.VirtualCdromRemotePassthroughBackingInfo newCdBacking = new Zalvitec.Vmware.Vim40.VirtualCdromRemotePassthroughBackingInfo()
                            {
                                deviceName = string.Empty,
                                exclusive = false
                            };

                            virtualCdrom.backing = newCdBacking;
                            virtualCdrom.connectable.startConnected = false;
                            virtualCdrom.connectable.allowGuestControl = true;
                            virtualCdrom.connectable.connected = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// After relocation completes, the VM is refreshed from its new location, and then the
        /// snapshot chain starts at index 0 or the configuration is marked complete.
        /// </summary>
        protected void OnRelocateVm_Complete(Object result, IProgressable task)
        {
            SetRestoredVm(ExistingVmBE.VirtualizationObjectRefID);
            if (HasSnapshots)
            {
                _snapshotIndex = 0;
                AddSnapshots(task);
            }
            else
            {
                _isConfigComplete = true;
            }
        }
    }
}
