// Stands in for VMware's vSphere API: a plain in-memory vCenter (inventory, property collector, tasks) behind every version's VimService.
// Its starting inventory is read from VimStandInInventory.xml beside this assembly; the environment variable
// VIM_STANDIN_INVENTORY or the appSetting 'VimStandInInventory' can point at another file.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Web.Services.Protocols;
using System.Xml;
using V = Zalvitec.Vmware.Vim50;

namespace Zalvitec.Vmware.StandIn
{
    /// <summary>A managed object: its type, id and properties (by name or dotted path).</summary>
    internal sealed class Mo
    {
        public string Type, Id;
        public readonly Dictionary<string, object> P = new Dictionary<string, object>();
        public V.ManagedObjectReference Ref => new V.ManagedObjectReference { type = Type, Value = Id };
        public object this[string k] { get { P.TryGetValue(k, out object v); return v; } set { P[k] = value; } }
        public string Name => this["name"] as string;
    }

    /// <summary>The first AppDomain's vCenter, as the other AppDomains of the process call it.</summary>
    public sealed class Shared : MarshalByRefObject
    {
        // the proxy of a caller's VimService is held, so that the same proxy (its session's key) comes back with its next call
        static readonly HashSet<SoapHttpClientProtocol> Held = new HashSet<SoapHttpClientProtocol>();
        public object Invoke(SoapHttpClientProtocol svc, string ns, string method, object[] args) { lock (Held) Held.Add(svc); return VCenter.InvokeHere(svc, ns, method, args); }
        public override object InitializeLifetimeService() => null;
    }

    internal sealed partial class VCenter
    {
        static readonly object Gate = new object();
        static VCenter _instance;
        readonly Dictionary<string, Mo> _mos = new Dictionary<string, Mo>();
        readonly ConditionalWeakTable<SoapHttpClientProtocol, string> _sessions = new ConditionalWeakTable<SoapHttpClientProtocol, string>();
        SoapHttpClientProtocol _caller;
        string _version = "5.0.0", _apiVersion = "5.0", _instanceUuid = Guid.NewGuid().ToString(), _address = "127.0.0.1";
        // the host the caller reaches directly (its VimService's Url names the host's address): the stand-in then answers as that ESX host
        Mo _agent;
        int _next = 100;
        Mo _root, _si;

        internal static string InventoryPath()
        {
            string p = Environment.GetEnvironmentVariable("VIM_STANDIN_INVENTORY");
            if (string.IsNullOrEmpty(p)) p = ConfigurationManager.AppSettings["VimStandInInventory"];
            if (string.IsNullOrEmpty(p)) p = Path.Combine(Path.GetDirectoryName(new Uri(typeof(VCenter).Assembly.CodeBase).LocalPath), "VimStandInInventory.xml");
            return p;
        }

        /// <summary>Answers one VimService call: arguments into the Vim50 types, the call, the result back into the caller's version.</summary>
        internal static object Invoke(SoapHttpClientProtocol svc, string ns, string method, object[] args)
        {
            // one vCenter a process: another AppDomain (the replication engine's) calls the one of the AppDomain that made it first
            string first = Environment.GetEnvironmentVariable("VIM_STANDIN_DOMAIN");
            string here = System.Diagnostics.Process.GetCurrentProcess().Id + ":" + AppDomain.CurrentDomain.Id + ":";
            if (_shared == null && first != null && first.StartsWith(System.Diagnostics.Process.GetCurrentProcess().Id + ":") && !first.StartsWith(here))
                _shared = (Shared)new BinaryFormatter().Deserialize(new MemoryStream(Convert.FromBase64String(first.Substring(first.LastIndexOf(':') + 1))));
            return _shared != null ? _shared.Invoke(svc, ns, method, args) : InvokeHere(svc, ns, method, args);
        }

        static Shared _shared;

