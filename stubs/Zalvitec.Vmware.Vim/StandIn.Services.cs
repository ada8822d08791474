// Stands in for VMware's vSphere API: the in-memory vCenter's other calls (datastore files and browser, search index,
// host accounts and firewall, events, performance counters, licence assignments, OVF import, cluster settings).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using V = Zalvitec.Vmware.Vim50;

namespace Zalvitec.Vmware.StandIn
{
    internal sealed partial class VCenter
    {
        #region Datastore files

        void UpdateFree(string dsName) { var ds = All("Datastore").FirstOrDefault(x => x.Name == dsName); if (ds != null) UpdateFree(ds); }

        void UpdateFree(Mo ds)
        {
            long capacity = (long)ds["summary.capacity"];
            long used = (long)ds["_used"] + _files.Where(f => DsName(f.Key) == ds.Name).Sum(f => f.Value);
            ds["summary.freeSpace"] = Math.Max(0, capacity - used);
            ds["summary.uncommitted"] = 0L;
            ((V.DatastoreInfo)ds["info"]).freeSpace = Math.Max(0, capacity - used);
        }

        static string Norm(string path)
        {
            if (DsName(path) == null) throw Fault("InvalidDatastorePath", "Invalid datastore path '" + path + "'.");
            string rest = path.Substring(path.IndexOf(']') + 1).Trim().Trim('/');
            return "[" + DsName(path) + "]" + (rest.Length == 0 ? "" : " " + rest);
        }

        bool IsDir(string p) => _dirs.Contains(p) || p.EndsWith("]") || _files.Keys.Any(k => k.StartsWith(p + "/", StringComparison.OrdinalIgnoreCase)) || _dirs.Any(d => d.StartsWith(p + "/", StringComparison.OrdinalIgnoreCase));
        bool Exists(string p) => _files.ContainsKey(p) || IsDir(p);

        void CheckDatastore(string p) { if (!All("Datastore").Any(x => x.Name == DsName(p))) throw Fault("InvalidDatastore", "Invalid datastore path '" + p + "'."); }

        void CopyFiles(string src, string dst, bool force, bool move)
        {
            src = Norm(src); dst = Norm(dst);
            CheckDatastore(src); CheckDatastore(dst);
            if (!Exists(src)) throw Fault("FileNotFound", "File " + src + " was not found");
            if (Exists(dst) && !force) throw Fault("FileAlreadyExists", "Cannot complete the operation because the file or folder " + dst + " already exists");
            if (_files.TryGetValue(src, out long size))
            {
                _files[dst] = size;
                if (move) _files.Remove(src);
            }
            else
            {
                foreach (var f in _files.Where(k => k.Key.StartsWith(src + "/", StringComparison.OrdinalIgnoreCase)).ToList())
                { _files[dst + f.Key.Substring(src.Length)] = f.Value; if (move) _files.Remove(f.Key); }
                foreach (var d in _dirs.Where(k => k.StartsWith(src + "/", StringComparison.OrdinalIgnoreCase) || k.Equals(src, StringComparison.OrdinalIgnoreCase)).ToList())
                { _dirs.Add(dst + d.Substring(src.Length)); if (move) _dirs.Remove(d); }
            }
            _dirs.Add(Dir(dst));
            UpdateFree(DsName(src)); UpdateFree(DsName(dst));
        }

        public V.ManagedObjectReference CopyDatastoreFile_Task(V.ManagedObjectReference _this, string sourceName, V.ManagedObjectReference sourceDatacenter, string destinationName, V.ManagedObjectReference destinationDatacenter, bool force, bool forceSpecified)
            => Task("CopyDatastoreFile_Task", null, () => { CopyFiles(sourceName, destinationName, force, false); return null; });

        public V.ManagedObjectReference MoveDatastoreFile_Task(V.ManagedObjectReference _this, string sourceName, V.ManagedObjectReference sourceDatacenter, string destinationName, V.ManagedObjectReference destinationDatacenter, bool force, bool forceSpecified)
            => Task("MoveDatastoreFile_Task", null, () => { CopyFiles(sourceName, destinationName, force, true); return null; });

