/*
 * Forwards inventory queries and commands to a remote IInventoryProvider reached through .NET
 * Remoting. The constructor builds the endpoint address from the configured service location plus
 * the URI generated for the interface type. It keeps the resulting proxy in a readonly field that
 * every forwarding method uses. Methods in the forwarding region pass their arguments through
 * unchanged and return whatever the remote side returns. Six members that the API does not need
 * throw NotImplementedException instead.
 */
using System;
using System.Collections.Generic;
using Gurock.SmartInspect;
using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Common.Generic;
using Zalvitec.Licensing.CoreLibrary.WCF;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;

namespace ixleVan.API.Services.InventoryService
{
    /// <summary>
    /// Implements IInventoryProvider by delegation. Apart from the six members that throw, each
    /// method makes exactly one call on inventoryProxy with the same arguments. Arguments and
    /// results are therefore marshalled across the remoting boundary, and an exception raised
    /// remotely surfaces to the caller of the matching method here.
    /// </summary>
    internal class RemotedInventoryServiceProxy : IInventoryProvider
    {
        /// <summary>
        /// Set once in the constructor and never replaced. Every forwarding method depends on it,
        /// so an instance is usable only if construction completed.
        /// </summary>
        private readonly IInventoryProvider inventoryProxy;

        /// <summary>
        /// Construction does no inventory work and only resolves the remote endpoint. If resolving
        /// throws, the exception leaves the constructor and no instance is produced.
        /// </summary>
        public RemotedInventoryServiceProxy()
        {
            try
            {
                // EnterMethod and LeaveMethod are paired through the finally block, so the
                // SmartInspect method trace stays balanced even when GetObject throws.
                SiAuto.Main.EnterMethod("RemotedInventoryService");
                SiAuto.Main.LogDebug("Getting Remote Inventory Service Instance.");
                Type iProviderType = typeof(IInventoryProvider);
                // The address is a plain concatenation of LocalSettings.ServiceLocation and the
                // generated URI, so any separator between them must already be part of one of the
                // two strings. Activator.GetObject returns a transparent proxy without contacting
                // the server, so a wrong or unreachable endpoint shows up on the first forwarded
                // call rather than here.
                inventoryProxy = (IInventoryProvider)Activator.GetObject(iProviderType, LocalSettings.ServiceLocation + URICreator.GetURI(iProviderType));
                // Logged once the proxy object exists, which confirms only that it was created,
                // not that the service answered.
                SiAuto.Main.LogDebug("OK.");
            }
            finally
            {
                SiAuto.Main.LeaveMethod("RemotedInventoryService");
            }
        }

        #region proxyCalls

        /// <summary>
        /// Finds the node in inventory.
        /// </summary>
        /// <param name="nodeVirtualizationObjectRefId">The node virtualization object ref id.</param>
        /// <returns>The mapped row in the inventory</returns>
        public InventoryNodeDTO FindNodeInInventory(string nodeVirtualizationObjectRefId)
        {
            return inventoryProxy.FindNodeInInventory(nodeVirtualizationObjectRefId);
        }

        public InventoryNodeDTO[] GetChildNodes(string virtualizationObjectRefId, string connectionName)
        {
            return inventoryProxy.GetChildNodes(virtualizationObjectRefId, connectionName);
        }

        public List<IHostSystem> GetAllHostSystemsOnlyWithLatestDataStores()
        {
            return inventoryProxy.GetAllHostSystemsOnlyWithLatestDataStores();
        }

        /// <summary>
        /// No waiting, polling or retry happens on this side; the call blocks only for as long as
        /// the remote method takes to return.
        /// </summary>
        public void RefreshInventory()
        {
            inventoryProxy.RefreshInventory();
        }

        public void RefreshPhysicalInventory()
        {
            inventoryProxy.RefreshPhysicalInventory();
        }

        public bool IsCacheLoading()
        {
            return inventoryProxy.IsCacheLoading();
        }

        public bool IsPhysicalCacheLoading()
        {
            return inventoryProxy.IsPhysicalCacheLoading();
        }

