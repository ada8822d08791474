/*
 * Builds a query that walks folders, datacenters, compute resources, resource pools and hosts down
 * to virtual machines and their datastores. It returns one DTO per virtual machine with its
 * datastores attached. BuildResult pools the machines by ref ID and collects the datastores. It
 * then attaches each datastore to every pooled machine named in that datastore's virtual machine
 * reference IDs.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder
{
    class VirtualMachineResourceInfoQueryBuilder : QueryBuilder
    {
        private readonly string[] universalSelectSetNames = new string[] { "Folder_childEntity", "Datacenter_hostFolder", "Datacenter_vmFolder", "ComputeResource_host",
                                                                "ComputeResource_resourcePool", "HostSystem_vm", "ClusterComputeResource_host", 
                                                                "ClusterComputeResource_resourcePool", "ResourcePool_resourcePool", "ResourcePool_vm"};

        private const string QUERY_NAME = "Virtual Machine Select All";

        internal VirtualMachineResourceInfoQueryBuilder(WebServiceConnectionDTO connectionInfo)
            : base(QUERY_NAME, connectionInfo)
        {
        }

        internal override void BuildTraversalSpec()
        {
            AddTraversalSpec("Folder", "childEntity", universalSelectSetNames);
            AddTraversalSpec("Datacenter", "hostFolder", universalSelectSetNames);
            // Unlike every other spec here, the vmFolder step gets an empty select set list, so no
            // named select set is chained from it.
            AddTraversalSpec("Datacenter", "vmFolder", new string[0]);
            AddTraversalSpec("ComputeResource", "host", universalSelectSetNames);
            AddTraversalSpec("ComputeResource", "resourcePool", universalSelectSetNames);
            AddTraversalSpec("HostSystem", "vm", universalSelectSetNames);
            AddTraversalSpec("ClusterComputeResource", "host", universalSelectSetNames);
            AddTraversalSpec("ClusterComputeResource", "resourcePool", universalSelectSetNames);
            AddTraversalSpec("ResourcePool", "resourcePool", universalSelectSetNames);
            AddTraversalSpec("ResourcePool", "vm", universalSelectSetNames);            
            AddTraversalSpec("VirtualMachine", "datastore", universalSelectSetNames);       
        }

        internal override void BuildPropertySpec()
        {
            AddPropertySpec("VirtualMachine", "name",
                                               "parent",
                                               "datastore",
                                               "config",
                                               "config.files.vmPathName");

            // Datastore requests vm as well as host. BuildResult links datastores to machines
            // through each datastore's virtual machine reference IDs.
            AddPropertySpec("Datastore", "summary.name",
               "summary.capacity",
               "summary.freeSpace",
               "summary.datastore",
               "summary.type",
               "summary.url",
               "info",
               "host",
               "vm");
        }

        /// <summary>
        /// Machines with a null ref ID are skipped, and Dictionary.Add throws on a repeated ID. A
        /// null translation matches neither check and is dropped.
        /// </summary>
        internal override VirtualizationDTO[] BuildResult(object[] content)
        {
            Dictionary<string, VirtualMachineNodeDTO> vmPool = new Dictionary<string, VirtualMachineNodeDTO>();
            List<DatastoreDTO> datastores = new List<DatastoreDTO>();

            foreach (object o in content)
            {
                VirtualizationDTO dto = ObjectContentTranslator.TranslateToVirtualizationDTO(o);
                if (dto is InventoryNodeDTO)
                {
                    (dto as InventoryNodeDTO).ConnectionName = _connectionInfo.Host;
                }

                if (dto is VirtualMachineNodeDTO && dto.VirtualizationObjectRefID != null)
                {
                    vmPool.Add(dto.VirtualizationObjectRefID, dto as VirtualMachineNodeDTO);
                }
                else if (dto is DatastoreDTO)
                {
                    datastores.Add(dto as DatastoreDTO);
                }
            }

            // Each machine scans all datastores. For example, a datastore listing machines A and B
            // is added to both, keyed in each machine's Datastores by the datastore's own ref ID.
            foreach (KeyValuePair<string, VirtualMachineNodeDTO> kvp in vmPool)
            {
                //Link Datastore 
                foreach (DatastoreDTO ds in datastores)
                {
                    if (ds.VirtualMachineVirtualizationObjectRefIDs.Contains(kvp.Key))
                    {
                        kvp.Value.Datastores.Add(ds.VirtualizationObjectRefID, ds);
                    }
                }
            }

            // Only machines are returned, in the dictionary's enumeration order. A datastore that
            // no pooled machine lists cannot be reached from the result.
            VirtualMachineNodeDTO[] result = new VirtualMachineNodeDTO[vmPool.Count];
            vmPool.Values.CopyTo(result, 0);
            return result;
        }
    }
}
