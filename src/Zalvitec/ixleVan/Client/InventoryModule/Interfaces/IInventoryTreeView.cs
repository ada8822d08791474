using Infragistics.Win.UltraWinTree;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.InventoryModule.Interfaces
{
    /// <summary>
    /// Does not extend IBaseView, unlike most views here; UITree has no setter.
    /// </summary>
    public interface IInventoryTreeView
    {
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
        void SetState(ViewStates state);

        /// <summary>
        /// Used only by ManageInventory view.
        /// </summary>
        /// <param name="tipMessage"></param>
        void SetPartialLoadMessage(string tipMessage);
        /// <summary>
        /// Used only by AddConnectionWIzard
        /// </summary>
        /// <param name="tipMessage"></param>
        /// <param name="panelMessage"></param>
        void SetPartialLoadMessage(string tipMessage, string panelMessage);

        void ShowConnectionFailureMessage(string msg);

        /// <summary>
        /// A params array, so callers may pass any number of nodes, including none.
        /// </summary>
        void RenderRootNode(params InventoryNodeDTO[] drawnNodes);

        /// <summary>
        /// Updates a node that has been passed.
        /// </summary>
        /// <param name="node"></param>
        void UpdateNode(InventoryNodeDTO node);

        /// <summary>
        /// Adds new node to appropriate parent in tree. 
        /// </summary>
        /// <param name="node"></param>
        void AddNode(InventoryNodeDTO node);

        /// <summary>
        /// Adds new node to appropriate parent in tree. 
        /// </summary>
        /// <param name="node"></param>
        /// <param name="isDrawnVisible"></param>
        void AddNodeForVMView(InventoryNodeDTO node, bool isDrawnVisible);

        /// <summary>
        /// Removes node from tree
        /// </summary>
        /// <param name="node"></param>
        void RemoveNode(InventoryNodeDTO node);

        /// <summary>
        /// Only the node is passed; there is no separate destination argument.
        /// </summary>
        void MoveNode(InventoryNodeDTO node);

        /// <summary>
        /// Removes the root node from the tree
        /// </summary>
        /// <param name="node"></param>
        void RemoveRootNode(InventoryNodeDTO node);

        /// <summary>
        /// Expands all the nodes
        /// </summary>
        void ExpandAll();

        /// <summary>
        /// Collapses all the nodes
        /// </summary>
        void CollapseAll();

        /// <summary>
        /// Expands the tree to a specific level
        /// </summary>
        /// <param name="level"></param>
        void ExpandToLevel(int level);

        /// <summary>
        /// Overload that expands by a node rather than by a numeric level.
        /// </summary>
        void ExpandToLevel(InventoryNodeDTO newNode);

        /// <summary>
        /// Enables the buttons on the ActionPanel
        /// </summary>
        void EnableButtons();

        /// <summary>
        /// Same identification as IInventoryDirectoryView.SelectNode: object reference ID plus
        /// connection name.
        /// </summary>
        void SelectNode(string virtualizationObjectRefID, string connectionName);

        bool NodeExists(InventoryNodeDTO node);

        /// <summary>
        /// The flag decides whether the restore option is shown.
        /// </summary>
        void ShowRestoreOption(bool result);
    }
}
