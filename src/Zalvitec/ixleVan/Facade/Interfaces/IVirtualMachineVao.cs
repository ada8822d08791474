/*
 * Declares virtual machine operations: create, destroy, reconfigure, relocate, rename, power,
 * register, snapshot, change block tracking and OVF import. Most state-changing calls return an
 * IProgressMonitor for the running task, while some, such as reload, marking and unregistering,
 * return void. Many operations come in pairs that find the VM either by reference id or by UUID.
 * Per-namespace config spec overloads are chosen by the spec type passed, and the aliases above
 * name those per-namespace types so the overloads can be told apart.
 */
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.Vmware.Vim20;
using VirtualMachineConfigSpec_20 = Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec;
using VirtualMachineConfigSpec_40 = Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec;
using VirtualMachineConfigSpec_50 = Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec;
using VirtualMachineConfigSpec_25 = Zalvitec.Vmware.Vim25.VirtualMachineConfigSpec;

using VirtualMachineConfigInfo = Zalvitec.Vmware.Vim20.VirtualMachineConfigInfo;
using VirtualMachineConfigInfo_40 = Zalvitec.Vmware.Vim40.VirtualMachineConfigInfo;
using VirtualMachineConfigInfo_50 = Zalvitec.Vmware.Vim50.VirtualMachineConfigInfo;

namespace Zalvitec.ixleVan.Facade.Interfaces
{
    public interface IVirtualMachineVao
    {
        #region == DMotion related Calls ==

        /// <summary>
        /// The 20, 40 and 50 variants share one signature and differ only by name, so the caller
        /// picks the API level by which method it calls. Both mapping dictionaries are keyed by
        /// int.
        /// </summary>
        IProgressMonitor CreateVmWithMap20(string vmName, string vmUuid, string primaryDatastoreName, Dictionary<int, string> networkMappings, Dictionary<int, string> diskMappings, string hostMoRefId, string vmFolderMoRefId, string resourcePoolMoRefId, IVirtualMachineConfig config, List<NetworkDTO> targetNetworks, string setVmUuid);
        IProgressMonitor CreateVmWithMap40(string vmName, string vmUuid, string primaryDatastoreName, Dictionary<int, string> networkMappings, Dictionary<int, string> diskMappings, string hostMoRefId, string vmFolderMoRefId, string resourcePoolMoRefId, IVirtualMachineConfig config, List<NetworkDTO> targetNetworks, string setVmUuid);
        IProgressMonitor CreateVmWithMap50(string vmName, string vmUuid, string primaryDatastoreName, Dictionary<int, string> networkMappings, Dictionary<int, string> diskMappings, string hostMoRefId, string vmFolderMoRefId, string resourcePoolMoRefId, IVirtualMachineConfig config, List<NetworkDTO> targetNetworks, string setVmUuid);
        /// <summary>
        /// These overloads are chosen by the spec type. The Vim20 and Vim25 forms take Vim20
        /// references, while the Vim40 and Vim50 forms take references from their own namespaces.
        /// </summary>
        IProgressMonitor CreateVM(VirtualMachineConfigSpec_20 vmConfigSpec, ManagedObjectReference hostFolderMORef, ManagedObjectReference vmFolderMORef, ManagedObjectReference resourcePoolMORef);
        IProgressMonitor CreateVM(VirtualMachineConfigSpec_25 vmConfigSpec, ManagedObjectReference hostFolderMORef, ManagedObjectReference vmFolderMORef, ManagedObjectReference resourcePoolMORef);
        IProgressMonitor CreateVM(VirtualMachineConfigSpec_40 vmConfigSpec, Zalvitec.Vmware.Vim40.ManagedObjectReference hostFolderMORef, Zalvitec.Vmware.Vim40.ManagedObjectReference vmFolderMORef, Zalvitec.Vmware.Vim40.ManagedObjectReference resourcePoolMORef);
        IProgressMonitor CreateVM(VirtualMachineConfigSpec_50 vmConfigSpec, Zalvitec.Vmware.Vim50.ManagedObjectReference hostFolderMORef, Zalvitec.Vmware.Vim50.ManagedObjectReference vmFolderMORef, Zalvitec.Vmware.Vim50.ManagedObjectReference resourcePoolMORef);


