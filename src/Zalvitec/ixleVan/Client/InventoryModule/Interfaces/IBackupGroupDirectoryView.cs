using System.ComponentModel;
using Infragistics.Win.UltraWinTree;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.InventoryModule.Items;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Client.InventoryModule.Interfaces
{
    /// <summary>
    /// View for BackupGroupDirectory
    /// </summary>
    public interface IBackupGroupDirectoryView
    {
        bool PhysicalGroup { get; set; }

        /// <summary>
        /// Returns the tree control used by the Directory View
        /// </summary>
        UltraTree UITree { get; }

        /// <summary>
        /// Resets the tree.  Cleans out the tree
        /// </summary>
        void Reset();

        /// <summary>
        /// Sets the current state for the action areas
        /// </summary>
        /// <param name="state"></param>


        /// <summary>
        /// Updates a node that has been passed.
        /// </summary>
        /// <param name="node"></param>

        /// <summary>
        /// Adds new node to appropriate parent in tree.
        /// </summary>
        /// <param name="node"></param>

        /// <summary>
        /// Adds new node to appropriate parent in tree.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="isDrawnVisible"></param>

        /// <summary>
        /// Removes node from tree
        /// </summary>
        /// <param name="node"></param>


        /// <summary>
        /// Removes the root node from the tree
        /// </summary>
        /// <param name="node"></param>
        void RemoveRootNode(BackupGroupDTO node);

        /// <summary>
        /// Expands all the nodes
        /// </summary>

        /// <summary>
        /// Collapses all the nodes
        /// </summary>

        /// <summary>
        /// Expands the tree to a specific level
        /// </summary>
        /// <param name="level"></param>


        /// <summary>
        /// Enables the buttons on the ActionPanel
        /// </summary>

        void SelectBackupGroupNode(BackupGroupDTO selected);



        void UpdateData(BindingList<BackupGroupTreeItem> repoRoot);

        /// <summary>
        /// Clears the Selection.
        /// </summary>
        /// <returns>false if Clear Details of the node got canceled.</returns>
        bool ClearSelection();

        void RemoveDatasourceBinding();
    }
}