        public HostSystemNodeDTO FindHostByMoRefIdAndConnectionName(string hostMoRefId, string connectionName)
        {
            return inventoryProxy.FindHostByMoRefIdAndConnectionName(hostMoRefId, connectionName);
        }

        public InventoryNodeDTO FindNodeByMoRefIdAndConnectionName(string nodeMoRefId, string connectionName)
        {
            return inventoryProxy.FindNodeByMoRefIdAndConnectionName(nodeMoRefId, connectionName);
        }

        public PhysicalMachineInventoryNodeDTO FindPhysicalMachineByConnectionName(string machineName)
        {
            return inventoryProxy.FindPhysicalMachineByConnectionName(machineName);
        }

        public PhysicalMachineInventoryNodeDTO FindPhysicalMachineNodeByConnectionId(Guid connId)
        {
            return inventoryProxy.FindPhysicalMachineNodeByConnectionId(connId);
        }

        public PhysicalMachineInventoryNodeDTO FindNodeByConnectionId(Guid connId)
        {
            return inventoryProxy.FindNodeByConnectionId(connId);
        }

        public List<VirtualMachineNodeDTO> GetAllVirtualMachinesDisksInfo(InventoryNodeDTO node)
        {
            return inventoryProxy.GetAllVirtualMachinesDisksInfo(node);
        }

        public List<DatastoreDTO> GetDatastoresForHost(InventoryNodeDTO node)
        {
            return inventoryProxy.GetDatastoresForHost(node);
        }

        /// <summary>
        /// The params array crosses the boundary as one array. Calling with no arguments sends an
        /// empty array, and passing null explicitly sends null; how either is treated is decided
        /// remotely.
        /// </summary>
        public SerializableDictionary<PhysicalMachineConnectionDTO, PhysicalMachineInventoryNodeDTO>
            GetPhysicalMachineByCredentials(params PhysicalMachineConnectionDTO[] physicalMachineConnections)
        {
            return inventoryProxy.GetPhysicalMachineByCredentials(physicalMachineConnections);
        }

        public HostSystemNodeDTO GetHostSystemInVirtualCenterByCredentials(WebServiceConnectionDTO connection)
        {
            return inventoryProxy.GetHostSystemInVirtualCenterByCredentials(connection);
        }

        /// <summary>
        /// The type argument travels with the remote call, so the remote provider chooses what list
        /// is returned for each T. Several of the throwing members below name this method with
        /// HostSystemNodeDTO or VirtualCenterNodeDTO as their substitute.
        /// </summary>
        public List<T> GetInventoryByType<T>() where T : InventoryNodeDTO
        {
            return inventoryProxy.GetInventoryByType<T>();
        }

        /// <summary>
        /// useCache is forwarded as given. This proxy keeps no cache of its own, so either value
        /// costs a remote round trip.
        /// </summary>
        public InventoryNodeDTO FindNodeByIdentifierAndConnectionId(string virtualizationObjRefID, Guid connectionId, bool useCache)
        {
            return inventoryProxy.FindNodeByIdentifierAndConnectionId(virtualizationObjRefID, connectionId, useCache);
        }

        public List<NetworkDTO> GetNetworksForHost(InventoryNodeDTO node)
        {
            return inventoryProxy.GetNetworksForHost(node);
        }

        /// <summary>
        /// Like GetPhysicalMachineByCredentials, the params array is sent as a single array and the
        /// resulting dictionary is built on the remote side.
        /// </summary>
        public SerializableDictionary<HostConnectionDTO, HostSystemNodeDTO> GetHostSystemByCredentials(params HostConnectionDTO[] hostConnections)
        {
            return inventoryProxy.GetHostSystemByCredentials(hostConnections);
        }

        public List<PhysicalMachineInventoryNodeDTO> GetPhysicalMachineDiskInclusionList(List<PhysicalMachineInventoryNodeDTO> nodes)
        {
            return inventoryProxy.GetPhysicalMachineDiskInclusionList(nodes);
        }

        public void RemoveHybridReplicationSnapshot(InventoryNodeDTO node)
        {
            inventoryProxy.RemoveHybridReplicationSnapshot(node);
        }

