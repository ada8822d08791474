/*
 * Thin static wrappers forward each operation to a VimConnector's Service proxy, or to its
 * Service40 and Service50 proxies for changed-disk queries, and mostly take and return VIM20
 * ManagedObjectReference values. Each generated namespace has its own ManagedObjectReference type,
 * so the conversion helpers copy type and Value field by field to move a reference between the
 * VIM20 and VIM25 shapes. Methods ending in _Task return the task reference the server sends back
 * and never wait for it to finish, so the caller must track the task. Other calls find their
 * target object through the connector's Content, SearchIndex or PropertyCollector. The performance
 * helper runs three queries in order: the metrics available for the entity, the counter
 * descriptions, and then the latest sample.
 */
using System;
using System.ServiceProcess;
using System.Net.Sockets;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

using VIM20 = Zalvitec.Vmware.Vim20;
using VIM25 = Zalvitec.Vmware.Vim25;
using VIM40 = Zalvitec.Vmware.Vim40;
using VIM50 = Zalvitec.Vmware.Vim50;

namespace Zalvitec.Vmware.Vim
{
    /// <summary>
    /// Has only static members and keeps no state of its own. Every method that talks to the server
    /// needs a VimConnector whose proxies and Content are already set up.
    /// </summary>
    internal class VimServiceFacade
    {
        /// <summary>
        /// Builds a new VIM20 reference from the input's type and Value, so later changes to the
        /// result leave the input alone. A null input throws NullReferenceException when its fields
        /// are read.
        /// </summary>
        static public VIM20.ManagedObjectReference GetObjectRef20(VIM25.ManagedObjectReference objRefIn)
        {
            VIM20.ManagedObjectReference objRef20 = new VIM20.ManagedObjectReference();
            objRef20.type = objRefIn.type;
            objRef20.Value = objRefIn.Value;
            return objRef20;
        }

        /// <summary>
        /// Builds a VIM20 reference straight from a type name and a value. RegisterVm_Task uses it
        /// for the fixed folder and resource pool identifiers.
        /// </summary>
        static public VIM20.ManagedObjectReference GetObjectRef20(string type, string value)
        {
            VIM20.ManagedObjectReference objRef20 = new VIM20.ManagedObjectReference();
            objRef20.type = type;
            objRef20.Value = value;
            return objRef20;
        }

        /// <summary>
        /// The VIM25 counterpart of the string overload above, for calls that go through
        /// VIM25-typed code.
        /// </summary>
        static public VIM25.ManagedObjectReference GetObjectRef25(string type, string value)
        {
            VIM25.ManagedObjectReference objRef25 = new VIM25.ManagedObjectReference();
            objRef25.type = type;
            objRef25.Value = value;
            return objRef25;
        }

        /// <summary>
        /// Gives the same result as GetObjectRef20 with the same argument, written with an object
        /// initializer.
        /// </summary>
        static public VIM20.ManagedObjectReference GetObjectRef(VIM25.ManagedObjectReference objRefIn)
        {
            return new VIM20.ManagedObjectReference { type = objRefIn.type, Value = objRefIn.Value };
        }

        /// <summary>
        /// Returns a VIM20 reference. The firewall rule set methods use it for their fixed target.
        /// </summary>
        static public VIM20.ManagedObjectReference GetObjectRef(string type, string value)
        {
            return new VIM20.ManagedObjectReference { type = type, Value = value };
        }

        //casting -- yuck.
        static public VIM25.ManagedObjectReference ToObjectRef25(VIM20.ManagedObjectReference objRefIn)
        {
            // Copies the two identifying fields into a VIM25 reference; nothing else on the input
            // is carried over.
            VIM25.ManagedObjectReference objRef25 = new VIM25.ManagedObjectReference();
            objRef25.type = objRefIn.type;
            objRef25.Value = objRefIn.Value;
            return objRef25;
        }

        //casting -- yuck.
        static public VIM20.ManagedObjectReference ToObjectRef(VIM25.ManagedObjectReference objRefIn)
        {
            // Same copy as GetObjectRef20(VIM25 reference), under a name that pairs with the other
            // ToObjectRef overloads.
            VIM20.ManagedObjectReference objRef20 = new VIM20.ManagedObjectReference();
            objRef20.type = objRefIn.type;
            objRef20.Value = objRefIn.Value;
            return objRef20;
        }

