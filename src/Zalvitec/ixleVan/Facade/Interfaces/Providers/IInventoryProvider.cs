/*
 * Gives access to the inventory of virtual centers, hosts, virtual machines and physical machines.
 * It browses child nodes and whole views, finds nodes by reference id, connection name or id, host
 * name or UUID, and reads datastores, networks and disk details. It also handles host licensing
 * for a feature, CBT state, agent install and removal, and refreshing the virtual and physical
 * inventories, each with its own loading check. Several lookups identify a node by pairing an
 * object reference id with either a connection name or a connection id.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Common.Generic;
using Zalvitec.Licensing.CoreLibrary.WCF;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Facade.Interfaces.Providers
{
    public interface IInventoryProvider
    {
        /// <summary>
        /// A child is addressed by a virtualization object reference id together with the name of
        /// the connection it belongs to.
        /// </summary>
        InventoryNodeDTO[] GetChildNodes(string virtualizationObjectRefId, string connectionName);
        List<IHostSystem> GetAllHostSystemsOnlyWithLatestDataStores();
        /// <summary>
        /// Takes the feature to license and the list of host names to license it for, and returns
        /// an int.
        /// </summary>
        int LicenseHosts(FeatureTypes feature, List<string> hostsToLicense);
        List<HostSystemNodeDTO> FindAllLoadedHosts();
        List<HostSystemNodeDTO> FindAllHostsInVc(string vc);
        IList<InventoryNodeDTO> GetVCInventory();
        /// <summary>
        /// This pairs with IsCacheLoading; the physical inventory has its own refresh and its own
        /// loading check.
        /// </summary>
        void RefreshInventory();
        void RefreshPhysicalInventory();
        bool IsCacheLoading();
        bool IsPhysicalCacheLoading();
        HostSystemNodeDTO GetHostSytemNodeByHostName(string hostName);
        HostSystemNodeDTO GetHostSystemNodeByHostConnectionId(Guid hostConnectionId);
        InventoryNodeDTO FindNodeInInventory(string nodeVirtualizationObjectRefId);
        HostSystemNodeDTO FindHostByMoRefIdAndConnectionName(string hostMoRefId, string connectionName);
        InventoryNodeDTO FindNodeByMoRefIdAndConnectionName(string nodeMoRefId, string connectionName);
        PhysicalMachineInventoryNodeDTO FindPhysicalMachineByConnectionName(string machineName);
        /// <summary>
        /// This and FindNodeByConnectionId have the same signature: both take a connection id and
        /// return a physical machine node.
        /// </summary>
        PhysicalMachineInventoryNodeDTO FindPhysicalMachineNodeByConnectionId(Guid connId);
        PhysicalMachineInventoryNodeDTO FindNodeByConnectionId(Guid connId);

        HostSystemNodeDTO FindHostForVmByVmIdentifier(String vmIdentifier);
        VirtualCenterRootNodeDTO FindVcForVmByVmIdentifier(String vmIdentifier, String name);
        string CheckForHostCredentials(string host);
        List<VirtualMachineNodeDTO> GetAllVirtualMachinesDisksInfo(InventoryNodeDTO node);
        List<DatastoreDTO> GetDatastoresForHost(InventoryNodeDTO node);
        List<NetworkDTO> GetNetworksForHost(InventoryNodeDTO node);
        /// <summary>
        /// Accepts any number of host connections in one call and returns host nodes keyed by host
        /// connection DTO; the physical machine variant below has the same shape.
        /// </summary>
        SerializableDictionary<HostConnectionDTO, HostSystemNodeDTO> GetHostSystemByCredentials(params HostConnectionDTO[] hostConnections);
        SerializableDictionary<PhysicalMachineConnectionDTO, PhysicalMachineInventoryNodeDTO> GetPhysicalMachineByCredentials(params PhysicalMachineConnectionDTO[] physicalMachineConnections);
        HostSystemNodeDTO GetHostSystemInVirtualCenterByCredentials(WebServiceConnectionDTO connection);
        List<T> GetInventoryByType<T>() where T : InventoryNodeDTO;
        /// <summary>
        /// Takes a useCache flag. FindNodeInCache below takes the same reference id and connection
        /// id pair but returns the IInventoryNode interface instead of a DTO.
        /// </summary>
        InventoryNodeDTO FindNodeByIdentifierAndConnectionId(string virtualizationObjRefID, Guid connectionId, bool useCache);
        IInventoryNode FindNodeInCache(string virtualizationObjRefID, Guid connectionId);
        /// <summary>
        /// Takes one virtual machine and a bool for the wanted state, and returns a CBTStates
        /// value. SetHostCBTState below works on an array and returns a list of virtual machine
        /// DTOs.
        /// </summary>
        CBTStates SetCBTState(VirtualMachineNodeDTO vm, bool enable);
        List<VirtualMachineNodeDTO> GetHostVirtualMachineVersions(InventoryNodeDTO node);
        List<VirtualMachineNodeDTO> SetHostCBTState(VirtualMachineNodeDTO[] virtualMachines);
        WebServiceConnectionDTO GetConnectionByName(string connectionName);
        List<IInventoryNode> GetInventoryNodesForBackupGroup(BackupGroupDTO BackupGroup);
        Dictionary<string, bool> GetThinDiskDictionary(SavePointDTO savePointDto);

        /// <summary>
        /// There are three UUID lookups: by UUID alone, by UUID and host name, or under a given
        /// host node. The third spells UUID in capitals and takes the node first.
        /// </summary>
        VirtualMachineNodeDTO GetVirtualMachineByUuid(string vmUuid);
        VirtualMachineNodeDTO GetVirtualMachineByUuid(string vmUuid, string hostName);
        VirtualMachineNodeDTO GetVirtualMachineByUUID(InventoryNodeDTO hostNode, string vmUUID);
		/// <summary>
		/// Unlike the UUID lookups above, this needs a connection DTO alongside the UUID and
		/// returns a configuration rather than a node.
		/// </summary>
		IVirtualMachineConfig GetVirtualMachineConfiguration(string uuid, WebServiceConnectionDTO webServiceConnectionDTO);
		VirtualMachineNodeDTO GetVirtualMachineVersion(InventoryNodeDTO node);
		VirtualMachineNodeDTO GetLocalVirtualMachine();

		ClusterComputeResourceNodeDTO GetParentCluster(InventoryNodeDTO node);

		/// <summary>
		/// UninstallAgent, InstallAgent and CanUninstallAgentService all take a connection DTO;
		/// only the check returns a result.
		/// </summary>
		void UninstallAgent(WebServiceConnectionDTO conn);

		void InstallAgent(WebServiceConnectionDTO conn);

		bool CanUninstallAgentService(WebServiceConnectionDTO conn);

        /// <summary>
        /// Two overloads: one identifies the machine by a connection DTO, the other by a host
        /// string.
        /// </summary>
        bool IsBackingUpPhysicalMachine(WebServiceConnectionDTO conn);
        bool IsBackingUpPhysicalMachine(string host);

        /// <summary>
        /// The virtual machine variant takes one node, while the physical variant takes and returns
        /// a list of physical machine nodes.
        /// </summary>
        List<VirtualMachineNodeDTO> GetVirtualMachineDiskInclusionList(InventoryNodeDTO node);
        List<PhysicalMachineInventoryNodeDTO> GetPhysicalMachineDiskInclusionList(List<PhysicalMachineInventoryNodeDTO> nodes);

        void RemoveHybridReplicationSnapshot(InventoryNodeDTO node);
        /// <summary>
        /// Both views accept any number of connection strings as params and return an array of
        /// nodes.
        /// </summary>
        InventoryNodeDTO[] GetViewAsHostsAndClusters(params string[] connections);
		InventoryNodeDTO[] GetViewAsVirtualMachinesAndTemplates(params string[] connections);

		/// <summary>
		/// Returns physical machines in the IInventoryNode interface form, not as DTOs.
		/// </summary>
		IInventoryNode[] GetPhysicalMachines();

    }
}
