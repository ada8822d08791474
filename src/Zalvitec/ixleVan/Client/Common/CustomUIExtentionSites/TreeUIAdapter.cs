/*
 * Lets a CompositeUI extension site place prepared tree nodes. Each container names a parent key
 * and carries the node to put under that parent in the UltraTree.
 */
using Infragistics.Win.UltraWinTree;
using Microsoft.Practices.CompositeUI.UIElements;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Windows.Forms.Controls;

namespace Zalvitec.ixleVan.Client.Common.CustomUIExtentionSites
{
    public class TreeUIAdapter : Microsoft.Practices.CompositeUI.UIElements.UIElementAdapter<TreeNodeContainer>
    {
        private readonly Infragistics.Win.UltraWinTree.UltraTree tree;

        public TreeUIAdapter(Infragistics.Win.UltraWinTree.UltraTree tree)
        {
            this.tree = tree;
        }

        protected override TreeNodeContainer Add(TreeNodeContainer uiElement)
        {
            // If no node has ParentKey, the child is added as a root node instead.
            UltraTreeNode parent = tree.GetNodeByKey(uiElement.ParentKey);
            if (parent != null)
            {
                // If the named parent's own parent holds a cluster compute resource node, the
                // child goes to that grandparent and becomes a sibling of the named parent. The
                // cast assumes the grandparent's Tag is an InventoryNodeItem.
                if(parent.Parent != null && ((InventoryNodeItem)parent.Parent.Tag).NodeDTO is ClusterComputeResourceNodeDTO)
                {
                    parent.Parent.Nodes.Add(uiElement.ChildNode);
                    return uiElement;
                }

                parent.Nodes.Add(uiElement.ChildNode);
            }
            else
            {
                tree.Nodes.Add(uiElement.ChildNode);
            }

            return uiElement;
        }

        protected override void Remove(TreeNodeContainer uiElement)
        {
        }
    }

    public class TreeNodeContainer
    {
        /// <summary>
        /// Gets or sets the parent key.
        /// </summary>
        /// <value>The parent key.</value>
        public string ParentKey { get; set; }

        /// <summary>
        /// Gets or sets the child node.
        /// </summary>
        /// <value>The child node.</value>
        public UltraTreeNode ChildNode { get; set; }
    }
}