        /// <summary>
        /// Destruction is started either by UUID or by a Vim20 reference, and both return a monitor
        /// for the task.
        /// </summary>
        IProgressMonitor DestoryVMByUUID(string uuid);
        IProgressMonitor DestroyVMByMobRef(ManagedObjectReference mobRef);
        IProgressMonitor UpgradeVmHardwareVersion(string vmMoRef, string newHardwareVersion);

        /// <summary>
        /// These calls return void, so the caller gets no task monitor to wait on.
        /// </summary>
        void ReloadVmByRefID(string virtualMachineObjectRefID);
        void ReloadVmByUUID(string virtualMachineIdentifier);
        void MarkAsTemplate(string virtualMachineObjectRefID);
        /// <summary>
        /// Turning a template back into a VM needs the host and resource pool reference ids as well
        /// as the VM's own id.
        /// </summary>
        void MarkAsVirtualMachine(string virtualMachineMORefID, string hostMORefID, string resourcePoolMORefID);
        void SetEventOnVmByRefID(string virtualMachineObjectRefID, string evenText);
        void SetEventOnVmByUUID(string virtualMachineObjectRefID, string evenText);

        /// <summary>
        /// Moves an existing VM from its current config to a target config. It uses the same
        /// int-keyed network and disk maps as creation, plus a display name and a target datastore
        /// name.
        /// </summary>
        IProgressMonitor ReconfigureVmWithMap20(string vmMoRefId, Dictionary<int, string> networkMappings, Dictionary<int, string> diskMappings, IVirtualMachineConfig currentConfig, IVirtualMachineConfig configToReconfigureTo, string displayName, string targetDatastoreName);
        IProgressMonitor DisableNetworks(string vmMoRefId, IVirtualMachineConfig vmConfigSpec);
        /// <summary>
        /// As with CreateVM, the overload is chosen by the spec type, but all four take a Vim20
        /// vmMobRef, including the Vim40 and Vim50 spec forms.
        /// </summary>
        IProgressMonitor ReconfigureVm(ManagedObjectReference vmMobRef, VirtualMachineConfigSpec_20 vmConfigSpec);
        IProgressMonitor ReconfigureVm(ManagedObjectReference vmMobRef, VirtualMachineConfigSpec_25 vmConfigSpec);
        IProgressMonitor ReconfigureVm(ManagedObjectReference vmMobRef, Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec vmConfigSpec);
        IProgressMonitor ReconfigureVm(ManagedObjectReference vmMobRef, Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec vmConfigSpec);

        /// <summary>
        /// Relocation takes a Vim20 relocate spec, with the VM given as a reference id string.
        /// </summary>
        IProgressMonitor RelocateVm(string vmMORef, Zalvitec.Vmware.Vim20.VirtualMachineRelocateSpec spec);
        IProgressMonitor RenameVmByRefID(string virtualMachineObjectRefID, string newName);
        IProgressMonitor RenameVmByUUID(string virtualMachineIdentifier, string newName);

        IProgressMonitor UpdateNotesOnVmByRefID(string virtualMachineObjectRefID, string newNotes);
        IProgressMonitor UpdateNotesOnVmByUUID(string virtualMachineIdentifier, string newNotes);
        /// <summary>
        /// Moves a virtual disk by name between source and destination datacenters, which are given
        /// as Vim40 references.
        /// </summary>
        IProgressMonitor MoveVirtualDisk(string sourceName, Zalvitec.Vmware.Vim40.ManagedObjectReference sourceDatacenter, string destName, Zalvitec.Vmware.Vim40.ManagedObjectReference destDatacenter);

