/*
 * Job template for replication. It stores the source and target connections, the inventory node,
 * the source and seeded VM UUIDs, network and disk mappings, a primary target datastore, a list of
 * transports, the last snapshot UUID, and the technology and flags. Its JobType is fixed to
 * Replication.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ixleVan.API.Types.Job
{
    [DataContract]
    public class ReplicationJobTemplate : JobTemplate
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
        public String InventoryNodeVirtualizationObjectId { get; set; }

        [DataMember]
        public String InventoryNodeName { get; set; }

        [DataMember]
        public String SourceVirtualMachineUuid { get; set; }

        [DataMember]
        public String SeededVirtualMachineUuid { get; set; }

        [DataMember]
        public List<ixleVan.API.Types.Common.NetworkMapping> NetworkMappings { get; set; }

        [DataMember]
        public string PrimaryTargetDatastoreUuid { get; set; }

        [DataMember]
        public List<ixleVan.API.Types.Common.DiskMapping> DiskMappings { get; set; }

        [DataMember]
        public List<TransportType> TransportFailover { get; set; }

        [DataMember]
        public String LastSnapshotUuid { get; set; }

        [DataMember]
        public ReplicationTypes ReplicationTechnologyType { get; set; }

        /// <summary>
        /// Named ReplicationFlagType on ReplicationJob and VMReplicationTask.
        /// </summary>
        [DataMember]
        public ReplicationFlags Flags { get; set; }

        [DataMember]
        public override JobType JobType
        {
            get
            {
                return JobType.Replication;
            }
            // The setter discards its value, so neither deserialization nor mapping can change
            // this template's JobType.
            set
            {}
        }
    }
}
