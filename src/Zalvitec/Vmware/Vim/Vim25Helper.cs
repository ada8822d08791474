/*
 * Converts VMware VIM data objects between the generated Vim20 and Vim25 type sets by copying
 * fields one by one into newly built objects. The Get methods and one ToObjectRef overload map
 * Vim25 to Vim20; the other To methods map Vim20 to Vim25. Composite converters build arrays and
 * nested specs by calling the single-item converters: ToPropertyFilterSpecs goes through
 * ToPropertyFilterSpec, which calls ToObjectSpec (and from it ToSelectionSpec and ToObjectRef) and
 * ToPropertySpec. The class is static and keeps no state, so the methods can be called in any
 * order, and several converters turn an empty nested array into null rather than an empty one.
 */
using System.Collections.Generic;
using Zalvitec.Vmware.Vim25;

namespace Zalvitec.Vmware.Vim
{
    public static class Vim25Helper
    {

        /// <summary>
        /// Builds a Vim20 reference with the same type and Value as the Vim25 one; GetObjectContent
        /// uses it for each content's obj. A null argument throws when its fields are read.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.ManagedObjectReference GetObjectRef(Zalvitec.Vmware.Vim25.ManagedObjectReference objRefIn)
        {
            Zalvitec.Vmware.Vim20.ManagedObjectReference objRef = new Vim20.ManagedObjectReference();
            objRef.type = objRefIn.type;
            objRef.Value = objRefIn.Value;
            return objRef;
        }

        /// <summary>
        /// Builds a Vim20 reference straight from its two parts, with no check on either string.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.ManagedObjectReference GetObjectRef(string type, string value)
        {
            Zalvitec.Vmware.Vim20.ManagedObjectReference objRef = new Vim20.ManagedObjectReference();
            objRef.type = type;
            objRef.Value = value;
            return objRef;
        }

        /// <summary>
        /// Vim25 counterpart of the string overload above; ToObjectRef(string, string) gives the
        /// same result.
        /// </summary>
        public static Vim25.ManagedObjectReference GetObjectRef25(string type, string value)
        {
            Vim25.ManagedObjectReference mor = new Vim25.ManagedObjectReference();
            mor.type = type;
            mor.Value = value;
            return mor;

        }
        

        /// <summary>
        /// Same mapping as GetObjectRef(Vim25 reference); both exist under different names, and
        /// overload resolution picks this one for a Vim25 argument.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.ManagedObjectReference ToObjectRef( Zalvitec.Vmware.Vim25.ManagedObjectReference objRefIn)
        {
            Zalvitec.Vmware.Vim20.ManagedObjectReference objRef = new Vim20.ManagedObjectReference();
            objRef.type = objRefIn.type;
            objRef.Value = objRefIn.Value;
            return objRef;
        }

        /// <summary>
        /// Reverse direction of the overload above: copies type and Value into a new Vim25
        /// reference. ToObjectSpec calls it for each object spec's obj.
        /// </summary>
        public static Zalvitec.Vmware.Vim25.ManagedObjectReference ToObjectRef( Zalvitec.Vmware.Vim20.ManagedObjectReference objRefIn)
        {
            Zalvitec.Vmware.Vim25.ManagedObjectReference objRef = new Vim25.ManagedObjectReference();
            objRef.type = objRefIn.type;
            objRef.Value = objRefIn.Value;
            return objRef;
        }

        public static Zalvitec.Vmware.Vim25.ManagedObjectReference ToObjectRef(string type, string value)
        {
            Zalvitec.Vmware.Vim25.ManagedObjectReference objRef = new Vim25.ManagedObjectReference();
            objRef.type = type;
            objRef.Value = value;
            return objRef;
        }

        /// <summary>
        /// Copies each user search field, including shellAccessSpecified, so a serializer that
        /// writes shellAccess only when its Specified flag is true keeps the same meaning after
        /// conversion.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.PosixUserSearchResult GetPosixUserSearchResult(Vim25.PosixUserSearchResult resultIn)
        {
            Zalvitec.Vmware.Vim20.PosixUserSearchResult psur = new Vim20.PosixUserSearchResult();
            psur.fullName = resultIn.fullName;
            psur.group = resultIn.group;
            psur.id = resultIn.id;
            psur.principal = resultIn.principal;
            psur.shellAccess = resultIn.shellAccess;
            psur.shellAccessSpecified = resultIn.shellAccessSpecified;
            return psur;
        }

