/*
 * Job subtype carrying the settings of a VM replication run. It holds the source connection and
 * two target connections (vCenter and host), the inventory node, and the source, target and seeded
 * VM UUIDs. It also holds per-device network and disk mappings, a primary target datastore, and
 * the replication technology and flags. Its members largely mirror ReplicationJobTemplate.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ixleVan.API.Types.Common;
using ixleVan.API.Types.Job;

namespace ixleVan.API.Services.JobService.Replication
{
    [DataContract]
    public class ReplicationJob : Job
    {
        [DataMember]
        public string SeededVirtualMachineUuid { get; set; }

        [DataMember]
        public string ReplicaTemplateName { get; set; }

        [DataMember]
        public Guid SourceConnectionId { get; set; }

        [DataMember]
        public Guid TargetVcConnectionId { get; set; }

        [DataMember]
        public Guid TargetHostConnectionId { get; set; }

        [DataMember]
        public string InventoryNodeVirtualizationObjectId { get; set; }

        [DataMember]
        public string InventoryNodeName { get; set; }

        [DataMember]
        public string SourceVirtualMachineUuid { get; set; }

        [DataMember]
        public string TargetVirtualMachineUuid { get; set; }

        /// <summary>
        /// Each entry pairs a device key with a target network device name. The list stays null
        /// until it is assigned.
        /// </summary>
        [DataMember]
        public List<NetworkMapping> NetworkMappings { get; set; }

        [DataMember]
        public string PrimaryTargetDatastoreUuid { get; set; }

        /// <summary>
        /// Each entry sends one device key to a target datastore UUID, alongside
        /// PrimaryTargetDatastoreUuid.
        /// </summary>
        [DataMember]
        public List<DiskMapping> DiskMappings { get; set; }

        [DataMember]
        public string CIDXml { get; set; }

        [DataMember]
        public ReplicationTypes ReplicationTechnologyType { get; set; }

        /// <summary>
        /// Named Flags on ReplicationJobTemplate, so the two property names differ.
        /// </summary>
        [DataMember]
        public ReplicationFlags ReplicationFlagType { get; set; }
    }
}
