// Stands in for VMware's vSphere API: builds the in-memory vCenter's starting inventory from a small XML file
// (see VimStandInInventory.xml: datacenters, clusters, hosts, datastores, networks, resource pools, VMs with disks and snapshots, users).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using V = Zalvitec.Vmware.Vim50;

namespace Zalvitec.Vmware.StandIn
{
    internal sealed partial class VCenter
    {
        sealed class User { public string Password = ""; public bool Login; public int Id; public bool Shell; public bool Group; public HashSet<string> Groups = new HashSet<string>(StringComparer.OrdinalIgnoreCase); }
        readonly Dictionary<string, User> _users = new Dictionary<string, User>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, long> _files = new Dictionary<string, long>(StringComparer.OrdinalIgnoreCase);
        readonly HashSet<string> _dirs = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        static string Attr(XmlNode n, string name, string dflt = null) => n.Attributes?[name]?.Value ?? dflt;
        static long Num(XmlNode n, string name, long dflt) => long.TryParse(Attr(n, name), NumberStyles.Integer, CultureInfo.InvariantCulture, out long v) ? v : dflt;

        // The guest OS descriptors' full names, as a vCenter gives them for a VM's guestId (config.guestFullName, guest.guestFullName).
        static readonly Dictionary<string, string> GuestFullNames = new Dictionary<string, string>
        {
            ["dosGuest"] = "MS-DOS", ["win31Guest"] = "Windows 3.1", ["win95Guest"] = "Microsoft Windows 95", ["win98Guest"] = "Microsoft Windows 98",
            ["winMeGuest"] = "Microsoft Windows Millenium Edition", ["winNTGuest"] = "Microsoft Windows NT", ["win2000ProGuest"] = "Microsoft Windows 2000 Professional",
            ["win2000ServGuest"] = "Microsoft Windows 2000 Server", ["win2000AdvServGuest"] = "Microsoft Windows 2000 Advanced Server",
            ["winXPHomeGuest"] = "Microsoft Windows XP Home Edition", ["winXPProGuest"] = "Microsoft Windows XP Professional (32-bit)", ["winXPPro64Guest"] = "Microsoft Windows XP Professional (64-bit)",
            ["winNetWebGuest"] = "Microsoft Windows Server 2003 Web Edition (32-bit)", ["winNetStandardGuest"] = "Microsoft Windows Server 2003 Standard (32-bit)",
            ["winNetStandard64Guest"] = "Microsoft Windows Server 2003 Standard (64-bit)", ["winNetEnterpriseGuest"] = "Microsoft Windows Server 2003 Enterprise (32-bit)",
            ["winNetEnterprise64Guest"] = "Microsoft Windows Server 2003 Enterprise (64-bit)", ["winNetDatacenterGuest"] = "Microsoft Windows Server 2003 Datacenter (32-bit)",
            ["winNetDatacenter64Guest"] = "Microsoft Windows Server 2003 Datacenter (64-bit)", ["winNetBusinessGuest"] = "Microsoft Small Business Server 2003",
            ["winLonghornGuest"] = "Microsoft Windows Server 2008 (32-bit)", ["winLonghorn64Guest"] = "Microsoft Windows Server 2008 (64-bit)",
            ["winVistaGuest"] = "Microsoft Windows Vista (32-bit)", ["winVista64Guest"] = "Microsoft Windows Vista (64-bit)", ["windows7Guest"] = "Microsoft Windows 7 (32-bit)",
            ["windows7_64Guest"] = "Microsoft Windows 7 (64-bit)", ["windows7Server64Guest"] = "Microsoft Windows Server 2008 R2 (64-bit)",
            ["rhel2Guest"] = "Red Hat Enterprise Linux 2.1", ["rhel3Guest"] = "Red Hat Enterprise Linux 3 (32-bit)", ["rhel3_64Guest"] = "Red Hat Enterprise Linux 3 (64-bit)",
            ["rhel4Guest"] = "Red Hat Enterprise Linux 4 (32-bit)", ["rhel4_64Guest"] = "Red Hat Enterprise Linux 4 (64-bit)", ["rhel5Guest"] = "Red Hat Enterprise Linux 5 (32-bit)",
            ["rhel5_64Guest"] = "Red Hat Enterprise Linux 5 (64-bit)", ["rhel6Guest"] = "Red Hat Enterprise Linux 6 (32-bit)", ["rhel6_64Guest"] = "Red Hat Enterprise Linux 6 (64-bit)",
            ["centosGuest"] = "CentOS 4/5/6 (32-bit)", ["centos64Guest"] = "CentOS 4/5/6 (64-bit)", ["oracleLinuxGuest"] = "Oracle Linux 4/5/6 (32-bit)", ["oracleLinux64Guest"] = "Oracle Linux 4/5/6 (64-bit)",
            ["sles10Guest"] = "SUSE Linux Enterprise 10 (32-bit)", ["sles10_64Guest"] = "SUSE Linux Enterprise 10 (64-bit)", ["sles11Guest"] = "SUSE Linux Enterprise 11 (32-bit)",
            ["sles11_64Guest"] = "SUSE Linux Enterprise 11 (64-bit)", ["debian5Guest"] = "Debian GNU/Linux 5 (32-bit)", ["debian5_64Guest"] = "Debian GNU/Linux 5 (64-bit)",
            ["debian6Guest"] = "Debian GNU/Linux 6 (32-bit)", ["debian6_64Guest"] = "Debian GNU/Linux 6 (64-bit)", ["ubuntuGuest"] = "Ubuntu Linux (32-bit)", ["ubuntu64Guest"] = "Ubuntu Linux (64-bit)",
            ["other24xLinuxGuest"] = "Other 2.4.x Linux (32-bit)", ["other24xLinux64Guest"] = "Other 2.4.x Linux (64-bit)", ["other26xLinuxGuest"] = "Other 2.6.x Linux (32-bit)",
            ["other26xLinux64Guest"] = "Other 2.6.x Linux (64-bit)", ["otherLinuxGuest"] = "Other Linux (32-bit)", ["otherLinux64Guest"] = "Other Linux (64-bit)",
            ["solaris10Guest"] = "Sun Solaris 10 (32-bit)", ["solaris10_64Guest"] = "Sun Solaris 10 (64-bit)", ["freebsdGuest"] = "FreeBSD (32-bit)", ["freebsd64Guest"] = "FreeBSD (64-bit)",
            ["otherGuest"] = "Other (32-bit)", ["otherGuest64"] = "Other (64-bit)",
        };
        static string GuestFullName(string guestId) => guestId != null && GuestFullNames.TryGetValue(guestId, out string full) ? full : guestId;