        public V.ManagedObjectReference MoveVirtualDisk_Task(V.ManagedObjectReference _this, string sourceName, V.ManagedObjectReference sourceDatacenter, string destName, V.ManagedObjectReference destDatacenter, bool force, bool forceSpecified)
            => Task("MoveVirtualDisk_Task", null, () =>
            {
                string src = Norm(sourceName), dst = Norm(destName);
                if (All("VirtualMachine").Any(vm => Disks(Config(vm)).Any(d => Chain(d).Contains(src, StringComparer.OrdinalIgnoreCase)))) throw Fault("FileLocked", "Unable to access file " + src + " since it is locked");
                CopyFiles(src, dst, force, true);
                if (_files.ContainsKey(Flat(src))) CopyFiles(Flat(src), Flat(dst), force, true);
                return null;
            });

        public V.ManagedObjectReference DeleteDatastoreFile_Task(V.ManagedObjectReference _this, string name, V.ManagedObjectReference datacenter)
            => Task("DeleteDatastoreFile_Task", null, () =>
            {
                string p = Norm(name);
                CheckDatastore(p);
                if (!Exists(p)) throw Fault("FileNotFound", "File " + p + " was not found");
                _files.Remove(p);
                if (p.EndsWith(".vmdk")) _files.Remove(Flat(p));
                foreach (var f in _files.Keys.Where(k => k.StartsWith(p + "/", StringComparison.OrdinalIgnoreCase)).ToList()) _files.Remove(f);
                _dirs.RemoveWhere(d => d.Equals(p, StringComparison.OrdinalIgnoreCase) || d.StartsWith(p + "/", StringComparison.OrdinalIgnoreCase));
                UpdateFree(DsName(p));
                return null;
            });

        public void MakeDirectory(V.ManagedObjectReference _this, string name, V.ManagedObjectReference datacenter, bool createParentDirectories, bool createParentDirectoriesSpecified)
        {
            string p = Norm(name);
            CheckDatastore(p);
            if (Exists(p)) throw Fault("FileAlreadyExists", "Cannot complete the operation because the file or folder " + p + " already exists");
            if (!createParentDirectories && !IsDir(Dir(p))) throw Fault("FileNotFound", "File " + Dir(p) + " was not found");
            for (string d = p; !d.EndsWith("]"); d = Dir(d)) _dirs.Add(d);
        }