        internal static object InvokeHere(SoapHttpClientProtocol svc, string ns, string method, object[] args)
        {
            lock (Gate)
            {
                if (_instance == null)
                {
                    _instance = new VCenter(InventoryPath());
                    string first = Environment.GetEnvironmentVariable("VIM_STANDIN_DOMAIN");
                    if (first == null || !first.StartsWith(System.Diagnostics.Process.GetCurrentProcess().Id + ":"))
                    {
                        var bytes = new MemoryStream();
                        new BinaryFormatter().Serialize(bytes, System.Runtime.Remoting.RemotingServices.Marshal(new Shared()));
                        Environment.SetEnvironmentVariable("VIM_STANDIN_DOMAIN", System.Diagnostics.Process.GetCurrentProcess().Id + ":" + AppDomain.CurrentDomain.Id + ":" + Convert.ToBase64String(bytes.ToArray()));
                    }
                }
                var vc = _instance;
                object[] a = args.Select(x => VimConvert.To(x, VimConvert.Canonical)).ToArray();
                MethodInfo m = typeof(VCenter).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == a.Length);
                if (m == null) throw Fault("NotSupported", method + " is not supported by this vCenter");
                if (method != "RetrieveServiceContent" && method != "Login" && !vc._sessions.TryGetValue(svc, out _))
                    throw Fault("NotAuthenticated", "The session is not authenticated.");
                vc._caller = svc;
                vc._agent = vc.AgentFor(svc);
                try { return VimConvert.To(m.Invoke(vc, a), ns); }
                catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
                finally { Monitor.PulseAll(Gate); }
            }
        }

        internal static SoapException Fault(string fault, string message)
        {
            var doc = new XmlDocument();
            XmlNode detail = doc.CreateElement(SoapException.DetailElementName.Name, SoapException.DetailElementName.Namespace);
            detail.AppendChild(doc.CreateElement(fault + "Fault", "urn:vim25"));
            return new SoapException(message, SoapException.ServerFaultCode, "", detail);
        }

        Mo Add(string type, string id, string name, Mo parent, string childProp)
        {
            var mo = new Mo { Type = type, Id = id ?? ((type == "HostSystem" ? "host" : type == "VirtualMachine" ? "vm" : type.ToLowerInvariant()) + "-" + (++_next)) };
            if (name != null) mo["name"] = name;
            if (parent != null) { mo["parent"] = parent.Ref; AddRef(parent, childProp, mo); }
            _mos[mo.Id] = mo;
            return mo;
        }

        static void AddRef(Mo to, string prop, Mo mo)
        {
            if (to == null || prop == null) return;
            var list = ((V.ManagedObjectReference[])to[prop] ?? new V.ManagedObjectReference[0]).ToList();
            if (!list.Any(r => r.Value == mo.Id)) list.Add(mo.Ref);
            to[prop] = list.ToArray();
        }

        static void RemoveRef(Mo from, string prop, string id)
        {
            if (from?[prop] is V.ManagedObjectReference[] refs) from[prop] = refs.Where(r => r.Value != id).ToArray();
        }

        Mo Get(V.ManagedObjectReference r, string expectType = null)
        {
            Mo mo = Find(r?.Value);
            if (mo == null)
                throw Fault("ManagedObjectNotFound", "The object " + (r == null ? "(null)" : r.type + ":" + r.Value) + " has already been deleted or has not been completely created");
            return mo;
        }

        Mo Find(string id)
        {
            if (_agent != null && id != null && ((Dictionary<string, Mo>)_agent["_ha"]).TryGetValue(id, out Mo ha)) return ha;
            if (_agent != null && long.TryParse(id, out _)) id = "vm-" + id;
            _mos.TryGetValue(id ?? "", out Mo mo);
            // as an ESX host: it knows its own VMs only
            if (_agent != null && mo?.Type == "VirtualMachine" && ((V.VirtualMachineRuntimeInfo)mo["runtime"]).host?.Value != _agent.Id) return null;
            return mo;
        }
        IEnumerable<Mo> All(string type) => _mos.Values.Where(m => m.Type == type).ToList();

