/*
 * Older VM configuration contract that does not extend IMachineConfig but repeats Name and ToXml
 * itself. Clone returns this legacy type rather than IVirtualMachineConfig.
 */
using System.Collections.Generic;
using Zalvitec.Vmware.Vim20;
using Zalvitec.Vmware.Vim40;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.Vmware.Vim50;

namespace Zalvitec.ixleVan.Facade.Interfaces
{
    public interface IVirtualMachineConfigVzLegacy
    {
        string Name { get; }
        string Version { get; }
        string VMPath { get; }

        List<VirtualMachineDisk> GetDisks();
        List<VirtualMachineAdapter> GetAdapters();

        string CurrentSnapshot { get; set; }
        /// <summary>
        /// The three lists use distinct same-named layout types from the Vim20, Vim40 and Vim50
        /// namespaces, so their contents are not interchangeable.
        /// </summary>
        List<Zalvitec.Vmware.Vim20.VirtualMachineFileLayoutSnapshotLayout> Snapshots { get; set; }
        List<Zalvitec.Vmware.Vim40.VirtualMachineFileLayoutSnapshotLayout> Snapshots40 { get; set; }
        List<Zalvitec.Vmware.Vim50.VirtualMachineFileLayoutSnapshotLayout> Snapshots50 { get; set; }

        SnapshotDTO RootSnapshot { get; set; }

        string ToXml();

        IVirtualMachineConfigVzLegacy Clone();
    }
}
