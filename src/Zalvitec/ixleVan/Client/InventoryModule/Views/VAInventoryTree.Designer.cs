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
using Infragistics.Win.UltraWinTree;
using Infragistics.Shared;

namespace Zalvitec.ixleVan.Client.InventoryModule.Views
{
    [SmartPart]
    public class VAInventoryTree : InventoryTreeView, IVATreeInventory
    {
        private System.ComponentModel.IContainer components;

        #region PROPERTIES
        [CreateNew]
        public new VAInventoryPresenter Presenter
        {
            get { return (VAInventoryPresenter)base.Presenter; }
            set { base.Presenter = value; Presenter.View = this; }
        }
        #endregion

        #region PRIVATE MEMBER VARIABLES
        Point lastMouseDownPoint = Point.Empty;
        
        #endregion

        #region PUBLIC FUNCTIONS

        public VAInventoryTree()
        {
            InitializeComponent();

            treeInventory.Override.ShowExpansionIndicator = ShowExpansionIndicator.CheckOnDisplay;
            treeInventory.HasCheckBoxes = false;

            treeInventory.AllOrNothingChildren = false;
            treeInventory.SelectChildrenforParent = false;
            treeInventory.IndeterminateAncestors = false;

            toolBarManagerInventoryDirectory.Visible = true;
            foreach (Infragistics.Win.UltraWinToolbars.ToolBase tool in toolBarManagerInventoryDirectory.Tools)
            {
                tool.SharedProps.Visible = (tool.Key.Equals(RefreshString) || tool.Key.Equals(ExpandAllString) || tool.Key.Equals(CollapseAllString));
            }
        }

        #endregion

        #region PROTECTED/INTERNAL METHODS

        internal override void treeInventory_AfterSelect(object sender, SelectEventArgs e)
        {
            base.treeInventory_AfterSelect(sender, e);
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
            this.components = new System.ComponentModel.Container();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        }
        #endregion

        #endregion
    }
}
