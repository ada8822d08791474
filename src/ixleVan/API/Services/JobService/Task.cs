/*
 * Concrete data-contract base for the units of work inside a Job. The KnownType attributes let
 * VMBackupTask, VMRestoreTask and VMReplicationTask be serialized wherever a Task is declared,
 * such as in Job.JobTasks. A task holds its identity, parent job id, status, priority, timing and
 * target VM.
 */
#region Namespaces

using System;
using System.Runtime.Serialization;
using ixleVan.API.Services.Common.Enumerations;
using ixleVan.API.Services.JobService.Backup;
using ixleVan.API.Services.JobService.Replication;
using ixleVan.API.Services.JobService.Restore;

#endregion

namespace ixleVan.API.Services.JobService
{
    [KnownType( typeof( VMBackupTask ) )]
    [KnownType( typeof( VMRestoreTask ) )]
    [KnownType( typeof( VMReplicationTask ) )]
    [DataContract]
    public class Task
    {
        [DataMember]
        public string TaskName { get; set; }

        [DataMember]
        public string Id { get; set; }

        /// <summary>
        /// A Guid, whereas Job.Id is a string.
        /// </summary>
        [DataMember]
        public Guid ParentJobID { get; set; }

        [DataMember]
        public TaskStatus Status { get; set; }

        [DataMember]
        public int TaskPriority { get; set; }

        [DataMember]
        public bool RunImmediateIgnoreLocks { get; set; }

        [DataMember]
        public DateTime StartedOn { get; set; }

        [DataMember]
        public DateTime FinishedOn { get; set; }

        [DataMember]
        public string Step { get; set; }

        /// <summary>
        /// VMReplicationTask exposes this same value again as SourceVirtualMachineUuid.
        /// </summary>
        [DataMember]
        public string VmUUID { get; set; }

        [DataMember]
        public string VmName { get; set; }

        [DataMember]
        public bool FiberToLanFailOver { get; set; }

     
        /// <summary>
        /// Virtual, but neither VMBackupTask nor VMReplicationTask overrides it, so for them it is
        /// a plain settable property.
        /// </summary>
        [DataMember]
        public virtual TaskType TaskType { get; set; }
    }
}
