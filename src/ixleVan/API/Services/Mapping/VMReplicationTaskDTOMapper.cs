/*
 * Maps a facade ReplicationJobTaskDTO to the API's VMReplicationTask. TaskDTOMapper first fills
 * the fields common to all tasks. This class then converts the network and disk mappings item by
 * item, marks the task as a replication task, and copies the replication identifiers, XML blobs
 * and enum settings, translating the enums by name.
 */
using System;
using ixleVan.API.Services.JobService;
using Zalvitec.ixleVan.Facade.Jobs;
using ixleVan.API.Types.Job;
using ixleVan.API.Services.JobService.Replication;
using ixleVan.API.Types.Common;
using ixleVan.API.Services.Mapping.NonDTO;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.Replication;
using ixleVan.API.Services.Common.Enumerations;

namespace ixleVan.API.Services.Mapping
{
    public class VMReplicationTaskDTOMapper : TaskDTOMapper
    {
        public override T FromDTO<T>(Zalvitec.Common.DTO.DTOBase dto, bool thin)
        {
            // The base mapping runs before the type check below, so that check covers both the
            // base result and the incoming DTO type.
            VMReplicationTask repTask = base.FromDTO<VMReplicationTask>(dto, thin);
            ReplicationJobTaskDTO repTaskDTO = dto as ReplicationJobTaskDTO;
            if (repTask == null || repTaskDTO == null)
            {
                throw new ArgumentException("Can only operate on ReplicationJobTaskDTO and return VMReplicationTask.");
            }

            List<NetworkMapping> networkMappings = new List<NetworkMapping>();
            List<DiskMapping> diskMappings = new List<DiskMapping>();
            // Any failure while converting a network mapping is rethrown as a general Exception
            // that names the list, with the original kept as InnerException.
            try
            {
                // A null source list leaves NetworkMappings as the base mapping set it. Otherwise
                // the property gets a freshly built list, assigned only after every item has
                // converted.
                if (repTaskDTO.NetworkMappings != null)
                {
                    foreach (ReplicationNetworkMapping map in repTaskDTO.NetworkMappings)
                    {
                        networkMappings.Add(ReplicationNetworkMapper.ToVapiObject(map));
                    }
                    repTask.NetworkMappings = networkMappings;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Unable to add to NetworkMapping list", ex);
            }

            try
            {
                // Same pattern as the network mappings: a null list keeps the existing value, and
                // a failure is wrapped with a message naming the disk list.
                if (repTaskDTO.DiskMappings != null)
                {
                    foreach (ReplicationDiskMapping map in repTaskDTO.DiskMappings)
                    {
                        diskMappings.Add(ReplicationDiskMapper.ToVapiObject(map));
                    }
                    repTask.DiskMappings = diskMappings;
                }
            }
            catch (Exception ex)
            {
                throw new Exception("Unable to add to DiskMapping list", ex);
            }

            repTask.TaskType = TaskType.Replication;
            repTask.ReplicaTemplateName = repTaskDTO.ReplicaTemplateName;
            repTask.SourceConnectionId = repTaskDTO.SourceConnectionId;
            repTask.TargetVcConnectionId = repTaskDTO.TargetVcConnectionId;
            repTask.TargetHostConnectionId = repTaskDTO.TargetHostConnectionId;
            repTask.InventoryNodeVirtualizationObjectId = repTaskDTO.InventoryNodeVirtualizationObjectId;
            repTask.SourceVirtualMachineUuid = repTaskDTO.SourceVirtualMachineUuid;
            repTask.TargetVirtualMachineUuid = repTaskDTO.TargetVirtualMachineUuid;
            repTask.PrimaryTargetDatastoreUuid = repTaskDTO.PrimaryTargetDatastoreUuid;
            // The DTO value's name is parsed with Enum.Parse, so that name must exist in
            // ReplicationFlagTypes or ArgumentException is thrown. The same holds for
            // ReplicationTechnologyTypes on the next line.
            repTask.ReplicationFlagType = (ReplicationFlags)Enum.Parse(typeof(ReplicationFlagTypes), repTaskDTO.ReplicationFlagType.ToString());
            repTask.ReplicationTechnologyType = (ReplicationTypes)Enum.Parse(typeof(ReplicationTechnologyTypes), repTaskDTO.ReplicationTechnologyType.ToString());
            repTask.CIDXml = repTaskDTO.CIDXml;
            repTask.CBTXml = repTaskDTO.CBTXml;
            repTask.TemplateVersionID = repTaskDTO.TemplateVersionID;
            return repTask as T;
        }
    }
}
