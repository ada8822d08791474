namespace Zalvitec.ixleVan.Client.RepositoryModule.Views
{
    partial class RepositorySavePointListView
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.UltraWinToolbars.OptionSet optionSet1 = new Infragistics.Win.UltraWinToolbars.OptionSet("GroupByOptionSet");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("Main");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool1 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("DateRange");
            Infragistics.Win.UltraWinToolbars.LabelTool labelTool1 = new Infragistics.Win.UltraWinToolbars.LabelTool("Group By");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool1 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Repositories Machines", "GroupByOptionSet");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool2 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Repositories", "GroupByOptionSet");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool3 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("VMs", "GroupByOptionSet");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool4 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Physical Machines", "GroupByOptionSet");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool5 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Save Points", "GroupByOptionSet");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool6 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Hosts", "GroupByOptionSet");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool2 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("GroupByComboBox");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("ContextMenu");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SavepointContextMenu");
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool3 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("DateRange");
            Infragistics.Win.ValueList valueList1 = new Infragistics.Win.ValueList(0);
            Infragistics.Win.ValueListItem valueListItem1 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem2 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem3 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem4 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem5 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem6 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem7 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem8 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.ValueListItem valueListItem9 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.UltraWinToolbars.LabelTool labelTool2 = new Infragistics.Win.UltraWinToolbars.LabelTool("Group By");
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool7 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Repositories Machines", "GroupByOptionSet");
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool8 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Repositories", "GroupByOptionSet");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool9 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("VMs", "GroupByOptionSet");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool10 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Physical Machines", "GroupByOptionSet");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool11 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Save Points", "GroupByOptionSet");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.StateButtonTool stateButtonTool12 = new Infragistics.Win.UltraWinToolbars.StateButtonTool("Hosts", "GroupByOptionSet");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.LabelTool labelTool3 = new Infragistics.Win.UltraWinToolbars.LabelTool("Blank");
            Infragistics.Win.UltraWinToolbars.LabelTool labelTool4 = new Infragistics.Win.UltraWinToolbars.LabelTool("Blank1");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Print");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("GroupBox");
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ComboBoxTool comboBoxTool4 = new Infragistics.Win.UltraWinToolbars.ComboBoxTool("GroupByComboBox");
            Infragistics.Win.ValueList valueList2 = new Infragistics.Win.ValueList(0);
            Infragistics.Win.ValueListItem valueListItem10 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem11 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem12 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem13 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem14 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.ValueListItem valueListItem15 = new Infragistics.Win.ValueListItem();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("SavepointContextMenu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Restore");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileLevelRestore");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Remove");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveCatalog");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Restore");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("FileLevelRestore");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Remove");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RemoveCatalog");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RestorefromVirtualManifest");
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("RestorefromPhysicalManifest");
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            this.pnlGrid = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.GridSavePoint = new Zalvitec.ixleVan.Client.RepositoryModule.Controls.GridSavePoint();
            this.restoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.fileLevelRestoreToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.removeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._RepositorySavePointListView_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.utnwsSavePoints = new Infragistics.Practices.CompositeUI.WinForms.UltraToolbarsManagerWorkspace(this.components);
            this._RepositorySavePointListView_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._RepositorySavePointListView_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._RepositorySavePointListView_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.pnlGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.utnwsSavePoints)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlGrid
            // 
            this.pnlGrid.Controls.Add(this.GridSavePoint);
            this.pnlGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGrid.Location = new System.Drawing.Point(0, 25);
            this.pnlGrid.Name = "pnlGrid";
            this.pnlGrid.Size = new System.Drawing.Size(1000, 610);
            this.pnlGrid.TabIndex = 2;
            // 
            // GridSavePoint
            // 
            this.utnwsSavePoints.SetContextMenuUltra(this.GridSavePoint, "SavepointContextMenu");
            this.GridSavePoint.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GridSavePoint.FilteredType = Zalvitec.ixleVan.Client.RepositoryModule.Controls.GridSavePoint.FilterType.None;
            this.GridSavePoint.GroupByBoxHidden = false;
            this.GridSavePoint.HideRowSelection = false;
            this.GridSavePoint.Location = new System.Drawing.Point(0, 0);
            this.GridSavePoint.Name = "GridSavePoint";
            this.GridSavePoint.Size = new System.Drawing.Size(1000, 610);
            this.GridSavePoint.TabIndex = 0;
            // 
            // restoreToolStripMenuItem
            // 
            this.restoreToolStripMenuItem.Name = "restoreToolStripMenuItem";
            this.restoreToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.restoreToolStripMenuItem.Text = "Restore";
            // 
            // fileLevelRestoreToolStripMenuItem
            // 
            this.fileLevelRestoreToolStripMenuItem.Name = "fileLevelRestoreToolStripMenuItem";
            this.fileLevelRestoreToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.fileLevelRestoreToolStripMenuItem.Text = "File Level Restore";
            // 
            // removeToolStripMenuItem
            // 
            this.removeToolStripMenuItem.Name = "removeToolStripMenuItem";
            this.removeToolStripMenuItem.Size = new System.Drawing.Size(159, 22);
            this.removeToolStripMenuItem.Text = "Remove";
            // 
            // _RepositorySavePointListView_Toolbars_Dock_Area_Left
            // 
            this._RepositorySavePointListView_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._RepositorySavePointListView_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._RepositorySavePointListView_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._RepositorySavePointListView_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._RepositorySavePointListView_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 25);
            this._RepositorySavePointListView_Toolbars_Dock_Area_Left.Name = "_RepositorySavePointListView_Toolbars_Dock_Area_Left";
            this._RepositorySavePointListView_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 610);
            this._RepositorySavePointListView_Toolbars_Dock_Area_Left.ToolbarsManager = this.utnwsSavePoints;
            // 
            // utnwsSavePoints
            // 
            this.utnwsSavePoints.DesignerFlags = 0;
            this.utnwsSavePoints.DockWithinContainer = this;
            this.utnwsSavePoints.OptionSets.Add(optionSet1);
            this.utnwsSavePoints.ShowFullMenusDelay = 500;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            labelTool1.InstanceProps.IsFirstInGroup = true;
            stateButtonTool1.Checked = true;
            comboBoxTool2.InstanceProps.IsFirstInGroup = true;
            comboBoxTool2.InstanceProps.Width = 260;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            comboBoxTool1,
            labelTool1,
            stateButtonTool1,
            stateButtonTool2,
            stateButtonTool3,
            stateButtonTool4,
            stateButtonTool5,
            stateButtonTool6,
            comboBoxTool2});
            ultraToolbar1.Settings.AllowFloating = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Settings.CaptionPlacement = Infragistics.Win.TextPlacement.BelowImage;
            ultraToolbar1.Settings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbar1.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
            ultraToolbar1.Text = "Main";
            ultraToolbar2.DockedColumn = 0;
            ultraToolbar2.DockedRow = 1;
            ultraToolbar2.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool1});
            ultraToolbar2.ShowInToolbarList = false;
            ultraToolbar2.Text = "ContextMenu";
            ultraToolbar2.Visible = false;
            this.utnwsSavePoints.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1,
            ultraToolbar2});
            this.utnwsSavePoints.ToolbarSettings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            comboBoxTool3.SharedPropsInternal.Caption = "Date Range";
            comboBoxTool3.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            comboBoxTool3.Text = "All";
            valueList1.MaxDropDownItems = 9;
            valueList1.PreferredDropDownSize = new System.Drawing.Size(0, 0);
            valueListItem1.DataValue = "All";
            valueListItem1.DisplayText = "All";
            valueListItem2.DataValue = "Last Day";
            valueListItem2.DisplayText = "Last Day";
            valueListItem3.DataValue = "Last 3 Days";
            valueListItem3.DisplayText = "Last 3 Days";
            valueListItem4.DataValue = "Last Week";
            valueListItem4.DisplayText = "Last Week";
            valueListItem5.DataValue = "Last 2 Weeks";
            valueListItem5.DisplayText = "Last 2 Weeks";
            valueListItem6.DataValue = "Last Month";
            valueListItem6.DisplayText = "Last Month";
            valueListItem7.DataValue = "Last 3 Months";
            valueListItem7.DisplayText = "Last 3 Months";
            valueListItem8.DataValue = "Custom";
            valueListItem8.DisplayText = "Custom";
            valueListItem9.DataValue = "Define Custom ...";
            valueListItem9.DisplayText = "Define Custom ...";
            valueList1.ValueListItems.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem1,
            valueListItem2,
            valueListItem3,
            valueListItem4,
            valueListItem5,
            valueListItem6,
            valueListItem7,
            valueListItem8,
            valueListItem9});
            comboBoxTool3.ValueList = valueList1;
            labelTool2.SharedPropsInternal.Caption = "Group By";
            labelTool2.SharedPropsInternal.Visible = false;
            stateButtonTool7.Checked = true;
            stateButtonTool7.OptionSetKey = "GroupByOptionSet";
            appearance1.Image = Zalvitec.ixleVan.Client.RepositoryModule.Properties.Resources.RepositoryVirtualMachine16x16;
            stateButtonTool7.SharedPropsInternal.AppearancesSmall.Appearance = appearance1;
            stateButtonTool7.SharedPropsInternal.Caption = "Repositories && Machines";
            stateButtonTool7.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            stateButtonTool7.SharedPropsInternal.Visible = false;
            stateButtonTool8.OptionSetKey = "GroupByOptionSet";
            appearance2.Image = Zalvitec.ixleVan.Client.RepositoryModule.Properties.Resources.Repository16x16;
            stateButtonTool8.SharedPropsInternal.AppearancesSmall.Appearance = appearance2;
            stateButtonTool8.SharedPropsInternal.Caption = "Repositories";
            stateButtonTool8.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            stateButtonTool8.SharedPropsInternal.Visible = false;
            stateButtonTool9.OptionSetKey = "GroupByOptionSet";
            appearance3.Image = Zalvitec.ixleVan.Client.RepositoryModule.Properties.Resources.VirtualMachine16x16;
            stateButtonTool9.SharedPropsInternal.AppearancesSmall.Appearance = appearance3;
            stateButtonTool9.SharedPropsInternal.Caption = "VMs";
            stateButtonTool9.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            stateButtonTool9.SharedPropsInternal.Visible = false;
            stateButtonTool10.OptionSetKey = "GroupByOptionSet";
            appearance4.Image = Zalvitec.ixleVan.Client.RepositoryModule.Properties.Resources.PhysicalHost16x16;
            stateButtonTool10.SharedPropsInternal.AppearancesSmall.Appearance = appearance4;
            stateButtonTool10.SharedPropsInternal.Caption = "Physical Machines";
            stateButtonTool10.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            stateButtonTool10.SharedPropsInternal.Visible = false;
            stateButtonTool11.OptionSetKey = "GroupByOptionSet";
            appearance5.Image = Zalvitec.ixleVan.Client.RepositoryModule.Properties.Resources.Full16x16;
            stateButtonTool11.SharedPropsInternal.AppearancesSmall.Appearance = appearance5;
            stateButtonTool11.SharedPropsInternal.Caption = "Savepoints";
            stateButtonTool11.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            stateButtonTool11.SharedPropsInternal.Visible = false;
            stateButtonTool12.OptionSetKey = "GroupByOptionSet";
            appearance6.Image = Zalvitec.ixleVan.Client.RepositoryModule.Properties.Resources.EsxHost16x16;
            stateButtonTool12.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
            stateButtonTool12.SharedPropsInternal.Caption = "Hosts";
            stateButtonTool12.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            stateButtonTool12.SharedPropsInternal.Visible = false;
            appearance7.Image = Zalvitec.ixleVan.Client.RepositoryModule.Properties.Resources.Printer16x16;
            buttonTool1.SharedPropsInternal.AppearancesSmall.Appearance = appearance7;
            buttonTool1.SharedPropsInternal.Caption = "Print";
            buttonTool1.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool1.SharedPropsInternal.Visible = false;
            appearance8.Image = Zalvitec.ixleVan.Client.RepositoryModule.Properties.Resources.GroupBox16x16;
            buttonTool2.SharedPropsInternal.AppearancesSmall.Appearance = appearance8;
            buttonTool2.SharedPropsInternal.Caption = "GroupBox";
            buttonTool2.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool2.SharedPropsInternal.Visible = false;
            comboBoxTool4.SharedPropsInternal.Caption = "Group By";
            comboBoxTool4.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            comboBoxTool4.Text = "Repositories and Machines";
            valueList2.PreferredDropDownSize = new System.Drawing.Size(0, 0);
            appearance9.Image = Zalvitec.ixleVan.Client.RepositoryModule.Properties.Resources.RepositoryVirtualMachine16x16;
            valueListItem10.Appearance = appearance9;
            valueListItem10.DataValue = "Repositories and Machines";
            valueListItem10.DisplayText = "Repositories and Machines";
            appearance10.Image = Zalvitec.ixleVan.Client.RepositoryModule.Properties.Resources.Repository16x16;
            valueListItem11.Appearance = appearance10;
            valueListItem11.DataValue = "Repositories";
            valueListItem11.DisplayText = "Repositories";
            appearance11.Image = Zalvitec.ixleVan.Client.RepositoryModule.Properties.Resources.VirtualMachine16x16;
            valueListItem12.Appearance = appearance11;
            valueListItem12.DataValue = "VMs";
            valueListItem12.DisplayText = "VMs";
            appearance12.Image = Zalvitec.ixleVan.Client.RepositoryModule.Properties.Resources.PhysicalHost16x16;
            valueListItem13.Appearance = appearance12;
            valueListItem13.DataValue = "Physical Machines";
            valueListItem13.DisplayText = "Physical Machines";
            appearance13.Image = Zalvitec.ixleVan.Client.RepositoryModule.Properties.Resources.Full16x16;
            valueListItem14.Appearance = appearance13;
            valueListItem14.DataValue = "Savepoints";
            valueListItem14.DisplayText = "Savepoints";
            appearance14.Image = Zalvitec.ixleVan.Client.RepositoryModule.Properties.Resources.EsxHost16x16;
            valueListItem15.Appearance = appearance14;
            valueListItem15.DataValue = "Hosts";
            valueListItem15.DisplayText = "Hosts";
            valueList2.ValueListItems.AddRange(new Infragistics.Win.ValueListItem[] {
            valueListItem10,
            valueListItem11,
            valueListItem12,
            valueListItem13,
            valueListItem14,
            valueListItem15});
            comboBoxTool4.ValueList = valueList2;
            popupMenuTool2.SharedPropsInternal.Caption = "SavepointContextMenu";
            popupMenuTool2.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool3,
            buttonTool4,
            buttonTool5,
            buttonTool6});
            appearance15.Image = Zalvitec.ixleVan.Client.RepositoryModule.Properties.Resources.RestoreVirtualMachine16x16;
            buttonTool7.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
            buttonTool7.SharedPropsInternal.Caption = "Restore";
            appearance16.Image = Zalvitec.ixleVan.Client.RepositoryModule.Properties.Resources.FileLevelRestore16x16;
            buttonTool8.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
            buttonTool8.SharedPropsInternal.Caption = "File Level Restore";
            appearance17.Image = Zalvitec.ixleVan.Client.RepositoryModule.Properties.Resources.SavepointRemove16x16;
            buttonTool9.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
            buttonTool9.SharedPropsInternal.Caption = "Remove";
            appearance18.Image = Zalvitec.ixleVan.Client.RepositoryModule.Properties.Resources.Catalog16x16;
            buttonTool10.SharedPropsInternal.AppearancesSmall.Appearance = appearance18;
            buttonTool10.SharedPropsInternal.Caption = "Remove Catalog";
            appearance19.Image = Zalvitec.ixleVan.Client.RepositoryModule.Properties.Resources.RestoreVirtualMachine16x16;
            buttonTool11.SharedPropsInternal.AppearancesLarge.Appearance = appearance19;
            appearance20.Image = Zalvitec.ixleVan.Client.RepositoryModule.Properties.Resources.RestoreVirtualMachine16x16;
            buttonTool11.SharedPropsInternal.AppearancesSmall.Appearance = appearance20;
            buttonTool11.SharedPropsInternal.Caption = "Restore from Virtual Manifest";
            appearance21.Image = Zalvitec.ixleVan.Client.RepositoryModule.Properties.Resources.RestoreVirtualMachine16x16;
            buttonTool12.SharedPropsInternal.AppearancesSmall.Appearance = appearance21;
            buttonTool12.SharedPropsInternal.Caption = "Restore from Physical Manifest";
            this.utnwsSavePoints.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            comboBoxTool3,
            labelTool2,
            stateButtonTool7,
            stateButtonTool8,
            stateButtonTool9,
            stateButtonTool10,
            stateButtonTool11,
            stateButtonTool12,
            labelTool3,
            labelTool4,
            buttonTool1,
            buttonTool2,
            comboBoxTool4,
            popupMenuTool2,
            buttonTool7,
            buttonTool8,
            buttonTool9,
            buttonTool10,
            buttonTool11,
            buttonTool12});
            this.utnwsSavePoints.BeforeToolbarListDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolbarListDropdownEventHandler(this.utnwsSavePoints_BeforeToolbarListDropdown);
            this.utnwsSavePoints.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.utnwsSavePoints_ToolClick_1);
            this.utnwsSavePoints.ToolValueChanged += new Infragistics.Win.UltraWinToolbars.ToolEventHandler(this.utnwsSavePoints_ToolValueChanged_1);
            // 
            // _RepositorySavePointListView_Toolbars_Dock_Area_Right
            // 
            this._RepositorySavePointListView_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._RepositorySavePointListView_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._RepositorySavePointListView_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._RepositorySavePointListView_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._RepositorySavePointListView_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(1000, 25);
            this._RepositorySavePointListView_Toolbars_Dock_Area_Right.Name = "_RepositorySavePointListView_Toolbars_Dock_Area_Right";
            this._RepositorySavePointListView_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 610);
            this._RepositorySavePointListView_Toolbars_Dock_Area_Right.ToolbarsManager = this.utnwsSavePoints;
            // 
            // _RepositorySavePointListView_Toolbars_Dock_Area_Top
            // 
            this._RepositorySavePointListView_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._RepositorySavePointListView_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._RepositorySavePointListView_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._RepositorySavePointListView_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._RepositorySavePointListView_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._RepositorySavePointListView_Toolbars_Dock_Area_Top.Name = "_RepositorySavePointListView_Toolbars_Dock_Area_Top";
            this._RepositorySavePointListView_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(1000, 25);
            this._RepositorySavePointListView_Toolbars_Dock_Area_Top.ToolbarsManager = this.utnwsSavePoints;
            // 
            // _RepositorySavePointListView_Toolbars_Dock_Area_Bottom
            // 
            this._RepositorySavePointListView_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._RepositorySavePointListView_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._RepositorySavePointListView_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._RepositorySavePointListView_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._RepositorySavePointListView_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 635);
            this._RepositorySavePointListView_Toolbars_Dock_Area_Bottom.Name = "_RepositorySavePointListView_Toolbars_Dock_Area_Bottom";
            this._RepositorySavePointListView_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(1000, 0);
            this._RepositorySavePointListView_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.utnwsSavePoints;
            // 
            // RepositorySavePointListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pnlGrid);
            this.Controls.Add(this._RepositorySavePointListView_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._RepositorySavePointListView_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._RepositorySavePointListView_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._RepositorySavePointListView_Toolbars_Dock_Area_Bottom);
            this.Name = "RepositorySavePointListView";
            this.Size = new System.Drawing.Size(1000, 635);
            this.pnlGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.utnwsSavePoints)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Zalvitec.ixleVan.Client.RepositoryModule.Controls.GridSavePoint GridSavePoint;
        private Zalvitec.Windows.Forms.Controls.Panel pnlGrid;
        private Infragistics.Practices.CompositeUI.WinForms.UltraToolbarsManagerWorkspace utnwsSavePoints;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _RepositorySavePointListView_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _RepositorySavePointListView_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _RepositorySavePointListView_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _RepositorySavePointListView_Toolbars_Dock_Area_Bottom;
        private System.Windows.Forms.ToolStripMenuItem restoreToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem fileLevelRestoreToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem removeToolStripMenuItem;
    }
}
