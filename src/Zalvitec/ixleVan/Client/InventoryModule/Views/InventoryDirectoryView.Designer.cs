namespace Zalvitec.ixleVan.Client.InventoryModule.Views
{
    partial class InventoryDirectoryView
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public Infragistics.Win.UltraWinToolbars.PopupMenuTool contextMenuPopupMenuTool;


        public Infragistics.Win.UltraWinToolbars.PopupMenuTool addInventoryItemPopupMenuTool;

        public Zalvitec.Windows.Forms.Controls.ExplorerBar ebInventoryView;

        public Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ebGrpInventory;
        public Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl ebGrpBackup;
        internal BackupGroupDirectoryView backupGroupControl;
        private InventoryTreeView inventoryTreeViewControl;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }

                if (_presenter != null)
                {
                    _presenter.Dispose();
                }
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
            components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            this.ultraExplorerBarGroup1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            this.ultraExplorerBarGroup2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            this.ebGrpInventory = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.inventoryTreeViewControl = new Zalvitec.ixleVan.Client.InventoryModule.Views.InventoryTreeView();
            this.ebGrpBackup = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.backupGroupControl = new Zalvitec.ixleVan.Client.InventoryModule.Views.BackupGroupDirectoryView();
            this.ebInventoryView = new Zalvitec.Windows.Forms.Controls.ExplorerBar(this.components);
            this._UserControl_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.ebGrpInventory.SuspendLayout();
            this.ebGrpBackup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ebInventoryView)).BeginInit();
            this.ebInventoryView.SuspendLayout();
            this.SuspendLayout();
            // 
            // ebGrpInventory
            // 
            this.ebGrpInventory.Controls.Add(this.inventoryTreeViewControl);
            this.ebGrpInventory.Location = new System.Drawing.Point(0, 0);
            this.ebGrpInventory.Name = "ebGrpInventory";
            this.ebGrpInventory.Size = new System.Drawing.Size(206, 405);
            this.ebGrpInventory.TabIndex = 0;
            // 
            // inventoryTreeViewControl
            // 
            this.inventoryTreeViewControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inventoryTreeViewControl.Location = new System.Drawing.Point(0, 0);
            this.inventoryTreeViewControl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.inventoryTreeViewControl.Name = "inventoryTreeViewControl";
            this.inventoryTreeViewControl.Size = new System.Drawing.Size(206, 405);
            this.inventoryTreeViewControl.TabIndex = 3;
            // 
            // ebGrpBackup
            // 
            this.ebGrpBackup.Controls.Add(this.backupGroupControl);
            this.ebGrpBackup.Location = new System.Drawing.Point(0, 23);
            this.ebGrpBackup.Name = "ebGrpBackup";
            this.ebGrpBackup.Size = new System.Drawing.Size(206, 0);
            this.ebGrpBackup.TabIndex = 1;
            this.ebGrpBackup.Visible = false;
            // 
            // backupGroupControl
            // 
            this.backupGroupControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backupGroupControl.Location = new System.Drawing.Point(0, 0);
            this.backupGroupControl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.backupGroupControl.Name = "backupGroupControl";
            this.backupGroupControl.Size = new System.Drawing.Size(206, 0);
            this.backupGroupControl.TabIndex = 8;
            // 
            // ebInventoryView
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            appearance1.BackColor2 = System.Drawing.Color.White;
            this.ebInventoryView.Appearance = appearance1;
            this.ebInventoryView.Controls.Add(this.ebGrpInventory);
            this.ebInventoryView.Controls.Add(this.ebGrpBackup);
            this.ebInventoryView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ultraExplorerBarGroup1.Container = this.ebGrpInventory;
            this.ultraExplorerBarGroup1.Key = "InventoryGroup";
            this.ultraExplorerBarGroup1.Settings.ContainerHeight = 405;
            this.ultraExplorerBarGroup1.Settings.HeaderVisible = Infragistics.Win.DefaultableBoolean.False;
            this.ultraExplorerBarGroup1.Settings.ItemAreaInnerMargins.Bottom = 0;
            this.ultraExplorerBarGroup1.Settings.ItemAreaInnerMargins.Left = 0;
            this.ultraExplorerBarGroup1.Settings.ItemAreaInnerMargins.Right = 0;
            this.ultraExplorerBarGroup1.Settings.ItemAreaInnerMargins.Top = 0;
            this.ultraExplorerBarGroup1.Settings.ItemAreaOuterMargins.Bottom = 0;
            this.ultraExplorerBarGroup1.Settings.ItemAreaOuterMargins.Left = 0;
            this.ultraExplorerBarGroup1.Settings.ItemAreaOuterMargins.Right = 0;
            this.ultraExplorerBarGroup1.Settings.ItemAreaOuterMargins.Top = 0;
            this.ultraExplorerBarGroup1.Settings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ControlContainer;
            this.ultraExplorerBarGroup1.Text = "Inventory";
            this.ultraExplorerBarGroup2.Container = this.ebGrpBackup;
            this.ultraExplorerBarGroup2.Expanded = false;
            this.ultraExplorerBarGroup2.Key = "BackupGroup";
            this.ultraExplorerBarGroup2.Settings.ContainerHeight = 125;
            this.ultraExplorerBarGroup2.Settings.ItemAreaInnerMargins.Bottom = 0;
            this.ultraExplorerBarGroup2.Settings.ItemAreaInnerMargins.Left = 0;
            this.ultraExplorerBarGroup2.Settings.ItemAreaInnerMargins.Right = 0;
            this.ultraExplorerBarGroup2.Settings.ItemAreaInnerMargins.Top = 0;
            this.ultraExplorerBarGroup2.Settings.ItemAreaOuterMargins.Bottom = 0;
            this.ultraExplorerBarGroup2.Settings.ItemAreaOuterMargins.Left = 0;
            this.ultraExplorerBarGroup2.Settings.ItemAreaOuterMargins.Right = 0;
            this.ultraExplorerBarGroup2.Settings.ItemAreaOuterMargins.Top = 0;
            this.ultraExplorerBarGroup2.Settings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.ControlContainer;
            this.ultraExplorerBarGroup2.Text = "Backup Groups";
            this.ebInventoryView.Groups.AddRange(new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup[] {
            this.ultraExplorerBarGroup1,
            this.ultraExplorerBarGroup2});
            this.ebInventoryView.GroupSpacing = 0;
            this.ebInventoryView.UseLargeGroupHeaderImages = Infragistics.Win.DefaultableBoolean.False;
            this.ebInventoryView.Location = new System.Drawing.Point(0, 0);
            this.ebInventoryView.Margins.Bottom = 0;
            this.ebInventoryView.Margins.Left = 0;
            this.ebInventoryView.Margins.Right = 0;
            this.ebInventoryView.Margins.Top = 0;
            this.ebInventoryView.Name = "ebInventoryView";
            this.ebInventoryView.Scrollbars = Infragistics.Win.UltraWinExplorerBar.ScrollbarStyle.Automatic;
            this.ebInventoryView.Size = new System.Drawing.Size(206, 617);
            this.ebInventoryView.TabIndex = 3;
            this.ebInventoryView.ContextMenuInitializing += new Infragistics.Win.UltraWinExplorerBar.ContextMenuInitializingEventHandler(this.ebInventoryView_ContextMenuInitializing);
            // 
            // _UserControl_Toolbars_Dock_Area_Bottom
            // 
            this._UserControl_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._UserControl_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._UserControl_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._UserControl_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._UserControl_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 0);
            this._UserControl_Toolbars_Dock_Area_Bottom.Name = "_UserControl_Toolbars_Dock_Area_Bottom";
            this._UserControl_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(0, 0);
            // 
            // InventoryDirectoryView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ebInventoryView);
            this.Font = new System.Drawing.Font("Trebuchet MS", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.Name = "InventoryDirectoryView";
            this.Size = new System.Drawing.Size(206, 617);
            this.ebGrpInventory.ResumeLayout(false);
            this.ebGrpBackup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ebInventoryView)).EndInit();
            this.ebInventoryView.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _UserControl_Toolbars_Dock_Area_Bottom;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup1;
        private Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup ultraExplorerBarGroup2;
    }
}
