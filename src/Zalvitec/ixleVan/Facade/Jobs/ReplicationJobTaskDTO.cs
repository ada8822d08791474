using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Replication;

namespace Zalvitec.ixleVan.Facade.Jobs
{
    /// <summary>
    /// The replication of one virtual machine within a replication job.
    /// </summary>
    [Serializable]
    public class ReplicationJobTaskDTO : JobTaskDTO
    {
        public ReplicationJobTaskDTO(Guid parentJobID, string taskName, JobTaskStatusDTO status)
            : base(parentJobID, taskName, status)
        {
            TaskType = TaskTypes.Replication;
        }

        public ReplicationJobTaskDTO(Guid id)
            : base(id)
        {
            TaskType = TaskTypes.Replication;
        }

        public Guid TemplateVersionID { get; set; }

        public string ReplicaTemplateName { get; set; }

        public Guid SourceConnectionId { get; set; }

        public Guid TargetVcConnectionId { get; set; }

        public Guid TargetHostConnectionId { get; set; }

        public string TargetHostMoRefId { get; set; }

        public string InventoryNodeVirtualizationObjectId { get; set; }

        public string SourceVirtualMachineUuid { get; set; }

        public string TargetVirtualMachineUuid { get; set; }

        public string PrimaryTargetDatastoreUuid { get; set; }

        public string CIDXml { get; set; }

        public string CBTXml { get; set; }

        public bool IsPreseed { get; set; }

        public bool FailOver { get; set; }

        public bool TestFailOver { get; set; }

        public decimal BytesRead { get; set; }

        public decimal BytesWritten { get; set; }

        public Guid SourceVirtualApplianceId { get; set; }

        public Guid TargetVirtualApplianceId { get; set; }

        public TransportTypes? TransportTypeUsedSuccessfully { get; set; }

        public List<ReplicationNetworkMapping> NetworkMappings { get; set; }

        public List<ReplicationDiskMapping> DiskMappings { get; set; }

        public List<TransportTypeDTO> TransportFailoverList { get; set; }

        public ReplicationTechnologyTypes ReplicationTechnologyType { get; set; }

        public ReplicationFlagTypes ReplicationFlagType { get; set; }
    }
}
