/*
 * Progress snapshot of a task, exposed as a data contract, that holds a tree of child statuses
 * through ChildTasks. TaskStatusDTOMapper builds it from a JobTaskStatusDTO. Most members are
 * plain auto-properties; only ChildTasks carries logic.
 */
using System;
using ixleVan.API.Services.Common.Enumerations;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ixleVan.API.Services.JobService
{
    [DataContract]
    public class TaskStatus
    {
        /// <summary>
        /// Backing list for ChildTasks. It can be null until the getter first runs, which is why it
        /// is read through the property.
        /// </summary>
        private System.Collections.Generic.List<TaskStatus> _childTasks;

        [DataMember]
        public string Id
        {
            get;
            set;
        }

        [DataMember]
        public decimal PercentComplete
        {
            get;
            set;
        }

        [DataMember]
        public decimal ByteRead
        {
            get;
            set;
        }

        [DataMember]
        public decimal BytesWritten
        {
            get;
            set;
        }

        [DataMember]
        public decimal BytesReadPerSecond
        {
            get;
            set;
        }

        [DataMember]
        public decimal BytesWrittenPerSecond
        {
            get;
            set;
        }

        [DataMember]
        public decimal SampleRate
        {
            get;
            set;
        }

        [DataMember]
        public long Duration
        {
            get;
            set;
        }

        [DataMember]
        public string Error
        {
            get;
            set;
        }

        [DataMember]
        public TaskStateType State
        {
            get;
            set;
        }

        [DataMember]
        public TaskStatusType Status
        {
            get;
            set;
        }

        [DataMember]
        public System.Collections.Generic.List<TaskStatus> ChildTasks
        {
            get
            {
                // Lazy creation means readers, including a mapper that calls Add, never see null,
                // even on an instance the serializer created without running constructors.
                if (_childTasks == null)
                {
                    _childTasks = new System.Collections.Generic.List<TaskStatus>();
                }

                return _childTasks;
            }
            set
            {
                // A null value is ignored and leaves the current children as they are. Otherwise
                // the items are copied into the existing list instead of replacing it, so a status
                // holding three children that is given a two-item list ends with exactly those
                // two.
                if (value != null)
                {
                    // Reading through the property here ensures _childTasks exists before the Add
                    // below.
                    ChildTasks.Clear();
                    foreach (TaskStatus TaskStatus in value)
                    {
                        _childTasks.Add(TaskStatus);
                    }
                }
            }
        }

        [DataMember]
        public DateTime StartTime
        {
            get; set;
        }

        [DataMember]
        public DateTime EndTime
        {
            get; set;
        }

        [DataMember]
        public string Name
        {
            get; set;
        }
    }
}
