/*
 * Contract for a task queue runner: Start and Stop control the scheduler, tasks are queued,
 * discarded, cancelled or checked by Guid, limits arrive as configuration DTOs, and the held
 * resource locks and running tasks can be listed.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Queues;
using Zalvitec.ixleVan.Facade.Interfaces.ResourceManager;
using Zalvitec.ixleVan.Locks.Interfaces;

namespace Zalvitec.ixleVan.Facade.Interfaces
{
    public interface IBackgroundScheduler
    {
        void Start();
        void Stop();

        bool Cancel(bool systemInitiated, List<Guid> taskIDs);
        bool ResumeTestFailover(Guid taskID);
        void QueueTask(IQueueTask task);
        IQueueTask DiscardTask(Guid taskID);
        bool IsTaskQueued(Guid taskID);

        void SetResourceLimits(ConfigOptionsResourcesDTO limits);
        void SetTaskLimits(ConfigOptionsTimeoutDTO limits);

        IEnumerable<ILockDescriptor> GetResourceLocks();
        IEnumerable<IRunningTask> GetResourceTasks();
    }
}
