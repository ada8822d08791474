/*
 * Abstract data-contract base for jobs. The three KnownType attributes let the restore, backup and
 * replication subclasses be serialized wherever a Job is declared. A job holds its identity,
 * timing, state and status, the id of the template it came from, and its tasks.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ixleVan.API.Services.Common.Enumerations;
using ixleVan.API.Services.JobService.Backup;
using ixleVan.API.Services.JobService.Replication;
using ixleVan.API.Services.JobService.Restore;
using ixleVan.API.Types.Job;

#endregion

namespace ixleVan.API.Services.JobService
{
    [DataContract]
    [KnownType( typeof( RestoreJob ) )]
    [KnownType( typeof( BackupJob ) )]
    [KnownType( typeof( ReplicationJob ) )]
    public abstract class Job
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string JobName { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public DateTime StartedOn { get; set; }

        [DataMember]
        public DateTime CompletedOn { get; set; }

        [DataMember]
        public JobStateType JobState { get; set; }

        [DataMember]
        public JobStatusType JobStatus { get; set; }

        /// <summary>
        /// A Guid, although JobTemplate.Id is a string.
        /// </summary>
        [DataMember]
        public Guid ParentJobTemplateID { get; set; }

        /// <summary>
        /// Each entry may be any of Task's known subtypes. No constructor creates this list, so it
        /// stays null until it is assigned.
        /// </summary>
        [DataMember]
        public List<Task> JobTasks { get; set; }

        [DataMember]
        public string Step { get; set; }

        /// <summary>
        /// A plain settable property, unlike JobTemplate.JobType, which each subclass fixes.
        /// </summary>
        [DataMember]
        public JobType JobType { get; set; }
    }
}
