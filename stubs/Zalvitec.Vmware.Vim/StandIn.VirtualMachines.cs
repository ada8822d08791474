// Stands in for VMware's vSphere API: the in-memory vCenter's virtual machine calls (create, reconfigure, relocate,
// register, unregister, power, snapshots, destroy, changed block tracking); tasks finish at once.
using System;
using System.Collections.Generic;
using System.Linq;
using V = Zalvitec.Vmware.Vim50;

namespace Zalvitec.Vmware.StandIn
{
    internal sealed partial class VCenter
    {
        readonly Dictionary<string, V.VirtualMachineConfigInfo> _unregistered = new Dictionary<string, V.VirtualMachineConfigInfo>(StringComparer.OrdinalIgnoreCase);

        static V.VirtualMachineConfigInfo Config(Mo vm) => (V.VirtualMachineConfigInfo)vm["config"];
        static IEnumerable<V.VirtualDisk> Disks(V.VirtualMachineConfigInfo c) => (c.hardware.device ?? new V.VirtualDevice[0]).OfType<V.VirtualDisk>();
        static string Dir(string path) { int i = path.LastIndexOf('/'); return i < 0 ? path.Substring(0, path.IndexOf(']') + 1) : path.Substring(0, i); }
        static string DsName(string path) => path != null && path.StartsWith("[") && path.IndexOf(']') > 0 ? path.Substring(1, path.IndexOf(']') - 1) : null;
        static T Copy<T>(T o) => (T)VimConvert.Clone(o);

        IEnumerable<Mo> Children(Mo mo)
        {
            string[] props = mo.Type == "Folder" ? new[] { "childEntity" } : mo.Type == "Datacenter" ? new[] { "vmFolder", "hostFolder", "datastoreFolder", "networkFolder" }
                : IsA(mo.Type, "ComputeResource") ? new[] { "host", "resourcePool" } : IsA(mo.Type, "ResourcePool") ? new[] { "resourcePool", "vm" } : new string[0];
            foreach (string p in props)
            {
                object v = mo[p];
                foreach (var r in v as V.ManagedObjectReference[] ?? (v is V.ManagedObjectReference one ? new[] { one } : new V.ManagedObjectReference[0]))
                    if (Find(r.Value) is Mo c) yield return c;
            }
        }

        Mo NewVm(V.VirtualMachineConfigSpec spec, Mo folder, Mo pool, Mo host)
        {
            if (string.IsNullOrEmpty(spec.name)) throw Fault("InvalidArgument", "A specified parameter was not correct: spec.name");
            if (folder?.Id == "ha-folder-vm" && _agent != null) folder = Find(((Dictionary<string, string>)_agent["_haAlias"]).First(a => a.Value == "ha-folder-vm").Key);
            if (host == null && _agent != null) host = _agent;
            if (host == null) host = pool?["owner"] is V.ManagedObjectReference owner ? Find(((V.ManagedObjectReference[])Find(owner.Value)["host"])[0].Value) : All("HostSystem").First();
            if (pool == null) pool = Find(((V.ManagedObjectReference)Find(((V.ManagedObjectReference)host["parent"]).Value)["resourcePool"]).Value);
            string path = spec.files?.vmPathName;
            string ds = DsName(path) ?? Find(((V.ManagedObjectReference[])host["datastore"])[0].Value).Name;
            if (string.IsNullOrEmpty(path) || path.TrimEnd(' ', '/').EndsWith("]")) path = "[" + ds + "] " + spec.name + "/" + spec.name + ".vmx";
            if (All("VirtualMachine").Any(x => Config(x).files.vmPathName == path) || _files.ContainsKey(path)) throw Fault("FileAlreadyExists", "The file " + path + " already exists");
            var c = new V.VirtualMachineConfigInfo
            {
                name = spec.name, guestId = spec.guestId ?? "otherGuest", guestFullName = GuestFullName(spec.guestId ?? "otherGuest"), version = spec.version ?? DefaultHardware(),
                uuid = spec.uuid ?? Guid.NewGuid().ToString(), instanceUuid = Guid.NewGuid().ToString(), annotation = spec.annotation, changeVersion = DateTime.Now.ToString("o"),
                modified = DateTime.Now, files = new V.VirtualMachineFileInfo { vmPathName = path, snapshotDirectory = Dir(path) + "/", suspendDirectory = Dir(path) + "/", logDirectory = Dir(path) + "/" },
                hardware = new V.VirtualHardware { numCPU = spec.numCPUsSpecified || spec.numCPUs > 0 ? Math.Max(1, spec.numCPUs) : 1, memoryMB = (int)(spec.memoryMBSpecified || spec.memoryMB > 0 ? spec.memoryMB : 256), device = DefaultDevices() },
                flags = new V.VirtualMachineFlagInfo(), tools = new V.ToolsConfigInfo(), extraConfig = spec.extraConfig ?? new V.OptionValue[0], changeTrackingEnabled = spec.changeTrackingEnabled, changeTrackingEnabledSpecified = true,
                cpuAllocation = new V.ResourceAllocationInfo { reservation = 0, limit = -1, shares = new V.SharesInfo { level = V.SharesLevel.normal, shares = 1000 } },
                memoryAllocation = new V.ResourceAllocationInfo { reservation = 0, limit = -1, shares = new V.SharesInfo { level = V.SharesLevel.normal, shares = 10240 } },
            };
            var vm = Add("VirtualMachine", "vm-" + (++_next), spec.name, folder, "childEntity");
            vm["config"] = c;
            vm["runtime"] = new V.VirtualMachineRuntimeInfo { host = host.Ref, connectionState = V.VirtualMachineConnectionState.connected, powerState = V.VirtualMachinePowerState.poweredOff };
            vm["guest"] = new V.GuestInfo { guestId = c.guestId, guestFullName = c.guestFullName, toolsStatus = "toolsNotRunning", guestState = "notRunning", hostName = spec.name };
            vm["resourcePool"] = pool.Ref;
            vm["_deltaSeq"] = 0;
            AddRef(pool, "vm", vm);
            AddRef(host, "vm", vm);
            _files[path] = 3 << 10;
            _files[Dir(path) + "/" + spec.name + ".nvram"] = 8 << 10;
            _dirs.Add(Dir(path));
            ApplyDevices(vm, spec.deviceChange);
            c.datastoreUrl = All("Datastore").Where(x => x.Name == DsName(path) || Disks(c).Any(d => DsName(((V.VirtualDeviceFileBackingInfo)d.backing).fileName) == x.Name))
                .Select(x => new V.VirtualMachineConfigInfoDatastoreUrlPair { name = x.Name, url = ((V.DatastoreInfo)x["info"]).url }).ToArray();
            Changed(vm);
            return vm;
        }

