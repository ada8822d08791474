/*
 * Extends the inventory node contract for a single virtual machine. It adds identity and guest
 * data, disks and datastores, power and connection state, snapshot handling, change block
 * tracking, vMotion checks and reconfiguration. Long-running operations either return an
 * IProgressMonitor or report to a caller-supplied IProgressable, and several members come in both
 * forms. Three events report a migration, a new snapshot and the moment before a snapshot is
 * destroyed. Because it derives from IInventoryNodeBE, a VM node sits in the same parent/children
 * tree and can produce an InventoryNodeDTO copy.
 */
using System;
using System.Collections.Generic;

using Zalvitec.Common.Domain;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Vmware.Vim50;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.TaskFramework;
using Zalvitec.BET.TargetDevice;
using Zalvitec.Shell.Interfaces;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.VirtualMachines;
using Zalvitec.ixleVan.Facade.Arguments;

namespace Zalvitec.ixleVan.Facade.Interfaces.Inventory
{
    public interface IVirtualMachineNodeBE : IInventoryNodeBE, IProgressable
    {
        event EventHandler<VirtualMachineMigratedEventArgs> Migrated;
        event EventHandler<SnapshotCreatedEventArgs> SnapshotCreated;
        /// <summary>
        /// Uses plain EventArgs, so handlers get no snapshot details through the arguments.
        /// </summary>
        event EventHandler<EventArgs> BeforeSnapshotDestroyed;

        /// <summary>
        /// Held as a string id, while the snapshot methods below take a Vim20
        /// ManagedObjectReference, so the two forms are not interchangeable.
        /// </summary>
        String CurrentSnapshotMoRefId { get; set; }
        string GuestIpAddress { get; }
        String GetGuestFullNameFromTools();
        string Version { get; }
        int VersionNumber { get;}
        bool IsCBTSupported { get; }

        IVirtualMachineConfig VMConfiguration { get; set; }
        string DataCenterName { get; }

        List<VirtualMachineDisk> Disks { get; set; }
        Dictionary<String,DatastoreDTO> Datastores{get;set;}
        VirtualMachineConnectionStateTypes ConnectionState { get; set; }
        PowerStateTypes PowerState { get; set; }

        FolderNodeDTO ParentFolderNodeDTO { get; set; }
        IHostSystemNodeBE ParentHostSystemNodeBE { get; set; }
       
        String UUID { get; set; }       
        global::Zalvitec.Vmware.Vim.DatastorePath Path { get; }
        Boolean IsTemplate{get;set;}
        List<string> ConfigFiles { get; set; }
        String VMPathName{get;set;}
        String GuestFullName { get; set; }
        String GuestID { get; set; }
        String LogDirectory{get;set;}
        Boolean VSSEnabled { get; }
        Boolean Quiesce { get; set; }
     

        /// <summary>
        /// Read-only here. State changes go through SetCBTState, which returns a CBTStates value,
        /// or EnableChangeBlockTracking, which returns nothing.
        /// </summary>
        CBTStates CBTState { get; }
        ISnapshotBE RootSnapshot { get; set; }

        bool IsRunningRanger { get; }

        void RemoveVzSnapshots(Zalvitec.TaskFramework.IProgressable task);
        void RemoveHybridReplicationSnapshots(TaskFramework.IProgressable task);
        void RemoveConsolidatedHelperSnapshots(TaskFramework.IProgressable task);
        void RemoveAllSnapshots(Zalvitec.TaskFramework.IProgressable task);
        /// <summary>
        /// Does the same work as RemoveAllSnapshots but also hands back an IProgressMonitor, so
        /// progress can be followed besides the supplied task.
        /// </summary>
        IProgressMonitor RemoveAllSnapshotsWithEvents(Zalvitec.TaskFramework.IProgressable task);
        void RemoveSnapshot(Zalvitec.Vmware.Vim20.ManagedObjectReference snapshotManagedObjectReference, bool removeChildren, Zalvitec.TaskFramework.IProgressable task);
        /// <summary>
        /// Returns the new snapshot as a Vim20 reference, the type that RemoveSnapshot and the
        /// second RevertToSnapshot accept, so the result can be passed straight back to them.
        /// </summary>
        Zalvitec.Vmware.Vim20.ManagedObjectReference AddSnapshot(Zalvitec.TaskFramework.IProgressable task, SnapshotType type);
        void RetrieveVMBiosConfig(Zalvitec.TaskFramework.IProgressable task);
        void RestoreVMBiosConfig(Zalvitec.TaskFramework.IProgressable task);
        IProgressMonitor RestoreSnapshot(string snapshotName, string description);
        /// <summary>
        /// Two forms: this one takes a snapshot entity and returns a monitor, and the next takes a
        /// raw reference plus a task and returns nothing.
        /// </summary>
        IProgressMonitor RevertToSnapshot(ISnapshotBE snapshot);
        void RevertToSnapshot(Zalvitec.Vmware.Vim20.ManagedObjectReference snapshotManagedObjectReference, Zalvitec.TaskFramework.IProgressable task);
        