        /// <summary>
        /// The argument type picks the ToObjectRef overload: a VIM25 reference gives a VIM20 one, a
        /// VIM20 reference gives a VIM25 one, and two strings give VIM25.
        /// </summary>
        static public VIM25.ManagedObjectReference ToObjectRef(VIM20.ManagedObjectReference objRefIn)
        {
            VIM25.ManagedObjectReference objRef25 = new VIM25.ManagedObjectReference();
            objRef25.type = objRefIn.type;
            objRef25.Value = objRefIn.Value;
            return objRef25;
        }

        /// <summary>
        /// Unlike GetObjectRef(string, string), which returns VIM20, this string overload returns a
        /// VIM25 reference, so swapping the two changes the result type.
        /// </summary>
        static public VIM25.ManagedObjectReference ToObjectRef(string type, string value)
        {
            return new VIM25.ManagedObjectReference { type = type, Value = value };
        }

        /// <summary>
        /// Returns the server's task reference as soon as the request is accepted; the object may
        /// still exist at that point.
        /// </summary>
        static public VIM20.ManagedObjectReference Destroy_Task(VimConnector c, VIM20.ManagedObjectReference mobRef)
        {
            VIM20.ManagedObjectReference taskRef = null;

            VIM20.ManagedObjectReference result = c.Service.Destroy_Task(mobRef);
            taskRef = result;

            return taskRef;
        }

        static public void MarkAsTemplate(VimConnector c, VIM20.ManagedObjectReference mobRef)
        {
            c.Service.MarkAsTemplate(mobRef);
        }

        static public void LogUserEvent(VimConnector c, VIM20.ManagedObjectReference mobRef, string eventText)
        {
            // Adds a fixed prefix to the text, so "backup started" is logged as "vzEvent: backup
            // started". The event is recorded through the event manager from the connector's
            // Content, against mobRef.
            c.Service.LogUserEvent(c.Content.eventManager, mobRef, String.Format("vzEvent: {0}", eventText));
        }

        /// <summary>
        /// vmRef and hostRef go to the proxy unchanged; the returned task shows when the power-on
        /// completes.
        /// </summary>
        static public VIM20.ManagedObjectReference PowerOnVm_Task(VimConnector c, VIM20.ManagedObjectReference vmRef, VIM20.ManagedObjectReference hostRef)
        {
            VIM20.ManagedObjectReference taskRef = c.Service.PowerOnVM_Task(vmRef, hostRef);
            return taskRef;
        }

        /// <summary>
        /// Like PowerOnVm_Task, this returns at once with a task reference instead of waiting for
        /// the VM to stop.
        /// </summary>
        static public VIM20.ManagedObjectReference PowerOffVm_Task(VimConnector c, VIM20.ManagedObjectReference vmRef)
        {
            VIM20.ManagedObjectReference taskRef = c.Service.PowerOffVM_Task(vmRef);
            return taskRef;
        }

        /// <summary>
        /// The three references are passed in the same order they arrive: VM, resource pool, host.
        /// </summary>
        static public void MarkAsVirtualMachine(VimConnector c, VIM20.ManagedObjectReference virtualMachineMORef,
                                                VIM20.ManagedObjectReference resourcePoolMORef,
                                                VIM20.ManagedObjectReference hostMORef)
        {
            c.Service.MarkAsVirtualMachine(virtualMachineMORef, resourcePoolMORef, hostMORef);
        }

        /// <summary>
        /// Registers the configuration file given by vmConfigPath, written in DatastorePath's
        /// Datastore display format. The VM goes into the folder "ha-folder-vm" and the pool
        /// "ha-root-pool", both by fixed identifiers, with a null name, false for template and a
        /// null host.
        /// </summary>
        static public VIM20.ManagedObjectReference RegisterVm_Task(VimConnector c, DatastorePath vmConfigPath)
        {
            VIM20.ManagedObjectReference taskRef = c.Service.RegisterVM_Task(GetObjectRef20("Folder", "ha-folder-vm"),
                                                                           vmConfigPath.ToString(DatastorePath.DisplayFormats.Datastore),
                                                                           null, false,
                                                                           GetObjectRef20("ResourcePool", "ha-root-pool"), // the first (and only) resource pool
                                                                           null);
            return taskRef;
        }

