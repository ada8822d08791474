/*
 * Saves the column choice of the report being built. SaveData reads the selected display names
 * from the view and resets every query column of the ReportDTO held by the shared
 * ReportWizardCommonWorkItem. It then marks the matching columns as used and numbers them in
 * selection order. The View property casts the base class's shared view field, so an IColumnPicker
 * must be assigned before SaveData runs, and the work item must be a ReportWizardCommonWorkItem or
 * the cast throws.
 */
using System.Windows.Forms;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Constants;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Items;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Client.Common;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;


namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Presenters
{
	public class ColumnPicker_Presenter : wizardPagePresenter
	{
		[InjectionConstructor]
        public ColumnPicker_Presenter([ServiceDependency] WorkItem workItem) : base(workItem)
        {
            _workItem.Items.Add(this);
        }

		#region public properties
		internal new IColumnPicker View
		{
			get
			{
				return ((IColumnPicker)_view);
			}
			set
			{
				this._view = value;
			}
		}
        #endregion

        #region public methods
        public void InitializeView()
        {
        }

        internal void SaveData()
        {
            var selectedColumns = View.GetSelectedColumns();
            var queryColumns = ((ReportWizardCommonWorkItem)_workItem).ReportDTO.ReportQuery.QueryColumns;

            // Reset first so that columns dropped from the selection end up unused with Order -1.
            foreach (var queryColumn in queryColumns)
            {
                queryColumn.IsUsed = false;
                queryColumn.Order = -1;
            }
            {
                // Order follows the selection list, not the query column list: selecting C then A
                // gives C order 0 and A order 1. Two columns sharing one display name are both
                // marked and take consecutive numbers.
                int i = 0;
                foreach (var columnName in selectedColumns)
                {
                    foreach (var queryColumn in queryColumns)
                    {
                        if (columnName == queryColumn.DisplayName)
                        {
                            queryColumn.IsUsed = true;
                            queryColumn.Order = i++;
                        }
                    }
                }
            }
        }
        #endregion
    }
}
