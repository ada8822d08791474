/*
 * Declares a physical machine in the inventory: its identity, its connection data, disk
 * information keyed by an int, guest and log settings, and retrieval calls that report progress.
 * It derives only from IProgressable and IDisposable, not from IInventoryNodeBE, so it has no
 * parent, children or DTO copy of its own.
 */
using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.TaskFramework;
using Zalvitec.Common.DTO.Authorization;

namespace Zalvitec.ixleVan.Facade.Interfaces.Inventory
{
    public interface IPhysicalMachineNodeBE : IProgressable, IDisposable
    {
        string Name { get; set; }
        IPhysicalMachineConfig PMConfiguration { get; set; }
        Guid ConnectionId { get; set; }
        Zalvitec.Common.DTO.Authorization.PhysicalMachineConnectionDTO ConnectionDTO { get; set; }
        Dictionary<int, Zalvitec.Common.DiskInformation> Disks { get; set; }
        void RetrieveConnectionInfos(Zalvitec.TaskFramework.IProgressable task);
        /// <summary>
        /// Unlike the other two Retrieve methods, this one takes a concrete TaskFramework Task
        /// rather than any IProgressable.
        /// </summary>
        void RetrieveFullProperties(Zalvitec.TaskFramework.Task task);
        void RetrieveBiosConfig(Zalvitec.TaskFramework.IProgressable task);

        String UUID { get; set; }        
        String GuestFullName { get; set; }
        String GuestID { get; set; }
        String LogDirectory { get; set; }
        /// <summary>
        /// VSSEnabled can only be read here, while Quiesce can also be set.
        /// </summary>
        Boolean VSSEnabled { get; }
        Boolean Quiesce { get; set; }
        void Reload();
        void RetrieveSnapshotInfo();
        bool SetDiskUuidFlagState(bool enable);
    }
}
