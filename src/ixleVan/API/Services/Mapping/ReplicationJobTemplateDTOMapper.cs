/*
 * Converts replication job templates in both directions between the API's ReplicationJobTemplate
 * and the facade's ReplicationJobTemplateDTO. ToDTO lets the inherited MapToDTO fill the common
 * template fields into a DTO built from the template's Id as a Guid. It then copies the
 * replication fields and converts the flag and technology enums by name. FromDTO first runs
 * JobTemplateDTOMapper.FromDTO. A thin request copies only the scalar replication fields and the
 * two enums. A full request also builds the network and disk mapping lists through the NonDTO
 * mappers, and the transport failover list through DescriptorMapper.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.DTO;
using ixleVan.API.Types.Job;
using ixleVan.API.Types.Common;
using ixleVan.API.Services.Mapping.NonDTO;

namespace ixleVan.API.Services.Mapping
{
    public class ReplicationJobTemplateDTOMapper : JobTemplateDTOMapper
    {
        /// <summary>
        /// Converts a <see cref="ReplicationJobTemplate"/> back into a <see cref="ReplicationJobTemplateDTO"/>
        /// </summary>
        public override T ToDTO<T>(object descriptor)
        {
            ReplicationJobTemplate desc = descriptor as ReplicationJobTemplate;

            if (desc == null)
                throw new ArgumentException("Can only operate on ReplicationJobTemplate and return ReplicationJobTemplateDTO.");

            // desc.Id must be Guid text: new Guid throws FormatException on other text and
            // ArgumentNullException on null. The cast throws InvalidCastException if MapToDTO
            // returns anything other than a ReplicationJobTemplateDTO.
            ReplicationJobTemplateDTO foreignDTO = (ReplicationJobTemplateDTO)MapToDTO(desc, new ReplicationJobTemplateDTO(new Guid(desc.Id)));

            foreignDTO.ReplicaTemplateName = desc.ReplicaTemplateName;
            foreignDTO.SourceConnectionId = desc.SourceConnectionId;
            foreignDTO.TargetVcConnectionId = desc.TargetVcConnectionId;
            foreignDTO.TargetHostConnectionId = desc.TargetHostConnectionId;
            foreignDTO.InventoryNodeVirtualizationObjectId = desc.InventoryNodeVirtualizationObjectId;
            foreignDTO.InventoryNodeName = desc.InventoryNodeName;
            foreignDTO.SourceVirtualMachineUuid = desc.SourceVirtualMachineUuid;
            foreignDTO.SeededVirtualMachineUuid = desc.SeededVirtualMachineUuid;
            foreignDTO.PrimaryTargetDatastoreUuid = desc.PrimaryTargetDatastoreUuid;
            foreignDTO.LastSnapshotUuid = desc.LastSnapshotUuid;
            // Flags and technology type move by name: the API value's ToString is parsed into the
            // facade enum, so every name used on the API side must exist there or Enum.Parse
            // throws ArgumentException.
            foreignDTO.Flags = (ReplicationFlagTypes)Enum.Parse(typeof(ReplicationFlagTypes), desc.Flags.ToString());
            foreignDTO.ReplicationTechnologyType = (ReplicationTechnologyTypes)Enum.Parse(typeof(ReplicationTechnologyTypes), desc.ReplicationTechnologyType.ToString());
            // the network and disk mappings and the transport failover list are set by the caller (UpdateReplicationJob)

            return (foreignDTO as T);
        }

        public override T FromDTO<T>(Zalvitec.Common.DTO.DTOBase dto, bool thin)
        {            
            ReplicationJobTemplate vapiObject = base.FromDTO<ReplicationJobTemplate>(dto, thin);
            ReplicationJobTemplateDTO replicationJobTemplateDTO = dto as ReplicationJobTemplateDTO;

            if (vapiObject == null || replicationJobTemplateDTO == null)
                throw new ArgumentException("Can only operate on ReplicationJobTemplateDTO and return ReplicationJobTemplate.");

            // The thin path returns before any mapping list is read, so a thin result keeps
            // NetworkMappings, DiskMappings and TransportFailover as the base mapper left them.
            if (thin)
                return GetThinReplicationJobTemplate(replicationJobTemplateDTO, vapiObject) as T;
            
            List<NetworkMapping> networkMaps = new List<NetworkMapping>();
            List<DiskMapping> diskMaps = new List<DiskMapping>();

            // Any failure while converting network mappings, including a null NetworkMappings
            // collection, is rethrown with a message naming the list, and the original is kept as
            // InnerException.
            try
            {
                foreach (Zalvitec.ixleVan.Facade.Replication.ReplicationNetworkMapping o in replicationJobTemplateDTO.NetworkMappings)
                {
                    // A null entry in the DTO list becomes a null element here, since
                    // ReplicationNetworkMapper.ToVapiObject returns null for null.
                    networkMaps.Add(ReplicationNetworkMapper.ToVapiObject(o));
                }
            }
            catch (Exception e)
            {
                throw new Exception("Unable to add to NetworkMapping list", e);
            }

            // Disk mappings are handled the same way: a failure is wrapped with its own message,
            // and a null entry stays null.
            try
            {
                foreach (Zalvitec.ixleVan.Facade.Replication.ReplicationDiskMapping o in replicationJobTemplateDTO.DiskMappings)
                {
                    diskMaps.Add(ReplicationDiskMapper.ToVapiObject(o));                    
                }
            }
            catch (Exception e)
            {
                throw new Exception("Unable to add to DiskMapping list", e);
            }
            
            vapiObject.ReplicaTemplateName = replicationJobTemplateDTO.ReplicaTemplateName;
            vapiObject.SourceConnectionId = replicationJobTemplateDTO.SourceConnectionId;
            vapiObject.TargetVcConnectionId = replicationJobTemplateDTO.TargetVcConnectionId;
            vapiObject.TargetHostConnectionId = replicationJobTemplateDTO.TargetHostConnectionId;
            vapiObject.InventoryNodeVirtualizationObjectId = replicationJobTemplateDTO.InventoryNodeVirtualizationObjectId;
            vapiObject.InventoryNodeName = replicationJobTemplateDTO.InventoryNodeName;
            vapiObject.SourceVirtualMachineUuid = replicationJobTemplateDTO.SourceVirtualMachineUuid;
            vapiObject.SeededVirtualMachineUuid = replicationJobTemplateDTO.SeededVirtualMachineUuid;
            vapiObject.PrimaryTargetDatastoreUuid = replicationJobTemplateDTO.PrimaryTargetDatastoreUuid;
            vapiObject.LastSnapshotUuid = replicationJobTemplateDTO.LastSnapshotUuid;
            // This is the reverse of the by-name conversion in ToDTO: the facade name is parsed
            // into the facade enum and then cast to the API enum by underlying value.
            vapiObject.Flags = (ReplicationFlags)Enum.Parse(typeof(Zalvitec.ixleVan.Facade.Jobs.ReplicationFlagTypes), replicationJobTemplateDTO.Flags.ToString());
            vapiObject.ReplicationTechnologyType = (ixleVan.API.Types.Job.ReplicationTypes)Enum.Parse(typeof(Zalvitec.ixleVan.Facade.Jobs.ReplicationTechnologyTypes), replicationJobTemplateDTO.ReplicationTechnologyType.ToString());
            // The lists are assigned only after both loops succeed, so a conversion failure leaves
            // these properties unset on the result.
            vapiObject.NetworkMappings = networkMaps;
            vapiObject.DiskMappings = diskMaps;

            // Each transport type is converted through DescriptorMapper with thin set to false;
            // this branch is reached only when thin is false anyway.
            List<TransportType> list = new List<TransportType>();
            foreach (Zalvitec.ixleVan.Facade.DTO.TransportTypeDTO tt in replicationJobTemplateDTO.TransportFailoverList)
            {
                list.Add(DescriptorMapper.FromDTO<TransportType>(tt, false));
            }

            vapiObject.TransportFailover = list;

            return vapiObject as T;

        }

        /// <summary>
        /// Copies the ten scalar replication fields and the two enums onto the object the base
        /// mapper produced, and returns that same instance without touching any collection. Its
        /// assignments duplicate those in FromDTO's full path, so a new scalar field must be added
        /// in both places.
        /// </summary>
        private static ReplicationJobTemplate GetThinReplicationJobTemplate(ReplicationJobTemplateDTO DTO, ReplicationJobTemplate vapiObject)
        {
            vapiObject.ReplicaTemplateName = DTO.ReplicaTemplateName;
            vapiObject.SourceConnectionId = DTO.SourceConnectionId;
            vapiObject.TargetVcConnectionId = DTO.TargetVcConnectionId;
            vapiObject.TargetHostConnectionId = DTO.TargetHostConnectionId;
            vapiObject.InventoryNodeVirtualizationObjectId = DTO.InventoryNodeVirtualizationObjectId;
            vapiObject.InventoryNodeName = DTO.InventoryNodeName;
            vapiObject.SourceVirtualMachineUuid = DTO.SourceVirtualMachineUuid;
            vapiObject.SeededVirtualMachineUuid = DTO.SeededVirtualMachineUuid;
            vapiObject.PrimaryTargetDatastoreUuid = DTO.PrimaryTargetDatastoreUuid;
            vapiObject.LastSnapshotUuid = DTO.LastSnapshotUuid;
            vapiObject.Flags = (ReplicationFlags)Enum.Parse(typeof(Zalvitec.ixleVan.Facade.Jobs.ReplicationFlagTypes), DTO.Flags.ToString());
            vapiObject.ReplicationTechnologyType = (ixleVan.API.Types.Job.ReplicationTypes)Enum.Parse(typeof(Zalvitec.ixleVan.Facade.Jobs.ReplicationTechnologyTypes), DTO.ReplicationTechnologyType.ToString());

            return vapiObject;
        }
    }
}