        void Reload();

        IProgressMonitor PowerOn();
        IProgressMonitor PowerOff();
        IProgressMonitor Register();
        void Unregister();
        IProgressMonitor Rename(string newName);
        IProgressMonitor SetNotes(string newNotes);
        void SetEventOnVm(string eventText);
        /// <summary>
        /// Four overloads, one for each of the Vim20, Vim25, Vim40 and Vim50 spec types. Callers
        /// pick the one that matches the spec they built, and each returns a monitor.
        /// </summary>
        IProgressMonitor Reconfigure(Zalvitec.Vmware.Vim20.VirtualMachineConfigSpec vmConfigSpec);
        IProgressMonitor Reconfigure(Zalvitec.Vmware.Vim25.VirtualMachineConfigSpec vmConfigSpec);
        IProgressMonitor Reconfigure(global::Zalvitec.Vmware.Vim40.VirtualMachineConfigSpec vmConfigSpec);
        IProgressMonitor Reconfigure(global::Zalvitec.Vmware.Vim50.VirtualMachineConfigSpec vmConfigSpec);
        IProgressMonitor Relocate(Zalvitec.Vmware.Vim20.VirtualMachineRelocateSpec spec);
        void MarkAsTemplate();
        /// <summary>
        /// Needs the host the VM will belong to, while MarkAsTemplate takes no argument.
        /// </summary>
        void MarkAsVirtualMachine(IHostSystemNodeBE targetHost);
        
        void EnableChangeBlockTracking(bool enable);

        Boolean HasLinearSnapshots();

        List<ISnapshotBE> RetrieveUnsupportedSnapshots();

        /// <summary>
        /// Each of RetrievePath and RetrieveResourceInformation has one overload with a progress
        /// task and one without.
        /// </summary>
        void RetrievePath(Zalvitec.TaskFramework.IProgressable task);
        void RetrievePath();

        void RetrieveResourceInformation(Zalvitec.TaskFramework.IProgressable task);        
        void RetrieveResourceInformation();

        #region Local IVirtualMachineBE Specific Methods

        IProgressMonitor Destroy();
 
        // Retrieve the list of snapshots for the VirtualMachine from VirtualCenter
        void RetrieveSnapshotInfo();

        CBTStates SetCBTState(Boolean enable);

        /// <summary>
        /// Reads disk configurations for the given snapshot reference rather than for the VM's
        /// current state.
        /// </summary>
        List<IVirtualMachineDiskConfig> QuerySnapshotVirtualMachineDisks(Zalvitec.Vmware.Vim20.ManagedObjectReference snapshot);

        void PerformVmotionCheck(Zalvitec.TaskFramework.IProgressable task);
        string MapFilepathToDatastoreUUID(string filename);
        Boolean HasVMotioned(Zalvitec.TaskFramework.IProgressable task);

        Boolean HasStorageVMotioned(Zalvitec.TaskFramework.IProgressable task);

        bool SetDiskUuidFlagState(bool enable);

        int GetVMWareToolsVersion();

        /// <summary>
        /// The bool chooses locking or unlocking; the target device and command adapter are passed
        /// through to the operation.
        /// </summary>
        void LockVmforvMotion(bool vmlock, VddkTargetDeviceBase vddkTargetDevice, ICommandAdapter adapter);
        #endregion Local IVirtualMachineBE Specific Methods
    }
}
