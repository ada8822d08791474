using System;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinTree;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.InventoryModule.Presenters;

using System.Collections.Generic;
using Zalvitec.ixleVan.Client.Common;
using Infragistics.Win.UltraWinExplorerBar;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Client.Common.Interfaces;
using Zalvitec.ixleVan.Facade.Jobs;
using Microsoft.Practices.CompositeUI.EventBroker;
using Infragistics.Shared;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Utility;
using Zalvitec.ixleVan.Localization.Properties;
using Microsoft.Practices.CompositeUI.SmartParts;
using System.Security.Policy;

namespace Zalvitec.ixleVan.Client.InventoryModule.Views
{
	[SmartPart]
	public class PhysicalInventoryDirectoryView : Zalvitec.Windows.Forms.UserControl
	{
		#region DELEGATES
		protected delegate void SetStateDelegate( ViewStates state );
		#endregion

		#region MEMBER VARIABLES
		private PhysicalInventoryDirectoryPresenter _presenter = null;
		private int _bgHeaderHeight = 0;
		#endregion

		#region CONTROL ARRAY VARIABLES

		private System.ComponentModel.IContainer components;
		public Infragistics.Win.UltraWinToolbars.PopupMenuTool contextMenuPopupMenuTool;
		public Infragistics.Win.UltraWinToolbars.PopupMenuTool addInventoryItemPopupMenuTool;
        public Zalvitec.Windows.Forms.Controls.ExplorerBar ebInventoryView;
		public UltraExplorerBarContainerControl ebGrpInventory;
		public UltraExplorerBarContainerControl ebGrpBackup;
		internal BackupGroupDirectoryView backupGroupControl;
		private PhysicalInventoryTreeView inventoryTreeViewControl;
		private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _UserControl_Toolbars_Dock_Area_Bottom;
		private UltraExplorerBarGroup ultraExplorerBarGroup1;
		private UltraExplorerBarGroup ultraExplorerBarGroup2;

		#endregion

		#region PROPERTIES
		
		[CreateNew]
		public PhysicalInventoryDirectoryPresenter Presenter
		{
			set
			{
				_presenter = value;
                _presenter.IsPhysical = true;
				_presenter.View = this;
			}
		}
		#endregion

		#region PUBLIC METHODS
		/// <summary>
		/// Initializes the view (ViewControl)
		/// </summary>
		public PhysicalInventoryDirectoryView()
		{
			InitializeComponent();

			backupGroupControl.PhysicalGroup = true;

			ultraExplorerBarGroup1.Text = ixleVanCommonStrings.Inventory;
			ultraExplorerBarGroup2.Text = ixleVanCommonStrings.BackupGroups;
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
				{
					components.Dispose();
				}
				if( _presenter != null )
				{
					_presenter.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		// This gets called once the view is loaded into the zone and the presenter has
		// been initialized.  This guarantees that both the View and the presenter are
		// completely setup.
		[InjectionMethod]
		public void Initialize()
		{
			_presenter.InitializeView();
            ebInventoryView.Paint += new PaintEventHandler(ebInventoryView_Paint);
            ebInventoryView.ClientSizeChanged += new EventHandler(ebInventoryView_ClientSizeChanged);
            this.ClientSizeChanged += new EventHandler(InventoryDirectoryView_ClientSizeChanged);
		}
		
		// Expand the Backup Group
		public void ExpandBackupGroup( bool expand )
		{
			ebInventoryView.Groups["BackupGroup"].Expanded = expand;
		}

		public void SelectNode( string connectionName )
		{
			inventoryTreeViewControl.SelectNode( connectionName );
		}

		#endregion

		#region PRIVATE METHODS

		private void ResizeContainer()
		{
            int backupGroupHeight = 0;
			UltraExplorerBarGroup backupExpGroup = ebInventoryView.Groups[ "BackupGroup" ];

			if( backupExpGroup.UIElement != null )
			{
				UIElement element = backupExpGroup.UIElement.GetDescendant( typeof( ItemAreaOuterUIElement ) );
				if( element != null )
				{
					backupGroupHeight += element.Rect.Height;
				}

				if( _bgHeaderHeight == 0 )
				{
					element = backupExpGroup.UIElement.GetDescendant( typeof( UltraExplorerBarGroupHeaderUIElement ) );
					if( element != null )
					{
						_bgHeaderHeight += element.Rect.Height;
					}
				}
			}

			int inventoryContainerHeight = Math.Max( ebInventoryView.UIElement.Rect.Height - backupGroupHeight - _bgHeaderHeight, 0 );
			ebInventoryView.Groups[ "InventoryGroup" ].Settings.ContainerHeight = inventoryContainerHeight;
		}

		private void ebInventoryView_Paint( object sender, PaintEventArgs e )
		{
			ResizeContainer();
		}

        private void ebInventoryView_ClientSizeChanged(object sender, EventArgs e)
        {
            ResizeContainer();
        }
        private void InventoryDirectoryView_ClientSizeChanged(object sender, EventArgs e)
        {
            ResizeContainer();
        }
        private void ebInventoryView_ContextMenuInitializing(object sender, CancelableContextMenuInitializingEventArgs e)
        {
            e.Cancel = true;
        }

        [EventSubscription("Global::ixleVan//Client//BackupGroupAdded", ThreadOption.UserInterface)]
        public void BackupGroupAddedHandler(object sender, DataEventArgs<BackupGroupDTO> e)
        {
            if (e.Data.IsPhysicalGroup)
                ExpandBackupGroup(true); 
        }

		#endregion

	#region Component Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            this.ultraExplorerBarGroup1 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            this.ultraExplorerBarGroup2 = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarGroup();
            this.ebGrpInventory = new Infragistics.Win.UltraWinExplorerBar.UltraExplorerBarContainerControl();
            this.inventoryTreeViewControl = new Zalvitec.ixleVan.Client.InventoryModule.Views.PhysicalInventoryTreeView();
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
            this.inventoryTreeViewControl.Name = "PhysicalInventoryTreeViewControl";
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
            this.backupGroupControl.Name = "PhysicalBackupGroupControl";
            this.backupGroupControl.Size = new System.Drawing.Size(206, 0);
            this.backupGroupControl.TabIndex = 8;
            // 
            // ebInventoryView
            // 
            appearance12.BackColor = System.Drawing.Color.White;
            appearance12.BackColor2 = System.Drawing.Color.White;
            this.ebInventoryView.Appearance = appearance12;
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
            this.ultraExplorerBarGroup1.Settings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.SmallImagesWithText;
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
            this.ultraExplorerBarGroup2.Settings.Style = Infragistics.Win.UltraWinExplorerBar.GroupStyle.SmallImagesWithText;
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
            this.ebInventoryView.Scrollbars = Infragistics.Win.UltraWinExplorerBar.ScrollbarStyle.Panning;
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
	}
}
