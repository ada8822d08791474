/*
 * Builds the broadest virtual machine query. It walks folders, datacenters, compute resources,
 * hosts and resource pools down to virtual machines and on to their datastores, requesting
 * identity, configuration, layout, network, runtime and snapshot properties. Which properties are
 * requested depends on the VIM version given to the base class, which BuildPropertySpec reads
 * through Version. BuildResult translates each returned object, keeps virtual machines keyed by
 * reference ID and datastores in a list, then attaches each datastore to the machines it lists.
 * Only the machines are returned.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder
{
    internal class VirtualMachineSelectAllQueryBuilder : QueryBuilder
    {
        private const string QUERY_NAME = "Virtual Machine Select All";
        /// <summary>
        /// Names follow the Type_path form of the traversal specs added below, so any step can
        /// chain into any other; VirtualMachine_datastore is not in the list, so nothing is chained
        /// after a datastore.
        /// </summary>
        private readonly string[] universalSelectSetNames = new string[] { 
            "Folder_childEntity", 
            "Datacenter_hostFolder",
            "Datacenter_vmFolder",
            "ComputeResource_host",
            "ComputeResource_resourcePool",
            "HostSystem_vm",
            "ClusterComputeResource_host",
            "ClusterComputeResource_resourcePool",
            "ResourcePool_resourcePool",
            "ResourcePool_vm"
        };

        /// <summary>
        /// Without a version argument the query is built for Vim20.
        /// </summary>
        internal VirtualMachineSelectAllQueryBuilder(WebServiceConnectionDTO connectionInfo)
            : base(QUERY_NAME, connectionInfo, VimVersion.Vim20)
        { }

        internal VirtualMachineSelectAllQueryBuilder(WebServiceConnectionDTO connectionInfo, VimVersion version)
            : base(QUERY_NAME, connectionInfo, version)
        { }

        /// <summary>
        /// Takes the version as text; turning it into a VimVersion is left to the base class.
        /// </summary>
        internal VirtualMachineSelectAllQueryBuilder(WebServiceConnectionDTO connectionInfo, string version)
            : base(QUERY_NAME, connectionInfo, version)
        { }

        #region IInventoryQueryBuilder Members

        /// <summary>
        /// Build the traversal spec.
        /// </summary>
        internal override void BuildTraversalSpec()
        {
            this.AddTraversalSpec("Folder", "childEntity", universalSelectSetNames);
            this.AddTraversalSpec("Datacenter", "hostFolder", universalSelectSetNames);
            this.AddTraversalSpec("Datacenter", "vmFolder");

            this.AddTraversalSpec("ComputeResource", "host", universalSelectSetNames);
            this.AddTraversalSpec("ComputeResource", "resourcePool", universalSelectSetNames);

            this.AddTraversalSpec("HostSystem", "vm", universalSelectSetNames);

            this.AddTraversalSpec("ClusterComputeResource", "host", universalSelectSetNames);
            this.AddTraversalSpec("ClusterComputeResource", "resourcePool", universalSelectSetNames);

            this.AddTraversalSpec("ResourcePool", "resourcePool", universalSelectSetNames);
            this.AddTraversalSpec("ResourcePool", "vm", universalSelectSetNames);
            // This step brings Datastore objects into the reply, which both the Datastore property
            // spec and the linking in BuildResult depend on.
            this.AddTraversalSpec("VirtualMachine", "datastore", universalSelectSetNames);

        }

        /// <summary>
        /// Build the property spec.
        /// </summary>
        internal override void BuildPropertySpec()
        {
            List<string> virtualMachinePropertyList = new List<string>() {
                "name",
                "parent",
                "resourcePool", 
                "datastore",
                "disabledMethod",
                "config",
                "config.files.logDirectory", 
                "config.files.snapshotDirectory", 
                "config.files.suspendDirectory", 
                "config.files.vmPathName", 
                "config.guestFullName", 
                "config.guestId", 
                "config.hardware.device", 
                "config.template", 
                "config.uuid",
                "config.annotation",
                "guest.ipAddress",
                "layout.configFile", 
                "layout.swapFile", 
                "layout.logFile", 
                "layout.disk", 
                "layout.snapshot", 
                "network",
                "runtime.powerState",
                "runtime.connectionState",
                "runtime.host",
                "snapshot.currentSnapshot",
                "snapshot.rootSnapshotList"
            };

            // Change-tracking properties are requested only for Vim40 and Vim50; for Vim20 or any
            // other version they are left out of the request.
            if (Version == VimVersion.Vim40 ||
                Version == VimVersion.Vim50)
            {
                virtualMachinePropertyList.AddRange(new[]{
                    "config.changeTrackingEnabled",
                    "capability.changeTrackingSupported" 
                });
            }

            // The list is handed over here in one call, so it must already include the
            // version-specific extras.
            this.AddPropertySpec("VirtualMachine", virtualMachinePropertyList);

            // Unlike the disks query, host and info are fetched as well as the summary fields and
            // vm.
            this.AddPropertySpec("Datastore",
                "summary.name",
                "summary.capacity",
                "summary.freeSpace",
                "summary.datastore",
                "summary.type",
                "summary.url",
                "host",
                "info",
                "vm");
        }

        /// <summary>
        /// Build the results.
        /// </summary>
        /// <param name="content">The ObjectContent collection that was returned by the query.</param>
        /// <returns>An VirtualMachine[].</returns>
        internal override VirtualizationDTO[] BuildResult(object[] content)
        {
            Dictionary<string, VirtualMachineNodeDTO> virtualMachines = new Dictionary<string, VirtualMachineNodeDTO>();
            List<DatastoreDTO> datastores = new List<DatastoreDTO>();
            VirtualizationDTO tempVirtDto;
            foreach (var obj in content)
            {
                tempVirtDto = ObjectContentTranslator.TranslateToVirtualizationDTO(obj);
                if (tempVirtDto is InventoryNodeDTO)
                    ((InventoryNodeDTO)tempVirtDto).ConnectionName = this._connectionInfo.Host;

                // Populate virtual machines
                if (tempVirtDto is VirtualMachineNodeDTO && tempVirtDto.VirtualizationObjectRefID != null)
                {
                    // Add throws if two machines share a reference ID; because of the else-if, a
                    // machine with a null ID falls through to the datastore test instead.
                    virtualMachines.Add(tempVirtDto.VirtualizationObjectRefID, tempVirtDto as VirtualMachineNodeDTO);
                }
                else if (tempVirtDto is DatastoreDTO)
                {
                    datastores.Add(tempVirtDto as DatastoreDTO);
                }
            }

            // Fix datastores
            foreach (var vm in virtualMachines)
            {
                foreach (var ds in datastores)
                {
                    // Every machine is checked against every datastore. A machine in the vm lists
                    // of two datastores ends up with two entries keyed by datastore reference ID,
                    // while one listed by none keeps its Datastores collection unchanged.
                    if (ds.VirtualMachineVirtualizationObjectRefIDs.Contains(vm.Key))
                    {
                        vm.Value.Datastores.Add(ds.VirtualizationObjectRefID, ds);
                    }
                }
            }

            // Hosts are not collected here, so unlike the disks query no parent host is linked;
            // only machines are returned.
            VirtualMachineNodeDTO[] retval = new VirtualMachineNodeDTO[virtualMachines.Count];
            virtualMachines.Values.CopyTo(retval, 0);

            return retval;
        }

        #endregion
    }
}
