/*
 * Declares a unit of queued work. It carries an id, a priority, a tag and a cancel flag, lists the
 * locks it needs, reports whether it is ready, and runs under a sanity timeout. It can be
 * canceled, failed or discarded, and it raises events when it finishes or needs a lock at run
 * time.
 */
namespace Zalvitec.ixleVan.Facade.Interfaces.Queues
{
    using System;
    using System.Collections.Generic;
    using Zalvitec.ixleVan.Locks;
    using Zalvitec.ixleVan.Locks.Interfaces;

    public interface IQueueTask
    {
        void Run(TimeSpan SanityTimeout);
        void Cancel(bool systemInitiated, String message);
        object Tag { get; set; }
        int Priority { get; set; }
        Guid ID { get; }
        bool IsTaskThreadAlive { get; }
        bool RunImmediateIgnoreLocks { get; set; }
        bool IsCanceled { get; set; }

        /// <summary>
        /// GetRequiredLocks and IsReadyToRun are the checks available before Run, and
        /// RunImmediateIgnoreLocks is a separate settable flag for bypassing locks.
        /// </summary>
        List<ILockDescriptor> GetRequiredLocks();
        bool IsReadyToRun();
        void FailTask(String message);

        event EventHandler<EventArgs> OnTaskFinished;
        event EventHandler<DynamicLockDescriptorArgs> DynamicLockRequired;
        void DiscardTask();
        void OnTaskQueued();
    }
}