        string DefaultHardware() => string.CompareOrdinal(_apiVersion, "5.0") >= 0 ? "vmx-08" : string.CompareOrdinal(_apiVersion, "4.0") >= 0 ? "vmx-07" : "vmx-04";

        static V.VirtualDevice[] DefaultDevices() => new V.VirtualDevice[]
        {
            new V.VirtualIDEController { key = 200, busNumber = 0, deviceInfo = new V.Description { label = "IDE 0", summary = "IDE 0" } },
            new V.VirtualIDEController { key = 201, busNumber = 1, deviceInfo = new V.Description { label = "IDE 1", summary = "IDE 1" } },
            new V.VirtualPS2Controller { key = 300, busNumber = 0, device = new[] { 600, 700 }, deviceInfo = new V.Description { label = "PS2 controller 0", summary = "PS2 controller 0" } },
            new V.VirtualPCIController { key = 100, busNumber = 0, device = new[] { 500 }, deviceInfo = new V.Description { label = "PCI controller 0", summary = "PCI controller 0" } },
            new V.VirtualSIOController { key = 400, busNumber = 0, deviceInfo = new V.Description { label = "SIO controller 0", summary = "SIO controller 0" } },
            new V.VirtualKeyboard { key = 600, controllerKey = 300, unitNumber = 0, deviceInfo = new V.Description { label = "Keyboard ", summary = "Keyboard" } },
            new V.VirtualPointingDevice { key = 700, controllerKey = 300, unitNumber = 1, deviceInfo = new V.Description { label = "Pointing device", summary = "Pointing device; Device" }, backing = new V.VirtualPointingDeviceDeviceBackingInfo { deviceName = "", hostPointingDevice = "autodetect", useAutoDetect = false } },
            new V.VirtualMachineVideoCard { key = 500, controllerKey = 100, unitNumber = 0, videoRamSizeInKB = 4096, numDisplays = 1, deviceInfo = new V.Description { label = "Video card ", summary = "Video card" } },
        };

