/*
 * Converts property-collector results from four binding namespaces (the unqualified Vim20 types,
 * Vim25, Vim40 and Vim50) into host and cluster node DTOs. Each overload takes one ObjectContent,
 * walks its propSet once, and switches on the property path to fill local variables that start at
 * empty, zero or false defaults. The DTO is then built from those locals, with the name passed
 * through VMManipulator.UnescapeString. Host overloads also map the connection state through
 * VimHostManager.MapConnectionState. Only the unqualified-type host overload collects firewall
 * rulesets, through TranslateFirewallRules. Property paths that no case matches are ignored, so a
 * property that is absent simply leaves its default in the DTO.
 */
namespace Zalvitec.ixleVan.VirtualizationService.Vmware.Vim
{
    using System.Collections.Generic;
    using Zalvitec.Vmware.Vim20;
    using Zalvitec.ixleVan.Facade.DTO;
    using Zalvitec.Common.Utilities;
    using System;
    using System.Net;

    public partial class ObjectContentTranslator
    {
        #region VC1
        /// <summary>
        /// Builds a host node from the unqualified ObjectContent type. It reads the same host
        /// properties as the other host overloads and also gathers firewall rulesets. A property
        /// missing from propSet leaves its default: an empty string, 0, false or an empty list.
        /// </summary>
        private static HostSystemNodeDTO TranslateHostSystem(ObjectContent content)
        {
            // The host's own id is the Value of the managed object reference that the content
            // describes, not one of the properties.
            string vvID = content.obj.Value;
            string name = string.Empty;
            string parentID = string.Empty;
            string domainName = string.Empty;
            string connectionState = string.Empty;
            string productLineID = string.Empty;
            string version = string.Empty;
            bool inMaintenance = false;
            int numCPUPackages = 0;
            int numCPUCores = 0;
            string managementServerIp = string.Empty;
            List<IPAddress> serviceConsoleNicIPAddresses = new List<IPAddress>();
            List<string> virtualMachineVvIDs = new List<string>();
            string dnsConfigHostName = string.Empty;
            List<HostFirewallRulesetDTO> firewallRules = new List<HostFirewallRulesetDTO>();

            // Properties are handled in the order the server returned them. Each case ends with
            // continue, which moves on to the next property. The dnsConfig hostName fallback
            // depends on this order.
            foreach (DynamicProperty prop in content.propSet)
            {
                switch (prop.name)
                {
                    case "parent":
                        // A parent property with a null value gives a null parent id. If parent
                        // never appears, the id stays an empty string, so callers can see both
                        // cases.
                        parentID = null != prop.val ? ((ManagedObjectReference)prop.val).Value : null;
                        continue;
                    case "name":
                        // Only the first non-empty name is kept. A later name property is ignored
                        // once name holds text.
                        name = string.IsNullOrEmpty(name) ? prop.val.ToString() : name;
                        continue;
                    case "runtime.inMaintenanceMode":
                        // The value arrives boxed. Convert.ToBoolean unboxes it, and a null object
                        // yields false.
                        inMaintenance = Convert.ToBoolean(prop.val);
                        continue;
                    case "vm":
                        // Each referenced VM's Value is appended in array order. Duplicates are
                        // kept, and nothing is checked against the VMs actually returned
                        // elsewhere.
                        ManagedObjectReference[] vms = (ManagedObjectReference[])prop.val;
                        foreach (ManagedObjectReference vm in vms)
                        {
                            virtualMachineVvIDs.Add(vm.Value);
                        }
                        continue;
                    case "config.network.dnsConfig.hostName":
                        // An empty DNS host name falls back to the name read so far. If name
                        // appears later in propSet, the fallback is still the empty string. For
                        // example, hostName "" after name "esx01" gives "esx01".
                        dnsConfigHostName = string.IsNullOrEmpty(prop.val.ToString()) ? name : prop.val.ToString();
                        continue;
                    case "config.network.dnsConfig.domainName":
                        domainName = prop.val.ToString();
                        continue;
                    case "runtime.connectionState":
                        connectionState = prop.val.ToString();
                        continue;
                    case "config.product.productLineId":
                        productLineID = prop.val.ToString();
                        continue;
                    case "summary.config.product.version":
                        version = prop.val.ToString();
                        continue;
                    case "config.firewall.ruleset":
                        // Each non-null ruleset is converted by TranslateFirewallRules and kept in
                        // server order. Null slots in the array are skipped rather than producing
                        // empty DTOs.
                        foreach (HostFirewallRuleset ruleset in (HostFirewallRuleset[])prop.val)
                        {
                            if (null != ruleset)
                                firewallRules.Add(TranslateFirewallRules(ruleset));
                        }
                        continue;
                    case "config.network.consoleVnic":
                        foreach (HostVirtualNic vNic in (HostVirtualNic[])prop.val)
                        {
                            try
                            {
                                IPAddress ip = IPAddress.Parse(vNic.spec.ip.ipAddress);
                                serviceConsoleNicIPAddresses.Add(ip);
                            }
                            catch (Exception) { }
                        }
                        continue;
                    case "summary.managementServerIp":
                        managementServerIp = prop.val.ToString();
                        continue;
                    case "hardware.cpuInfo.numCpuPackages":
                        // The value is converted to text and parsed. A boxed 2 becomes "2" and
                        // then 2. Text that is not an integer throws out of the whole translation.
                        numCPUPackages = int.Parse(prop.val.ToString());
                        continue;
                    case "hardware.cpuInfo.numCpuCores":
                        numCPUCores = int.Parse(prop.val.ToString());
                        continue;
                }
            }
            // Only the name is unescaped here. The DNS host name keeps whatever text it was given,
            // including a name copied raw before unescaping. The connection state string is mapped
            // to the DTO's own representation rather than stored as text.
            HostSystemNodeDTO hostSystem = new HostSystemNodeDTO()
            {
                VirtualizationObjectRefID = vvID,
                ParentVirtualizationObjectRefID = parentID,
                Name = VMManipulator.UnescapeString(name),
                InMaintenanceMode = inMaintenance,
                ManagementServerIp = managementServerIp,
                VirtualMachineVirtualizationObjectRefIDs = virtualMachineVvIDs,
                NumCPUCores = numCPUCores,
                NumCPUPackages = numCPUPackages,
                Version = version,
                ProductLineId = productLineID,
                ConnectionState = VimHostManager.MapConnectionState(connectionState),
                DomainName = domainName,
                DnsConfigHostName = dnsConfigHostName,
            };
            // The parsed addresses and the firewall rules are appended to the DTO's existing
            // collections instead of being assigned as new lists.
            hostSystem.ServiceConsoleNicIPs.AddRange(serviceConsoleNicIPAddresses);
            hostSystem.FirewallRules.AddRange(firewallRules);
            return hostSystem;
        }
        #endregion
        #region VC2
        /// <summary>
        /// Builds a host node from Vim25 content. It follows the same steps as the unqualified-type
        /// overload but has no firewall case, so a config.firewall.ruleset property is ignored here
        /// and FirewallRules gets nothing added.
        /// </summary>
        private static HostSystemNodeDTO TranslateHostSystem(Zalvitec.Vmware.Vim25.ObjectContent content)
        {
            string vvID = content.obj.Value;
            string name = string.Empty;
            string parentID = string.Empty;

            string domainName = string.Empty;
            string connectionState = string.Empty;
            string productLineID = string.Empty;
            string version = string.Empty;

            bool inMaintenance = false;
            int numCPUPackages = 0;
            int numCPUCores = 0;
            string managementServerIp = string.Empty;

            List<IPAddress> serviceConsoleNicIPAddresses = new List<IPAddress>();

            List<string> virtualMachineVvIDs = new List<string>();
            string dnsConfigHostName = string.Empty;

            // Same single pass over propSet. Unmatched property paths are ignored.
            foreach (Zalvitec.Vmware.Vim25.DynamicProperty prop in content.propSet)
            {
                switch (prop.name)
                {
                    case "parent":
                        // A null parent value yields a null id, while an absent parent leaves an
                        // empty string.
                        parentID = null != prop.val ? ((Zalvitec.Vmware.Vim25.ManagedObjectReference)prop.val).Value : null;
                        continue;
                    case "name":
                        // The first non-empty name wins, and later ones are ignored.
                        name = string.IsNullOrEmpty(name) ? prop.val.ToString() : name;
                        continue;
                    case "runtime.inMaintenanceMode":
                        inMaintenance = Convert.ToBoolean(prop.val);
                        continue;
                    case "vm":
                        Zalvitec.Vmware.Vim25.ManagedObjectReference[] vms = (Zalvitec.Vmware.Vim25.ManagedObjectReference[])prop.val;
                        foreach (Zalvitec.Vmware.Vim25.ManagedObjectReference vm in vms)
                        {
                            virtualMachineVvIDs.Add(vm.Value);
                        }
                        continue;
                    case "config.network.dnsConfig.hostName":
                        // Falls back to the name seen so far, which is empty if name comes later
                        // in propSet.
                        dnsConfigHostName = string.IsNullOrEmpty(prop.val.ToString()) ? name : prop.val.ToString();
                        continue;
                    case "config.network.dnsConfig.domainName":
                        domainName = prop.val.ToString();
                        continue;
                    case "runtime.connectionState":
                        connectionState = prop.val.ToString();
                        continue;
                    case "config.product.productLineId":
                        productLineID = prop.val.ToString();
                        continue;
                    case "summary.config.product.version":
                        version = prop.val.ToString();
                        continue;
                    case "config.network.consoleVnic":
                        foreach (Zalvitec.Vmware.Vim25.HostVirtualNic vNic in (Zalvitec.Vmware.Vim25.HostVirtualNic[])prop.val)
                        {
                            // A NIC whose address fails to parse, or whose spec chain throws, is
                            // silently left out. The remaining NICs are still read.
                            try
                            {
                                IPAddress ip = IPAddress.Parse(vNic.spec.ip.ipAddress);
                                serviceConsoleNicIPAddresses.Add(ip);
                            }
                            catch (Exception) { }
                        }
                        continue;
                    case "summary.managementServerIp":
                        managementServerIp = prop.val.ToString();
                        continue;
                    case "hardware.cpuInfo.numCpuPackages":
                        // Both CPU counts are parsed from the value's text. An absent property
                        // leaves 0.
                        numCPUPackages = int.Parse(prop.val.ToString());
                        continue;
                    case "hardware.cpuInfo.numCpuCores":
                        numCPUCores = int.Parse(prop.val.ToString());
                        continue;
                }
            }
            // Uses the same field mapping as the other host overloads. The name is unescaped and
            // the connection state is mapped.
            HostSystemNodeDTO hostSystem = new HostSystemNodeDTO()
            {
                VirtualizationObjectRefID = vvID,
                ParentVirtualizationObjectRefID = parentID,
                Name = VMManipulator.UnescapeString(name),
                InMaintenanceMode = inMaintenance,
                ManagementServerIp = managementServerIp,
                VirtualMachineVirtualizationObjectRefIDs = virtualMachineVvIDs,
                NumCPUCores = numCPUCores,
                NumCPUPackages = numCPUPackages,
                ProductLineId = productLineID,
                Version = version,
                ConnectionState = VimHostManager.MapConnectionState(connectionState),
                DomainName = domainName,
                DnsConfigHostName = dnsConfigHostName,
            };
            // Only NIC addresses are appended here, because this overload gathers no firewall
            // rules.
            hostSystem.ServiceConsoleNicIPs.AddRange(serviceConsoleNicIPAddresses);
            return hostSystem;
        }
        #endregion
        #region VC4
        /// <summary>
        /// Builds a host node from Vim40 content. The logic matches the Vim25 overload, including
        /// the lack of firewall handling. Only the binding types differ.
        /// </summary>
        private static HostSystemNodeDTO TranslateHostSystem(Zalvitec.Vmware.Vim40.ObjectContent content)
        {
            string vvID = content.obj.Value;
            string name = string.Empty;
            string parentID = string.Empty;

            string domainName = string.Empty;
            string connectionState = string.Empty;
            string productLineID = string.Empty;
            string version = string.Empty;

            bool inMaintenance = false;
            int numCPUPackages = 0;
            int numCPUCores = 0;
            string managementServerIp = string.Empty;

            List<IPAddress> serviceConsoleNicIPAddresses = new List<IPAddress>();

            List<string> virtualMachineVvIDs = new List<string>();
            string dnsConfigHostName = string.Empty;

            // One pass over propSet. Property paths this switch does not list are ignored.
            foreach (Zalvitec.Vmware.Vim40.DynamicProperty prop in content.propSet)
            {
                switch (prop.name)
                {
                    case "parent":
                        parentID = null != prop.val ? ((Zalvitec.Vmware.Vim40.ManagedObjectReference)prop.val).Value : null;
                        continue;
                    case "name":
                        name = string.IsNullOrEmpty(name) ? prop.val.ToString() : name;
                        continue;
                    case "runtime.inMaintenanceMode":
                        inMaintenance = Convert.ToBoolean(prop.val);
                        continue;
                    case "vm":
                        Zalvitec.Vmware.Vim40.ManagedObjectReference[] vms = (Zalvitec.Vmware.Vim40.ManagedObjectReference[])prop.val;
                        foreach (Zalvitec.Vmware.Vim40.ManagedObjectReference vm in vms)
                        {
                            virtualMachineVvIDs.Add(vm.Value);
                        }
                        continue;
                    case "config.network.dnsConfig.hostName":
                        // An empty host name is replaced by the name read earlier in propSet, or
                        // by the empty string if none has been read yet.
                        dnsConfigHostName = string.IsNullOrEmpty(prop.val.ToString()) ? name : prop.val.ToString();
                        continue;
                    case "config.network.dnsConfig.domainName":
                        domainName = prop.val.ToString();
                        continue;
                    case "runtime.connectionState":
                        connectionState = prop.val.ToString();
                        continue;
                    case "config.product.productLineId":
                        productLineID = prop.val.ToString();
                        continue;
                    case "summary.config.product.version":
                        version = prop.val.ToString();
                        continue;
                    case "config.network.consoleVnic":
                        foreach (Zalvitec.Vmware.Vim40.HostVirtualNic vNic in (Zalvitec.Vmware.Vim40.HostVirtualNic[])prop.val)
                        {
                            try
                            {
                                // Parse failures or missing NIC details throw here, are caught,
                                // and only drop that NIC's address.
                                IPAddress ip = IPAddress.Parse(vNic.spec.ip.ipAddress);
                                serviceConsoleNicIPAddresses.Add(ip);
                            }
                            catch (Exception) { }
                        }
                        continue;
                    case "summary.managementServerIp":
                        managementServerIp = prop.val.ToString();
                        continue;
                    case "hardware.cpuInfo.numCpuPackages":
                        numCPUPackages = int.Parse(prop.val.ToString());
                        continue;
                    case "hardware.cpuInfo.numCpuCores":
                        numCPUCores = int.Parse(prop.val.ToString());
                        continue;
                }
            }
            // The DTO takes the collected locals, with the name unescaped and the connection state
            // mapped through VimHostManager.
            HostSystemNodeDTO hostSystem = new HostSystemNodeDTO()
            {
                VirtualizationObjectRefID = vvID,
                ParentVirtualizationObjectRefID = parentID,
                Name = VMManipulator.UnescapeString(name),
                InMaintenanceMode = inMaintenance,
                ManagementServerIp = managementServerIp,
                VirtualMachineVirtualizationObjectRefIDs = virtualMachineVvIDs,
                NumCPUCores = numCPUCores,
                NumCPUPackages = numCPUPackages,
                ProductLineId = productLineID,
                Version = version,
                ConnectionState = VimHostManager.MapConnectionState(connectionState),
                DomainName = domainName,
                DnsConfigHostName = dnsConfigHostName,
            };
            hostSystem.ServiceConsoleNicIPs.AddRange(serviceConsoleNicIPAddresses);
            return hostSystem;
        }
        #endregion
        #region VC5
        /// <summary>
        /// Builds a host node from Vim50 content with the same rules as the Vim25 and Vim40
        /// overloads. No firewall rulesets are read.
        /// </summary>
        private static HostSystemNodeDTO TranslateHostSystem(Zalvitec.Vmware.Vim50.ObjectContent content)
        {
            string vvID = content.obj.Value;
            string name = string.Empty;
            string parentID = string.Empty;

            string domainName = string.Empty;
            string connectionState = string.Empty;
            string productLineID = string.Empty;
            string version = string.Empty;

            bool inMaintenance = false;
            string managementServerIp = string.Empty;
            int numCPUPackages = 0;
            int numCPUCores = 0;

            List<IPAddress> serviceConsoleNicIPAddresses = new List<IPAddress>();

            List<string> virtualMachineVvIDs = new List<string>();
            string dnsConfigHostName = string.Empty;

            // Properties are consumed in server order, and unknown paths are ignored.
            foreach (Zalvitec.Vmware.Vim50.DynamicProperty prop in content.propSet)
            {
                switch (prop.name)
                {
                    case "parent":
                        parentID = null != prop.val ? ((Zalvitec.Vmware.Vim50.ManagedObjectReference)prop.val).Value : null;
                        continue;
                    case "name":
                        name = string.IsNullOrEmpty(name) ? prop.val.ToString() : name;
                        continue;
                    case "runtime.inMaintenanceMode":
                        inMaintenance = Convert.ToBoolean(prop.val);
                        continue;
                    case "vm":
                        Zalvitec.Vmware.Vim50.ManagedObjectReference[] vms = (Zalvitec.Vmware.Vim50.ManagedObjectReference[])prop.val;
                        foreach (Zalvitec.Vmware.Vim50.ManagedObjectReference vm in vms)
                        {
                            virtualMachineVvIDs.Add(vm.Value);
                        }
                        continue;
                    case "config.network.dnsConfig.hostName":
                        // Falls back to the already-read name only when that name came earlier in
                        // propSet.
                        dnsConfigHostName = string.IsNullOrEmpty(prop.val.ToString()) ? name : prop.val.ToString();
                        continue;
                    case "config.network.dnsConfig.domainName":
                        domainName = prop.val.ToString();
                        continue;
                    case "runtime.connectionState":
                        connectionState = prop.val.ToString();
                        continue;
                    case "config.product.productLineId":
                        productLineID = prop.val.ToString();
                        continue;
                    case "summary.config.product.version":
                        version = prop.val.ToString();
                        continue;
                    case "config.network.consoleVnic":
                        foreach (Zalvitec.Vmware.Vim50.HostVirtualNic vNic in (Zalvitec.Vmware.Vim50.HostVirtualNic[])prop.val)
                        {
                            try
                            {
                                // Each NIC is tried on its own, so one bad address does not stop
                                // the rest.
                                IPAddress ip = IPAddress.Parse(vNic.spec.ip.ipAddress);
                                serviceConsoleNicIPAddresses.Add(ip);
                            }
                            catch (Exception) { }
                        }
                        continue;
                    case "summary.managementServerIp":
                        managementServerIp = prop.val.ToString();
                        continue;
                    case "hardware.cpuInfo.numCpuPackages":
                        numCPUPackages = int.Parse(prop.val.ToString());
                        continue;
                    case "hardware.cpuInfo.numCpuCores":
                        numCPUCores = int.Parse(prop.val.ToString());
                        continue;
                }
            }
            // Absent properties reach the DTO as their defaults: an empty string, 0, false or an
            // empty list.
            HostSystemNodeDTO hostSystem = new HostSystemNodeDTO()
            {
                VirtualizationObjectRefID = vvID,
                ParentVirtualizationObjectRefID = parentID,
                Name = VMManipulator.UnescapeString(name),
                InMaintenanceMode = inMaintenance,
                ManagementServerIp = managementServerIp,
                VirtualMachineVirtualizationObjectRefIDs = virtualMachineVvIDs,
                NumCPUCores = numCPUCores,
                NumCPUPackages = numCPUPackages,
                ProductLineId = productLineID,
                Version = version,
                ConnectionState = VimHostManager.MapConnectionState(connectionState),
                DomainName = domainName,
                DnsConfigHostName = dnsConfigHostName,
            };
            hostSystem.ServiceConsoleNicIPs.AddRange(serviceConsoleNicIPAddresses);
            return hostSystem;
        }
        #endregion

