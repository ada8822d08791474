/*
 * Shows a wizard page where the user ticks which virtual machines a report covers. Events raised
 * by the wizard drive it: on show it asks the presenter for the machine list and binds it to the
 * grid. It then ticks rows from any saved name filter in the report DTO and asks the presenter to
 * validate. On every close it asks the presenter to update the model. The presenter must be
 * injected before any event fires, and the wizard is only known once the page has been shown.
 */
#region

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Constants;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Items;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Presenters;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Reports.Implementations;
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.Windows.Forms.Utility;
using Zalvitec.Windows.Forms.Wizard;

#endregion

namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Views
{
    [SmartPart]
    public partial class VMPicker_View : WizardPage, IVMPicker, IWizardPageView
    {
        private Zalvitec.ixleVan.Client.ReportWizardModule.Common.Presenters.VMPicker_Presenter _presenter;
        /// <summary>
        /// Key of the unbound checkbox column that SetData adds; every read and write of a row's
        /// tick state goes through this key.
        /// </summary>
        internal const string colCheckBox = "chkInclude";
        private CreationFilter_CheckBoxOnHeader aCreationFilter_CheckBoxOnHeader = new CreationFilter_CheckBoxOnHeader(true);
        private Zalvitec.Windows.Forms.Wizard.Wizard WizardContainer;
        /// <summary>
        /// List currently bound to the grid; SetData and ShowView each replace it with a new list.
        /// </summary>
        private List<VMPickerRow> _data = new List<VMPickerRow>();


        /// <summary>
        /// Next, Back and Cancel all route to the same close handler, so the model is updated even
        /// when the wizard is cancelled.
        /// </summary>
        public VMPicker_View()
        {
            InitializeComponent();
            Load += View_Load;
            ShowFromNext += ShowView;
            ShowFromBack += ShowView;
            CloseFromNext += CloseViewFromNext;
            CloseFromBack += CloseViewFromNext;
            CloseFromCancel += CloseViewFromNext;
            gridviewVirtualMachines.CreationFilter = aCreationFilter_CheckBoxOnHeader;
            aCreationFilter_CheckBoxOnHeader.Clicked += headerCheckBox_Clicked;
            gridviewVirtualMachines.MouseDown += gridviewVirtualMachines_MouseDown;
            buttonUnSetAllMachines.Text = ixleVanCommonStrings.DeselectAllVMs;
            buttonSetAllMachines.Text = ixleVanCommonStrings.SelectAllVMs;
            AccessibleDescription = ixleVanCommonStrings.VMPickerDescription;
            AccessibleName = ixleVanCommonStrings.VMPickerName;
        }

        /// <summary>
        /// ObjectBuilder builds a new presenter and injects it here; the setter links the presenter
        /// back to this view.
        /// </summary>
        [CreateNew]
        public Zalvitec.ixleVan.Client.ReportWizardModule.Common.Presenters.VMPicker_Presenter Presenter
        {
            set
            {
                this._presenter = value;
                this._presenter.View = this;
            }
        }

        private void CloseViewFromNext(object sender, PageEventArgs e)
        {
            _presenter.UpdateModel();
        }

        private void ShowView(object sender, EventArgs e)
        {
            // Kept so InvalidSettings, ValidSettings and the header checkbox handler can toggle
            // Next; until a show event sets it, those calls have no wizard to act on.
            WizardContainer = sender as Zalvitec.Windows.Forms.Wizard.Wizard;
            
            ReportDTO reportDTO = ((ReportWizardCommonWorkItem)this._presenter._workItem).ReportDTO;
            _data = _presenter.GetVms(reportDTO);
            gridviewVirtualMachines.DataSource = _data;

            // Holds every loaded machine name, not only the ticked ones.
            List<String> previousVMNametList = _data.Select(item => item.VMName).ToList();

            if (reportDTO.InputFilters.ContainsKey(FilterNames.FILTER_VM_NAME))
            {
                var vmNames = (List<string>)reportDTO.InputFilters[FilterNames.FILTER_VM_NAME].Value;
                // The cell at index 1 is taken as the machine name and trimmed before the lookup,
                // so a filter entry must match it exactly after trimming.
                foreach (UltraGridRow row in gridviewVirtualMachines.Rows)
                {
                    var name = ((string)row.Cells[1].Value).Trim();
                    row.Cells[colCheckBox].Value = vmNames.Contains(name);
                }
            }
            else if (reportDTO.InputFilters.ContainsKey(FilterNames.FILTER_PM_NAME))
            {
                var vmNames = (List<string>)reportDTO.InputFilters[FilterNames.FILTER_PM_NAME].Value;
                foreach (UltraGridRow row in gridviewVirtualMachines.Rows)
                {
                    var name = ((string)row.Cells[1].Value).Trim();
                    row.Cells[colCheckBox].Value = vmNames.Contains(name);
                }
            }
            else if (!reportDTO.InputFilters.ContainsKey(FilterNames.FILTER_VM_NAME) && !reportDTO.InputFilters.ContainsKey(FilterNames.FILTER_PM_NAME))
            {
                buttonSetAllMachines_Click(null, null);
            }

            // Each name filter already present is replaced by one listing every loaded machine,
            // with condition "=" and join "and"; a filter key that is absent is not added.
            if (previousVMNametList.Count > 0)
            {
                if (reportDTO.InputFilters.ContainsKey(FilterNames.FILTER_VM_NAME))
                {
                    if (reportDTO.InputFilters.ContainsKey(FilterNames.FILTER_VM_NAME))
                    {
                        reportDTO.InputFilters.Remove(FilterNames.FILTER_VM_NAME);
                    }

                    reportDTO.InputFilters[FilterNames.FILTER_VM_NAME] = new InputFilter { Condition = "=", JoinBy = "and", Value = previousVMNametList };
                }
                if (reportDTO.InputFilters.ContainsKey(FilterNames.FILTER_PM_NAME))
                {
                    if (reportDTO.InputFilters.ContainsKey(FilterNames.FILTER_PM_NAME))
                    {
                        reportDTO.InputFilters.Remove(FilterNames.FILTER_PM_NAME);
                    }

                    reportDTO.InputFilters[FilterNames.FILTER_PM_NAME] = new InputFilter { Condition = "=", JoinBy = "and", Value = previousVMNametList };
                }

                buttonSetAllMachines.Enabled = true;
                buttonUnSetAllMachines.Enabled = true;
                gridviewVirtualMachines.Enabled = true;
            }

            // An empty list disables the whole page and blocks Next without asking the presenter
            // to validate.
            if (gridviewVirtualMachines.Rows.Count == 0)
            {
                buttonSetAllMachines.Enabled = false;
                buttonUnSetAllMachines.Enabled = false;
                gridviewVirtualMachines.Enabled = false;
                WizardContainer.NextEnabled = false;
            }
            else
            {
                _presenter.ValidateData();
            }
        }

        void View_Load(object sender, EventArgs e)
        {
            _presenter.InitializeView();
        }

        public void SetData(List<VMPickerRow> vms)
        {
            _data = vms;
            this.gridviewVirtualMachines.DataSource = _data;
            // The grid is bound before BeginUpdate, and the column layout below is rebuilt within
            // a single update.
            gridviewVirtualMachines.BeginUpdate();
            gridviewVirtualMachines.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            // Every bound column is hidden first; the checkbox column is added after this and
            // placed at visible position 0.
            gridviewVirtualMachines.HideAllColumnsInAllBands();

            var column = gridviewVirtualMachines.DisplayLayout.Bands[0].Columns.Add(colCheckBox, ixleVanCommonStrings.Include);
            column.DataType = typeof(bool);
            column.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
            column.Header.VisiblePosition = 0;

            ReportDTO reportDTO = ((ReportWizardCommonWorkItem)this._presenter._workItem).ReportDTO;
            
            //Name column header depends on the physical machine filter setting
            if (reportDTO.InputFilters.ContainsKey(FilterNames.FILTER_PM_NAME))
            {
                // The same VMName field gets a physical-machine caption when the report filters by
                // physical machine name.
                gridviewVirtualMachines.SetupColumn(0, "VMName", ixleVanCommonStrings.PhysicalMachines, 200, 1);
            }
            else
            {
                gridviewVirtualMachines.SetupColumn(0, "VMName", ixleVanCommonStrings.VirtualMachine, 200, 1);
            }

            gridviewVirtualMachines.SetupColumn(0, "Address", ixleVanCommonStrings.Host, 200, 2);

            gridviewVirtualMachines.EndUpdate();
        }

        private void headerCheckBox_Clicked(object sender, CreationFilter_CheckBoxOnHeader.HeaderCheckBoxEventArgs e)
        {
            // Next follows the header checkbox directly: checked enables it and any other state
            // disables it, without calling ValidateData.
            var enabled = e.CurrentCheckState == CheckState.Checked;
            WizardContainer.NextEnabled = enabled;
        }
        #region IView Members

        public void InvalidSettings()
        {
            WizardContainer.NextEnabled = false;
        }

        public void ValidSettings()
        {
            WizardContainer.NextEnabled = true;
        }

        #endregion

        #region IVMPicker Members
        /// <summary>
        /// Gets the list of VMs in the grid that are checked.
        /// </summary>
        public List<string> GetSelectedVMNames()
        {
            // Names come back in grid row order, one per ticked visible row.
            List<VMPickerRow> rows = this.GetSelectedVMs();
            return rows.ConvertAll<string>(row => row.VMName);
        }

        public List<VMPickerRow> GetSelectedVMs()
        {
            List<VMPickerRow> rows = new List<VMPickerRow>();

            foreach (UltraGridRow row in this.gridviewVirtualMachines.Rows)
            {
                // The cast expects a bool in every checkbox cell; each branch of ShowView sets one
                // for every row. Hidden rows are skipped even when ticked.
                if ((bool)row.Cells[colCheckBox].Value && !row.Hidden)
                {
                    // ListObject is the VMPickerRow bound to the row, so the result holds items
                    // from the bound list.
                    rows.Add((VMPickerRow)row.ListObject);
                }
            }
            return rows;
        }

        #endregion

        /// <summary>
        /// Also called by ShowView with null arguments, so it must not depend on the sender or
        /// event args.
        /// </summary>
        private void buttonSetAllMachines_Click(object sender, EventArgs e)
        {
            foreach (UltraGridRow row in gridviewVirtualMachines.Rows)
            {
                row.Cells[colCheckBox].Value = true;
            }

            // Validation runs after the loop, so the presenter sees the final tick state.
            _presenter.ValidateData();
        }

        private void buttonUnSetAllMachines_Click(object sender, EventArgs e)
        {
            foreach (UltraGridRow row in gridviewVirtualMachines.Rows)
            {
                row.Cells[colCheckBox].Value = false;
            }

            _presenter.ValidateData();
        }

        /// <summary>
        /// Runs on any cell edit and flips the active row's checkbox, whichever cell changed.
        /// </summary>
        private void gridviewVirtualMachines_CellChange(object sender, CellEventArgs e)
        {
            //Toggle the include checkbox on click.
            gridviewVirtualMachines.ActiveRow.Cells[colCheckBox].Value = !(bool)gridviewVirtualMachines.ActiveRow.Cells[colCheckBox].Value;

            _presenter.ValidateData();
        }

        private void gridviewVirtualMachines_MouseDown(object sender, MouseEventArgs e)
        {
            // The mouse position is mapped to a grid element so the handler can tell whether the
            // press landed on a checkbox cell.
            UIElement element = gridviewVirtualMachines.DisplayLayout.UIElement.ElementFromPoint(new Point(e.X, e.Y));
            UltraGridCell cell = element.GetContext(typeof(UltraGridCell)) as UltraGridCell;

            if (cell != null && cell.Column.Key == colCheckBox)
            {
                // The new state is the inverse of the clicked cell's current value. For example,
                // clicking an unticked box in a selection of three rows ticks all three.
                bool checkState = !(bool)cell.Value;
                // Only applies when the clicked row is part of the selection; otherwise this
                // handler changes nothing.
                if (gridviewVirtualMachines.Selected.Rows.Contains(cell.Row))
                {
                    foreach (UltraGridRow row in gridviewVirtualMachines.Selected.Rows)
                    {
                        row.Cells[colCheckBox].Value = checkState;
                    }
                }
            }
        }


    }
}