        /// <summary>Adds, edits and removes devices; new disks get their files on the datastore.</summary>
        void ApplyDevices(Mo vm, V.VirtualDeviceConfigSpec[] changes)
        {
            var c = Config(vm);
            var devices = c.hardware.device.ToList();
            foreach (var ch in changes ?? new V.VirtualDeviceConfigSpec[0])
            {
                var d = ch.device;
                if (d == null) continue;
                var existing = devices.FirstOrDefault(x => x.key == d.key);
                if (ch.operation == V.VirtualDeviceConfigSpecOperation.remove)
                {
                    if (existing == null) throw Fault("InvalidDeviceSpec", "Invalid configuration for device '" + d.key + "'.");
                    devices.Remove(existing);
                    if (ch.fileOperationSpecified && ch.fileOperation == V.VirtualDeviceConfigSpecFileOperation.destroy && existing is V.VirtualDisk gone)
                        for (var b = gone.backing as V.VirtualDeviceFileBackingInfo; b != null; b = Parent(b)) DeleteDisk(b.fileName);
                    continue;
                }
                if (ch.operation == V.VirtualDeviceConfigSpecOperation.edit)
                {
                    if (existing == null) throw Fault("InvalidDeviceSpec", "Invalid configuration for device '" + d.key + "'.");
                    devices[devices.IndexOf(existing)] = d;
                    if (d is V.VirtualDisk ed && existing is V.VirtualDisk old && ed.capacityInKB > old.capacityInKB && ed.backing is V.VirtualDeviceFileBackingInfo eb)
                        _files[Flat(eb.fileName)] = ed.capacityInKB << 10;
                    continue;
                }
                if (d.key <= 0 || devices.Any(x => x.key == d.key))
                {
                    int start = d is V.VirtualDisk ? 2000 : d is V.VirtualController ? 1000 : d is V.VirtualEthernetCard ? 4000 : d is V.VirtualCdrom ? 3000 : d is V.VirtualFloppy ? 8000 : 9000;
                    d.key = start; while (devices.Any(x => x.key == d.key)) d.key++;
                }
                if (d.deviceInfo == null) d.deviceInfo = new V.Description { label = d.GetType().Name.Replace("Virtual", "") + " " + d.key, summary = d.GetType().Name };
                d.controllerKeySpecified = d.unitNumberSpecified = true; // as a vCenter reports them, so that a saved configuration keeps them
                if (d is V.VirtualEthernetCard nic && string.IsNullOrEmpty(nic.macAddress)) nic.macAddress = "00:50:56:" + string.Join(":", Guid.NewGuid().ToByteArray().Take(3).Select(x => (x & 0x3f).ToString("x2")));
                if (d is V.VirtualDisk disk && disk.backing is V.VirtualDeviceFileBackingInfo fb)
                {
                    if (string.IsNullOrEmpty(fb.fileName) || fb.fileName.TrimEnd(' ', '/').EndsWith("]"))
                    {
                        string ds = DsName(fb.fileName) ?? DsName(c.files.vmPathName);
                        string baseName = "[" + ds + "] " + c.name + "/" + c.name;
                        fb.fileName = baseName + ".vmdk";
                        for (int i = 1; _files.ContainsKey(fb.fileName); i++) fb.fileName = baseName + "_" + i + ".vmdk";
                    }
                    if (fb is V.VirtualDiskFlatVer2BackingInfo f2 && string.IsNullOrEmpty(f2.uuid)) f2.uuid = Guid.NewGuid().ToString();
                    if (ch.fileOperationSpecified && ch.fileOperation == V.VirtualDeviceConfigSpecFileOperation.create)
                    {
                        if (_files.ContainsKey(fb.fileName)) throw Fault("FileAlreadyExists", "The file " + fb.fileName + " already exists");
                        _files[fb.fileName] = 1 << 10;
                        _files[Flat(fb.fileName)] = disk.capacityInKB << 10;
                        _dirs.Add(Dir(fb.fileName));
                        UpdateFree(DsName(fb.fileName));
                    }
                    else if (!_files.ContainsKey(fb.fileName)) throw Fault("FileNotFound", "File " + fb.fileName + " was not found");
                    fb.datastore = All("Datastore").FirstOrDefault(x => x.Name == DsName(fb.fileName))?.Ref;
                    SetChangeId(c, disk);
                }
                if (devices.FirstOrDefault(x => x.key == d.controllerKey) is V.VirtualController ctl)
                    ctl.device = (ctl.device ?? new int[0]).Concat(new[] { d.key }).ToArray();
                devices.Add(d);
            }
            c.hardware.device = devices.ToArray();
        }

        static string Flat(string vmdk) => vmdk.Substring(0, vmdk.Length - 5) + (vmdk.Length > 12 && char.IsDigit(vmdk[vmdk.Length - 6]) && vmdk[vmdk.Length - 12] == '-' ? "-delta.vmdk" : "-flat.vmdk");
        static V.VirtualDeviceFileBackingInfo Parent(V.VirtualDeviceFileBackingInfo b) => (V.VirtualDeviceFileBackingInfo)b.GetType().GetField("parent")?.GetValue(b);

        void DeleteDisk(string vmdk)
        {
            _files.Remove(vmdk);
            _files.Remove(Flat(vmdk));
            UpdateFree(DsName(vmdk));
        }

        void SetChangeId(V.VirtualMachineConfigInfo c, V.VirtualDisk disk)
        {
            var f = disk.backing?.GetType().GetField("changeId");
            if (f != null) f.SetValue(disk.backing, c.changeTrackingEnabled ? "52 " + c.uuid.Replace("-", "").Substring(0, 16) + "/" + (++_next) : null);
        }

        /// <summary>Refreshes what follows from a VM's config: its datastores, networks and file layouts.</summary>
        void Changed(Mo vm)
        {
            var c = Config(vm);
            c.changeVersion = DateTime.Now.ToString("o");
            c.modified = DateTime.Now;
            vm["name"] = c.name;
            vm["capability.changeTrackingSupported"] = string.CompareOrdinal(c.version ?? "", "vmx-07") >= 0;
            var dss = new[] { DsName(c.files.vmPathName) }.Concat(Disks(c).Select(d => DsName((d.backing as V.VirtualDeviceFileBackingInfo)?.fileName))).Distinct()
                .Select(n => All("Datastore").FirstOrDefault(x => x.Name == n)).Where(x => x != null).ToList();
            foreach (var ds in All("Datastore")) { RemoveRef(ds, "vm", vm.Id); if (dss.Contains(ds)) AddRef(ds, "vm", vm); }
            vm["datastore"] = dss.Select(x => x.Ref).ToArray();
            vm["network"] = c.hardware.device.OfType<V.VirtualEthernetCard>().Select(n => (n.backing as V.VirtualEthernetCardNetworkBackingInfo)?.network).Where(r => r != null).ToArray();
            string dir = Dir(c.files.vmPathName);
            var snaps = SnapshotList(vm).ToList();
            vm["layout"] = new V.VirtualMachineFileLayout
            {
                configFile = new[] { c.name + ".vmsd", c.name + ".nvram" }, logFile = new[] { "vmware.log" }, swapFile = dir + "/" + c.name + ".vswp",
                disk = Disks(c).Select(d => new V.VirtualMachineFileLayoutDiskLayout { key = d.key, diskFile = Chain(d).ToArray() }).ToArray(),
                snapshot = snaps.Select(s => new V.VirtualMachineFileLayoutSnapshotLayout { key = s.snapshot, snapshotFile = new[] { dir + "/" + c.name + "-Snapshot" + s.id + ".vmsn" }.Concat(Disks(Config(Find(s.snapshot.Value))).SelectMany(Chain)).ToArray() }).ToArray(),
            };
            var files = new List<V.VirtualMachineFileLayoutExFileInfo>();
            int Key(string name, string type) { var e = files.FirstOrDefault(x => x.name == name); if (e == null) files.Add(e = new V.VirtualMachineFileLayoutExFileInfo { key = files.Count, name = name, type = type, size = _files.TryGetValue(name, out long s) ? s : 0 }); return e.key; }
            Key(c.files.vmPathName, "config"); Key(dir + "/" + c.name + ".nvram", "nvram"); Key(dir + "/vmware.log", "log");
            V.VirtualMachineFileLayoutExDiskLayout DiskEx(V.VirtualDisk d) => new V.VirtualMachineFileLayoutExDiskLayout { key = d.key, chain = Chain(d).Select(f => new V.VirtualMachineFileLayoutExDiskUnit { fileKey = new[] { Key(f, "diskDescriptor"), Key(Flat(f), "diskExtent") } }).ToArray() };
            vm["layoutEx"] = new V.VirtualMachineFileLayoutEx
            {
                disk = Disks(c).Select(DiskEx).ToArray(),
                snapshot = snaps.Select(s => new V.VirtualMachineFileLayoutExSnapshotLayout { key = s.snapshot, dataKey = Key(dir + "/" + c.name + "-Snapshot" + s.id + ".vmsn", "snapshotData"), disk = Disks(Config(Find(s.snapshot.Value))).Select(DiskEx).ToArray() }).ToArray(),
                file = files.ToArray(), timestamp = DateTime.Now,
            };
        }