        #region VC1
        /// <summary>
        /// Builds a cluster node from the unqualified ObjectContent type. It collects the cluster's
        /// name, parent, member host ids and root resource pool id. Unmatched properties are
        /// ignored.
        /// </summary>
        private static ClusterComputeResourceNodeDTO TranslateClusterComputeResource(ObjectContent content)
        {
            string vvID = content.obj.Value;
            string name = string.Empty;
            string parentID = string.Empty;

            List<string> hostIDs = new List<string>();
            string resourcePoolID = string.Empty;

            // Single pass over propSet. The order of properties does not matter here, because no
            // case reads another case's result.
            foreach (DynamicProperty prop in content.propSet)
            {
                switch (prop.name)
                {
                    case "name":
                        // Unlike the host translation, the last name property seen overwrites any
                        // earlier one.
                        name = prop.val.ToString();
                        continue;
                    case "parent":
                        // A null parent gives a null id. A missing parent property leaves an empty
                        // string.
                        parentID = null != prop.val ? ((ManagedObjectReference)prop.val).Value : null;
                        continue;
                    case "host":
                        // Host ids are appended in array order, so a cluster with hosts h1 and h2
                        // yields ["h1", "h2"]. Duplicates are not removed.
                        ManagedObjectReference[] hostIds = (ManagedObjectReference[])prop.val;
                        for (int i = 0; i < hostIds.Length; i++)
                        {
                            ManagedObjectReference hostId = hostIds[i];
                            hostIDs.Add(hostId.Value);
                        }
                        continue;

                    case "resourcePool":
                        // Unlike parent, there is no null check here, so this case expects a
                        // reference value.
                        resourcePoolID = ((ManagedObjectReference)prop.val).Value;
                        continue;
                }
            }
            // Only the name is unescaped. The ids pass through unchanged.
            return new ClusterComputeResourceNodeDTO()
            {
                VirtualizationObjectRefID = vvID,
                ParentVirtualizationObjectRefID = parentID,
                HostSystemVirtualizationObjectRefIDs = hostIDs,
                ResourcePoolVirtualizationObjectRefID = resourcePoolID,
                Name = VMManipulator.UnescapeString(name),
            };
        }
        #endregion
        #region VC2
        /// <summary>
        /// Builds a cluster node from Vim25 content. The steps are the same as the unqualified-type
        /// overload, with Vim25 binding types.
        /// </summary>
        private static ClusterComputeResourceNodeDTO TranslateClusterComputeResource(Zalvitec.Vmware.Vim25.ObjectContent content)
        {
            string vvID = content.obj.Value;
            string name = string.Empty;
            string parentID = string.Empty;

            List<string> hostIDs = new List<string>();
            string resourcePoolID = string.Empty;

            foreach (Zalvitec.Vmware.Vim25.DynamicProperty prop in content.propSet)
            {
                switch (prop.name)
                {
                    case "name":
                        // The last name property wins.
                        name = prop.val.ToString();
                        continue;
                    case "parent":
                        parentID = null != prop.val ? ((Zalvitec.Vmware.Vim25.ManagedObjectReference)prop.val).Value : null;
                        continue;
                    case "host":
                        Zalvitec.Vmware.Vim25.ManagedObjectReference[] hostIds = (Zalvitec.Vmware.Vim25.ManagedObjectReference[])prop.val;
                        for (int i = 0; i < hostIds.Length; i++)
                        {
                            Zalvitec.Vmware.Vim25.ManagedObjectReference hostId = hostIds[i];
                            hostIDs.Add(hostId.Value);
                        }
                        continue;

                    case "resourcePool":
                        // The resource pool reference is read without a null check, unlike the
                        // parent case.
                        resourcePoolID = ((Zalvitec.Vmware.Vim25.ManagedObjectReference)prop.val).Value;
                        continue;
                }
            }
            // A missing resourcePool leaves an empty string, and a missing host property leaves an
            // empty id list.
            return new ClusterComputeResourceNodeDTO()
            {
                VirtualizationObjectRefID = vvID,
                ParentVirtualizationObjectRefID = parentID,
                HostSystemVirtualizationObjectRefIDs = hostIDs,
                ResourcePoolVirtualizationObjectRefID = resourcePoolID,
                Name = VMManipulator.UnescapeString(name),
            };
        }
        #endregion
        #region VC4
        /// <summary>
        /// Builds a cluster node from Vim40 content with the same name, parent, host and resource
        /// pool handling as the other cluster overloads.
        /// </summary>
        private static ClusterComputeResourceNodeDTO TranslateClusterComputeResource(Zalvitec.Vmware.Vim40.ObjectContent content)
        {
            string vvID = content.obj.Value;
            string name = string.Empty;
            string parentID = string.Empty;

            List<string> hostIDs = new List<string>();
            string resourcePoolID = string.Empty;

            foreach (Zalvitec.Vmware.Vim40.DynamicProperty prop in content.propSet)
            {
                switch (prop.name)
                {
                    case "name":
                        name = prop.val.ToString();
                        continue;
                    case "parent":
                        parentID = null != prop.val ? ((Zalvitec.Vmware.Vim40.ManagedObjectReference)prop.val).Value : null;
                        continue;
                    case "host":
                        Zalvitec.Vmware.Vim40.ManagedObjectReference[] hostIds = (Zalvitec.Vmware.Vim40.ManagedObjectReference[])prop.val;
                        for (int i = 0; i < hostIds.Length; i++)
                        {
                            Zalvitec.Vmware.Vim40.ManagedObjectReference hostId = hostIds[i];
                            hostIDs.Add(hostId.Value);
                        }
                        continue;

                    case "resourcePool":
                        resourcePoolID = ((Zalvitec.Vmware.Vim40.ManagedObjectReference)prop.val).Value;
                        continue;
                }
            }
            return new ClusterComputeResourceNodeDTO()
            {
                VirtualizationObjectRefID = vvID,
                ParentVirtualizationObjectRefID = parentID,
                HostSystemVirtualizationObjectRefIDs = hostIDs,
                ResourcePoolVirtualizationObjectRefID = resourcePoolID,
                Name = VMManipulator.UnescapeString(name),
            };
        }
        #endregion

