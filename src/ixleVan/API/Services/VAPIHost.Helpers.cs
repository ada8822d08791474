/*
 * Helpers for the VAPIHost service map VM network adapters onto host networks, convert inventory
 * and backup group DTOs into vAPI entities, check host version compatibility and turn job template
 * DTOs into vAPI job templates, filling in target VM IDs and target hosts. The network helpers
 * share state through the rsp and _nwList fields: AssignNetworksWithOriginal appends to
 * rsp.NetworkMapping, and ValidateNetworkNames appends to _nwList and reads rsp.RestoreTargetHost.
 * rsp must therefore be set before either is called. The logging wrappers send every trace to both
 * SmartInspect and the Zalvitec logger.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Text.RegularExpressions;
using Gurock.SmartInspect;

using Zalvitec.ixleVan.Localization;
using ixleVan.API.Services.InventoryService;
using ixleVan.API.Services.JobService;

using ixleVan.API.Services.Mapping;
using ixleVan.API.Types;
using ixleVan.API.Types.Inventory;
using ixleVan.API.Types.Job;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Exceptions;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Replication;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Common.Generic;


using Zalvitec.ixleVan.Facade.Interfaces;

namespace ixleVan.API.Services
{
    public partial class VAPIHost : IVAPIHost
    {
        /// <summary>
        /// This method will assign all networks to the first network in the list
        /// </summary>
        List<ReplicationNetworkMapping> AssignNetworksWithFirstNWforReplication(List<NetworkDTO> hostNetworks, List<VirtualMachineAdapter> vmAdapterList)
        {
            List<ReplicationNetworkMapping> _rnmList = new List<ReplicationNetworkMapping>();

            // Picks the first host network that is either not a distributed port group DTO or is
            // one flagged IsDvsPortGroup; every adapter below is mapped to this one network.
            NetworkDTO newNetwork = hostNetworks.Find(delegate (NetworkDTO nw)
            { return !(nw is DistributedVirtualPortgroupNetworkDTO) || ((DistributedVirtualPortgroupNetworkDTO)nw).IsDvsPortGroup; });

            string netName;
            foreach (VirtualMachineAdapter vmAdapter in vmAdapterList)
            {
                // A distributed port group is named by its DvsSwitchName and any other network by
                // its Name, so every mapping in the list gets the same name.
                netName = newNetwork is DistributedVirtualPortgroupNetworkDTO ? ((DistributedVirtualPortgroupNetworkDTO)newNetwork).DvsSwitchName : ((VirtualizationDTO)newNetwork).Name;
                _rnmList.Add(new ReplicationNetworkMapping(vmAdapter.key, netName));
            }

            return _rnmList;
        }

        /// <summary>
        /// This method will assign the network names of the original
        /// </summary>
        void AssignNetworksWithOriginal(List<NetworkDTO> hostNetworkList, List<VirtualMachineAdapter> spAdapterList, List<int> skipList)
        {
            // netIndex is incremented for every adapter, skipped or not, so it is the adapter's
            // position in spAdapterList that toAdd checks against skipList.
            int netIndex = 0;

            foreach (VirtualMachineAdapter vmAdapter in spAdapterList)
            {
                if (toAdd(netIndex, skipList))
                {
                    RestoreAdapter newRestVMAdapter = new RestoreAdapter(vmAdapter);
                    // Matching uses exact, case-sensitive name equality, and the first host
                    // network with the adapter's name wins.
                    foreach (NetworkDTO hostNetworkDTO in hostNetworkList)
                    {
                        if (hostNetworkDTO.Name == vmAdapter.Name)
                        {
                            newRestVMAdapter.AdapterNetwork = hostNetworkDTO;
                            break;
                        }
                    }

                    if (newRestVMAdapter.AdapterNetwork == null)
                    {
                        // Fallback when no name matched; hostNetworkList must be non-empty, or the
                        // indexer throws ArgumentOutOfRangeException.
                        newRestVMAdapter.AdapterNetwork = hostNetworkList[0]; //assign it to the first network
                    }

                    // Mappings are appended in adapter order, leaving out the positions that toAdd
                    // rejects.
                    rsp.NetworkMapping.Add(newRestVMAdapter);
                }
                netIndex++;
            }
        }

        /// <summary>
        /// This method validates the names of the networks provided against the networks in the list
        /// </summary>
        void ValidateNetworkNames(List<string> networkMapping, List<NetworkDTO> hostNetworkList)
        {
            bool found;

            // Matched DTOs are appended to _nwList in the order of networkMapping, and a repeated
            // name adds the same DTO twice.
            foreach (string netName in networkMapping)
            {
                found = false;
                foreach (NetworkDTO netDTO in hostNetworkList)
                {
                    if (netName == netDTO.Name)
                    {
                        found = true;
                        _nwList.Add(netDTO);
                        break;
                    }
                }

                // Throws on the first unknown name, after the DTOs for earlier names have already
                // been added to _nwList.
                if (!found)
                {
                    throw new ArgumentException(string.Format("Network {0} is not avaialble on host {1}.", netName, rsp.RestoreTargetHost.Name));
                }
            }
        }

        /// <summary>
        /// This does the actual retrieval of various inventory types and types them for vAPI transmission
        /// </summary>
        /// <returns>A list of Entities to be transmitted to the client</returns>
        List<Entity> GetEntityList<T>() where T : InventoryNodeDTO
        {
            EnterMethod("GetEntityList");
            List<Entity> newList = new List<Entity>();
            // Fetches every inventory node of type T from the inventory service.
            List<T> inventoryDTOList = inventoryService.GetInventoryByType<T>();
            WriteDebug("Turning Domain InventoryNodes into vAPI InventoryNodes for Transmission");

            foreach (T node in inventoryDTOList)
            {
                // Only nodes with IsDrawnVisible set are converted; hidden ones are dropped from
                // the result.
                if (node.IsDrawnVisible)
                {
                    newList.Add(InventoryEntityFactory.Create(node, false));
                }
            }

            // Not reached if the fetch or the factory throws, so that EnterMethod trace has no
            // matching LeaveMethod.
            LeaveMethod("GetEntityList");
            return newList;
        }

        // Create infomation about a Backup Group node
        List<Entity> GetBGEntityList<T>() where T : BackupGroupDTO
        {
            EnterMethod("GetBGEntityList");
            List<Entity> newList = new List<Entity>();
            // Fetches every backup group from the job service; unlike GetEntityList there is no
            // visibility filter.
            var inventoryDTOList = jobService.GetAllBackupGroups();
            WriteDebug("Turning Domain BackupGroupNodes into vAPI BackupGroupNodes for Transmission");

            foreach (BackupGroupDTO node in inventoryDTOList)
            {
                newList.Add(BackupGroupEntityFactory.Create(node));
            }

            LeaveMethod("GetBGEntityList");
            return newList;
        }

        /// <summary>
        /// Each of these wrappers forwards the same call to SmartInspect's main session and to the
        /// Zalvitec logger.
        /// </summary>
        private void EnterMethod(string s)
        {
            SiAuto.Main.EnterMethod(this, s);
            Zalvitec.Logging.Logger.Get().EnterMethod(s);
        }

        private void LeaveMethod(string s)
        {
            SiAuto.Main.LeaveMethod(this, s);
            Zalvitec.Logging.Logger.Get().LeaveMethod(s);
        }

        private void WriteDebug(string s)
        {
            SiAuto.Main.LogDebug(s);
            Zalvitec.Logging.Logger.Get().WriteDebug(s);
        }

        private void LogException(Exception e)
        {
            SiAuto.Main.LogException(e);
            // The Zalvitec logger gets only the exception message, at fatal level, while
            // SmartInspect receives the whole exception.
            Zalvitec.Logging.Logger.Get().WriteFatal(string.Format("Exception thrown: {0}", e.Message));
        }

        /// <summary>
        /// Compares only the major version, the text before the first dot: a target at "6.5.0" with
        /// a source at "7.0" gives 6 &lt; 7 and throws, while equal or higher majors pass. A major
        /// part that is not numeric makes int.Parse throw a FormatException.
        /// </summary>
        private void validateHosts(Guid vmUUID, HostEntity tHost)
        {
            HostEntity sHost = GetHostforVM(vmUUID);

            if (int.Parse(tHost.Version.Split('.')[0]) < int.Parse(sHost.Version.Split('.')[0]))
                throw new ArgumentException(string.Format("Target host {0} is not compatible with source host {1}.", tHost.Name, sHost.Name));
        }

        /// <summary>
        /// Same major version rule as the HostEntity overload, for a target given as an inventory
        /// DTO.
        /// </summary>
        private void validateHosts(Guid vmUUID, HostSystemNodeDTO tHost)
        {
            HostEntity sHost = GetHostforVM(vmUUID);

            if (int.Parse(tHost.Version.Split('.')[0]) < int.Parse(sHost.Version.Split('.')[0]))
                throw new ArgumentException(string.Format("Target host {0} is not compatible with source host {1}.", tHost.Name, sHost.Name));
        }

        private HostEntity GetHostforVM(Guid vmUUID)
        {
            // Looks up the host running the VM by its identifier string and maps the host DTO to a
            // HostEntity.
            return DescriptorMapper.FromDTO<HostEntity>(inventoryService.FindHostForVmByVmIdentifier(vmUUID.ToString()), false);
        }


        /// <summary>
        /// Dispatches on the DTO's runtime type, and only backup templates use thin: when it is
        /// true, the inventory lookups that fill TargetVMIDs are skipped.
        /// </summary>
        private ixleVan.API.Types.Job.JobTemplate CreateTemplateFromDTO(JobTemplateDTO dto, bool thin)
        {
            if (dto is Zalvitec.ixleVan.Facade.Jobs.BackupJobTemplateDTO)
            {
                var template = JobTemplateFactory.Create(dto, false) as ixleVan.API.Types.Job.BackupJobTemplate;

                if (template != null && !thin)
                {
                    // A template with no inventory source is returned without any VM IDs.
                    if (template.InventorySourceId.Equals(Guid.Empty) || string.IsNullOrEmpty(template.InventorySourceId.ToString()))
                    {
                        return template;
                    }

                    // Templates whose object ID is "PhysicalMachine" skip the virtual machine
                    // lookup.
                    if (template.InventoryNodeVirtualizationObjectId != "PhysicalMachine")
                    {
                        var avmConfig = inventoryService.FindNodeByIdentifierAndConnectionId(template.InventoryNodeVirtualizationObjectId, template.InventorySourceId, true);
                    
                        if (avmConfig != null)
                        {
                            var itemsResult = inventoryService.GetAllVirtualMachinesDisksInfo(avmConfig);
                            // TargetVMIDs is replaced only when disk info is returned, taking one
                            // UUID per entry; otherwise it keeps the value the factory gave it.
                            if (itemsResult != null)
                            {
                                template.TargetVMIDs = new List<string>();
                                foreach (var node in itemsResult)
                                {
                                    template.TargetVMIDs.Add(node.UUID);
                                }
                            }
                        }
                    }
                }

                return template;
            }
            else if (dto is Zalvitec.ixleVan.Facade.Jobs.RestoreJobTemplateDTO)
            {
                var template = JobTemplateFactory.Create(dto, false) as RestoreJobTemplate;

                if (template != null)
                {
                    foreach (RestoreSavePoint savePoint in template.SavePointList)
                    {
                        // Save points that have a target host get the host resolved through its
                        // stored credentials; if no credentials are found, the save point is left
                        // unchanged.
                        if (savePoint.TargetHostConnection != null && savePoint.TargetHostConnection.Host != null)
                        {
                            var cred = connectionService.SearchForHostCredentials(savePoint.TargetHostConnection.Host);
                            if (cred != null)
                            {
                                var dtoHostConnections = new[] { cred };
                                var hostDict = inventoryService.GetHostSystemByCredentials(dtoHostConnections);

                                // The VM configuration is cleared as soon as credentials are
                                // found, before the host lookup and whatever its result.
                                savePoint.SavePoint.VirtualMachineConfig = null;
                                if (hostDict != null && hostDict.Keys != null)
                                {
                                    // The host is set once per dictionary key, so with several
                                    // keys the last one enumerated wins.
                                    foreach (HostConnectionDTO hcon in hostDict.Keys)
                                    {
                                        savePoint.TargetHost = DescriptorMapper.FromDTO<HostEntity>(hostDict[hcon], false);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A save point with no target host also loses its VM configuration and
                            // gets an empty HostEntity.
                            savePoint.SavePoint.VirtualMachineConfig = null;
                            savePoint.TargetHost = new HostEntity();
                        }
                    }
                }

                return template;
            }
            else if (dto is Zalvitec.ixleVan.Facade.Jobs.ReplicationJobTemplateDTO)
            {
                // Replication templates are returned as the factory builds them, with no
                // enrichment.
                var template = JobTemplateFactory.Create(dto, false) as ReplicationJobTemplate;

                return template;
            }
            else
            {
                // Any other template type yields null.
                return null;
            }
        }
    }
}
