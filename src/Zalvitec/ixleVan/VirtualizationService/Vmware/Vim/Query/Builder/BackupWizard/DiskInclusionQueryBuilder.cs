/*
 * Walks the inventory to every virtual machine, then from each VM to its datastores, and returns
 * only the VM nodes with their host and datastores linked. BuildPropertySpec fetches VM
 * configuration, host VM lists and datastore summaries. BuildResult first sorts the translated
 * objects by type. It then links each VM to the host whose VM list names it, and adds each
 * datastore to every VM the datastore lists. Hosts and datastores are used only for linking and
 * are not returned themselves.
 */
using System.Collections.Generic;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder.BackupWizard
{
    internal class DiskInclusionQueryBuilder : QueryBuilder
    {
        const string QUERY_NAME = "Virtual Machine Select Disks";

        /// <summary>
        /// Names the ten shared paths; the VirtualMachine-to-datastore spec added below is not
        /// among them.
        /// </summary>
        readonly string[] universalSelectSetNames = new[] { 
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

        internal DiskInclusionQueryBuilder(WebServiceConnectionDTO connectionInfo, string version)
            :
                base(QUERY_NAME, connectionInfo, version)
        {
        }

        internal override void BuildTraversalSpec()
        {
            AddTraversalSpec("Folder", "childEntity", universalSelectSetNames);
            AddTraversalSpec("Datacenter", "hostFolder", universalSelectSetNames);
            // Unlike the other specs, vmFolder is given no follow-on select set names here.
            AddTraversalSpec("Datacenter", "vmFolder", new string[0]);
            AddTraversalSpec("ComputeResource", "host", universalSelectSetNames);
            AddTraversalSpec("ComputeResource", "resourcePool", universalSelectSetNames);
            AddTraversalSpec("HostSystem", "vm", universalSelectSetNames);
            AddTraversalSpec("ClusterComputeResource", "host", universalSelectSetNames);
            AddTraversalSpec("ClusterComputeResource", "resourcePool", universalSelectSetNames);
            AddTraversalSpec("ResourcePool", "resourcePool", universalSelectSetNames);
            AddTraversalSpec("ResourcePool", "vm", universalSelectSetNames);
            // Reaches datastores from each VM. BuildResult links them back to VMs through the
            // Datastore "vm" property requested below.
            AddTraversalSpec("VirtualMachine", "datastore", universalSelectSetNames);

            if (Version == VimVersion.Vim40 || Version == VimVersion.Vim50)
            {
                AddTraversalSpec("VirtualApp", "resourcePool", universalSelectSetNames);
                AddTraversalSpec("VirtualApp", "vm", universalSelectSetNames);
            }
        }

        internal override void BuildPropertySpec()
        {
            AddPropertySpec("VirtualMachine", "name", "config", "config.uuid", "config.template", "datastore", "runtime", "runtime.connectionState");

            AddPropertySpec("HostSystem", "name", "vm");

            AddPropertySpec("Datastore", "summary.name", "summary.capacity", "summary.freeSpace", "summary.datastore", "summary.type", "summary.url", "vm");
        }

        internal override VirtualizationDTO[] BuildResult(object[] content)
        {
            // VMs are keyed by ID. A VM with a null ID is dropped, and a duplicate ID makes Add
            // throw.
            var virtualMachines = new Dictionary<string, VirtualMachineNodeDTO>();
            var hosts = new List<HostSystemNodeDTO>();
            var datastores = new List<DatastoreDTO>();

            foreach (object oc in content)
            {
                var result = ObjectContentTranslator.TranslateToVirtualizationDTO(oc);
                
                if (result is VirtualMachineNodeDTO && result.VirtualizationObjectRefID != null)
                {
                    virtualMachines.Add(result.VirtualizationObjectRefID, result as VirtualMachineNodeDTO);
                }

                if (result is HostSystemNodeDTO)
                {
                    hosts.Add(result as HostSystemNodeDTO);
                }

                if (result is DatastoreDTO)
                {
                    datastores.Add(result as DatastoreDTO);
                }
            }

            // Example: host-7 whose list holds vm-2 becomes vm-2's ParentHostSystemNodeDTO. IDs
            // with no matching VM are ignored, and if two hosts list the same VM, the later host
            // in content order wins.
            foreach (HostSystemNodeDTO host in hosts)
            {
                foreach (string vmvirtualizationObjectRefID in host.VirtualMachineVirtualizationObjectRefIDs)
                {
                    if(virtualMachines.ContainsKey(vmvirtualizationObjectRefID))
                    {
                        virtualMachines[vmvirtualizationObjectRefID].ParentHostSystemNodeDTO = host;
                    }
                }
            }

            // Every VM is checked against every datastore, so cost grows with VMs times
            // datastores. Example: ds-1 listing vm-2 and vm-3 is added to both VMs under the key
            // ds-1.
            foreach (var item in virtualMachines)
            {
                foreach (DatastoreDTO datastore in datastores)
                {
                    if (datastore.VirtualMachineVirtualizationObjectRefIDs.Contains(item.Key))
                    {
                        item.Value.Datastores.Add(datastore.VirtualizationObjectRefID, datastore);
                    }
                }
            }

            // Only VMs are returned, in the dictionary's enumeration order.
            var arrayRes = new VirtualMachineNodeDTO[virtualMachines.Count];

            virtualMachines.Values.CopyTo(arrayRes, 0);

            return arrayRes;
        }
    }
}
