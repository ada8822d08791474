/*
 * Declares a task queue with a main queue and a deferred set, each counted separately and
 * together. Tasks enter through Enqueue or Defer, are checked and removed by Guid through IsQueued
 * and Discard, are taken out with Dequeue, and are cleared with Flush.
 */
namespace Zalvitec.ixleVan.Facade.Interfaces.Queues
{
    using System;

    public interface IQueuer
    {
        #region Properties
        int TotalCount { get; }
        int QueueCount { get; }
        int DeferredCount { get; }
        #endregion

        #region Queuing Methods
        void Enqueue(IQueueTask queueTask);
        void Defer(IQueueTask queueTask);
        IQueueTask Discard(Guid taskID);
        Boolean IsQueued(Guid taskID);
        IQueueTask Dequeue();    
        void Flush();
        #endregion
    }
}
