using System.Collections.Generic;
using System.Net;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;

namespace Zalvitec.ixleVan.Facade.Interfaces
{
    /// <summary>
    /// NumCPUCores totals all packages. For example, 16 cores over 2 packages gives 8 per package,
    /// so guard against zero packages before dividing. ConnectionState and LocalConnectionState are
    /// separate and can disagree.
    /// </summary>
    public interface IHostSystem
    {
        /// <summary>
        /// Gets the list of datastores this host is attached to
        /// </summary>
        List<DatastoreDTO> Datastores { get; set; }

        /// <summary>
        /// Gets the list of networks this host can attach a virtual machine to
        /// </summary>
        List<NetworkDTO> Networks { get; set; }

        /// <summary>
        /// Gets the domain name of this host system
        /// </summary>
        string DomainName { get; set; }

        /// <summary>
        /// Gets whether this host system is in maintenanceMode
        /// </summary>
        bool InMaintenanceMode { get; set; }

        /// <summary>
        /// Gets the version number 
        /// </summary>
        string Version { get; set; }


        string ProductLineId{ get; set; }


        /// <summary>
        /// These lists are getter-only, so fill or clear them in place rather than assigning new
        /// ones.
        /// </summary>
        List<HostFirewallRulesetDTO> FirewallRules { get; }
        List<IPAddress> ServiceConsoleNicIPs { get; }
        /// <summary>
        /// Get's the hosts actual connections state
        /// </summary>
        HostConnectionStateTypes ConnectionState { get; set; }

        /// <summary>
        /// Gets the total number of cores across all packages
        /// </summary>
        int NumCPUCores { get; set; }
        
        /// <summary>
        /// Gets the number of CPU packages installed on the server
        /// </summary>
        int NumCPUPackages { get; set; }

        /// <summary>
        /// Gets the host name
        /// </summary>
        string DnsConfigHostName { get; set; }

        /// <summary>
        /// Get's the local state of the connection to the host system
        /// </summary>
        ClientConnectionState LocalConnectionState { get; set; }

        /// <summary>
        /// Gets a list of VmIds that this host is managing
        /// </summary>
        List<string> VirtualMachineVirtualizationObjectRefIDs { get; set; }

        /// <summary>
        /// ConnectionName is read-only, while Name and VirtualizationObjectRefID are settable.
        /// VirtualizationObjectRefID matches the key taken by
        /// IBackupProcessVao.GetHostSystemToBackup.
        /// </summary>
        string ConnectionName { get; }
        string Name { get; set; }
        string VirtualizationObjectRefID { get; set; }
    }
}
