/*
 * Builds a property-collector query that walks the inventory down to host systems and their
 * virtual machines and turns the fetched objects into hosts with their VMs attached as children.
 * BuildTraversalSpec and BuildPropertySpec describe what to fetch, and BuildResult assembles the
 * content that comes back. The version given at construction decides whether change-tracking
 * properties are requested for VMs.
 */
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder.BackupProcess
{
    internal class HostSystemToBackupQueryBuilder : QueryBuilder
    {
        private const string QUERY_NAME = "Host List Query";

        /// <summary>
        /// Each name joins a type and a property in the form used by the AddTraversalSpec calls
        /// below, and the same list is handed to each of those specs.
        /// </summary>
        private readonly string[] universalSelectSetNames =
                    new[]{
                           "Datacenter_hostFolder",
                           "Folder_childEntity",
                           "ComputeResource_host",
                           "ClusterComputeResource_host",
                           "HostSystem_vm"
                       };

        internal HostSystemToBackupQueryBuilder(WebServiceConnectionDTO connectionInfo)
            : base(QUERY_NAME, connectionInfo)
        {
        }

        /// <summary>
        /// Supplies the SDK version read in BuildPropertySpec; the other constructor leaves it to
        /// the base class.
        /// </summary>
        internal HostSystemToBackupQueryBuilder(WebServiceConnectionDTO connectionInfo, string version)
            : base(QUERY_NAME, connectionInfo, version)
        {
        }

        /// <summary>
        /// The path runs from folders and datacenters through standalone and clustered compute
        /// resources to hosts, then on to each host's VMs.
        /// </summary>
        internal override void BuildTraversalSpec()
        {
            AddTraversalSpec("Folder", "childEntity", universalSelectSetNames);
            AddTraversalSpec("Datacenter", "hostFolder", universalSelectSetNames);
            AddTraversalSpec("Datacenter", "datastore", universalSelectSetNames);
            AddTraversalSpec("ComputeResource", "host", universalSelectSetNames);
            AddTraversalSpec("ClusterComputeResource", "host", universalSelectSetNames);
            AddTraversalSpec("HostSystem", "vm", universalSelectSetNames);
        }

        internal override void BuildPropertySpec()
        {
            AddPropertySpec("HostSystem",
                            new[] {
                                "name",
                                "parent",
                                "vm",
                                "runtime.connectionState",
                                "runtime.inMaintenanceMode",
                                // Host System Specific Information
                                "summary.config.product.version",
                                "summary.managementServerIp",
                                "config.product.productLineId",
                                "network",
                                "datastore",
                                // Host DNS Specific information
                                "config.network.consoleVnic", 
                                "config.network.dnsConfig.hostName", 
                                "config.network.dnsConfig.domainName",
                                "hardware.cpuInfo.numCpuPackages",
                                "hardware.cpuInfo.numCpuCores"
                            });
            List<string> vmAttrs = new List<string>{
                                "name",
                                "parent",
                                "config.uuid",
                                "runtime.powerState",
                                "runtime.connectionState",
                                "runtime.host",
                                "resourcePool",
                                "config.template"
                            };
            // Change-tracking state is requested only for Vim40 and Vim50; any other version gets
            // just the eight base VM properties.
            if(Version == VimVersion.Vim40 || Version == VimVersion.Vim50)
            {
                vmAttrs.AddRange(new []{
                    "config.changeTrackingEnabled",
                    "capability.changeTrackingSupported"
                });
            }
            AddPropertySpec("VirtualMachine",vmAttrs.ToArray());
        }

        /// <summary>
        /// Translates each returned object, then links VMs to hosts. For a host whose
        /// VirtualMachineVirtualizationObjectRefIDs holds vm-1 and vm-2, with translated VMs vm-1
        /// and vm-3, vm-1 gets that host as parent and becomes its child, while vm-3 is absent from
        /// the result.
        /// </summary>
        internal override VirtualizationDTO[] BuildResult(object[] content)
        {
            Dictionary<string, HostSystemNodeDTO> hosts = new Dictionary<string, HostSystemNodeDTO>();
            List<VirtualMachineNodeDTO> vms = new List<VirtualMachineNodeDTO>();
            foreach (object objectContent in content)
            {
                VirtualizationDTO dto = ObjectContentTranslator.TranslateToVirtualizationDTO(objectContent);
                if (dto is InventoryNodeDTO)
                {
                    ((InventoryNodeDTO)dto).ConnectionName = _connectionInfo.Host;
                }
                // Hosts are keyed by reference id, so a host with a null id is dropped and a
                // repeated id makes Dictionary.Add throw ArgumentException.
                if (dto is HostSystemNodeDTO && dto.VirtualizationObjectRefID != null)
                {
                    hosts.Add(dto.VirtualizationObjectRefID, dto as HostSystemNodeDTO);
                }
                else if (dto is VirtualMachineNodeDTO)
                {
                    vms.Add(dto as VirtualMachineNodeDTO);
                }
            }
            foreach(KeyValuePair<string, HostSystemNodeDTO> host in hosts)
            {
                host.Value.Name = host.Value.FormattedName();
                // Every VM is checked against every host; a VM listed by two hosts becomes a child
                // of both, and its parent is whichever host is visited last.
                foreach (VirtualMachineNodeDTO vm in vms)
                {
                    if (host.Value.VirtualMachineVirtualizationObjectRefIDs.Contains(vm.VirtualizationObjectRefID))
                    {
                        vm.ParentHostSystemNodeDTO = host.Value;
                        host.Value.AddChildNode(vm);
                    }
                }
            }
            // Only hosts are returned; VMs reach the caller through each host's child nodes.
            HostSystemNodeDTO[] hostChilds = new HostSystemNodeDTO[hosts.Count];
            hosts.Values.CopyTo(hostChilds, 0);
            return hostChilds;
        }
    }
}
