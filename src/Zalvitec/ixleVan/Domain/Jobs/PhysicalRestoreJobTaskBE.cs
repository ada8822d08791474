/*
 * Runs one physical restore of a save point as a job task on its own background thread. The
 * constructor resolves the repository from the save point and opens the user log. Run starts the
 * thread on Restore and then hands the thread to SanityMonitor. Restore counts itself into the
 * job, waits for the sanity checker, validates, then builds and starts a restore engine, checking
 * for cancellation between steps. It always finishes by recording final status, saving unless
 * canceled, pulsing _timeoutLock and disposing the engine; cleanup sets the job's done event when
 * the last task leaves. Resource locks are built from the repository and task IDs.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Zalvitec.Logging;
using Zalvitec.RestoreOS.Interfaces;
using Zalvitec.Threading;
using Zalvitec.Common.ErrorHandler;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Engine;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Queues;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Locks.Interfaces;
using Zalvitec.ixleVan.Database.DataManager.Interface;

namespace Zalvitec.ixleVan.Domain.Jobs
{
    internal class PhysicalRestoreJobTaskBE : JobTaskBE<RestoreJobTaskBaseDTO>, IPhysicalRestoreJobTaskBE
    {

        private IRepositoryFactory _repositoryFactory;
        private IEngineFactory _engineFactory;
        /// <summary>
        /// Cleared after a non-canceled restore saves, so any later Save only logs an error and
        /// GetEngine returns null.
        /// </summary>
        private PhysicalRestoreSavePointDTO _restoreSavePoint;
        private IRepositoryBE _repository;
        private Thread _restoreThread;
        private ILockDescriptorFactory _lockFactory;
        private readonly ITaskDataManager _taskDataManager;

        #region Public properties

        protected IRepositoryFactory RepositoryFactory
        {
            get { return _repositoryFactory; }
        }

        protected IEngineFactory EngineFactory
        {
            get { return _engineFactory; }
        }

        protected ILockDescriptorFactory LockFactory
        {
            get { return _lockFactory; }
        }

        protected Thread RestoreThread
        {
            get { return _restoreThread; }
        }
        #endregion


        /// <summary>
        /// TargetSavePoint and its SavePoint must be non-null, since both are dereferenced here to
        /// look up the repository.
        /// </summary>
        public PhysicalRestoreJobTaskBE(PhysicalRestoreJobTaskDTO restoreTaskDTO, IEngineFactory engineFactory, IRepositoryFactory repositoryFactory, ISavePointFactory savepointFactory, ILockDescriptorFactory lockFactory, CacheManager cacheManager, IRestoreOSManager restoreManager, ITaskDataManager taskDataManager)
            : base(restoreTaskDTO, cacheManager)
        {
            _repositoryFactory = repositoryFactory;
            _engineFactory = engineFactory;
            _lockFactory = lockFactory;
            _taskDataManager = taskDataManager;

            _restoreSavePoint = restoreTaskDTO.TargetSavePoint;
            _repository = RepositoryFactory.GetRepository(_restoreSavePoint.SavePoint.RepositoryID);
            DTO.MachineName = _restoreSavePoint.MachineName;
            DTO.MachineUUID = _restoreSavePoint.MachineUUID.ToString();

            // The log opened here is closed by CleanupLogger at the end of Restore, and again by
            // Dispose.
            OpenUserLogForTask();
        }

        #region Public properties

        public PhysicalRestoreSavePointDTO RestoreSavePoint
        {
            get { return _restoreSavePoint; }
        }

        public IRepositoryBE Repository
        {
            get { return _repository; }
        }

        #endregion

        #region Overridden members

        public override void OnTaskQueued()
        {
            UserLog.WriteMessage(ixleVanCommonStrings.TaskQueuedForPM, DTO.MachineName);
        }

        public override void OnTaskCreationError(Exception ex)
        {
            UserLog.WriteError(ex);
        }

        public override void Run(TimeSpan sanityTimeout)
        {
            // A background thread does not keep the process alive; a task named "Nightly" with
            // some ID shows up as "RestoreTask Nightly::<ID>".
            _restoreThread = new Thread(Restore)
            {
                Name = String.Format("RestoreTask {0}::{1}", Name, ID),
                IsBackground = true
            };
            _restoreThread.Start();
            // Started after the thread, while Restore blocks in PrepLogger for up to 20 seconds
            // waiting on _sanityReady.
            SanityMonitor(sanityTimeout, _restoreThread);
        }

        public override bool IsTaskThreadAlive
        {
            // False before Run and after Dispose clears the field.
            get { return RestoreThread != null && RestoreThread.IsAlive; }
        }

        protected override void WriteUserLogHeader(Version version)
        {
            UserLog.WriteMessage(ixleVanCommonStrings.UserLogRestoreJobTask, ixleVanCommonStrings.ixleVanLongName, version, _restoreSavePoint.Connection.IpAddress, Repository.RepositoryName);
        }

        /// <summary>
        /// The only check is that the save point has a connection; any exception becomes a failed
        /// result with the generic message, after the detail goes to the user log.
        /// </summary>
        protected override TaskValidationResult ValidateTask()
        {
            try
            {
                _userLogger.WriteMessage(ixleVanCommonStrings.Startingtaskvalidation);

                if (_restoreSavePoint.Connection == null)
                {
                    return new TaskValidationResult(false, string.Format(ixleVanCommonStrings.Credentialsfornotfound, _restoreSavePoint.MachineName));
                }
            }
            catch (Exception ex)
            {
                _userLogger.WriteError(ex);
                return new TaskValidationResult(false, ixleVanCommonStrings.Generaltaskvalidationfailure);
            }

            _userLogger.WriteMessage(ixleVanCommonStrings.Endingtaskvalidationsuccess);
            return new TaskValidationResult(true, ixleVanCommonStrings.ValidationSucceeded);
        }

        /// <summary>
        /// The user log is closed only on explicit disposal, but the fields are cleared either way,
        /// so Repository and RestoreThread are null afterwards.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                CloseUserLogForTask();
            }

            _repositoryFactory = null;
            _restoreSavePoint = null;
            _repository = null;
            _restoreThread = null;
        }
        #endregion

        /// <summary>
        /// Locks are keyed by ID. If the repository ID equals the task ID, AddLock throws for
        /// "TASK"; the catch only logs, so just the repository lock is returned.
        /// </summary>
        protected override List<ILockDescriptor> CreateResourceLocks()
        {
            Dictionary<object, ILockDescriptor> locks = new Dictionary<object, ILockDescriptor>();

            try
            {
                // Use the repository and the task as resource locks.
                AddLock(locks, "REPOSITORY", Repository.ID);
                AddLock(locks, "TASK", ID);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("RJT resource lock exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }

            // Return the lock descriptors.
            return new List<ILockDescriptor>(locks.Values);
        }

        /// <summary>
        /// Thread entry point. The finally block runs cleanup even when preparation or the restore
        /// throws; the logger is closed before CleanupTask decrements the job count and fires the
        /// finished event.
        /// </summary>
        protected virtual void Restore()
        {
            try
            {
                // Prepare
                PrepTask();
                PrepLogger();
                StartedOn = DateTime.Now;

                using (RunRestoreTask runtask = new RunRestoreTask(this))
                {
                    this.Restore(runtask);
                }
            }
            finally
            {
                CleanupLogger();
                CleanupTask();
            }
        }

        protected virtual void Restore(RunRestoreTask runtask)
        {
            try
            {
                // Progress value passed to CancelCheck only for its log message: 20 after the
                // engine is built, 30 after it starts.
                int currenablewindow = 10;
                UserLog.WriteMessage(ixleVanCommonStrings.Beginningrestoretaskfor, _restoreSavePoint.Connection.IpAddress);

                // Validate the restore task is ok. If not, fail the task.
                if (!CheckIsTaskValid())
                {
                    // Returning inside the try still runs the finally block, so a failed
                    // validation still gets a completion time, a saved status and a pulse.
                    return;
                }

                // If the save point or its SavePoint is null, GetEngine returns null and Start
                // throws; the catch below turns that into a failed task.
                _engine = GetEngine();
                currenablewindow += 10;
                if (CancelCheck(currenablewindow)) return;
                _engine.Start();
                currenablewindow += 10;
                if (CancelCheck(currenablewindow)) return;
                
                // Status may already be Failed by this point, set by code holding this task, such
                // as the engine built with it. Only an untouched status becomes Success.
                if (Status.Status != TaskStatusTypes.Failed)
                {
                    Status.Status = TaskStatusTypes.Success;
                }
            }
            catch (Exception ex)
            {
                string errorMessage = ex.Message;
                Logger.Get().WriteError("RJT restore exception: {0}", errorMessage);
                Logger.Get().WriteError(ex);
                UserLog.WriteMessage(Zalvitec.Common.ErrorHandler.ErrorHandlerBase.ToUserString(ex));
                InitFailTask(errorMessage);
            }
            finally
            {
                // Runs on every exit path, including early returns for validation failure or
                // cancellation.
                FinishedOn = Status.Completed = DateTime.Now;

                if (IsCanceled)
                {
                    // Cancellation overrides Success or Failed.
                    Status.Status = TaskStatusTypes.Stopped;
                }

                Status.State = TaskStateTypes.Completed;

                // A canceled task neither raises the status event nor persists its outcome.
                if (!IsCanceled)
                {
                    FireStatusChangeEvent();

                    if (_restoreSavePoint != null)
                    {
                        Save();
                        _restoreSavePoint = null;
                    }
                }

                // PulseMonitor resets IsCanceled, so it must come after the cancellation checks
                // above.
                PulseMonitor();
                DisposeEngine(_engine);
            }
        }

        #region Private methods

        private IRestoreEngine GetEngine()
        {
            IRestoreEngine engine = null;

            if (_restoreSavePoint != null && _restoreSavePoint.SavePoint != null)
            {
                engine = EngineFactory.BuildRestoreEngine(_restoreSavePoint.SavePoint, this, UserLog);
            }

            return engine;
        }

        /// <summary>
        /// While this count is non-zero, the job's DoneEvent stays unset; CleanupTask undoes it.
        /// </summary>
        private void PrepTask()
        {
            // Increment the nondisposable-tasks count.
            Interlocked.Increment(ref _job.NonDisposableTasks);
        }

        private void PrepLogger()
        {
            Logger.Get().WriteSeparator();
            Logger.Get().EnterThread();

            // The wait has a 20-second limit, and its result is ignored, so the task continues
            // even if the sanity checker never signals.
            Logger.Get().WriteDebug("About to wait for the sanity checker to notify us it has started.");
            // Wait for the sanity checker to notify us it has initialized.
            _sanityReady.WaitOne(20000);
            Logger.Get().WriteDebug("Sanity checker has notified us it has started, we are continuing to run the task.");
        }

        private void CleanupTask()
        {
            // Only the last task to finish signals the job; for example, with two tasks running,
            // the first decrement gives 1 and nothing is set.
            if (Interlocked.Decrement(ref _job.NonDisposableTasks) == 0)
            {
                _job.DoneEvent.Set();
            }

            FireTaskFinishedEvent();
        }

        private void CleanupLogger()
        {
            CloseUserLogForTask();
            Logger.Get().LeaveThread();
            Logger.Get().WriteSeparator();
        }

        private bool CheckIsTaskValid()
        {
            TaskValidationResult vResult = ValidateTask();

            if (!vResult.Result)
            {
                // Write that the task is not valid, fail the task and stop.
                Logger.Get().WriteError("Task validation failed for " + Name + ", reason: " + vResult.Message);
                // FailTask is the base-class failure path for validation; exceptions during the
                // restore go through InitFailTask instead.
                FailTask(vResult.Message);
                return false;
            }

            return true;
        }

        private bool CancelCheck(int progress)
        {
            if (IsCanceled)
            {
                Logger.Get().WriteMessage(String.Format(ixleVanCommonStrings.CancelDetectedExitingTask, progress));
                return true;
            }
            return false;
        }

        /// <summary>
        /// Mirrors the error onto the newest child task. With three children, index 2 is marked
        /// Failed; with none, only the parent status changes.
        /// </summary>
        private void InitFailTask(string errorMessage)
        {
            Status.Error = errorMessage;
            Status.Status = TaskStatusTypes.Failed;

            int lastChild = Status.ChildTasks.Count;

            if (lastChild > 0)
            {
                Status.ChildTasks[lastChild - 1].Status = TaskStatusTypes.Failed;
                Status.ChildTasks[lastChild - 1].Error = errorMessage;
            }
        }

        private void PulseMonitor()
        {
            // Monitor.Pulse throws unless the caller holds _timeoutLock's monitor, so the pulse
            // happens inside the timed lock; it wakes a thread waiting on that object.
            using (TimedLock timedLock = RetryingTimedLock.Lock(_timeoutLock, "PhysicalRestoreJobTaskBE.Restore", "_timeoutLock"))
            {
                // Pulse the monitor to release it.
                Debug = Debug + "PhysicalRestoreJobTaskBE.Backup - Pulsing _timeoutLock";
                Monitor.Pulse(_timeoutLock);
                IsCanceled = false;
                Debug = Debug + "PhysicalRestoreJobTaskBE.Backup - Pulsing _timeoutLock";
            }
        }

        private void DisposeEngine(IEngine engine)
        {
            // Setting the parameter to null does not clear the _engine field.
            if (engine != null)
            {
                engine.Dispose();
                engine = null;
            }
        }

        /// <summary>
        /// A duplicate ID throws rather than overwriting, so each resource gets exactly one
        /// semaphore descriptor.
        /// </summary>
        private void AddLock(Dictionary<object, ILockDescriptor> locks, string key, Guid id)
        {
            if (!locks.ContainsKey(id))
            {
                ILockDescriptor lockDescriptor = LockFactory.GetSemaphoreLockDescriptor(key, 0, id);
                locks.Add(id, lockDescriptor);
            }
            else
            {
                throw new Exception(string.Format("Failure creating {0} lock, duplicate ID found '{1}'.", key, id));
            }
        }

        /// <summary>
        /// The primary method for saving an exsisting business entity to our persistent store.
        /// </summary>
        public override void Save()
        {
            // Copies the save point's identifiers into the DTO, runs the base save, then persists
            // the DTO through the task data manager. Failures, including a null connection, are
            // logged and not rethrown.
            try
            {
                if (_restoreSavePoint != null)
                {
                    DTO.SavePointId = _restoreSavePoint.SavePoint.ID;
                    DTO.InventorySourceConnectionId = _restoreSavePoint.Connection.ID;
                    DTO.MachineName = _restoreSavePoint.MachineName;
                    DTO.MachineUUID = _restoreSavePoint.MachineUUID.ToString();
                    base.Save();

                    Logger.Get().WriteObject("RestoreJobTask to be saved.", DTO, true);

                    _taskDataManager.Save(DTO);
                }
                else
                {
                    Logger.Get().WriteError(string.Format("Savepoint was null; physical restore task was not saved"));
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("PRJT save exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }
        }

        #endregion
    }
}
