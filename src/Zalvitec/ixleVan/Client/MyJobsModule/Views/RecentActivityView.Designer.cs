using System;
using System.Collections.Generic;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinSchedule;
using Infragistics.Win.UltraWinTabControl;

using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
namespace Zalvitec.ixleVan.Client.MyJobsModule.Views
{
	partial class RecentActivityView
	{
		private System.ComponentModel.IContainer components;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RecentActivityView));
			Infragistics.Win.Appearance appearance48 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand1 = new Infragistics.Win.UltraWinGrid.UltraGridBand("RecentJobListItem", -1);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn1 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("Name", -1, null, 0, Infragistics.Win.UltraWinGrid.SortIndicator.Descending, false);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn2 = new Infragistics.Win.UltraWinGrid.UltraGridColumn(Type);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn3 = new Infragistics.Win.UltraWinGrid.UltraGridColumn(RecentActivityView.Source);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn4 = new Infragistics.Win.UltraWinGrid.UltraGridColumn(Destination);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn5 = new Infragistics.Win.UltraWinGrid.UltraGridColumn(Status);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn6 = new Infragistics.Win.UltraWinGrid.UltraGridColumn(StartTime);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn7 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("EndTime");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn8 = new Infragistics.Win.UltraWinGrid.UltraGridColumn(Duration);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn9 = new Infragistics.Win.UltraWinGrid.UltraGridColumn(Message);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn10 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("JobTasks");
			Infragistics.Win.UltraWinGrid.UltraGridBand ultraGridBand2 = new Infragistics.Win.UltraWinGrid.UltraGridBand("JobTasks", 0);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn11 = new Infragistics.Win.UltraWinGrid.UltraGridColumn(VMName);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn12 = new Infragistics.Win.UltraWinGrid.UltraGridColumn(Type);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn13 = new Infragistics.Win.UltraWinGrid.UltraGridColumn(RecentActivityView.Source);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn14 = new Infragistics.Win.UltraWinGrid.UltraGridColumn(Destination);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn15 = new Infragistics.Win.UltraWinGrid.UltraGridColumn(Status);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn16 = new Infragistics.Win.UltraWinGrid.UltraGridColumn("HiddenStartTime");
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn17 = new Infragistics.Win.UltraWinGrid.UltraGridColumn(StartTime);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn18 = new Infragistics.Win.UltraWinGrid.UltraGridColumn(Duration);
			Infragistics.Win.UltraWinGrid.UltraGridColumn ultraGridColumn19 = new Infragistics.Win.UltraWinGrid.UltraGridColumn(Message);
			Infragistics.Win.Appearance appearance109 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance110 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance111 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance112 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance113 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance114 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance115 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance116 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance117 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance118 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance119 = new Infragistics.Win.Appearance();
			Infragistics.Win.Appearance appearance120 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab1 = new Infragistics.Win.UltraWinTabControl.UltraTab(true);
			Infragistics.Win.Appearance appearance121 = new Infragistics.Win.Appearance();
			Infragistics.Win.UltraWinTabControl.UltraTab ultraTab2 = new Infragistics.Win.UltraWinTabControl.UltraTab();
			Infragistics.Win.Appearance appearance122 = new Infragistics.Win.Appearance();
			this.ultraTabPageControl1 = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.SummaryView = new Zalvitec.ixleVan.Client.Common.UserControls.JobSummaryView();
			this.ulTabLog = new Infragistics.Win.UltraWinTabControl.UltraTabPageControl();
			this.edLog = new System.Windows.Forms.TextBox();
			this.panelBase = new global::Zalvitec.Windows.Forms.Controls.Panel(this.components);
			this.gridDisplayActivity = new global::Zalvitec.Windows.Forms.Controls.Grid(this.components);
			this.jobViewRecentActivityListingItemBindingSource = new System.Windows.Forms.BindingSource(this.components);
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.ultraExpandableGroupBox1 = new Infragistics.Win.Misc.UltraExpandableGroupBox();
			this.ultraExpandableGroupBoxPanel1 = new Infragistics.Win.Misc.UltraExpandableGroupBoxPanel();
			this.panel1 = new System.Windows.Forms.Panel();
			this.ultraTabs = new Infragistics.Win.UltraWinTabControl.UltraTabControl();
			this.ultraTabSharedControlsPage1 = new Infragistics.Win.UltraWinTabControl.UltraTabSharedControlsPage();
			this.RecentActivityView_Fill_Panel = new System.Windows.Forms.Panel();
			this.ultraTabPageControl1.SuspendLayout();
			this.ulTabLog.SuspendLayout();
			this.panelBase.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridDisplayActivity)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.jobViewRecentActivityListingItemBindingSource)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBox1)).BeginInit();
			this.ultraExpandableGroupBox1.SuspendLayout();
			this.ultraExpandableGroupBoxPanel1.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.ultraTabs)).BeginInit();
			this.ultraTabs.SuspendLayout();
			this.RecentActivityView_Fill_Panel.SuspendLayout();
			this.SuspendLayout();
			// 
			// ultraTabPageControl1
			// 
			this.ultraTabPageControl1.Controls.Add(this.SummaryView);
			this.ultraTabPageControl1.Location = new System.Drawing.Point(1, 1);
			this.ultraTabPageControl1.Name = "ultraTabPageControl1";
			this.ultraTabPageControl1.Size = new System.Drawing.Size(541, 183);
			// 
			// SummaryView
			// 
			this.SummaryView.AccessibleDescription = "Please examine this job\'s settings below and confirm your selections before clicki" +
   "ng finish.";
			this.SummaryView.AccessibleName = "Summary";
			this.SummaryView.BackColor = System.Drawing.SystemColors.Window;
			this.SummaryView.BandWidth = 175;
			this.SummaryView.DisplayWarningMessage = ((System.Collections.Generic.List<string>)(resources.GetObject("SummaryView.DisplayWarningMessage")));
			this.SummaryView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.SummaryView.Location = new System.Drawing.Point(0, 0);
			this.SummaryView.Margin = new System.Windows.Forms.Padding(3, 14, 3, 14);
			this.SummaryView.Name = "SummaryView";
			this.SummaryView.Padding = new System.Windows.Forms.Padding(3, 14, 3, 14);
			this.SummaryView.RunNow = false;
			this.SummaryView.Size = new System.Drawing.Size(541, 183);
			this.SummaryView.TabIndex = 5;
			this.SummaryView.VirtualMachines = null;
			// 
			// ulTabLog
			// 
			this.ulTabLog.Controls.Add(this.edLog);
			this.ulTabLog.Location = new System.Drawing.Point(-10000, -10000);
			this.ulTabLog.Name = "ulTabLog";
			this.ulTabLog.Size = new System.Drawing.Size(541, 183);
			// 
			// edLog
			// 
			this.edLog.BackColor = System.Drawing.SystemColors.Window;
			this.edLog.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edLog.CausesValidation = false;
			this.edLog.Dock = System.Windows.Forms.DockStyle.Fill;
			this.edLog.HideSelection = false;
			this.edLog.Location = new System.Drawing.Point(0, 0);
			this.edLog.Multiline = true;
			this.edLog.Name = "edLog";
			this.edLog.ReadOnly = true;
			this.edLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.edLog.Size = new System.Drawing.Size(541, 183);
			this.edLog.TabIndex = 4;
			// 
			// panelBase
			// 
			this.panelBase.Controls.Add(this.gridDisplayActivity);
			this.panelBase.Controls.Add(this.splitter2);
			this.panelBase.Controls.Add(this.ultraExpandableGroupBox1);
			this.panelBase.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelBase.Location = new System.Drawing.Point(0, 0);
			this.panelBase.Name = "panelBase";
			this.panelBase.Size = new System.Drawing.Size(547, 530);
			this.panelBase.TabIndex = 0;
			// 
			// gridDisplayActivity
			// 
			this.gridDisplayActivity.DataSource = this.jobViewRecentActivityListingItemBindingSource;
			appearance48.BackColor = System.Drawing.SystemColors.Window;
			appearance48.BorderColor = System.Drawing.Color.Silver;
			this.gridDisplayActivity.DisplayLayout.Appearance = appearance48;
			ultraGridColumn1.Header.VisiblePosition = 0;
			ultraGridColumn1.Width = 100;
			ultraGridColumn2.Header.VisiblePosition = 1;
			ultraGridColumn3.Header.VisiblePosition = 2;
			ultraGridColumn3.Width = 200;
			ultraGridColumn4.Header.VisiblePosition = 3;
			ultraGridColumn4.Width = 200;
			ultraGridColumn5.Header.VisiblePosition = 4;
			ultraGridColumn5.Width = 80;
			ultraGridColumn6.Header.Caption = "Start Time";
			ultraGridColumn6.Header.VisiblePosition = 5;
			ultraGridColumn6.Width = 150;
			ultraGridColumn7.Header.VisiblePosition = 6;
			ultraGridColumn7.Hidden = true;
			ultraGridColumn7.Width = 14;
			ultraGridColumn8.Header.VisiblePosition = 7;
			ultraGridColumn8.Width = 70;
			ultraGridColumn9.Header.VisiblePosition = 8;
			ultraGridColumn9.Width = 250;
			ultraGridColumn10.Header.VisiblePosition = 9;
			ultraGridBand1.Columns.AddRange(new object[] {
            ultraGridColumn1,
            ultraGridColumn2,
            ultraGridColumn3,
            ultraGridColumn4,
            ultraGridColumn5,
            ultraGridColumn6,
            ultraGridColumn7,
            ultraGridColumn8,
            ultraGridColumn9,
            ultraGridColumn10});
			ultraGridBand1.GroupHeadersVisible = false;
			ultraGridColumn11.Header.VisiblePosition = 0;
			ultraGridColumn11.Hidden = true;
			ultraGridColumn12.Header.VisiblePosition = 1;
			ultraGridColumn12.Hidden = true;
			ultraGridColumn13.Header.VisiblePosition = 2;
			ultraGridColumn14.Header.VisiblePosition = 3;
			ultraGridColumn15.Header.VisiblePosition = 4;
			ultraGridColumn16.Header.VisiblePosition = 5;
			ultraGridColumn16.Hidden = true;
			ultraGridColumn16.Width = 10;
			ultraGridColumn17.Header.VisiblePosition = 6;
			ultraGridColumn18.Header.VisiblePosition = 7;
			ultraGridColumn19.Header.VisiblePosition = 8;
			ultraGridColumn19.SupportDataErrorInfo = Infragistics.Win.DefaultableBoolean.True;
			ultraGridBand2.Columns.AddRange(new object[] {
            ultraGridColumn11,
            ultraGridColumn12,
            ultraGridColumn13,
            ultraGridColumn14,
            ultraGridColumn15,
            ultraGridColumn16,
            ultraGridColumn17,
            ultraGridColumn18,
            ultraGridColumn19});
			this.gridDisplayActivity.DisplayLayout.BandsSerializer.Add(ultraGridBand1);
			this.gridDisplayActivity.DisplayLayout.BandsSerializer.Add(ultraGridBand2);
			this.gridDisplayActivity.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.gridDisplayActivity.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
			this.gridDisplayActivity.DisplayLayout.ColumnChooserEnabled = Infragistics.Win.DefaultableBoolean.False;
			appearance109.BackColor = System.Drawing.SystemColors.ActiveBorder;
			appearance109.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance109.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
			appearance109.BorderColor = System.Drawing.SystemColors.Window;
			this.gridDisplayActivity.DisplayLayout.GroupByBox.Appearance = appearance109;
			appearance110.ForeColor = System.Drawing.SystemColors.GrayText;
			this.gridDisplayActivity.DisplayLayout.GroupByBox.BandLabelAppearance = appearance110;
			this.gridDisplayActivity.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
			this.gridDisplayActivity.DisplayLayout.GroupByBox.Hidden = true;
			appearance111.BackColor = System.Drawing.SystemColors.ControlLightLight;
			appearance111.BackColor2 = System.Drawing.SystemColors.Control;
			appearance111.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance111.ForeColor = System.Drawing.SystemColors.GrayText;
			this.gridDisplayActivity.DisplayLayout.GroupByBox.PromptAppearance = appearance111;
			this.gridDisplayActivity.DisplayLayout.LoadStyle = Infragistics.Win.UltraWinGrid.LoadStyle.LoadOnDemand;
			this.gridDisplayActivity.DisplayLayout.MaxColScrollRegions = 1;
			this.gridDisplayActivity.DisplayLayout.MaxRowScrollRegions = 1;
			appearance112.BackColor = System.Drawing.SystemColors.Window;
			appearance112.ForeColor = System.Drawing.SystemColors.ControlText;
			this.gridDisplayActivity.DisplayLayout.Override.ActiveCellAppearance = appearance112;
			appearance113.BackColor = System.Drawing.SystemColors.Highlight;
			appearance113.ForeColor = System.Drawing.SystemColors.HighlightText;
			this.gridDisplayActivity.DisplayLayout.Override.ActiveRowAppearance = appearance113;
			this.gridDisplayActivity.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
			this.gridDisplayActivity.DisplayLayout.Override.AllowColMoving = Infragistics.Win.UltraWinGrid.AllowColMoving.NotAllowed;
			this.gridDisplayActivity.DisplayLayout.Override.AllowColSwapping = Infragistics.Win.UltraWinGrid.AllowColSwapping.NotAllowed;
			this.gridDisplayActivity.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
			this.gridDisplayActivity.DisplayLayout.Override.AllowRowFiltering = Infragistics.Win.DefaultableBoolean.False;
			this.gridDisplayActivity.DisplayLayout.Override.AllowRowSummaries = Infragistics.Win.UltraWinGrid.AllowRowSummaries.False;
			this.gridDisplayActivity.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
			this.gridDisplayActivity.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
			this.gridDisplayActivity.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
			appearance114.BackColor = System.Drawing.SystemColors.Window;
			this.gridDisplayActivity.DisplayLayout.Override.CardAreaAppearance = appearance114;
			appearance115.BorderColor = System.Drawing.Color.Silver;
			appearance115.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
			this.gridDisplayActivity.DisplayLayout.Override.CellAppearance = appearance115;
			this.gridDisplayActivity.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
			this.gridDisplayActivity.DisplayLayout.Override.CellPadding = 0;
			this.gridDisplayActivity.DisplayLayout.Override.ColumnSizingArea = Infragistics.Win.UltraWinGrid.ColumnSizingArea.EntireColumn;
			this.gridDisplayActivity.DisplayLayout.Override.FilterClearButtonLocation = Infragistics.Win.UltraWinGrid.FilterClearButtonLocation.RowAndCell;
			this.gridDisplayActivity.DisplayLayout.Override.FilterEvaluationTrigger = Infragistics.Win.UltraWinGrid.FilterEvaluationTrigger.OnCellValueChange;
			this.gridDisplayActivity.DisplayLayout.Override.FilterOperatorDefaultValue = Infragistics.Win.UltraWinGrid.FilterOperatorDefaultValue.StartsWith;
			this.gridDisplayActivity.DisplayLayout.Override.FilterOperatorLocation = Infragistics.Win.UltraWinGrid.FilterOperatorLocation.Hidden;
			this.gridDisplayActivity.DisplayLayout.Override.FilterRowPrompt = "Click here to filter Data...";
			this.gridDisplayActivity.DisplayLayout.Override.FilterUIType = Infragistics.Win.UltraWinGrid.FilterUIType.FilterRow;
			this.gridDisplayActivity.DisplayLayout.Override.FixedRowIndicator = Infragistics.Win.UltraWinGrid.FixedRowIndicator.None;
			appearance116.BackColor = System.Drawing.SystemColors.Control;
			appearance116.BackColor2 = System.Drawing.SystemColors.ControlDark;
			appearance116.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
			appearance116.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
			appearance116.BorderColor = System.Drawing.SystemColors.Window;
			this.gridDisplayActivity.DisplayLayout.Override.GroupByRowAppearance = appearance116;
			appearance117.TextHAlignAsString = "Left";
			this.gridDisplayActivity.DisplayLayout.Override.HeaderAppearance = appearance117;
			this.gridDisplayActivity.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
			this.gridDisplayActivity.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
			this.gridDisplayActivity.DisplayLayout.Override.MaxSelectedRows = 1;
			appearance118.BackColor = System.Drawing.SystemColors.Window;
			appearance118.BorderColor = System.Drawing.Color.Silver;
			this.gridDisplayActivity.DisplayLayout.Override.RowAppearance = appearance118;
			this.gridDisplayActivity.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
			this.gridDisplayActivity.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Single;
			this.gridDisplayActivity.DisplayLayout.Override.SpecialRowSeparator = Infragistics.Win.UltraWinGrid.SpecialRowSeparator.All;
			appearance119.BackColor = System.Drawing.SystemColors.ControlLight;
			this.gridDisplayActivity.DisplayLayout.Override.TemplateAddRowAppearance = appearance119;
			this.gridDisplayActivity.DisplayLayout.RowConnectorStyle = Infragistics.Win.UltraWinGrid.RowConnectorStyle.Raised;
			this.gridDisplayActivity.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
			this.gridDisplayActivity.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
			this.gridDisplayActivity.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
			this.gridDisplayActivity.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gridDisplayActivity.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.gridDisplayActivity.Location = new System.Drawing.Point(0, 0);
			this.gridDisplayActivity.Name = "gridDisplayActivity";
			this.gridDisplayActivity.Size = new System.Drawing.Size(547, 302);
			this.gridDisplayActivity.SuppressHeaderContextMenu = true;
			this.gridDisplayActivity.TabIndex = 5;
			this.gridDisplayActivity.Text = "grid1";
			this.gridDisplayActivity.UseFlatMode = Infragistics.Win.DefaultableBoolean.False;
			this.gridDisplayActivity.AfterSelectChange += new Infragistics.Win.UltraWinGrid.AfterSelectChangeEventHandler(this.gridDisplayActivity_AfterSelectChange);
			this.gridDisplayActivity.BeforeSelectChange += new Infragistics.Win.UltraWinGrid.BeforeSelectChangeEventHandler(this.gridDisplayActivity_BeforeSelectChange);
			this.gridDisplayActivity.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.gridDisplayActivity_InitializeRow);
			this.gridDisplayActivity.AfterSortChange += new Infragistics.Win.UltraWinGrid.BandEventHandler(this.gridDisplayActivity_AfterSortChange);
			// 
			// jobViewRecentActivityListingItemBindingSource
			// 
			this.jobViewRecentActivityListingItemBindingSource.DataSource = typeof(Zalvitec.ixleVan.Client.MyJobsModule.UIItems.RecentJobListItem);
			// 
			// splitter2
			// 
			this.splitter2.BackColor = System.Drawing.Color.White;
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter2.Location = new System.Drawing.Point(0, 302);
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(547, 5);
			this.splitter2.TabIndex = 7;
			this.splitter2.TabStop = false;
			this.splitter2.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.splitter2_SplitterMoved);
			// 
			// ultraExpandableGroupBox1
			// 
			this.ultraExpandableGroupBox1.Controls.Add(this.ultraExpandableGroupBoxPanel1);
			this.ultraExpandableGroupBox1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.ultraExpandableGroupBox1.ExpandedSize = new System.Drawing.Size(547, 223);
			this.ultraExpandableGroupBox1.ExpansionIndicator = Infragistics.Win.Misc.GroupBoxExpansionIndicator.None;
			this.ultraExpandableGroupBox1.HeaderBorderStyle = Infragistics.Win.UIElementBorderStyle.RoundedThin;
			this.ultraExpandableGroupBox1.HeaderClickAction = Infragistics.Win.Misc.GroupBoxHeaderClickAction.ToggleExpansion;
			this.ultraExpandableGroupBox1.Location = new System.Drawing.Point(0, 307);
			this.ultraExpandableGroupBox1.Name = "ultraExpandableGroupBox1";
			this.ultraExpandableGroupBox1.Size = new System.Drawing.Size(547, 223);
			this.ultraExpandableGroupBox1.TabIndex = 4;
			this.ultraExpandableGroupBox1.VerticalTextOrientation = Infragistics.Win.Misc.GroupBoxVerticalTextOrientation.Left;
			this.ultraExpandableGroupBox1.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2007;
			// 
			// ultraExpandableGroupBoxPanel1
			// 
			this.ultraExpandableGroupBoxPanel1.Controls.Add(this.panel1);
			this.ultraExpandableGroupBoxPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.ultraExpandableGroupBoxPanel1.Location = new System.Drawing.Point(2, 16);
			this.ultraExpandableGroupBoxPanel1.Name = "ultraExpandableGroupBoxPanel1";
			this.ultraExpandableGroupBoxPanel1.Size = new System.Drawing.Size(543, 205);
			this.ultraExpandableGroupBoxPanel1.TabIndex = 0;
			// 
			// panel1
			// 
			this.panel1.AutoSize = true;
			this.panel1.Controls.Add(this.ultraTabs);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(0, 0);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(543, 205);
			this.panel1.TabIndex = 1;
			// 
			// ultraTabs
			// 
			this.ultraTabs.Controls.Add(this.ultraTabSharedControlsPage1);
			this.ultraTabs.Controls.Add(this.ultraTabPageControl1);
			this.ultraTabs.Controls.Add(this.ulTabLog);
			this.ultraTabs.Dock = System.Windows.Forms.DockStyle.Fill;
			appearance121.FontData.BoldAsString = "True";
			this.ultraTabs.HotTrackAppearance = appearance121;
			this.ultraTabs.Location = new System.Drawing.Point(0, 0);
			this.ultraTabs.Margin = new System.Windows.Forms.Padding(0);
			this.ultraTabs.Name = "ultraTabs";
			this.ultraTabs.SharedControlsPage = this.ultraTabSharedControlsPage1;
			this.ultraTabs.ShowTabListButton = Infragistics.Win.DefaultableBoolean.False;
			this.ultraTabs.Size = new System.Drawing.Size(543, 205);
			this.ultraTabs.Style = Infragistics.Win.UltraWinTabControl.UltraTabControlStyle.VisualStudio;
			this.ultraTabs.TabButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
			this.ultraTabs.TabIndex = 1;
			this.ultraTabs.TabOrientation = Infragistics.Win.UltraWinTabs.TabOrientation.BottomLeft;
			this.ultraTabs.TabPageMargins.Bottom = 0;
			this.ultraTabs.TabPageMargins.Left = 0;
			this.ultraTabs.TabPageMargins.Right = 0;
			this.ultraTabs.TabPageMargins.Top = 0;
			appearance122.Image = global::Zalvitec.ixleVan.Client.MyJobsModule.Properties.Resources.JobDetail16x16;
			ultraTab1.Appearance = appearance122;
			ultraTab1.TabPage = this.ultraTabPageControl1;
			ultraTab1.Text = "Detail";
			appearance120.Image = global::Zalvitec.ixleVan.Client.MyJobsModule.Properties.Resources.Log16x16;
			ultraTab2.Appearance = appearance120;
			ultraTab2.TabPage = this.ulTabLog;
			ultraTab2.Text = "Log";
			this.ultraTabs.Tabs.AddRange(new Infragistics.Win.UltraWinTabControl.UltraTab[] {
            ultraTab1,
            ultraTab2});
			this.ultraTabs.TabSize = new System.Drawing.Size(0, 20);
			this.ultraTabs.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
			this.ultraTabs.UseHotTracking = Infragistics.Win.DefaultableBoolean.True;
			this.ultraTabs.UseOsThemes = Infragistics.Win.DefaultableBoolean.True;
			this.ultraTabs.SelectedTabChanged += new Infragistics.Win.UltraWinTabControl.SelectedTabChangedEventHandler(this.ultraTabs_SelectedTabChanged);
			// 
			// ultraTabSharedControlsPage1
			// 
			this.ultraTabSharedControlsPage1.Location = new System.Drawing.Point(-10000, -10000);
			this.ultraTabSharedControlsPage1.Name = "ultraTabSharedControlsPage1";
			this.ultraTabSharedControlsPage1.Size = new System.Drawing.Size(541, 183);
			// 
			// RecentActivityView_Fill_Panel
			// 
			this.RecentActivityView_Fill_Panel.BackColor = System.Drawing.SystemColors.Control;
			this.RecentActivityView_Fill_Panel.Controls.Add(this.panelBase);
			this.RecentActivityView_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
			this.RecentActivityView_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.RecentActivityView_Fill_Panel.Location = new System.Drawing.Point(0, 25);
			this.RecentActivityView_Fill_Panel.Name = "RecentActivityView_Fill_Panel";
			this.RecentActivityView_Fill_Panel.Size = new System.Drawing.Size(547, 530);
			this.RecentActivityView_Fill_Panel.TabIndex = 0;
			// 
			// RecentActivityView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.RecentActivityView_Fill_Panel);
			this.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Name = "RecentActivityView";
			this.Size = new System.Drawing.Size(547, 555);
			this.ultraTabPageControl1.ResumeLayout(false);
			this.ulTabLog.ResumeLayout(false);
			this.ulTabLog.PerformLayout();
			this.panelBase.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridDisplayActivity)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.jobViewRecentActivityListingItemBindingSource)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.ultraExpandableGroupBox1)).EndInit();
			this.ultraExpandableGroupBox1.ResumeLayout(false);
			this.ultraExpandableGroupBoxPanel1.ResumeLayout(false);
			this.ultraExpandableGroupBoxPanel1.PerformLayout();
			this.panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraTabs)).EndInit();
			this.ultraTabs.ResumeLayout(false);
			this.RecentActivityView_Fill_Panel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.ultraToolbarsManagerWorkspace1)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		private BindingSource jobViewRecentActivityListingItemBindingSource;
		private global::Zalvitec.Windows.Forms.Controls.Grid gridDisplayActivity;
		private Panel panel1;
		private UltraTabControl ultraTabs;
		private UltraTabSharedControlsPage ultraTabSharedControlsPage1;
		private UltraTabPageControl ultraTabPageControl1;
		private UltraTabPageControl ulTabLog;
		Common.UserControls.JobSummaryView SummaryView;
		TextBox edLog;
		Panel RecentActivityView_Fill_Panel;


		private global::Zalvitec.Windows.Forms.Controls.Panel panelBase;
		private Infragistics.Win.Misc.UltraExpandableGroupBox ultraExpandableGroupBox1;
		private Infragistics.Win.Misc.UltraExpandableGroupBoxPanel ultraExpandableGroupBoxPanel1;
		private Splitter splitter2;
	}
}