        static IEnumerable<string> Chain(V.VirtualDisk d)
        {
            var list = new List<string>();
            for (var b = d.backing as V.VirtualDeviceFileBackingInfo; b != null; b = Parent(b)) list.Insert(0, b.fileName);
            return list;
        }

        Mo Vm(V.ManagedObjectReference r)
        {
            var vm = Get(r);
            if (vm.Type != "VirtualMachine") throw Fault("InvalidArgument", "A specified parameter was not correct: " + r.type);
            return vm;
        }

        static V.VirtualMachineRuntimeInfo Runtime(Mo vm) => (V.VirtualMachineRuntimeInfo)vm["runtime"];

        public V.ManagedObjectReference CreateVM_Task(V.ManagedObjectReference _this, V.VirtualMachineConfigSpec config, V.ManagedObjectReference pool, V.ManagedObjectReference host)
            => Task("CreateVM_Task", _this, () => { var vm = NewVm(config, Get(_this), Get(pool), host == null ? null : Get(host)); Post(new V.VmCreatedEvent(), vm); return vm.Ref; });

        public V.ManagedObjectReference ReconfigVM_Task(V.ManagedObjectReference _this, V.VirtualMachineConfigSpec spec) => Task("ReconfigVM_Task", _this, () =>
        {
            var vm = Vm(_this); var c = Config(vm);
            if (spec.name != null) c.name = spec.name;
            if (spec.annotation != null) c.annotation = spec.annotation;
            if (spec.guestId != null) { c.guestId = spec.guestId; c.guestFullName = GuestFullName(spec.guestId); }
            if (spec.version != null) c.version = spec.version;
            if (spec.numCPUsSpecified || spec.numCPUs > 0) c.hardware.numCPU = spec.numCPUs;
            if (spec.memoryMBSpecified || spec.memoryMB > 0) c.hardware.memoryMB = (int)spec.memoryMB;
            if (spec.changeTrackingEnabledSpecified) { c.changeTrackingEnabled = spec.changeTrackingEnabled; foreach (var d in Disks(c)) SetChangeId(c, d); }
            if (spec.flags != null) c.flags = spec.flags;
            if (spec.tools != null) c.tools = spec.tools;
            if (spec.cpuAllocation != null) c.cpuAllocation = spec.cpuAllocation;
            if (spec.memoryAllocation != null) c.memoryAllocation = spec.memoryAllocation;
            if (spec.files != null) c.files = spec.files;
            if (spec.extraConfig != null)
                c.extraConfig = (c.extraConfig ?? new V.OptionValue[0]).Where(o => !spec.extraConfig.Any(n => n.key == o.key)).Concat(spec.extraConfig.Where(n => n.value != null && n.value as string != "")).ToArray();
            ApplyDevices(vm, spec.deviceChange);
            Changed(vm); Post(new V.VmReconfiguredEvent { configSpec = spec }, vm);
            return null;
        });

