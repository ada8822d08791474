using System;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Scheduling;


namespace Zalvitec.ixleVan.Facade.Jobs
{
    /// <summary>
    /// Base class used for restoring a downloaded backup.
    /// </summary>
    [Serializable]
    public abstract class RestoreJobBaseDTO : JobDTO
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public RestoreJobBaseDTO()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="id">The job's unique ID.</param>
        public RestoreJobBaseDTO(Guid id) : base(id)
        {
        }

        /// <summary>
        /// Gets or sets the recurrence type of this job.
        /// </summary>
        public RestoreRecurrenceTypes RestoreRecurrenceType { get; set; }

        /// <summary>
        /// Gets or sets the restore job type.
        /// </summary>
        public RestoreFlagTypes RestoreFlagType { get; set; }

        /// <summary>
        /// Gets the job type.
        /// </summary>
        /// <value>The type of the job.</value>
        public override JobTypes JobType
        {
            get { return JobTypes.Restore; }
        }

        /// <summary>
        /// Gets or sets a collection of save points to be restored.
        /// </summary>
        public RestoreSavePointSetDTO SavePoints { get; set; }
    }
}
