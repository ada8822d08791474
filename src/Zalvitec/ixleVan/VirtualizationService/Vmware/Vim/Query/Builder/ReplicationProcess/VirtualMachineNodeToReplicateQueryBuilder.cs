/*
 * Builds the query that reads full details for virtual machines to replicate and for the
 * datastores they use. The traversal walks from folders through datacenters, compute resources,
 * clusters, pools and hosts to the VMs, and on to their datastores. BuildResult translates every
 * object and sets connection names. It returns the VMs, each one given a lookup of all datastores
 * in the result.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.DTO;
using System.Linq;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder.ReplicationProcess
{
    internal class VirtualMachineNodeToReplicateQueryBuilder : QueryBuilder
    {
        private const string QUERY_NAME = "Virtual machine to replicate query";
        /// <summary>
        /// The last name, "VirtualMachine_datastore", matches the VM-to-datastore traversal spec;
        /// the other names match the rest of the AddTraversalSpec calls below.
        /// </summary>
        private readonly string[] universalSelectSetNames = new[] { "Folder_childEntity", "Datacenter_hostFolder", "Datacenter_vmFolder", "Datacenter_datastore", "ComputeResource_resourcePool", "ComputeResource_host", "ClusterComputeResource_resourcePool", "ClusterComputeResource_host", "ResourcePool_resourcePool", "ResourcePool_vm", "HostSystem_vm", "VirtualMachine_datastore" };

        internal VirtualMachineNodeToReplicateQueryBuilder(WebServiceConnectionDTO connectionInfo, VimVersion version)
            : base(QUERY_NAME, connectionInfo, version)
        {
            
        }

        internal override void BuildTraversalSpec()
        {
            AddTraversalSpec("Folder", "childEntity", universalSelectSetNames);
            AddTraversalSpec("Datacenter", "hostFolder", universalSelectSetNames);
            AddTraversalSpec("Datacenter", "vmFolder", universalSelectSetNames);
            AddTraversalSpec("Datacenter", "datastore", universalSelectSetNames);
            AddTraversalSpec("ComputeResource", "resourcePool", universalSelectSetNames);
            AddTraversalSpec("ComputeResource", "host", universalSelectSetNames);
            AddTraversalSpec("ClusterComputeResource", "resourcePool", universalSelectSetNames);
            AddTraversalSpec("ClusterComputeResource", "host", universalSelectSetNames);
            AddTraversalSpec("ResourcePool", "resourcePool", universalSelectSetNames);
            AddTraversalSpec("ResourcePool", "vm", universalSelectSetNames);
            AddTraversalSpec("HostSystem", "vm", universalSelectSetNames);
            AddTraversalSpec("VirtualMachine", "datastore", universalSelectSetNames);
        }

        internal override void BuildPropertySpec()
        {
            // These paths request the full config, the device list, guest identity, disk and
            // snapshot layout and the snapshot tree for each VM.
            string[] virtualMachineProperties = new[] { "name", "parent", "config", "config.files.vmPathName", "config.hardware.device",
                                                        "config.uuid", "config.guestId", "config.guestFullName", "config.extraConfig",
                                                        "guest.ipAddress", "layout.disk", "layout.snapshot", "runtime.powerState",
                                                        "runtime.connectionState", "runtime.host", "resourcePool", "snapshot.rootSnapshotList"};
            string[] vimVersionSpecificVirtualMachineProperties = new[] { "config.changeTrackingEnabled", "config.flags.diskUuidEnabled", "capability.changeTrackingSupported" };
            
            string[] outPutVirtualMachineProperties = null; 
            // For Vim40 and Vim50 the two arrays are joined into a new one; for example, 17 base
            // paths plus 3 version paths give 20, with the version paths copied in from index 17.
            if (Version == VimVersion.Vim40 || Version == VimVersion.Vim50)
            {
                outPutVirtualMachineProperties = new string[virtualMachineProperties.Length + vimVersionSpecificVirtualMachineProperties.Length];
                virtualMachineProperties.CopyTo(outPutVirtualMachineProperties, 0);
                vimVersionSpecificVirtualMachineProperties.CopyTo(outPutVirtualMachineProperties, virtualMachineProperties.Length);
            }
            // With any other version, outPutVirtualMachineProperties stays null and the base array
            // is used alone.
            AddPropertySpec("VirtualMachine", outPutVirtualMachineProperties ?? virtualMachineProperties);
            AddPropertySpec("Datastore", new[] { "host", "info", "summary.name", "summary.capacity", "summary.freeSpace", "summary.datastore", "summary.type", "summary.url" });
        }

        internal override VirtualizationDTO[] BuildResult(object[] content)
        {
            List<VirtualMachineNodeDTO> virtualMachines = new List<VirtualMachineNodeDTO>();
            List<DatastoreDTO> datastores = new List<DatastoreDTO>();

            foreach (object oc in content)
            {
                VirtualizationDTO virtualization = ObjectContentTranslator.TranslateToVirtualizationDTO(oc);
                if (virtualization is InventoryNodeDTO)
                    ((InventoryNodeDTO)virtualization).ConnectionName = _connectionInfo.Host;
                if(virtualization is VirtualMachineNodeDTO)
                {
                    // A VM whose parent host node has an empty ConnectionName inherits the
                    // connection host.
                    if(String.IsNullOrEmpty(((VirtualMachineNodeDTO)virtualization).ParentHostSystemNodeDTO.ConnectionName))
                        ((VirtualMachineNodeDTO)virtualization).ParentHostSystemNodeDTO.ConnectionName = _connectionInfo.Host;
                    virtualMachines.Add(virtualization as VirtualMachineNodeDTO);
                }
                else if(virtualization is DatastoreDTO)
                {
                    datastores.Add(virtualization as DatastoreDTO);
                }
            }

            foreach (var virtualMachine in virtualMachines)
            {
                // ToDictionary builds a separate dictionary for each VM from every datastore in
                // the result. For example, 2 VMs and 3 datastores give each VM its own 3-entry
                // map. A repeated datastore ID makes ToDictionary throw ArgumentException.
                virtualMachine.Datastores = datastores.ToDictionary(x => x.VirtualizationObjectRefID, y => y);    
            }
            
            return virtualMachines.ToArray();
        }
    }
}
