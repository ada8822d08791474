/*
 * Builds a query that adds no traversal specs and asks for a fixed set of properties per inventory
 * type, then turns a one-object result into a single DTO. BuildPropertySpec adds version-dependent
 * extras based on the inherited Version value. BuildResult passes each raw object through
 * ObjectContentTranslator and then fills in connection names and the host name from
 * _connectionInfo.
 */
using System;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder
{
    internal class InventoryNonRecursiveQueryBuilder : QueryBuilder
    {
        private const string QUERY_NAME = "Inventory Non-recursive Query";

        internal InventoryNonRecursiveQueryBuilder(WebServiceConnectionDTO connectionInfo)
            : base(QUERY_NAME, connectionInfo)
        {
            
        }

        /// <summary>
        /// Passes the caller's version string straight to the base constructor.
        /// </summary>
        internal InventoryNonRecursiveQueryBuilder(WebServiceConnectionDTO connectionInfo, string version)
            : base(QUERY_NAME, connectionInfo, version)
        {
            
        }

        /// <summary>
        /// No traversal specs are added, so this builder contributes no select-set links between
        /// types.
        /// </summary>
        internal override void BuildTraversalSpec()
        {
            
        }
        internal override void BuildPropertySpec()
        {
            AddPropertySpec("Folder", new string[] { "name", "parent" });
            AddPropertySpec("Datacenter", new string[] { "name", "parent" });
            AddPropertySpec("ComputeResource", new string[] { "name", "parent", "host", "resourcePool" });
            // Host properties here cover management, CPU package count, connection and maintenance
            // state, and the VM, network and datastore references.
            AddPropertySpec("HostSystem", new string[] { "name", "parent", "config.network.consoleVnic",
                                                         "hardware.cpuInfo.numCpuPackages", "runtime.connectionState",
                                                         "runtime.inMaintenanceMode", "vm", "network", "datastore",
                                                         "summary.config.product.version", "summary.managementServerIp", "config.product.productLineId" });
            AddPropertySpec("ClusterComputeResource", new string[] { "name", "parent" });
            AddPropertySpec("ResourcePool", new string[] { "name", "parent", "owner", "vm" });
            AddPropertySpec("VirtualMachine", new string[] { "name", "parent", "config.uuid", "runtime.powerState", "runtime.connectionState", "runtime.host", "resourcePool", "config.template" });
            AddPropertySpec("Datastore", new string[] { "host", "info", "summary.name", "summary.capacity", "summary.freeSpace", "summary.datastore", "summary.type", "summary.url" });
            AddPropertySpec("Network", new string[] { "host", "summary.name", "summary.accessible" });
            // Only Vim40 and Vim50 get the extra VirtualMachine paths and the VirtualApp spec; any
            // other version gets just the specs above.
            if (Version == VimVersion.Vim40 || Version == VimVersion.Vim50)
            {
                // A second spec for "VirtualMachine" carries only the change-tracking paths, on
                // top of the one added above.
                AddPropertySpec("VirtualMachine", new string[] { "config.changeTrackingEnabled", "capability.changeTrackingSupported" });
                AddPropertySpec("VirtualApp", new string[] { "name", "parent", "owner", "vm" });
            }
        }
        /// <summary>
        /// Returns a one-element array only when content holds exactly one object; null, empty or
        /// multi-object content all give null.
        /// </summary>
        internal override VirtualizationDTO[] BuildResult(object[] content)
        {
            if(content != null)
            {
                if(content.Length.Equals(1))
                {
                    VirtualizationDTO virtualization = ObjectContentTranslator.TranslateToVirtualizationDTO(content[0]);
                    if (virtualization is InventoryNodeDTO)
                        ((InventoryNodeDTO)virtualization).ConnectionName = _connectionInfo.Host;
                    // A virtual machine whose parent host node has a null or empty ConnectionName
                    // inherits the connection host.
                    if (virtualization is VirtualMachineNodeDTO && String.IsNullOrEmpty(((VirtualMachineNodeDTO)virtualization).ParentHostSystemNodeDTO.ConnectionName))
                        ((VirtualMachineNodeDTO)virtualization).ParentHostSystemNodeDTO.ConnectionName = _connectionInfo.Host;
                    if(virtualization is HostSystemNodeDTO)
                    {
                        // Only an exact empty string takes this branch, so a null Name goes to
                        // FormattedName below.
                        if(virtualization.Name == String.Empty)
                        {
                            // An empty host name is replaced by the connection host only for a
                            // HostConnectionDTO; for other connection types the name stays empty.
                            if(_connectionInfo is HostConnectionDTO)
                                virtualization.Name = _connectionInfo.Host;
                        }
                        else
                            virtualization.Name = ((HostSystemNodeDTO) virtualization).FormattedName();
                    }
                    return new VirtualizationDTO[] { virtualization };
                }
            }
            return null;
        }
    }
}
