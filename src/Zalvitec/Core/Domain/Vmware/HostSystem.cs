/*
 * Models one host, loaded through VirtualizationAccess as a HostSystemNodeDTO and mapped to this
 * type with AutoMapper by the static Load methods. Load picks one node from GetHostsToReplicateTo
 * in one of three ways: by matching the host connection's name or addresses against the nodes a VC
 * reports, by taking the first node a host reports, or by managed object reference. It then wires
 * the chosen connections into the host and into each of its virtual machines. PreferredConnection
 * favours the VC connection over the host connection whenever one is set, and the service call in
 * FindVirtualMachineByUuid goes through it. The Check methods test data already loaded, show
 * progress through a task when ProgressableTask is set, and throw a specific exception when the
 * host is unsuitable.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using AutoMapper;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.Types;
using Zalvitec.Logging;
using Zalvitec.TaskFramework;
using Zalvitec.Vmware.Api.Soap21;
using Zalvitec.Vmware.Api.VimService21;
using Zalvitec.Vmware.Api.VimService25;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Exceptions.Facade;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.VirtualizationService;

namespace Zalvitec.Core.Domain.Vmware
{
    [DebuggerDisplay("Host:{Name}")]
    public class HostSystem
    {
        /// <summary>
        /// Private, so code outside the class cannot create an instance with new; the Load methods
        /// obtain instances through Mapper.Map.
        /// </summary>
        private HostSystem() { }

        ~HostSystem()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Drops the references to the progress task, the lists and both connections whatever the
        /// value of disposing, so explicit disposal and the finalizer clear the same fields;
        /// nothing held here is closed or disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            ProgressableTask = null;
            VirtualMachines = null;
            Datastores = null;
            Networks = null;
            HostConnection = null;
            VcConnection = null;
        }


        #region OnNewProperties

        public string Name { get; set; }
        public string VersionAsString { get; set; }
        public string MoRefId { get; set; }
        public string VmFolderMoRefId { get; set; }
        public string ResourcePoolMoRefId { get; set; }
        public string ProductLineId { get; set; }
        public bool InMaintenanceMode { get; set; }
        public string ManagementServerIp { get; set; }
        public IProgressable ProgressableTask { get; set; }
        public List<VirtualMachine> VirtualMachines { get; set; }
        public List<Datastore> Datastores { get; set; }
        public List<Network> Networks { get; set; }
        public HostConnection HostConnection { get; set; }
        public VcConnection VcConnection { get; set; }

        #endregion

        #region Private properties

        // if this is started through a vc, then send a message through the vc, not the host
        public ApiConnection PreferredConnection
        {
            // When a VC connection is set it is returned even if a host connection is also
            // present; otherwise HostConnection is returned, which may itself be null.
            get { return (VcConnection == null ? (ApiConnection)HostConnection : (ApiConnection)VcConnection); }
        }

        public WebServiceConnectionDTO VaoTempConnection
        {
            get
            {
                // Converts PreferredConnection into the DTO used for service calls, so lookups go
                // through the VC whenever one is set.
                return DtoMapper.MapConnection(PreferredConnection);
            }
        }

        #endregion

        #region Public shorthand properties

        // Casting Properties
        public Version Version { get { return new Version(VersionAsString); } }
        /// <summary>
        /// Derived from the first character of VersionAsString: "4.1.0" gives 4 and so x86_64, and
        /// "3.5.0" gives 3 and so i386. The exact value "e.x.p" returns x86_64 before any parsing.
        /// A null or empty string, or one that does not start with a digit, is rethrown as
        /// VersionNotFoundException.
        /// </summary>
        public BitTypes BitVersion
        {
            get
            {
                if (VersionAsString == "e.x.p")
                {
                    // available to esx 4.0 only
                    return BitTypes.x86_64;
                }
                try
                {
                    int major = int.Parse(VersionAsString.Substring(0, 1));
                    return major == 4 ? BitTypes.x86_64 : BitTypes.i386;
                }
                catch
                {
                    throw new System.Data.VersionNotFoundException("Unable to determine version of the host.");
                }
            }
        }
        /// <summary>
        /// Only the exact value "embeddedEsx" gives ESXi; any other value, null included, gives
        /// ESX.
        /// </summary>
        public HostTypes HostType
        {
            get
            {
                switch (ProductLineId)
                {
                    case "embeddedEsx": return HostTypes.ESXi;
                    default: return HostTypes.ESX;
                }
            }
        }

        #endregion

        #region Static Factory Methods

        /// <summary>
        /// Load the host system with the VirtualMachines and Datastores assigned.
        /// </summary>
        public static HostSystem Load(HostConnection hostCon)
        {
            // A null VC selects the branch that asks the host itself for its node.
            return Load(hostCon, null);
        }

        /// <summary>
        /// Load the host system with the virtual machines and datastores assigned.
        /// </summary>
        /// <returns>Never Null</returns>
        public static HostSystem Load(HostConnection hostCon, VcConnection vcCon)
        {
            Logger.Get().EnterMethod("HostSystem::Load");
            try
            {
                HostSystemNodeDTO existingHost = null;

                // With a VC, asks the VC for its hosts and matches hostCon among them; an empty
                // list throws HostException, and no match leaves existingHost null. Without a VC,
                // asks the host and takes the first node it returns.
                if (vcCon != null)
                {
                    Logger.Get().WriteDebug("HostSystem::Load--> Retrieving hosts for VC {0}", vcCon.Host);

                    WebServiceConnectionDTO connectDto = DtoMapper.MapConnection(vcCon);

                    HostSystemNodeDTO[] VCHosts = VirtualizationAccess.ReplicationProcessManager(connectDto).GetHostsToReplicateTo();
                    if (VCHosts.Length == 0)
                        throw new HostException(string.Format("Hosts could not be found on virtual center {0}.", vcCon.Host));

                    Logger.Get().WriteDebug("HostSystem::Load--> Attempting to find host {0} in VC {1}", hostCon.Host, vcCon.Host);
                    existingHost = MatchHostSystemWithCredentials(hostCon, VCHosts);
                }
                else
                {
                    Logger.Get().WriteDebug("HostSystem::Load--> Attempting to load host {0}", hostCon.Host);

                    WebServiceConnectionDTO connectDto = DtoMapper.MapConnection(hostCon);

                    HostSystemNodeDTO[] VChosts = VirtualizationAccess.ReplicationProcessManager(connectDto).GetHostsToReplicateTo();
                    existingHost = VChosts[0];
                }


                if (existingHost != null)
                {
                    Logger.Get().WriteDebug("HostSystem::Load--> The host {0} was retrieved as {1}.", hostCon.Host, existingHost.Name);
                }


                // When no node was found, existingHost is null; if the mapping then yields null,
                // the check below throws HostException, which keeps this method from returning
                // null.
                var returnHost = Mapper.Map<HostSystemNodeDTO, HostSystem>(existingHost);

                if (returnHost == null)
                    throw new HostException("Unable to successfully load and create host system.");


                // The connections come from the caller rather than from the node. Each VM receives
                // the same connections plus a back reference to this host and its MoRefId.
                returnHost.HostConnection = hostCon;
                returnHost.VcConnection = vcCon;

                foreach (VirtualMachine vm in returnHost.VirtualMachines)
                {
                    vm.VcConnection = vcCon;
                    vm.HostConnection = hostCon;
                    vm.ParentHost = returnHost;
                    vm.ParentMoRefId = returnHost.MoRefId;
                }

                return returnHost;
            }
            finally
            {

                // Running in finally, the leave entry is logged even when the load throws.
                Logger.Get().LeaveMethod("HostSystem::Load");
            }
        }

        /// <summary>
        /// Loads a host via information stored about the host in vcenter
        /// </summary>
        public static HostSystem Load(VcConnection vcCon, string hostMoRefId)
        {
            HostSystemNodeDTO existingHost = null;

            // This test only selects the log message; the lookup below runs in either case.
            if (vcCon != null && !string.IsNullOrEmpty(hostMoRefId))
            {
                Logger.Get().WriteDebug("HostSystem::Load(vcCon,hostMoRefId)-> VC Name: {0}, HostmorefID: {1}", vcCon.Host, hostMoRefId);
            }
            else
            {
                Logger.Get().WriteDebug("HostSystem::Load(vcCon,hostMoRefId)-> Either vcCon or hostMoRefId was null.");
            }

            HostSystemNodeDTO[] VChosts = VirtualizationAccess.ReplicationProcessManager(DtoMapper.MapConnection(vcCon)).GetHostsToReplicateTo();
            if (VChosts.Length == 0)
                throw new HostException(string.Format("Hosts could not be found on virtual center {0}.", vcCon.Host));

            List<HostSystemNodeDTO> hosts = new List<HostSystemNodeDTO>(VChosts);
            Logger.Get().WriteDebug("HostSystem::Load(vcCon,hostMoRefId)-> {0} hosts retrieved.", hosts.Count);
            // The match on VirtualizationObjectRefID is exact and case-sensitive. When nothing
            // matches, existingHost stays null and the mapping check below throws HostException.
            existingHost = hosts.Find(delegate(HostSystemNodeDTO h) { return h.VirtualizationObjectRefID == hostMoRefId; });

            HostSystem returnHost = Mapper.Map<HostSystemNodeDTO, HostSystem>(existingHost);

            if (returnHost == null)
            {
                string errorMsg = "Unable to successfully load and create host system.";
                // The detailed message is used only when both inputs were supplied.
                if (vcCon != null && !string.IsNullOrEmpty(hostMoRefId))
                {
                    errorMsg = string.Format("Unable to retrieve host information for morefid {0} via {1}", hostMoRefId, vcCon.Host);
                }
                throw new HostException(errorMsg);
            }

            // HostConnection is cleared, so PreferredConnection and every VM route through the VC.
            returnHost.HostConnection = null;
            returnHost.VcConnection = vcCon;

            foreach (VirtualMachine vm in returnHost.VirtualMachines)
            {
                vm.VcConnection = vcCon;
                vm.HostConnection = null;
                vm.ParentHost = returnHost;
                vm.ParentMoRefId = returnHost.MoRefId;
            }
            return returnHost;
        }

        #endregion

        #region Misc Logic

        /// <summary>
        /// The task is created before the test so that progress reflects the check. The finally
        /// block disposes it whether or not the exception is thrown; without a ProgressableTask the
        /// check runs with no task at all.
        /// </summary>
        public void CheckForMaintenanceMode()
        {
            Task task = null;

            try
            {
                if (ProgressableTask != null)
                    task = new TaskCheckForHostMaintenceMode(ProgressableTask, Name);

                if (InMaintenanceMode)
                    throw new HostInMaintenanceModeException(string.Format("Host {0} is in maintenance. Cannot replicate while host is in maintenance.", Name));
            }
            finally
            {
                if (task != null)
                    task.Dispose();
                task = null;
            }
        }

        /// <summary>
        /// The host counts as managed whenever ManagementServerIp is anything other than the empty
        /// string. Such a host, loaded without a VC connection, throws
        /// HostIsNotManagedByVCException.
        /// </summary>
        public void CheckForVCManagement()
        {
            Task task = null;
            try
            {
                if (ProgressableTask != null)
                    task = new TaskCheckForHostVCManagement(ProgressableTask, Name);
                //if we have a management server and we didn't connect through that management server, throw an exception.
                if (!ManagementServerIp.Equals(string.Empty) && VcConnection == null)
                    throw new HostIsNotManagedByVCException(string.Format(ixleVanCommonStrings.HostIsNotManagedByVCException, Name, ixleVanCommonStrings.Replication));
            }
            finally
            {
                if (task != null)
                    task.Dispose();
                task = null;
            }
        }

        /// <summary>
        /// Takes a map from datastore UUID to the free space needed in KB and checks each entry
        /// against the loaded Datastores. Shortfalls are gathered so that one exception lists them
        /// all, but an unknown UUID throws DatastoreNotFoundException at once from FindDatastore.
        /// </summary>
        public void CheckHostFreeSpace(Dictionary<string, long> datastoreMinimunRequirementsinKb)
        {
            Task task = null;
            try
            {
                if (ProgressableTask != null)
                    task = new TaskCheckHostFreeSpace(ProgressableTask, string.Format(ixleVanCommonStrings.CheckingMinimumSpace, Name));
                // If there is a message we have a problem
                string message = string.Empty;

                //Use the FindDatastore code as it throws an exception if the datastore doesn't exist
                foreach (var target in datastoreMinimunRequirementsinKb)
                {
                    Datastore targetStore = FindDatastore(target.Key, true);

                    // The comparison is strictly greater, so equal free space passes. Example:
                    // needing 2000000 on "ds1" with 1500000 free adds "(ds1: 2,000,000.00KB
                    // Needed, 1,500,000.00KB Free)" under an en-US culture; the next shortfall is
                    // appended directly after it with no separator.
                    if (target.Value > targetStore.FreeSpaceInKB)
                    {
                        string subMessage = string.Format("({0}: {1}KB Needed, {2}KB Free)", targetStore.Name, target.Value.ToString("N"), targetStore.FreeSpaceInKB.ToString("N"));
                        message += subMessage;
                    }
                }

                // If there is a message we have a problem
                if (message != string.Empty)
                    throw new HostFreeSpaceException(Name, message);
            }
            finally
            {
                if (task != null)
                    task.Dispose();
                task = null;
            }
        }
       

        #endregion

        #region Public Datastore Commands -- DOES NOT UPDATE SYSTEM MODEL!

        /// <summary>
        /// Searches only the loaded Datastores list, makes no service call, and returns null when
        /// no UUID matches.
        /// </summary>
        public Datastore FindDatastore(string datastoreUuid)
        {
            return FindDatastore(datastoreUuid, false);
        }

        public Datastore FindDatastore(string datastoreUuid, bool throwException)
        {
            // Matches Uuid exactly, and the first match wins.
            Datastore store = Datastores.Find(delegate(Datastore datastore) { return datastore.Uuid == datastoreUuid; });

            if (throwException && store == null)
                throw new DatastoreNotFoundException(datastoreUuid, Name);

            return store;
        }

        #endregion

        #region Public Virtual Machine Commands -- DOES NOT UPDATE SYSTEM MODEL!

        /// <summary>
        /// Asks the service through VaoTempConnection instead of searching VirtualMachines, and
        /// returns null when the service finds nothing. Unlike Load, it sets no connections or
        /// parent host on the result.
        /// </summary>
        public VirtualMachine FindVirtualMachineByUuid(string vmUuid)
        {
            VirtualMachineNodeDTO vm = VirtualizationAccess.VirtualMachineManager(VaoTempConnection).GetVirtualMachineByUUID(vmUuid);

            return vm == null ? null : Mapper.Map<VirtualMachineNodeDTO, VirtualMachine>(vm);
        }

        #endregion

        #region Network functions

        /// <summary>
        /// Returns the first node, in array order, that matches hostConn.Host, or null when none
        /// does. Each node is tested by name first: Name, ConnectionName or
        /// "DnsConfigHostName.DomainName", all ignoring case, so "esx01" with "lab.local" gives
        /// "esx01.lab.local". Only then are the addresses in hostConn.HostEntry.AddressList
        /// compared with Equals against the node's ServiceConsoleNicIPs.
        /// </summary>
        private static HostSystemNodeDTO MatchHostSystemWithCredentials(Connection hostConn, HostSystemNodeDTO[] existingHosts)
        {
            Logger.Get().EnterMethod("HostSystem::MatchHostSystemWithCredentials");
            try
            {
                Logger.Get().WriteDebug("Attempting to find host {0}",hostConn.Host);
                foreach (HostSystemNodeDTO host in existingHosts)
                {
                    var dns = string.Format("{0}.{1}", host.DnsConfigHostName, host.DomainName);
                    Logger.Get().WriteDebug("Checking against host name:{0}, connectionname:{1}, dns:{2}",
                        host.Name,
                        host.ConnectionName,
                        dns
                    );

                    // If the System name is the same as the Host name
                    if (host.Name.Equals(hostConn.Host, StringComparison.OrdinalIgnoreCase) ||
                        host.ConnectionName.Equals(hostConn.Host, StringComparison.OrdinalIgnoreCase) ||
                        dns.Equals(hostConn.Host, StringComparison.OrdinalIgnoreCase))
                        return host;

                    var ips = host.ServiceConsoleNicIPs.ToArray();
                    foreach (var entryIp in hostConn.HostEntry.AddressList)
                    {
                        foreach (var sysIp in ips)
                        {
                            Logger.Get().WriteDebug("Checking passed in host ip {0} against ip address {1}", entryIp, sysIp);
                            if (entryIp.Equals(sysIp))
                                return host;
                        }
                    }
                }

                Logger.Get().WriteDebug("No match found");
                return null;

            }
            finally
            {
                Logger.Get().LeaveMethod("HostSystem::MatchHostSystemWithCredentials");
            }
        }

        #endregion

    }
}
