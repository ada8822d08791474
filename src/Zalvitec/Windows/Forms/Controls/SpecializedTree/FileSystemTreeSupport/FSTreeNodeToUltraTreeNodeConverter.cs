/*
 * Converts between file-system nodes and Infragistics tree nodes. ToUltraTreeNode stores the
 * FSNode in the tree node's Tag, so ToFSTreeNode can later return that same instance. Missing
 * images are replaced with shared folder icons. Every AddToUltraTree overload ends in the
 * TreeNodesCollection overload, which skips a child whose Add throws ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using Infragistics.Win.UltraWinTree;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport;
using Zalvitec.Windows.Forms.Icons;
using Zalvitec.Windows.Forms.Properties;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport
{
    public static class FSTreeNodeToUltraTreeNodeConverter
    {
        /// <summary>
        /// One IconManager is shared by all conversions for the fallback folder bitmaps.
        /// </summary>
        private static readonly IconManager IconManager = new IconManager();

        /// <summary>
        /// A FileSystemInfo tag gives a new node with that full path. An FSNode tag is returned as
        /// is, discarding the copy built above. Any other tag yields a node with only the caption
        /// and images.
        /// </summary>
        public static FSNode ToFSTreeNode(this UltraTreeNode source)
        {
            var returnNode = new FSNode
                                 {
                                     Caption = source.Text,
                                     NodeImage =
                                         source.Override.NodeAppearance.Image as Bitmap,
                                     ExpandedNodeImage =
                                         source.Override.ExpandedNodeAppearance.Image as Bitmap
                                 };
            if (source.Tag is System.IO.FileSystemInfo)
            {
                returnNode.Path = ((System.IO.FileSystemInfo)source.Tag).FullName;
            }
            else if (source.Tag is FSNode)
            {
                return (FSNode)source.Tag;
            }
            return returnNode;
        }

        public static UltraTreeNode ToUltraTreeNode(this FSNode source)
        {
            var returnNode = new UltraTreeNode(source.Key, source.Caption);
            // Nodes captioned with the Loading text keep their own image, even when it is null, so
            // they never get the folder fallback.
            if (source.NodeImage != null ||source.Caption == ixleVanCommonStrings.Loading) 
            {
                returnNode.Override.NodeAppearance.Image = source.NodeImage;
            }
            else
            {
                returnNode.Override.NodeAppearance.Image = IconManager.GetBitmap(IconName.FolderSmall);
            }
            
            if (source.ExpandedNodeImage != null || source.Caption == ixleVanCommonStrings.Loading)
            {
                returnNode.Override.ExpandedNodeAppearance.Image = source.ExpandedNodeImage;
            }
            else
            {
                returnNode.Override.ExpandedNodeAppearance.Image = IconManager.GetBitmap(IconName.FolderOpenSmall);
            }
            // Children of each converted node are displayed sorted ascending.
            returnNode.Nodes.Override.Sort = SortType.Ascending;
            // Storing the source node here is what lets ToFSTreeNode recover the original FSNode.
            returnNode.Tag = source;
            return returnNode;
        }

        public static List<UltraTreeNode> ToUltraTreeNodeList(this List<FSNode> nodes)
        {
            var returnNodes = new List<UltraTreeNode>();
            foreach (FSNode node in nodes)
            {
                returnNodes.Add(node.ToUltraTreeNode());
            }
            return returnNodes;
        }

        public static void AddToUltraTree(this FSNode node, UltraTree parent)
        {
            node.ToUltraTreeNode().AddToUltraTree(parent.Nodes);
        }

        public static void AddToUltraTree(this FSNode node, UltraTreeNode parent)
        {
            node.ToUltraTreeNode().AddToUltraTree(parent.Nodes);
        }

        public static void AddToUltraTree(this UltraTreeNode child, UltraTreeNode parent)
        {
            child.AddToUltraTree(parent.Nodes);
        }

        public static void AddToUltraTree(this List<FSNode> nodeList, UltraTreeNode parent)
        {
            foreach (FSNode child in nodeList)
            {
                child.AddToUltraTree(parent);
            }
        }

        public static void AddToUltraTree(this List<UltraTreeNode> nodeList, TreeNodesCollection parent)
        {
            foreach (UltraTreeNode child in nodeList)
            {
                child.AddToUltraTree(parent);
            }
        }

        /// <summary>
        /// An ArgumentException from Add is swallowed, so that child is simply not added and the
        /// caller is not told.
        /// </summary>
        public static void AddToUltraTree(this UltraTreeNode child, TreeNodesCollection parentNodes)
        {
            try
            {
                parentNodes.Add(child);
            }
            catch (ArgumentException)
            {
            }
        }
    }
}
