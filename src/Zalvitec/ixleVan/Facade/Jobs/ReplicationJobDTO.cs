using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Replication;

namespace Zalvitec.ixleVan.Facade.Jobs
{
    /// <summary>
    /// A run of a replication job template.
    /// </summary>
    [Serializable]
    public class ReplicationJobDTO : JobDTO
    {
        public ReplicationJobDTO()
        { }

        public ReplicationJobDTO(Guid id) : base(id)
        { }

        public string ReplicaTemplateName { get; set; }

        public Guid SourceConnectionId { get; set; }

        public Guid TargetVcConnectionId { get; set; }

        public Guid TargetHostConnectionId { get; set; }

        public string TargetHostMoRefId { get; set; }

        public string InventoryNodeVirtualizationObjectId { get; set; }

        public string InventoryNodeName { get; set; }

        public string SourceVirtualMachineUuid { get; set; }

        public string TargetVirtualMachineUuid { get; set; }

        public string SeededVirtualMachineUuid { get; set; }

        public string PrimaryTargetDatastoreUuid { get; set; }

        public string CIDXml { get; set; }

        public List<ReplicationNetworkMapping> NetworkMappings { get; set; }

        public List<ReplicationDiskMapping> DiskMappings { get; set; }

        public List<TransportTypeDTO> TransportFailoverList { get; set; }

        public ReplicationTechnologyTypes ReplicationTechnologyType { get; set; }

        public ReplicationFlagTypes ReplicationFlagType { get; set; }

        public override JobTypes JobType
        {
            get { return JobTypes.Replication; }
        }
    }
}
