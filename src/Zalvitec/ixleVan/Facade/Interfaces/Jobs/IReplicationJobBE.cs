using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Facade.Interfaces.Jobs
{
    /// <summary>
    /// A replication job. Source connection, inventory node and both machine UUIDs are read-only
    /// here. Template name, mappings and replication type and flag can be reassigned.
    /// </summary>
    public interface IReplicationJobBE :
        IJobBE
    {
        string ReplicaTemplateName { get; set; }

        System.Guid SourceConnectionId { get; }
        
        string InventoryNodeVirtualizationObjectId { get; }

        string InventoryNodeName { get; }

        string SourceVirtualMachineUuid { get; }

        string TargetVirtualMachineUuid { get; }

        /// <summary>
        /// These are plain List instances, so callers can change entries in place without going
        /// through the setter.
        /// </summary>
        System.Collections.Generic.List<Replication.ReplicationNetworkMapping> NetworkMappings { get; set; }

        System.Collections.Generic.List<Replication.ReplicationDiskMapping> DiskMappings { get; set; }

        Zalvitec.ixleVan.Facade.Jobs.ReplicationTechnologyTypes ReplicationTechnologyType { get; set; }

        Zalvitec.ixleVan.Facade.Jobs.ReplicationFlagTypes ReplicationFlagType { get; set; }

        /// <summary>
        /// Runs the failover on the target
        /// </summary>
        /// <param name="synchronizeBeforeFailover"></param>
        void RunFailover(bool synchronizeBeforeFailover);

        /// <summary>
        /// Runs the test failover on the target
        /// </summary>
        void RunTestFailover(bool enableNetwork);

        /// <summary>
        /// resumes from test failover
        /// </summary>
        void ResumeFromTestFailover();
    }
}
