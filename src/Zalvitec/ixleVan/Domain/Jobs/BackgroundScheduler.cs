using System;
using System.Collections.Generic;
using System.Threading;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Domain.ResourceManager;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations.BackgroundScheduler;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Queues;
using Zalvitec.ixleVan.Facade.Interfaces.ResourceManager;
using Zalvitec.ixleVan.Locks.Interfaces;

namespace Zalvitec.ixleVan.Domain.Jobs
{
    /// <summary>
    /// Runs queued tasks in the background: a thread takes the tasks from the queue in priority order and asks the
    /// resource manager to start each one (it locks the task's resources first); a task whose resources are busy is
    /// deferred and tried again on the next pass; a finished task's resources are released.
    /// </summary>
    public class BackgroundScheduler<T> : IBackgroundScheduler where T : IQueuer, new()
    {
        private const int PollIntervalMilliseconds = 1000;
        private readonly T _queue = new T();
        private readonly AutoResetEvent _wake = new AutoResetEvent(false);
        private readonly object _threadLock = new object();
        private Thread _thread;
        private volatile bool _running;

        /// <summary>
        /// Starts the tasks and holds their resource locks.
        /// </summary>
        public IResourceManager ResourceManager { get; set; }

        public void Start()
        {
            lock (_threadLock)
            {
                if (_running)
                    return;
                _running = true;
                _thread = new Thread(Schedule) { IsBackground = true, Name = "BackgroundScheduler" };
                _thread.Start();
            }
        }

        public void Stop()
        {
            Thread thread;
            lock (_threadLock)
            {
                if (!_running)
                    return;
                _running = false;
                thread = _thread;
                _thread = null;
            }
            _wake.Set();
            if (thread != Thread.CurrentThread)
                thread.Join();
        }

        public bool Cancel(bool systemInitiated, List<Guid> taskIDs)
        {
            bool result = true;
            foreach (Guid taskID in taskIDs)
                result &= ResourceManager.Cancel(systemInitiated, taskID);
            return result;
        }

        public bool ResumeTestFailover(Guid taskID)
        {
            return ResourceManager.ResumeTestFailover(taskID);
        }

        public void QueueTask(IQueueTask task)
        {
            task.OnTaskQueued();
            _queue.Enqueue(task);
            _wake.Set();
        }

        public IQueueTask DiscardTask(Guid taskID)
        {
            return _queue.Discard(taskID);
        }

        public bool IsTaskQueued(Guid taskID)
        {
            return _queue.IsQueued(taskID);
        }

        public void SetResourceLimits(ConfigOptionsResourcesDTO limits)
        {
            ResourceLimits.SetMaxLimits(limits);
            _wake.Set();
        }

        public void SetTaskLimits(ConfigOptionsTimeoutDTO limits)
        {
            TaskLimits.SetTaskLimits(limits);
        }

        public IEnumerable<ILockDescriptor> GetResourceLocks()
        {
            return ResourceManager.GetAllLocks();
        }

        public IEnumerable<IRunningTask> GetResourceTasks()
        {
            return ResourceManager.GetAllTasks();
        }

        private void Schedule()
        {
            while (_running)
            {
                _wake.WaitOne(PollIntervalMilliseconds);
                if (!_running || ResourceManager == null)
                    continue;

                // the deferred tasks go back into the queue and each queued task gets one try per pass
                _queue.Flush();
                int count = _queue.QueueCount;
                for (int index = 0; index < count && _running; index++)
                {
                    IQueueTask task = _queue.Dequeue();
                    if (task == null)
                        break;
                    try
                    {
                        if (!task.IsReadyToRun())
                        {
                            _queue.Defer(task);
                            continue;
                        }
                        task.OnTaskFinished += OnTaskFinished;
                        eTaskQueueStatus status = ResourceManager.Acquire(task);
                        if (status != eTaskQueueStatus.Started)
                            task.OnTaskFinished -= OnTaskFinished;
                        if (status == eTaskQueueStatus.Skipped || status == eTaskQueueStatus.Defer)
                            _queue.Defer(task);
                        else if (status == eTaskQueueStatus.Failed)
                            task.DiscardTask(); // never run: its job hears that it finished
                    }
                    catch (Exception ex)
                    {
                        Logger.Get().WriteError("BackgroundScheduler - task {0} could not be started: {1}", task.ID, ex.Message);
                        Logger.Get().WriteError(ex);
                        task.FailTask(ex.Message);
                    }
                }
            }
        }

        private void OnTaskFinished(object sender, EventArgs e)
        {
            IQueueTask task = (IQueueTask)sender;
            task.OnTaskFinished -= OnTaskFinished;
            ResourceManager.Release(task);
            _wake.Set();
        }
    }
}
