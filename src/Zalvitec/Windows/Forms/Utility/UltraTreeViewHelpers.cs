using System.Collections.Generic;
using Infragistics.Win.UltraWinTree;

namespace Zalvitec.Windows.Forms.Utility
{
    /// <summary>Helpers for the trees.</summary>
    public static class UltraTreeViewHelpers
    {
        /// <summary>Removes <paramref name="nodes"/> and all their descendants, disposing what the nodes carry.</summary>
        public static void DisposeAndRemoveChildNodes(TreeNodesCollection nodes)
        {
            var copy = new List<UltraTreeNode>();
            foreach (UltraTreeNode node in nodes)
                copy.Add(node);
            foreach (UltraTreeNode node in copy)
            {
                DisposeAndRemoveChildNodes(node.Nodes);
                var disposable = node.Tag as System.IDisposable;
                if (disposable != null)
                    disposable.Dispose();
                node.Tag = null;
            }
            nodes.Clear();
        }
    }
}
