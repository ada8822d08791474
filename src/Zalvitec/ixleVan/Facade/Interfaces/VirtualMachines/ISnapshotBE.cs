/*
 * Declares a VM snapshot entity backed by SnapshotDTO, with progress reporting, read-only details,
 * and a settable parent plus a child list that together form a snapshot tree.
 */
using System;
using System.Collections.Generic;
using Zalvitec.Common.Domain;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.TaskFramework;

namespace Zalvitec.ixleVan.Facade.Interfaces.VirtualMachines
{
    /// <summary>
    /// It is also IEnumerable&lt;ISnapshotBE&gt;, so a snapshot can be used directly in a foreach.
    /// </summary>
    public interface ISnapshotBE : IBusinessEntity<SnapshotDTO>, IProgressable, IEnumerable<ISnapshotBE>
    {
        string VirtualMachineVirtualizationObjectRefID { get; }
        string VirtualizationObjectRefID { get; }  
        string Name { get; }
        DateTime CreateTime { get; }
        string State { get; }
        string Description { get; }
        SnapshotType Type { get; }
        bool Quiesced { get; }
        ISnapshotBE Parent { get; set; }
        List<ISnapshotBE> Children { get; }
        SnapshotDTO GetDTOCopy();

        Type DTOType { get; }
        object SyncRoot { get; }

        void Save();
        void MarkToBeDeleted();
    }
}
