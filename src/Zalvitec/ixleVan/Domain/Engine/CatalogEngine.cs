/*
 * Catalogs each disk of a backup task's source virtual machine from a snapshot, saving catalog
 * data per partition through the repository service and later activating it for a save point.
 * Start first groups the catalog records of earlier save points by SCSI id, then walks every
 * included, non-independent disk, starting one background save thread per disk and waiting up to a
 * configured timeout before it reports per-partition results. Non-empty result lists are kept by
 * disk id in _catalogDictionary. ActivateCatalog later joins that dictionary with the task
 * manifest's file maps, and Cancel uses it to delete the saved catalogs. The fields
 * _saveCatalogThread, _catalogResult and _currentCatalogDisk are shared by the disk loop, the save
 * thread and AbortSaveThread, and are reset after each disk.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Zalvitec.BET.Interfaces;
using Zalvitec.BET.TargetDevice;
using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Loggers;
using Zalvitec.Logging;
using Zalvitec.Shell;
using Zalvitec.Shell.Interfaces;
using Zalvitec.ixleVan.Domain.Repositories;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Cataloging;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.ixleVan.Locks.Interfaces;
using Zalvitec.ixleVan.Localization.Properties;
using ExecutionContext = Zalvitec.Shell.DependencyManagement.ExecutionContext;

namespace Zalvitec.ixleVan.Domain.Engine
{
    internal class CatalogEngine : EngineBase, ICatalogEngine
    {
        #region Private

        /// <summary>
        /// Milliseconds that AbortSaveThread waits for the save thread after asking the repository
        /// to cancel, before it aborts the thread.
        /// </summary>
        private const int _cancelTimeout = 1000;
        /// <summary>
        /// Save results keyed by disk id. The save thread adds an entry only for a non-empty list;
        /// an entry is removed when cataloging its disk throws, and Cancel empties the dictionary
        /// after deleting the catalogs.
        /// </summary>
        private readonly Dictionary<Guid, List<CatalogSaveResultsDTO>> _catalogDictionary = new Dictionary<Guid, List<CatalogSaveResultsDTO>>();
        /// <summary>
        /// Catalog records of earlier save points, grouped by SCSI id. GetBaseLineCatalogData fills
        /// it once, and GetCatalogDescriptors reads it to build baseline descriptors per partition.
        /// </summary>
        private readonly Dictionary<string, List<CatalogDTO>> _baselineCatalogDictionary = new Dictionary<string, List<CatalogDTO>>();
        private readonly IBackupJobTaskBE _backupTaskBe;
        private readonly string _snapshotName;
        private readonly ILockDescriptorFactory _lockDescriptorFactory;
        private readonly IRepositoryService _repositoryService;
        private readonly IUserLogger _userLogger;
        private readonly IVirtualMachineNodeBE _sourceVm;
        private readonly ITargetDeviceFactory _targetDeviceFactory;
        /// <summary>
        /// Written by the save thread and read by CatalogDisks only after Join has returned, then
        /// set back to null in the finally block.
        /// </summary>
        private List<CatalogSaveResultsDTO> _catalogResult;
        private Thread _saveCatalogThread;
        /// <summary>
        /// How long CatalogDisks waits on each disk's save thread. The configured value is used as
        /// minutes, so 10 gives a ten-minute wait.
        /// </summary>
        private readonly TimeSpan _timeout = new TimeSpan(0, AppConfigHelper.GetValue("CatalogTimeout", 10), 0);

        /// <summary>
        /// Connection and disk details for the disk now being saved. They are passed to SaveCatalog
        /// and to CancelCatalog, and cleared after each disk.
        /// </summary>
        private CatalogDiskInfoDTO _currentCatalogDisk;

        /// <summary>
        /// Set by Cancel; CatalogDisks checks it before and after each disk's save and stops the
        /// loop when it is set.
        /// </summary>
        private bool Canceled { get; set; }

        #endregion

        /// <summary>
        /// Throws ArgumentException when any of the six checked arguments is null; adapterFactory
        /// and dependencyManagers go unchecked to the base constructor.
        /// </summary>
        public CatalogEngine(IBackupJobTaskBE backupJobTask, string snapshotName, IRepositoryService repositoryService, ILockDescriptorFactory lockDescriptorFactory, ITargetDeviceFactory targetDeviceFactory, IUserLogger userLogger, IAdapterFactory adapterFactory, IDependencyManagers dependencyManagers)
            : base(adapterFactory, dependencyManagers)
        {
            if (lockDescriptorFactory == null || repositoryService == null || snapshotName == null || backupJobTask == null || targetDeviceFactory == null || userLogger == null)
            {
                throw new ArgumentException(ixleVanCommonStrings.Catalog_ArgumentException);
            }
            _backupTaskBe = backupJobTask;
            _snapshotName = snapshotName;
            _userLogger = userLogger;
            _lockDescriptorFactory = lockDescriptorFactory;
            // The source VM is captured once from the task, and its Disks list drives the loop in
            // CatalogDisks.
            _sourceVm = backupJobTask.SourceVm;
            _repositoryService = repositoryService;
            _targetDeviceFactory = targetDeviceFactory;
        }

        #region Overrides of EngineBase

        public override void Start()
        {
            // Gives the UI culture the current culture's name without user overrides, so localized
            // resource strings follow the thread's culture.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Thread.CurrentThread.CurrentCulture.Name, false);
            try
            {
                // The baseline has to load first, so that GetCatalogDescriptors can find earlier
                // catalogs for each disk's SCSI id.
                GetBaseLineCatalogData();
                CatalogDisks();
            }
            catch (Exception e)
            {
                // Per-disk failures are caught inside CatalogDisks, so only errors from outside
                // that loop reach this handler; it logs them and rethrows.
                Logger.Get().WriteError("CE start exception: {0}", e.Message);
                Logger.Get().WriteError(e);
                throw;
            }
        }

        public override void Cancel()
        {
            // The flag is set first so that the disk loop stops at its next check, even while the
            // running save is being cancelled.
            Canceled = true;
            AbortSaveThread(ixleVanCommonStrings.Catalog_CanceledAborted);
            // Flattens every stored result list into one array of catalog ids, including results
            // that did not succeed, so that all of them are deleted.
            var catalogIds = _catalogDictionary.Values.SelectMany(catalogResults => catalogResults, (catalogResults, catalogResult) => catalogResult.CatalogID).ToArray();
            DeleteCatalog(catalogIds);
            _catalogDictionary.Clear();
            _userLogger.WriteMessage(ixleVanCommonStrings.Catalog_Canceled);
        }

        #endregion

        private void GetBaseLineCatalogData()
        {
            // Without earlier save points the baseline stays empty, and every disk then gets an
            // empty descriptor list.
            if (_backupTaskBe.PreviousSavePoints == null)
            {
                return;
            }
            if (_backupTaskBe.TaskManifest.SpaceSavingTechnologyType.Equals(SpaceSavingTechnologyTypes.Exports))
            {
                return;
            }

            var savePoints = new List<SavePointBE>();

            // Each previous save point is gathered together with its direct children; deeper
            // descendants are not visited.
            foreach (SavePointBE savePoint in _backupTaskBe.PreviousSavePoints)
            {
                savePoints.Add(savePoint);
                foreach (SavePointBE child in savePoint.Children)
                {
                    savePoints.Add(child);
                }
            }

            // Sorting by SetIndex means each SCSI id's list holds its catalogs in ascending
            // SetIndex order.
            var sortedSavePoints = savePoints.OrderBy(s => s.Manifest.SetIndex).ToList();
            foreach (var sp in sortedSavePoints)
            {
                var catalogIds = _repositoryService.GetCatalogIdsBySavePoint(sp.ID);

                foreach (var catalogId in catalogIds)
                {
                    foreach (var fileMap in sp.Manifest.FileMaps)
                    {
                        // A catalog matches a file map when the string form of its DiskVarId
                        // equals the map's DestinationFileUUID, so the UUID text must match
                        // Guid.ToString's default format.
                        if (!fileMap.DestinationFileUUID.Equals(catalogId.DiskVarId.ToString())) continue;
                        // Lists are appended in place. For example, two save points that each have
                        // one catalog on the same SCSI id give that id a list of two.
                        if (_baselineCatalogDictionary.ContainsKey(fileMap.ScsiID))
                        {
                            List<CatalogDTO> existingCatalogIds;
                            _baselineCatalogDictionary.TryGetValue(fileMap.ScsiID, out existingCatalogIds);
                            if (existingCatalogIds != null)
                            {
                                existingCatalogIds.Add(catalogId);
                                _baselineCatalogDictionary[fileMap.ScsiID] = existingCatalogIds;
                            }
                        }
                        else
                        {
                            _baselineCatalogDictionary.Add(fileMap.ScsiID, new List<CatalogDTO>() { catalogId });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the SCSI id has no baseline entry, because TryGetValue then sets the
        /// out value to null.
        /// </summary>
        private List<CatalogDTO> GetBaseLineCatalogIds(string scsiId)
        {
            List<CatalogDTO> baselineCatalogIds = null;
            if (_baselineCatalogDictionary != null)
            {
                List<CatalogDTO> existingCatalogIds;
                _baselineCatalogDictionary.TryGetValue(scsiId, out existingCatalogIds);
                baselineCatalogIds = existingCatalogIds;
            }
            return baselineCatalogIds;
        }

        private void CatalogDisks()
        {
            int diskIndex;
            foreach (var disk in _sourceVm.Disks)
            {
                try
                {
                    // IndexOf gives the disk's position in Disks, and IncludedDisks holds such
                    // positions. For example, the third disk (index 2) is cataloged only if
                    // IncludedDisks contains 2.
                    diskIndex = _sourceVm.Disks.IndexOf(disk);
                    if (!_backupTaskBe.IncludedDisks.Contains(diskIndex))
                    {
                        _userLogger.WriteMessage(ixleVanCommonStrings.Catalog_DiskSkipped, disk.StubFileName);
                        continue;
                    }
                    if (disk.IsIndependent)
                    {
                        _userLogger.WriteMessage(ixleVanCommonStrings.Catalog_DiskSkippedIndependant, disk.StubFileName);
                        continue;
                    }
                    if (Canceled)
                    {
                        break;
                    }
                    _userLogger.WriteMessage(ixleVanCommonStrings.Catalog_Begin, disk.StubFileName);
                    _backupTaskBe.FireStatusChangeEvent();
                    // CatalogVolume only starts the save thread; the Join below is what waits for
                    // it.
                    CatalogVolume(disk);

                    // When the save does not finish within _timeout, the save is cancelled or
                    // aborted and no further disks are cataloged.
                    if (_saveCatalogThread != null && !_saveCatalogThread.Join(_timeout))
                    {
                        AbortSaveThread(ixleVanCommonStrings.Catalog_TimedOutAborted);
                        break;
                    }

                    if (Canceled)
                    {
                        break;
                    }

                    // _catalogResult stays null when the save threw or when CatalogVolume started
                    // no thread, and nothing is reported in that case.
                    if (_catalogResult != null)
                    {
                        if (_catalogResult.Count.Equals(0))
                        {
                            _userLogger.WriteMessage(ixleVanCommonStrings.Catalog_SaveFailedWithNoResults, ixleVanCommonStrings.Catalog_NoResults);
                        }
                        else
                        {
                            foreach (var result in _catalogResult)
                            {
                                if (result.Success)
                                {
                                    // PartitionIndex is zero-based, so partition 0 is reported as
                                    // 1.
                                    _userLogger.WriteMessage(ixleVanCommonStrings.Catalog_DataSaveSuccess, disk.StubFileName, result.PartitionIndex + 1);
                                }
                                else
                                {
                                    _userLogger.WriteMessage(ixleVanCommonStrings.Catalog_SaveFailedWithReason, disk.StubFileName, result.PartitionIndex + 1, result.ErrorMessage);
                                }
                            }
                        }
                    }

                }
                catch (Exception e)
                {
                    // Reports partition "0" because this failure is not tied to a partition, and
                    // drops any results stored for the disk so that ActivateCatalog never uses
                    // them.
                    _userLogger.WriteMessage(ixleVanCommonStrings.Catalog_SaveFailedWithReason, disk.StubFileName, "0", e.Message);
                    Logger.Get().WriteError("CE catalog disk exception: {0}", e.Message);
                    Logger.Get().WriteError(e);
                    _catalogDictionary.Remove(disk.DiskId);
                }
                finally
                {
                    // Runs after continue and break as well, so the shared per-disk state is
                    // always cleared before the next disk or before the method leaves.
                    _backupTaskBe.FireStatusChangeEvent();
                    _saveCatalogThread = null;
                    _catalogResult = null;
                    _currentCatalogDisk = null;
                }
            }
        }

        /// <summary>
        /// Does nothing when no save thread exists. Otherwise it asks the repository to cancel the
        /// current disk and waits up to _cancelTimeout ms; only when the thread is still running
        /// does it abort the thread and clear the field.
        /// </summary>
        private void AbortSaveThread(string abortMessage)
        {
            if (_saveCatalogThread != null)
            {
                _repositoryService.CancelCatalog(_currentCatalogDisk);
                if (!_saveCatalogThread.Join(_cancelTimeout))
                {
                    _saveCatalogThread.Abort();
                    _saveCatalogThread = null;
                }
                _userLogger.WriteMessage(abortMessage);
                Logger.Get().WriteDebug(abortMessage);
            }
        }

        private void DeleteCatalog(Guid[] catalogIds)
        {
            // A null array returns at once; an empty array is still passed to the repository.
            if (catalogIds == null) return;

            // Deletion failures are logged and not rethrown, so Cancel goes on to clear its state
            // and report.
            try
            {
                var result = _repositoryService.DeleteCatalogManagerDataByCatalogIds(catalogIds) ? ixleVanCommonStrings.Catalog_DeleteSuccess : ixleVanCommonStrings.Catalog_DeleteFailed;
                _userLogger.WriteMessage(result);
            }
            catch (Exception e)
            {
                _userLogger.WriteMessage(ixleVanCommonStrings.Catalog_DeleteFailed);
                Logger.Get().WriteError("CE delete exception: {0}", e.Message);
                Logger.Get().WriteError(e);
            }
        }

        /// <summary>
        /// Groups this disk's baseline catalogs by partition index and builds one descriptor per
        /// partition. For example, catalogs A on partition 0, B on 1 and C on 0 give {0: [A, C]}
        /// and {1: [B]}. The result is an empty list when no baseline exists.
        /// </summary>
        private List<CatalogDescriptorDTO> GetCatalogDescriptors(VirtualMachineDisk disk)
        {
            var catalogDescriptors = new List<CatalogDescriptorDTO>();
            var catalogs = GetBaseLineCatalogIds(disk.SCSIID);
            if (catalogs != null)
            {
                var descriptorDictionary = new Dictionary<int, List<Guid>>();
                foreach (var catalogDtO in catalogs)
                {
                    if (descriptorDictionary.ContainsKey(catalogDtO.PartitionIndex))
                    {
                        List<Guid> existingCatalogIds;
                        descriptorDictionary.TryGetValue(catalogDtO.PartitionIndex, out existingCatalogIds);
                        if (existingCatalogIds == null)
                        {
                            existingCatalogIds = new List<Guid>();
                        }
                        existingCatalogIds.Add(catalogDtO.CatalogId);
                        descriptorDictionary[catalogDtO.PartitionIndex] = existingCatalogIds;
                    }
                    else
                    {
                        var catalogIds = new List<Guid>() { catalogDtO.CatalogId };
                        descriptorDictionary.Add(catalogDtO.PartitionIndex, catalogIds);
                    }
                }
                foreach (var catalogDescriptor in descriptorDictionary)
                {
                    catalogDescriptors.Add(new CatalogDescriptorDTO
                    {
                        BaselineCatalogIds = catalogDescriptor.Value,
                        PartitionIndex = catalogDescriptor.Key
                    });
                }
            }
            return catalogDescriptors;
        }

        private VddkTargetDevice GetVddkTargetDevice(string stubFileName)
        {
            // Builds a device for the stub file against the VM's preferred host connection and the
            // snapshot. The cast throws InvalidCastException if the factory returns another device
            // type.
            return (VddkTargetDevice)_targetDeviceFactory.BuildVddkDevice(
                stubFileName,
                _sourceVm.PreferredConnection.Host,
                _sourceVm.PreferredConnection.WebServiceCredentials,
                6,
                _sourceVm.ManagedObjectReference.Value,
                _snapshotName,
                _sourceVm.ParentHostSystemNodeBE.Version,
                ExecutionContext.Remote,
                true);
        }

        private void CatalogVolume(VirtualMachineDisk disk)
        {
            // When the task has no repository or no manifest, no thread is started and the disk
            // produces no results.
            if (_backupTaskBe.RepositoryDTO != null && _backupTaskBe.TaskManifest != null)
            {
                var catalogDescriptors = GetCatalogDescriptors(disk);
                // A quiesced disk is cataloged from the file name mapped to its stub name; other
                // disks use the stub name itself.
                var stubFileName = _backupTaskBe.QuiescedDisks != null && _backupTaskBe.QuiescedDisks.ContainsKey(disk.StubFileName) ? _backupTaskBe.QuiescedDisks[disk.StubFileName] : disk.StubFileName;
                var vddkDevice = GetVddkTargetDevice(stubFileName);

                // Any leftover save thread is cancelled before a new one replaces the field.
                if (_saveCatalogThread != null)
                {
                    AbortSaveThread(ixleVanCommonStrings.Catalog_Aborted);
                }

                // Set before the thread starts, so both the thread and AbortSaveThread refer to
                // this disk.
                _currentCatalogDisk = new CatalogDiskInfoDTO(vddkDevice.VDDKLibDirectory, vddkDevice.BuildCommandParameter(),
                                                            _sourceVm.Name, _sourceVm.ParentHostSystemNodeBE.Name, _sourceVm.PreferredConnection.WebServiceCredentials.User,
                                                            _sourceVm.PreferredConnection.WebServiceCredentials.Password, stubFileName);
                // The thread body catches and reports its own exceptions, so a failed save shows
                // up as a message while _catalogResult stays null. Dictionary.Add throws if the
                // disk id is already present, and that catch reports it.
                _saveCatalogThread = new Thread(() =>
                                                    {
                                                        try
                                                        {
                                                            _catalogResult = _repositoryService.SaveCatalog(catalogDescriptors, _currentCatalogDisk);
                                                            if (_catalogResult != null && _catalogResult.Count > 0)
                                                            {
                                                                _catalogDictionary.Add(disk.DiskId, _catalogResult);
                                                            }
                                                        }
                                                        catch (Exception e)
                                                        {
                                                            _userLogger.WriteMessage(ixleVanCommonStrings.Catalog_SaveFailedWithReason, disk.StubFileName, "0", e.Message);
                                                            Logger.Get().WriteError("CE save catalog exception: {0}", e.Message);
                                                            Logger.Get().WriteError(e);
                                                        }
                                                    });
                _saveCatalogThread.Start();
            }
        }

        public List<CatalogDTO> ActivateCatalog(Guid savePointId)
        {
            var activatedCatalogIds = new List<CatalogDTO>();
            // An empty save point id activates nothing and returns an empty list.
            if (savePointId != Guid.Empty)
            {
                // Pairs every stored disk entry with the manifest file maps of the same DiskId,
                // skipping source files whose names contain "-delta", and keys the result lists by
                // DestinationFileUUID. ToDictionary throws if one UUID maps to two different
                // lists.
                var files = _catalogDictionary.SelectMany(catalogEntry => _backupTaskBe.TaskManifest.FileMaps, (catalogEntry, fileMapEntry) => new { catalogEntry, fileMapEntry }).Where(a => a.catalogEntry.Key == a.fileMapEntry.DiskId && !a.fileMapEntry.SourceFile.Contains("-delta")).Select(a => new { a.fileMapEntry.DestinationFileUUID, a.catalogEntry.Value }).Distinct().ToDictionary(p => p.DestinationFileUUID, x => x.Value);

                var valueCount = files.Count();

                if (valueCount.Equals(0))
                {
                    return activatedCatalogIds;
                }

                // Only successful results are sent for activation. If none succeeded, the method
                // returns before calling the repository.
                var catalogIds = (from catalogSaveResultsDtos in files.Values from saveResult in catalogSaveResultsDtos where saveResult.Success select saveResult.CatalogID).ToArray();
                if (catalogIds.Length.Equals(0))
                {
                    return activatedCatalogIds;
                }

                // All ids are activated in one call. A null result leaves the returned list empty.
                var activationResult = _repositoryService.ActivateCatalog(catalogIds);
                if (activationResult != null)
                {
                    foreach (var diskVal in files)
                    {
                        // On failure this branch runs once for each entry in files, each time
                        // logging the error and deleting the whole catalogIds array.
                        if (activationResult.Success)
                        {
                            foreach (CatalogSaveResultsDTO catalogResult in diskVal.Value)
                            {
                                if (catalogResult.Success)
                                {
                                    // DiskVarId is parsed from DestinationFileUUID, which is the
                                    // same pairing GetBaseLineCatalogData uses to match catalogs
                                    // to file maps; new Guid throws FormatException if the UUID is
                                    // not in GUID form.
                                    var cDescriptor = new CatalogDTO
                                                          {
                                                              DiskVarId = new Guid(diskVal.Key),
                                                              SavePointId = savePointId,
                                                              CatalogId = catalogResult.CatalogID,
                                                              PartitionIndex = catalogResult.PartitionIndex,
                                                              Messages = catalogResult.ErrorMessage
                                                          };
                                    activatedCatalogIds.Add(cDescriptor);
                                    _userLogger.WriteMessage(ixleVanCommonStrings.Catalog_Activated, catalogResult.StubFileName, catalogResult.PartitionIndex + 1);
                                }
                            }
                            continue;
                        }
                        _userLogger.WriteMessage(ixleVanCommonStrings.Catalog_ActivationFailed, activationResult.ErrorMessage);
                        DeleteCatalog(catalogIds);
                    }
                }
            }
            return activatedCatalogIds;
        }

        /// <summary>
        /// Drops the thread reference without joining or aborting the thread, then disposes the
        /// base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _saveCatalogThread = null;
            base.Dispose(disposing);
        }
    }
}
