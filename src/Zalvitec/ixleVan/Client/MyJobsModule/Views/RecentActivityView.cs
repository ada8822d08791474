/*
 * Shows recent jobs and their child tasks in a two-band grid, with a collapsible detail area below
 * that holds a summary tab and a log tab. Init connects the presenter: SetDetail listens to the
 * presenter's detail event, and the presenter's OnBeforeSelectChange listens to
 * OnBeforeGridSelect. Init then calls InitializeView to set up the bands, localize the text and
 * seed the date-range combo. Data arrives through RefreshData, which rebinds the grid, expands
 * rows again and selects one. A selection change goes to the presenter through beforeGridSelect,
 * and the presenter answers through SetDetail. Several entry points first move onto the UI thread
 * with Invoke.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Zalvitec.ixleVan.Client.MyJobsModule;
using Zalvitec.ixleVan.Client.MyJobsModule.Interfaces;
using Zalvitec.ixleVan.Client.MyJobsModule.Presenters;
using Zalvitec.ixleVan.Client.MyJobsModule.UIItems;
using Zalvitec.ixleVan.Client.Common.UserControls;
using Zalvitec.ixleVan.Client.MyJobsModule.Components;
using Infragistics.Win;
using Infragistics.Win.UltraWinToolbars;
using Zalvitec.ixleVan.Client.MyJobsModule.EventAgrs;
using Zalvitec.ixleVan.Client.Common.DelegateLibrary;
using Infragistics.Win.UltraWinGrid;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Client.Common.EventArguments;

using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Client.MyJobsModule.Properties;

namespace Zalvitec.ixleVan.Client.MyJobsModule.Views
{
	using Resources = Zalvitec.ixleVan.Client.MyJobsModule.Properties.Resources;
	[SmartPart]
	public partial class RecentActivityView : MyJobsViewBase, IRecentActivity
	{
		/// <summary>
		/// Same signature as GetSelectedTemplateId, so that method can call itself again through
		/// Control.Invoke and return the Guid to a caller on another thread.
		/// </summary>
		delegate Guid GetSelectedTemplateIdDelegate();

		/// <summary>
		/// Assigned as the key of the second tab in InitializeView; ultraTabs_SelectedTabChanged
		/// compares the chosen tab's key with it to decide when to load the log text.
		/// </summary>
		const string logTabKey = "Log";

		/// <summary>
		/// Backing delegate for OnBeforeGridSelect; it is raised from
		/// gridDisplayActivity_BeforeSelectChange, and Init subscribes the presenter's handler to
		/// it.
		/// </summary>
		private EventHandler<BeforeGridSelectChangeEventArg> beforeGridSelect;

		/// <summary>
		/// Set when a before-select change reaches subscribers. RefreshData clears it before
		/// rebinding and checks it after selecting a row, so setRunButton is called only if that
		/// selection did not already pass through the presenter's handler.
		/// </summary>
		bool isGridBeforeSelectEventFired = false;

		/// <summary>
		/// Each accessor reads the current delegate, builds the combined or reduced delegate, and
		/// stores it with CompareExchange only if the field still holds what was read. If another
		/// thread changed the field in between, the loop retries, so no subscription is lost.
		/// </summary>
		public event EventHandler<BeforeGridSelectChangeEventArg> OnBeforeGridSelect
		{
			add
			{
				EventHandler<BeforeGridSelectChangeEventArg> originalHandler, combinedHandler;
				do
				{
					originalHandler = beforeGridSelect;
					combinedHandler = (EventHandler<BeforeGridSelectChangeEventArg>)System.Delegate.Combine(originalHandler, value);
				}
				while (System.Threading.Interlocked.CompareExchange(ref beforeGridSelect, combinedHandler, originalHandler) != originalHandler);
			}
			remove
			{
				EventHandler<BeforeGridSelectChangeEventArg> originalHandler, combinedHandler;
				do
				{
					originalHandler = beforeGridSelect;
					combinedHandler = (EventHandler<BeforeGridSelectChangeEventArg>)System.Delegate.Remove(originalHandler, value);
				}
				while (System.Threading.Interlocked.CompareExchange(ref beforeGridSelect, combinedHandler, originalHandler) != originalHandler);
			}
		}


		/// <summary>
		/// Column keys used to index grid columns in both bands; the designer code also passes
		/// these as column keys. TemplateID returns "JobTemplateId", not its own name.
		/// </summary>
		static string StartTime { get { return "StartTime"; } }
		static string Status { get { return "Status"; } }
		static string VMName { get { return "VMName"; } }
		static string Type { get { return "Type"; } }
		static string Source { get { return "Source"; } }
		static string Destination { get { return "Destination"; } }
		static string Message { get { return "Message"; } }
		static string Duration { get { return "Duration"; } }
		static string TemplateID { get { return "JobTemplateId"; } }

		
		/// <summary>
		/// While this is true, gridDisplayActivity_AfterSortChange does not forward sorts to the
		/// presenter. It is cleared before the default StartTime sort is set further down.
		/// </summary>
		bool isInitializeView = false;
		/// <summary>
		/// The band setup sits between BeginUpdate and EndUpdate, so the grid applies it in one
		/// pass. Band 1 (tasks) also turns off row filtering for each of its columns. Init calls
		/// this only after Presenter.View is set, because the mouse handlers and the default date
		/// range come from Presenter.
		/// </summary>
		public void InitializeView()
		{
			isInitializeView = true;
			gridDisplayActivity.BeginUpdate();
			gridDisplayActivity.DataSource = jobViewRecentActivityListingItemBindingSource;
			gridDisplayActivity.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
			gridDisplayActivity.DisplayLayout.ColumnChooserEnabled = DefaultableBoolean.False;
			gridDisplayActivity.SuppressHeaderContextMenu = true;

			// Mouse up and down go straight to presenter handlers; a double-click on a row only
			// toggles its expansion.
			gridDisplayActivity.MouseUp += Presenter.GridDisplayActivityMouseUp;
			gridDisplayActivity.MouseDown += Presenter.GridDisplayActivityMouseDown;
			gridDisplayActivity.DoubleClickRow += gridDisplayActivity_DoubleClickRow;

			gridDisplayActivity.DisplayLayout.Override.AllowColSizing = AllowColSizing.Synchronized;

			gridDisplayActivity.DisplayLayout.Bands[0].Override.AllowColMoving = AllowColMoving.NotAllowed;
			gridDisplayActivity.DisplayLayout.Bands[0].Override.AllowColSwapping = AllowColSwapping.NotAllowed;
			gridDisplayActivity.DisplayLayout.Bands[0].Override.AllowDelete = DefaultableBoolean.False;
			gridDisplayActivity.DisplayLayout.Bands[0].Override.AllowGroupBy = DefaultableBoolean.False;
			gridDisplayActivity.DisplayLayout.Bands[0].Override.AllowMultiCellOperations = AllowMultiCellOperation.None;
			gridDisplayActivity.DisplayLayout.Bands[0].Override.AllowAddNew = AllowAddNew.No;
			gridDisplayActivity.DisplayLayout.Bands[0].Override.AllowUpdate = DefaultableBoolean.False;
			gridDisplayActivity.DisplayLayout.Bands[0].Override.HeaderStyle = HeaderStyle.WindowsXPCommand;
			gridDisplayActivity.DisplayLayout.Bands[0].Override.AllowRowLayoutCellSizing = RowLayoutSizing.None;
			gridDisplayActivity.DisplayLayout.Bands[0].Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.AllowAll;
			gridDisplayActivity.DisplayLayout.Bands[0].Override.RowSizing = RowSizing.Fixed;
			// "G" shows the general date with long time in the current culture; band 1 gets the
			// same format below.
			gridDisplayActivity.DisplayLayout.Bands[0].Columns[StartTime].Format = "G";
			gridDisplayActivity.DisplayLayout.Bands[0].Columns[Status].CellAppearance.ImageHAlign = Infragistics.Win.HAlign.Right;

			
			// Task band mirrors the job band's restrictions and also turns off filtering, both
			// band-wide and for each column.
			gridDisplayActivity.DisplayLayout.Bands[1].Override.AllowColMoving = AllowColMoving.NotAllowed;
			gridDisplayActivity.DisplayLayout.Bands[1].Override.AllowColSwapping = AllowColSwapping.NotAllowed;
			gridDisplayActivity.DisplayLayout.Bands[1].Override.AllowDelete = DefaultableBoolean.False;
			gridDisplayActivity.DisplayLayout.Bands[1].Override.AllowGroupBy = DefaultableBoolean.False;
			gridDisplayActivity.DisplayLayout.Bands[1].Override.AllowMultiCellOperations = AllowMultiCellOperation.None;
			gridDisplayActivity.DisplayLayout.Bands[1].Override.AllowAddNew = AllowAddNew.No;
			gridDisplayActivity.DisplayLayout.Bands[1].Override.AllowUpdate = DefaultableBoolean.False;
			gridDisplayActivity.DisplayLayout.Bands[1].Override.HeaderStyle = HeaderStyle.WindowsXPCommand;
			gridDisplayActivity.DisplayLayout.Bands[1].Override.AllowRowLayoutCellSizing = RowLayoutSizing.None;
			gridDisplayActivity.DisplayLayout.Bands[1].Override.AllowRowLayoutColMoving = Infragistics.Win.Layout.GridBagLayoutAllowMoving.AllowAll;
			gridDisplayActivity.DisplayLayout.Bands[1].Override.RowSizing = RowSizing.Fixed;
			gridDisplayActivity.DisplayLayout.Bands[1].Override.AllowRowFiltering = DefaultableBoolean.False;
			gridDisplayActivity.DisplayLayout.Bands[1].Override.RowFilterMode = RowFilterMode.AllRowsInBand;
			gridDisplayActivity.DisplayLayout.Bands[1].Override.RowFilterAction = RowFilterAction.HideFilteredOutRows;
			gridDisplayActivity.DisplayLayout.Bands[1].Columns[VMName].AllowRowFiltering = DefaultableBoolean.False;
			gridDisplayActivity.DisplayLayout.Bands[1].Columns[Type].AllowRowFiltering = DefaultableBoolean.False;
			gridDisplayActivity.DisplayLayout.Bands[1].Columns[Source].AllowRowFiltering = DefaultableBoolean.False;
			gridDisplayActivity.DisplayLayout.Bands[1].Columns[Destination].AllowRowFiltering = DefaultableBoolean.False;
			gridDisplayActivity.DisplayLayout.Bands[1].Columns[Status].AllowRowFiltering = DefaultableBoolean.False;
			gridDisplayActivity.DisplayLayout.Bands[1].Columns[StartTime].AllowRowFiltering = DefaultableBoolean.False;
			gridDisplayActivity.DisplayLayout.Bands[1].Columns[Duration].AllowRowFiltering = DefaultableBoolean.False;
			gridDisplayActivity.DisplayLayout.Bands[1].Columns[Message].AllowRowFiltering = DefaultableBoolean.False;

			gridDisplayActivity.DisplayLayout.Bands[1].Columns[StartTime].Format = "G";
			gridDisplayActivity.DisplayLayout.Bands[1].Columns[Status].CellAppearance.ImageHAlign = Infragistics.Win.HAlign.Right;
			gridDisplayActivity.EndUpdate();

			ultraTabs.Tabs[1].Key = logTabKey;

			// Hands the configured grid to the inherited UltraGrid member.
			UltraGrid = gridDisplayActivity;
			isInitializeView = false;

			// The log box gets its own menu with only Copy and SelectAll, each wired to a handler
			// below.
			edLog.ContextMenuStrip = new ContextMenuStrip();
			if (edLog != null)
			{
				edLog.ContextMenuStrip.Items.Add("Copy", null, Copy_Click);
				edLog.ContextMenuStrip.Items.Add("SelectAll", null, SelectAll_Click);
			}
			// Column headers first, then the accessible texts, filter prompt and tab captions are
			// replaced with localized strings.
			LocalizeColumns();
			
			
			SummaryView.AccessibleDescription = ixleVanCommonStrings.MyJobsDescription;
			SummaryView.AccessibleName = ixleVanCommonStrings.Summary;

		
			gridDisplayActivity.DisplayLayout.Override.FilterRowPrompt = ixleVanCommonStrings.ClickHereToFilterData;
			ultraTabs.Tabs[0].Text = ixleVanCommonStrings.Detail;
			ultraTabs.Tabs[1].Text = ixleVanCommonStrings.Log;


			// Default order is StartTime, descending (second argument true), without grouping
			// (third argument false).
			gridDisplayActivity.DisplayLayout.Bands[0].SortedColumns.Clear();
			gridDisplayActivity.DisplayLayout.Bands[0].SortedColumns.Add(StartTime, true, false);

			// The five date-range entries are relabeled by index 0 to 4, and the combo starts at
			// the presenter's DefaultDateRangeDays.
			ultraToolbarsManagerWorkspace1.Tools[DateRange].SharedProps.Caption = ixleVanCommonStrings.DateRange;
			((ComboBoxTool)ultraToolbarsManagerWorkspace1.Tools[DateRange]).ValueList.ValueListItems[0].DisplayText = ixleVanCommonStrings.LastDay;
			((ComboBoxTool)ultraToolbarsManagerWorkspace1.Tools[DateRange]).ValueList.ValueListItems[1].DisplayText = ixleVanCommonStrings.Last3Days;
			((ComboBoxTool)ultraToolbarsManagerWorkspace1.Tools[DateRange]).ValueList.ValueListItems[2].DisplayText = ixleVanCommonStrings.Last7Days;
			((ComboBoxTool)ultraToolbarsManagerWorkspace1.Tools[DateRange]).ValueList.ValueListItems[3].DisplayText = ixleVanCommonStrings.Last2Weeks;
			((ComboBoxTool)ultraToolbarsManagerWorkspace1.Tools[DateRange]).ValueList.ValueListItems[4].DisplayText = ixleVanCommonStrings.Last30Days;
			((ComboBoxTool)ultraToolbarsManagerWorkspace1.Tools[DateRange]).Value = (Presenter as RecentActivityPresenter).DefaultDateRangeDays;
			
			// Attached only after the initial value is set, so that assignment cannot reach the
			// presenter through this handler.
			ultraToolbarsManagerWorkspace1.ToolValueChanged += ultraToolbarsManagerWorkspace1_ToolValueChanged;
		}

		/// <summary>
		/// Menu handler that selects all of the log text.
		/// </summary>
		void SelectAll_Click(object sender, EventArgs e)
		{
			edLog.SelectAll();
		}

		/// <summary>
		/// Menu handler that copies the selected log text.
		/// </summary>
		void Copy_Click(object sender, EventArgs e)
		{
			edLog.Copy();
		}
		
		/// <summary>
		/// Keeps the JobTemplateId column hidden in both bands; ChangeMyJobView hides it again the
		/// same way.
		/// </summary>
		protected override void SavedLayoutOverride()
		{
			gridDisplayActivity.DisplayLayout.Bands[0].Columns[TemplateID].Hidden = true;
			gridDisplayActivity.DisplayLayout.Bands[1].Columns[TemplateID].Hidden = true;
		}

		/// <summary>
		/// Headers come from the item types bound to each band: RecentJobListItem for jobs,
		/// RecentTasksListItem for tasks. gridDisplayActivity_AfterSortChange runs this again after
		/// every sort.
		/// </summary>
		protected override void LocalizeColumns()
		{
			gridDisplayActivity.ApplyColumnHeaders(typeof(RecentJobListItem), 0);
			gridDisplayActivity.ApplyColumnHeaders(typeof(RecentTasksListItem), 1);
		}

		/// <summary>
		/// Double-clicking a job row shows or hides its task rows.
		/// </summary>
		private void gridDisplayActivity_DoubleClickRow(object sender, DoubleClickRowEventArgs e)
		{
			e.Row.Expanded = !e.Row.IsExpanded;
		}

		public override void InitToolBarButtons()
		{
			Presenter.InitToolBarButtons();
		}



		/// <summary>
		/// Builds the controls only; Init must run before use, since InitializeView needs
		/// Presenter.
		/// </summary>
		public RecentActivityView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Order matters: the presenter gets its View and both event links before InitializeView
		/// reads the presenter, and base.Init runs last.
		/// </summary>
		public override void Init()
		{
			Presenter.View = this;
			(Presenter as RecentActivityPresenter).OnShowDetail += SetDetail;
			OnBeforeGridSelect += (Presenter as RecentActivityPresenter).OnBeforeSelectChange;
			InitializeView();

			base.Init();
		}

		/// <summary>
		/// Stores the grid layout XML in this view's slot of the shared layout DTO;
		/// GetLayoutFromDTO reads the same slot.
		/// </summary>
		public override void SetLayoutDTO(ConfigOptionsLayoutDTO layoutDTO, string XMLLayout)
		{
			layoutDTO.RecentActivityViewLayout = XMLLayout;
		}
		public override string GetLayoutFromDTO(ConfigOptionsLayoutDTO layoutDTO)
		{
			return layoutDTO.RecentActivityViewLayout;
		}


		/// <summary>
		/// Caption of the collapsible detail box; SetDetail also writes it directly.
		/// </summary>
		public string DetailHeader
		{
			get
			{
				return ultraExpandableGroupBox1.Text;
			}
			set
			{
				ultraExpandableGroupBox1.Text = value;
			}
		}

		/// <summary>
		/// GetUpperBound(0) equal to 0 means exactly one row is selected. A job row returns its own
		/// template ID, and a task row returns its parent job's template ID. With no selection,
		/// several selected rows, a filtered-out row, or a parent that is not a job item, the
		/// result is Guid.Empty.
		/// </summary>
		public Guid GetSelectedTemplateId()
		{
			if (this.InvokeRequired)
			{
				return (Guid)this.Invoke(new GetSelectedTemplateIdDelegate(GetSelectedTemplateId));
			}

			Guid result = Guid.Empty;

			UltraGridRow[] rows = gridDisplayActivity.GetSelectedRows();
			RecentJobListItem item;

			if (rows.GetUpperBound(0).Equals(0))
			{
				if (!rows[0].IsFilteredOut)
				{
					if (rows[0].ListObject is RecentJobListItem)
					{
						result = ((rows[0].ListObject as RecentJobListItem).JobTemplateDTO).ID;
					}
					else if (rows[0].ListObject is RecentTasksListItem)
					{
						item = rows[0].ParentRow.ListObject as RecentJobListItem;
						if (item != null)
						{
							result = item.JobTemplateDTO.ID;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Each sorted column found clears the list before it is re-added, so only the last sorted
		/// column in column order survives. For example, Name descending plus StartTime ascending
		/// ends as StartTime ascending alone. Re-adding the column makes the grid sort its current
		/// rows again.
		/// </summary>
		public void SortGridForNewlyFinishedJobs() //Traverse each sorted column in the grid and re-sort with the current filter
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new Zalvitec.ixleVan.Client.Common.DelegateLibrary.EmptyDelegate(SortGridForNewlyFinishedJobs));
				return;
			}

			foreach (UltraGridColumn ugc in gridDisplayActivity.DisplayLayout.Bands[0].Columns)
			{
				if (ugc.SortIndicator == SortIndicator.Descending)
				{
					gridDisplayActivity.DisplayLayout.Bands[0].SortedColumns.Clear();
					gridDisplayActivity.DisplayLayout.Bands[0].SortedColumns.Add(ugc, true, false);
				}
				if (ugc.SortIndicator == SortIndicator.Ascending)
				{
					gridDisplayActivity.DisplayLayout.Bands[0].SortedColumns.Clear();
					gridDisplayActivity.DisplayLayout.Bands[0].SortedColumns.Add(ugc, false, false);
				}
			}

		}

		/// <summary>
		/// Returns the indexes of expanded top-level rows. selectedNode is filled with the first
		/// selected row's index only if the caller passes -1; any other value is left unchanged.
		/// The result feeds SetExpandedNodes or RefreshData.
		/// </summary>
		public int[] GetGridState(ref int selectedNode)
		{
			List<int> indexOfExpandedRows = new List<int>();

			foreach (UltraGridRow row in gridDisplayActivity.Rows)
			{
				if (row.Expanded)
				{
					indexOfExpandedRows.Add(row.Index);
				}
				if (row.Selected && selectedNode == -1)
				{
					selectedNode = row.Index;
				}
			}
			
			return indexOfExpandedRows.ToArray();
		}

		/// <summary>
		/// Indexes at or past the row count are skipped: with 3 rows, [0, 5] expands only row 0. An
		/// empty grid expands nothing.
		/// </summary>
		public void SetExpandedNodes(int[] nodesToExpand)
		{
			int gridCount = gridDisplayActivity.Rows.Count;
			if (gridCount > 0)
			{
				foreach(int currentRowToExpand in nodesToExpand)
				{
					if (gridCount > currentRowToExpand)
					{
						gridDisplayActivity.Rows[currentRowToExpand].Expanded = true;
					}
				}
			}
		}


		/// <summary>
		/// A null list leaves the grid bound as it was, collapses the detail box and clears the
		/// summary. A non-null list needs a non-null nodesToExpand. Out-of-range indexes are
		/// skipped, as in SetExpandedNodes.
		/// </summary>
		public void RefreshData(JobBindingList<RecentJobListItem> itemList, int[] nodesToExpand, int selected)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new TripleArgumentDelegate<JobBindingList<RecentJobListItem>, int[], int>(RefreshData), new object[] { itemList, nodesToExpand, selected});
				return;
			}
			// Reset before rebinding, so a select event raised while selecting the default row can
			// be detected afterwards.
			isGridBeforeSelectEventFired = false;
			if (itemList != null)
			{
				gridDisplayActivity.BeginUpdate();
				gridDisplayActivity.DataSource = itemList;
				gridDisplayActivity.DataBind();

				foreach(int currentRowToExpand in nodesToExpand)
				{
					if (gridDisplayActivity.Rows.Count > currentRowToExpand)
					{
						gridDisplayActivity.Rows[currentRowToExpand].Expanded = true;
					}
				}
				gridDisplayActivity.EndUpdate();


				// make sure some row is selected by default
				if (itemList.Count > 0) // guarantees that us can have maybe 0 jobs and we won't crash
				{
					// A selection of -1 (none) falls back to the first row: with 4 items and -1
					// passed in, row 0 is selected.
					selected = selected > -1 ? selected : 0;
					gridDisplayActivity.SelectRow(selected);

					// Row data allows a minimum detail height of 200; the null-list branch drops
					// it to 0.
					splitter2.MinSize = 200;
					ultraExpandableGroupBox1.ExpansionIndicator = Infragistics.Win.Misc.GroupBoxExpansionIndicator.None;
					if (!isGridBeforeSelectEventFired)
						(Presenter as RecentActivityPresenter).setRunButton(SelectedRow);
				}
			}
			else
			{
				splitter2.MinSize = 0;
				ultraExpandableGroupBox1.ExpansionIndicator = Infragistics.Win.Misc.GroupBoxExpansionIndicator.None;
				ultraExpandableGroupBox1.Expanded = false;
				SummaryView.Clear();
			}
		}

		/// <summary>
		/// Resets the grid to single-row selection, hides the template column, shows the date-range
		/// tool and clears both detail tabs. The presenter takes over after that.
		/// </summary>
		public override void ChangeMyJobView(object sender, MyJobsChangeViewEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new DoubleArgumentDelegate<object, MyJobsChangeViewEventArgs>(ChangeMyJobView), new object[] { sender, e });
				return;
			}
			// Only select rows instead of cells
			gridDisplayActivity.DisplayLayout.Bands[0].Override.SelectTypeRow = SelectType.Single;
			gridDisplayActivity.DisplayLayout.Bands[1].Override.SelectTypeRow = SelectType.Single;

			gridDisplayActivity.DisplayLayout.Bands[0].Columns[TemplateID].Hidden = true;
			gridDisplayActivity.DisplayLayout.Bands[1].Columns[TemplateID].Hidden = true;
			ultraToolbarsManagerWorkspace1.Tools[DateRange].SharedProps.Visible = true;

			SummaryView.Clear();
			edLog.Text = string.Empty;

			Presenter.ChangeMyJobView(sender, e);

		}

		/// <summary>
		/// Wraps the summary control, the selection type and the new selections into one argument.
		/// The flag is set only when at least one subscriber exists to receive it.
		/// </summary>
		private void gridDisplayActivity_BeforeSelectChange(object sender, BeforeSelectChangeEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new DoubleArgumentDelegate<object, BeforeSelectChangeEventArgs>(gridDisplayActivity_BeforeSelectChange), new object[] { sender, e });
				return;
			}
			BeforeGridSelectChangeEventArg arg = new BeforeGridSelectChangeEventArg(this.SummaryView, e.Type, e.NewSelections);
			if (beforeGridSelect != null)
			{
				isGridBeforeSelectEventFired = true;
				beforeGridSelect(sender, arg);
			}
		}

		/// <summary>
		/// The presenter calls this after a selection. Task rows show the task's DTO, and job rows
		/// show the template with the job ID. The caption follows the same choice, and all summary
		/// sections are expanded.
		/// </summary>
		private void SetDetail(object sender, ShowRecentActivityDetailChangeEventArg e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new DoubleArgumentDelegate<object, ShowRecentActivityDetailChangeEventArg>(SetDetail), new object[] { sender, e });
				return;
			}

			if (e.ShowJobTaskDetail)
			{
				ultraExpandableGroupBox1.Text = ixleVanCommonStrings.TaskDetail;
				SummaryView.ShowJobTaskDetail(e.ListItem.JobTaskDTO); 
			}
			else
			{
				ultraExpandableGroupBox1.Text = ixleVanCommonStrings.JobDetail;
				SummaryView.ShowJobTemplateDetail(e.ListItem.JobTemplateDTO, false, e.ListItem.JobId);
			}
			ultraExpandableGroupBox1.Text = e.ShowJobTaskDetail ? ixleVanCommonStrings.TaskDetail : ixleVanCommonStrings.JobDetail;
			SummaryView.ExpandAll(true);
		}

		/// <summary>
		/// Only the first initialization of a row is handled; ReInitialize passes are ignored. A
		/// job row gets the failover icon if it has tasks and ChildTaskFailedOver is set, and a
		/// task row gets it if TaskFailedOver is set. The tooltip is filled with the item's type in
		/// lower case.
		/// </summary>
		private void gridDisplayActivity_InitializeRow(object sender, InitializeRowEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new DoubleArgumentDelegate<object, InitializeRowEventArgs>(gridDisplayActivity_InitializeRow), new object[] { sender, e });
				return;
			}
			if (e.Row != null && !e.ReInitialize)
			{
				splitter2.MinSize = 200;
				if (e.Row.ListObject is RecentJobListItem)
				{
					RecentJobListItem jobItem = e.Row.ListObject as RecentJobListItem;
					if (jobItem.JobTasks != null && jobItem.JobTasks.Count > 0 && jobItem.ChildTaskFailedOver)
					{
						e.Row.Cells[Status].Appearance.Image = Resources.LanFailover16x16;
						e.Row.Cells[Status].ToolTipText = string.Format(ixleVanCommonStrings.FiberToLanFailoverWarning, jobItem.Type.ToString().ToLower());
					}
				}
				else if (e.Row.ListObject is RecentTasksListItem)
				{
					RecentTasksListItem currentItem = e.Row.ListObject as RecentTasksListItem;
					if (currentItem.TaskFailedOver)
					{
						e.Row.Cells[Status].Appearance.Image = Resources.LanFailover16x16;
						e.Row.Cells[Status].ToolTipText = string.Format(ixleVanCommonStrings.FiberToLanFailoverWarning, currentItem.Type.ToString().ToLower());
					}
				}
			}
		}

		/// <summary>
		/// Filtered-out rows keep the previous log text; otherwise the presenter reads the log for
		/// the row's bound item.
		/// </summary>
		private void RefreshLog(UltraGridRow selectedRow)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new SingleArgumentDelegate<UltraGridRow>(RefreshLog), new object[] { selectedRow });
				return;
			}
			if (!selectedRow.IsFilteredOut)
			{
				this.edLog.Text = Presenter.ReadLog(selectedRow.ListObject);
			}
		}

		/// <summary>
		/// The log is loaded only when the Log tab is chosen and exactly one row is selected.
		/// </summary>
		private void ultraTabs_SelectedTabChanged(object sender, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new DoubleArgumentDelegate<object, Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventArgs>(ultraTabs_SelectedTabChanged), new object[] { sender, e });
				return;
			}
			if (e.Tab.Key.Equals(RecentActivityView.logTabKey))
			{
				UltraGridRow[] rows = gridDisplayActivity.GetSelectedRows();
				if (rows.GetUpperBound(0).Equals(0))
				{
					RefreshLog(rows[0]);
				}
			}
		}

		/// <summary>
		/// Reloads the log after a selection change only while the Log tab is showing, so hidden
		/// logs are never read.
		/// </summary>
		private void gridDisplayActivity_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new DoubleArgumentDelegate<object, AfterSelectChangeEventArgs>(gridDisplayActivity_AfterSelectChange), new object[] { sender, e });
				return;
			}
			if (ultraTabs.SelectedTab != null && ultraTabs.SelectedTab.Equals(ulTabLog.Tab))
			{
				UltraGridRow[] rows = gridDisplayActivity.GetSelectedRows();
				if (rows.GetUpperBound(0).Equals(0))
				{
					RefreshLog(rows[0]);
				}
			}
		}

		/// <summary>
		/// Each sorted job-band column is reported to the presenter by name with its direction,
		/// unless InitializeView is running. Headers are localized again afterwards.
		/// </summary>
		private void gridDisplayActivity_AfterSortChange(object sender, BandEventArgs e)
		{

			if (this.InvokeRequired)
			{
				this.Invoke(new DoubleArgumentDelegate<object, BandEventArgs>(gridDisplayActivity_AfterSortChange), new object[] { sender, e });
			}
			else if (!isInitializeView)
			{
				foreach (UltraGridColumn column in gridDisplayActivity.DisplayLayout.Bands[0].SortedColumns)
				{
					if (column.Header.Column.SortIndicator == SortIndicator.Ascending)
					{
						(Presenter as RecentActivityPresenter).SortGrid(column.Header.Column.ToString(), ListSortDirection.Ascending);
					}
					else
					{
						(Presenter as RecentActivityPresenter).SortGrid(column.Header.Column.ToString(), ListSortDirection.Descending);
					}
				}
			}
			LocalizeColumns();
		}

		/// <summary>
		/// Reads the combo's current value, which InitializeView seeded from DefaultDateRangeDays,
		/// as a number of days.
		/// </summary>
		public int GetDateRangeToDisplay()
		{
			return Convert.ToInt32((ultraToolbarsManagerWorkspace1.Tools[DateRange] as ComboBoxTool).Value);
		}

		/// <summary>
		/// Clears both detail tabs before the presenter reloads for the new number of days.
		/// </summary>
		private void ultraToolbarsManagerWorkspace1_ToolValueChanged(object sender, ToolEventArgs e)
		{
				SummaryView.Clear();
				edLog.Text = string.Empty;
				(Presenter as RecentActivityPresenter).cmbDateRangeValueChanged(Convert.ToInt32((e.Tool as ComboBoxTool).Value));
		}

		/// <summary>
		/// Caps the detail box at half the height of panelBase's parent: with a parent 530 high the
		/// cap is 265, so a drag to 300 snaps back to 265.
		/// </summary>
		private void splitter2_SplitterMoved(object sender, SplitterEventArgs e)
		{
			int maxSplitterHeight = (panelBase.Parent.Height / 2);
			if (ultraExpandableGroupBox1.Height > maxSplitterHeight)
			{
				ultraExpandableGroupBox1.Height = maxSplitterHeight;
			}
		}

		#region ISplittable members
		/// <summary>
		/// Detail visibility is the expanded state of the group box; HideDetail and ShowDetail
		/// marshal to the UI thread first.
		/// </summary>
		public override void HideDetail()
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new EmptyDelegate(HideDetail));
				return;
			}
			ultraExpandableGroupBox1.Expanded = false;
		}
		public override void ShowDetail()
		{
			if (this.InvokeRequired)
			{
				this.Invoke(new EmptyDelegate(ShowDetail));
				return;
			}
			ultraExpandableGroupBox1.Expanded = true;
		}
		public override bool IsDetailShown
		{
			get
			{
				return ultraExpandableGroupBox1.Expanded;
			}
		}

		#endregion
	}
	;
}
