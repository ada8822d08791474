/*
 * Declares a Guid-keyed registry of running tasks: add, remove one or all (optionally releasing
 * resources), audit, and look tasks up by id.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.Interfaces.Queues;

namespace Zalvitec.ixleVan.Facade.Interfaces.ResourceManager
{
    public interface IRunningTasks
    {
        void AddTask(IRunningTask task);

        void RemoveTask(Guid taskID);

        void RemoveAllTasks(bool releaseResources);

        void AuditRunningTasks();

        object GetSharedLockID(Guid taskID);

        IQueueTask GetRunningTask(Guid taskID);

        bool IsTaskRunning(Guid taskID);

        List<IRunningTask> GetRunningTasks();
    }

    public interface IRunningTask
    {
        Guid ID { get; }

        IQueueTask Task { get; }

        /// <summary>
        /// Typed as object, so any kind of lock key fits; GetSharedLockID returns the same type for
        /// a task id.
        /// </summary>
        object SharedLockID { get; }
    }
}