        /// <summary>
        /// Maps task states by name. queued, running and success map directly; any other value,
        /// error included, falls to the default and becomes error, so a running Vim25 task reads as
        /// running and an unlisted state reads as error.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.TaskInfoState GetTaskInfoState(Zalvitec.Vmware.Vim25.TaskInfoState taskInfoStateIn)
        {
            switch (taskInfoStateIn)
            {
                case Zalvitec.Vmware.Vim25.TaskInfoState.queued:
                    return Zalvitec.Vmware.Vim20.TaskInfoState.queued;
                case Zalvitec.Vmware.Vim25.TaskInfoState.running:
                    return Zalvitec.Vmware.Vim20.TaskInfoState.running;
                case Zalvitec.Vmware.Vim25.TaskInfoState.success:
                    return Zalvitec.Vmware.Vim20.TaskInfoState.success;
                default:
                    return Zalvitec.Vmware.Vim20.TaskInfoState.error;
            }

        }

        /// <summary>
        /// Copies the four path and directory strings into a new Vim25 file info. Callers must not
        /// pass null; ToVirtualMachineConfigSpec checks for null before calling it.
        /// </summary>
        public static Vim25.VirtualMachineFileInfo ToVirtualMachineFileInfo(Vim20.VirtualMachineFileInfo fileInfoIn)
        {
            Vim25.VirtualMachineFileInfo fi = new Vim25.VirtualMachineFileInfo();
            fi.vmPathName = fileInfoIn.vmPathName;
            fi.snapshotDirectory = fileInfoIn.snapshotDirectory;
            fi.suspendDirectory = fileInfoIn.suspendDirectory;
            fi.logDirectory = fileInfoIn.logDirectory;
            return fi;
        }

        /// <summary>
        /// Copies the scalar config fields and converts the nested file info. numCPUs and memoryMB
        /// travel with their Specified flags, so a spec that leaves memory unset (memoryMBSpecified
        /// false) still leaves it unset after conversion.
        /// </summary>
        public static Vim25.VirtualMachineConfigSpec ToVirtualMachineConfigSpec(Vim20.VirtualMachineConfigSpec configSpecIn)
        {
            Vim25.VirtualMachineConfigSpec spec = new Vim25.VirtualMachineConfigSpec();
            spec.changeVersion = configSpecIn.changeVersion;
            spec.name = configSpecIn.name;
            spec.version = configSpecIn.version;
            spec.uuid = configSpecIn.uuid;
            spec.locationId = configSpecIn.locationId;
            spec.guestId = configSpecIn.guestId;
            spec.annotation = configSpecIn.annotation;
            // A null files block stays null instead of being passed to ToVirtualMachineFileInfo,
            // which would throw on it.
            spec.files = configSpecIn.files == null ? null : ToVirtualMachineFileInfo(configSpecIn.files);
            spec.numCPUs = configSpecIn.numCPUs;
            spec.numCPUsSpecified = configSpecIn.numCPUsSpecified;
            spec.memoryMB = configSpecIn.memoryMB;
            spec.memoryMBSpecified = configSpecIn.memoryMBSpecified;
            return spec;
        }

        /// <summary>
        /// Copies name and val into a new Vim20 property; val is assigned directly, with no
        /// conversion of its contents.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.DynamicProperty GetDynamicProperty(Zalvitec.Vmware.Vim25.DynamicProperty dynPropIn)
        {
            Zalvitec.Vmware.Vim20.DynamicProperty dynProp = new Zalvitec.Vmware.Vim20.DynamicProperty();
            dynProp.name = dynPropIn.name;
            dynProp.val = dynPropIn.val;
            return dynProp;
        }

        public static Zalvitec.Vmware.Vim20.MissingProperty GetMissingProperty(Zalvitec.Vmware.Vim25.MissingProperty missingPropIn)
        {
            Zalvitec.Vmware.Vim20.MissingProperty missingProp = new Zalvitec.Vmware.Vim20.MissingProperty();
            missingProp.path = missingPropIn.path;
            return missingProp;
        }

