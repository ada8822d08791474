using System;
using Zalvitec.ixleVan.Facade.Enumerations;


namespace Zalvitec.ixleVan.Facade.Jobs
{
    [Serializable]
    public abstract class RestoreJobTaskBaseDTO : JobTaskDTO
    {
        /// <summary>
        /// Another name for the DTO's ID, read-only.
        /// </summary>
        public Guid TaskId
        {
            get { return ID; }
        }
        public Guid SavePointId { get; set; }
        public Guid InventorySourceConnectionId { get; set; }
        

        /// <summary>
        /// Constructor that assigns the parent restore job, name and status of the task.
        /// </summary>
        /// <param name="restoreJobID">The ID of the parent restore job.</param>
        /// <param name="taskName">The name of the task.</param>
        /// <param name="status">The status of the task.</param>
        protected RestoreJobTaskBaseDTO(Guid restoreJobID, string taskName, JobTaskStatusDTO status)
            : base(restoreJobID, taskName, status)
        {
            // Only this constructor sets TaskType to Restore. The ID-only constructor leaves it at
            // the enum default.
            TaskType = TaskTypes.Restore;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="id">The task ID.</param>
        protected RestoreJobTaskBaseDTO(Guid id) : base(id)
        {
        }
    }
}
