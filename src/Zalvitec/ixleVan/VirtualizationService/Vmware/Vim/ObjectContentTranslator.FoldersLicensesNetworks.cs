/*
 * Turns the property sets that vSphere returns as ObjectContent into the ixleVan facade DTOs for
 * folders, license managers, standard networks, distributed virtual switches and distributed
 * portgroups. Each kind of object has one overload per SDK namespace it supports: Vim40 and Vim50
 * for folders and licenses, and Vim20, Vim25, Vim40 and Vim50 for the network kinds. The overloads
 * share one pattern. The managed object reference is read from content.obj, propSet is scanned
 * with a switch on the property name, matches are copied into locals that start with defaults, and
 * a new DTO is filled from those locals. Nothing is cached between calls.
 */
using System;
using System.Collections.Generic;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim
{
    public partial class ObjectContentTranslator
    {
        /// <summary>
        /// Builds a folder DTO from Vim40 content. The name and the parent reference are read from
        /// propSet, and any other property name falls through the switch and is ignored. For
        /// example, a propSet holding name "Prod" and a parent whose ManagedObjectReference.Value
        /// is "group-v1" gives a DTO with that Value as ParentVirtualizationObjectRefID and the
        /// unescaped "Prod" as Name.
        /// </summary>
        private static Zalvitec.ixleVan.Facade.DTO.FolderNodeDTO TranslateFolder(Zalvitec.Vmware.Vim40.ObjectContent content)
        {
            // The object's own reference string, which becomes the DTO's
            // VirtualizationObjectRefID. content.obj must be non-null.
            var moRef = content.obj.Value;
            var name = string.Empty;
            // The parent defaults to an empty string when propSet has no "parent" entry. It
            // becomes null when the entry is present with a null value, so callers can see two
            // different "no parent" values.
            var parent = string.Empty;


            // Each case writes its own local, so the order of propSet entries does not matter. If
            // a name appears twice, the later entry wins.
            foreach (var dynamicProperty in content.propSet)
            {
                switch (dynamicProperty.name)
                {
                    case "name":
                        name = dynamicProperty.val.ToString();
                        break;

                    case "parent":
                        // The value arrives boxed as object and must be the Vim40
                        // ManagedObjectReference type for the cast to succeed. Only its Value
                        // string is kept.
                        parent = dynamicProperty.val == null ? null : ((Zalvitec.Vmware.Vim40.ManagedObjectReference)dynamicProperty.val).Value;
                        break;
                }
            }

            var folderNodeDTO = new Zalvitec.ixleVan.Facade.DTO.FolderNodeDTO();
            folderNodeDTO.VirtualizationObjectRefID = moRef;
            folderNodeDTO.ParentVirtualizationObjectRefID = parent;
            // The raw name is passed through VMManipulator.UnescapeString before it is stored. The
            // name is read with ToString, so a "name" entry needs a non-null val.
            folderNodeDTO.Name = Zalvitec.Common.Utilities.VMManipulator.UnescapeString(name);
            return folderNodeDTO;
        }

        /// <summary>
        /// Vim50 counterpart of the folder translator above. It has the same property names, the
        /// same empty-string and null parent defaults, and the same unescaping of the name. Only
        /// the ManagedObjectReference cast targets the Vim50 namespace.
        /// </summary>
        private static Zalvitec.ixleVan.Facade.DTO.FolderNodeDTO TranslateFolder(Zalvitec.Vmware.Vim50.ObjectContent content)
        {
            var moRef = content.obj.Value;
            var name = string.Empty;
            var parent = string.Empty;


            foreach (var dynamicProperty in content.propSet)
            {
                switch (dynamicProperty.name)
                {
                    case "name":
                        name = dynamicProperty.val.ToString();
                        break;

                    case "parent":
                        // A null parent value gives a null ParentVirtualizationObjectRefID. A
                        // missing "parent" entry leaves the empty string set above.
                        parent = dynamicProperty.val == null ? null: ((Zalvitec.Vmware.Vim50.ManagedObjectReference)dynamicProperty.val).Value;
                        break;
                }
            }

            var folderNodeDTO = new Zalvitec.ixleVan.Facade.DTO.FolderNodeDTO();
            folderNodeDTO.VirtualizationObjectRefID = moRef;
            folderNodeDTO.ParentVirtualizationObjectRefID = parent;
            folderNodeDTO.Name = Zalvitec.Common.Utilities.VMManipulator.UnescapeString(name);
            return folderNodeDTO;
        }

        /// <summary>
        /// Returns a LicenseManagerDTO built from the first entry of the "licenses" array in Vim40
        /// content. It returns as soon as that array is found and non-empty, so any propSet entries
        /// after it are never examined.
        /// </summary>
        private static Zalvitec.ixleVan.Facade.DTO.LicenseManagerDTO TranslateLicenseManager(Zalvitec.Vmware.Vim40.ObjectContent content)
        {
            var moRef = content.obj.Value;

            foreach (var dynamicProperty in content.propSet)
            {
                switch (dynamicProperty.name)
                {
                    case "licenses":
                        // The "licenses" value is expected to be a LicenseManagerLicenseInfo
                        // array. Its Length is read next, so the value must be non-null.
                        Zalvitec.Vmware.Vim40.LicenseManagerLicenseInfo[] lmlis = (Zalvitec.Vmware.Vim40.LicenseManagerLicenseInfo[])dynamicProperty.val;
                        // Only index 0 is translated. For example, with three licenses in the
                        // array, the second and third are dropped. An empty array breaks out of
                        // the switch and the scan continues.
                        if (lmlis.Length >= 1)
                        {
                            Zalvitec.Vmware.Vim40.LicenseManagerLicenseInfo lmli = lmlis[0];
                            var returnValue = ConvertLicenseManagerLicenseInfoToLicenseManagerDTO(lmli);
                            // The converter only fills the license fields, so the owning object's
                            // reference is stamped on afterwards.
                            returnValue.VirtualizationObjectRefID = moRef;
                            return returnValue;
                        }
                        break;
                }
            }

            // Reached when propSet has no "licenses" entry or only empty arrays. This default DTO
            // has no VirtualizationObjectRefID set, unlike the DTO returned on success.
            return new Facade.DTO.LicenseManagerDTO();
        }

        /// <summary>
        /// Vim50 version of the license manager translator, with the same first-license-only rule
        /// and the same early return.
        /// </summary>
        private static Zalvitec.ixleVan.Facade.DTO.LicenseManagerDTO TranslateLicenseManager(Zalvitec.Vmware.Vim50.ObjectContent content)
        {
            var moRef = content.obj.Value;

            foreach (var dynamicProperty in content.propSet)
            {
                switch (dynamicProperty.name)
                {
                    case "licenses":
                        Zalvitec.Vmware.Vim50.LicenseManagerLicenseInfo[] lmlis = (Zalvitec.Vmware.Vim50.LicenseManagerLicenseInfo[])dynamicProperty.val;
                        if (lmlis.Length >= 1)
                        {
                            Zalvitec.Vmware.Vim50.LicenseManagerLicenseInfo lmli = lmlis[0];
                            var returnValue = ConvertLicenseManagerLicenseInfoToLicenseManagerDTO(lmli);
                            returnValue.VirtualizationObjectRefID = moRef;
                            return returnValue;
                        }
                        break;
                }
            }
            // The fallback is a fresh DTO with no reference set, the same as in the Vim40
            // overload.
            return new Facade.DTO.LicenseManagerDTO();
        }

        /// <summary>
        /// Maps one Vim40 license record into a LicenseManagerDTO. The scalar fields are copied
        /// directly and the properties array is scanned for product name, version and features. It
        /// is internal, so other code in the assembly can call it besides the translator above. It
        /// does not set VirtualizationObjectRefID, which is left to the caller.
        /// </summary>
        internal static Zalvitec.ixleVan.Facade.DTO.LicenseManagerDTO ConvertLicenseManagerLicenseInfoToLicenseManagerDTO(Zalvitec.Vmware.Vim40.LicenseManagerLicenseInfo lmli)
        {
            // Collects "feature" entries keyed by the feature key. A new dictionary is created for
            // each call and handed to the DTO.
            var features = new Dictionary<string, string>();
            var productName = string.Empty;
            var productVersion = string.Empty;
            // name, costUnit, editionKey, licenseKey, total and used are copied unchanged from the
            // record. Of all the fields, only ProductName, ProductVersion and Features come from
            // the properties array.
            var name = lmli.name;
            var costUnit = lmli.costUnit;
            var editionKey = lmli.editionKey;
            var licenseKey = lmli.licenseKey;
            var total = lmli.total;
            var used = lmli.used;
            // Property keys other than the three handled below are skipped. If ProductName or
            // ProductVersion appears more than once, the last value wins. A missing key leaves the
            // empty-string default.
            foreach (var property in lmli.properties)
            {
                switch (property.key)
                {
                    case "ProductName":
                        // The property value is stored as object, so ToString gives its text form.
                        // It must be non-null.
                        productName = property.value.ToString();
                        break;
                    case "ProductVersion":
                        productVersion = property.value.ToString();
                        break;
                    case "feature":
                        // Each "feature" property carries a nested KeyValue pair as its value, and
                        // that pair is unpacked into the dictionary.
                        Zalvitec.Vmware.Vim40.KeyValue keyValue = (Zalvitec.Vmware.Vim40.KeyValue)property.value;
                        // Dictionary.Add throws ArgumentException when the same feature key
                        // arrives twice in one record, so feature keys must be unique per license.
                        features.Add(keyValue.key, keyValue.value);
                        break;
                }
            }

            // All values are gathered first and the DTO is built in one step. The Features
            // dictionary is assigned by reference, not copied.
            var licenseManagerDTO = new Zalvitec.ixleVan.Facade.DTO.LicenseManagerDTO();
            licenseManagerDTO.Name = name;
            licenseManagerDTO.CostUnit = costUnit;
            licenseManagerDTO.EditionKey = editionKey;
            licenseManagerDTO.LicenseKey = licenseKey;
            licenseManagerDTO.Total = total;
            licenseManagerDTO.Used = used;
            licenseManagerDTO.ProductName = productName;
            licenseManagerDTO.ProductVersion = productVersion;
            licenseManagerDTO.Features = features;
            return licenseManagerDTO;
        }

        /// <summary>
        /// Vim50 twin of the converter above, with the same key handling and the same uniqueness
        /// requirement on feature keys. Only the record and KeyValue types come from the Vim50
        /// namespace.
        /// </summary>
        internal static Zalvitec.ixleVan.Facade.DTO.LicenseManagerDTO ConvertLicenseManagerLicenseInfoToLicenseManagerDTO(Zalvitec.Vmware.Vim50.LicenseManagerLicenseInfo lmli)
        {
            var features = new Dictionary<string,string>();
            var productName = string.Empty;
            var productVersion = string.Empty;
            var name = lmli.name;
            var costUnit = lmli.costUnit;
            var editionKey = lmli.editionKey;
            var licenseKey = lmli.licenseKey;
            var total = lmli.total;
            var used = lmli.used;
            foreach (var property in lmli.properties)
            {
                switch (property.key)
                {
                    case "ProductName":
                        productName = property.value.ToString();
                        break;
                    case "ProductVersion":
                        productVersion = property.value.ToString();
                        break;
                    case "feature":
                        Zalvitec.Vmware.Vim50.KeyValue keyValue = (Zalvitec.Vmware.Vim50.KeyValue)property.value;
                        // Here too, Add throws if one license lists the same feature key twice.
                        features.Add(keyValue.key, keyValue.value);
                        break;
                }
            }

            var licenseManagerDTO = new Zalvitec.ixleVan.Facade.DTO.LicenseManagerDTO();
            licenseManagerDTO.Name = name;
            licenseManagerDTO.CostUnit = costUnit;
            licenseManagerDTO.EditionKey = editionKey;
            licenseManagerDTO.LicenseKey = licenseKey;
            licenseManagerDTO.Total = total;
            licenseManagerDTO.Used = used;
            licenseManagerDTO.ProductName = productName;
            licenseManagerDTO.ProductVersion = productVersion;
            licenseManagerDTO.Features = features;
            return licenseManagerDTO;
        }

        /// <summary>
        /// Builds a NetworkDTO from Vim20 content using the summary name, the summary accessible
        /// flag and the list of attached host references. Properties that are absent leave an empty
        /// name, false and an empty host list.
        /// </summary>
        private static Zalvitec.ixleVan.Facade.DTO.NetworkDTO TranslateNetwork(Zalvitec.Vmware.Vim20.ObjectContent content)
        {
            var moRef = content.obj.Value;
            var name = string.Empty;
            // Defaults to false when propSet has no "summary.accessible" entry.
            var accessible = false;
            var hostList = new List<string>();

            foreach (var dynamicProperty in content.propSet)
            {
                switch (dynamicProperty.name)
                {
                    case "summary.name":
                        // The name comes from the dotted summary path, not from a top-level "name"
                        // property. Unlike the folder translator, no unescaping is applied.
                        name = dynamicProperty.val.ToString();
                        break;

                    case "summary.accessible":
                        // Convert.ToBoolean accepts a boxed bool. It also turns a null value into
                        // false instead of throwing.
                        accessible = Convert.ToBoolean(dynamicProperty.val);
                        break;

                    case "host":
                        // The value must be a Vim20 ManagedObjectReference array. Each element
                        // adds its Value in array order, so two hosts give a two-item list in the
                        // same order.
                        Zalvitec.Vmware.Vim20.ManagedObjectReference[] hosts = (Zalvitec.Vmware.Vim20.ManagedObjectReference[])dynamicProperty.val;
                        foreach (var host in hosts)
                        {
                            hostList.Add(host.Value);
                        }
                        break;
                }
            }

            var networkDTO = new Zalvitec.ixleVan.Facade.DTO.NetworkDTO();
            networkDTO.VirtualizationObjectRefID = moRef;
            networkDTO.Name = name;
            networkDTO.Accessible = accessible;
            // The DTO receives the list built here, so its length equals the number of host
            // references read, or zero when the "host" entry is absent.
            networkDTO.HostSystemVirtualizationObjectRefIDs = hostList;
            return networkDTO;
        }

        /// <summary>
        /// Vim25 overload of the network translator. It reads the same property names and uses the
        /// same defaults, casting host references to the Vim25 ManagedObjectReference type.
        /// </summary>
        private static Zalvitec.ixleVan.Facade.DTO.NetworkDTO TranslateNetwork(Zalvitec.Vmware.Vim25.ObjectContent content)
        {
            var moRef = content.obj.Value;
            var name = string.Empty;
            var accessible = false;
            var hostList = new List<string>();

            foreach (var dynamicProperty in content.propSet)
            {
                switch (dynamicProperty.name)
                {
                    case "summary.name":
                        name = dynamicProperty.val.ToString();
                        break;

                    case "summary.accessible":
                        accessible = Convert.ToBoolean(dynamicProperty.val);
                        break;

                    case "host":
                        // An empty host array leaves hostList empty, which is the same as a
                        // missing "host" entry.
                        Zalvitec.Vmware.Vim25.ManagedObjectReference[] hosts = (Zalvitec.Vmware.Vim25.ManagedObjectReference[])dynamicProperty.val;
                        foreach (var host in hosts)
                        {
                            hostList.Add(host.Value);
                        }
                        break;
                }
            }

            var networkDTO = new Zalvitec.ixleVan.Facade.DTO.NetworkDTO();
            networkDTO.VirtualizationObjectRefID = moRef;
            networkDTO.Name = name;
            networkDTO.Accessible = accessible;
            networkDTO.HostSystemVirtualizationObjectRefIDs = hostList;
            return networkDTO;
        }

        /// <summary>
        /// Vim40 overload of the network translator. Its logic matches the Vim20 and Vim25 versions
        /// exactly; only the reference type differs.
        /// </summary>
        private static Zalvitec.ixleVan.Facade.DTO.NetworkDTO TranslateNetwork(Zalvitec.Vmware.Vim40.ObjectContent content)
        {
            var moRef = content.obj.Value;
            var name = string.Empty;
            var accessible = false;
            var hostList = new List<string>();

            foreach (var dynamicProperty in content.propSet)
            {
                switch (dynamicProperty.name)
                {
                    case "summary.name":
                        name = dynamicProperty.val.ToString();
                        break;

                    case "summary.accessible":
                        accessible = Convert.ToBoolean(dynamicProperty.val);
                        break;

                    case "host":
                        // The host references must be Vim40 types for this cast to succeed.
                        Zalvitec.Vmware.Vim40.ManagedObjectReference[] hosts = (Zalvitec.Vmware.Vim40.ManagedObjectReference[])dynamicProperty.val;
                        foreach (var host in hosts)
                        {
                            hostList.Add(host.Value);
                        }
                        break;
                }
            }

            var networkDTO = new Zalvitec.ixleVan.Facade.DTO.NetworkDTO();
            networkDTO.VirtualizationObjectRefID = moRef;
            networkDTO.Name = name;
            networkDTO.Accessible = accessible;
            networkDTO.HostSystemVirtualizationObjectRefIDs = hostList;
            return networkDTO;
        }

        /// <summary>
        /// Vim50 overload of the network translator, with identical property handling and defaults.
        /// </summary>
        private static Zalvitec.ixleVan.Facade.DTO.NetworkDTO TranslateNetwork(Zalvitec.Vmware.Vim50.ObjectContent content)
        {
            var moRef = content.obj.Value;
            var name = string.Empty;
            var accessible = false;
            var hostList = new List<string>();

            foreach (var dynamicProperty in content.propSet)
            {
                switch (dynamicProperty.name)
                {
                    case "summary.name":
                        name = dynamicProperty.val.ToString();
                        break;

                    case "summary.accessible":
                        accessible = Convert.ToBoolean(dynamicProperty.val);
                        break;

                    case "host":
                        // The hosts are flattened to their Value strings, so the DTO carries plain
                        // reference IDs rather than SDK objects.
                        Zalvitec.Vmware.Vim50.ManagedObjectReference[] hosts = (Zalvitec.Vmware.Vim50.ManagedObjectReference[])dynamicProperty.val;
                        foreach (var host in hosts)
                        {
                            hostList.Add(host.Value);
                        }
                        break;
                }
            }

            var networkDTO = new Zalvitec.ixleVan.Facade.DTO.NetworkDTO();
            networkDTO.VirtualizationObjectRefID = moRef;
            networkDTO.Name = name;
            networkDTO.Accessible = accessible;
            networkDTO.HostSystemVirtualizationObjectRefIDs = hostList;
            return networkDTO;
        }

        /// <summary>
        /// Builds a distributed virtual switch DTO from Vim20 content. Only the reference, the
        /// top-level "name" and the "uuid" are taken. A missing property leaves an empty string.
        /// </summary>
        private static Zalvitec.ixleVan.Facade.DTO.VmwareDistributedVirtualSwitchDTO TranslateDistributedVirtualSwitch(Zalvitec.Vmware.Vim20.ObjectContent content)
        {
            var moRef = content.obj.Value;
            var name = string.Empty;
            // The uuid is kept exactly as the ToString form of the returned value, with no parsing
            // or format check.
            var uuid = string.Empty;

            foreach (var dynamicProperty in content.propSet)
            {
                switch (dynamicProperty.name)
                {
                    case "name":
                        name = dynamicProperty.val.ToString();
                        break;

                    case "uuid":
                        // Like the name, the uuid value is read with ToString and must be non-null
                        // when the entry is present.
                        uuid = dynamicProperty.val.ToString();
                        break;
                }
            }

            var vmwareDistributedVirtualSwitchDTO = new Zalvitec.ixleVan.Facade.DTO.VmwareDistributedVirtualSwitchDTO();
            vmwareDistributedVirtualSwitchDTO.VirtualizationObjectRefID = moRef;
            // The switch name is stored as returned, without the UnescapeString step used for
            // folders.
            vmwareDistributedVirtualSwitchDTO.Name = name;
            vmwareDistributedVirtualSwitchDTO.Uuid = uuid;
            return vmwareDistributedVirtualSwitchDTO;
        }

        /// <summary>
        /// Vim25 overload of the switch translator. Because no reference casts are involved, its
        /// body does not depend on the namespace beyond the parameter type.
        /// </summary>
        private static Zalvitec.ixleVan.Facade.DTO.VmwareDistributedVirtualSwitchDTO TranslateDistributedVirtualSwitch(Zalvitec.Vmware.Vim25.ObjectContent content)
        {
            var moRef = content.obj.Value;
            var name = string.Empty;
            var uuid = string.Empty;

            foreach (var dynamicProperty in content.propSet)
            {
                switch (dynamicProperty.name)
                {
                    case "name":
                        name = dynamicProperty.val.ToString();
                        break;

                    case "uuid":
                        uuid = dynamicProperty.val.ToString();
                        break;
                }
            }

            var vmwareDistributedVirtualSwitchDTO = new Zalvitec.ixleVan.Facade.DTO.VmwareDistributedVirtualSwitchDTO();
            vmwareDistributedVirtualSwitchDTO.VirtualizationObjectRefID = moRef;
            vmwareDistributedVirtualSwitchDTO.Name = name;
            vmwareDistributedVirtualSwitchDTO.Uuid = uuid;
            return vmwareDistributedVirtualSwitchDTO;
        }

        /// <summary>
        /// Vim40 overload of the switch translator, with the same two properties and the same
        /// empty-string defaults.
        /// </summary>
        private static Zalvitec.ixleVan.Facade.DTO.VmwareDistributedVirtualSwitchDTO TranslateDistributedVirtualSwitch(Zalvitec.Vmware.Vim40.ObjectContent content)
        {
            var moRef = content.obj.Value;
            var name = string.Empty;
            var uuid = string.Empty;

            foreach (var dynamicProperty in content.propSet)
            {
                switch (dynamicProperty.name)
                {
                    case "name":
                        name = dynamicProperty.val.ToString();
                        break;

                    case "uuid":
                        uuid = dynamicProperty.val.ToString();
                        break;
                }
            }

            var vmwareDistributedVirtualSwitchDTO = new Zalvitec.ixleVan.Facade.DTO.VmwareDistributedVirtualSwitchDTO();
            vmwareDistributedVirtualSwitchDTO.VirtualizationObjectRefID = moRef;
            vmwareDistributedVirtualSwitchDTO.Name = name;
            vmwareDistributedVirtualSwitchDTO.Uuid = uuid;
            return vmwareDistributedVirtualSwitchDTO;
        }

        /// <summary>
        /// Vim50 overload of the switch translator. Any extra properties in propSet are ignored, as
        /// in the other overloads.
        /// </summary>
        private static Zalvitec.ixleVan.Facade.DTO.VmwareDistributedVirtualSwitchDTO TranslateDistributedVirtualSwitch(Zalvitec.Vmware.Vim50.ObjectContent content)
        {
            var moRef = content.obj.Value;
            var name = string.Empty;
            var uuid = string.Empty;

            foreach (var dynamicProperty in content.propSet)
            {
                switch (dynamicProperty.name)
                {
                    case "name":
                        name = dynamicProperty.val.ToString();
                        break;

                    case "uuid":
                        uuid = dynamicProperty.val.ToString();
                        break;
                }
            }

            var vmwareDistributedVirtualSwitchDTO = new Zalvitec.ixleVan.Facade.DTO.VmwareDistributedVirtualSwitchDTO();
            vmwareDistributedVirtualSwitchDTO.VirtualizationObjectRefID = moRef;
            vmwareDistributedVirtualSwitchDTO.Name = name;
            vmwareDistributedVirtualSwitchDTO.Uuid = uuid;
            return vmwareDistributedVirtualSwitchDTO;
        }

        /// <summary>
        /// Builds a distributed portgroup DTO from Vim20 content. It combines the network fields
        /// (name, accessible, hosts) with the portgroup key, a flag and the owning switch
        /// reference. Absent properties keep the defaults declared below.
        /// </summary>
        private static Zalvitec.ixleVan.Facade.DTO.DistributedVirtualPortgroupNetworkDTO TranslateDistributedVirtualPortgroupNetwork(Zalvitec.Vmware.Vim20.ObjectContent content)
        {
            var moRef = content.obj.Value;
            var name = string.Empty;
            var accessible = false;
            var hostList = new List<string>();
            // The portgroup key defaults to an empty string when propSet lacks "key".
            var key = string.Empty;
            // Stays false unless the "config.defaultPortConfig.blocked.inherited" property is
            // present.
            bool isDvsPortGroup = false;
            // Stays an empty string unless "config.distributedVirtualSwitch" is present.
            string dvsObjectRefId = string.Empty;

            foreach (var dynamicProperty in content.propSet)
            {
                switch (dynamicProperty.name)
                {
                    case "name":
                        // Unlike the plain network translator, the portgroup name is read from the
                        // top-level "name" property, not "summary.name".
                        name = dynamicProperty.val.ToString();
                        break;

                    case "summary.accessible":
                        // Convert.ToBoolean gives false for a null value, the same as when the
                        // entry is missing.
                        accessible = Convert.ToBoolean(dynamicProperty.val);
                        break;

                    case "host":
                        // Each attached host reference adds its Value to hostList in array order.
                        Zalvitec.Vmware.Vim20.ManagedObjectReference[] hosts = (Zalvitec.Vmware.Vim20.ManagedObjectReference[])dynamicProperty.val;
                        foreach (var host in hosts)
                        {
                            hostList.Add(host.Value);
                        }
                        break;

                    case "key":
                        key = dynamicProperty.val.ToString();
                        break;

                    case "config.defaultPortConfig.blocked.inherited":
                        // IsDvsPortGroup takes the value of this inherited flag directly. The
                        // unboxing cast requires a boxed bool, whereas the accessible flag above
                        // goes through Convert.ToBoolean.
                        isDvsPortGroup = (bool)dynamicProperty.val;
                        break;

                    case "config.distributedVirtualSwitch":
                        // The owning switch reference must be a non-null Vim20
                        // ManagedObjectReference. Its Value links this portgroup to the DVS DTO
                        // whose VirtualizationObjectRefID has the same string.
                        dvsObjectRefId = ((Zalvitec.Vmware.Vim20.ManagedObjectReference)dynamicProperty.val).Value;
                        break;
                }
            }

            var distributedVirtualPortgroupNetworkDTO = new Zalvitec.ixleVan.Facade.DTO.DistributedVirtualPortgroupNetworkDTO();
            distributedVirtualPortgroupNetworkDTO.VirtualizationObjectRefID = moRef;
            distributedVirtualPortgroupNetworkDTO.Name = name;
            distributedVirtualPortgroupNetworkDTO.Accessible = accessible;
            distributedVirtualPortgroupNetworkDTO.HostSystemVirtualizationObjectRefIDs = hostList;
            distributedVirtualPortgroupNetworkDTO.Key = key;
            distributedVirtualPortgroupNetworkDTO.IsDvsPortGroup = isDvsPortGroup;
            // Matching this ID against VmwareDistributedVirtualSwitchDTO.VirtualizationObjectRefID
            // is how a portgroup can be tied to its switch.
            distributedVirtualPortgroupNetworkDTO.DvsVirtualizationObjectRefID = dvsObjectRefId;
            return distributedVirtualPortgroupNetworkDTO;
        }

        /// <summary>
        /// Vim25 overload of the portgroup translator. It uses the same six property names and
        /// defaults, and its reference casts target Vim25.
        /// </summary>
        private static Zalvitec.ixleVan.Facade.DTO.DistributedVirtualPortgroupNetworkDTO TranslateDistributedVirtualPortgroupNetwork(Zalvitec.Vmware.Vim25.ObjectContent content)
        {
            var moRef = content.obj.Value;
            var name = string.Empty;
            var accessible = false;
            var hostList = new List<string>();
            var key = string.Empty;
            bool isDvsPortGroup = false;
            string dvsObjectRefId = string.Empty;

            foreach (var dynamicProperty in content.propSet)
            {
                switch (dynamicProperty.name)
                {
                    case "name":
                        name = dynamicProperty.val.ToString();
                        break;

                    case "summary.accessible":
                        accessible = Convert.ToBoolean(dynamicProperty.val);
                        break;

                    case "host":
                        Zalvitec.Vmware.Vim25.ManagedObjectReference[] hosts = (Zalvitec.Vmware.Vim25.ManagedObjectReference[])dynamicProperty.val;
                        foreach (var host in hosts)
                        {
                            hostList.Add(host.Value);
                        }
                        break;

                    case "key":
                        key = dynamicProperty.val.ToString();
                        break;

                    case "config.defaultPortConfig.blocked.inherited":
                        isDvsPortGroup = (bool)dynamicProperty.val;
                        break;

                    case "config.distributedVirtualSwitch":
                        // The switch reference is unwrapped to its Value string here, as in the
                        // other portgroup overloads.
                        dvsObjectRefId = ((Zalvitec.Vmware.Vim25.ManagedObjectReference)dynamicProperty.val).Value;
                        break;
                }
            }

            var distributedVirtualPortgroupNetworkDTO = new Zalvitec.ixleVan.Facade.DTO.DistributedVirtualPortgroupNetworkDTO();
            distributedVirtualPortgroupNetworkDTO.VirtualizationObjectRefID = moRef;
            distributedVirtualPortgroupNetworkDTO.Name = name;
            distributedVirtualPortgroupNetworkDTO.Accessible = accessible;
            distributedVirtualPortgroupNetworkDTO.HostSystemVirtualizationObjectRefIDs = hostList;
            distributedVirtualPortgroupNetworkDTO.Key = key;
            distributedVirtualPortgroupNetworkDTO.IsDvsPortGroup = isDvsPortGroup;
            distributedVirtualPortgroupNetworkDTO.DvsVirtualizationObjectRefID = dvsObjectRefId;
            return distributedVirtualPortgroupNetworkDTO;
        }

        /// <summary>
        /// Vim40 overload of the portgroup translator, identical in flow to the Vim20 and Vim25
        /// versions.
        /// </summary>
        private static Zalvitec.ixleVan.Facade.DTO.DistributedVirtualPortgroupNetworkDTO TranslateDistributedVirtualPortgroupNetwork(Zalvitec.Vmware.Vim40.ObjectContent content)
        {
            var moRef = content.obj.Value;
            var name = string.Empty;
            var accessible = false;
            var hostList = new List<string>();
            var key = string.Empty;
            bool isDvsPortGroup = false;
            string dvsObjectRefId = string.Empty;

            foreach (var dynamicProperty in content.propSet)
            {
                switch (dynamicProperty.name)
                {
                    case "name":
                        name = dynamicProperty.val.ToString();
                        break;

                    case "summary.accessible":
                        accessible = Convert.ToBoolean(dynamicProperty.val);
                        break;

                    case "host":
                        Zalvitec.Vmware.Vim40.ManagedObjectReference[] hosts = (Zalvitec.Vmware.Vim40.ManagedObjectReference[])dynamicProperty.val;
                        foreach (var host in hosts)
                        {
                            hostList.Add(host.Value);
                        }
                        break;

                    case "key":
                        key = dynamicProperty.val.ToString();
                        break;

                    case "config.defaultPortConfig.blocked.inherited":
                        // The same unboxing cast is used here, so the flag must arrive as a boxed
                        // bool.
                        isDvsPortGroup = (bool)dynamicProperty.val;
                        break;

                    case "config.distributedVirtualSwitch":
                        dvsObjectRefId = ((Zalvitec.Vmware.Vim40.ManagedObjectReference)dynamicProperty.val).Value;
                        break;
                }
            }

            var distributedVirtualPortgroupNetworkDTO = new Zalvitec.ixleVan.Facade.DTO.DistributedVirtualPortgroupNetworkDTO();
            distributedVirtualPortgroupNetworkDTO.VirtualizationObjectRefID = moRef;
            distributedVirtualPortgroupNetworkDTO.Name = name;
            distributedVirtualPortgroupNetworkDTO.Accessible = accessible;
            distributedVirtualPortgroupNetworkDTO.HostSystemVirtualizationObjectRefIDs = hostList;
            distributedVirtualPortgroupNetworkDTO.Key = key;
            distributedVirtualPortgroupNetworkDTO.IsDvsPortGroup = isDvsPortGroup;
            distributedVirtualPortgroupNetworkDTO.DvsVirtualizationObjectRefID = dvsObjectRefId;
            return distributedVirtualPortgroupNetworkDTO;
        }

        /// <summary>
        /// Vim50 overload of the portgroup translator. It fills the same seven DTO fields from the
        /// same property paths.
        /// </summary>
        private static Zalvitec.ixleVan.Facade.DTO.DistributedVirtualPortgroupNetworkDTO TranslateDistributedVirtualPortgroupNetwork(Zalvitec.Vmware.Vim50.ObjectContent content)
        {
            var moRef = content.obj.Value;
            var name = string.Empty;
            var accessible = false;
            var hostList = new List<string>();
            var key = string.Empty;
            bool isDvsPortGroup = false;
            string dvsObjectRefId = string.Empty;

            foreach (var dynamicProperty in content.propSet)
            {
                switch (dynamicProperty.name)
                {
                    case "name":
                        name = dynamicProperty.val.ToString();
                        break;

                    case "summary.accessible":
                        accessible = Convert.ToBoolean(dynamicProperty.val);
                        break;

                    case "host":
                        Zalvitec.Vmware.Vim50.ManagedObjectReference[] hosts = (Zalvitec.Vmware.Vim50.ManagedObjectReference[])dynamicProperty.val;
                        foreach (var host in hosts)
                        {
                            hostList.Add(host.Value);
                        }
                        break;

                    case "key":
                        key = dynamicProperty.val.ToString();
                        break;

                    case "config.defaultPortConfig.blocked.inherited":
                        isDvsPortGroup = (bool)dynamicProperty.val;
                        break;

                    case "config.distributedVirtualSwitch":
                        // The switch reference must be the Vim50 ManagedObjectReference type for
                        // this cast.
                        dvsObjectRefId = ((Zalvitec.Vmware.Vim50.ManagedObjectReference)dynamicProperty.val).Value;
                        break;
                }
            }

            // The DTO is assembled only after the scan finishes, so the properties can arrive in
            // any order.
            var distributedVirtualPortgroupNetworkDTO = new Zalvitec.ixleVan.Facade.DTO.DistributedVirtualPortgroupNetworkDTO();
            distributedVirtualPortgroupNetworkDTO.VirtualizationObjectRefID = moRef;
            distributedVirtualPortgroupNetworkDTO.Name = name;
            distributedVirtualPortgroupNetworkDTO.Accessible = accessible;
            distributedVirtualPortgroupNetworkDTO.HostSystemVirtualizationObjectRefIDs = hostList;
            distributedVirtualPortgroupNetworkDTO.Key = key;
            distributedVirtualPortgroupNetworkDTO.IsDvsPortGroup = isDvsPortGroup;
            distributedVirtualPortgroupNetworkDTO.DvsVirtualizationObjectRefID = dvsObjectRefId;
            return distributedVirtualPortgroupNetworkDTO;
        }
    }
}
