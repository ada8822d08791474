/*
 * Abstract data-contract base for job templates. The KnownType attributes let the backup, restore
 * and replication template subclasses be serialized in its place. A template holds naming,
 * lifecycle flags, a schedule, a version id, an action and a list of notification strings, and
 * each subclass supplies its own JobType.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ixleVan.API.Types.Job
{
    [DataContract]
    [KnownType(typeof(BackupJobTemplate))]
    [KnownType(typeof(RestoreJobTemplate))]
    [KnownType(typeof(ReplicationJobTemplate))]
    public abstract class JobTemplate
    {

        /// <summary>
        /// Chains to the list constructor with a new empty list, so NotificationList starts empty
        /// rather than null.
        /// </summary>
        protected JobTemplate():this(new List<string>())
        {}

        /// <summary>
        /// Keeps the caller's list itself rather than a copy, and accepts null without checking.
        /// </summary>
        protected JobTemplate(List<string> notificationList)
        {
            this.notificationList = notificationList;
        }
        /// <summary>
        /// This initializer runs first, but the constructor body then overwrites it.
        /// </summary>
        private List<string> notificationList = new List<string>();
        
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public DateTime CreateDate { get; set; }

        [DataMember]
        public string JobName { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public bool IsCurrent { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }

        [DataMember]
        public bool IsEnabled { get; set; }

        [DataMember]
        public Schedule Schedule { get; set; }

        /// <summary>
        /// Abstract so that each subclass fixes its own value. ReplicationJobTemplate always
        /// returns Replication and ignores any assignment.
        /// </summary>
        [DataMember]
        public abstract JobType JobType { get;set;}

        [DataMember]
        public List<string> NotificationList
        {
            get { return notificationList; }
            // Copies the items into a new list, so later changes to the caller's list are not
            // seen. A null value is ignored and the current list is kept.
            set
            {
                if (value != null)
                {
                    notificationList = new List<string>();

                    foreach (string apID in value)
                    {
                        this.notificationList.Add(apID);
                    }
                }
            }
        }

        [DataMember]
        public Guid TemplateVersionID { get; set; }

        [DataMember]
        public JobActionType JobAction { get; set; }
    }
}