        static readonly Dictionary<string, string> Base = new Dictionary<string, string>
        {
            { "ClusterComputeResource", "ComputeResource" }, { "VirtualApp", "ResourcePool" }, { "DistributedVirtualPortgroup", "Network" },
            { "VmwareDistributedVirtualSwitch", "DistributedVirtualSwitch" }, { "ComputeResource", "ManagedEntity" }, { "ResourcePool", "ManagedEntity" },
            { "Network", "ManagedEntity" }, { "DistributedVirtualSwitch", "ManagedEntity" }, { "Folder", "ManagedEntity" }, { "Datacenter", "ManagedEntity" },
            { "HostSystem", "ManagedEntity" }, { "VirtualMachine", "ManagedEntity" }, { "Datastore", "ManagedEntity" }, { "Task", "ExtensibleManagedObject" },
        };

        static bool IsA(string type, string wanted)
        {
            for (string t = type; t != null; Base.TryGetValue(t, out t))
                if (t == wanted) return true;
            return false;
        }

        /// <summary>Value of a property path: a stored key, or a walk through the fields of the nearest stored parent.</summary>
        internal object Read(Mo mo, string path)
        {
            object value = ReadStored(mo, path);
            if (_agent == null) return value;
            // as an ESX host: the datacenter and its folders are the host's ha-* objects; the VM folder holds the host's VMs
            var alias = (Dictionary<string, string>)_agent["_haAlias"];
            if (path == "childEntity" && mo.Id == "ha-folder-vm")
                return All("VirtualMachine").Where(x => ((V.VirtualMachineRuntimeInfo)x["runtime"]).host?.Value == _agent.Id).Select(x => Out(x.Ref)).ToArray();
            if (value is V.ManagedObjectReference[] refs) return refs.Select(Out).ToArray();
            if (value is V.DatastoreHostMount[] mounts) return mounts.Select(m => new V.DatastoreHostMount { key = Out(m.key), mountInfo = m.mountInfo }).ToArray();
            if (value is V.ManagedObjectReference r && alias.TryGetValue(r.Value, out string id)) return new V.ManagedObjectReference { type = r.type, Value = id };
            return value is V.ManagedObjectReference vm ? Out(vm) : value;
        }

        /// <summary>As an ESX host: a VM's id is a number (vm-124 is 124) and the host is ha-host, as ESX names them.</summary>
        V.ManagedObjectReference Out(V.ManagedObjectReference r) => _agent != null && r.type == "VirtualMachine" ? new V.ManagedObjectReference { type = r.type, Value = r.Value.Replace("vm-", "") }
            : _agent != null && r.Value == _agent.Id ? new V.ManagedObjectReference { type = r.type, Value = "ha-host" } : r;

        object ReadStored(Mo mo, string path)
        {
            if (mo.P.TryGetValue(path, out object v)) return v;
            string[] parts = path.Split('.');
            for (int n = parts.Length - 1; n > 0; n--)
            {
                string key = string.Join(".", parts, 0, n);
                if (!mo.P.TryGetValue(key, out v)) continue;
                for (int i = n; i < parts.Length && v != null; i++)
                {
                    FieldInfo f = v.GetType().GetField(parts[i]);
                    v = f?.GetValue(v);
                }
                return v;
            }
            return null;
        }

        #region ServiceInstance, sessions

        public V.ServiceContent RetrieveServiceContent(V.ManagedObjectReference _this)
        {
            var c = new V.ServiceContent { rootFolder = _agent != null ? Find("ha-folder-root").Ref : _root.Ref, about = About() };
            foreach (FieldInfo f in typeof(V.ServiceContent).GetFields())
                if (f.FieldType == typeof(V.ManagedObjectReference) && f.GetValue(c) == null)
                {
                    string type = char.ToUpperInvariant(f.Name[0]) + f.Name.Substring(1);
                    if (type == "PropertyCollector" || type == "SessionManager" || type == "SearchIndex" || type == "FileManager" || type == "VirtualDiskManager" || type == "OvfManager" || type == "LicenseManager" || type == "PerfManager" || type == "EventManager" || type == "TaskManager" || type == "UserDirectory" || type == "AccountManager")
                        f.SetValue(c, new V.ManagedObjectReference { type = type == "AccountManager" ? "HostLocalAccountManager" : type, Value = f.Name });
                    else f.SetValue(c, new V.ManagedObjectReference { type = type, Value = f.Name });
                }
            return c;
        }