        public V.ManagedObjectReference SearchDatastoreSubFolders_Task(V.ManagedObjectReference _this, string datastorePath, V.HostDatastoreBrowserSearchSpec searchSpec)
            => Task("SearchDatastoreSubFolders_Task", _this, () =>
            {
                string root = Norm(datastorePath);
                CheckDatastore(root);
                if (!IsDir(root)) throw Fault("FileNotFound", "File " + root + " was not found");
                var ds = All("Datastore").First(x => x.Name == DsName(root));
                var patterns = (searchSpec?.matchPattern ?? new[] { "*" }).Select(m => new Regex("^" + Regex.Escape(m).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase)).ToList();
                var queries = searchSpec?.query ?? new V.FileQuery[0];
                var dirs = _dirs.Concat(_files.Keys.Select(Dir)).Where(d => d.Equals(root, StringComparison.OrdinalIgnoreCase) || d.StartsWith(root + (root.EndsWith("]") ? " " : "/"), StringComparison.OrdinalIgnoreCase)).Distinct(StringComparer.OrdinalIgnoreCase).OrderBy(d => d).ToList();
                if (!dirs.Contains(root, StringComparer.OrdinalIgnoreCase)) dirs.Insert(0, root);
                var results = new List<V.HostDatastoreBrowserSearchResults>();
                foreach (string dir in dirs)
                {
                    var entries = _files.Where(f => Dir(f.Key).Equals(dir, StringComparison.OrdinalIgnoreCase)).Select(f => (name: f.Key, size: f.Value, folder: false))
                        .Concat(dirs.Where(d => !d.Equals(dir, StringComparison.OrdinalIgnoreCase) && Dir(d).Equals(dir, StringComparison.OrdinalIgnoreCase)).Select(d => (name: d, size: 0L, folder: true)));
                    var found = new List<V.FileInfo>();
                    foreach (var e in entries)
                    {
                        string leaf = e.name.Substring(Math.Max(e.name.LastIndexOf('/'), e.name.IndexOf(']') + (e.name.IndexOf('/') < 0 ? 1 : 0)) + 1).Trim();
                        if (!patterns.Any(r => r.IsMatch(leaf))) continue;
                        V.FileInfo fi;
                        if (e.folder) fi = new V.FolderFileInfo();
                        else if (leaf.EndsWith(".vmdk") && queries.Any(q => q is V.VmDiskFileQuery))
                        {
                            if (leaf.EndsWith("-flat.vmdk") || leaf.EndsWith("-delta.vmdk")) continue;
                            var disk = All("VirtualMachine").SelectMany(vm => Disks(Config(vm))).FirstOrDefault(d => Chain(d).Contains(e.name, StringComparer.OrdinalIgnoreCase));
                            fi = new V.VmDiskFileInfo { capacityKb = disk?.capacityInKB ?? (_files.TryGetValue(Flat(e.name), out long s) ? s >> 10 : 0), capacityKbSpecified = true, diskType = "VirtualDiskFlatVer2BackingInfo" };
                        }
                        else if (leaf.EndsWith(".vmx") && queries.Any(q => q is V.VmConfigFileQuery)) fi = new V.VmConfigFileInfo();
                        else if (queries.Length > 0 && !queries.Any(q => q.GetType() == typeof(V.FileQuery)) && !(leaf.EndsWith(".iso") && queries.Any(q => q is V.IsoImageFileQuery)) && !(leaf.EndsWith(".flp") && queries.Any(q => q is V.FloppyImageFileQuery)) && !(e.folder && queries.Any(q => q is V.FolderFileQuery))) continue;
                        else fi = new V.FileInfo();
                        fi.path = leaf;
                        if (searchSpec?.details?.fileSize != false) { fi.fileSize = e.size; fi.fileSizeSpecified = true; }
                        if (searchSpec?.details?.modification != false) { fi.modification = DateTime.Now; fi.modificationSpecified = true; }
                        found.Add(fi);
                    }
                    results.Add(new V.HostDatastoreBrowserSearchResults { datastore = ds.Ref, folderPath = dir.EndsWith("]") ? dir : dir + "/", file = found.Count == 0 ? null : found.ToArray() });
                }
                return results.ToArray();
            });

        #endregion

        #region SearchIndex

        IEnumerable<Mo> Under(V.ManagedObjectReference datacenter) => datacenter == null ? _mos.Values.Distinct() : Descendants(Get(datacenter));
        IEnumerable<Mo> Descendants(Mo mo)
        {
            var seen = new List<Mo> { mo };
            for (int i = 0; i < seen.Count; i++) seen.AddRange(Children(seen[i]).Where(c => !seen.Contains(c)).ToList());
            return seen;
        }

        public V.ManagedObjectReference FindByUuid(V.ManagedObjectReference _this, V.ManagedObjectReference datacenter, string uuid, bool vmSearch)
            => Under(datacenter).FirstOrDefault(m => vmSearch ? m.Type == "VirtualMachine" && string.Equals(Config(m).uuid, uuid, StringComparison.OrdinalIgnoreCase) : m.Type == "HostSystem" && string.Equals(m["hardware.systemInfo.uuid"] as string, uuid, StringComparison.OrdinalIgnoreCase))?.Ref;

        public V.ManagedObjectReference FindByIp(V.ManagedObjectReference _this, V.ManagedObjectReference datacenter, string ip, bool vmSearch)
            => Under(datacenter).FirstOrDefault(m => vmSearch ? m.Type == "VirtualMachine" && ((V.GuestInfo)m["guest"]).ipAddress == ip : m.Type == "HostSystem" && ((string)m["_ip"] == ip || m.Name == ip))?.Ref;

