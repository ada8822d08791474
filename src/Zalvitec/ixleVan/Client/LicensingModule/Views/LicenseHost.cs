/*
 * Shows license usage either for hosts (CPU sockets) or for physical machines, switching every
 * caption, column and filter on Presenter.IsPhysical. Load, and each wizard page show, call
 * LocalizeText and then Presenter.ViewInitialized; the presenter answers through
 * UpdateLicenseSummary, which fills the summary list and enables or disables the grid, and
 * Populate, which binds the hosts grid to a DataTable. Initialize must run first, because it
 * creates the grid that Populate, HideWaitPanel, SortGrid and ResizeColumns use. Checkbox edits go
 * through Grid_BeforeCellUpdate, which asks the presenter whether the license allows them and
 * adjusts its counts. buttonOK_Click then applies the changes, clears the wizard dirty flag and
 * closes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using SmartParts = Microsoft.Practices.CompositeUI.SmartParts;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Interfaces;
using Zalvitec.ixleVan.Client.Common.Exceptions;
using Zalvitec.ixleVan.Client.Common.DelegateLibrary;
using Zalvitec.ixleVan.Client.LicensingModule.Interfaces;
using Zalvitec.ixleVan.Client.LicensingModule.Presenters;
using Zalvitec.ixleVan.Client.LicensingModule.Properties;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Licensing;
using Zalvitec.ixleVan.Localization;
using Zalvitec.Licensing.CoreLibrary.WCF;
using ixleVanCommon = Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.Windows.Forms.Interfaces;
using Zalvitec.Windows.Forms.Utility;
using Zalvitec.Windows.Forms.Wizard;
using Zalvitec.Windows.Forms.Workspaces;

namespace Zalvitec.ixleVan.Client.LicensingModule.Views
{
	[SmartParts.SmartPart]
	public partial class LicenseHost : LicenseHostDesignerSupport, ILicenseHostView, IBaseView, IDialogView
	{
		/// <summary>
		/// Found on every parent change; stays null outside a wizard workspace, and then the save
		/// and checkbox handlers skip the dirty-flag bookkeeping.
		/// </summary>
		private WizardWorkSpace _wizardWorkSpace;
		/// <summary>
		/// Created in Initialize and placed in the licensed-hosts group box next to the wait panel;
		/// null before then.
		/// </summary>
		private Grid _grid;
		/// <summary>
		/// One filter instance is assigned to every grid CreateGrid builds, so a single Clicked
		/// subscription covers all of them.
		/// </summary>
		private readonly CreationFilter_CheckBoxOnHeader aCreationFilter_CheckBoxOnHeader = new CreationFilter_CheckBoxOnHeader();

		/// <summary>
		/// Subscribing here means a header checkbox click enables Save as soon as any grid uses
		/// this filter.
		/// </summary>
		public LicenseHost()
		{
			InitializeComponent();

			aCreationFilter_CheckBoxOnHeader.Clicked += aCreationFilter_CheckBoxOnHeader__CLICKED;
		}

		/// <summary>
		/// Rebuilds the list from scratch: clearing the sub-item columns first guarantees that
		/// indices 0 and 1 below are the two columns added here. Widths are fractions of the list
		/// width; at 493 pixels the main column gets floor(172.55) = 172 and each sub column
		/// floor(123.25) = 123.
		/// </summary>
		private void FillListView (Infragistics.Win.UltraWinListView.UltraListView listView, IEnumerable<LicenseFeature> listOfFeatures)
		{
			var sLable = "";

			listView.Items.Clear();
			listView.SubItemColumns.Clear();

			var iMainColWidth = (int)Math.Floor(listView.Width * 0.35);
			var iSubColWidth = (int)Math.Floor(listView.Width * 0.25);

			listView.ItemSettings.AllowEdit = DefaultableBoolean.False;
			listView.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;

			listView.ViewSettingsDetails.ImageSize = System.Drawing.Size.Empty;
			listView.ViewSettingsDetails.ColumnHeaderAppearance.TextHAlign = HAlign.Center;
			listView.MainColumn.Text = ixleVanCommon.Feature;
			listView.MainColumn.Width = iMainColWidth;
			listView.MainColumn.ItemAppearance.TextHAlign = HAlign.Left;
			listView.MainColumn.HeaderAppearance.TextHAlign = HAlign.Left;
			listView.SubItemColumns.Add ("CpusAllowed");
			// Host mode counts CPUs, physical mode counts machines; the same switch picks the
			// values in the loop below.
			sLable = ! (this.Presenter.IsPhysical) ? ixleVanCommon.CpusAllowed : ixleVanCommon.MachinesAllowed;
			listView.SubItemColumns[0].Text = sLable;
			listView.SubItemColumns[0].DataType = typeof (System.Int32);
			listView.SubItemColumns[0].Width = iSubColWidth;
			listView.SubItemColumns[0].SubItemAppearance.TextHAlign = HAlign.Center;

			listView.SubItemColumns.Add ("CpusUsed");
			sLable = ! (this.Presenter.IsPhysical) ? ixleVanCommon.CpusUsed : ixleVanCommon.MachinesUsed;
			listView.SubItemColumns[1].Text = sLable;
			listView.SubItemColumns[1].DataType = typeof (System.Int32);
			listView.SubItemColumns[1].Width = iSubColWidth;
			listView.SubItemColumns[1].SubItemAppearance.TextHAlign = HAlign.Center;

			// Physical mode keeps only PhysicalMachine features and host mode drops them, so each
			// mode lists only its own kind.
			foreach (LicenseFeature feature in listOfFeatures) {
				if ((this.Presenter.IsPhysical && feature.Feature != FeatureTypes.PhysicalMachine) || (! (this.Presenter.IsPhysical) && feature.Feature == FeatureTypes.PhysicalMachine)) {
					continue;
				}
                // Anything that is neither replication kind nor PhysicalMachine is labelled as
                // backup; standard and enterprise replication share one label.
                var labelText = ixleVanCommon.VirtualMachineBackup;
                if (feature.Feature == FeatureTypes.VirtualMachineReplication || feature.Feature == FeatureTypes.EnterpriseReplication)
                {
                    labelText = ixleVanCommon.VirtualMachineReplication;
                } 
                else if (feature.Feature == FeatureTypes.PhysicalMachine)
                {
                    labelText = ixleVanCommon.PhysicalMachineBackup;
                }
				// The values are stored as strings even though the columns are typed Int32.
				var item = listView.Items.Add (null, labelText);
				item.SubItems[0].Value = (this.Presenter.IsPhysical) ? feature.MachinesAllowed.ToString() : feature.CpusAllowed.ToString();
				item.SubItems[1].Value = (this.Presenter.IsPhysical) ? feature.MachinesUsed.ToString() : feature.CpusUsed.ToString();
			}
		}

		/// <summary>
		/// Every Appearance is created fresh per call, so grids never share style objects. The
		/// Location and Size set at the end give way to the Fill docking CreateGrid sets once the
		/// parent lays out.
		/// </summary>
		private static void InitGridLayoutAppearance (Grid grid)
		{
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

			appearance1.BackColor = System.Drawing.SystemColors.Window;
			appearance1.BorderColor = System.Drawing.Color.Silver;

			grid.DisplayLayout.Appearance = appearance1;
			// Columns are stretched or shrunk to fill the grid width; ResizeColumns and
			// ResizePhysicalColumn set widths on top of this.
			grid.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
			grid.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
			grid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;

			appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance2.BorderColor = System.Drawing.SystemColors.Window;

			grid.DisplayLayout.GroupByBox.Appearance = appearance2;
			appearance3.ForeColor = System.Drawing.SystemColors.GrayText;

			grid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
			grid.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.Solid;
			// The group-by box is styled above but kept hidden, so users cannot group rows.
			grid.DisplayLayout.GroupByBox.Hidden = true;

			appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance4.BackColor2 = System.Drawing.SystemColors.Control;
			appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance4.ForeColor = System.Drawing.SystemColors.GrayText;

			grid.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
			grid.DisplayLayout.MaxColScrollRegions = 1;
			grid.DisplayLayout.MaxRowScrollRegions = 1;

			appearance5.BackColor = System.Drawing.SystemColors.Window;
			appearance5.ForeColor = System.Drawing.SystemColors.ControlText;

			grid.DisplayLayout.Override.ActiveCellAppearance = appearance5;
			appearance6.BackColor = System.Drawing.SystemColors.Highlight;
			appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;

			grid.DisplayLayout.Override.ActiveRowAppearance = appearance6;
			grid.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
			grid.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Dotted;
			grid.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Dotted;
			appearance7.BackColor = System.Drawing.SystemColors.Window;

			grid.DisplayLayout.Override.CardAreaAppearance = appearance7;
			appearance8.BorderColor = System.Drawing.Color.Silver;
			appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;

			grid.DisplayLayout.Override.CellAppearance = appearance8;
			// Default click behaviour for every cell; Populate turns int and string columns to row
			// selection, leaving other types such as the bool license checkboxes editable.
			grid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
			grid.DisplayLayout.Override.CellPadding = 0;
			appearance9.BackColor = System.Drawing.SystemColors.Control;
			appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance9.BorderColor = System.Drawing.SystemColors.Window;

			grid.DisplayLayout.Override.GroupByRowAppearance = appearance9;
			appearance10.TextHAlignAsString = "Left";

			grid.DisplayLayout.Override.HeaderAppearance = appearance10;
			grid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			grid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			appearance11.BackColor = System.Drawing.SystemColors.Window;
			appearance11.BorderColor = System.Drawing.Color.Silver;

			grid.DisplayLayout.Override.RowAppearance = appearance11;
			grid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
			appearance12.BackColor = System.Drawing.SystemColors.ControlLight;

			grid.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
			grid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			grid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			grid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
			grid.Location = new System.Drawing.Point (-1, 246);
			grid.Size = new System.Drawing.Size (364, 116);
			grid.SuppressHeaderContextMenu = true;
			grid.TabIndex = 6;
			// Cell edits are written to the bound DataTable only when the row changes or the grid
			// loses focus; Grid_CellChange pushes checkbox edits through sooner.
			grid.UpdateMode = Infragistics.Win.UltraWinGrid.UpdateMode.OnRowChangeOrLostFocus;
			grid.HideRowSelection();
		}

		/// <summary>
		/// Handlers are wired before layout so the grid reports checkbox edits from its first use.
		/// The BeginInit/EndInit pair wraps the layout settings so the control applies them as one
		/// batch.
		/// </summary>
		private Grid CreateGrid (string gridName)
		{
			Grid newGrid = new Grid (this.components);
			newGrid.Name = gridName;
			newGrid.CreationFilter = aCreationFilter_CheckBoxOnHeader;

			newGrid.CellChange += new CellEventHandler (Grid_CellChange);
			newGrid.BeforeCellUpdate += new BeforeCellUpdateEventHandler (Grid_BeforeCellUpdate);

			newGrid.Dock = System.Windows.Forms.DockStyle.Fill;

			((System.ComponentModel.ISupportInitialize)(newGrid)).BeginInit ();

			LicenseHost.InitGridLayoutAppearance (newGrid);

			((System.ComponentModel.ISupportInitialize)(newGrid)).EndInit ();

			return newGrid;
		}

		/// <summary>
		/// Chooses physical-machine or host wording for the header, titles and group boxes; run on
		/// load and on every wizard page show, so a changed IsPhysical is picked up.
		/// </summary>
		private void LocalizeText()
		{
			Header.Description = (this.Presenter.IsPhysical) ? string.Format (ixleVanCommon.LicensePhysicalHeaderDescription, ixleVanCommon.ixleVanLongName) : string.Format (ixleVanCommon.LicenseHostHeaderDescription, ixleVanCommon.ixleVanLongName);
			Header.Title = (this.Presenter.IsPhysical) ? ixleVanCommon.PhysicalLicensing : ixleVanCommon.HostLicensing;
			btnApply.Text = ixleVanCommon.Save;
			this.Title = (this.Presenter.IsPhysical) ? ixleVanCommon.PhysicalLicensing : ixleVanCommon.HostLicensing;
			groupBoxLicenseInfo.Text = ixleVanCommon.CurrentLicenseInfo;
			groupBoxLicensedHosts.Text = (this.Presenter.IsPhysical) ? ixleVanCommon.LicensedPhyscalMachines : ixleVanCommon.LicenseHost;
		}

		#region Control override

		protected override void OnLeave (EventArgs e)
		{
			base.OnLeave (e);
		}

		#endregion

		#region Group Base functions
		/// <summary>
		/// Save starts disabled and is enabled by Populate once data is bound. SelectedNext is
		/// raised so the wizard's Next is available before any edit.
		/// </summary>
		public override void Initialize()
		{
            base.Initialize();
			_grid = CreateGrid("grid");
			groupBoxLicensedHosts.Controls.Add(_grid);
			btnApply.Enabled = false;

			if (ShowSelectedNext != null)
				ShowSelectedNext(this, new EventArgs());
		}
		#endregion

		#region ILicenseHostView

		/// <summary>
		/// The wait panel and the grid both fill the same group box, so z-order alone decides which
		/// one is visible.
		/// </summary>
		public void ShowWaitPanel()
		{
			waitPanel1.BringToFront();
		}

		public void HideWaitPanel()
		{
			_grid.BringToFront();
		}

		/// <summary>
		/// The grid is disabled if any feature has lapsed: a trial with nonzero TrialDays and
		/// RemainingDays 0 (e.g. 30 and 0); a trial with TrialDays of 0 or less whose expiration,
		/// converted to local time, is before now; or a term license whose local expiration is
		/// before now. An empty list also disables it.
		/// </summary>
		public void UpdateLicenseSummary(List<LicenseFeature> licenseFeatures)
		{
			FillListView(listViewLicenseSummary, licenseFeatures);

			if (licenseFeatures.Count > 0)
			{
				_grid.Enabled = !licenseFeatures.Any(licenseFeature =>
						(licenseFeature.IsTrial
						&& licenseFeature.TrialDays != 0
						&& licenseFeature.RemainingDays == 0)
						|| (licenseFeature.IsTrial
							&& licenseFeature.TrialDays <= 0
							&& DateTime.Compare(LanguageUtilities.ConvertGregorianToLocal(licenseFeature.ExpirationDate),
																DateTime.Now) < 0)
						|| (licenseFeature.IsTerm && DateTime.Compare(LanguageUtilities.ConvertGregorianToLocal(licenseFeature.ExpirationDate),
																DateTime.Now) < 0)
						   );
			}
			else
			{
				_grid.Enabled = false;
			}

			groupBoxLicenseInfo.Text = string.Format(ixleVanCommon.CurrentLicenseInfo);
		}

		/// <summary>
		/// Binding comes first so band 0 holds one column per DataTable column before the loop
		/// styles them. The table must contain Host and Sockets columns, which are addressed by key
		/// after the loop.
		/// </summary>
		public void Populate (System.Data.DataTable dataTable)
		{
			_grid.DataSource = dataTable;

			_grid.BeginUpdate();
			_grid.DisplayLayout.Override.AllowColSizing = AllowColSizing.None;

			// Set header alignment
			_grid.DisplayLayout.Bands[0].Override.HeaderAppearance.TextHAlign = Infragistics.Win.HAlign.Center;

			foreach (Infragistics.Win.UltraWinGrid.UltraGridColumn column in _grid.DisplayLayout.Bands[0].Columns)
			{
				column.Header.Appearance.TextHAlign = Infragistics.Win.HAlign.Left;
				column.Header.Caption = this.Presenter.GetCaption(column.Key);
				// Clicking int or string cells selects the row instead of editing, so only the
				// checkbox columns take input.
				if (column.DataType == typeof(int) || column.DataType == typeof(string))
				{
					column.CellClickAction = CellClickAction.RowSelect;
					column.CellAppearance.TextHAlign = HAlign.Left;
				}
				if (this.Presenter.IsPhysical)
				{
					if (column.Key == FeatureTypes.EnterpriseReplication.ToString() || column.Key == "Sockets")
					{
						column.Hidden = true;
					}
				}
				// Physical mode shows only the PhysicalMachine and Host columns; host mode hides
				// PhysicalMachine and keeps every feature and Sockets column.
				if (this.Presenter.IsPhysical && column.Key != FeatureTypes.PhysicalMachine.ToString() && column.Key != "Host")
				{
					column.Hidden = true;
				}
				if (!this.Presenter.IsPhysical && column.Key == FeatureTypes.PhysicalMachine.ToString())
				{
					column.Hidden = true;
				}
				ResizePhysicalColumn(column);
			}

			// Set captions depending on this.Presenter.IsPhysical
			_grid.DisplayLayout.Bands[0].Columns["Host"].Header.Caption = this.Presenter.IsPhysical ? ixleVanCommon.Machines : ixleVanCommon.Hosts;
			_grid.DisplayLayout.Bands[0].Columns["Sockets"].Header.Caption = ixleVanCommon.CPUsNoparen;
			_grid.EndUpdate();

			// Sorting runs after EndUpdate; Save is enabled only now that data exists to save.
			SortGrid();
			// Allow for saving
			btnApply.Enabled = true;
		}

		/// <summary>
		/// Only physical mode sets widths here: PhysicalMachine 30%, Host 50%, others 10% of the
		/// grid width; at 493 pixels that is 147, 246 and 49. Host mode keeps the auto-fit widths.
		/// </summary>
		private void ResizePhysicalColumn(UltraGridColumn column)
		{
			if (!this.Presenter.IsPhysical) return;
			if (column.Key == FeatureTypes.PhysicalMachine.ToString())
			{
				column.Width = (int)(_grid.Width * 0.3);
			}
			else if (column.Key == "Host")
            {
				column.Width = (int)(_grid.Width * 0.5);
			}
			else
            {
				column.Width = (int)(_grid.Width * 0.1);
			}
		}

		/// <summary>
		/// Each column's visible position is reset to its index before auto-resizing, and physical
		/// mode then overrides the auto widths with fixed fractions.
		/// </summary>
		public void ResizeColumns()
		{
			_grid.BeginUpdate();
			for (int index = 0; index < _grid.DisplayLayout.Bands[0].Columns.Count; index++)
			{
				var column = _grid.DisplayLayout.Bands[0].Columns[index];
				column.Header.VisiblePosition = index;	// Do this because AutoSizeColumns was jumbling the order.
				column.PerformAutoResize ();
				ResizePhysicalColumn(column);
			}
			_grid.EndUpdate();
		}

		public bool IsVisible()
		{
			return this.Visible;
		}

		/// <summary>
		/// Undocks the content panel and insets it 4 pixels on each side of its parent, which must
		/// already be set. It also widens the list's sub columns to 28%, turns column 0 into plain
		/// text showing Yes/No in place of any bool values, and hides the inherited GroupBox.
		/// </summary>
		public void LayoutForWizard()
		{
			this.SuspendLayout();

			// Layout groupBox container.
			// NOTE: Lots of trial and error to find the right sizes and adjustments in
			// positions to get all controls aligned within the
			panel2.Dock = DockStyle.None;
			panel2.Top = panel2.Left = 4;
			panel2.Width = panel2.Parent.Width - 8;
			panel2.Height = panel2.Parent.Height - 8;
			panel2.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

			Margins contentPaddingBottom = groupBoxLicensedHosts.ContentPadding;
			contentPaddingBottom.Bottom = contentPaddingBottom.Left = contentPaddingBottom.Right = 4;
			contentPaddingBottom.Top = 0;

			Margins contentPaddingTop = groupBoxLicenseInfo.ContentPadding;
			contentPaddingTop.Bottom = contentPaddingTop.Left = contentPaddingTop.Right = 4;
			contentPaddingTop.Top = 0;

			int iMainColWidth = (int)Math.Floor(listViewLicenseSummary.Width * 0.35);
			int iSubColWidth = (int)Math.Floor(listViewLicenseSummary.Width * 0.28);
			listViewLicenseSummary.ViewSettingsDetails.ColumnHeaderAppearance.TextHAlign = HAlign.Left;
			listViewLicenseSummary.MainColumn.Width = iMainColWidth;
			listViewLicenseSummary.MainColumn.ItemAppearance.TextHAlign = HAlign.Left;
			listViewLicenseSummary.SubItemColumns[0].Width = iSubColWidth;
			listViewLicenseSummary.SubItemColumns[0].SubItemAppearance.TextHAlign = HAlign.Center;
			listViewLicenseSummary.SubItemColumns[1].Width = iSubColWidth;
			listViewLicenseSummary.SubItemColumns[1].SubItemAppearance.TextHAlign = HAlign.Center;
			listViewLicenseSummary.SubItemColumns[0].DataType = typeof (System.String);
			listViewLicenseSummary.SubItemColumns[0].Editor = null;
			foreach (var item in listViewLicenseSummary.Items) {
				if (item.SubItems[0].Value is bool) {
					var permission = (bool)item.SubItems[0].Value ? ixleVanCommon.Yes : ixleVanCommon.No;
					item.SubItems[0].Value = permission;
				}
			}
			GroupBox.Visible = false;
			this.ResumeLayout(true);
		}

		private void UpdateHeaderCheckbox()
		{
		}

		#endregion

		#region Event Publications

		/// <summary>
		/// Published globally: Initialize and a successful save raise SelectedNext, while an
		/// accepted checkbox edit raises UnselectedNext.
		/// </summary>
		[Microsoft.Practices.CompositeUI.EventBroker.EventPublication ("Global::ixleVan/Client/SelectedNext", Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global)]
		public event EventHandler ShowSelectedNext;

		[Microsoft.Practices.CompositeUI.EventBroker.EventPublication ("Global::ixleVan/Client/UnselectedNext", Microsoft.Practices.CompositeUI.EventBroker.PublicationScope.Global)]
		public event EventHandler ShowUnselectedNext;

		/// <summary>
		/// base.OnParentChanged raises ParentChanged, so LicenseHost_ParentChanged finds the
		/// workspace before this checks the root. Inside a WizardPage the Save strip is shown and
		/// ShowView runs whenever the page is reached by Next or Back.
		/// </summary>
		protected override void OnParentChanged (EventArgs e)
		{
			base.OnParentChanged (e);

			var root = this.FindRootParent(this);
			if (root is WizardPage)
			{
				panel3.Visible = true;
				var wizardPage = (WizardPage)root;
				wizardPage.ShowFromNext += ShowView;
				wizardPage.ShowFromBack += ShowView;
			}
		}

		/// <summary>
		/// Wording is refreshed on every show, but data is reloaded only when the page has no
		/// unsaved checkbox edits, so returning to a dirty page keeps the user's selections.
		/// </summary>
		private void ShowView (object sender, EventArgs e)
		{
			LocalizeText();
			if (_wizardWorkSpace.IsCurrentPageDirty == false)
				Presenter.ViewInitialized();
		}

		/// <summary>
		/// Sort grid by host. 
		/// </summary>
		public void SortGrid ()
		{
			// Called from a background thread, it re-invokes itself on the UI thread and returns,
			// so the grid is only touched on its own thread.
			if (this.InvokeRequired)
			{
				this.Invoke ((MethodInvoker) delegate() {
					SortGrid();
				});
				return;
			}
			// Sorts ascending by Host without grouping rows by it.
			_grid.DisplayLayout.Bands[0].SortedColumns.Add("Host", false, false);
		}
		#endregion Event Publication
		#region Event Handlers

		// Cell change event used to mimic click action
		private void Grid_CellChange (object sender, CellEventArgs e)
		{
			// Only checkbox columns are affected; taking the cell out of the active state ends its
			// edit, so the toggle reaches BeforeCellUpdate at once rather than on row change.
			if (e.Cell.Column.DataType != typeof (bool))
			{
				return;
			}
			e.Cell.Activated = false;
		}

		// Issues with turning on or off the check boxes should occur here
		// Determines whether hosts should be selected/deselected + sockets counts
		private void Grid_BeforeCellUpdate (object sender, BeforeCellUpdateEventArgs e)
		{
			// We are only interested in bool columns
			if (e.Cell.Column.DataType != typeof (bool))
			{
				return;
			}

			// e.Cell.Value still holds the old value, so false means the box is being checked. A
			// cancelled check leaves the box clear and the counts unchanged.
			if (this.Presenter.IsPhysical)
			{
				if (!(bool)e.Cell.Value)
				{
					e.Cancel = !this.Presenter.CanLisensePhysicalMachine();
					if (e.Cancel)
					{
						return;
					}
					this.Presenter.IncreaseMachineCountUsed();
				}
				else
				{
					this.Presenter.DecreaseMachineCountUsed();
				}
			}
			else
			{
				// Host licensing is counted in sockets per feature column: checking a 2-socket
				// host under a feature asks CanLicenseHost(feature, 2) and on success adds 2;
				// unchecking subtracts 2. The Sockets cell must hold an int.
				int sockets = (int)e.Cell.Row.Cells["Sockets"].Value;
				string featureName = e.Cell.Column.Key;
				if (!(bool)e.Cell.Value)
				{
					e.Cancel = !this.Presenter.CanLicenseHost(featureName, sockets);
					if (e.Cancel)
					{
						return;
					}
					this.Presenter.IncreaseSocketsUsed(featureName, sockets);
				}
				else
				{
					this.Presenter.DecreaseSocketsUsed(featureName, sockets);
				}
			}

			this.UpdateHeaderCheckbox();

			// An accepted toggle makes Save the default button, enables it, takes Next away and
			// marks the wizard page dirty until saved.
			btnApply.NotifyDefault(true);
			btnApply.ShowOutline = true;
			this.btnApply.Enabled = true;
			if (ShowUnselectedNext != null)
				ShowUnselectedNext (this, new EventArgs ());

			if (_wizardWorkSpace != null)
				_wizardWorkSpace.IsCurrentPageDirty = true;
		}

		// Button used for commiting changes
		private void buttonOK_Click (object sender, EventArgs e)
		{
			// Save is disabled before applying, so Enter handled by ProcessCmdKey cannot start a
			// second apply.
			this.btnApply.Enabled = false;

			this.Presenter.ApplyLicenseChanges();
			if (_wizardWorkSpace != null)
				_wizardWorkSpace.IsCurrentPageDirty = false;
			Close(DialogResult.OK);
			if (ShowSelectedNext != null)
				ShowSelectedNext(this, new EventArgs());
		}

		protected override bool ProcessCmdKey (ref Message msg, Keys keyData)
		{
			// Enter clicks Save only while it is enabled; otherwise the key gets normal handling.
			if (keyData == Keys.Return)
			{
				if (btnApply.Enabled)
				{
					this.btnApply.PerformClick();
					return true;
				}
			}
			return base.ProcessCmdKey (ref msg, keyData);
		}

		/// <summary>
		/// A header checkbox click only enables Save; the presenter's counts are not touched here.
		/// </summary>
		private void aCreationFilter_CheckBoxOnHeader__CLICKED(object sender, CreationFilter_CheckBoxOnHeader.HeaderCheckBoxEventArgs e)
		{
			btnApply.Enabled = true;
		}

		/// <summary>
		/// Wording is set before the presenter loads, because both read Presenter.IsPhysical.
		/// </summary>
		private void LicenseHost_Load (object sender, EventArgs e)
		{
			LocalizeText();
			Presenter.ViewInitialized();
		}

		private void LicenseHost_ParentChanged (object sender, EventArgs e)
		{
			// Null when no WizardWorkSpace encloses this view.
			_wizardWorkSpace = FindAncestor<WizardWorkSpace>(this) as WizardWorkSpace;
		}
		#endregion
		#region IDialogView Members

		/// <summary>
		/// No configuration data is exchanged: SetData ignores its argument, the getters return
		/// null, and HasValidated always reports true and discards assignments.
		/// </summary>
		public void SetData(ConfigOptionsBaseDTO dto)
		{
		}

		public ConfigOptionsBaseDTO GetData()
		{
			return null;
		}

		#endregion

		#region IDialogView Members

		public bool HasValidated
		{
			get { return true; }
			set { }
		}
		#endregion
		#region IConfiguration Members

		public ConfigOptionsBaseDTO GetDataResources()
		{
			return null;
		}


		public ConfigOptionsBaseDTO GetDataTimeout()
		{
			return null;
		}
		#endregion
	}
}