        public V.ManagedObjectReference RelocateVM_Task(V.ManagedObjectReference _this, V.VirtualMachineRelocateSpec spec) => Task("RelocateVM_Task", _this, () =>
        {
            var vm = Vm(_this); var c = Config(vm); var rt = Runtime(vm);
            if (spec.host != null) { var host = Get(spec.host); RemoveRef(Find(rt.host.Value), "vm", vm.Id); rt.host = host.Ref; AddRef(host, "vm", vm); }
            if (spec.pool != null) { var pool = Get(spec.pool); RemoveRef(Find(((V.ManagedObjectReference)vm["resourcePool"]).Value), "vm", vm.Id); vm["resourcePool"] = pool.Ref; AddRef(pool, "vm", vm); }
            if (spec.datastore != null)
            {
                string to = Get(spec.datastore).Name;
                string Move(string path) { if (DsName(path) == to) return path; string n = "[" + to + "]" + path.Substring(path.IndexOf(']') + 1); foreach (var f in new[] { path, path.EndsWith(".vmdk") ? Flat(path) : null }.Where(x => x != null && _files.ContainsKey(x)).ToList()) { _files["[" + to + "]" + f.Substring(f.IndexOf(']') + 1)] = _files[f]; _files.Remove(f); } _dirs.Add(Dir(n)); return n; }
                string oldDir = Dir(c.files.vmPathName);
                foreach (var f in _files.Keys.Where(k => k.StartsWith(oldDir + "/") && !k.EndsWith(".vmdk")).ToList()) Move(f);
                c.files.vmPathName = Move(c.files.vmPathName);
                c.files.snapshotDirectory = c.files.suspendDirectory = c.files.logDirectory = Dir(c.files.vmPathName) + "/";
                foreach (var d in Disks(c))
                {
                    string target = spec.disk?.FirstOrDefault(l => l.diskId == d.key)?.datastore is V.ManagedObjectReference dr ? Get(dr).Name : to;
                    for (var b = d.backing as V.VirtualDeviceFileBackingInfo; b != null; b = Parent(b))
                    { string keep = to; to = target; b.fileName = Move(b.fileName); to = keep; b.datastore = All("Datastore").FirstOrDefault(x => x.Name == DsName(b.fileName))?.Ref; }
                }
                foreach (var ds in All("Datastore")) UpdateFree(ds);
            }
            Changed(vm); Post(new V.VmRelocatedEvent(), vm);
            return null;
        });

        public V.ManagedObjectReference RegisterVM_Task(V.ManagedObjectReference _this, string path, string name, bool asTemplate, V.ManagedObjectReference pool, V.ManagedObjectReference host) => Task("RegisterVM_Task", _this, () =>
        {
            if (!_files.ContainsKey(path)) throw Fault("NotFound", "The object or item referred to could not be found: " + path);
            if (All("VirtualMachine").Any(x => Config(x).files.vmPathName == path)) throw Fault("AlreadyExists", "The specified key, name, or identifier already exists: " + path);
            Mo h = host == null ? null : Get(host);
            var spec = new V.VirtualMachineConfigSpec { name = name ?? System.IO.Path.GetFileNameWithoutExtension(path), files = new V.VirtualMachineFileInfo { vmPathName = "[" + DsName(path) + "]" } };
            _files.Remove(path);
            try
            {
                var vm = NewVm(spec, Get(_this), pool == null ? null : Get(pool), h);
                var c = Config(vm);
                if (_unregistered.TryGetValue(path, out var saved))
                {
                    saved.files.vmPathName = path; saved.name = name ?? saved.name;
                    vm["config"] = saved; c = saved;
                    _unregistered.Remove(path);
                }
                c.files.vmPathName = path;
                c.template = asTemplate;
                Changed(vm); Post(new V.VmRegisteredEvent(), vm);
                return vm.Ref;
            }
            finally { _files[path] = 3 << 10; }
        });

        void Remove(Mo vm)
        {
            RemoveRef(Find(((V.ManagedObjectReference)vm["parent"]).Value), "childEntity", vm.Id);
            RemoveRef(Find(((V.ManagedObjectReference)vm["resourcePool"])?.Value), "vm", vm.Id);
            RemoveRef(Find(Runtime(vm).host?.Value), "vm", vm.Id);
            foreach (var ds in All("Datastore")) RemoveRef(ds, "vm", vm.Id);
            foreach (var s in SnapshotList(vm)) _mos.Remove(s.snapshot.Value);
            _mos.Remove(vm.Id);
        }

        public void UnregisterVM(V.ManagedObjectReference _this)
        {
            var vm = Vm(_this);
            if (Runtime(vm).powerState != V.VirtualMachinePowerState.poweredOff) throw Fault("InvalidPowerState", "The attempted operation cannot be performed in the current state (Powered on).");
            _unregistered[Config(vm).files.vmPathName] = Config(vm);
            Post(new V.VmRemovedEvent(), vm);
            Remove(vm);
        }

        public V.ManagedObjectReference Destroy_Task(V.ManagedObjectReference _this) => Task("Destroy_Task", _this, () =>
        {
            var mo = Get(_this);
            if (mo.Type != "VirtualMachine") { if (Children(mo).Any()) throw Fault("ResourceInUse", "The resource '" + mo.Name + "' is in use."); _mos.Remove(mo.Id); RemoveRef(Find(((V.ManagedObjectReference)mo["parent"])?.Value), "childEntity", mo.Id); return null; }
            if (Runtime(mo).powerState != V.VirtualMachinePowerState.poweredOff) throw Fault("InvalidPowerState", "The attempted operation cannot be performed in the current state (Powered on).");
            string dir = Dir(Config(mo).files.vmPathName);
            foreach (var d in Disks(Config(mo))) for (var b = d.backing as V.VirtualDeviceFileBackingInfo; b != null; b = Parent(b)) DeleteDisk(b.fileName);
            foreach (var f in _files.Keys.Where(k => k.StartsWith(dir + "/")).ToList()) _files.Remove(f);
            _dirs.Remove(dir);
            Post(new V.VmRemovedEvent(), mo);
            Remove(mo);
            UpdateFree(DsName(dir));
            return null;
        });