        /// <summary>
        /// Synchronous call: nothing is returned, and any failure surfaces as an exception from the
        /// proxy.
        /// </summary>
        static public void UnregisterVm(VimConnector c, VIM20.ManagedObjectReference vmRef)
        {
            c.Service.UnregisterVM(vmRef);
        }

        /// <summary>
        /// Forwards vmRef to the proxy's Reload and returns nothing.
        /// </summary>
        static public void Reload(VimConnector c, VIM20.ManagedObjectReference vmRef)
        {
            c.Service.Reload(vmRef);
        }

        /// <summary>
        /// Works on any managed object reference, not only VMs, and returns the rename task.
        /// </summary>
        static public VIM20.ManagedObjectReference Rename_Task(VimConnector c, VIM20.ManagedObjectReference moRef, String newName)
        {
            VIM20.ManagedObjectReference taskRef = c.Service.Rename_Task(moRef, newName);
            return taskRef;
        }

        /// <summary>
        /// The relocate spec is passed through unchanged; building it is left to the caller.
        /// </summary>
        static public VIM20.ManagedObjectReference RelocateVm_Task(VimConnector c, VIM20.ManagedObjectReference moRef,
                                                                  VIM20.VirtualMachineRelocateSpec spec)
        {
            VIM20.ManagedObjectReference taskRef = c.Service.RelocateVM_Task(moRef, spec);
            return taskRef;
        }

        /// <summary>
        /// The facade takes spec, host, folder, pool, but the proxy expects folder, spec, pool,
        /// host. Keep this mapping when editing either side, because every argument is a VIM20
        /// reference and a swap would still compile.
        /// </summary>
        static public VIM20.ManagedObjectReference CreateVm_Task(VimConnector c, VIM20.VirtualMachineConfigSpec vmConfigSpec,
                                                                 VIM20.ManagedObjectReference hostMORef,
                                                                 VIM20.ManagedObjectReference vmFolderMORef,
                                                                 VIM20.ManagedObjectReference resourcePoolMORef)
        {

            VIM20.ManagedObjectReference taskMoRef = c.Service.CreateVM_Task(vmFolderMORef, vmConfigSpec, resourcePoolMORef, hostMORef);

            return taskMoRef;
        }

        /// <summary>
        /// Sends configSpec as given and returns the reconfiguration task reference.
        /// </summary>
        static public VIM20.ManagedObjectReference ReconfigVm_Task(VimConnector c, VIM20.ManagedObjectReference vmRef,
                                                                   VIM20.VirtualMachineConfigSpec configSpec)
        {
            VIM20.ManagedObjectReference taskMoRef = c.Service.ReconfigVM_Task(vmRef, configSpec);
            return taskMoRef;
        }

        //Snapshot handling
        static public VIM20.ManagedObjectReference CreateSnapshot_Task(VimConnector c, VIM20.ManagedObjectReference vmRef,
                                                                        string name, string description,
                                                                        bool memory, bool quiesce)
        {
            // The memory and quiesce flags are forwarded as they are, together with the snapshot
            // name and description.
            VIM20.ManagedObjectReference taskMoRef = c.Service.CreateSnapshot_Task(vmRef, name, description, memory, quiesce);
            return taskMoRef;
        }

        static public VIM20.ManagedObjectReference RevertToSnapshot_Task(VimConnector c, VIM20.ManagedObjectReference vmRef)
        {
            // The second argument is always sent as null; no other value can be given through this
            // wrapper.
            VIM20.ManagedObjectReference taskMoRef = c.Service.RevertToSnapshot_Task(vmRef, null);
            return taskMoRef;
        }

        static public VIM20.ManagedObjectReference RemoveSnapshot_Task(VimConnector c, VIM20.ManagedObjectReference vmRef, bool removeChildren)
        {
            // removeChildren is passed straight through to the proxy.
            VIM20.ManagedObjectReference taskMoRef = c.Service.RemoveSnapshot_Task(vmRef, removeChildren);
            return taskMoRef;
        }

