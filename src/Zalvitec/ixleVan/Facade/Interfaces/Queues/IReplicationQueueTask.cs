namespace Zalvitec.ixleVan.Facade.Interfaces.Queues
{
    /// <summary>
    /// Extends IQueueTask, so a replication task can be passed to IQueuer like any other queued
    /// task.
    /// </summary>
    public interface IReplicationQueueTask : IQueueTask
    {
        /// <summary>
        /// Normally used internally, but only exposed here to support maniuplation of tasks,
        /// such as Resuming from/ After Test Failover.  Please note that this RESUMES and is 
        /// NOT the same as StartTask() or Run() which handles starting a task lifecycle.
        /// </summary>
        /// <param name="message"></param>
        void ResumeTestFailover(string message);
    }
}
