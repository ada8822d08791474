/*
 * Converts ObjectContent records from four versions of the VMware vSphere API bindings (Vim20,
 * Vim25, Vim40, Vim50) into the facade's node DTOs for resource pools, the virtual center root,
 * virtual apps and datacenters. Each static overload reads the managed object reference's Value as
 * the node ID, then walks the record's propSet once, keeping the property names it recognizes and
 * skipping the rest. References in parent, folder and vm properties are reduced to their Value
 * strings, so the resulting DTOs point to other nodes by ID only. The overloads share no state;
 * the compiler picks one by the namespace of the ObjectContent type passed in, and each call
 * returns a new DTO.
 */
using System.Collections.Generic;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim
{
    public partial class ObjectContentTranslator
    {
        #region VMware.Vim.20 Conversion

        #region Resource Pool
        /// <summary>
        /// Builds a ResourcePoolNodeDTO from a Vim20 ObjectContent. The result carries the pool's
        /// ID, its name, its parent's ID and the IDs of the VMs in its vm property, in the order
        /// the array holds them.
        /// </summary>
        static private Facade.DTO.ResourcePoolNodeDTO TranslateResourcePool(Zalvitec.Vmware.Vim20.ObjectContent content)
        {
            // content.obj is dereferenced without a check, so the caller must pass a record whose
            // obj is set; its Value becomes the node ID.
            string virtualizationObjectRefID = content.obj.Value;
            string name = string.Empty;
            // Starts as empty so that a missing parent property can be told apart from one sent as
            // null: absent leaves "", present with a null value gives null.
            string parentVirtualizationObjectRefID = string.Empty;

            // Stays empty when no vm property arrives, so the DTO gets an empty list rather than
            // null in that case.
            List<string> vms = new List<string>();

            // Single pass over the returned properties. If a name repeats, a later name or parent
            // overwrites the earlier value, while a later vm entry appends to the list.
            foreach (Zalvitec.Vmware.Vim20.DynamicProperty property in content.propSet)
            {
                switch (property.name)
                {
                    case "name":
                        // ToString is called on val directly, so a name property that is present
                        // must carry a non-null value.
                        name = property.val.ToString();
                        break;
                    case "parent":
                        // The null test lets an object with no parent through; otherwise val is
                        // cast to a reference and only its Value string is kept.
                        parentVirtualizationObjectRefID = (property.val == null) ? null : ((Zalvitec.Vmware.Vim20.ManagedObjectReference)property.val).Value;
                        break;
                    case "vm":
                        // val is cast to an array of references. Each Value is appended with no
                        // de-duplication, so two entries for vm-7 yield "vm-7" twice.
                        foreach (Zalvitec.Vmware.Vim20.ManagedObjectReference vm in (Zalvitec.Vmware.Vim20.ManagedObjectReference[])property.val)
                        {
                            vms.Add(vm.Value);
                        }
                        break;
                    default:
                        // Inside the switch, continue simply moves on to the next property, which
                        // is the same effect break would have; unrecognized names end up here.
                        continue;
                }
            }

            Facade.DTO.ResourcePoolNodeDTO resourcePool = new Facade.DTO.ResourcePoolNodeDTO();
            resourcePool.VirtualizationObjectRefID = virtualizationObjectRefID;
            resourcePool.ParentVirtualizationObjectRefID = parentVirtualizationObjectRefID;
            // Only the name is unescaped. The reference IDs are copied exactly as the server
            // returned them.
            resourcePool.Name = Zalvitec.Common.Utilities.VMManipulator.UnescapeString(name);
            resourcePool.VirtualMachineVirtualizationObjectRefIDs = vms;

            return resourcePool;
        }
        #endregion //Resource Pool

        #region Virtual Center Root
        /// <summary>
        /// Vim20 overload for the inventory root. Only the ID and the name are read, so the DTO
        /// gets no parent or child IDs even when the record holds them.
        /// </summary>
        static private Facade.DTO.VirtualCenterRootNodeDTO TranslateVirtualCenterRoot(Zalvitec.Vmware.Vim20.ObjectContent content)
        {
            string virtualizationObjectRefID = content.obj.Value;
            // If the server omits name, this empty string is what UnescapeString receives.
            string name = string.Empty;

            foreach (Zalvitec.Vmware.Vim20.DynamicProperty property in content.propSet)
            {
                switch (property.name)
                {
                    case "name":
                        name = property.val.ToString();
                        break;
                    default:
                        // Every other property, including any parent or child references in the
                        // record, is dropped.
                        continue;
                }
            }

            Facade.DTO.VirtualCenterRootNodeDTO virtualCenterRoot = new Facade.DTO.VirtualCenterRootNodeDTO();
            virtualCenterRoot.VirtualizationObjectRefID = virtualizationObjectRefID;
            virtualCenterRoot.Name = Zalvitec.Common.Utilities.VMManipulator.UnescapeString(name);

            return virtualCenterRoot;
        }

        #endregion //Virtual Center Root

        #region Virtual App
        /// <summary>
        /// Vim20 virtual app translator. It follows the same steps as the Vim20 resource-pool
        /// overload but fills a VirtualAppNodeDTO with the ID, the unescaped name, the parent ID
        /// and the IDs of the vm references.
        /// </summary>
        static private Facade.DTO.VirtualAppNodeDTO TranslateVirtualApp(Zalvitec.Vmware.Vim20.ObjectContent content)
        {
            string virtualizationObjectRefID = content.obj.Value;
            string name = string.Empty;
            // Same rule as for pools: "" when parent is not in the propSet, null when it is
            // present with a null value.
            string parentVirtualizationObjectRefID = string.Empty;

            List<string> vms = new List<string>();

            foreach (Zalvitec.Vmware.Vim20.DynamicProperty property in content.propSet)
            {
                switch (property.name)
                {
                    case "name":
                        name = property.val.ToString();
                        break;
                    case "parent":
                        // The parent is a single reference; when it is sent as null, the DTO's
                        // parent ID becomes null rather than "".
                        parentVirtualizationObjectRefID = (property.val == null) ? null : ((Zalvitec.Vmware.Vim20.ManagedObjectReference)property.val).Value;
                        break;
                    case "vm":
                        // A vm array with no elements leaves the list empty, which is the same
                        // result as a missing vm property.
                        foreach (Zalvitec.Vmware.Vim20.ManagedObjectReference vm in (Zalvitec.Vmware.Vim20.ManagedObjectReference[])property.val)
                        {
                            vms.Add(vm.Value);
                        }
                        break;
                    default:
                        continue;
                }
            }

            Facade.DTO.VirtualAppNodeDTO virtualApp = new Facade.DTO.VirtualAppNodeDTO();
            virtualApp.VirtualizationObjectRefID = virtualizationObjectRefID;
            virtualApp.ParentVirtualizationObjectRefID = parentVirtualizationObjectRefID;
            // The name is unescaped after the loop, so if name appears twice only the last raw
            // value is unescaped.
            virtualApp.Name = Zalvitec.Common.Utilities.VMManipulator.UnescapeString(name);
            virtualApp.VirtualMachineVirtualizationObjectRefIDs = vms;

            return virtualApp;
        }
        #endregion //Virtual App

        #region Datacenter
        /// <summary>
        /// Vim20 datacenter translator. Besides the ID, name and parent, it records the IDs of the
        /// datacenter's vmFolder and hostFolder references; no VM list is read for a datacenter.
        /// </summary>
        static private Facade.DTO.DatacenterNodeDTO TranslateDatacenter(Zalvitec.Vmware.Vim20.ObjectContent content)
        {
            string virtualizationObjectRefID = content.obj.Value;
            string name = string.Empty;
            string parentVirtualizationObjectRefID = string.Empty;
            // vmFolder and hostFolder follow the parent rule: "" when the property never arrives,
            // null when it arrives empty, and otherwise the reference's Value.
            string vmFolderVirtualizationObjectRefID = string.Empty;
            string hostFolderVirtualizationObjectRefID = string.Empty;

            foreach (Zalvitec.Vmware.Vim20.DynamicProperty property in content.propSet)
            {
                switch (property.name)
                {
                    case "name":
                        name = property.val.ToString();
                        break;
                    case "parent":
                        parentVirtualizationObjectRefID = (property.val == null) ? null : ((Zalvitec.Vmware.Vim20.ManagedObjectReference)property.val).Value;
                        break;
                    case "vmFolder":
                        // The cast assumes val is a single reference, not an array, which is how
                        // the folder properties are read here.
                        vmFolderVirtualizationObjectRefID = (property.val == null) ? null : ((Zalvitec.Vmware.Vim20.ManagedObjectReference)property.val).Value;
                        break;
                    case "hostFolder":
                        hostFolderVirtualizationObjectRefID = (property.val == null) ? null : ((Zalvitec.Vmware.Vim20.ManagedObjectReference)property.val).Value;
                        break;
                    default:
                        continue;
                }
            }

            Facade.DTO.DatacenterNodeDTO datacenter = new Facade.DTO.DatacenterNodeDTO();
            datacenter.VirtualizationObjectRefID = virtualizationObjectRefID;
            datacenter.ParentVirtualizationObjectRefID = parentVirtualizationObjectRefID;
            datacenter.Name = Zalvitec.Common.Utilities.VMManipulator.UnescapeString(name);
            datacenter.VmFolderVirtualizationObjectRefID = vmFolderVirtualizationObjectRefID;
            // All three reference IDs are set even when they are "" or null, so callers must
            // handle both empty forms.
            datacenter.HostFolderVirtualizationObjectRefID = hostFolderVirtualizationObjectRefID;

            return datacenter;
        }
        #endregion //Datacenter

        #endregion //VMware.Vim.20 Conversion

        #region VMware.Vim.25 Conversion

        #region Resource Pool
        /// <summary>
        /// Vim25 counterpart of the Vim20 resource-pool overload. Only the binding types differ, so
        /// a change to the extraction rules must be copied to each version's overload to keep the
        /// DTOs alike.
        /// </summary>
        static private Facade.DTO.ResourcePoolNodeDTO TranslateResourcePool(Zalvitec.Vmware.Vim25.ObjectContent content)
        {
            // The managed object reference's Value, for example "resgroup-8", is used as the node
            // ID without any change.
            string virtualizationObjectRefID = content.obj.Value;
            string name = string.Empty;
            string parentVirtualizationObjectRefID = string.Empty;

            List<string> vms = new List<string>();

            // The order of properties in propSet does not matter except when a name repeats,
            // because each case writes to its own local.
            foreach (Zalvitec.Vmware.Vim25.DynamicProperty property in content.propSet)
            {
                switch (property.name)
                {
                    case "name":
                        name = property.val.ToString();
                        break;
                    case "parent":
                        // Example: a root pool whose parent is sent as null gets null; a pool
                        // whose record has no parent entry keeps "".
                        parentVirtualizationObjectRefID = (property.val == null) ? null : ((Zalvitec.Vmware.Vim25.ManagedObjectReference)property.val).Value;
                        break;
                    case "vm":
                        // Example: propSet [name="PoolA", vm=[vm-12, vm-15]] with no parent gives
                        // Parent "" and VM IDs ["vm-12", "vm-15"], in that order.
                        foreach (Zalvitec.Vmware.Vim25.ManagedObjectReference vm in (Zalvitec.Vmware.Vim25.ManagedObjectReference[])property.val)
                        {
                            vms.Add(vm.Value);
                        }
                        break;
                    default:
                        continue;
                }
            }

            Facade.DTO.ResourcePoolNodeDTO resourcePool = new Facade.DTO.ResourcePoolNodeDTO();
            resourcePool.VirtualizationObjectRefID = virtualizationObjectRefID;
            resourcePool.ParentVirtualizationObjectRefID = parentVirtualizationObjectRefID;
            resourcePool.Name = Zalvitec.Common.Utilities.VMManipulator.UnescapeString(name);
            resourcePool.VirtualMachineVirtualizationObjectRefIDs = vms;

            return resourcePool;
        }
        #endregion //Resource Pool

        #region Virtual Center Root
        /// <summary>
        /// Vim25 root translator. It keeps the same two fields as its Vim20 twin: the root
        /// reference's Value and the unescaped name.
        /// </summary>
        static private Facade.DTO.VirtualCenterRootNodeDTO TranslateVirtualCenterRoot(Zalvitec.Vmware.Vim25.ObjectContent content)
        {
            string virtualizationObjectRefID = content.obj.Value;
            string name = string.Empty;

            foreach (Zalvitec.Vmware.Vim25.DynamicProperty property in content.propSet)
            {
                switch (property.name)
                {
                    case "name":
                        // A non-null value is required here, as in every name case of this class,
                        // because ToString is called on val directly.
                        name = property.val.ToString();
                        break;
                    default:
                        continue;
                }
            }

            Facade.DTO.VirtualCenterRootNodeDTO virtualCenterRoot = new Facade.DTO.VirtualCenterRootNodeDTO();
            virtualCenterRoot.VirtualizationObjectRefID = virtualizationObjectRefID;
            // The name goes through the same UnescapeString call as the other node types, so all
            // node names in the DTO graph are treated alike.
            virtualCenterRoot.Name = Zalvitec.Common.Utilities.VMManipulator.UnescapeString(name);

            return virtualCenterRoot;
        }

        #endregion //Virtual Center Root

        #region Virtual App
        /// <summary>
        /// Vim25 virtual app overload. It yields the same shape as the Vim20 one: ID, name, parent
        /// ID and the list of VM IDs.
        /// </summary>
        static private Facade.DTO.VirtualAppNodeDTO TranslateVirtualApp(Zalvitec.Vmware.Vim25.ObjectContent content)
        {
            string virtualizationObjectRefID = content.obj.Value;
            string name = string.Empty;
            string parentVirtualizationObjectRefID = string.Empty;

            // A new list is made for each call, so two translated vApps never share a list.
            List<string> vms = new List<string>();

            foreach (Zalvitec.Vmware.Vim25.DynamicProperty property in content.propSet)
            {
                switch (property.name)
                {
                    case "name":
                        name = property.val.ToString();
                        break;
                    case "parent":
                        parentVirtualizationObjectRefID = (property.val == null) ? null : ((Zalvitec.Vmware.Vim25.ManagedObjectReference)property.val).Value;
                        break;
                    case "vm":
                        // Each element is read through its Value property; the reference's type
                        // string is not kept, so IDs from different object types look alike in the
                        // list.
                        foreach (Zalvitec.Vmware.Vim25.ManagedObjectReference vm in (Zalvitec.Vmware.Vim25.ManagedObjectReference[])property.val)
                        {
                            vms.Add(vm.Value);
                        }
                        break;
                    default:
                        continue;
                }
            }

            Facade.DTO.VirtualAppNodeDTO virtualApp = new Facade.DTO.VirtualAppNodeDTO();
            virtualApp.VirtualizationObjectRefID = virtualizationObjectRefID;
            virtualApp.ParentVirtualizationObjectRefID = parentVirtualizationObjectRefID;
            virtualApp.Name = Zalvitec.Common.Utilities.VMManipulator.UnescapeString(name);
            virtualApp.VirtualMachineVirtualizationObjectRefIDs = vms;

            return virtualApp;
        }
        #endregion //Virtual App

        #region Datacenter
        /// <summary>
        /// Vim25 datacenter overload. It fills the ID, name and parent, plus the IDs of the VM
        /// folder and the host folder.
        /// </summary>
        static private Facade.DTO.DatacenterNodeDTO TranslateDatacenter(Zalvitec.Vmware.Vim25.ObjectContent content)
        {
            string virtualizationObjectRefID = content.obj.Value;
            string name = string.Empty;
            string parentVirtualizationObjectRefID = string.Empty;
            string vmFolderVirtualizationObjectRefID = string.Empty;
            // Defaults to "" so a record fetched without hostFolder still produces a DTO, with an
            // empty host folder ID.
            string hostFolderVirtualizationObjectRefID = string.Empty;

            foreach (Zalvitec.Vmware.Vim25.DynamicProperty property in content.propSet)
            {
                switch (property.name)
                {
                    case "name":
                        name = property.val.ToString();
                        break;
                    case "parent":
                        parentVirtualizationObjectRefID = (property.val == null) ? null : ((Zalvitec.Vmware.Vim25.ManagedObjectReference)property.val).Value;
                        break;
                    case "vmFolder":
                        // Example: vmFolder=group-v3 with hostFolder absent gives VmFolder
                        // "group-v3" and HostFolder "".
                        vmFolderVirtualizationObjectRefID = (property.val == null) ? null : ((Zalvitec.Vmware.Vim25.ManagedObjectReference)property.val).Value;
                        break;
                    case "hostFolder":
                        hostFolderVirtualizationObjectRefID = (property.val == null) ? null : ((Zalvitec.Vmware.Vim25.ManagedObjectReference)property.val).Value;
                        break;
                    default:
                        continue;
                }
            }

            Facade.DTO.DatacenterNodeDTO datacenter = new Facade.DTO.DatacenterNodeDTO();
            datacenter.VirtualizationObjectRefID = virtualizationObjectRefID;
            datacenter.ParentVirtualizationObjectRefID = parentVirtualizationObjectRefID;
            datacenter.Name = Zalvitec.Common.Utilities.VMManipulator.UnescapeString(name);
            datacenter.VmFolderVirtualizationObjectRefID = vmFolderVirtualizationObjectRefID;
            datacenter.HostFolderVirtualizationObjectRefID = hostFolderVirtualizationObjectRefID;

            return datacenter;
        }
        #endregion //Datacenter

        #endregion //VMware.Vim.25 Conversion

        #region VMware.Vim.40 and 50 Conversion

        #region Resource Pool
        /// <summary>
        /// The Vim40 resource-pool overload heads a section that also covers Vim50. It applies the
        /// same steps as the older versions: ID from obj, name unescaped, parent reduced to its ID,
        /// and vm references flattened in order.
        /// </summary>
        static private Facade.DTO.ResourcePoolNodeDTO TranslateResourcePool(Zalvitec.Vmware.Vim40.ObjectContent content)
        {
            string virtualizationObjectRefID = content.obj.Value;
            string name = string.Empty;
            // "" versus null has the same meaning as in the older overloads: missing property
            // versus a property whose value is null.
            string parentVirtualizationObjectRefID = string.Empty;

            List<string> vms = new List<string>();

            foreach (Zalvitec.Vmware.Vim40.DynamicProperty property in content.propSet)
            {
                switch (property.name)
                {
                    case "name":
                        name = property.val.ToString();
                        break;
                    case "parent":
                        parentVirtualizationObjectRefID = (property.val == null) ? null : ((Zalvitec.Vmware.Vim40.ManagedObjectReference)property.val).Value;
                        break;
                    case "vm":
                        // The whole array is walked; a pool with three VMs produces a list of
                        // three IDs, in the array's order.
                        foreach (Zalvitec.Vmware.Vim40.ManagedObjectReference vm in (Zalvitec.Vmware.Vim40.ManagedObjectReference[])property.val)
                        {
                            vms.Add(vm.Value);
                        }
                        break;
                    default:
                        continue;
                }
            }

            Facade.DTO.ResourcePoolNodeDTO resourcePool = new Facade.DTO.ResourcePoolNodeDTO();
            resourcePool.VirtualizationObjectRefID = virtualizationObjectRefID;
            resourcePool.ParentVirtualizationObjectRefID = parentVirtualizationObjectRefID;
            resourcePool.Name = Zalvitec.Common.Utilities.VMManipulator.UnescapeString(name);
            resourcePool.VirtualMachineVirtualizationObjectRefIDs = vms;

            return resourcePool;
        }
        /// <summary>
        /// Vim50 resource-pool overload. It has its own method only because Vim50 ObjectContent is
        /// a separate type; the logic matches the Vim40 one.
        /// </summary>
        static private Facade.DTO.ResourcePoolNodeDTO TranslateResourcePool(Zalvitec.Vmware.Vim50.ObjectContent content)
        {
            string virtualizationObjectRefID = content.obj.Value;
            string name = string.Empty;
            string parentVirtualizationObjectRefID = string.Empty;

            List<string> vms = new List<string>();

            // Unknown names such as resourcePool or runtime pass through the default branch and do
            // not affect the DTO.
            foreach (Zalvitec.Vmware.Vim50.DynamicProperty property in content.propSet)
            {
                switch (property.name)
                {
                    case "name":
                        name = property.val.ToString();
                        break;
                    case "parent":
                        parentVirtualizationObjectRefID = (property.val == null) ? null : ((Zalvitec.Vmware.Vim50.ManagedObjectReference)property.val).Value;
                        break;
                    case "vm":
                        // Each Vim50 reference adds its Value, and duplicates are kept as they
                        // arrive.
                        foreach (Zalvitec.Vmware.Vim50.ManagedObjectReference vm in (Zalvitec.Vmware.Vim50.ManagedObjectReference[])property.val)
                        {
                            vms.Add(vm.Value);
                        }
                        break;
                    default:
                        continue;
                }
            }

            Facade.DTO.ResourcePoolNodeDTO resourcePool = new Facade.DTO.ResourcePoolNodeDTO();
            resourcePool.VirtualizationObjectRefID = virtualizationObjectRefID;
            resourcePool.ParentVirtualizationObjectRefID = parentVirtualizationObjectRefID;
            resourcePool.Name = Zalvitec.Common.Utilities.VMManipulator.UnescapeString(name);
            resourcePool.VirtualMachineVirtualizationObjectRefIDs = vms;

            return resourcePool;
        }
        #endregion //Resource Pool

        #region Virtual Center Root
        /// <summary>
        /// Vim40 root translator. Only name is read from propSet; the ID comes from content.obj.
        /// </summary>
        static private Facade.DTO.VirtualCenterRootNodeDTO TranslateVirtualCenterRoot(Zalvitec.Vmware.Vim40.ObjectContent content)
        {
            string virtualizationObjectRefID = content.obj.Value;
            string name = string.Empty;

            foreach (Zalvitec.Vmware.Vim40.DynamicProperty property in content.propSet)
            {
                switch (property.name)
                {
                    case "name":
                        // If several name entries arrive, the last one wins because each one
                        // overwrites this local.
                        name = property.val.ToString();
                        break;
                    default:
                        continue;
                }
            }

            Facade.DTO.VirtualCenterRootNodeDTO virtualCenterRoot = new Facade.DTO.VirtualCenterRootNodeDTO();
            virtualCenterRoot.VirtualizationObjectRefID = virtualizationObjectRefID;
            virtualCenterRoot.Name = Zalvitec.Common.Utilities.VMManipulator.UnescapeString(name);

            return virtualCenterRoot;
        }
        /// <summary>
        /// Vim50 root translator, matching the Vim40 one field for field.
        /// </summary>
        static private Facade.DTO.VirtualCenterRootNodeDTO TranslateVirtualCenterRoot(Zalvitec.Vmware.Vim50.ObjectContent content)
        {
            string virtualizationObjectRefID = content.obj.Value;
            string name = string.Empty;

            foreach (Zalvitec.Vmware.Vim50.DynamicProperty property in content.propSet)
            {
                switch (property.name)
                {
                    case "name":
                        name = property.val.ToString();
                        break;
                    default:
                        continue;
                }
            }

            Facade.DTO.VirtualCenterRootNodeDTO virtualCenterRoot = new Facade.DTO.VirtualCenterRootNodeDTO();
            virtualCenterRoot.VirtualizationObjectRefID = virtualizationObjectRefID;
            // An absent name leaves "" here, so the DTO name is whatever UnescapeString returns
            // for an empty string.
            virtualCenterRoot.Name = Zalvitec.Common.Utilities.VMManipulator.UnescapeString(name);

            return virtualCenterRoot;
        }

        #endregion //Virtual Center Root

        #region Virtual App
        /// <summary>
        /// Vim40 virtual app overload. Its ID, name, parent and VM list follow the same rules as
        /// the resource-pool overloads.
        /// </summary>
        static private Facade.DTO.VirtualAppNodeDTO TranslateVirtualApp(Zalvitec.Vmware.Vim40.ObjectContent content)
        {
            string virtualizationObjectRefID = content.obj.Value;
            string name = string.Empty;
            string parentVirtualizationObjectRefID = string.Empty;

            List<string> vms = new List<string>();

            foreach (Zalvitec.Vmware.Vim40.DynamicProperty property in content.propSet)
            {
                switch (property.name)
                {
                    case "name":
                        name = property.val.ToString();
                        break;
                    case "parent":
                        // A vApp parent may be a pool or a folder; either way only the reference's
                        // Value is stored, so the DTO does not record which kind it is.
                        parentVirtualizationObjectRefID = (property.val == null) ? null : ((Zalvitec.Vmware.Vim40.ManagedObjectReference)property.val).Value;
                        break;
                    case "vm":
                        foreach (Zalvitec.Vmware.Vim40.ManagedObjectReference vm in (Zalvitec.Vmware.Vim40.ManagedObjectReference[])property.val)
                        {
                            vms.Add(vm.Value);
                        }
                        break;
                    default:
                        continue;
                }
            }

            Facade.DTO.VirtualAppNodeDTO virtualApp = new Facade.DTO.VirtualAppNodeDTO();
            virtualApp.VirtualizationObjectRefID = virtualizationObjectRefID;
            virtualApp.ParentVirtualizationObjectRefID = parentVirtualizationObjectRefID;
            virtualApp.Name = Zalvitec.Common.Utilities.VMManipulator.UnescapeString(name);
            virtualApp.VirtualMachineVirtualizationObjectRefIDs = vms;

            return virtualApp;
        }
        /// <summary>
        /// Vim50 virtual app overload, kept in step with the Vim40 version.
        /// </summary>
        static private Facade.DTO.VirtualAppNodeDTO TranslateVirtualApp(Zalvitec.Vmware.Vim50.ObjectContent content)
        {
            string virtualizationObjectRefID = content.obj.Value;
            string name = string.Empty;
            string parentVirtualizationObjectRefID = string.Empty;

            List<string> vms = new List<string>();

            foreach (Zalvitec.Vmware.Vim50.DynamicProperty property in content.propSet)
            {
                switch (property.name)
                {
                    case "name":
                        name = property.val.ToString();
                        break;
                    case "parent":
                        parentVirtualizationObjectRefID = (property.val == null) ? null : ((Zalvitec.Vmware.Vim50.ManagedObjectReference)property.val).Value;
                        break;
                    case "vm":
                        foreach (Zalvitec.Vmware.Vim50.ManagedObjectReference vm in (Zalvitec.Vmware.Vim50.ManagedObjectReference[])property.val)
                        {
                            // An entry is added for each element of the array, in array order.
                            vms.Add(vm.Value);
                        }
                        break;
                    default:
                        continue;
                }
            }

            Facade.DTO.VirtualAppNodeDTO virtualApp = new Facade.DTO.VirtualAppNodeDTO();
            virtualApp.VirtualizationObjectRefID = virtualizationObjectRefID;
            virtualApp.ParentVirtualizationObjectRefID = parentVirtualizationObjectRefID;
            virtualApp.Name = Zalvitec.Common.Utilities.VMManipulator.UnescapeString(name);
            virtualApp.VirtualMachineVirtualizationObjectRefIDs = vms;

            return virtualApp;
        }
        #endregion //Virtual App

        #region Datacenter
        /// <summary>
        /// Vim40 datacenter overload. It reads parent, vmFolder and hostFolder as single references
        /// and copies each Value into its own field of the DTO.
        /// </summary>
        static private Facade.DTO.DatacenterNodeDTO TranslateDatacenter(Zalvitec.Vmware.Vim40.ObjectContent content)
        {
            string virtualizationObjectRefID = content.obj.Value;
            string name = string.Empty;
            string parentVirtualizationObjectRefID = string.Empty;
            string vmFolderVirtualizationObjectRefID = string.Empty;
            string hostFolderVirtualizationObjectRefID = string.Empty;

            foreach (Zalvitec.Vmware.Vim40.DynamicProperty property in content.propSet)
            {
                switch (property.name)
                {
                    case "name":
                        name = property.val.ToString();
                        break;
                    case "parent":
                        parentVirtualizationObjectRefID = (property.val == null) ? null : ((Zalvitec.Vmware.Vim40.ManagedObjectReference)property.val).Value;
                        break;
                    case "vmFolder":
                        vmFolderVirtualizationObjectRefID = (property.val == null) ? null : ((Zalvitec.Vmware.Vim40.ManagedObjectReference)property.val).Value;
                        break;
                    case "hostFolder":
                        // A hostFolder sent as null maps to null, not "", following the same rule
                        // as parent.
                        hostFolderVirtualizationObjectRefID = (property.val == null) ? null : ((Zalvitec.Vmware.Vim40.ManagedObjectReference)property.val).Value;
                        break;
                    default:
                        continue;
                }
            }

            Facade.DTO.DatacenterNodeDTO datacenter = new Facade.DTO.DatacenterNodeDTO();
            datacenter.VirtualizationObjectRefID = virtualizationObjectRefID;
            datacenter.ParentVirtualizationObjectRefID = parentVirtualizationObjectRefID;
            datacenter.Name = Zalvitec.Common.Utilities.VMManipulator.UnescapeString(name);
            datacenter.VmFolderVirtualizationObjectRefID = vmFolderVirtualizationObjectRefID;
            datacenter.HostFolderVirtualizationObjectRefID = hostFolderVirtualizationObjectRefID;

            return datacenter;
        }
        /// <summary>
        /// Vim50 datacenter overload, matching the Vim40 one, including the "" or null defaults for
        /// the three reference fields.
        /// </summary>
        static private Facade.DTO.DatacenterNodeDTO TranslateDatacenter(Zalvitec.Vmware.Vim50.ObjectContent content)
        {
            string virtualizationObjectRefID = content.obj.Value;
            string name = string.Empty;
            string parentVirtualizationObjectRefID = string.Empty;
            string vmFolderVirtualizationObjectRefID = string.Empty;
            string hostFolderVirtualizationObjectRefID = string.Empty;

            foreach (Zalvitec.Vmware.Vim50.DynamicProperty property in content.propSet)
            {
                switch (property.name)
                {
                    case "name":
                        name = property.val.ToString();
                        break;
                    case "parent":
                        parentVirtualizationObjectRefID = (property.val == null) ? null : ((Zalvitec.Vmware.Vim50.ManagedObjectReference)property.val).Value;
                        break;
                    case "vmFolder":
                        // Example: vmFolder=group-v4 and hostFolder=group-h5 give VmFolder
                        // "group-v4" and HostFolder "group-h5".
                        vmFolderVirtualizationObjectRefID = (property.val == null) ? null : ((Zalvitec.Vmware.Vim50.ManagedObjectReference)property.val).Value;
                        break;
                    case "hostFolder":
                        hostFolderVirtualizationObjectRefID = (property.val == null) ? null : ((Zalvitec.Vmware.Vim50.ManagedObjectReference)property.val).Value;
                        break;
                    default:
                        continue;
                }
            }

            Facade.DTO.DatacenterNodeDTO datacenter = new Facade.DTO.DatacenterNodeDTO();
            datacenter.VirtualizationObjectRefID = virtualizationObjectRefID;
            datacenter.ParentVirtualizationObjectRefID = parentVirtualizationObjectRefID;
            datacenter.Name = Zalvitec.Common.Utilities.VMManipulator.UnescapeString(name);
            datacenter.VmFolderVirtualizationObjectRefID = vmFolderVirtualizationObjectRefID;
            datacenter.HostFolderVirtualizationObjectRefID = hostFolderVirtualizationObjectRefID;

            // Each call returns a new DTO built only from this record; nothing is cached between
            // calls.
            return datacenter;
        }
        #endregion //Datacenter

        #endregion //VMware.Vim.40 and 50 Conversion
    }
}
