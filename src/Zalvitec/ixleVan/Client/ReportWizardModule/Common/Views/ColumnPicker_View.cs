/*
 * Runs a report wizard page where the user picks and orders report columns, drawn from the query
 * columns on the work item's report DTO. Each time the page is shown, going forward or back, both
 * lists are rebuilt: columns not marked IsUsed go to the source list and used ones go to the
 * destination list, each sorted by Order. Captions come from ReportColumnNames and fall back to
 * DisplayName. After each rebuild and each add or clear button click, validation enables Next only
 * while the destination list has items. Leaving with Next has the presenter save.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Windows.Forms.Wizard;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Presenters;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.ReportWizardModule;
using Zalvitec.ixleVan.Client.ConfigOptionsModule;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Client.ReportWizardModule.Controls;

#endregion

namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Views
{
    [SmartPart]
    public partial class ColumnPicker_View : WizardPage, IColumnPicker
    {
        private ColumnPicker_Presenter _presenter;
        private Wizard _wizardContainer;
        private WorkItem rootWorkItem;

        public ColumnPicker_View()
        {
            InitializeComponent();

            // Load sets up the presenter once. Showing the page from either direction rebuilds the
            // lists. Only leaving with Next calls SaveData; leaving with Back does not save here.
            Load += View_Load;
            ShowFromNext += ShowView;
            ShowFromBack += ShowView;
            CloseFromNext += CloseViewFromNext;

            // These four buttons change the destination list, so each click re-runs validation to
            // keep Next in step with it.
            listPicker.btnClearSelected.Click += ListChanged;
            listPicker.btnClearAll.Click += ListChanged;
            listPicker.btnAddSelected.Click += ListChanged;
            listPicker.btnAddAll.Click += ListChanged;

            listPicker.listViewSource.Click += listPicker.listViewSource_Click;
            listPicker.listViewDestination.Click += listPicker.listViewDestination_Click;

            AccessibleDescription = ixleVanCommonStrings.ColumnPickerDescription;
            AccessibleName = ixleVanCommonStrings.ColumnPickerName;
        }

        /// <summary>
        /// ObjectBuilder builds a new presenter for this property. The setter links the presenter
        /// back to this view, and _presenter stays null until then.
        /// </summary>
        [CreateNew]
        public ColumnPicker_Presenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        [ServiceDependency]
        public WorkItem RootWorkItem
        {
            set { rootWorkItem = value; }
        }

        private void CloseViewFromNext(object sender, PageEventArgs e)
        {
            _presenter.SaveData();
        }

        private void ShowView(object sender, EventArgs e)
        {
            // Casting the presenter's work item to ReportWizardCommonWorkItem throws
            // InvalidCastException if it is any other type.
            var columns =
                ((ReportWizardCommonWorkItem)_presenter._workItem).ReportDTO.ReportQuery.QueryColumns;

            // A null or empty column set throws, so the page never shows empty lists.
            if (columns == null || columns.Count == 0)
            {
                throw new Exception(ixleVanCommonStrings.ColumnPickerException);
            }

            // Clearing first stops items from being added twice when the page is shown again after
            // Back.
            listPicker.listViewSource.Items.Clear();
            listPicker.listViewDestination.Items.Clear();

            // These queries are deferred, so they run when enumerated. Count() and each foreach
            // run them again over the current columns.
            var leftColumns = from queryColumn in columns
                              where !queryColumn.IsUsed
                              orderby queryColumn.Order
                              select queryColumn;

            var rightColumns = from queryColumn in columns
                               where queryColumn.IsUsed
                               orderby queryColumn.Order
                               select queryColumn;

            // If no column is marked used, every column goes into the destination list, so a first
            // visit starts with all columns chosen. For example, three unused columns give an
            // empty source list and three destination items.
            if (rightColumns.Count() == 0)
            {
                var columnNames = ((ReportWizardCommonWorkItem)_presenter._workItem).ReportDTO.ReportColumnNames;
                foreach (var column in leftColumns)
                {
                    string reportColumnName;
                    // If the key is missing, TryGetValue leaves reportColumnName null. A missing
                    // key and a null mapping both fall back to DisplayName: "Qty" mapped to
                    // "Quantity" shows "Quantity", and unmapped it shows "Qty".
                    columnNames.TryGetValue(column.DisplayName, out reportColumnName);
                    string validColName = reportColumnName ?? column.DisplayName;

                    listPicker.AddDestinationItem(validColName, column.DisplayName);
                }
            }
            else
            {
                var colNamesList = ((ReportWizardCommonWorkItem)_presenter._workItem).ReportDTO.ReportColumnNames;
                foreach (var column in leftColumns)
                {
                    string validColName;

                    // This is the same fallback as above, written with ContainsKey and the
                    // indexer.
                    if (!colNamesList.ContainsKey(column.DisplayName))
                    {
                        validColName = column.DisplayName;
                    }
                    else
                    {
                        validColName = (colNamesList[column.DisplayName]) ?? (column.DisplayName);
                    }

                    listPicker.AddSourceItem(validColName, column.DisplayName);
                }

                foreach (var column in rightColumns)
                {
                    string validColName;

                    if (!colNamesList.ContainsKey(column.DisplayName))
                    {
                        validColName = column.DisplayName;
                    }
                    else
                    {
                        validColName = (colNamesList[column.DisplayName]) ?? (column.DisplayName);
                    }

                    listPicker.AddDestinationItem(validColName, column.DisplayName);
                }
            }

            // If the sender is not a Wizard, this is null and DoValidation returns without
            // touching Next.
            _wizardContainer = sender as Wizard;
            DoValidation();
        }

        private void View_Load(object sender, EventArgs e)
        {
            _presenter.InitializeView();

            listPicker.SourceListCaption = ixleVanCommonStrings.AvailableColumns;
            listPicker.DestinationListCaption = ixleVanCommonStrings.SelectedColumns;
        }

        #region IColumnPicker Members

        public void InvalidSettings()
        {

        }

        public void ValidSettings()
        {

        }

        #endregion

        private void DoValidation()
        {
            if (_wizardContainer == null) return;

            errorProvider.Clear();

            // An empty destination puts the error icon on the source list and blocks Next.
            if (listPicker.listViewDestination.Items.Count == 0)
            {
                errorProvider.SetIconAlignment(listPicker.listViewSource, ErrorIconAlignment.TopRight);
                errorProvider.SetError(listPicker.listViewSource, @"Please select one or more columns.");
                _wizardContainer.NextEnabled = false;
            }
            else
            {
                _wizardContainer.NextEnabled = true;
            }

            // These two buttons are disabled after AllButtonStateChange, overriding whatever state
            // it gave them.
            listPicker.AllButtonStateChange();
            listPicker.btnAddSelected.Enabled = false;
            listPicker.btnClearSelected.Enabled = false;
        }

        private void ListChanged(object sender, EventArgs e)
        {
            DoValidation();
        }

        public List<string> GetSelectedColumns()
        {
            // Each entry of listViewSource_Contents is cast to string, and an entry that is not a
            // string throws InvalidCastException.
            var result = new List<string>(listPicker.listViewSource_Contents.Select(x => (string)x));

            return result;
        }
    }
}