        /// <summary>
        /// Power calls come in reference-id and UUID forms, each returning a monitor; the guest
        /// shutdown below returns void.
        /// </summary>
        IProgressMonitor PowerOnByRefID(string virtualMachineObjectRefID);
        IProgressMonitor PowerOnByUUID(string virtualMachineIdentifier);
        IProgressMonitor PowerOffByRefID(string virtualMachineObjectRefID);
        IProgressMonitor PowerOffByUUID(string virtualMachineIdentifier);

        void ShutdownGuestOperatingSystemByUuid(string virtualMachineIdentifier);

        /// <summary>
        /// Unregistering returns void, while RegisterVm takes a config file path and returns a
        /// monitor.
        /// </summary>
        void UnRegisterVmByRefID(string virtualMachineObjectRefID);
        void UnRegisterVmByUUID(string virtualMachineIdentifier);
        IProgressMonitor RegisterVm(string vmConfigPath);

        /// <summary>
        /// Three layout reads, one per API level by suffix, each returning a VirtualMachineNodeDTO
        /// for a VM reference id.
        /// </summary>
        VirtualMachineNodeDTO GetVirtualMachineSnapshotLayout(string virtualMachineObjectRefID);
        VirtualMachineNodeDTO GetVirtualMachineSnapshotLayout40(string virtualMachineObjectRefID);
        VirtualMachineNodeDTO GetVirtualMachineSnapshotLayout50(string virtualMachineObjectRefID);

        /// <summary>
        /// The returned config info type follows the suffix: Vim20 for the unsuffixed method, and
        /// Vim40 or Vim50 for the others, per the aliases above.
        /// </summary>
        VirtualMachineConfigInfo GetSnapshotConfig(string snapshotObjectRefID);
        VirtualMachineConfigInfo_40 GetSnapshotConfig40(string snapshotObjectRefID);
        VirtualMachineConfigInfo_50 GetSnapshotConfig50(string snapshotObjectRefID);


        /// <summary>
        /// Returns raw bytes for one disk, picked by device key, relative to changeID. It uses the
        /// block size in bytes and the disk capacity in KB passed in.
        /// </summary>
        byte[] QueryForChangeBlockFilterByRefID(string virtualMachineObjectRefID, string snapshotObjectRefID, int deviceKey, string changeID, uint blockSizeInBytes, long diskCapacityInKB);

        /// <summary>
        /// Snapshot creation takes flags for including memory and for quiescing, and finds the VM
        /// by UUID or reference id.
        /// </summary>
        IProgressMonitor CreateSnapshotByVmUUID(string virtualMachineIdentifier, string name, string description, bool memory, bool quiesce);
        IProgressMonitor CreateSnapshotByVmRefID(string virtualMachineObjectRefID, string name, string description, bool memory, bool quiesce);
        /// <summary>
        /// removeChildren decides whether child snapshots are removed too; the remove-all calls
        /// work per VM by reference id or UUID.
        /// </summary>
        IProgressMonitor RemoveSnapshotByRefID(string snapshotObjectRefID, bool removeChildren);
        IProgressMonitor RemoveAllSnapshotsByVmRefID(string virtualMachineObjectRefID);
        IProgressMonitor RemoveAllSnapshotsByVmUUID(string virtualMachineIdentifier);
        IProgressMonitor RevertToSnapshot(string snapshotObjectRefID);

        /// <summary>
        /// The by-reference-id and by-inventory-path lookups also take the parent host version
        /// string.
        /// </summary>
        VirtualMachineNodeDTO[] GetAllVirtualMachinesForConnection();
        VirtualMachineNodeDTO[] GetVirtualMachinesForNode(InventoryNodeDTO node);
        VirtualMachineNodeDTO GetVirtualMachineByUUID(string virtualMachineIdentifier);
        VirtualMachineNodeDTO GetVirtualMachineByRefID(string virtualMachineObjectRefID, string parentHostVersion);
        VirtualMachineNodeDTO GetVirtualMachineByInventoryPath(string path, string parentHostVersion);
        List<VirtualMachineNodeDTO> GetVirtualMachinePath(string virtualMachineObjectRefID);
        List<VirtualMachineNodeDTO> GetHostVirtualMachineVersions(string hostObjectRefID);
        VirtualMachineNodeDTO GetVirtualMachineVersion(string virtualMachineObjectRefID);