        public V.ManagedObjectReference FindByDnsName(V.ManagedObjectReference _this, V.ManagedObjectReference datacenter, string dnsName, bool vmSearch)
            => Under(datacenter).FirstOrDefault(m => vmSearch
                ? m.Type == "VirtualMachine" && string.Equals(((V.GuestInfo)m["guest"]).hostName, dnsName, StringComparison.OrdinalIgnoreCase)
                : m.Type == "HostSystem" && (string.Equals(m.Name, dnsName, StringComparison.OrdinalIgnoreCase) || string.Equals(m["config.network.dnsConfig.hostName"] as string, dnsName, StringComparison.OrdinalIgnoreCase)
                    || string.Equals(m["config.network.dnsConfig.hostName"] + "." + m["config.network.dnsConfig.domainName"], dnsName, StringComparison.OrdinalIgnoreCase)))?.Ref;

        public V.ManagedObjectReference FindByInventoryPath(V.ManagedObjectReference _this, string inventoryPath)
        {
            Mo at = _root;
            foreach (string part in (inventoryPath ?? "").Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
                if ((at = Children(at).FirstOrDefault(c => c.Name == Uri.UnescapeDataString(part))) == null) return null;
            return at.Ref;
        }

        #endregion

        #region Host accounts, firewall, events

        public void CreateUser(V.ManagedObjectReference _this, V.HostAccountSpec user)
        {
            if (_users.ContainsKey(user.id)) throw Fault("AlreadyExists", "The specified key, name, or identifier '" + user.id + "' already exists.");
            var p = user as V.HostPosixAccountSpec;
            _users[user.id] = new User { Password = user.password ?? "", Login = true, Id = p != null && p.posixIdSpecified ? p.posixId : 500 + _users.Count, Shell = p != null && p.shellAccess };
        }

        public void UpdateUser(V.ManagedObjectReference _this, V.HostAccountSpec user)
        {
            if (!_users.TryGetValue(user.id, out var u)) throw Fault("UserNotFound", "The user " + user.id + " was not found.");
            if (user.password != null) u.Password = user.password;
            if (user is V.HostPosixAccountSpec p) { u.Shell = p.shellAccess; if (p.posixIdSpecified) u.Id = p.posixId; }
        }

        public void AssignUserToGroup(V.ManagedObjectReference _this, string user, string group)
        {
            if (!_users.TryGetValue(user, out var u)) throw Fault("UserNotFound", "The user " + user + " was not found.");
            if (!_users.ContainsKey(group)) _users[group] = new User { Group = true, Id = 100 + _users.Count };
            if (!u.Groups.Add(group)) throw Fault("AlreadyExists", "The user " + user + " is already a member of " + group + ".");
        }

        public V.UserSearchResult[] RetrieveUserGroups(V.ManagedObjectReference _this, string domain, string searchStr, string belongsToGroup, string belongsToUser, bool exactMatch, bool findUsers, bool findGroups)
        {
            var found = _users.Where(u => (u.Value.Group ? findGroups : findUsers)
                    && (exactMatch ? string.Equals(u.Key, searchStr, StringComparison.OrdinalIgnoreCase) : u.Key.IndexOf(searchStr ?? "", StringComparison.OrdinalIgnoreCase) >= 0)
                    && (belongsToGroup == null || u.Value.Groups.Contains(belongsToGroup))
                    && (belongsToUser == null || (_users.TryGetValue(belongsToUser, out var m) && m.Groups.Contains(u.Key))))
                .Select(u => (V.UserSearchResult)new V.PosixUserSearchResult { principal = u.Key, fullName = u.Key, group = u.Value.Group, id = u.Value.Id, shellAccess = u.Value.Shell, shellAccessSpecified = !u.Value.Group }).ToArray();
            return found.Length == 0 ? null : found;
        }

        void Ruleset(V.ManagedObjectReference firewall, string id, bool enabled)
        {
            var host = Get((V.ManagedObjectReference)Get(firewall)["_host"]);
            var rule = ((V.HostFirewallRuleset[])host["config.firewall.ruleset"]).FirstOrDefault(r => r.key == id) ?? throw Fault("NotFound", "The object or item referred to could not be found: ruleset " + id);
            rule.enabled = enabled;
        }

        public void EnableRuleset(V.ManagedObjectReference _this, string id) => Ruleset(_this, id, true);
        public void DisableRuleset(V.ManagedObjectReference _this, string id) => Ruleset(_this, id, false);

        public void LogUserEvent(V.ManagedObjectReference _this, V.ManagedObjectReference entity, string msg) => Post(new V.Event { fullFormattedMessage = msg }, Get(entity));

        /// <summary>Posts an event on the EventManager: its latestEvent, which the product's monitors wait on.</summary>
        void Post(V.Event e, Mo mo)
        {
            var manager = Find("eventManager");
            var events = (List<V.Event>)manager["_events"] ?? new List<V.Event>();
            e.key = e.chainId = events.Count + 1; e.createdTime = DateTime.Now; e.userName = UserName;
            if (mo?.Type == "VirtualMachine") e.vm = new V.VmEventArgument { vm = mo.Ref, name = mo.Name };
            if (mo?.Type == "HostSystem") e.host = new V.HostEventArgument { host = mo.Ref, name = mo.Name };
            if (mo?.Type == "VirtualMachine" && Find(Runtime(mo).host?.Value) is Mo host) e.host = new V.HostEventArgument { host = host.Ref, name = host.Name };
            e.fullFormattedMessage = e.fullFormattedMessage ?? e.GetType().Name + " " + mo?.Name;
            events.Add(e);
            manager["_events"] = events;
            manager["latestEvent"] = e;
        }

        #endregion

        #region Performance counters

        static readonly (int id, string group, string name, string unit)[] Counters = { (1, "cpu", "usage", "percent"), (2, "cpu", "usagemhz", "megaHertz"), (3, "mem", "usage", "percent"), (4, "mem", "consumed", "kiloBytes"), (5, "disk", "usage", "kiloBytesPerSecond"), (6, "net", "usage", "kiloBytesPerSecond") };

        public V.PerfCounterInfo[] QueryPerfCounter(V.ManagedObjectReference _this, int[] counterId)
            => Counters.Where(c => counterId == null || counterId.Contains(c.id)).Select(c => new V.PerfCounterInfo
            {
                key = c.id, nameInfo = new V.ElementDescription { key = c.name, label = c.name, summary = c.name }, groupInfo = new V.ElementDescription { key = c.group, label = c.group, summary = c.group },
                unitInfo = new V.ElementDescription { key = c.unit, label = c.unit, summary = c.unit }, rollupType = "average", statsType = "rate", level = 1,
            }).ToArray();

        public V.PerfMetricId[] QueryAvailablePerfMetric(V.ManagedObjectReference _this, V.ManagedObjectReference entity, DateTime beginTime, bool beginTimeSpecified, DateTime endTime, bool endTimeSpecified, int intervalId, bool intervalIdSpecified)
        {
            Get(entity);
            return Counters.Select(c => new V.PerfMetricId { counterId = c.id, instance = "" }).ToArray();
        }

        /// <summary>One sample per asked counter, from the entity's state (memory of a running VM, its host's share).</summary>
        long Sample(Mo mo, int counter)
        {
            bool on = mo.Type == "HostSystem" || (mo.Type == "VirtualMachine" && Runtime(mo).powerState == V.VirtualMachinePowerState.poweredOn);
            if (!on) return 0;
            var vms = mo.Type == "HostSystem" ? ((V.ManagedObjectReference[])mo["vm"] ?? new V.ManagedObjectReference[0]).Select(r => Find(r.Value)).Where(v => v != null && Runtime(v).powerState == V.VirtualMachinePowerState.poweredOn).ToList() : new List<Mo> { mo };
            long memKb = vms.Sum(v => (long)Config(v).hardware.memoryMB << 10);
            var host = mo.Type == "HostSystem" ? mo : Find(Runtime(mo).host.Value);
            long hostKb = (long)host["hardware.memorySize"] >> 10;
            switch (counter) { case 3: return hostKb == 0 ? 0 : memKb * 10000 / hostKb; case 4: return memKb; default: return 0; }
        }

        public V.PerfEntityMetricBase[] QueryPerf(V.ManagedObjectReference _this, V.PerfQuerySpec[] querySpec)
            => (querySpec ?? new V.PerfQuerySpec[0]).Select(q =>
            {
                var mo = Get(q.entity);
                var ids = q.metricId ?? QueryAvailablePerfMetric(_this, q.entity, DateTime.MinValue, false, DateTime.MinValue, false, 20, true);
                return (V.PerfEntityMetricBase)new V.PerfEntityMetric
                {
                    entity = mo.Ref, sampleInfo = new[] { new V.PerfSampleInfo { timestamp = DateTime.Now, interval = q.intervalIdSpecified ? q.intervalId : 20 } },
                    value = ids.Select(id => (V.PerfMetricSeries)new V.PerfMetricIntSeries { id = id, value = new[] { Sample(mo, id.counterId) } }).ToArray(),
                };
            }).ToArray();

        #endregion

        #region Licences (VMware's own assignments to hosts, as the inventory file states them)

        public V.LicenseAssignmentManagerLicenseAssignment[] QueryAssignedLicenses(V.ManagedObjectReference _this, string entityId)
            => All("HostSystem").Where(h => entityId == null || h.Id == entityId).Select(h =>
            {
                var l = h["_license"] as XmlNode;
                return new V.LicenseAssignmentManagerLicenseAssignment
                {
                    entityId = h.Id, scope = "VirtualCenter", entityDisplayName = h.Name,
                    assignedLicense = new V.LicenseManagerLicenseInfo
                    {
                        licenseKey = l == null ? "00000-00000-00000-00000-00000" : Attr(l, "key", ""), editionKey = l == null ? "eval" : Attr(l, "edition", "eval"),
                        name = l == null ? "Evaluation Mode" : Attr(l, "name", ""), costUnit = "cpuPackage", total = (int)(l == null ? 0 : Num(l, "total", 0)), used = (short)h["hardware.cpuInfo.numCpuPackages"],
                    },
                };
            }).ToArray();

        #endregion

        #region OVF import

        static XmlDocument Ovf(string descriptor)
        {
            var doc = new XmlDocument();
            try { doc.LoadXml(descriptor); }
            catch (XmlException e) { throw Fault("InvalidArgument", "A specified parameter was not correct: ovfDescriptor (" + e.Message + ")"); }
            return doc;
        }

        static IEnumerable<XmlElement> Els(XmlNode n, string local) => n.SelectNodes(".//*[local-name()='" + local + "']").Cast<XmlElement>();
        static string OvfAttr(XmlElement e, string local) => e.Attributes.Cast<XmlAttribute>().FirstOrDefault(a => a.LocalName == local)?.Value;
        static long Capacity(XmlElement disk)
        {
            long cap = long.TryParse(OvfAttr(disk, "capacity"), out long c) ? c : 0;
            string units = OvfAttr(disk, "capacityAllocationUnits") ?? "byte";
            var m = Regex.Match(units, @"2\^(\d+)");
            return m.Success ? cap << int.Parse(m.Groups[1].Value) : cap;
        }

        public V.OvfParseDescriptorResult ParseDescriptor(V.ManagedObjectReference _this, string ovfDescriptor, V.OvfParseDescriptorParams pdp)
        {
            var doc = Ovf(ovfDescriptor);
            var disks = Els(doc, "Disk").ToList();
            return new V.OvfParseDescriptorResult
            {
                defaultEntityName = Els(doc, "VirtualSystem").Select(v => OvfAttr(v, "id")).FirstOrDefault(),
                network = Els(doc, "Network").Select(n => new V.OvfNetworkInfo { name = OvfAttr(n, "name"), description = n.InnerText.Trim() }).ToArray(),
                eula = Els(doc, "License").Select(l => l.InnerText).ToArray(),
                approximateDownloadSize = Els(doc, "File").Sum(f => long.TryParse(OvfAttr(f, "size"), out long s) ? s : 0),
                approximateFlatDeploymentSize = disks.Sum(Capacity),
                approximateSparseDeploymentSize = disks.Sum(d => long.TryParse(OvfAttr(d, "populatedSize"), out long s) ? s : Capacity(d)),
            };
        }

        public V.OvfCreateImportSpecResult CreateImportSpec(V.ManagedObjectReference _this, string ovfDescriptor, V.ManagedObjectReference resourcePool, V.ManagedObjectReference datastore, V.OvfCreateImportSpecParams cisp)
        {
            var doc = Ovf(ovfDescriptor);
            var ds = Get(datastore);
            var system = Els(doc, "VirtualSystem").FirstOrDefault() ?? throw Fault("InvalidArgument", "The OVF descriptor has no VirtualSystem.");
            string name = cisp?.entityName ?? OvfAttr(system, "id");
            var items = Els(system, "Item").ToList();
            string Rt(XmlElement i) => Els(i, "ResourceType").FirstOrDefault()?.InnerText.Trim();
            string Field(XmlElement i, string f) => Els(i, f).FirstOrDefault()?.InnerText.Trim();
            var devices = new List<V.VirtualDeviceConfigSpec> { new V.VirtualDeviceConfigSpec { operation = V.VirtualDeviceConfigSpecOperation.add, device = new V.VirtualLsiLogicController { key = 1000, busNumber = 0, sharedBus = V.VirtualSCSISharing.noSharing } } };
            var fileItems = new List<V.OvfFileItem>();
            var files = Els(doc, "File").ToDictionary(f => OvfAttr(f, "id") ?? "", f => f);
            int unit = 0;
            foreach (var disk in Els(doc, "Disk"))
            {
                int key = 2000 + unit;
                devices.Add(new V.VirtualDeviceConfigSpec { operation = V.VirtualDeviceConfigSpecOperation.add, fileOperation = V.VirtualDeviceConfigSpecFileOperation.create, fileOperationSpecified = true, device = new V.VirtualDisk { key = key, controllerKey = 1000, unitNumber = unit++, capacityInKB = Capacity(disk) >> 10, backing = new V.VirtualDiskFlatVer2BackingInfo { fileName = "[" + ds.Name + "]", diskMode = "persistent", thinProvisioned = cisp?.diskProvisioning == "thin" } } });
                if (files.TryGetValue(OvfAttr(disk, "fileRef") ?? "", out var f))
                    fileItems.Add(new V.OvfFileItem { deviceId = "/" + name + "/VirtualLsiLogicController0:" + (unit - 1), path = OvfAttr(f, "href"), size = long.TryParse(OvfAttr(f, "size"), out long s) ? s : 0, sizeSpecified = true, create = false });
            }
            foreach (var nic in items.Where(i => Rt(i) == "10"))
            {
                string net = Field(nic, "Connection");
                var mapped = cisp?.networkMapping?.FirstOrDefault(m => m.name == net)?.network;
                devices.Add(new V.VirtualDeviceConfigSpec { operation = V.VirtualDeviceConfigSpecOperation.add, device = new V.VirtualE1000 { key = -1, addressType = "generated", backing = new V.VirtualEthernetCardNetworkBackingInfo { deviceName = mapped == null ? net : Find(mapped.Value)?.Name, network = mapped } } });
            }
            var spec = new V.VirtualMachineConfigSpec
            {
                name = name, guestId = "otherGuest", files = new V.VirtualMachineFileInfo { vmPathName = "[" + ds.Name + "]" }, deviceChange = devices.ToArray(),
                numCPUs = int.TryParse(items.Where(i => Rt(i) == "3").Select(i => Field(i, "VirtualQuantity")).FirstOrDefault(), out int cpus) ? cpus : 1, numCPUsSpecified = true,
                memoryMB = long.TryParse(items.Where(i => Rt(i) == "4").Select(i => Field(i, "VirtualQuantity")).FirstOrDefault(), out long mem) ? mem : 256, memoryMBSpecified = true,
            };
            return new V.OvfCreateImportSpecResult { importSpec = new V.VirtualMachineImportSpec { configSpec = spec, resPoolEntity = resourcePool }, fileItem = fileItems.ToArray() };
        }

        static XmlNode[] LeaseState(string state)
        {
            var doc = new XmlDocument();
            var type = doc.CreateAttribute("xsi", "type", "http://www.w3.org/2001/XMLSchema-instance");
            type.Value = "HttpNfcLeaseState";
            return new XmlNode[] { type, doc.CreateTextNode(state) };
        }

        public V.ManagedObjectReference ImportVApp(V.ManagedObjectReference _this, V.ImportSpec spec, V.ManagedObjectReference folder, V.ManagedObjectReference host)
        {
            var vmSpec = spec as V.VirtualMachineImportSpec ?? throw Fault("InvalidArgument", "A specified parameter was not correct: spec");
            var pool = Get(_this);
            var dc = _mos.Values.First(m => m.Type == "Datacenter");
            var vm = NewVm(vmSpec.configSpec, folder == null ? Find(((V.ManagedObjectReference)dc["vmFolder"]).Value) : Get(folder), pool, host == null ? null : Get(host));
            var lease = Add("HttpNfcLease", "session[" + Guid.NewGuid().ToString("N") + "]", null, null, null);
            lease["info"] = new V.HttpNfcLeaseInfo
            {
                lease = lease.Ref, entity = vm.Ref, leaseTimeout = 300, totalDiskCapacityInKB = Disks(Config(vm)).Sum(d => d.capacityInKB),
                deviceUrl = Disks(Config(vm)).Select((d, i) => new V.HttpNfcLeaseDeviceUrl { key = "/" + vm.Id + "/VirtualLsiLogicController0:" + d.unitNumber, importKey = "/" + Config(vm).name + "/VirtualLsiLogicController0:" + d.unitNumber, url = "http://*:8904/nfc/" + lease.Id + "/disk-" + i + ".vmdk", disk = true, diskSpecified = true, targetId = ((V.VirtualDeviceFileBackingInfo)d.backing).fileName }).ToArray(),
            };
            lease["state"] = LeaseState("ready");
            lease["initializeProgress"] = 100;
            lease["_vm"] = vm.Ref;
            vm["_ip"] = ApplianceAddress;
            StartFileAccess();
            return lease.Ref;
        }

        public void HttpNfcLeaseProgress(V.ManagedObjectReference _this, int percent) => Get(_this)["transferProgress"] = percent;

        public void HttpNfcLeaseComplete(V.ManagedObjectReference _this) => Get(_this)["state"] = LeaseState("done");

        public void HttpNfcLeaseAbort(V.ManagedObjectReference _this, V.LocalizedMethodFault fault)
        {
            var lease = Get(_this);
            lease["state"] = LeaseState("error");
            lease["error"] = fault;
            if (Find(((V.ManagedObjectReference)lease["_vm"]).Value) is Mo vm) Destroy_Task(vm.Ref);
        }

        #endregion

        public V.ManagedObjectReference ReconfigureComputeResource_Task(V.ManagedObjectReference _this, V.ClusterConfigSpecEx spec, bool modify) => Task("ReconfigureComputeResource_Task", _this, () =>
        {
            var cluster = Get(_this);
            var list = modify ? ((V.ClusterDrsVmConfigInfo[])cluster["configurationEx.drsVmConfig"] ?? new V.ClusterDrsVmConfigInfo[0]).ToList() : new List<V.ClusterDrsVmConfigInfo>();
            foreach (var s in spec?.drsVmConfigSpec ?? new V.ClusterDrsVmConfigSpec[0])
            {
                string key = s.info?.key?.Value ?? (s.removeKey as V.ManagedObjectReference)?.Value;
                list.RemoveAll(i => i.key.Value == key);
                if (s.operation != V.ArrayUpdateOperation.remove) list.Add(s.info);
            }
            cluster["configurationEx.drsVmConfig"] = list.ToArray();
            return null;
        });
    }
}
