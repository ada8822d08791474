using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.Interfaces.Queues;
using Zalvitec.ixleVan.Facade.Enumerations.BackgroundScheduler;
using Zalvitec.ixleVan.Locks.Interfaces;

namespace Zalvitec.ixleVan.Facade.Interfaces.ResourceManager
{
    /// <summary>
    /// Hands out resources to queued tasks and reports their queue status. It also cancels,
    /// releases and lists the tasks and locks it tracks.
    /// </summary>
    public interface IResourceManager
    {
        /// <summary>
        /// Returns a task status for the given task.
        /// </summary>
        eTaskQueueStatus Acquire(IQueueTask task);

        /// <summary>
        /// Will release a resource from the manager and also remove the task from the running task queue. 
        /// This is called by the task queue processing to cleanup the task after completion or to 
        /// make way for other tasks. 
        /// </summary>
        void Release(IQueueTask task);

        /// <summary>
        /// systemInitiated lets the caller mark a cancel that was not requested by a user. The task
        /// is chosen by its ID only.
        /// </summary>
        bool Cancel(bool systemInitiated, Guid taskID);

        bool ResumeTestFailover(Guid taskID);

        void ReleaseAll();

        /// <summary>
        /// Lock descriptors come from the Locks library, so callers can inspect the locks without
        /// holding them.
        /// </summary>
        IEnumerable<ILockDescriptor> GetAllLocks();

        /// <summary>
        /// Returns list of all tasks that are still holding any resources (when hanging on in clean-up) or running in the queue (as seen by ResourceManager).
        /// </summary>
        IEnumerable<IRunningTask> GetAllTasks();
    }
}