        /// <summary>
        /// Enables or disables change block tracking for the given VM node and returns a CBTStates
        /// value rather than a bool.
        /// </summary>
        CBTStates SetCBTState(VirtualMachineNodeDTO virtualMachineNode, bool enable);

        List<VirtualMachineNodeDTO> GetResourceInformation(string virtualMachineObjectRefID);
        List<VirtualMachineNodeDTO> GetVirtualMachinesWithDiskInfo(InventoryNodeDTO node);
        /// <summary>
        /// Single-VM queries by reference id for the guest name, the tools version as an int, and
        /// whether disk UUID is enabled.
        /// </summary>
        string GetGuestFullName(string virtualMachineMoRefId);
        int GetToolsVersion(string virtualMachineMoRefId);
        bool IsDiskUuidEnabled(string virtualMachineMoRefId);
        HostSystemNodeDTO GetHostByUUID(string virtualMachineIdentifier);

        /// <summary>
        /// Returns a change id string for one snapshot disk, identified by snapshot reference id
        /// and disk device key.
        /// </summary>
        string QuerySnapshotVirtualMachineDiskChangeId(string snapShotMoRefId, int diskDeviceKey);

        /// <summary>
        /// The DTO form returns a bool directly, while the identifier form returns a monitor for
        /// the task.
        /// </summary>
        bool SetDiskUUIDFlagState(VirtualMachineNodeDTO dto, bool enable);
        IProgressMonitor SetDiskUUIDFlagState(string virtualMachineIdentifier, bool enable);
        bool ValidateOVF(string ovfSchema);
        /// <summary>
        /// CreateImportSpec returns a Vim40 OvfCreateImportSpecResult. Its inputs are the OVF
        /// schema, the appliance name, datastore and resource pool references, and a network id
        /// flagged as port group or not.
        /// </summary>
        Zalvitec.Vmware.Vim40.OvfCreateImportSpecResult CreateImportSpec(string ovfSchema, string vaName, string dataStoreMoref,
                                                   string resourcePoolMoref, string netID, bool isPortGroup);
        /// <summary>
        /// Returns a two-type monitor whose Result is HttpNfcLeaseInfo and whose ManagedObject is a
        /// Vim40 reference.
        /// </summary>
        IProgressMonitor<Zalvitec.Vmware.Vim40.HttpNfcLeaseInfo, Zalvitec.Vmware.Vim40.ManagedObjectReference> ImportvApp(string hostMoref,
                                                                       string resourcePoolMoref,
                                                                       string folderMoref, Zalvitec.Vmware.Vim40.ImportSpec importSpec,
                                                                       Zalvitec.Vmware.OVAWrapper ovf);
        /// <summary>
        /// Sets DRS state for one VM in a cluster, with both given as reference strings.
        /// </summary>
        IProgressMonitor SetDRSState(bool state, string cluterMoref, string vmMoref);
        /// <summary>
        /// Lease calls take the Vim40 lease reference; UpdateLeaseProgress takes progress as an
        /// int.
        /// </summary>
        void CompleteLease(Zalvitec.Vmware.Vim40.ManagedObjectReference lease);
        void AbortLease(Zalvitec.Vmware.Vim40.ManagedObjectReference lease);
        void UpdateLeaseProgress(Zalvitec.Vmware.Vim40.ManagedObjectReference _lease, int progress);
        /// <summary>
        /// Mounts the tools disk on a VM given by reference string, returning void.
        /// </summary>
        void MountToolsDisk(string vmMoref);

        /// <returns>true when virtual machine is locked (provisioned to another host), false otherwise.</returns>
        bool QueryVMotionLocked(string virtualizationObjectRefID);

        #endregion
    }
}