        void PowerOn(Mo vm)
        {
            var rt = Runtime(vm); var g = (V.GuestInfo)vm["guest"];
            rt.powerState = V.VirtualMachinePowerState.poweredOn; rt.bootTime = DateTime.Now; rt.bootTimeSpecified = true;
            g.toolsStatus = "toolsOk"; g.toolsRunningStatus = "guestToolsRunning"; g.guestState = "running"; g.ipAddress = vm["_ip"] as string;
            g.net = Config(vm).hardware.device.OfType<V.VirtualEthernetCard>().Select(n => new V.GuestNicInfo { macAddress = n.macAddress, connected = true, deviceConfigId = n.key, network = (n.backing as V.VirtualDeviceDeviceBackingInfo)?.deviceName, ipAddress = g.ipAddress == null ? null : new[] { g.ipAddress } }).ToArray();
            _files[Dir(Config(vm).files.vmPathName) + "/vmware.log"] = 64 << 10;
        }

        void PowerOff(Mo vm)
        {
            var rt = Runtime(vm); var g = (V.GuestInfo)vm["guest"];
            rt.powerState = V.VirtualMachinePowerState.poweredOff; rt.bootTimeSpecified = false;
            g.toolsStatus = "toolsNotRunning"; g.toolsRunningStatus = "guestToolsNotRunning"; g.guestState = "notRunning"; g.ipAddress = null; g.net = null;
        }

        public V.ManagedObjectReference PowerOnVM_Task(V.ManagedObjectReference _this, V.ManagedObjectReference host) => Task("PowerOnVM_Task", _this, () =>
        {
            var vm = Vm(_this);
            if (Runtime(vm).powerState == V.VirtualMachinePowerState.poweredOn) throw Fault("InvalidPowerState", "The attempted operation cannot be performed in the current state (Powered on).");
            if (Config(vm).template) throw Fault("NotSupported", "The operation is not supported on the object (template).");
            PowerOn(vm); Changed(vm); Post(new V.VmPoweredOnEvent(), vm);
            return null;
        });

        public V.ManagedObjectReference PowerOffVM_Task(V.ManagedObjectReference _this) => Task("PowerOffVM_Task", _this, () =>
        {
            var vm = Vm(_this);
            if (Runtime(vm).powerState == V.VirtualMachinePowerState.poweredOff) throw Fault("InvalidPowerState", "The attempted operation cannot be performed in the current state (Powered off).");
            PowerOff(vm); Changed(vm); Post(new V.VmPoweredOffEvent(), vm);
            return null;
        });

        public void ShutdownGuest(V.ManagedObjectReference _this)
        {
            var vm = Vm(_this);
            if (((V.GuestInfo)vm["guest"]).toolsStatus != "toolsOk") throw Fault("ToolsUnavailable", "Cannot complete operation because VMware Tools is not running in this virtual machine.");
            PowerOff(vm); Changed(vm); Post(new V.VmPoweredOffEvent(), vm);
        }

        public void Reload(V.ManagedObjectReference _this) => Changed(Vm(_this));

        public void MarkAsTemplate(V.ManagedObjectReference _this)
        {
            var vm = Vm(_this);
            if (Runtime(vm).powerState != V.VirtualMachinePowerState.poweredOff) throw Fault("InvalidPowerState", "The attempted operation cannot be performed in the current state (Powered on).");
            Config(vm).template = true;
            RemoveRef(Find(((V.ManagedObjectReference)vm["resourcePool"]).Value), "vm", vm.Id);
            Changed(vm);
        }

        public void MarkAsVirtualMachine(V.ManagedObjectReference _this, V.ManagedObjectReference pool, V.ManagedObjectReference host)
        {
            var vm = Vm(_this); var p = Get(pool);
            if (!Config(vm).template) throw Fault("NotSupported", "The operation is not supported on the object (not a template).");
            Config(vm).template = false;
            vm["resourcePool"] = p.Ref; AddRef(p, "vm", vm);
            if (host != null) Runtime(vm).host = Get(host).Ref;
            Changed(vm);
        }

        public V.ManagedObjectReference Rename_Task(V.ManagedObjectReference _this, string newName) => Task("Rename_Task", _this, () =>
        {
            var mo = Get(_this);
            mo["name"] = newName;
            if (mo.Type == "VirtualMachine") { Config(mo).name = newName; Changed(mo); Post(new V.VmRenamedEvent { newName = newName }, mo); }
            return null;
        });

        public V.ManagedObjectReference UpgradeVM_Task(V.ManagedObjectReference _this, string version) => Task("UpgradeVM_Task", _this, () =>
        {
            var vm = Vm(_this); var c = Config(vm);
            version = version ?? DefaultHardware();
            if (Runtime(vm).powerState != V.VirtualMachinePowerState.poweredOff) throw Fault("InvalidPowerState", "The attempted operation cannot be performed in the current state (Powered on).");
            if (string.CompareOrdinal(c.version, version) >= 0) throw Fault("AlreadyUpgraded", "Virtual machine compatibility is already up-to-date.");
            c.version = version; Changed(vm);
            return null;
        });

        public void MountToolsInstaller(V.ManagedObjectReference _this)
        {
            var vm = Vm(_this);
            if (Runtime(vm).powerState != V.VirtualMachinePowerState.poweredOn) throw Fault("InvalidPowerState", "The attempted operation cannot be performed in the current state (Powered off).");
            vm["runtime.toolsInstallerMounted"] = true;
        }

        #region Snapshots

        IEnumerable<V.VirtualMachineSnapshotTree> SnapshotList(Mo vm)
        {
            var stack = new Stack<V.VirtualMachineSnapshotTree>(((V.VirtualMachineSnapshotInfo)vm["snapshot"])?.rootSnapshotList ?? new V.VirtualMachineSnapshotTree[0]);
            while (stack.Count > 0) { var t = stack.Pop(); yield return t; foreach (var c in t.childSnapshotList ?? new V.VirtualMachineSnapshotTree[0]) stack.Push(c); }
        }

