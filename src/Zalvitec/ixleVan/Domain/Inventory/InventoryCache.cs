using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.Domain.Connection;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.Common;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Domain.Inventory
{
    public class InventoryCache
    {
        private static readonly InventoryCache _instance = new InventoryCache();
        private readonly Dictionary<string, InventoryNodeDTO> _vcInventory = new Dictionary<string, InventoryNodeDTO>();
        private readonly Dictionary<string, InventoryNodeDTO> _hostInventory = new Dictionary<string, InventoryNodeDTO>();
        private readonly Dictionary<string, PhysicalMachineInventoryNodeDTO> _physicalMachineInventory = new Dictionary<string, PhysicalMachineInventoryNodeDTO>(StringComparer.OrdinalIgnoreCase);

        private readonly Dictionary<Guid, string> _connectionInventory = new Dictionary<Guid, string>();

        /// <summary>
        /// Get the singleton instance of the InventoryCache.
        /// </summary>
        /// <returns></returns>
        public static InventoryCache Get()
        {
            return _instance;
        }

        /// <summary>
        /// The number of loaded VCs.
        /// </summary>
        public int LoadedVcCount
        {
            get
            {
                lock (_vcInventory)
                {
                    return _vcInventory.Count;
                }
            }
        }

        /// <summary>
        /// The number of loaded hosts.
        /// </summary>
        public int LoadedHostCount
        {
            get
            {
                lock (_hostInventory)
                {
                    return _hostInventory.Count;
                }
            }
        }

        /// <summary>
        /// Adds a Virtual Center to the inventory cache.
        /// </summary>
        /// <param name="key">The Virtual Center to be added.</param>
        /// <param name="dto">The DTO for the inventory rooted at that Virtual Center.</param>
        public void AddVC(string key, InventoryNodeDTO dto)
        {
            lock (_vcInventory)
            {
                key = GetUnicodeHostName(key);

                if (_vcInventory.ContainsKey(key))
                {
                    _vcInventory[key] = dto;
                }
                else
                {
                    _vcInventory.Add(key, dto);
                }
            }
        }

        /// <summary>
        /// Adds a Host to the inventory cache.
        /// </summary>
        /// <param name="key">The Host to be added.</param>
        /// <param name="dto">The DTO for the inventory rooted at that Host.</param>
        public void AddHost(string key, InventoryNodeDTO dto)
        {
            lock (_hostInventory)
            {
                key = GetUnicodeHostName(key);

                if (_hostInventory.ContainsKey(key))
                {
                    _hostInventory[key] = dto;
                }
                else
                {
                    _hostInventory.Add(key, dto);
                }
            }
        }

        /// <summary>
        /// Adds a Physical Machine to the inventory cache.
        /// </summary>
        /// <param name="key">The Physical Machine to be added.</param>
        /// <param name="dto">The DTO for the inventory rooted at that Physical Machine.</param>
        public void AddPhysicalMachine(string key, PhysicalMachineInventoryNodeDTO dto)
        {
            lock (_physicalMachineInventory)
            {
                key = GetUnicodeHostName(key);

                if (_physicalMachineInventory.ContainsKey(key))
                {
                    _physicalMachineInventory[key] = dto;
                }
                else
                {
                    _physicalMachineInventory.Add(key, dto);
                }
            }
        }

        /// <summary>
        /// Gets the entire VC inventory cache as an entity representation.
        /// </summary>
        /// <returns>A list of InventoryNodeBE rooted at the Virtual Center level.</returns>
        public IList<InventoryNodeBE> GetVCInventoryAsEntity()
        {
            IList<InventoryNodeBE> returnIDs = new List<InventoryNodeBE>();

            lock (_vcInventory)
            {
                if (_vcInventory.Count > 0)
                {
                    foreach (InventoryNodeDTO node in _vcInventory.Values)
                    {
                        returnIDs.Add(InventoryFactory.CreateNewInventory(node));
                    }
                }
            }

            return returnIDs;
        }

        /// <summary>
        /// Gets the entire host inventory cache as an entity representation.
        /// </summary>
        /// <returns>A list of InventoryNodeBE rooted at the host level.</returns>
        public IList<InventoryNodeBE> GetHostInventoryAsEntity()
        {
            IList<InventoryNodeBE> returnIDs = new List<InventoryNodeBE>();

            lock (_hostInventory)
            {
                if (_hostInventory.Count > 0)
                {
                    foreach (InventoryNodeDTO node in _hostInventory.Values)
                    {
                        returnIDs.Add(InventoryFactory.CreateNewInventory(node));
                    }
                }
            }
            return returnIDs;
        }

        /// <summary>
        /// Gets the entire VC inventory cache as a pure data representation.
        /// </summary>
        /// <returns>A list of InventoryNodeDTO rooted at the Virtual Center level.</returns>
        public IList<InventoryNodeDTO> GetVCInventoryAsDTO(bool getOnlyClientVisible)
        {
            IList<InventoryNodeDTO> retValue = new List<InventoryNodeDTO>();

            lock (_vcInventory)
            {
                if (_vcInventory.Count > 0)
                {
                    foreach (InventoryNodeDTO node in _vcInventory.Values)
                    {
                        if (!getOnlyClientVisible)
                        {
                            retValue.Add(node);
                        }
                        else if (node.IsDrawnVisible)
                        {
                            retValue.Add(node);
                        }
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// Gets the entire physical machine inventory cache as a pure data representation.
        /// </summary>
        /// <returns>A list of PhysicalMachineInventoryNodeDTO.</returns>
        public IList<PhysicalMachineInventoryNodeDTO> GetPhysicalInventoryAsDTO(bool getOnlyClientVisible)
        {
            IList<PhysicalMachineInventoryNodeDTO> retValue = new List<PhysicalMachineInventoryNodeDTO>();

            lock (_physicalMachineInventory)
            {
                if (_physicalMachineInventory.Count > 0)
                {
                    foreach (PhysicalMachineInventoryNodeDTO node in _physicalMachineInventory.Values)
                    {
                        if (!getOnlyClientVisible)
                        {
                            retValue.Add(node);
                        }
                        else if (node.IsDrawnVisible)
                        {
                            retValue.Add(node);
                        }
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// Gets the entire host inventory cache as a pure data representation.
        /// </summary>
        /// <returns>A list of InventoryNodeDTO rooted at the host level.</returns>
        public IList<InventoryNodeDTO> GetHostInventoryAsDTO(bool getOnlyClientVisible)
        {
            IList<InventoryNodeDTO> retValue = new List<InventoryNodeDTO>();

            lock (_hostInventory)
            {
                if (_hostInventory.Count > 0)
                {
                    foreach (InventoryNodeDTO node in _hostInventory.Values)
                    {
                        if (!getOnlyClientVisible)
                        {
                            retValue.Add(node);
                        }
                        else if (node.IsDrawnVisible)
                        {
                            retValue.Add(node);
                        }
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// Gets the root node names for the existing VC nodes.
        /// </summary>
        /// <returns>A list of strings</returns>
        public IList<string> GetVCKeys()
        {
            List<string> retValue = new List<string>();
            lock (_vcInventory)
            {
                foreach (string key in _vcInventory.Keys)
                {
                    retValue.Add(key);
                }
            }

            return retValue;
        }

        /// <summary>
        /// Gets the root node names for the existing host nodes.
        /// </summary>
        /// <returns>A list of strings.</returns>
        public IList<string> GetHostKeys()
        {
            List<string> retValue = new List<string>();
            lock (_hostInventory)
            {
                foreach (string key in _hostInventory.Keys)
                {
                    retValue.Add(key);
                }
            }

            return retValue;
        }

        /// <summary>
        /// Clears all inventory views.
        /// </summary>
        public void ClearAll()
        {
            lock (_vcInventory)
            {
                _vcInventory.Clear();
            }

            lock (_hostInventory)
            {
                _hostInventory.Clear();
            }

            lock (_connectionInventory)
            {
                _connectionInventory.Clear();
            }
        }

        /// <summary>
        /// For a given MoRef, locates the associated host.
        /// </summary>
        /// <param name="hostMoRefId">The host MoRef.</param>
        /// <param name="connectionName"></param>
        /// <returns>The node, if found. Otherwise, null.</returns>
        public HostSystemNodeDTO FindHostByMoRefIdAndConnectionName(string hostMoRefId, string connectionName)
        {
            HostSystemNodeDTO hostNode;
            lock (_vcInventory)
            {
                hostNode = (from host in _vcInventory.Values
                            from node in host
                            where node is HostSystemNodeDTO 
                                && ((HostSystemNodeDTO) node).VirtualizationObjectRefID == hostMoRefId
                                && ((HostSystemNodeDTO) node).ConnectionName == connectionName
                            select node as HostSystemNodeDTO).FirstOrDefault();
            }

            if (hostNode == null)
            {
                lock (_hostInventory)
                {
                    hostNode = (from host in _hostInventory.Values
                                from node in host
                                where node is HostSystemNodeDTO
                                    && ((HostSystemNodeDTO) node).VirtualizationObjectRefID == hostMoRefId
                                    && ((HostSystemNodeDTO) node).ConnectionName == connectionName
                                select node as HostSystemNodeDTO).FirstOrDefault();
                }
            }
            return hostNode;
        }

        /// <summary>
        /// For a given node MoRef, locates the associated node.
        /// </summary>
        /// <param name="nodeMoRefId">The node MoRef.</param>
        /// <param name="connectionName"></param>
        /// <returns>The node, if found. Otherwise, null.</returns>
        public InventoryNodeDTO FindNodeByMoRefIdAndConnectionName(string nodeMoRefId, string connectionName)
        {
            InventoryNodeDTO hostNode;
            lock (_vcInventory)
            {
                hostNode = (from host in _vcInventory.Values
                            from node in host
                            where ((VirtualizationDTO) node).VirtualizationObjectRefID == nodeMoRefId 
                            && node.ConnectionName == connectionName
                            select node).FirstOrDefault();
            }

            if (hostNode == null)
            {
                lock (_hostInventory)
                {
                    hostNode = (from host in _hostInventory.Values
                                from node in host
                                where ((VirtualizationDTO) node).VirtualizationObjectRefID == nodeMoRefId
                                    && node.ConnectionName == connectionName
                                select node).FirstOrDefault();
                }
            }
            return hostNode;
        }

        /// <summary>
        /// Finds a host that has the provided virtualization obj ref ID.
        /// </summary>
        /// <param name="hostVirtualizationObjRefID"></param>
        /// <returns>The host.</returns>
        /// <exception cref="ArgumentException"/>
        public HostSystemNodeDTO FindHostInInventory(string hostVirtualizationObjRefID, bool suppressExceptions)
        {
            if (hostVirtualizationObjRefID == "ha-host" && !suppressExceptions)
            {
                throw new ArgumentException("Invalid argument.", "hostVirtualizationObjRefID");
            }

            HostSystemNodeDTO hostNode;
            lock (_vcInventory)
            {
                hostNode = (from host in _vcInventory.Values
                            from node in host
                            where node is HostSystemNodeDTO && ((HostSystemNodeDTO) node).VirtualizationObjectRefID == hostVirtualizationObjRefID
                            select node as HostSystemNodeDTO).FirstOrDefault();
            }

            if (hostNode == null)
            {
                lock (_hostInventory)
                {
                    hostNode = (from host in _hostInventory.Values
                                from node in host
                                where node is HostSystemNodeDTO && ((HostSystemNodeDTO) node).VirtualizationObjectRefID == hostVirtualizationObjRefID
                                select node as HostSystemNodeDTO).FirstOrDefault();
                }
            }

            if (hostNode == null && !suppressExceptions)
            {
                throw new InventoryNodeNotFoundException<VirtualMachineNodeDTO>(hostVirtualizationObjRefID);
            }

            return hostNode;
        }

        /// <summary>
        /// Finds a VM by its identifier and returns its host.  VM Identifier is used to handle cases where VMWare leaves out certain MoRef identifiers for a VM's host.
        /// </summary>
        /// <param name="vmIdentifier">UUID of the vm.</param>
        /// <param name="suppressExceptions">To suppress exceptions.</param>
        /// <returns>A matching HostSystemNodeDTO, or null.</returns>
        public HostSystemNodeDTO FindHostForVMByVMIdentifier(string vmIdentifier, bool suppressExceptions)
        {
            VirtualMachineNodeDTO hostNode;
            lock (_vcInventory)
            {
                hostNode = (from vc in _vcInventory.Values
                            from node in vc
                            where node is VirtualMachineNodeDTO && ((VirtualMachineNodeDTO) node).UUID == vmIdentifier
                            select node as VirtualMachineNodeDTO).FirstOrDefault();
            }

            if (hostNode == null)
            {
                lock (_hostInventory)
                {
                    hostNode = (from vc in _hostInventory.Values
                                from node in vc
                                where node is VirtualMachineNodeDTO && ((VirtualMachineNodeDTO) node).UUID == vmIdentifier
                                select node as VirtualMachineNodeDTO).FirstOrDefault();
                }
            }

            if (hostNode == null && !suppressExceptions)
            {
                throw new InventoryNodeNotFoundException<VirtualMachineNodeDTO>(vmIdentifier);
            }

            return hostNode != null ? hostNode.ParentHostSystemNodeDTO : null;
        }

        /// <summary>
        /// Gets the virtual center root node of the inventory containing this host instance.
        /// </summary>
        /// <param name="hostName">The name of the host.</param>
        /// <returns>The root node of the corresponding VC inventory.</returns>
        public VirtualCenterRootNodeDTO FindVcForHost(string hostName)
        {
            lock (_vcInventory)
            {
                var vc = (from host in _vcInventory.Values
                          from node in host
                          where node is HostSystemNodeDTO &&
                                ((CultureInfo.CurrentCulture.CompareInfo.Compare(((HostSystemNodeDTO) node).Name, hostName, CompareOptions.IgnoreCase | CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth) == 0) ||
                                 (CultureInfo.CurrentCulture.CompareInfo.Compare(node.ConnectionName, hostName, CompareOptions.IgnoreCase | CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth) == 0))
                          select host as VirtualCenterRootNodeDTO).FirstOrDefault();

                return vc;
            }
        }

        /// <summary>
        /// Gets the VC root node for the given VM.
        /// </summary>
        /// <param name="vmIdentifier">uuid of the vm.</param>
        /// <param name="suppressExceptions">To suppress exceptions.</param>
        /// <returns>The VC root node.</returns>
        public VirtualCenterRootNodeDTO FindVcForVmByVmIdentifier(string vmIdentifier, string name, bool suppressExceptions)
        {
            VirtualCenterRootNodeDTO vm;

            lock (_vcInventory)
            {
                if (string.IsNullOrEmpty(name))
                {
                    vm = (from vc in _vcInventory.Values
                          from node in vc
                          where node is VirtualMachineNodeDTO &&
                                ((VirtualMachineNodeDTO) node).UUID == vmIdentifier
                          select vc as VirtualCenterRootNodeDTO).FirstOrDefault();
                }
                else
                {
                    vm = (from vc in _vcInventory.Values
                          from node in vc
                          where node is VirtualMachineNodeDTO && ((VirtualMachineNodeDTO)node).UUID == vmIdentifier &&
                                  ((VirtualMachineNodeDTO)node).Name == name
                          select vc as VirtualCenterRootNodeDTO).FirstOrDefault();
                }
            }

            if (vm == null && !suppressExceptions)
            {
                throw new InventoryNodeNotFoundException<VirtualMachineNodeDTO>(vmIdentifier);
            }

            return vm;
        }

        #region Remove

        /// <summary>
        /// Removes the specified host from the inventory cache. A method for removing host systems.
        /// </summary>
        /// <param name="hostName">The host to remove.</param>
        /// <returns>The node removed. Null, if not removed.</returns>
        public InventoryNodeDTO TryRemoveHost(string hostName)
        {
            InventoryNodeDTO retValue = null;
            lock (_hostInventory)
            {
                string key = GetUnicodeHostName(hostName);

                if (_hostInventory.ContainsKey(key))
                {
                    retValue = _hostInventory[key];
                    _hostInventory.Remove(key);
                }
            }

            return retValue;
        }

        /// <summary>
        /// Removes the specified Physical Machine from the inventory cache. A method for removing physical machines.
        /// </summary>
        /// <param name="hostName">The physical machine to remove.</param>
        /// <returns>The node removed. Null, if not removed.</returns>
        public IInventoryNode TryRemovePhysicalMachine(string hostName)
        {
            IInventoryNode retValue = null;
            lock (_physicalMachineInventory)
            {
                if (_physicalMachineInventory.ContainsKey(hostName))
                {
                    retValue = _physicalMachineInventory[hostName];
                    _physicalMachineInventory.Remove(hostName);
                }
            }

            return retValue;
        }

        /// <summary>
        /// Removes the specified VC from the inventory cache. A method for removing vmware instances.
        /// </summary>
        /// <param name="virtualCenterKey">The VC to remove.</param>
        /// <returns>The node removed. Null, if not removed.</returns>
        public InventoryNodeDTO TryRemoveVC(string virtualCenterKey)
        {
            InventoryNodeDTO retValue = null;
            lock (_vcInventory)
            {
                string key = GetUnicodeHostName(virtualCenterKey);

                if (_vcInventory.ContainsKey(key))
                {
                    retValue = _vcInventory[key];
                    _vcInventory.Remove(key);
                }
            }

            return retValue;
        }

        #endregion

        #region Get

        /// <summary>
        /// Returns a given host from the InventoryCache, if it exists. Otherwise, null.
        /// </summary>
        /// <param name="hostName">The given host name.</param>
        /// <returns>The host, or null.</returns>
        public InventoryNodeDTO TryGetHost(string hostName)
        {
            string key = GetUnicodeHostName(hostName);

            lock (_hostInventory)
            {
                if (_hostInventory.ContainsKey(key))
                {
                    return _hostInventory[key];
                }
            }

            return null;
        }

        /// <summary>
        /// Gets a host system DTO from the inventory given a friendly host name.
        /// </summary>
        /// <param name="hostName">The given friendly host name.</param>
        /// <returns>The host system.</returns>
        public HostSystemNodeDTO TryGetHostSystemNodeByName(string hostName)
        {
            HostSystemNodeDTO hostNode;
            lock (_vcInventory)
            {
                hostNode = (from vc in _vcInventory.Values
                            from node in vc
                            where node is HostSystemNodeDTO && ((CultureInfo.CurrentCulture.CompareInfo.Compare(((HostSystemNodeDTO) node).Name, hostName, CompareOptions.IgnoreCase | CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth) == 0) ||
                                                                (CultureInfo.CurrentCulture.CompareInfo.Compare(node.ConnectionName, hostName, CompareOptions.IgnoreCase | CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth) == 0))
                            select node as HostSystemNodeDTO).FirstOrDefault();
            }
            if (hostNode != null)
            {
                return hostNode;
            }

            lock (_hostInventory)
            {
                hostNode = (from host in _hostInventory.Values
                            from node in host
                            where node is HostSystemNodeDTO && ((CultureInfo.CurrentCulture.CompareInfo.Compare(((HostSystemNodeDTO) node).Name, hostName, CompareOptions.IgnoreCase | CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth) == 0) ||
                                                                (CultureInfo.CurrentCulture.CompareInfo.Compare(node.ConnectionName, hostName, CompareOptions.IgnoreCase | CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth) == 0))
                            select node as HostSystemNodeDTO).FirstOrDefault();
            }
            return hostNode;
        }

        /// <summary>
        /// Gets a physical machine DTO from the inventory given a friendly machine name.
        /// </summary>
        /// <param name="machineName">The given friendly machine name.</param>
        /// <returns>The physical machine.</returns>
        public PhysicalMachineInventoryNodeDTO TryGetPhysicalMachineNodeByName(string machineName)
        {
            PhysicalMachineInventoryNodeDTO machineNode;
            lock (_physicalMachineInventory)
            {
                machineNode = (from physMachine in _physicalMachineInventory.Values
                               from node in physMachine
                               where node != null && (CultureInfo.CurrentCulture.CompareInfo.Compare(node.Name, machineName, CompareOptions.IgnoreCase | CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth) == 0 || CultureInfo.CurrentCulture.CompareInfo.Compare(node.ConnectionName, machineName, CompareOptions.IgnoreCase | CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth) == 0)
                               select node).FirstOrDefault();
            }
            return machineNode;
        }

        /// <summary>
        /// Gets a physical machine DTO from the inventory given a connection ID.
        /// </summary>
        /// <param name="connId">The given connection ID.</param>
        /// <returns>The physical machine.</returns>
        public PhysicalMachineInventoryNodeDTO TryGetPhysicalMachineNodeByConnectionId(Guid connId)
        {
            PhysicalMachineInventoryNodeDTO machineNode;
            lock (_physicalMachineInventory)
            {
                machineNode = (from physMachine in _physicalMachineInventory.Values
                               from node in physMachine
                               where node != null && node.ConnectionId == connId
                               select node).FirstOrDefault();
            }
            return machineNode;
        }

        /// <summary>
        /// Gets a host system DTO from the inventory given a friendly host name and its virtualization obj ref ID.
        /// </summary>
        /// <param name="hostName">The given friendly host name.</param>
        /// <param name="hostVirtualizationObjRefID">The virtualization obj ref ID.</param>
        /// <returns>The host system.</returns>
        public HostSystemNodeDTO TryGetHostSystemNodeByNameAndVirtualizationObjRefID(string hostName, string hostVirtualizationObjRefID)
        {
            HostSystemNodeDTO hostNode;
            lock (_vcInventory)
            {
                hostNode = (from vc in _vcInventory.Values
                            from node in vc
                            where node is HostSystemNodeDTO && ((CultureInfo.CurrentCulture.CompareInfo.Compare(((HostSystemNodeDTO) node).Name, hostName, CompareOptions.IgnoreCase | CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth) == 0) ||
                                                                (CultureInfo.CurrentCulture.CompareInfo.Compare(node.ConnectionName, hostName, CompareOptions.IgnoreCase | CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth) == 0)) && 
                                                               ((HostSystemNodeDTO) node).VirtualizationObjectRefID == hostVirtualizationObjRefID
                            select node as HostSystemNodeDTO).FirstOrDefault();
            }
            if (hostNode != null)
            {
                return hostNode;
            }

            lock (_hostInventory)
            {
                hostNode = (from host in _hostInventory.Values
                            from node in host
                            where node is HostSystemNodeDTO && ((CultureInfo.CurrentCulture.CompareInfo.Compare(((HostSystemNodeDTO) node).Name, hostName, CompareOptions.IgnoreCase | CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth) == 0) ||
                                                                (CultureInfo.CurrentCulture.CompareInfo.Compare(node.ConnectionName, hostName, CompareOptions.IgnoreCase | CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth) == 0))
                                                               && ((HostSystemNodeDTO) node).VirtualizationObjectRefID == hostVirtualizationObjRefID
                            select node as HostSystemNodeDTO).FirstOrDefault();
            }
            return hostNode;
        }

        /// <summary>
        /// Gets the VC root node given the corresponding host's name.
        /// </summary>
        /// <param name="vcName">The host name.</param>
        /// <returns>The root node of the corresponding VC inventory.</returns>
        public InventoryNodeDTO TryGetVc(string vcName)
        {
            string key = GetUnicodeHostName(vcName);

            lock (_vcInventory)
            {
                if (_vcInventory.ContainsKey(key))
                {
                    return _vcInventory[key];
                }
            }

            return null;
        }

        #endregion

        #region Contains

        /// <summary>
        /// Returns true if the physical machine cache contains the specified hostName, false otherwise.
        /// 
        /// hostname is compared directly.
        /// </summary>
        /// <param name="hostName"></param>
        /// <returns></returns>
        public bool ContainsPhysicalMachine(string hostName)
        {
            bool retValue;
            lock (_physicalMachineInventory)
            {
                retValue = _physicalMachineInventory.ContainsKey(hostName);
            }

            return retValue;
        }

        /// <summary>
        /// Checks if the host cache contains a hostname
        /// </summary>
        /// <param name="hostName"></param>
        /// <returns></returns>
        public bool ContainsHost(string hostName)
        {
            bool retValue;
            lock (_hostInventory)
            {
                retValue = _hostInventory.ContainsKey(GetUnicodeHostName(hostName));
            }

            return retValue;
        }

        /// <summary>
        /// Returns true if the VC cache contains the specified virtual center
        /// </summary>
        /// <param name="virtualCenterKey"></param>
        /// <returns></returns>
        public bool ContainsVC(string virtualCenterKey)
        {
            bool retValue;
            lock (_vcInventory)
            {
                retValue = _vcInventory.ContainsKey(GetUnicodeHostName(virtualCenterKey));
            }

            return retValue;
        }

        #endregion

        #region Find
        /// <summary>
        /// Finds all host system node DTOs in the VC inventory cache, as a list.
        /// </summary>
        /// <returns>A list of host system node DTOs.</returns>
        public List<HostSystemNodeDTO> FindAllHostsInVCList()
        {
            var retValue = new List<HostSystemNodeDTO>();
            lock (_vcInventory)
            {
                retValue.AddRange((from vc in _vcInventory.Values
                                   from node in vc
                                   where node is HostSystemNodeDTO
                                   select node as HostSystemNodeDTO));
            }

            return retValue;
        }

        /// <summary>
        /// Finds all host system node DTOs in a given VC.
        /// </summary>
        /// <param name="vcName">The given VC to search.</param>
        /// <returns>A list of host system nodes.</returns>
        public List<HostSystemNodeDTO> FindAllHostsInVc(string vcName)
        {
            var retValue = new List<HostSystemNodeDTO>();

            lock (_vcInventory)
            {
                retValue.AddRange((from vc in _vcInventory.Values
                                   from node in vc
                                   where node is HostSystemNodeDTO && string.Compare(vc.ConnectionName, vcName, true) == 0
                                   select node as HostSystemNodeDTO));
            }

            return retValue;
        }

        /// <summary>
        /// Finds all the given inventory nodes by type, and filter out nodes based on whether or not they're visible via the API.
        /// </summary>
        /// <typeparam name="T">The type of inventory to find.</typeparam>
        /// <returns></returns>
        public List<T> FindAllInventoryNodesByType<T>() where T : InventoryNodeDTO
        {
            var inventoryList = new List<T>();

            lock (_vcInventory)
            {
                inventoryList.AddRange((from vc in _vcInventory.Values
                                             where vc is T && vc.IsDrawnVisible
                                             select vc as T));
            }

            lock (_hostInventory)
            {
                inventoryList.AddRange((from root in _hostInventory.Values
                                        where root.IsDrawnVisible
                                        from node in root
                                        where node.IsDrawnVisible && node is T
                                        select node as T));

            }

            lock (_vcInventory)
            {
                inventoryList.AddRange((from vc in _vcInventory.Values
                                        from node in vc
                                        where node is T && inventoryList.Where(inv => inv.VirtualizationObjectRefID == node.VirtualizationObjectRefID && inv.ConnectionName == node.ConnectionName).Count() == 0
                                        select node as T));
            }
            return inventoryList;
        }

        /// <summary>
        /// Finds all physical machine nodes in a given InventoryCache.
        /// </summary>
        /// <returns>A list of physical machine nodes.</returns>
        public List<PhysicalMachineInventoryNodeDTO> FindAllPhysicalMachines()
        {
            var retValue = new List<PhysicalMachineInventoryNodeDTO>();
            lock (_physicalMachineInventory)
            {
                retValue.AddRange((from pm in _physicalMachineInventory.Values
                                   where pm.IsDrawnVisible
                                   select pm));
            }

            return retValue;
        }

        /// <summary>
        /// Finds all HostSystemNodeDTOs, to the exclusion of other types.
        /// </summary>
        /// <returns>A list of HostSystemNodeDTOs.</returns>
        public List<HostSystemNodeDTO> FindAllHostSystemNodeDTOs()
        {
            var retValue = new List<HostSystemNodeDTO>();

            lock (_hostInventory)
            {
                retValue.AddRange((from root in _hostInventory.Values
                                   from node in root
                                   where node.IsDrawnVisible
                                   from host in node
                                   where host is HostSystemNodeDTO
                                   select host as HostSystemNodeDTO));
            }

            return retValue;
        }

        /// <summary>
        /// Finds the given node (by reference ID) in any inventory cache.
        /// </summary>
        /// <param name="virtualizationObjectRefID">The node to find.</param>
        /// <returns>The inventory node, or null.</returns>
        public InventoryNodeDTO FindNodeInAllInventory(string virtualizationObjectRefID)
        {
            var retValue = FindNodeInVCs(virtualizationObjectRefID, true);
            if (retValue != null)
            {
                return retValue;
            }

            retValue = FindNodeInHosts(virtualizationObjectRefID, true);
            return retValue;
        }

        /// <summary>
        /// Finds the given node in any VC cache inventory.
        /// </summary>
        /// <param name="virtualizationObjectRefID">The node to find.</param>
        /// <param name="suppressExceptions">if exceptions should be suppressed.</param>
        /// <returns>The inventory node, or null.</returns>
        public InventoryNodeDTO FindNodeInVCs(string virtualizationObjectRefID, bool suppressExceptions)
        {
            InventoryNodeDTO retValue = null;
            lock (_vcInventory)
            {
                foreach (InventoryNodeDTO vc in _vcInventory.Values)
                {
                    retValue = FindNode(vc, virtualizationObjectRefID, suppressExceptions);
                    if (retValue != null)
                    {
                        break;
                    }
                }
            }

            return retValue;
        }

        /// <summary>
        /// Finds the given node in any host cache inventory.
        /// </summary>
        /// <param name="virtualizationObjectRefID">The node to find.</param>
        /// <param name="suppressExceptions">if exceptions should be suppressed.</param>
        /// <returns>The inventory node, or null.</returns>
        public InventoryNodeDTO FindNodeInHosts(string virtualizationObjectRefID, bool suppressExceptions)
        {
            InventoryNodeDTO retValue = null;
            lock (_hostInventory)
            {
                foreach (InventoryNodeDTO host in _hostInventory.Values)
                {
                    retValue = FindNode(host, virtualizationObjectRefID, suppressExceptions);
                    if (retValue != null)
                    {
                        break;
                    }
                }
            }

            return retValue;
        }

        public PhysicalMachineInventoryNodeDTO FindNodeByConnectionID(Guid connectionID)
        {
            PhysicalMachineInventoryNodeDTO retValue = null;

            lock (_physicalMachineInventory)
            {
                PhysicalMachineConnectionDTO conn = ConnectionCache.Get().FindPhysicalMachineByConnectionID(connectionID);
                if (conn != null)
                {
                    foreach (PhysicalMachineInventoryNodeDTO node in _physicalMachineInventory.Values)
                    {
                        if (node.ConnectionName == conn.Host || node.Name == conn.Host)
                        {
                            retValue = node;
                            break;
                        }
                    }
                }
            }

            return retValue;
        }

        public InventoryNodeDTO FindNodeByConnectionID(string virtualizationObjectRefID, Guid connectionID)
        {
            return FindNodeByConnectionID(virtualizationObjectRefID, connectionID, false) as InventoryNodeDTO;
        }

        public IInventoryNode FindNodeByConnectionID(string virtualizationObjectRefID, Guid connectionID, bool suppressExceptions)
        {
            lock (_connectionInventory)
            {
                if (_connectionInventory.ContainsKey(connectionID))
                {
                    string connectionName = _connectionInventory[connectionID];
                    InventoryNodeDTO node = FindNodeByConnection(virtualizationObjectRefID, connectionName, true);
                    if (node != null)
                    {
                        return node;
                    }

                    return FindNodeByConnectionID(connectionID);
                }
            }

            lock (_connectionInventory)
            lock (_vcInventory)
            {
                foreach (InventoryNodeDTO vc in _vcInventory.Values)
                {
                    VcConnectionDTO conn = ConnectionCache.Get().FindVCByConnectionName(vc.ConnectionName);
                    if (conn != null && conn.ID == connectionID)
                    {
                        InventoryNodeDTO node = FindNode(vc, virtualizationObjectRefID, suppressExceptions);
                        if (node != null)
                        {
                            _connectionInventory[connectionID] = node.ConnectionName;
                        }
                        return node;
                    }
                }
            }

            lock (_connectionInventory)
            lock (_hostInventory)
            {
                foreach (InventoryNodeDTO host in _hostInventory.Values)
                {
                    HostConnectionDTO conn = ConnectionCache.Get().FindHostByConnectionName(host.ConnectionName);
                    if (conn != null && conn.ID == connectionID)
                    {
                        InventoryNodeDTO node = FindNode(host, virtualizationObjectRefID, suppressExceptions);
                        if (node != null)
                        {
                            _connectionInventory[connectionID] = node.ConnectionName;
                        }
                        return node;
                    }
                }
            }

            lock (_connectionInventory)
            lock (_physicalMachineInventory)
            {
                foreach (PhysicalMachineInventoryNodeDTO pm in _physicalMachineInventory.Values)
                {
                    PhysicalMachineConnectionDTO conn = ConnectionCache.Get().FindPhysicalMachineByConnectionName(pm.ConnectionName);
                    if (conn != null && conn.ID == connectionID)
                    {
                        _connectionInventory[connectionID] = pm.ConnectionName;
                        return pm;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Find a node in a given VM inventory cache.
        /// </summary>
        /// <param name="virtualizationObjectRefID">The node to find.</param>
        /// <param name="connectionName">The given VM inventory cache.</param>
        /// <returns>The inventory node, or null.</returns>
        public InventoryNodeDTO FindNodeByConnection(string virtualizationObjectRefID, string connectionName)
        {
            return FindNodeByConnection(virtualizationObjectRefID, connectionName, false);
        }

        /// <summary>
        /// Find a node in a given VM inventory cache.
        /// </summary>
        /// <param name="virtualizationObjectRefID">The node to find.</param>
        /// <param name="connectionName">The given VM inventory cache.</param>
        /// <param name="suppressExceptions"></param>
        /// <returns>The inventory node.</returns>
        public InventoryNodeDTO FindNodeByConnection(string virtualizationObjectRefID, string connectionName, bool suppressExceptions)
        {
            connectionName = connectionName.ToLower();
            InventoryNodeDTO inv;
            string hostName = GetUnicodeHostName(connectionName);

            lock (_vcInventory)
            {
                if (_vcInventory.TryGetValue(hostName, out inv))
                {
                    InventoryNodeDTO node = FindNode(inv, virtualizationObjectRefID, suppressExceptions);
                    return node;
                }
            }

            lock (_hostInventory)
            {
                if (_hostInventory.TryGetValue(hostName, out inv))
                {
                    InventoryNodeDTO node = FindNode(inv, virtualizationObjectRefID, suppressExceptions);
                    return node;
                }
            }

            return inv;
        }

        /// <summary>
        /// Find a node in a given VM inventory cache.
        /// </summary>
        /// <param name="virtualizationObjectRefID">The node to find.</param>
        /// <param name="vcName">The given VM inventory cache.</param>
        /// <returns>The inventory node, or null.</returns>
        public InventoryNodeDTO FindNodeInVc(string virtualizationObjectRefID, string vcName)
        {
            InventoryNodeDTO retValue = null;
            lock (_vcInventory)
            {
                foreach (InventoryNodeDTO vc in _vcInventory.Values)
                {
                    if (GetUnicodeHostName(vc.Name) == GetUnicodeHostName(vcName))
                    {
                        retValue = FindNode(vc, virtualizationObjectRefID, true);
                        if (retValue != null)
                        {
                            break;
                        }
                    }
                }
            }

            return retValue;
        }

        public InventoryNodeDTO FindRootNodeByConnection(string connectionName)
        {
            connectionName = connectionName.ToLower();
            InventoryNodeDTO inv;
            string hostName = GetUnicodeHostName(connectionName);

            lock (_vcInventory)
            {
                if (_vcInventory.TryGetValue(hostName, out inv))
                {
                    InventoryNodeDTO node = inv;
                    return node;
                }
            }

            lock (_hostInventory)
            {
                if (_hostInventory.TryGetValue(hostName, out inv))
                {
                    InventoryNodeDTO node = inv;
                    return node;
                }
            }

            return inv;
        }

        /// <summary>
        /// Finds the virtual machines for a given inventory node BE.
        /// </summary>
        /// <param name="node">The node to search.</param>
        /// <returns>The list of virtual machines.</returns>
        public List<VirtualMachineNodeBE> FindVirtualMachinesFromNode(InventoryNodeBE node)
        {
            List<IInventoryNodeBE> inventory;

            if (node.VirtualizationObjectRefID.StartsWith("group-v"))
                //If the node is a VMFolder, getting the EntityInventory will NOT get any VMs. We actually need to specifically pull the folder's InventoryView for its children (VMs)
            {
                InventoryNodeDTO vcInv;

                lock (_vcInventory)
                {
                    _vcInventory.TryGetValue(GetUnicodeHostName(node.PreferredConnection.Host), out vcInv);
                }

                if (vcInv == null)
                {
                    return new List<VirtualMachineNodeBE>();
                }

                InventoryNodeDTO corrctInventoryView = Zalvitec.ixleVan.Domain.Inventory.InventoryViewFactory.GetViewAsVirtualMachinesAndTemplates(vcInv);
                InventoryNodeBE newInv = InventoryFactory.CreateNewInventory(corrctInventoryView);

                IInventoryNodeBE foundNode = newInv.Where(n => n.VirtualizationObjectRefID.Equals(node.VirtualizationObjectRefID)).FirstOrDefault();

                inventory = foundNode.Where(n => n is VirtualMachineNodeBE).DefaultIfEmpty().ToList();
            }
            else
            {
                inventory = node.Where(n => n is VirtualMachineNodeBE).DefaultIfEmpty().ToList();
            }

            if (inventory[0] != null)
                return inventory.ConvertAll(new Converter<IInventoryNodeBE, VirtualMachineNodeBE>(ent => ent as VirtualMachineNodeBE));
            return new List<VirtualMachineNodeBE>();
        }

        private static InventoryNodeDTO FindNode(InventoryNodeDTO beginningNode, string virtualizationObjectRefID, bool suppressExceptions)
        {
            InventoryNodeDTO retValue;

            if (beginningNode.VirtualizationObjectRefID == virtualizationObjectRefID)
            {
                Logger.Get().WriteObject("Found node!", beginningNode, true);
                return beginningNode;
            }
            retValue = (from n in  beginningNode where n.VirtualizationObjectRefID == virtualizationObjectRefID select n).FirstOrDefault();

            if (retValue == null && suppressExceptions == false)
            {
                throw new InventoryNodeNotFoundException<InventoryNodeDTO>(virtualizationObjectRefID);
            }
            if (retValue != null)
            {
                Logger.Get().WriteObject("Found node! " + retValue.Name, retValue, true);
            }
            else
            {
                Logger.Get().WriteDebug("Node not found for VirtualizationObjectRefID: {0}", virtualizationObjectRefID);
            }
            return retValue;
        }

        public string GetDatacenter(InventoryNodeDTO inventoryNode)
        {
            var dcN = inventoryNode;
            while (!(dcN is DatacenterNodeDTO))
            {
                dcN = dcN.Parent;
            }
            var dc = (DatacenterNodeDTO)dcN;
            return dc.VirtualizationObjectRefID;
        }
        #endregion

        #region Hashees
        private static string GetUnicodeHostName(string hostName)
        {
            return HostResolver.ConvertToUnicode(hostName).ToLowerInvariant();
        }
        #endregion
    }
}