        static public VIM20.ManagedObjectReference RemoveAllSnapshots_Task(VimConnector c, VIM20.ManagedObjectReference vmRef)
        {
            // Returns a task reference like the other snapshot calls; it does not wait for
            // completion.
            VIM20.ManagedObjectReference taskMoRef = c.Service.RemoveAllSnapshots_Task(vmRef);
            return taskMoRef;
        }

        static public void RenameSnapshot(VimConnector c, VIM20.ManagedObjectReference vmRef, string newName, string newDescription)
        {
            // Synchronous, unlike the other snapshot operations: no task reference comes back.
            c.Service.RenameSnapshot(vmRef, newName, newDescription);
        }


        /// <summary>
        /// Format "D" gives 32 lowercase hex digits in hyphenated 8-4-4-4-12 groups, and that
        /// string goes to the string overload.
        /// </summary>
        static public VIM20.ManagedObjectReference FindByUuid(VimConnector c, Guid value)
        {
            return FindByUuid(c, value.ToString("D"));
        }

        static public VIM20.ManagedObjectReference FindByUuid(VimConnector c, string value)
        {
            // Searches through the connector's SearchIndex with a null datacenter and the final
            // flag set to true, so the lookup targets virtual machines.
            VIM20.ManagedObjectReference result = c.Service.FindByUuid(c.SearchIndex, null, value, true);
            return result;
        }

        static public VIM20.ManagedObjectReference FindByIp(VimConnector c, string ipAddress)
        {
            // The final flag is false here, unlike FindByUuid, so the search is for hosts rather
            // than virtual machines.
            VIM20.ManagedObjectReference result = c.Service.FindByIp(c.SearchIndex, null, ipAddress, false);
            return result;
        }

        static public VIM20.ManagedObjectReference FindByDnsName(VimConnector c, string dnsName)
        {
            // Same argument pattern as FindByIp, with false for the VM-search flag.
            VIM20.ManagedObjectReference result = c.Service.FindByDnsName(c.SearchIndex, null, dnsName, false); ;
            return result;
        }

        static public VIM20.ObjectContent[] RetrieveProperties(VimConnector c, VIM20.PropertyFilterSpec[] propFilterSpecs)
        {
            // Sends the filter specs to the connector's PropertyCollector and returns the proxy's
            // array unchanged, including when it is null.
            VIM20.ObjectContent[] result = c.Service.RetrieveProperties(c.PropertyCollector, propFilterSpecs);
            return result;
        }

        static public void DisableRuleSet(VimConnector c, string ruleset)
        {
            // Targets the host firewall through the fixed reference ("HostFirewallSystem",
            // "firewallSystem"); the rule set key is passed through as given.
            c.Service.DisableRuleset(GetObjectRef("HostFirewallSystem", "firewallSystem"), ruleset);
        }

        static public void EnableRuleSet(VimConnector c, string ruleset)
        {
            // Mirror of DisableRuleSet, with the same fixed firewall reference.
            c.Service.EnableRuleset(GetObjectRef("HostFirewallSystem", "firewallSystem"), ruleset);
        }

        static public void CreateUser(VimConnector c, string userName, string userPassword,
                                        string userDescription, bool allowShellAccess)
        {
            VIM20.HostPosixAccountSpec acct = new VIM20.HostPosixAccountSpec();

            acct.id = userName;
            acct.password = userPassword;
            // An empty description is sent as null, so "" and null both leave the description
            // unset.
            acct.description = (userDescription == null ||
                                userDescription == String.Empty) ?
                                null : userDescription;
            acct.shellAccess = allowShellAccess;
            // With the Specified pattern, shellAccess is only sent when allowShellAccess is true;
            // when it is false, no value goes out and the server uses its own default.
            acct.shellAccessSpecified = allowShellAccess;

            // The Posix spec is upcast to HostAccountSpec, the proxy's parameter type, and created
            // through the account manager from Content.
            c.Service.CreateUser(c.Content.accountManager,
                                    (VIM20.HostAccountSpec)acct);
        }