        /// <summary>
        /// Converts one retrieved object: the reference through GetObjectRef, then each property
        /// and each missing-property entry through its single-item converter.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.ObjectContent GetObjectContent(Zalvitec.Vmware.Vim25.ObjectContent objContentIn)
        {
            Zalvitec.Vmware.Vim20.ObjectContent objContent = new Vim20.ObjectContent();
            objContent.obj = GetObjectRef(objContentIn.obj);

            // Null and empty property arrays both become null; for example a propSet of length 0
            // gives null, and one of length 3 gives a new array of 3 converted properties in the
            // same order.
            if (objContentIn.propSet != null && objContentIn.propSet.Length > 0)
            {
                List<Zalvitec.Vmware.Vim20.DynamicProperty> dynProps = new List<Vim20.DynamicProperty>();

                foreach (Vim25.DynamicProperty dynPropIn in objContentIn.propSet)
                {
                    Vim20.DynamicProperty dynProp = GetDynamicProperty(dynPropIn);
                    dynProps.Add(dynProp);
                }
                objContent.propSet = dynProps.ToArray();
            }
            else
            {
                objContent.propSet = null;
            }

            // Same rule as propSet: null or empty missingSet becomes null, otherwise each entry is
            // converted in order.
            if (objContentIn.missingSet != null && objContentIn.missingSet.Length > 0)
            {
                List<Zalvitec.Vmware.Vim20.MissingProperty> missingProps = new List<Vim20.MissingProperty>();
                foreach (Vim25.MissingProperty missingPropIn in objContentIn.missingSet)
                {
                    Vim20.MissingProperty missingProp = GetMissingProperty(missingPropIn);
                    missingProps.Add(missingProp);
                }
                objContent.missingSet = missingProps.ToArray();
            }
            else
            {
                objContent.missingSet = null;
            }
            return objContent;
        }

        /// <summary>
        /// Converts each item in order. The outer array must not be null, since foreach over a null
        /// array throws; an empty array gives an empty array, not null.
        /// </summary>
        public static Zalvitec.Vmware.Vim20.ObjectContent[] GetObjectContents(Zalvitec.Vmware.Vim25.ObjectContent[] objContentsIn)
        {
            List<Vim20.ObjectContent> objContents = new List<Vim20.ObjectContent>();
            foreach (Vim25.ObjectContent objContentIn in objContentsIn)
            {
                Vim20.ObjectContent objContent = GetObjectContent(objContentIn);
                objContents.Add(objContent);
            }
            return objContents.ToArray();
        }

        /// <summary>
        /// Recurses through the selection tree. The TraversalSpec test comes first because a
        /// traversal spec carries type, path, skip and nested specs that a plain SelectionSpec copy
        /// would drop.
        /// </summary>
        public static Vim25.SelectionSpec ToSelectionSpec(Vim20.SelectionSpec selSpecIn)
        {
            if (selSpecIn is Vim20.TraversalSpec)
            {
                Vim20.TraversalSpec travSpecIn = (Vim20.TraversalSpec)selSpecIn;
                Vim25.TraversalSpec travSpec = new Vim25.TraversalSpec();
                travSpec.name = travSpecIn.name;
                travSpec.type = travSpecIn.type;
                travSpec.path = travSpecIn.path;
                travSpec.skip = travSpecIn.skip;
                travSpec.skipSpecified = travSpecIn.skipSpecified;
                // Each nested spec is converted by calling this method again, so a traversal
                // inside a traversal keeps its own fields; a null or empty selectSet leaves the
                // new spec's selectSet unassigned.
                if (travSpecIn.selectSet != null && travSpecIn.selectSet.Length > 0)
                {
                    List<Vim25.SelectionSpec> nestedSpecs = new List<Vim25.SelectionSpec>();
                    foreach (Vim20.SelectionSpec nestedIn in travSpecIn.selectSet)
                    {
                        nestedSpecs.Add(ToSelectionSpec(nestedIn));
                    }
                    travSpec.selectSet = nestedSpecs.ToArray();
                }
                return travSpec;
            }
            // Any spec that is not a traversal spec keeps only its name.
            Vim25.SelectionSpec selSpec = new Vim25.SelectionSpec();
            selSpec.name = selSpecIn.name;
            return selSpec;

        }

        /// <summary>
        /// Converts the starting object and its selection specs; skip is copied as is.
        /// </summary>
        public static Vim25.ObjectSpec ToObjectSpec(Vim20.ObjectSpec objSpecIn)
        {
            Vim25.ObjectSpec objSpec = new Vim25.ObjectSpec();
            objSpec.obj = ToObjectRef(objSpecIn.obj);
            objSpec.skip = objSpecIn.skip;

            // Null or empty selectSet becomes null; otherwise each spec goes through
            // ToSelectionSpec, which handles nested traversal specs.
            if (objSpecIn.selectSet == null || objSpecIn.selectSet.Length == 0)
            {
                objSpec.selectSet = null;
            }
            else
            {
                List<Vim25.SelectionSpec> selSpecs = new List<Vim25.SelectionSpec>();
                foreach (Vim20.SelectionSpec selSpecIn in objSpecIn.selectSet)
                {
                    selSpecs.Add(ToSelectionSpec(selSpecIn));
                }
                objSpec.selectSet = selSpecs.ToArray();
            }
            return objSpec;
        }

