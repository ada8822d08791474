/*
 * Exposes inventory operations through IInventoryManager. These cover finding virtual center,
 * host, virtual machine and physical machine nodes by various identifiers, refreshing and checking
 * the inventory caches, reading datastores, networks, disk lists and versions, changing CBT state,
 * installing or removing agents, and licensing hosts. Every method forwards its arguments to the
 * IInventoryService given to the internal constructor and held by the Manager base class, and
 * returns that service's result unchanged. The manager declares no fields and has no try/catch, so
 * lookups that find nothing, empty lists and exceptions all come from the service as they are.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Service.Managers.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Licensing.CoreLibrary.WCF;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Common.Generic;

namespace Zalvitec.ixleVan.Service.Managers
{
    /// <summary>
    /// With no access modifier the class is internal, so other assemblies reach it only through
    /// IInventoryManager.
    /// </summary>
    class InventoryManager : Manager<IInventoryService, IInventoryProvider>, IInventoryManager
    {
        /// <summary>
        /// Only code in this assembly can create the manager; the service goes to the base class,
        /// and every method below reads it back through Service.
        /// </summary>
        internal InventoryManager(IInventoryService inventoryService) : base(inventoryService)
        {
        }

        public InventoryNodeDTO FindNodeInInventory(string nodeVirtualizationObjectRefId)
        {
            // The node comes straight from the service; this manager caches nothing, so each
            // repeated lookup goes to the service again.
            return this.Service.FindNodeInInventory(nodeVirtualizationObjectRefId);
        }

        public List<HostSystemNodeDTO> FindAllLoadedHosts()
        {
            return this.Service.FindAllLoadedHosts();
        }

        public List<HostSystemNodeDTO> FindAllHostsInVc(string vc)
        {
            return this.Service.FindAllHostsInVc(vc);
        }

        public IList<InventoryNodeDTO> GetVCInventory()
        {
            return this.Service.GetVCInventory();
        }

        public void RefreshInventory()
        {
            // RefreshInventory and RefreshPhysicalInventory are forwarded as separate calls, and
            // this manager does not chain one to the other.
            this.Service.RefreshInventory();
        }

        public void RefreshPhysicalInventory()
        {
            this.Service.RefreshPhysicalInventory();
        }

        public bool IsCacheLoading()
        {
            // IsCacheLoading and IsPhysicalCacheLoading only report the service's answer at the
            // moment of the call; nothing here waits for loading to finish.
            return this.Service.IsCacheLoading();
        }

        public bool IsPhysicalCacheLoading()
        {
            return this.Service.IsPhysicalCacheLoading();
        }

        public HostSystemNodeDTO FindHostByMoRefIdAndConnectionName(string hostMoRefId, string connectionName)
        {
            return this.Service.FindHostByMoRefIdAndConnectionName(hostMoRefId, connectionName);
        }

        public InventoryNodeDTO FindNodeByMoRefIdAndConnectionName(string nodeMoRefId, string connectionName)
        {
            return this.Service.FindNodeByMoRefIdAndConnectionName(nodeMoRefId, connectionName);
        }

        public PhysicalMachineInventoryNodeDTO FindNodeByConnectionId(Guid connId)
        {
            return this.Service.FindNodeByConnectionId(connId);
        }

        public HostSystemNodeDTO FindHostForVmByVmIdentifier(string vmIdentifier)
        {
            return this.Service.FindHostForVmByVmIdentifier(vmIdentifier);
        }

        public VirtualCenterRootNodeDTO FindVcForVmByVmIdentifier(string vmIdentifier, string name)
        {
            return this.Service.FindVcForVmByVmIdentifier(vmIdentifier, name);
        }

        public PhysicalMachineInventoryNodeDTO FindPhysicalMachineByConnectionName(string machineName)
        {
            return this.Service.FindPhysicalMachineByConnectionName(machineName);
        }

        public PhysicalMachineInventoryNodeDTO FindPhysicalMachineNodeByConnectionId(Guid connId)
        {
            return this.Service.FindPhysicalMachineNodeByConnectionId(connId);
        }

        public string CheckForHostCredentials(string host)
        {
            return this.Service.CheckForHostCredentials(host);
        }

        public List<VirtualMachineNodeDTO> GetAllVirtualMachinesDisksInfo(InventoryNodeDTO node)
        {
            return this.Service.GetAllVirtualMachinesDisksInfo(node);
        }

        public List<DatastoreDTO> GetDatastoresForHost(InventoryNodeDTO node)
        {
            return this.Service.GetDatastoresForHost(node);
        }

        public List<NetworkDTO> GetNetworksForHost(InventoryNodeDTO node)
        {
            return this.Service.GetNetworksForHost(node);
        }

        public SerializableDictionary<HostConnectionDTO, HostSystemNodeDTO> GetHostSystemByCredentials(
            params HostConnectionDTO[] hostConnections)
        {
            // Because of params, a caller may pass any number of connections, including none,
            // which gives an empty array. The array is forwarded as is, so an explicit null
            // argument also reaches the service as null.
            return this.Service.GetHostSystemByCredentials(hostConnections);
        }

        public SerializableDictionary<PhysicalMachineConnectionDTO, PhysicalMachineInventoryNodeDTO> GetPhysicalMachineByCredentials(params PhysicalMachineConnectionDTO[] physicalMachineConnections)
        {
            // Same params handling as GetHostSystemByCredentials: calling with no arguments passes
            // an empty array to the service.
            return this.Service.GetPhysicalMachineByCredentials(physicalMachineConnections);
        }

        public HostSystemNodeDTO GetHostSystemInVirtualCenterByCredentials(WebServiceConnectionDTO connection)
        {
            return this.Service.GetHostSystemInVirtualCenterByCredentials(connection);
        }

        public List<T> GetInventoryByType<T>() where T : InventoryNodeDTO
        {
            // The constraint limits T to InventoryNodeDTO or its subclasses. The manager adds no
            // filtering, so the list holds only what the service selects for that T.
            return this.Service.GetInventoryByType<T>();
        }

        public InventoryNodeDTO FindNodeByIdentifierAndConnectionId(string virtualizationObjRefID, Guid connectionId, bool useCache)
        {
            // useCache is passed through untouched, and the service decides how it changes the
            // lookup; FindNodeInCache below takes no such flag.
            return this.Service.FindNodeByIdentifierAndConnectionId(virtualizationObjRefID, connectionId, useCache);
        }

        public IInventoryNode FindNodeInCache(string virtualizationObjRefID, Guid connectionId)
        {
            return this.Service.FindNodeInCache(virtualizationObjRefID, connectionId);
        }

        public WebServiceConnectionDTO GetConnectionByName(string connectionName)
        {
            return this.Service.GetConnectionByName(connectionName);
        }

        public List<IInventoryNode> GetInventoryNodesForBackupGroup(BackupGroupDTO BackupGroup)
        {
            return this.Service.GetInventoryNodesForBackupGroup(BackupGroup);
        }

        public void UninstallAgent(WebServiceConnectionDTO conn)
        {
            // InstallAgent and UninstallAgent return nothing, so success cannot be seen from this
            // call. CanUninstallAgentService is a separate call and is not consulted here before
            // uninstalling.
            this.Service.UninstallAgent(conn);
        }

        public void InstallAgent(WebServiceConnectionDTO conn)
        {
            this.Service.InstallAgent(conn);
        }

        public bool CanUninstallAgentService(WebServiceConnectionDTO conn)
        {
            return this.Service.CanUninstallAgentService(conn);
        }

        public bool IsBackingUpPhysicalMachine(WebServiceConnectionDTO conn)
        {
            return this.Service.IsBackingUpPhysicalMachine(conn);
        }

        /// <summary>
        /// This overload takes a host string and the one above takes a connection; each reaches the
        /// matching service overload.
        /// </summary>
        public bool IsBackingUpPhysicalMachine(string host)
        {
            return this.Service.IsBackingUpPhysicalMachine(host);
        }

        public List<VirtualMachineNodeDTO> GetVirtualMachineDiskInclusionList(InventoryNodeDTO node)
        {
            return this.Service.GetVirtualMachineDiskInclusionList(node);
        }

        public List<PhysicalMachineInventoryNodeDTO> GetPhysicalMachineDiskInclusionList(List<PhysicalMachineInventoryNodeDTO> nodes)
        {
            return this.Service.GetPhysicalMachineDiskInclusionList(nodes);
        }

        public void RemoveHybridReplicationSnapshot(InventoryNodeDTO node)
        {
            this.Service.RemoveHybridReplicationSnapshot(node);
        }

        public InventoryNodeDTO[] GetViewAsHostsAndClusters(params string[] connections)
        {
            // connections is a params array, so calling with no names passes an empty array; what
            // an empty list selects is up to the service.
            return this.Service.GetViewAsHostsAndClusters(connections);
        }

        public InventoryNodeDTO[] GetViewAsVirtualMachinesAndTemplates(params string[] connections)
        {
            return this.Service.GetViewAsVirtualMachinesAndTemplates(connections);
        }

        public IInventoryNode[] GetPhysicalMachines()
        {
            return this.Service.GetPhysicalMachines();
        }

        public CBTStates SetCBTState(VirtualMachineNodeDTO vm, bool enable)
        {
            // The CBTStates value comes from the service, and the manager does not compare it with
            // the enable flag it was asked for.
            return this.Service.SetCBTState(vm, enable);
        }

        public List<VirtualMachineNodeDTO> GetHostVirtualMachineVersions(InventoryNodeDTO node)
        {
            return this.Service.GetHostVirtualMachineVersions(node);
        }

        public VirtualMachineNodeDTO GetVirtualMachineVersion(InventoryNodeDTO node)
        {
            return this.Service.GetVirtualMachineVersion(node);
        }

        public List<VirtualMachineNodeDTO> SetHostCBTState(VirtualMachineNodeDTO[] virtualMachines)
        {
            return this.Service.SetHostCBTState(virtualMachines);
        }

        public HostSystemNodeDTO GetHostSystemNodeByHostConnectionId(Guid hostConnectionId)
        {
            return this.Service.GetHostSystemNodeByHostConnectionId(hostConnectionId);
        }

        public HostSystemNodeDTO GetHostSytemNodeByHostName(string hostName)
        {
            return this.Service.GetHostSytemNodeByHostName(hostName);
        }

        public VirtualMachineNodeDTO GetVirtualMachineByUuid(string vmUuid)
        {
            return this.Service.GetVirtualMachineByUuid(vmUuid);
        }

        public VirtualMachineNodeDTO GetVirtualMachineByUuid(string vmUuid, string hostName)
        {
            return this.Service.GetVirtualMachineByUuid(vmUuid, hostName);
        }

        public VirtualMachineNodeDTO GetVirtualMachineByUUID(InventoryNodeDTO hostNode, string vmUUID)
        {
            // C# names are case-sensitive, so this is a separate member from the two
            // GetVirtualMachineByUuid overloads, and it takes the host node first rather than the
            // uuid.
            return this.Service.GetVirtualMachineByUUID(hostNode, vmUUID);
        }

        public VirtualMachineNodeDTO GetLocalVirtualMachine()
        {
            return this.Service.GetLocalVirtualMachine();
        }

        public IVirtualMachineConfig GetVirtualMachineConfiguration(string uuid,
                                                                    WebServiceConnectionDTO webServiceConnectionDTO
            )
        {
            return this.Service.GetVirtualMachineConfiguration(uuid, webServiceConnectionDTO);
        }

        public Dictionary<string, bool> GetThinDiskDictionary(SavePointDTO savePointDto)
        {
            return Service.GetThinDiskDictionary(savePointDto);
        }

        public int LicenseHosts(FeatureTypes feature, List<String> hostFQDNsToAdd)
        {
            // The int result is returned just as the service produced it; hostFQDNsToAdd is
            // forwarded without removing duplicates or empty entries.
            return Service.LicenseHosts(feature, hostFQDNsToAdd);
        }

        public InventoryNodeDTO[] GetChildNodes(string virtualizationObjectRefId, string connectionName)
        {
            return Service.GetChildNodes(virtualizationObjectRefId, connectionName);
        }

        public List<IHostSystem> GetAllHostSystemsOnlyWithLatestDataStores()
        {
            return Service.GetAllHostSystemsOnlyWithLatestDataStores();
        }

        public ClusterComputeResourceNodeDTO GetParentCluster(InventoryNodeDTO node)
        {
            // The cluster comes from the service, and nothing here checks for a node that has no
            // parent cluster, so that case yields whatever the service returns.
            return Service.GetParentCluster(node);
        }
    }
}