        VCenter(string inventoryFile)
        {
            _si = Add("ServiceInstance", "ServiceInstance", null, null, null);
            _root = Add("Folder", "group-d1", "Datacenters", null, null);
            foreach (string manager in new[] { "propertyCollector", "sessionManager", "searchIndex", "fileManager", "virtualDiskManager", "ovfManager", "licenseManager", "perfManager", "eventManager", "taskManager", "userDirectory", "accountManager", "LicenseAssignmentManager" })
                Add(manager == "accountManager" ? "HostLocalAccountManager" : char.ToUpperInvariant(manager[0]) + manager.Substring(1), manager, null, null, null);
            _mos["ha-licenseManager"] = _mos["licenseManager"];
            if (!File.Exists(inventoryFile)) throw new FileNotFoundException("The stand-in vCenter's inventory file is missing (set VIM_STANDIN_INVENTORY or appSetting VimStandInInventory).", inventoryFile);
            var doc = new XmlDocument();
            doc.Load(inventoryFile);
            _version = Attr(doc.DocumentElement, "version", _version);
            _apiVersion = Attr(doc.DocumentElement, "apiVersion", _version.Substring(0, 3));
            _address = Attr(doc.DocumentElement, "address", _address);
            foreach (XmlNode n in doc.DocumentElement.ChildNodes)
            {
                if (n.Name == "user") _users[Attr(n, "name")] = new User { Password = Attr(n, "password", ""), Login = true, Id = (int)Num(n, "id", 500 + _users.Count), Shell = true };
                if (n.Name == "datacenter") LoadDatacenter(n);
            }
            Find("licenseManager")["licenses"] = QueryAssignedLicenses(null, null).Select(a => a.assignedLicense).GroupBy(l => l.licenseKey + l.editionKey).Select(g => g.First()).ToArray();
        }