        V.AboutInfo About() => _agent != null ? new V.AboutInfo
        {
            name = "VMware ESXi", fullName = "VMware ESXi " + _agent["config.product.version"] + " build-0 (in-memory stand-in)", vendor = "VMware, Inc.",
            version = (string)_agent["config.product.version"], build = "0", osType = "vmnix-x86", productLineId = "embeddedEsx", apiType = "HostAgent", apiVersion = _apiVersion, instanceUuid = null,
        } : new V.AboutInfo
        {
            name = "VMware vCenter Server", fullName = "VMware vCenter Server (in-memory stand-in)", vendor = "VMware, Inc.",
            version = _version, build = "0", osType = "linux-x64", productLineId = "vpx", apiType = "VirtualCenter", apiVersion = _apiVersion, instanceUuid = _instanceUuid,
        };

        public V.UserSession Login(V.ManagedObjectReference _this, string userName, string password, string locale)
        {
            var users = _users.Where(u => u.Value.Login).ToList();
            if (string.IsNullOrEmpty(userName) || (users.Count > 0 && !users.Any(u => string.Equals(u.Key, userName, StringComparison.OrdinalIgnoreCase) && u.Value.Password == (password ?? ""))))
                throw Fault("InvalidLogin", "Cannot complete login due to an incorrect user name or password.");
            _sessions.Remove(_caller);
            _sessions.Add(_caller, userName);
            if (Find("eventManager")["latestEvent"] == null) Post(new V.Event { fullFormattedMessage = "User " + userName + " logged in" }, null);
            string key = Guid.NewGuid().ToString();
            _caller.CookieContainer?.Add(new Uri(_caller.Url), new Cookie("vmware_soap_session", key, "/"));
            return new V.UserSession { key = key, userName = userName, fullName = userName, loginTime = DateTime.Now, lastActiveTime = DateTime.Now, locale = locale ?? "en", messageLocale = locale ?? "en" };
        }

        public void Logout(V.ManagedObjectReference _this) => _sessions.Remove(_caller);

        public DateTime CurrentTime(V.ManagedObjectReference _this) => DateTime.Now;

        string UserName { get { _sessions.TryGetValue(_caller, out string u); return u; } }

        #endregion

        #region PropertyCollector

        List<Mo> Collect(V.PropertyFilterSpec spec)
        {
            var result = new List<Mo>();
            foreach (V.ObjectSpec os in spec.objectSet ?? new V.ObjectSpec[0])
            {
                Mo start = Find(os.obj?.Value);
                if (start == null) continue;
                var named = new Dictionary<string, V.TraversalSpec>();
                Name(os.selectSet, named);
                if (!os.skip && !result.Contains(start)) result.Add(start);
                Walk(start, os.selectSet, named, new HashSet<string>(), result);
            }
            return result;
        }

        static void Name(V.SelectionSpec[] set, Dictionary<string, V.TraversalSpec> named)
        {
            foreach (var s in set ?? new V.SelectionSpec[0])
                if (s is V.TraversalSpec ts && (ts.name == null || !named.ContainsKey(ts.name)))
                {
                    if (ts.name != null) named[ts.name] = ts;
                    Name(ts.selectSet, named);
                }
        }

        void Walk(Mo mo, V.SelectionSpec[] set, Dictionary<string, V.TraversalSpec> named, HashSet<string> seen, List<Mo> result)
        {
            foreach (var s in set ?? new V.SelectionSpec[0])
            {
                V.TraversalSpec ts = s as V.TraversalSpec;
                if (ts == null && s?.name != null) named.TryGetValue(s.name, out ts);
                if (ts == null || !IsA(mo.Type, ts.type)) continue;
                if (!seen.Add(mo.Id + "|" + (ts.name ?? RuntimeHelpers.GetHashCode(ts).ToString()))) continue;
                object v = Read(mo, ts.path);
                var refs = v as V.ManagedObjectReference[] ?? (v is V.ManagedObjectReference one ? new[] { one } : new V.ManagedObjectReference[0]);
                foreach (var r in refs)
                {
                    Mo child = Find(r.Value);
                    if (child == null) continue;
                    if (!ts.skip && !result.Contains(child)) result.Add(child);
                    Walk(child, ts.selectSet, named, seen, result);
                }
            }
        }

