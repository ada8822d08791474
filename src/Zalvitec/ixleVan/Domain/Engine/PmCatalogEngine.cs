/*
 * Catalogs each disk file of a physical-machine backup save point by running the repository
 * service's SaveCatalog on a worker thread, one file map entry at a time. Catalog delegates
 * straight to CatalogSavePoint. For each entry the method builds a CatalogSavePointInfoDTO, starts
 * a thread that stores non-empty results in the shared catalog dictionary under the entry's
 * DiskId, and waits up to _timeout. It then logs the outcome of each partition. The thread, result
 * and save-point fields are shared with the worker thread and are cleared after every entry.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Zalvitec.ixleVan.Facade.Interfaces.Cataloging;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Locks.Interfaces;
using Zalvitec.BET.TargetDevice;
using Zalvitec.Shell.Interfaces;
using Zalvitec.BET.Interfaces;
using Zalvitec.Loggers;

namespace Zalvitec.ixleVan.Domain.Engine
{
    class PmCatalogEngine : CatalogEngineBase
    {
        private readonly IPhysicalMachineNodeBE _sourcePm;

        public PmCatalogEngine(IPhysicalBackupJobTaskBE backupJobTask, string snapshotName, IRepositoryService repositoryService, ILockDescriptorFactory lockDescriptorFactory, ITargetDeviceFactory targetDeviceFactory, IUserLogger userLogger, IAdapterFactory adapterFactory, IDependencyManagers dependencyManagers)
            : base(backupJobTask, snapshotName, repositoryService,
                    lockDescriptorFactory, targetDeviceFactory, userLogger, adapterFactory, dependencyManagers)
        {
            _sourcePm = backupJobTask.SourcePhysMachine;
        }

        protected override void Catalog()
        {
            CatalogSavePoint();
        }

        protected void CatalogSavePoint()
        {
            // Nothing is cataloged, and nothing is logged, unless the repository, the manifest and
            // a SavePointId are all present.
            if (_backupTaskBe.RepositoryDTO != null && _backupTaskBe.TaskManifest != null)
            {
                if (_backupTaskBe.SavePointId.HasValue)
                {
                    string environmentVariables = _backupTaskBe.RepositoryDTO.EnvironmentVariables;
                    string friendlyRepoFilePath = _backupTaskBe.RepositoryDTO.FlrRepositoryString;
                    string relativePath = _backupTaskBe.TaskManifest.RelativePath;
                    string encriptionKey = _backupTaskBe.RepositoryDTO.EncryptionKey;
                    if (!string.IsNullOrEmpty(encriptionKey))
                    {
                        // The key is appended to the environment string as an aes_key pair only
                        // when it is non-empty, so unencrypted repositories get the variables
                        // unchanged.
                        environmentVariables += " aes_key=" + encriptionKey;
                    }

                    foreach (FileMapEntry entry in _backupTaskBe.TaskManifest.FileMaps)
                    {
                        try
                        {
                            UserLogger.WriteMessage(ixleVanCommonStrings.Catalog_Begin, entry.SourceFile);
                            _backupTaskBe.FireStatusChangeEvent();

                            string destinationFileName = entry.DestinationFileUUID;
                            var catalogDescriptors = GetCatalogDescriptors(entry.ScsiID);

                            if (_saveCatalogThread != null)
                            {
                                AbortSaveThread(ixleVanCommonStrings.Catalog_Aborted);
                            }

                            _currentCatalogSavePoint = new CatalogSavePointInfoDTO(
                                friendlyRepoFilePath, environmentVariables, relativePath, destinationFileName);

                            // The worker catches its own exceptions, because an exception thrown
                            // on this thread would never reach the per-entry catch below. On
                            // failure _catalogResult stays null.
                            _saveCatalogThread = new Thread(() =>
                            {
                                try
                                {
                                    _catalogResult = _repositoryService.SaveCatalog(catalogDescriptors,
                                        _currentCatalogSavePoint);

                                    if (_catalogResult.Count > 0)
                                    {
                                        // If two entries share a DiskId, Add throws and the
                                        // worker's catch logs it as a save failure for that file.
                                        _catalogDictionary.Add(entry.DiskId, _catalogResult);
                                    }
                                }
                                catch (Exception e)
                                {
                                    UserLogger.WriteMessage(ixleVanCommonStrings.Catalog_SaveFailedWithReason, entry.SourceFile, "0", e.Message);
                                    Logger.Get().WriteError("CE save catalog exception: {0}", e.Message);
                                    Logger.Get().WriteError(e);
                                }
                            });
                            _saveCatalogThread.Start();

                            // Join returns false once _timeout expires. The thread is then aborted
                            // and break skips all remaining entries, though the finally block
                            // still runs for this one.
                            if ((_saveCatalogThread != null) && (!_saveCatalogThread.Join(_timeout)))
                            {
                                AbortSaveThread(ixleVanCommonStrings.Catalog_TimedOutAborted);
                                break;
                            }

                            // Cancellation is checked only after the current entry's save has
                            // finished or timed out, so an in-progress save is not interrupted.
                            if (Canceled)
                            {
                                break;
                            }

                            // A null result means the worker threw before assigning it, and its
                            // catch has already logged the failure.
                            if (_catalogResult != null)
                            {
                                if (_catalogResult.Count.Equals(0))
                                {
                                    UserLogger.WriteMessage(ixleVanCommonStrings.Catalog_SaveFailedWithNoResults, ixleVanCommonStrings.Catalog_NoResults);
                                }

                                foreach (CatalogSaveResultsDTO result in _catalogResult)
                                {
                                    if (result.Success)
                                    {
                                        // PartitionIndex is zero-based and is shown one-based, so
                                        // index 0 is reported as partition 1. The failure message
                                        // below uses the same numbering, while whole-file failures
                                        // pass "0".
                                        UserLogger.WriteMessage(ixleVanCommonStrings.Catalog_DataSaveSuccess,
                                           entry.SourceFile, result.PartitionIndex + 1);
                                    }
                                    else
                                    {
                                        UserLogger.WriteMessage(ixleVanCommonStrings.Catalog_SaveFailedWithReason,
                                            entry.SourceFile, result.PartitionIndex + 1, result.ErrorMessage);
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            UserLogger.WriteMessage(ixleVanCommonStrings.Catalog_SaveFailedWithReason, entry.SourceFile, "0", e.Message);

                            Logger.Get().WriteError("CE catalog disk exception: {0}", e.Message);
                            Logger.Get().WriteError(e);
                            // Drops any catalog already stored for this disk so that a failed
                            // entry leaves no partial result behind. Removing a missing key does
                            // nothing.
                            _catalogDictionary.Remove(entry.DiskId);
                        }
                        finally
                        {
                            // This also runs when the loop breaks. Clearing the shared fields
                            // means the next entry starts with no stale thread, result or save
                            // point.
                            _backupTaskBe.FireStatusChangeEvent();
                            _saveCatalogThread = null;
                            _catalogResult = null;
                            _currentCatalogSavePoint = null;
                        }
                    }
                }
            }
        }
    }
}
