/*
 * Lets a CompositeUI extension site add option groups to a Tree control. Each group becomes a
 * top-level node with a generated key, its title and image, and the group in Tag. Its direct
 * children become child nodes.
 */
using System;
using Infragistics.Win.UltraWinTree;
using Microsoft.Practices.CompositeUI.UIElements;
using Zalvitec.ixleVan.Client.Common.CustomUIExtentionSites;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Windows.Forms.Controls;

namespace Zalvitec.ixleVan.Client.Common.CustomUIExtentionSites
{
    public class OptionsTreeUIAdapter : UIElementAdapter<OptionsTreeGroup>
    {
        private readonly Tree _elementContainer;

        public OptionsTreeUIAdapter(Tree theTree)
        {
            _elementContainer = theTree;
        }

        /// <summary>
        /// Adds the specified UI element.
        /// </summary>
        /// <param name="uiElement">The UI element.</param>
        protected override OptionsTreeGroup Add(OptionsTreeGroup uiElement)
        {
            // A group with DisplayOrder 0 is inserted at index 0, so it comes first. Any other
            // value, such as 5, is appended after the existing nodes in the order groups arrive.
            if (uiElement.DisplayOrder != 0)
            {
                _elementContainer.Nodes.Add(ConvertToTreeNode(uiElement));
            }
            else
            {
                _elementContainer.Nodes.Insert(uiElement.DisplayOrder, ConvertToTreeNode(uiElement));
            }

            // Runs after every add so the node just added is included in the expansion.
            _elementContainer.ExpandToNodeLevel(_elementContainer.Nodes, 2);
            return uiElement;
        }

        private static UltraTreeNode ConvertToTreeNode(OptionsTreeGroup uiElement)
        {
            // Keys are new GUID strings, so adding the same group twice gives two separate nodes
            // instead of a key clash.
            UltraTreeNode theNode = new UltraTreeNode(Guid.NewGuid().ToString(), uiElement.Title);
            theNode.Override.NodeAppearance.Image = uiElement.Image;
            // Tag holds the group, so code that reads a node can get back its command, owner and
            // children.
            theNode.Tag = uiElement;

            // Only one level is converted; a child's own Children are not added to the tree.
            foreach (OptionsTreeGroup element in uiElement.Children)
            {
                UltraTreeNode childNode = theNode.Nodes.Add(Guid.NewGuid().ToString(), element.Title);
                childNode.Override.NodeAppearance.Image = element.Image;
                childNode.Tag = element;
            }

            return theNode;
        }

        /// <summary>
        /// Removes the element from its parent element
        /// </summary>
        /// <param name="uiElement">The UI element.</param>
        protected override void Remove(OptionsTreeGroup uiElement)
        {
        }
    }
}