        Mo Snapshot(Mo vm, string name, string description, bool memory, bool quiesce)
        {
            var c = Config(vm);
            var snap = Add("VirtualMachineSnapshot", "snapshot-" + (++_next), null, null, null);
            snap["config"] = Copy(c);
            snap["_vm"] = vm.Ref;
            var info = (V.VirtualMachineSnapshotInfo)vm["snapshot"] ?? new V.VirtualMachineSnapshotInfo();
            var node = new V.VirtualMachineSnapshotTree { snapshot = snap.Ref, vm = vm.Ref, name = name, description = description, id = _next, createTime = DateTime.Now, state = Runtime(vm).powerState, quiesced = quiesce };
            var current = SnapshotList(vm).FirstOrDefault(t => t.snapshot.Value == info.currentSnapshot?.Value);
            if (current == null) info.rootSnapshotList = (info.rootSnapshotList ?? new V.VirtualMachineSnapshotTree[0]).Concat(new[] { node }).ToArray();
            else current.childSnapshotList = (current.childSnapshotList ?? new V.VirtualMachineSnapshotTree[0]).Concat(new[] { node }).ToArray();
            info.currentSnapshot = snap.Ref;
            vm["snapshot"] = info;
            _files[Dir(c.files.vmPathName) + "/" + c.name + "-Snapshot" + node.id + ".vmsn"] = memory && Runtime(vm).powerState == V.VirtualMachinePowerState.poweredOn ? (long)c.hardware.memoryMB << 20 : 32 << 10;
            _files[Dir(c.files.vmPathName) + "/" + c.name + ".vmsd"] = 1 << 10;
            NewDeltas(vm);
            Changed(vm);
            return snap;
        }

        /// <summary>Puts every disk of the VM on a new delta file whose parent is its present backing.</summary>
        void NewDeltas(Mo vm)
        {
            var c = Config(vm);
            foreach (var d in Disks(c))
            {
                if (!(d.backing is V.VirtualDeviceFileBackingInfo b)) continue;
                int seq = (int)vm["_deltaSeq"] + 1; vm["_deltaSeq"] = seq;
                var delta = Copy(b);
                string baseName = Chain(d).First();
                delta.fileName = baseName.Substring(0, baseName.Length - 5) + "-" + seq.ToString("000000") + ".vmdk";
                delta.GetType().GetField("parent")?.SetValue(delta, b);
                d.backing = delta;
                _files[delta.fileName] = 1 << 10;
                _files[Flat(delta.fileName)] = 16 << 20;
                SetChangeId(c, d);
                UpdateFree(DsName(delta.fileName));
            }
        }

        public V.ManagedObjectReference CreateSnapshot_Task(V.ManagedObjectReference _this, string name, string description, bool memory, bool quiesce) => Task("CreateSnapshot_Task", _this, () =>
        {
            var vm = Vm(_this);
            if (quiesce && Runtime(vm).powerState == V.VirtualMachinePowerState.poweredOn && ((V.GuestInfo)vm["guest"]).toolsStatus != "toolsOk") throw Fault("ToolsUnavailable", "Cannot create a quiesced snapshot because VMware Tools is not running.");
            return Snapshot(vm, name, description, memory, quiesce).Ref;
        });

        (Mo vm, Mo snap, V.VirtualMachineSnapshotTree node) SnapshotOf(V.ManagedObjectReference r)
        {
            var snap = Get(r);
            var vm = Get((V.ManagedObjectReference)snap["_vm"]);
            return (vm, snap, SnapshotList(vm).First(t => t.snapshot.Value == snap.Id));
        }

        public V.ManagedObjectReference RemoveSnapshot_Task(V.ManagedObjectReference _this, bool removeChildren) => RemoveSnapshot_Task(_this, removeChildren, true, true);

        public V.ManagedObjectReference RemoveSnapshot_Task(V.ManagedObjectReference _this, bool removeChildren, bool consolidate, bool consolidateSpecified) => Task("RemoveSnapshot_Task", _this, () =>
        {
            var (vm, snap, node) = SnapshotOf(_this);
            foreach (var t in removeChildren ? Subtree(node).Reverse().ToList() : new List<V.VirtualMachineSnapshotTree> { node }) RemoveOne(vm, t);
            Changed(vm);
            return null;
        });

        static IEnumerable<V.VirtualMachineSnapshotTree> Subtree(V.VirtualMachineSnapshotTree t) => new[] { t }.Concat((t.childSnapshotList ?? new V.VirtualMachineSnapshotTree[0]).SelectMany(Subtree));