        /// <summary>
        /// Copies all and type, then the requested property paths.
        /// </summary>
        public static Vim25.PropertySpec ToPropertySpec(Vim20.PropertySpec propSpecIn)
        {
            Vim25.PropertySpec propSpec = new Vim25.PropertySpec();
            propSpec.all = propSpecIn.all;
            propSpec.type = propSpecIn.type;

            // Null or empty pathSet becomes null; otherwise the strings are copied into a new
            // array, so the result does not share the caller's array.
            if(propSpecIn.pathSet == null || propSpecIn.pathSet.Length == 0)
            {
                propSpec.pathSet = null;
            }
            else
            {
                List<string> pathSet = new List<string>();

                foreach (string pathIn in propSpecIn.pathSet)
                {
                    pathSet.Add(pathIn);
                }
                propSpec.pathSet = pathSet.ToArray();
            }
            return propSpec;
        }

        /// <summary>
        /// Converts a whole filter: each object spec through ToObjectSpec and each property spec
        /// through ToPropertySpec.
        /// </summary>
        public static Vim25.PropertyFilterSpec ToPropertyFilterSpec(Vim20.PropertyFilterSpec filterSpecIn)
        {
            Vim25.PropertyFilterSpec filterSpec = new Vim25.PropertyFilterSpec();
            
            // Null and empty objectSet both become null, as with propSet below; non-empty arrays
            // keep their order.
            if (filterSpecIn.objectSet != null && filterSpecIn.objectSet.Length > 0)
            {
                List<Vim25.ObjectSpec> objSpecs = new List<Vim25.ObjectSpec>();
                foreach (Vim20.ObjectSpec objSpecIn in filterSpecIn.objectSet)
                {
                    Vim25.ObjectSpec objSpec = ToObjectSpec(objSpecIn);
                    objSpecs.Add(objSpec);
                }
                filterSpec.objectSet = objSpecs.ToArray();
            }
            else
            {
                filterSpec.objectSet = null;
            }

            if (filterSpecIn.propSet != null && filterSpecIn.propSet.Length > 0)
            {
                List<Vim25.PropertySpec> propSpecs = new List<Vim25.PropertySpec>();

                foreach (Vim20.PropertySpec propSpecIn in filterSpecIn.propSet)
                {
                    Vim25.PropertySpec propSpec = ToPropertySpec(propSpecIn);
                    propSpecs.Add(propSpec);
                }
                filterSpec.propSet = propSpecs.ToArray();
            }
            else
            {
                filterSpec.propSet = null;
            }
            return filterSpec;
        }

        /// <summary>
        /// Converts each filter spec in order. The input array must not be null, because foreach
        /// over null throws; an empty input gives an empty array.
        /// </summary>
        public static Vim25.PropertyFilterSpec[] ToPropertyFilterSpecs(Vim20.PropertyFilterSpec[] filterSpecsIn)
        {
            List<Vim25.PropertyFilterSpec> filterSpecs = new List<Vim25.PropertyFilterSpec>();

            foreach (Vim20.PropertyFilterSpec filterSpecIn in filterSpecsIn)
            {
                Vim25.PropertyFilterSpec filterSpec = ToPropertyFilterSpec(filterSpecIn);
                filterSpecs.Add(filterSpec);
            }
            return filterSpecs.ToArray();
        }

        /// <summary>
        /// Returns a newly built Vim25 relocate spec with no fields set from the argument.
        /// </summary>
        public static Vim25.VirtualMachineRelocateSpec ToVirtualMachineRelocateSpec(Vim20.VirtualMachineRelocateSpec relocateSpecIn)
        {
            Vim25.VirtualMachineRelocateSpec relocateSpec = new Vim25.VirtualMachineRelocateSpec();

            return relocateSpec;
        }

        /// <summary>
        /// Returns null whatever the argument.
        /// </summary>
        public static Vim25.VirtualDeviceBackingInfo ToVirtualDeviceBackingInfo(Vim20.VirtualDeviceBackingInfo deviceBackingInfoIn)
        {
            Vim25.VirtualDeviceBackingInfo deviceBackingInfo = null;
            return deviceBackingInfo;
        }

    }
}
