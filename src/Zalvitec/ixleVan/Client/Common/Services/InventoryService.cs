/*
 * Gives client code access to the remote inventory of virtual centers, hosts, clusters, virtual
 * machines, datastores, networks and physical machines, plus agent, CBT and licensing actions on
 * them. The constructor obtains a .NET Remoting proxy for IInventoryProvider. Every member passes
 * its arguments to the same-named proxy member and returns its result unchanged, so no lookup,
 * caching or filtering happens on this side. Because nothing is stored locally, each call is a
 * remote round trip and remote exceptions reach the caller directly. After Dispose clears the
 * proxy, any further member call throws NullReferenceException.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.Generic;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;

namespace Zalvitec.ixleVan.Client.Common.Services
{
    public class InventoryService : IInventoryProvider, IDisposable
    {

        /// <summary>
        /// Left writable so Dispose can clear it. It is the only state the class holds, and every
        /// member reads it.
        /// </summary>
        private IInventoryProvider _remoteInventoryService;
        public InventoryService()
        {
            Type requestedType = typeof(IInventoryProvider);
            // The endpoint is ServiceLocation followed directly by the URI for IInventoryProvider,
            // with no separator added here. No connection is attempted while the proxy is created,
            // so an unreachable service is first reported by whichever member is called first.
            _remoteInventoryService = (IInventoryProvider)(Activator.GetObject(requestedType,
                                                                                       LocalSettings.ServiceLocation + URICreator.GetURI(requestedType)));
        }

        #region IDisposable Members

        /// <summary>
        /// Only drops the local reference and sends nothing to the server, so this instance can't
        /// be reused afterwards.
        /// </summary>
        public void Dispose()
        {
            _remoteInventoryService = null;
        }

        #endregion

        #region IInventoryProvider Members

        #region LoadInventory Methods

        public InventoryNodeDTO FindNodeInInventory(string nodeVirtualizationObjectRefId)
        {
            return _remoteInventoryService.FindNodeInInventory(nodeVirtualizationObjectRefId);
        }

        /// <summary>
        /// Returns the remote array as is. An empty or null result is whatever the service sends,
        /// with no substitution here.
        /// </summary>
        public InventoryNodeDTO[] GetChildNodes(string virtualizationObjectRefId, string connectionName)
        {
            return _remoteInventoryService.GetChildNodes(virtualizationObjectRefId, connectionName);

        }

        public List<IHostSystem> GetAllHostSystemsOnlyWithLatestDataStores()
        {
            return _remoteInventoryService.GetAllHostSystemsOnlyWithLatestDataStores();
        }


        public HostSystemNodeDTO GetHostSystemNodeByHostConnectionId(Guid hostConnectionId)
        {
            return _remoteInventoryService.GetHostSystemNodeByHostConnectionId(hostConnectionId);
        }

        /// <summary>
        /// The member name must match IInventoryProvider exactly, spelling included, because this
        /// public method implements that interface member implicitly. Renaming it here alone stops
        /// the class compiling.
        /// </summary>
        public HostSystemNodeDTO GetHostSytemNodeByHostName(string hostName)
        {
            return _remoteInventoryService.GetHostSytemNodeByHostName(hostName);
        }


        public VirtualMachineNodeDTO GetVirtualMachineByUuid(string vmUuid)
        {
            return _remoteInventoryService.GetVirtualMachineByUuid(vmUuid);
        }

        /// <summary>
        /// This overload takes a host name alongside the UUID, and both strings are forwarded
        /// unchanged. Which overload runs is decided at compile time by the argument count.
        /// </summary>
        public VirtualMachineNodeDTO GetVirtualMachineByUuid(string vmUuid, string hostName)
        {
            return _remoteInventoryService.GetVirtualMachineByUuid(vmUuid, hostName);
        }

        /// <summary>
        /// This differs from GetVirtualMachineByUuid by letter case in the name and by taking the
        /// host node first. Callers must use this exact spelling to pass a node rather than a host
        /// name.
        /// </summary>
        public VirtualMachineNodeDTO GetVirtualMachineByUUID(InventoryNodeDTO hostNode, string vmUUID)
        {
            return _remoteInventoryService.GetVirtualMachineByUUID(hostNode, vmUUID);
        }

        public VirtualMachineNodeDTO GetLocalVirtualMachine()
        {
            return _remoteInventoryService.GetLocalVirtualMachine();
        }

        public IVirtualMachineConfig GetVirtualMachineConfiguration(string uuid, WebServiceConnectionDTO webServiceConnectionDTO)
        {
            return _remoteInventoryService.GetVirtualMachineConfiguration(uuid, webServiceConnectionDTO);
        }
        #endregion

        #region FindAllHosts Methods
        public List<HostSystemNodeDTO> FindAllLoadedHosts()
        {
            return _remoteInventoryService.FindAllLoadedHosts();
        }


        public List<HostSystemNodeDTO> FindAllHostsInVc(string vc)
        {
            return _remoteInventoryService.FindAllHostsInVc(vc);
        }

        #endregion


        #region Observers
        public List<VirtualMachineNodeDTO> GetAllVirtualMachinesDisksInfo(InventoryNodeDTO node)
        {
            return _remoteInventoryService.GetAllVirtualMachinesDisksInfo(node);
        }

        public List<NetworkDTO> GetNetworksForHost(InventoryNodeDTO node)
        {
            return _remoteInventoryService.GetNetworksForHost(node);
        }

        public List<DatastoreDTO> GetDatastoresForHost(InventoryNodeDTO node)
        {
            return _remoteInventoryService.GetDatastoresForHost(node);
        }

        public IList<InventoryNodeDTO> GetVCInventory()
        {
            return _remoteInventoryService.GetVCInventory();
        }

        /// <summary>
        /// Each refresh and loading check in this region and the next is a separate remote call.
        /// The wrapper keeps no loading flag of its own, so a loop polling IsCacheLoading or
        /// IsPhysicalCacheLoading pays one round trip per check.
        /// </summary>
        public void RefreshInventory()
        {
            _remoteInventoryService.RefreshInventory();
        }

        #endregion   //end of observers

        #region Inventory Service

        /// <summary>
        /// This cached lookup returns the IInventoryNode interface type.
        /// FindNodeByIdentifierAndConnectionId further down takes the same two keys plus a useCache
        /// flag and returns InventoryNodeDTO.
        /// </summary>
        public IInventoryNode FindNodeInCache(string virtualizationObjRefID, Guid connectionId)
        {
            return _remoteInventoryService.FindNodeInCache(virtualizationObjRefID, connectionId);
        }

        public void RefreshPhysicalInventory()
        {
            _remoteInventoryService.RefreshPhysicalInventory();
        }

        public bool IsCacheLoading()
        {
            return _remoteInventoryService.IsCacheLoading();
        }

        public bool IsPhysicalCacheLoading()
        {
            return _remoteInventoryService.IsPhysicalCacheLoading();
        }

        #endregion //end of Inventory Service methods

        #region Lookups
        /// <summary>
        /// Finds the Host by looking for the matching host moref id and  host connection name (credentials)
        /// </summary>
        /// <param name="hostMoRefId">hostMoRefId for host</param>
        /// <param name="connectionName">connection name/host name</param>
        /// <returns>InventoryNodeDTO for Host</returns>
        public HostSystemNodeDTO FindHostByMoRefIdAndConnectionName(string hostMoRefId, string connectionName)
        {
            return _remoteInventoryService.FindHostByMoRefIdAndConnectionName(hostMoRefId, connectionName);
        }

        public InventoryNodeDTO FindNodeByMoRefIdAndConnectionName(string nodeMoRefId, string connectionName)
        {
            return _remoteInventoryService.FindNodeByMoRefIdAndConnectionName(nodeMoRefId, connectionName);
        }

        public PhysicalMachineInventoryNodeDTO FindNodeByConnectionId(Guid connId)
        {
            return _remoteInventoryService.FindNodeByConnectionId(connId);
        }


        /// <summary>
        /// Finds the host that holds the virtual machine with the given identifier.
        /// </summary>
        /// <param name="vmIdentifier">Either Storage.Identifier or Vm.Identifier</param>
        /// <returns>HostNode that had been added to Inventory.</returns>
        public HostSystemNodeDTO FindHostForVmByVmIdentifier(string vmIdentifier)
        {
            return _remoteInventoryService.FindHostForVmByVmIdentifier(vmIdentifier);
        }


        /// <summary>
        /// Given an identifier or host name, this method finds the VC that once contained it
        /// </summary>
        /// <param name="vmIdentifier">vm identifier</param>
        /// <returns>virtual center root node</returns>
        public VirtualCenterRootNodeDTO FindVcForVmByVmIdentifier(string vmIdentifier, string name)
        {
            return _remoteInventoryService.FindVcForVmByVmIdentifier(vmIdentifier, name);
        }

        public PhysicalMachineInventoryNodeDTO FindPhysicalMachineByConnectionName(string machineName)
        {
            return _remoteInventoryService.FindPhysicalMachineByConnectionName(machineName);
        }

        public PhysicalMachineInventoryNodeDTO FindPhysicalMachineNodeByConnectionId(Guid connId)
        {
            return _remoteInventoryService.FindPhysicalMachineNodeByConnectionId(connId);
        }
        #endregion

        public string CheckForHostCredentials(string host)
        {
            return _remoteInventoryService.CheckForHostCredentials(host);
        }

        /// <summary>
        /// Because of params, a call with no arguments sends an empty array while an explicit null
        /// sends null. Either way the array reaches the remote member unchanged, and the result is
        /// keyed by the same connection DTO type passed in.
        /// </summary>
        public SerializableDictionary<Zalvitec.Common.DTO.Authorization.Vmware.HostConnectionDTO, HostSystemNodeDTO> GetHostSystemByCredentials(params Zalvitec.Common.DTO.Authorization.Vmware.HostConnectionDTO[] hostConnections)
        {
            return _remoteInventoryService.GetHostSystemByCredentials(hostConnections);
        }

        public SerializableDictionary<PhysicalMachineConnectionDTO, PhysicalMachineInventoryNodeDTO> GetPhysicalMachineByCredentials(params PhysicalMachineConnectionDTO[] physicalMachineConnections)
        {
            return _remoteInventoryService.GetPhysicalMachineByCredentials(physicalMachineConnections);

        }

        public HostSystemNodeDTO GetHostSystemInVirtualCenterByCredentials(WebServiceConnectionDTO connection)
        {
            return _remoteInventoryService.GetHostSystemInVirtualCenterByCredentials(connection);
        }

        /// <summary>
        /// The type argument travels with the remote call, so which nodes count as a T is decided
        /// on the service side. The constraint only limits T to InventoryNodeDTO or a subclass.
        /// </summary>
        public List<T> GetInventoryByType<T>() where T : InventoryNodeDTO
        {
            return _remoteInventoryService.GetInventoryByType<T>();
        }

        /// <summary>
        /// useCache is passed through as given, and this wrapper never chooses between a cached and
        /// a fresh lookup itself.
        /// </summary>
        public InventoryNodeDTO FindNodeByIdentifierAndConnectionId(string virtualizationObjRefID, Guid connectionId, bool useCache)
        {
            return _remoteInventoryService.FindNodeByIdentifierAndConnectionId(virtualizationObjRefID, connectionId, useCache);
        }

        public WebServiceConnectionDTO GetConnectionByName(string connectionName)
        {
            return _remoteInventoryService.GetConnectionByName(connectionName);
        }
        public List<IInventoryNode> GetInventoryNodesForBackupGroup(BackupGroupDTO BackupGroup)
        {
            return _remoteInventoryService.GetInventoryNodesForBackupGroup(BackupGroup);
        }

        /// <summary>
        /// UninstallAgent and InstallAgent don't call CanUninstallAgentService or
        /// IsBackingUpPhysicalMachine first. A caller that needs those checks must make them before
        /// acting.
        /// </summary>
        public void UninstallAgent(WebServiceConnectionDTO conn)
        {
            _remoteInventoryService.UninstallAgent(conn);
        }

        public void InstallAgent(WebServiceConnectionDTO conn)
        {
            _remoteInventoryService.InstallAgent(conn);
        }

        public bool CanUninstallAgentService(WebServiceConnectionDTO conn)
        {
            return _remoteInventoryService.CanUninstallAgentService(conn);
        }

        public bool IsBackingUpPhysicalMachine(WebServiceConnectionDTO conn)
        {
            return _remoteInventoryService.IsBackingUpPhysicalMachine(conn);
        }

        /// <summary>
        /// This overload is keyed by host name instead of a connection DTO, and each form goes to
        /// the matching remote overload.
        /// </summary>
        public bool IsBackingUpPhysicalMachine(string host)
        {
            return _remoteInventoryService.IsBackingUpPhysicalMachine(host);
        }

        public List<VirtualMachineNodeDTO> GetVirtualMachineDiskInclusionList(InventoryNodeDTO node)
        {
            return _remoteInventoryService.GetVirtualMachineDiskInclusionList(node);
        }

        public List<PhysicalMachineInventoryNodeDTO> GetPhysicalMachineDiskInclusionList(List<PhysicalMachineInventoryNodeDTO> nodes)
        {
            return _remoteInventoryService.GetPhysicalMachineDiskInclusionList(nodes);
        }

        public void RemoveHybridReplicationSnapshot(InventoryNodeDTO node)
        {
            _remoteInventoryService.RemoveHybridReplicationSnapshot(node);
        }

        /// <summary>
        /// connections is a params array, so one call can name several connections. With no
        /// arguments an empty array is sent, and the service decides what that yields.
        /// </summary>
        public InventoryNodeDTO[] GetViewAsHostsAndClusters(params string[] connections)
        {
            return _remoteInventoryService.GetViewAsHostsAndClusters(connections);
        }

        public InventoryNodeDTO[] GetViewAsVirtualMachinesAndTemplates(params string[] connections)
        {
            return _remoteInventoryService.GetViewAsVirtualMachinesAndTemplates(connections);
        }

        public IInventoryNode[] GetPhysicalMachines()
        {
            return _remoteInventoryService.GetPhysicalMachines();
        }

        /// <summary>
        /// Returns whatever CBTStates value the service reports for the request. Nothing is derived
        /// from enable on this side.
        /// </summary>
        public Zalvitec.ixleVan.Facade.Enumerations.CBTStates SetCBTState(VirtualMachineNodeDTO vm, bool enable)
        {
            return _remoteInventoryService.SetCBTState(vm, enable);
        }


        public List<VirtualMachineNodeDTO> GetHostVirtualMachineVersions(InventoryNodeDTO node)
        {
            return _remoteInventoryService.GetHostVirtualMachineVersions(node);
        }

        public VirtualMachineNodeDTO GetVirtualMachineVersion(InventoryNodeDTO node)
        {
            return _remoteInventoryService.GetVirtualMachineVersion(node);
        }

        /// <summary>
        /// Takes an array of machines and returns a List, both exactly as the service handles them.
        /// No per-machine loop or merge happens here.
        /// </summary>
        public List<VirtualMachineNodeDTO> SetHostCBTState(VirtualMachineNodeDTO[] virtualMachines)
        {
            return _remoteInventoryService.SetHostCBTState(virtualMachines);
        }

        public Dictionary<string, bool> GetThinDiskDictionary(SavePointDTO savePointDto)
        {
            return _remoteInventoryService.GetThinDiskDictionary(savePointDto);
        }


        /// <summary>
        /// The returned int comes from the remote service unchanged. The host list is sent as
        /// given, including any duplicates.
        /// </summary>
        public int LicenseHosts(Zalvitec.Licensing.CoreLibrary.WCF.FeatureTypes feature, List<string> hostsToLicense)
        {
            return _remoteInventoryService.LicenseHosts(feature, hostsToLicense);
        }

        public ClusterComputeResourceNodeDTO GetParentCluster(InventoryNodeDTO node)
        {
            return _remoteInventoryService.GetParentCluster(node);
        }
        #endregion
    }
}
