using System.Collections.Generic;
using Zalvitec.ixleVan.Client.JobWizardModule.Common;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Adapters;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Advanced.Interfaces
{
    /// <summary>
    /// Public interface for the Replication Network Mapping View.
    /// </summary>
    public interface IReplNetworkMappingView : IWizardPageView
    {
        /// <summary>
        /// List of network mapping row ready to be populated in the network
        /// mapping section.
        /// </summary>
        List<ReplNetworkMappingRow> NetworkMappingRowList { get; }

        /// <summary>
        /// List of network item views that can be added to network mapping
        /// combo boxes.
        /// </summary>
        List<NetworkListItem> NetworkListItems { get; }

        /// <summary>
        /// Resets the network mappings and network listing.
        /// </summary>
        void Reset();

        /// <summary>
        /// Takes a dictionary that maps the Virtual Adbater's unit numbers to the
        /// physical network uuid they should be connected to on the target. After
        /// processing the dictionary the physical networks and mappings will be set
        /// on the combo boxes in the Virtual Adapter view.
        /// </summary>
        /// <param name="adapterMappings"></param>
        void SetNetworks(IDictionary<int, string> adapterMappings);

        /// <summary>
        /// Disables all active views in the network mapping view.
        /// </summary>
        void DisableControls();

        /// <summary>
        /// Enables all active views in the network mappping view.
        /// </summary>
        void EnableControls();

        /// <summary>
        /// Invalid settings where each datastore have been mapped.
        /// </summary>
        void InvalidSettings();

        /// <summary>
        /// Valid settings where each datastore have been mapped.
        /// </summary>
        void ValidSettings();

        /// <summary>
        /// Hides controls that should not be visible in express mode.
        /// </summary>
        void HideControls();

        /// <summary>
        /// Shows controls that should not be visible in express mode.
        /// </summary>
        void ShowControls();
    }
}
