/*
 * Shows save point items in an Infragistics grid, grouped Outlook-style by repository and machine.
 * The grid is filtered by start time and passes row selection and mouse clicks on to its owner.
 * Initialize binds a SavePointItemBindingList, applies the default layout through
 * SetGridProperties, and only then attaches the row, group-by, column and selection handlers.
 * FilterGrid swaps the group-by columns and records the mode in FilteredType, which
 * GetSelectedNonDataItems later reads. FilterDateRange and CustomDateRange replace the StartTime
 * column filter and share the stored custom range. The mouse handlers hit-test the row under the
 * cursor into _row, which GetSelectionList turns into the list sent with RowRightClicked and
 * RowDoubleClicked.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.RepositoryModule.EventArguments;
using Zalvitec.ixleVan.Client.RepositoryModule.Items;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms;
using Zalvitec.Windows.Forms.Controls;
using RepositoryModuleProperties = Zalvitec.ixleVan.Client.RepositoryModule.Properties;
using WindowsFormsProperties = Zalvitec.Windows.Forms.Properties;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Controls
{
	public class GridSavePoint : Zalvitec.Windows.Forms.UserControl
	{
		#region Column specifications

		/// <summary>
		/// Keys used to index bound columns and filters in Bands[0]; each must match a column key
		/// produced by binding SavePointItem.
		/// </summary>
		private const string RepoName = "RepoName";
		private const string VMName = "VMName";
		private const string StartTime = "StartTime";
		private const string RootSavePointID = "RootSavePointID";
		private const string HostName = "HostName";
		private const string SizeInMbOriginal = "SizeInMbOriginal";
		private const string SizeInMbStored = "SizeInMbStored";
		private const string SpaceSavingTechTypeID = "SpaceSavingTechTypeID";
		private const string SourceBackUpTaskID = "SourceBackUpTaskID";
		private const string EndTime = "EndTime";
		private const string Throughput = "Throughput";

		#endregion

		#region Drop down values

		/// <summary>
		/// FilterDateRange compares its argument with these exact strings; a string matching none
		/// of its cases only clears the StartTime filter.
		/// </summary>
		private const string All = "All";
		private const string LastDay = "Last Day";
		private const string Last3Days = "Last 3 Days";
		private const string LastWeek = "Last Week";
		private const string Last2Weeks = "Last 2 Weeks";
		private const string LastMonth = "Last Month";
		private const string Last3Months = "Last 3 Months";
		private const string Custom = "Custom";
		private const string DefineCustom = "Define Custom ...";

		#endregion

		#region Filter values

		/// <summary>
		/// FilterGrid compares its argument with these exact strings; an unmatched string leaves
		/// grouping and FilteredType unchanged.
		/// </summary>
		private const string Repositories = "Repositories";
		private const string VMs = "VMs";
		private const string PhysicalMachines = "PhysicalMachines";
		private const string RepositoriesAndMachines = "Repositories and Machines";
		private const string Hosts = "Hosts";
		private const string Savepoints = "Savepoints";

		#endregion

		/// <summary>
		/// Start and end of the custom range, stored by CustomDateRange and reapplied when
		/// FilterDateRange receives DefineCustom; both are DateTime.MinValue until CustomDateRange
		/// runs.
		/// </summary>
		private DateTime _date1;
		private DateTime _date2;
		/// <summary>
		/// Result of the last mouse-down or double-click hit test; _row is the row GetSelectionList
		/// reads, not the grid's selection.
		/// </summary>
		private UIElement _element;
		private UltraGridRow _row;
		/// <summary>
		/// Replaced with a new list on every GetSelectionList call.
		/// </summary>
		private List<SavePointItem> _selectionList;
		private Point _mousePoint;
		private bool _hideRowSelection;
		private IContainer _components;
		private Grid _savePointGrid;

		/// <summary>
		/// Values are sequential rather than single bits, so combining them with | gives another
		/// member (Repositories | VMs == 3 == PhysicalMachines); the code here only compares them
		/// with ==.
		/// </summary>
		[Flags]
		public enum FilterType
		{
			None = 0,
			Repositories = 1,
			VMs = 2,
			PhysicalMachines = 3,
			RepositoriesAndMachines = 4,
			Hosts = 5,
			Savepoints = 6
		}

		public event EventHandler<AfterSelectChangeEventArgs> AfterSelectChange;
		public event EventHandler<AfterRowDoubleClickEventArgs> RowDoubleClicked;
		public event EventHandler<AfterRowRightClickEventArgs> RowRightClicked;
		
		public GridSavePoint()
		{
			InitializeComponent();
			// Replaces the literal text set in InitializeComponent with the localized string.
			_savePointGrid.Text = ixleVanCommonStrings.DeleteSavepoints;
		}

		/// <summary>
		/// BeginUpdate/EndUpdate batch the rebinding and layout changes into one repaint. The
		/// handlers are attached only here, after EndUpdate, so grid events before Initialize go
		/// unhandled, and every further call adds another subscription to each event.
		/// </summary>
		public void Initialize(SavePointItemBindingList data)
		{
			_savePointGrid.BeginUpdate();

			_savePointGrid.DataSource = data;

			_savePointGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;

			_savePointGrid.ApplyColumnHeaders(typeof(SavePointItem), 0);

			_savePointGrid.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;

			// Must run after DataSource is set, because it indexes columns by key and those
			// columns exist only once the data is bound.
			SetGridProperties();

			_savePointGrid.EndUpdate();
			_savePointGrid.InitializeRow += OnRowInitialization;
			_savePointGrid.InitializeGroupByRow += SavePointGrid_InitializeGroupByRow;
			_savePointGrid.AfterColPosChanged += SavePointGrid_AfterColPosChanged;
			_savePointGrid.AfterSelectChange += SavePointGrid_AfterSelectChange;
		}

		public bool GroupByBoxHidden
		{
			get { return _savePointGrid.DisplayLayout.GroupByBox.Hidden; }
			set { _savePointGrid.DisplayLayout.GroupByBox.Hidden = value; }
		}

		/// <summary>
		/// When true, MouseDown clears the selection and returns before right-click handling, so
		/// RowRightClicked is not raised.
		/// </summary>
		public bool HideRowSelection
		{
			get { return _hideRowSelection; }
			set { _hideRowSelection = value; }
		}

		/// <summary>
		/// Requires the grid to be grouped: each top-level row is cast to UltraGridGroupByRow, and
		/// a plain data row there makes the cast throw. The search stops at the first group
		/// containing the ID; if no group contains it, nothing changes.
		/// </summary>
		public void SetErrorRow(SavePointDTO item, string errorMsg)
		{
			foreach (UltraGridRow ugrCurrent in _savePointGrid.Rows)
			{
				var groupByRow = (UltraGridGroupByRow) ugrCurrent;
				if (SetErrorRow(item, groupByRow, errorMsg)) break;
			}
		}

		/// <summary>
		/// Looks through every leaf row under the group, at any depth, and matches on
		/// SavePointDTO.ID; rows without a list object are skipped.
		/// </summary>
		private bool SetErrorRow(SavePointDTO item, UltraGridGroupByRow groupByRow, string errorMsg)
		{
			foreach (UltraGridRow savePointRow in groupByRow.Rows.GetAllNonGroupByRows())
			{
				if (savePointRow.ListObject != null && ((SavePointItem) savePointRow.ListObject).SavePointDTO.ID == item.ID)
				{
					SetErrorRow(savePointRow, errorMsg);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Marks the item, sets the tooltip and puts the exclamation icon on the right of the
		/// HostName cell. Any later PropertyChanged on the item reruns SetupRowOnInitialization,
		/// which overwrites this image with the catalog icon or null.
		/// </summary>
		public static void SetErrorRow(UltraGridRow ultraGridRow, string errorMsg)
		{
			((SavePointItem) ultraGridRow.ListObject).IsErrored = true;
			ultraGridRow.ToolTipText = errorMsg;
			ultraGridRow.Cells[HostName].Appearance.ImageHAlign = HAlign.Right;
			ultraGridRow.Cells[HostName].Appearance.Image = WindowsFormsProperties.Resources.Exclamation16x16;
		}

		/// <summary>
		/// Returns only data rows from the current selection, skipping group-by rows, cast to T;
		/// the cast throws if T does not match the bound item type. With nothing selected the list
		/// is empty.
		/// </summary>
		public List<T> GetSelectedItems<T>()

		{
			var list = new List<T>();

			if (!_savePointGrid.IsARowSelected()) return list;

			foreach (UltraGridRow row in _savePointGrid.Selected.Rows)
			{
				if (row.IsDataRow)
				{
					list.Add((T)row.ListObject);
				}
			}
			return list;
		}

		/// <summary>
		/// Expands each selected row into its leaf items. Group-by rows are walked recursively, and
		/// data rows add their own item.
		/// </summary>
		public List<T> GetSelectedNonDataItems<T>()
		{
			var list = new List<T>();

			if (!_savePointGrid.IsARowSelected()) return list;

			foreach (UltraGridRow row in _savePointGrid.Selected.Rows)
			{
				// In Repositories or RepositoriesAndMachines mode, a selected top-level group ends
				// the scan and returns only what earlier selected rows added. For example,
				// selecting a repository group alone gives an empty list.
				if (row.ParentRow == null && (FilteredType == FilterType.Repositories || FilteredType == FilterType.RepositoriesAndMachines))
					return list;
				
				list = GetChildItems(row, list);
			}

			return list;
		}

		/// <summary>
		/// Depth-first walk that appends to the list it is given and returns that same instance, so
		/// the reassignment in the caller keeps the same list.
		/// </summary>
		private static List<T> GetChildItems<T>(UltraGridRow row, List<T> list)
		{
			var item = row as UltraGridGroupByRow;

			if (item != null)
			{
				foreach (UltraGridRow child in item.Rows)
				{
					GetChildItems(child, list);
				}
			}

			else
				list.Add((T)row.ListObject);

			return list;
		}

		/// <summary>
		/// Rebinds only; headers and SetGridProperties are not reapplied, and the handlers attached
		/// in Initialize stay in place.
		/// </summary>
		public void RefreshData(SavePointItemBindingList data)
		{
			_savePointGrid.BeginUpdate();
			_savePointGrid.DataSource = data;
			_savePointGrid.EndUpdate();
		}

		/// <summary>
		/// Clears the StartTime conditions first so successive calls replace the range rather than
		/// add to it. The reference point is local midnight today. For example, at 15:30 LastDay
		/// keeps rows from the previous midnight onward, which is up to 39.5 hours back.
		/// </summary>
		public void FilterDateRange(string filter)
		{
			_savePointGrid.DisplayLayout.Bands[0].ColumnFilters[StartTime].FilterConditions.Clear();

			//Get the day
			var date = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 0, 0, 0);

			switch (filter)
			{
				case All:
					break;
				case LastDay:
					_savePointGrid.DisplayLayout.Bands[0].ColumnFilters[StartTime].FilterConditions.Add(FilterComparisionOperator.GreaterThanOrEqualTo, date.AddDays(-1));
					break;
				case Last3Days:
					_savePointGrid.DisplayLayout.Bands[0].ColumnFilters[StartTime].FilterConditions.Add(FilterComparisionOperator.GreaterThanOrEqualTo, date.AddDays(-3));
					break;
				case LastWeek:
					_savePointGrid.DisplayLayout.Bands[0].ColumnFilters[StartTime].FilterConditions.Add(FilterComparisionOperator.GreaterThanOrEqualTo, date.AddDays(-7));
					break;
				case Last2Weeks:
					_savePointGrid.DisplayLayout.Bands[0].ColumnFilters[StartTime].FilterConditions.Add(FilterComparisionOperator.GreaterThanOrEqualTo, date.AddDays(-14));
					break;
				case LastMonth:
					// AddMonths clamps to the month's last day, so from the 31st one month back
					// into a 30-day month gives the 30th.
					_savePointGrid.DisplayLayout.Bands[0].ColumnFilters[StartTime].FilterConditions.Add(FilterComparisionOperator.GreaterThanOrEqualTo, date.AddMonths(-1));
					break;
				case Last3Months:
					_savePointGrid.DisplayLayout.Bands[0].ColumnFilters[StartTime].FilterConditions.Add(FilterComparisionOperator.GreaterThanOrEqualTo, date.AddMonths(-3));
					break;
				// Reapplies the stored custom range; before any CustomDateRange call both bounds
				// are DateTime.MinValue and only rows with exactly that StartTime pass.
				case DefineCustom:
					_savePointGrid.DisplayLayout.Bands[0].ColumnFilters[StartTime].FilterConditions.Add(FilterComparisionOperator.LessThanOrEqualTo, _date2);
					_savePointGrid.DisplayLayout.Bands[0].ColumnFilters[StartTime].FilterConditions.Add(FilterComparisionOperator.GreaterThanOrEqualTo, _date1);
					// With And, a row passes only when _date1 <= StartTime <= _date2, with both
					// ends inclusive.
					_savePointGrid.DisplayLayout.Bands[0].ColumnFilters[StartTime].LogicalOperator = FilterLogicalOperator.And;
					break;
			}
		}

		/// <summary>
		/// Stores the range for later DefineCustom calls and applies it at once; if startdate is
		/// after enddate, no row passes.
		/// </summary>
		public void CustomDateRange(DateTime startdate, DateTime enddate)
		{
			_date1 = startdate;
			_date2 = enddate;
			_savePointGrid.DisplayLayout.Bands[0].ColumnFilters[StartTime].FilterConditions.Clear();
			_savePointGrid.DisplayLayout.Bands[0].ColumnFilters[StartTime].FilterConditions.Add(FilterComparisionOperator.LessThanOrEqualTo, enddate);
			_savePointGrid.DisplayLayout.Bands[0].ColumnFilters[StartTime].FilterConditions.Add(FilterComparisionOperator.GreaterThanOrEqualTo, startdate);
			_savePointGrid.DisplayLayout.Bands[0].ColumnFilters[StartTime].LogicalOperator = FilterLogicalOperator.And;
		}

        /// <summary>
        /// Clears the selection, then selects every leaf row whose item has this ID; the last match
        /// becomes active, and with no match the selection stays empty.
        /// </summary>
        public void SelectSavePointGridRow(Guid savepointid)
        {
            _savePointGrid.ClearActiveSelectedRows();
            UltraGridRow[] nonGroupByRows = _savePointGrid.Rows.GetAllNonGroupByRows();
            foreach (UltraGridRow row in nonGroupByRows)
            {
                SavePointItem item = row.ListObject as SavePointItem;
                if (item != null && item.SavePointID == savepointid)
                {
                    row.Selected = true;
                    row.Activate();
                }
            }
        }

		/// <summary>
		/// SortedColumns.Add(key, false, true) adds an ascending group-by column, so each case
		/// rebuilds the grouping from scratch. Clearing SortedColumns also drops the StartTime sort
		/// added in SetGridProperties. The grouped columns are hidden because the group headers
		/// already show their values.
		/// </summary>
		public void FilterGrid(string filter)
		{
			switch (filter)
			{
				case Repositories:
					_savePointGrid.DisplayLayout.Bands[0].SortedColumns.Clear();
					_savePointGrid.DisplayLayout.Bands[0].Columns[RepoName].Hidden = true;
					_savePointGrid.DisplayLayout.Bands[0].Columns[VMName].Hidden = false;
					_savePointGrid.DisplayLayout.Bands[0].SortedColumns.Add(RepoName, false, true);
					FilteredType = FilterType.Repositories;
					break;

				case VMs:
					_savePointGrid.DisplayLayout.Bands[0].SortedColumns.Clear();
					_savePointGrid.DisplayLayout.Bands[0].Columns[RepoName].Hidden = false;
					_savePointGrid.DisplayLayout.Bands[0].Columns[VMName].Hidden = true;
					_savePointGrid.DisplayLayout.Bands[0].SortedColumns.Add(VMName, false, true);
					FilteredType = FilterType.VMs;
					break;

				// Same layout as VMs; only FilteredType differs.
				case PhysicalMachines:
					_savePointGrid.DisplayLayout.Bands[0].SortedColumns.Clear();
					_savePointGrid.DisplayLayout.Bands[0].Columns[RepoName].Hidden = false;
					_savePointGrid.DisplayLayout.Bands[0].Columns[VMName].Hidden = true;
					_savePointGrid.DisplayLayout.Bands[0].SortedColumns.Add(VMName, false, true);
					FilteredType = FilterType.PhysicalMachines;
					break;

				case RepositoriesAndMachines:
					_savePointGrid.DisplayLayout.Bands[0].SortedColumns.Clear();
					_savePointGrid.DisplayLayout.Bands[0].Columns[RepoName].Hidden = true;
					_savePointGrid.DisplayLayout.Bands[0].Columns[VMName].Hidden = true;
					_savePointGrid.DisplayLayout.Bands[0].SortedColumns.Add(RepoName, false, true);
					_savePointGrid.DisplayLayout.Bands[0].SortedColumns.Add(VMName, false, true);
					FilteredType = FilterType.RepositoriesAndMachines;
					break;

				case Hosts:
					_savePointGrid.DisplayLayout.Bands[0].SortedColumns.Clear();
					_savePointGrid.DisplayLayout.Bands[0].SortedColumns.Add(HostName, false, true);
					_savePointGrid.DisplayLayout.Bands[0].Columns[VMName].Hidden = false;
					_savePointGrid.DisplayLayout.Bands[0].Columns[RepoName].Hidden = false;
					FilteredType = FilterType.Hosts;
					break;

				// Three grouping levels, in this order: repository, then machine, then root save
				// point.
				case Savepoints:
					_savePointGrid.DisplayLayout.Bands[0].SortedColumns.Clear();
					_savePointGrid.DisplayLayout.Bands[0].SortedColumns.Add(RepoName, false, true);
					_savePointGrid.DisplayLayout.Bands[0].SortedColumns.Add(VMName, false, true);
					_savePointGrid.DisplayLayout.Bands[0].SortedColumns.Add(RootSavePointID, false, true);
					_savePointGrid.DisplayLayout.Bands[0].Columns[VMName].Hidden = true;
					_savePointGrid.DisplayLayout.Bands[0].Columns[RepoName].Hidden = true;
					FilteredType = FilterType.Savepoints;
					break;
			}
		}

		/// <summary>
		/// Sets the catalog icon on HostName when the item has catalog data and clears it
		/// otherwise; sets the physical or virtual icon on VMName. Called at row initialization and
		/// again on each PropertyChanged of the item.
		/// </summary>
		private void SetupRowOnInitialization(UltraGridRow row, SavePointItem savepoint)
		{
			if (row.Cells[HostName] != null)
			{
				var hostCell = row.Cells[HostName];
				hostCell.Appearance.Image = savepoint.HasCatalogData ? RepositoryModuleProperties.Resources.Catalog16x16 : null;
			}

			if (row.Cells[VMName] != null)
			{
				var vmCell = row.Cells[VMName];
				vmCell.Appearance.Image = savepoint.IsPhysical? RepositoryModuleProperties.Resources.PhysicalHost16x16 : RepositoryModuleProperties.Resources.VirtualMachine16x16;
			}

        }

        /// <summary>
        /// Set only by FilterGrid and read by GetSelectedNonDataItems; None until FilterGrid
        /// matches a mode.
        /// </summary>
        public FilterType FilteredType { get; set; }

		/// <summary>
		/// Passes the grid's own sender and arguments on unchanged.
		/// </summary>
		private void SavePointGrid_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
		{
			OnAfterSelectChange(sender, e);
		}

		protected void OnAfterSelectChange(object sender, AfterSelectChangeEventArgs e)
		{
			if (AfterSelectChange != null)
				AfterSelectChange(sender, e);
		}

		/// <summary>
		/// Raised from the double-click handler with this control as the sender.
		/// </summary>
		protected void OnRowDoubleClick(object sender, AfterRowDoubleClickEventArgs e)
		{
			if (RowDoubleClicked != null)
				RowDoubleClicked(sender, e);
		}

		protected void OnRowRightClick(object sender, AfterRowRightClickEventArgs e)
		{
			if (RowRightClicked != null)
				RowRightClicked(sender, e);
		}


        /// <summary>
        /// Copies the resized width of a Bands[0] column to the column with the same key in
        /// Bands[1]. Any exception is logged and swallowed, so a failed copy does not interrupt the
        /// resize.
        /// </summary>
        void SavePointGrid_AfterColPosChanged(object sender, AfterColPosChangedEventArgs e)
        {
            try
            {
                if (PosChanged.Sized == e.PosChanged)
                {
                    //copy the column width to the second band
                    _savePointGrid.DisplayLayout.Bands[1].Columns[e.ColumnHeaders[0].Column.Key].Width = e.ColumnHeaders[0].Column.Width;
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("GSP pos changed exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }
        }

		/// <summary>
		/// Runs for each group-by row; GroupByMode.Date puts rows from the same day in one group
		/// regardless of time. Each run also clears the selection and expands every row.
		/// </summary>
		private void SavePointGrid_InitializeGroupByRow(object sender, InitializeGroupByRowEventArgs e)
		{
			//Group by date not just date and hour
			if (e.Row.Column.Key == StartTime)
				e.Row.Column.GroupByMode = GroupByMode.Date;
			if (e.Row.Column.Key == EndTime)
				e.Row.Column.GroupByMode = GroupByMode.Date;

			//remove * sign
			e.Row.Column.SortIndicator = SortIndicator.Ascending;
			_savePointGrid.ClearActiveSelectedRows();
			_savePointGrid.ExpandGridRows(true);
		}

		/// <summary>
		/// Each call adds a new anonymous PropertyChanged handler to the item that captures this
		/// row. Repeated initialization of the same item therefore adds further handlers, and each
		/// one keeps its row referenced.
		/// </summary>
		private void OnRowInitialization(object sender, InitializeRowEventArgs e)
		{
			if (e.Row.ListObject is SavePointItem)
			{
				var row = e.Row;
				var savepoint = row.ListObject as SavePointItem;
				SetupRowOnInitialization(row, savepoint);

				savepoint.PropertyChanged += delegate(object objectSender, PropertyChangedEventArgs eventArgs)
				{
					SetupRowOnInitialization(row, savepoint);
				};
			}
		}

		private void SavePointGrid_KeyDown(object sender, KeyEventArgs e)
		{
			// SuppressKeyPress keeps the Delete key from reaching the grid.
			if (e.KeyData == Keys.Delete) e.SuppressKeyPress = true;
		}

		/// <summary>
		/// The hit test runs for every button, so a left click also updates _row for
		/// GetSelectionList. A right-click on an unselected row replaces the selection, while one
		/// on an already selected row keeps it. A right-click on empty space clears the selection
		/// and active row, and RowRightClicked is still raised, with an empty list.
		/// </summary>
		private void SavePointGrid_MouseDown(object sender, MouseEventArgs e)
		{
			_mousePoint = new Point(e.X, e.Y);
			_element = _savePointGrid.DisplayLayout.UIElement.ElementFromPoint(_mousePoint);
			_row = _element.GetContext(typeof (UltraGridRow)) as UltraGridRow;

			if (HideRowSelection)
			{
				_savePointGrid.ClearActiveSelectedRows();
				return;
			}

			if (e.Button == MouseButtons.Right)
			{
				if (_row == null)
				{
					_savePointGrid.Selected.Rows.Clear();
					_savePointGrid.ActiveRow = null;
				}
				else
				{
					if (!_row.Selected) _savePointGrid.ClearActiveSelectedRows();
					_row.Activate();
					_row.Selected = true;
				}

				OnRowRightClick(this, new AfterRowRightClickEventArgs(GetSelectionList(), e.Location));
			}
		}

		/// <summary>
		/// Only left double-clicks on a row bound to a SavePointItem raise RowDoubleClicked;
		/// group-by rows and empty space reset _element and _row instead.
		/// </summary>
		private void SavePointGrid_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			_mousePoint = new Point(e.X, e.Y);
			_element = _savePointGrid.DisplayLayout.UIElement.ElementFromPoint(_mousePoint);
			_row = _element.GetContext(typeof (UltraGridRow)) as UltraGridRow;

			if (e.Button == MouseButtons.Left)
			{
				GetSelectionList();
				if (_selectionList.Count != 0)
				{
					OnRowDoubleClick(this, new AfterRowDoubleClickEventArgs(_selectionList));
				}
				else
				{
					_element = null;
					_row = null;
				}
			}
		}

		/// <summary>
		/// Builds the list from the hit-tested _row rather than from the grid selection, so it
		/// holds at most one item; a group-by row or no row gives an empty list.
		/// </summary>
		public List<SavePointItem> GetSelectionList()
		{
			_selectionList = new List<SavePointItem>();

			if (_row != null)
			{
				var savePointItem = _row.ListObject as SavePointItem;
				if (savePointItem != null)
					_selectionList.Add(savePointItem);
			}
			return _selectionList;
		}

		/// <summary>
		/// Default layout: grouped by repository, then machine, and sorted by StartTime ascending
		/// within groups. Row filtering is enabled for the band but switched off on each listed
		/// column, StartTime included; the StartTime conditions are set in code. N0 shows sizes
		/// with group separators and no decimals, so 12345.6 appears as 12,346 under an English
		/// culture.
		/// </summary>
		private void SetGridProperties()
		{
			_savePointGrid.DisplayLayout.Bands[0].SortedColumns.Add(RepoName, false, true);
			_savePointGrid.DisplayLayout.Bands[0].SortedColumns.Add(VMName, false, true);
			_savePointGrid.DisplayLayout.Bands[0].Columns[RepoName].Hidden = true;
			_savePointGrid.DisplayLayout.Bands[0].Columns[VMName].Hidden = true;
			_savePointGrid.DisplayLayout.Bands[0].SortedColumns.Add(StartTime, false, false);

			//columns not to display
			_savePointGrid.DisplayLayout.Bands[0].Columns[RootSavePointID].Hidden = true;

			_savePointGrid.DisplayLayout.Bands[0].Columns[SizeInMbOriginal].AllowGroupBy = DefaultableBoolean.False;
			_savePointGrid.DisplayLayout.Bands[0].Columns[SizeInMbStored].AllowGroupBy = DefaultableBoolean.False;
			_savePointGrid.DisplayLayout.Bands[0].Columns[SizeInMbStored].Format = "N0";
			_savePointGrid.DisplayLayout.Bands[0].Columns[SpaceSavingTechTypeID].AllowGroupBy = DefaultableBoolean.False;
			_savePointGrid.DisplayLayout.Bands[0].Columns[SourceBackUpTaskID].AllowGroupBy = DefaultableBoolean.False;
			_savePointGrid.DisplayLayout.Bands[0].Override.AllowRowFiltering = DefaultableBoolean.True;
			_savePointGrid.DisplayLayout.Bands[0].Columns[RepoName].AllowRowFiltering = DefaultableBoolean.False;
			_savePointGrid.DisplayLayout.Bands[0].Columns[VMName].AllowRowFiltering = DefaultableBoolean.False;
			_savePointGrid.DisplayLayout.Bands[0].Columns[RootSavePointID].AllowRowFiltering = DefaultableBoolean.False;
			_savePointGrid.DisplayLayout.Bands[0].Columns[HostName].AllowRowFiltering = DefaultableBoolean.False;
			_savePointGrid.DisplayLayout.Bands[0].Columns[EndTime].AllowRowFiltering = DefaultableBoolean.False;
			_savePointGrid.DisplayLayout.Bands[0].Columns[SizeInMbOriginal].AllowRowFiltering = DefaultableBoolean.False;
			_savePointGrid.DisplayLayout.Bands[0].Columns[SizeInMbOriginal].Format = "N0";
			_savePointGrid.DisplayLayout.Bands[0].Columns[SizeInMbStored].AllowRowFiltering = DefaultableBoolean.False;
			_savePointGrid.DisplayLayout.Bands[0].Columns[Throughput].AllowRowFiltering = DefaultableBoolean.False;
			_savePointGrid.DisplayLayout.Bands[0].Columns[SpaceSavingTechTypeID].AllowRowFiltering = DefaultableBoolean.False;
			_savePointGrid.DisplayLayout.Bands[0].Columns[SourceBackUpTaskID].AllowRowFiltering = DefaultableBoolean.False;
			_savePointGrid.DisplayLayout.Bands[0].Columns[StartTime].AllowRowFiltering = DefaultableBoolean.False;
			// Overrides the HeaderIcons filter UI set in InitializeComponent.
			_savePointGrid.DisplayLayout.Override.FilterUIType = FilterUIType.Default;
			_savePointGrid.DisplayLayout.Bands[0].Override.RowFilterMode = RowFilterMode.AllRowsInBand;
			_savePointGrid.DisplayLayout.Bands[0].ColumnFilters[StartTime].FilterConditions.Clear();
			_savePointGrid.DisplayLayout.Bands[0].Override.HeaderPlacement = HeaderPlacement.FixedOnTop;

			_savePointGrid.DisplayLayout.Bands[0].Indentation = 0;

			_savePointGrid.DisplayLayout.GroupByBox.Hidden = true;
			_savePointGrid.DisplayLayout.Bands[0].Override.SelectTypeRow = SelectType.Default;

			//Group by header config
			_savePointGrid.DisplayLayout.Bands[0].Override.GroupByRowAppearance.BorderColor = Color.Empty;
			_savePointGrid.DisplayLayout.Bands[0].Override.GroupByRowAppearance.BorderColor2 = Color.Empty;
			_savePointGrid.DisplayLayout.Bands[0].Override.GroupByRowAppearance.BackGradientStyle = GradientStyle.None;
			_savePointGrid.SuppressHeaderContextMenu = true;

			_savePointGrid.DisplayLayout.Bands[0].Columns[HostName].CellAppearance.ImageHAlign = HAlign.Right;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && _components != null)
			{
				_components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the grid inside _components, so disposing the control disposes the grid.
		/// BeginInit/EndInit and SuspendLayout/ResumeLayout apply all settings as one batch. The
		/// mouse and key handlers are attached here, so they work even before Initialize.
		/// </summary>
		private void InitializeComponent()
		{
			_components = new Container();
			var layoutAppearance = new Infragistics.Win.Appearance();
			var band = new UltraGridBand("", -1);
			var groupByBoxAppearance = new Infragistics.Win.Appearance();
			var bandLabelAppearance = new Infragistics.Win.Appearance();
			var promptAppearance = new Infragistics.Win.Appearance();
			var activeCellAppearance = new Infragistics.Win.Appearance();
			var activeRowAppearance = new Infragistics.Win.Appearance();
			var cardAreaAppearance = new Infragistics.Win.Appearance();
			var cellAppearance = new Infragistics.Win.Appearance();
			var groupByRowAppearance = new Infragistics.Win.Appearance();
			var headerAppearance = new Infragistics.Win.Appearance();
			var rowAppearance = new Infragistics.Win.Appearance();
			var templateAddRowAppearance = new Infragistics.Win.Appearance();
			_savePointGrid = new Grid(_components);
			((ISupportInitialize)_savePointGrid).BeginInit();
			SuspendLayout();

			_savePointGrid.AllowDrop = true;
			layoutAppearance.BackColor = SystemColors.Window;
			layoutAppearance.BorderColor = Color.Silver;
			_savePointGrid.DisplayLayout.Appearance = layoutAppearance;
			_savePointGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
			band.GroupHeadersVisible = false;
			band.Override.SelectTypeRow = SelectType.Single;
			_savePointGrid.DisplayLayout.BandsSerializer.Add(band);
			_savePointGrid.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
			_savePointGrid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
			groupByBoxAppearance.BackColor = SystemColors.ActiveBorder;
			groupByBoxAppearance.BackColor2 = SystemColors.ControlDark;
			groupByBoxAppearance.BackGradientStyle = GradientStyle.Vertical;
			groupByBoxAppearance.BorderColor = SystemColors.Window;
			_savePointGrid.DisplayLayout.GroupByBox.Appearance = groupByBoxAppearance;
			bandLabelAppearance.ForeColor = SystemColors.GrayText;
			_savePointGrid.DisplayLayout.GroupByBox.BandLabelAppearance = bandLabelAppearance;
			_savePointGrid.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Solid;
			_savePointGrid.DisplayLayout.GroupByBox.ButtonConnectorStyle = UIElementBorderStyle.Dashed;
			promptAppearance.BackColor = SystemColors.ControlLightLight;
			promptAppearance.BackColor2 = SystemColors.Control;
			promptAppearance.BackGradientStyle = GradientStyle.Horizontal;
			promptAppearance.ForeColor = SystemColors.GrayText;
			_savePointGrid.DisplayLayout.GroupByBox.PromptAppearance = promptAppearance;
			_savePointGrid.DisplayLayout.GroupByBox.Style = GroupByBoxStyle.Compact;
			_savePointGrid.DisplayLayout.MaxColScrollRegions = 1;
			_savePointGrid.DisplayLayout.MaxRowScrollRegions = 1;
			activeCellAppearance.BackColor = SystemColors.Window;
			activeCellAppearance.ForeColor = SystemColors.ControlText;
			_savePointGrid.DisplayLayout.Override.ActiveCellAppearance = activeCellAppearance;
			activeRowAppearance.BackColor = SystemColors.Highlight;
			activeRowAppearance.ForeColor = SystemColors.HighlightText;
			_savePointGrid.DisplayLayout.Override.ActiveRowAppearance = activeRowAppearance;
			_savePointGrid.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Dotted;
			_savePointGrid.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Dotted;
			cardAreaAppearance.BackColor = SystemColors.Window;
			_savePointGrid.DisplayLayout.Override.CardAreaAppearance = cardAreaAppearance;
			cellAppearance.BorderColor = Color.Silver;
			cellAppearance.TextTrimming = TextTrimming.EllipsisCharacter;
			_savePointGrid.DisplayLayout.Override.CellAppearance = cellAppearance;
			_savePointGrid.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
			_savePointGrid.DisplayLayout.Override.CellPadding = 0;
			_savePointGrid.DisplayLayout.Override.FilterUIType = FilterUIType.HeaderIcons;
			_savePointGrid.DisplayLayout.Override.GroupByColumnsHidden = DefaultableBoolean.False;
			groupByRowAppearance.BackColor = SystemColors.Control;
			groupByRowAppearance.BackColor2 = SystemColors.ControlDark;
			groupByRowAppearance.BackGradientAlignment = GradientAlignment.Element;
			groupByRowAppearance.BackGradientStyle = GradientStyle.Horizontal;
			groupByRowAppearance.BorderColor = SystemColors.Window;
			_savePointGrid.DisplayLayout.Override.GroupByRowAppearance = groupByRowAppearance;
			headerAppearance.TextHAlignAsString = "Left";
			_savePointGrid.DisplayLayout.Override.HeaderAppearance = headerAppearance;
			_savePointGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
			_savePointGrid.DisplayLayout.Override.HeaderStyle = HeaderStyle.WindowsXPCommand;
			rowAppearance.BackColor = SystemColors.Window;
			rowAppearance.BorderColor = Color.Silver;
			_savePointGrid.DisplayLayout.Override.RowAppearance = rowAppearance;
			_savePointGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
			templateAddRowAppearance.BackColor = SystemColors.ControlLight;
			_savePointGrid.DisplayLayout.Override.TemplateAddRowAppearance = templateAddRowAppearance;
			_savePointGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
			_savePointGrid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
			_savePointGrid.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
			_savePointGrid.Dock = DockStyle.Fill;
			_savePointGrid.Location = new Point(0, 0);
			_savePointGrid.Name = "_savePointGrid";
			_savePointGrid.Size = new Size(345, 446);
			_savePointGrid.SuppressGridContextMenu = true;
			_savePointGrid.SuppressHeaderContextMenu = true;
			_savePointGrid.TabIndex = 1;
			_savePointGrid.Text = "Delete Savepoints";
			_savePointGrid.MouseDown += SavePointGrid_MouseDown;
			_savePointGrid.MouseDoubleClick += SavePointGrid_MouseDoubleClick;
			_savePointGrid.KeyDown += SavePointGrid_KeyDown;

			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(_savePointGrid);
			Name = "GridSavePoint";
			Size = new Size(345, 446);
			((ISupportInitialize)_savePointGrid).EndInit();
			ResumeLayout(false);
		}
	}
}