        /// <summary>Deletes one snapshot: its children move up, and the delta written after it is merged into its disks.</summary>
        void RemoveOne(Mo vm, V.VirtualMachineSnapshotTree node)
        {
            var info = (V.VirtualMachineSnapshotInfo)vm["snapshot"];
            var parent = SnapshotList(vm).FirstOrDefault(t => (t.childSnapshotList ?? new V.VirtualMachineSnapshotTree[0]).Contains(node));
            var kids = node.childSnapshotList ?? new V.VirtualMachineSnapshotTree[0];
            if (parent == null) info.rootSnapshotList = info.rootSnapshotList.Where(t => t != node).Concat(kids).ToArray();
            else parent.childSnapshotList = parent.childSnapshotList.Where(t => t != node).Concat(kids).ToArray();
            // the running disks: the delta written right after the snapshot is merged into it, unless another snapshot still stands on that delta
            var points = new HashSet<string>(SnapshotList(vm).Where(t => t != node).SelectMany(t => Disks(Config(Find(t.snapshot.Value)))).Select(d => (d.backing as V.VirtualDeviceFileBackingInfo)?.fileName).Where(f => f != null));
            foreach (var sd in Disks(Config(Find(node.snapshot.Value))))
            {
                string point = (sd.backing as V.VirtualDeviceFileBackingInfo)?.fileName;
                foreach (var d in Disks(Config(vm)).Where(x => x.key == sd.key))
                {
                    V.VirtualDeviceFileBackingInfo above = null, child = null;
                    for (var b = d.backing as V.VirtualDeviceFileBackingInfo; b != null; above = child, child = b, b = Parent(b))
                        if (b.fileName == point)
                        {
                            if (child == null || points.Contains(child.fileName)) break;
                            if (above == null) d.backing = b; else above.GetType().GetField("parent").SetValue(above, b);
                            DeleteDisk(child.fileName);
                            break;
                        }
                }
            }
            if (info.currentSnapshot?.Value == node.snapshot.Value) info.currentSnapshot = parent?.snapshot;
            _files.Remove(Dir(Config(vm).files.vmPathName) + "/" + Config(vm).name + "-Snapshot" + node.id + ".vmsn");
            _mos.Remove(node.snapshot.Value);
            if (info.rootSnapshotList.Length == 0) vm["snapshot"] = null;
        }

        public V.ManagedObjectReference RemoveAllSnapshots_Task(V.ManagedObjectReference _this) => Task("RemoveAllSnapshots_Task", _this, () =>
        {
            var vm = Vm(_this);
            foreach (var t in SnapshotList(vm).ToList())
            {
                foreach (var d in Disks(Config(Find(t.snapshot.Value)))) for (var b = d.backing as V.VirtualDeviceFileBackingInfo; b != null && Parent(b) != null; b = Parent(b)) DeleteDisk(b.fileName);
                _mos.Remove(t.snapshot.Value);
            }
            foreach (var d in Disks(Config(vm)))
            {
                var b = d.backing as V.VirtualDeviceFileBackingInfo;
                while (b != null && Parent(b) != null) { DeleteDisk(b.fileName); b = Parent(b); }
                if (b != null) { d.backing = b; SetChangeId(Config(vm), d); }
            }
            foreach (var f in _files.Keys.Where(k => k.StartsWith(Dir(Config(vm).files.vmPathName) + "/") && (k.EndsWith(".vmsn") || k.EndsWith(".vmsd"))).ToList()) _files.Remove(f);
            vm["snapshot"] = null;
            Changed(vm);
            return null;
        });

        public V.ManagedObjectReference RevertToSnapshot_Task(V.ManagedObjectReference _this, V.ManagedObjectReference host) => Task("RevertToSnapshot_Task", _this, () =>
        {
            var (vm, snap, node) = SnapshotOf(_this);
            var c = Config(vm);
            foreach (var d in Disks(c).ToList())
            {
                var saved = Disks(Config(snap)).FirstOrDefault(x => x.key == d.key);
                if (saved == null) continue;
                if (d.backing is V.VirtualDeviceFileBackingInfo cur && Parent(cur) != null && !SnapshotList(vm).Any(t => Disks(Config(Find(t.snapshot.Value))).Any(x => (x.backing as V.VirtualDeviceFileBackingInfo)?.fileName == cur.fileName)))
                    DeleteDisk(cur.fileName);
                d.backing = Copy(saved.backing);
            }
            NewDeltas(vm);
            ((V.VirtualMachineSnapshotInfo)vm["snapshot"]).currentSnapshot = snap.Ref;
            if (node.state == V.VirtualMachinePowerState.poweredOn) PowerOn(vm); else PowerOff(vm);
            Changed(vm);
            return null;
        });

        public void RenameSnapshot(V.ManagedObjectReference _this, string name, string description)
        {
            var (vm, snap, node) = SnapshotOf(_this);
            if (name != null) node.name = name;
            if (description != null) node.description = description;
            Changed(vm);
        }

        public V.DiskChangeInfo QueryChangedDiskAreas(V.ManagedObjectReference _this, V.ManagedObjectReference snapshot, int deviceKey, long startOffset, string changeId)
        {
            var vm = Vm(_this);
            var c = snapshot == null ? Config(vm) : Config(Get(snapshot));
            if (!c.changeTrackingEnabled) throw Fault("FileFault", "Changed block tracking is not enabled for the virtual machine " + c.name);
            var disk = Disks(c).FirstOrDefault(d => d.key == deviceKey) ?? throw Fault("InvalidArgument", "A specified parameter was not correct: deviceKey");
            long size = disk.capacityInKB << 10;
            string now = (string)disk.backing?.GetType().GetField("changeId")?.GetValue(disk.backing);
            if (changeId != "*" && (string.IsNullOrEmpty(changeId) || !changeId.StartsWith(now?.Split('/')[0] ?? "-")))
                throw Fault("FileFault", "Error caused by file " + (disk.backing as V.VirtualDeviceFileBackingInfo)?.fileName + ": invalid change id");
            // the stand-in keeps no guest writes: a full query ("*") reports the whole disk, a query since a change id reports no change
            var areas = changeId == "*" && startOffset < size ? new[] { new V.DiskChangeExtent { start = startOffset, length = size - startOffset } } : new V.DiskChangeExtent[0];
            return new V.DiskChangeInfo { startOffset = startOffset, length = Math.Max(0, size - startOffset), changedArea = areas };
        }

        #endregion
    }
}
