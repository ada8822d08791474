using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common.Interfaces;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.ixleVan.Client.InventoryModule.Interfaces;
using Zalvitec.ixleVan.Client.InventoryModule.Presenters;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Jobs;
using System.Collections.Generic;
using Infragistics.Win.UltraWinTree;

namespace Zalvitec.ixleVan.Client.InventoryModule.Views
{
	[SmartPart]
	public class AddPhysBGInventoryTree : PhysicalInventoryTreeView, IBackupGroupTreeInventory
	{
		private System.ComponentModel.IContainer components;

		#region PROPERTIES

		[CreateNew]
		public new AddPhysBGInventoryPresenter Presenter
		{
			get { return (AddPhysBGInventoryPresenter)base.Presenter; }
			set { base.Presenter = value; Presenter.View = this; }
		}
		#endregion

		#region PRIVATE MEMBER VARIABLES
		Point lastMouseDownPoint = Point.Empty;

		#endregion

		#region PUBLIC FUNCTIONS

		public AddPhysBGInventoryTree()
		{
			InitializeComponent();
			treeInventory.Override.ShowExpansionIndicator = ShowExpansionIndicator.CheckOnDisplay;
			treeInventory.HasCheckBoxes = true;

			treeInventory.AllOrNothingChildren = false;
			treeInventory.SelectChildrenforParent = false;
			treeInventory.IndeterminateAncestors = false;

			toolBarManagerInventoryDirectory.Visible = false;
		}

		List<INodeItem> GetSelectedItems(TreeNodesCollection nodes)
		{
			List<INodeItem> items = new List<INodeItem>();
			foreach (UltraTreeNode node in nodes)
			{
				if (node.CheckedState == CheckState.Checked)
				{
					PhysicalInventoryNodeItem item = node.Tag as PhysicalInventoryNodeItem;

					UltraTreeNode pNode = GetConnectionIDNode(node);
					item.HostConnectionDTO = (pNode.Tag as PhysicalInventoryNodeItem).HostConnectionDTO;

					items.Add(item);
				}
				items.AddRange(GetSelectedItems(node.Nodes));
			}
			return items;
		}

		protected virtual UltraTreeNode FindNodeByMoRefIDAndConnectionName(Guid connID)
		{
			UltraTreeNode foundNode = null;

			foreach (UltraTreeNode child in treeInventory.Nodes)
			{
				foundNode = FindNodeByMoRefIDAndConnectionName(connID, child);
				if (foundNode != null) break;
			}

			return foundNode;
		}

		protected UltraTreeNode FindNodeByMoRefIDAndConnectionName(Guid connID, UltraTreeNode node)
		{
			if (node.Tag is PhysicalInventoryNodeItem)
			{
				UltraTreeNode pNode = GetConnectionIDNode(node);
				if ((pNode.Tag as PhysicalInventoryNodeItem).PreferredConnection.ID == connID) return node;

				foreach (UltraTreeNode child in node.Nodes)
				{
					UltraTreeNode cNode = FindNodeByMoRefIDAndConnectionName(connID, child);
					if (cNode != null) return cNode;
				}
			}

			return null;
		}

		public List<INodeItem> GetSelectedItems()
		{
			return GetSelectedItems(treeInventory.Nodes);
		}
		#endregion

		#region PROTECTED/INTERNAL METHODS

		internal override void treeInventory_AfterSelect(object sender, SelectEventArgs e)
		{
			ShowDefaultContextMenu(false);
		}

		internal override void OnTreeInventory_MouseDown(object sender, MouseEventArgs e)
		{
			ShowDefaultContextMenu(false);
		}

		internal override void labelNoConnections_Click(object sender, EventArgs e)
		{
			// No implementation
		}

		public void SetChecked(BackupGroupMemberDTO member)
		{
			UltraTreeNode nodeToFind = FindNodeByMoRefIDAndConnectionName( member.InvSrcConnID );
			if( nodeToFind != null )
			{
				nodeToFind.CheckedState = CheckState.Checked;
			}
			
		}

	#endregion

	#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// </summary>
		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)( this.treeInventory )).BeginInit();
			this.panelConnectionFailed.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)( this.pictureBoxConnectionFailed )).BeginInit();
			this.panelPartialLoading.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)( this.pictureBoxPartialLoading )).BeginInit();
			((System.ComponentModel.ISupportInitialize)( this.toolBarManagerInventoryDirectory )).BeginInit();
			this.SuspendLayout();
			// 
			// treeInventory
			// 
			this.toolBarManagerInventoryDirectory.SetContextMenuUltra( this.treeInventory, "ContextMenuPopupMenuTool" );
			this.treeInventory.Size = new System.Drawing.Size( 146, 37 );
			// 
			// panelConnectionFailed
			// 
			this.panelConnectionFailed.Location = new System.Drawing.Point( 0, 41 );
			// 
			// panelPartialLoading
			// 
			this.panelPartialLoading.Location = new System.Drawing.Point( 0, 82 );
			// 
            // toolBarManagerInventoryDirectory
            // 
            this.toolBarManagerInventoryDirectory.MenuSettings.ForceSerialization = true;
			this.toolBarManagerInventoryDirectory.ToolbarSettings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
			this.toolBarManagerInventoryDirectory.ToolbarSettings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
			// 
			// AddBGInventoryTree
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "AddBGInventoryTree";
			((System.ComponentModel.ISupportInitialize)( this.treeInventory )).EndInit();
			this.panelConnectionFailed.ResumeLayout( false );
			this.panelConnectionFailed.PerformLayout();
			((System.ComponentModel.ISupportInitialize)( this.pictureBoxConnectionFailed )).EndInit();
			this.panelPartialLoading.ResumeLayout( false );
			this.panelPartialLoading.PerformLayout();
			((System.ComponentModel.ISupportInitialize)( this.pictureBoxPartialLoading )).EndInit();
			((System.ComponentModel.ISupportInitialize)( this.toolBarManagerInventoryDirectory )).EndInit();
			this.ResumeLayout( false );

		}
		#endregion
	#endregion
	}
}
