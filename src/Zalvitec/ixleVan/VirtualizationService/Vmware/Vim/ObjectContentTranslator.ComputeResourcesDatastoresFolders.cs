/*
 * Turns property-collector results into facade DTOs for compute resources, datastores and folders.
 * Each result is an ObjectContent, which holds a managed object reference plus a list of
 * name/value properties. Each kind of object has one overload per Vim20, Vim25, Vim40 and Vim50
 * binding namespace (folders have only Vim20 and Vim25), so the type of the caller's content alone
 * picks the method. Every method seeds locals with defaults, walks propSet once, switches on each
 * property name to fill the locals, and copies them into a new DTO. Names pass through
 * VMManipulator.UnescapeString; property names with no switch case are ignored.
 */
#region Imports

using System.Collections.Generic;
using Zalvitec.Common.Utilities;
using Zalvitec.ixleVan.Facade.DTO;

#endregion Imports

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim
{
    public partial class ObjectContentTranslator
    {
        #region Private Members

        /// <summary>
        /// Builds a ComputeResourceNodeDTO from Vim20 content. Parent, host and resource pool are
        /// stored only as reference value strings, not as objects, and the node's own identity is
        /// the reference value of content.obj.
        /// </summary>
        private static Facade.DTO.ComputeResourceNodeDTO TranslateComputeResource(Zalvitec.Vmware.Vim20.ObjectContent content)
        {
            // refId comes from the object reference itself, not from propSet, so it is filled even
            // when propSet holds no recognised entries.
            string refId = content.obj.Value;
            string name = string.Empty;
            // Defaults are empty strings, so a field whose property is absent from propSet reaches
            // the DTO as string.Empty.
            string parentRefId = string.Empty;
            string hostRefId = string.Empty;
            string resourcePoolRefId = string.Empty;

            // Properties are applied in propSet order; if the same name occurs twice, the later
            // value overwrites the earlier one.
            foreach (Zalvitec.Vmware.Vim20.DynamicProperty prop in content.propSet)
            {
                switch (prop.name)
                {
                    case "name":
                        // The value's ToString() is used, so a non-string value is stored as its
                        // text form.
                        name = prop.val.ToString();
                        break;
                    case "parent":
                        // A null parent value yields null rather than the empty-string default.
                        // The DTO can therefore carry null (parent present but empty) or
                        // string.Empty (parent absent), and code reading it has to allow for both.
                        parentRefId = prop.val == null ? null : (prop.val as Zalvitec.Vmware.Vim20.ManagedObjectReference).Value;
                        break;
                    case "host":
                        Zalvitec.Vmware.Vim20.ManagedObjectReference[] hostObjRefs = (prop.val as Zalvitec.Vmware.Vim20.ManagedObjectReference[]);
                        // continue here moves on to the next propSet entry and skips the
                        // assignment. An empty array or, for example, a three-host array leaves
                        // hostRefId at its empty default; only a single-host array sets it.
                        if (hostObjRefs.Length != 1) continue;
                        hostRefId = hostObjRefs[0].Value;
                        break;
                    case "resourcePool":
                        // The resource pool is read as a single reference, unlike host, which
                        // arrives as an array.
                        resourcePoolRefId = (prop.val as Zalvitec.Vmware.Vim20.ManagedObjectReference).Value;
                        break;
                }
            }

            ComputeResourceNodeDTO returnVal = new ComputeResourceNodeDTO();
            returnVal.VirtualizationObjectRefID = refId;
            returnVal.ParentVirtualizationObjectRefID = parentRefId;
            // Only the name is unescaped; the reference IDs are copied unchanged.
            returnVal.Name = VMManipulator.UnescapeString(name);
            returnVal.HostSystemVirtualizationObjectRefID = hostRefId;
            returnVal.ResourcePoolVirtualizationObjectRefID = resourcePoolRefId;

            return returnVal;
        }

        /// <summary>
        /// Same translation as the Vim20 overload, for content from the Vim25 bindings, chosen by
        /// overload resolution on the ObjectContent type. A change to one overload's switch cases
        /// is not picked up by the others.
        /// </summary>
        private static Facade.DTO.ComputeResourceNodeDTO TranslateComputeResource(Zalvitec.Vmware.Vim25.ObjectContent content)
        {
            string refId = content.obj.Value;
            string name = string.Empty;
            string parentRefId = string.Empty;
            string hostRefId = string.Empty;
            string resourcePoolRefId = string.Empty;

            foreach (Zalvitec.Vmware.Vim25.DynamicProperty prop in content.propSet)
            {
                switch (prop.name)
                {
                    case "name":
                        name = prop.val.ToString();
                        break;
                    case "parent":
                        parentRefId = prop.val == null ? null : (prop.val as Zalvitec.Vmware.Vim25.ManagedObjectReference).Value;
                        break;
                    case "host":
                        Zalvitec.Vmware.Vim25.ManagedObjectReference[] hostObjRefs = (prop.val as Zalvitec.Vmware.Vim25.ManagedObjectReference[]);
                        // As in the other overloads, a host array whose Length is not exactly 1
                        // leaves HostSystemVirtualizationObjectRefID empty.
                        if (hostObjRefs.Length != 1) continue;
                        hostRefId = hostObjRefs[0].Value;
                        break;
                    case "resourcePool":
                        resourcePoolRefId = (prop.val as Zalvitec.Vmware.Vim25.ManagedObjectReference).Value;
                        break;
                }
            }

            ComputeResourceNodeDTO returnVal = new ComputeResourceNodeDTO();
            returnVal.VirtualizationObjectRefID = refId;
            returnVal.ParentVirtualizationObjectRefID = parentRefId;
            returnVal.Name = VMManipulator.UnescapeString(name);
            returnVal.HostSystemVirtualizationObjectRefID = hostRefId;
            returnVal.ResourcePoolVirtualizationObjectRefID = resourcePoolRefId;

            return returnVal;
        }

        /// <summary>
        /// Vim40 variant of the compute-resource translation; property handling is identical and
        /// only the binding types differ.
        /// </summary>
        private static Facade.DTO.ComputeResourceNodeDTO TranslateComputeResource(Zalvitec.Vmware.Vim40.ObjectContent content)
        {
            string refId = content.obj.Value;
            string name = string.Empty;
            string parentRefId = string.Empty;
            string hostRefId = string.Empty;
            string resourcePoolRefId = string.Empty;

            foreach (Zalvitec.Vmware.Vim40.DynamicProperty prop in content.propSet)
            {
                switch (prop.name)
                {
                    case "name":
                        name = prop.val.ToString();
                        break;
                    case "parent":
                        // Null parent gives null, a missing parent gives string.Empty, as in the
                        // other versions.
                        parentRefId = prop.val == null ? null : (prop.val as Zalvitec.Vmware.Vim40.ManagedObjectReference).Value;
                        break;
                    case "host":
                        Zalvitec.Vmware.Vim40.ManagedObjectReference[] hostObjRefs = (prop.val as Zalvitec.Vmware.Vim40.ManagedObjectReference[]);
                        if (hostObjRefs.Length != 1) continue;
                        hostRefId = hostObjRefs[0].Value;
                        break;
                    case "resourcePool":
                        resourcePoolRefId = (prop.val as Zalvitec.Vmware.Vim40.ManagedObjectReference).Value;
                        break;
                }
            }

            ComputeResourceNodeDTO returnVal = new ComputeResourceNodeDTO();
            returnVal.VirtualizationObjectRefID = refId;
            returnVal.ParentVirtualizationObjectRefID = parentRefId;
            returnVal.Name = VMManipulator.UnescapeString(name);
            returnVal.HostSystemVirtualizationObjectRefID = hostRefId;
            returnVal.ResourcePoolVirtualizationObjectRefID = resourcePoolRefId;

            return returnVal;
        }

        /// <summary>
        /// Vim50 variant of the compute-resource translation, with the same cases and defaults as
        /// the Vim20, Vim25 and Vim40 overloads.
        /// </summary>
        private static Facade.DTO.ComputeResourceNodeDTO TranslateComputeResource(Zalvitec.Vmware.Vim50.ObjectContent content)
        {
            string refId = content.obj.Value;
            string name = string.Empty;
            string parentRefId = string.Empty;
            string hostRefId = string.Empty;
            string resourcePoolRefId = string.Empty;

            foreach (Zalvitec.Vmware.Vim50.DynamicProperty prop in content.propSet)
            {
                switch (prop.name)
                {
                    case "name":
                        name = prop.val.ToString();
                        break;
                    case "parent":
                        parentRefId = prop.val == null ? null : (prop.val as Zalvitec.Vmware.Vim50.ManagedObjectReference).Value;
                        break;
                    case "host":
                        Zalvitec.Vmware.Vim50.ManagedObjectReference[] hostObjRefs = (prop.val as Zalvitec.Vmware.Vim50.ManagedObjectReference[]);
                        if (hostObjRefs.Length != 1) continue;
                        hostRefId = hostObjRefs[0].Value;
                        break;
                    case "resourcePool":
                        resourcePoolRefId = (prop.val as Zalvitec.Vmware.Vim50.ManagedObjectReference).Value;
                        break;
                }
            }

            ComputeResourceNodeDTO returnVal = new ComputeResourceNodeDTO();
            returnVal.VirtualizationObjectRefID = refId;
            returnVal.ParentVirtualizationObjectRefID = parentRefId;
            returnVal.Name = VMManipulator.UnescapeString(name);
            returnVal.HostSystemVirtualizationObjectRefID = hostRefId;
            returnVal.ResourcePoolVirtualizationObjectRefID = resourcePoolRefId;

            return returnVal;
        }

        /// <summary>
        /// Builds a DatastoreDTO from Vim20 content. Name, capacity, free space and type can arrive
        /// either as separate summary.* properties or bundled in the "info" object, and whichever
        /// appears later in propSet wins. This is the only datastore overload that also reads the
        /// "browser" property into BrowserRefId.
        /// </summary>
        private static Facade.DTO.DatastoreDTO TranslateDatastore(Zalvitec.Vmware.Vim20.ObjectContent content)
        {
            string refId = content.obj.Value;
            string name = string.Empty;
            string url = string.Empty;
            bool isVmfs = false;
            bool isNas = false;
            long freeSpace = 0;
            long capacity = 0;
            // Host and VM reference lists start empty rather than null, so the DTO always gets a
            // list even when the "host" or "vm" property is absent.
            List<string> hsRefIds = new List<string>();
            List<string> vmRefIds = new List<string>();
            string path = string.Empty;
            string browserId = string.Empty;

            foreach (Zalvitec.Vmware.Vim20.DynamicProperty prop in content.propSet)
            {
                switch (prop.name)
                {
                    // "name" and "summary.name" both set the same local; when both are present,
                    // the later one in propSet is kept.
                    case "name":                        
                        name = prop.val.ToString();                        
                        break;
                    case "summary.name":
                        name = prop.val.ToString();
                        break;
                    case "summary.capacity":
                        // Capacity and free space are parsed from the value's text into long. A
                        // value whose text is not an integer makes long.Parse throw. They are
                        // divided by 1024 only when the DTO is filled.
                        capacity = long.Parse(prop.val.ToString());
                        break;
                    case "summary.freeSpace":
                        freeSpace = long.Parse(prop.val.ToString());
                        break;
                    case "summary.type":
                        // Both flags are reassigned on every summary.type. "VMFS" sets isVmfs,
                        // "NFS" sets isNas, and any other type clears both. The comparison is
                        // ordinal and case-sensitive, so "vmfs" sets neither.
                        isVmfs = prop.val.ToString().Equals("VMFS");
                        isNas = prop.val.ToString().Equals("NFS");
                        break;
                    case "summary.url":
                        url = prop.val.ToString();
                        break;
                    case "info":
                        // Only VmfsDatastoreInfo and NasDatastoreInfo are recognised; any other
                        // info subtype changes nothing. A match sets its flag to true without
                        // clearing the other flag, and overwrites name and free space. Capacity
                        // comes from the nested vmfs or nas object rather than from the info
                        // itself.
                        if (prop.val is Zalvitec.Vmware.Vim20.VmfsDatastoreInfo)
                        {
                            isVmfs = true;
                            name = (prop.val as Zalvitec.Vmware.Vim20.VmfsDatastoreInfo).name;
                            freeSpace = (prop.val as Zalvitec.Vmware.Vim20.VmfsDatastoreInfo).freeSpace;
                            capacity = (prop.val as Zalvitec.Vmware.Vim20.VmfsDatastoreInfo).vmfs.capacity;
                        }
                        else if (prop.val is Zalvitec.Vmware.Vim20.NasDatastoreInfo)
                        {
                            isNas = true;
                            name = (prop.val as Zalvitec.Vmware.Vim20.NasDatastoreInfo).name;
                            freeSpace = (prop.val as Zalvitec.Vmware.Vim20.NasDatastoreInfo).freeSpace;
                            capacity = (prop.val as Zalvitec.Vmware.Vim20.NasDatastoreInfo).nas.capacity;
                        }
                        break;
                    case "vm":
                        // Every VM reference in the array is appended as its value string, in
                        // array order.
                        Zalvitec.Vmware.Vim20.ManagedObjectReference[] vmObjRef = (prop.val as Zalvitec.Vmware.Vim20.ManagedObjectReference[]);
                        foreach (Zalvitec.Vmware.Vim20.ManagedObjectReference objRef in vmObjRef)
                            vmRefIds.Add(objRef.Value);
                        break;
                    case "host":
                        Zalvitec.Vmware.Vim20.DatastoreHostMount[] dhsObjRef = (prop.val as Zalvitec.Vmware.Vim20.DatastoreHostMount[]);
                        // Each mount contributes its host key's value to hsRefIds, one entry per
                        // mount in array order.
                        foreach (Zalvitec.Vmware.Vim20.DatastoreHostMount hsObjRef in dhsObjRef)
                        {
                            hsRefIds.Add(hsObjRef.key.Value);
                            // path is overwritten on every iteration, so with several mounts the
                            // DTO keeps the last mount's path. A null path becomes string.Empty,
                            // so Path is never null.
                            path = hsObjRef.mountInfo.path ?? string.Empty;
                        }                        
                        break;
                    case "browser":
                        // The browser reference is kept as its value string for BrowserRefId.
                        Zalvitec.Vmware.Vim20.ManagedObjectReference browserObj = (prop.val as Zalvitec.Vmware.Vim20.ManagedObjectReference);
                        browserId = browserObj.Value;
                        break;
                }
            }

            DatastoreDTO returnItem = new DatastoreDTO();
            // Integer division truncates: 1,073,741,824 bytes becomes 1,048,576 KB, and 1,500
            // bytes becomes 1 KB, dropping the remainder.
            returnItem.FreeSpaceInKB = freeSpace / 1024;
            returnItem.CapacityInKB = capacity / 1024;
            returnItem.IsVmfs = isVmfs;
            returnItem.IsNas = isNas;
            returnItem.VirtualizationObjectRefID = refId;
            returnItem.HostSystemVirtualizationObjectRefIDs = hsRefIds;
            returnItem.VirtualMachineVirtualizationObjectRefIDs = vmRefIds;
            // Only the name is unescaped; URL and Path are copied as received.
            returnItem.Name = VMManipulator.UnescapeString(name);
            returnItem.URL = url;
            returnItem.Path = path;
            returnItem.BrowserRefId = browserId;
         
           
            return returnItem;
        }

        /// <summary>
        /// Vim25 datastore translation with the same rules as the Vim20 overload, except that there
        /// is no "browser" case. BrowserRefId is not set here and keeps whatever default
        /// DatastoreDTO gives it.
        /// </summary>
        private static Facade.DTO.DatastoreDTO TranslateDatastore(Zalvitec.Vmware.Vim25.ObjectContent content)
        {
            string refId = content.obj.Value;
            string name = string.Empty;
            string url = string.Empty;
            bool isVmfs = false;
            bool isNas = false;
            long freeSpace = 0;
            long capacity = 0;
            List<string> hsRefIds = new List<string>();
            List<string> vmRefIds = new List<string>();
            string path = string.Empty;

            foreach (Zalvitec.Vmware.Vim25.DynamicProperty prop in content.propSet)
            {
                switch (prop.name)
                {
                    case "name":
                        name = prop.val.ToString();
                        break;
                    case "summary.name":
                        name = prop.val.ToString();
                        break;
                    case "summary.capacity":
                        capacity = long.Parse(prop.val.ToString());
                        break;
                    case "summary.freeSpace":
                        freeSpace = long.Parse(prop.val.ToString());
                        break;
                    case "summary.type":
                        // As in Vim20, each summary.type resets both flags, so a later type value
                        // can undo a flag set earlier by "info".
                        isVmfs = prop.val.ToString().Equals("VMFS");
                        isNas = prop.val.ToString().Equals("NFS");
                        break;
                    case "summary.url":
                        url = prop.val.ToString();
                        break;
                    case "info":
                        if (prop.val is Zalvitec.Vmware.Vim25.VmfsDatastoreInfo)
                        {
                            isVmfs = true;
                            name = (prop.val as Zalvitec.Vmware.Vim25.VmfsDatastoreInfo).name;
                            freeSpace = (prop.val as Zalvitec.Vmware.Vim25.VmfsDatastoreInfo).freeSpace;
                            capacity = (prop.val as Zalvitec.Vmware.Vim25.VmfsDatastoreInfo).vmfs.capacity;
                        }
                        else if (prop.val is Zalvitec.Vmware.Vim25.NasDatastoreInfo)
                        {
                            isNas = true;
                            name = (prop.val as Zalvitec.Vmware.Vim25.NasDatastoreInfo).name;
                            freeSpace = (prop.val as Zalvitec.Vmware.Vim25.NasDatastoreInfo).freeSpace;
                            capacity = (prop.val as Zalvitec.Vmware.Vim25.NasDatastoreInfo).nas.capacity;
                        }
                        break;
                    case "vm":
                        Zalvitec.Vmware.Vim25.ManagedObjectReference[] vmObjRef = (prop.val as Zalvitec.Vmware.Vim25.ManagedObjectReference[]);
                        foreach (Zalvitec.Vmware.Vim25.ManagedObjectReference objRef in vmObjRef)
                            vmRefIds.Add(objRef.Value);
                        break;
                    case "host":
                        Zalvitec.Vmware.Vim25.DatastoreHostMount[] dhsObjRef = (prop.val as Zalvitec.Vmware.Vim25.DatastoreHostMount[]);
                        foreach (Zalvitec.Vmware.Vim25.DatastoreHostMount hsObjRef in dhsObjRef)
                        {
                            hsRefIds.Add(hsObjRef.key.Value);
                            // hsRefIds gains one entry per mount while path ends up as the last
                            // mount's path, or empty if that path is null.
                            path = hsObjRef.mountInfo.path ?? string.Empty;
                        }
                        break;
                }
            }

            DatastoreDTO returnItem = new DatastoreDTO();
            // Byte-to-KB conversion truncates; any value under 1,024 becomes 0.
            returnItem.FreeSpaceInKB = freeSpace / 1024;
            returnItem.CapacityInKB = capacity / 1024;
            returnItem.IsVmfs = isVmfs;
            returnItem.IsNas = isNas;
            returnItem.VirtualizationObjectRefID = refId;
            returnItem.HostSystemVirtualizationObjectRefIDs = hsRefIds;
            returnItem.VirtualMachineVirtualizationObjectRefIDs = vmRefIds;
            returnItem.Name = VMManipulator.UnescapeString(name);
            returnItem.URL = url;
            returnItem.Path = path;

            return returnItem;
        }

        /// <summary>
        /// Vim40 datastore translation, identical in property handling to the Vim25 overload and
        /// likewise without a browser case.
        /// </summary>
        private static Facade.DTO.DatastoreDTO TranslateDatastore(Zalvitec.Vmware.Vim40.ObjectContent content)
        {
            string refId = content.obj.Value;
            string name = string.Empty;
            string url = string.Empty;
            bool isVmfs = false;
            bool isNas = false;
            long freeSpace = 0;
            long capacity = 0;
            List<string> hsRefIds = new List<string>();
            List<string> vmRefIds = new List<string>();
            string path = string.Empty;

            foreach (Zalvitec.Vmware.Vim40.DynamicProperty prop in content.propSet)
            {
                switch (prop.name)
                {
                    case "name":
                        name = prop.val.ToString();
                        break;
                    case "summary.name":
                        name = prop.val.ToString();
                        break;
                    case "summary.capacity":
                        capacity = long.Parse(prop.val.ToString());
                        break;
                    case "summary.freeSpace":
                        freeSpace = long.Parse(prop.val.ToString());
                        break;
                    case "summary.type":
                        // Order matters between "info" and "summary.type". If info (Vmfs) comes
                        // first and summary.type is "NFS" afterwards, the result is isVmfs false
                        // and isNas true. In the reverse order, info sets isVmfs true and isNas
                        // keeps its true value from the type check.
                        isVmfs = prop.val.ToString().Equals("VMFS");
                        isNas = prop.val.ToString().Equals("NFS");
                        break;
                    case "summary.url":
                        url = prop.val.ToString();
                        break;
                    case "info":
                        if (prop.val is Zalvitec.Vmware.Vim40.VmfsDatastoreInfo)
                        {
                            isVmfs = true;
                            name = (prop.val as Zalvitec.Vmware.Vim40.VmfsDatastoreInfo).name;
                            freeSpace = (prop.val as Zalvitec.Vmware.Vim40.VmfsDatastoreInfo).freeSpace;
                            capacity = (prop.val as Zalvitec.Vmware.Vim40.VmfsDatastoreInfo).vmfs.capacity;
                        }
                        else if (prop.val is Zalvitec.Vmware.Vim40.NasDatastoreInfo)
                        {
                            isNas = true;
                            name = (prop.val as Zalvitec.Vmware.Vim40.NasDatastoreInfo).name;
                            freeSpace = (prop.val as Zalvitec.Vmware.Vim40.NasDatastoreInfo).freeSpace;
                            capacity = (prop.val as Zalvitec.Vmware.Vim40.NasDatastoreInfo).nas.capacity;
                        }
                        break;
                    case "vm":
                        Zalvitec.Vmware.Vim40.ManagedObjectReference[] vmObjRef = (prop.val as Zalvitec.Vmware.Vim40.ManagedObjectReference[]);
                        foreach (Zalvitec.Vmware.Vim40.ManagedObjectReference objRef in vmObjRef)
                            vmRefIds.Add(objRef.Value);
                        break;
                    case "host":
                        Zalvitec.Vmware.Vim40.DatastoreHostMount[] dhsObjRef = (prop.val as Zalvitec.Vmware.Vim40.DatastoreHostMount[]);
                        foreach (Zalvitec.Vmware.Vim40.DatastoreHostMount hsObjRef in dhsObjRef)
                        {
                            hsRefIds.Add(hsObjRef.key.Value);
                            path = hsObjRef.mountInfo.path ?? string.Empty;
                        }
                        break;
                }
            }

            DatastoreDTO returnItem = new DatastoreDTO();
            returnItem.FreeSpaceInKB = freeSpace / 1024;
            returnItem.CapacityInKB = capacity / 1024;
            returnItem.IsVmfs = isVmfs;
            returnItem.IsNas = isNas;
            returnItem.VirtualizationObjectRefID = refId;
            returnItem.HostSystemVirtualizationObjectRefIDs = hsRefIds;
            returnItem.VirtualMachineVirtualizationObjectRefIDs = vmRefIds;
            returnItem.Name = VMManipulator.UnescapeString(name);
            returnItem.URL = url;
            returnItem.Path = path;

            return returnItem;
        }

        /// <summary>
        /// Vim50 datastore translation, with the same property cases as the Vim25 and Vim40
        /// overloads.
        /// </summary>
        private static Facade.DTO.DatastoreDTO TranslateDatastore(Zalvitec.Vmware.Vim50.ObjectContent content)
        {
            string refId = content.obj.Value;
            string name = string.Empty;
            string url = string.Empty;
            bool isVmfs = false;
            bool isNas = false;
            long freeSpace = 0;
            long capacity = 0;
            List<string> hsRefIds = new List<string>();
            List<string> vmRefIds = new List<string>();
            string path = string.Empty;

            foreach (Zalvitec.Vmware.Vim50.DynamicProperty prop in content.propSet)
            {
                switch (prop.name)
                {
                    case "name":
                        name = prop.val.ToString();
                        break;
                    case "summary.name":
                        name = prop.val.ToString();
                        break;
                    case "summary.capacity":
                        capacity = long.Parse(prop.val.ToString());
                        break;
                    case "summary.freeSpace":
                        freeSpace = long.Parse(prop.val.ToString());
                        break;
                    case "summary.type":
                        isVmfs = prop.val.ToString().Equals("VMFS");
                        isNas = prop.val.ToString().Equals("NFS");
                        break;
                    case "summary.url":
                        url = prop.val.ToString();
                        break;
                    case "info":
                        if (prop.val is Zalvitec.Vmware.Vim50.VmfsDatastoreInfo)
                        {
                            isVmfs = true;
                            name = (prop.val as Zalvitec.Vmware.Vim50.VmfsDatastoreInfo).name;
                            freeSpace = (prop.val as Zalvitec.Vmware.Vim50.VmfsDatastoreInfo).freeSpace;
                            capacity = (prop.val as Zalvitec.Vmware.Vim50.VmfsDatastoreInfo).vmfs.capacity;
                        }
                        else if (prop.val is Zalvitec.Vmware.Vim50.NasDatastoreInfo)
                        {
                            isNas = true;
                            name = (prop.val as Zalvitec.Vmware.Vim50.NasDatastoreInfo).name;
                            freeSpace = (prop.val as Zalvitec.Vmware.Vim50.NasDatastoreInfo).freeSpace;
                            capacity = (prop.val as Zalvitec.Vmware.Vim50.NasDatastoreInfo).nas.capacity;
                        }
                        break;
                    case "vm":
                        Zalvitec.Vmware.Vim50.ManagedObjectReference[] vmObjRef = (prop.val as Zalvitec.Vmware.Vim50.ManagedObjectReference[]);
                        foreach (Zalvitec.Vmware.Vim50.ManagedObjectReference objRef in vmObjRef)
                            vmRefIds.Add(objRef.Value);
                        break;
                    case "host":
                        Zalvitec.Vmware.Vim50.DatastoreHostMount[] dhsObjRef = (prop.val as Zalvitec.Vmware.Vim50.DatastoreHostMount[]);
                        foreach (Zalvitec.Vmware.Vim50.DatastoreHostMount hsObjRef in dhsObjRef)
                        {
                            hsRefIds.Add(hsObjRef.key.Value);
                            // The last mount's path wins here too, and null becomes string.Empty.
                            path = hsObjRef.mountInfo.path ?? string.Empty;
                        }
                        break;
                }
            }

            DatastoreDTO returnItem = new DatastoreDTO();
            returnItem.FreeSpaceInKB = freeSpace / 1024;
            returnItem.CapacityInKB = capacity / 1024;
            returnItem.IsVmfs = isVmfs;
            returnItem.IsNas = isNas;
            returnItem.VirtualizationObjectRefID = refId;
            returnItem.HostSystemVirtualizationObjectRefIDs = hsRefIds;
            returnItem.VirtualMachineVirtualizationObjectRefIDs = vmRefIds;
            returnItem.Name = VMManipulator.UnescapeString(name);
            returnItem.URL = url;
            returnItem.Path = path;

            return returnItem;
        }

        /// <summary>
        /// Builds a FolderNodeDTO carrying only identity, parent and name; only the Vim20 and Vim25
        /// bindings have a folder overload here.
        /// </summary>
        private static Facade.DTO.FolderNodeDTO TranslateFolder(Zalvitec.Vmware.Vim20.ObjectContent content)
        {
            string refID = content.obj.Value;
            string name = string.Empty;
            string parentRefId = string.Empty;

            foreach (Zalvitec.Vmware.Vim20.DynamicProperty prop in content.propSet)
            {
                switch (prop.name)
                {
                    case "name":
                        name = prop.val.ToString();
                        break;
                    case "parent":
                        // As with compute resources, an empty parent value becomes null, while a
                        // missing parent property leaves string.Empty.
                        parentRefId = prop.val == null ? null : (prop.val as Zalvitec.Vmware.Vim20.ManagedObjectReference).Value;
                        break;
                }
            }

            FolderNodeDTO returnVal = new FolderNodeDTO();
            returnVal.VirtualizationObjectRefID = refID;
            returnVal.ParentVirtualizationObjectRefID = parentRefId;
            returnVal.Name = VMManipulator.UnescapeString(name);
            
            return returnVal;
        }

        /// <summary>
        /// Vim25 folder translation, identical to the Vim20 one apart from the binding types.
        /// </summary>
        private static Facade.DTO.FolderNodeDTO TranslateFolder(Zalvitec.Vmware.Vim25.ObjectContent content)
        {
            string refID = content.obj.Value;
            string name = string.Empty;
            string parentRefId = string.Empty;

            foreach (Zalvitec.Vmware.Vim25.DynamicProperty prop in content.propSet)
            {
                switch (prop.name)
                {
                    case "name":
                        name = prop.val.ToString();
                        break;
                    case "parent":
                        parentRefId = prop.val == null ? null : (prop.val as Zalvitec.Vmware.Vim25.ManagedObjectReference).Value;
                        break;
                }
            }

            FolderNodeDTO returnVal = new FolderNodeDTO();
            returnVal.VirtualizationObjectRefID = refID;
            returnVal.ParentVirtualizationObjectRefID = parentRefId;
            // The name is unescaped the same way as in the compute-resource and datastore
            // translations.
            returnVal.Name = VMManipulator.UnescapeString(name);

            return returnVal;
        }

        #endregion Private Members
    }
}
