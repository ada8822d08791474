/*
 * Holds the settings of a replication job template: the source VM, an optional seeded VM, target
 * datastore and host, network and disk mappings, replication technology, flags, and the source and
 * target appliance details and versions. The parameterless constructor builds a default template
 * by chaining into the full constructor, while the ID constructor sets nothing beyond what the
 * base does. Connection IDs, host and appliance names, versions, LastSnapshotUuid and IsFailedOver
 * are set only through their properties. ToString appends every field to the base description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Replication;

namespace Zalvitec.ixleVan.Facade.Jobs
{
    [Serializable]
    public class ReplicationJobTemplateDTO : JobTemplateDTO
    {
        public ReplicationJobTemplateDTO(Guid id) : base(id)
        {
        }
        /// <summary>
        /// Defaults are: enabled, no notification recipients, empty mapping lists, empty strings
        /// for the UUIDs, Differential technology, and the free-space check, compression and
        /// note-update flags. The replica name is a composite-format pattern;
        /// string.Format("{0}_Replica", "web01") would give "web01_Replica".
        /// </summary>
        public ReplicationJobTemplateDTO()
            : this(
            true, 
            new List<string>(), 
            "{0}_Replica", 
            string.Empty, 
            new List<ReplicationNetworkMapping>(), 
            string.Empty, 
            new List<ReplicationDiskMapping>(),
            ReplicationTechnologyTypes.Differential, 
            ReplicationFlagTypes.CheckDestinationFreeSpace | ReplicationFlagTypes.UseCompression | ReplicationFlagTypes.UpdateNotes,
            string.Empty) { }

        /// <summary>
        /// Stores each argument as given, including null lists, which ToString prints as "{ }".
        /// </summary>
        public ReplicationJobTemplateDTO(
            bool isEnabled,
            List<string> notificationList,
            string replicaTemplateName,
            string sourceVirtualMachineUuid,
            List<ReplicationNetworkMapping> networkMappings,
            string primaryTargetDatastoreUuid,
            List<ReplicationDiskMapping> diskMappings,
            ReplicationTechnologyTypes replicationTechnologyType, ReplicationFlagTypes replicationFlagType,
            string seededVirtualMachineUuid) :
            base(notificationList)
        {
            base.IsEnabled = isEnabled;
            ReplicaTemplateName = replicaTemplateName;
            SourceVirtualMachineUuid = sourceVirtualMachineUuid;
            NetworkMappings = networkMappings;
            PrimaryTargetDatastoreUuid = primaryTargetDatastoreUuid;
            DiskMappings = diskMappings;
            ReplicationTechnologyType = replicationTechnologyType;
            Flags = replicationFlagType;
            SeededVirtualMachineUuid = seededVirtualMachineUuid;
        }

        #region Properties

        public string ReplicaTemplateName { get; set; }

        /// <summary>
        /// No constructor sets the connection IDs, so they stay Guid.Empty until assigned.
        /// </summary>
        public Guid SourceConnectionId { get; set; }

        public Guid TargetVcConnectionId { get; set; }

        public Guid TargetHostConnectionId { get; set; }

        public string TargetHostMoRefId { get; set; }

        public string InventoryNodeVirtualizationObjectId { get; set; }

        public string InventoryNodeName { get; set; }

        public string SourceVirtualMachineUuid { get; set; }

        public string SeededVirtualMachineUuid { get; set; }

        public List<ReplicationNetworkMapping> NetworkMappings { get; set; }

        public string PrimaryTargetDatastoreUuid { get; set; }

        public string PrimaryTargetDatastoreName { get; set; }

        public List<ReplicationDiskMapping> DiskMappings { get; set; }

        public string LastSnapshotUuid { get; set; }

        public ReplicationTechnologyTypes ReplicationTechnologyType { get; set; }

        /// <summary>
        /// A bit set; the parameterless constructor combines three ReplicationFlagTypes values with
        /// |.
        /// </summary>
        public ReplicationFlagTypes Flags { get; set; }

        /// <summary>
        /// Always Replication for this class.
        /// </summary>
        public override JobTypes Type
        {
            get
            {
                return JobTypes.Replication;
            }
        }

        public Boolean IsFailedOver { get; set; }

        public string SourceHostName { get; set; }

        public string TargetHostName { get; set; }

        public string SourceVAName { get; set; }
        
        public string TargetVAName { get; set; }
        
        public Guid SourceVAId { get; set; }

        public Guid TargetVAId { get; set; }

        public Version SourceVersion { get; set; }

        public Version TargetVersion { get; set; }
        #endregion

        /// <summary>
        /// Each mapping prints inside braces, because "{{{0}}}" escapes the outer braces: two
        /// mappings that print as a and b give "{a} {b}", and a null list gives "{ }". Null strings
        /// and null Version values print as empty text.
        /// </summary>
        public override string ToString()
        {
            return base.ToString() + string.Format(" ReplicaTemplateName: {0} SourceConnectionId: {1} TargetVcConnectionId: {2} TargetHostConnectionId: {3} TargetHostMoRefId: {4} InventoryNodeVirtualizationObjectId: {5} InventoryNodeName: {6} SourceVirtualMachineUuid: {7} SeededVirtualMachineUuid: {8} NetworkMappings: [{9}] PrimaryTargetDatastoreUuid: {10} DiskMappings: [{11}] LastSnapshotUuid: {12} ReplicationTechnologyType: {13} Flags: {14} Type: {15} IsFailedOver: {16} SourceHostName: {17} TargetHostName: {18} SourceVAName: {19} TargetVAName: {20} SourceVAId: {21} TargetVAId: {22} SourceVersion: {23} TargetVersion: {24} ",
                ReplicaTemplateName,
                SourceConnectionId,
                TargetVcConnectionId,
                TargetHostConnectionId,
                TargetHostMoRefId,
                InventoryNodeVirtualizationObjectId,
                InventoryNodeName,
                SourceVirtualMachineUuid,
                SeededVirtualMachineUuid,
                NetworkMappings == null ? "{ }" : string.Join(" ", NetworkMappings.Select((each) => string.Format("{{{0}}}", each.ToString())).ToArray()),
                PrimaryTargetDatastoreUuid,
                DiskMappings == null ? "{ }" : string.Join(" ", DiskMappings.Select((each) => string.Format("{{{0}}}", each.ToString())).ToArray()),
                LastSnapshotUuid,
                ReplicationTechnologyType,
                Flags,
                Type,
                IsFailedOver,
                SourceHostName,
                TargetHostName,
                SourceVAName,
                TargetVAName,
                SourceVAId,
                TargetVAId,
                SourceVersion,
                TargetVersion);
        }
    }
}
