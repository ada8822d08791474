/*
 * Builds a read-only, three-level summary of a job, a job task or a job template in a hierarchical
 * grid bound to an in-memory DataSet. The display methods append rows to ParentTable, ChildTable
 * and GrandChildTable. Two relations on the ID columns make the grid show each child under the
 * parent row with the same colParentID, and each grandchild under the child with the same
 * colChildID. Parent IDs are fixed slot numbers chosen by each display method, while child and
 * grandchild IDs come from self-incrementing counters that nothing resets. The public Show methods
 * clear all three tables before displaying. The grid's InitializeRow handler sizes rows with
 * wrapped text, and expand/collapse events record which top-level rows are open so ExpandAll can
 * restore them when the same saved job is shown again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;


using Zalvitec.ixleVan.Client.Common.Interfaces;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Scheduling;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Client.Common.Logic;
using Zalvitec.ixleVan.Localization;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.Common.UserControls
{

    /// <summary>
    /// Implements IJobSummaryView over one grid. State lives in the DataSet rows plus the counters
    /// and expansion-memory fields below, so one instance is reused for successive jobs by calling
    /// the Show methods again.
    /// </summary>
    public class JobSummaryView : Zalvitec.Windows.Forms.UserControl, IJobSummaryView
    {
        /// <summary>
        /// Table names used to index dsObjSummary.Tables; they must match the TableName values set
        /// in InitializeComponent, otherwise the lookups find no table.
        /// </summary>
        private const string parentTable = "ParentTable";
        private const string childTable = "ChildTable";
        private const string grandChildTable = "GrandChildTable";
        /// <summary>
        /// Candidate VMs supplied through VirtualMachines; getExcludedVms matches the template's
        /// excluded UUIDs against this list, so excluded VMs appear only if the caller assigns it
        /// before a backup template is shown.
        /// </summary>
        private List<VirtualMachineNodeDTO> virtualMachines;
        /// <summary>
        /// Default width, read through BandWidth, applied to the label column of band 0 in the job
        /// displays and once to column index 2 in InitializeRow.
        /// </summary>
        private int _bandWidth = 175;
        protected PresenterBase _presenter;

        /// <summary>
        /// Warnings shown as a highlighted first parent row by the template displays; SetupBindings
        /// empties this list on Load, so callers must fill it after the control has loaded.
        /// </summary>
        private List<String> _warningMessages = new List<String>();
        /// <summary>
        /// Expanded flag of each expandable top-level row in grid order, captured on every user
        /// expand or collapse of a job grid and replayed by ExpandAll; a flag is tied to a row only
        /// by its position in this list.
        /// </summary>
        private List<bool> _jobGridState = new List<bool>();
        /// <summary>
        /// ID of the job whose expansion state _jobGridState holds; ShowJobTemplateDetail clears
        /// the saved state when a different ID, or the default Guid, arrives.
        /// </summary>
        private Guid _jobGridID = new Guid();
        /// <summary>
        /// Set to false only while ExpandAll replays saved state, so the expand and collapse events
        /// raised by the replay itself do not rewrite _jobGridState halfway through.
        /// </summary>
        private bool _gridIsInactive = true; //blocking this event for inactive
        /// <summary>
        /// When true, Restore and Frequency rows wrap against the fixed 420 width in InitializeRow
        /// instead of the resolved column width.
        /// </summary>
        private bool _hostedInWizard;
        /// <summary>
        /// Separator between a flag count and the OptionsSet text: a single space, except under the
        /// zh-cn UI culture, which uses the localized Quantifier string. The culture is read once,
        /// when the instance is created.
        /// </summary>
        private string quantifier = Thread.CurrentThread.CurrentUICulture.Name.ToLower() != "zh-cn" ? " " : ixleVanCommonStrings.Quantifier;
        /// <summary>
        /// Label of the warning parent row; InitializeRow compares the first parent's label with it
        /// to recognise warning children.
        /// </summary>
        public string WARNING_ROW_ID = ixleVanCommonStrings.Warnings;
       

        // Used to tell whether the width has been set yet
        bool _columnWidthSet = false;
        // Track Child and Grandchild row indexes
        int _childIndex = -1;
        /// <summary>
        /// Last issued grandchild ID; like _childIndex it starts at -1 so the first issued value is
        /// 0.
        /// </summary>
        private int _gchildIndex = -1;

        /// <summary>
        /// Chains to the parameterless constructor first, so the grid is fully built and configured
        /// before the presenter is stored and the grid is bound to the DataSet.
        /// </summary>
        public JobSummaryView(PresenterBase presenter):this()
        {
            _presenter = presenter;

            // Bind grid to the DataSet DataSource
            summaryGrid.DataSource = dsObjSummary;
        }

        public JobSummaryView()
        {
            
            // Creates the DataSet, its relations and summaryGrid itself; every grid setting below
            // depends on summaryGrid existing, so this call must come first.
            InitializeComponent();
            // Column hiding and band settings wait for Load, where SetupBindings applies them.
            Load += View_Load;

            // Initialize Grid - Must Initialize first because other objects will use grid as a reference (i.e. Presenters)
            summaryGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            summaryGrid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            summaryGrid.DisplayLayout.BorderStyle = UIElementBorderStyle.None;
            summaryGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            summaryGrid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            summaryGrid.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            // Clicking selects the row rather than entering edit mode, replacing the designer's
            // EditAndSelectText. Combined with the select types set to None below, the grid
            // behaves as static text.
            summaryGrid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            summaryGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortSingle;
            summaryGrid.DisplayLayout.Override.HeaderAppearance.TextHAlign = HAlign.Left;
            summaryGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            summaryGrid.DisplayLayout.MaxRowScrollRegions = 1;
            summaryGrid.DisplayLayout.GroupByBox.Hidden = true;
            // AutoFixed sizing with multi-line cells lets InitializeRow give each wrapped row its
            // own height.
            summaryGrid.DisplayLayout.Override.RowSizing = RowSizing.AutoFixed;
            summaryGrid.DisplayLayout.Override.CellMultiLine = DefaultableBoolean.True;
            summaryGrid.DisplayLayout.Override.MaxSelectedRows = 0;
            summaryGrid.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.None;
            summaryGrid.DisplayLayout.Override.ExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
            summaryGrid.DisplayLayout.Override.SelectedCellAppearance.BackColor = SystemColors.Window;
            summaryGrid.DisplayLayout.Override.SelectTypeCell = SelectType.None;
            summaryGrid.DisplayLayout.Override.SelectTypeCol = SelectType.None;
            summaryGrid.DisplayLayout.Override.SelectTypeGroupByRow = SelectType.None;
            summaryGrid.DisplayLayout.Override.SelectTypeRow = SelectType.None;

            // Sizes wrapped rows and sets one column width as each row is created.
            summaryGrid.InitializeRow += new InitializeRowEventHandler(summaryGrid_InitializeRow);

            //used for expanded states of grid rows
            summaryGrid.AfterRowCollapsed += new RowEventHandler(summaryGrid_AfterRowClicked);
            // Collapse and expand share one handler, which snapshots every top-level row rather
            // than only the row that changed.
            summaryGrid.AfterRowExpanded += new RowEventHandler(summaryGrid_AfterRowClicked);
        }

        private void summaryGrid_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // Fallback wrap width. Warning rows always use it. Restore and Frequency rows use it
            // only when hosted in a wizard; outside a wizard they replace it with the value
            // column's resolved width.
            int cellWidth = 420;
            bool resize = false;

            // Set warning rows to be highlighted
            if (e.Row.Band.Index == 1 && !e.ReInitialize)
            {
                // Warning children are recognised by their parent, the first top-level row, whose
                // label cell (Cells[1], colParentName) equals WARNING_ROW_ID. They inherit that
                // row's back colour, which the template displays set to salmon.
                if (e.Row.ParentRow.Index == 0 && e.Row.ParentRow.Cells[1].Value.ToString() == WARNING_ROW_ID)
                {
                    e.Row.Appearance.BackColor = e.Row.ParentRow.Appearance.BackColor;
                    resize = true;
                }
                else if ((e.Row.Cells[2].Value.ToString() == ixleVanCommonStrings.Restore) | (e.Row.Cells[2].Value.ToString() == ixleVanCommonStrings.Frequency))
                {
                    // Use the column width for the wrapped text
                    if (!_hostedInWizard)
                    {
                        // Band 1 rows whose label (Cells[2], colChildName) is Restore or Frequency
                        // wrap against the real width of the value column (Cells[3],
                        // colChildValue), so the computed height matches what is drawn.
                        cellWidth = e.Row.Cells[3].Column.CellSizeResolved.Width;
                    }
                    // Rows raised again with ReInitialize skip this block, so each height is
                    // computed once. The parser measures the Cells[3] text in the grid font at
                    // cellWidth, and the row gets the total line height plus 2.
                    resize = true;
                }

                //perform row resize for warning, Restore and Frequency rows
                if (resize)
                {
                    // Determine space for row text
                    LineParser parser = new LineParser(e.Row.Cells[3].Text, summaryGrid.Font, cellWidth, CreateGraphics());

                    // Dynamically set cell height based on amount of text
                    e.Row.Height = parser.LinesHeight + 2;
                }

            }

            // Set custom widths on columns in job summary view
            if (!_columnWidthSet)
            {
                // _columnWidthSet is never reset, so only the first row ever initialised sets a
                // width. Its Cells[2] column becomes BandWidth wide: colParentValue if that row is
                // in band 0, colChildName if it is in band 1.
                e.Row.Cells[2].Column.Width = BandWidth;

                _columnWidthSet = true;
            }
        }

        private void summaryGrid_AfterRowClicked(object sender, RowEventArgs e)
        {
            // State is recorded only for job grids and only for changes the user makes, not for
            // ExpandAll's replay. A grid whose first row is the warning row is not a job grid, so
            // it keeps no state.
            if (_gridIsInactive && IsJobGrid())
            {
                // The list is rebuilt from scratch each time, so it always mirrors the current
                // rows: one flag for each top-level row whose IsExpandable is true, in the order
                // summaryGrid.Rows yields them.
                _jobGridState.Clear();

                foreach (UltraGridRow row in summaryGrid.Rows)
                {
                    if (row.IsExpandable)
                    {
                        _jobGridState.Add(row.IsExpanded);
                    }
                }
            }
        }
        protected virtual void ShowView(object sender, EventArgs e)
        {
            // Override this to initialize any logic or UI items in between View instantiation and Shown event.
        }
      

        private void View_Load(object sender, EventArgs e)
        {
            // Runs on Load; after this, warnings must be assigned again because SetupBindings
            // empties the list.
            SetupBindings();
        }

        /// <summary>
        /// Rebinds the grid and configures the three bands, hiding their ID columns. It indexes
        /// Bands[0] to Bands[2] directly, so it relies on the three bands built in
        /// InitializeComponent.
        /// </summary>
        private void SetupBindings()
        {
            // Bind grid to the DataSet DataSource
            summaryGrid.DataSource = dsObjSummary;

            // Define Bands
            summaryGrid.DisplayLayout.Bands[0].ColHeadersVisible = false;
            // Top-level rows and cells get no borders and cannot be selected; bands 1 and 2 follow
            // the same pattern below.
            summaryGrid.DisplayLayout.Bands[0].Override.BorderStyleRow = UIElementBorderStyle.None;
            summaryGrid.DisplayLayout.Bands[0].Override.BorderStyleCell = UIElementBorderStyle.None;
            summaryGrid.DisplayLayout.Bands[0].Override.SelectTypeRow = SelectType.None;

            summaryGrid.DisplayLayout.Bands[1].ColHeadersVisible = false;
            summaryGrid.DisplayLayout.Bands[1].Override.BorderStyleCell = UIElementBorderStyle.None;
            summaryGrid.DisplayLayout.Bands[1].Override.RowSizing = RowSizing.AutoFixed;
            summaryGrid.DisplayLayout.Bands[1].Override.SelectTypeRow = SelectType.None;

            // Hide ParentID column in band 1
            summaryGrid.DisplayLayout.Bands[1].Columns[0].Hidden = true;
            // Hide Child ID in band 1
            summaryGrid.DisplayLayout.Bands[1].Columns[1].Hidden = true;


            summaryGrid.DisplayLayout.Bands[2].ColHeadersVisible = false;
            summaryGrid.DisplayLayout.Bands[2].Override.BorderStyleCell = UIElementBorderStyle.None;
            summaryGrid.DisplayLayout.Bands[2].Override.RowSizing = RowSizing.AutoFixed;
            summaryGrid.DisplayLayout.Bands[2].Override.SelectTypeRow = SelectType.None;

            // Hide Child ID column in band 2
            summaryGrid.DisplayLayout.Bands[2].Columns[0].Hidden = true;
            // Hide Grand Child ID in band 2
            summaryGrid.DisplayLayout.Bands[2].Columns[1].Hidden = true;

            // Restores a solid outer border after the per-band settings.
            summaryGrid.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;

            // Warnings assigned before Load are discarded here; the template displays read the
            // list later, at display time.
            DisplayWarningMessage.Clear();
        }

        #region View Methods
        private void DisplayJobTaskSummary(JobTaskDTO jobTaskDTO)
        {
            // A null task leaves the grid as it is.
            if (jobTaskDTO != null)
            {
                try
                {
                    // BeginUpdate suspends painting while rows are added; the finally block
                    // ensures EndUpdate runs even if adding a row throws.
                    summaryGrid.BeginUpdate();

                    // for CR:206299
                    summaryGrid.DisplayLayout.Bands[0].Columns[1].Width = BandWidth;

                    // Add row to Display next to parent
                    dsObjSummary.Tables[parentTable].Rows.Add(new object[] { 0, ixleVanCommonStrings.Task, jobTaskDTO.MachineName });

                    // The task is a single parent row with ID 0, so all of its detail rows become
                    // children of that row.
                    AddTaskSummary(jobTaskDTO, 0);
                    summaryGrid.DisplayLayout.Bands[1].Columns[0].Hidden = true;
                }
                finally
                {
                    summaryGrid.EndUpdate();
                }
            }
        }
        private void DisplayJobSummary(JobDTO jobDTO)
        {
            if (jobDTO != null)
            {
                try
                {
                    summaryGrid.BeginUpdate();

                    // for CR:206299
                    summaryGrid.DisplayLayout.Bands[0].Columns[1].Width = BandWidth;

                    // Shows only the three job-level rows; unlike
                    // DisplayJobWithAllChildTaskSummary, no task rows are added.
                    AddJobInfo(jobDTO);
                    summaryGrid.DisplayLayout.Bands[1].Columns[0].Hidden = true;

                }
                finally
                {
                    summaryGrid.EndUpdate();
                }
            }

        
        }

        /// <summary>
        /// Appends the task's detail rows as children of parent ID rowIndex. That parent row should
        /// already exist, because the foreign key on ChildTable links colParentID to ParentTable.
        /// Each row draws a fresh ID from ChildIndex.
        /// </summary>
        private void AddTaskSummary(JobTaskDTO jobTaskDTO, int rowIndex)
{
if (jobTaskDTO != null)
{


    // Add row for Child rows
    dsObjSummary.Tables[childTable].Rows.Add(new object[] { rowIndex, ChildIndex, ixleVanCommonStrings.Type, ReadableDescriptionAttribute.GetFriendlyName(jobTaskDTO.TaskType) });

    // DateTime.MinValue marks a time that was never set and is shown as an empty cell. The cast to
    // object lets both branches of the conditional share one type.
    dsObjSummary.Tables[childTable].Rows.Add(new object[] { rowIndex, ChildIndex, ixleVanCommonStrings.StartTime, jobTaskDTO.StartedOn.Equals(DateTime.MinValue)==true ? String.Empty:(object)jobTaskDTO.StartedOn});
    dsObjSummary.Tables[childTable].Rows.Add(new object[] { rowIndex, ChildIndex, ixleVanCommonStrings.EndTime, jobTaskDTO.FinishedOn.Equals(DateTime.MinValue)==true ? String.Empty:(object)jobTaskDTO.FinishedOn });
    // The result status is shown only once the task has finished; any other state shows NotSet.
    if (jobTaskDTO.Status.State.Equals(TaskStateTypes.Finished))
    {
        dsObjSummary.Tables[childTable].Rows.Add(new object[] { rowIndex, ChildIndex, ixleVanCommonStrings.Status, ReadableDescriptionAttribute.GetFriendlyName(jobTaskDTO.Status.Status) });
    }
    else
    {
        dsObjSummary.Tables[childTable].Rows.Add(new object[] { rowIndex, ChildIndex, ixleVanCommonStrings.Status, ixleVanCommonStrings.NotSet });
    }
    dsObjSummary.Tables[childTable].Rows.Add(new object[] { rowIndex, ChildIndex, ixleVanCommonStrings.State, ReadableDescriptionAttribute.GetFriendlyName(jobTaskDTO.Status.State) });

    // Add error message from the status if applicable
    if (jobTaskDTO.Status != null && !string.IsNullOrEmpty(jobTaskDTO.Status.Error))
    {
        // The Messages row appears only when the status carries a non-empty error text.
        dsObjSummary.Tables[childTable].Rows.Add(new object[] { rowIndex, ChildIndex, ixleVanCommonStrings.Messages, jobTaskDTO.Status.Error });
    }

    // Type-specific rows follow the common ones under the same parent ID.
    this.AddTaskTypeSpecificInformation(jobTaskDTO, rowIndex);
}
}
        #endregion

        #region public - private
        //This function used to verify that this is a job-based grid
        private bool IsJobGrid()
        {
            // A grid counts as a job grid when its first top-level row has the Name label in
            // Cells[1]. That holds for the job displays and for template displays without
            // warnings; when warnings exist, the warning row comes first instead.
            if (summaryGrid.Rows.Count > 0 && summaryGrid.Rows[0].Cells.Count > 1 && summaryGrid.Rows[0].Cells[1].Value.ToString() == ixleVanCommonStrings.Name)
                return true;
            return false;
        }
        #endregion

        /// <summary>
        /// Write-only; layout is suspended around the change so the border is applied in one pass.
        /// </summary>
        public System.Drawing.Color BorderColor
        {
            set
            {
                summaryGrid.SuspendLayout();
                summaryGrid.DisplayLayout.Appearance.BorderColor = value;
                summaryGrid.ResumeLayout();
            }
        }

        /// <summary>
        /// Read by addRecurrenceScheduleSummary, so it affects the on-demand text only if set
        /// before a template is shown.
        /// </summary>
        public bool RunNow { get; set; }

        /// <summary>
        /// Read at display time, so a new value takes effect on the next display or row
        /// initialisation.
        /// </summary>
        public int BandWidth
        {
            get { return _bandWidth; }
            set { _bandWidth = value; }
        }

        /// <summary>
        /// Must be assigned before a backup template is shown for its excluded VMs to be listed.
        /// </summary>
        public List<VirtualMachineNodeDTO> VirtualMachines
        {
            get { return virtualMachines; }
            set { virtualMachines = value; }
        }

        public void ExpandAll(bool expandAllLevels)
        {
            //Are we dealing with the job grid?
            if (IsJobGrid())
            {
                // Suspends state capture for the replay below.
                _gridIsInactive = false;

                //Restore grid from last used configuration?
                if(_jobGridState == null || _jobGridState.Count<1)
                {
                    // No saved state yet, so rows expand by the grid's default rule.
                    summaryGrid.ExpandGridRows(expandAllLevels);
                }
                else
                {
                    int count = 0; //we track the count because new items could be added to the job after last use
                    foreach (UltraGridRow row in summaryGrid.Rows)
                    {
                        if (row.IsExpandable)
                        {
                            // If the saved state is shorter than the current row list, the
                            // remaining rows keep whatever state they already have.
                            if (count >= _jobGridState.Count)
                                break;

                            // ExpandAll and CollapseAll act on the row and all its descendants, so
                            // one saved flag opens or closes a whole subtree.
                            if (_jobGridState[count] == true)
                                row.ExpandAll();
                            else
                                row.CollapseAll();
                            count++;
                        }
                    }
                }
                // Capture is re-enabled so later user clicks are recorded again.
                _gridIsInactive = true;
            }
            //If not, expand the grid normally
            else
            {
                // Grids that are not job grids, such as one with a warning row first, always use
                // the default expansion.
                summaryGrid.ExpandGridRows(expandAllLevels);
            }
        }

        #region IJobSummaryView Members

        public void ShowJobTaskDetail(JobTaskDTO jobTaskDTO)
        {
            if (jobTaskDTO != null)
            {
                // Clear current
                Clear();

                // The grid was cleared just above, so the task display starts from empty tables.
                DisplayJobTaskSummary(jobTaskDTO);
            }
        }

        public void ShowJobTemplateDetail(JobTemplateDTO jobTemplateDTO, bool inWizard)
        {
            // A default Guid makes the three-argument overload treat the job as unsaved, so the
            // remembered expansion state is always reset.
            this.ShowJobTemplateDetail(jobTemplateDTO, inWizard, new Guid()); //placing empty Guid
        }

        /// <summary>
        /// Publish JobTemplate to be viewed in Selected grid.
        /// </summary>
        /// <param name="jobTemplateDTO"></param>
        public void ShowJobTemplateDetail(JobTemplateDTO jobTemplateDTO, bool inWizard, Guid jobID)
        {
            
            // A null template leaves both the grid and the saved expansion state untouched.
            if (jobTemplateDTO != null)
            {
                
                //Used to determine if this a new job, or already saved job
                if (_jobGridID != jobID || _jobGridID == new Guid())
                {
                    // The same saved ID keeps _jobGridState, so showing that job again restores
                    // the rows the user had open; a new ID or an unsaved job starts fresh.
                    _jobGridID = jobID;
                    _jobGridState.Clear();
                }

                // Clear current
                Clear();

                // Stored before any rows are added, because InitializeRow reads it while the
                // display runs.
                this._hostedInWizard = inWizard;

                // Dispatches on the runtime type; anything that is neither a backup nor a
                // replication template is passed on as a restore template.
                if (jobTemplateDTO is BackupJobTemplateDTO)
                    DisplayBackupTemplateSummary(jobTemplateDTO as BackupJobTemplateDTO);
                else if(jobTemplateDTO is ReplicationJobTemplateDTO)
                    DisplayReplicationTemplateSummary(jobTemplateDTO as ReplicationJobTemplateDTO);
                else
                    DisplayRestoreTemplateSummary(jobTemplateDTO as RestoreJobTemplateBaseDTO);
            }
        }

        public void AddRunNow()
        {
            // The row count serves both as the new row's parent ID and, minus one, as the index of
            // the last row, so at least one parent row must already exist.
            int parentRowIndex = dsObjSummary.Tables[parentTable].Rows.Count;

            // Add Run Now only once
            if (dsObjSummary.Tables[parentTable].Rows[parentRowIndex - 1].ItemArray[1].ToString() != ixleVanCommonStrings.RunningJobNow)
            {
                dsObjSummary.Tables[parentTable].Rows.Add(new object[] { parentRowIndex, ixleVanCommonStrings.RunningJobNow });
            }
            else
            {
                // A second call removes the RunningJobNow row the first call added, so successive
                // calls toggle it. The row is detected only while it is still the last parent row.
                dsObjSummary.Tables[parentTable].Rows.RemoveAt(parentRowIndex - 1);
            }
        }

        /// <summary>
        /// Clear the Selected Source View.
        /// </summary>
        public void Clear()
        {
            // Painting is suspended while all three tables are emptied; the child and grandchild
            // counters keep counting from where they were.
            summaryGrid.BeginUpdate();
            // Clear bottom up to delete relations as well 
            dsObjSummary.Tables[grandChildTable].Clear();
            dsObjSummary.Tables[childTable].Clear();
            // ParentTable is emptied last; clearing it while ChildTable still held rows pointing
            // at it would conflict with the Relation1 foreign key.
            dsObjSummary.Tables[parentTable].Clear();
            summaryGrid.EndUpdate();
        }

        public List<string> DisplayWarningMessage
        {
            // The setter replaces the list instance; the displays read whichever list is assigned
            // when they run.
            get { return this._warningMessages; }
            set { this._warningMessages = value; }
        }

        #endregion

        private void AddTaskTypeSpecificInformation(JobTaskDTO jobTaskDTO, int index)
        {
            // Backup details need both the runtime type and the TaskType value to agree; otherwise
            // the restore branch is tried.
            BackupJobTaskDTO backupJobTask = jobTaskDTO as BackupJobTaskDTO;
            if (backupJobTask != null && jobTaskDTO.TaskType.Equals(TaskTypes.Backup))
            {
                string repositoryName = string.Empty;
                string sourceName = jobTaskDTO.MachineName;
                dsObjSummary.Tables[childTable].Rows.Add(new object[] { index, ChildIndex, ixleVanCommonStrings.Source, sourceName});

                if (backupJobTask.DestinationRepositoryName != null)
                {
                    repositoryName = backupJobTask.DestinationRepositoryName;
                }

                // A null or empty repository name is shown as UnknownRepository.
                dsObjSummary.Tables[childTable].Rows.Add(new object[] { index, ChildIndex, ixleVanCommonStrings.Repository, repositoryName.Equals(string.Empty) ? ixleVanCommonStrings.UnknownRepository : repositoryName});
            }
            else
            {
                RestoreJobTaskDTO restoreJobTask = jobTaskDTO as RestoreJobTaskDTO;
                // Restore details need a target save point; without one, the task shows only its
                // common rows.
                if (restoreJobTask != null && jobTaskDTO.TaskType.Equals(TaskTypes.Restore) && restoreJobTask.TargetVMSavePoint != null)
                {
                    if (restoreJobTask.TargetVMSavePoint.Repository != null)
                    {
                        // The Source value reads the repository name, then "->", then the saved
                        // machine name.
                        string repoAndVm = string.Format("{0}{1}{2}", restoreJobTask.TargetVMSavePoint.Repository.Name, "->", restoreJobTask.TargetVMSavePoint.SavePoint.MachineName);
                        dsObjSummary.Tables[childTable].Rows.Add(new object[] { index, ChildIndex, ixleVanCommonStrings.Source, repoAndVm });
                    }
                    // Disks and networks become grandchildren of the last child row added. That is
                    // the Source row when a repository exists, and otherwise the last common task
                    // row.
                    if (restoreJobTask.TargetVMSavePoint.RestoreDisks != null)
                        AddRestoreDisksSummary(_childIndex, restoreJobTask.TargetVMSavePoint.RestoreDisks);

                    if (restoreJobTask.TargetVMSavePoint.NetworkMapping != null)
                        AddRestoreNetworksSummary(_childIndex, restoreJobTask.TargetVMSavePoint.NetworkMapping);

                    if (restoreJobTask.TargetVMSavePoint.SavePoint != null)
                    {
                        // Destination prefers the task's own inventory source name and falls back
                        // to the save point's.
                        string sourceName = string.Empty; 
                        if(restoreJobTask.InventorySourceName != null)
                        {
                            sourceName = restoreJobTask.InventorySourceName;
                        }
                        else
                        {
                            sourceName = restoreJobTask.TargetVMSavePoint.SavePoint.InventorySourceName;
                        }
                        dsObjSummary.Tables[childTable].Rows.Add(new object[] { index, ChildIndex, ixleVanCommonStrings.Destination, sourceName });
                        dsObjSummary.Tables[childTable].Rows.Add(new object[] { index, ChildIndex, ixleVanCommonStrings.VMName, restoreJobTask.TargetVMSavePoint.SavePoint.MachineName});
                        // Sizes are stored as strings, so the value column shows them exactly as
                        // ToString formats them.
                        dsObjSummary.Tables[childTable].Rows.Add(new object[] { index, ChildIndex, ixleVanCommonStrings.OriginalVMSizeMB, restoreJobTask.TargetVMSavePoint.SavePoint.SizeInMbOriginal.ToString() });
                        dsObjSummary.Tables[childTable].Rows.Add(new object[] { index, ChildIndex, ixleVanCommonStrings.StoredVMSizeMB, restoreJobTask.TargetVMSavePoint.SavePoint.SizeInMbStored.ToString() });
                        dsObjSummary.Tables[childTable].Rows.Add(new object[] { index, ChildIndex, ixleVanCommonStrings.SpaceSavingTechnologyUsed, ReadableDescriptionAttribute.GetFriendlyName(restoreJobTask.TargetVMSavePoint.SavePoint.SpaceSavingTechTypeID) });
                    }
                }
            }
        }

        /// <summary>
        /// Adds the three job-level parent rows with fixed IDs 0, 1 and 2. Because colParentID is
        /// unique, it must run on an empty ParentTable.
        /// </summary>
        private void AddJobInfo(JobDTO jobDTO)
        {
            dsObjSummary.Tables[parentTable].Rows.Add(new object[] { 0, ixleVanCommonStrings.Name, jobDTO.Name});

            dsObjSummary.Tables[parentTable].Rows.Add(new object[] { 1, ixleVanCommonStrings.Description, jobDTO.Description});

            // The job type is shown through its friendly name rather than the raw enum name.
            dsObjSummary.Tables[parentTable].Rows.Add(new object[] { 2, ixleVanCommonStrings.Type, ReadableDescriptionAttribute.GetFriendlyName(jobDTO.JobType)});
        }

        //used to display singles for the task of job
        private void DisplayJobWithAllChildTaskSummary(JobDTO jobDTO)
        {
            if (jobDTO != null)
            {
                try
                {
                    summaryGrid.BeginUpdate();

                    // for CR:206299
                    summaryGrid.DisplayLayout.Bands[0].Columns[1].Width = BandWidth;

                    AddJobInfo(jobDTO);

                    //if job is attached with task, print them
                    if (jobDTO.JobTasks.Count > 0)
                    {
                        // Parent ID 3 follows the three job rows, and every task's rows hang under
                        // this one Job tasks row. Two tasks, each with five common rows, give it
                        // at least ten children.
                        dsObjSummary.Tables[parentTable].Rows.Add(new object[] { 3, ixleVanCommonStrings.JobTasks, jobDTO.Name });

                        foreach (JobTaskDTO jobTaskDTO in jobDTO.JobTasks)
                        {
                            AddTaskSummary(jobTaskDTO, 3);
                        }
                    }

                    summaryGrid.DisplayLayout.Bands[1].Columns[0].Hidden = true;

                }
                finally
                {
                    summaryGrid.EndUpdate();
                }
            }
        }

        #region DisplayTemplateSummary Methods
        /// <summary>
        /// Load Selected grid with Backup Template job information.
        /// </summary>
        /// <param name="backupJobTemplateDTO"></param>
        private void DisplayBackupTemplateSummary(BackupJobTemplateDTO backupJobTemplateDTO)
        {
            summaryGrid.BeginUpdate();
            // Parent IDs below are fixed slots 0 to 9 shifted by startOffset. Optional sections
            // that add nothing leave their slot unused, which is allowed because IDs only need to
            // be unique and to match their children.
            int startOffset = 0;
            // Top-level rows may grow to at most twelve lines of text.
            summaryGrid.DisplayLayout.Bands[0].Override.RowSizingAutoMaxLines = 12;

            if (DisplayWarningMessage.Count > 0)
            {
                startOffset = 1;
                // The warning row takes ID 0 and pushes every later slot down by one. Its value is
                // the localized Count text, a semicolon and the number; three warnings give
                // Count;3.
                dsObjSummary.Tables[parentTable].Rows.Add(new object[] { 0, WARNING_ROW_ID, ixleVanCommonStrings.Count + ";" + DisplayWarningMessage.Count });
                // Colours grid row 0, which is the warning row; InitializeRow copies this colour
                // onto the warning children.
                summaryGrid.DisplayLayout.Rows[0].Appearance.BackColor = System.Drawing.Color.Salmon;

                foreach (string warningMessage in DisplayWarningMessage)
                {
                    // Each warning is a child of ID 0 with a blank label; InitializeRow wraps its
                    // text at the fixed width.
                    dsObjSummary.Tables[childTable].Rows.Add(new object[] { 0, ChildIndex, "", warningMessage });
                }
            }

            dsObjSummary.Tables[parentTable].Rows.Add(new object[] { 0 + startOffset, ixleVanCommonStrings.Name, backupJobTemplateDTO.Name });
            dsObjSummary.Tables[parentTable].Rows.Add(new object[] { 1 + startOffset, ixleVanCommonStrings.Description, backupJobTemplateDTO.Description });
            dsObjSummary.Tables[parentTable].Rows.Add(new object[] { 2 + startOffset, ixleVanCommonStrings.InventoryNode, backupJobTemplateDTO.InventoryNodeName });

            // Only excluded VMs found in VirtualMachines are listed, so the count in the parent
            // row is the number of matches, not the number of UUIDs in the template.
            List<VirtualMachineNodeDTO> excludedVms = this.getExcludedVms(backupJobTemplateDTO);
            if (excludedVms.Count > 0)
            {
                dsObjSummary.Tables[parentTable].Rows.Add(new object[] { 3 + startOffset, ixleVanCommonStrings.ExcludedVirtualMachines, ixleVanCommonStrings.Count + "=" + excludedVms.Count });
                foreach (VirtualMachineNodeDTO virtualMachine in excludedVms)
                {
                    // These child rows supply only three values, so the VM name lands in the label
                    // column and the value column stays empty.
                    dsObjSummary.Tables[childTable].Rows.Add(new object[] { 3 + startOffset, ChildIndex, virtualMachine.Name });
                }
            }

            if (backupJobTemplateDTO.IncludedRepositories.Count > 0)
            {
                // Only the first included repository is shown, with its type and formatted path as
                // children.
                dsObjSummary.Tables[parentTable].Rows.Add(new object[] { 4 + startOffset, ixleVanCommonStrings.Repositories, backupJobTemplateDTO.IncludedRepositories[0].Name });
                dsObjSummary.Tables[childTable].Rows.Add(new object[] { 4 + startOffset, ChildIndex, ixleVanCommonStrings.Type, ReadableDescriptionAttribute.GetFriendlyName(backupJobTemplateDTO.IncludedRepositories[0].Type) });
                dsObjSummary.Tables[childTable].Rows.Add(new object[] { 4 + startOffset, ChildIndex, ixleVanCommonStrings.Location, backupJobTemplateDTO.IncludedRepositories[0].FormattedPath });
            }

            // A count of zero or less means keep all; a count of 5 gives Retain 5 savepoints in
            // the localized words.
            string retentionLabel = ixleVanCommonStrings.Retain + " " + (backupJobTemplateDTO.RetentionPolicySavePoints > 0 ? backupJobTemplateDTO.RetentionPolicySavePoints.ToString() : ixleVanCommonStrings.All) + " " + ixleVanCommonStrings.SavepointsLower; 
            dsObjSummary.Tables[parentTable].Rows.Add(new object[] { 5 + startOffset, ixleVanCommonStrings.RetentionPolicy, retentionLabel});
            
            // Add the Space Saving Tech to the root
            this.addSpaceSavingTechSummary(6 + startOffset, backupJobTemplateDTO);

            // Add recurrence schedule to view
            this.addRecurrenceScheduleSummary(backupJobTemplateDTO, (7 + startOffset));

            // Add transport to view
            this.addTransportSummary(8 + startOffset, backupJobTemplateDTO);

            // Add and format the Backup Flags summary
            this.addBackupFlagSummary(9 + startOffset, backupJobTemplateDTO);

            // Hide the ID column
            summaryGrid.DisplayLayout.Bands[1].Columns[0].Hidden = true;

            //Expand all groups.
            this.ExpandAll(false);

            // Suppress the header context menu
            this.summaryGrid.SuppressGridContextMenu = true;
            summaryGrid.EndUpdate();
        }

        /// <summary>
        /// Load Selected grid with Replication Template job information.
        /// </summary>
        /// <param name="replicationJobTemplateDTO"></param>
        private void DisplayReplicationTemplateSummary(ReplicationJobTemplateDTO replicationJobTemplateDTO)
        {
            // Painting stays suspended until EndUpdate at the end of the method.
            summaryGrid.BeginUpdate();
            int startOffset = 0;
            summaryGrid.DisplayLayout.Bands[0].Override.RowSizingAutoMaxLines = 12;

            if (DisplayWarningMessage.Count > 0)
            {
                startOffset = 1;
                // The warning count here is separated by a space, where the backup and restore
                // displays use a semicolon.
                dsObjSummary.Tables[parentTable].Rows.Add(new object[] { 0, WARNING_ROW_ID, ixleVanCommonStrings.Count + " " + DisplayWarningMessage.Count });
                summaryGrid.DisplayLayout.Rows[0].Appearance.BackColor = System.Drawing.Color.Salmon;
                
                foreach (string warningMessage in DisplayWarningMessage)
                {
                    dsObjSummary.Tables[childTable].Rows.Add(new object[] { 0, ChildIndex, "", warningMessage });
                }
            }

            dsObjSummary.Tables[parentTable].Rows.Add(new object[] { 0 + startOffset, ixleVanCommonStrings.Name, replicationJobTemplateDTO.Name });
            dsObjSummary.Tables[parentTable].Rows.Add(new object[] { 1 + startOffset, ixleVanCommonStrings.Description, replicationJobTemplateDTO.Description });
            // Slots 2 to 5 are plain name/value rows with no children.
            dsObjSummary.Tables[parentTable].Rows.Add(new object[] { 2 + startOffset, ixleVanCommonStrings.InventoryNode, replicationJobTemplateDTO.InventoryNodeName });
            dsObjSummary.Tables[parentTable].Rows.Add(new object[] { 3 + startOffset, ixleVanCommonStrings.SourceHost, replicationJobTemplateDTO.SourceHostName });
            dsObjSummary.Tables[parentTable].Rows.Add(new object[] { 4 + startOffset, ixleVanCommonStrings.TargetHost, replicationJobTemplateDTO.TargetHostName });
            dsObjSummary.Tables[parentTable].Rows.Add(new object[] { 5 + startOffset, ixleVanCommonStrings.TargetDatastore, replicationJobTemplateDTO.PrimaryTargetDatastoreName });

            // Add replication type summary
            this.AddReplicationTypeSummary(6 + startOffset, replicationJobTemplateDTO);
            // Add recurrence schedule to view
            this.addRecurrenceScheduleSummary(replicationJobTemplateDTO, (7 + startOffset));

            // Add and format the Replication Flags summary
            this.AddReplicationFlagSummary(8 + startOffset, replicationJobTemplateDTO);

            // Add and format the Replication VA summary
            this.AddReplicationVirtualApplianceSummary(9 + startOffset, replicationJobTemplateDTO);

            // Hide the ID column
            summaryGrid.DisplayLayout.Bands[1].Columns[0].Hidden = true;

            //Expand all groups.
            this.ExpandAll(false);

            // Suppress the header context menu
            this.summaryGrid.SuppressGridContextMenu = true;
            summaryGrid.EndUpdate();
        }

        /// <summary>
        /// Add the virtual appliance summary when a virtual appliance is selected
        /// </summary>
        private void AddReplicationVirtualApplianceSummary(int parentRowIndex, ReplicationJobTemplateDTO replicationJobTemplateDTO)
        {
            // No row is added unless an appliance transport is selected, which leaves slot 9
            // unused.
            if (VaTransportFailoverSummary.IsVaTypeSelected(replicationJobTemplateDTO))
            {
                dsObjSummary.Tables[parentTable].Rows.Add(new object[] { parentRowIndex, ixleVanCommonStrings.VirtualApplianceLabel, VaTransportFailoverSummary.GetTransportFailoverString(replicationJobTemplateDTO) });
                // Each appliance row reads its name, On, and the matching host. A missing
                // appliance name drops only its own row.
                if(replicationJobTemplateDTO.SourceVAName != null)
                {
                    dsObjSummary.Tables[childTable].Rows.Add(new object[] { parentRowIndex, ChildIndex, "", replicationJobTemplateDTO.SourceVAName + " " + ixleVanCommonStrings.On + " " + replicationJobTemplateDTO.SourceHostName });
                }
                if(replicationJobTemplateDTO.TargetVAName != null)
                {
                    dsObjSummary.Tables[childTable].Rows.Add(new object[] { parentRowIndex, ChildIndex, "", replicationJobTemplateDTO.TargetVAName + " " + ixleVanCommonStrings.On + " " + replicationJobTemplateDTO.TargetHostName });
                }
            }
        }

        /// <summary>
        /// Always adds exactly one parent row, holding the friendly name of the replication
        /// technology.
        /// </summary>
        private void AddReplicationTypeSummary(int parentRowIndex, ReplicationJobTemplateDTO replicationJobTemplateDTO)
        {
            dsObjSummary.Tables[parentTable].Rows.Add(new object[] { parentRowIndex, ixleVanCommonStrings.ReplicationType , ReadableDescriptionAttribute.GetFriendlyName(replicationJobTemplateDTO.ReplicationTechnologyType)});
        }

        /// <summary>
        /// Adds the Space Saving tech activated plus details to the root
        /// </summary>
        /// <param name="parentRowIndex"></param>
        /// <param name="backupJobTemplateDTO"></param>
        private void addSpaceSavingTechSummary(int parentRowIndex, BackupJobTemplateDTO backupJobTemplateDTO)
        {
            // None gets a single row with no children.
            if (backupJobTemplateDTO.SpaceSavingTechnologyTypes == SpaceSavingTechnologyTypes.None)
            {
                dsObjSummary.Tables[parentTable].Rows.Add(new object[] { parentRowIndex, ixleVanCommonStrings.SpaceSavingTechnology, ixleVanCommonStrings.NoSpaceSavingTechnology });
            }
            else
            {
                dsObjSummary.Tables[parentTable].Rows.Add(new object[] { parentRowIndex, ixleVanCommonStrings.SpaceSavingTechnology, ReadableDescriptionAttribute.GetFriendlyName(backupJobTemplateDTO.SpaceSavingTechnologyTypes) });

                // -1 means no count limit and is shown as Forever; any other value is shown as it
                // is.
                if (backupJobTemplateDTO.SpaceSavingCountThreshold == -1)
                {
                    dsObjSummary.Tables[childTable].Rows.Add(new object[] { parentRowIndex, ChildIndex, ixleVanCommonStrings.ThresholdCount, ixleVanCommonStrings.Forever });
                }
                else
                {
                    dsObjSummary.Tables[childTable].Rows.Add(new object[] { parentRowIndex, ChildIndex, ixleVanCommonStrings.ThresholdCount, backupJobTemplateDTO.SpaceSavingCountThreshold });
                }

                // The size threshold applies only to Differential and is shown as a percentage, so
                // 20 becomes 20%.
                if (backupJobTemplateDTO.SpaceSavingTechnologyTypes == SpaceSavingTechnologyTypes.Differential)
                {
                    dsObjSummary.Tables[childTable].Rows.Add(new object[] { parentRowIndex, ChildIndex, ixleVanCommonStrings.ThresholdSize, backupJobTemplateDTO.SpaceSavingPercentSizeThreshold + "%" });
                }
            }
        }

        /// <summary>
        /// Adds the Backup Flag to the root - results in a count of flags -> Array of the Backup flags added to the root
        /// </summary>
        /// <param name="parentRowIndex"></param>
        /// <param name="backupJobTemplateDTO"></param>
        private void addBackupFlagSummary(int parentRowIndex, BackupJobTemplateDTO backupJobTemplateDTO)
        {
            // NoFlags gets one row with its friendly name and no children.
            if (backupJobTemplateDTO.Flags == BackupFlagTypes.NoFlags)
            {
                dsObjSummary.Tables[parentTable].Rows.Add(new object[] { parentRowIndex, ixleVanCommonStrings.OptionFlags, ReadableDescriptionAttribute.GetFriendlyName(BackupFlagTypes.NoFlags) });
            }
            else
            {
                string[] splitFlags;
                // We did this so we can added it in mass to the array, saves a lot of messy looping with if statements
                if (backupJobTemplateDTO.Flags == EnumHelper<BackupFlagTypes>.AllFlags)
                {
                    // AllFlags is expanded into every named member except NoFlags and the
                    // all-flags value itself, so the count reflects individual options rather than
                    // one combined name.
                    List<string> all = new List<string>();

                    foreach (BackupFlagTypes backupFlag in System.Enum.GetValues(typeof(BackupFlagTypes)))
                    {
                        if (backupFlag != BackupFlagTypes.NoFlags && backupFlag != EnumHelper<BackupFlagTypes>.AllFlags)
                        {
                            all.Add(backupFlag.ToString());
                        }
                    }

                    splitFlags = all.ToArray();
                }
                else
                {
                    // Else we just process them one at a time
                    splitFlags = backupJobTemplateDTO.Flags.ToString().Split(new char[] { ',' });
                }

                // For any other combination, the enum's ToString gives comma-separated names such
                // as "A, B". That splits into two entries, the second with a leading space. The
                // parent value is the entry count, the quantifier and OptionsSet, so 2 plus a
                // space plus the OptionsSet text.
                dsObjSummary.Tables[parentTable].Rows.Add(new object[] { parentRowIndex, ixleVanCommonStrings.OptionFlags, splitFlags.Length + this.quantifier + ixleVanCommonStrings.OptionsSet });

                foreach (string flag in splitFlags)
                {
                    //need to parse the flags
                    FieldInfo fi = typeof(BackupFlagTypes).GetField(flag.Trim());
                    // Each name is turned back into its enum value through the public static field
                    // of that name, and the friendly description is then read from that value. The
                    // lookup needs the exact member name, which is why the entry is trimmed first.
                    BackupFlagTypes backupFlag = (BackupFlagTypes)fi.GetValue(null);
                    dsObjSummary.Tables[childTable].Rows.Add(new object[] { parentRowIndex, ChildIndex, "", ReadableDescriptionAttribute.GetFriendlyName(backupFlag) });
                }
            }
        }

        /// <summary>
        /// Adds the Replication Flag to the root - results in a count of flags -> Array of the Replication flags added to the root
        /// </summary>
        /// <param name="parentRowIndex"></param>
        /// <param name="replicationJobTemplateDTO"></param>
        private void AddReplicationFlagSummary(int parentRowIndex, ReplicationJobTemplateDTO replicationJobTemplateDTO)
        {
            // NoFlags gets one row with its friendly name and no children.
            if (replicationJobTemplateDTO.Flags == ReplicationFlagTypes.NoFlags)
            {
                dsObjSummary.Tables[parentTable].Rows.Add(new object[] { parentRowIndex, ixleVanCommonStrings.OptionFlags, ReadableDescriptionAttribute.GetFriendlyName(ReplicationFlagTypes.NoFlags) });
            }
            else
            {
                string[] splitFlags;
                // We did this so we can added it in mass to the array, saves a lot of messy looping with if statements
                if (replicationJobTemplateDTO.Flags == EnumHelper<ReplicationFlagTypes>.AllFlags)
                {
                    // Builds the full list of individual options from the enum when every flag is
                    // set.
                    List<string> all = new List<string>();
                    // iterate through all values and add them to our messy array 
                    foreach (ReplicationFlagTypes replicationFlag in System.Enum.GetValues(typeof(ReplicationFlagTypes)))
                    {
                        if (replicationFlag != ReplicationFlagTypes.NoFlags && replicationFlag != EnumHelper<ReplicationFlagTypes>.AllFlags)
                        {
                            all.Add(replicationFlag.ToString());
                        }
                    }

                    splitFlags = all.ToArray();
                }
                else
                {
                    // Else we just process them one at a time
                    splitFlags = replicationJobTemplateDTO.Flags.ToString().Split(new char[] { ',' });
                    // AutomatedTransport and CompareLayout are dropped from a partial combination
                    // before counting, so they add no child row and do not raise the count; the
                    // AllFlags branch above does not filter them.
                    splitFlags = new List<string>(splitFlags).FindAll(x => !x.Trim().Equals("AutomatedTransport") &&
                                                                           !x.Trim().Equals("CompareLayout")).ToArray();
                }

                // Same format as the backup summary: entry count, quantifier and OptionsSet.
                dsObjSummary.Tables[parentTable].Rows.Add(new object[] { parentRowIndex, ixleVanCommonStrings.OptionFlags, splitFlags.Length + this.quantifier + ixleVanCommonStrings.OptionsSet });

                foreach (string flag in splitFlags)
                {
                    //need to parse the flags
                    FieldInfo fi = typeof(ReplicationFlagTypes).GetField(flag.Trim());
                    // Same field-name lookup as in the backup summary, resolving each trimmed name
                    // to its ReplicationFlagTypes value.
                    ReplicationFlagTypes backupFlag = (ReplicationFlagTypes)fi.GetValue(null);
                    dsObjSummary.Tables[childTable].Rows.Add(new object[] { parentRowIndex, ChildIndex, "", ReadableDescriptionAttribute.GetFriendlyName(backupFlag) });
                }
            }
        }

        /// <summary>
        /// Gets the formatted excluded VMs
        /// </summary>
        /// <param name="backupJobTemplateDTO"></param>
        /// <returns></returns>
        private List<VirtualMachineNodeDTO> getExcludedVms(BackupJobTemplateDTO backupJobTemplateDTO)
        {
            // Output follows the order of VirtualMachines, and the inner break adds each VM at
            // most once even if its UUID is listed twice. A missing VM list or no excluded UUIDs
            // gives an empty list.
            List<VirtualMachineNodeDTO> vmNodeDTOs = new List<VirtualMachineNodeDTO>();
            if (backupJobTemplateDTO.ExcludedVms.Count > 0 && this.virtualMachines != null) 
            {
                foreach(VirtualMachineNodeDTO vmNodeDTO in this.virtualMachines)
                {
                    foreach(string vmNodeUuid in backupJobTemplateDTO.ExcludedVms)
                    {
                        // UUIDs are compared as exact, case-sensitive strings.
                        if(vmNodeUuid == vmNodeDTO.UUID)
                        {
                            vmNodeDTOs.Add(vmNodeDTO);
                            break;
                        }
                    }
                    
                }
            }
            return vmNodeDTOs;
        }

        private void addTransportSummary(int parentRowIndex, JobTemplateDTO jobTemplateDTO)
        {
            TransportConfigurationDTO transportConfigurationDTO = null;

            // Only restore and backup templates carry a transport configuration here; any other
            // type, or a null configuration, adds nothing and leaves the slot empty.
            if (jobTemplateDTO is RestoreJobTemplateDTO)
            {
                transportConfigurationDTO = (jobTemplateDTO as RestoreJobTemplateDTO).TransportConfiguration;
            }
            else if (jobTemplateDTO is BackupJobTemplateDTO)
            {
                transportConfigurationDTO = (jobTemplateDTO as BackupJobTemplateDTO).TransportConfiguration;
            }

            if (transportConfigurationDTO == null)
            {
                return;
            }

            if (transportConfigurationDTO.AutoSelectTransport)
            {
                // Automatic selection is a single row with no children.
                dsObjSummary.Tables[parentTable].Rows.Add(new object[] { parentRowIndex, ixleVanCommonStrings.JobWizardTransportSelName, ixleVanCommonStrings.TransportSelectionTypeAuto });
            }
            else
            {
                dsObjSummary.Tables[parentTable].Rows.Add(new object[] { parentRowIndex, ixleVanCommonStrings.JobWizardTransportSelName, ixleVanCommonStrings.TransportSelectionTypeCustom });

                // RunLocal chooses between the local and the Va location strings.
                dsObjSummary.Tables[childTable].Rows.Add(new object[] { parentRowIndex, ChildIndex, ixleVanCommonStrings.Location, transportConfigurationDTO.RunLocal ? ixleVanCommonStrings.TransportSelectionLocationLocal : ixleVanCommonStrings.TransportSelectionLocationVa });

                if (transportConfigurationDTO.UseAdvancedTransport)
                {
                    // The advanced transport row carries the Transport label when present.
                    dsObjSummary.Tables[childTable].Rows.Add(new object[] { parentRowIndex, ChildIndex, ixleVanCommonStrings.Transport, ixleVanCommonStrings.TransportSelectionTransportTypeAdv });
                }

                if (transportConfigurationDTO.UseLANTransport)
                {
                    // When an advanced row already carries the Transport label, the LAN row's
                    // label is left blank so the two rows read as one labelled list; UseSSLforLAN
                    // picks the SSL wording.
                    dsObjSummary.Tables[childTable].Rows.Add(new object[] { parentRowIndex, ChildIndex, transportConfigurationDTO.UseAdvancedTransport ? "" : ixleVanCommonStrings.Transport, transportConfigurationDTO.UseSSLforLAN ? ixleVanCommonStrings.TransportSelectionTransportTypeSslLAN : ixleVanCommonStrings.TransportSelectionTransportTypeLAN });
                }
            }
        }

        /// <summary>
        /// Add recurrence schedule to view
        /// </summary>
        /// <param name="jobTemplateDTO"></param>
        /// <param name="parentRowIndex"></param>
        private void addRecurrenceScheduleSummary(JobTemplateDTO jobTemplateDTO, int parentRowIndex)
        {
            // A missing schedule, or one flagged for removal, makes the job on-demand; RunNow
            // appends the which-will-run-on-finish text to that message.
            if (jobTemplateDTO.RecurrenceSchedule == null || jobTemplateDTO.RecurrenceSchedule.RemoveRecurrenceSchedule)
            {
                string onDemandMsg = ixleVanCommonStrings.ThisIsAnOnDemandJob;

                if (this.RunNow)
                {
                    onDemandMsg += " " + ixleVanCommonStrings.WhichwillrunonFinish;
                }

                dsObjSummary.Tables[parentTable].Rows.Add(new object[] { parentRowIndex, ixleVanCommonStrings.RecurrenceSchedule, onDemandMsg });
            }
            else
            {
                RecurrenceDTO schedule = jobTemplateDTO.RecurrenceSchedule;

                // A scheduled job gets a fixed Scheduled value plus one Frequency child holding
                // the schedule description; InitializeRow wraps Frequency rows.
                dsObjSummary.Tables[parentTable].Rows.Add(new object[] { parentRowIndex, ixleVanCommonStrings.RecurrenceSchedule, ixleVanCommonStrings.Scheduled });

                // Recurrence Schedule text
                string recurrenceScheduleText = Zalvitec.ixleVan.Client.Common.Logic.RecurrenceSchedule.GetDescription(schedule);

                // Add scheduled info
                dsObjSummary.Tables[childTable].Rows.Add(new object[] { parentRowIndex, ChildIndex, ixleVanCommonStrings.Frequency, recurrenceScheduleText });
            }
        }

        /// <summary>
        /// Adds the Restore Flag to the root - results in a count of flags -> Array of the Restore flags added to the root
        /// </summary>
        /// <param name="parentRowIndex"></param>
        /// <param name="restoreJobTemplateDTO"></param>
        private void addRestoreFlagSummary(int parentRowIndex, RestoreJobTemplateDTO restoreJobTemplateDTO)
        {
            // NoFlags gets one row with its friendly name and no children.
            if (restoreJobTemplateDTO.Flags == RestoreFlagTypes.NoFlags)
            {
                dsObjSummary.Tables[parentTable].Rows.Add(new object[] { parentRowIndex, ixleVanCommonStrings.OptionFlags, ReadableDescriptionAttribute.GetFriendlyName(RestoreFlagTypes.NoFlags) });
            }
            else
            {
                string[] splitFlags;
                // We did this so we can added it in mass to the array, saves a lot of messy looping with if statements
                if (restoreJobTemplateDTO.Flags == RestoreFlagTypes.AllFlags)
                {
                    // Here AllFlags is a member of RestoreFlagTypes, and it is expanded into the
                    // individual members other than NoFlags and AllFlags.
                    List<string> all = new List<string>();
                    // iterate through all values and add them to our messy array 
                    foreach (RestoreFlagTypes restoreFlag in System.Enum.GetValues(typeof(RestoreFlagTypes)))
                    {
                        if (restoreFlag != RestoreFlagTypes.NoFlags && restoreFlag != RestoreFlagTypes.AllFlags)
                        {
                            all.Add(restoreFlag.ToString());
                        }
                    }

                    splitFlags = all.ToArray();
                }
                else
                {
                    // Else we just process them one at a time
                    splitFlags = restoreJobTemplateDTO.Flags.ToString().Split(new char[] { ',' });
                    
                }

                // Same count, quantifier and OptionsSet format as the other flag summaries; no
                // names are filtered out here.
                dsObjSummary.Tables[parentTable].Rows.Add(new object[] { parentRowIndex, ixleVanCommonStrings.OptionFlags, splitFlags.Length  + quantifier + ixleVanCommonStrings.OptionsSet});

                foreach (string flag in splitFlags)
                {
                    //need to parse the flags
                    FieldInfo fi = typeof(RestoreFlagTypes).GetField(flag.Trim());
                    // Each trimmed name is resolved to its enum value through the field of that
                    // name before its friendly description is read.
                    RestoreFlagTypes restoreFlag = (RestoreFlagTypes)fi.GetValue(null);
                    dsObjSummary.Tables[childTable].Rows.Add(new object[] { parentRowIndex, ChildIndex, "", ReadableDescriptionAttribute.GetFriendlyName(restoreFlag) });
                }
            }
        }

        /// <summary>
        /// Get a formatted Child Index value
        /// </summary>
        /// <returns>Formatted Child Index value</returns>
        private int ChildIndex
        {
            // Reading this property has a side effect: each read increments the counter and
            // returns the new value. The first row gets 0 and the next 1, counting on across every
            // display since construction. Read it exactly once per child row: the unique
            // constraint on colChildID depends on it, and grandchildren find their parent through
            // _childIndex, the last value handed out.
            get
            {
                _childIndex++;
                return _childIndex;
            }
        }

        /// <summary>
        /// Get a formatted Grandchild Index value
        /// </summary>
        /// <returns>Formatted Grandchild Index value</returns>
        private int GrandChildIndex
        {
            // Same increment-then-return pattern for grandchild IDs; colGrandChildID has no unique
            // constraint, so this counter only keeps values distinct and ordered.
            get
            {
                _gchildIndex++;
                return _gchildIndex;
            }
        }

        /// <summary>
        /// Load Selected grid with Restore Template job information.
        /// </summary>
        /// <param name="restoreJobTemplateDTO"></param>
        private void DisplayRestoreTemplateSummary(RestoreJobTemplateBaseDTO restoreJobTemplateDTO)
        {
            // Fallback texts for a missing target host, VM configuration or origin host.
            string targetHostName = ixleVanCommonStrings.UnknownRestoreTargetHost;
            string originalName = ixleVanCommonStrings.UnknownVMConfig;
            string originalHost = ixleVanCommonStrings.UnknownOriginHost;

            summaryGrid.BeginUpdate();
            int startOffset = 0;
            // Top-level rows may grow to at most twelve lines of text.
            summaryGrid.DisplayLayout.Bands[0].Override.RowSizingAutoMaxLines = 12;

            if (DisplayWarningMessage.Count > 0)
            {
                startOffset = 1;
                // The warning row takes ID 0 and shifts the later slots by one, with the count
                // after a semicolon as in the backup display.
                dsObjSummary.Tables[parentTable].Rows.Add(new object[] { 0, WARNING_ROW_ID, ixleVanCommonStrings.Count + ";" + DisplayWarningMessage.Count });
                summaryGrid.DisplayLayout.Rows[0].Appearance.BackColor = System.Drawing.Color.Salmon;

                foreach (string warningMessage in DisplayWarningMessage)
                {
                    dsObjSummary.Tables[childTable].Rows.Add(new object[] { 0, ChildIndex, "", warningMessage });
                }
            }

            dsObjSummary.Tables[parentTable].Rows.Add(new object[] { 0 + startOffset, ixleVanCommonStrings.Name, restoreJobTemplateDTO.Name });
            dsObjSummary.Tables[parentTable].Rows.Add(new object[] { 1 + startOffset, ixleVanCommonStrings.Description, restoreJobTemplateDTO.Description });

            // This branch adds only a save point count row in slot 2. Schedule, transport and
            // flags come only from the RestoreJobTemplateDTO branch below.
            if (restoreJobTemplateDTO is PhysicalRestoreJobTemplateDTO)
            {
                dsObjSummary.Tables[parentTable].Rows.Add(new object[] { 2 + startOffset, ixleVanCommonStrings.SavepointsToRestore, ixleVanCommonStrings.Count + " = " + (((PhysicalRestoreJobTemplateDTO)restoreJobTemplateDTO).SavePointSet.Equals(null) ? 0 : ((PhysicalRestoreJobTemplateDTO)restoreJobTemplateDTO).SavePointSet.SavePoints.Count) + " " + ixleVanCommonStrings.SavepointPars});

                foreach (RestoreSavePointBaseDTO savepoint in ((PhysicalRestoreJobTemplateDTO)restoreJobTemplateDTO).SavePointSet.SavePoints)
                {
                    PhysicalRestoreSavePointDTO physicalRestoreSavePoint = (PhysicalRestoreSavePointDTO)savepoint;

                    if(physicalRestoreSavePoint==null || physicalRestoreSavePoint.SavePoint==null)
                        break;
                }

            }

            if (restoreJobTemplateDTO is RestoreJobTemplateDTO)
            {
                // The value reads the localized Count, " = ", the number of save points and
                // SavepointPars; two save points give Count = 2 followed by that word.
                dsObjSummary.Tables[parentTable].Rows.Add(new object[] { 2 + startOffset, ixleVanCommonStrings.SavepointsToRestore, ixleVanCommonStrings.Count + " = " + (((RestoreJobTemplateDTO)restoreJobTemplateDTO).SavePointSet.Equals(null) ? 0 : ((RestoreJobTemplateDTO)restoreJobTemplateDTO).SavePointSet.SavePoints.Count) + " " + ixleVanCommonStrings.SavepointPars});

                foreach (RestoreSavePointDTO savepoint in ((RestoreJobTemplateDTO)restoreJobTemplateDTO).SavePointSet.SavePoints)
                {
                    RestoreSavePointDTO restoreSavePoint = savepoint;

                    // The first save point without data, or without a VM configuration, ends the
                    // listing, so later save points are not shown.
                    if (restoreSavePoint == null || restoreSavePoint.SavePoint == null)
                        break;

                    IVirtualMachineConfig virtualMachineConfig = restoreSavePoint.SavePoint.VirtualMachineConfig;

                    if (virtualMachineConfig == null)
                        break;

                    //this was used to display a longer version of text if the restorename and the original machine's name were different
                    if (virtualMachineConfig.Name == restoreSavePoint.MachineName)
                    {
                        // When the names match, the row reads the original name, To, and the
                        // target host; a missing target host shows the unknown-target text.
                        dsObjSummary.Tables[childTable].Rows.Add(new object[] { 2 + startOffset, ChildIndex, ixleVanCommonStrings.Restore, (restoreSavePoint.SavePoint == null ? originalName : virtualMachineConfig == null ? originalName : virtualMachineConfig.Name) + " " + ixleVanCommonStrings.To + " " + (restoreSavePoint.RestoreTargetHost == null ? targetHostName : restoreSavePoint.RestoreTargetHost.Name) });    
                    }
                    else
                    {
                        // When the names differ, the row reads the original name, As, the restore
                        // name, To, and the target host. An empty configuration name falls back to
                        // the save point's machine name.
                        dsObjSummary.Tables[childTable].Rows.Add(new object[] { 2 + startOffset, ChildIndex, ixleVanCommonStrings.Restore, (restoreSavePoint.SavePoint == null ? originalName : virtualMachineConfig == null ? originalName : string.IsNullOrEmpty(virtualMachineConfig.Name) ? restoreSavePoint.SavePoint.MachineName : virtualMachineConfig.Name) + " " + ixleVanCommonStrings.As + " " + restoreSavePoint.MachineName + " " + ixleVanCommonStrings.To + " " + (restoreSavePoint.RestoreTargetHost == null ? targetHostName : restoreSavePoint.RestoreTargetHost.Name)});
                    }

                    // Grandchildren attach through _childIndex, the ID just issued to this save
                    // point's Restore row, so origin host, disks and networks all appear under it.
                    dsObjSummary.Tables[grandChildTable].Rows.Add(new object[] { _childIndex, GrandChildIndex, ixleVanCommonStrings.OriginHost, restoreSavePoint.SavePoint == null ? originalHost : restoreSavePoint.SavePoint.InventorySourceName });

                    AddRestoreDisksSummary(_childIndex, restoreSavePoint.RestoreDisks);
                    AddRestoreNetworksSummary(_childIndex, restoreSavePoint.NetworkMapping);
                }

                // Add recurrence schedule to view
                this.addRecurrenceScheduleSummary(restoreJobTemplateDTO, (3 + startOffset));

                // Slots 3 to 5 follow the save point row: schedule, transport, then restore flags.
                if (restoreJobTemplateDTO is RestoreJobTemplateDTO)
                {
                    // Add transport to view
                    this.addTransportSummary(4 + startOffset, restoreJobTemplateDTO);

                    // add and format the restore flags summary
                    this.addRestoreFlagSummary(5 + startOffset, (RestoreJobTemplateDTO)restoreJobTemplateDTO);
                }
            }

            // Of the three template displays, only this one adds grandchild rows, so the band 2 ID
            // columns are hidden again here.
            summaryGrid.DisplayLayout.Bands[1].Columns[0].Hidden = true;
            summaryGrid.DisplayLayout.Bands[2].Columns[0].Hidden = true;
            summaryGrid.DisplayLayout.Bands[2].Columns[1].Hidden = true;

            //Expand all groups.
            this.ExpandAll(false);

            // Suppress the header context menu
            this.summaryGrid.SuppressGridContextMenu = true;
            summaryGrid.EndUpdate();
        }

        /// <summary>
        /// Add the Networks information
        /// </summary>
        /// <param name="index"></param>
        /// <param name="adapters"></param>
        private void AddRestoreNetworksSummary(int index, List<RestoreAdapter> adapters)
        {
            // Exactly one adapter gets a single Network row. Any other count, zero included, gets
            // a Networks header with the count followed by one blank-labelled row per adapter, so
            // three adapters give four rows.
            if (adapters.Count == 1)
            {
                dsObjSummary.Tables[grandChildTable].Rows.Add(new object[] { _childIndex, GrandChildIndex, ixleVanCommonStrings.Network, adapters[0].ToString() });
            }
            else
            {
                dsObjSummary.Tables[grandChildTable].Rows.Add(new object[] { index, GrandChildIndex, ixleVanCommonStrings.Networks, ixleVanCommonStrings.Count + " = " + adapters.Count });

                foreach (RestoreAdapter adapter in adapters)
                {
                    dsObjSummary.Tables[grandChildTable].Rows.Add(new object[] { index, GrandChildIndex, "", adapter.ToString() });
                }
            }
        }

        /// <summary>
        /// Add the Disks information
        /// </summary>
        /// <param name="index"></param>
        /// <param name="disks"></param>
        private void AddRestoreDisksSummary(int index, List<RestoreDisk> disks)
        {
            // Same pattern as networks: one disk gives a single Disk row, zero gives only a header
            // reading Count = 0, and two give a header plus two rows.
            if (disks.Count == 1)
            {
                dsObjSummary.Tables[grandChildTable].Rows.Add(new object[] { _childIndex, GrandChildIndex, ixleVanCommonStrings.Disk, disks[0].ToString() });
            }
            else
            {
                dsObjSummary.Tables[grandChildTable].Rows.Add(new object[] { index, GrandChildIndex, ixleVanCommonStrings.Disks, ixleVanCommonStrings.Count + " = " + disks.Count });

                foreach (RestoreDisk disk in disks)
                {
                    dsObjSummary.Tables[grandChildTable].Rows.Add(new object[] { index, GrandChildIndex, "", disk.ToString() });
                }
            }
        }

        /// <summary>
        /// Adds five labelled grandchild rows per disk under child ID index, then an empty spacer
        /// row, so two disks produce twelve rows.
        /// </summary>
        private void AddBackupDisksSummary(int index, List<Zalvitec.ixleVan.Facade.VirtualMachine.VirtualMachineDisk> disks)
        {
            foreach (Zalvitec.ixleVan.Facade.VirtualMachine.VirtualMachineDisk disk in disks)
            {
                dsObjSummary.Tables[grandChildTable].Rows.Add(new object[] { index, GrandChildIndex, ixleVanCommonStrings.Name, disk.FriendlyName });
                dsObjSummary.Tables[grandChildTable].Rows.Add(new object[] { index, GrandChildIndex, ixleVanCommonStrings.SCSIID, disk.SCSIID });
                dsObjSummary.Tables[grandChildTable].Rows.Add(new object[] { index, GrandChildIndex, ixleVanCommonStrings.CapacityKB, disk.CapacityInKB });
                dsObjSummary.Tables[grandChildTable].Rows.Add(new object[] { index, GrandChildIndex, ixleVanCommonStrings.DiskType, ReadableDescriptionAttribute.GetFriendlyName(disk.DiskType) });
                dsObjSummary.Tables[grandChildTable].Rows.Add(new object[] { index, GrandChildIndex, ixleVanCommonStrings.DiskMode, ReadableDescriptionAttribute.GetFriendlyName(disk.DiskMode) });
                dsObjSummary.Tables[grandChildTable].Rows.Add(new object[] { index, GrandChildIndex, string.Empty, string.Empty });
            }
        }

        #endregion

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The DataSet the grid is bound to; its three tables and two relations define the bands
        /// the grid shows.
        /// </summary>
        private System.Data.DataSet dsObjSummary;
        private System.Data.DataTable dtParentTable;
        private System.Data.DataColumn dcParentID;
        private System.Data.DataColumn dcParentName;
        private System.Data.DataColumn dcParentValue;
        private System.Data.DataTable dtChildTable;
        private System.Data.DataColumn dcChildID;
        private System.Data.DataColumn dcChildName;
        private System.Data.DataColumn dcChildValue;
        private System.Data.DataColumn ParentID;
        private System.Data.DataTable dtGrandChildTable;
        private System.Data.DataColumn ChildID;
        private System.Data.DataColumn dcGrandChildID;
        private System.Data.DataColumn dcGrandChildName;
        private System.Data.DataColumn dcGrandChildValue;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Bound to dsObjSummary in InitializeComponent and again in SetupBindings and the
        /// presenter constructor.
        /// </summary>
        private Zalvitec.Windows.Forms.Controls.Grid summaryGrid;

        /// <summary>
        /// Disposes the designer container's components, then the base control.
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
        /// Builds the schema. ParentTable has a unique colParentID. ChildTable has colParentID as a
        /// foreign key to ParentTable and a unique colChildID. GrandChildTable has colChildID as a
        /// foreign key to ChildTable. Relation1 and Relation2 join them with cascading update and
        /// delete. Three grid bands with matching columns follow, plus appearance defaults that the
        /// constructor partly overrides.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("ParentTable", -1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("colParentID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("colParentName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("colParentValue");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Relation1");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Relation1", 0);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("colParentID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("colChildID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("colChildName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("colChildValue");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Relation2");
            Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand3 = new Infragistics.Win.UltraWinGrid.UltraGridBand("Relation2", 1);
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("colChildID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("colGrandChildID");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("colGrandChildName");
            Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("colGrandChildValue");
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
            this.dsObjSummary = new System.Data.DataSet();
            this.dtParentTable = new System.Data.DataTable();
            this.dcParentID = new System.Data.DataColumn();
            this.dcParentName = new System.Data.DataColumn();
            this.dcParentValue = new System.Data.DataColumn();
            this.dtChildTable = new System.Data.DataTable();
            this.ParentID = new System.Data.DataColumn();
            this.dcChildID = new System.Data.DataColumn();
            this.dcChildName = new System.Data.DataColumn();
            this.dcChildValue = new System.Data.DataColumn();
            this.dtGrandChildTable = new System.Data.DataTable();
            this.ChildID = new System.Data.DataColumn();
            this.dcGrandChildID = new System.Data.DataColumn();
            this.dcGrandChildName = new System.Data.DataColumn();
            this.dcGrandChildValue = new System.Data.DataColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.summaryGrid = new Zalvitec.Windows.Forms.Controls.Grid(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.dsObjSummary)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtParentTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtChildTable)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrandChildTable)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.summaryGrid)).BeginInit();
            this.SuspendLayout();
            // 
            // dsObjSummary
            // 
            this.dsObjSummary.DataSetName = "dsSummary";
            this.dsObjSummary.Relations.AddRange(new System.Data.DataRelation[] {
            new System.Data.DataRelation("Relation1", "ParentTable", "ChildTable", new string[] {
                        "colParentID"}, new string[] {
                        "colParentID"}, false),
            new System.Data.DataRelation("Relation2", "ChildTable", "GrandChildTable", new string[] {
                        "colChildID"}, new string[] {
                        "colChildID"}, false)});
            this.dsObjSummary.Tables.AddRange(new System.Data.DataTable[] {
            this.dtParentTable,
            this.dtChildTable,
            this.dtGrandChildTable});
            // 
            // dtParentTable
            // 
            this.dtParentTable.Columns.AddRange(new System.Data.DataColumn[] {
            this.dcParentID,
            this.dcParentName,
            this.dcParentValue});
            this.dtParentTable.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.UniqueConstraint("Constraint1", new string[] {
                        "colParentID"}, false)});
            this.dtParentTable.TableName = "ParentTable";
            // 
            // dcParentID
            // 
            this.dcParentID.Caption = "Parent ID";
            this.dcParentID.ColumnMapping = System.Data.MappingType.Hidden;
            this.dcParentID.ColumnName = "colParentID";
            this.dcParentID.DataType = typeof(int);
            // 
            // dcParentName
            // 
            this.dcParentName.Caption = "Parent Name";
            this.dcParentName.ColumnName = "colParentName";
            // 
            // dcParentValue
            // 
            this.dcParentValue.Caption = "Parent Value";
            this.dcParentValue.ColumnName = "colParentValue";
            // 
            // dtChildTable
            // 
            this.dtChildTable.Columns.AddRange(new System.Data.DataColumn[] {
            this.ParentID,
            this.dcChildID,
            this.dcChildName,
            this.dcChildValue});
            this.dtChildTable.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.ForeignKeyConstraint("Relation1", "ParentTable", new string[] {
                        "colParentID"}, new string[] {
                        "colParentID"}, System.Data.AcceptRejectRule.None, System.Data.Rule.Cascade, System.Data.Rule.Cascade),
            new System.Data.UniqueConstraint("Constraint1", new string[] {
                        "colChildID"}, false)});
            this.dtChildTable.TableName = "ChildTable";
            // 
            // ParentID
            // 
            this.ParentID.Caption = "Parent ID";
            this.ParentID.ColumnName = "colParentID";
            this.ParentID.DataType = typeof(int);
            // 
            // dcChildID
            // 
            this.dcChildID.Caption = "Child ID";
            this.dcChildID.ColumnMapping = System.Data.MappingType.Hidden;
            this.dcChildID.ColumnName = "colChildID";
            this.dcChildID.DataType = typeof(int);
            // 
            // dcChildName
            // 
            this.dcChildName.Caption = "Child Name";
            this.dcChildName.ColumnName = "colChildName";
            // 
            // dcChildValue
            // 
            this.dcChildValue.Caption = "Child Value";
            this.dcChildValue.ColumnName = "colChildValue";
            // 
            // dtGrandChildTable
            // 
            this.dtGrandChildTable.Columns.AddRange(new System.Data.DataColumn[] {
            this.ChildID,
            this.dcGrandChildID,
            this.dcGrandChildName,
            this.dcGrandChildValue});
            this.dtGrandChildTable.Constraints.AddRange(new System.Data.Constraint[] {
            new System.Data.ForeignKeyConstraint("Relation2", "ChildTable", new string[] {
                        "colChildID"}, new string[] {
                        "colChildID"}, System.Data.AcceptRejectRule.None, System.Data.Rule.Cascade, System.Data.Rule.Cascade)});
            this.dtGrandChildTable.TableName = "GrandChildTable";
            // 
            // ChildID
            // 
            this.ChildID.Caption = "Child ID";
            this.ChildID.ColumnName = "colChildID";
            this.ChildID.DataType = typeof(int);
            // 
            // dcGrandChildID
            // 
            this.dcGrandChildID.Caption = "Grand Child ID";
            this.dcGrandChildID.ColumnName = "colGrandChildID";
            this.dcGrandChildID.DataType = typeof(int);
            // 
            // dcGrandChildName
            // 
            this.dcGrandChildName.Caption = "Grand Child Name";
            this.dcGrandChildName.ColumnName = "colGrandChildName";
            // 
            // dcGrandChildValue
            // 
            this.dcGrandChildValue.Caption = "Grand Child Value";
            this.dcGrandChildValue.ColumnName = "colGrandChildValue";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.summaryGrid);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(584, 360);
            this.panel1.TabIndex = 0;
            // 
            // summaryGrid
            // 
            this.summaryGrid.DataSource = this.dsObjSummary;
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.Color.Silver;
            this.summaryGrid.DisplayLayout.Appearance = appearance1;
            ultraGridColumn1.Header.VisiblePosition = 0;
            ultraGridColumn1.Hidden = true;
            ultraGridColumn2.Header.VisiblePosition = 1;
            ultraGridColumn3.Header.VisiblePosition = 2;
            ultraGridColumn4.Header.VisiblePosition = 3;
            ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4});
            ultraGridColumn5.Header.VisiblePosition = 0;
            ultraGridColumn6.Header.VisiblePosition = 1;
            ultraGridColumn6.Hidden = true;
            ultraGridColumn7.Header.VisiblePosition = 2;
            ultraGridColumn8.Header.VisiblePosition = 3;
            ultraGridColumn9.Header.VisiblePosition = 4;
            ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn8,
            ultraGridColumn9});
            ultraGridColumn10.Header.VisiblePosition = 0;
            ultraGridColumn11.Header.VisiblePosition = 1;
            ultraGridColumn12.Header.VisiblePosition = 2;
            ultraGridColumn13.Header.VisiblePosition = 3;
            ultraGridBand3.Columns.AddRange(new object[] {
            ultraGridColumn10,
            ultraGridColumn11,
            ultraGridColumn12,
            ultraGridColumn13});
            this.summaryGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
            this.summaryGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
            this.summaryGrid.DisplayLayout.BandsSerializer.Add(ultraGridBand3);
            this.summaryGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.summaryGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.summaryGrid.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.summaryGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.summaryGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.summaryGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.summaryGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.summaryGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.summaryGrid.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            this.summaryGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.summaryGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance6.BackColor = System.Drawing.SystemColors.Window;
            this.summaryGrid.DisplayLayout.Override.CardAreaAppearance = appearance6;
            appearance7.BorderColor = System.Drawing.Color.Silver;
            appearance7.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.summaryGrid.DisplayLayout.Override.CellAppearance = appearance7;
            this.summaryGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.summaryGrid.DisplayLayout.Override.CellPadding = 0;
            appearance8.BackColor = System.Drawing.SystemColors.Control;
            appearance8.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance8.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance8.BorderColor = System.Drawing.SystemColors.Window;
            this.summaryGrid.DisplayLayout.Override.GroupByRowAppearance = appearance8;
            appearance9.TextHAlignAsString = "Left";
            this.summaryGrid.DisplayLayout.Override.HeaderAppearance = appearance9;
            this.summaryGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortSingle;
            this.summaryGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance10.BackColor = System.Drawing.SystemColors.Window;
            appearance10.BorderColor = System.Drawing.Color.Silver;
            this.summaryGrid.DisplayLayout.Override.RowAppearance = appearance10;
            this.summaryGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance11.BackColor = System.Drawing.SystemColors.ControlLight;
            this.summaryGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance11;
            this.summaryGrid.DisplayLayout.Scrollbars = Infragistics.Win.UltraWinGrid.Scrollbars.Both;
            this.summaryGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.summaryGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.summaryGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.summaryGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.summaryGrid.Location = new System.Drawing.Point(0, 0);
            this.summaryGrid.Name = "summaryGrid";
            this.summaryGrid.Size = new System.Drawing.Size(584, 360);
            this.summaryGrid.SuppressHeaderContextMenu = true;
            this.summaryGrid.TabIndex = 1;
            this.summaryGrid.Text = "grid1";
            this.summaryGrid.UseFlatMode = Infragistics.Win.DefaultableBoolean.False;
            // 
            // JobSummaryView
            // 
            this.AccessibleDescription = "Please examine the job settings below and confirm your selections before clicking finish.";
            this.AccessibleName = "Summary";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "JobSummaryView";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Size = new System.Drawing.Size(590, 366);
            ((System.ComponentModel.ISupportInitialize)(this.dsObjSummary)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtParentTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtChildTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrandChildTable)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.summaryGrid)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