        static public void UpdateUser(VimConnector c, string userName, string userPassword,
                                        string userDescription, bool allowShellAccess)
        {
            VIM20.HostPosixAccountSpec acct = new VIM20.HostPosixAccountSpec();

            acct.id = userName;
            acct.password = userPassword;
            acct.description = (userDescription == null ||
                                userDescription == String.Empty) ?
                                null : userDescription;
            acct.shellAccess = allowShellAccess;
            // Unlike CreateUser, shellAccess is always marked as specified, so a false value is
            // sent and can switch shell access off.
            acct.shellAccessSpecified = true;

            c.Service.UpdateUser(c.Content.accountManager,
                                (VIM20.HostAccountSpec)acct);
        }

        static public VIM40.DiskChangeInfo QueryChangedDiskAreas(VimConnector c,
                                                                VIM40.ManagedObjectReference vm,                                                                 
                                                                VIM40.ManagedObjectReference snapShot,                                                                 
                                                                int deviceKey, long startOffset, string changeID)
        {
            // Uses the Service40 proxy with VIM40 types. The conversion helpers here only cover
            // VIM20 and VIM25, so callers must supply VIM40 references themselves.
            VIM40.DiskChangeInfo result = c.Service40.QueryChangedDiskAreas(vm, snapShot, deviceKey, startOffset, changeID);
            return result;
        }

        static public VIM50.DiskChangeInfo QueryChangedDiskAreas(VimConnector c,
                                                        VIM50.ManagedObjectReference vm, 
                                                        VIM50.ManagedObjectReference snapShot,          
                                                        int deviceKey, long startOffset, string changeID)
        {
            // Same query through the Service50 proxy; the overload is chosen by the VIM50
            // reference types.
            VIM50.DiskChangeInfo result = c.Service50.QueryChangedDiskAreas(vm, snapShot, deviceKey, startOffset, changeID);
            return result;
        }

        static public VIM20.PosixUserSearchResult QueryUsername(VimConnector c, string userName)
        {
            // Searches users only, with no domain and exact match off. Because of that, partial
            // matches can come back, and the loop below keeps only a principal exactly equal to
            // userName.
            VIM20.UserSearchResult[] results = c.Service.RetrieveUserGroups(c.Content.userDirectory,
                                                                        null, userName, null, null,
                                                                        false, true, false);
            if (results != null) {
                foreach (VIM20.UserSearchResult result in results) {
                    // Each result is cast to PosixUserSearchResult; any other result subtype would
                    // throw InvalidCastException.
                    VIM20.PosixUserSearchResult presult = (VIM20.PosixUserSearchResult)result;
                    if (presult.principal == userName) {
                        return presult; //return the first match.
                    }
                }
            }
            // Reached when the server returns null or no principal equals userName exactly.
            return null;
        }

        static public bool IsUserAGroupMember(VimConnector c, string userName, string groupName)
        {
            // Searches groups with an exact match on groupName, limited to groups that userName
            // belongs to. Any non-empty result therefore counts as membership.
            VIM20.UserSearchResult[] results = c.Service.RetrieveUserGroups(c.Content.userDirectory,
                                                                        null, groupName, null, userName,
                                                                        true, false, true);
            if (results != null && results.Length > 0) {
                return true;
            }
            return false;
        }

        static public void AssignUserToGroup(VimConnector c, string userName, string groupName)
        {
            // Forwards both names to the account manager from Content; nothing here checks that
            // the user or group exists.
            c.Service.AssignUserToGroup(c.Content.accountManager, userName, groupName);
        }

