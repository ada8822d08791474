/*
 * Collects the state that replication wizard pages share: inventory and connection providers, the
 * target connection and host, the preseed virtual machine and its disks and adapters, the job
 * template, the target host list items, the source host version and the CBT, edit-mode and
 * express-mode flags. The Retrieve* methods return void, so whatever they obtain reaches callers
 * only through this object's properties or side effects. SetMappings and SetTargetHost take the
 * user's choices as arguments. The interface itself enforces no order between these calls.
 */
#region using
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Adapters;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.VirtualMachine;
#endregion

namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces
{
    /// <summary>
    /// State shared by the replication wizard views.
    /// </summary>
    public interface IReplicationWorkItem
    {
        IInventoryProvider InventoryService { get; }

        IConnectionProvider ConnectionService { get; }

        WebServiceConnectionDTO TargetConnectionDTO { get; }

        HostSystemNodeDTO TargetHostSystemNodeDTO { get; set; }

        VirtualMachineNodeDTO PreseedVirtualMachineDTO { get; set; }

        string PreseedPrimaryTargetDatastoreUuid { get; }

        /// <summary>
        /// The preseed collections are ReadOnlyCollection, so callers cannot add or remove entries.
        /// Disks and Adapters are IList and have no such guard.
        /// </summary>
        ReadOnlyCollection<VirtualMachineDisk> PreseedDisks { get; }

        ReadOnlyCollection<VirtualMachineAdapter> PreseedAdapters { get; }

        ReplicationJobTemplateDTO ReplicationJobTemplate { get; }

        /// <summary>
        /// This list can be replaced through its setter, and ClearTargetHosts is also available to
        /// clear it.
        /// </summary>
        List<ReplSelectTargetHostListItem> TargetHostsListItems { get; set; }

        IList<VirtualMachineDisk> Disks { get; }

        IList<VirtualMachineAdapter> Adapters { get; }

        Version SourceHostVersion { get; }

        bool IsCbtEnabled { get; }

        /// <summary>
        /// Unlike most members here, the edit and express flags are settable by any holder of the
        /// interface.
        /// </summary>
        bool IsInEditMode { get; set; }

        bool IsInExpressMode { get; set; }

        void ClearTargetHosts();

        void RetrieveDisks();

        void RetrieveAdapters();

        void RetrieveTargetHosts();

        void RetrievePreseed();

        void SetMappings(IList<VirtualMachineAdapter> virtualMachineAdapters, IList<VirtualMachineDisk> virtualMachineDisks);

        void SetTargetHost(ReplSelectTargetHostListItem targetHostListItem);
    }
}
