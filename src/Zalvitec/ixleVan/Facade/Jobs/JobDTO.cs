/*
 * Abstract job record holding name, timing, state, status, priority and a task list. Both
 * constructors set priority 0 and clear RunImmediateIgnoreLocks. Subclasses supply JobType.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Repositories;

namespace Zalvitec.ixleVan.Facade.Jobs
{
    [Serializable]
    public abstract class JobDTO : DTOBase
    {
        protected JobDTO()
        {
            Priority = 0;
            RunImmediateIgnoreLocks = false;
        }

        protected JobDTO(Guid id) : base(id)
        {
            Priority = 0;
            RunImmediateIgnoreLocks = false;
        }

        public string Name { get; set; }

        public string Description { get; set; }

        public DateTime StartedOn { get; set; }

        public DateTime FinishedOn { get; set; }

        public JobStateTypes State { get; set; }

        public JobStatusTypes Status { get; set; }

        /// <summary>
        /// The restore job base class returns JobTypes.Restore.
        /// </summary>
        public abstract JobTypes JobType { get; }

        public int Priority { get; set; }

        public bool RunImmediateIgnoreLocks { get; set; }

        public Guid TemplateVersionID { get; set; }

        /// <summary>
        /// Not created by either constructor, so it is null until assigned.
        /// </summary>
        public List<JobTaskDTO> JobTasks { get; set; }

        public string Error { get; set; }

        /// <summary>
        /// Leaves out Description, Error, RunImmediateIgnoreLocks and the task list.
        /// </summary>
        public override string ToString()
        {
            return string.Format("[Job-> Name:{0}, StartedOn:{1}, FinishedOn:{2}, State:{3}, Status:{4}, JobType:{5}, Priority:{6}, TemplateVersionID:{7}]", Name, StartedOn, FinishedOn, State, Status, JobType, Priority, TemplateVersionID);
        }
    }
}