        List<V.DynamicProperty> Props(Mo mo, V.PropertySpec[] specs)
        {
            var props = new List<V.DynamicProperty>();
            foreach (var ps in specs ?? new V.PropertySpec[0])
            {
                if (!IsA(mo.Type, ps.type)) continue;
                IEnumerable<string> paths = ps.all ? mo.P.Keys.Where(k => !k.StartsWith("_")).ToList() : (IEnumerable<string>)(ps.pathSet ?? new string[0]);
                foreach (string path in paths)
                {
                    object v = Read(mo, path);
                    if (v != null && !props.Any(p => p.name == path)) props.Add(new V.DynamicProperty { name = path, val = v });
                }
            }
            return props;
        }

        public V.ObjectContent[] RetrieveProperties(V.ManagedObjectReference _this, V.PropertyFilterSpec[] specSet)
        {
            var result = new List<V.ObjectContent>();
            foreach (var spec in specSet ?? new V.PropertyFilterSpec[0])
                foreach (Mo mo in Collect(spec))
                {
                    var props = Props(mo, spec.propSet);
                    if (props.Count == 0 && !(spec.propSet ?? new V.PropertySpec[0]).Any(p => IsA(mo.Type, p.type))) continue;
                    result.Add(new V.ObjectContent { obj = Out(mo.Ref), propSet = props.Count == 0 ? null : props.ToArray() });
                }
            return result.Count == 0 ? null : result.ToArray();
        }

        sealed class Filter { public V.PropertyFilterSpec Spec; public Dictionary<string, Dictionary<string, string>> Seen = new Dictionary<string, Dictionary<string, string>>(); }
        readonly Dictionary<string, Filter> _filters = new Dictionary<string, Filter>();
        int _updateVersion;

        public V.ManagedObjectReference CreateFilter(V.ManagedObjectReference _this, V.PropertyFilterSpec spec, bool partialUpdates)
        {
            var id = "session[" + RuntimeHelpers.GetHashCode(_caller) + "]" + Guid.NewGuid().ToString("N");
            _filters[id] = new Filter { Spec = spec };
            return new V.ManagedObjectReference { type = "PropertyFilter", Value = id };
        }

        public void DestroyPropertyFilter(V.ManagedObjectReference _this) => _filters.Remove(_this.Value);

        public V.UpdateSet WaitForUpdates(V.ManagedObjectReference _this, string version)
        {
            string mine = "session[" + RuntimeHelpers.GetHashCode(_caller) + "]";
            DateTime until = _caller.Timeout > 0 ? DateTime.Now.AddMilliseconds(_caller.Timeout) : DateTime.MaxValue;
            SoapHttpClientProtocol caller = _caller;
            while (true)
            {
                var sets = new List<V.PropertyFilterUpdate>();
                foreach (var f in _filters.Where(x => x.Key.StartsWith(mine)).ToList())
                {
                    var updates = Diff(f.Value);
                    if (updates.Count > 0) sets.Add(new V.PropertyFilterUpdate { filter = new V.ManagedObjectReference { type = "PropertyFilter", Value = f.Key }, objectSet = updates.ToArray() });
                }
                if (sets.Count > 0 || string.IsNullOrEmpty(version))
                    return new V.UpdateSet { version = (++_updateVersion).ToString(), filterSet = sets.Count == 0 ? null : sets.ToArray() };
                TimeSpan left = until - DateTime.Now;
                // nothing changed until just before the caller's timeout: an empty update set keeps its wait alive
                if (left <= TimeSpan.FromSeconds(1)) return new V.UpdateSet { version = version, filterSet = new V.PropertyFilterUpdate[0] };
                Mo agent = _agent;
                Monitor.Wait(Gate, left > TimeSpan.FromSeconds(5) ? TimeSpan.FromSeconds(5) : left);
                _caller = caller; _agent = agent;
            }
        }

