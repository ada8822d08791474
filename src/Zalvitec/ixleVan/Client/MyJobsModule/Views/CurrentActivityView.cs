/*
 * Shows live job activity in a two-band grid, with jobs on top and their tasks beneath, plus an
 * expandable detail area that holds a summary tab, a log tab and a progress panel. A presenter
 * drives the view. Init subscribes to the presenter's clear, show-detail, task-change, timer and
 * log events, and each of those handlers moves onto the UI thread with Invoke before it touches
 * any control. The selected grid row, kept in _selectedRow, is the shared state that the timer,
 * log, detail and filter handlers all read. ApplyFilter swaps in the live item list and sets
 * status filters for each activity type, and row initialization colours failed, canceled and
 * aborted task rows. Init has to run before the grid is used, because it wires the presenter and
 * calls InitializeView.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.Remoting.Messaging;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinProgressBar;
using Infragistics.Win.UltraWinTabControl;
using Microsoft.Practices.CompositeUI.SmartParts;
using Zalvitec.ixleVan.Client.Common.DelegateLibrary;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.ixleVan.Client.Common.UserControls;
using Zalvitec.ixleVan.Client.MyJobsModule.Components;
using Zalvitec.ixleVan.Client.MyJobsModule.EventAgrs;
using Zalvitec.ixleVan.Client.MyJobsModule.Interfaces;
using Zalvitec.ixleVan.Client.MyJobsModule.UIItems;
using Zalvitec.Logging;
using Appearance = Infragistics.Win.Appearance;

namespace Zalvitec.ixleVan.Client.MyJobsModule.Views
{
    [SmartPart]
    public class CurrentActivityView : MyJobsViewBase, ICurrentActivity
    {
        #region Delegates

        /// <summary>
        /// Signature for UpdateRowAppearance, so that gridDisplayActivity_InitializeRow can start
        /// it with BeginInvoke and UpdateRowAppearanceCompletedCallback can recover it from the
        /// AsyncResult to call EndInvoke.
        /// </summary>
        private delegate void UpdateDelegate(UltraGridRow row);

        #endregion

        #region Constants

        /// <summary>
        /// Serves as both the key and the initial text of the second tab. InitializeView assigns it
        /// to Tabs[1], and ultraTabs_SelectedTabChanged compares against it to decide when to load
        /// the log.
        /// </summary>
        private const string logTabKey = "Log";

        #region Current Activity Grid Fields

        /// <summary>
        /// Column key shared by both bands. Each band gives it its own progress-bar editor.
        /// </summary>
        private const string Progress = "Progress";
        private const string StartTime = "StartTime";
        /// <summary>
        /// In the job band this column is captioned and can carry the failover icon. In the task
        /// band it is hidden, and DisplayStatus is shown instead.
        /// </summary>
        private const string Status = "Status";

        /// <summary>
        /// Hidden column in the task band.
        /// </summary>
        private const string State = "State";
        /// <summary>
        /// Task-band column that the status filters in ApplyFilter test, and that receives the
        /// failover icon and tooltip.
        /// </summary>
        private const string DisplayStatus = "DisplayStatus";


        #endregion

        /// <summary>
        /// Band keys used by the caption code in InitializeView. Band 0 lists jobs and band 1 lists
        /// each job's tasks.
        /// </summary>
        private const string CurrentJobListItemTable = "CurrentJobListItem";
        private const string JobTasksTable = "JobTasks";

        /// <summary>
        /// Column keys whose header captions and default cells are localized in InitializeView. The
        /// same keys are looked up in both bands.
        /// </summary>
        private const string NameString = "Name";
        private const string TypeString = "LocalizedType";
        private const string ThroughputString = "Throughput";
        private const string DurationString = "Duration";
        private const string StartTimeString = "StartTime";
        private const string SourceString = "Source";
        private const string DestinationString = "Destination";
        private const string TemplateID = "TemplateId";

        /// <summary>
        /// Win32 message and scroll-bar code passed to SendMessage so the log text box jumps to its
        /// last line after its text is replaced.
        /// </summary>
        private const int WM_VSCROLL = 0x115;
        private const int SB_BOTTOM = 7;

        #endregion

        #region Private Fields

        /// <summary>
        /// The grid row that the detail pane and log follow. It is set by
        /// gridDisplayActivity_AfterSelectChange and SelectFirstRow, and it is null when nothing
        /// suitable is selected. Several handlers also skip it when the row is filtered out.
        /// </summary>
        private UltraGridRow _selectedRow;
        /// <summary>
        /// Records whether the log tab was showing when the presenter last asked for a log refresh.
        /// It is written and read only in PresenterOnRefreshLog.
        /// </summary>
        private bool _refreshLog;

        private IContainer components;
        private Windows.Forms.Controls.Panel panelBase;
        private Splitter splitter1;
        private Infragistics.Win.Misc.UltraExpandableGroupBox egbDetail;
        private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel1;
        private BindingSource CurrentActivityListingItemBindingSource;
        private Windows.Forms.Controls.Grid gridDisplayActivity;
        private Panel panel6;
        private SplitContainer splitContainer;
        private UltraTabControl ultraTabs;
        private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
        private UltraTabPageControl ulTabLog;
        private Infragistics.Win.Misc.UltraGroupBox gbProgress;
        private UltraTabPageControl ulTabDetail;
        private JobSummaryView SummaryView;
        private Infragistics.Win.Misc.UltraGridBagLayoutPanel ultraGridBagLayoutPanel1;
        private Infragistics.Win.Misc.UltraLabel ultraLabel5;
        private Infragistics.Win.Misc.UltraLabel ultraLabel4;
        private Infragistics.Win.Misc.UltraLabel ultraLabel3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel2;
        private Infragistics.Win.Misc.UltraLabel ultraLabel1;
        private Panel pnlTask;
        private Panel pnlJob;
        private Panel pnlProgress;
        private Panel panel5;
        private UltraProgressBar pbProgress;
        private Infragistics.Win.Misc.UltraLabel ulDuration;
        private Infragistics.Win.Misc.UltraGroupBox gbStep;
        private TextBox edLog;
        private Panel panel2;
        private TextBox txtTaskDescription;
        private Infragistics.Win.Misc.UltraGroupBox gbData;
        private Panel pnlMetrics;
        private Infragistics.Win.Misc.UltraGridBagLayoutPanel ultraGridBagLayoutPanel3;
        private Infragistics.Win.Misc.UltraLabel ultraLabel16;
        private Infragistics.Win.Misc.UltraLabel ultraLabel14;
        private Infragistics.Win.Misc.UltraLabel ultraLabel13;
        private Infragistics.Win.Misc.UltraLabel ultraLabel6;
        private Infragistics.Win.Misc.UltraLabel ulWriteSec;
        private Infragistics.Win.Misc.UltraLabel ulReadSec;
        private Infragistics.Win.Misc.UltraLabel ulBytesWritten;
        private Infragistics.Win.Misc.UltraLabel ulBytesRead;
        private Infragistics.Win.Misc.UltraLabel ultraLabel15;
        private Infragistics.Win.Misc.UltraLabel ultraLabel17;
        private Infragistics.Win.Misc.UltraLabel ultraLabel19;
        private Infragistics.Win.Misc.UltraLabel ultraLabel21;
        private Panel pnlStepProgress;
        private Panel panel4;
        private UltraProgressBar pbStepProgress;
        private Infragistics.Win.Misc.UltraLabel ulStepDuration;
        private Infragistics.Win.Misc.UltraGridBagLayoutPanel ultraGridBagLayoutPanel2;
        private Infragistics.Win.Misc.UltraLabel ulAbortedTaskCount;
        private Infragistics.Win.Misc.UltraLabel ulCanceledTaskCount;
        private Infragistics.Win.Misc.UltraLabel ulFailedTaskCount;
        private Infragistics.Win.Misc.UltraLabel ultraLabel8;
        private Infragistics.Win.Misc.UltraLabel ultraLabel7;
        private Infragistics.Win.Misc.UltraLabel ultraLabel9;
        private Infragistics.Win.Misc.UltraLabel ulSuccessfulTaskCount;
        private Infragistics.Win.Misc.UltraLabel ulSuccess;
        private Infragistics.Win.Misc.UltraLabel ulCompletedTaskCount;
        private Infragistics.Win.Misc.UltraLabel ultraLabel10;
        private Infragistics.Win.Misc.UltraLabel ulQueuedTaskCount;
        private Infragistics.Win.Misc.UltraLabel ultraLabel11;
        private Infragistics.Win.Misc.UltraLabel ulRunningTaskCount;
        private Infragistics.Win.Misc.UltraLabel ultraLabel12;

        #endregion

        #region Public Events

        /// <summary>
        /// Raised from gridDisplayActivity_BeforeSelectChange only when the new selection is
        /// exactly one row backed by a list object. Init subscribes the presenter's
        /// OnBeforeSelectChange to it, and Dispose removes that subscription.
        /// </summary>
        public event EventHandler<BeforeGridSelectChangeEventArg> OnBeforeGridSelect;

        #endregion

        #region Public Properties

        /// <summary>
        /// Exposes the bound item behind the selected row. It returns null when no row is held or
        /// when the row's ListObject is not a BindingListItemBase.
        /// </summary>
        public BindingListItemBase SelectedRow
        {
            get
            {
                if (_selectedRow != null)
                    return _selectedRow.ListObject as BindingListItemBase;
                return null;
            }
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// One-time grid and control setup, called from Init after the presenter events are wired.
        /// Every layout change inside BeginUpdate/EndUpdate is batched, so the grid repaints once.
        /// Event hooks are attached after EndUpdate, and localized captions are applied last.
        /// </summary>
        public virtual void InitializeView()
        {
            gridDisplayActivity.BeginUpdate();

            gridDisplayActivity.UpdateMode = UpdateMode.OnRowChangeOrLostFocus;
            gridDisplayActivity.DisplayLayout.Override.AllowColSizing = AllowColSizing.Free;

            // Black text on the designer progress bars. Their appearances are then cloned below,
            // so all the grid editors inherit the same text colour.
            pbProgress.Appearance.ForeColor = Color.Black;
            pbProgress.FillAppearance.ForeColor = Color.Black;
            pbStepProgress.Appearance.ForeColor = Color.Black;
            pbStepProgress.FillAppearance.ForeColor = Color.Black;

            // Each grid editor gets a clone of pbProgress's appearance instead of a shared
            // reference. Recolouring the failed, canceled or aborted fill therefore does not
            // change pbProgress or the other editors.
            _jobTaskProgressBar.UseOsThemes = DefaultableBoolean.False;
            _jobTaskProgressBar.Appearance = (AppearanceBase) pbProgress.Appearance.Clone();
            _jobTaskProgressBar.FillAppearance = (AppearanceBase) pbProgress.FillAppearance.Clone();

            _jobTaskFailedProgressBar.UseOsThemes = DefaultableBoolean.False;
            _jobTaskFailedProgressBar.Appearance = (AppearanceBase) pbProgress.Appearance.Clone();
            _jobTaskFailedProgressBar.FillAppearance = (AppearanceBase) pbProgress.FillAppearance.Clone();
            // The chained assignment sets both gradient ends to one colour, so failed task rows
            // show a solid fill. The canceled and aborted bars below follow the same pattern.
            _jobTaskFailedProgressBar.FillAppearance.BackColor =
                _jobTaskFailedProgressBar.FillAppearance.BackColor2 = Color.Salmon;

            _jobTaskCanceledProgressBar.UseOsThemes = DefaultableBoolean.False;
            _jobTaskCanceledProgressBar.Appearance = (AppearanceBase) pbProgress.Appearance.Clone();
            _jobTaskCanceledProgressBar.FillAppearance = (AppearanceBase) pbProgress.FillAppearance.Clone();
            _jobTaskCanceledProgressBar.FillAppearance.BackColor =
                _jobTaskCanceledProgressBar.FillAppearance.BackColor2 = Color.DarkGoldenrod;

            _jobTaskAbortedProgressBar.UseOsThemes = DefaultableBoolean.False;
            _jobTaskAbortedProgressBar.Appearance = (AppearanceBase) pbProgress.Appearance.Clone();
            _jobTaskAbortedProgressBar.FillAppearance = (AppearanceBase) pbProgress.FillAppearance.Clone();
            _jobTaskAbortedProgressBar.FillAppearance.BackColor =
                _jobTaskAbortedProgressBar.FillAppearance.BackColor2 = Color.DarkSalmon;

            // The job-level editor keeps a two-colour gradient fill, unlike the solid fills of the
            // unsuccessful task bars.
            _jobProgressBar.UseOsThemes = DefaultableBoolean.False;
            _jobProgressBar.Appearance = (AppearanceBase) pbProgress.Appearance.Clone();
            _jobProgressBar.FillAppearance = (AppearanceBase) pbProgress.FillAppearance.Clone();
            _jobProgressBar.FillAppearance.BackColor = Color.DarkTurquoise;
            _jobProgressBar.FillAppearance.BackColor2 = Color.LightGoldenrodYellow;


            // Binds to the placeholder binding source. ApplyFilter later replaces it with the real
            // item list the first time it receives a non-empty one.
            gridDisplayActivity.DataSource = CurrentActivityListingItemBindingSource;

            gridDisplayActivity.SuppressHeaderContextMenu = true;
            gridDisplayActivity.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            gridDisplayActivity.DisplayLayout.ColumnChooserEnabled = DefaultableBoolean.False;
            gridDisplayActivity.DataBindings.DefaultDataSourceUpdateMode = DataSourceUpdateMode.OnPropertyChanged;

            // Job rows cannot be filtered by the user. The status filters that ApplyFilter sets on
            // band 0 are applied in code.
            gridDisplayActivity.DisplayLayout.Bands[0].Override.RowFilterMode = RowFilterMode.AllRowsInBand;
            gridDisplayActivity.DisplayLayout.Bands[0].Override.AllowRowFiltering = DefaultableBoolean.False;

            // Progress cells in the job band render through the shared _jobProgressBar editor. The
            // translucent cell background lets the bar's colours show through.
            gridDisplayActivity.DisplayLayout.Bands[0].Columns[Progress].EditorComponent = _jobProgressBar;
            gridDisplayActivity.DisplayLayout.Bands[0].Columns[Progress].CellAppearance.BackColor = Color.MintCream;
            gridDisplayActivity.DisplayLayout.Bands[0].Columns[Progress].CellAppearance.BackColorAlpha = Alpha.Opaque;
            gridDisplayActivity.DisplayLayout.Bands[0].Columns[Progress].CellAppearance.AlphaLevel = 220;
            gridDisplayActivity.DisplayLayout.Bands[0].Columns[Progress].CellAppearance.TextHAlign = HAlign.Center;

            // Locks the job band into read-only display. Columns can move only within the band,
            // and rows cannot be added, deleted, edited, grouped or resized.
            gridDisplayActivity.DisplayLayout.Bands[0].Override.AllowColMoving = AllowColMoving.WithinBand;
            gridDisplayActivity.DisplayLayout.Bands[0].Override.AllowColSwapping = AllowColSwapping.WithinBand;
            gridDisplayActivity.DisplayLayout.Bands[0].Override.AllowDelete = DefaultableBoolean.False;
            gridDisplayActivity.DisplayLayout.Bands[0].Override.AllowGroupBy = DefaultableBoolean.False;
            gridDisplayActivity.DisplayLayout.Bands[0].Override.AllowMultiCellOperations = AllowMultiCellOperation.None;
            gridDisplayActivity.DisplayLayout.Bands[0].Override.AllowAddNew = AllowAddNew.No;
            gridDisplayActivity.DisplayLayout.Bands[0].Override.AllowUpdate = DefaultableBoolean.False;
            gridDisplayActivity.DisplayLayout.Bands[0].Override.HeaderStyle = HeaderStyle.WindowsXPCommand;
            gridDisplayActivity.DisplayLayout.Bands[0].Override.AllowRowLayoutCellSizing = RowLayoutSizing.None;
            gridDisplayActivity.DisplayLayout.Bands[0].Override.AllowRowLayoutColMoving =
                Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            gridDisplayActivity.DisplayLayout.Bands[0].Override.RowSizing = RowSizing.Fixed;

            // The "G" format shows the start time as a general date with long time.
            gridDisplayActivity.DisplayLayout.Bands[0].Columns[StartTime].Format = "G";

            gridDisplayActivity.DisplayLayout.Bands[0].Columns[Status].CellAppearance.ImageHAlign = HAlign.Right;

            // Sorting is reset and then set to StartTime descending, so the newest jobs appear
            // first. ChangeMyJobView repeats the same sort after each presenter view change.
            gridDisplayActivity.DisplayLayout.Bands[0].SortedColumns.Clear();
            gridDisplayActivity.DisplayLayout.Bands[0].SortedColumns.Add(StartTime,
                                                                         descending: true,
                                                                         groupBy: false);

            // Task rows start with the neutral _jobTaskProgressBar editor.
            // UpdateGridRowOnUnSuccessfulStatus later swaps a coloured editor onto single cells.
            gridDisplayActivity.DisplayLayout.Bands[1].Columns[Progress].EditorComponent = _jobTaskProgressBar;
            gridDisplayActivity.DisplayLayout.Bands[1].Columns[Progress].CellAppearance.BackColor = Color.MintCream;
            gridDisplayActivity.DisplayLayout.Bands[1].Columns[Progress].CellAppearance.BackColorAlpha = Alpha.Opaque;
            gridDisplayActivity.DisplayLayout.Bands[1].Columns[Progress].CellAppearance.AlphaLevel = 220;

            // With SiblingRowsOnly and HideFilteredOutRows, a task filter is evaluated among tasks
            // of the same job and hides rows that fail it. GridDisplayActivityFilterRow reacts to
            // each evaluation.
            gridDisplayActivity.DisplayLayout.Bands[1].Override.AllowRowFiltering = DefaultableBoolean.True;
            gridDisplayActivity.DisplayLayout.Bands[1].Override.RowFilterMode = RowFilterMode.SiblingRowsOnly;
            gridDisplayActivity.DisplayLayout.Bands[1].Override.RowFilterAction = RowFilterAction.HideFilteredOutRows;

            gridDisplayActivity.DisplayLayout.Bands[1].Override.AllowColMoving = AllowColMoving.WithinBand;
            gridDisplayActivity.DisplayLayout.Bands[1].Override.AllowColSwapping = AllowColSwapping.WithinBand;
            gridDisplayActivity.DisplayLayout.Bands[1].Override.AllowDelete = DefaultableBoolean.False;
            gridDisplayActivity.DisplayLayout.Bands[1].Override.AllowGroupBy = DefaultableBoolean.False;
            gridDisplayActivity.DisplayLayout.Bands[1].Override.AllowMultiCellOperations = AllowMultiCellOperation.None;
            gridDisplayActivity.DisplayLayout.Bands[1].Override.AllowAddNew = AllowAddNew.No;
            gridDisplayActivity.DisplayLayout.Bands[1].Override.AllowUpdate = DefaultableBoolean.False;
            gridDisplayActivity.DisplayLayout.Bands[1].Override.HeaderStyle = HeaderStyle.WindowsXPCommand;
            gridDisplayActivity.DisplayLayout.Bands[1].Override.AllowRowLayoutCellSizing = RowLayoutSizing.None;
            gridDisplayActivity.DisplayLayout.Bands[1].Override.AllowRowLayoutColMoving =
                Infragistics.Win.Layout.GridBagLayoutAllowMoving.None;
            gridDisplayActivity.DisplayLayout.Bands[1].Override.RowSizing = RowSizing.Fixed;

            // This later assignment is the one that takes effect: row filtering for the task band
            // ends disabled, as it is for the job band.
            gridDisplayActivity.DisplayLayout.Bands[1].Override.AllowRowFiltering = DefaultableBoolean.False;
            gridDisplayActivity.DisplayLayout.Bands[1].Override.RowFilterMode = RowFilterMode.SiblingRowsOnly;

            gridDisplayActivity.DisplayLayout.Bands[1].Columns[StartTime].Format = "G";

            // Right-aligns images in DisplayStatus so the failover icon added in
            // UpdateRowAppearance sits after the status text.
            gridDisplayActivity.DisplayLayout.Bands[1].Columns[DisplayStatus].CellAppearance.ImageHAlign = HAlign.Right;

            // Task rows show DisplayStatus. The raw Status and State columns stay bound but
            // hidden.
            gridDisplayActivity.DisplayLayout.Bands[1].Columns[Status].Hidden = true;
            gridDisplayActivity.DisplayLayout.Bands[1].Columns[State].Hidden = true;

            gridDisplayActivity.EndUpdate();

            // These hooks are attached after EndUpdate. Mouse up and mouse down go directly to
            // presenter handlers, so Presenter must be set before this method runs.
            gridDisplayActivity.FilterRow += GridDisplayActivityFilterRow;

            gridDisplayActivity.MouseUp += Presenter.GridDisplayActivityMouseUp;
            gridDisplayActivity.MouseDown += Presenter.GridDisplayActivityMouseDown;
            gridDisplayActivity.DoubleClickRow += GridDisplayActivityDoubleClickRow;

            // Gives the second tab the log key. The Tabs[logTabKey] lookup further down and the
            // key comparison in ultraTabs_SelectedTabChanged both depend on this.
            ultraTabs.Tabs[1].Key = logTabKey;
            edLog.ContextMenuStrip = new ContextMenuStrip();
            if (edLog != null)
            {
                // The log box gets its own Copy and Select All menu items, which call the TextBox
                // methods through Copy_Click and SelectAll_Click.
                edLog.ContextMenuStrip.Items.Add("Copy", null, Copy_Click);
                edLog.ContextMenuStrip.Items.Add("SelectAll", null, SelectAll_Click);
            }

            // Starts with the progress panel hidden and the detail group closed. UpdateDetail and
            // the expand handlers open them once a row is chosen.
            splitContainer.Panel2Collapsed = true;
            egbDetail.Expanded = false;
            // Hands the grid to the inherited UltraGrid property so the base view can work with
            // it.
            UltraGrid = gridDisplayActivity;

            // Localize strings

            SummaryView.AccessibleDescription = ixleVan.Localization.Properties.ixleVanCommonStrings.CurrentActivityDescription;
            SummaryView.AccessibleName = ixleVan.Localization.Properties.ixleVanCommonStrings.Summary;

            gridDisplayActivity.DisplayLayout.Override.FilterRowPrompt =
                ixleVan.Localization.Properties.ixleVanCommonStrings.ClickHereToFilterData;

            ultraTabs.Tabs["Detail"].Text = ixleVan.Localization.Properties.ixleVanCommonStrings.Detail;

            ultraTabs.Tabs[logTabKey].Text = ixleVan.Localization.Properties.ixleVanCommonStrings.Log;

            // Bands and columns are looked up by the key strings above. Any key that does not
            // match a band or column defined in InitializeComponent will fail at this point.
            gridDisplayActivity.DisplayLayout.Bands[
                CurrentJobListItemTable].Header.Caption =
                ixleVan.Localization.Properties.ixleVanCommonStrings.CurrentJobActivity;

            // root level items
            gridDisplayActivity.DisplayLayout.Bands[CurrentJobListItemTable].Columns[
                NameString].Header.Caption =
                ixleVan.Localization.Properties.ixleVanCommonStrings.Name;

            gridDisplayActivity.DisplayLayout.Bands[CurrentJobListItemTable].Columns[
                TypeString].Header.Caption =
                ixleVan.Localization.Properties.ixleVanCommonStrings.Type;

            gridDisplayActivity.DisplayLayout.Bands[CurrentJobListItemTable].Columns[
                Status].Header.Caption =
                ixleVan.Localization.Properties.ixleVanCommonStrings.Status;

            gridDisplayActivity.DisplayLayout.Bands[CurrentJobListItemTable].Columns[
                ThroughputString].Header.Caption =
                ixleVan.Localization.Properties.ixleVanCommonStrings.Throughput;

            gridDisplayActivity.DisplayLayout.Bands[CurrentJobListItemTable].Columns[
                ThroughputString].DefaultCellValue =
                ixleVan.Localization.Properties.ixleVanCommonStrings.NA;

            gridDisplayActivity.DisplayLayout.Bands[CurrentJobListItemTable].Columns[
                Progress].Header.Caption =
                ixleVan.Localization.Properties.ixleVanCommonStrings.Progress;

            gridDisplayActivity.DisplayLayout.Bands[CurrentJobListItemTable].Columns[
                DurationString].Header.Caption =
                ixleVan.Localization.Properties.ixleVanCommonStrings.Duration;

            gridDisplayActivity.DisplayLayout.Bands[CurrentJobListItemTable].Columns[
                StartTimeString].Header.Caption =
                ixleVan.Localization.Properties.ixleVanCommonStrings.StartTime;

            gridDisplayActivity.DisplayLayout.Bands[CurrentJobListItemTable].Columns[
                SourceString].Header.Caption =
                ixleVan.Localization.Properties.ixleVanCommonStrings.Source;

            gridDisplayActivity.DisplayLayout.Bands[CurrentJobListItemTable].Columns[
                DestinationString].Header.Caption =
                ixleVan.Localization.Properties.ixleVanCommonStrings.Destination;

            gridDisplayActivity.DisplayLayout.Bands[CurrentJobListItemTable].Columns[
                TemplateID].Header.Caption =
                ixleVan.Localization.Properties.ixleVanCommonStrings.TemplateID;

            // children items
            gridDisplayActivity.DisplayLayout.Bands[JobTasksTable].Columns[
                NameString].Header.Caption =
                ixleVan.Localization.Properties.ixleVanCommonStrings.Name;

            gridDisplayActivity.DisplayLayout.Bands[JobTasksTable].Columns[
                DisplayStatus].Header.Caption =
                ixleVan.Localization.Properties.ixleVanCommonStrings.Status;

            gridDisplayActivity.DisplayLayout.Bands[JobTasksTable].Columns[
                ThroughputString].Header.Caption =
                ixleVan.Localization.Properties.ixleVanCommonStrings.Throughput;

            gridDisplayActivity.DisplayLayout.Bands[JobTasksTable].Columns[
                ThroughputString].DefaultCellValue =
                ixleVan.Localization.Properties.ixleVanCommonStrings.NA;

            gridDisplayActivity.DisplayLayout.Bands[JobTasksTable].Columns[
                Progress].Header.Caption =
                ixleVan.Localization.Properties.ixleVanCommonStrings.Progress;

            gridDisplayActivity.DisplayLayout.Bands[JobTasksTable].Columns[
                DurationString].Header.Caption =
                ixleVan.Localization.Properties.ixleVanCommonStrings.Duration;

            gridDisplayActivity.DisplayLayout.Bands[JobTasksTable].Columns[
                StartTimeString].Header.Caption =
                ixleVan.Localization.Properties.ixleVanCommonStrings.StartTime;

            gridDisplayActivity.DisplayLayout.Bands[JobTasksTable].Columns[
                SourceString].Header.Caption =
                ixleVan.Localization.Properties.ixleVanCommonStrings.Source;

            gridDisplayActivity.DisplayLayout.Bands[JobTasksTable].Columns[
                DestinationString].Header.Caption =
                ixleVan.Localization.Properties.ixleVanCommonStrings.Destination;

            gridDisplayActivity.DisplayLayout.Bands[JobTasksTable].Columns[
                TemplateID].Header.Caption =
                ixleVan.Localization.Properties.ixleVanCommonStrings.TemplateID;

            gbProgress.Text = ixleVan.Localization.Properties.ixleVanCommonStrings.Progress;
            gbStep.Text = ixleVan.Localization.Properties.ixleVanCommonStrings.Step;

            // Localized labels for the job counters shown in pnlJob. The matching values are
            // written by UpdateJobDetail.
            ultraLabel8.Text = ixleVan.Localization.Properties.ixleVanCommonStrings.Aborted;
            ultraLabel7.Text = ixleVan.Localization.Properties.ixleVanCommonStrings.Canceled;
            ultraLabel9.Text = ixleVan.Localization.Properties.ixleVanCommonStrings.Failed;
            ulSuccess.Text = ixleVan.Localization.Properties.ixleVanCommonStrings.Successful;
            ultraLabel10.Text = ixleVan.Localization.Properties.ixleVanCommonStrings.CompletedTasks;
            ultraLabel11.Text = ixleVan.Localization.Properties.ixleVanCommonStrings.QueuedTasks;
            ultraLabel12.Text = ixleVan.Localization.Properties.ixleVanCommonStrings.RunningTasks;

            // Localized labels for the data group shown for tasks. The matching values are written
            // by UpdateJobTaskDetail.
            gbData.Text = ixleVan.Localization.Properties.ixleVanCommonStrings.Data;
            ultraLabel16.Text = ixleVan.Localization.Properties.ixleVanCommonStrings.MBPerSecond;
            ultraLabel14.Text = ixleVan.Localization.Properties.ixleVanCommonStrings.MBPerSecond;
            ultraLabel13.Text = ixleVan.Localization.Properties.ixleVanCommonStrings.MB;
            ultraLabel6.Text = ixleVan.Localization.Properties.ixleVanCommonStrings.MB;
            ultraLabel15.Text = ixleVan.Localization.Properties.ixleVanCommonStrings.WritesPerSecond;
            ultraLabel17.Text = ixleVan.Localization.Properties.ixleVanCommonStrings.ReadsPerSecond;
            ultraLabel19.Text = ixleVan.Localization.Properties.ixleVanCommonStrings.BytesWritten;
            ultraLabel21.Text = ixleVan.Localization.Properties.ixleVanCommonStrings.BytesRead;

            ultraLabel5.Text = ixleVan.Localization.Properties.ixleVanCommonStrings.SampleRate;
            ultraLabel4.Text = ixleVan.Localization.Properties.ixleVanCommonStrings.WriteMBPerSecond;
            ultraLabel3.Text = ixleVan.Localization.Properties.ixleVanCommonStrings.ReadsMBPerSecond;
            ultraLabel2.Text = ixleVan.Localization.Properties.ixleVanCommonStrings.BytesWritten;
            ultraLabel1.Text = ixleVan.Localization.Properties.ixleVanCommonStrings.BytesRead;

            // Gives the job-band column at index 4 the localized "not available" text as its
            // default cell value.
            gridDisplayActivity.DisplayLayout.Bands[0].Columns[4].DefaultCellValue =
                ixleVan.Localization.Properties.ixleVanCommonStrings.NA;

            // Runs last, so header text derived from the item types is applied after all the
            // captions above.
            LocalizeColumns();
        }

        /// <summary>
        /// Context-menu handler that selects all of the log text.
        /// </summary>
        void SelectAll_Click(object sender, EventArgs e)
        {
            edLog.SelectAll();
        }

        /// <summary>
        /// Context-menu handler that copies the log selection to the clipboard.
        /// </summary>
        void Copy_Click(object sender, EventArgs e)
        {
            edLog.Copy();
        }

        /// <summary>
        /// Double-clicking a row toggles its expansion, which shows or hides a job's task rows.
        /// </summary>
        private static void GridDisplayActivityDoubleClickRow(object sender, DoubleClickRowEventArgs e)
        {
            e.Row.Expanded = !e.Row.IsExpanded;
        }

        #endregion

        #region Private Members

        // We declare these as readonly instances here so they don't
        // pickup the Infragistics "theme overrides" which cause artifacts
        // in our progress bars.
        private readonly UltraProgressBar _jobProgressBar = new UltraProgressBar();
        /// <summary>
        /// The failed, canceled and aborted instances are attached to single task cells by
        /// UpdateRowAppearance. The plain task bar is the band-wide default and is reattached by
        /// SavedLayoutOverride.
        /// </summary>
        private readonly UltraProgressBar _jobTaskProgressBar = new UltraProgressBar();
        private readonly UltraProgressBar _jobTaskFailedProgressBar = new UltraProgressBar();
        private readonly UltraProgressBar _jobTaskCanceledProgressBar = new UltraProgressBar();
        private readonly UltraProgressBar _jobTaskAbortedProgressBar = new UltraProgressBar();

        #endregion

        #region Constructors

        /// <summary>
        /// Builds the controls only. The view is not usable until Init sets the presenter,
        /// subscribes to its events and runs InitializeView.
        /// </summary>
        public CurrentActivityView()
        {
            InitializeComponent();
        }

        #endregion

        #region Dispose

        /// <summary>
        /// Removes every presenter subscription made in Init before disposing the presenter.
        /// Otherwise the presenter's events would still hold references to this view. Nothing
        /// presenter-related runs when disposing is false or when Presenter is null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (Presenter != null)
                {
                    ((Presenters.CurrentActivityPresenter) Presenter).OnClearDetail -=
                        ClearDetail;
                    ((Presenters.CurrentActivityPresenter) Presenter).OnNotifyTaskPropertyChange -=
                        NotifyTaskPropertyChange;
                    ((Presenters.CurrentActivityPresenter) Presenter).OnShowDetail -= SetDetail;
                    ((Presenters.CurrentActivityPresenter) Presenter).OnTimerTick -= TickEvent;
                    ((Presenters.CurrentActivityPresenter) Presenter).OnRefreshLog -=
                        PresenterOnRefreshLog;
                    OnBeforeGridSelect -= ((Presenters.CurrentActivityPresenter) Presenter).OnBeforeSelectChange;
                    Presenter.Dispose();
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Protected Methods  
        /// <summary>
        /// Applies column headers derived from the bound item types: CurrentJobListItem for band 0
        /// and CurrentTasksListItem for band 1. Both InitializeView and ApplyFilter call it.
        /// </summary>
        protected override void LocalizeColumns()
        {
            gridDisplayActivity.ApplyColumnHeaders(typeof(CurrentJobListItem), 0);
            gridDisplayActivity.ApplyColumnHeaders(typeof(CurrentTasksListItem), 1);
        }

        #endregion

        #region Event Subscribed

        /// <summary>
        /// Presenter log-refresh hook. It records whether the Log tab is currently selected. Only
        /// in that case does it replay the after-select handler, which reloads the log when exactly
        /// one row is selected.
        /// </summary>
        private void PresenterOnRefreshLog(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new DoubleArgumentDelegate<object, EventArgs>(PresenterOnRefreshLog),
                       new[] {sender, e});
            }
            else
            {
                _refreshLog = ultraTabs.SelectedTab != null && ultraTabs.SelectedTab.Equals(ulTabLog.Tab);

                if (_refreshLog)
                {
                    gridDisplayActivity_AfterSelectChange(this, new AfterSelectChangeEventArgs(GetType()));
                }
            }
        }

        /// <summary>
        /// Runs only when this view is the controller's active smart part, so hidden views ignore
        /// the change. The presenter's update is wrapped in BeginUpdate/EndUpdate with finally,
        /// which keeps the grid from being left suspended if the presenter throws. The TemplateId
        /// hiding, single-row selection and StartTime descending sort are then reapplied.
        /// </summary>
        public override void ChangeMyJobView(object sender, MyJobsChangeViewEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new DoubleArgumentDelegate<object, MyJobsChangeViewEventArgs>(ChangeMyJobView),
                       new[] {sender, e});
            }
            else
            {
                if (Presenter.ModuleController.Controller.ActiveSmartPart.Equals(Id))
                {
                    ultraToolbarsManagerWorkspace1.Tools[DateRange].SharedProps.Visible = false;
                    gridDisplayActivity.BeginUpdate();
                    try
                    {
                        Presenter.ChangeMyJobView(sender, e);
                    }
                    finally
                    {
                        gridDisplayActivity.EndUpdate();
                    }
                    gridDisplayActivity.DisplayLayout.Bands[0].Columns[TemplateID].Hidden = true;
                    gridDisplayActivity.DisplayLayout.Bands[1].Columns[TemplateID].Hidden = true;
                    gridDisplayActivity.DisplayLayout.Bands[0].Override.SelectTypeRow = SelectType.Single;
                    gridDisplayActivity.DisplayLayout.Bands[1].Override.SelectTypeRow = SelectType.Single;

                    gridDisplayActivity.DisplayLayout.Bands[0].SortedColumns.Clear();
                    gridDisplayActivity.DisplayLayout.Bands[0].SortedColumns.Add(StartTime,
                                                                                 descending: true,
                                                                                 groupBy: false);
                }
            }
        }

        /// <summary>
        /// Timer hook from the presenter. Filters are re-evaluated on every tick so rows move in or
        /// out as their status values change. When the progress panel is visible, the detail is
        /// rebuilt from the selected row, or hidden if that row has gone or is now filtered out.
        /// </summary>
        public void TickEvent(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new DoubleArgumentDelegate<object, EventArgs>(TickEvent), new[] {sender, e});
            }
            else
            {
                if (gridDisplayActivity.DisplayLayout != null)
                {
                    gridDisplayActivity.DisplayLayout.RefreshFilters();
                }

                if (splitContainer.Panel2Collapsed == false)
                {
                    if ((_selectedRow != null) && (!_selectedRow.IsFilteredOut))
                    {
                        SetDetail(this, new ShowDetailChangeEventArg(_selectedRow.ListObject as BindingListItemBase,
                                                                     Presenter.ActivityType));
                    }
                    else
                    {
                        HideDetail();
                    }
                }
            }
        }

        /// <summary>
        /// Loads the log for the held row as soon as the Log tab is chosen. Other tabs need no work
        /// here.
        /// </summary>
        private void ultraTabs_SelectedTabChanged(object sender, SelectedTabChangedEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(
                    new DoubleArgumentDelegate<object, SelectedTabChangedEventArgs>(
                        ultraTabs_SelectedTabChanged), new[] {sender, e});
            }
            else
            {
                if (e.Tab.Key.Equals(logTabKey))
                {
                    RefreshLog(_selectedRow);
                }
            }
        }

        /// <summary>
        /// GetUpperBound(0) is 0 only when exactly one row is selected: an empty array gives -1 and
        /// two rows give 1. Only that case updates _selectedRow, so a multi-row or empty selection
        /// leaves the previous row in place. The log is reloaded only when the Log tab is showing.
        /// </summary>
        private void gridDisplayActivity_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new DoubleArgumentDelegate<object, AfterSelectChangeEventArgs>(
                           gridDisplayActivity_AfterSelectChange), new[] {sender, e});
            }
            else
            {
                UltraGridRow[] rows = gridDisplayActivity.GetSelectedRows();

                if (rows.GetUpperBound(0).Equals(0))
                {
                    _selectedRow = rows[0];
                    if ((ultraTabs.SelectedTab != null) && ultraTabs.SelectedTab.Equals(ulTabLog.Tab))
                    {
                        RefreshLog(rows[0]);
                    }
                }
            }
        }

        /// <summary>
        /// Presenter hook for a changed task item. The detail is refreshed when the held row's item
        /// is that task, or the task's parent job, and the detail group is open. When the held row
        /// is gone or filtered out, the detail is hidden instead. Filters are then re-evaluated,
        /// because the changed values may move rows in or out.
        /// </summary>
        private void NotifyTaskPropertyChange(object sender, ListItemChangeEventArg e)
        {
            if (InvokeRequired)
            {
                Invoke(new DoubleArgumentDelegate<object, ListItemChangeEventArg>(
                           NotifyTaskPropertyChange), new[] {sender, e});
            }
            else
            {
                if ((_selectedRow != null) && (!_selectedRow.IsFilteredOut))
                {
                    if ((_selectedRow.ListObject != null) &&
                        ((_selectedRow.ListObject.Equals(e.ListItem)) ||
                         (_selectedRow.ListObject.Equals(((CurrentTasksListItem) e.ListItem).ParentListItem))) &&
                        egbDetail.Expanded)
                    {
                        ((Presenters.CurrentActivityPresenter) Presenter).RefreshDetail(
                            _selectedRow.ListObject, SummaryView);
                    }
                }
                else
                {
                    HideDetail();
                }

                if (gridDisplayActivity.DisplayLayout != null)
                {
                    gridDisplayActivity.DisplayLayout.RefreshFilters();
                }
            }
        }

        /// <summary>
        /// Public entry point that lets callers re-evaluate grid filters from any thread. The
        /// DisplayLayout check skips the call when the grid has no layout.
        /// </summary>
        public void RefreshFilters()
        {
            if (InvokeRequired)
            {
                Invoke(new EmptyDelegate(RefreshFilters));
            }
            else
            {
                if (gridDisplayActivity.DisplayLayout != null)
                {
                    gridDisplayActivity.DisplayLayout.RefreshFilters();
                }
            }
        }

        /// <summary>
        /// The detail is cleared when the presenter names an item or the grid has no rows. The
        /// first visible job is then reselected without forcing the detail open. If a row was
        /// found, the detail group's earlier expanded state is restored and the before-select path
        /// is replayed, so the presenter is told about the new selection.
        /// </summary>
        private void ClearDetail(object sender, ListItemChangeEventArg e)
        {
            if (InvokeRequired)
            {
                Invoke(
                    new DoubleArgumentDelegate<object, ListItemChangeEventArg>(
                        ClearDetail), new[] {sender, e});
            }
            else
            {
                bool expanded = egbDetail.Expanded;
                // A null ListItem with rows still present skips the clearing. The summary, log and
                // collapsed state are kept, and only the reselection below runs.
                if ((e.ListItem != null) || (gridDisplayActivity.Rows.Count.Equals(0)))
                {
                    SummaryView.Clear();
                    edLog.Clear();
                    splitContainer.Panel2Collapsed = true;
                    egbDetail.Expanded = false;
                }
                SelectFirstRow(expandDetail: false);

                if (_selectedRow != null)
                {
                    egbDetail.Expanded = expanded;
                    gridDisplayActivity_BeforeSelectChange(this,
                                                           new BeforeSelectChangeEventArgs(
                                                               gridDisplayActivity.GetType(),
                                                               gridDisplayActivity.Selected));
                }
            }
        }

        /// <summary>
        /// Copies each task row's filter result into the item's Filtered flag. If the row being
        /// hidden is the active one, selection moves to its parent job row so the selection never
        /// sits on an invisible task. Job rows are ignored here.
        /// </summary>
        private void GridDisplayActivityFilterRow(object sender, FilterRowEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(
                    new DoubleArgumentDelegate<object, FilterRowEventArgs>(
                        GridDisplayActivityFilterRow), new[] {sender, e});
            }
            else
            {
                if (e.Row.ListObject is CurrentTasksListItem)
                {
                    if ((sender is UltraGrid) && ((sender as UltraGrid).DataSource != null))
                    {
                        if (e.Row.ParentRow.ListObject != null)
                        {
                            (e.Row.ListObject as CurrentTasksListItem).Filtered = e.RowFilteredOut;
                            if (e.RowFilteredOut && e.Row.IsActiveRow)
                            {
                                gridDisplayActivity.SelectRow(e.Row.ParentRow.Index);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Wraps the grid's pending selection with SummaryView and passes it to OnBeforeGridSelect
        /// listeners. The event is raised only when exactly one row is being selected and that row
        /// has a bound object, so clearing a selection notifies no one.
        /// </summary>
        private void gridDisplayActivity_BeforeSelectChange(object sender, BeforeSelectChangeEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new DoubleArgumentDelegate<object, BeforeSelectChangeEventArgs>(
                           gridDisplayActivity_BeforeSelectChange), new[] {sender, e});
            }
            else
            {
                var e1 = new BeforeGridSelectChangeEventArg(SummaryView, e.Type, e.NewSelections);

                if ((e.NewSelections.Rows.Count.Equals(1)) && (e.NewSelections.Rows[0].ListObject != null))
                {
                    if (OnBeforeGridSelect != null)
                    {
                        OnBeforeGridSelect(sender, e1);
                    }
                }
            }
        }

        /// <summary>
        /// Only task rows get special styling, which runs through UpdateDelegate.BeginInvoke on a
        /// pool thread. UpdateRowAppearance finds InvokeRequired true there and marshals back to
        /// the UI thread. The row's initialization therefore returns before the styling is applied.
        /// </summary>
        private void gridDisplayActivity_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            if (InvokeRequired)
            {
                Invoke(new DoubleArgumentDelegate<object, InitializeRowEventArgs>(
                           gridDisplayActivity_InitializeRow), new[] {sender, e});
            }
            else
            {
                if (e.Row != null && e.Row.Band.Index == 1)
                {
                    // Hold a reference to the delegate in case the method somehow gets GC'ed before the async call
                    // completes.
                    var updateDelegate = new UpdateDelegate(UpdateRowAppearance);
                    var updateRowAppearanceCompletedCallback =
                        new AsyncCallback(UpdateRowAppearanceCompletedCallback);
                    // Captures the current synchronization context as an async operation. The
                    // completion callback marks it completed after EndInvoke.
                    var asyncOp = AsyncOperationManager.CreateOperation(null);
                    updateDelegate.BeginInvoke(e.Row, updateRowAppearanceCompletedCallback, asyncOp);
                }
            }
        }


        /// <summary>
        /// Completion callback for the styling call. It recovers the delegate from the AsyncResult
        /// and calls EndInvoke, which rethrows any exception UpdateRowAppearance raised, and then
        /// completes the operation created in gridDisplayActivity_InitializeRow.
        /// </summary>
        private static void UpdateRowAppearanceCompletedCallback(IAsyncResult result)
        {
            var updateDelegate = (UpdateDelegate) ((AsyncResult) result).AsyncDelegate;
            var asyncOp = (AsyncOperation) result.AsyncState;
            updateDelegate.EndInvoke(result);
            asyncOp.OperationCompleted();
        }

        #endregion

        #region Private Method

        /// <summary>
        /// Native SendMessage, used to post WM_VSCROLL with SB_BOTTOM to the log text box after its
        /// contents change.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern int SendMessage(IntPtr hWnd, int wMsg, IntPtr wParam, IntPtr lParam);

        /// <summary>
        /// Reloads the log for _selectedRow from the presenter and scrolls to the end, so the
        /// newest lines are visible. With no row, or a filtered-out row, the detail group is
        /// collapsed instead.
        /// </summary>
        public void RefreshLog()
        {
            if ((_selectedRow != null) && (!_selectedRow.IsFilteredOut))
            {
                edLog.Text = Presenter.ReadLog(_selectedRow.ListObject);
                SendMessage(edLog.Handle, WM_VSCROLL, (IntPtr) SB_BOTTOM, IntPtr.Zero);
            }
            else
            {
                HideDetail();
            }
        }

        /// <summary>
        /// Same as the parameterless RefreshLog, but for a row the caller passes in. The
        /// after-select handler uses it before or alongside updating _selectedRow.
        /// </summary>
        private void RefreshLog(UltraGridRow selectedRow)
        {
            if ((selectedRow != null) && (!selectedRow.IsFilteredOut))
            {
                edLog.Text = Presenter.ReadLog(selectedRow.ListObject);
                SendMessage(edLog.Handle, WM_VSCROLL, (IntPtr) SB_BOTTOM, IntPtr.Zero);
            }
            else
            {
                HideDetail();
            }
        }

        /// <summary>
        /// Places the splitter at 65% of the view width, clamped between Panel1MinSize and the
        /// largest distance that still leaves Panel2MinSize. For example, a 547-pixel view gives
        /// 355. A 535-pixel container with a 4-pixel splitter allows up to 535 - 145 - 4 = 386, so
        /// the distance is 355. If even the minimum would not fit, nothing is changed.
        /// </summary>
        private void CurrentActivityView_SizeChanged(object sender, EventArgs e)
        {
            int maxDistance = splitContainer.Width - splitContainer.Panel2MinSize - splitContainer.SplitterWidth;
            if (maxDistance < splitContainer.Panel1MinSize)
            {
                return;
            }
            splitContainer.SplitterDistance =
                Math.Max(splitContainer.Panel1MinSize, Math.Min((int) (0.65*Width), maxDistance));
        }

        /// <summary>
        /// Chooses the task or job layout by the item's runtime type. Task details are always
        /// written, but the progress panel opens only while the task state is Running. Job details
        /// are written and shown only while the job state is Running, and are otherwise collapsed.
        /// A null item changes nothing.
        /// </summary>
        private void UpdateDetail(BindingListItemBase currBindingListItem)
        {
            if (currBindingListItem != null)
            {
                if (currBindingListItem is CurrentTasksListItem)
                {
                    UpdateJobTaskDetail((CurrentTasksListItem) currBindingListItem);

                    if (((CurrentTasksListItem) currBindingListItem).JobTaskDTO.Status.State.
                            Equals(Facade.Enumerations.TaskStateTypes.Running))
                    {
                        splitContainer.Panel2Collapsed = false;
                    }
                    else
                    {
                        splitContainer.Panel2Collapsed = true;
                    }
                }
                else if (currBindingListItem is CurrentJobListItem)
                {
                    if (((CurrentJobListItem) currBindingListItem).JobDTO.State.
                            Equals(Facade.Enumerations.JobStateTypes.Running))
                    {
                        UpdateJobDetail((CurrentJobListItem) currBindingListItem);
                        splitContainer.Panel2Collapsed = false;
                    }
                    else
                    {
                        splitContainer.Panel2Collapsed = true;
                    }
                }

                splitContainer.Invalidate();
            }
        }

        /// <summary>
        /// Brings the task panel forward and hides the job counters. It then copies the task's
        /// description, durations and progress into the panel.
        /// </summary>
        private void UpdateJobTaskDetail(CurrentTasksListItem taskListingItem)
        {
            pnlProgress.Visible = true;
            pnlStepProgress.Visible = true;

            pnlTask.Dock = DockStyle.Fill;
            pnlTask.BringToFront();
            pnlJob.Visible = false;
            pnlJob.SendToBack();
            pnlJob.Dock = DockStyle.None;

            // Task Description
            txtTaskDescription.Text = taskListingItem.ProcessDescription;
            ulDuration.Text = taskListingItem.Duration;
            // Convert.ToInt32 rounds a fractional progress to the nearest whole number, with ties
            // to even: 42.5 becomes 42 and 43.5 becomes 44.
            pbProgress.Value = Convert.ToInt32(taskListingItem.Progress);
            _jobTaskProgressBar.Refresh();
            pbStepProgress.Value = Convert.ToInt32(taskListingItem.StepProgress);
            ulStepDuration.Text = taskListingItem.StepDuration;

            // The data group appears only for tasks that report throughput. Byte counts and rates
            // are then divided by 1,024,000 and rounded up, so 5,000,000 bytes is shown as 5 and
            // any non-zero value shows at least 1.
            gbData.Visible = taskListingItem.ShowThroughput;
            if (gbData.Visible)
            {
                ulBytesRead.Text =
                    Math.Ceiling(taskListingItem.BytesRead/((decimal) 1024*1000)).ToString();
                ulBytesWritten.Text =
                    Math.Ceiling(taskListingItem.BytesWritten/((decimal) 1024*1000)).ToString();
                ulReadSec.Text =
                    Math.Ceiling(taskListingItem.ReadBytesPerSecond/((decimal) 1024*1000)).ToString();
                ulWriteSec.Text =
                    Math.Ceiling(taskListingItem.WriteBytesPerSecond/((decimal) 1024*1000)).ToString();
            }

            // For progress above 80, the task-band editor is refreshed a second time after the
            // values above are written.
            if (taskListingItem.Progress > 80)
            {
                _jobTaskProgressBar.Refresh();
            }
        }

        /// <summary>
        /// Brings the job panel forward and hides the task panel and step bar. It then writes the
        /// job's overall progress, its duration and the seven task counters.
        /// </summary>
        private void UpdateJobDetail(CurrentJobListItem jobListingItem)
        {
            pnlJob.Dock = DockStyle.Fill;
            pnlJob.BringToFront();
            pnlJob.Visible = true;
            pnlTask.SendToBack();
            pnlTask.Dock = DockStyle.None;
            pnlStepProgress.Visible = false;

            ulDuration.Text = jobListingItem.Duration;
            pbProgress.Value = Convert.ToInt32(jobListingItem.Progress);

            ulRunningTaskCount.Text = jobListingItem.RunningTasks.ToString();
            ulQueuedTaskCount.Text = jobListingItem.QueuedTasks.ToString();
            ulCompletedTaskCount.Text = jobListingItem.CompletedTasks.ToString();
            ulFailedTaskCount.Text = jobListingItem.FailedTasks.ToString();
            ulSuccessfulTaskCount.Text = jobListingItem.SuccessfulTasks.ToString();
            ulCanceledTaskCount.Text = jobListingItem.CanceledTasks.ToString();
            ulAbortedTaskCount.Text = jobListingItem.AbortedTasks.ToString();
        }

        /// <summary>
        /// Fills the detail area only while the detail group is expanded, so collapsed updates are
        /// dropped. Task details take priority over job details. The header, progress and step
        /// captions switch between task and job wording on ShowJobTaskDetail. Neither flag
        /// collapses the progress panel.
        /// </summary>
        private void SetDetail(object sender, ShowDetailChangeEventArg e)
        {
            if (InvokeRequired)
            {
                Invoke(new DoubleArgumentDelegate<object, ShowDetailChangeEventArg>(SetDetail),
                       new[] {sender, e});
            }
            else
            {
                if (egbDetail.Expanded)
                {
                    if (e.ShowJobTaskDetail)
                    {
                        // always show the log tab for tasks ( bug 15282 ) 
                        ulTabLog.Tab.Visible = true;
                        UpdateDetail(e.TaskListItem);
                    }
                    else if (e.ShowJobDetail)
                    {
                        // Only show the log tab for jobs that are currently running.  We should not be getting these updates anymore for those jobs
                        // because they won't be in the live data collection. (bug 15282)
                        ulTabLog.Tab.Visible = e.JobListItem.IsJobRunning;
                        UpdateDetail(e.JobListItem);
                    }
                    else
                    {
                        splitContainer.Panel2Collapsed = true;
                    }
                    egbDetail.Text = (e.ShowJobTaskDetail)
                                         ? ixleVan.Localization.Properties.ixleVanCommonStrings.TaskDetail
                                         : ixleVan.Localization.Properties.ixleVanCommonStrings.JobDetail;

                    gbProgress.Text = (e.ShowJobTaskDetail)
                                          ? ixleVan.Localization.Properties.ixleVanCommonStrings.TaskProgress
                                          : ixleVan.Localization.Properties.ixleVanCommonStrings.JobProgress;
                    gbStep.Text = (e.ShowJobTaskDetail)
                                      ? ixleVan.Localization.Properties.ixleVanCommonStrings.Step
                                      : ixleVan.Localization.Properties.ixleVanCommonStrings.Tasks;
                    SummaryView.ExpandAll(true);
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread. A task row is given its parent's height, and its colour, bold
        /// text and progress editor are set by status. Only Failed, Canceled and Aborted change the
        /// look; other statuses leave the row as is.
        /// </summary>
        private void UpdateRowAppearance(UltraGridRow row)
        {
            if (InvokeRequired)
            {
                Invoke(new SingleArgumentDelegate<UltraGridRow>(
                           UpdateRowAppearance), new object[] {row});
            }
            else
            {
                // ParentRow is the owning job row. Matching heights keeps task rows aligned with
                // the fixed-height job rows.
                if (row.Height != row.ParentRow.Height)
                {
                    row.Height = row.ParentRow.Height;
                }

                var item = row.ListObject as CurrentTasksListItem;

                if (item != null)
                {
                    switch (item.JobTaskDTO.Status.Status)
                    {
                        // Failed and aborted rows are bold, and canceled rows are not. Each status
                        // gets the progress-bar instance whose fill matches its text colour.
                        case Facade.Enumerations.TaskStatusTypes.Failed:
                            UpdateGridRowOnUnSuccessfulStatus(row, DefaultableBoolean.True, Color.Salmon,
                                                              _jobTaskFailedProgressBar);
                            break;
                        case Facade.Enumerations.TaskStatusTypes.Canceled:
                            UpdateGridRowOnUnSuccessfulStatus(row, DefaultableBoolean.False, Color.DarkGoldenrod,
                                                              _jobTaskCanceledProgressBar);
                            break;
                        case Facade.Enumerations.TaskStatusTypes.Aborted:
                            UpdateGridRowOnUnSuccessfulStatus(row, DefaultableBoolean.True, Color.DarkSalmon,
                                                              _jobTaskAbortedProgressBar);
                            break;
                    }

                    // Add LAN failover warning icon and tooltip
                    if (item.JobTaskDTO.FiberToLanFailover && (row.Cells[DisplayStatus].Appearance.Image == null))
                    {
                        // The null-image check makes this run once per cell, even though rows are
                        // restyled again from ApplyFilter. The lower-cased task type is inserted
                        // into the localized warning, and the same icon and tooltip are copied to
                        // the parent job's Status cell.
                        string taskType = item.JobTaskDTO.TaskType.ToString().ToLower();

                        row.Cells[DisplayStatus].Appearance.Image = Properties.Resources.LanFailover16x16;
                        row.Cells[DisplayStatus].ToolTipText =
                            string.Format(
                                ixleVan.Localization.Properties.ixleVanCommonStrings.FiberToLanFailoverWarning,
                                taskType);

                        row.ParentRow.Cells[Status].Appearance.Image = Properties.Resources.LanFailover16x16;
                        row.ParentRow.Cells[Status].ToolTipText =
                            string.Format(
                                ixleVan.Localization.Properties.ixleVanCommonStrings.FiberToLanFailoverWarning,
                                taskType);
                    }
                }
            }
        }

        /// <summary>
        /// Styles a task row that ended unsuccessfully with the given text colour and boldness, and
        /// swaps in the matching progress-bar editor for that row's Progress cell only. Rows
        /// outside the task band, and null rows, are ignored.
        /// </summary>
        private void UpdateGridRowOnUnSuccessfulStatus(UltraGridRow row, DefaultableBoolean boldText,
                                                       Color highlightColor, UltraProgressBar progressBar)
        {
            if (row != null && row.Band.Index == 1)
            {
                gridDisplayActivity.BeginUpdate();
                row.Appearance.ForeColor = highlightColor;
                row.Appearance.FontData.Bold = boldText;
                row.Cells[Progress].EditorComponent = progressBar;
                gridDisplayActivity.EndUpdate();
            }
        }

        #endregion

        #region UltraExpandableGroupBoxPanel Event Handlers

        /// <summary>
        /// On expand, the splitter is widened to the 65% rule if it sits left of it. The presenter
        /// then refills the summary for the held row. With no held row the group is collapsed again
        /// at once. Collapsing does nothing here.
        /// </summary>
        private void egbDetail_ExpandedStateChanged(object sender, EventArgs e)
        {
            if (egbDetail.Expanded)
            {
                if (splitContainer.SplitterDistance < (int) (0.65*Width))
                {
                    CurrentActivityView_SizeChanged(sender, e);
                }
                if (_selectedRow != null)
                {
                    ((Presenters.CurrentActivityPresenter) Presenter).RefreshDetail(
                        _selectedRow.ListObject, SummaryView);
                    SummaryView.ExpandAll(true);
                }
                else
                {
                    HideDetail();
                }
            }
        }

        #endregion

        #region Overridden Methods

        /// <summary>
        /// Order matters here. The presenter needs its View before subscriptions are made, and
        /// InitializeView uses presenter handlers for the grid mouse events, so both come before
        /// the base Init.
        /// </summary>
        public override void Init()
        {
            Presenter.View = this;
            ((Presenters.CurrentActivityPresenter) Presenter).OnClearDetail += ClearDetail;
            ((Presenters.CurrentActivityPresenter) Presenter).OnNotifyTaskPropertyChange += NotifyTaskPropertyChange;
            ((Presenters.CurrentActivityPresenter) Presenter).OnShowDetail += SetDetail;
            ((Presenters.CurrentActivityPresenter) Presenter).OnTimerTick += TickEvent;
            ((Presenters.CurrentActivityPresenter) Presenter).OnRefreshLog += PresenterOnRefreshLog;
            OnBeforeGridSelect += ((Presenters.CurrentActivityPresenter) Presenter).OnBeforeSelectChange;

            InitializeView();

            base.Init();
        }

        /// <summary>
        /// Saves the grid layout XML into this view's own slot of the shared layout DTO.
        /// </summary>
        public override void SetLayoutDTO(Facade.DTO.ConfigOptionsLayoutDTO layoutDTO, string XMLLayout)
        {
            layoutDTO.CurrentActivityViewLayout = XMLLayout;
        }

        /// <summary>
        /// Returns this view's saved layout XML from the shared layout DTO. The result may be
        /// whatever the DTO holds, including null.
        /// </summary>
        public override string GetLayoutFromDTO(Facade.DTO.ConfigOptionsLayoutDTO layoutDTO)
        {
            return layoutDTO.CurrentActivityViewLayout;
        }
        /// <summary>
        /// Reapplies the settings a restored layout must not change: the shared progress-bar
        /// editors on both bands, and the hidden TemplateId columns.
        /// </summary>
        protected override void SavedLayoutOverride()
        {
            gridDisplayActivity.DisplayLayout.Bands[0].Columns[Progress].EditorComponent = _jobProgressBar;
            gridDisplayActivity.DisplayLayout.Bands[1].Columns[Progress].EditorComponent = _jobTaskProgressBar;
            gridDisplayActivity.DisplayLayout.Bands[0].Columns[TemplateID].Hidden = true;
            gridDisplayActivity.DisplayLayout.Bands[1].Columns[TemplateID].Hidden = true;
        }

        /// <summary>
        /// Toolbar buttons are owned and initialized by the presenter.
        /// </summary>
        public override void InitToolBarButtons()
        {
            Presenter.InitToolBarButtons();
        }

        /// <summary>
        /// Selects the first job row that is not filtered out. _selectedRow is cleared first, so it
        /// stays null when no such row exists, and in that case the detail is hidden. expandDetail
        /// can only open a closed detail group and never closes an open one.
        /// </summary>
        public void SelectFirstRow(bool expandDetail)
        {
            if (InvokeRequired)
            {
                Invoke(new SingleArgumentDelegate<Boolean>(SelectFirstRow), new Object[] {expandDetail});
            }
            else
            {
                _selectedRow = null;
                foreach (UltraGridRow row in
                    gridDisplayActivity.Rows.Where(row => row.Band.Index.Equals(0)).Where(row => !row.IsFilteredOut))
                {
                    gridDisplayActivity.SelectRow(row.Index);
                    _selectedRow = row;
                    break;
                }

                if (_selectedRow != null)
                {
                    if (!egbDetail.Expanded)
                    {
                        egbDetail.Expanded = expandDetail.Equals(true);
                    }
                }
                else
                {
                    HideDetail();
                }
            }
        }

        /// <summary>
        /// Applies the activity-type filters to a non-empty item list. The first such call swaps
        /// the grid from the placeholder binding source to the list. Existing filters are cleared
        /// in both bands. Job status conditions combine with And, and task DisplayStatus conditions
        /// with Or. Task rows are restyled afterwards. Column captions are reapplied even when the
        /// list is null or empty.
        /// </summary>
        public void ApplyFilter(JobBindingList<CurrentJobListItem> itemList, ActivityTypes activityType)
        {
            if (InvokeRequired)
            {
                Invoke(
                    new DoubleArgumentDelegate<JobBindingList<CurrentJobListItem>, ActivityTypes>(
                        ApplyFilter), new object[] {itemList, activityType});
            }
            else
            {
                if ((itemList != null) && (itemList.Count > 0))
                {
                    gridDisplayActivity.BeginUpdate();

                    if (gridDisplayActivity.DataSource.Equals(CurrentActivityListingItemBindingSource))
                    {
                        gridDisplayActivity.DataSource = itemList;
                    }

                    gridDisplayActivity.DisplayLayout.Bands[0].ColumnFilters[Status].ClearFilterConditions();
                    gridDisplayActivity.DisplayLayout.Bands[0].ColumnFilters.ClearAllFilters();
                    gridDisplayActivity.DisplayLayout.Bands[0].ColumnFilters[Status].LogicalOperator =
                        FilterLogicalOperator.And;

                    gridDisplayActivity.DisplayLayout.Bands[1].ColumnFilters[DisplayStatus].ClearFilterConditions();
                    gridDisplayActivity.DisplayLayout.Bands[1].ColumnFilters.ClearAllFilters();
                    gridDisplayActivity.DisplayLayout.Bands[1].ColumnFilters[DisplayStatus].LogicalOperator =
                        FilterLogicalOperator.Or;

                    // Queued view: tasks are shown unless their DisplayStatus equals the friendly
                    // name of Completed.
                    if (activityType.Equals(ActivityTypes.QueuedActivity))
                    {
                        gridDisplayActivity.DisplayLayout.Bands[1].ColumnFilters[DisplayStatus].FilterConditions.Add(
                            FilterComparisionOperator.NotEquals,
                            ixleVan.Localization.ReadableDescriptionAttribute.GetFriendlyName(
                                Facade.Enumerations.TaskStateTypes.Completed));
                    }
                    else
                    {
                        // Running view: tasks match the friendly name of the running activity type
                        // or of Queued. Each job with zero progress or no running tasks then gets
                        // a NotEquals condition on its TemplateId in column 10, which excludes
                        // that job.
                        if (activityType == ActivityTypes.RunningActivity)
                        {
                            gridDisplayActivity.DisplayLayout.Bands[1].ColumnFilters[DisplayStatus].FilterConditions.Add(
                                FilterComparisionOperator.Equals,
                                ixleVan.Localization.ReadableDescriptionAttribute.GetFriendlyName(activityType));

                            gridDisplayActivity.DisplayLayout.Bands[1].ColumnFilters[DisplayStatus].FilterConditions.Add(
                                FilterComparisionOperator.Equals,
                                ixleVan.Localization.ReadableDescriptionAttribute.GetFriendlyName(
                                    Facade.Enumerations.TaskStateTypes.Queued));

                            foreach (
                                var item in itemList.Where(
                                    currentJobListItem =>
                                    currentJobListItem.Progress == 0 || currentJobListItem.RunningTasks <= 0))
                            {
                                gridDisplayActivity.DisplayLayout.Bands[0].ColumnFilters[10].FilterConditions.Add(
                                    FilterComparisionOperator.NotEquals, item.TemplateId);
                            }
                        }
                        // Historical view: tasks must match the historical friendly name. Jobs
                        // that have started (progress above 0) and have no queued tasks get a
                        // NotEquals condition on their TemplateId in column 10.
                        if (activityType == ActivityTypes.HistoricalActivity)
                        {
                            gridDisplayActivity.DisplayLayout.Bands[1].ColumnFilters[DisplayStatus].FilterConditions.Add(
                                FilterComparisionOperator.Equals,
                                ixleVan.Localization.ReadableDescriptionAttribute.GetFriendlyName(activityType));

                            foreach (
                                var item in
                                    itemList.Where(
                                        currentJobListItem =>
                                        currentJobListItem.Progress > 0 && currentJobListItem.QueuedTasks <= 0))
                            {
                                gridDisplayActivity.DisplayLayout.Bands[0].ColumnFilters[10].FilterConditions.Add(
                                    FilterComparisionOperator.NotEquals, item.TemplateId);
                            }
                        }
                    }

                    // Restyles every existing task row synchronously, because the changed filters
                    // and data source may have left stale colours or editors.
                    UpdateTaskRows();

                    gridDisplayActivity.EndUpdate();
                }

                LocalizeColumns();
            }
        }

        /// <summary>
        /// Walks each top-level row's first child band and styles every task row in it through
        /// UpdateRowAppearance. Rows without child bands are skipped.
        /// </summary>
        private void UpdateTaskRows()
        {
            foreach (UltraGridRow row in gridDisplayActivity.Rows)
            {
                if (row.ChildBands.Count > 0)
                {
                    UltraGridChildBand childBand = row.ChildBands[0];
                    foreach (UltraGridRow childRow in childBand.Rows)
                    {
                        UpdateRowAppearance(childRow);
                    }
                }
            }
        }

        /// <summary>
        /// Collapses the detail group from any thread. When a row is held, the expanded-state
        /// handler does no further work on collapse.
        /// </summary>
        public override void HideDetail()
        {
            if (InvokeRequired)
            {
                Invoke(new EmptyDelegate(HideDetail));
            }
            else
            {
                egbDetail.Expanded = false;
            }

        }

        /// <summary>
        /// Expands the detail group from any thread. This triggers egbDetail_ExpandedStateChanged,
        /// which refills or re-hides the detail.
        /// </summary>
        public override void ShowDetail()
        {
            if (InvokeRequired)
            {
                Invoke(new EmptyDelegate(ShowDetail));
            }
            else
            {
                egbDetail.Expanded = true;
            }
        }

        /// <summary>
        /// True while the detail group is expanded. SetDetail and NotifyTaskPropertyChange read the
        /// same flag before doing work.
        /// </summary>
        public override bool IsDetailShown
        {
            get { return egbDetail.Expanded; }
        }

        /// <summary>
        /// Logs the message and then the full exception. A null exception is ignored, and nothing
        /// is shown to the user.
        /// </summary>
        public override void ErrorRaised(Exception e)
        {
            // Handle Error display
            if (e != null)
            {
                Logger.Get().WriteError("CAV error raised exception: {0}", e.Message);
                Logger.Get().WriteError(e);
            }
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CurrentActivityView));
            Appearance appearance1 = new Appearance();
            UltraGridBand ultraGridBand3 = new UltraGridBand(CurrentJobListItemTable, -1);
            UltraGridColumn ultraGridColumn13 = new UltraGridColumn(JobTasksTable);
            UltraGridColumn ultraGridColumn1 = new UltraGridColumn(NameString);
            UltraGridColumn ultraGridColumn2 = new UltraGridColumn("Type");
            UltraGridColumn ultraGridColumn3 = new UltraGridColumn(Status);
            UltraGridColumn ultraGridColumn4 = new UltraGridColumn(ThroughputString);
            UltraGridColumn ultraGridColumn5 = new UltraGridColumn(Progress);
            UltraGridColumn ultraGridColumn6 = new UltraGridColumn(DurationString);
            UltraGridColumn ultraGridColumn7 = new UltraGridColumn("StartTime");
            UltraGridColumn ultraGridColumn8 = new UltraGridColumn(SourceString);
            UltraGridColumn ultraGridColumn9 = new UltraGridColumn(DestinationString);
            UltraGridBand ultraGridBand4 = new UltraGridBand(JobTasksTable, 0);
            UltraGridColumn ultraGridColumn15 = new UltraGridColumn(NameString);
            UltraGridColumn ultraGridColumn16 = new UltraGridColumn("Type");
            UltraGridColumn ultraGridColumn20 = new UltraGridColumn(State);
            UltraGridColumn ultraGridColumn21 = new UltraGridColumn(ThroughputString);
            Appearance appearance3 = new Appearance();
            UltraGridColumn ultraGridColumn22 = new UltraGridColumn(Progress);
            Appearance appearance4 = new Appearance();
            UltraGridColumn ultraGridColumn23 = new UltraGridColumn(DurationString);
            Appearance appearance5 = new Appearance();
            UltraGridColumn ultraGridColumn24 = new UltraGridColumn("StartTime");
            UltraGridColumn ultraGridColumn25 = new UltraGridColumn(SourceString);
            UltraGridColumn ultraGridColumn26 = new UltraGridColumn(DestinationString);
            Appearance appearance6 = new Appearance();
            Appearance appearance7 = new Appearance();
            Appearance appearance15 = new Appearance();
            Appearance appearance18 = new Appearance();
            Appearance appearance22 = new Appearance();
            Appearance appearance8 = new Appearance();
            Appearance appearance9 = new Appearance();
            Appearance appearance10 = new Appearance();
            Appearance appearance11 = new Appearance();
            Appearance appearance12 = new Appearance();
            Appearance appearance13 = new Appearance();
            Appearance appearance14 = new Appearance();
            Appearance appearance19 = new Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            UltraTab ultraTab1 = new UltraTab();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            UltraTab tab1 = new UltraTab();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint1 =
                new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint2 =
                new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint3 =
                new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint4 =
                new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint5 =
                new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint6 =
                new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint7 =
                new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint8 =
                new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint9 =
                new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint10 =
                new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint11 =
                new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint12 =
                new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint13 =
                new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint14 =
                new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint15 =
                new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint16 =
                new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint17 =
                new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint18 =
                new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint19 =
                new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint20 =
                new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint21 =
                new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint22 =
                new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint23 =
                new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint24 =
                new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint25 =
                new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint26 =
                new Infragistics.Win.Layout.GridBagConstraint();
            Appearance appearance20 = new Appearance();
            Appearance appearance21 = new Appearance();
            Appearance appearance23 = new Appearance();
            Appearance appearance24 = new Appearance();
            Appearance appearance25 = new Appearance();
            Appearance appearance16 = new Appearance();
            Appearance appearance17 = new Appearance();
            Appearance appearance69 = new Appearance();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint27 =
                new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint28 =
                new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint29 =
                new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint30 =
                new Infragistics.Win.Layout.GridBagConstraint();
            Infragistics.Win.Layout.GridBagConstraint gridBagConstraint31 =
                new Infragistics.Win.Layout.GridBagConstraint();
            ulTabDetail = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            SummaryView = new JobSummaryView();
            ulTabLog = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
            edLog = new TextBox();
            CurrentActivityListingItemBindingSource = new BindingSource(components);

            panelBase = new Windows.Forms.Controls.Panel(components);
            gridDisplayActivity = new Windows.Forms.Controls.Grid(components);
            splitter1 = new Splitter();
            egbDetail = new Infragistics.Win.Misc.UltraExpandableGroupBox();
            ultraExpandableGroupBoxPanel1 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
            panel6 = new Panel();
            splitContainer = new SplitContainer();
            ultraTabs = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
            ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
            gbProgress = new Infragistics.Win.Misc.UltraGroupBox();
            gbStep = new Infragistics.Win.Misc.UltraGroupBox();
            pnlJob = new Panel();
            ultraGridBagLayoutPanel2 = new Infragistics.Win.Misc.UltraGridBagLayoutPanel();
            ulAbortedTaskCount = new Infragistics.Win.Misc.UltraLabel();
            ulCanceledTaskCount = new Infragistics.Win.Misc.UltraLabel();
            ulFailedTaskCount = new Infragistics.Win.Misc.UltraLabel();
            ultraLabel8 = new Infragistics.Win.Misc.UltraLabel();
            ultraLabel7 = new Infragistics.Win.Misc.UltraLabel();
            ultraLabel9 = new Infragistics.Win.Misc.UltraLabel();
            ulSuccessfulTaskCount = new Infragistics.Win.Misc.UltraLabel();
            ulSuccess = new Infragistics.Win.Misc.UltraLabel();
            ulCompletedTaskCount = new Infragistics.Win.Misc.UltraLabel();
            ultraLabel10 = new Infragistics.Win.Misc.UltraLabel();
            ulQueuedTaskCount = new Infragistics.Win.Misc.UltraLabel();
            ultraLabel11 = new Infragistics.Win.Misc.UltraLabel();
            ulRunningTaskCount = new Infragistics.Win.Misc.UltraLabel();
            ultraLabel12 = new Infragistics.Win.Misc.UltraLabel();
            pnlTask = new Panel();
            panel2 = new Panel();
            txtTaskDescription = new TextBox();
            gbData = new Infragistics.Win.Misc.UltraGroupBox();
            pnlMetrics = new Panel();
            ultraGridBagLayoutPanel3 = new Infragistics.Win.Misc.UltraGridBagLayoutPanel();
            ultraLabel16 = new Infragistics.Win.Misc.UltraLabel();
            ultraLabel14 = new Infragistics.Win.Misc.UltraLabel();
            ultraLabel13 = new Infragistics.Win.Misc.UltraLabel();
            ultraLabel6 = new Infragistics.Win.Misc.UltraLabel();
            ulWriteSec = new Infragistics.Win.Misc.UltraLabel();
            ulReadSec = new Infragistics.Win.Misc.UltraLabel();
            ulBytesWritten = new Infragistics.Win.Misc.UltraLabel();
            ulBytesRead = new Infragistics.Win.Misc.UltraLabel();
            ultraLabel15 = new Infragistics.Win.Misc.UltraLabel();
            ultraLabel17 = new Infragistics.Win.Misc.UltraLabel();
            ultraLabel19 = new Infragistics.Win.Misc.UltraLabel();
            ultraLabel21 = new Infragistics.Win.Misc.UltraLabel();
            pnlStepProgress = new Panel();
            panel4 = new Panel();
            pbStepProgress = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
            ulStepDuration = new Infragistics.Win.Misc.UltraLabel();
            pnlProgress = new Panel();
            panel5 = new Panel();
            pbProgress = new Infragistics.Win.UltraWinProgressBar.UltraProgressBar();
            ulDuration = new Infragistics.Win.Misc.UltraLabel();
            ultraGridBagLayoutPanel1 = new Infragistics.Win.Misc.UltraGridBagLayoutPanel();
            ultraLabel5 = new Infragistics.Win.Misc.UltraLabel();
            ultraLabel4 = new Infragistics.Win.Misc.UltraLabel();
            ultraLabel3 = new Infragistics.Win.Misc.UltraLabel();
            ultraLabel2 = new Infragistics.Win.Misc.UltraLabel();
            ultraLabel1 = new Infragistics.Win.Misc.UltraLabel();
            ulTabDetail.SuspendLayout();
            ulTabLog.SuspendLayout();
            ((ISupportInitialize) (CurrentActivityListingItemBindingSource)).BeginInit();
            panelBase.SuspendLayout();
            ((ISupportInitialize) (gridDisplayActivity)).BeginInit();
            ((ISupportInitialize) (egbDetail)).BeginInit();
            egbDetail.SuspendLayout();
            ultraExpandableGroupBoxPanel1.SuspendLayout();
            panel6.SuspendLayout();
            splitContainer.Panel1.SuspendLayout();
            splitContainer.Panel2.SuspendLayout();
            splitContainer.SuspendLayout();
            ((ISupportInitialize) (ultraTabs)).BeginInit();
            ultraTabs.SuspendLayout();
            ((ISupportInitialize) (gbProgress)).BeginInit();
            gbProgress.SuspendLayout();
            ((ISupportInitialize) (gbStep)).BeginInit();
            gbStep.SuspendLayout();
            pnlJob.SuspendLayout();
            ((ISupportInitialize) (ultraGridBagLayoutPanel2)).BeginInit();
            ultraGridBagLayoutPanel2.SuspendLayout();
            pnlTask.SuspendLayout();
            panel2.SuspendLayout();
            ((ISupportInitialize) (gbData)).BeginInit();
            gbData.SuspendLayout();
            pnlMetrics.SuspendLayout();
            ((ISupportInitialize) (ultraGridBagLayoutPanel3)).BeginInit();
            ultraGridBagLayoutPanel3.SuspendLayout();
            pnlStepProgress.SuspendLayout();
            panel4.SuspendLayout();
            pnlProgress.SuspendLayout();
            panel5.SuspendLayout();
            ((ISupportInitialize) (ultraGridBagLayoutPanel1)).BeginInit();
            ultraGridBagLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // ulTabDetail
            // 
            ulTabDetail.Controls.Add(SummaryView);
            ulTabDetail.Location = new Point(1, 1);
            ulTabDetail.Name = "ulTabDetail";
            ulTabDetail.Size = new Size(303, 208);
            // 
            // SummaryView
            // 
            SummaryView.AccessibleDescription =
                "Please examine this job\'s settings below and confirm your selections before clicking finish.";
            SummaryView.AccessibleName = "Summary";
            SummaryView.BackColor = SystemColors.Window;
            SummaryView.BandWidth = 175;
            SummaryView.DisplayWarningMessage =
                ((List<string>)(resources.GetObject("SummaryView.DisplayWarningMessage")));
            SummaryView.Dock = DockStyle.Fill;
            SummaryView.Location = new Point(0, 0);
            SummaryView.Margin = new Padding(3, 11, 3, 11);
            SummaryView.Name = "SummaryView";
            SummaryView.Padding = new Padding(3, 11, 3, 11);
            SummaryView.RunNow = false;
            SummaryView.Size = new Size(303, 208);
            SummaryView.TabIndex = 4;
            SummaryView.VirtualMachines = null;
            // 
            // ulTabLog
            // 
            ulTabLog.Controls.Add(edLog);
            ulTabLog.Location = new Point(-10000, -10000);
            ulTabLog.Name = "ulTabLog";
            ulTabLog.Size = new Size(303, 208);
            // 
            // edLog
            // 
            edLog.BackColor = SystemColors.Window;
            edLog.BorderStyle = BorderStyle.None;
            edLog.CausesValidation = false;
            edLog.Dock = DockStyle.Fill;
            edLog.HideSelection = false;
            edLog.Location = new Point(0, 0);
            edLog.Multiline = true;
            edLog.Name = "edLog";
            edLog.ReadOnly = true;
            edLog.ScrollBars = (ScrollBars.Vertical);
            edLog.Size = new Size(303, 208);
            edLog.TabIndex = 3;
            // 
            // CurrentActivityListingItemBindingSource
            // 
            CurrentActivityListingItemBindingSource.DataSource = typeof (CurrentJobListItem);
            // 
            // panelBase
            // 
            panelBase.Controls.Add(gridDisplayActivity);
            panelBase.Controls.Add(splitter1);
            panelBase.Controls.Add(egbDetail);
            panelBase.Dock = DockStyle.Fill;
            panelBase.Location = new Point(0, 0);
            panelBase.Name = "panelBase";
            panelBase.Size = new Size(539, 547);
            panelBase.TabIndex = 0;
            // 
            // gridDisplayActivity
            // 
            gridDisplayActivity.DataSource = CurrentActivityListingItemBindingSource;
            appearance1.BackColor = SystemColors.Window;
            appearance1.BorderColor = Color.Silver;
            gridDisplayActivity.DisplayLayout.Appearance = appearance1;
            ultraGridBand3.AutoPreviewEnabled = true;
            ultraGridColumn13.Header.VisiblePosition = 9;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Width = 100;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn2.Width = 80;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn4.DefaultCellValue = "N/A";
            ultraGridColumn4.Header.VisiblePosition = 4;
            appearance69.TextHAlignAsString = "Center";
            appearance69.TextVAlignAsString = "Middle";
            ultraGridColumn22.CellAppearance = appearance69;
            ultraGridColumn5.Header.VisiblePosition = 3;
            ultraGridColumn5.Width = 70;
            ultraGridColumn6.Header.VisiblePosition = 5;
            ultraGridColumn6.Width = 70;
            ultraGridColumn7.Header.VisiblePosition = 6;
            ultraGridColumn7.Width = 130;
            ultraGridColumn8.Header.VisiblePosition = 7;
            ultraGridColumn8.Width = 200;
            ultraGridColumn9.Header.VisiblePosition = 8;
            ultraGridBand3.Columns.AddRange(new object[]
                                                {
                                                    ultraGridColumn13,
                                                    ultraGridColumn1,
                                                    ultraGridColumn2,
                                                    ultraGridColumn3,
                                                    ultraGridColumn4,
                                                    ultraGridColumn5,
                                                    ultraGridColumn6,
                                                    ultraGridColumn7,
                                                    ultraGridColumn8,
                                                    ultraGridColumn9
                                                });
            ultraGridBand3.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
            ultraGridBand3.GroupHeadersVisible = false;
            ultraGridBand3.Header.Caption = "Current Job Activity";
            ultraGridBand3.Override.AllowColMoving = AllowColMoving.WithinBand;
            ultraGridBand3.Override.AllowGroupBy = DefaultableBoolean.True;
            ultraGridColumn15.Header.VisiblePosition = 0;
            ultraGridColumn15.Hidden = true;
            ultraGridColumn15.Width = 100;
            ultraGridColumn16.Header.VisiblePosition = 1;
            ultraGridColumn16.Width = 80;
            ultraGridColumn20.Header.VisiblePosition = 2;
            appearance3.TextHAlignAsString = "Center";
            ultraGridColumn21.CellAppearance = appearance3;
            ultraGridColumn21.DefaultCellValue = "N/A";
            ultraGridColumn21.Header.VisiblePosition = 3;
            ultraGridColumn22.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Append;
            appearance4.TextHAlignAsString = "Center";
            appearance4.TextVAlignAsString = "Middle";
            ultraGridColumn22.CellAppearance = appearance4;
            ultraGridColumn22.Header.VisiblePosition = 4;
            ultraGridColumn22.Width = 70;
            appearance5.TextHAlignAsString = "Center";
            appearance5.TextVAlignAsString = "Middle";
            ultraGridColumn23.CellAppearance = appearance5;
            ultraGridColumn23.Header.VisiblePosition = 5;
            ultraGridColumn23.Width = 70;
            ultraGridColumn24.Header.VisiblePosition = 6;
            ultraGridColumn24.Width = 130;
            ultraGridColumn25.Header.VisiblePosition = 7;
            ultraGridColumn25.Width = 200;
            ultraGridColumn26.Header.VisiblePosition = 8;
            ultraGridBand4.Columns.AddRange(
                new object[]
                    {
                        ultraGridColumn15,
                        ultraGridColumn16,
                        ultraGridColumn20,
                        ultraGridColumn21,
                        ultraGridColumn22,
                        ultraGridColumn23,
                        ultraGridColumn24,
                        ultraGridColumn25,
                        ultraGridColumn26
                    });
            ultraGridBand4.ExcludeFromColumnChooser = ExcludeFromColumnChooser.True;
            ultraGridBand4.GroupHeadersVisible = false;
            gridDisplayActivity.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
            gridDisplayActivity.DisplayLayout.BandsSerializer.Add(ultraGridBand4);
            gridDisplayActivity.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
            gridDisplayActivity.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            gridDisplayActivity.DisplayLayout.ColumnChooserEnabled = DefaultableBoolean.False;
            appearance6.BackColor = SystemColors.ActiveBorder;
            appearance6.BackColor2 = SystemColors.ControlDark;
            appearance6.BackGradientStyle = GradientStyle.Horizontal;
            appearance6.BorderColor = SystemColors.Window;
            gridDisplayActivity.DisplayLayout.GroupByBox.Appearance = appearance6;
            appearance7.ForeColor = SystemColors.GrayText;
            gridDisplayActivity.DisplayLayout.GroupByBox.BandLabelAppearance = appearance7;
            gridDisplayActivity.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Solid;
            gridDisplayActivity.DisplayLayout.GroupByBox.Hidden = true;
            appearance15.BackColor = SystemColors.ControlLightLight;
            appearance15.BackColor2 = SystemColors.Control;
            appearance15.BackGradientStyle = GradientStyle.Vertical;
            appearance15.ForeColor = SystemColors.GrayText;
            gridDisplayActivity.DisplayLayout.GroupByBox.PromptAppearance = appearance15;
            gridDisplayActivity.DisplayLayout.LoadStyle = LoadStyle.PreloadRows;
            gridDisplayActivity.DisplayLayout.MaxColScrollRegions = 1;
            gridDisplayActivity.DisplayLayout.MaxRowScrollRegions = 1;
            appearance18.BackColor = SystemColors.Window;
            appearance18.ForeColor = SystemColors.ControlText;
            gridDisplayActivity.DisplayLayout.Override.ActiveCellAppearance = appearance18;
            appearance22.BackColor = SystemColors.Highlight;
            appearance22.ForeColor = SystemColors.HighlightText;
            gridDisplayActivity.DisplayLayout.Override.ActiveRowAppearance = appearance22;
            gridDisplayActivity.DisplayLayout.Override.AllowAddNew = AllowAddNew.No;
            gridDisplayActivity.DisplayLayout.Override.AllowColMoving = AllowColMoving.WithinBand;
            gridDisplayActivity.DisplayLayout.Override.AllowColSwapping = AllowColSwapping.WithinBand;
            gridDisplayActivity.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
            gridDisplayActivity.DisplayLayout.Override.AllowRowFiltering = DefaultableBoolean.False;
            gridDisplayActivity.DisplayLayout.Override.AllowRowSummaries = AllowRowSummaries.False;
            gridDisplayActivity.DisplayLayout.Override.AllowUpdate = DefaultableBoolean.False;
            gridDisplayActivity.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Dotted;
            gridDisplayActivity.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Dotted;
            appearance8.BackColor = SystemColors.Window;
            gridDisplayActivity.DisplayLayout.Override.CardAreaAppearance = appearance8;
            appearance9.BorderColor = Color.Silver;
            appearance9.TextTrimming = TextTrimming.EllipsisCharacter;
            gridDisplayActivity.DisplayLayout.Override.CellAppearance = appearance9;
            gridDisplayActivity.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            gridDisplayActivity.DisplayLayout.Override.CellPadding = 0;
            gridDisplayActivity.DisplayLayout.Override.ColumnSizingArea = ColumnSizingArea.EntireColumn;
            gridDisplayActivity.DisplayLayout.Override.FilterClearButtonLocation =
                FilterClearButtonLocation.RowAndCell;
            gridDisplayActivity.DisplayLayout.Override.FilterEvaluationTrigger =
                FilterEvaluationTrigger.OnCellValueChange;
            gridDisplayActivity.DisplayLayout.Override.FilterOperatorDefaultValue =
                FilterOperatorDefaultValue.Contains;
            gridDisplayActivity.DisplayLayout.Override.FilterOperatorLocation =
                FilterOperatorLocation.Hidden;
            appearance10.BackColor = Color.LightYellow;
            gridDisplayActivity.DisplayLayout.Override.FilterRowAppearance = appearance10;
            gridDisplayActivity.DisplayLayout.Override.FilterRowPrompt =
                "Click here to filter data...";
            appearance11.BackColorAlpha = Alpha.UseAlphaLevel;
            gridDisplayActivity.DisplayLayout.Override.FilterRowPromptAppearance = appearance11;
            gridDisplayActivity.DisplayLayout.Override.FilterUIType = FilterUIType.FilterRow;
            gridDisplayActivity.DisplayLayout.Override.FixedRowIndicator = FixedRowIndicator.None;
            appearance12.BackColor = SystemColors.Control;
            appearance12.BackColor2 = SystemColors.ControlDark;
            appearance12.BackGradientAlignment = GradientAlignment.Element;
            appearance12.BackGradientStyle = GradientStyle.Vertical;
            appearance12.BorderColor = SystemColors.Window;
            gridDisplayActivity.DisplayLayout.Override.GroupByRowAppearance = appearance12;
            gridDisplayActivity.DisplayLayout.Override.GroupBySummaryDisplayStyle =
                GroupBySummaryDisplayStyle.SummaryCells;
            appearance13.TextHAlignAsString = "Left";
            gridDisplayActivity.DisplayLayout.Override.HeaderAppearance = appearance13;
            gridDisplayActivity.DisplayLayout.Override.HeaderStyle = HeaderStyle.WindowsXPCommand;
            gridDisplayActivity.DisplayLayout.Override.MergedCellStyle = MergedCellStyle.Always;
            appearance14.BackColor = SystemColors.Window;
            appearance14.BorderColor = Color.Silver;
            gridDisplayActivity.DisplayLayout.Override.RowAppearance = appearance14;
            gridDisplayActivity.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            gridDisplayActivity.DisplayLayout.Override.SelectTypeRow = SelectType.Single;
            gridDisplayActivity.DisplayLayout.Override.SpecialRowSeparator = SpecialRowSeparator.TemplateAddRow;
            appearance19.BackColor = SystemColors.ControlLight;
            gridDisplayActivity.DisplayLayout.Override.TemplateAddRowAppearance = appearance19;
            gridDisplayActivity.DisplayLayout.RowConnectorStyle = RowConnectorStyle.Raised;
            gridDisplayActivity.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            gridDisplayActivity.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            gridDisplayActivity.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            gridDisplayActivity.Dock = DockStyle.Fill;
            gridDisplayActivity.Font = new Font("Trebuchet MS", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
            gridDisplayActivity.Location = new Point(0, 0);
            gridDisplayActivity.Name = "gridDisplayActivity";
            gridDisplayActivity.Size = new Size(539, 292);
            gridDisplayActivity.SuppressHeaderContextMenu = true;
            gridDisplayActivity.TabIndex = 6;
            gridDisplayActivity.UseFlatMode = DefaultableBoolean.False;
            gridDisplayActivity.AfterSelectChange +=
                gridDisplayActivity_AfterSelectChange;
            gridDisplayActivity.BeforeSelectChange +=
                gridDisplayActivity_BeforeSelectChange;
            gridDisplayActivity.InitializeRow += gridDisplayActivity_InitializeRow;
            // 
            // splitter1
            // 
            splitter1.Dock = DockStyle.Bottom;
            splitter1.Location = new Point(0, 292);
            splitter1.MinSize = 250;
            splitter1.Name = "splitter1";
            splitter1.Size = new Size(539, 5);
            splitter1.TabIndex = 5;
            splitter1.TabStop = false;
            // 
            // egbDetail
            // 
            egbDetail.Controls.Add(ultraExpandableGroupBoxPanel1);
            egbDetail.Dock = DockStyle.Bottom;
            egbDetail.ExpandedSize = new Size(539, 250);
            egbDetail.ExpansionIndicator = Infragistics.Win.Misc.GroupBoxExpansionIndicator.None;
            appearance17.TextHAlignAsString = "Left";
            appearance17.TextVAlignAsString = "Middle";
            egbDetail.HeaderAppearance = appearance17;
            egbDetail.HeaderBorderStyle = UIElementBorderStyle.Rounded1;
            egbDetail.HeaderClickAction = Infragistics.Win.Misc.GroupBoxHeaderClickAction.ToggleExpansion;
            egbDetail.HeaderPosition = Infragistics.Win.Misc.GroupBoxHeaderPosition.TopInsideBorder;
            egbDetail.Location = new Point(0, 297);
            egbDetail.Name = "egbDetail";
            egbDetail.Size = new Size(539, 250);
            egbDetail.TabIndex = 4;
            egbDetail.VerticalTextOrientation = Infragistics.Win.Misc.GroupBoxVerticalTextOrientation.Horizontal;
            egbDetail.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2007;
            egbDetail.ExpandedStateChanged += egbDetail_ExpandedStateChanged;
            // 
            // ultraExpandableGroupBoxPanel1
            // 
            ultraExpandableGroupBoxPanel1.Controls.Add(panel6);
            ultraExpandableGroupBoxPanel1.Dock = DockStyle.Fill;
            ultraExpandableGroupBoxPanel1.Location = new Point(2, 18);
            ultraExpandableGroupBoxPanel1.Name = "ultraExpandableGroupBoxPanel1";
            ultraExpandableGroupBoxPanel1.Size = new Size(535, 230);
            ultraExpandableGroupBoxPanel1.TabIndex = 0;
            // 
            // panel6
            // 
            panel6.Controls.Add(splitContainer);
            panel6.Dock = DockStyle.Fill;
            panel6.Location = new Point(0, 0);
            panel6.Name = "panel6";
            panel6.Size = new Size(535, 230);
            panel6.TabIndex = 4;
            // 
            // splitContainer
            // 
            splitContainer.Dock = DockStyle.Fill;
            splitContainer.FixedPanel = FixedPanel.Panel2;
            splitContainer.Location = new Point(0, 0);
            splitContainer.Name = "splitContainer";
            // 
            // splitContainer.Panel1
            // 
            splitContainer.Panel1.Controls.Add(ultraTabs);
            splitContainer.Panel1.Padding = new Padding(3, 0, 0, 0);
            splitContainer.Panel1MinSize = 230;
            // 
            // splitContainer.Panel2
            // 
            splitContainer.Panel2.Controls.Add(gbProgress);
            splitContainer.Panel2MinSize = 145;
            splitContainer.Size = new Size(535, 230);
            splitContainer.SplitterDistance = 308;
            splitContainer.TabIndex = 9;
            // 
            // ultraTabs
            // 
            ultraTabs.Controls.Add(ultraTabSharedControlsPage1);
            ultraTabs.Controls.Add(ulTabDetail);
            ultraTabs.Controls.Add(ulTabLog);
            ultraTabs.Dock = DockStyle.Fill;
            appearance28.FontData.BoldAsString = "True";
            ultraTabs.HotTrackAppearance = appearance28;
            ultraTabs.Location = new Point(3, 0);
            ultraTabs.Margin = new Padding(0);
            ultraTabs.Name = "ultraTabs";
            ultraTabs.SharedControlsPage = ultraTabSharedControlsPage1;
            ultraTabs.ShowTabListButton = DefaultableBoolean.False;
            ultraTabs.Size = new Size(305, 230);
            ultraTabs.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.Wizard;
            ultraTabs.TabButtonStyle = UIElementButtonStyle.Flat;
            appearance30.Image = Properties.Resources.JobDetail16x16;
            ultraTabs.TabHeaderAreaAppearance = appearance30;
            ultraTabs.TabIndex = 0;
            appearance2.Image = Properties.Resources.JobDetail16x16;
            appearance2.TextHAlignAsString = "Center";
            appearance2.TextVAlignAsString = "Middle";
            ultraTabs.TabListButtonAppearance = appearance2;
            ultraTabs.TabOrientation = Infragistics.Win.UltraWinTabs.TabOrientation.LeftTop;
            ultraTabs.TabPageMargins.Bottom = 0;
            ultraTabs.TabPageMargins.Left = 0;
            ultraTabs.TabPageMargins.Right = 0;
            ultraTabs.TabPageMargins.Top = 0;
            appearance31.Image = Properties.Resources.JobDetail16x16;
            ultraTab1.Appearance = appearance31;
            ultraTab1.Key = "Detail";
            ultraTab1.TabPage = ulTabDetail;
            ultraTab1.Text = "Detail";
            appearance29.Image = Properties.Resources.Log16x16;
            tab1.Appearance = appearance29;
            tab1.Key = logTabKey;
            tab1.TabPage = ulTabLog;
            tab1.Text = logTabKey;
            ultraTabs.Tabs.AddRange(new UltraTab[]
                                        {
                                            ultraTab1,
                                            tab1
                                        });
            ultraTabs.TabSize = new Size(0, 20);
            ultraTabs.TextOrientation =
                Infragistics.Win.UltraWinTabs.TextOrientation.Horizontal;
            ultraTabs.UseFlatMode = DefaultableBoolean.True;
            ultraTabs.UseHotTracking = DefaultableBoolean.True;
            ultraTabs.UseOsThemes = DefaultableBoolean.True;
            ultraTabs.SelectedTabChanged += ultraTabs_SelectedTabChanged;
            //
            // ultraTabSharedControlsPage1
            //
            ultraTabSharedControlsPage1.Location = new Point(-10000, -10000);
            ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
            ultraTabSharedControlsPage1.Size = new Size(303, 208);
            //
            // gbProgress
            //
            gbProgress.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.RoundedFlat;
            gbProgress.Controls.Add(gbStep);
            gbProgress.Controls.Add(pnlProgress);
            gbProgress.Dock = DockStyle.Fill;
            gbProgress.HeaderPosition = Infragistics.Win.Misc.GroupBoxHeaderPosition.TopOnBorder;
            gbProgress.Location = new Point(0, 0);
            gbProgress.Margin = new Padding(0);
            gbProgress.Name = "gbProgress";
            gbProgress.Size = new Size(223, 230);
            gbProgress.TabIndex = 12;
            gbProgress.Text = Progress;
            gbProgress.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2010;
            //
            // gbStep
            //
            gbStep.CaptionAlignment = Infragistics.Win.Misc.GroupBoxCaptionAlignment.Center;
            gbStep.Controls.Add(pnlJob);
            gbStep.Controls.Add(pnlTask);
            gbStep.Dock = DockStyle.Fill;
            gbStep.Location = new Point(3, 38);
            gbStep.Name = "gbStep";
            gbStep.Size = new Size(217, 189);
            gbStep.TabIndex = 23;
            gbStep.Text = "Step";
            //
            // pnlJob
            //
            pnlJob.Controls.Add(ultraGridBagLayoutPanel2);
            pnlJob.Dock = DockStyle.Fill;
            pnlJob.Location = new Point(3, 17);
            pnlJob.Name = "pnlJob";
            pnlJob.Size = new Size(211, 169);
            pnlJob.TabIndex = 16;
            //
            // ultraGridBagLayoutPanel2
            //
            ultraGridBagLayoutPanel2.Controls.Add(ulAbortedTaskCount);
            ultraGridBagLayoutPanel2.Controls.Add(ulCanceledTaskCount);
            ultraGridBagLayoutPanel2.Controls.Add(ulFailedTaskCount);
            ultraGridBagLayoutPanel2.Controls.Add(ultraLabel8);
            ultraGridBagLayoutPanel2.Controls.Add(ultraLabel7);
            ultraGridBagLayoutPanel2.Controls.Add(ultraLabel9);
            ultraGridBagLayoutPanel2.Controls.Add(ulSuccessfulTaskCount);
            ultraGridBagLayoutPanel2.Controls.Add(ulSuccess);
            ultraGridBagLayoutPanel2.Controls.Add(ulCompletedTaskCount);
            ultraGridBagLayoutPanel2.Controls.Add(ultraLabel10);
            ultraGridBagLayoutPanel2.Controls.Add(ulQueuedTaskCount);
            ultraGridBagLayoutPanel2.Controls.Add(ultraLabel11);
            ultraGridBagLayoutPanel2.Controls.Add(ulRunningTaskCount);
            ultraGridBagLayoutPanel2.Controls.Add(ultraLabel12);
            ultraGridBagLayoutPanel2.Dock = DockStyle.Top;
            ultraGridBagLayoutPanel2.Location = new Point(0, 0);
            ultraGridBagLayoutPanel2.Name = "ultraGridBagLayoutPanel2";
            ultraGridBagLayoutPanel2.Size = new Size(211, 173);
            ultraGridBagLayoutPanel2.TabIndex = 28;
            gridBagConstraint1.Fill = Infragistics.Win.Layout.FillType.Both;
            gridBagConstraint1.OriginX = 1;
            gridBagConstraint1.OriginY = 6;
            ultraGridBagLayoutPanel2.SetGridBagConstraint(ulAbortedTaskCount, gridBagConstraint1);
            ulAbortedTaskCount.Location = new Point(136, 138);
            ulAbortedTaskCount.Name = "ulAbortedTaskCount";
            ultraGridBagLayoutPanel2.SetPreferredSize(ulAbortedTaskCount, new Size(50, 48));
            ulAbortedTaskCount.Size = new Size(50, 35);
            ulAbortedTaskCount.TabIndex = 13;
            ulAbortedTaskCount.Text = "0";
            gridBagConstraint2.Fill = Infragistics.Win.Layout.FillType.Both;
            gridBagConstraint2.OriginX = 1;
            gridBagConstraint2.OriginY = 5;
            ultraGridBagLayoutPanel2.SetGridBagConstraint(ulCanceledTaskCount, gridBagConstraint2);
            ulCanceledTaskCount.Location = new Point(136, 116);
            ulCanceledTaskCount.Name = "ulCanceledTaskCount";
            ultraGridBagLayoutPanel2.SetPreferredSize(ulCanceledTaskCount, new Size(50, 31));
            ulCanceledTaskCount.Size = new Size(50, 22);
            ulCanceledTaskCount.TabIndex = 12;
            ulCanceledTaskCount.Text = "0";
            gridBagConstraint3.Fill = Infragistics.Win.Layout.FillType.Both;
            gridBagConstraint3.OriginX = 1;
            gridBagConstraint3.OriginY = 4;
            ultraGridBagLayoutPanel2.SetGridBagConstraint(ulFailedTaskCount, gridBagConstraint3);
            ulFailedTaskCount.Location = new Point(136, 94);
            ulFailedTaskCount.Name = "ulFailedTaskCount";
            ultraGridBagLayoutPanel2.SetPreferredSize(ulFailedTaskCount, new Size(50, 29));
            ulFailedTaskCount.Size = new Size(50, 22);
            ulFailedTaskCount.TabIndex = 11;
            ulFailedTaskCount.Text = "0";
            gridBagConstraint4.Fill = Infragistics.Win.Layout.FillType.Both;
            gridBagConstraint4.Insets.Left = 20;
            gridBagConstraint4.OriginX = 0;
            gridBagConstraint4.OriginY = 6;
            ultraGridBagLayoutPanel2.SetGridBagConstraint(ultraLabel8, gridBagConstraint4);
            ultraLabel8.Location = new Point(45, 138);
            ultraLabel8.Name = "ultraLabel8";
            ultraGridBagLayoutPanel2.SetPreferredSize(ultraLabel8, new Size(91, 48));
            ultraLabel8.Size = new Size(91, 35);
            ultraLabel8.TabIndex = 10;
            ultraLabel8.Text = "Aborted";
            gridBagConstraint5.Fill = Infragistics.Win.Layout.FillType.Both;
            gridBagConstraint5.Insets.Left = 20;
            gridBagConstraint5.OriginX = 0;
            gridBagConstraint5.OriginY = 5;
            ultraGridBagLayoutPanel2.SetGridBagConstraint(ultraLabel7, gridBagConstraint5);
            ultraLabel7.Location = new Point(45, 116);
            ultraLabel7.Name = "ultraLabel7";
            ultraGridBagLayoutPanel2.SetPreferredSize(ultraLabel7, new Size(91, 31));
            ultraLabel7.Size = new Size(91, 22);
            ultraLabel7.TabIndex = 9;
            ultraLabel7.Text = "Canceled";
            gridBagConstraint6.Fill = Infragistics.Win.Layout.FillType.Both;
            gridBagConstraint6.Insets.Left = 20;
            gridBagConstraint6.OriginX = 0;
            gridBagConstraint6.OriginY = 4;
            ultraGridBagLayoutPanel2.SetGridBagConstraint(ultraLabel9, gridBagConstraint6);
            ultraLabel9.Location = new Point(45, 94);
            ultraLabel9.Name = "ultraLabel9";
            ultraGridBagLayoutPanel2.SetPreferredSize(ultraLabel9, new Size(91, 29));
            ultraLabel9.Size = new Size(91, 22);
            ultraLabel9.TabIndex = 8;
            ultraLabel9.Text = "Failed";
            gridBagConstraint7.Fill = Infragistics.Win.Layout.FillType.Both;
            gridBagConstraint7.OriginX = 1;
            gridBagConstraint7.OriginY = 3;
            ultraGridBagLayoutPanel2.SetGridBagConstraint(ulSuccessfulTaskCount, gridBagConstraint7);
            ulSuccessfulTaskCount.Location = new Point(136, 72);
            ulSuccessfulTaskCount.Name = "ulSuccessfulTaskCount";
            ultraGridBagLayoutPanel2.SetPreferredSize(ulSuccessfulTaskCount, new Size(50, 30));
            ulSuccessfulTaskCount.Size = new Size(50, 22);
            ulSuccessfulTaskCount.TabIndex = 7;
            ulSuccessfulTaskCount.Text = "0";
            gridBagConstraint8.Fill = Infragistics.Win.Layout.FillType.Both;
            gridBagConstraint8.Insets.Left = 20;
            gridBagConstraint8.OriginX = 0;
            gridBagConstraint8.OriginY = 3;
            ultraGridBagLayoutPanel2.SetGridBagConstraint(ulSuccess, gridBagConstraint8);
            ulSuccess.Location = new Point(45, 72);
            ulSuccess.Name = "ulSuccess";
            ultraGridBagLayoutPanel2.SetPreferredSize(ulSuccess, new Size(91, 30));
            ulSuccess.Size = new Size(91, 22);
            ulSuccess.TabIndex = 6;
            ulSuccess.Text = "Successful";
            ulCompletedTaskCount.Font = new Font("Trebuchet MS", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            gridBagConstraint9.Fill = Infragistics.Win.Layout.FillType.Both;
            gridBagConstraint9.Insets.Left = 20;
            gridBagConstraint9.OriginX = 1;
            gridBagConstraint9.OriginY = 2;
            ultraGridBagLayoutPanel2.SetGridBagConstraint(ulCompletedTaskCount, gridBagConstraint9);
            ulCompletedTaskCount.Location = new Point(180, 51);
            ulCompletedTaskCount.Name = "ulCompletedTaskCount";
            ultraGridBagLayoutPanel2.SetPreferredSize(ulCompletedTaskCount, new Size(30, 29));
            ulCompletedTaskCount.Size = new Size(30, 21);
            ulCompletedTaskCount.TabIndex = 5;
            ulCompletedTaskCount.Text = "0";
            ultraLabel10.Font = new Font("Trebuchet MS", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            gridBagConstraint10.Fill = Infragistics.Win.Layout.FillType.Both;
            gridBagConstraint10.OriginX = 0;
            gridBagConstraint10.OriginY = 2;
            ultraGridBagLayoutPanel2.SetGridBagConstraint(ultraLabel10, gridBagConstraint10);
            ultraLabel10.Location = new Point(0, 51);
            ultraLabel10.Name = "ultraLabel10";
            ultraGridBagLayoutPanel2.SetPreferredSize(ultraLabel10, new Size(111, 29));
            ultraLabel10.Size = new Size(180, 21);
            ultraLabel10.TabIndex = 4;
            ultraLabel10.Text = "Completed Tasks";
            ultraLabel10.AutoSize = true;
            ulQueuedTaskCount.Font = new Font("Trebuchet MS", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            gridBagConstraint11.Fill = Infragistics.Win.Layout.FillType.Both;
            gridBagConstraint11.Insets.Left = 20;
            gridBagConstraint11.OriginX = 1;
            gridBagConstraint11.OriginY = 1;
            ultraGridBagLayoutPanel2.SetGridBagConstraint(ulQueuedTaskCount, gridBagConstraint11);
            ulQueuedTaskCount.Location = new Point(180, 24);
            ulQueuedTaskCount.Name = "ulQueuedTaskCount";
            ultraGridBagLayoutPanel2.SetPreferredSize(ulQueuedTaskCount, new Size(30, 37));
            ulQueuedTaskCount.Size = new Size(30, 27);
            ulQueuedTaskCount.TabIndex = 3;
            ulQueuedTaskCount.Text = "0";
            ultraLabel11.Font = new Font("Trebuchet MS", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            gridBagConstraint12.Fill = Infragistics.Win.Layout.FillType.Both;
            gridBagConstraint12.OriginX = 0;
            gridBagConstraint12.OriginY = 1;
            ultraGridBagLayoutPanel2.SetGridBagConstraint(ultraLabel11, gridBagConstraint12);
            ultraLabel11.Location = new Point(0, 24);
            ultraLabel11.Name = "ultraLabel11";
            ultraGridBagLayoutPanel2.SetPreferredSize(ultraLabel11, new Size(140, 37));
            ultraLabel11.Size = new Size(180, 27);
            ultraLabel11.TabIndex = 2;
            ultraLabel11.Text = "Queued Tasks";
            ultraLabel11.AutoSize = true;
            ulRunningTaskCount.Font = new Font("Trebuchet MS", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            gridBagConstraint13.Fill = Infragistics.Win.Layout.FillType.Both;
            gridBagConstraint13.Insets.Left = 20;
            gridBagConstraint13.OriginX = 1;
            gridBagConstraint13.OriginY = 0;
            ultraGridBagLayoutPanel2.SetGridBagConstraint(ulRunningTaskCount, gridBagConstraint13);
            ulRunningTaskCount.Location = new Point(180, 0);
            ulRunningTaskCount.Name = "ulRunningTaskCount";
            ultraGridBagLayoutPanel2.SetPreferredSize(ulRunningTaskCount, new Size(30, 32));
            ulRunningTaskCount.Size = new Size(30, 24);
            ulRunningTaskCount.TabIndex = 1;
            ulRunningTaskCount.Text = "0";
            ultraLabel12.Font = new Font("Trebuchet MS", 8.25F, FontStyle.Bold, GraphicsUnit.Point, (byte)0);
            gridBagConstraint14.Fill = Infragistics.Win.Layout.FillType.Both;
            gridBagConstraint14.OriginX = 0;
            gridBagConstraint14.OriginY = 0;
            ultraGridBagLayoutPanel2.SetGridBagConstraint(ultraLabel12, gridBagConstraint14);
            ultraLabel12.Location = new Point(0, 0);
            ultraLabel12.Name = "ultraLabel12";
            ultraGridBagLayoutPanel2.SetPreferredSize(ultraLabel12, new Size(111, 32));
            ultraLabel12.Size = new Size(180, 24);
            ultraLabel12.TabIndex = 0;
            ultraLabel12.Text = "Running Tasks";
            ultraLabel12.AutoSize = true;
            //
            // pnlTask
            //
            pnlTask.Controls.Add(panel2);
            pnlTask.Location = new Point(3, 157);
            pnlTask.Name = "pnlTask";
            pnlTask.Size = new Size(211, 29);
            pnlTask.TabIndex = 15;
            //
            // panel2
            //
            panel2.Controls.Add(txtTaskDescription);
            panel2.Controls.Add(gbData);
            panel2.Controls.Add(pnlStepProgress);
            panel2.Dock = DockStyle.Fill;
            panel2.Location = new Point(0, 0);
            panel2.Name = "panel2";
            panel2.Size = new Size(211, 29);
            panel2.TabIndex = 16;
            //
            // txtTaskDescription
            //
            txtTaskDescription.BackColor = SystemColors.Window;
            txtTaskDescription.Dock = DockStyle.Fill;
            txtTaskDescription.Location = new Point(0, 21);
            txtTaskDescription.Multiline = true;
            txtTaskDescription.Name = "txtTaskDescription";
            txtTaskDescription.ReadOnly = true;
            txtTaskDescription.ScrollBars = (ScrollBars.Vertical);
            txtTaskDescription.Size = new Size(211, 0);
            txtTaskDescription.TabIndex = 26;
            //
            // gbData
            //
            gbData.CaptionAlignment = Infragistics.Win.Misc.GroupBoxCaptionAlignment.Center;
            gbData.Controls.Add(pnlMetrics);
            gbData.Dock = DockStyle.Bottom;
            gbData.Location = new Point(0, -59);
            gbData.Name = "gbData";
            gbData.Size = new Size(211, 88);
            gbData.TabIndex = 25;
            gbData.Text = "Data";
            //
            // pnlMetrics
            //
            pnlMetrics.Controls.Add(ultraGridBagLayoutPanel3);
            pnlMetrics.Dock = DockStyle.Fill;
            pnlMetrics.Location = new Point(3, 17);
            pnlMetrics.Name = "pnlMetrics";
            pnlMetrics.Size = new Size(205, 68);
            pnlMetrics.TabIndex = 15;
            pnlMetrics.Tag = "";
            //
            // ultraGridBagLayoutPanel3
            //
            ultraGridBagLayoutPanel3.Controls.Add(ultraLabel16);
            ultraGridBagLayoutPanel3.Controls.Add(ultraLabel14);
            ultraGridBagLayoutPanel3.Controls.Add(ultraLabel13);
            ultraGridBagLayoutPanel3.Controls.Add(ultraLabel6);
            ultraGridBagLayoutPanel3.Controls.Add(ulWriteSec);
            ultraGridBagLayoutPanel3.Controls.Add(ulReadSec);
            ultraGridBagLayoutPanel3.Controls.Add(ulBytesWritten);
            ultraGridBagLayoutPanel3.Controls.Add(ulBytesRead);
            ultraGridBagLayoutPanel3.Controls.Add(ultraLabel15);
            ultraGridBagLayoutPanel3.Controls.Add(ultraLabel17);
            ultraGridBagLayoutPanel3.Controls.Add(ultraLabel19);
            ultraGridBagLayoutPanel3.Controls.Add(ultraLabel21);
            ultraGridBagLayoutPanel3.Dock = DockStyle.Fill;
            ultraGridBagLayoutPanel3.ExpandToFitHeight = true;
            ultraGridBagLayoutPanel3.Location = new Point(0, 0);
            ultraGridBagLayoutPanel3.Name = "ultraGridBagLayoutPanel3";
            ultraGridBagLayoutPanel3.Padding = new Padding(1, 1, 1, 1);
            ultraGridBagLayoutPanel3.Size = new Size(205, 68);
            ultraGridBagLayoutPanel3.TabIndex = 1;
            gridBagConstraint15.Fill = Infragistics.Win.Layout.FillType.Both;
            gridBagConstraint15.OriginX = 2;
            gridBagConstraint15.OriginY = 3;
            ultraGridBagLayoutPanel3.SetGridBagConstraint(ultraLabel16, gridBagConstraint15);
            ultraLabel16.Location = new Point(137, 51);
            ultraLabel16.Name = "ultraLabel16";
            ultraGridBagLayoutPanel3.SetPreferredSize(ultraLabel16, new Size(56, 23));
            ultraLabel16.Size = new Size(56, 16);
            ultraLabel16.TabIndex = 14;
            ultraLabel16.Text = "MB/s";
            gridBagConstraint16.Fill = Infragistics.Win.Layout.FillType.Both;
            gridBagConstraint16.OriginX = 2;
            gridBagConstraint16.OriginY = 2;
            ultraGridBagLayoutPanel3.SetGridBagConstraint(ultraLabel14, gridBagConstraint16);
            ultraLabel14.Location = new Point(137, 34);
            ultraLabel14.Name = "ultraLabel14";
            ultraGridBagLayoutPanel3.SetPreferredSize(ultraLabel14, new Size(56, 23));
            ultraLabel14.Size = new Size(56, 17);
            ultraLabel14.TabIndex = 13;
            ultraLabel14.Text = "MB/s";
            gridBagConstraint17.Fill = Infragistics.Win.Layout.FillType.Both;
            gridBagConstraint17.OriginX = 2;
            gridBagConstraint17.OriginY = 1;
            ultraGridBagLayoutPanel3.SetGridBagConstraint(ultraLabel13, gridBagConstraint17);
            ultraLabel13.Location = new Point(137, 18);
            ultraLabel13.Name = "ultraLabel13";
            ultraGridBagLayoutPanel3.SetPreferredSize(ultraLabel13, new Size(56, 23));
            ultraLabel13.Size = new Size(56, 16);
            ultraLabel13.TabIndex = 12;
            ultraLabel13.Text = "MB";
            gridBagConstraint18.Fill = Infragistics.Win.Layout.FillType.Both;
            gridBagConstraint18.OriginX = 2;
            gridBagConstraint18.OriginY = 0;
            ultraGridBagLayoutPanel3.SetGridBagConstraint(ultraLabel6, gridBagConstraint18);
            ultraLabel6.Location = new Point(137, 1);
            ultraLabel6.Name = "ultraLabel6";
            ultraGridBagLayoutPanel3.SetPreferredSize(ultraLabel6, new Size(56, 23));
            ultraLabel6.Size = new Size(56, 17);
            ultraLabel6.TabIndex = 11;
            ultraLabel6.Text = "MB";
            gridBagConstraint19.Fill = Infragistics.Win.Layout.FillType.Both;
            gridBagConstraint19.OriginX = 1;
            gridBagConstraint19.OriginY = 3;
            ultraGridBagLayoutPanel3.SetGridBagConstraint(ulWriteSec, gridBagConstraint19);
            ulWriteSec.Location = new Point(95, 51);
            ulWriteSec.Name = "ulWriteSec";
            ultraGridBagLayoutPanel3.SetPreferredSize(ulWriteSec, new Size(42, 23));
            ulWriteSec.Size = new Size(42, 16);
            ulWriteSec.TabIndex = 10;
            ulWriteSec.Text = "0";
            gridBagConstraint20.Fill = Infragistics.Win.Layout.FillType.Both;
            gridBagConstraint20.OriginX = 1;
            gridBagConstraint20.OriginY = 2;
            ultraGridBagLayoutPanel3.SetGridBagConstraint(ulReadSec, gridBagConstraint20);
            ulReadSec.Location = new Point(95, 34);
            ulReadSec.Name = "ulReadSec";
            ultraGridBagLayoutPanel3.SetPreferredSize(ulReadSec, new Size(42, 23));
            ulReadSec.Size = new Size(42, 17);
            ulReadSec.TabIndex = 9;
            ulReadSec.Text = "0";
            gridBagConstraint21.Fill = Infragistics.Win.Layout.FillType.Both;
            gridBagConstraint21.OriginX = 1;
            gridBagConstraint21.OriginY = 1;
            ultraGridBagLayoutPanel3.SetGridBagConstraint(ulBytesWritten, gridBagConstraint21);
            ulBytesWritten.Location = new Point(95, 18);
            ulBytesWritten.Name = "ulBytesWritten";
            ultraGridBagLayoutPanel3.SetPreferredSize(ulBytesWritten, new Size(42, 23));
            ulBytesWritten.Size = new Size(42, 16);
            ulBytesWritten.TabIndex = 8;
            ulBytesWritten.Text = "0";
            gridBagConstraint22.Fill = Infragistics.Win.Layout.FillType.Both;
            gridBagConstraint22.OriginX = 1;
            gridBagConstraint22.OriginY = 0;
            ultraGridBagLayoutPanel3.SetGridBagConstraint(ulBytesRead, gridBagConstraint22);
            ulBytesRead.Location = new Point(95, 1);
            ulBytesRead.Name = "ulBytesRead";
            ultraGridBagLayoutPanel3.SetPreferredSize(ulBytesRead, new Size(42, 23));
            ulBytesRead.Size = new Size(42, 17);
            ulBytesRead.TabIndex = 7;
            ulBytesRead.Text = "0";
            gridBagConstraint23.Fill = Infragistics.Win.Layout.FillType.Both;
            gridBagConstraint23.OriginX = 0;
            gridBagConstraint23.OriginY = 3;
            ultraGridBagLayoutPanel3.SetGridBagConstraint(ultraLabel15, gridBagConstraint23);
            ultraLabel15.Location = new Point(12, 51);
            ultraLabel15.Name = "ultraLabel15";
            ultraGridBagLayoutPanel3.SetPreferredSize(ultraLabel15, new Size(86, 23));
            ultraLabel15.Size = new Size(86, 16);
            ultraLabel15.TabIndex = 6;
            ultraLabel15.Text = "Writes / sec";
            gridBagConstraint24.Fill = Infragistics.Win.Layout.FillType.Both;
            gridBagConstraint24.OriginX = 0;
            gridBagConstraint24.OriginY = 2;
            ultraGridBagLayoutPanel3.SetGridBagConstraint(ultraLabel17, gridBagConstraint24);
            ultraLabel17.Location = new Point(12, 34);
            ultraLabel17.Name = "ultraLabel17";
            ultraGridBagLayoutPanel3.SetPreferredSize(ultraLabel17, new Size(86, 23));
            ultraLabel17.Size = new Size(86, 17);
            ultraLabel17.TabIndex = 4;
            ultraLabel17.Text = "Reads / sec";
            gridBagConstraint25.Fill = Infragistics.Win.Layout.FillType.Both;
            gridBagConstraint25.OriginX = 0;
            gridBagConstraint25.OriginY = 1;
            ultraGridBagLayoutPanel3.SetGridBagConstraint(ultraLabel19, gridBagConstraint25);
            ultraLabel19.Location = new Point(12, 18);
            ultraLabel19.Name = "ultraLabel19";
            ultraGridBagLayoutPanel3.SetPreferredSize(ultraLabel19, new Size(86, 23));
            ultraLabel19.Size = new Size(86, 16);
            ultraLabel19.TabIndex = 2;
            ultraLabel19.Text = "Bytes Written";
            gridBagConstraint26.Fill = Infragistics.Win.Layout.FillType.Both;
            gridBagConstraint26.OriginX = 0;
            gridBagConstraint26.OriginY = 0;
            ultraGridBagLayoutPanel3.SetGridBagConstraint(ultraLabel21, gridBagConstraint26);
            ultraLabel21.Location = new Point(12, 1);
            ultraLabel21.Name = "ultraLabel21";
            ultraGridBagLayoutPanel3.SetPreferredSize(ultraLabel21, new Size(86, 23));
            ultraLabel21.Size = new Size(86, 17);
            ultraLabel21.TabIndex = 0;
            ultraLabel21.Text = "Bytes Read";
            //
            // pnlStepProgress
            //
            pnlStepProgress.BorderStyle = BorderStyle.FixedSingle;
            pnlStepProgress.CausesValidation = false;
            pnlStepProgress.Controls.Add(panel4);
            pnlStepProgress.Controls.Add(ulStepDuration);
            pnlStepProgress.Dock = DockStyle.Top;
            pnlStepProgress.Location = new Point(0, 0);
            pnlStepProgress.Name = "pnlStepProgress";
            pnlStepProgress.Size = new Size(211, 21);
            pnlStepProgress.TabIndex = 23;
            //
            // panel4
            //
            panel4.Controls.Add(pbStepProgress);
            panel4.Dock = DockStyle.Fill;
            panel4.Location = new Point(0, 0);
            panel4.Name = "panel4";
            panel4.Size = new Size(153, 19);
            panel4.TabIndex = 44;
            //
            // pbStepProgress
            //
            appearance20.AlphaLevel = (Convert.ToInt16(200));
            appearance20.BackColor = Color.ForestGreen;
            appearance20.BackColor2 = Color.LightGray;
            appearance20.BackGradientAlignment = Infragistics.Win.GradientAlignment.Container;
            appearance20.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance20.BackHatchStyle = Infragistics.Win.BackHatchStyle.ForwardDiagonal;
            appearance20.TextHAlignAsString = "Center";
            appearance20.TextVAlignAsString = "Middle";
            pbStepProgress.Appearance = appearance20;
            pbStepProgress.BorderStyle = UIElementBorderStyle.None;
            pbStepProgress.CausesValidation = false;
            pbStepProgress.Dock = DockStyle.Fill;
            appearance21.BackColor = Color.Green;
            appearance21.BackColor2 = Color.Turquoise;
            appearance21.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance21.BackHatchStyle = Infragistics.Win.BackHatchStyle.ForwardDiagonal;
            appearance21.TextHAlignAsString = "Center";
            appearance21.TextVAlignAsString = "Middle";
            pbStepProgress.FillAppearance = appearance21;
            pbStepProgress.Location = new Point(0, 0);
            pbStepProgress.Name = "pbStepProgress";
            pbStepProgress.Size = new Size(153, 19);
            pbStepProgress.Style = Infragistics.Win.UltraWinProgressBar.ProgressBarStyle.Continuous;
            pbStepProgress.TabIndex = 42;
            pbStepProgress.Text = "[Formatted]";
            pbStepProgress.UseFlatMode = DefaultableBoolean.False;
            pbStepProgress.UseOsThemes = DefaultableBoolean.False;
            //
            // ulStepDuration
            //
            appearance23.TextHAlignAsString = "Center";
            appearance23.TextVAlignAsString = "Middle";
            ulStepDuration.Appearance = appearance23;
            ulStepDuration.BorderStyleInner = UIElementBorderStyle.None;
            ulStepDuration.BorderStyleOuter = UIElementBorderStyle.None;
            ulStepDuration.Dock = DockStyle.Right;
            ulStepDuration.Location = new Point(153, 0);
            ulStepDuration.Name = "ulStepDuration";
            ulStepDuration.Padding = new Size(2, 0);
            ulStepDuration.Size = new Size(56, 19);
            ulStepDuration.TabIndex = 42;
            ulStepDuration.UseFlatMode = DefaultableBoolean.True;
            ulStepDuration.WrapText = (false);
            //
            // pnlProgress
            //
            pnlProgress.BorderStyle = BorderStyle.FixedSingle;
            pnlProgress.Controls.Add(panel5);
            pnlProgress.Controls.Add(ulDuration);
            pnlProgress.Dock = DockStyle.Top;
            pnlProgress.Location = new Point(3, 17);
            pnlProgress.Name = "pnlProgress";
            pnlProgress.Size = new Size(217, 21);
            pnlProgress.TabIndex = 21;
            //
            // panel5
            //
            panel5.Controls.Add(pbProgress);
            panel5.Dock = DockStyle.Fill;
            panel5.Location = new Point(0, 0);
            panel5.Name = "panel5";
            panel5.Size = new Size(156, 19);
            panel5.TabIndex = 44;
            //
            // pbProgress
            //
            appearance24.AlphaLevel = (Convert.ToInt16(200));
            appearance24.BackColor = Color.ForestGreen;
            appearance24.BackColor2 = Color.LightGray;
            appearance24.BackGradientAlignment = Infragistics.Win.GradientAlignment.Container;
            appearance24.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance24.BackHatchStyle = Infragistics.Win.BackHatchStyle.ForwardDiagonal;
            appearance24.TextHAlignAsString = "Center";
            appearance24.TextVAlignAsString = "Middle";
            appearance24.ThemedElementAlpha = Alpha.Opaque;
            pbProgress.Appearance = appearance24;
            pbProgress.BorderStyle = UIElementBorderStyle.None;
            pbProgress.CausesValidation = false;
            pbProgress.Dock = DockStyle.Fill;
            appearance25.BackColor = Color.Green;
            appearance25.BackColor2 = Color.Turquoise;
            appearance25.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance25.BackHatchStyle = Infragistics.Win.BackHatchStyle.ForwardDiagonal;
            appearance25.TextHAlignAsString = "Center";
            appearance25.TextVAlignAsString = "Middle";
            pbProgress.FillAppearance = appearance25;
            pbProgress.Location = new Point(0, 0);
            pbProgress.Name = "pbProgress";
            pbProgress.Size = new Size(156, 19);
            pbProgress.Style = Infragistics.Win.UltraWinProgressBar.ProgressBarStyle.Continuous;
            pbProgress.TabIndex = 42;
            pbProgress.Text = "[Formatted]";
            pbProgress.UseAppStyling = false;
            pbProgress.UseFlatMode = DefaultableBoolean.False;
            pbProgress.UseOsThemes = DefaultableBoolean.False;
            //
            // ulDuration
            //
            appearance16.TextHAlignAsString = "Center";
            appearance16.TextVAlignAsString = "Middle";
            ulDuration.Appearance = appearance16;
            ulDuration.BorderStyleInner = UIElementBorderStyle.None;
            ulDuration.BorderStyleOuter = UIElementBorderStyle.None;
            ulDuration.Dock = DockStyle.Right;
            ulDuration.Location = new Point(156, 0);
            ulDuration.Name = "ulDuration";
            ulDuration.Padding = new Size(2, 0);
            ulDuration.Size = new Size(59, 19);
            ulDuration.TabIndex = 42;
            ulDuration.UseFlatMode = DefaultableBoolean.True;
            ulDuration.WrapText = (false);
            //
            // ultraGridBagLayoutPanel1
            //
            ultraGridBagLayoutPanel1.Controls.Add(ultraLabel5);
            ultraGridBagLayoutPanel1.Controls.Add(ultraLabel4);
            ultraGridBagLayoutPanel1.Controls.Add(ultraLabel3);
            ultraGridBagLayoutPanel1.Controls.Add(ultraLabel2);
            ultraGridBagLayoutPanel1.Controls.Add(ultraLabel1);
            ultraGridBagLayoutPanel1.Dock = DockStyle.Fill;
            ultraGridBagLayoutPanel1.ExpandToFitHeight = true;
            ultraGridBagLayoutPanel1.Location = new Point(0, 0);
            ultraGridBagLayoutPanel1.Name = "ultraGridBagLayoutPanel1";
            ultraGridBagLayoutPanel1.Padding = new Padding(1, 1, 1, 1);
            ultraGridBagLayoutPanel1.Size = new Size(181, 74);
            ultraGridBagLayoutPanel1.TabIndex = 0;
            gridBagConstraint27.Fill = Infragistics.Win.Layout.FillType.Both;
            gridBagConstraint27.OriginX = 0;
            gridBagConstraint27.OriginY = 4;
            ultraGridBagLayoutPanel1.SetGridBagConstraint(ultraLabel5, gridBagConstraint27);
            ultraLabel5.Location = new Point(40, 59);
            ultraLabel5.Name = "ultraLabel5";
            ultraGridBagLayoutPanel1.SetPreferredSize(ultraLabel5, new Size(100, 23));
            ultraLabel5.Size = new Size(100, 14);
            ultraLabel5.TabIndex = 8;
            ultraLabel5.Text = "Sample Rate (sec)";
            gridBagConstraint28.Fill = Infragistics.Win.Layout.FillType.Both;
            gridBagConstraint28.OriginX = 0;
            gridBagConstraint28.OriginY = 3;
            ultraGridBagLayoutPanel1.SetGridBagConstraint(ultraLabel4, gridBagConstraint28);
            ultraLabel4.Location = new Point(40, 45);
            ultraLabel4.Name = "ultraLabel4";
            ultraGridBagLayoutPanel1.SetPreferredSize(ultraLabel4, new Size(100, 23));
            ultraLabel4.Size = new Size(100, 14);
            ultraLabel4.TabIndex = 6;
            ultraLabel4.Text = "Write (mb/sec)";
            gridBagConstraint29.Fill = Infragistics.Win.Layout.FillType.Both;
            gridBagConstraint29.OriginX = 0;
            gridBagConstraint29.OriginY = 2;
            ultraGridBagLayoutPanel1.SetGridBagConstraint(ultraLabel3, gridBagConstraint29);
            ultraLabel3.Location = new Point(40, 30);
            ultraLabel3.Name = "ultraLabel3";
            ultraGridBagLayoutPanel1.SetPreferredSize(ultraLabel3, new Size(100, 23));
            ultraLabel3.Size = new Size(100, 15);
            ultraLabel3.TabIndex = 4;
            ultraLabel3.Text = "Read (mb/sec)";
            gridBagConstraint30.Fill = Infragistics.Win.Layout.FillType.Both;
            gridBagConstraint30.OriginX = 0;
            gridBagConstraint30.OriginY = 1;
            ultraGridBagLayoutPanel1.SetGridBagConstraint(ultraLabel2, gridBagConstraint30);
            ultraLabel2.Location = new Point(40, 16);
            ultraLabel2.Name = "ultraLabel2";
            ultraGridBagLayoutPanel1.SetPreferredSize(ultraLabel2, new Size(100, 23));
            ultraLabel2.Size = new Size(100, 14);
            ultraLabel2.TabIndex = 2;
            ultraLabel2.Text = "Bytes Written";
            gridBagConstraint31.Fill = Infragistics.Win.Layout.FillType.Both;
            gridBagConstraint31.OriginX = 0;
            gridBagConstraint31.OriginY = 0;
            ultraGridBagLayoutPanel1.SetGridBagConstraint(ultraLabel1, gridBagConstraint31);
            ultraLabel1.Location = new Point(40, 1);
            ultraLabel1.Name = "ultraLabel1";
            ultraGridBagLayoutPanel1.SetPreferredSize(ultraLabel1, new Size(100, 23));
            ultraLabel1.Size = new Size(100, 15);
            ultraLabel1.TabIndex = 0;
            ultraLabel1.Text = "Bytes Read";
            //
            // CurrentActivityView
            //
            AutoScaleDimensions = new SizeF(6F, 16F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.White;
            Controls.Add(panelBase);
            Font = new Font("Trebuchet MS", 8.25F, FontStyle.Regular, GraphicsUnit.Point, (byte) (0));
            Name = "CurrentActivityView";
            Size = new Size(547, 555);
            SizeChanged += CurrentActivityView_SizeChanged;
            ulTabDetail.ResumeLayout(false);
            ulTabLog.ResumeLayout(false);
            ulTabLog.PerformLayout();
            ((ISupportInitialize) (CurrentActivityListingItemBindingSource)).EndInit();
            panelBase.ResumeLayout(false);
            ((ISupportInitialize) (gridDisplayActivity)).EndInit();
            ((ISupportInitialize) (egbDetail)).EndInit();
            egbDetail.ResumeLayout(false);
            ultraExpandableGroupBoxPanel1.ResumeLayout(false);
            panel6.ResumeLayout(false);
            splitContainer.Panel1.ResumeLayout(false);
            splitContainer.Panel2.ResumeLayout(false);
            splitContainer.ResumeLayout(false);
            ((ISupportInitialize) (ultraTabs)).EndInit();
            ultraTabs.ResumeLayout(false);
            ((ISupportInitialize) (gbProgress)).EndInit();
            gbProgress.ResumeLayout(false);
            ((ISupportInitialize) (gbStep)).EndInit();
            gbStep.ResumeLayout(false);
            pnlJob.ResumeLayout(false);
            ((ISupportInitialize) (ultraGridBagLayoutPanel2)).EndInit();
            ultraGridBagLayoutPanel2.ResumeLayout(false);
            pnlTask.ResumeLayout(false);
            panel2.ResumeLayout(false);
            panel2.PerformLayout();
            ((ISupportInitialize) (gbData)).EndInit();
            gbData.ResumeLayout(false);
            pnlMetrics.ResumeLayout(false);
            ((ISupportInitialize) (ultraGridBagLayoutPanel3)).EndInit();
            ultraGridBagLayoutPanel3.ResumeLayout(false);
            pnlStepProgress.ResumeLayout(false);
            panel4.ResumeLayout(false);
            pnlProgress.ResumeLayout(false);
            panel5.ResumeLayout(false);
            ((ISupportInitialize) (ultraGridBagLayoutPanel1)).EndInit();
            ultraGridBagLayoutPanel1.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