        void LoadDatacenter(XmlNode n)
        {
            var dc = Add("Datacenter", null, Attr(n, "name"), _root, "childEntity");
            foreach (string f in new[] { "vm", "host", "datastore", "network" })
            {
                var folder = Add("Folder", "group-" + f[0] + (++_next), f, dc, null);
                dc[f + "Folder"] = folder.Ref;
            }
            foreach (XmlNode c in n.ChildNodes)
            {
                if (c.Name == "cluster")
                {
                    var cluster = Add("ClusterComputeResource", "domain-c" + (++_next), Attr(c, "name"), Find(((V.ManagedObjectReference)dc["hostFolder"]).Value), "childEntity");
                    var pool = Add("ResourcePool", "resgroup-" + (++_next), "Resources", cluster, null);
                    cluster["resourcePool"] = pool.Ref; pool["owner"] = cluster.Ref;
                    foreach (XmlNode h in c.ChildNodes) if (h.Name == "host") LoadHost(h, dc, cluster, pool);
                }
                if (c.Name == "host")
                {
                    var cr = Add("ComputeResource", "domain-s" + (++_next), Attr(c, "name"), Find(((V.ManagedObjectReference)dc["hostFolder"]).Value), "childEntity");
                    var pool = Add("ResourcePool", "resgroup-" + (++_next), "Resources", cr, null);
                    cr["resourcePool"] = pool.Ref; pool["owner"] = cr.Ref;
                    LoadHost(c, dc, cr, pool);
                }
            }
            foreach (XmlNode c in n.ChildNodes)
                if (c.Name == "dvSwitch")
                {
                    var netFolder = Find(((V.ManagedObjectReference)dc["networkFolder"]).Value);
                    var dvs = Add("VmwareDistributedVirtualSwitch", "dvs-" + (++_next), Attr(c, "name"), netFolder, "childEntity");
                    dvs["uuid"] = string.Join(" ", Guid.NewGuid().ToByteArray().Select(b => b.ToString("x2")));
                    foreach (XmlNode g in c.ChildNodes)
                    {
                        if (g.Name != "portgroup") continue;
                        var pg = Add("DistributedVirtualPortgroup", "dvportgroup-" + (++_next), Attr(g, "name"), netFolder, "childEntity");
                        pg["key"] = pg.Id;
                        pg["summary.name"] = pg.Name; pg["summary.accessible"] = true;
                        pg["config.distributedVirtualSwitch"] = dvs.Ref;
                        pg["config.defaultPortConfig.blocked.inherited"] = true;
                        AddRef(dvs, "portgroup", pg); AddRef(dc, "network", pg);
                        foreach (var h in Descendants(dc).Where(x => x.Type == "HostSystem").ToList()) { AddRef(pg, "host", h); AddRef(h, "network", pg); }
                    }
                }
        }

