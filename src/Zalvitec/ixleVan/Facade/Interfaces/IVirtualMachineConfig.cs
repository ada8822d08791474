/*
 * Extends IMachineConfig with VM hardware details, disks, adapters and snapshot layout data. Clone
 * returns another IVirtualMachineConfig, and ChangeDiskCapacity edits one disk.
 */
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.Vmware.Vim20;

namespace Zalvitec.ixleVan.Facade.Interfaces
{
    public interface IVirtualMachineConfig : IMachineConfig
    {
        string Version { get; }
        string VMPath { get; }
        string GuestFullName { get; }
        string Bios { get; set; }
        int MemoryInMB { get; }
        int CPUCount { get; }
        bool ChangeBlockTrackingEnabled { get; set; }

        List<VirtualMachineDisk> GetDisks();

        List<VirtualMachineAdapter> GetAdapters();

        string CurrentSnapshot { get; set; }

        List<SnapshotLayoutDTO> SnapshotLayouts { get; set; }

        SnapshotDTO RootSnapshot { get; set; }

        IVirtualMachineConfig Clone();
        /// <summary>
        /// The disk is picked by its device key, and the new capacity is given in kilobytes as an
        /// int.
        /// </summary>
        void ChangeDiskCapacity(int deviceKey, int newCapacityInKB);




    }
}