        /// <summary>
        /// Each connection name is a separate params element. A call with no names sends an empty
        /// array, and the remote provider decides what that selects.
        /// </summary>
        public InventoryNodeDTO[] GetViewAsHostsAndClusters(params string[] connections)
        {
            return inventoryProxy.GetViewAsHostsAndClusters(connections);
        }

        public InventoryNodeDTO[] GetViewAsVirtualMachinesAndTemplates(params string[] connections)
        {
            return inventoryProxy.GetViewAsVirtualMachinesAndTemplates(connections);
        }

        public IInventoryNode[] GetPhysicalMachines()
        {
            return inventoryProxy.GetPhysicalMachines();
        }

        public HostSystemNodeDTO FindHostForVmByVmIdentifier(string vmIdentifier)
        {
            return inventoryProxy.FindHostForVmByVmIdentifier(vmIdentifier);
        }

        /// <summary>
        /// Returns the state reported by the remote provider; this proxy does not compare it with
        /// the requested enable flag.
        /// </summary>
        public CBTStates SetCBTState(VirtualMachineNodeDTO vm, bool enable)
        {
            return inventoryProxy.SetCBTState(vm, enable);
        }

        public List<VirtualMachineNodeDTO> GetHostVirtualMachineVersions(InventoryNodeDTO node)
        {
            return inventoryProxy.GetHostVirtualMachineVersions(node);
        }

        public VirtualMachineNodeDTO GetVirtualMachineVersion(InventoryNodeDTO node)
        {
            return inventoryProxy.GetVirtualMachineVersion(node);
        }

        public List<VirtualMachineNodeDTO> SetHostCBTState(VirtualMachineNodeDTO[] virtualMachines)
        {
            return inventoryProxy.SetHostCBTState(virtualMachines);
        }

        public WebServiceConnectionDTO GetConnectionByName(string connectionName)
        {
            return inventoryProxy.GetConnectionByName(connectionName);
        }

        public IInventoryNode FindNodeInCache(string virtualizationObjRefID, Guid connectionId)
        {
            return inventoryProxy.FindNodeInCache(virtualizationObjRefID, connectionId);
        }

        public List<IInventoryNode> GetInventoryNodesForBackupGroup(BackupGroupDTO BackupGroup)
        {
            return inventoryProxy.GetInventoryNodesForBackupGroup(BackupGroup);
        }

        public HostSystemNodeDTO GetHostSystemNodeByHostConnectionId(Guid hostConnectionId)
        {
            return inventoryProxy.GetHostSystemNodeByHostConnectionId(hostConnectionId);
        }

        public HostSystemNodeDTO GetHostSytemNodeByHostName(string hostName)
        {
            return inventoryProxy.GetHostSytemNodeByHostName(hostName);
        }

        /// <summary>
        /// Compares the UUID passed in to the UUID of the VM Node and if it is a match then it returns the VM Node.
        /// </summary>
        /// <param name="vmUuid">the UUID for which we are searching the virtual machines.</param>
        public VirtualMachineNodeDTO GetVirtualMachineByUuid(string vmUuid)
        {
            return inventoryProxy.GetVirtualMachineByUuid(vmUuid);
        }

        /// <summary>
        /// The three UUID lookups differ only in their extra scoping argument: none, a host name,
        /// or a host node. The proxy adds no matching logic of its own to any of them.
        /// </summary>
        public VirtualMachineNodeDTO GetVirtualMachineByUuid(string vmUuid, string hostName)
        {
            return inventoryProxy.GetVirtualMachineByUuid(vmUuid, hostName);
        }

        public VirtualMachineNodeDTO GetVirtualMachineByUUID(InventoryNodeDTO hostNode, string vmUUID)
        {
            return inventoryProxy.GetVirtualMachineByUUID(hostNode, vmUUID);
        }

        public IVirtualMachineConfig GetVirtualMachineConfiguration(string uuid, WebServiceConnectionDTO webServiceConnectionDTO)
        {
            return inventoryProxy.GetVirtualMachineConfiguration(uuid, webServiceConnectionDTO);
        }

        public Dictionary<string, bool> GetThinDiskDictionary(SavePointDTO savePointDto)
        {
            return inventoryProxy.GetThinDiskDictionary(savePointDto);
        }

