/*
 * A wizard page with two check-box grids, one listing source VAs and one listing target VAs, that
 * writes both lists into the report's input filters. Each time the page is entered, ShowView takes
 * the ReportDTO from the presenter's work item and gets fresh rows from the presenter. It binds
 * those rows, restores check marks from the filters already stored, and then replaces those
 * filters with every row's name. SetData builds the grid layout, adding an unbound check-box
 * column in front of the name column. Edits and updates in either grid call the presenter's
 * ValidateData. InvalidSettings and ValidSettings switch the Next button of the wizard captured in
 * ShowView.
 */
#region -- using --

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.SmartParts;

using Infragistics.Win.UltraWinGrid;



using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Constants;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Items;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Presenters;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common.Interfaces;

using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Wizard;
using Zalvitec.Windows.Forms.Utility;
using Zalvitec.ixleVan.Reports.Implementations;

#endregion

namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Views
{
    [SmartPart]
    public class VAPicker_View : WizardPage, IVAPicker, IWizardPageView
    {
        #region -- CTORS --

        public VAPicker_View()
        {
            // Both grids are created here, so this must run before any handler or CreationFilter
            // is attached to them; otherwise those lines would dereference null fields.
            this.InitializeComponent();

            this.Load += new EventHandler(this.View_Load);

            // Entering from either direction rebuilds the grids, so data and filters are refreshed
            // even when the user comes back to this page.
            this.ShowFromNext += new System.EventHandler(this.ShowView);
            this.ShowFromBack += new System.EventHandler(this.ShowView);

            // Leaving in either direction goes through the same handler, so the presenter's
            // UpdateVAView runs whichever button was pressed.
            this.CloseFromNext += new PageEventHandler(this.CloseViewFromNext);
            this.CloseFromBack += new PageEventHandler(this.CloseViewFromNext);

            // Assign extender
            this.gridSourceVA.CreationFilter = aCreationFilter_CheckBoxOnHeader;
            // Both grids share the single filter instance held in
            // aCreationFilter_CheckBoxOnHeader.
            this.gridTargetVA.CreationFilter = aCreationFilter_CheckBoxOnHeader;

            // wire events            
            this.gridSourceVA.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.gridSourceVA_CellChange);
            // Every change handler below ends in ValidateData, so the Next button state is
            // re-evaluated after any check-box edit.
            this.gridSourceVA.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.gridSourceVA_AfterCellUpdate);
            this.gridSourceVA.AfterRowUpdate += new Infragistics.Win.UltraWinGrid.RowEventHandler(this.gridSourceVA_AfterRowUpdate);
            this.gridSourceVA.MouseDown += new MouseEventHandler(this.gridSourceVA_MouseDown);

            this.gridTargetVA.CellChange += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.gridTargetVA_CellChange);
            this.gridTargetVA.AfterCellUpdate += new Infragistics.Win.UltraWinGrid.CellEventHandler(this.gridTargetVA_AfterCellUpdate);
            this.gridTargetVA.AfterRowUpdate += new Infragistics.Win.UltraWinGrid.RowEventHandler(this.gridTargetVA_AfterRowUpdate);
            this.gridTargetVA.MouseDown += new MouseEventHandler(this.gridTargetVA_MouseDown);

            this.AccessibleDescription = ixleVanCommonStrings.VAPickerDescription; ;
            this.AccessibleName = ixleVanCommonStrings.VAPickerName; ;
        }
        #endregion

        /// <summary>
        /// Keys of the unbound check-box columns that SetData adds. They are not properties of the
        /// row objects, so check state lives only in the grid cells.
        /// </summary>
        internal const string colCheckBox = "chkInclude";
        internal const string colTargetCheckBox = "chkIncludeTargetVA";

        private CreationFilter_CheckBoxOnHeader aCreationFilter_CheckBoxOnHeader = new CreationFilter_CheckBoxOnHeader(true);

        #region -- Fields --

        private VAPicker_Presenter _presenter;
        /// <summary>
        /// Captured from the sender in ShowView and null until then. It stays null if the sender is
        /// not a Wizard, which is why DisableViewNoVAExists tests it.
        /// </summary>
        private Wizard WizardContainer;

        #endregion

        #region -- Properties --

        // Enable the Presenter to build this View
        [CreateNew]
        public VAPicker_Presenter Presenter
        {
            // Setter-only property; the [CreateNew] attribute asks ObjectBuilder to inject a new
            // presenter, and this setter hands it a back-reference to this view.
            set
            {
                this._presenter = value;
                this._presenter.View = this;
            }
        }

        #endregion

        #region -- Methods --

        private void ShowView(object sender, EventArgs e)
        {
            // The as cast leaves WizardContainer null instead of throwing when the sender is not a
            // Wizard.
            WizardContainer = sender as Wizard;

            // Direct cast, so the presenter's work item must be a ReportWizardCommonWorkItem or
            // this throws InvalidCastException.
            ReportDTO reportDTO = ((ReportWizardCommonWorkItem)this._presenter._workItem).ReportDTO;

            _sourceVAData = _presenter.GetSourceVAs(reportDTO);
            _targetVAData = _presenter.GetTargetVAs(reportDTO);

            this.gridSourceVA.DataSource = _sourceVAData;
            this.gridTargetVA.DataSource = _targetVAData;
            
            // The Edit steps read the filters left by the previous visit, and only then do the
            // Update steps overwrite them. In the reverse order the filter would already hold
            // every row name, so every Selected row would come out checked.
            this.EditSourceVAGrid(reportDTO);
            this.EditTargetVAGrid(reportDTO);

            UpdateSourceVAGrid(reportDTO, _sourceVAData);
            UpdateTargetVAGrid(reportDTO, _targetVAData);

            // Runs after binding so the row counts it tests are those of the new data.
            this.DisableViewNoVAExists();

            // Validates once with the restored check marks so Next reflects the current state.
            this._presenter.ValidateData();
        }

        private void EditSourceVAGrid(ReportDTO reportDTO)
        {
            // Without a stored filter no cell is touched, so the check boxes keep the values the
            // grid gave them.
            if (reportDTO.InputFilters.ContainsKey(FilterNames.FILTER_REPLICATION_TASK_SOURCE_VA_NAME))
            {
                // The filter value is cast to List<string>, matching what UpdateSourceVAGrid
                // stores.
                List<string> activeSourceVANamesInReportDTO = (List<string>)reportDTO.InputFilters[FilterNames.FILTER_REPLICATION_TASK_SOURCE_VA_NAME].Value;

                foreach (UltraGridRow gridRow in this.gridSourceVA.Rows)
                {
                    // Only rows whose Selected flag is true are changed. For example, a Selected
                    // row named in the filter is checked, a Selected row not named is unchecked,
                    // and a row with Selected false is left as it was.
                    if (((VASourcePickerRow)gridRow.ListObject).Selected)
                    {
                        string sourceVAName = ((VASourcePickerRow)gridRow.ListObject).SourceVirtualApplianceName;
                        if (activeSourceVANamesInReportDTO.Contains(sourceVAName))
                            gridRow.Cells[colCheckBox].Value = true;
                        else
                            gridRow.Cells[colCheckBox].Value = false;
                    }

                }

            }
        }

        private void EditTargetVAGrid(ReportDTO reportDTO)
        {
            if (reportDTO.InputFilters.ContainsKey(FilterNames.FILTER_REPLICATION_TASK_TARGET_VA_NAME))
            {
                List<string> activeTargetVANamesInReportDTO = (List<string>)reportDTO.InputFilters[FilterNames.FILTER_REPLICATION_TASK_TARGET_VA_NAME].Value;

                foreach (UltraGridRow gridRow in this.gridTargetVA.Rows)
                {
                    if (((VATargetPickerRow)gridRow.ListObject).Selected)
                    {
                        string targetVAName = ((VATargetPickerRow)gridRow.ListObject).TargetVirtualApplianceName;
                        if (activeTargetVANamesInReportDTO.Contains(targetVAName))
                            gridRow.Cells[colTargetCheckBox].Value = true;
                        else
                            gridRow.Cells[colTargetCheckBox].Value = false;
                    }

                }

            }
        }

        /// <summary>
        /// Builds the filter from every bound row's name, not only the checked ones. With rows X
        /// and Y the stored filter is Condition "=", JoinBy "and", Value [X, Y]. With no rows, the
        /// old filter is removed, none is added, and the grid's Enabled state is not changed here.
        /// </summary>
        private void UpdateSourceVAGrid(ReportDTO reportDTO, List<VASourcePickerRow> vaSourcePickerRows)
        {            
            List<string> sourceVANames = new List<string>();
            foreach (VASourcePickerRow vaPickerRow in vaSourcePickerRows)
            {
                sourceVANames.Add(vaPickerRow.SourceVirtualApplianceName);
            }

            if (reportDTO.InputFilters.ContainsKey(FilterNames.FILTER_REPLICATION_TASK_SOURCE_VA_NAME))
            {
                // Removing first means an empty row list leaves no stale filter behind.
                reportDTO.InputFilters.Remove(FilterNames.FILTER_REPLICATION_TASK_SOURCE_VA_NAME);
            }

            if (sourceVANames.Count > 0)
            {
                reportDTO.InputFilters[FilterNames.FILTER_REPLICATION_TASK_SOURCE_VA_NAME] = new InputFilter()
                {
                    Condition = "=",
                    JoinBy = "and",
                    Value = sourceVANames
                };
                // Re-enables the grid in case an earlier visit disabled it.
                this.gridSourceVA.Enabled = true;
            }
        }

        /// <summary>
        /// Mirror of UpdateSourceVAGrid for the target grid and the target filter key.
        /// </summary>
        private void UpdateTargetVAGrid(ReportDTO reportDTO, List<VATargetPickerRow> vaTargetPickerRows)
        {
            List<string> targetVANames = new List<string>();
            foreach (VATargetPickerRow vaPickerRow in vaTargetPickerRows)
            {
                targetVANames.Add(vaPickerRow.TargetVirtualApplianceName);
            }

            if (reportDTO.InputFilters.ContainsKey(FilterNames.FILTER_REPLICATION_TASK_TARGET_VA_NAME))
            {
                reportDTO.InputFilters.Remove(FilterNames.FILTER_REPLICATION_TASK_TARGET_VA_NAME);
            }

            if (targetVANames.Count > 0)
            {
                reportDTO.InputFilters[FilterNames.FILTER_REPLICATION_TASK_TARGET_VA_NAME] = new InputFilter()
                {
                    Condition = "=",
                    JoinBy = "and",
                    Value = targetVANames
                };
                this.gridTargetVA.Enabled = true;
            }
        }

        /// <summary>
        /// If either grid has no rows, both grids are disabled together and Next is switched on, so
        /// the user can still move past the page.
        /// </summary>
        private void DisableViewNoVAExists()
        {
            if (this.gridTargetVA.Rows.Count == 0
                || this.gridSourceVA.Rows.Count == 0)
            {
                this.gridTargetVA.Enabled = false;
                this.gridSourceVA.Enabled = false;
                
                if (WizardContainer != null)
                {
                    WizardContainer.NextEnabled = true;
                }
            }
        }

        private void CloseViewFromNext(object sender, PageEventArgs e)
        {
            // Runs when leaving the page in either direction.
            this._presenter.UpdateVAView();
        }

        private void View_Load(object sender, EventArgs e)
        {
            // Runs once when the control loads, before the first ShowView.
            this._presenter.InitializeView();      
        }

        /// <summary>
        /// Stores and binds both lists, then rebuilds each grid's layout between BeginUpdate and
        /// EndUpdate, so the grid redraws once. All bound columns are hidden, an unbound bool
        /// check-box column is added at position 0, and the name column is shown again with a
        /// localized header.
        /// </summary>
        public void SetData(List<VASourcePickerRow> vaSourcePickerRows, List<VATargetPickerRow> vaTargetPickerRows)
        {
            _sourceVAData = vaSourcePickerRows;
            _targetVAData = vaTargetPickerRows;

            this.gridSourceVA.DataSource = _sourceVAData;
            this.gridTargetVA.DataSource = _targetVAData;

            this.gridSourceVA.BeginUpdate();
            this.gridSourceVA.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            this.gridSourceVA.HideAllColumnsInAllBands();
            // Only the source grid hides group-by columns.
            this.gridSourceVA.DisplayLayout.Bands[0].Override.GroupByColumnsHidden = Infragistics.Win.DefaultableBoolean.True;
            UltraGridColumn sourceIncludeColumn = this.gridSourceVA.DisplayLayout.Bands[0].Columns.Add(colCheckBox, ixleVanCommonStrings.Include);
            sourceIncludeColumn.DataType = typeof(bool);
            sourceIncludeColumn.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
            sourceIncludeColumn.Header.VisiblePosition = 0;
            this.gridSourceVA.SetupColumn(0, "SourceVirtualApplianceName", ixleVanCommonStrings.SourceVA, 200, 1);
            this.gridSourceVA.EndUpdate();

            this.gridTargetVA.BeginUpdate();
            this.gridTargetVA.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            this.gridTargetVA.HideAllColumnsInAllBands();
            UltraGridColumn targetIncludeColumn = this.gridTargetVA.DisplayLayout.Bands[0].Columns.Add(colTargetCheckBox, ixleVanCommonStrings.Include);
            targetIncludeColumn.DataType = typeof(bool);
            targetIncludeColumn.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
            targetIncludeColumn.Header.VisiblePosition = 0;
            this.gridTargetVA.SetupColumn(0, "TargetVirtualApplianceName", ixleVanCommonStrings.TargetVA, 200, 1);
            this.gridTargetVA.EndUpdate();
        }

        /// <summary>
        /// Projects the checked, visible source rows to their names; an empty list results when
        /// nothing is checked.
        /// </summary>
        public List<string> GetSelectedSourceVANames()
        {
            List<VASourcePickerRow> sourcePickerRows = this.GetSelectedSourceVAs();
            return sourcePickerRows.ConvertAll<string>(delegate(VASourcePickerRow row)
            {
                return row.SourceVirtualApplianceName;
            });
        }

        /// <summary>
        /// Target counterpart of GetSelectedSourceVANames.
        /// </summary>
        public List<string> GetSelectedTargetVANames()
        {
            List<VATargetPickerRow> sourcePickerRows = this.GetSelectedTargetVAs();
            return sourcePickerRows.ConvertAll<string>(delegate(VATargetPickerRow row)
            {
                return row.TargetVirtualApplianceName;
            });
        }

        /// <summary>
        /// A row counts only if its check cell holds a boxed true and it is not hidden. true.Equals
        /// returns false for null or DBNull, so unset cells count as unchecked.
        /// </summary>
        public List<VASourcePickerRow> GetSelectedSourceVAs()
        {
            List<VASourcePickerRow> list = new List<VASourcePickerRow>();
            foreach (UltraGridRow row in this.gridSourceVA.Rows)
            {
                if (true.Equals(row.Cells[colCheckBox].Value) && !row.Hidden)
                {
                    list.Add((VASourcePickerRow)row.ListObject);
                }
            }
            return list;
        }

        /// <summary>
        /// Target counterpart of GetSelectedSourceVAs, using the target check-box key.
        /// </summary>
        public List<VATargetPickerRow> GetSelectedTargetVAs()
        {
            List<VATargetPickerRow> list = new List<VATargetPickerRow>();
            foreach (UltraGridRow row in this.gridTargetVA.Rows)
            {
                if (true.Equals(row.Cells[colTargetCheckBox].Value) && !row.Hidden)
                {
                    list.Add((VATargetPickerRow)row.ListObject);
                }
            }
            return list;
        }

        /// <summary>
        /// Bulk toggle: hit-tests the click, and if it lands on a check-box cell whose row is in
        /// the current selection, every selected row gets the inverse of the clicked cell's value.
        /// For example, clicking an unchecked box with three rows selected sets all three to true.
        /// Clicking a row outside the selection does nothing here.
        /// </summary>
        private void gridTargetVA_MouseDown(object sender, MouseEventArgs e)
        {
            Infragistics.Win.UIElement elementFromPoint = gridTargetVA.DisplayLayout.UIElement.ElementFromPoint(new System.Drawing.Point(e.X, e.Y));
            UltraGridCell cell = elementFromPoint.GetContext(typeof(UltraGridCell)) as UltraGridCell;

            if (cell != null && cell.Column.Key == colTargetCheckBox)
            {
                // Determine the action
                bool actionValue = !true.Equals(cell.Value);

                // Check if the 'current' row is selected
                if (gridTargetVA.Selected.Rows.Contains(cell.Row))
                {
                    // 'Each' selected row
                    foreach (UltraGridRow selectedRow in gridTargetVA.Selected.Rows)
                    {
                        // Set the cell at the selected row to the action value
                        selectedRow.Cells[colTargetCheckBox].Value = actionValue;
                    }
                }
            }
        }

        /// <summary>
        /// Re-validates after a target row's changes are committed.
        /// </summary>
        private void gridTargetVA_AfterRowUpdate(object sender, Infragistics.Win.UltraWinGrid.RowEventArgs e)
        {
            this._presenter.ValidateData();
        }

        /// <summary>
        /// Re-validates after a target cell's value is committed.
        /// </summary>
        private void gridTargetVA_AfterCellUpdate(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
        {
            this._presenter.ValidateData();
        }

        /// <summary>
        /// Inverts the check box of the active row, whichever cell raised the change, then
        /// re-validates.
        /// </summary>
        private void gridTargetVA_CellChange(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
        {
            Infragistics.Win.UltraWinGrid.UltraGridCell cell = this.gridTargetVA.ActiveRow.Cells[colTargetCheckBox];
            cell.Value = !true.Equals(cell.Value);
            this._presenter.ValidateData();
        }

        /// <summary>
        /// Source-grid counterpart of gridTargetVA_MouseDown, keyed on colCheckBox.
        /// </summary>
        private void gridSourceVA_MouseDown(object sender, MouseEventArgs e)
        {
            Infragistics.Win.UIElement elementFromPoint = gridSourceVA.DisplayLayout.UIElement.ElementFromPoint(new System.Drawing.Point(e.X, e.Y));
            UltraGridCell cell = elementFromPoint.GetContext(typeof(UltraGridCell)) as UltraGridCell;

            if (cell != null && cell.Column.Key == colCheckBox)
            {
                // Determine the action
                bool actionValue = !true.Equals(cell.Value);

                // Check if the 'current' row is selected
                if (gridSourceVA.Selected.Rows.Contains(cell.Row))
                {
                    // 'Each' selected row
                    foreach (UltraGridRow selectedRow in gridSourceVA.Selected.Rows)
                    {
                        // Set the cell at the selected row to the action value
                        selectedRow.Cells[colCheckBox].Value = actionValue;
                    }
                }
            }
        }

        /// <summary>
        /// Re-validates after a source row's changes are committed.
        /// </summary>
        private void gridSourceVA_AfterRowUpdate(object sender, Infragistics.Win.UltraWinGrid.RowEventArgs e)
        {
            this._presenter.ValidateData();
        }

        /// <summary>
        /// Re-validates after a source cell's value is committed.
        /// </summary>
        private void gridSourceVA_AfterCellUpdate(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
        {
            this._presenter.ValidateData();
        }

        /// <summary>
        /// Inverts the check box of the active source row, whichever cell raised the change, then
        /// re-validates.
        /// </summary>
        private void gridSourceVA_CellChange(object sender, Infragistics.Win.UltraWinGrid.CellEventArgs e)
        {
            Infragistics.Win.UltraWinGrid.UltraGridCell cell = this.gridSourceVA.ActiveRow.Cells[colCheckBox];
            cell.Value = !true.Equals(cell.Value);
            this._presenter.ValidateData();
        }
        
        /// <summary>
        /// Dereferences WizardContainer without a check, so it relies on ShowView having captured a
        /// Wizard.
        /// </summary>
        public void InvalidSettings()
        {
            this.WizardContainer.NextEnabled = false;
        }

        /// <summary>
        /// Like InvalidSettings, this needs WizardContainer set by ShowView.
        /// </summary>
        public void ValidSettings()
        {
            this.WizardContainer.NextEnabled = true;
        }
        #endregion

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on explicit disposal, not from the finalizer
            // path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance40 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance41 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance53 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance39 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance43 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance42 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance38 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance54 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance55 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance56 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance57 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance58 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance60 = new Infragistics.Win.Appearance();
            this.gridSourceVA = new Zalvitec.Windows.Forms.Controls.Grid(this.components);
            this.gridTargetVA = new Zalvitec.Windows.Forms.Controls.Grid(this.components);
            this.groupBoxVACollection = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.groupBoxSourceVA = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.groupBoxTargetVA = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.gridSourceVA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridTargetVA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxVACollection)).BeginInit();
            this.groupBoxVACollection.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxSourceVA)).BeginInit();
            this.groupBoxSourceVA.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxTargetVA)).BeginInit();
            this.groupBoxTargetVA.SuspendLayout();
            this.SuspendLayout();
            // 
            // gridSourceVA
            // 
            this.gridSourceVA.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridSourceVA.DisplayLayout.Appearance = appearance1;
            this.gridSourceVA.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridSourceVA.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance22.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance22.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance22.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance22.BorderColor = System.Drawing.SystemColors.Window;
            this.gridSourceVA.DisplayLayout.GroupByBox.Appearance = appearance22;
            appearance40.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridSourceVA.DisplayLayout.GroupByBox.BandLabelAppearance = appearance40;
            this.gridSourceVA.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridSourceVA.DisplayLayout.GroupByBox.Hidden = true;
            appearance41.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance41.BackColor2 = System.Drawing.SystemColors.Control;
            appearance41.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance41.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridSourceVA.DisplayLayout.GroupByBox.PromptAppearance = appearance41;
            this.gridSourceVA.DisplayLayout.MaxColScrollRegions = 1;
            this.gridSourceVA.DisplayLayout.MaxRowScrollRegions = 1;
            appearance21.BackColor = System.Drawing.SystemColors.Window;
            appearance21.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridSourceVA.DisplayLayout.Override.ActiveCellAppearance = appearance21;
            appearance53.BackColor = System.Drawing.SystemColors.Highlight;
            appearance53.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridSourceVA.DisplayLayout.Override.ActiveRowAppearance = appearance53;
            this.gridSourceVA.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridSourceVA.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridSourceVA.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance39.BackColor = System.Drawing.SystemColors.Window;
            this.gridSourceVA.DisplayLayout.Override.CardAreaAppearance = appearance39;
            appearance34.BorderColor = System.Drawing.Color.Silver;
            appearance34.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridSourceVA.DisplayLayout.Override.CellAppearance = appearance34;
            this.gridSourceVA.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.gridSourceVA.DisplayLayout.Override.CellPadding = 0;
            appearance43.BackColor = System.Drawing.SystemColors.Control;
            appearance43.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance43.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance43.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance43.BorderColor = System.Drawing.SystemColors.Window;
            this.gridSourceVA.DisplayLayout.Override.GroupByRowAppearance = appearance43;
            appearance42.TextHAlignAsString = "Left";
            this.gridSourceVA.DisplayLayout.Override.HeaderAppearance = appearance42;
            this.gridSourceVA.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.gridSourceVA.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance38.BackColor = System.Drawing.SystemColors.Window;
            appearance38.BorderColor = System.Drawing.Color.Silver;
            this.gridSourceVA.DisplayLayout.Override.RowAppearance = appearance38;
            this.gridSourceVA.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance24.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridSourceVA.DisplayLayout.Override.TemplateAddRowAppearance = appearance24;
            this.gridSourceVA.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridSourceVA.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridSourceVA.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridSourceVA.Location = new System.Drawing.Point(7, 13);
            this.gridSourceVA.Name = "gridSourceVA";
            this.gridSourceVA.Size = new System.Drawing.Size(582, 168);
            this.gridSourceVA.TabIndex = 0;
            this.gridSourceVA.Text = "grid1";
            // 
            // gridTargetVA
            // 
            this.gridTargetVA.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.gridTargetVA.DisplayLayout.Appearance = appearance5;
            this.gridTargetVA.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridTargetVA.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance23.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance23.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance23.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance23.BorderColor = System.Drawing.SystemColors.Window;
            this.gridTargetVA.DisplayLayout.GroupByBox.Appearance = appearance23;
            appearance9.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridTargetVA.DisplayLayout.GroupByBox.BandLabelAppearance = appearance9;
            this.gridTargetVA.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridTargetVA.DisplayLayout.GroupByBox.Hidden = true;
            appearance10.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance10.BackColor2 = System.Drawing.SystemColors.Control;
            appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance10.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridTargetVA.DisplayLayout.GroupByBox.PromptAppearance = appearance10;
            this.gridTargetVA.DisplayLayout.MaxColScrollRegions = 1;
            this.gridTargetVA.DisplayLayout.MaxRowScrollRegions = 1;
            appearance54.BackColor = System.Drawing.SystemColors.Window;
            appearance54.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridTargetVA.DisplayLayout.Override.ActiveCellAppearance = appearance54;
            appearance55.BackColor = System.Drawing.SystemColors.Highlight;
            appearance55.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridTargetVA.DisplayLayout.Override.ActiveRowAppearance = appearance55;
            this.gridTargetVA.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridTargetVA.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridTargetVA.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance56.BackColor = System.Drawing.SystemColors.Window;
            this.gridTargetVA.DisplayLayout.Override.CardAreaAppearance = appearance56;
            appearance14.BorderColor = System.Drawing.Color.Silver;
            appearance14.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridTargetVA.DisplayLayout.Override.CellAppearance = appearance14;
            this.gridTargetVA.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.gridTargetVA.DisplayLayout.Override.CellPadding = 0;
            appearance15.BackColor = System.Drawing.SystemColors.Control;
            appearance15.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance15.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance15.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance15.BorderColor = System.Drawing.SystemColors.Window;
            this.gridTargetVA.DisplayLayout.Override.GroupByRowAppearance = appearance15;
            appearance57.TextHAlignAsString = "Left";
            this.gridTargetVA.DisplayLayout.Override.HeaderAppearance = appearance57;
            this.gridTargetVA.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.gridTargetVA.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance58.BackColor = System.Drawing.SystemColors.Window;
            appearance58.BorderColor = System.Drawing.Color.Silver;
            this.gridTargetVA.DisplayLayout.Override.RowAppearance = appearance58;
            this.gridTargetVA.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance60.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridTargetVA.DisplayLayout.Override.TemplateAddRowAppearance = appearance60;
            this.gridTargetVA.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridTargetVA.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridTargetVA.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridTargetVA.Location = new System.Drawing.Point(7, 10);
            this.gridTargetVA.Name = "gridTargetVA";
            this.gridTargetVA.Size = new System.Drawing.Size(582, 169);
            this.gridTargetVA.TabIndex = 0;
            // 
            // groupBoxVACollection
            // 
            this.groupBoxVACollection.Controls.Add(this.groupBoxSourceVA);
            this.groupBoxVACollection.Controls.Add(this.groupBoxTargetVA);
            this.groupBoxVACollection.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxVACollection.Location = new System.Drawing.Point(0, 0);
            this.groupBoxVACollection.Name = "groupBoxVACollection";
            this.groupBoxVACollection.Size = new System.Drawing.Size(603, 399);
            this.groupBoxVACollection.TabIndex = 1;
            // 
            // groupBoxSourceVA
            // 
            this.groupBoxSourceVA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxSourceVA.Controls.Add(this.gridSourceVA);
            this.groupBoxSourceVA.Location = new System.Drawing.Point(4, 6);
            this.groupBoxSourceVA.Name = "groupBoxSourceVA";
            this.groupBoxSourceVA.Size = new System.Drawing.Size(597, 194);
            this.groupBoxSourceVA.TabIndex = 2;
            // 
            // groupBoxTargetVA
            // 
            this.groupBoxTargetVA.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBoxTargetVA.Controls.Add(this.gridTargetVA);
            this.groupBoxTargetVA.Location = new System.Drawing.Point(4, 206);
            this.groupBoxTargetVA.Name = "groupBoxTargetVA";
            this.groupBoxTargetVA.Size = new System.Drawing.Size(597, 188);
            this.groupBoxTargetVA.TabIndex = 3;
            // 
            // VAPicker_View
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxVACollection);
            this.Name = "VAPicker_View";
            this.Size = new System.Drawing.Size(603, 399);
            ((System.ComponentModel.ISupportInitialize)(this.gridSourceVA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridTargetVA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxVACollection)).EndInit();
            this.groupBoxVACollection.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxSourceVA)).EndInit();
            this.groupBoxSourceVA.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxTargetVA)).EndInit();
            this.groupBoxTargetVA.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private Zalvitec.Windows.Forms.Controls.Grid gridSourceVA;
        private Zalvitec.Windows.Forms.Controls.Grid gridTargetVA;
        /// <summary>
        /// Container that owns the grids and group boxes created in InitializeComponent, and is
        /// released in Dispose.
        /// </summary>
        private IContainer components;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBoxVACollection;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBoxSourceVA;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBoxTargetVA;

        #region -- Data --
        /// <summary>
        /// Start as empty lists so the fields are never null before ShowView or SetData replaces
        /// them.
        /// </summary>
        private List<VASourcePickerRow> _sourceVAData = new List<VASourcePickerRow>();
        private List<VATargetPickerRow> _targetVAData = new List<VATargetPickerRow>();

        #endregion
    }
}
