/*
 * Holds the criteria of a saved job search: a name, a template type and optional filters on job
 * type, statuses, dates, source, repository, group, template and VM name. The ID constructor
 * starts a new template with default flags. The copy constructor builds a duplicate marked
 * UnChanged.
 */
using System;
using Zalvitec.Common;
using Zalvitec.Common.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class JobSearchTemplateDTO : DTOBase
    {
        /// <summary>
        /// IsDeleted starts as false and IsCurrent as true. IsEnabled and HasRecurrence stay null,
        /// which is distinct from false for these nullable flags. Every filter property starts
        /// null.
        /// </summary>
        public JobSearchTemplateDTO(Guid id)
            : base(id)
        {
            IsDeleted = false;
            IsCurrent = true;
            IsEnabled = null;
            HasRecurrence = null;
        }

        /// <summary>
        /// Copies every property, ID included. Each is a value type, a nullable value or a string,
        /// so the copy shares no mutable state with its source. A null argument throws
        /// NullReferenceException at the first read.
        /// </summary>
        public JobSearchTemplateDTO(JobSearchTemplateDTO jobSearchTemplateDTO)
            : base(DTOState.UnChanged)
        {
            ID = jobSearchTemplateDTO.ID;
            Name = jobSearchTemplateDTO.Name;
            JobSearchTemplateType = jobSearchTemplateDTO.JobSearchTemplateType;
            JobStatusType = jobSearchTemplateDTO.JobStatusType;
            JobType = jobSearchTemplateDTO.JobType;
            TaskStatusType = jobSearchTemplateDTO.TaskStatusType;
            FromDate = jobSearchTemplateDTO.FromDate;
            ToDate = jobSearchTemplateDTO.ToDate;
            RepositoryId = jobSearchTemplateDTO.RepositoryId;
            InventorySourceConnectionId = jobSearchTemplateDTO.InventorySourceConnectionId;
            TemplateId = jobSearchTemplateDTO.TemplateId;
            VirtualMachineName = jobSearchTemplateDTO.VirtualMachineName;
            BackupGroupID = jobSearchTemplateDTO.BackupGroupID;
            TemplateVersionId = jobSearchTemplateDTO.TemplateVersionId;
            IsEnabled = jobSearchTemplateDTO.IsEnabled;
            IsDeleted = jobSearchTemplateDTO.IsDeleted;
            IsCurrent = jobSearchTemplateDTO.IsCurrent;
            HasRecurrence = jobSearchTemplateDTO.HasRecurrence;
        }

        public string Name { get; set; }

        public JobSearchTemplateType JobSearchTemplateType { get; set; }

        public JobTypes? JobType { get; set; }

        public JobStatusTypes? JobStatusType { get; set; }

        public TaskStatusTypes? TaskStatusType { get; set; }

        public DateTime? FromDate { get; set; }

        public DateTime? ToDate { get; set; }

        public Guid? InventorySourceConnectionId { get; set; }

        public string VirtualMachineName { get; set; }

        public Guid? RepositoryId { get; set; }

        public Guid? BackupGroupID { get; set; }

        public Guid? TemplateId { get; set; }

        public Guid? TemplateVersionId { get; set; }

        public bool? IsEnabled { get; set; }

        public bool? IsDeleted { get; set; }

        public bool? IsCurrent { get; set; }

        public bool? HasRecurrence { get; set; }
    }
}