        /// <summary>
        /// The returned count comes straight from the remote call; no licensing logic runs in this
        /// process.
        /// </summary>
        public int LicenseHosts(FeatureTypes feature, List<string> hostFQDNsToAdd)
        {
            return inventoryProxy.LicenseHosts(feature, hostFQDNsToAdd);
        }

        public List<HostSystemNodeDTO> FindAllHostsInVc(string vc)
        {
            return inventoryProxy.FindAllHostsInVc(vc);
        }

        /// <summary>
        /// Uninstall runs remotely against the given connection. Nothing here calls
        /// CanUninstallAgentService first, so callers that need that check must make it before
        /// calling.
        /// </summary>
        public void UninstallAgent(WebServiceConnectionDTO conn)
        {
            inventoryProxy.UninstallAgent(conn);
        }

        public void InstallAgent(WebServiceConnectionDTO conn)
        {
            inventoryProxy.InstallAgent(conn);
        }

        public bool CanUninstallAgentService(WebServiceConnectionDTO conn)
        {
            return inventoryProxy.CanUninstallAgentService(conn);
        }

        public bool IsBackingUpPhysicalMachine(WebServiceConnectionDTO conn)
        {
            return inventoryProxy.IsBackingUpPhysicalMachine(conn);
        }

        /// <summary>
        /// Overload taking a host string instead of a connection DTO; it forwards to the matching
        /// remote overload.
        /// </summary>
        public bool IsBackingUpPhysicalMachine(string host)
        {
            return inventoryProxy.IsBackingUpPhysicalMachine(host);
        }

        public List<VirtualMachineNodeDTO> GetVirtualMachineDiskInclusionList(InventoryNodeDTO node)
        {
            return inventoryProxy.GetVirtualMachineDiskInclusionList(node);
        }

        public ClusterComputeResourceNodeDTO GetParentCluster(InventoryNodeDTO node)
        {
            return inventoryProxy.GetParentCluster(node);
        }

        #endregion proxyCalls

        #region unimplemented calls

        /// <summary>
        /// Throws on every call, so any path that reaches it through IInventoryProvider fails.
        /// GetInventoryByType&lt;HostSystemNodeDTO&gt;() supplies the equivalent list.
        /// </summary>
        public List<HostSystemNodeDTO> FindAllLoadedHosts()
        {
            throw new NotImplementedException(
                "FindAllLoadedHosts provides the same functionality as GetInventoryByType<T> when T is HostSystemNodeDTO and is thus not implemented.");
        }

        /// <summary>
        /// Always throws. GetInventoryByType&lt;VirtualCenterNodeDTO&gt;() is the substitute,
        /// though it returns a List of that DTO type rather than an IList of InventoryNodeDTO.
        /// </summary>
        public IList<InventoryNodeDTO> GetVCInventory()
        {
            throw new NotImplementedException(
                "GetVCInventory provides the same functionality as GetInventoryByType<T> when T is VirtualCenterNodeDTO and is thus not implemented.");
        }

        /// <summary>
        /// Always throws, and this class offers no substitute member.
        /// </summary>
        public string CheckForHostCredentials(string host)
        {
            throw new NotImplementedException(
                "CheckForHostCredentials is not funcationally needed by the VAPI.");
        }

        public VirtualCenterRootNodeDTO FindVcForVmByVmIdentifier(string vmIdentifier, string name)
        {
            throw new NotImplementedException(
                "FindVcForVmByVmIdentifier is not funcationally needed by the VAPI.");
        }

        /// <summary>
        /// Always throws; it has the same substitute as FindAllLoadedHosts.
        /// </summary>
        public IList<HostSystemNodeDTO> GetHostInventory()
        {
            throw new NotImplementedException(
                "GetHostInventory provides the same functionality as GetInventoryByType<T> when T is HostSystemNodeDTO and is thus not implemented.");
        }

        /// <summary>
        /// Always throws, like every member of this region.
        /// </summary>
        public VirtualMachineNodeDTO GetLocalVirtualMachine()
        {
            throw new NotImplementedException(
                "GetLocalVirtualMachine is not funcationally needed by the VAPI.");
        }
        #endregion unimplemented calls
    }
}