        List<V.ObjectUpdate> Diff(Filter f)
        {
            var updates = new List<V.ObjectUpdate>();
            var now = new Dictionary<string, Dictionary<string, string>>();
            foreach (Mo mo in Collect(f.Spec))
            {
                var props = Props(mo, f.Spec.propSet);
                var state = props.ToDictionary(p => p.name, p => Text(p.val));
                now[mo.Id] = state;
                if (!f.Seen.TryGetValue(mo.Id, out var before))
                    updates.Add(new V.ObjectUpdate { kind = V.ObjectUpdateKind.enter, obj = Out(mo.Ref), changeSet = props.Select(p => new V.PropertyChange { name = p.name, op = V.PropertyChangeOp.assign, val = p.val }).ToArray() });
                else
                {
                    var changed = props.Where(p => !before.TryGetValue(p.name, out string t) || t != state[p.name])
                        .Select(p => new V.PropertyChange { name = p.name, op = V.PropertyChangeOp.assign, val = p.val })
                        .Concat(before.Keys.Where(k => !state.ContainsKey(k)).Select(k => new V.PropertyChange { name = k, op = V.PropertyChangeOp.assign })).ToArray();
                    if (changed.Length > 0) updates.Add(new V.ObjectUpdate { kind = V.ObjectUpdateKind.modify, obj = Out(mo.Ref), changeSet = changed });
                }
            }
            foreach (string gone in f.Seen.Keys.Where(k => !now.ContainsKey(k)))
                updates.Add(new V.ObjectUpdate { kind = V.ObjectUpdateKind.leave, obj = new V.ManagedObjectReference { type = "ManagedEntity", Value = gone }, changeSet = new V.PropertyChange[0] });
            f.Seen = now;
            return updates;
        }

        /// <summary>A comparable text of a property value (fields walked recursively).</summary>
        static string Text(object v)
        {
            if (v == null) return "";
            if (v is string || v.GetType().IsPrimitive || v is Enum || v is DateTime) return v.ToString();
            if (v is Array a) return "[" + string.Join(",", a.Cast<object>().Select(Text)) + "]";
            if (v is XmlNode[] nodes) return string.Join(",", nodes.Select(n => n.Value));
            return v.GetType().Name + "{" + string.Join(";", v.GetType().GetFields().Select(fi => fi.Name + "=" + Text(fi.GetValue(v)))) + "}";
        }

        #endregion

        #region Tasks

        /// <summary>Runs a task at once; its TaskInfo reports success (with the result) or the error.</summary>
        V.ManagedObjectReference Task(string name, V.ManagedObjectReference entity, Func<object> work)
        {
            var task = Add("Task", "task-" + (++_next), null, null, null);
            var info = new V.TaskInfo
            {
                key = task.Id, task = task.Ref, name = name, descriptionId = name, entity = entity, entityName = Find(entity?.Value)?.Name,
                state = V.TaskInfoState.running, cancelable = true, queueTime = DateTime.Now, startTime = DateTime.Now, startTimeSpecified = true,
            };
            task["info"] = info;
            try
            {
                info.result = work();
                info.state = V.TaskInfoState.success;
            }
            catch (SoapException e) { info.state = V.TaskInfoState.error; info.error = new V.LocalizedMethodFault { localizedMessage = e.Message }; }
            info.progress = 100; info.progressSpecified = true;
            info.completeTime = DateTime.Now; info.completeTimeSpecified = true;
            _tasks.Add(task.Ref);
            return task.Ref;
        }

        readonly List<V.ManagedObjectReference> _tasks = new List<V.ManagedObjectReference>();

        public void CancelTask(V.ManagedObjectReference _this)
        {
            var info = (V.TaskInfo)Get(_this)["info"];
            if (info.state == V.TaskInfoState.success || info.state == V.TaskInfoState.error) throw Fault("InvalidState", "The task has already completed.");
            info.cancelled = true;
        }

        #endregion
    }
}
