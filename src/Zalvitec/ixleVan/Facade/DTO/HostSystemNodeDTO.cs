using System;
using System.Collections.Generic;
using System.Net;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.DTO
{
    [Serializable]
    public class HostSystemNodeDTO : InventoryNodeDTO, Zalvitec.ixleVan.Facade.Interfaces.IHostSystem, Zalvitec.ixleVan.Facade.Interfaces.IInventoryClientConnection, Zalvitec.ixleVan.Facade.Interfaces.IVirtualMachineContainer
    {
        private List<DatastoreDTO> _datastores = new List<DatastoreDTO>();
        private List<NetworkDTO> _networks = new List<NetworkDTO>();
        private List<VirtualMachineNodeDTO> _virtualMachines = new List<VirtualMachineNodeDTO>();
        private List<string> _virtualMachineVirtualizationObjectRefIDs = new List<string>();
        private readonly List<IPAddress> _serviceConsoleNicIPs = new List<IPAddress>();
        private readonly List<HostFirewallRulesetDTO> _firewallRules = new List<HostFirewallRulesetDTO>();
        private bool _canAuthenticate = true;

        public HostSystemNodeDTO()
        {
            _sortValue = 7;
        }

        public bool InMaintenanceMode { get; set; }

        public HostConnectionStateTypes ConnectionState { get; set; }

        public ClientConnectionState LocalConnectionState { get; set; }

        public string ManagementServerIp { get; set; }

        public string ProductLineId { get; set; }

        public string Version { get; set; }

        public string DomainName { get; set; }

        public string DnsConfigHostName { get; set; }

        public int NumCPUPackages { get; set; }

        public int NumCPUCores { get; set; }

        /// <summary>
        /// False once the stored credentials of the host were refused.
        /// </summary>
        public bool CanAuthenticate
        {
            get { return _canAuthenticate; }
            set { _canAuthenticate = value; }
        }

        public FolderNodeDTO VMFolder { get; set; }

        public ResourcePoolNodeDTO ResourcePool { get; set; }

        public List<DatastoreDTO> Datastores
        {
            get { return _datastores; }
            set { _datastores = value; }
        }

        public List<NetworkDTO> Networks
        {
            get { return _networks; }
            set { _networks = value; }
        }

        public List<VirtualMachineNodeDTO> VirtualMachines
        {
            get { return _virtualMachines; }
            set { _virtualMachines = value; }
        }

        public List<string> VirtualMachineVirtualizationObjectRefIDs
        {
            get { return _virtualMachineVirtualizationObjectRefIDs; }
            set { _virtualMachineVirtualizationObjectRefIDs = value; }
        }

        public List<IPAddress> ServiceConsoleNicIPs
        {
            get { return _serviceConsoleNicIPs; }
        }

        public List<HostFirewallRulesetDTO> FirewallRules
        {
            get { return _firewallRules; }
        }
    }
}
