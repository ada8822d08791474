/*
 * Restore destination page contract built on ISelectView's validity calls. SetData takes a
 * BindingList of save point destination rows and a list of host DTOs. Three read-only lists of
 * datastore rows stand beside three combo boxes for the master, primary and restore-to datastores,
 * and DisplayErrorMessage shows error text.
 */
using System.ComponentModel;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Items;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Adapters;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.Windows.Forms.Controls;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Interfaces
{
    public interface IDestinationSelectView : ISelectView
    {
        void SetData(BindingList<GridSavePointDestinationEdit> SavePoints, List<HostSystemNodeDTO> hosts );
        /// <summary>
        /// These properties have getters only, but List&lt;T&gt; is mutable, so callers can still
        /// change the rows each list holds.
        /// </summary>
        List<DatastoreEntityRow> MasterDatastoreRowList { get; }
        List<DatastoreEntityRow> PrimaryDatastoreRowList { get; }
        List<DatastoreEntityRow> RestoreToDatastoreRowList { get; }
        ComboBox CboMasterDatastore { get; }
        ComboBox CboPrimaryDatastore { get; }
        ComboBox CboRestoreToDatastore { get; }
        void DisplayErrorMessage(string errorText);
    }
}