        #region VC5
        /// <summary>
        /// Builds a cluster node from Vim50 content. The mapping matches the other cluster
        /// overloads, and only the binding types differ.
        /// </summary>
        private static ClusterComputeResourceNodeDTO TranslateClusterComputeResource(Zalvitec.Vmware.Vim50.ObjectContent content)
        {
            string vvID = content.obj.Value;
            string name = string.Empty;
            string parentID = string.Empty;

            List<string> hostIDs = new List<string>();
            string resourcePoolID = string.Empty;

            foreach (Zalvitec.Vmware.Vim50.DynamicProperty prop in content.propSet)
            {
                switch (prop.name)
                {
                    case "name":
                        name = prop.val.ToString();
                        continue;
                    case "parent":
                        parentID = null != prop.val ? ((Zalvitec.Vmware.Vim50.ManagedObjectReference)prop.val).Value : null;
                        continue;
                    case "host":
                        Zalvitec.Vmware.Vim50.ManagedObjectReference[] hostIds = (Zalvitec.Vmware.Vim50.ManagedObjectReference[])prop.val;
                        for (int i = 0; i < hostIds.Length; i++)
                        {
                            Zalvitec.Vmware.Vim50.ManagedObjectReference hostId = hostIds[i];
                            hostIDs.Add(hostId.Value);
                        }
                        continue;

                    case "resourcePool":
                        resourcePoolID = ((Zalvitec.Vmware.Vim50.ManagedObjectReference)prop.val).Value;
                        continue;
                }
            }
            return new ClusterComputeResourceNodeDTO()
            {
                VirtualizationObjectRefID = vvID,
                ParentVirtualizationObjectRefID = parentID,
                HostSystemVirtualizationObjectRefIDs = hostIDs,
                ResourcePoolVirtualizationObjectRefID = resourcePoolID,
                Name = VMManipulator.UnescapeString(name),
            };
        }
        #endregion
    }
}