        /// <summary>
        /// Retrieve perf counter info.
        /// </summary>
        /// <param name="c">vimconnector</param>
        /// <param name="objRef">reference to VM</param>
        /// <param name="perfCounters">One or more counter ids, format is: group.name.rollype</param>
        public static IDictionary<string, long> GetPerformanceCounterInfo(VimConnector c, VIM20.ManagedObjectReference objRef, params string[] perfCounters)
        {
            // Maps each requested counter name that was found to its single latest value; names
            // that are not available for the entity are left out.
            Dictionary<string, long> result = new Dictionary<string, long>();
            Dictionary<int, string> lookupTable = new Dictionary<int, string>();

            // Keys look like "group.name.rollup", such as "cpu.usage.average", and map to the
            // counter ids available for objRef.
            Dictionary<string, int> ourCounters = CollectCounterIdDetail(c, objRef);
            List<VIM20.PerfMetricId> counterList = new List<VIM20.PerfMetricId>();

            // Unknown names are skipped without notice. A name repeated in perfCounters makes
            // lookupTable.Add throw ArgumentException, because the same id is added twice.
            foreach (string s in perfCounters) {
                if (ourCounters.ContainsKey(s)) {
                    VIM20.PerfMetricId pmi = new VIM20.PerfMetricId();
                    pmi.counterId = ourCounters[s];
                    // The instance is set to an empty string, so each metric id names only the
                    // counter and no specific instance.
                    pmi.instance = string.Empty;
                    lookupTable.Add(ourCounters[s], s);
                    counterList.Add(pmi);
                }
            }

            // If no requested name matched, QueryPerf is never called and an empty dictionary is
            // returned.
            if (lookupTable.Count > 0) {
                VIM20.PerfQuerySpec qSpec = new VIM20.PerfQuerySpec();
                qSpec.entity = objRef;
                // Matches the interval id of 20 passed to QueryAvailablePerfMetric in
                // CollectCounterIdDetail, so the query uses the same interval the counters were
                // listed for.
                qSpec.intervalId = 20;
                qSpec.intervalIdSpecified = true;
                // Asks for one sample per counter, which is why only value[0] is read below.
                qSpec.maxSample = 1;
                qSpec.maxSampleSpecified = true;

                qSpec.metricId = counterList.ToArray();

                VIM20.PerfQuerySpec[] qSpecs = new VIM20.PerfQuerySpec[] { qSpec };
                VIM20.PerfEntityMetricBase[] values = c.Service.QueryPerf(c.Content.perfManager, qSpecs);

                if (values != null) {
                    foreach (VIM20.PerfEntityMetricBase perfMetric in values) {
                        // Assumes each entity result is a PerfEntityMetric and each series a
                        // PerfMetricIntSeries; any other subtype throws InvalidCastException.
                        VIM20.PerfEntityMetric entityMetric = (VIM20.PerfEntityMetric)perfMetric;

                        foreach (VIM20.PerfMetricSeries series in entityMetric.value) {
                            VIM20.PerfMetricIntSeries intSeries = (VIM20.PerfMetricIntSeries)series;
                            // Maps the counter id back to the caller's name. For example, if
                            // "cpu.usage.average" has id 2, the series for id 2 stores its first
                            // value under "cpu.usage.average".
                            result.Add(lookupTable[intSeries.id.counterId], intSeries.value[0]);
                        }
                    }
                }
            }
            return result;
        }

        private static Dictionary<string, int> CollectCounterIdDetail(VimConnector c, VIM20.ManagedObjectReference objRef)
        {
            Dictionary<string, int> result = new Dictionary<string, int>();
            // Both time bounds are marked as not specified, so the DateTime.MinValue placeholders
            // are not sent. Interval id 20 is marked as specified.
            VIM20.PerfMetricId[] metricIds = c.Service.QueryAvailablePerfMetric(c.Content.perfManager,
                                                                                objRef, DateTime.MinValue,
                                                                                false, DateTime.MinValue,
                                                                                false, 20, true);
            List<int> counterIds = new List<int>();

            if (metricIds == null) { return result; }
            // Entries can repeat a counterId and differ only in instance, so duplicates are
            // dropped and each id is described once.
            for (int i = 0; i < metricIds.Length; i++) {
                if (!counterIds.Contains(metricIds[i].counterId)) {
                    counterIds.Add(metricIds[i].counterId);
                }
            }

            // An entity with no available metrics gives an empty dictionary, and
            // GetPerformanceCounterInfo then returns an empty result.
            if (counterIds.Count == 0) { return result; }

            VIM20.PerfCounterInfo[] counters = c.Service.QueryPerfCounter(c.Content.perfManager, counterIds.ToArray());

            if (counters == null) { return result; }

            foreach (VIM20.PerfCounterInfo info in counters) {
                // Builds the key from the group key, name key and rollup type, for example "cpu",
                // "usage" and average give "cpu.usage.average". Two counters with the same key
                // would make Add throw ArgumentException.
                result.Add(string.Format("{0}.{1}.{2}", info.groupInfo.key, info.nameInfo.key, info.rollupType), info.key);
            }

            return result;
        }
    }
}
