/*
 * Wizard page that lists virtual machines from the presenter's table in a grid, with an added
 * "Exclude" checkbox column, and passes the UUIDs of the checked rows to the presenter when the
 * page closes. Showing the page re-enables Next, has the presenter initialize the view, and then
 * decides whether the Host column is worth showing. MouseDown, BeforeSelectChange and MouseUp
 * share _ShouldCancel so that one checkbox click can toggle every selected row without losing the
 * selection. Public methods switch between the grid, a no-host message and a connection-error
 * panel. _APICallOK, set by the error-panel methods, decides whether CloseView reads the grid or
 * clears the table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Backup.Interfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Backup.Presenters;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.Windows.Forms.Utility;
using Zalvitec.Windows.Forms.Wizard;
using DelegateLibrary = Zalvitec.ixleVan.Client.Common.DelegateLibrary;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Backup.Views
{
	[SmartPart]
	public partial class VirtualMachineExcludeView : WizardPage, IVirtualMachineExcludeView
	{
		private VirtualMachineExcludePresenter _presenter;
		private Wizard WizardContainer;
		private WorkItem rootWorkItem;
		private IJobWizardInitializationService jobWizardInitializationService;
		private readonly CreationFilter_CheckBoxOnHeader aCreationFilter_CheckBoxOnHeader = new CreationFilter_CheckBoxOnHeader();
		/// <summary>
		/// Set in MouseDown when a click lands on the Exclude cell of an already selected row, so
		/// the selection change that follows is cancelled and the multi-row selection survives;
		/// MouseUp clears it.
		/// </summary>
		private bool _ShouldCancel;
		/// <summary>
		/// Stays true until ShowRefreshUI runs; while false, CloseView ignores the grid and submits
		/// an empty exclusion list.
		/// </summary>
		private bool _APICallOK = true;
		Grid virtualMachineGrid;
		GroupBox groupBox1;
		Label labelHostError;
		GroupBox errorAPIFailGroupBox;
		Button apiRefreshButton;
		Label errorAPIdescription;

		public VirtualMachineExcludeView()
		{
			InitializeComponent();

			Load += View_Load;

			// Next and Back both route to the same show and close handlers, so reaching the page
			// from either direction behaves the same.
			ShowFromNext += ShowView;
			ShowFromBack += ShowView;
			CloseFromNext += CloseView;
			CloseFromBack += CloseView;

			virtualMachineGrid.CreationFilter = aCreationFilter_CheckBoxOnHeader;
			virtualMachineGrid.KeyDown += virtualMachineGrid_KeyDown;
			virtualMachineGrid.InitializeRow += virtualMachineGrid_InitializeRow;
			virtualMachineGrid.InitializeLayout += virtualMachineGrid_InitializeLayout;
			virtualMachineGrid.MouseUp += virtualMachineGrid_MouseUp;
			virtualMachineGrid.MouseDown += virtualMachineGrid_MouseDown;
			virtualMachineGrid.BeforeSelectChange += virtualMachineGrid_BeforeSelectChange;

			virtualMachineGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
			virtualMachineGrid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
			virtualMachineGrid.DisplayLayout.BorderStyle = UIElementBorderStyle.None;
			virtualMachineGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToLastItem;
			virtualMachineGrid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
			virtualMachineGrid.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
			virtualMachineGrid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
			virtualMachineGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
			virtualMachineGrid.DisplayLayout.Override.HeaderAppearance.TextHAlign = HAlign.Left;
			virtualMachineGrid.DisplayLayout.GroupByBox.Hidden = true;
			virtualMachineGrid.DisplayLayout.MaxRowScrollRegions = 1;
			virtualMachineGrid.SuppressHeaderContextMenu = true;

			errorAPIFailGroupBox.Text = ixleVanCommonStrings.ConnectionFailures;
			errorAPIdescription.Text = ixleVanCommonStrings.errorAPIdescription;
			apiRefreshButton.Text = ixleVanCommonStrings.AmpRefresh;

			AccessibleDescription = ixleVanCommonStrings.VMExcludeDescription;
			AccessibleName = ixleVanCommonStrings.VMExcludeName;
		}


		/// <summary>
		/// The setter gives the presenter its back-reference to this view; ShowView, Load and
		/// CloseView all dereference _presenter, so it must be set before the page is shown.
		/// </summary>
		[CreateNew]
		public VirtualMachineExcludePresenter Presenter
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

		[ServiceDependency]
		public IJobWizardInitializationService JobWizardInitializationService
		{
			set { jobWizardInitializationService = value; }
		}

		private void ShowView(object sender, EventArgs e)
		{
			// Only a Wizard sender is stored, and ValidSettings runs only then because it writes
			// to WizardContainer.
			WizardContainer = sender as Wizard;
			if (WizardContainer != null)
			{
				ValidSettings();
			}

			_presenter.InitializeView();
			// Reads the grid rows, so it must follow the presenter's InitializeView.
			updateHostColumnDisplay();
		}

		private void CloseView(object sender, PageEventArgs e)
		{
			List<string> exclusionList;
			if (_APICallOK)
			{
				// Rows whose Exclude cell is null or false are skipped, so only rows explicitly
				// checked contribute a UUID.
				exclusionList = virtualMachineGrid.Rows.Cast<UltraGridRow>()
					.Where(row => row.Cells != null && row.Cells["Exclude"].Value != null && (bool)row.Cells["Exclude"].Value)
					.Select(row => (string)row.Cells["UUID"].Value)
					.ToList();
			}
			else
			{
				// After a failed API call the grid contents are discarded: the table is emptied,
				// the presenter is notified of the change, and an empty list is submitted.
				exclusionList = new List<string>();
				_presenter.VirtualMachineTable.Clear();
				_presenter.OnNotifyVirtualMachineExclusionListModified();
			}

			_presenter.SetExclusionList(exclusionList);

		}

		private void View_Load(object sender, EventArgs e)
		{
			aCreationFilter_CheckBoxOnHeader.ResetValue = true;
			SetupBindings();
			updateHostColumnDisplay();
		}

		public void InvalidSettings()
		{
			WizardContainer.NextEnabled = false;
		}

		public void ValidSettings()
		{
			WizardContainer.NextEnabled = true;
		}

		public void CheckHostsList()
		{

			virtualMachineGrid.Visible = false;
			labelHostError.Text = ixleVanCommonStrings.ErrorNoHost;
			labelHostError.BackColor = System.Drawing.Color.White;
			labelHostError.Visible = true;
		}

		private void SetupBindings()
		{
			// Binds only on the first load, so a repeated Load keeps the existing binding. Sorting
			// is ascending by Host when that column exists, then by Virtual Machine.
			if (virtualMachineGrid.DataSource == null)
			{
				virtualMachineGrid.DataSource = _presenter.VirtualMachineTable;
			}
			if (((DataTable)virtualMachineGrid.DataSource).Columns.Contains("Host"))
			{
				virtualMachineGrid.DisplayLayout.Bands[0].SortedColumns.Add("Host", false, false);
			}
			virtualMachineGrid.DisplayLayout.Bands[0].SortedColumns.Add("Virtual Machine", false, false);
		}

		private void virtualMachineGrid_InitializeRow(object sender, InitializeRowEventArgs e)
		{
			// Re-initialized rows are skipped so the user's checkbox choice is not overwritten
			// when a row refreshes.
			if (e.ReInitialize)
				return;

			bool excluded = false;
			string notes = e.Row.Cells["Notes"].Value.ToString();
			// A non-empty note that is not a thin-disk note marks a problem row. Maintenance-mode
			// or uncredentialed hosts are greyed and left included. Any other note turns the row
			// salmon and, in a new job, pre-checks it.
			if (!string.IsNullOrEmpty(notes) && !notes.StartsWith(VirtualMachineExcludePresenter.NotesThinDiskPrefix))
			{
				if (notes == ixleVanCommonStrings.HostIsInMaintenanceMode ||
					notes == ixleVanCommonStrings.HostIsNotCredentialed)
				{
					e.Row.Appearance.BackColor = System.Drawing.Color.LightGray;
				}
				else
				{
					if (!jobWizardInitializationService.IsEditWizard)
					{
						excluded = true;
					}
					e.Row.Appearance.BackColor = System.Drawing.Color.Salmon;
				}
			}

			// In the edit wizard, or whenever the template already lists excluded VMs, that list
			// decides the result. For example, a new job whose template excludes "a" leaves a
			// salmon row with UUID "b" unchecked.
			if (jobWizardInitializationService.IsEditWizard | _presenter.BackupJobTemplate.ExcludedVms.Count > 0)
			{
				excluded = _presenter.BackupJobTemplate.ExcludedVms.Contains(e.Row.Cells["UUID"].Value.ToString());
			}

			e.Row.Cells["Exclude"].Value = excluded;
		}

		private void updateHostColumnDisplay()
		{
			// With zero or one row the column's visibility is left unchanged.
			if (virtualMachineGrid.Rows.Count <= 1)
				return;

			if (virtualMachineGrid.Rows[0].Cells == null)
				return;

			if (string.IsNullOrEmpty(virtualMachineGrid.Rows[0].Cells["Host"].Value.ToString()))
			{
				HideColumn("Host");
				return;
			}

			var hostName = virtualMachineGrid.Rows[0].Cells["Host"].Value.ToString();
			var showColumn = false;

			// The column is shown only if some row's host differs from the first row's. Hosts h1,
			// h1, h2 show it at width 100; h1, h1, h1 hide it.
			foreach (UltraGridRow row in virtualMachineGrid.Rows)
			{
				if ((string)row.Cells["Host"].Value != hostName)
				{
					showColumn = true;
					break;
				}
			}

			if (showColumn)
			{
				ShowColumn("Host");
				virtualMachineGrid.DisplayLayout.Bands[0].Columns["Host"].Width = 100;
			}
			else
			{
				HideColumn("Host");
			}
		}

		void virtualMachineGrid_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Ctrl+A selects every row, and BeginUpdate/EndUpdate make the grid repaint once
			// rather than per row.
			if (e.Control && e.KeyValue == (int)System.Windows.Forms.Keys.A)
			{
				virtualMachineGrid.BeginUpdate();
				for (int rowIndex = 0; rowIndex < virtualMachineGrid.Rows.Count; rowIndex++)
				{
					virtualMachineGrid.SelectRow(rowIndex);
				}
				virtualMachineGrid.EndUpdate();
			}
			// The Delete key is swallowed, so it cannot remove rows from the grid.
			if ((e.KeyCode == System.Windows.Forms.Keys.Delete))
			{
				e.SuppressKeyPress = true;
			}
		}

		private void virtualMachineGrid_InitializeLayout(object sender, InitializeLayoutEventArgs e)
		{
			// Add an unbound checkbox column
			UltraGridColumn checkColumn = virtualMachineGrid.DisplayLayout.Bands[0].Columns.Add("Exclude", ixleVanCommonStrings.Exclude);
			checkColumn.DataType = typeof(bool);
			checkColumn.Style = ColumnStyle.CheckBox;
			checkColumn.Header.VisiblePosition = 0;
			checkColumn.AllowGroupBy = DefaultableBoolean.False;
			checkColumn.DefaultCellValue = true;
		}

		void virtualMachineGrid_BeforeSelectChange(object sender, BeforeSelectChangeEventArgs e)
		{
			e.Cancel = _ShouldCancel;
		}

		void virtualMachineGrid_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The click point is hit-tested to find the cell under the mouse, if any.
			var element = virtualMachineGrid.DisplayLayout.UIElement.ElementFromPoint(new System.Drawing.Point(e.X, e.Y));
			var cell = element.GetContext(typeof(UltraGridCell)) as UltraGridCell;

			_ShouldCancel = false;
			// Is it one of our cells?
			if (cell != null && cell.Column.Key == "Exclude")
			{
				// Is it also one of the selected cells?
				if (virtualMachineGrid.Selected.Rows.Contains(cell.Row))
				{
					_ShouldCancel = true;

					// All selected rows get the negation of the clicked cell. With the clicked
					// cell false and three rows selected, all three become true, including rows
					// already true.
					var toggleState = !((bool)cell.Value);
					foreach (UltraGridRow row in virtualMachineGrid.Selected.Rows)
					{
						row.Cells["Exclude"].Value = toggleState;
					}
				}
				else
				{
					// A click on an unselected row toggles only that cell and lets the normal
					// selection change proceed.
					cell.Value = !((bool)cell.Value);
				}
			}
		}

		void virtualMachineGrid_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			_ShouldCancel = false;
		}

		public void HideColumn(string columnName)
		{
			// When called off the UI thread, the call is re-posted to the UI thread through
			// Invoke, and the grid is touched only there.
			if (InvokeRequired)
			{
				var hideColumnDelegate = new DelegateLibrary.SingleArgumentDelegate<string>(HideColumn);
				Invoke(hideColumnDelegate, new[] { columnName });
				return;
			}
			virtualMachineGrid.HideColumnInBand(columnName, 0);
		}

		public void ShowColumn(string columnName)
		{
			if (InvokeRequired)
			{
				var showColumnDelegate = new DelegateLibrary.SingleArgumentDelegate<string>(ShowColumn);
				Invoke(showColumnDelegate, new[] { columnName });
				return;
			}
			virtualMachineGrid.ShowColumnInBand(columnName, 0);
		}

		/// <summary>
		/// Disables Next and moves focus to Refresh. Clearing _APICallOK makes a later close submit
		/// no exclusions.
		/// </summary>
		public void ShowRefreshUI()
		{
			errorAPIFailGroupBox.Visible = true;
			errorAPIdescription.Visible = true;
			apiRefreshButton.Visible = true;

			virtualMachineGrid.Visible = true;
			WizardContainer.NextEnabled = false;
			apiRefreshButton.Focus();
			_APICallOK = false;
		}

		public void HideRefreshUI()
		{
			errorAPIFailGroupBox.Visible = false;
			errorAPIdescription.Visible = false;
			apiRefreshButton.Visible = false;

			// Restores Next and marks the data usable again, so CloseView reads the checkboxes
			// once more.
			virtualMachineGrid.Visible = true;
			WizardContainer.NextEnabled = true;
			_APICallOK = true;
		}

		/// <summary>
		/// Retries the load by re-running the presenter's initialization.
		/// </summary>
		private void apiRefreshButton_Click(object sender, EventArgs e)
		{
			_presenter.InitializeView();
		}
	}
}