        void LoadHost(XmlNode n, Mo dc, Mo cr, Mo pool)
        {
            string name = Attr(n, "name", "127.0.0.1");
            var host = Add("HostSystem", null, name, cr, "host");
            bool first = !_mos.ContainsKey("ha-host");
            if (first) { _mos["ha-host"] = host; _mos["ha-root-pool"] = pool; _mos["ha-folder-vm"] = Find(((V.ManagedObjectReference)dc["vmFolder"]).Value); _mos["ha-datacenter"] = dc; }
            string version = Attr(n, "version", "5.0.0");
            host["_ip"] = Attr(n, "ip", "127.0.0.1");
            host["runtime.connectionState"] = "connected";
            host["runtime.inMaintenanceMode"] = Attr(n, "maintenance") == "true";
            host["runtime.powerState"] = "poweredOn";
            host["summary.config.product.version"] = version;
            host["config.product.version"] = version;
            host["config.product.productLineId"] = Attr(n, "productLineId", "embeddedEsx");
            host["summary.managementServerIp"] = Attr(n, "managementServerIp", "127.0.0.1");
            host["hardware.cpuInfo.numCpuPackages"] = (short)Num(n, "cpuPackages", 1);
            host["hardware.cpuInfo.numCpuCores"] = (short)Num(n, "cpuCores", 4);
            host["hardware.memorySize"] = Num(n, "memoryMB", 8192) * 1024 * 1024;
            host["hardware.systemInfo.uuid"] = Attr(n, "uuid", Guid.NewGuid().ToString());
            host["config.network.dnsConfig.hostName"] = Attr(n, "hostName", name);
            host["config.network.dnsConfig.domainName"] = Attr(n, "domainName", "localdomain");
            host["config.network.consoleVnic"] = new V.HostVirtualNic[0];
            host["config.network.vnic"] = new[] { new V.HostVirtualNic { device = "vmk0", key = "key-vim.host.VirtualNic-vmk0", portgroup = "Management Network", spec = new V.HostVirtualNicSpec { ip = new V.HostIpConfig { dhcp = false, ipAddress = (string)host["_ip"], subnetMask = "255.255.255.0" } } } };
            host["config.firewall.ruleset"] = new[] { "sshServer", "sshClient", "nfsClient", "vSphereClient" }.Select(r => new V.HostFirewallRuleset { key = r, label = r, enabled = r != "sshClient", service = r }).ToArray();
            var fw = Add("HostFirewallSystem", "firewallSystem-" + host.Id, null, null, null);
            fw["_host"] = host.Ref;
            if (first) _mos["firewallSystem"] = fw;
            host["configManager.firewallSystem"] = fw.Ref;
            var browser = Add("HostDatastoreBrowser", "datastoreBrowser-" + host.Id, null, null, null);
            host["datastoreBrowser"] = browser.Ref;
            if (n["license"] != null) host["_license"] = n["license"];
            AddRef(cr, "host", host);
            foreach (XmlNode c in n.ChildNodes)
            {
                if (c.Name == "datastore") LoadDatastore(c, dc, host, cr);
                if (c.Name == "network")
                {
                    var net = All("Network").FirstOrDefault(x => x.Name == Attr(c, "name")) ?? Add("Network", "network-" + (++_next), Attr(c, "name"), Find(((V.ManagedObjectReference)dc["networkFolder"]).Value), "childEntity");
                    net["summary.name"] = net.Name; net["summary.accessible"] = true;
                    AddRef(net, "host", host); AddRef(host, "network", net); AddRef(cr, "network", net); AddRef(dc, "network", net);
                }
            }
            LoadPool(n, dc, host, pool);
            if ((string)host["_ip"] != _address) AgentObjects(host, dc, cr);
        }

        /// <summary>
        /// The objects a host answers with when reached directly (as ESX, API type HostAgent): ha-folder-root holding
        /// ha-datacenter, whose host folder holds the host's compute resource and whose VM folder holds the host's VMs.
        /// </summary>
        void AgentObjects(Mo host, Mo dc, Mo cr)
        {
            var ha = new Dictionary<string, Mo>();
            Mo Ha(string type, string id, Mo parent, string prop) { var mo = new Mo { Type = type, Id = id }; mo["name"] = id; if (parent != null) { mo["parent"] = parent.Ref; AddRef(parent, prop, mo); } ha[id] = mo; return mo; }
            var root = Ha("Folder", "ha-folder-root", null, null);
            var hdc = Ha("Datacenter", "ha-datacenter", root, "childEntity");
            hdc["vmFolder"] = Ha("Folder", "ha-folder-vm", hdc, null).Ref;
            var hostFolder = Ha("Folder", "ha-folder-host", hdc, null);
            hdc["hostFolder"] = hostFolder.Ref;
            hostFolder["childEntity"] = new[] { cr.Ref };
            foreach (string f in new[] { "datastoreFolder", "networkFolder" }) hdc[f] = dc[f];
            hdc["datastore"] = host["datastore"]; hdc["network"] = host["network"];
            ha["ha-host"] = host;
            ha["ha-root-pool"] = Find(((V.ManagedObjectReference)cr["resourcePool"]).Value);
            ha["firewallSystem"] = Find(((V.ManagedObjectReference)host["configManager.firewallSystem"]).Value);
            host["_ha"] = ha;
            host["_haAlias"] = new Dictionary<string, string> { { dc.Id, "ha-datacenter" }, { ((V.ManagedObjectReference)dc["vmFolder"]).Value, "ha-folder-vm" }, { ((V.ManagedObjectReference)dc["hostFolder"]).Value, "ha-folder-host" } };
        }

