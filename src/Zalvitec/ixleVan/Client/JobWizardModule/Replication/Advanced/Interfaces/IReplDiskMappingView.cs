using System.Collections.Generic;
using Zalvitec.ixleVan.Client.JobWizardModule.Common;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Adapters;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.Windows.Forms.Controls;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Advanced.Interfaces
{
    /// <summary>
    /// Public interface for the view which allows the user to map the destination
    /// datastores.
    /// </summary>
    public interface IReplDiskMappingView : IWizardPageView
    {
        /// <summary>
        /// A list of Datastore Mapping rows used to populate the Disk Mappings
        /// section, excluding the Primary Disk Mappings.
        /// </summary>
        List<DatastoreMappingRow> DatastoreMappingRowList { get; }

        /// <summary>
        /// A list of Datastore Mapping Rows used to populate the Datastore Statistics
        /// section, including the first row which represents the primary disk mapping.
        /// </summary>
        List<DatastoreEntityRow> DatastoreStatisticRowList { get; }

        /// <summary>
        /// A UI control used to show which datastore the primary disk is mapped to.
        /// </summary>
        ComboBox CboPrimaryDatastore { get; }

        void Reset();

        /// <summary>
        /// Sets the selected datastore name in the CboPrimaryDatastore control.
        /// </summary>
        /// <param name="datastoreUuid">datastoreUuid string that represents a
        /// datastore entity.</param>
        void SetPrimaryDatastore(string datastoreUuid);

        /// <summary>
        /// Sets the disk datastores for a virtual machine.
        /// </summary>
        /// <param name="diskMappings">Dictionary with guestDeviceUnit as the key and
        /// datastore UUID as the value.</param>
        void SetDiskDatastores(IDictionary<int, string> diskMappings);

        /// <summary>
        /// Disables the UI controls of the list view.
        /// </summary>
        void DisableControls();

        /// <summary>
        /// Enables the UI controls of the list view.
        /// </summary>
        void EnableControls();

        /// <summary>
        /// Flag setting for when the user's settings are invalid.
        /// </summary>
        void InvalidSettings();

        /// <summary>
        /// Flag setting for when the user's settings are valid.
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
