/*
 * Serializable description of a backup job. It holds the disks to include, the target
 * repositories, retention and space-saving settings, the VMs to exclude or target, and the
 * inventory source. The field-backed collections start as empty lists when the object is created
 * with new.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ixleVan.API.Types.Common;
using ixleVan.API.Types.Storage;

namespace ixleVan.API.Types.Job
{
    [DataContract]
    public class BackupJobTemplate : JobTemplate
    {
        [DataMember]
        public List<int> IncludedDisks { get { return includedDisks; } set { includedDisks = value; } }
        [DataMember]
        public List<Repository> TargetRepositories { get { return targetRepositories; } set { targetRepositories = value; } }
        [DataMember]
        public int RetentionPolicySavePoints { get; set; }
        [DataMember]
        public BackupFlags Flags { get; set; }
        [DataMember]
        public int SpaceSavingCountThreshhold { get; set; }
        [DataMember]
        public int SpaceSavingPercentSizeThreshhold { get; set; }
        [DataMember]
        public SpaceSavingTechnologyType SpaceSavingTechnologyType { get; set; }
        [DataMember]
        public List<string> ExcludedVMs { get { return excludedVMs; } set { excludedVMs = value; } }
        /// <summary>
        /// The getter always reports Backup and the setter discards its input, so a deserialized
        /// value cannot change the job type.
        /// </summary>
        [DataMember]
        public override JobType JobType { get { return Types.Job.JobType.Backup; } set { } }

        [DataMember]
        public Guid InventorySourceId { get; set; }
        [DataMember]
        public string InventorySourceName { get; set; }
        [DataMember]
        public string InventoryNodeVirtualizationObjectId { get; set; }
        [DataMember]
        public string InventoryNodeName { get; set; }
        [DataMember]
        public Guid BackupGroupID { get; set; }
        /// <summary>
        /// Has no initializer, so it stays null until assigned.
        /// </summary>
        [DataMember]
        public List<string> TargetVMIDs { get; set; }
        [DataMember]
        public TransportConfiguration TransportConfiguration { get; set; }

        /// <summary>
        /// DataContractSerializer does not run field initializers. After deserialization, a list
        /// member missing from the data leaves its field null.
        /// </summary>
        private List<Repository> targetRepositories = new List<Repository>();
        private List<int> includedDisks = new List<int>();
        private List<string> excludedVMs = new List<string>();
    }
}
