/*
 * Implements a wizard page where the user picks which hard disks of the chosen virtual or physical
 * machines go into a backup job. The left grid lists machines, with a child band of disks in
 * physical mode. The right grid lists disk slots with checkboxes. The presenter supplies the
 * tables. The page reads the checked disk IDs back into the job template when it closes and before
 * the show-all option is toggled. Each time the page is entered, ShowView rebinds the machine
 * grid, whose InitializeRow pass recomputes LargestDiskCount. updateDataSource then has the
 * presenter refill the disk table, and HideDisks hides slots beyond that count. View_Load must run
 * before ShowView, because _initialLoad and the disk grid binding are set up there.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using Infragistics.Win.UltraWinGrid;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI;
using Zalvitec.Common.ErrorHandler;
using Zalvitec.Logging;
using Zalvitec.Windows.Forms.Dialogs;
using Zalvitec.Windows.Forms.Utility;
using Zalvitec.Windows.Forms.Wizard;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Client.Common.DelegateLibrary;
using Zalvitec.ixleVan.Client.JobWizardModule.Backup.Interfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Backup.Presenters;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Backup.Views
{
    /// <summary>
    /// The attribute lets the composite UI framework create and host the page; it also supplies the
    /// constructor's service dependency and the injected properties below.
    /// </summary>
    [SmartPart]
    public class VirtualDiskView : WizardPage, IVirtualDiskView
    {
        #region internal fields
        /// <summary>
        /// Key of the unbound checkbox column added to the disk grid in
        /// diskSelectGrid_InitializeLayout; GetIncludedDisks and the mouse handlers read it.
        /// </summary>
        internal const string colCheckBox = "chkInclude";
        /// <summary>
        /// Key of the size column that CustomSummaryCalculator sums; the machine grid hides a
        /// column by this key in virtual mode.
        /// </summary>
        internal const string colSize = "Size";
        #endregion

        #region private fields definition

        VirtualDiskPresenter _presenter;
        /// <summary>
        /// Assigned only in ShowView from the event sender, so InvalidSettings, ValidSettings,
        /// ShowRefreshUI and HideRefreshUI may be called only after the page has been shown.
        /// </summary>
        Windows.Forms.Wizard.Wizard WizardContainer;
        /// <summary>
        /// Reset to 0 in ShowView and raised in virtualMachineGrid_InitializeRow to the largest
        /// Disks value among non-excluded machines; HideDisks hides disk rows from this index
        /// onward.
        /// </summary>
        internal int LargestDiskCount = 0;
        private IJobWizardInitializationService jobWizardInitializationService;
        /// <summary>
        /// Mirrors the show-all checkbox; when true, HideDisks hides nothing and new disk rows
        /// start checked.
        /// </summary>
        bool AllDisksClicked = false;
        /// <summary>
        /// Set in MouseDown when a checkbox in a selected row is clicked, so
        /// diskSelectGrid_BeforeSelectChange keeps the selection; MouseUp clears it.
        /// </summary>
        bool _ShouldCancel = false;
        /// <summary>
        /// True while the template's included disks are not yet initialized, which makes every disk
        /// row start checked; CloseView clears it after the first save.
        /// </summary>
        bool _initialLoad;

        #endregion
        #region Constructors
        /// <summary>
        /// The service argument is used only to pick the caption; the field used by other methods
        /// is filled through the JobWizardInitializationService property. InitializeComponent runs
        /// first, so the grid settings below override the designer values, for example RowSelect
        /// replacing EditAndSelectText.
        /// </summary>
        public VirtualDiskView([ServiceDependency]IJobWizardInitializationService service)
            : base()
        {
            InitializeComponent();
            this.Load += new EventHandler(View_Load);
            // The same handler serves both directions, so bindings and the disk count are rebuilt
            // whenever the page is entered.
            this.ShowFromNext += new EventHandler(ShowView);
            this.ShowFromBack += new EventHandler(ShowView);
            // Leaving the page in either direction stores the checked disk IDs in the template.
            this.CloseFromNext += new PageEventHandler(CloseView);
            this.CloseFromBack += new PageEventHandler(CloseView);

            virtualMachineGrid.InitializeRow += new InitializeRowEventHandler(virtualMachineGrid_InitializeRow);
            virtualMachineGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            virtualMachineGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            virtualMachineGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            virtualMachineGrid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            virtualMachineGrid.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            virtualMachineGrid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            virtualMachineGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            virtualMachineGrid.DisplayLayout.Override.HeaderAppearance.TextHAlign = Infragistics.Win.HAlign.Left;
            // Selection is off in virtual mode; updateDataSource switches to single-row selection
            // for physical machines.
            virtualMachineGrid.DisplayLayout.Override.SelectTypeRow = SelectType.None;
            virtualMachineGrid.DisplayLayout.Override.SelectTypeCell = SelectType.None;
            // The active row uses the normal row colours, so activating a row does not highlight
            // it.
            virtualMachineGrid.DisplayLayout.Override.ActiveRowAppearance.BackColor = virtualMachineGrid.DisplayLayout.Override.RowAppearance.BackColor;
            virtualMachineGrid.DisplayLayout.Override.ActiveRowAppearance.ForeColor = virtualMachineGrid.DisplayLayout.Override.RowAppearance.ForeColor;
            virtualMachineGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            virtualMachineGrid.DisplayLayout.MaxRowScrollRegions = 1;
            virtualMachineGrid.DisplayLayout.GroupByBox.Hidden = true;

            virtualMachineGrid.DrawFilter = new Zalvitec.Windows.Forms.Controls.NoFocusRectangle();

            virtualMachineGrid.SuppressHeaderContextMenu = true;

            //Disks
            this.diskSelectGrid.InitializeLayout += new InitializeLayoutEventHandler(diskSelectGrid_InitializeLayout);
            this.diskSelectGrid.InitializeRow += new InitializeRowEventHandler(diskSelectGrid_InitializeRow);

            this.diskSelectGrid.CreationFilter = new Zalvitec.Windows.Forms.Utility.CreationFilter_CheckBoxOnHeader(true);
            // MouseDown, MouseUp and BeforeSelectChange work together so that a checkbox click on
            // a selected row toggles every selected row without changing the selection.
            this.diskSelectGrid.MouseUp += new MouseEventHandler(diskSelectGrid_MouseUp);
            this.diskSelectGrid.MouseDown += new MouseEventHandler(diskSelectGrid_MouseDown);

            this.diskSelectGrid.BeforeSelectChange += new BeforeSelectChangeEventHandler(diskSelectGrid_BeforeSelectChange);

            diskSelectGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            diskSelectGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            diskSelectGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            diskSelectGrid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            diskSelectGrid.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            diskSelectGrid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            diskSelectGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            diskSelectGrid.DisplayLayout.Override.HeaderAppearance.TextHAlign = Infragistics.Win.HAlign.Left;
            diskSelectGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            diskSelectGrid.DisplayLayout.GroupByBox.Hidden = true;

            this.gbSelectDisks.Text = ixleVanCommonStrings.IncludedHardDisks;
            this.chkShowAll.Text = ixleVanCommonStrings.ShowAllDiskPossibilities;
            this.RefreshLabel.Text = ErrorHandlerBase.ToUserString(new Exception(ixleVanCommonStrings.CouldNotConnectToVMwareAPI));
            this.RefreshButton.Text = ixleVanCommonStrings.AmpRefresh;
            // virtualMachineGrid_InitializeRow sets the virtual-mode caption and accessibility
            // strings again for each machine row.
            setVmDiskView(service.IsPhysicalMachine);
        }
        #endregion
        #region public properties
        /// <summary>
        /// The framework builds a fresh presenter, and the setter gives it the back-reference it
        /// uses to drive this view.
        /// </summary>
        [CreateNew]
        public VirtualDiskPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        [ServiceDependency]
        public IJobWizardInitializationService JobWizardInitializationService
        {
            set { this.jobWizardInitializationService = value; }
        }

        #endregion
        #region public methods
        public void Initialize()
        {

        }

        /// <summary>
        /// Disables Next on the hosting wizard; WizardContainer must already be set by ShowView.
        /// </summary>
        public void InvalidSettings()
        {
            WizardContainer.NextEnabled = false;
        }

        public void ValidSettings()
        {
            WizardContainer.NextEnabled = true;
        }

        /// <summary>
        /// When called off the UI thread, it re-enters itself synchronously on the UI thread
        /// through Invoke; it then hides the column in the machine grid's first band.
        /// </summary>
        public void HideColumn(string columnName)
        {
            if (InvokeRequired)
            {
                this.Invoke(new SingleArgumentDelegate<string>(this.HideColumn), new object[] { columnName });
                return;
            }
            virtualMachineGrid.HideColumnInBand(columnName, virtualMachineGrid.DisplayLayout.Bands[0]);
        }

        public void ShowColumn(string columnName)
        {
            if (InvokeRequired)
            {
                this.Invoke(new SingleArgumentDelegate<string>(this.ShowColumn), new object[] { columnName });
                return;
            }
            virtualMachineGrid.ShowColumnInBand(columnName, 0);
        }

        /// <summary>
        /// Replaces both grids with the refresh button and message and blocks Next until
        /// HideRefreshUI runs.
        /// </summary>
        public void ShowRefreshUI()
        {
            RefreshButton.Visible = true;
            RefreshLabel.Visible = true;

            virtualMachineGrid.Visible = false;
            diskSelectGrid.Visible = false;

            WizardContainer.NextEnabled = false;
        }

        public void HideRefreshUI()
        {
            RefreshButton.Visible = false;
            RefreshLabel.Visible = false;

            virtualMachineGrid.Visible = true;
            diskSelectGrid.Visible = true;

            WizardContainer.NextEnabled = true;

            // Passes the current container as sender, because ShowView reassigns WizardContainer
            // from the sender; this resets LargestDiskCount and rebinds everything.
            ShowView(WizardContainer, new EventArgs());
        }

        public void setVmDiskView(bool isPhysical)
        {
            if (isPhysical == true)
            {
                this.groupBox1.Text = ixleVanCommonStrings.CurrenPMs;
                this.AccessibleDescription = ixleVanCommonStrings.PhysicalMachineDiskViewDescription;
                this.AccessibleName = ixleVanCommonStrings.PhysicalMachineDiskViewName;
            }
            else
            {
                this.groupBox1.Text = ixleVanCommonStrings.CurrentVMs;
                this.AccessibleDescription = ixleVanCommonStrings.VirtualDiskViewDescription;
                this.AccessibleName = ixleVanCommonStrings.VirtualDiskViewName;
            }
        }


        /// <summary>
        /// Adds a bold footer total of the Size column to the disk grid's first band; the early
        /// return keeps repeated calls from adding a second summary.
        /// </summary>
        public void ShowSummary()
        {
            UltraGridBand summaryBand = this.diskSelectGrid.DisplayLayout.Bands[0];
            if (summaryBand.Summaries.Count > 0)
                return;
            // Created at Center and then moved to Right two lines below; the text comes from
            // CustomSummaryCalculator.
            SummarySettings sizeSummary = summaryBand.Summaries.Add(colSize, SummaryType.Custom, new CustomSummaryCalculator(), summaryBand.Columns[colSize], SummaryPosition.Center, null);
            sizeSummary.DisplayFormat = "{0}";
            sizeSummary.Appearance.TextHAlign = Infragistics.Win.HAlign.Left;
            sizeSummary.SummaryPosition = SummaryPosition.Right;
            sizeSummary.Appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
            diskSelectGrid.DisplayLayout.Override.SummaryFooterCaptionVisible = Infragistics.Win.DefaultableBoolean.False;
        }


        #endregion

        #region private methods

        private void View_Load(object sender, EventArgs e)
        {
            // Computed before the disk grid is bound, because binding creates the disk rows, and
            // diskSelectGrid_InitializeRow reads _initialLoad to choose each row's initial
            // checkbox value.
            this._initialLoad = !_presenter.BackupJobTemplate.HaveIncludedDisksBeenInitialized();
            _presenter.InitializeView();

            AllDisksClicked = false;
            diskSelectGrid.DataSource = _presenter.VirtualMachineDisks;
                    
        }

        private void ShowView(object sender, EventArgs e)
        {
            // Any sender that is not a Wizard leaves the field null and skips enabling Next.
            this.WizardContainer = sender as Windows.Forms.Wizard.Wizard;

            // Cleared before SetupBindings rebinds the machine grid, whose InitializeRow calls
            // rebuild the maximum from scratch.
            LargestDiskCount = 0;

            if (this.WizardContainer != null)
                this.ValidSettings();

           SetupBindings();
        }

        private void CloseView(object sender, PageEventArgs e)
        {
            // After this first save, _initialLoad is false, so later disk rows take their check
            // state from the template's IncludedDisks.
            _presenter.SetTemplateVirtualDisks(GetIncludedDisks());
            _initialLoad = false;
        }

        private void SetupBindings()
        {
            // Detaches the previous binding before choosing the virtual table or the physical data
            // set.
            this.virtualMachineGrid.DataSource = null;

            if (!jobWizardInitializationService.IsPhysicalMachine)
            {
                this.virtualMachineGrid.DataSource = _presenter.VirtualMachineDataTable;
            }
            else
            {
                // In physical mode the data set holds the machine table and the disk detail table,
                // related Key to PM Connection; the grid shows disks as child band 1. Each table
                // and the relation are added only once, so re-entering the page adds no
                // duplicates.
                if (!_presenter._physicalMachineDataSet.Tables.Contains("AvailableVMTable"))
                {
                    _presenter._physicalMachineDataSet.Tables.Add(_presenter.VirtualMachineDataTable);
                }

                if (!_presenter._physicalMachineDataSet.Tables.Contains("DiskDetailTable"))
                {
                    _presenter._physicalMachineDataSet.Tables.Add(_presenter._physicalMachineDiskDetailTable);
                }

                if (_presenter._physicalMachineDataSet.Relations.Count == 0)
                {
                    _presenter._physicalMachineDataSet.Relations.Add(_presenter._physicalMachineDataSet.Tables["AvailableVMTable"].Columns["Key"],
                        _presenter._physicalMachineDataSet.Tables["DiskDetailTable"].Columns["PM Connection"]);

                    // Runs only when the relation is first created: PhysicalInventoryError is
                    // cleared, then the presenter fills disk details for each machine row's
                    // HostConnection under the wait form.
                    WaitForm.Show(ixleVanCommonStrings.PleaseWaitUntilLoadingCompletes,
                        new Action(() =>
                        {
                            jobWizardInitializationService.PhysicalInventoryError = false;
                            foreach (DataRow selectedHost in this._presenter.VirtualMachineDataTable.Rows)
                            {
                                string hostConnection = selectedHost["HostConnection"].ToString();
                                _presenter.PopulateDiskDetailTable(hostConnection);
                            }
                        }));
                }

                this.virtualMachineGrid.DataSource = _presenter._physicalMachineDataSet;
            }

            // With no visible machines, the grid is rebound to a one-item string list holding the
            // no-VM message. Headers are hidden and rows grow up to 10 lines so the text wraps.
            // The single cell of that row makes virtualMachineGrid_InitializeRow return early.
            // Show-all is forced on and disabled, and Next is blocked.
            if (this.virtualMachineGrid.Rows.VisibleRowCount == 0)
            {
                this.chkShowAll.Checked = true;
                this.chkShowAll.Enabled = false;
                this.WizardContainer.NextEnabled = false;

                this.virtualMachineGrid.BeginUpdate();
                List<string> list = new List<string>() { ixleVanCommonStrings.ErrorNoVM };
                this.virtualMachineGrid.DataSource = list;
                this.virtualMachineGrid.DisplayLayout.Bands[0].ColHeadersVisible = false;

                this.virtualMachineGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
                this.virtualMachineGrid.DisplayLayout.Override.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
                this.virtualMachineGrid.DisplayLayout.Override.RowSizingAutoMaxLines = 10;
                this.virtualMachineGrid.DisplayLayout.Override.RowSizing = RowSizing.AutoFree;
                this.virtualMachineGrid.DisplayLayout.Appearance.BackColor = Color.White;
                this.virtualMachineGrid.DisplayLayout.Bands[0].Override.RowAppearance.BorderColor = Color.Transparent;
                this.virtualMachineGrid.EndUpdate();

                if (jobWizardInitializationService.SelectedBackupGroup != null)
                {
                    WizardContainer.NextEnabled = false;
                }
            }
            else
            {
                // Restores the state the empty-grid branch may have changed: the checkbox follows
                // the last user choice, and the grid layout is reapplied.
                this.chkShowAll.Checked = this.AllDisksClicked;
                this.chkShowAll.Enabled = true;

                // Removing before adding keeps exactly one subscription, whether or not the
                // handler is attached at this point.
                this.virtualMachineGrid.InitializeRow -= new InitializeRowEventHandler(virtualMachineGrid_InitializeRow);
                this.virtualMachineGrid.InitializeRow += new InitializeRowEventHandler(virtualMachineGrid_InitializeRow);

                this.virtualMachineGrid.BeginUpdate();
                this.virtualMachineGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
                this.virtualMachineGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
                this.virtualMachineGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
                this.virtualMachineGrid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
                this.virtualMachineGrid.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
                this.virtualMachineGrid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
                this.virtualMachineGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
                this.virtualMachineGrid.DisplayLayout.Override.HeaderAppearance.TextHAlign = Infragistics.Win.HAlign.Left;
                this.virtualMachineGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
                this.virtualMachineGrid.DisplayLayout.MaxRowScrollRegions = 1;
                this.virtualMachineGrid.DisplayLayout.GroupByBox.Hidden = true;

                // Band 0 must contain a Disks column; both the virtual table and the physical
                // machine table are expected to supply it.
                this.virtualMachineGrid.DisplayLayout.Bands[0].Columns["Disks"].Width = 75;

                if (this.jobWizardInitializationService.IsPhysicalMachine)
                {
                    // Band 1 exists only in physical mode, as the child band created by the
                    // relation above.
                    this.virtualMachineGrid.DisplayLayout.Bands[1].Columns["Number"].Width = 10;
                    this.virtualMachineGrid.DisplayLayout.Bands[1].Columns["size"].Width = 30;
                    this.virtualMachineGrid.DisplayLayout.Bands[1].Columns["Name"].Width = _presenter._physicalMachineDataSet.Tables["DiskDetailTAble"].Columns["Name"].MaxLength;
                    this.virtualMachineGrid.DisplayLayout.Bands[1].Columns["Number"].SortIndicator = SortIndicator.Ascending;
                    this.virtualMachineGrid.DisplayLayout.Bands[1].Columns["size"].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Center;
                    this.virtualMachineGrid.DisplayLayout.Bands[1].Columns["size"].Header.Appearance.TextHAlign = Infragistics.Win.HAlign.Center;
                    this.virtualMachineGrid.DisplayLayout.Bands[1].Columns["Number"].CellAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
                }

                this.virtualMachineGrid.EndUpdate();

            }
            // Runs on every entry, so the disk table is refilled and trimmed to the recomputed
            // LargestDiskCount.
            updateDataSource(chkShowAll.Checked);
        }

        private void chkShowAll_CheckedChanged(object sender, EventArgs e)
        {
            AllDisksClicked = ((Windows.Forms.Controls.Checkbox)sender).Checked;
            // Saves the current checks first, because with show-all off
            // diskSelectGrid_InitializeRow restores them from the template's IncludedDisks when
            // rows are rebuilt.
            _presenter.SetTemplateVirtualDisks(GetIncludedDisks());
            updateDataSource(AllDisksClicked);
        }

        /// <summary>
        /// In physical mode with at least one machine row, it enables single-row selection and
        /// selects and activates the first machine. It then has the presenter refill the disk table
        /// and hides slots beyond LargestDiskCount.
        /// </summary>
        private void updateDataSource(bool All)
        {
            if (!jobWizardInitializationService.IsPhysicalMachine)
            {
                this.virtualMachineGrid.DisplayLayout.Override.SelectTypeRow = SelectType.None;
            }
            else if (jobWizardInitializationService.IsPhysicalMachine && this.virtualMachineGrid.Rows.Count >= 1)
            {
                UltraGridRow _now;
                this.virtualMachineGrid.DisplayLayout.Override.SelectTypeRow = SelectType.Single;
                this.virtualMachineGrid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
                this.virtualMachineGrid.DisplayLayout.Override.ExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
                try
                {
                    // Any exception, such as a missing band or size column, is swallowed so the
                    // first-row selection still happens.
                    this.virtualMachineGrid.DisplayLayout.Bands[1].Columns["size"].Format = "N0";
                }
                catch
                {
                }
                // Rows[0] is valid here because the branch requires at least one row.
                _now = this.virtualMachineGrid.Rows[0];
                _now.Selected = true;
                    this.virtualMachineGrid.Rows[0].Activate();
            }
            
            _presenter.populateDiskTable();
            HideDisks();
        }

        /// <summary>
        /// Hides the rows from index LargestDiskCount through AllPossibleDisks − 1 when show-all is
        /// off. For example, with LargestDiskCount 3 and AllPossibleDisks 8, rows 3 to 7 are
        /// hidden. It never unhides rows and assumes the grid has at least AllPossibleDisks rows.
        /// </summary>
        public void HideDisks()
        {
            if (!AllDisksClicked)
            {
                for (int i = LargestDiskCount; i < _presenter.AllPossibleDisks; i++)
                {
                    this.diskSelectGrid.Rows[i].Hidden = true;
                }
            }

        }

        /// <summary>
        /// Same as HideDisks, but with the cutoff given by the caller instead of LargestDiskCount.
        /// </summary>
        public void HidePhysicalDisks(int disksCount)
        {
            if (!AllDisksClicked)
            {
                for (int i = disksCount; i < _presenter.AllPossibleDisks; i++)
                {
                    this.diskSelectGrid.Rows[i].Hidden = true;
                }
            }

        }

        /// <summary>
        /// Collects the ID of every row whose checkbox holds true; rows with a null value are
        /// skipped. Hidden rows are not filtered out, so a checked disk hidden by HideDisks is
        /// still returned.
        /// </summary>
        private List<int> GetIncludedDisks()
        {
            List<int> diskList =
                (from row in diskSelectGrid.Rows.Cast<UltraGridRow>()
                 where (row.Cells[colCheckBox].Value != null && (bool)row.Cells[colCheckBox].Value)
                 select
                     (int)row.Cells["ID"].Value).ToList();
            return diskList;
        }

        /// <summary>
        /// The grid calls Begin once, then Aggregate for each row, then End, whose result is the
        /// footer value. With sizes 40 and 100 the footer shows 140.
        /// </summary>
        private class CustomSummaryCalculator : ICustomSummaryCalculator
        {
            /// <summary>
            /// The total is a ushort, limited to 0 to 65535; Convert.ToUInt16 throws
            /// OverflowException for a cell value outside that range.
            /// </summary>
            ushort DiskSize;
            public void BeginCustomSummary(SummarySettings summarySettings, RowsCollection rows)
            {
                DiskSize = 0;
            }

            public void AggregateCustomSummary(SummarySettings summarySettings, UltraGridRow row)
            {
                object value = row.GetCellValue(summarySettings.SourceColumn.Band.Columns[colSize]);
                // Rows with a DBNull size add nothing.
                if (value != DBNull.Value)
                {
                    DiskSize += Convert.ToUInt16(value);
                }

            }

            public object EndCustomSummary(SummarySettings summarySettings, RowsCollection rows)
            {
                return DiskSize;
            }
        }
        #endregion

        #region private event handlers
        /// <summary>
        /// Machine rows are coloured by their Notes, hidden when excluded, and counted into
        /// LargestDiskCount; they also set column visibility. Physical disk rows turn salmon on
        /// error and pass the error up to their parent machine. Re-initializations and the one-cell
        /// message row are ignored.
        /// </summary>
        private void virtualMachineGrid_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            if (e.ReInitialize) return;
            if (e.Row.Cells.Count == 1) return;

            // Safe only for rows bound to a DataTable or DataSet; the one-cell string message row
            // has already returned.
            DataRow dr = ((DataRowView)e.Row.ListObject).Row;
            DataTable dt = dr.Table;
            if (dt.TableName == "AvailableVMTable")
            {
                // highlight the row red if there is a problem
                string note = e.Row.Cells["Notes"].Value.ToString();
                // Notes beginning with the thin-disk prefix are informational and leave the row
                // uncoloured.
                if (!string.IsNullOrEmpty(note) && !note.StartsWith(VirtualMachineExcludePresenter.NotesThinDiskPrefix))
                {
                    if (note == ixleVanCommonStrings.HostIsInMaintenanceMode || note == ixleVanCommonStrings.HostIsNotCredentialed)
                    {
                        e.Row.Appearance.BackColor = System.Drawing.Color.LightGray;
                    }
                    else
                    {
                        e.Row.Appearance.BackColor = System.Drawing.Color.Salmon;
                    }

                }

                // hide excluded machines, otherwise track the largest disk count
                if (_presenter.BackupJobTemplate.ExcludedVms.Count > 0 && _presenter.BackupJobTemplate.ExcludedVms.Contains(e.Row.Cells["UUID"].Value.ToString()))
                {
                    e.Row.Hidden = true;
                }
                else
                {
                    // The Disks cell must hold a boxed int; any other value makes the cast throw.
                    object temp = e.Row.Cells["Disks"].Value;
                    if ((int)temp > LargestDiskCount)
                        LargestDiskCount = (int)temp;
                }

                if (!jobWizardInitializationService.IsPhysicalMachine)
                {
                    HideColumn(colSize);
                    this.groupBox1.Text = ixleVanCommonStrings.CurrentVMs;
                    this.AccessibleDescription = ixleVanCommonStrings.VirtualDiskViewDescription;
                    this.AccessibleName = ixleVanCommonStrings.VirtualDiskViewName;
                    // Runs for each machine row: Host is hidden when the grid has exactly one row
                    // and shown otherwise.
                    if (this.virtualMachineGrid.Rows.Count == 1)
                    {
                        HideColumn("Host");
                    }
                    else
                    {
                        ShowColumn("Host");
                    }
                }
                else
                {
                    this.HideColumn("Host");
                }

                return;
            }

            if (dt.TableName == "DiskDetailTable")
            {
                string pmDiskError = (string)e.Row.Cells["PmDiskError"].Value;
                if (!string.IsNullOrEmpty(pmDiskError))
                {
                    e.Row.Appearance.BackColor = System.Drawing.Color.Salmon;
                    UltraGridRow parent = e.Row.ParentRow;
                    // The parent's Notes is written only when empty, so an existing machine note
                    // or the first disk error is kept.
                    if (string.IsNullOrEmpty((string)parent.Cells["Notes"].Value))
                    {
                        parent.Cells["Notes"].Value = pmDiskError;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the unbound boolean checkbox column as the first visible column and keeps it out of
        /// grouping.
        /// </summary>
        private void diskSelectGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            // create special column for check boxes
            UltraGridColumn chk = this.diskSelectGrid.DisplayLayout.Bands[0].Columns.Add(colCheckBox, string.Empty);
            chk.DataType = typeof(bool);
            chk.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
            chk.Header.VisiblePosition = 0;
            chk.AllowGroupBy = Infragistics.Win.DefaultableBoolean.False;
        }

        private void diskSelectGrid_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            if (e.ReInitialize) return;

            // Rows start checked on first load or when show-all is on; otherwise a row is checked
            // only if its ID is in IncludedDisks. For example, with IncludedDisks {0, 2} and IDs 0
            // to 3, rows 0 and 2 are checked.
            bool value = true;
            if (!AllDisksClicked && !_initialLoad)
            {
                value = _presenter.BackupJobTemplate.IncludedDisks.Contains((int)e.Row.Cells["ID"].Value);
            }

            e.Row.Cells[colCheckBox].Value = value;
        }
        private void diskSelectGrid_BeforeSelectChange(object sender, BeforeSelectChangeEventArgs e)
        {

            // While _ShouldCancel is set, the grid keeps its current selection, so a multi-row
            // checkbox toggle does not collapse it.
            e.Cancel = _ShouldCancel;
        }

        #region Grid MouseDown & MouseUp
        private void diskSelectGrid_MouseDown(object sender, MouseEventArgs e)
        {
            // Hit-tests the press point to find the cell under the mouse, if any.
            Infragistics.Win.UIElement element = this.diskSelectGrid.DisplayLayout.UIElement.ElementFromPoint(new Point(e.X, e.Y));
            UltraGridCell cell = element.GetContext(typeof(UltraGridCell)) as UltraGridCell;

            // Reset on every press so that clicks outside a checkbox never block selection.
            _ShouldCancel = false;

            if (cell == null || cell.Column.Key != colCheckBox) return;

            //See if this cell being clicked is for the check box and then negate the value
            bool cellValue = !(bool)cell.Value;
            // If the clicked row is part of the selection, the new value is applied to every
            // selected row.
            if (this.diskSelectGrid.Selected.Rows.Contains(cell.Row))
            {
                _ShouldCancel = true;
                foreach (UltraGridRow row in this.diskSelectGrid.Selected.Rows)
                    row.Cells[colCheckBox].Value = cellValue;
            }
            else
                cell.Value = cellValue;
        }

        private void diskSelectGrid_MouseUp(object sender, MouseEventArgs e)
        {
            _ShouldCancel = false;
        }
        #endregion

        private void refreshButton_Click(object sender, EventArgs e)
        {
            _presenter.RetryAPICall();
        }

        private void diskSelectGrid_KeyDown(object sender, KeyEventArgs e)
        {
            // Suppressing Delete, together with AllowDelete set to false in the designer settings,
            // keeps disk rows from being removed with the keyboard.
            if (e.KeyCode == Keys.Delete)
            {
                e.SuppressKeyPress = true;
            }
        }
        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Container for the designer-created components; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private Zalvitec.Windows.Forms.Controls.GroupBox gbSelectDisks;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBox1;
        private Zalvitec.Windows.Forms.Controls.Grid virtualMachineGrid;
        internal Zalvitec.Windows.Forms.Controls.Checkbox chkShowAll;
        private Zalvitec.Windows.Forms.Controls.Grid diskSelectGrid;
        private Zalvitec.Windows.Forms.Controls.Panel panel1;
        private Zalvitec.Windows.Forms.Controls.Panel panel2;
        private Zalvitec.Windows.Forms.Controls.Button RefreshButton;
        private Zalvitec.Windows.Forms.Controls.Label RefreshLabel;

        /// <summary>
        /// Disposes the designer container only on explicit disposal, then defers to the base page.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: the machine group box fills the left, with the hidden refresh button
        /// and message inside it. A 178-pixel panel docked right holds the disk grid, with the
        /// show-all checkbox docked at its bottom. The literal texts set here are replaced by
        /// localized strings in the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            this.gbSelectDisks = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.diskSelectGrid = new Zalvitec.Windows.Forms.Controls.Grid(this.components);
            this.panel2 = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.chkShowAll = new Zalvitec.Windows.Forms.Controls.Checkbox(this.components);
            this.groupBox1 = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.RefreshButton = new Zalvitec.Windows.Forms.Controls.Button(this.components);
            this.RefreshLabel = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.virtualMachineGrid = new Zalvitec.Windows.Forms.Controls.Grid(this.components);
            this.panel1 = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.gbSelectDisks)).BeginInit();
            this.gbSelectDisks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.diskSelectGrid)).BeginInit();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.chkShowAll)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.virtualMachineGrid)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbSelectDisks
            // 
            this.gbSelectDisks.Controls.Add(this.diskSelectGrid);
            this.gbSelectDisks.Controls.Add(this.panel2);
            this.gbSelectDisks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbSelectDisks.Location = new System.Drawing.Point(0, 0);
            this.gbSelectDisks.Name = "gbSelectDisks";
            this.gbSelectDisks.Size = new System.Drawing.Size(178, 366);
            this.gbSelectDisks.TabIndex = 2;
            this.gbSelectDisks.Text = "Included Hard Disks";
            // 
            // diskSelectGrid
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.Color.Silver;
            this.diskSelectGrid.DisplayLayout.Appearance = appearance1;
            this.diskSelectGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.diskSelectGrid.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.diskSelectGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.diskSelectGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.diskSelectGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.diskSelectGrid.DisplayLayout.InterBandSpacing = 0;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.diskSelectGrid.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.diskSelectGrid.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.diskSelectGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.diskSelectGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.diskSelectGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.diskSelectGrid.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.diskSelectGrid.DisplayLayout.Override.CellAppearance = appearance8;
            this.diskSelectGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.diskSelectGrid.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.diskSelectGrid.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.diskSelectGrid.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.diskSelectGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.diskSelectGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.diskSelectGrid.DisplayLayout.Override.RowAppearance = appearance11;
            this.diskSelectGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.diskSelectGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.diskSelectGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.diskSelectGrid.Location = new System.Drawing.Point(3, 16);
            this.diskSelectGrid.Name = "diskSelectGrid";
            this.diskSelectGrid.Size = new System.Drawing.Size(172, 321);
            this.diskSelectGrid.TabIndex = 3;
            this.diskSelectGrid.KeyDown += new System.Windows.Forms.KeyEventHandler(this.diskSelectGrid_KeyDown);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.chkShowAll);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel2.Location = new System.Drawing.Point(3, 337);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(172, 26);
            this.panel2.TabIndex = 4;
            // 
            // chkShowAll
            // 
            this.chkShowAll.BackColor = System.Drawing.Color.Transparent;
            this.chkShowAll.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkShowAll.Dock = System.Windows.Forms.DockStyle.Right;
            this.chkShowAll.Location = new System.Drawing.Point(10, 0);
            this.chkShowAll.Name = "chkShowAll";
            this.chkShowAll.Size = new System.Drawing.Size(162, 26);
            this.chkShowAll.TabIndex = 4;
            this.chkShowAll.Text = "Show all disk possibilities.";
            this.chkShowAll.CheckedChanged += new System.EventHandler(this.chkShowAll_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.RefreshButton);
            this.groupBox1.Controls.Add(this.RefreshLabel);
            this.groupBox1.Controls.Add(this.virtualMachineGrid);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(412, 366);
            this.groupBox1.TabIndex = 3;
            // 
            // RefreshButton
            // 
            this.RefreshButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.RefreshButton.ButtonStyle = Infragistics.Win.UIElementButtonStyle.WindowsVistaButton;
            this.RefreshButton.Location = new System.Drawing.Point(327, 337);
            this.RefreshButton.Name = "RefreshButton";
            this.RefreshButton.Size = new System.Drawing.Size(75, 23);
            this.RefreshButton.TabIndex = 4;
            this.RefreshButton.Text = "&Refresh";
            this.RefreshButton.Visible = false;
            this.RefreshButton.Click += new System.EventHandler(this.refreshButton_Click);
            // 
            // RefreshLabel
            // 
            this.RefreshLabel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.RefreshLabel.Location = new System.Drawing.Point(3, 312);
            this.RefreshLabel.Name = "RefreshLabel";
            this.RefreshLabel.Size = new System.Drawing.Size(406, 51);
            this.RefreshLabel.TabIndex = 3;
            this.RefreshLabel.Text = "Could not connect to VMware API.";
            this.RefreshLabel.Visible = false;
            // 
            // virtualMachineGrid
            // 
            appearance13.BackColor = System.Drawing.SystemColors.Window;
            appearance13.BorderColor = System.Drawing.Color.Silver;
            this.virtualMachineGrid.DisplayLayout.Appearance = appearance13;
            this.virtualMachineGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance14.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance14.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance14.BorderColor = System.Drawing.SystemColors.Window;
            this.virtualMachineGrid.DisplayLayout.GroupByBox.Appearance = appearance14;
            appearance15.ForeColor = System.Drawing.SystemColors.GrayText;
            this.virtualMachineGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance15;
            this.virtualMachineGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance16.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance16.BackColor2 = System.Drawing.SystemColors.Control;
            appearance16.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance16.ForeColor = System.Drawing.SystemColors.GrayText;
            this.virtualMachineGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance16;
            this.virtualMachineGrid.DisplayLayout.InterBandSpacing = 0;
            this.virtualMachineGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.virtualMachineGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.virtualMachineGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance17.BackColor = System.Drawing.SystemColors.Window;
            this.virtualMachineGrid.DisplayLayout.Override.CardAreaAppearance = appearance17;
            appearance18.BorderColor = System.Drawing.Color.Silver;
            appearance18.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.virtualMachineGrid.DisplayLayout.Override.CellAppearance = appearance18;
            this.virtualMachineGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.virtualMachineGrid.DisplayLayout.Override.CellPadding = 0;
            appearance19.BackColor = System.Drawing.SystemColors.Control;
            appearance19.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance19.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance19.BackGradientStyle = Infragistics.Win.GradientStyle.Elliptical;
            appearance19.BorderColor = System.Drawing.SystemColors.Window;
            this.virtualMachineGrid.DisplayLayout.Override.GroupByRowAppearance = appearance19;
            appearance20.TextHAlignAsString = "Left";
            this.virtualMachineGrid.DisplayLayout.Override.HeaderAppearance = appearance20;
            this.virtualMachineGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.virtualMachineGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance21.BorderColor = System.Drawing.Color.Silver;
            this.virtualMachineGrid.DisplayLayout.Override.RowAppearance = appearance21;
            this.virtualMachineGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance22.BackColor = System.Drawing.SystemColors.ControlLight;
            this.virtualMachineGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance22;
            this.virtualMachineGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.virtualMachineGrid.Location = new System.Drawing.Point(3, 16);
            this.virtualMachineGrid.Name = "virtualMachineGrid";
            this.virtualMachineGrid.Size = new System.Drawing.Size(406, 347);
            this.virtualMachineGrid.TabIndex = 2;
            this.virtualMachineGrid.TabStop = false;
            this.virtualMachineGrid.Text = "grid1";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.gbSelectDisks);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Right;
            this.panel1.Location = new System.Drawing.Point(412, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(178, 366);
            this.panel1.TabIndex = 5;
            // 
            // VirtualDiskView
            // 
            this.AccessibleDescription = "Select the virtual machine hard disks to include in this backup job.  This view presents the current state of the selected virtual machine; this may have changed when the job is run.";
            this.AccessibleName = "Virtual Machine Hard Disk Inclusion";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel1);
            this.Name = "VirtualDiskView";
            this.Size = new System.Drawing.Size(590, 366);
            ((System.ComponentModel.ISupportInitialize)(this.gbSelectDisks)).EndInit();
            this.gbSelectDisks.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.diskSelectGrid)).EndInit();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.chkShowAll)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.virtualMachineGrid)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
