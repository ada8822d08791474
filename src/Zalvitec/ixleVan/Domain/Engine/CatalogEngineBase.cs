/*
 * Catalogs one backup task's snapshot and manages the catalog records that the run produces. Start
 * builds a baseline map from the task's previous save points, keyed by SCSI id, and then runs the
 * subclass's Catalog step, which can turn that map into per-partition descriptors through
 * GetCatalogDescriptors. Save results held in _catalogDictionary are read by ActivateCatalog,
 * which matches them to the task's file maps and activates the successful ones in one repository
 * call. If activation fails, those catalogs are deleted. Cancel stops the save thread, deletes
 * every catalog recorded so far and empties the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Zalvitec.BET.Interfaces;
using Zalvitec.BET.TargetDevice;
using Zalvitec.Loggers;
using Zalvitec.Logging;
using Zalvitec.Shell.Interfaces;
using Zalvitec.ixleVan.Domain.Repositories;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Cataloging;
using Zalvitec.ixleVan.Facade.Interfaces.Engine;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Locks.Interfaces;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Common;

namespace Zalvitec.ixleVan.Domain.Engine
{
    /// <summary>
    /// Catalog engine.
    /// </summary>
    internal abstract class CatalogEngineBase : EngineBase, ICatalogEngine
    {
        //time to wait for thread to exit before aborting
        protected const int _cancelTimeout = 1000;

        protected readonly IBackupJobTaskBE _backupTaskBe;
        protected readonly string _snapshotName;
        protected readonly ILockDescriptorFactory _lockDescriptorFactory;
        protected readonly IRepositoryService _repositoryService ;
        protected readonly IUserLogger _userLogger;
        protected readonly ITargetDeviceFactory _targetDeviceFactory;
        protected List<CatalogSaveResultsDTO> _catalogResult;
        protected Thread _saveCatalogThread;
        protected CatalogDiskInfoDTO _currentCatalogDisk;
        protected CatalogSavePointInfoDTO _currentCatalogSavePoint;
        /// <summary>
        /// Save results keyed by a Guid that ActivateCatalog compares with each file map's DiskId.
        /// Cancel reads every CatalogID here, including those of failed results.
        /// </summary>
        protected readonly Dictionary<Guid, List<CatalogSaveResultsDTO>> _catalogDictionary = new Dictionary<Guid, List<CatalogSaveResultsDTO>>();
        /// <summary>
        /// Baseline catalogs from earlier save points, keyed by the ScsiID of the matching file map
        /// entry. GetBaseLineCatalogData fills it and GetBaseLineCatalogIds reads it.
        /// </summary>
        protected readonly Dictionary<string, List<CatalogDTO>> _baselineCatalogDictionary = new Dictionary<string, List<CatalogDTO>>();
        /// <summary>
        /// The config value goes into the minutes slot of TimeSpan(hours, minutes, seconds), so a
        /// value of 10 gives a ten-minute span.
        /// </summary>
        protected readonly TimeSpan _timeout = new TimeSpan(0, AppConfigHelper.GetValue("CatalogTimeout", 10), 0);

        public CatalogEngineBase(IBackupJobTaskBE backupJobTask, string snapshotName, IRepositoryService repositoryService, ILockDescriptorFactory lockDescriptorFactory, ITargetDeviceFactory targetDeviceFactory, IUserLogger userLogger, IAdapterFactory adapterFactory, IDependencyManagers dependencyManagers)
            : base(adapterFactory, dependencyManagers)
        {
            // Every dependency except adapterFactory and dependencyManagers is checked here. A
            // null throws ArgumentException, not ArgumentNullException, and every case gets the
            // same localized message.
            if (lockDescriptorFactory == null || repositoryService == null || snapshotName == null || backupJobTask == null || targetDeviceFactory == null || userLogger == null)
            {
                throw new ArgumentException(ixleVanCommonStrings.Catalog_ArgumentException);
            }

            _backupTaskBe = backupJobTask;
            _snapshotName = snapshotName;
            _userLogger = userLogger;
            _lockDescriptorFactory = lockDescriptorFactory;
            _repositoryService = repositoryService;
            _targetDeviceFactory = targetDeviceFactory;
        }

        /// <summary>
        /// Cancel the catalog process if we have to.
        /// </summary>
        protected bool Canceled { get; set; }

        /// <summary>
        /// For abstract calls.
        /// </summary>
        protected abstract void Catalog();

        /// <summary>
        /// Start the catalog session.
        /// </summary>
        public override void Start()
        {
            // Copies the current culture's name into the UI culture with user overrides turned
            // off, so resource strings written on this thread follow the thread's culture.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Thread.CurrentThread.CurrentCulture.Name, false);
            try
            {
                // The baseline map must be filled before Catalog runs, or GetCatalogDescriptors
                // finds no baseline ids and returns empty lists.
                GetBaseLineCatalogData();
                Catalog();
            }
            catch (Exception e)
            {
                Logger.Get().WriteError("CE start exception: {0}", e.Message);
                Logger.Get().WriteError(e);
                // Rethrows after logging, so the caller still sees the original exception and
                // stack.
                throw;
            }
        }

        public override void Cancel()
        {
            Canceled = true;
            // The save thread is stopped before the catalog ids are collected and deleted.
            AbortSaveThread(ixleVanCommonStrings.Catalog_CanceledAborted);
            // Flattens all result lists into one array of CatalogIDs, whether or not each save
            // succeeded.
            Guid[] catalogIds = _catalogDictionary.Values.SelectMany((catalogResults) => catalogResults, (catalogResults, catalogResult) => catalogResult.CatalogID).ToArray();
            // An empty array still reaches DeleteCatalog, because only null is skipped there.
            DeleteCatalog(catalogIds);
            _catalogDictionary.Clear();
            _userLogger.WriteMessage(ixleVanCommonStrings.Catalog_Canceled);
        }

        protected void GetBaseLineCatalogData()
        {
            // With no previous save points, or with no space-saving technology, the baseline map
            // stays empty.
            if (_backupTaskBe.PreviousSavePoints == null) return;
            if (_backupTaskBe.TaskManifest.SpaceSavingTechnologyType.Equals(SpaceSavingTechnologyTypes.None)) return;

            List<SavePointBE> sortedSavePoints = new List<SavePointBE>();

            // Collects each previous save point and its direct children, going only one level
            // deep.
            foreach (SavePointBE sp in _backupTaskBe.PreviousSavePoints)
            {
                sortedSavePoints.Add(sp);

                foreach (SavePointBE child in sp.Children)
                {
                    sortedSavePoints.Add(child);
                }
            }


            // Sorting by Manifest.SetIndex adds catalogs to each per-SCSI list in set order. LINQ
            // orderby is stable, so ties keep their collected order.
            List<SavePointBE> savepoints = (from s in sortedSavePoints
                                  orderby s.Manifest.SetIndex
                                  select s).ToList<SavePointBE>();

            foreach (SavePointBE sp in savepoints)
            {

                List<CatalogDTO> catalogIds = _repositoryService.GetCatalogIdsBySavePoint(sp.ID);

                foreach (CatalogDTO cd in catalogIds)
                {
                    foreach (FileMapEntry fme in sp.Manifest.FileMaps)
                    {
                        // Guid.ToString gives the lowercase hyphenated form, and string.Equals
                        // compares ordinally, so DestinationFileUUID must be stored in that exact
                        // form to match.
                        if (fme.DestinationFileUUID.Equals(cd.DiskVarId.ToString()))
                        {
                            if (_baselineCatalogDictionary.ContainsKey(fme.ScsiID))
                            {
                                List<CatalogDTO> cList;
                                _baselineCatalogDictionary.TryGetValue(fme.ScsiID, out cList);
                                if (cList != null)
                                {
                                    cList.Add(cd);
                                    _baselineCatalogDictionary[fme.ScsiID] = cList;
                                }
                            }
                            else
                            {
                                _baselineCatalogDictionary.Add(fme.ScsiID, new List<CatalogDTO>() { cd });
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the SCSI id has no baseline entry.
        /// </summary>
        private List<CatalogDTO> GetBaseLineCatalogIds(string scsiId)
        {
            List<CatalogDTO> ids = null;

            if (_baselineCatalogDictionary != null)
            {
                List<CatalogDTO> dList;
                _baselineCatalogDictionary.TryGetValue(scsiId, out dList);
                ids = dList;
            }

            return ids;
        }

        /// <summary>
        /// Asks the repository to cancel the current catalog disk so that a blocked save can
        /// return. It then waits up to _cancelTimeout milliseconds (one second) and aborts the
        /// thread if it is still running.
        /// </summary>
        protected void AbortSaveThread(String abortMessage)
        {
            //Terminate blocked thread (replication step)
            if (_saveCatalogThread == null)
                return;

            //Terminate blocked thread ( replication southbound)
            _repositoryService.CancelCatalog(_currentCatalogDisk);
                    
            if (!_saveCatalogThread.Join(_cancelTimeout))
            {
                _saveCatalogThread.Abort();
                // The field is cleared only when the thread had to be aborted. The abort message
                // is logged in either case.
                _saveCatalogThread = null;
            }

            _userLogger.WriteMessage(abortMessage);
            Logger.Get().WriteDebug(abortMessage);
        }

        /// <summary>
        /// Reports the repository's success or failure to the user log. Exceptions are logged and
        /// swallowed, so Cancel and ActivateCatalog go on after a failed delete.
        /// </summary>
        protected void DeleteCatalog(Guid[] catalogIds)
        {
            if (catalogIds == null) return;

            try
            {
                string delStatus = _repositoryService.DeleteCatalogManagerDataByCatalogIds(catalogIds) ? ixleVanCommonStrings.Catalog_DeleteSuccess : ixleVanCommonStrings.Catalog_DeleteFailed;
                _userLogger.WriteMessage(delStatus);
            }
            catch (Exception e)
            {
                _userLogger.WriteMessage(ixleVanCommonStrings.Catalog_DeleteFailed);
                Logger.Get().WriteError("CE delete exception: {0}", e.Message);
                Logger.Get().WriteError(e);
            }
        }

        /// <summary>
        /// Groups the disk's baseline catalogs by PartitionIndex. For example, catalogs A on
        /// partition 0, B on 1 and C on 0 give two descriptors: partition 0 with [A, C] and
        /// partition 1 with [B]. A disk with no baseline gives an empty list.
        /// </summary>
        protected List<CatalogDescriptorDTO> GetCatalogDescriptors(string diskId)
        {
            List<CatalogDescriptorDTO> cat = new List<CatalogDescriptorDTO>();

            List<CatalogDTO> catalogIds = GetBaseLineCatalogIds(diskId);

            if (catalogIds != null)
            {

                Dictionary<int, List<Guid>> dictionary = new Dictionary<int, List<Guid>>();

                //Create a dictoionary of of key parttion, values list of catalog ids
                foreach (CatalogDTO ici in catalogIds)
                {
                    if (dictionary.ContainsKey(ici.PartitionIndex))
                    {
                        List<Guid> v;
                        dictionary.TryGetValue(ici.PartitionIndex, out v);
                        if (v == null)
                        {
                            v = new List<Guid>();
                        }

                            v.Add(ici.CatalogId);

                        dictionary[ici.PartitionIndex] = v;

                    }
                    else
                    {
                        List<Guid> catIds = new List<Guid>() { ici.CatalogId };
                        dictionary.Add(ici.PartitionIndex, catIds);
                    }
                }

                //Create list of baseline catalog ids from the dictionary
                foreach (KeyValuePair<int, List<Guid>> idd in dictionary)
                {
                    cat.Add(new CatalogDescriptorDTO() { BaselineCatalogIds = idd.Value, PartitionIndex = idd.Key });
                }

            }
            return cat;
        }

        public List<CatalogDTO> ActivateCatalog(Guid savePointId)
        {
            List<CatalogDTO> catalog = new List<CatalogDTO>();
            // An empty save point id returns an empty list without touching the repository.
            if (!savePointId.Equals(Guid.Empty))
            {
                // Pairs each dictionary entry with every task file map whose DiskId equals its
                // key, skips source files containing "-delta", and keys the result by
                // DestinationFileUUID. Distinct removes only pairs whose result list is the same
                // object, so two different lists for one UUID make ToDictionary throw.
                Dictionary<string, List<CatalogSaveResultsDTO>> fileCatalogIds =
                 _catalogDictionary.SelectMany(catalogEntry => _backupTaskBe.TaskManifest.FileMaps, (catalogEntry, fileMapEntry) => new { catalogEntry, fileMapEntry })
                     .Where(a => a.catalogEntry.Key == a.fileMapEntry.DiskId && !a.fileMapEntry.SourceFile.Contains("-delta")).Select(a => new { DestinationFileUUID = a.fileMapEntry.DestinationFileUUID, Value = a.catalogEntry.Value }).Distinct().ToDictionary(p => p.DestinationFileUUID, x => x.Value);

                if (fileCatalogIds.Count().Equals(0))
                {
                    return catalog;
                }

                // Only results marked Success are sent for activation. If none succeeded, the
                // method returns an empty list.
                Guid[] catalogIds = fileCatalogIds.Values.SelectMany(catalogSaveResultsDtos => catalogSaveResultsDtos, (catalogSaveResultsDtos, saveResult) => new { catalogSaveResultsDtos, saveResult }).Where(a => a.saveResult.Success).Select(a => a.saveResult.CatalogID).ToArray();

                if (catalogIds.Length.Equals(0)) return catalog;

                // All ids are activated in a single repository call. A null reply returns an empty
                // list.
                CatalogActivationResultDTO results = _repositoryService.ActivateCatalog(catalogIds);
                if (results != null)
                {

                    foreach (KeyValuePair<string, List<CatalogSaveResultsDTO>> pair in fileCatalogIds)
                    {
                        // On failure, the message is logged and the ids are passed to
                        // DeleteCatalog on each pass of this loop, and the returned list stays
                        // empty.
                        if (results.Success)
                        {
                            foreach (CatalogSaveResultsDTO p in pair.Value)
                            {
                                if (p.Success)
                                {
                                    CatalogDTO c = new CatalogDTO()
                                                            {
                                                                DiskVarId = new Guid(pair.Key),
                                                                SavePointId = savePointId,
                                                                CatalogId = p.CatalogID,
                                                                PartitionIndex = p.PartitionIndex,
                                                                Messages = p.ErrorMessage
                                                            };

                                    catalog.Add(c);

                                    // PartitionIndex is zero-based, so one is added for the
                                    // message shown to the user.
                                    _userLogger.WriteMessage(ixleVanCommonStrings.Catalog_Activated, p.StubFileName, p.PartitionIndex + 1);
                                }

                            }
                        }
                        else
                        {
                            _userLogger.WriteMessage(ixleVanCommonStrings.Catalog_ActivationFailed, results.ErrorMessage);
                            DeleteCatalog(catalogIds);
                        }
                    }
                }

            }

            return catalog;
        }

        #region overrides

        protected override void Dispose(bool disposing)
        {
            // Drops the thread reference without joining or aborting the thread.
            _saveCatalogThread = null;
            base.Dispose(disposing);
        }

        #endregion
    }
}
