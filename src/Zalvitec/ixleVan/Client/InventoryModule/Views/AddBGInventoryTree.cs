/*
 * Shows a checkbox inventory tree for picking backup group members, collects the checked nodes as
 * items, and re-checks nodes that match existing members. The constructor turns checkboxes on and
 * switches off the tree's child and ancestor check options. GetSelectedItems walks the whole tree
 * and copies connection DTOs onto every checked item from the node that GetConnectionIDNode
 * returns for it. SetChecked searches the top-level nodes in order for a node that matches both an
 * object reference ID and a connection ID. Selection and mouse-down both hide the default context
 * menu.
 */
using Infragistics.Win.UltraWinTree;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.Interfaces;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.ixleVan.Client.InventoryModule.Interfaces;
using Zalvitec.ixleVan.Client.InventoryModule.Presenters;
using System.Collections.Generic;
using System.Windows.Forms;
using Zalvitec.ixleVan.Facade.Jobs;
using Microsoft.Practices.CompositeUI.SmartParts;
using Infragistics.Win;

namespace Zalvitec.ixleVan.Client.InventoryModule.Views
{
    [SmartPart]
    public partial class AddBGInventoryTree : InventoryTreeView, IBackupGroupTreeInventory
    {
        /// <summary>
        /// The setter stores the presenter in the base view first, then points its View back at
        /// this control, because the getter reads the presenter from the base.
        /// </summary>
        [CreateNew]
        public AddBGInventoryPresenter Presenter
        {
            get => (AddBGInventoryPresenter)base.Presenter;
            set
            {
                base.Presenter = value;
                ((AddBGInventoryPresenter)Presenter).View = this;
            }
        }

        System.Drawing.Point lastMouseDownPoint = System.Drawing.Point.Empty;
        public AddBGInventoryTree()
        {
            InitializeComponent();
            // Child selection and indeterminate ancestor marking are off, and GetSelectedItems
            // reads each node's own CheckedState, so a checked parent does not stand for its
            // children.
            this.treeInventory.Override.ShowExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
            treeInventory.HasCheckBoxes = true;
            treeInventory.AllOrNothingChildren = false;
            treeInventory.SelectChildrenforParent = false;
            treeInventory.IndeterminateAncestors = false;
            // The toolbar manager is hidden here; the designer code still attaches its context
            // menu to the tree.
            toolBarManagerInventoryDirectory.Visible = false;
        }
        /// <summary>
        /// Depth-first and pre-order: a checked node is added before its descendants, and unchecked
        /// nodes are still searched. For example, an unchecked root with one checked grandchild
        /// yields a one-item list.
        /// </summary>
        List<INodeItem> GetSelectedItems(TreeNodesCollection nodes)
        {
            var selectedItems = new List<INodeItem>();
            foreach (UltraTreeNode node in nodes)
            {
                if (node.CheckedState == CheckState.Checked)
                {
                    var item = node.Tag as InventoryNodeItem;
                    // This changes the item stored in the node's Tag, so the connection DTOs stay
                    // on it after this call.
                    var connIDnode = GetConnectionIDNode(node);
                    item.VcConnectionDTO = (connIDnode.Tag as InventoryNodeItem).VcConnectionDTO;
                    item.HostConnectionDTO = (connIDnode.Tag as InventoryNodeItem).HostConnectionDTO;
                    selectedItems.Add(item);
                }

                selectedItems.AddRange(GetSelectedItems(node.Nodes));
            }
            return selectedItems;
        }

        /// <summary>
        /// Tries each top-level node in turn and returns the first match, or null when no subtree
        /// holds one.
        /// </summary>
        protected virtual UltraTreeNode FindNodeByMoRefIDAndConnectionName(string virtualizationObjectRefID, System.Guid connID)
        {
            UltraTreeNode node = null;
            foreach (UltraTreeNode wizardNode in treeInventory.Nodes)
            {
                node = FindNodeByMoRefIDAndConnectionName(virtualizationObjectRefID, connID, wizardNode);
                if (node != null)
                {
                    break;
                }
            }
            return node;
        }
        protected UltraTreeNode FindNodeByMoRefIDAndConnectionName(string virtualizationObjectRefID, System.Guid connID, UltraTreeNode node)
        {
            // A node whose Tag is not an InventoryNodeItem ends the search of its whole subtree,
            // so its children are not visited.
            if (!(node.Tag is InventoryNodeItem))
            {
                return null;
            }
            var host = GetConnectionIDNode(node);
            // Both must match: the node's reference ID and the preferred connection ID of its
            // connection node.
            if (virtualizationObjectRefID == ((InventoryNodeItem)node.Tag).NodeDTO.VirtualizationObjectRefID && ((InventoryNodeItem)host.Tag).PreferredConnection.ID == connID)
            {
                return node;
            }

            foreach (UltraTreeNode childNode in node.Nodes)
            {
                var retn = FindNodeByMoRefIDAndConnectionName(virtualizationObjectRefID, connID, childNode);
                if (retn != null)
                {
                    return retn;
                }
            }
            return null;
        }

        public List<INodeItem> GetSelectedItems()
        {
            return GetSelectedItems(treeInventory.Nodes);
        }

        internal override void treeInventory_AfterSelect(object sender, SelectEventArgs e)
        {
            ShowDefaultContextMenu(false);
        }

        internal override void OnTreeInventory_MouseDown(object sender, MouseEventArgs e)
        {
            ShowDefaultContextMenu(false);
        }
        /// <summary>
        /// Overriding with an empty body means a click on the no-connections label does nothing in
        /// this view.
        /// </summary>
        internal override void labelNoConnections_Click(object sender, System.EventArgs e)
        {
        }

        public void SetChecked(BackupGroupMemberDTO member)
        {

            // When no node matches, nothing is checked and no error is raised.
            var node = FindNodeByMoRefIDAndConnectionName(member.InvNodeRefID, member.InvSrcConnID);
            if (node != null)
            {
                node.CheckedState = CheckState.Checked;
            }
        }
    }
}
