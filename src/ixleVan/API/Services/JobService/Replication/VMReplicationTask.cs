/*
 * Task subtype holding the per-VM settings of a replication: connections, target VM and datastore,
 * network and disk mappings, technology, flags and a template version id. Its source VM UUID is
 * not stored separately. SourceVirtualMachineUuid reads and writes the inherited VmUUID, so both
 * names refer to one value.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ixleVan.API.Types.Common;
using ixleVan.API.Types.Job;

#endregion

namespace ixleVan.API.Services.JobService.Replication
{
    [DataContract]
    public class VMReplicationTask : Task
    {
        [DataMember]
        public String ReplicaTemplateName { get; set; }

        [DataMember]
        public Guid SourceConnectionId { get; set; }

        [DataMember]
        public Guid TargetVcConnectionId { get; set; }

        [DataMember]
        public Guid TargetHostConnectionId { get; set; }

        [DataMember]
        public string InventoryNodeVirtualizationObjectId { get; set; }

        /// <summary>
        /// An alias for Task.VmUUID. Both are data members, so the same UUID is serialized under
        /// two names, and on deserialization whichever one is set last wins.
        /// </summary>
        [DataMember]
        public String SourceVirtualMachineUuid
        {
            get { return VmUUID; }
            set { VmUUID = value; }
        }

        [DataMember]
        public String TargetVirtualMachineUuid { get; set; }

        [DataMember]
        public List<NetworkMapping> NetworkMappings { get; set; }

        [DataMember]
        public String PrimaryTargetDatastoreUuid { get; set; }

        [DataMember]
        public List<DiskMapping> DiskMappings { get; set; }

        [DataMember]
        public string CIDXml { get; set; }

        [DataMember]
        public string CBTXml { get; set; }

        [DataMember]
        public ReplicationTypes ReplicationTechnologyType { get; set; }

        [DataMember]
        public ReplicationFlags ReplicationFlagType { get; set; }

        /// <summary>
        /// The same Guid type as JobTemplate.TemplateVersionID.
        /// </summary>
        [DataMember]
        public Guid TemplateVersionID { get; set; }
    }
}
