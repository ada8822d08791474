/*
 * Wraps VMware vSphere virtual machine operations behind IVirtualMachineVao for the one
 * web-service connection held by VaoBase. Most methods turn caller-supplied RefIDs or UUIDs into
 * version-specific ManagedObjectReference objects and pass them, with ConnectionDTO, to
 * VimVirtualMachineManager, which returns a result or an IProgressMonitor for a server-side task.
 * Read-style methods instead create a QueryBuilder, let QueryShop.Construct scope it to a node or
 * reference, and run ExecuteQuery. The proxy types for API 2.0, 2.5, 4.0 and 5.0 are distinct, so
 * many operations exist once per version or switch on GetApiVersion(). A few methods talk to the
 * server directly through VimConnector and the property collector.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.Logging;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query;
using Zalvitec.ixleVan.VirtualizationService.Vmware.Vim.Query.Builder;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Vmware.Vim20;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Exceptions.Facade;
using Zalvitec.ixleVan.Facade.Arguments;
using System.Web.Services.Protocols;
using Zalvitec.ixleVan.Facade.Enumerations;
using Vim20 = Zalvitec.Vmware.Vim20;
using Vim25 = Zalvitec.Vmware.Vim25;
using Vim40 = Zalvitec.Vmware.Vim40;
using Vim50 = Zalvitec.Vmware.Vim50;

namespace Zalvitec.ixleVan.VirtualizationService.Vmware
{
    /// <summary>
    /// Holds no fields of its own; every method works only from its arguments and the ConnectionDTO
    /// inherited from VaoBase. Unqualified proxy types such as VirtualMachineConfigSpec and
    /// ManagedObjectReference come from the imported Vim20 namespace, while the other versions are
    /// always written with their Vim25, Vim40 or Vim50 alias.
    /// </summary>
    public class VirtualMachineVao : VaoBase, IVirtualMachineVao
    {
        /// <summary>
        /// The connection info goes straight to VaoBase, which exposes it as ConnectionDTO to all
        /// the manager calls, query builders and VimConnector instances below.
        /// </summary>
        public VirtualMachineVao(WebServiceConnectionDTO info) : base(info) { }

        #region IVirtualMachineVao Members

        /// <summary>
        /// Two addressing forms recur in pairs throughout: a managed object RefID string, or the VM
        /// UUID, which the manager has to resolve to a VM first. Both forms forward to the manager
        /// method of the same shape, with ConnectionDTO appended.
        /// </summary>
        public void ReloadVmByRefID(string virtualMachineObjectRefID)
        {
            VimVirtualMachineManager.ReloadVmByRefID(virtualMachineObjectRefID, ConnectionDTO);
        }

        public void ReloadVmByUUID(string uuid)
        {
            VimVirtualMachineManager.ReloadVmByUUID(uuid, ConnectionDTO);
        }

        /// <summary>
        /// The IProgressMonitor from the manager is returned unchanged. The bool overload of
        /// SetDiskUUIDFlagState further down shows how one is consumed here: attach OnCompleted,
        /// call Start, and dispose it through using.
        /// </summary>
        public IProgressMonitor RenameVmByRefID(string virtualMachineObjectRefID, string newName)
        {
            return VimVirtualMachineManager.RenameVmByRefID(virtualMachineObjectRefID, newName, ConnectionDTO);
        }

        public IProgressMonitor RenameVmByUUID(string uuid, string newName)
        {
            return VimVirtualMachineManager.RenameVmByUUID(uuid, newName, ConnectionDTO);
        }

        public IProgressMonitor UpdateNotesOnVmByRefID(string virtualMachineObjectRefID, string newNotes)
        {
            return VimVirtualMachineManager.UpdateNotesOnVmByRefID(virtualMachineObjectRefID, newNotes, ConnectionDTO);
        }

        public IProgressMonitor UpdateNotesOnVmByUUID(string uuid, string newNotes)
        {
            return VimVirtualMachineManager.UpdateNotesOnVmByUUID(uuid, newNotes, ConnectionDTO);
        }

        /// <summary>
        /// Unlike rename and notes, the event calls return void, so the caller gets no monitor to
        /// follow.
        /// </summary>
        public void SetEventOnVmByRefID(string virtualMachineObjectRefID, string eventText)
        {
            VimVirtualMachineManager.SetEventOnVmByRefID(virtualMachineObjectRefID, eventText, ConnectionDTO);
        }

        public void SetEventOnVmByUUID(string uuid, string eventText)
        {
            VimVirtualMachineManager.SetEventOnVmByUUID(uuid, eventText, ConnectionDTO);
        }

        public void UnRegisterVmByRefID(string virtualMachineObjectRefID)
        {
            VimVirtualMachineManager.UnregisterVmByRefID(virtualMachineObjectRefID, ConnectionDTO);
        }

        public void UnRegisterVmByUUID(string uuid)
        {
            VimVirtualMachineManager.UnregisterVmByUUID(uuid, ConnectionDTO);
        }

        /// <summary>
        /// The only call in this group addressed by a datastore configuration file path rather than
        /// by a RefID or a UUID.
        /// </summary>
        public IProgressMonitor RegisterVm(string vmConfigPath)
        {
            return VimVirtualMachineManager.RegisterVm(vmConfigPath, ConnectionDTO);
        }

        public IProgressMonitor PowerOnByRefID(string virtualMachineObjectRefID)
        {
            return VimVirtualMachineManager.PowerOnByRefID(virtualMachineObjectRefID, ConnectionDTO);
        }

        public IProgressMonitor PowerOnByUUID(string virtualMachineIdentifier)
        {
            return VimVirtualMachineManager.PowerOnByUUID(virtualMachineIdentifier, ConnectionDTO);
        }

        public IProgressMonitor PowerOffByRefID(string virtualMachineObjectRefID)
        {
            return VimVirtualMachineManager.PowerOffByRefID(virtualMachineObjectRefID, ConnectionDTO);
        }

        public IProgressMonitor PowerOffByUUID(string virtualMachineIdentifier)
        {
            return VimVirtualMachineManager.PowerOffByUUID(virtualMachineIdentifier, ConnectionDTO);
        }

        /// <summary>
        /// Returns nothing, unlike the power-on and power-off calls, so the caller cannot follow
        /// the guest shutdown through a monitor.
        /// </summary>
        public void ShutdownGuestOperatingSystemByUuid(string virtualMachineIdentifier)
        {
            VimVirtualMachineManager.ShutdownGuestOperatingSystem(virtualMachineIdentifier, ConnectionDTO);
        }

        /// <summary>
        /// The three layout getters match the Vim20, Vim40 and Vim50 proxy sets. Nothing here
        /// checks the server version, so the caller has to pick the variant that fits the
        /// connection.
        /// </summary>
        public VirtualMachineNodeDTO GetVirtualMachineSnapshotLayout(string virtualMachineObjectRefID)
        {
            return VimVirtualMachineManager.GetSnapshotLayout(virtualMachineObjectRefID, base.ConnectionDTO);
        }

        public VirtualMachineNodeDTO GetVirtualMachineSnapshotLayout40(string virtualMachineObjectRefID)
        {
            return VimVirtualMachineManager.GetSnapshotLayout40(virtualMachineObjectRefID, base.ConnectionDTO);
        }

        public VirtualMachineNodeDTO GetVirtualMachineSnapshotLayout50(string virtualMachineObjectRefID)
        {
            return VimVirtualMachineManager.GetSnapshotLayout50(virtualMachineObjectRefID, base.ConnectionDTO);
        }

        /// <summary>
        /// The return type differs per variant: this one is the Vim20 VirtualMachineConfigInfo from
        /// the using directive, the next two are the Vim40 and Vim50 types.
        /// </summary>
        public VirtualMachineConfigInfo GetSnapshotConfig(string snapshotObjectRefID)
        {
            return VimVirtualMachineManager.GetSnapshotConfig(snapshotObjectRefID, base.ConnectionDTO);
        }

        public Vim40.VirtualMachineConfigInfo GetSnapshotConfig40(string snapshotObjectRefID)
        {
            return VimVirtualMachineManager.GetSnapshotConfig40(snapshotObjectRefID, base.ConnectionDTO);
        }

        public Vim50.VirtualMachineConfigInfo GetSnapshotConfig50(string snapshotObjectRefID)
        {
            return VimVirtualMachineManager.GetSnapshotConfig50(snapshotObjectRefID, base.ConnectionDTO);
        }

        /// <summary>
        /// The VM and snapshot RefIDs are both resolved to Vim40 references through
        /// VimServiceFacade before the changed-block query. The result comes back as raw bytes from
        /// the manager.
        /// </summary>
        public byte[] QueryForChangeBlockFilterByRefID(string virtualMachineObjectRefID, string snapshotObjectRefID, int deviceKey, string changeID, uint blockSizeInBytes, long diskCapacityInKB)
        {
            Vim40.ManagedObjectReference virtualMachineObjectReference = VimServiceFacade.GetObjectRef40("VirtualMachine", virtualMachineObjectRefID);

            Vim40.ManagedObjectReference snapshotReference = VimServiceFacade.GetObjectRef40("VirtualMachineSnapshot", snapshotObjectRefID);

            // The manager takes diskCapacityInKB before blockSizeInBytes, the opposite of this
            // method's parameter order, so the two are listed here in the manager's order.
            return VimVirtualMachineManager.QueryForChangeBlockFilter(
                virtualMachineObjectReference,
                snapshotReference,
                deviceKey,
                changeID,
                diskCapacityInKB,
                blockSizeInBytes,
                base.ConnectionDTO);
        }

        #region Snapshots

        /// <summary>
        /// All arguments, including the memory and quiesce flags, pass through unchanged; the UUID
        /// form and the RefID form below differ only in how the VM is addressed.
        /// </summary>
        public IProgressMonitor CreateSnapshotByVmUUID(string virtualMachineIdentifier, string name, string description, 
            bool memory, bool quiesce)
        {
            return VimVirtualMachineManager.CreateSnapshotByVmUUID(
                virtualMachineIdentifier,
                name,
                description,
                memory,
                quiesce,
                ConnectionDTO);
        }

        public IProgressMonitor CreateSnapshotByVmRefID(string virtualMachineObjectRefID, string name, string description,
            bool memory, bool quiesce)
        {
            return VimVirtualMachineManager.CreateSnapshotByVmRefID(
                virtualMachineObjectRefID,
                name,
                description,
                memory,
                quiesce,
                ConnectionDTO);
        }

        /// <summary>
        /// Snapshots are addressed by their own RefID here, not through the VM that owns them;
        /// removeChildren is forwarded as given.
        /// </summary>
        public IProgressMonitor RemoveSnapshotByRefID(string snapshotObjectRefID, bool removeChildren)
        {
            return VimVirtualMachineManager.RemoveSnapshot(
                snapshotObjectRefID,
                removeChildren,
                ConnectionDTO);
        }

        public IProgressMonitor RemoveAllSnapshotsByVmRefID(string virtualMachineObjectRefID)
        {
            return VimVirtualMachineManager.RemoveAllSnapshotsByVmRefID(
                virtualMachineObjectRefID,
                ConnectionDTO);
        }

        public IProgressMonitor RemoveAllSnapshotsByVmUUID(string virtualMachineIdentifier)
        {
            return VimVirtualMachineManager.RemoveAllSnapshotsByVmUUID(
                virtualMachineIdentifier,
                ConnectionDTO);
        }

        public IProgressMonitor RevertToSnapshot(string snapshotObjectRefID)
        {
            return VimVirtualMachineManager.RevertToSnapshot(snapshotObjectRefID, ConnectionDTO);
        }

        #endregion


        /// <summary>
        /// Query pattern used by the read methods: the builder gets ConnectionDTO,
        /// QueryShop.Construct scopes it, and ExecuteQuery runs it. The as-cast yields null rather
        /// than throwing when the result is not a VirtualMachineNodeDTO array, so callers of this
        /// method must handle null, unlike the List-returning methods further down.
        /// </summary>
        public VirtualMachineNodeDTO[] GetVirtualMachinesForNode(InventoryNodeDTO node)
        {
            QueryBuilder builder = new VirtualMachineSelectAllQueryBuilder(ConnectionDTO);
            // The inventory node sets the scope of the query; GetAllVirtualMachinesForConnection
            // below uses the argument-free Construct overload to cover the whole connection.
            QueryShop.Construct(builder, node);
            return builder.ExecuteQuery() as VirtualMachineNodeDTO[];
        }

        public VirtualMachineNodeDTO GetVirtualMachineByRefID(string virtualMachineObjectRefID, string parentHostVersion)
        {
            // Entry and exit are logged around the lookup, and the finally block makes the leave
            // entry appear even when FindByRefID throws, so enter and leave stay paired in the
            // log.
            Logger.Get().EnterMethod("VirtualMachineVao::GetVirtualMachineByRefID");
            try
            {
                // parentHostVersion is forwarded to the manager as given; it is not read or
                // checked in this class.
                return VimVirtualMachineManager.FindByRefID(virtualMachineObjectRefID, parentHostVersion, ConnectionDTO);
            }
            finally 
            {
                Logger.Get().LeaveMethod("VirtualMachineVao::GetVirtualMachineByRefID");
            }
        }

        public VirtualMachineNodeDTO GetVirtualMachineByInventoryPath(string path, string parentHostVersion)
        {
            Logger.Get().EnterMethod("VirtualMachineVao::GetVirtualMachineByInventoryPath");
            try
            {
                return VimVirtualMachineManager.FindByInventoryPath(path, parentHostVersion, ConnectionDTO);
            }
            finally
            {
                Logger.Get().LeaveMethod("VirtualMachineVao::GetVirtualMachineByInventoryPath");
            }
        }

        public VirtualMachineNodeDTO GetVirtualMachineByUUID(string uuid)
        {
            return VimVirtualMachineManager.FindByUUID(uuid, ConnectionDTO);
        }

        /// <summary>
        /// Two lookups in sequence: the VM by UUID, then a HostSystem query scoped to that VM's
        /// parent host RefID. The result is null when the VM is not found, when the host query
        /// result is not a HostSystemNodeDTO array, or when it is empty.
        /// </summary>
        public HostSystemNodeDTO GetHostByUUID(string uuid)
        {
            VirtualMachineNodeDTO vm = VimVirtualMachineManager.FindByUUID(uuid, ConnectionDTO);
            if (vm != null)
            {
                QueryBuilder builder = new HostSystemSelectAllQueryBuilder(ConnectionDTO);
                // Scopes the host query by type name and RefID; the found VM must carry a
                // ParentHostSystemNodeDTO, since its VirtualizationObjectRefID is read here
                // without a null check.
                QueryShop.Construct(builder, "HostSystem", vm.ParentHostSystemNodeDTO.VirtualizationObjectRefID);

                HostSystemNodeDTO[] hosts = builder.ExecuteQuery() as HostSystemNodeDTO[];
                if (hosts != null && hosts.Length > 0)
                {
                    // Only the first element is returned; any further hosts in the result are
                    // ignored.
                    return hosts[0];
                }
            }

            return null;
        }

        public VirtualMachineNodeDTO[] GetAllVirtualMachinesForConnection()
        {
            // Same builder type as GetVirtualMachinesForNode, with no scope argument, so the query
            // covers the whole connection; null is possible here too through the as-cast.
            QueryBuilder builder = new VirtualMachineSelectAllQueryBuilder(ConnectionDTO);
            QueryShop.Construct(builder);
            return builder.ExecuteQuery() as VirtualMachineNodeDTO[];
        }

        /// <summary>
        /// Creates a VM from an existing configuration with Vim20 proxies in a fixed order: fetch
        /// the spec, replace ISO-backed CD-ROMs, apply name, UUID, base files, networks and disks,
        /// wrap the three target RefIDs as references, optionally force a UUID, then call CreateVM.
        /// The Vim40 and Vim50 variants below repeat the same steps with their own types.
        /// </summary>
        public IProgressMonitor CreateVmWithMap20(
            string vmName,
            string vmUuid,
            string primaryDatastoreName, 
            Dictionary<int, string> networkMappings, 
            Dictionary<int, string> diskMappings,
            string hostMoRefId,
            string vmFolderMoRefId,
            string resourcePoolMoRefId,
            IVirtualMachineConfig config,
            List<NetworkDTO> targetNetworks,
            string setVmUuid)
        {
            // Get the config spec data here, so we can tweak them.
			VirtualMachineConfigSpec configSpec = VMwareVirtualMachineDeviceManager.RetrieveNewVirtualMachineSpecs20(config);
            // A null spec stops creation before any server call and surfaces as
            // VirtualMachineNotCreatedException naming the API version.
            if (configSpec == null)
            {
                throw new VirtualMachineNotCreatedException("Could not retrieve Vim 2.0 configuration specs for creating virtual machine.");
            }

            // Runs on the fetched spec before any mapping and before CreateVM, so ISO-backed
            // CD-ROMs from the source configuration are already replaced when the spec is sent.
            CheckDeviceBackingInfo(configSpec);

            // Modify those specs with name, disk, and network specifics.
            VMwareVirtualMachineDeviceManager.MapDisplayName(configSpec, String.Format(vmName, configSpec.name));
            // The display-name step just above is the only place where vmName is used as a format
            // string, with the spec's current name as {0}: vmName "Restored-{0}" and
            // configSpec.name "web01" give "Restored-web01", a vmName with no placeholder passes
            // through as is, and literal braces in vmName would make String.Format throw
            // FormatException. The Vim40 and Vim50 variants pass vmName directly.
            VMwareVirtualMachineDeviceManager.MapTargetVmUuid(configSpec, vmUuid);
            VMwareVirtualMachineDeviceManager.MapBaseFiles(configSpec, primaryDatastoreName);
            VMwareVirtualMachineDeviceManager.MapNetworks(configSpec, networkMappings, targetNetworks);
            VMwareVirtualMachineDeviceManager.MapDisks(configSpec, diskMappings);
            
            // Create the object references
            ManagedObjectReference hostRef = new ManagedObjectReference();
            // Each target arrives as a bare RefID and is wrapped with its vSphere type name:
            // HostSystem here, then Folder and ResourcePool.
            hostRef.type = "HostSystem";
            hostRef.Value = hostMoRefId;

            ManagedObjectReference vmFolderRef = new ManagedObjectReference();
            vmFolderRef.type = "Folder";
            vmFolderRef.Value = vmFolderMoRefId;

            ManagedObjectReference resourcePoolRef = new ManagedObjectReference();
            resourcePoolRef.type = "ResourcePool";
            resourcePoolRef.Value = resourcePoolMoRefId;

            //Map the UUID
            if (!String.IsNullOrEmpty(setVmUuid))
            {
                // Assigned after all mapping steps, so a non-empty setVmUuid is the UUID the spec
                // carries into CreateVM; null or empty leaves whatever the earlier mapping steps
                // put into the spec.
                configSpec.uuid = setVmUuid;
            }

            // Resolves to the CreateVM overload that takes a Vim20 spec and Vim20 references,
            // because all four arguments are the unqualified Vim20 types.
            return CreateVM(configSpec, hostRef, vmFolderRef, resourcePoolRef);
        }

        /// <summary>
        /// Same steps as CreateVmWithMap20 with Vim40 proxy types; the only behavioural difference
        /// is that vmName is mapped as the display name without formatting.
        /// </summary>
        public IProgressMonitor CreateVmWithMap40(
            string vmName,
            string vmUuid,
            string primaryDatastoreName,
            Dictionary<int, string> networkMappings,
            Dictionary<int, string> diskMappings,
            string hostMoRefId,
            string vmFolderMoRefId,
            string resourcePoolMoRefId,
            IVirtualMachineConfig config,
            List<NetworkDTO> targetNetworks,
            string setVmUuid)
        {
            // Get the config spec data here, so we can tweak them.
            Vim40.VirtualMachineConfigSpec configSpec = VMwareVirtualMachineDeviceManager.RetrieveNewVirtualMachineSpecs40(config);
            // A null spec again stops creation before any server call, here with the message
            // naming Vim 4.0.
            if (configSpec == null)
            {
                throw new VirtualMachineNotCreatedException("Could not retrieve Vim 4.0 configuration specs for creating virtual machine.");
            }

            // Picks the Vim40 overload of CheckDeviceBackingInfo by the spec's static type.
            CheckDeviceBackingInfo(configSpec);

            // Modify those specs with name, disk, and network specifics.
            VMwareVirtualMachineDeviceManager.MapDisplayName(configSpec, vmName);
            VMwareVirtualMachineDeviceManager.MapTargetVmUuid(configSpec, vmUuid);
            VMwareVirtualMachineDeviceManager.MapBaseFiles(configSpec, primaryDatastoreName);
            VMwareVirtualMachineDeviceManager.MapNetworks(configSpec, networkMappings, targetNetworks);
            VMwareVirtualMachineDeviceManager.MapDisks(configSpec, diskMappings);

            // Create the object references
            Vim40.ManagedObjectReference hostRef = new Vim40.ManagedObjectReference();
            hostRef.type = "HostSystem";
            hostRef.Value = hostMoRefId;

            Vim40.ManagedObjectReference vmFolderRef = new Vim40.ManagedObjectReference();
            vmFolderRef.type = "Folder";
            vmFolderRef.Value = vmFolderMoRefId;

            Vim40.ManagedObjectReference resourcePoolRef = new Vim40.ManagedObjectReference();
            resourcePoolRef.type = "ResourcePool";
            resourcePoolRef.Value = resourcePoolMoRefId;

            //Map the UUID
            if (!String.IsNullOrEmpty(setVmUuid))
            {
                // As in the Vim20 variant, this assignment comes last, so a non-empty setVmUuid is
                // the value sent.
                configSpec.uuid = setVmUuid;
            }

            // Resolves to the CreateVM overload taking the Vim40 spec and Vim40 references.
            return CreateVM(configSpec, hostRef, vmFolderRef, resourcePoolRef);
        }

        /// <summary>
        /// Same steps as CreateVmWithMap20 with Vim50 proxy types, and, like the Vim40 variant,
        /// vmName is used as the display name without formatting.
        /// </summary>
        public IProgressMonitor CreateVmWithMap50(
            string vmName,
            string vmUuid,
            string primaryDatastoreName,
            Dictionary<int, string> networkMappings,
            Dictionary<int, string> diskMappings,
            string hostMoRefId,
            string vmFolderMoRefId,
            string resourcePoolMoRefId,
            IVirtualMachineConfig config,
            List<NetworkDTO> targetNetworks,
            string setVmUuid)
        {
            // Get the config spec data here, so we can tweak them.
            Vim50.VirtualMachineConfigSpec configSpec = VMwareVirtualMachineDeviceManager.RetrieveNewVirtualMachineSpecs50(config);
            if (configSpec == null)
            {
                // A null spec stops creation before any server call, with the message naming Vim
                // 5.0.
                throw new VirtualMachineNotCreatedException("Could not retrieve Vim 5.0 configuration specs for creating virtual machine.");
            }

            CheckDeviceBackingInfo(configSpec);

            // Modify those specs with name, disk, and network specifics.
            VMwareVirtualMachineDeviceManager.MapDisplayName(configSpec, vmName);
            VMwareVirtualMachineDeviceManager.MapTargetVmUuid(configSpec, vmUuid);
            VMwareVirtualMachineDeviceManager.MapBaseFiles(configSpec, primaryDatastoreName);
            VMwareVirtualMachineDeviceManager.MapNetworks(configSpec, networkMappings, targetNetworks);
            VMwareVirtualMachineDeviceManager.MapDisks(configSpec, diskMappings);

            // Create the object references
            Vim50.ManagedObjectReference hostRef = new Vim50.ManagedObjectReference();
            hostRef.type = "HostSystem";
            hostRef.Value = hostMoRefId;

            Vim50.ManagedObjectReference vmFolderRef = new Vim50.ManagedObjectReference();
            vmFolderRef.type = "Folder";
            vmFolderRef.Value = vmFolderMoRefId;

            Vim50.ManagedObjectReference resourcePoolRef = new Vim50.ManagedObjectReference();
            resourcePoolRef.type = "ResourcePool";
            resourcePoolRef.Value = resourcePoolMoRefId;

            //Map the UUID
            if (!String.IsNullOrEmpty(setVmUuid))
            {
                // Last write to the spec before creation, so a non-empty setVmUuid overrides the
                // earlier mapping.
                configSpec.uuid = setVmUuid;
            }

            // Resolves to the CreateVM overload taking the Vim50 spec and Vim50 references.
            return CreateVM(configSpec, hostRef, vmFolderRef, resourcePoolRef);
        }

        /// <summary>
        /// The four CreateVM overloads differ only in proxy types and all forward to the manager
        /// with ConnectionDTO; overload resolution on the spec and reference types picks which one
        /// runs.
        /// </summary>
        public IProgressMonitor CreateVM(
            VirtualMachineConfigSpec vmConfigSpec,
            ManagedObjectReference hostMORef,
            ManagedObjectReference vmFolderMORef,
            ManagedObjectReference resourcePoolMORef)
        {
            return VimVirtualMachineManager.CreateVM(vmConfigSpec, hostMORef, vmFolderMORef, resourcePoolMORef, ConnectionDTO);
        }

        /// <summary>
        /// Takes a Vim25 spec together with unqualified, that is Vim20, references; the Vim40 and
        /// Vim50 overloads use references of their own version.
        /// </summary>
        public IProgressMonitor CreateVM(
            Vim25.VirtualMachineConfigSpec vmConfigSpec,
            ManagedObjectReference hostMORef,
            ManagedObjectReference vmFolderMORef,
            ManagedObjectReference resourcePoolMORef)
        {
            return VimVirtualMachineManager.CreateVM(vmConfigSpec, hostMORef, vmFolderMORef, resourcePoolMORef, ConnectionDTO);
        }

        public IProgressMonitor CreateVM(
            Vim40.VirtualMachineConfigSpec vmConfigSpec,
            Vim40.ManagedObjectReference hostMORef,
            Vim40.ManagedObjectReference vmFolderMORef,
            Vim40.ManagedObjectReference resourcePoolMORef)
        {
            return VimVirtualMachineManager.CreateVM(vmConfigSpec, hostMORef, vmFolderMORef, resourcePoolMORef, ConnectionDTO);
        }

        public IProgressMonitor CreateVM(
            Vim50.VirtualMachineConfigSpec vmConfigSpec,
            Vim50.ManagedObjectReference hostMORef,
            Vim50.ManagedObjectReference vmFolderMORef,
            Vim50.ManagedObjectReference resourcePoolMORef)
        {
            return VimVirtualMachineManager.CreateVM(vmConfigSpec, hostMORef, vmFolderMORef, resourcePoolMORef, ConnectionDTO);
        }

        /// <summary>
        /// The VM reference is built with Vim20 types, and the API version from GetApiVersion() is
        /// passed alongside the requested hardware version, so the manager receives both the target
        /// version and the connection's API level.
        /// </summary>
        public IProgressMonitor UpgradeVmHardwareVersion(string vmMoRefId, string newHardwareVersion)
        {
            ManagedObjectReference vmMobRef = new ManagedObjectReference();
            vmMobRef.type = "VirtualMachine";
            vmMobRef.Value = vmMoRefId;

            var apiVersion = GetApiVersion();
            return VimVirtualMachineManager.UpgradeVmHardware(vmMobRef, ConnectionDTO, newHardwareVersion, apiVersion);
        }

        /// <summary>
        /// Sets a per-VM DRS override on a cluster: one ClusterDrsVmConfigInfo keyed by the VM
        /// reference, wrapped in a ClusterDrsVmConfigSpec, inside a ClusterConfigSpecEx sent to the
        /// cluster reference.
        /// </summary>
        public IProgressMonitor SetDRSState(bool state, string clusterMoref, string vmMoref)
        {
            Vim40.ManagedObjectReference vmMobRef = new Vim40.ManagedObjectReference();
            vmMobRef.type = "VirtualMachine";
            vmMobRef.Value = vmMoref;

            Vim40.ManagedObjectReference clusterMobRef = new Vim40.ManagedObjectReference();
            clusterMobRef.type = "ClusterComputeResource";
            clusterMobRef.Value = clusterMoref;

            Vim40.ClusterDrsVmConfigInfo vmInfo = new Vim40.ClusterDrsVmConfigInfo();
            vmInfo.enabled = state;
            // The generated proxy sends enabled only when enabledSpecified is true, so without
            // this line a state of false would never reach the server.
            vmInfo.enabledSpecified = true;
            vmInfo.key = vmMobRef;

            Vim40.ClusterDrsVmConfigSpec specs = new Vim40.ClusterDrsVmConfigSpec();
            // The entry for the VM is sent with ArrayUpdateOperation.add.
            specs.operation = Vim40.ArrayUpdateOperation.add;
            specs.info = vmInfo;

            Vim40.ClusterConfigSpecEx spec = new Vim40.ClusterConfigSpecEx();
            // Only drsVmConfigSpec is filled on the cluster spec; its other members stay unset.
            spec.drsVmConfigSpec = new Vim40.ClusterDrsVmConfigSpec[] { specs };

            return VimVirtualMachineManager.ConfigurefCluster(clusterMobRef, spec, ConnectionDTO);
        }

        public bool ValidateOVF(string ovfSchema)
        {
            return VimVirtualMachineManager.ValidateOVF(ovfSchema, ConnectionDTO);
        }

        /// <summary>
        /// Wraps the datastore, resource pool and network RefIDs as Vim40 references for the import
        /// spec request; the OVF descriptor and name pass through unchanged.
        /// </summary>
        public Vim40.OvfCreateImportSpecResult CreateImportSpec(string ovfSchema, string vaName, string dataStoreMoRefId,
            string resourcePoolMoRefId, string netID, bool isPortGroup)
        {
            Vim40.ManagedObjectReference dataStoreRef = new Vim40.ManagedObjectReference();
            dataStoreRef.type = "Datastore";
            dataStoreRef.Value = dataStoreMoRefId;

            Vim40.ManagedObjectReference resourcePoolRef = new Vim40.ManagedObjectReference();
            resourcePoolRef.type = "ResourcePool";
            resourcePoolRef.Value = resourcePoolMoRefId;

            Vim40.ManagedObjectReference netRef = new Vim40.ManagedObjectReference();
            // The network reference type follows isPortGroup: true gives
            // "DistributedVirtualPortgroup", false gives "Network". The same netID is used either
            // way, so it has to name an object of the chosen type.
            netRef.type = isPortGroup ? "DistributedVirtualPortgroup" : "Network";
            netRef.Value = netID;
            
            // Note the manager's argument order: ConnectionDTO comes before the network reference
            // here, unlike most manager calls where it is last.
            return VimVirtualMachineManager.CreateImportSpec(ovfSchema, vaName, dataStoreRef, resourcePoolRef, ConnectionDTO, netRef);
        }

        /// <summary>
        /// Returns a monitor typed on HttpNfcLeaseInfo and a Vim40 ManagedObjectReference; the
        /// lease methods below take a Vim40 lease reference of that same type.
        /// </summary>
        public IProgressMonitor<Vim40.HttpNfcLeaseInfo, Vim40.ManagedObjectReference> ImportvApp(
            string hostMoRefID, string resourcePoolMoRefId, string VMFolderMoRefId, Vim40.ImportSpec importSpec,
            Zalvitec.Vmware.OVAWrapper ovf)
        {
            Vim40.ManagedObjectReference resourcePoolRef = new Vim40.ManagedObjectReference();
            resourcePoolRef.type = "ResourcePool";
            resourcePoolRef.Value = resourcePoolMoRefId;

            Vim40.ManagedObjectReference hostRef = new Vim40.ManagedObjectReference();
            hostRef.type = "HostSystem";
            hostRef.Value = hostMoRefID;
            
            Vim40.ManagedObjectReference vmFolderRef = new Vim40.ManagedObjectReference();
            vmFolderRef.type = "Folder";
            // The folder RefID parameter is capitalised differently from the others but is used
            // the same way, wrapped as a Folder reference.
            vmFolderRef.Value = VMFolderMoRefId;
            
            return VimVirtualMachineManager.ImportVapp(hostRef, resourcePoolRef, vmFolderRef, importSpec, ConnectionDTO, ovf);
        }

        public void CompleteLease(Vim40.ManagedObjectReference lease)
        {
            VimVirtualMachineManager.CompleteLease(lease, ConnectionDTO);
        }

        public void AbortLease(Vim40.ManagedObjectReference lease)
        {
            VimVirtualMachineManager.AbortLease(lease, ConnectionDTO);
        }

        /// <summary>
        /// progress is forwarded as an int with no range check in this method.
        /// </summary>
        public void UpdateLeaseProgress(Vim40.ManagedObjectReference lease, int progress)
        {
            VimVirtualMachineManager.UpdateLeaseProgress(lease, progress, ConnectionDTO);
        }

        public void MountToolsDisk(string vmMoRefId)
        {
            // Builds a Vim40 VM reference, unlike the Vim20 references used for reconfiguration.
            Vim40.ManagedObjectReference vmMoRef = new Vim40.ManagedObjectReference();
            vmMoRef.type = "VirtualMachine";
            vmMoRef.Value = vmMoRefId;
            VimVirtualMachineManager.MountToolsDisk(vmMoRef, ConnectionDTO);
        }

        /// <summary>
        /// Reconfigures an existing VM from a source configuration, choosing the proxy version by
        /// the runtime type of currentConfig: VMwareConfig, VMwareConfig40 or VMwareConfig50. Each
        /// branch converts, applies network, disk and display-name mappings, restores the current
        /// file layout, and reconfigures.
        /// </summary>
        public IProgressMonitor ReconfigureVmWithMap20(string vmMoRefId,
                                            Dictionary<int, string> networkMappings,
                                            Dictionary<int, string> diskMappings,
                                            IVirtualMachineConfig currentConfig,
                                            IVirtualMachineConfig sourceMachine,
                                            string displayName,
                                            string targetDatastoreName)
        {
            ManagedObjectReference vmMoRef = new ManagedObjectReference();
            vmMoRef.type = "VirtualMachine";
            vmMoRef.Value = vmMoRefId;

            // Disk keys come first, then network keys: disk keys {2000, 2001} and network keys
            // {4000} give [2000, 2001, 4000]. A key present in both dictionaries appears twice,
            // since List keeps duplicates.
            var deviceIndices = new List<int>(diskMappings.Keys);
            deviceIndices.AddRange(networkMappings.Keys);
            
            //add back info from the source machine
            if (currentConfig is VMwareConfig)
            {
                // ConvertTo builds the spec from the source machine and current config for the
                // listed device indices; the as-cast yields null when it returns another spec
                // type.
                var vim20Spec = VMwareVirtualMachineDeviceManager.ConvertTo(
                    sourceMachine, currentConfig, deviceIndices) as VirtualMachineConfigSpec;

                  // Uses the two-argument MapNetworks overload, without a list of target networks,
                  // unlike the creation methods.
                  VMwareVirtualMachineDeviceManager.MapNetworks(vim20Spec, networkMappings);
                  VMwareVirtualMachineDeviceManager.MapDisks(vim20Spec, diskMappings);

                VMwareVirtualMachineDeviceManager.MapDisplayName(vim20Spec, displayName);
                // The files section of the current configuration replaces the one in the converted
                // spec, so the VM keeps its present file locations; the assignment only happens
                // when the spec is not null.
                var files = ((VMwareConfig) currentConfig).VMConfig.files;
                if (vim20Spec != null)
                {
                    vim20Spec.files = files;
                }
                // Resolves to the ReconfigureVm overload that takes a Vim20 spec.
                return ReconfigureVm(vmMoRef, vim20Spec);
            }

            // Checked after VMwareConfig; each branch returns, so at most one branch runs.
            if (currentConfig is VMwareConfig40)
            {
                var vim40Spec = VMwareVirtualMachineDeviceManager.ConvertTo(
                    sourceMachine, currentConfig, deviceIndices) as Vim40.VirtualMachineConfigSpec;

                VMwareVirtualMachineDeviceManager.MapNetworks(vim40Spec, networkMappings);
                VMwareVirtualMachineDeviceManager.MapDisks(vim40Spec, diskMappings);

                VMwareVirtualMachineDeviceManager.MapDisplayName(vim40Spec, displayName);
                var files = ((VMwareConfig40)currentConfig).VMConfig.files;
                if (vim40Spec != null)
                {
                    vim40Spec.files = files;
                }
                // Resolves to the ReconfigureVm overload for a Vim40 spec with the Vim20 VM
                // reference.
                return ReconfigureVm(vmMoRef, vim40Spec);
            }

            if (currentConfig is VMwareConfig50)
            {
                var vim50Spec = VMwareVirtualMachineDeviceManager.ConvertTo(
                    sourceMachine, currentConfig, deviceIndices) as Vim50.VirtualMachineConfigSpec;

                VMwareVirtualMachineDeviceManager.MapNetworks(vim50Spec, networkMappings);
                VMwareVirtualMachineDeviceManager.MapDisks(vim50Spec, diskMappings);

                VMwareVirtualMachineDeviceManager.MapDisplayName(vim50Spec, displayName);
                var files = ((VMwareConfig50)currentConfig).VMConfig.files;
                if (vim50Spec != null)
                {
                    vim50Spec.files = files;
                }
                // Resolves to the ReconfigureVm overload for a Vim50 spec with the Vim20 VM
                // reference.
                return ReconfigureVm(vmMoRef, vim50Spec);
            }
            
            // Reached when currentConfig is none of the three types, including when it is null,
            // since is-tests are false for null.
            throw new Exception("VMware configuration version could not be determined.");
        }


        /// <summary>
        /// Disables networking for a restored VM
        /// </summary>
        /// <param name="vmMoRefId"></param>
        /// <param name="vmConfigSpec"></param>
        /// <returns></returns>
        public IProgressMonitor DisableNetworks(string vmMoRefId, IVirtualMachineConfig vmConfigSpec)
        {
            // Only a Vim20 reference is built; each of the three manager calls below accepts it
            // together with its own spec version.
            Vim20.ManagedObjectReference vmMobRef = new Vim20.ManagedObjectReference();
            vmMobRef.type = "VirtualMachine";
            vmMobRef.Value = vmMoRefId;

            // The device manager returns the spec as object, so its version is found by type tests
            // in the order Vim20, Vim40, Vim50.
            object configSpec = VMwareVirtualMachineDeviceManager.DisableNetworks(vmConfigSpec);

            if (configSpec is Vim20.VirtualMachineConfigSpec)
            {
                return VimVirtualMachineManager.ReconfigureVm(vmMobRef, configSpec as Vim20.VirtualMachineConfigSpec, ConnectionDTO);
            }
            if (configSpec is Vim40.VirtualMachineConfigSpec)
            {
                return VimVirtualMachineManager.ReconfigureVm(vmMobRef, configSpec as Vim40.VirtualMachineConfigSpec, ConnectionDTO);
            }
            if (configSpec is Vim50.VirtualMachineConfigSpec)
            {
                return VimVirtualMachineManager.ReconfigureVm(vmMobRef, configSpec as Vim50.VirtualMachineConfigSpec, ConnectionDTO);
            }

            // Reached when the returned spec is null or of any other type.
            throw new Exception("VMware configuration version could not be determined.");
        }

        /// <summary>
        /// The ReconfigureVm overloads all take a Vim20 VM reference and differ only in the spec
        /// version, which selects the matching manager overload.
        /// </summary>
        public IProgressMonitor ReconfigureVm(
            Vim20.ManagedObjectReference vmMobRef,
            Vim20.VirtualMachineConfigSpec vmConfigSpec)
        {
            return VimVirtualMachineManager.ReconfigureVm(vmMobRef, vmConfigSpec, ConnectionDTO);
        }

        public IProgressMonitor ReconfigureVm(
           Vim20.ManagedObjectReference vmMobRef,
           Vim25.VirtualMachineConfigSpec vmConfigSpec)
        {
            return VimVirtualMachineManager.ReconfigureVm(vmMobRef, vmConfigSpec, ConnectionDTO);
        }

        public IProgressMonitor ReconfigureVm(
           Vim20.ManagedObjectReference vmMobRef,
           Vim40.VirtualMachineConfigSpec vmConfigSpec)
        {
            return VimVirtualMachineManager.ReconfigureVm(vmMobRef, vmConfigSpec, ConnectionDTO);
        }

        public IProgressMonitor ReconfigureVm(
            Vim20.ManagedObjectReference vmMobRef,
            Vim50.VirtualMachineConfigSpec vmConfigSpec)
        {
            return VimVirtualMachineManager.ReconfigureVm(vmMobRef, vmConfigSpec, ConnectionDTO);
        }

        /// <summary>
        /// Takes disk names and datacenter references as given and forwards them; no reference is
        /// built here.
        /// </summary>
        public IProgressMonitor MoveVirtualDisk(
            string sourceName,
            Vim40.ManagedObjectReference sourceDatacenter,
            string destName,
            Vim40.ManagedObjectReference destDatacenter)
        {
            return VimVirtualMachineManager.MoveVirtualDisk(
                sourceName,
                sourceDatacenter,
                destName,
                destDatacenter,
                ConnectionDTO);
        }


        /// <summary>
        /// The VM is passed as a RefID string, unlike ReconfigureVm, and the relocate spec is a
        /// Vim20 type.
        /// </summary>
        public IProgressMonitor RelocateVm(string vmMORef, Vim20.VirtualMachineRelocateSpec spec)
        {
            return VimVirtualMachineManager.RelocateVm(vmMORef, spec, ConnectionDTO);
        }
        /// <summary>
        /// Addressed by UUID, while the next method takes a ready Vim20 reference.
        /// </summary>
        public IProgressMonitor DestoryVMByUUID(string uuid)
        {
            return VimVirtualMachineManager.DestoryVMByUUID(uuid, ConnectionDTO);
        }

        public IProgressMonitor DestroyVMByMobRef(Vim20.ManagedObjectReference moRef)
        {
            return VimVirtualMachineManager.DestroyVMByMobRef(moRef, ConnectionDTO);
        }

        /// <summary>
        /// Same query pattern with a disk-info builder; a null query result becomes an empty list,
        /// so callers never receive null from this method.
        /// </summary>
        public List<VirtualMachineNodeDTO> GetVirtualMachinesWithDiskInfo(InventoryNodeDTO node)
        {
            QueryBuilder builder = new VirtualMachineDisksQueryBuilder(ConnectionDTO);
            QueryShop.Construct(builder, node);
            VirtualMachineNodeDTO[] vmArray = builder.ExecuteQuery() as VirtualMachineNodeDTO[];

            List<VirtualMachineNodeDTO> vms = new List<VirtualMachineNodeDTO>();
            if (vmArray != null) vms.AddRange(vmArray);
            return vms;
        }

        /// <summary>
        /// The builder is scoped by a Vim20 VM reference; the nodes come back in the order the
        /// query returns them, and an unusable result becomes an empty list.
        /// </summary>
        public List<VirtualMachineNodeDTO> GetVirtualMachinePath(string virtualMachineObjectRefID)
        {
            Vim20.ManagedObjectReference mor = new Vim20.ManagedObjectReference();
            mor.type = "VirtualMachine";
            mor.Value = virtualMachineObjectRefID;

            QueryBuilder builder = new VirtualMachinePathBuilder(ConnectionDTO);
            QueryShop.Construct(builder, mor);
            VirtualMachineNodeDTO[] vmArray = builder.ExecuteQuery() as VirtualMachineNodeDTO[];

            List<VirtualMachineNodeDTO> vms = new List<VirtualMachineNodeDTO>();
            if (vmArray != null) vms.AddRange(vmArray);
            return vms;
        }

        /// <summary>
        /// Uses the same version builder as GetVirtualMachineVersion, scoped by a HostSystem
        /// reference instead of a VM reference; an unusable result becomes an empty list.
        /// </summary>
        public List<VirtualMachineNodeDTO> GetHostVirtualMachineVersions(string hostObjectRefID)
        {
            Vim20.ManagedObjectReference mor = new Vim20.ManagedObjectReference();
            mor.type = "HostSystem";
            mor.Value = hostObjectRefID;

            QueryBuilder builder = new VirtualMachineVersionQueryBuilder(ConnectionDTO);
            QueryShop.Construct(builder, mor);
            VirtualMachineNodeDTO[] vmArray = builder.ExecuteQuery() as VirtualMachineNodeDTO[];

            List<VirtualMachineNodeDTO> vms = new List<VirtualMachineNodeDTO>();
            if (vmArray != null) vms.AddRange(vmArray);
            return vms;
        }

        /// <summary>
        /// Returns the first node the version query yields, or null when it yields none or its
        /// result is not a VirtualMachineNodeDTO array.
        /// </summary>
        public VirtualMachineNodeDTO GetVirtualMachineVersion(string virtualMachineObjectRefID)
        {
            Vim20.ManagedObjectReference mor = new Vim20.ManagedObjectReference();
            mor.type = "VirtualMachine";
            mor.Value = virtualMachineObjectRefID;

            QueryBuilder builder = new VirtualMachineVersionQueryBuilder(ConnectionDTO);
            QueryShop.Construct(builder, mor);
            VirtualMachineNodeDTO[] vmArray = builder.ExecuteQuery() as VirtualMachineNodeDTO[];

            List<VirtualMachineNodeDTO> vms = new List<VirtualMachineNodeDTO>();
            if (vmArray != null) vms.AddRange(vmArray);
            
            if (vms.Count == 0) return null;

            return vms[0];
        }

		/// <summary>
		/// Runs the flag change through the monitor overload below and turns the outcome into a
		/// bool: true only when the monitor reports "success". A SoapException is logged and gives
		/// false.
		/// </summary>
		public bool SetDiskUUIDFlagState(VirtualMachineNodeDTO virtualMachine, bool enable)
		{
			bool result = false;
			// Only this reference's Value is used; the overload below builds its own Vim20
			// reference from it.
			Vim40.ManagedObjectReference virtualMachineMORef = new Vim40.ManagedObjectReference();
			virtualMachineMORef.type = "VirtualMachine";
			virtualMachineMORef.Value = virtualMachine.VirtualizationObjectRefID;
			bool soapError = false;
			try
			{
				// The using block disposes the monitor after Start returns.
				using (IProgressMonitor monitor = SetDiskUUIDFlagState(virtualMachineMORef.Value, enable))
				{
					// The handler is attached before Start so the completion is observed; it
					// writes the captured locals result and soapError.
					monitor.OnCompleted += (s, e) =>
					{
						// State mapping: "success" gives true; "error" gives false and sets
						// soapError for the extra log below; any other state gives false with no
						// extra log.
						result = monitor.State == "success";
						if (monitor.State == "error")
							soapError = true;
					};
					monitor.Start();
				}
			}
			catch (SoapException ex)
			{
				Logger.Get().WriteError("VMV Set disk uuid flag exception: {0}", ex.Message);
				Logger.Get().WriteError(ex);
				result = false;
			}

			// Logged only when the monitor reported "error"; the SoapException path above logs its
			// own message.
			if (soapError)
				Logger.Get().WriteError(string.Format("Error setting DiskUUID state for {0}.  Please make sure that the host is reachable and the VM's diskUuidEnabled attribute is settable via the vSphere client.", virtualMachine.Name));
			return result;
		}

		public IProgressMonitor SetDiskUUIDFlagState(string virtualMachineIdentifier, bool enable)
		{
			// The spec sets only flags, so the reconfiguration carries no other setting;
			// diskUuidEnabledSpecified must be true or the proxy leaves diskUuidEnabled out of the
			// request.
			Vim20.ManagedObjectReference virtualMachineMORef = new Vim20.ManagedObjectReference { type = "VirtualMachine", Value = virtualMachineIdentifier };
			var reconfig = new Vim40.VirtualMachineConfigSpec
			{
				flags = new Vim40.VirtualMachineFlagInfo {diskUuidEnabled = enable, diskUuidEnabledSpecified = true}
			};
			return VimVirtualMachineManager.ReconfigureVm(virtualMachineMORef, reconfig, ConnectionDTO);
		}

		/// <summary>
		/// Reads the diskUuidEnabled flag from the VM's configuration; only Vim40 and Vim50
		/// connections are queried, any other API version returns false without a server call.
		/// </summary>
		public bool IsDiskUuidEnabled(string virtualMachineMoRefId)
        {
            Vim20.ManagedObjectReference mor = new Vim20.ManagedObjectReference();
            mor.type = "VirtualMachine";
            mor.Value = virtualMachineMoRefId;

            var apiVersion = GetApiVersion();
            QueryBuilder builder = new VirtualMachineConfigurationQueryBuilder(ConnectionDTO, apiVersion);
            
            switch (apiVersion)
            {
                case VimVersion.Vim40:
                    // ConvertTo40 turns the Vim20 reference into the Vim40 type the builder is set
                    // up for; the Vim50 case does the same with ConvertTo50.
                    QueryShop.Construct(builder, mor.ConvertTo40());
                    break;
                case VimVersion.Vim50:
                    QueryShop.Construct(builder, mor.ConvertTo50());
                    break;
                default:
                    return false;
            }

            // The first result element's Tag carries the configuration object, whose type depends
            // on the API version passed to the builder.
            var configInfoResponse = builder.ExecuteQuery();

            switch (apiVersion)
            {
                case VimVersion.Vim40:
                    var configInfo = configInfoResponse[0].Tag as Vim40.VirtualMachineConfigInfo;
                    // True only when the flag is both specified and set; a Tag of another type
                    // also gives false.
                    return configInfo != null && configInfo.flags.diskUuidEnabledSpecified &&
                           configInfo.flags.diskUuidEnabled;

                case VimVersion.Vim50:
                    var configInfo2 = configInfoResponse[0].Tag as Vim50.VirtualMachineConfigInfo;
                    return configInfo2 != null && configInfo2.flags.diskUuidEnabledSpecified &&
                           configInfo2.flags.diskUuidEnabled;

                default:
                    return false;
            }
        }
		
        /// <summary>
        /// Returns the VMware Tools version from the VM's configuration, with -1 as the value for
        /// "not available".
        /// </summary>
        public int GetToolsVersion(string virtualMachineMoRefId)
        {
            Vim20.ManagedObjectReference mor = new Vim20.ManagedObjectReference();
            mor.type = "VirtualMachine";
            mor.Value = virtualMachineMoRefId;

            var apiVersion = GetApiVersion();
            QueryBuilder builder = new VirtualMachineConfigurationQueryBuilder(ConnectionDTO, apiVersion);

            VirtualizationDTO[] configInfoResponse;
                
            // All four API versions are handled here, unlike IsDiskUuidEnabled; the reference is
            // converted to the version the builder expects.
            switch (apiVersion)
            {
                case VimVersion.Vim20:
                    QueryShop.Construct(builder, mor);break;
                case VimVersion.Vim25:
                    QueryShop.Construct(builder, mor.ConvertTo25()); break;
                case VimVersion.Vim40:
                    QueryShop.Construct(builder, mor.ConvertTo40()); break;
                case VimVersion.Vim50:
                    QueryShop.Construct(builder, mor.ConvertTo50()); break;
                    default:
                    return -1;
            }

            configInfoResponse = builder.ExecuteQuery();

            switch (apiVersion)
            {
                case VimVersion.Vim20:
                    var config20Info = configInfoResponse[0].Tag as Vim20.VirtualMachineConfigInfo;
                    // tools may be null or its version unspecified; either way the case breaks out
                    // and the method ends with -1.
                    if (config20Info != null && config20Info.tools != null && config20Info.tools.toolsVersionSpecified)
                    {
                        return config20Info.tools.toolsVersion;
                    }
                    break;
                case VimVersion.Vim25:
                    var config25Info = configInfoResponse[0].Tag as Vim25.VirtualMachineConfigInfo;
                    if (config25Info != null && config25Info.tools != null && config25Info.tools.toolsVersionSpecified)
                    {
                        return config25Info.tools.toolsVersion;
                    }
                    break;
                case VimVersion.Vim40:
                    var config40Info = configInfoResponse[0].Tag as Vim40.VirtualMachineConfigInfo;
                    if (config40Info != null && config40Info.tools != null && config40Info.tools.toolsVersionSpecified)
                    {
                        return config40Info.tools.toolsVersion;
                    }
                    break;
                case VimVersion.Vim50:
                    var config50Info = configInfoResponse[0].Tag as Vim50.VirtualMachineConfigInfo;
                    if (config50Info != null && config50Info.tools != null && config50Info.tools.toolsVersionSpecified)
                    {
                        return config50Info.tools.toolsVersion;
                    }
                    break;
                default:
                    return -1;
            }

            // Reached when a version case matched but no tools version was available.
            return -1;
        }

        /// <summary>
        /// Same two-switch pattern as GetToolsVersion, reading GuestInfo through the guest builder;
        /// null means an unsupported API version or a Tag that is not GuestInfo.
        /// </summary>
        public string GetGuestFullName(string virtualMachineMoRefId)
        {
            Vim20.ManagedObjectReference mor = new Vim20.ManagedObjectReference();
            mor.type = "VirtualMachine";
            mor.Value = virtualMachineMoRefId;

            var apiVersion = GetApiVersion();
            QueryBuilder builder = new VirtualMachineGuestQueryBuilder(ConnectionDTO, apiVersion);

            VirtualizationDTO[] guestInfoResponse;

            switch (apiVersion)
            {
                case VimVersion.Vim20:
                    QueryShop.Construct(builder, mor); break;
                case VimVersion.Vim25:
                    QueryShop.Construct(builder, mor.ConvertTo25()); break;
                case VimVersion.Vim40:
                    QueryShop.Construct(builder, mor.ConvertTo40()); break;
                case VimVersion.Vim50:
                    QueryShop.Construct(builder, mor.ConvertTo50()); break;
                default:
                    return null;
            }

            guestInfoResponse = builder.ExecuteQuery();

            switch (apiVersion)
            {
                case VimVersion.Vim20:
                    var guestInfo20Info = guestInfoResponse[0].Tag as Vim20.GuestInfo;
                    if (guestInfo20Info != null)
                    {
                        // guestFullName is returned as the proxy holds it, which may itself be
                        // null.
                        return guestInfo20Info.guestFullName;
                    }
                    break;
                case VimVersion.Vim25:
                    var guestInfo25Info = guestInfoResponse[0].Tag as Vim25.GuestInfo;
                    if (guestInfo25Info != null)
                    {
                        return guestInfo25Info.guestFullName;
                    }
                    break;
                case VimVersion.Vim40:
                    var guestInfo40Info = guestInfoResponse[0].Tag as Vim40.GuestInfo;
                    if (guestInfo40Info != null)
                    {
                        return guestInfo40Info.guestFullName;
                    }
                    break;
                case VimVersion.Vim50:
                    var guestInfo50Info = guestInfoResponse[0].Tag as Vim50.GuestInfo;
                    if (guestInfo50Info != null)
                    {
                        return guestInfo50Info.guestFullName;
                    }
                    break;
                default:
                    return null;
            }

            return null;
        }


		/// <summary>
		/// Enables or disables changed block tracking. Unlike SetDiskUUIDFlagState it opens its own
		/// Vim40 connector, calls ReconfigVM_Task directly and follows the returned task with a
		/// TaskProgressMonitor. The outcome is written into virtualMachine.CBTState, so the
		/// caller's DTO changes as well as being returned.
		/// </summary>
		public CBTStates SetCBTState(VirtualMachineNodeDTO virtualMachine, bool enable)
		{
			// The spec sets only changeTrackingEnabled, with its Specified flag so the proxy
			// serialises it even when enable is false.
			Vim40.VirtualMachineConfigSpec reconfig = new Vim40.VirtualMachineConfigSpec() { changeTrackingEnabled = enable, changeTrackingEnabledSpecified = true };

			Vim40.ManagedObjectReference virtualMachineMORef = new Vim40.ManagedObjectReference();
			virtualMachineMORef.type = "VirtualMachine";
			virtualMachineMORef.Value = virtualMachine.VirtualizationObjectRefID;
			bool soapError = false;
			try
			{
				// The monitor is nested inside the connector's using block, so it is disposed
				// before the connector.
				using (VimConnector channel = new VimConnector(ConnectionDTO, "4.0"))
				{
					Vim40.ManagedObjectReference reconfigTaskMORef = channel.Service40.ReconfigVM_Task(virtualMachineMORef, reconfig);
					using (TaskProgressMonitor monitor = new TaskProgressMonitor(reconfigTaskMORef, "Reconfiguring VM", ConnectionDTO))
					{
						monitor.OnCompleted += (s, e) =>
						{
							CBTStates oldState = virtualMachine.CBTState;
							// enable true with "success" gives Enabled, enable false with
							// "success" gives Disabled; "error" or any other state keeps the
							// previous CBTState.
							virtualMachine.CBTState = monitor.State == "success" ? (enable ? CBTStates.Enabled : CBTStates.Disabled) : oldState;
							if (monitor.State == "error")
								soapError = true;
						};
						monitor.Start();
					}
				}
			}
			catch (SoapException ex)
			{
				Logger.Get().WriteError("VMV Set CBT state exception: {0}", ex.Message);
				Logger.Get().WriteError(ex);
				// A SoapException from either the reconfiguration call or the monitor marks the
				// state Unknown.
				virtualMachine.CBTState = CBTStates.Unknown;
			}
			// Logs when the state is Unknown, either from the exception or because a failed task
			// kept an earlier Unknown, or when the monitor reported "error".
			if (virtualMachine.CBTState == CBTStates.Unknown || soapError)
				Logger.Get().WriteError(string.Format("Error setting CBT state for {0}.  Please make sure that the host is reachable and the VM's ctkEnabled attribute is settable via the vSphere client.", virtualMachine.Name));
			return virtualMachine.CBTState;
		}

        /// <summary>
        /// Same list pattern with the resource-info builder scoped by a Vim20 VM reference; an
        /// unusable result becomes an empty list.
        /// </summary>
        public List<VirtualMachineNodeDTO> GetResourceInformation(string virtualMachineObjectRefID)
        {
            Vim20.ManagedObjectReference mor = new Vim20.ManagedObjectReference();
            mor.type = "VirtualMachine";
            mor.Value = virtualMachineObjectRefID;

            QueryBuilder builder = new VirtualMachineResourceInfoQueryBuilder(ConnectionDTO);
            QueryShop.Construct(builder, mor);
            VirtualMachineNodeDTO[] vmArray = builder.ExecuteQuery() as VirtualMachineNodeDTO[];

            List<VirtualMachineNodeDTO> vms = new List<VirtualMachineNodeDTO>();
            if (vmArray != null) vms.AddRange(vmArray);
            return vms;
        }

        public void MarkAsTemplate(string virtualMachineObjectRefID)
        {
            VimVirtualMachineManager.MarkAsTemplate(virtualMachineObjectRefID, ConnectionDTO);
        }

        /// <summary>
        /// Turning a template back into a VM takes host and resource pool RefIDs in addition to the
        /// VM's own RefID, all forwarded unchanged.
        /// </summary>
        public void MarkAsVirtualMachine(string virtualMachineMORefID, string hostMORefID, string resourcePoolMORefID)
        {
            VimVirtualMachineManager.MarkAsVirtualMachine(
                virtualMachineMORefID, 
                hostMORefID, 
                resourcePoolMORefID, 
                ConnectionDTO);
        }

        /// <summary>
        /// Gets a snapshot virtual machine disk changeId
        /// </summary>
        public String QuerySnapshotVirtualMachineDiskChangeId(string snapShotMoRefId, int diskDeviceKey)
        {
            // This code needs to execute on the 4.0 server.

            var virtualMachineConfigHardware = new string[] { "config.hardware.device" };

            // Collects every flat-or-not VirtualDisk of the snapshot first; the requested device
            // key is searched only after all disks are gathered.
            List<VirtualMachineDiskConfig> diskConfigList = new List<VirtualMachineDiskConfig>();

            try
            {
                // Thrown inside the outer try, so it is caught below, logged as a warning and
                // turned into "*"; callers never see this exception.
                if (string.IsNullOrEmpty(snapShotMoRefId))
                    throw new ArgumentNullException("Snapshot moRefId");

                Logger.Get().WriteDebug("Querying changeid for snapshot {0}.", snapShotMoRefId);

                Vim40.ManagedObjectReference snapshotRef = new Vim40.ManagedObjectReference();
                snapshotRef.type = "VirtualMachineSnapshot";
                snapshotRef.Value = snapShotMoRefId;

                // Requests config.hardware.device for objects of type VirtualMachineSnapshot.
                var filter = new Vim40.PropertyFilterSpec
                {
                    propSet = new Vim40.PropertySpec[]
                    {
                        new Vim40.PropertySpec
                        {
                            all = true,
                            type = "VirtualMachineSnapshot",
                            pathSet = virtualMachineConfigHardware
                        }
                    }
                };

                filter.objectSet = new Vim40.ObjectSpec[] { new Vim40.ObjectSpec() };
                filter.objectSet[0].obj = snapshotRef;
                // skip false makes the snapshot object itself part of the result.
                filter.objectSet[0].skip = false;

                Vim40.ObjectContent[] objContent = null;

                try
                {
                    // Uses a Vim40 connector for this query, and disposes it as soon as the
                    // properties are retrieved.
                    using (VimConnector channel = new VimConnector(ConnectionDTO, VimVersion.Vim40))
                    {
                        objContent = VimServiceFacade.RetrieveProperties(channel, new Vim40.PropertyFilterSpec[] { filter });
                    }
                }
                catch (ApplicationException)
                {
                    // Query Failed
                    objContent = null;
                }

                // A null result, whether from an ApplicationException above or from the facade
                // itself, returns "*" without reading any disks.
                if (objContent == null)
                {
                    return "*";
                }
                
                foreach (var oc in objContent)
                {
                    if (oc.propSet != null)
                    {
                        foreach (var dp in oc.propSet)
                        {
                            // Compared case-insensitively through ToLower, so any casing of the
                            // property name matches.
                            if (dp.name.ToLower().Equals("config.hardware.device"))
                            {
                                // The value is cast directly to a VirtualDevice array; any other
                                // value type throws and ends in the outer catch.
                                var devices = (Vim40.VirtualDevice[])dp.val;
                                foreach (var vd in devices)
                                {
                                    // Look at virtual disk only.  There is another class that inherits from VirtualDisk
                                    // that only captures snapshot changes but we are only concerned about the created disk.
                                    if (vd is Vim40.VirtualDisk)
                                    {
                                        VirtualMachineDiskConfig diskConfig = new VirtualMachineDiskConfig();
                                        diskConfig.Label = vd.deviceInfo.label;
                                        diskConfig.Summary = vd.deviceInfo.summary;
                                        diskConfig.DeviceKey = vd.key;
                                        diskConfig.ControllerKey = vd.controllerKey;
                                        diskConfig.ControllerUnitNumber = vd.unitNumber;

                                        // Only a VirtualDiskFlatVer2BackingInfo supplies file
                                        // name, change ID, mode and thin flag; disks with other
                                        // backings are still listed with just label, summary and
                                        // keys.
                                        if (vd.backing is Vim40.VirtualDiskFlatVer2BackingInfo)
                                        {
                                            Vim40.VirtualDiskFlatVer2BackingInfo diskBacking = (Vim40.VirtualDiskFlatVer2BackingInfo)vd.backing;
                                            diskConfig.FileName = diskBacking.fileName;

                                            // An empty or null changeId is not copied, so ChangeID
                                            // keeps whatever VirtualMachineDiskConfig starts with.
                                            if (!String.IsNullOrEmpty(diskBacking.changeId))
                                            {
                                                diskConfig.ChangeID = diskBacking.changeId;
                                            }
                                            
                                            diskConfig.Mode = diskBacking.diskMode;
                                            diskConfig.ThinProvisioned = diskBacking.thinProvisioned;
                                        }

                                        diskConfigList.Add(diskConfig);
                                    }
                                }
                            }
                        }
                    }
                }

                // Find returns null when no disk has diskDeviceKey; the next line then throws
                // NullReferenceException, which the outer catch turns into "*".
                VirtualMachineDiskConfig matchingConfig = diskConfigList.Find(vmdc => diskDeviceKey == vmdc.DeviceKey);

                // For a matching disk without a flat ver2 backing or without a changeId, this
                // returns ChangeID as VirtualMachineDiskConfig initialises it.
                return matchingConfig.ChangeID;
            }
            catch (Exception ex)
            {
                // Every failure in this method is logged as a warning, not an error, and answered
                // with "*".
                Logger.Get().WriteWarning(ex);
                return "*";
            }
        }

        /// <summary>
        /// Reads the VM's disabledMethod list and reports true when RelocateVM_Task is among the
        /// disabled methods.
        /// </summary>
        public bool QueryVMotionLocked(string virtualizationObjectRefID)
        {
            Vim40.ManagedObjectReference virtualMachineMORef = new Vim40.ManagedObjectReference();
            virtualMachineMORef.type = "VirtualMachine";
            virtualMachineMORef.Value = virtualizationObjectRefID;

            string[] disabledMethodStringArray = new string[] { "disabledMethod" };

            var filter = new Vim40.PropertyFilterSpec
            {
                propSet = new Vim40.PropertySpec[]
                {
                    new Vim40.PropertySpec
                    {
                        all = true,
                        type = "VirtualMachine",
                        pathSet = disabledMethodStringArray
                    }
                }
            };

            filter.objectSet = new Vim40.ObjectSpec[] { new Vim40.ObjectSpec() };
            filter.objectSet[0].obj = virtualMachineMORef;
            filter.objectSet[0].skip = false;

            Vim40.ObjectContent[] objContent = null;

            // Unlike the change ID query, exceptions from RetrieveProperties are not caught here
            // and reach the caller.
            using (VimConnector channel = new VimConnector(ConnectionDTO, VimVersion.Vim40))
            {
                objContent = VimServiceFacade.RetrieveProperties(channel, new Vim40.PropertyFilterSpec[] { filter });
            }

            // A null result becomes a plain Exception rather than false.
            if (objContent == null)
            {
                throw new Exception("Failed to get the vm's Migrate status.");
            }

            foreach (var oc in objContent)
            {
                // Only propSet[0] is read; with a single path requested it holds disabledMethod,
                // and its value is cast to a string array.
                if (oc.propSet != null && oc.propSet.Length >= 1)
                {
                    // Example: ["RelocateVM_Task", "PowerOffVM_Task"] gives true; an empty list or
                    // one without RelocateVM_Task gives false after all objects are checked.
                    foreach (var method in (string[])oc.propSet[0].val)
                    {
                        if (method == "RelocateVM_Task")
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        #region devices

        /// <summary>
        /// Replaces the backing of ISO-backed CD-ROMs in a Vim20 spec with an empty remote
        /// passthrough backing that starts disconnected, so the ISO path from the source
        /// configuration is not carried into the new VM.
        /// </summary>
        protected void CheckDeviceBackingInfo(Vim20.VirtualMachineConfigSpec newSpecs)
        {
            // deviceChange must not be null; a foreach over null throws NullReferenceException.
            foreach (Vim20.VirtualDeviceConfigSpec deviceSpec in newSpecs.deviceChange)
            {
                if (deviceSpec.device is Vim20.VirtualCdrom)
                {
                    Vim20.VirtualCdrom cdrom = (Vim20.VirtualCdrom)deviceSpec.device;
                    // Only CD-ROMs with ISO backing are changed; other backings and all other
                    // device types stay as they are.
                    if (cdrom.backing is Vim20.VirtualCdromIsoBackingInfo)
                    {
                        //Convert to VirtualCdromRemotePassthroughBackingInfo
                        Vim20.VirtualCdromRemotePassthroughBackingInfo backing = new Vim20.VirtualCdromRemotePassthroughBackingInfo();
                        // The passthrough backing names no device and is not exclusive.
                        backing.deviceName = String.Empty;
                        backing.exclusive = false;

                        cdrom.backing = backing;

                        // connectable must be set on the CD-ROM; the drive is left disconnected
                        // now and at power-on, with guest control allowed.
                        cdrom.connectable.startConnected = false;
                        cdrom.connectable.allowGuestControl = true;
                        cdrom.connectable.connected = false;
                    }
                }
            }
        }

        /// <summary>
        /// Same CD-ROM replacement for a Vim40 spec, with the same non-null deviceChange and
        /// connectable requirements.
        /// </summary>
        protected void CheckDeviceBackingInfo(Vim40.VirtualMachineConfigSpec newSpecs)
        {
            foreach (Vim40.VirtualDeviceConfigSpec deviceSpec in newSpecs.deviceChange)
            {
                if (deviceSpec.device is Vim40.VirtualCdrom)
                {
                    Vim40.VirtualCdrom cdrom = (Vim40.VirtualCdrom)deviceSpec.device;
                    if (cdrom.backing is Vim40.VirtualCdromIsoBackingInfo)
                    {
                        //Convert to VirtualCdromRemotePassthroughBackingInfo
                        Vim40.VirtualCdromRemotePassthroughBackingInfo backing = new Vim40.VirtualCdromRemotePassthroughBackingInfo();
                        backing.deviceName = String.Empty;
                        backing.exclusive = false;

                        cdrom.backing = backing;

                        cdrom.connectable.startConnected = false;
                        cdrom.connectable.allowGuestControl = true;
                        cdrom.connectable.connected = false;
                    }
                }
            }
        }

        /// <summary>
        /// Same CD-ROM replacement for a Vim50 spec, with the same non-null deviceChange and
        /// connectable requirements.
        /// </summary>
        protected void CheckDeviceBackingInfo(Vim50.VirtualMachineConfigSpec newSpecs)
        {
            foreach (Vim50.VirtualDeviceConfigSpec deviceSpec in newSpecs.deviceChange)
            {
                if (deviceSpec.device is Vim50.VirtualCdrom)
                {
                    Vim50.VirtualCdrom cdrom = (Vim50.VirtualCdrom)deviceSpec.device;
                    if (cdrom.backing is Vim50.VirtualCdromIsoBackingInfo)
                    {
                        //Convert to VirtualCdromRemotePassthroughBackingInfo
                        Vim50.VirtualCdromRemotePassthroughBackingInfo backing = new Vim50.VirtualCdromRemotePassthroughBackingInfo();
                        backing.deviceName = String.Empty;
                        backing.exclusive = false;

                        cdrom.backing = backing;

                        cdrom.connectable.startConnected = false;
                        cdrom.connectable.allowGuestControl = true;
                        cdrom.connectable.connected = false;
                    }
                }
            }
        }

        #endregion

        #endregion
    }
}
