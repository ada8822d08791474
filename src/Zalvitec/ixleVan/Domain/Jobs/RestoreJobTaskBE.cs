/*
 * Runs one restore of a virtual machine save point to a target host, as a child task of a parent
 * restore job. The constructor resolves the save point, target host and source repository, and
 * reads the transport and overwrite flags from the parent job held in the job cache. Run starts
 * Restore on a background thread. Restore validates the task (ValidateTask), builds an engine from
 * the factory and starts it, then records the final status and persists the task through Save.
 * CreateResourceLocks lists the VM, host, datastore, repository, task and execution-context locks.
 * OnVmCreated adds locks for the new VM once the engine reports it was created.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Serialization;
using Autofac;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Zalvitec.BET.Interfaces;
using Zalvitec.BET.TargetDevice;
using Zalvitec.Common;
using Zalvitec.Common.DTO;
using Zalvitec.Common.ErrorHandler;
using Zalvitec.Common.Types;
using Zalvitec.Common.Utilities;
using Zalvitec.Cryptography;
using Zalvitec.Logging;
using Zalvitec.Shell;
using Zalvitec.Shell.Interfaces;
using Zalvitec.Threading;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Domain.Inventory;
using Zalvitec.ixleVan.Domain.Repositories;
using Zalvitec.ixleVan.Domain.Repositories.Verification;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.Arguments;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Engine;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Locks;
using Zalvitec.ixleVan.Locks.Interfaces;
using ExecutionContext = Zalvitec.Shell.DependencyManagement.ExecutionContext;

namespace Zalvitec.ixleVan.Domain.Jobs
{
    /// <summary>
    /// Holds the per-task restore state: the resolved save point and host, the parent job's flags
    /// copied at construction, and the worker thread. It implements the IRestoreJobTaskBE members
    /// that the restore engine reads back through this instance.
    /// </summary>
    public class RestoreJobTaskBE : JobTaskBE<RestoreJobTaskBaseDTO>, IRestoreJobTaskBE
    {
        #region Fields

        /// <summary>
        /// Set only when the repository factory returns a non-null repository for the save point's
        /// RepositoryID; cleared on Dispose.
        /// </summary>
        private IRepositoryBE _sourceRepository;
        /// <summary>
        /// Starts as the DTO's save point, with its inner SavePoint reloaded from the database.
        /// Restore sets it to null after a non-canceled run, and Save logs an error instead of
        /// saving whenever it is null.
        /// </summary>
        private RestoreSavePointDTO _targetVmSavePoint;
        /// <summary>
        /// Built from the resolved inventory node with its VirtualMachines cleared; its Uuid keys
        /// the HOST lock.
        /// </summary>
        private IHostSystemNodeBE _targetHostBE;
        /// <summary>
        /// Null until Run is called; IsTaskThreadAlive reads it.
        /// </summary>
        private Thread _restoreThread;

        /// <summary>
        /// These flags are copied once from the parent job's DTO in the constructor, so later
        /// changes to the parent job do not reach a running task.
        /// </summary>
        private readonly bool _shouldOverwrite;
        private readonly bool _shouldPowerOn;
        private readonly bool _shouldUseLanTransport;
        private readonly bool _shouldRunLocal;
        private readonly bool _shouldUseAdvancedTransport;
        private readonly bool _shouldUseAutoTransportSelection;
        private readonly bool _shouldUseSslLanConnection;


        /// <summary>
        /// Injected collaborators; the constructor stores them and does not call them, except for
        /// the save point reload and the repository lookup.
        /// </summary>
        private readonly IRepositoryFactory _repositoryFactory;
        private readonly ISavePointFactory _savePointFactory;
        private readonly IRepositoryDataManager _repositoryData;
        private readonly ITaskDataManager _taskData;
        private readonly ISavePointDataManager _savePointData;
        private readonly ILockDescriptorFactory _lockDescriptorFactory;
        private readonly IEngineFactory _engineFactory;
        private readonly ITargetDeviceFactory _targetDeviceFactory;
        private readonly ILicensingService _licensingService;
        private readonly IDependencyManagers _dependencyManagers;

        #endregion

        protected internal RestoreJobTaskBE(RestoreJobTaskDTO dto,
                                            IRepositoryFactory repositoryFactory,
                                            ISavePointFactory savePointFactory,
                                            ITaskDataManager taskData,
                                            ISavePointDataManager savePointData,
                                            ILockDescriptorFactory lockDescriptorFactory,
                                            IEngineFactory engineFactory,
                                            IRepositoryDataManager repositoryData,
                                            IAdapterFactory adapterFactory,
                                            IDiskMountDataManager diskMountDataManager,
                                            IDiskMountWatcher diskMountWatcher,
                                            CacheManager jobCacheManager,
                                            ITargetDeviceFactory targetDeviceFactory,
                                            ILicensingService licensingService,
                                            IVirtualApplianceService virtualApplianceService,
                                            IInventoryService inventoryService,
                                            IDependencyManagers dependencyManagers)
            : base(dto, jobCacheManager)
        {


            _repositoryFactory = repositoryFactory;
            _savePointFactory = savePointFactory;
            _repositoryData = repositoryData;
            _taskData = taskData;
            _savePointData = savePointData;
            _lockDescriptorFactory = lockDescriptorFactory;
            _engineFactory = engineFactory;
            AdapterFactory = adapterFactory;
            _diskMountDataManager = diskMountDataManager;
            _diskMountWatcher = diskMountWatcher;
            _targetDeviceFactory = targetDeviceFactory;
            _licensingService = licensingService;
            _virtualApplianceService = virtualApplianceService;
            _inventoryService = inventoryService;
            _dependencyManagers = dependencyManagers;

            // Keep the caller's restore target, then replace its inner save point with the stored
            // copy looked up by ID. The cast throws InvalidCastException if the stored save point
            // is not a VirtualSavePointDTO.
            _targetVmSavePoint = dto.TargetVMSavePoint;

            _targetVmSavePoint.SavePoint = (VirtualSavePointDTO)_savePointData.GetSavePoint(_targetVmSavePoint.SavePoint.ID);

            // Builds the task's validated name by passing the machine name through
            // Logger.RemoveInvalidChars.
            ValidatedName = Logger.RemoveInvalidChars(_targetVmSavePoint.MachineName);

            // Looked up before host resolution; it is assigned to _sourceRepository only if not
            // null, further down.
            IRepositoryBE repo = repositoryFactory.GetRepository(_targetVmSavePoint.SavePoint.RepositoryID);
            Facade.DTO.HostSystemNodeDTO foundNode;
            Facade.DTO.InventoryNodeDTO inv2;
            // For the "ha-host" reference ID the node is found by that ID together with the
            // connection's host name. Any other ID is searched for directly as a host in the
            // inventory.
            if (_targetVmSavePoint.RestoreTargetHost.VirtualizationObjectRefID == "ha-host")
            {
                inv2 = InventoryCache.Get().FindNodeByConnection(_targetVmSavePoint.RestoreTargetHost.VirtualizationObjectRefID, _targetVmSavePoint.Connection.Host);
                foundNode = (Facade.DTO.HostSystemNodeDTO)inv2;
            }
            else
            {
                foundNode = InventoryCache.Get().FindHostInInventory(_targetVmSavePoint.RestoreTargetHost.VirtualizationObjectRefID, false);
            }
            // A node that was not found, or whose name differs from the requested host, is looked
            // up again by name and reference ID, and then by name alone. For example, a host
            // renamed in inventory is matched on the second fallback.
            if (foundNode == null || !foundNode.Name.Equals(_targetVmSavePoint.RestoreTargetHost.Name))
            {
                foundNode = InventoryCache.Get().TryGetHostSystemNodeByNameAndVirtualizationObjRefID(_targetVmSavePoint.RestoreTargetHost.Name, _targetVmSavePoint.RestoreTargetHost.VirtualizationObjectRefID) ??
                            InventoryCache.Get().TryGetHostSystemNodeByName(_targetVmSavePoint.RestoreTargetHost.Name);
            }
            // If all three lookups fail, construction fails with HostNotFoundException, so no task
            // exists for an unknown host.
            if (foundNode == null)
            {
                throw new HostNotFoundException(_targetVmSavePoint.RestoreTargetHost.Name);
            }
            // Clears the node's VM list before the host entity is built from it and before it
            // replaces RestoreTargetHost on the save point, so both carry the host without its
            // VMs.
            foundNode.VirtualMachines = null;
            _targetHostBE = (IHostSystemNodeBE)InventoryFactory.CreateNewInventory(foundNode, false);
            _targetVmSavePoint.RestoreTargetHost = foundNode;

            if (repo != null)
            {
                _sourceRepository = repo;
            }

            // The parent RestoreJobBE must already be in the job cache under ParentJobID's string
            // form. A missing entry makes the next line throw NullReferenceException, and a
            // different type makes the cast throw.
            RestoreJobBE restoreJobBE = ((RestoreJobBE)_jobCacheManager.GetData(ParentJobID.ToString()));
            RestoreJobDTO restoreJobDTO = (RestoreJobDTO)restoreJobBE.GetDTOCopy();
            dto.MachineName = _targetVmSavePoint.MachineName;

            // Flags are tested bit by bit. For example, RestoreFlagType = Overwrite | ForcePowerOn
            // gives true for both _shouldOverwrite and _shouldPowerOn.
            _shouldOverwrite = (restoreJobDTO.RestoreFlagType & RestoreFlagTypes.Overwrite) == RestoreFlagTypes.Overwrite;
            _shouldPowerOn = (restoreJobDTO.RestoreFlagType & RestoreFlagTypes.ForcePowerOn) == RestoreFlagTypes.ForcePowerOn;
            _shouldUseLanTransport = restoreJobDTO.TransportConfiguration.UseLANTransport;
            _shouldRunLocal = restoreJobDTO.TransportConfiguration.RunLocal;
            _shouldUseAdvancedTransport = restoreJobDTO.TransportConfiguration.UseAdvancedTransport;
            _shouldUseAutoTransportSelection = restoreJobDTO.TransportConfiguration.AutoSelectTransport;
            _shouldUseSslLanConnection = restoreJobDTO.TransportConfiguration.UseSSLforLAN;

            // Called after the save point, host and repository fields are set, because
            // WriteUserLogHeader reads the target host name and the repository name.
            OpenUserLogForTask();
        }

        /// <summary>
        /// Only an explicit dispose closes the user log; a finalizer call skips it. Both paths drop
        /// the host, repository and save point references.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                CloseUserLogForTask();
            }

            _targetHostBE = null;
            _sourceRepository = null;
            _targetVmSavePoint = null;
        }

        /// <summary>
        /// Runs Dispose(false), so the user log is not closed from the finalizer thread.
        /// </summary>
        ~RestoreJobTaskBE()
        {
            Dispose(false);
        }

        /// <summary>
        /// The header gives the product long name, the version passed in, the target host name and
        /// the source repository name.
        /// </summary>
        protected override void WriteUserLogHeader(Version version)
        {
            _userLogger.WriteMessage(Localization.Properties.ixleVanCommonStrings.UserLogRestoreJobTask,
                                     Localization.Properties.ixleVanCommonStrings.ixleVanLongName,
                                     version,
                                     _targetVmSavePoint.RestoreTargetHost.Name,
                                     Repository.RepositoryName);
        }

        /// <summary>
        /// Static and created once per process, so every RestoreJobTaskBE in the process that runs
        /// in the Local context asks for the same LOCALTASK lock. That makes local restores contend
        /// with one another.
        /// </summary>
        private static readonly Guid _localTasksGuid = Guid.NewGuid();

        /// <summary>
        /// Thread body started by Run. The outer try/finally counts this task in the parent job's
        /// NonDisposableTasks, so the job's DoneEvent is set only when the last such task leaves.
        /// </summary>
        private void Restore()
        {
            IVirtualRestoreEngine trueEngine = null;
            try
            {
                Interlocked.Increment(ref _job.NonDisposableTasks);
                Logger.Get().WriteSeparator();
                Logger.Get().EnterThread();
                Logger.Get().WriteDebug("About to wait for the sanity checker to notify us it has started.");
                // Waits up to 20,000 ms (20 s) for the sanity checker's signal. The return value
                // is ignored, so the task proceeds even if the signal never comes.
                _sanityReady.WaitOne(20000);
                Logger.Get().WriteDebug("Sanity checker has notified us it has started, we are continuing to run the task.");
                StartedOn = DateTime.Now;
                using (RunRestoreTask taskRunner = new RunRestoreTask(this))
                {
                    try
                    {
                        // A cancel before any work skips validation and the engine, but the
                        // finally blocks still run. The status becomes Canceled, the task is not
                        // saved, and the finished event fires.
                        if (IsCanceled)
                        {
                            return;
                        }

                        _userLogger.WriteMessage(Localization.Properties.ixleVanCommonStrings.Beginningrestoretaskfor, _targetVmSavePoint.MachineName);
                        // A failed validation marks the task failed with the validation message
                        // and returns without building an engine.
                        TaskValidationResult validationResult = ValidateTask();
                        if (!validationResult.Result)
                        {
                            Logger.Get().WriteError("Task validation failed for " + Name + ", reason: " + validationResult.Message);
                            FailTask(validationResult.Message);
                            return;
                        }

                        //if found candidate vm savepoint for incremental restore use that
                        if (_targetVmSavePoint != null && _targetVmSavePoint.SavePoint != null)
                        {
                            // Tries to build the engine from the specific save point first. If the
                            // factory returns null, the next block falls back to the overload that
                            // takes only this task.
                            _engine = trueEngine = _engineFactory.BuildRestoreEngine(
                                _targetVmSavePoint.SavePoint, this, _userLogger);
                        }

                        //if no candidate savepoint found for restore
                        if (trueEngine == null)
                        {
                            _engine = trueEngine
                                = _engineFactory.BuildRestoreEngine(this, _userLogger);
                        }

                        // The two cancel checkpoints log the same message with different numbers
                        // (20 before the engine starts, 30 after), so the log shows which point
                        // was reached.
                        if (IsCanceled)
                        {
                            Logger.Get().WriteMessage(string.Format(Localization.Properties.ixleVanCommonStrings.CancelDetectedExitingTask,
                                                                    20));
                            return;
                        }
                        // Subscribed before Start so that locks for the created VM are requested
                        // while the engine runs; the inner finally unsubscribes it.
                        trueEngine.OnVmCreated += OnVmCreated;
                        _engine.Start();
                        if (IsCanceled)
                        {
                            Logger.Get().WriteMessage(String.Format(Localization.Properties.ixleVanCommonStrings.CancelDetectedExitingTask,
                                                                    30));
                            return;
                        }

                        // Success is set only if nothing, such as the engine through the shared
                        // Status, has already marked the task Failed.
                        if (Status.Status != TaskStatusTypes.Failed)
                        {
                            Status.Status = TaskStatusTypes.Success;
                        }
                    }
                    catch (Exception e)
                    {

                        // The raw exception message goes to Status.Error and the user-facing text
                        // from ErrorHandlerBase goes to the user log. The most recent child status
                        // is also failed. For example, with 3 child tasks, ChildTasks[2] gets
                        // Failed and the message.
                        string original = e.Message;
                        Logger.Get().WriteError("RJT restore exception: {0}", e.Message);
                        Logger.Get().WriteError(e);
                        var message = ErrorHandlerBase.ToUserString(e);

                        _userLogger.WriteMessage(message);

                        Status.Error = original;
                        Status.Status = TaskStatusTypes.Failed;
                        int last = Status.ChildTasks.Count;
                        if (last > 0)
                        {
                            Status.ChildTasks[last - 1].Status = TaskStatusTypes.Failed;
                            Status.ChildTasks[last - 1].Error = original;
                        }
                    }
                    finally
                    {
                        // Ensures StartedOn has a value that is no later than FinishedOn before
                        // the finish time is stamped.
                        if (StartedOn == DateTime.MinValue)
                        {
                            Log.WriteError("Backup is done and BackupJobTaskBE.StartedOn is DateTime.MinValue.");
                            StartedOn = DateTime.Now;
                        }

                        FinishedOn = Status.Completed = DateTime.Now;

                        // Cancellation overrides any Success or Failed set above. State becomes
                        // Completed in every outcome.
                        if (IsCanceled)
                        {
                            Status.Status = TaskStatusTypes.Canceled;
                        }

                        Status.State = TaskStateTypes.Completed;

                        // Only a run that was not canceled raises the status change and persists
                        // the task. After Save the save point and host are dropped, so a later
                        // Save call only logs an error.
                        if (!IsCanceled)
                        {
                            FireStatusChangeEvent();

                            if (_targetVmSavePoint != null)
                            {
                                Save();
                                _targetHostBE = null;
                                _targetVmSavePoint = null;
                            }
                        }

                        // Under the timed lock, wakes a thread waiting on _timeoutLock and clears
                        // IsCanceled for any later use of this instance.
                        using (TimedLock timedLock = RetryingTimedLock.Lock(_timeoutLock, "RestoreJobTaskBE.Restore", "_timeoutLock"))
                        {
                            Debug += "RestoreJobTaskBE.Backup - Pulsing _timeoutLock";
                            Monitor.Pulse(_timeoutLock);
                            IsCanceled = false;
                            Debug += "RestoreJobTaskBE.Backup - Pulsing _timeoutLock";
                        }
                        // Unhooks the handler and disposes the engine even if the run failed or
                        // was canceled, so the engine does not outlive the task.
                        if (trueEngine != null)
                        {
                            trueEngine.OnVmCreated -= OnVmCreated;
                        }
                        if (_engine != null)
                        {
                            _engine.Dispose();
                            _engine = null;
                        }
                    }
                }
            }
            finally
            {
                // Runs on every exit path, including the early returns. When the parent job's
                // counter drops to zero, this is the last running task, and DoneEvent releases
                // anything waiting on the job.
                CloseUserLogForTask();
                Logger.Get().LeaveThread();
                Logger.Get().WriteSeparator();
                if (Interlocked.Decrement(ref _job.NonDisposableTasks) == 0)
                {
                    _job.DoneEvent.Set();
                }

                FireTaskFinishedEvent();
            }
        }

        /// <summary>
        /// Engine callback raised with the created VM's details. It builds the locks for the new VM
        /// and passes them on through OnDynamicLockRequired. A null args does nothing.
        /// </summary>
        private void OnVmCreated(object sender, VmTargetCreatedEventArgs args)
        {
            if (args != null)
            {
                List<ILockDescriptor> locks = new List<ILockDescriptor>();

                // args.Uuid must be a GUID string; otherwise the Guid constructor throws
                // FormatException and no locks are requested.
                Guid generatedUuid = new Guid(args.Uuid);
                Logger.Get().WriteDebug("Target VM Mutex Path: " + args.DatastoreUnixPath);
                string argsUnixPath = args.DatastoreUnixPath;

                // acquire new restored vm lock
                ILockDescriptor vmLockDescriptor = _lockDescriptorFactory.GetSemaphoreLockDescriptor("VM", LockDescriptorExclusionFactors.VmUuidHasChanged, generatedUuid);
                // A null descriptor for the new VM's UUID ends the handler with an exception
                // before any lock is requested.
                if (vmLockDescriptor == null)
                {
                    throw new Exception("Could not acquire virtual machine lock.");
                }
                locks.Add(vmLockDescriptor);

                // A VZMutex lock is added only for non-standalone hosts, and only when the
                // DisableVzMutexLock setting is false (the default). Without a host connection it
                // is skipped and a message is logged instead.
                if (args.HostType != HostTypes.Standalone && !AppConfigHelper.GetValue("DisableVzMutexLock", false))
                {
                    if (args.HostConnection == null)
                    {
                        Logger.Get().WriteMessage(Localization.Properties.ixleVanCommonStrings.IgnoreVzmutex);
                    }
                    else
                    {
                        // The VZMutex lock uses an ID derived from the new VM's UUID by
                        // GuidHelper.IncrementGuidViaSqlMap, and the datastore path reported by
                        // the engine.
                        Guid vzLockVmUuid = GuidHelper.IncrementGuidViaSqlMap(generatedUuid);
                        ILockDescriptor vmLockVzDescriptor = _lockDescriptorFactory.GetVirtualMachineLockDescriptor(
                            args.HostConnection, argsUnixPath, "VZMutex", vzLockVmUuid);
                        if (vmLockVzDescriptor == null)
                        {
                            throw new Exception("Could not acquire virtual machine lock.");
                        }
                        locks.Add(vmLockVzDescriptor);
                    }
                }
                // Both locks, or only the VM lock, are handed over together as one request.
                OnDynamicLockRequired(new DynamicLockDescriptorArgs(locks));
            }
        }

        /// <summary>
        /// Checks run in order, and the first failure returns a false result with its message.
        /// Restore fails the task with that message. Only a rethrown TouchCommandException escapes
        /// as an exception.
        /// </summary>
        protected override TaskValidationResult ValidateTask()
        {
            try
            {
                _userLogger.WriteMessage(Localization.Properties.ixleVanCommonStrings.Startingtaskvalidation);

                // A missing connection or an empty credential list fails validation, with the
                // target host's name in the message.
                if (_targetVmSavePoint.Connection == null)
                {
                    return new TaskValidationResult(false, String
                        .Format(Localization.Properties.ixleVanCommonStrings.Connectiontonotfound, _targetVmSavePoint.RestoreTargetHost.Name));
                }

                if (_targetVmSavePoint.Connection.Credentials.Count == 0)
                {
                    return new TaskValidationResult(false,
                                                    String.Format(Localization.Properties.ixleVanCommonStrings.Credentialsfornotfound,
                                                                  _targetVmSavePoint.RestoreTargetHost.Name));
                }

                // Looks up the virtual appliance for the target host and machine UUID;
                // SourceVirtualAppliance and TaskContext are read right after.
                RetrieveVirtualApplianceInfo(_targetVmSavePoint.RestoreTargetHost.Name, _targetVmSavePoint.RestoreTargetHost.ConnectionName, _targetVmSavePoint.MachineUUID.ToString());

                // A remote task with a virtual appliance requires a pro license.
                // CreateResourceLocks instead falls back to Local when transport is auto-selected.
                if (null != SourceVirtualAppliance && TaskContext == ExecutionContext.Remote &&
                    !_licensingService.IsLicensePro())
                {
                    return new TaskValidationResult(false, Localization.Properties.ixleVanCommonStrings.VaNotLicensed);
                }
            }
            catch (Exception ex)
            {
                _userLogger.WriteError(ex);
                return new TaskValidationResult(false, Localization.Properties.ixleVanCommonStrings.Generaltaskvalidationfailure);
            }


            //##If Restore from remote repository check connection##
            IRepositoryBE repo = _repositoryFactory.GetRepository(_targetVmSavePoint.SavePoint.RepositoryID);

            // The repository checks below run only when SavePointBE says the save point's
            // repository connection must be checked.
            if (SavePointBE.ShouldCheckRepositoryConnection(_targetVmSavePoint.SavePoint))
            {
                try
                {
                    Zalvitec.Logging.Logger.Get().WriteMessage("Test connection to repository {0} starting...", repo.RepositoryName);

                    if (repo.ChangeState == DTOState.Deleted)
                    {
                        Zalvitec.Logging.Logger.Get().WriteError("Test connection to repository {0} failed. Repository has been deleted from ixleVan.",
                                                                   repo.RepositoryName);
                        _userLogger.WriteMessage(Localization.Properties.ixleVanCommonStrings.TestconnectiontorepositoryFailed,
                                                 repo.RepositoryName);
                        return new TaskValidationResult(false, "Unable to connect to repository because it is deleted.");
                    }

                    // NetVaultSmartDisk and DataDomainBoost repositories need a pro license.
                    if (repo.RepositoryType == RepositoryTypes.NetVaultSmartDisk && !_licensingService.IsLicensePro())
                    {
                        _userLogger.WriteMessage(Localization.Properties.ixleVanCommonStrings.NVSDRepoTypeNotSuppoted);
                        return new TaskValidationResult(false, Localization.Properties.ixleVanCommonStrings.NVSDRepoTypeNotSuppoted);
                    }

                    if (repo.RepositoryType == RepositoryTypes.DataDomainBoost && !_licensingService.IsLicensePro())
                    {
                        _userLogger.WriteMessage(Localization.Properties.ixleVanCommonStrings.DDBRepoTypeNotSuppoted);
                        return new TaskValidationResult(false, Localization.Properties.ixleVanCommonStrings.DDBRepoTypeNotSuppoted);
                    }

                    //Only perform repository connection test if restoring anything thats not a replication savepoint.
                    if (!_targetVmSavePoint.SavePoint.SavePointTypeID.Equals(SavePointTypes.IncrementalReplication))
                    {
                        // A repository missing from the database throws
                        // RepositoryNotExistsException. The general catch below turns that into an
                        // "Unable to connect" result.
                        if (!_repositoryData.Exists(repo.ID))
                        {
                            throw new RepositoryNotExistsException(repo.ID);
                        }

                        repo.TestConnection();

                        Zalvitec.Logging.Logger.Get().WriteMessage("Test connection to repository {0} successful!", repo.RepositoryName);
                    }
                }
                catch (Zalvitec.Common.Exceptions.Shell.TouchCommandException)
                {
                    if (!repo.GetDTOCopy().IsReadOnly)
                    {
                        throw;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Get().WriteError("RJT task validation exception: {0}", ex.Message);
                    Logger.Get().WriteError(ex);
                    return new TaskValidationResult(false, "Unable to connect to repository.");
                }
            }

            // IncrementalReplication save points skip both the connection test above and this
            // content check.
            if (!_targetVmSavePoint.SavePoint.SavePointTypeID.Equals(SavePointTypes.IncrementalReplication))
            {
                //##Verify that Restore source contains the XML storagecontent##
                try
                {
                    // Verifies the save point's content in the repository. If the check fails, the
                    // missing files and error messages go into a
                    // RepositoryContentMissingException, whose message becomes the validation
                    // result.
                    SavePointVerifier savePointContentVerifier = new SavePointVerifier(repo, new SavePointBE(_targetVmSavePoint.SavePoint, _savePointFactory, _savePointData, AdapterFactory), AdapterFactory);

                    SavePointVerificationResults verifyResult = savePointContentVerifier.Verify();

                    //If every savepoint content file was not found then generate error
                    if (!verifyResult.Success)
                    {
                        throw new RepositoryContentMissingException(verifyResult.MissingFiles, verifyResult.ErrorMessages);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Get().WriteError("RJT task validation result exception: {0}", ex.Message);
                    Logger.Get().WriteError(ex);
                    return new TaskValidationResult(false, ex.Message);
                }
            }

            _userLogger.WriteMessage(Localization.Properties.ixleVanCommonStrings.Endingtaskvalidationsuccess);
            return new TaskValidationResult(true, Localization.Properties.ixleVanCommonStrings.ValidationSucceeded);
        }

        /// <summary>
        /// Keys each descriptor by its resource ID (a string or a boxed Guid, compared by value) so
        /// one resource yields one lock. Any exception is logged and rethrown to the caller.
        /// </summary>
        protected override List<ILockDescriptor> CreateResourceLocks()
        {
            Dictionary<object, ILockDescriptor> locks = new Dictionary<object, ILockDescriptor>();

            using (Tracer tracer = new Tracer())
            {
                try
                {
                    //VM Task Lock
                    string vmTaskLockId = _targetVmSavePoint.RestoreTargetHost.ID + _targetVmSavePoint.MachineName;
                    if (!locks.ContainsKey(vmTaskLockId))
                    {
                        ILockDescriptor vmTaskLockDescriptor = _lockDescriptorFactory.GetSemaphoreLockDescriptor("VM", LockDescriptorExclusionFactors.None, vmTaskLockId);
                        locks.Add(vmTaskLockId, vmTaskLockDescriptor);
                    }
                    else
                    {
                        throw new Exception("Failure creating ixleVan task lock, duplicate ID found: " + vmTaskLockId);
                    }

                    //Host Lock
                    if (!locks.ContainsKey(_targetHostBE.Uuid))
                    {
                        ILockDescriptor hostLockDescriptor = _lockDescriptorFactory.GetSemaphoreLockDescriptor("HOST", LockDescriptorExclusionFactors.None, _targetHostBE.Uuid);
                        locks.Add(_targetHostBE.Uuid, hostLockDescriptor);
                    }
                    else
                    {
                        throw new Exception("Failure creating host lock, duplicate ID found: " + _targetHostBE.Uuid);
                    }

                    //Datastore Locks
                    //datastore is a per disk property so there can possibly be multiple datastore locks.
                    if (_targetVmSavePoint.RestoreDisks != null && _targetVmSavePoint.RestoreDisks.Count > 0)
                    {
                        foreach (RestoreDisk restoreDisk in _targetVmSavePoint.RestoreDisks)
                        {
                            // Each disk must name a datastore that exists on the target host by
                            // name; otherwise lock creation fails for the whole task.
                            if (restoreDisk.DiskDatastore == null)
                            {
                                throw new Exception("Failure creating datastore resource, target datasource is null - SavePoint ID: " + _targetVmSavePoint.SavePoint.ID);
                            }

                            DatastoreDTO datastoreDTO = _targetVmSavePoint.RestoreTargetHost.Datastores.Where(ds => ds.Name == restoreDisk.DiskDatastore.Name).FirstOrDefault();
                            if (datastoreDTO != null)
                            {
                                Logger.Get().WriteDebug("DataStore URL: {0} Path: {1}", datastoreDTO.URL, datastoreDTO.Path);
                                if (datastoreDTO.IsVmfs)
                                {
                                    // Only a VMFS datastore whose path matches the regex gets a
                                    // LUN lock, keyed by its UUID with the dashes removed.
                                    if (RegexLibrary.Uuid88412.IsMatch(datastoreDTO.Path))
                                    {
                                        Guid lunDescriptorId = new Guid(datastoreDTO.UUID.Replace("-", ""));
                                        // Disks on the same datastore produce one lock. Repeats
                                        // here are skipped, not thrown.
                                        if (!locks.ContainsKey(lunDescriptorId))
                                        {
                                            locks.Add(lunDescriptorId, _lockDescriptorFactory.GetSemaphoreLockDescriptor("LUN", LockDescriptorExclusionFactors.None, lunDescriptorId));
                                        }
                                    }
                                }
                                else if (datastoreDTO.IsNas)
                                {
                                    if (RegexLibrary.UuidPart88.IsMatch(datastoreDTO.Path))
                                    {
                                        //NAS datastore lock
                                        Guid nasDatastoreId = new Guid(datastoreDTO.UUID.Replace("-", "").PadLeft(32, '0'));
                                        if (!locks.ContainsKey(nasDatastoreId))
                                        {
                                            locks.Add(nasDatastoreId, _lockDescriptorFactory.GetSemaphoreLockDescriptor("LUN", LockDescriptorExclusionFactors.None, nasDatastoreId));
                                        }
                                    }
                                }
                                else
                                {
                                    // A datastore that is neither VMFS nor NAS fails lock
                                    // creation.
                                    throw new Exception("Failure creating datastore resource, invalid data store type - SavePoint ID: " +
                                                        _targetVmSavePoint.SavePoint.ID + " DiskInfo: VMFS=" + datastoreDTO.IsVmfs + " NAS=" +
                                                        datastoreDTO.IsNas);
                                }
                            }
                            else
                            {
                                throw new Exception("Failure creating  Datastore resource, DatasourceDTO is null - SavePoint ID: " + _targetVmSavePoint.SavePoint.ID);
                            }
                        }
                    }

                    //Repository Lock
                    if (!locks.ContainsKey(_sourceRepository.ID))
                    {
                        ILockDescriptor repositoryLockDescriptor = _lockDescriptorFactory.GetSemaphoreLockDescriptor("REPOSITORY", LockDescriptorExclusionFactors.None, _sourceRepository.ID);
                        locks.Add(_sourceRepository.ID, repositoryLockDescriptor);
                    }
                    else
                    {
                        throw new Exception("Failure creating repository lock, duplicate ID found." + _sourceRepository.ID);
                    }

                    //Task Lock
                    if (!locks.ContainsKey(ID))
                    {
                        locks.Add(ID, _lockDescriptorFactory.GetSemaphoreLockDescriptor("TASK", LockDescriptorExclusionFactors.None, ID));
                    }
                    else
                    {
                        throw new Exception("Failure creating task lock, duplicate ID found." + ID);
                    }

                    // Looks up the appliance info again so that SourceVirtualAppliance and
                    // TaskContext are current when the context lock is chosen.
                    RetrieveVirtualApplianceInfo(_targetVmSavePoint.RestoreTargetHost.Name, _targetVmSavePoint.RestoreTargetHost.ConnectionName, _targetVmSavePoint.MachineUUID.ToString());

                    InitializeTransportList();

                    // With auto-selected transport, a remote run without a pro license is switched
                    // to Local, with a warning, so it takes the local lock below.
                    if (UseAutoTransportSelection() && TaskContext == ExecutionContext.Remote &&
                        !_licensingService.IsLicensePro())
                    {
                        TaskContext = ExecutionContext.Local;
                        _userLogger.WriteWarning(Localization.Properties.ixleVanCommonStrings.VaNotLicensed);
                    }

                    //LOCAL
                    if (TaskContext == ExecutionContext.Local)
                    {
                        if (!locks.ContainsKey(_localTasksGuid))
                        {
                            locks.Add(_localTasksGuid, _lockDescriptorFactory.GetSemaphoreLockDescriptor("LOCALTASK", LockDescriptorExclusionFactors.None, _localTasksGuid));
                        }
                        else
                        {
                            throw new Exception("Failure creating local task lock, duplicate ID found." + _localTasksGuid);
                        }
                    }
                    //REMOTE
                    else
                    {
                        // Remote runs need SourceVirtualAppliance with a valid UUID string; a null
                        // appliance or a malformed UUID throws and is rethrown below.
                        Guid virtualApplianceResourceId = new Guid(SourceVirtualAppliance.VirtualApplianceUUID);

                        if (!locks.ContainsKey(virtualApplianceResourceId))
                        {
                            ILockDescriptor virtualApplianceResourceLock = _lockDescriptorFactory.GetSemaphoreLockDescriptor("VA", LockDescriptorExclusionFactors.VApplianceNameHasChanged, virtualApplianceResourceId);

                            if (virtualApplianceResourceLock == null)
                            {
                                throw new Exception("Could not acquire virtual appliance lock." + virtualApplianceResourceId);
                            }

                            locks.Add(virtualApplianceResourceId, virtualApplianceResourceLock);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Get().WriteError("RJT resource lock exception: {0}", ex.Message);
                    Logger.Get().WriteError(ex);
                    throw;
                }
            }

            // The returned list holds one descriptor per distinct key.
            return new List<ILockDescriptor>(locks.Values);
        }

        #region IRestoreJob Members

        /// <summary>
        /// Returns null once a non-canceled Restore has finished, because Restore clears the field.
        /// </summary>
        public RestoreSavePointBaseDTO RestoreSavePoint
        {
            get { return _targetVmSavePoint; }
        }

        public IRepositoryBE Repository
        {
            get { return _sourceRepository; }
        }

        /// <summary>
        /// Like RestoreSavePoint, this is null after a completed, non-canceled run.
        /// </summary>
        public IHostSystemNodeBE TargetHost
        {
            get { return _targetHostBE; }
        }

        /// <summary>
        /// Read from the parent job's RestoreFlagType at construction.
        /// </summary>
        public bool OverwriteFlag
        {
            get { return _shouldOverwrite; }
        }

        public bool PowerOnFlag
        {
            get { return _shouldPowerOn; }
        }

        /// <summary>
        /// The transport overrides return the parent job's TransportConfiguration values copied in
        /// the constructor.
        /// </summary>
        public override bool UseLanTransport()
        {
            return _shouldUseLanTransport;
        }

        public override bool RunLocal()
        {
            return _shouldRunLocal;
        }

        public override bool UseAdvancedTransport()
        {
            return _shouldUseAdvancedTransport;
        }

        public override bool UseAutoTransportSelection()
        {
            return _shouldUseAutoTransportSelection;
        }

        public override bool UseSslLanConnection()
        {
            return _shouldUseSslLanConnection;
        }

        /// <summary>
        /// Set from outside this class; Save stores its UUID, or an empty string while it is null.
        /// </summary>
        public IVirtualMachineNodeBE RestoredVm { get; set; }

        /// <summary>
        /// Only marks the DTO; the flag reaches storage the next time Save runs.
        /// </summary>
        public void SetFailoverToLan()
        {
            DTO.FiberToLanFailover = true;
        }

        /// <summary>
        /// Copies the save point, target host, connection, machine name and restored VM UUID into
        /// the DTO, calls the base Save, then writes the DTO through the task data manager.
        /// Exceptions are logged and swallowed, so the finally block in Restore keeps running.
        /// </summary>
        public override void Save()
        {
            try
            {
                // After Restore clears the save point, Save writes nothing and only logs an error
                // naming the last saved inventory node.
                if (_targetVmSavePoint != null)
                {
                    RestoreSavePointDTO sp = _targetVmSavePoint;

                    DTO.SavePointId = sp.SavePoint.ID;

                    ((RestoreJobTaskDTO)DTO).InventoryNodeMoRef = sp.RestoreTargetHost.VirtualizationObjectRefID;
                    ((RestoreJobTaskDTO)DTO).InventoryNodeName = sp.RestoreTargetHost.Name;

                    DTO.InventorySourceConnectionId = sp.Connection.ID;
                    ((RestoreJobTaskDTO)DTO).InventorySourceName = sp.Connection.Host;
                    DTO.MachineName = sp.MachineName;

                    DTO.MachineUUID = (RestoredVm == null ? "" : RestoredVm.UUID);


                    base.Save();

                    Logger.Get().WriteObject("RestoreJobTask to be saved.", DTO, true);
                    _taskData.Save(DTO);
                }
                else
                {
                    Logger.Get().WriteError(string.Format("Savepoint was null; restore task {0} was not saved", ((RestoreJobTaskDTO)DTO).InventoryNodeName));
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("RJT save exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }
        }

        #endregion

        #region Queing

        /// <summary>
        /// Creation errors go only to the task's user log.
        /// </summary>
        public override void OnTaskCreationError(Exception ex)
        {
            _userLogger.WriteError(ex);
        }

        /// <summary>
        /// Returns false in every case.
        /// </summary>
        public bool IsDiskBeingWatched()
        {
            return false;
        }
        #endregion

        /// <summary>
        /// The worker is a background thread, so it does not keep the process alive. It is started
        /// before the sanity monitor, and Restore waits up to 20 s for the monitor's signal.
        /// </summary>
        public override void Run(TimeSpan sanityTimeout)
        {
            _restoreThread = new Thread(Restore)
            {
                Name = String.Format("RestoreTask {0}::{1}", Name, ID),
                IsBackground = true
            };
            _restoreThread.Start();
            SanityMonitor(sanityTimeout, _restoreThread);
        }

        /// <summary>
        /// False before Run creates the thread and after Restore returns.
        /// </summary>
        public override bool IsTaskThreadAlive
        {
            get
            {
                return _restoreThread != null && _restoreThread.IsAlive;
            }
        }

        /// <summary>
        /// Logs the queued message using the machine name stored on the DTO by the constructor.
        /// </summary>
        public override void OnTaskQueued()
        {
            _userLogger.WriteMessage(Localization.Properties.ixleVanCommonStrings.TaskQueuedForVM,
                                     DTO.MachineName);
        }





        #region IRestorejobTaskBE Members




        /// <summary>
        /// These explicit interface members forward to the base class so that callers holding the
        /// interface get the base values.
        /// </summary>
        Type IJobTaskBE<RestoreJobTaskBaseDTO>.DTOType
        {
            get { return base.DTOType; }
        }



        bool IJobTaskBE<RestoreJobTaskBaseDTO>.IsEmpty
        {
            get { return base.IsEmpty; }
        }

        object IJobTaskBE<RestoreJobTaskBaseDTO>.SyncRoot
        {
            get { return base.SyncRoot; }
        }

        #endregion




    }
}
