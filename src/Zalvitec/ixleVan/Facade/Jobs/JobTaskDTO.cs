/*
 * Abstract record of one task within a job, holding priority, parent job ID, name, type, status,
 * timing and machine details. One constructor links the task to its parent job with a name and
 * status. The other only passes an ID to the base.
 */
using System;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;


namespace Zalvitec.ixleVan.Facade.Jobs
{
    [Serializable]
    public abstract class JobTaskDTO : DTOBase
    {
        public int TaskPriority { get; set; }

        public bool RunImmediateIgnoreLocks { get; set; }
        public Guid ParentJobID { get; set; }

        /// <summary>
        /// Defaults to empty so tasks made with the ID constructor have a non-null name.
        /// </summary>
        private string _taskName = string.Empty;
        public string TaskName
        {
            get { return _taskName; }
            set { _taskName = value; }
        }
        public TaskTypes TaskType { get; set; }
        public JobTaskStatusDTO Status { get; set; }
        public DateTime StartedOn { get; set; }
        public DateTime FinishedOn { get; set; }

        public string Step { get; set; }
        public string MachineUUID { get; set; }

        /// <summary>
        /// Gets or sets the name of the machine.
        /// </summary>
        /// <value>The name of the machine.</value>
        public string MachineName { get; set; }
        public bool FiberToLanFailover { get; set; }

        /// <summary>
        /// Does not pass an ID to the base, so the base parameterless constructor runs. The given
        /// name is stored as is, even when null.
        /// </summary>
        protected JobTaskDTO(Guid parentJobID, string taskName, JobTaskStatusDTO status)
        {
            _taskName = taskName;
            TaskPriority = 0;            
            RunImmediateIgnoreLocks = false;
            ParentJobID = parentJobID;
            Status = status;
        }

        /// <summary>
        /// ParentJobID stays Guid.Empty and Status stays null until set.
        /// </summary>
        protected JobTaskDTO(Guid id) : base(id)
        {
            TaskPriority = 0;
            RunImmediateIgnoreLocks = false;
        }
    }
}
