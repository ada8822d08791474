/*
 * Wraps an inventory host record and keeps it in step with the virtualization service.
 * Constructors derive a stable Uuid from the host name. The state properties read from and write
 * back to the shared HostSystemNodeDTO. The retrieval methods refresh that DTO through the host
 * and VM managers on the preferred connection. Static helpers match a connection to a known host
 * and find the resource pool and VM folder for a host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Data;
using Zalvitec.TaskFramework;
using Zalvitec.Cryptography;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.Common.Types;
using Zalvitec.Common.Exceptions;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Domain.Connection;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.VirtualizationService;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim;
using Zalvitec.ixleVan.Database.DataManager;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Vmware.Vim20;


namespace Zalvitec.ixleVan.Domain.Inventory {
    public partial class HostSystemNodeBE : InventoryNodeBE, IHostSystemNodeBE {
        protected internal HostSystemNodeBE() : base(new HostSystemNodeDTO()) { }

        protected internal HostSystemNodeBE(HostSystemNodeDTO dto, WebServiceConnectionDTO connectionInfo) : base(dto, connectionInfo) {
            // The Uuid is a hash of Name, so two objects built for the same host name get the same
            // Guid.
            Uuid = Hash.ComputeToGuid(Name);
        }

        protected internal HostSystemNodeBE(HostSystemNodeDTO dto, WebServiceConnectionDTO connectionInfo, bool recursivelyCreate) : base(dto, connectionInfo, recursivelyCreate) {
            Uuid = Hash.ComputeToGuid(Name);
        }

        protected internal HostSystemNodeBE(HostSystemNodeDTO dto, VcConnectionDTO vcConnectionDTO, HostConnectionDTO hostConnectionDTO, bool recursivelyCreate) : base(dto, vcConnectionDTO, hostConnectionDTO, recursivelyCreate) {
            Uuid = Hash.ComputeToGuid(Name);
        }

        #region properties to expose to public methods
        public List<DatastoreDTO> Datastores {
            get {
                return ((HostSystemNodeDTO)DTO).Datastores;
            }
        }
        /// <summary>
        /// Each read builds fresh VirtualMachineNodeBE wrappers over the DTO list, so the wrappers
        /// are not cached between reads. RetrieveFullPropertiesWithoutVMs sets that list to null,
        /// so read this only after a full retrieval.
        /// </summary>
        public List<IVirtualMachineNodeBE> VirtualMachines {
            get {
                var vms = new List<IVirtualMachineNodeBE>();
                foreach (VirtualMachineNodeDTO vm in ((HostSystemNodeDTO)DTO).VirtualMachines) {
                    vms.Add(new VirtualMachineNodeBE(vm, this, PreferredConnection));
                }
                return vms;
            }
        }
        public List<NetworkDTO> Networks {
            get {
                return ((HostSystemNodeDTO)DTO).Networks;
            }
        }

        public bool InMaintenanceMode {
            get {
                return ((HostSystemNodeDTO)DTO).InMaintenanceMode;
            }
            set {
                // SetProperty runs only when the value actually changes, so setting the current
                // value again does nothing.
                if (((HostSystemNodeDTO)DTO).InMaintenanceMode != value) {
                    SetProperty("InMaintenanceMode", value);
                }
            }
        }
        public HostConnectionStateTypes ConnectionState {
            get {
                return ((HostSystemNodeDTO)DTO).ConnectionState;
            }
            set {
                if (((HostSystemNodeDTO)DTO).ConnectionState != value) {
                    SetProperty("ConnectionState", value);
                }
            }
        }
        public ClientConnectionState LocalConnectionState {
            get {
                return ((HostSystemNodeDTO)DTO).LocalConnectionState;
            }
            set {
                if (((HostSystemNodeDTO)DTO).LocalConnectionState != value) {
                    SetProperty("LocalConnectionState", value);
                }
            }
        }
        public List<IPAddress> ServiceConsoleNicIPs {
            get {
                return ((HostSystemNodeDTO)DTO).ServiceConsoleNicIPs;
            }
        }                              
        public string ProductLineId {
            get {
                return ((HostSystemNodeDTO)DTO).ProductLineId;
            }
        }
        public string Version {
            get {
                return ((HostSystemNodeDTO)DTO).Version;
            }
        }
        public Guid Uuid { get; private set; }
        public string ConnectionName {
            get {
                return this.DTO.ConnectionName;
            }
        }


        #endregion

        /// <summary>
        /// Returns the first host in array order that matches, or null if none matches. The checks
        /// run in this order: Name, ConnectionName, the DNS host name joined directly to the domain
        /// name, and then each service console IP as text.
        /// </summary>
        internal static HostSystemNodeDTO MatchHostSystemWithCredentials(WebServiceConnectionDTO hostConn, HostSystemNodeDTO[] existingHosts) {
            foreach (HostSystemNodeDTO existinghost in existingHosts) {
                // The DNS check concatenates without a dot, so "esx01" and "lab.local" give
                // "esx01lab.local", and that is the exact string hostConn.Host must equal.
                if (existinghost.Name == hostConn.Host || // match host IDs
                    existinghost.ConnectionName == hostConn.Host || // match host connectionIDs
                    (existinghost.DnsConfigHostName + existinghost.DomainName) == hostConn.Host) { // match host dns & domain name
                    return existinghost;
                }
                var ips = existinghost.ServiceConsoleNicIPs.ToArray(); //FB36919 - IP address check
                foreach (IPAddress ip in ips) {
                    if (hostConn.Host.Equals(ip.ToString())) {
                        return existinghost;
                    }
                }
            }
            return null;

        }
        public HostTypes GetHostType() {
            // Only "embeddedEsx" maps to EmbeddedHost; "esx", any other value and null all give
            // Host.
            switch (ProductLineId) {
                case "embeddedEsx":
                    return HostTypes.EmbeddedHost;
                case "esx":
                    return HostTypes.Host;
                default:
                    return HostTypes.Host;
            }
        }

        /// <returns>0 for PE and 1 for RE</returns>
        public BitTypes GetCommandBitVersion() {
            // This exact Version string is treated as RE before any parsing is tried.
            if (Version == "e.x.p")
                return BitTypes.REBit;
            try {
                // Only the first character is read: "4.1" parses to 4 and gives REBit, while "5.0"
                // gives PEBit. A null, empty or non-digit Version throws inside the try, and the
                // catch turns that into VersionNotFoundException.
                int v = int.Parse(Version.Substring(0, 1));

                return v == 4 ? BitTypes.REBit : BitTypes.PEBit;
            } catch
 {
                throw new VersionNotFoundException("Unable to determine version of the host.");
            }
        }


        #region IApiStorable extension
        public override Zalvitec.Vmware.Vim20.ManagedObjectReference ManagedObjectReference {
            get {
                // The reference is rebuilt on every read from the "HostSystem" type and the DTO's
                // object ref ID.
                var moRef = VimServiceFacade.GetObjectRef20("HostSystem", DTO.VirtualizationObjectRefID);
                return moRef;
            }
        }
        public override void RetrieveFullProperties(IProgressable task) {
            // The progress tracker is disposed when the block ends, whether the retrieval succeeds
            // or throws.
            using (var retrieveVimDataProgressTracker = new CollectApiDataTask(task, Name))
            {
                try {
                    // The host is looked up by this node's Name. A missing host stops the refresh
                    // before any DTO field is written.
                    var host = VirtualizationAccess.HostManager(PreferredConnection).GetHostByHostIdentifier(Name);
                    if (host == null) {
                        throw new HostNotFoundException(Name);
                    }
                    var dto = (HostSystemNodeDTO)DTO;
                    dto.InMaintenanceMode = this.InMaintenanceMode;
                    dto.VMFolder = host.VMFolder;
                    dto.ResourcePool = host.ResourcePool;
                    dto.Version = host.Version;
                    // Datastores come from a second call to the same host manager, with the host
                    // object just fetched.
                    dto.Datastores = VirtualizationAccess.HostManager(PreferredConnection).GetDatastores(host);
                    dto.ConnectionState = host.ConnectionState;
                    // The VM lookup is handed the same DTO after its host fields have been
                    // refreshed. A null result is raised as an InventoryException rather than left
                    // as an empty list.
                    var VMs = VirtualizationAccess.VirtualMachineManager(PreferredConnection).GetVirtualMachinesForNode(dto);

                    if (VMs == null) {
                        throw new InventoryException(string.Format(ixleVanCommonStrings.UnableToEnumerateVMsOnHostErrorMessage, host.ConnectionName));
                    }

                    // The result is copied into a new List, so the DTO does not hold the manager's
                    // collection itself.
                    dto.VirtualMachines = new List<VirtualMachineNodeDTO>(VMs);
                } catch(Exception ex) {
                    Logger.Get().WriteError("HSN retrieve properties exception: {0}", ex.Message);
                    Logger.Get().WriteError(ex);
                    // Catch and rethrow up so calling methods can handle errors
                    throw;
                }
               

               
            }
        }

        /// <summary>
        /// Refreshes the same host fields as RetrieveFullProperties but skips VM enumeration.
        /// Callers that later read VirtualMachines on this object will meet the null list it leaves
        /// behind.
        /// </summary>
        public void RetrieveFullPropertiesWithoutVMs(IProgressable task)
        {
            using (var retrieveVimDataProgressTracker = new CollectApiDataTask(task, Name))
            {
                try
                {
                    var host = VirtualizationAccess.HostManager(PreferredConnection).GetHostByHostIdentifier(Name);
                    if (host == null)
                    {
                        throw new HostNotFoundException(Name);
                    }
                    var dto = (HostSystemNodeDTO)DTO;
                    dto.InMaintenanceMode = this.InMaintenanceMode;
                    dto.VMFolder = host.VMFolder;
                    dto.ResourcePool = host.ResourcePool;
                    dto.Version = host.Version;
                    dto.Datastores = VirtualizationAccess.HostManager(PreferredConnection).GetDatastores(host);
                    dto.ConnectionState = host.ConnectionState;

                    dto.VirtualMachines = null;
                }
                catch (Exception ex)
                {
                    Logger.Get().WriteError("HSN retrieve properties exception: {0}", ex.Message);
                    Logger.Get().WriteError(ex);
                    // Catch and rethrow up so calling methods can handle errors
                    throw;
                }



            }
        }
        /// <summary>
        /// Re-resolves connections from the connection cache. The VC connection is looked up again
        /// only if one is already set.
        /// </summary>
        public override void RetrieveConnectionInfos(IProgressable task) {
            if (VcConnection != null) {
                // Update vc connection
                this.VcConnection = ConnectionCache.Get().FindVCByConnectionName(VcConnection.Host);
            }

            // Update host connection
            this.HostConnection = ConnectionCache.Get().FindHostByConnectionName(Name);
            if (HostConnection == null && ServiceConsoleNicIPs.Count > 0) {
                this.HostConnection = ConnectionCache.Get().FindHostByConnectionName(ServiceConsoleNicIPs[0].ToString());
            }
            if (HostConnection == null) {
                this.HostConnection = ConnectionCache.Get().FindHostByConnectionName(DTO.ConnectionName);
            }
        }
        public override List<VirtualMachineNodeDTO> FindAllVirtualMachines() {
            // The host is fetched through the backup process manager by object ref ID. Null is
            // returned when that host is not found.
            var host = VirtualizationAccess.BackupProcessManager(PreferredConnection).GetHostSystemToBackup(DTO.VirtualizationObjectRefID);
            if (host != null) {
                return host.VirtualMachines;
            }
            return null;
        }

        
        #endregion

        #region overrides
        public override string ToString() {
            return DTO.ToString();
        }
        #endregion

        #region Static
        /// <summary>
        /// Searches in three steps and takes the first resource pool found. It tries the compute
        /// resource's direct children, then the host node's own children, then the first host child
        /// of the compute resource that owns a pool. The result is null when none of these finds
        /// one.
        /// </summary>
        public static ResourcePoolNodeDTO GetResourcePool(HostSystemNodeDTO node, InventoryNodeDTO computeResourceDTO) {
            var resPool = computeResourceDTO.Children.Where(child => child is ResourcePoolNodeDTO).FirstOrDefault();
            if (resPool == null) {
                resPool = node.Children.Where(child => child is ResourcePoolNodeDTO).FirstOrDefault();

            }
            var res = resPool ?? computeResourceDTO.Children.Where(child => child is HostSystemNodeDTO).Select(host => host.Children.Where(subChild => subChild is ResourcePoolNodeDTO).FirstOrDefault()).FirstOrDefault(pool => pool != null);

            return (ResourcePoolNodeDTO)res;
        }

        /// <summary>
        /// Walks up the cached inventory from the compute resource and returns the VmFolder of the
        /// first datacenter ancestor.
        /// </summary>
        public static FolderNodeDTO GetFolderDTO(HostSystemNodeDTO node, InventoryNodeDTO computeResourceDTO) {
            //FB 64161 - Adding Discovery by wild card
            // "Root folders" not returned by discoverfolders when connecting directly to the ESX host.
            // Need to search the node's parent till we find a datacenter so we can return its VmFolder "Root virtual machine folder".
            var parentOrConnectedDTO = computeResourceDTO;

            // The do-while moves to the parent before the first type check, so computeResourceDTO
            // itself is never tested as a datacenter. Each step looks up the parent ref ID,
            // restricted to the host node's connection name.
            do {
                parentOrConnectedDTO = InventoryCache.Get().FindNodeByConnection(parentOrConnectedDTO.ParentVirtualizationObjectRefID, node.ConnectionName);
            }
            while (!(parentOrConnectedDTO is DatacenterNodeDTO));

            return ((DatacenterNodeDTO)parentOrConnectedDTO).VmFolder;
        }
        #endregion

        #region IInventoryNodeBE Members
        /// <summary>
        /// The explicit interface members below simply forward to the base class implementations.
        /// </summary>
        Type IInventoryNodeBE.DTOType {
            get {
                return base.DTOType;
            }
        }

        bool IInventoryNodeBE.IsEmpty {
            get {
                return base.IsEmpty;
            }
        }

        object IInventoryNodeBE.SyncRoot {
            get {
                return base.SyncRoot;
            }
        }

        #endregion
    }
}