        /// <summary>The host whose address the caller's Url names (not the vCenter's): the stand-in answers as that host.</summary>
        Mo AgentFor(System.Web.Services.Protocols.SoapHttpClientProtocol svc)
        {
            string address = Uri.TryCreate(svc.Url, UriKind.Absolute, out Uri url) ? url.Host : _address;
            return address == _address ? null : _mos.Values.FirstOrDefault(m => m.Type == "HostSystem" && (string)m["_ip"] == address && m["_ha"] != null);
        }

        void LoadPool(XmlNode n, Mo dc, Mo host, Mo pool)
        {
            foreach (XmlNode c in n.ChildNodes)
            {
                if (c.Name == "resourcePool")
                {
                    var child = Add("ResourcePool", "resgroup-" + (++_next), Attr(c, "name"), pool, "resourcePool");
                    child["owner"] = pool["owner"];
                    LoadPool(c, dc, host, child);
                }
                if (c.Name == "vm") LoadVm(c, dc, host, pool);
            }
        }

        void LoadDatastore(XmlNode c, Mo dc, Mo host, Mo cr)
        {
            string name = Attr(c, "name");
            var ds = All("Datastore").FirstOrDefault(x => x.Name == name);
            if (ds == null)
            {
                ds = Add("Datastore", "datastore-" + (++_next), name, Find(((V.ManagedObjectReference)dc["datastoreFolder"]).Value), "childEntity");
                string uuid = Attr(c, "uuid", Guid.NewGuid().ToString("N").Substring(0, 24));
                string type = Attr(c, "type", "VMFS");
                long capacity = Num(c, "capacityGB", 500) << 30;
                ds["_used"] = capacity - (Num(c, "freeGB", 400) << 30);
                ds["summary.name"] = name;
                ds["summary.datastore"] = ds.Ref;
                ds["summary.type"] = type;
                ds["summary.url"] = "ds:///vmfs/volumes/" + uuid + "/";
                ds["summary.capacity"] = capacity;
                ds["summary.accessible"] = true;
                ds["summary.multipleHostAccess"] = false;
                ds["info"] = type == "NFS"
                    ? (V.DatastoreInfo)new V.NasDatastoreInfo { name = name, url = "/vmfs/volumes/" + uuid, maxFileSize = capacity, nas = new V.HostNasVolume { name = name, type = "NFS", capacity = capacity, remoteHost = Attr(c, "remoteHost", "127.0.0.1"), remotePath = Attr(c, "remotePath", "/export/" + name) } }
                    : new V.VmfsDatastoreInfo { name = name, url = "/vmfs/volumes/" + uuid, maxFileSize = 256L << 30, vmfs = new V.HostVmfsVolume { name = name, type = "VMFS", capacity = capacity, blockSizeMb = 1, majorVersion = 5, version = "5.54", uuid = uuid, local = true } };
                ds["browser"] = new V.ManagedObjectReference { type = "HostDatastoreBrowser", Value = ((V.ManagedObjectReference)host["datastoreBrowser"]).Value };
                AddRef(dc, "datastore", ds);
                _dirs.Add("[" + name + "]");
            }
            var mounts = ((V.DatastoreHostMount[])ds["host"] ?? new V.DatastoreHostMount[0]).ToList();
            mounts.Add(new V.DatastoreHostMount { key = host.Ref, mountInfo = new V.HostMountInfo { path = ((V.DatastoreInfo)ds["info"]).url, accessMode = "readWrite", accessible = true } });
            ds["host"] = mounts.ToArray();
            ds["summary.multipleHostAccess"] = mounts.Count > 1;
            AddRef(host, "datastore", ds); AddRef(cr, "datastore", ds);
            UpdateFree(ds);
        }

