/*
 * Keeps the running tasks in a dictionary keyed by task ID. Most reads and changes of the
 * dictionary take _runningTasksLock through RetryingTimedLock. Adding a task subscribes to its
 * DynamicLockRequired event, which forwards extra lock descriptors to the lock service under that
 * task's shared lock ID; removing a task unsubscribes. Only RemoveAllTasks and AuditRunningTasks
 * release shared locks through the lock service; RemoveTask just drops the entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.Logging;
using Zalvitec.Threading;
using Zalvitec.ixleVan.Facade.Interfaces.Queues;
using Zalvitec.ixleVan.Facade.Interfaces.ResourceManager;
using Zalvitec.ixleVan.Locks;
using Zalvitec.ixleVan.Locks.Interfaces;

namespace Zalvitec.ixleVan.Domain.ResourceManager
{
    /// <summary>
    /// A collection of RunningTask objects
    /// SERVICE ONLY NAMESPACE
    /// </summary>
    internal class RunningTasks : IRunningTasks
    {
        /// <summary>
        /// Keyed by task ID. Each value's ID equals its key, since AddTask uses task.ID for both.
        /// </summary>
        protected Dictionary<Guid, IRunningTask> _runningTasks;
        private readonly ILockService _lockService;
        /// <summary>
        /// The lock object for every RetryingTimedLock call in this class.
        /// </summary>
        protected object _runningTasksLock = new object();

        public RunningTasks(ILockService lockService)
        {
            _lockService = lockService;
            _runningTasks = new Dictionary<Guid, IRunningTask>();
        }

        /// <summary>
        /// task.Task must be non-null, since its event is subscribed. A duplicate ID is logged and
        /// ignored: the first entry stays and the event is not subscribed a second time, so the
        /// handler runs once per event.
        /// </summary>
        public void AddTask(IRunningTask task)
        {
            Logger.Get().WriteMessage("RunningTasks.AddTask() - Enter");
            using (TimedLock lockThis = RetryingTimedLock.Lock(_runningTasksLock, "RunningTasks.AddTask", "_runningTasksLock"))
            {
                Logger.Get().WriteDebug("AddTask - Acquired _runningTasksLock");
                if (!_runningTasks.ContainsKey(task.ID))
                {
                    task.Task.DynamicLockRequired += Task_DynamicLockRequired;

                    // add it to the pool 
                    _runningTasks.Add(task.ID, task);

                    Logger.Get().WriteDebug("RunningTasks.AddTask() - Added " + task.ID + " pool count=" +
                                            _runningTasks.Count);
                }
                else
                {
                    Logger.Get().WriteDebug("RunningTasks.AddTask() - Warning: TaskID Already Exists!!! " + task.ID);
                }
            }
            Logger.Get().WriteMessage("RunningTasks.AddTask() - Exit");
        }

        /// <summary>
        /// An unknown ID does nothing. The handler is detached before removal, so the removed
        /// task's later lock requests no longer reach the lock service. The shared lock is not
        /// released here.
        /// </summary>
        public void RemoveTask(Guid taskID)
        {
            Logger.Get().WriteMessage("RunningTasks.RemoveTask() - Enter");
            using (TimedLock lockThis = RetryingTimedLock.Lock(_runningTasksLock, "RunningTasks.RemoveTask", "_runningTasksLock"))
            {
                Logger.Get().WriteDebug("RemoveTask - Acquired _runningTasksLock");
                if (_runningTasks.ContainsKey(taskID))
                {
                    IRunningTask runningTask;
                    _runningTasks.TryGetValue(taskID, out runningTask);
                    if (runningTask != null && runningTask.Task != null)
                    {
                        runningTask.Task.DynamicLockRequired -= Task_DynamicLockRequired;
                    }

                    _runningTasks.Remove(taskID);
                    Logger.Get().WriteDebug("RunningTasks.RemoveTask() - Removed " + taskID + " pool count=" +
                                            _runningTasks.Count);
                }
            }
            Logger.Get().WriteMessage("RunningTasks.RemoveTask() - Exit");
        }

        /// <summary>
        /// With releaseResources false, the entries are only cleared: no handlers are detached, no
        /// locks released and no tasks cancelled.
        /// </summary>
        public void RemoveAllTasks(bool releaseResources)
        {
            Logger.Get().WriteMessage("Entered RemoveAllTasks()");

            // Dispose in finally releases the lock even if Unlock or Cancel throws. In that case
            // Clear is skipped and the remaining entries are not processed.
            TimedLock lockThis = RetryingTimedLock.Lock(_runningTasksLock, "RunningTasks.RemoveAllTasks", "_runningTasksLock");
            try
            {
                Logger.Get().WriteDebug("Acquired _runningTasksLock");
                if (releaseResources)
                {
                    Logger.Get().WriteDebug("releaseResources==true");

                    // Values must be RunningTask instances, because the loop variable is typed as
                    // RunningTask.
                    foreach (RunningTask loopVariable in _runningTasks.Values)
                    {
                        RunningTask runningTask = loopVariable;
                        if (runningTask.Task != null)
                        {
                            runningTask.Task.DynamicLockRequired -= Task_DynamicLockRequired;
                        }

                        Logger.Get().WriteDebug("Trying to unlock:{0}", runningTask.SharedLockID.ToString());
                        // The shared lock is released before the task is cancelled, and also when
                        // its thread has already ended.
                        _lockService.Unlock(runningTask.SharedLockID);
                        
                        if (runningTask.Task != null && runningTask.Task.IsTaskThreadAlive)
                        {
                            Logger.Get().WriteDebug("Cancelling still-running task: {0} during RemoveAllTask", runningTask.Task.ID);
                            // Only tasks whose thread is still alive are cancelled, with "Service
                            // shutdown." as the reason.
                            runningTask.Task.Cancel(true, "Service shutdown.");
                        }
                    }
                }

                Logger.Get().WriteDebug("Clearing _runningTask");
                _runningTasks.Clear();
            }
            finally
            {
                lockThis.Dispose();
            }

            Logger.Get().WriteMessage("Leaving RemoveAllTasks()");
        }

        /// <summary>
        /// Drops every entry whose Task is null or whose thread has ended, releasing its shared
        /// lock first.
        /// </summary>
        public void AuditRunningTasks()
        {
            List<Guid> deadTasks = new List<Guid>();
            Logger.Get().WriteMessage("RunningTasks.AuditRunningTasks() - Number of running tasks: " + _runningTasks.Count);

            TimedLock lockThis = RetryingTimedLock.Lock(_runningTasksLock, "RunningTasks.AuditRunningTasks", "_runningTasksLock");
            try
            {
                Logger.Get().WriteDebug("Running Task Audit - _runningTasksLock acquired ");
                foreach (RunningTask runningTask in _runningTasks.Values)
                {
                    Logger.Get().WriteDebug("Running Task Audit - current task: {0} ", runningTask.ID);
                    if (runningTask.Task == null || !runningTask.Task.IsTaskThreadAlive)
                    {
                        // Unlocks during the scan but removes entries in a second loop, because
                        // removing from a Dictionary while enumerating its Values throws
                        // InvalidOperationException.
                        _lockService.Unlock(runningTask.SharedLockID);
                        deadTasks.Add(runningTask.ID);
                    }
                }

                foreach (Guid id in deadTasks)
                {
                    if (_runningTasks.ContainsKey(id))
                    {
                        _runningTasks.Remove(id);
                        Logger.Get().WriteDebug("RunningTasks.AuditRunningTasks() - Removed " + id + " pool count=" + _runningTasks.Count);
                    }
                }

                Logger.Get().WriteMessage("RunningTasks.AuditRunningTasks() - Audit complete. Cleaned " + deadTasks.Count + " Final running task count " + _runningTasks.Count);
            }
            finally
            {
                lockThis.Dispose();
            }
        }

        /// <summary>
        /// Returns null for an unknown ID.
        /// </summary>
        public object GetSharedLockID(Guid taskID)
        {
            object returnValue = null;
            IRunningTask runningTask;

            using (TimedLock lockThis = RetryingTimedLock.Lock(_runningTasksLock, "RunningTasks.GetSharedLockID", "_runningTasksLock"))
            {
                Logger.Get().WriteDebug("GetSharedLockID - _runningTasksLock acquired ");

                _runningTasks.TryGetValue(taskID, out runningTask);
                if (runningTask != null)
                {
                    Logger.Get().WriteDebug("GetSharedLockID - _runningTasks has this task ID: {0}", taskID);
                    returnValue = runningTask.SharedLockID;          
                }
                else
                {
                    Logger.Get().WriteDebug("GetSharedLockID - _runningTasks does not have this task ID: {0}", taskID);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// Returns a copy of the values so callers can enumerate it without holding the lock; the
        /// task objects inside it are shared, not copied.
        /// </summary>
        public List<IRunningTask> GetRunningTasks()
        {
            List<IRunningTask> returnValue;
            using (TimedLock lockThis = RetryingTimedLock.Lock(_runningTasksLock, "RunningTasks.GetRunningTasks", "_runningTasksLock"))
            {
                Logger.Get().WriteDebug("GetRunningTasks - _runningTasksLock acquired ");
                returnValue = _runningTasks.Values.ToList();
            }

            return returnValue;
        }

        public IQueueTask GetRunningTask(Guid taskID)
        {
            IQueueTask returnValue = null;
            IRunningTask runningTask;

            using (TimedLock lockThis = RetryingTimedLock.Lock(_runningTasksLock, "RunningTasks.GetRunningTask", "_runningTasksLock"))
            {
                Logger.Get().WriteDebug("GetRunningTask - _runningTasksLock acquired ");
                _runningTasks.TryGetValue(taskID, out runningTask);
                if (runningTask != null)
                {
                    Logger.Get().WriteDebug("GetRunningTask - _runningTasks has this task ID: {0}", taskID);
                    returnValue = runningTask.Task;
                }
                else
                {
                    Logger.Get().WriteDebug("GetRunningTask - _runningTasks does not have this task ID: {0}", taskID);
                }
            }

            return returnValue;
        }

        /// <summary>
        /// True whenever the ID is registered, whether or not its thread is still alive.
        /// </summary>
        public bool IsTaskRunning(Guid taskID)
        {
            bool returnValue = false;

            if (_runningTasks.ContainsKey(taskID))
            {
                returnValue = true;
            }

            Logger.Get().WriteDebug("IsTaskRunning - Task ID: {0} is running: {1}", taskID, returnValue);

            return returnValue;
        }

        /// <summary>
        /// Runs on whatever thread raises the event. A sender that is not an IQueueTask is logged
        /// and ignored.
        /// </summary>
        private void Task_DynamicLockRequired(object sender, DynamicLockDescriptorArgs e)
        {
            IQueueTask task = sender as IQueueTask;
            if (task == null)
            {
                Logger.Get().WriteWarning("RunningTasks::Task_DynamicLockRequired() - sender is not of type IQueueTask, unable to perform dynamic lock.");
                return;
            }

            Logger.Get().WriteDebug("RunningTasks::Task_DynamicLockRequired() - Task: " + task.ID + " attempting dynamic lock.");
            // GetSharedLockID takes _runningTasksLock itself. For a task no longer registered it
            // returns null, and that null is passed to AppendLocks as is.
            object sharedLockId = GetSharedLockID(task.ID);
            // The response is only logged; the handler returns nothing to the task.
            var lockResponse = _lockService.AppendLocks(sharedLockId, e.Descriptors);
            Logger.Get().WriteDebug(
                "RunningTasks::Task_DynamicLockRequired() - Task: {0} dynamic lock result: {1}, Message: {2}",
                task.ID,
                lockResponse.Response,
                lockResponse.FailedDescriptorMessage);
        }
    }
}
