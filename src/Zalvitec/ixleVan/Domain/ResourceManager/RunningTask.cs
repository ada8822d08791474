/*
 * Pairs a task ID with its queue task and the shared lock ID its locks are held under. The values
 * are set at construction and afterwards only read through the properties.
 */
using System;
using Zalvitec.ixleVan.Facade.Interfaces.Queues;
using Zalvitec.ixleVan.Facade.Interfaces.ResourceManager;

namespace Zalvitec.ixleVan.Domain.ResourceManager
{
    /// <summary>
    /// Represents a running task in the Resource Manager
    /// SERVICE ONLY NAMESPACE
    /// </summary>
    public class RunningTask : IRunningTask
    {
        protected Guid _id;
        protected IQueueTask _task;
        protected object _sharedLockID;

        /// <summary>
        /// Leaves Task and SharedLockID null; RunningTasks.AuditRunningTasks treats a null Task as
        /// dead.
        /// </summary>
        public RunningTask(Guid id)
        {
            _id = id;
            _task = null;
        }

        /// <summary>
        /// Takes the ID from task, so task must not be null.
        /// </summary>
        public RunningTask(IQueueTask task, object sharedLockID)
        {
            _id = task.ID;
            _task = task;
            _sharedLockID = sharedLockID;
        }

        #region IRunningTask Members

        public Guid ID
        {
            get { return _id; }
        }

        public IQueueTask Task
        {
            get { return _task; }
        }

        public object SharedLockID
        {
            get { return _sharedLockID; }
        }

        #endregion
    }
}