        void LoadVm(XmlNode n, Mo dc, Mo host, Mo pool)
        {
            string name = Attr(n, "name");
            var dsRef = (V.ManagedObjectReference[])host["datastore"];
            string ds = Attr(n, "datastore") ?? (dsRef != null && dsRef.Length > 0 ? Find(dsRef[0].Value).Name : "datastore1");
            var spec = new V.VirtualMachineConfigSpec
            {
                name = name, guestId = Attr(n, "guestId", "otherGuest"), version = Attr(n, "version", "vmx-07"), uuid = Attr(n, "uuid"),
                annotation = Attr(n, "annotation"), numCPUs = (int)Num(n, "cpus", 1), memoryMB = Num(n, "memoryMB", 1024),
                changeTrackingEnabled = Attr(n, "cbt") == "true", files = new V.VirtualMachineFileInfo { vmPathName = "[" + ds + "]" },
            };
            var devices = new List<V.VirtualDeviceConfigSpec> { new V.VirtualDeviceConfigSpec { operation = V.VirtualDeviceConfigSpecOperation.add, device = new V.VirtualLsiLogicController { key = 1000, busNumber = 0, sharedBus = V.VirtualSCSISharing.noSharing } } };
            int unit = 0;
            foreach (XmlNode d in n.ChildNodes)
            {
                if (d.Name == "disk")
                {
                    string dds = Attr(d, "datastore", ds);
                    devices.Add(new V.VirtualDeviceConfigSpec
                    {
                        operation = V.VirtualDeviceConfigSpecOperation.add, fileOperation = V.VirtualDeviceConfigSpecFileOperation.create, fileOperationSpecified = true,
                        device = new V.VirtualDisk { key = -1, controllerKey = 1000, unitNumber = unit == 7 ? ++unit : unit, capacityInKB = Attr(d, "capacityMB") != null ? Num(d, "capacityMB", 8) << 10 : Num(d, "capacityGB", 8) << 20, backing = new V.VirtualDiskFlatVer2BackingInfo { fileName = "[" + dds + "]", diskMode = Attr(d, "mode", "persistent"), thinProvisioned = Attr(d, "thin") == "true" } },
                    });
                    unit++;
                }
                if (d.Name == "nic")
                {
                    var net = All("Network").FirstOrDefault(x => x.Name == Attr(d, "network"));
                    devices.Add(new V.VirtualDeviceConfigSpec { operation = V.VirtualDeviceConfigSpecOperation.add, device = new V.VirtualE1000 { key = -1, addressType = "generated", backing = new V.VirtualEthernetCardNetworkBackingInfo { deviceName = Attr(d, "network"), network = net?.Ref } } });
                }
            }
            spec.deviceChange = devices.ToArray();
            var folder = Find(((V.ManagedObjectReference)dc["vmFolder"]).Value);
            if (Attr(n, "folder") != null)
                folder = Children(folder).FirstOrDefault(x => x.Type == "Folder" && x.Name == Attr(n, "folder")) ?? Add("Folder", "group-v" + (++_next), Attr(n, "folder"), folder, "childEntity");
            var vm = NewVm(spec, folder, pool, host);
            var cfg = (V.VirtualMachineConfigInfo)vm["config"];
            cfg.template = Attr(n, "template") == "true";
            ((V.GuestInfo)vm["guest"]).hostName = Attr(n, "hostName", name);
            vm["_ip"] = Attr(n, "ip");
            if (Attr(n, "powerState", "poweredOff") == "poweredOn") PowerOn(vm);
            foreach (XmlNode s in n.ChildNodes)
                if (s.Name == "snapshot") Snapshot(vm, Attr(s, "name"), Attr(s, "description", ""), false, false);
        }
    }
}
