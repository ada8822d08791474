/*
 * Catalogs the source virtual machine's disks. Each disk that the backup task includes and that is
 * not independent is opened read-only through a VDDK device against the snapshot, and its catalog
 * descriptors are passed to the repository service on a worker thread. CatalogDisks drives the
 * loop: CatalogVolume builds the device and the disk info, then starts the save thread, and the
 * loop waits up to _timeout for it, aborting and stopping on timeout. The thread fills
 * _catalogResult and records non-empty results in _catalogDictionary by disk id. The loop then
 * logs each partition's outcome and clears the shared per-disk fields in finally.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Locks.Interfaces;
using Zalvitec.BET.TargetDevice;
using Zalvitec.Loggers;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Logging;
using Zalvitec.Shell.Interfaces;
using System.Threading;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.ixleVan.Exceptions;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.BET.Interfaces;

namespace Zalvitec.ixleVan.Domain.Engine
{
    /// <summary>
    /// This object contains logic for cataloging disks.
    /// </summary>
    class VmCatalogEngine : CatalogEngineBase
    {
        #region Private Instance Variables

        /// <summary>
        /// The virtual machine whose disks are cataloged, captured once from the backup job task in
        /// the constructor.
        /// </summary>
        private readonly Facade.Interfaces.Inventory.IVirtualMachineNodeBE _sourceVm;

        #endregion Private Instance Variables

        /// <summary>
        /// Performs cataloging operations.
        /// </summary>
        protected override void Catalog()
        {
            // Cataloging here is only disk-level; each disk is handled in turn by CatalogDisks.
            CatalogDisks();
        }

        /// <summary>
        /// Catalog disk level metadata.
        /// </summary>
        protected void CatalogDisks()
        {
            foreach (VirtualMachineDisk disk in _sourceVm.Disks)
            {
                try
                {
                    // The disk's position in Disks is what IncludedDisks holds, so the disk at
                    // position 2 is cataloged only if IncludedDisks contains 2.
                    int index = _sourceVm.Disks.IndexOf(disk);

                    // Exclusion and independence are checked before cancellation, so skipped disks
                    // are still logged after a cancel until the next included disk is reached.
                    if (_backupTaskBe.IncludedDisks.Contains(index) == false)
                    {
                        _userLogger.WriteMessage(ixleVanCommonStrings.Catalog_DiskSkipped, disk.StubFileName);
                        continue; // skip disk
                    }
                    if (disk.IsIndependent)
                    {
                        _userLogger.WriteMessage(ixleVanCommonStrings.Catalog_DiskSkippedIndependant, disk.StubFileName);
                        continue; // skip disk
                    }
                    // Cancellation is checked before any device is opened or thread started for
                    // this disk.
                    if (Canceled)
                    {
                        break;
                    }

                    _userLogger.WriteMessage(ixleVanCommonStrings.Catalog_Begin, disk.StubFileName);

                    // The status event fires before the disk's work starts and again in finally
                    // once it ends.
                    _backupTaskBe.FireStatusChangeEvent();

                    CatalogVolume(disk);


                    // Join blocks until the save thread ends or _timeout elapses. If CatalogVolume
                    // returned early, the thread field is still null from the previous finally, so
                    // there is no wait and no result to log.
                    if (_saveCatalogThread != null && !_saveCatalogThread.Join(_timeout))
                    {
                        AbortSaveThread(ixleVanCommonStrings.Catalog_TimedOutAborted);
                        break; // break outer loop since no additional disks will be catalogged on failures
                    }
                    // A cancel seen after the save thread has finished stops the loop without
                    // logging this disk's results.
                    if (Canceled)
                    {
                        break;
                    }
                    
                    // process catalog results
                    if (_catalogResult != null)
                    {
                        // An empty result list means the save ran but produced nothing; the thread
                        // does not add such a list to _catalogDictionary.
                        if (_catalogResult.Count.Equals(0))
                        {
                            _userLogger.WriteMessage(ixleVanCommonStrings.Catalog_SaveFailedWithNoResults, ixleVanCommonStrings.Catalog_NoResults);
                        }
                        else
                        {
                            foreach (CatalogSaveResultsDTO res in _catalogResult)
                            {
                                if (res.Success)
                                {
                                    // Partition indexes are shown one-based, so PartitionIndex 0
                                    // is reported as partition 1.
                                    _userLogger.WriteMessage(
                                        ixleVanCommonStrings.Catalog_DataSaveSuccess,
                                        disk.StubFileName, res.PartitionIndex + 1);
                                }
                                else
                                {
                                    _userLogger.WriteMessage(
                                        ixleVanCommonStrings.Catalog_SaveFailedWithReason,
                                        disk.StubFileName, res.PartitionIndex + 1, res.ErrorMessage);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // "0" is passed as the partition because this failure belongs to the disk as a
                    // whole rather than to one partition.
                    _userLogger.WriteMessage(ixleVanCommonStrings.Catalog_SaveFailedWithReason,
                        disk.StubFileName, "0", ex.Message);

                    Zalvitec.Logging.Logger.Get().WriteError("CE catalog disk exception: {0}", ex.Message);
                    Zalvitec.Logging.Logger.Get().WriteError(ex);

                    // if we did not successfully get the results, we need to remove our record (trying) so the disk can be easily cataloged later
                    _catalogDictionary.Remove(disk.DiskId);
                    // The finally block still runs before the loop moves to the next disk.
                    continue;
                }
                finally
                {
                    // Clearing the thread, result and disk info stops one disk's results from
                    // being reported for a later disk whose CatalogVolume returns without starting
                    // a thread.
                    _backupTaskBe.FireStatusChangeEvent();
                    _saveCatalogThread = null;
                    _catalogResult = null;
                    _currentCatalogDisk = null; // reset currentCatalogDisk
                }
            }
        }

        /// <summary>
        /// Gets the vddk target device.
        /// </summary>
        /// <param name="stubFileName">Name of the stub file.</param>
        private VddkTargetDevice GetVddkTargetDevice(string stubFileName)
        {
            // The device is opened single-link and read-only on the named snapshot, through the
            // host and credentials of the VM's preferred connection. The cast requires the factory
            // to return a VddkTargetDevice.
            return (VddkTargetDevice)_targetDeviceFactory.BuildVddkDevice(stubFileName,
                _sourceVm.PreferredConnection.Host,
                _sourceVm.PreferredConnection.WebServiceCredentials,
                VixDiskLib.API.OpenFlags.VIXDISKLIB_FLAG_OPEN_SINGLE_LINK | VixDiskLib.API.OpenFlags.VIXDISKLIB_FLAG_OPEN_READ_ONLY,
                _sourceVm.ManagedObjectReference.Value,
                _snapshotName,
                _sourceVm.ParentHostSystemNodeBE.Version,
                Zalvitec.Shell.DependencyManagement.ExecutionContext.DiskOnly,
                true);
        }

        /// <summary>
        /// Starts an asynchronous catalog save for one disk. It returns without starting a thread
        /// when the task has no repository or no manifest.
        /// </summary>
        private void CatalogVolume(VirtualMachineDisk disk)
        {
            if (_backupTaskBe.RepositoryDTO == null)
                return;

            if (_backupTaskBe.TaskManifest == null)
                return;
            
            // Catalog descriptors are selected by the disk's SCSI id.
            List<CatalogDescriptorDTO> catDescriptorDto = GetCatalogDescriptors(disk.SCSIID);

            // QuiescedDisks maps a disk's stub file name to the name to read instead: if it maps
            // "a" to "b", the device opens "b", otherwise the disk's own name is used.
            string stubFileName = (_backupTaskBe.QuiescedDisks != null) && (_backupTaskBe.QuiescedDisks.ContainsKey(disk.StubFileName)) ?
                _backupTaskBe.QuiescedDisks[disk.StubFileName] : disk.StubFileName;

            VddkTargetDevice vddkTargetDevice = GetVddkTargetDevice(stubFileName);

            // A save thread still held at this point is aborted before being replaced; in the
            // normal loop finally has already set it to null.
            if (_saveCatalogThread != null)
            {
                AbortSaveThread(ixleVanCommonStrings.Catalog_Aborted);
            }

            // create the disk info given the properties of the catalog target device
            _currentCatalogDisk = new CatalogDiskInfoDTO(
                vddkTargetDevice.VDDKLibDirectory,
                vddkTargetDevice.BuildCommandParameter(),
                _sourceVm.Name,
                _sourceVm.ParentHostSystemNodeBE.Name,
                _sourceVm.PreferredConnection.WebServiceCredentials.User,
                _sourceVm.PreferredConnection.WebServiceCredentials.Password,
                stubFileName);

            // The thread writes _catalogResult and _catalogDictionary, which CatalogDisks reads
            // only after Join succeeds. Exceptions are caught and logged inside the thread, so a
            // failed save leaves _catalogResult null.
            _saveCatalogThread = new Thread(delegate()
            {
                try
                {
                    _catalogResult = _repositoryService.SaveCatalog(catDescriptorDto, _currentCatalogDisk);

                    // Only non-empty result lists are recorded against the disk id.
                    if (_catalogResult.Count > 0)
                    {
                        _catalogDictionary.Add(disk.DiskId, _catalogResult);
                    }
                }
                catch (Exception ex)
                {
                    _userLogger.WriteMessage(ixleVanCommonStrings.Catalog_SaveFailedWithReason,
                        disk.StubFileName, "0", ex.Message);

                    Zalvitec.Logging.Logger.Get().WriteError("CE save catalog exception: {0}", ex.Message);
                    Zalvitec.Logging.Logger.Get().WriteError(ex);
                }
            });
            
            // Start returns at once; CatalogDisks does the waiting through Join with the timeout.
            _saveCatalogThread.Start();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="VmCatalogEngine"/> class.
        /// </summary>
        /// <param name="backupJobTask">The backup job task.</param>
        /// <param name="snapshotName">Name of the snapshot.</param>
        /// <param name="repositoryService">The repository service.</param>
        /// <param name="lockDescriptorFactory">The lock descriptor factory.</param>
        /// <param name="targetDeviceFactory">The target device factory.</param>
        /// <param name="userLogger">The user logger.</param>
        /// <param name="adapterFactory">The adapter factory.</param>
        /// <param name="dependencyManagers">The dependency managers.</param>
        public VmCatalogEngine(IBackupJobTaskBE backupJobTask, string snapshotName,
            IRepositoryService repositoryService,
            ILockDescriptorFactory lockDescriptorFactory,
            ITargetDeviceFactory targetDeviceFactory,
            IUserLogger userLogger,
            IAdapterFactory adapterFactory,
            IDependencyManagers dependencyManagers)
            : base(
                  backupJobTask,
                  snapshotName,
                  repositoryService,
                  lockDescriptorFactory,
                  targetDeviceFactory,
                  userLogger,
                  adapterFactory,
                  dependencyManagers)
        {
            // Only the source VM is kept here; every other dependency is passed to the base
            // constructor.
            _sourceVm = backupJobTask.SourceVm;
        }
    }
}
