/*
 * Shows transport types for failover in a grid where the user can tick entries and reorder them,
 * while FailoverSettingsPresenter holds the data and does the reordering. The CompositeUI
 * container injects the presenter through the Presenter setter, which points the presenter back at
 * this view. On Load, the header and instruction texts are filled according to IsFromWizard, and
 * then the presenter's Initialize runs. The up and down buttons forward to the presenter. An edit
 * hook on the grid blocks toggling the sole checked row, and resizing only moves the splitter in
 * wizard mode.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Views;
using Zalvitec.ixleVan.Client.JobModule.Interfaces;
using Zalvitec.ixleVan.Client.JobModule.Presenters;
using Zalvitec.ixleVan.Client.JobModule.UIItems;
using Zalvitec.ixleVan.Client.Common.Interfaces;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Client.JobModule.Properties;

namespace Zalvitec.ixleVan.Client.JobModule.Views
{
	using Resources = Zalvitec.ixleVan.Client.JobModule.Properties.Resources;
	[SmartPart]
	public class FailoverSettingsView : BaseConfigView, IFailoverSettingsView
	{
		private FailoverSettingsPresenter _presenter;
		/// <summary>
		/// Owns the grid, group boxes and labels built in InitializeComponent, and Dispose releases
		/// them through it.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private Zalvitec.Windows.Forms.Controls.GroupBox groupbxCheckedListBox;
		private System.Windows.Forms.SplitContainer splitCheckBoxFromButtons;
		private System.Windows.Forms.SplitContainer splitButtons;
		private System.Windows.Forms.Button btnUp;
		private System.Windows.Forms.Button btnDown;
		private Zalvitec.Windows.Forms.Controls.GroupBox groupbxInstructions;
		private Zalvitec.Windows.Forms.Controls.Label lblMessage;
		private Grid FailoverGrid;
		private Zalvitec.Windows.Forms.Controls.Label _lblReplOnly;

		public FailoverSettingsView()
		{
			InitializeComponent();

			// view header
			viewHeader.Title = ixleVanCommonStrings.TransportFailover;
			viewHeader.Image = Resources.LanFailover32x32;

			// Instructions
			groupbxInstructions.Text = ixleVanCommonStrings.FailoverInstructions;
			// Has to follow InitializeComponent, because it configures the grid created there.
			SetUpGrid();

			groupbxInstructions.Text = ixleVanCommonStrings.FailoverInstructions;
			groupbxCheckedListBox.Text = ixleVanCommonStrings.ReplicationTransportFailover;
		}

		#region Presenter

		/// <summary>
		/// ObjectBuilder builds a fresh presenter and passes it in here.
		/// </summary>
		[CreateNew]
		public FailoverSettingsPresenter Presenter
		{
			set
			{
				_presenter = value;
				// The back-reference lets the presenter reach the grid through DataGrid.
				_presenter.View = this;
			}
		}

		#endregion

		#region IFailoverSettingsView Members

		/// <summary>
		/// Load and Resize read this flag, so InitializeViewAsInWizard or InitializeViewAsInConfig
		/// must be called before the view loads.
		/// </summary>
		public bool IsFromWizard { get; private set; }

		public Grid DataGrid
		{
			get { return FailoverGrid; }
		}

		public List<TransportTypeDTO> GetData()
		{
			// Returns null until the presenter has been injected.
			if (_presenter == null) return null;
			// Hands back a new list, so changes to the list don't touch the presenter's
			// collection, though the items are shared.
			return new List<TransportTypeDTO>(_presenter.GetData());
		}

		public void SetData(List<TransportTypeDTO> transportTypeDtos)
		{
			// Needs the presenter to be injected first.
			_presenter.SetData(transportTypeDtos);
		}
		public void InitializeViewAsInWizard()
		{
			IsFromWizard = true;
		}

		public void InitializeViewAsInConfig()
		{
			IsFromWizard = false;
		}

		#endregion
		private void btnUp_Click(object sender, EventArgs e)
		{
			_presenter.MoveSelectedItemUp();
		}

		private void btnDown_Click(object sender, EventArgs e)
		{
			_presenter.MoveSelectedItemDown();
		}

		private void InitializeView(object sender, EventArgs e)
		{
			InitializeView();
		}

		private void OnResizeView(object sender, EventArgs e)
		{
			// The splitter stays at its designer position outside the wizard.
			if (IsFromWizard)
				ResizeView();
		}

		/// <summary>
		/// Cancels the edit when exactly one item is checked and the active row is that item. For
		/// example, with rows A and B where only A is checked, clicking A's checkbox is cancelled
		/// but clicking B's is allowed.
		/// </summary>
		private void DataGrid_BeforeEnterEditMode(object sender, CancelEventArgs e)
		{
			List<TransportListItem> checkedCount = _presenter.CheckedItems();
			TransportListItem selectedRow = (TransportListItem)FailoverGrid.ActiveCell.Row.ListObject;
			// Selects the clicked row too, so a following up or down move acts on it.
			FailoverGrid.ActiveCell.Row.Selected = true;
			// The count check comes first, so an empty list is never indexed.
			bool activeRowIsSelected = checkedCount.Count > 0 && selectedRow.TransportTypeId == checkedCount[0].TransportTypeId;

			if (checkedCount.Count == 1 && checkedCount[0].Checked)
			{
				if (activeRowIsSelected)
				{
					e.Cancel = true;
				}
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#region Designer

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
			this.groupbxCheckedListBox = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
			this.splitCheckBoxFromButtons = new System.Windows.Forms.SplitContainer();
			this.FailoverGrid = new Grid(this.components);
			this.splitButtons = new System.Windows.Forms.SplitContainer();
			this.btnUp = new System.Windows.Forms.Button();
			this.btnDown = new System.Windows.Forms.Button();
			this.groupbxInstructions = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
			this._lblReplOnly = new Zalvitec.Windows.Forms.Controls.Label(this.components);
			this.lblMessage = new Zalvitec.Windows.Forms.Controls.Label(this.components);
			((System.ComponentModel.ISupportInitialize)(this.groupbxCheckedListBox)).BeginInit();
			this.groupbxCheckedListBox.SuspendLayout();
			this.splitCheckBoxFromButtons.Panel1.SuspendLayout();
			this.splitCheckBoxFromButtons.Panel2.SuspendLayout();
			this.splitCheckBoxFromButtons.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.FailoverGrid)).BeginInit();
			this.splitButtons.Panel1.SuspendLayout();
			this.splitButtons.Panel2.SuspendLayout();
			this.splitButtons.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.groupbxInstructions)).BeginInit();
			this.groupbxInstructions.SuspendLayout();
			this.SuspendLayout();
			// 
			// viewHeader
			// 
			this.viewHeader.Size = new System.Drawing.Size(503, 52);
			// 
			// basePanel
			// 
			this.basePanel.Location = new System.Drawing.Point(0, 0);
			this.basePanel.Size = new System.Drawing.Size(503, 453);
			// 
			// groupbxCheckedListBox
			// 
			this.groupbxCheckedListBox.Controls.Add(this.splitCheckBoxFromButtons);
			this.groupbxCheckedListBox.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupbxCheckedListBox.Location = new System.Drawing.Point(0, 129);
			this.groupbxCheckedListBox.Name = "groupbxCheckedListBox";
			this.groupbxCheckedListBox.Size = new System.Drawing.Size(503, 324);
			this.groupbxCheckedListBox.TabIndex = 13;
			this.groupbxCheckedListBox.Text = "Transport Failover";
			// 
			// splitCheckBoxFromButtons
			// 
			this.splitCheckBoxFromButtons.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitCheckBoxFromButtons.IsSplitterFixed = true;
			this.splitCheckBoxFromButtons.Location = new System.Drawing.Point(3, 16);
			this.splitCheckBoxFromButtons.Name = "splitCheckBoxFromButtons";
			// 
			// splitCheckBoxFromButtons.Panel1
			// 
			this.splitCheckBoxFromButtons.Panel1.Controls.Add(this.FailoverGrid);
			// 
			// splitCheckBoxFromButtons.Panel2
			// 
			this.splitCheckBoxFromButtons.Panel2.Controls.Add(this.splitButtons);
			this.splitCheckBoxFromButtons.Size = new System.Drawing.Size(497, 305);
			this.splitCheckBoxFromButtons.SplitterDistance = 446;
			this.splitCheckBoxFromButtons.TabIndex = 0;
			// 
			// FailoverGrid
			// 
			appearance1.BackColor = System.Drawing.SystemColors.Window;
			appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
			this.FailoverGrid.DisplayLayout.Appearance = appearance1;
			this.FailoverGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.FailoverGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance2.BorderColor = System.Drawing.SystemColors.Window;
			this.FailoverGrid.DisplayLayout.GroupByBox.Appearance = appearance2;
			appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
			this.FailoverGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
			this.FailoverGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance4.BackColor2 = System.Drawing.SystemColors.Control;
			appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
			this.FailoverGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
			this.FailoverGrid.DisplayLayout.MaxColScrollRegions = 1;
			this.FailoverGrid.DisplayLayout.MaxRowScrollRegions = 1;
			appearance5.BackColor = System.Drawing.SystemColors.Window;
			appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
			this.FailoverGrid.DisplayLayout.Override.ActiveCellAppearance = appearance5;
			appearance6.BackColor = System.Drawing.SystemColors.Highlight;
			appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.FailoverGrid.DisplayLayout.Override.ActiveRowAppearance = appearance6;
			this.FailoverGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.FailoverGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.FailoverGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
			appearance7.BackColor = System.Drawing.SystemColors.Window;
			this.FailoverGrid.DisplayLayout.Override.CardAreaAppearance = appearance7;
			appearance8.BorderColor = System.Drawing.Color.Silver;
			appearance8.TextTrimming = Infragistics.Win.TextTrimming.Word;
			this.FailoverGrid.DisplayLayout.Override.CellAppearance = appearance8;
			this.FailoverGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.CellSelect;
			this.FailoverGrid.DisplayLayout.Override.CellPadding = 0;
			appearance9.BackColor = System.Drawing.SystemColors.MenuHighlight;
			this.FailoverGrid.DisplayLayout.Override.EditCellAppearance = appearance9;
			appearance10.BackColor = System.Drawing.SystemColors.Control;
			appearance10.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance10.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance10.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance10.BorderColor = System.Drawing.SystemColors.Window;
			this.FailoverGrid.DisplayLayout.Override.GroupByRowAppearance = appearance10;
			appearance11.TextHAlignAsString = "Left";
			this.FailoverGrid.DisplayLayout.Override.HeaderAppearance = appearance11;
			this.FailoverGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.FailoverGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			appearance12.BackColor = System.Drawing.SystemColors.Window;
			appearance12.BorderColor = System.Drawing.Color.Silver;
			this.FailoverGrid.DisplayLayout.Override.RowAppearance = appearance12;
			this.FailoverGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			appearance13.BackColor = System.Drawing.SystemColors.ControlLight;
			this.FailoverGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
			this.FailoverGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.FailoverGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.FailoverGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
			this.FailoverGrid.Dock = System.Windows.Forms.DockStyle.Top;
			this.FailoverGrid.Location = new System.Drawing.Point(0, 0);
			this.FailoverGrid.Name = "FailoverGrid";
			this.FailoverGrid.Size = new System.Drawing.Size(446, 158);
			this.FailoverGrid.TabIndex = 0;
			this.FailoverGrid.Text = "grid1";
			// 
			// splitButtons
			// 
			this.splitButtons.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitButtons.IsSplitterFixed = true;
			this.splitButtons.Location = new System.Drawing.Point(0, 0);
			this.splitButtons.Name = "splitButtons";
			this.splitButtons.Orientation = System.Windows.Forms.Orientation.Horizontal;
			// 
			// splitButtons.Panel1
			// 
			this.splitButtons.Panel1.Controls.Add(this.btnUp);
			// 
			// splitButtons.Panel2
			// 
			this.splitButtons.Panel2.Controls.Add(this.btnDown);
			this.splitButtons.Size = new System.Drawing.Size(47, 158);
			this.splitButtons.SplitterDistance = 76;
			this.splitButtons.TabIndex = 0;
			// 
			// btnUp
			// 
			this.btnUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnUp.Font = new System.Drawing.Font("Wingdings", 14.25F);
			this.btnUp.Location = new System.Drawing.Point(8, 45);
			this.btnUp.Name = "btnUp";
			this.btnUp.Size = new System.Drawing.Size(31, 27);
			this.btnUp.TabIndex = 30;
			this.btnUp.Text = "ñ";
			this.btnUp.UseVisualStyleBackColor = true;
			this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
			// 
			// btnDown
			// 
			this.btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDown.Font = new System.Drawing.Font("Wingdings", 14.25F);
			this.btnDown.Location = new System.Drawing.Point(8, -1);
			this.btnDown.Name = "btnDown";
			this.btnDown.Size = new System.Drawing.Size(31, 27);
			this.btnDown.TabIndex = 29;
			this.btnDown.Text = "ò";
			this.btnDown.UseVisualStyleBackColor = true;
			this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
			// 
			// groupbxInstructions
			// 
			this.groupbxInstructions.Controls.Add(this._lblReplOnly);
			this.groupbxInstructions.Controls.Add(this.lblMessage);
			this.groupbxInstructions.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupbxInstructions.Location = new System.Drawing.Point(0, 52);
			this.groupbxInstructions.Name = "groupbxInstructions";
			this.groupbxInstructions.Size = new System.Drawing.Size(503, 97);
			this.groupbxInstructions.StyleSetName = "0";
			this.groupbxInstructions.TabIndex = 15;
			this.groupbxInstructions.Text = "Failover Instructions";
			// 
			// _lblReplOnly
			// 
			appearance14.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;
			this._lblReplOnly.Appearance = appearance14;
			this._lblReplOnly.Dock = System.Windows.Forms.DockStyle.Bottom;
			this._lblReplOnly.Location = new System.Drawing.Point(3, 61);
			this._lblReplOnly.Name = "_lblReplOnly";
			this._lblReplOnly.Size = new System.Drawing.Size(497, 23);
			this._lblReplOnly.TabIndex = 1;
			this._lblReplOnly.Text = "Applies to Replication only.";
			// 
			// lblMessage
			// 
			this.lblMessage.Dock = System.Windows.Forms.DockStyle.Top;
			this.lblMessage.Location = new System.Drawing.Point(3, 16);
			this.lblMessage.Name = "lblMessage";
			this.lblMessage.Size = new System.Drawing.Size(497, 44);
			this.lblMessage.TabIndex = 0;
			this.lblMessage.Text = "This is the text for the label message.";
			// 
			// FailoverSettingsView
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.groupbxCheckedListBox);
			this.Controls.Add(this.groupbxInstructions);
			this.Name = "FailoverSettingsView";
			this.Size = new System.Drawing.Size(503, 453);
			this.Load += new System.EventHandler(this.InitializeView);
			this.Resize += new System.EventHandler(this.OnResizeView);
			this.Controls.SetChildIndex(this.basePanel, 0);
			this.Controls.SetChildIndex(this.viewHeader, 0);
			this.Controls.SetChildIndex(this.groupbxInstructions, 0);
			this.Controls.SetChildIndex(this.groupbxCheckedListBox, 0);
			((System.ComponentModel.ISupportInitialize)(this.groupbxCheckedListBox)).EndInit();
			this.groupbxCheckedListBox.ResumeLayout(false);
			this.splitCheckBoxFromButtons.Panel1.ResumeLayout(false);
			this.splitCheckBoxFromButtons.Panel2.ResumeLayout(false);
			this.splitCheckBoxFromButtons.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.FailoverGrid)).EndInit();
			this.splitButtons.Panel1.ResumeLayout(false);
			this.splitButtons.Panel2.ResumeLayout(false);
			this.splitButtons.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.groupbxInstructions)).EndInit();
			this.groupbxInstructions.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		private void SetUpGrid()
		{
			DataGrid.BeginUpdate();
			DataGrid.DisplayLayout.GroupByBox.Hidden = true;
			DataGrid.DrawFilter = new NoFocusRectangle();

			DataGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
			DataGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
			DataGrid.DisplayLayout.ColumnChooserEnabled = Infragistics.Win.DefaultableBoolean.False;
			DataGrid.DisplayLayout.Bands[0].ColHeadersVisible = false;
			DataGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
			// Runs before the lookups below, which find columns by the keys Checked and Name.
			DataGrid.ApplyColumnHeaders(typeof(TransportListItem));
			// Only clicks on the Checked column enter edit mode, so the edit hook effectively
			// guards the checkbox alone.
			DataGrid.DisplayLayout.Bands[0].Columns["Checked"].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.Edit;
			DataGrid.DisplayLayout.Bands[0].Columns["Name"].CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;

			// user selects by row
			DataGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			// make selected rows the same color as inactive
			DataGrid.DisplayLayout.Override.ActiveCellAppearance.Reset();
			// Clearing the designer highlights makes the active cell and row look like the rest.
			DataGrid.DisplayLayout.Override.ActiveRowAppearance.Reset();

			DataGrid.BeforeEnterEditMode += new CancelEventHandler(DataGrid_BeforeEnterEditMode);
			DataGrid.EndUpdate();
		}
		public void InitializeView()
		{
			viewHeader.Description = IsFromWizard ? ixleVanCommonStrings.TransportFailoverjobWizardDescription : ixleVanCommonStrings.TransportFailoverConfigDescription;
			lblMessage.Text = IsFromWizard ? ixleVanCommonStrings.TransportFailoverjobWizardMessage : ixleVanCommonStrings.TransportFailoverConfigMessage;
			// The wizard shows no replication-only note.
			_lblReplOnly.Text = IsFromWizard ? string.Empty : ixleVanCommonStrings.TransportFailoverReplOnlyMessage;
			// Runs after the texts are set, once the presenter is linked.
			_presenter.Initialize();

		}
		public void ResizeView()
		{
			int desiredWidth = groupbxCheckedListBox.Width;
			// Gives about 86% of the group box to the grid. For a width of 503 this is 432.58, and
			// the cast truncates it to 432.
			int splitterDistance = (int)(desiredWidth * .86);
			splitCheckBoxFromButtons.SplitterDistance = splitterDistance;
		}
		#endregion
	}
}
