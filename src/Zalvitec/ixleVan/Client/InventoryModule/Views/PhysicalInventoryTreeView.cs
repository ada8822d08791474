/*
 * Shows physical-machine inventory as a sorted Infragistics tree with a toolbar and a right-click
 * menu, and hands every data lookup and action to a PhysicalInventoryTreePresenter. Composite UI
 * injects the presenter through the Presenter property, which links the view back to it, and then
 * calls Initialize to load the first data and attach the visibility handlers. Each tree node's Tag
 * is a PhysicalInventoryNodeItem built by SetupNode; selection, button enabling, the context menu
 * and the tool actions all read that tag. Nodes are found either by root key or by the connection
 * name carried in the tag. Reset, SetState and SetPartialLoadMessage switch to the UI thread
 * themselves, and agent install and uninstall work runs on a background delegate while a modal
 * status box shows progress.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.FormattedLinkLabel;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinToolTip;
using Infragistics.Win.UltraWinTree;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.Logging;
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.Windows.Forms.Dialogs;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.DelegateLibrary;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.ixleVan.Client.InventoryModule.Presenters;
using Zalvitec.ixleVan.Client.InventoryModule.Properties;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.InventoryModule.Views
{
    /// <summary>
    /// Composite UI smart part. Its tools are looked up by string key in
    /// toolBarManagerInventoryDirectory, so the key constants below, the designer tool set and the
    /// ToolClick switch must stay in step.
    /// </summary>
    [SmartPart]
    public class PhysicalInventoryTreeView : UserControl
    {
        #region Private members

        /// <summary>
        /// Keyed by root tree node. GetConnectionIDNode asks the presenter to attach a connection
        /// only to root nodes that are not in this dictionary.
        /// </summary>
        private readonly Dictionary<UltraTreeNode, Guid> _preferedconnections =
            new Dictionary<UltraTreeNode, Guid>();

        #endregion

        /// <summary>
        /// Injected by Composite UI. Here it is used only to reach the controller when the Backup
        /// Group tool is clicked.
        /// </summary>
        [ServiceDependency] public ControlledWorkItem<ModuleController> WorkItem { get; set; }

        private PhysicalInventoryTreePresenter _presenter;

        /// <summary>
        /// These keys serve as toolbar tool keys and as case labels in toolBarManager1_ToolClick,
        /// so they must stay compile-time constants. The text shown to the user is replaced by
        /// localized captions in the constructor or in AddContextMenuButton. InventoryString is a
        /// key whose value differs from its visible caption.
        /// </summary>
        private const string ContextMenuPopupMenuToolString = "ContextMenuPopupMenuTool";
        private const string AddString = "Add";
        private const string PropertiesString = "Properties";
        private const string RemoveString = "Remove";
        /// <summary>
        /// Protected so derived views can refer to the same tool keys.
        /// </summary>
        protected const string RefreshString = "Refresh";
        private const string HostContextMenuItemString = "HostContextMenuItem";
        protected const string ExpandAllString = "Expand All";
        protected const string CollapseAllString = "Collapse All";
        private const string PhysicalMachineString = "Physical Machine";
        private const string BackupGroupString = "Backup Group";
        private const string BackupString = "Backup";
        private const string RestoreString = "Restore";
        private const string ViewHistoryString = "View History";
        private const string RemoveCredentialsString = "Remove Credentials";
        private const string ReinstallAgentString = "ReInstall Physical Client";
        private const string InstallAgentString = "Install Physical Client";
        private const string UninstallAgentString = "Uninstall Physical Client";
        private const string CredentialPropertiesString = "Credential Properties";
        private const string AddCredentialsString = "Add Credentials";
        private const string RefreshInventoryString = "Refresh Inventory";
        private const string ChangeTrackingString = "Change Tracking";
        private const string AddCredentialString = "Add Credential";
        private const string InventoryString = "InventoryViewSelection";
        
        /// <summary>
        /// The popup attached to the tree as its right-click menu in InitializeComponent.
        /// BuildContextMenu and ShowDefaultContextMenu clear and refill its Tools on each selection
        /// change.
        /// </summary>
        private readonly PopupMenuTool contextMenuPopupMenuTool;
        /// <summary>
        /// The designer's Add popup. ShowDefaultContextMenu reuses it as the first entry of the
        /// menu shown when nothing is selected.
        /// </summary>
        private readonly PopupMenuTool addInventoryItemPopupMenuTool;

        #region Designer members

        private System.ComponentModel.IContainer components;
        private Zalvitec.Windows.Forms.Controls.Panel panelInventory;
        public Zalvitec.Windows.Forms.Controls.Tree treeInventory;
        private Zalvitec.Windows.Forms.Controls.Label labelNoConnections;
        private Zalvitec.Windows.Forms.Controls.Panel panelInventoryRoot;
        private Zalvitec.Windows.Forms.Controls.Panel panelUnloaded;
        public Zalvitec.Windows.Forms.Controls.Panel panelConnectionFailed;
        public Zalvitec.Windows.Forms.Controls.PictureBox pictureBoxConnectionFailed;
        public Zalvitec.Windows.Forms.Controls.LinkLabel linkLabelClearFailure;
        public Zalvitec.Windows.Forms.Controls.Label labelConnectionFailure;
        public Zalvitec.Windows.Forms.Controls.Panel panelPartialLoading;
        public Zalvitec.Windows.Forms.Controls.PictureBox pictureBoxPartialLoading;
        public Zalvitec.Windows.Forms.Controls.Label labelPartialLoading;
        public Zalvitec.Windows.Forms.Controls.ToolBarManager toolBarManagerInventoryDirectory;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _InventoryTreeView_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _InventoryTreeView_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _InventoryTreeView_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _InventoryTreeView_Toolbars_Dock_Area_Bottom;
        public Zalvitec.Windows.Forms.Controls.ToolTipManager toolTipManagerInventory;

        #endregion

        /// <summary>
        /// InitializeComponent has to run first, because the two popup lookups and the caption
        /// calls below read tools that it registers in the manager's root Tools collection.
        /// </summary>
        public PhysicalInventoryTreeView()
        {
            InitializeComponent();
            // Indexing Tools by key returns the root tool definition. The cast throws if a tool
            // with that key is not a PopupMenuTool.
            contextMenuPopupMenuTool = (PopupMenuTool)toolBarManagerInventoryDirectory.Tools[ContextMenuPopupMenuToolString];
            addInventoryItemPopupMenuTool = (PopupMenuTool)toolBarManagerInventoryDirectory.Tools[AddString];
            labelNoConnections.Text = ixleVanCommonStrings.ThereAreNoInventoryItemsToShow;
            linkLabelClearFailure.Value = ixleVanCommonStrings.Clear;
            labelConnectionFailure.Text = ixleVanCommonStrings.ConnectionAttemptsFailed;
            labelPartialLoading.Text = ixleVanCommonStrings.PartialLoad;

            // Replaces the designer's English captions with localized text. Keys that are not yet
            // in the manager's Tools are skipped without error: RemoveCredentialsString,
            // RefreshInventoryString, CredentialPropertiesString and ChangeTrackingString are
            // added later by AddContextMenuButton, which sets their captions itself.
            FormatContextMenuButtonCaption(AddString, ixleVanCommonStrings.Add);
            FormatContextMenuButtonCaption(PropertiesString, ixleVanCommonStrings.Properties);
            FormatContextMenuButtonCaption(RemoveString, ixleVanCommonStrings.Remove);
            FormatContextMenuButtonCaption(RefreshString, ixleVanCommonStrings.Refresh);
            FormatContextMenuButtonCaption(ExpandAllString, ixleVanCommonStrings.ExpandAll);
            FormatContextMenuButtonCaption(CollapseAllString, ixleVanCommonStrings.CollapseAll);
            FormatContextMenuButtonCaption(PhysicalMachineString, ixleVanCommonStrings.ConnectionTypePhysicalMachineFriendlyName);
            FormatContextMenuButtonCaption(BackupGroupString, ixleVanCommonStrings.BackupGroup);
            FormatContextMenuButtonCaption(BackupString, ixleVanCommonStrings.Backup);
            FormatContextMenuButtonCaption(ViewHistoryString, ixleVanCommonStrings.ViewHistory);
            FormatContextMenuButtonCaption(RemoveCredentialsString, ixleVanCommonStrings.RemoveCredentials);
            FormatContextMenuButtonCaption(RefreshInventoryString, ixleVanCommonStrings.RefreshInventory);
            FormatContextMenuButtonCaption(CredentialPropertiesString, ixleVanCommonStrings.CredentialProperties);
            FormatContextMenuButtonCaption(ChangeTrackingString, ixleVanCommonStrings.ChangeTracking);
            FormatContextMenuButtonCaption(InventoryString, ixleVanCommonStrings.Inventory);
            // Ascending sort on the tree. InsertRootNodeProperly still calls RefreshSort after
            // each new root, and InsertChildNodeProperly places children in order by hand.
            treeInventory.Override.Sort = Infragistics.Win.UltraWinTree.SortType.Ascending;
        }

        #region Base Class Override Methods

        /// <summary>
        /// [CreateNew] makes the container build a new presenter for each view. The setter assigns
        /// View right away, so a null value throws.
        /// </summary>
        [CreateNew]
        public PhysicalInventoryTreePresenter Presenter
        {
            get { return _presenter; }
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        /// <summary>
        /// Composite UI calls this after injection, so _presenter is already set. Refresh is
        /// enabled only if InitializeView produced root nodes. The visibility handlers are attached
        /// after that call, so visibility changes made during it do not reach them.
        /// </summary>
        [InjectionMethod]
        public void Initialize()
        {
            _presenter.InitializeView();
            EnableRefreshButton(treeInventory.Nodes.Count > 0);
            treeInventory.VisibleChanged += treeInventory_VisibleChanged;
            panelUnloaded.VisibleChanged += panelUnloaded_VisiblityChanged;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The setter casts to the Zalvitec Tree type, so passing a plain UltraTree throws
        /// InvalidCastException.
        /// </summary>
        public UltraTree UITree
        {
            get { return treeInventory; }
            set { treeInventory = (Tree)value; }
        }

        /// <summary>
        /// May be called from any thread and re-enters itself on the UI thread through Invoke.
        /// </summary>
        public void Reset()
        {
            if (InvokeRequired)
            {
                Invoke((EmptyDelegate) Reset);
                return;
            }
            // BeforeSelect is switched off while the nodes are cleared, so removing a selected
            // node raises no selection-change events. The presenter is then told directly that
            // nothing is selected, and the event is switched back on.
            treeInventory.EventManager.SetEnabled(TreeEventIds.BeforeSelect, false);
            treeInventory.Nodes.Clear();
            _presenter.OnPhysicalInventoryNodeSelectedChanged();
            treeInventory.EventManager.SetEnabled(TreeEventIds.BeforeSelect, true);
        }

        /// <summary>
        /// Each node is passed with a null parent, so RenderTree makes every one a root. The tree
        /// is repainted once more after the loop.
        /// </summary>
        public virtual void RenderRootNode(params IInventoryNode[] drawnNodes)
        {
            foreach (IInventoryNode drawnNode in drawnNodes)
            {
                RenderTree(drawnNode, null);
            }
            treeInventory.Refresh();
        }

        /// <summary>
        /// Delegate type that lets SetState marshal itself to the UI thread with its argument.
        /// </summary>
        protected delegate void SetStateDelegate(ViewStates state);

        /// <summary>
        /// Chooses which panels are visible and which buttons are enabled for a load state,
        /// switching to the UI thread first. Refreshing only shows the partial-loading panel and
        /// leaves the tree and unloaded panels as they were. A value with no case changes nothing.
        /// NoconnectionRegistered tells the presenter that nothing is selected, and showing
        /// panelUnloaded can also fire panelUnloaded_VisiblityChanged, which does the same.
        /// </summary>
        public void SetState(ViewStates state)
        {
            if (InvokeRequired)
            {
                Invoke(new SetStateDelegate(SetState), state);
                return;
            }
            switch (state)
            {
                case ViewStates.NoconnectionRegistered:
                    EnableAddButton(true);
                    panelInventory.Visible = false;
                    panelUnloaded.Visible = true;
                    panelPartialLoading.Visible = false;
                    _presenter.OnPhysicalInventoryNodeSelectedChanged();
                    break;
                case ViewStates.NormalLoaded:
                    EnableAddButton(true);
                    panelInventory.Visible = true;
                    panelUnloaded.Visible = false;
                    panelPartialLoading.Visible = false;
                    EnableRefreshButton(true);
                    break;
                case ViewStates.Refreshing:
                    EnableAddButton(false);
                    panelPartialLoading.Visible = true;
                    EnableRefreshButton(false);
                    break;
                case ViewStates.Loading:
                    EnableAddButton(false);
                    panelInventory.Visible = true;
                    panelUnloaded.Visible = false;
                    panelPartialLoading.Visible = true;
                    EnableRefreshButton(false);
                    break;
            }
        }

        /// <summary>
        /// Uses the localized "loading inventory" text for the panel and puts the given detail text
        /// in the tooltip.
        /// </summary>
        public virtual void SetPartialLoadMessage(string tipMessage)
        {
            SetPartialLoadMessage(tipMessage, ixleVanCommonStrings.LoadingInventory);
        }
        /// <summary>
        /// The short panelMessage goes on the label, and the longer tipMessage appears as an info
        /// balloon on hover. The call switches to the UI thread first.
        /// </summary>
        public virtual void SetPartialLoadMessage(string tipMessage, string panelMessage)
        {
            if (InvokeRequired)
            {
                Invoke(new Action<string, string>(SetPartialLoadMessage), tipMessage, panelMessage);
                return;
            }
            labelPartialLoading.Text = panelMessage;
            toolTipManagerInventory.SetUltraToolTip(labelPartialLoading, new UltraToolTipInfo(tipMessage,
                                                                                                        ToolTipImage.Info, ixleVanCommonStrings.ConnectionsLoading,
                                                                                                        DefaultableBoolean.True));
        }

        /// <summary>
        /// The same error balloon goes on the panel, the icon and the label, so hovering anywhere
        /// on the failure strip shows it. Unlike SetState it does not marshal with Invoke, so
        /// callers must already be on the UI thread. linkClearFailure_LinkClicked removes these
        /// three tooltips again.
        /// </summary>
        public virtual void ShowConnectionFailureMessage(string msg)
        {
            toolTipManagerInventory.SetUltraToolTip(panelConnectionFailed, new UltraToolTipInfo(msg, ToolTipImage.Error, ixleVanCommonStrings.ConnectionFailures,
                                                                                                         DefaultableBoolean.True));
            toolTipManagerInventory.SetUltraToolTip(pictureBoxConnectionFailed, new UltraToolTipInfo(msg, ToolTipImage.Error, ixleVanCommonStrings.ConnectionFailures,
                                                                                                         DefaultableBoolean.True));
            toolTipManagerInventory.SetUltraToolTip(labelConnectionFailure, new UltraToolTipInfo(msg, ToolTipImage.Error, ixleVanCommonStrings.ConnectionFailures,
                                                                                                         DefaultableBoolean.True));
            panelConnectionFailed.Visible = true;
        }

        /// <summary>
        /// Searches each root subtree depth-first through the static FindNodeByConnectionName and
        /// rebuilds the first match with SetupNode, which replaces its tag, images and text. A null
        /// node or no match is a no-op.
        /// </summary>
        public virtual void UpdateNode(IInventoryNode node)
        {
            UltraTreeNode n = null;
            if (node == null)
                return;

            //Get the first node...
            foreach (UltraTreeNode tn in treeInventory.Nodes)
            {
                n = FindNodeByConnectionName(node.ConnectionName, tn);
                if (n != null)
                    break;
            }
            if (n == null)
                return;
            SetupNode(node, n);
            treeInventory.Refresh();
        }

        /// <summary>
        /// Public entry point. It always adds the node as a root through the protected overload.
        /// </summary>
        public virtual void AddNode(IInventoryNode node)
        {
            AddNode(node, null);
        }

        /// <summary>
        /// Uses the same depth-first search as UpdateNode and removes the match along with its
        /// children. The Refresh and View buttons then follow the number of roots left; for
        /// example, removing the last root disables both. If nothing matches, nothing changes.
        /// </summary>
        public void RemoveNode(IInventoryNode node)
        {
            UltraTreeNode foundNode = null;
            foreach (UltraTreeNode tn in treeInventory.Nodes)
            {
                foundNode = FindNodeByConnectionName(node.ConnectionName, tn);
                if (foundNode != null)
                {
                    break;
                }
            }
            if (foundNode == null)
                return;
            foundNode.Remove();
            treeInventory.Refresh();
            EnableRefreshButton(treeInventory.Nodes.Count > 0);
            EnableViewButton(treeInventory.Nodes.Count > 0);
        }

        /// <summary>
        /// Finds nodes by connection name, detaches the first one from its parent and reinserts it
        /// in text order with InsertChildNodeProperly.
        /// </summary>
        public void MoveNode(IInventoryNode node)
        {
            UltraTreeNode nodeToMove = null;
            UltraTreeNode nodeToMoveTo = null;
            foreach (UltraTreeNode n in treeInventory.Nodes)
            {
                nodeToMove = FindNodeByConnectionName(node.ConnectionName, n);
                if (nodeToMove != null)
                    break;
            }
            foreach (UltraTreeNode n in treeInventory.Nodes)
            {
                nodeToMoveTo = FindNodeByConnectionName(node.ConnectionName, n);
                if (nodeToMoveTo != null)
                    break;
            }
            if (nodeToMove == null || nodeToMoveTo == null)
                return;
            nodeToMove.Parent.Nodes.Remove(nodeToMove);
            InsertChildNodeProperly(nodeToMoveTo, nodeToMove);
            treeInventory.Refresh();
        }

        /// <summary>
        /// Expands every node in the tree, at every level.
        /// </summary>
        public void ExpandAll()
        {
            treeInventory.ExpandAll();
        }
        /// <summary>
        /// Collapses each root together with all of its descendants.
        /// </summary>
        public void CollapseAll()
        {
            foreach (UltraTreeNode node in treeInventory.Nodes)
            {
                node.CollapseAll();
                    var tag = node.Tag as PhysicalInventoryNodeItem;
                    if (tag != null)
                    {
                        if (!(tag.NodeDTO is PhysicalMachineInventoryNodeDTO))
                        {
                            node.CollapseAll();
                        }
                    }
               
            }
        }

        public virtual void ExpandToLevel(int level)
        {
            treeInventory.ExpandToNodeLevel(treeInventory.Nodes, level);
        }

        /// <summary>
        /// Expands the whole subtree of the first node whose tag carries the new node's connection
        /// name. If nothing matches, nothing happens.
        /// </summary>
        public virtual void ExpandToLevel(IInventoryNode newNode)
        {
            UltraTreeNode nodeToMoveTo = null;
            foreach (UltraTreeNode n in treeInventory.Nodes)
            {
                nodeToMoveTo = FindNodeByConnectionName(newNode.ConnectionName, n);
                if (nodeToMoveTo != null)
                    break;
            }
            if (nodeToMoveTo == null)
                return;
            nodeToMoveTo.ExpandAll();
        }

        /// <summary>
        /// With a selection, uses the tag of the first selected node; a tag that is not a
        /// PhysicalInventoryNodeItem leaves the buttons unchanged. With no selection, Properties
        /// and Remove are disabled and Add keeps its current state.
        /// </summary>
        public void EnableButtons()
        {
            if (treeInventory.SelectedNodes.Count >= 1)
            {
                PhysicalInventoryNodeItem node = GetSelectedNode();

                if (node != null)
                {
                    EnableButtons(node);
                }
            }
            else
            {
                EnablePropertiesButton(false);
                EnableRemoveButton(false);
            }
        }

        /// <summary>
        /// Looks only among root nodes, by key. If there is no match and the tree is not empty, the
        /// first root is selected instead, which raises AfterSelect. An empty tree is left
        /// unchanged.
        /// </summary>
        public virtual void SelectNode(string connectionName)
        {
            UltraTreeNode foundNode = FindNodeByConnectionName(connectionName);
            if (foundNode != null)
            {
                foundNode.Selected = true;
               if (foundNode.Nodes != null && foundNode.Nodes.Count == 0 && foundNode.Parent != null)
                   foundNode.Parent.ExpandAll();
            }
            else if (treeInventory.Nodes.Count > 0)
            {
                treeInventory.Nodes[0].Selected = true;
                
            }
        }

        /// <summary>
        /// Matches only the root collection, by node key. AddNode uses the connection name as that
        /// key. The static overload instead searches tag connection names recursively.
        /// </summary>
        private UltraTreeNode FindNodeByConnectionName(string connectionName)
        {
            bool containsConnection = treeInventory.Nodes.Contains(connectionName);
            if (containsConnection)
            {
                return treeInventory.Nodes[connectionName];
            }
            return null;
        }

        /// <summary>
        /// True only when a root node's key equals the connection name. Child nodes are not
        /// checked.
        /// </summary>
        public virtual bool NodeExists(IInventoryNode node)
        {
            UltraTreeNode foundNode = FindNodeByConnectionName(node.ConnectionName);
            return foundNode != null;
        }

        public void AddLicense(string host)
        {
        }

        public void RemoveLicense(string host)
        {
        }

        /// <summary>
        /// Walks up by recursion until it reaches the root; a grandchild, for example, goes to its
        /// parent, then to the root. For a root that is not in _preferedconnections and has a
        /// PhysicalInventoryNodeItem tag, it first asks the presenter to set the connection on that
        /// tag, then returns the root.
        /// </summary>
        internal UltraTreeNode GetConnectionIDNode(UltraTreeNode node)
        {
            if (node.Parent == null)
            {
                var tag = node.Tag as PhysicalInventoryNodeItem;
                if (!_preferedconnections.ContainsKey(node))
                {
                    if (tag != null)
                    {
                        Presenter.SetConnectionOnNode(tag);
                    }
                }
                return node;
            }
            return GetConnectionIDNode(node.Parent);
        }

        #endregion

        #region Protected Methods

        /// <summary>
        /// Depth-first, pre-order search: the node itself is checked first, then each child in
        /// turn. A node whose tag is not a PhysicalInventoryNodeItem returns null, and its children
        /// are not searched. The comparison is exact string Equals, so case matters, and the tag's
        /// ConnectionName must not be null.
        /// </summary>
        protected static UltraTreeNode FindNodeByConnectionName(string connectionName, UltraTreeNode node)
        {
            if (node == null)
            {
                return null;
            }
            if (!(node.Tag is PhysicalInventoryNodeItem))
            {
                return null;
            }

            if (((PhysicalInventoryNodeItem)node.Tag).NodeDTO.ConnectionName.Equals(connectionName))
            {
                return node;
            }

            //Else iterate through the children, and find it there.
            foreach (UltraTreeNode tn in node.Nodes)
            {
                UltraTreeNode foundTn = FindNodeByConnectionName(connectionName, tn);
                if (foundTn != null)
                    return foundTn;
            }
            return null;
        }

        /// <summary>
        /// Renders only this node, not its children. It becomes a root when there is no parent, or
        /// when it is a client connection in the Disconnected state (&amp;&amp; binds tighter than
        /// ||). Otherwise it is appended at the end of the parent's children without ordering.
        /// </summary>
        protected virtual void RenderTree(IInventoryNode node, UltraTreeNode parentNode)
        {
            UltraTreeNode newNode = new UltraTreeNode(node.Name);
            SetupNode(node, newNode);
            if (parentNode == null || node is IInventoryClientConnection && ((IInventoryClientConnection)node).LocalConnectionState == ClientConnectionState.Disconnected)
            {
                InsertRootNodeProperly(newNode);
            }
            else
            {
                parentNode.Nodes.Add(newNode);
            }
            treeInventory.Refresh();
        }

        /// <summary>
        /// Builds a new PhysicalInventoryNodeItem on every call, so the tag, text and icons always
        /// reflect the latest DTO. dtoNode is cast to PhysicalMachineInventoryNodeDTO to look up
        /// licensed features, so other node types throw InvalidCastException.
        /// </summary>
        protected virtual void SetupNode(IInventoryNode dtoNode, UltraTreeNode treeNode)
        {
            var normImage = InventoryTreePresenter.GetNormalNodeImage(dtoNode, true);
            PhysicalInventoryNodeItem nodeItem = new PhysicalInventoryNodeItem(dtoNode);

            treeNode.Text = dtoNode.Name;
            // Left images are cleared before the item's images are added, so repeated calls from
            // UpdateNode do not stack icons.
            treeNode.LeftImages.Clear();

            if (normImage != null)
                treeNode.Override.NodeAppearance.Image = normImage;
            //Have to do this because the inventory "NODE" is not the node that has the credentials.
            PhysicalMachineConnectionDTO connection = _presenter.GetHostConnection(dtoNode.ConnectionName);
            // Licensed features are keyed by connection name together with the host name in its
            // Unicode form.
            nodeItem.LicensedFeatures = _presenter.GetLicensedFeatures(dtoNode.ConnectionName, ((PhysicalMachineInventoryNodeDTO)dtoNode).GetUnicodeHostName(dtoNode.ConnectionName) );
            if (connection != null)
            {
                // Host is replaced with its Unicode form before the connection is stored on the
                // tag. EnableButtons later passes that Host to IsBackingUpPhysicalMachine.
                connection.Host = connection.UnicodeHost();
                nodeItem.HostConnectionDTO = connection;
            }
            treeNode.LeftImages.Add(nodeItem.Images);
            // Font and colour are reset so the node is drawn with default black text each time it
            // is set up.
            treeNode.Override.NodeAppearance.FontData.Reset();
            treeNode.Override.NodeAppearance.ForeColor = Color.Black;
            treeNode.Tag = nodeItem;
        }

        /// <summary>
        /// Returns a list with at most one entry: the host connection of the single selected node.
        /// Zero or several selected nodes, or a node with no host connection, give an empty list.
        /// The Properties tool passes this list to EditConnections.
        /// </summary>
        public virtual List<WebServiceConnectionDTO> GetSelectedConnectionInfos()
        {
            List<WebServiceConnectionDTO> list = new List<WebServiceConnectionDTO>();
            if (treeInventory.SelectedNodes.Count == 1)
            {
                PhysicalInventoryNodeItem node = GetSelectedNode();
                if (node != null && node.HostConnectionDTO != null)
                    list.Add(node.HostConnectionDTO);
            }
            return list;
        }

        /// <summary>
        /// Add is always enabled. Properties and Remove need a host connection on the node and no
        /// backup running on that host. node must not be null.
        /// </summary>
        public void EnableButtons(PhysicalInventoryNodeItem node)
        {
            EnableAddButton(true);
            if (node.HostConnectionDTO == null)
            {
                EnablePropertiesButton(false);
                EnableRemoveButton(false);
                return;
            }

            bool isNotBackingUp = !_presenter.IsBackingUpPhysicalMachine(node.HostConnectionDTO.Host);
            EnablePropertiesButton(isNotBackingUp);
            EnableRemoveButton(isNotBackingUp);
        }

        #endregion

        #region Private Methods

        #region Button Enable / Disable

        /// <summary>
        /// Enabling goes through SharedProps, so every instance of this key, on the toolbar or in a
        /// menu, changes together.
        /// </summary>
        private void EnableAddButton(bool enable)
        {
            toolBarManagerInventoryDirectory.Tools[AddString].SharedProps.Enabled = enable;
        }

        private void EnablePropertiesButton(bool enable)
        {
            toolBarManagerInventoryDirectory.Tools[PropertiesString].SharedProps.Enabled = enable;
        }

        private void EnableRemoveButton(bool enable)
        {
            toolBarManagerInventoryDirectory.Tools[RemoveString].SharedProps.Enabled = enable;
        }

        private void EnableRefreshButton(bool enable)
        {
            toolBarManagerInventoryDirectory.Tools[RefreshString].SharedProps.Enabled = enable;
        }

        private void EnableViewButton(bool enable)
        {
            toolBarManagerInventoryDirectory.Tools[InventoryString].SharedProps.Enabled = enable;
        }

        #endregion

        #region General

        /// <summary>
        /// Client connections are disconnected when their LocalConnectionState is Disconnected,
        /// virtual machine nodes when their ConnectionState is Disconnected. Any other node type
        /// counts as connected.
        /// </summary>
        private static bool IsNodeDisconnected(IInventoryNode node)
        {
            if (node is IInventoryClientConnection)
                return ((IInventoryClientConnection) node).LocalConnectionState == ClientConnectionState.Disconnected;
            return node is VirtualMachineNodeDTO && ((VirtualMachineNodeDTO) node).ConnectionState == VirtualMachineConnectionStateTypes.Disconnected;
        }

        /// <summary>
        /// Finds the index of the first child whose Text sorts after the new node, using
        /// culture-aware CompareTo, and inserts there. Example: children "alpha", "delta" and new
        /// "charlie": "alpha" compares lower, so index becomes 1; "delta" compares higher, so the
        /// loop stops and the node goes in at index 1. Equal text goes after the existing entries.
        /// </summary>
        protected virtual void InsertChildNodeProperly(UltraTreeNode nodeToInsertInto, UltraTreeNode nodeToInsert)
        {
            //This code gets around the sorting bug in Infragistics
            //Find the index of the new node in the exising nodes and insert it there.
            //This is a bit ineffective, but it works.
            int index = 0;
            foreach (UltraTreeNode node in nodeToInsertInto.Nodes)
            {
                if (node.Text.CompareTo(nodeToInsert.Text) >= 1)
                    break;
                index++;
            }
            nodeToInsertInto.Nodes.Insert(index, nodeToInsert);
        }

        /// <summary>
        /// The tag must already be set by SetupNode, otherwise this throws. If a root already has a
        /// key equal to the new node's Text, only that root's tag is replaced and the new node is
        /// dropped, keeping the existing node's text and images. Otherwise the node is added and
        /// the roots are sorted again.
        /// </summary>
        protected virtual void InsertRootNodeProperly(UltraTreeNode newRoot)
        {
            PhysicalInventoryNodeItem tag = newRoot.Tag as PhysicalInventoryNodeItem;
            if (tag == null)
            {
                throw new Exception("null node added");
            }
            UltraTreeNode node = treeInventory.GetNodeByKey(newRoot.Text);
            if (node != null)
            {
                ((UltraTreeNode) treeInventory.GetNodeByKey(newRoot.Text)).Tag = tag;
                return;
            }
            treeInventory.Nodes.Add(newRoot);
            treeInventory.RefreshSort();
        }

        /// <summary>
        /// The node is created with its connection name as both key and text. SetupNode then
        /// changes the text to the display name, but the key stays, which is what
        /// FindNodeByConnectionName(string) matches.
        /// </summary>
        protected virtual void AddNode(IInventoryNode node, UltraTreeNode foundNode)
        {
            UltraTreeNode newTreeNode = new UltraTreeNode(node.ConnectionName, node.ConnectionName);
            SetupNode(node, newTreeNode);
            InsertRootNodeProperly(newTreeNode);
            treeInventory.Refresh();
        }

        /// <summary>
        /// Looks only at the first selected node. Returns null when nothing is selected or when its
        /// tag is a different type.
        /// </summary>
        private PhysicalInventoryNodeItem GetSelectedNode()
        {
            PhysicalInventoryNodeItem tagNode = null;
            if (treeInventory.SelectedNodes.Count > 0)
            {
                tagNode = treeInventory.SelectedNodes[0].Tag as PhysicalInventoryNodeItem;
            }
            return tagNode;
        }

        #endregion

        #region Event Handlers

        /// <summary>
        /// Showing the unloaded panel means no tree is on screen, so the presenter is told that
        /// nothing is selected.
        /// </summary>
        private void panelUnloaded_VisiblityChanged(object sender, EventArgs e)
        {
            if (panelUnloaded.Visible)
                _presenter.OnPhysicalInventoryNodeSelectedChanged();
        }

        /// <summary>
        /// When the tree becomes visible again, the current selection is sent to the presenter
        /// again: an empty array when nothing is selected, otherwise the first selected node's DTO.
        /// A selected node's tag must be a PhysicalInventoryNodeItem, because it is cast directly.
        /// </summary>
        private void treeInventory_VisibleChanged(object sender, EventArgs e)
        {
            if (treeInventory.Visible)
                _presenter.OnPhysicalInventoryNodeSelectedChanged(treeInventory.SelectedNodes.Count == 0 ? new IInventoryNode[0] : new IInventoryNode[] { ((PhysicalInventoryNodeItem)treeInventory.SelectedNodes[0].Tag).NodeDTO });
        }

        /// <summary>
        /// Undoes ShowConnectionFailureMessage: removes the three tooltips, hides the strip and has
        /// the presenter drop its stored failure messages.
        /// </summary>
        private void linkClearFailure_LinkClicked(object sender, Infragistics.Win.FormattedLinkLabel.LinkClickedEventArgs e)
        {
            toolTipManagerInventory.ResetUltraToolTip(panelConnectionFailed);
            toolTipManagerInventory.ResetUltraToolTip(labelConnectionFailure);
            toolTipManagerInventory.ResetUltraToolTip(pictureBoxConnectionFailed);
            panelConnectionFailed.Visible = false;
            _presenter.ClearConnectionFailureMessages();
        }

        /// <summary>
        /// Acts only when exactly one or zero nodes are newly selected; a selection of several is
        /// ignored. A single node is sent to the presenter, updates the buttons and rebuilds the
        /// context menu for that node. An empty selection clears the presenter's selection and
        /// restores the default menu.
        /// </summary>
        internal virtual void treeInventory_AfterSelect(object sender, SelectEventArgs e)
        {
            if (e.NewSelections.Count == 1)
            {
                PhysicalInventoryNodeItem[] selected = new PhysicalInventoryNodeItem[e.NewSelections.Count];
                for (int i = 0; i < selected.Length; i++)
                {
                    selected[i] = e.NewSelections[i].Tag as PhysicalInventoryNodeItem;
                }
                _presenter.OnPhysicalInventoryNodeSelectedChanged(Array.ConvertAll(selected, delegate(PhysicalInventoryNodeItem i) { return i.NodeDTO; }));
                EnableButtons(selected[0]);
                BuildContextMenu(selected[0]);
            }
            else if (e.NewSelections.Count == 0)
            {
                _presenter.OnPhysicalInventoryNodeSelectedChanged();
                ShowDefaultContextMenu(true);
            }
        }

        /// <summary>
        /// Assumes the Click arguments are MouseEventArgs. On a right click it opens the context
        /// menu over the empty-view label and disables Refresh, since the view has nothing to
        /// refresh.
        /// </summary>
        internal virtual void labelNoConnections_Click(object sender, EventArgs e)
        {
            if (((MouseEventArgs) e).Button == MouseButtons.Right)
            {
                contextMenuPopupMenuTool.ShowPopup();
                FormatContextMenuButtonEnabledState(RefreshString, false);
            }
        }

        /// <summary>
        /// On a right click the current selection is cleared, then the node under the cursor is
        /// selected. That raises AfterSelect, which rebuilds the menu for the node before the menu
        /// opens. If nothing was selected beforehand, the default menu is installed first. A left
        /// click on a node starts a drag that carries a clone, so the node in the tree is not the
        /// drag payload.
        /// </summary>
        internal virtual void OnTreeInventory_MouseDown(object sender, MouseEventArgs e)
        {
            Tree tree = sender as Tree;
            if (tree == null)
                return;

            if (e.Button == MouseButtons.Right)
            {
                if (tree.SelectedNodes != null && tree.SelectedNodes.Count > 0)
                {
                    foreach (UltraTreeNode treeNode in tree.SelectedNodes)
                    {
                        treeNode.Selected = false;
                    }
                }
                else
                    ShowDefaultContextMenu(true);

                UltraTreeNode treeNode2 = tree.GetNodeFromPoint(e.X, e.Y);
                if (treeNode2 != null)
                {
                    treeNode2.Selected = true;
                }
            }
            else if (e.Button == MouseButtons.Left)
            {
                UltraTreeNode treeNode = tree.GetNodeFromPoint(e.X, e.Y);
                if (treeNode != null)
                {
                    UltraTreeNode dragObject = (UltraTreeNode)treeNode.Clone();
                    tree.DoDragDrop(dragObject, DragDropEffects.All);
                }
            }
        }

        /// <summary>
        /// The designer wires this handler; it forwards to the internal virtual version so derived
        /// views can override the behaviour.
        /// </summary>
        private void treeInventory_MouseDown(object sender, MouseEventArgs e)
        {
            OnTreeInventory_MouseDown(sender, e);
        }

        /// <summary>
        /// Host menu items have keys ending in HostContextMenuItemString, and their caption is
        /// taken as the host address for AddCredential. Every other key goes through the switch:
        /// Remove and RemoveCredentials both call RemoveConnection, and Refresh and
        /// RefreshInventory both refresh. Keys without a case, such as Restore, do nothing.
        /// </summary>
        private void toolBarManager1_ToolClick(object sender, ToolClickEventArgs e)
        {
            if (e.Tool.Key.Contains(HostContextMenuItemString))
            {
                AddCredential(e.Tool.SharedProps.Caption);
                return;
            }
            switch (e.Tool.Key)
            {
                case ExpandAllString:
                    ExpandAll();
                    break;
                case CollapseAllString:
                    CollapseAll();
                    break;
                case RefreshString:
                    _presenter.RefreshInventory();
                    break;
                case PhysicalMachineString:
                    _presenter.OnAddPhysicalMachineConnection();
                    break;
                case BackupGroupString:
                WorkItem.Controller.AddBackupGroupHandler(this, new DataEventArgs<bool>(true));
                break;
                case PropertiesString:
                    _presenter.EditConnections(GetSelectedConnectionInfos());
                    break;
                case RemoveString:
                    RemoveConnection();
                    break;
                case BackupString:
                    BackupNode();
                    break;
                case ViewHistoryString:
                    ViewHistory();
                    break;
                case RemoveCredentialsString:
                    RemoveConnection();
                    break;
                case UninstallAgentString:
                    AgentAction(ixleVanCommonStrings.UninstallAgent);
                    break;
                case InstallAgentString:
                    AgentAction(ixleVanCommonStrings.InstallAgent);
                    break;
                case ReinstallAgentString:
                    AgentAction(ixleVanCommonStrings.ReInstallAgent);
                    break;
                    case CredentialPropertiesString:
                    CredentialProperties();
                    break;
                    case AddCredentialsString:
                    AddCredentials();
                    break;
                    case RefreshInventoryString:
                    _presenter.RefreshInventory();
                    break;
            }
        }

        /// <summary>
        /// Runs only for a selected physical-machine node that has a host connection. The work runs
        /// asynchronously through BeginInvoke while ShowDialog blocks this thread. AgentDelegate
        /// closes the box on success, which ends ShowDialog, and the using block then disposes it.
        /// If ShowDialog throws, the box is closed and the exception is rethrown.
        /// </summary>
        private void AgentAction(string action)
        {
            var node = GetSelectedNode();
            if (node != null && node.NodeDTO is PhysicalMachineInventoryNodeDTO &&
                node.HostConnectionDTO != null)
            {
                // A 350 by 175 status box whose title is the action text with two leading spaces.
                using (StatusBox statusBox = new StatusBox(String.Empty, 350, 175) { Text = String.Format("  {0}", action) })
                {
                    statusBox.ClearStatusMessages();
                    // Because the work runs in a separate delegate, closing this window does not
                    // stop it; this first message tells the user so.
                    statusBox.UpdateStatusMessageWithClose(Guid.NewGuid(), null,
                                                           ixleVanCommonStrings.CloseThisWindowToContinueInTheBackground);
                    statusBox.UpdateStatusMessageWithClose(Guid.NewGuid(), Properties.Resources.ConnectedGreen16x16,
                                                           ixleVanCommonStrings.Connecting);

                    var tdel =
                        new TripleArgumentDelegate<PhysicalInventoryNodeItem, string, StatusBox>(AgentDelegate);
                    tdel.BeginInvoke(node, action, statusBox, null, null);
                    try
                    {
                        statusBox.ShowDialog();
                    }
                    catch (Exception ex)
                    {
                        StatusBoxClose(statusBox);
                        throw ex;
                    }
                }
            }
        }

        /// <summary>
        /// Uninstall runs when the action is uninstall, or when the presenter reports that an agent
        /// can be uninstalled, so install and reinstall first remove an existing agent. After that,
        /// uninstall disables the node's jobs; install and reinstall install the agent. Example:
        /// reinstall with an agent that can be uninstalled gives uninstall, then install, then an
        /// inventory refresh. On failure the error is logged and shown in the box, and the box
        /// stays open.
        /// </summary>
        private void AgentDelegate(PhysicalInventoryNodeItem node, string action, StatusBox statusBox)
        {
            try
            {
                // The action is compared with the same localized strings that ToolClick passed in,
                // so the equality holds whatever the UI language.
                if (action == ixleVanCommonStrings.UninstallAgent ||
                    _presenter.CanUninstallPhysicalAgent(node.HostConnectionDTO))
                {
                    statusBox.UpdateStatusMessageWithClose(Guid.NewGuid(), Properties.Resources.ConnectionRemove16x16, ixleVanCommonStrings.Uninstalling);
                    _presenter.UninstallPhysicalAgent(node.HostConnectionDTO);
                }
                if (action == ixleVanCommonStrings.UninstallAgent)
                {
                    statusBox.UpdateStatusMessageWithClose(Guid.NewGuid(), Properties.Resources.JobAdd16x16, ixleVanCommonStrings.DisablingJobs);
                    _presenter.DisableJobs(node);
                }
                else
                {
                    statusBox.UpdateStatusMessageWithClose(Guid.NewGuid(), Properties.Resources.ConnectionAdd16x16, ixleVanCommonStrings.Installing);
                    _presenter.InstallPhysicalAgent(node.HostConnectionDTO);
                }
                statusBox.UpdateStatusMessageWithClose(Guid.NewGuid(), Properties.Resources.PhysicalHost16x16, String.Format(ixleVanCommonStrings.TaskReload, "..."));
                _presenter.RefreshInventory();
                StatusBoxClose(statusBox);
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("Error attempting to {0}: {1}", action, ex.Message);
                Logger.Get().WriteError(ex);
                statusBox.ShowErrorMessage(ex.Message);
            }
        }

        /// <summary>
        /// Any exception from Close is swallowed. In AgentDelegate this keeps a failed close on the
        /// success path from sending it into the error branch.
        /// </summary>
        private void StatusBoxClose(StatusBox statusBox)
        {
            try
            {
                statusBox.Close();
            }
            catch { }

        }

        /// <summary>
        /// Cancels the toolbar list dropdown on every request, so users cannot show or hide
        /// toolbars from it.
        /// </summary>
        private void toolBarManagerInventoryDirectory_BeforeToolbarListDropdown(object sender, BeforeToolbarListDropdownEventArgs e)
        {
            e.Cancel = true;
        }

        #endregion

        #region Context Menu related Methods

        /// <summary>
        /// Rebuilds the menu only for physical-machine nodes; for other tags, or null, the previous
        /// menu stays. Agent items depend on state: with an Unknown connection state, Install and
        /// Uninstall both appear disabled; when the agent can be uninstalled, Reinstall and
        /// Uninstall are enabled unless a backup is running; otherwise Install follows the backup
        /// check and Uninstall stays disabled.
        /// </summary>
        private void BuildContextMenu(PhysicalInventoryNodeItem node)
        {
            if (node == null)
            {
                return;
            }
            if (contextMenuPopupMenuTool == null)
            {
                return;
            }
            if (!(node.NodeDTO is PhysicalMachineInventoryNodeDTO))
            {
                return;
            }
            // Read once, so every item below is enabled from the same snapshot of backup activity.
            // This overload takes the host connection DTO, while EnableButtons passes the Host
            // string.
            bool isNotBackingUp = !_presenter.IsBackingUpPhysicalMachine(node.HostConnectionDTO);
            // The enabled-state calls below change the manager's tool for each key, which
            // AddContextMenuButton has registered by the time each call runs.
            contextMenuPopupMenuTool.Tools.Clear();
            contextMenuPopupMenuTool.Tools.Add(AddContextMenuButton(CredentialPropertiesString, ixleVanCommonStrings.CredentialProperties, false, Properties.Resources.ConnectionProperties16x16));
            contextMenuPopupMenuTool.Tools.Add(AddContextMenuButton(RemoveCredentialsString, ixleVanCommonStrings.RemoveFromInventory, false, Properties.Resources.ConnectionRemove16x16));
            if (((PhysicalMachineInventoryNodeDTO)node.NodeDTO).LocalConnectionState == ClientConnectionState.Unknown)
            {
                contextMenuPopupMenuTool.Tools.Add(AddContextMenuButton(InstallAgentString, ixleVanCommonStrings.InstallAgent, false, Properties.Resources.PhysicalConfig16x16));
                FormatContextMenuButtonEnabledState(InstallAgentString, false);
                contextMenuPopupMenuTool.Tools.Add(AddContextMenuButton(UninstallAgentString, ixleVanCommonStrings.UninstallAgent, false, Properties.Resources.PhysicalConfig16x16));
                FormatContextMenuButtonEnabledState(UninstallAgentString, false);
            }
            else
            {
                if (((PhysicalMachineInventoryNodeDTO)node.NodeDTO).AgentCanUninstall)
                {
                    contextMenuPopupMenuTool.Tools.Add(AddContextMenuButton(ReinstallAgentString, ixleVanCommonStrings.ReInstallAgent, false, Properties.Resources.PhysicalConfig16x16));
                    FormatContextMenuButtonEnabledState(ReinstallAgentString, isNotBackingUp);
                    contextMenuPopupMenuTool.Tools.Add(AddContextMenuButton(UninstallAgentString, ixleVanCommonStrings.UninstallAgent, false, Properties.Resources.PhysicalConfig16x16));
                    FormatContextMenuButtonEnabledState(UninstallAgentString, isNotBackingUp);
                }
                else
                {
                    contextMenuPopupMenuTool.Tools.Add(AddContextMenuButton(InstallAgentString, ixleVanCommonStrings.InstallAgent, false, Properties.Resources.PhysicalConfig16x16));
                    FormatContextMenuButtonEnabledState(InstallAgentString, isNotBackingUp);
                    contextMenuPopupMenuTool.Tools.Add(AddContextMenuButton(UninstallAgentString, ixleVanCommonStrings.UninstallAgent, false, Properties.Resources.PhysicalConfig16x16));
                    FormatContextMenuButtonEnabledState(UninstallAgentString, false);
                }
            }
            contextMenuPopupMenuTool.Tools.Add(AddContextMenuButton(BackupString, ixleVanCommonStrings.Backup, true, Properties.Resources.BackupVirtualMachine16x16));
            // Backup needs no running backup and a known connection state. A later check disables
            // it again while the job wizard is open.
            FormatContextMenuButtonEnabledState(BackupString,
                                                isNotBackingUp &&
                                                ((PhysicalMachineInventoryNodeDTO)node.NodeDTO).LocalConnectionState !=
                                                ClientConnectionState.Unknown);
            contextMenuPopupMenuTool.Tools.Add(AddContextMenuButton(ViewHistoryString, ixleVanCommonStrings.ViewHistory, true, Properties.Resources.Job16x16));

            contextMenuPopupMenuTool.Tools.Add(AddContextMenuButton(RefreshInventoryString, ixleVanCommonStrings.RefreshInventory, true, Properties.Resources.ConnectionRefresh16x16));
            // The caption becomes the option followed by the host's formatted name: for "Backup"
            // and a host shown as "srv01", the result is "Backup srv01".
            FormatContextMenuButtonCaption(BackupString, FormatHostName(ixleVanCommonStrings.Backup, node.NodeDTO));
            // Both credential items start disabled and are re-enabled only when the node has a
            // host connection and no backup is running.
            FormatContextMenuButtonEnabledState(RemoveCredentialsString, false);
            FormatContextMenuButtonEnabledState(CredentialPropertiesString, false);
            if (node.HostConnectionDTO != null)
            {
                FormatContextMenuButtonEnabledState(RemoveCredentialsString, isNotBackingUp);
                FormatContextMenuButtonEnabledState(CredentialPropertiesString, isNotBackingUp);
            }
            // Asks the presenter to look up savepoints for the selected physical host.
            DoesHostHaveSavepoints();
            if (_presenter.IsInJobWizard())
            {
                FormatContextMenuButtonEnabledState(BackupString, false);
            }
        }

        /// <summary>
        /// With show set to true, the menu is rebuilt with the Add popup, View History and Refresh
        /// Inventory. With false, the popup tool is removed from the manager's root Tools
        /// collection.
        /// </summary>
        public void ShowDefaultContextMenu(bool show)
        {
            if (show)
            {
                if (contextMenuPopupMenuTool == null)
                    return;

                contextMenuPopupMenuTool.Tools.Clear();
                contextMenuPopupMenuTool.Tools.Add(addInventoryItemPopupMenuTool);
                contextMenuPopupMenuTool.Tools.Add(
                    AddContextMenuButton(ViewHistoryString, ixleVanCommonStrings.ViewHistory, true,
                                         Properties.Resources.Job16x16));
                if (!contextMenuPopupMenuTool.Tools.Exists(RefreshInventoryString))
                {
                    contextMenuPopupMenuTool.Tools.Add(AddContextMenuButton(RefreshInventoryString,
                                                                            ixleVanCommonStrings.RefreshInventory,
                                                                            false, Properties.Resources.ConnectionRefresh16x16));
                }
            }
            else
            {
                toolBarManagerInventoryDirectory.Tools.Remove(contextMenuPopupMenuTool);
            }
        }

        /// <summary>
        /// Builds an ordinary, non-host menu button.
        /// </summary>
        private ButtonTool AddContextMenuButton(string key, string caption, bool firstInGroup, Image image)
        {
            return AddContextMenuButton(key, caption, firstInGroup, false, image);
        }

        /// <summary>
        /// Creates a new button each time, and sets its image, caption, tooltip and group
        /// separator. Host items get the key caption + HostContextMenuItemString so ToolClick can
        /// recognise them and recover the host from the caption. The key is registered in the
        /// manager's root Tools only the first time, so later key lookups from
        /// FormatContextMenuButtonEnabledState and FormatContextMenuButtonCaption find it.
        /// </summary>
        private ButtonTool AddContextMenuButton(string key, string caption, bool firstInGroup, bool isHost, Image image)
        {
            ButtonTool menu = new ButtonTool(key);
            menu.SharedProps.AppearancesSmall.Appearance.Image = image;
            menu.SharedProps.Caption = caption;
            menu.SharedProps.Visible = true;
            menu.SharedProps.ToolTipText = caption;
            menu.InstanceProps.IsFirstInGroup = firstInGroup;
            if (isHost)
            {
                menu.Key = caption + HostContextMenuItemString;
            }

            if (!toolBarManagerInventoryDirectory.Tools.Exists(menu.Key))
            {
                toolBarManagerInventoryDirectory.Tools.Add(menu);
            }

            return menu;
        }

        #endregion

        /// <summary>
        /// Opens the host-connection editor only when the selected node has a host connection
        /// attached.
        /// </summary>
        private void CredentialProperties()
        {
            PhysicalInventoryNodeItem node = GetSelectedNode();
            if (node != null)
            {
                if(node.HostConnectionDTO != null)
                    _presenter.OnEditHostConnection(node.HostConnectionDTO);
            }
        }

        /// <summary>
        /// Acts only on physical-machine nodes that have a host connection, and passes that
        /// connection as a one-item list together with the node DTO.
        /// </summary>
        private void RemoveConnection()
        {
            var connections = new List<WebServiceConnectionDTO>();
            PhysicalInventoryNodeItem node = GetSelectedNode();
            if (node == null)
            {
                return;
            }
            WebServiceConnectionDTO hostDTO = null;
            if (node.NodeDTO is PhysicalMachineInventoryNodeDTO)
            {
                hostDTO = node.HostConnectionDTO;
            }
            if (hostDTO != null)
            {
                connections.Add(hostDTO);
                _presenter.RemoveConnections(node.NodeDTO, connections);
            }
        }

        /// <summary>
        /// The selected node is not passed on; it only has to exist for CreateBackupJob to be
        /// called.
        /// </summary>
        private void BackupNode()
        {
            if (treeInventory == null)
            {
                return;
            }
            PhysicalInventoryNodeItem node = GetSelectedNode();
            if (node != null)
            {
                _presenter.CreateBackupJob();
            }
        }

        /// <summary>
        /// For a selected physical-machine node, starts a restore job for its connection name.
        /// </summary>
        private void RestoreNode()
        {
            PhysicalInventoryNodeItem node = GetSelectedNode();
            if (node == null)
            {
                return;
            }
            if (node.NodeDTO is PhysicalMachineInventoryNodeDTO)
            {
                _presenter.CreateRestoreJob(node.NodeDTO.ConnectionName);
            }
        }

        /// <summary>
        /// Asks the presenter for savepoints of the selected physical-machine host. Other node
        /// types are ignored.
        /// </summary>
        private void DoesHostHaveSavepoints()
        {
            PhysicalInventoryNodeItem node = GetSelectedNode();
            if (node == null)
            {
                return;
            }
            if (node.NodeDTO is PhysicalMachineInventoryNodeDTO)
            {
                _presenter.GetSavepointsForHost(node.NodeDTO as PhysicalMachineInventoryNodeDTO);
            }
        }

        public void ShowRestoreOption(bool result)
        {
        }

        /// <summary>
        /// A selected physical machine with a host connection opens its backup history, and one
        /// without a host connection opens the general history. With no selection the general
        /// history opens. A selected node of any other type opens nothing.
        /// </summary>
        private void ViewHistory()
        {
            if (treeInventory.SelectedNodes.Count > 0)
            {
                var node = GetSelectedNode();
                if (node != null)
                {
                    if (node.NodeDTO is PhysicalMachineInventoryNodeDTO)
                    {
                        if (node.HostConnectionDTO != null)
                            _presenter.ViewHostHistory(ActivityTypes.Backup, node.NodeDTO as PhysicalMachineInventoryNodeDTO);
                        else
                            _presenter.ViewHistory();
                    }
                }
                if (treeInventory.SelectedNodes.Count == 0)
                {
                    _presenter.ViewHistory();
                }
            }
            else
            {
                _presenter.ViewHistory();
            }
        }

        /// <summary>
        /// Starts adding credentials for the selected node, using its connection name as the host
        /// address.
        /// </summary>
        private void AddCredentials()
        {
            PhysicalInventoryNodeItem node = GetSelectedNode();
            if (node != null)
            {
                string hostAddress = node.NodeDTO.ConnectionName;
                if(hostAddress != null)
                    _presenter.OnAddPhysicalMachineConnection(hostAddress);
            }
        }

        /// <summary>
        /// Used by host menu items, whose caption carries the host address.
        /// </summary>
        private void AddCredential(string hostAddress)
        {
            if(hostAddress != null)
                _presenter.OnAddPhysicalMachineConnection(hostAddress);
        }

        #region Formatting

        /// <summary>
        /// Sets caption and tooltip together on the manager's root tool for this key. A key that is
        /// not registered is a no-op.
        /// </summary>
        private void FormatContextMenuButtonCaption(string button, string newCaption)
        {
            int i = toolBarManagerInventoryDirectory.Tools.IndexOf(button);
            if (i > -1)
            {
                toolBarManagerInventoryDirectory.Tools[i].SharedProps.Caption = newCaption;
                toolBarManagerInventoryDirectory.Tools[i].SharedProps.ToolTipText = newCaption;
            }
        }

        /// <summary>
        /// Unlike the caption method, this does not check that the key exists, so the key must
        /// already be registered.
        /// </summary>
        private void FormatContextMenuButtonVisibility(string button, bool newVisibilityState)
        {
            toolBarManagerInventoryDirectory.Tools[
                toolBarManagerInventoryDirectory.Tools.IndexOf(button)].SharedProps.
                Visible = newVisibilityState;
        }

        /// <summary>
        /// The key must already be registered; BuildContextMenu meets this by adding each button
        /// through AddContextMenuButton before setting its state.
        /// </summary>
        private void FormatContextMenuButtonEnabledState(string button, bool enabled)
        {
            toolBarManagerInventoryDirectory.Tools[
                toolBarManagerInventoryDirectory.Tools.IndexOf(button)].
                SharedProps.Enabled = enabled;
        }

        /// <summary>
        /// Casts to PhysicalMachineInventoryNodeDTO and joins the option and the formatted name
        /// with one space. It is only called for physical-machine nodes.
        /// </summary>
        private string FormatHostName(string option, IInventoryNode dtoNode)
        {
            var phyNode = (PhysicalMachineInventoryNodeDTO)dtoNode;
            return string.Format("{0} {1}", option, phyNode.FormattedName());
        }

        #endregion

        #region Messages

        /// <summary>
        /// Composite UI delivers this event topic on the UI thread. When the "Inventory" group
        /// becomes active with a selection, every selected node's DTO is sent to the presenter and
        /// the buttons follow the first one. Unlike AfterSelect, this handles several selected
        /// nodes and leaves the context menu as it is.
        /// </summary>
        [EventSubscription("Global::ixleVan//ActiveGroupChanged", ThreadOption.UserInterface)]
        public void ActiveGroupChangedHandler(object sender, ActiveGroupChangedEventArgs e)
        {
            if (e.GroupName == "Inventory" && treeInventory != null
                && treeInventory.SelectedNodes.Count >= 1)
            {
                PhysicalInventoryNodeItem[] selected = new PhysicalInventoryNodeItem[treeInventory.SelectedNodes.Count];
                for (int i = 0; i < selected.Length; i++)
                {
                    selected[i] = treeInventory.SelectedNodes[i].Tag as PhysicalInventoryNodeItem;
                }

                _presenter.OnPhysicalInventoryNodeSelectedChanged(Array.ConvertAll(selected, delegate(PhysicalInventoryNodeItem i) { return i.NodeDTO; }));
                EnableButtons(selected[0]);
            }
        }

        #endregion

        public void ClearSelection()
        {
            //Disable the tree events so this doesn't get published back
            treeInventory.EventManager.SetEnabled(Infragistics.Win.UltraWinTree.EventGroups.AllEvents, false);
            //Clear the selected nodes
            treeInventory.SelectedNodes.Clear();
            //Re-enable the events
            treeInventory.EventManager.SetEnabled(Infragistics.Win.UltraWinTree.EventGroups.AllEvents, true);
            // The default menu is set here directly, because AfterSelect, which would normally do
            // it, did not run while events were off.
            ShowDefaultContextMenu(true);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer's component container, which owns the controls and managers
        /// created with it in InitializeComponent.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-built layout. The toolbar manager holds a visible "Inventory Directory" toolbar
        /// (Add, Properties, Remove, Refresh and a spring label) and a hidden floating toolbar
        /// holding ContextMenuPopupMenuTool, which becomes the tree's right-click menu. The root
        /// Tools collection registers the keys that the constructor looks up. Properties and Remove
        /// start disabled. The click, selection, mouse, link and tool handlers used above are wired
        /// here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("inventoryToolbar");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(AddString);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool(PropertiesString);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(RemoveString);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool(RefreshString);
            Infragistics.Win.UltraWinToolbars.LabelTool labelTool1 = new Infragistics.Win.UltraWinToolbars.LabelTool("RightAlign");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("ContextMenuUltraToolbar");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(ContextMenuPopupMenuToolString);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool(CollapseAllString);
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PhysicalInventoryTreeView));
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool(ExpandAllString);
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool(RefreshString);
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(AddString);
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool(PhysicalMachineString);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool(BackupGroupString);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("VirtualCenter");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool(PhysicalMachineString);
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool(PropertiesString);
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool(RemoveString);
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.LabelTool labelTool2 = new Infragistics.Win.UltraWinToolbars.LabelTool("RightAlign");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(InventoryString);
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HostsAndClusters");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("VirtualMachinesAndTemplates");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HostsAndClusters");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("VirtualMachinesAndTemplates");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool(BackupString);
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool(RestoreString);
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Replicate");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(ContextMenuPopupMenuToolString);
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool6 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool(AddString);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool(ViewHistoryString);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool(RefreshString);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool(ViewHistoryString);
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool(BackupGroupString);
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            this.panelInventoryRoot = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.panelUnloaded = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.labelNoConnections = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.panelInventory = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.treeInventory = new Zalvitec.Windows.Forms.Controls.Tree(this.components);
            this.panelConnectionFailed = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.pictureBoxConnectionFailed = new Zalvitec.Windows.Forms.Controls.PictureBox(this.components);
            this.linkLabelClearFailure = new Zalvitec.Windows.Forms.Controls.LinkLabel(this.components);
            this.labelConnectionFailure = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.panelPartialLoading = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.pictureBoxPartialLoading = new Zalvitec.Windows.Forms.Controls.PictureBox(this.components);
            this.labelPartialLoading = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this._InventoryTreeView_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.toolBarManagerInventoryDirectory = new Zalvitec.Windows.Forms.Controls.ToolBarManager(this.components);
            this._InventoryTreeView_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._InventoryTreeView_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._InventoryTreeView_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.toolTipManagerInventory = new Zalvitec.Windows.Forms.Controls.ToolTipManager(this.components);
            this.panelInventoryRoot.SuspendLayout();
            this.panelUnloaded.SuspendLayout();
            this.panelInventory.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeInventory)).BeginInit();
            this.panelConnectionFailed.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConnectionFailed)).BeginInit();
            this.panelPartialLoading.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPartialLoading)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolBarManagerInventoryDirectory)).BeginInit();
            this.SuspendLayout();
            // 
            // panelInventoryRoot
            // 
            this.panelInventoryRoot.Controls.Add(this.panelUnloaded);
            this.panelInventoryRoot.Controls.Add(this.panelInventory);
            this.panelInventoryRoot.Controls.Add(this.panelConnectionFailed);
            this.panelInventoryRoot.Controls.Add(this.panelPartialLoading);
            this.panelInventoryRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelInventoryRoot.Location = new System.Drawing.Point(0, 27);
            this.panelInventoryRoot.Name = "panelInventoryRoot";
            this.panelInventoryRoot.Size = new System.Drawing.Size(150, 123);
            this.panelInventoryRoot.TabIndex = 2;
            // 
            // panelUnloaded
            // 
            this.panelUnloaded.Controls.Add(this.labelNoConnections);
            this.panelUnloaded.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelUnloaded.Location = new System.Drawing.Point(0, 0);
            this.panelUnloaded.Name = "panelUnloaded";
            this.panelUnloaded.Size = new System.Drawing.Size(150, 41);
            this.panelUnloaded.TabIndex = 0;
            // 
            // labelNoConnections
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            appearance1.ForeColor = System.Drawing.Color.Silver;
            appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance1.ImageVAlign = Infragistics.Win.VAlign.Bottom;
            appearance1.TextHAlignAsString = "Center";
            appearance1.TextVAlignAsString = "Top";
            this.labelNoConnections.Appearance = appearance1;
            this.labelNoConnections.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelNoConnections.Location = new System.Drawing.Point(0, 0);
            this.labelNoConnections.Name = "labelNoConnections";
            this.labelNoConnections.Size = new System.Drawing.Size(150, 41);
            this.labelNoConnections.TabIndex = 0;
            this.labelNoConnections.Text = "There are no inventory items to show in this view.";
            this.labelNoConnections.TextRenderingMode = Infragistics.Win.TextRenderingMode.GDI;
            this.labelNoConnections.Click += new System.EventHandler(this.labelNoConnections_Click);
            // 
            // panelInventory
            // 
            this.panelInventory.Controls.Add(this.treeInventory);
            this.panelInventory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelInventory.Location = new System.Drawing.Point(0, 0);
            this.panelInventory.Name = "panelInventory";
            this.panelInventory.Padding = new System.Windows.Forms.Padding(2);
            this.panelInventory.Size = new System.Drawing.Size(150, 41);
            this.panelInventory.TabIndex = 1;
            // 
            // treeInventory
            // 
            this.treeInventory.AllOrNothingChildren = false;
            this.treeInventory.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.toolBarManagerInventoryDirectory.SetContextMenuUltra(this.treeInventory, ContextMenuPopupMenuToolString);
            this.treeInventory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeInventory.HasCheckBoxes = false;
            this.treeInventory.HideSelection = false;
            this.treeInventory.IndeterminateAncestors = false;
            this.treeInventory.Location = new System.Drawing.Point(2, 2);
            this.treeInventory.Name = "treeInventory";
            this.treeInventory.ScrollBounds = Infragistics.Win.UltraWinTree.ScrollBounds.ScrollToLastItem;
            this.treeInventory.SelectChildrenforParent = false;
            this.treeInventory.ShowLines = false;
            this.treeInventory.Size = new System.Drawing.Size(146, 37);
            this.treeInventory.TabIndex = 1;
            this.treeInventory.ViewStyle = Infragistics.Win.UltraWinTree.ViewStyle.Standard;
            this.treeInventory.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.treeInventory_AfterSelect);
            this.treeInventory.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeInventory_MouseDown);
            // 
            // panelConnectionFailed
            // 
            this.panelConnectionFailed.BackColor = System.Drawing.Color.White;
            this.panelConnectionFailed.Controls.Add(this.pictureBoxConnectionFailed);
            this.panelConnectionFailed.Controls.Add(this.linkLabelClearFailure);
            this.panelConnectionFailed.Controls.Add(this.labelConnectionFailure);
            this.panelConnectionFailed.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelConnectionFailed.Location = new System.Drawing.Point(0, 41);
            this.panelConnectionFailed.Name = "panelConnectionFailed";
            this.panelConnectionFailed.Size = new System.Drawing.Size(150, 41);
            this.panelConnectionFailed.TabIndex = 5;
            this.panelConnectionFailed.Visible = false;
            // 
            // pictureBoxConnectionFailed
            // 
            this.pictureBoxConnectionFailed.Image = Properties.Resources.DisconnectedRed16x16;
            this.pictureBoxConnectionFailed.Location = new System.Drawing.Point(12, 13);
            this.pictureBoxConnectionFailed.Name = "pictureBoxConnectionFailed";
            this.pictureBoxConnectionFailed.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxConnectionFailed.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxConnectionFailed.TabIndex = 1;
            this.pictureBoxConnectionFailed.TabStop = false;
            // 
            // linkLabelClearFailure
            // 
            this.linkLabelClearFailure.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.linkLabelClearFailure.AutoSize = true;
            this.linkLabelClearFailure.Location = new System.Drawing.Point(116, 22);
            this.linkLabelClearFailure.Name = "linkLabelClearFailure";
            this.linkLabelClearFailure.Size = new System.Drawing.Size(31, 13);
            this.linkLabelClearFailure.TabIndex = 3;
            this.linkLabelClearFailure.TabStop = true;
            this.linkLabelClearFailure.TreatValueAs = Infragistics.Win.FormattedLinkLabel.TreatValueAs.FormattedText;
            this.linkLabelClearFailure.UnderlineLinks = Infragistics.Win.FormattedLinkLabel.UnderlineLink.WhenHovered;
            this.linkLabelClearFailure.Value = "Clear";
            this.linkLabelClearFailure.LinkClicked += new Infragistics.Win.FormattedLinkLabel.LinkClickedEventHandler(this.linkClearFailure_LinkClicked);
            // 
            // labelConnectionFailure
            // 
            this.labelConnectionFailure.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            appearance2.BorderColor = System.Drawing.Color.Red;
            appearance2.TextVAlignAsString = "Middle";
            this.labelConnectionFailure.Appearance = appearance2;
            this.labelConnectionFailure.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Dashed;
            this.labelConnectionFailure.InnerBorderPadding = new System.Drawing.Size(30, 0);
            this.labelConnectionFailure.Location = new System.Drawing.Point(2, 2);
            this.labelConnectionFailure.Name = "labelConnectionFailure";
            this.labelConnectionFailure.Size = new System.Drawing.Size(146, 37);
            this.labelConnectionFailure.TabIndex = 2;
            this.labelConnectionFailure.Text = "Connection Attempt(s) Failed...";
            // 
            // panelPartialLoading
            // 
            this.panelPartialLoading.Controls.Add(this.pictureBoxPartialLoading);
            this.panelPartialLoading.Controls.Add(this.labelPartialLoading);
            this.panelPartialLoading.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelPartialLoading.Location = new System.Drawing.Point(0, 82);
            this.panelPartialLoading.Name = "panelPartialLoading";
            this.panelPartialLoading.Size = new System.Drawing.Size(150, 41);
            this.panelPartialLoading.TabIndex = 4;
            this.panelPartialLoading.Visible = false;
            // 
            // pictureBoxPartialLoading
            // 
            this.pictureBoxPartialLoading.BackColor = System.Drawing.Color.White;
            this.pictureBoxPartialLoading.Image = Properties.Resources.ConnectingAnimation16x16;
            this.pictureBoxPartialLoading.Location = new System.Drawing.Point(12, 13);
            this.pictureBoxPartialLoading.Name = "pictureBoxPartialLoading";
            this.pictureBoxPartialLoading.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxPartialLoading.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxPartialLoading.TabIndex = 1;
            this.pictureBoxPartialLoading.TabStop = false;
            // 
            // labelPartialLoading
            // 
            this.labelPartialLoading.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            appearance3.BackColor = System.Drawing.Color.White;
            appearance3.BorderColor = System.Drawing.Color.Blue;
            appearance3.TextVAlignAsString = "Middle";
            this.labelPartialLoading.Appearance = appearance3;
            this.labelPartialLoading.BorderStyleOuter = Infragistics.Win.UIElementBorderStyle.Dashed;
            this.labelPartialLoading.InnerBorderPadding = new System.Drawing.Size(30, 0);
            this.labelPartialLoading.Location = new System.Drawing.Point(2, 2);
            this.labelPartialLoading.Name = "labelPartialLoading";
            this.labelPartialLoading.Size = new System.Drawing.Size(146, 37);
            this.labelPartialLoading.TabIndex = 2;
            this.labelPartialLoading.Text = "Loading [HostName]...";
            // 
            // _InventoryTreeView_Toolbars_Dock_Area_Left
            // 
            this._InventoryTreeView_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._InventoryTreeView_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._InventoryTreeView_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._InventoryTreeView_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._InventoryTreeView_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 27);
            this._InventoryTreeView_Toolbars_Dock_Area_Left.Name = "_InventoryTreeView_Toolbars_Dock_Area_Left";
            this._InventoryTreeView_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 123);
            this._InventoryTreeView_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolBarManagerInventoryDirectory;
            // 
            // toolBarManagerInventoryDirectory
            // 
            appearance4.FontData.Name = "Trebuchet MS";
            appearance4.FontData.SizeInPoints = 8.25F;
            appearance4.TextVAlignAsString = "Middle";
            this.toolBarManagerInventoryDirectory.Appearance = appearance4;
            this.toolBarManagerInventoryDirectory.DesignerFlags = 1;
            this.toolBarManagerInventoryDirectory.DockWithinContainer = this;
            this.toolBarManagerInventoryDirectory.ShowFullMenusDelay = 500;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            labelTool1.InstanceProps.Spring = Infragistics.Win.DefaultableBoolean.True;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool1,
            buttonTool1,
            buttonTool2,
            buttonTool3,
            labelTool1});
            ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Text = "Inventory Directory";
            ultraToolbar2.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Floating;
            ultraToolbar2.FloatingLocation = new System.Drawing.Point(248, 352);
            ultraToolbar2.FloatingSize = new System.Drawing.Size(134, 40);
            ultraToolbar2.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool2});
            ultraToolbar2.Text = "ContextMenuUltraToolbar";
            ultraToolbar2.Visible = false;
            this.toolBarManagerInventoryDirectory.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1,
            ultraToolbar2});
            this.toolBarManagerInventoryDirectory.ToolbarSettings.FillEntireRow = Infragistics.Win.DefaultableBoolean.True;
            this.toolBarManagerInventoryDirectory.ToolbarSettings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
            appearance5.BorderColor = System.Drawing.Color.Red;
            appearance5.Image = resources.GetObject("appearance5.Image");
            appearance5.TextVAlignAsString = "Middle";
            buttonTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance5;
            buttonTool4.SharedPropsInternal.Caption = CollapseAllString;
            buttonTool4.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.DefaultForToolType;
            appearance6.BorderColor = System.Drawing.Color.Blue;
            appearance6.Image = resources.GetObject("appearance6.Image");
            appearance6.TextVAlignAsString = "Middle";
            buttonTool5.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
            buttonTool5.SharedPropsInternal.Caption = ExpandAllString;
            buttonTool5.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.DefaultForToolType;
            appearance7.Image = resources.GetObject("appearance7.Image");
            buttonTool6.SharedPropsInternal.AppearancesSmall.Appearance = appearance7;
            buttonTool6.SharedPropsInternal.Caption = RefreshString;
            appearance8.Image = resources.GetObject("appearance8.Image");
            popupMenuTool3.SharedPropsInternal.AppearancesSmall.Appearance = appearance8;
            popupMenuTool3.SharedPropsInternal.Caption = AddString;
            popupMenuTool3.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            popupMenuTool3.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool7,
            buttonTool8});
            appearance9.Image = resources.GetObject("appearance9.Image");
            buttonTool9.SharedPropsInternal.AppearancesSmall.Appearance = appearance9;
            buttonTool9.SharedPropsInternal.Caption = "VirtualCenter";
            buttonTool9.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            appearance10.Image = resources.GetObject("appearance10.Image");
            buttonTool10.SharedPropsInternal.AppearancesSmall.Appearance = appearance10;
            buttonTool10.SharedPropsInternal.Caption = "ESX Host";
            buttonTool10.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            appearance11.Image = resources.GetObject("appearance11.Image");
            buttonTool11.SharedPropsInternal.AppearancesSmall.Appearance = appearance11;
            buttonTool11.SharedPropsInternal.Caption = PropertiesString;
            buttonTool11.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool11.SharedPropsInternal.Enabled = false;
            appearance12.Image = resources.GetObject("appearance12.Image");
            buttonTool12.SharedPropsInternal.AppearancesSmall.Appearance = appearance12;
            buttonTool12.SharedPropsInternal.Caption = RemoveString;
            buttonTool12.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool12.SharedPropsInternal.Enabled = false;
            appearance13.Image = resources.GetObject("appearance13.Image");
            popupMenuTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance13;
            popupMenuTool4.SharedPropsInternal.Caption = "Inventory";
            popupMenuTool4.SharedPropsInternal.CustomizerCaption = "View Selection";
            popupMenuTool4.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            popupMenuTool4.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool13,
            buttonTool14});
            appearance14.Image = resources.GetObject("appearance14.Image");
            buttonTool15.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
            buttonTool15.SharedPropsInternal.Caption = "Hosts and Clusters";
            buttonTool15.SharedPropsInternal.CustomizerCaption = "Hosts and Clusters";
            buttonTool15.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance15.Image = resources.GetObject("appearance15.Image");
            buttonTool16.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
            buttonTool16.SharedPropsInternal.Caption = "Virtual Machines and Templates";
            buttonTool16.SharedPropsInternal.CustomizerCaption = "Virtual Machines and Templates";
            buttonTool16.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance16.Image = resources.GetObject("appearance16.Image");
            buttonTool17.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
            buttonTool17.SharedPropsInternal.Caption = BackupString;
            appearance17.Image = resources.GetObject("appearance17.Image");
            buttonTool18.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
            buttonTool18.SharedPropsInternal.Caption = RestoreString;
            appearance18.Image = Properties.Resources.ReplicateVirtualMachine16x16;
            buttonTool19.SharedPropsInternal.AppearancesSmall.Appearance = appearance18;
            buttonTool19.SharedPropsInternal.Caption = "Replicate";
            popupMenuTool5.InstanceProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            popupMenuTool5.SharedPropsInternal.Caption = ContextMenuPopupMenuToolString;
            buttonTool20.InstanceProps.IsFirstInGroup = true;
            buttonTool21.InstanceProps.IsFirstInGroup = true;
            popupMenuTool5.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool6,
            buttonTool20,
            buttonTool21});
            appearance19.Image = resources.GetObject("appearance19.Image");
            buttonTool22.SharedPropsInternal.AppearancesSmall.Appearance = appearance19;
            buttonTool22.SharedPropsInternal.Caption = ViewHistoryString;
            appearance20.Image = Properties.Resources.ZalvitecFolderAdd16x16;
            buttonTool23.SharedPropsInternal.AppearancesSmall.Appearance = appearance20;
            buttonTool23.SharedPropsInternal.Caption = BackupGroupString;
            buttonTool23.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            this.toolBarManagerInventoryDirectory.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool4,
            buttonTool5,
            buttonTool6,
            popupMenuTool3,
            buttonTool9,
            buttonTool10,
            buttonTool11,
            buttonTool12,
            labelTool2,
            popupMenuTool4,
            buttonTool15,
            buttonTool16,
            buttonTool17,
            buttonTool18,
            buttonTool19,
            popupMenuTool5,
            buttonTool22,
            buttonTool23});
            this.toolBarManagerInventoryDirectory.BeforeToolbarListDropdown += new Infragistics.Win.UltraWinToolbars.BeforeToolbarListDropdownEventHandler(this.toolBarManagerInventoryDirectory_BeforeToolbarListDropdown);
            this.toolBarManagerInventoryDirectory.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.toolBarManager1_ToolClick);
            // 
            // _InventoryTreeView_Toolbars_Dock_Area_Right
            // 
            this._InventoryTreeView_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._InventoryTreeView_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._InventoryTreeView_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._InventoryTreeView_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._InventoryTreeView_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(150, 27);
            this._InventoryTreeView_Toolbars_Dock_Area_Right.Name = "_InventoryTreeView_Toolbars_Dock_Area_Right";
            this._InventoryTreeView_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 123);
            this._InventoryTreeView_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolBarManagerInventoryDirectory;
            // 
            // _InventoryTreeView_Toolbars_Dock_Area_Top
            // 
            this._InventoryTreeView_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._InventoryTreeView_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._InventoryTreeView_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._InventoryTreeView_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._InventoryTreeView_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._InventoryTreeView_Toolbars_Dock_Area_Top.Name = "_InventoryTreeView_Toolbars_Dock_Area_Top";
            this._InventoryTreeView_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(150, 27);
            this._InventoryTreeView_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolBarManagerInventoryDirectory;
            // 
            // _InventoryTreeView_Toolbars_Dock_Area_Bottom
            // 
            this._InventoryTreeView_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._InventoryTreeView_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._InventoryTreeView_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._InventoryTreeView_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._InventoryTreeView_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 150);
            this._InventoryTreeView_Toolbars_Dock_Area_Bottom.Name = "_InventoryTreeView_Toolbars_Dock_Area_Bottom";
            this._InventoryTreeView_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(150, 0);
            this._InventoryTreeView_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolBarManagerInventoryDirectory;
            // 
            // toolTipManagerInventory
            // 
            this.toolTipManagerInventory.ContainingControl = this;
            this.toolTipManagerInventory.DisplayStyle = Infragistics.Win.ToolTipDisplayStyle.BalloonTip;
            // 
            // PhysicalInventoryTreeView
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelInventoryRoot);
            this.Controls.Add(this._InventoryTreeView_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._InventoryTreeView_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._InventoryTreeView_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._InventoryTreeView_Toolbars_Dock_Area_Bottom);
            this.Name = "PhysicalInventoryTreeView";
            this.panelInventoryRoot.ResumeLayout(false);
            this.panelUnloaded.ResumeLayout(false);
            this.panelInventory.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeInventory)).EndInit();
            this.panelConnectionFailed.ResumeLayout(false);
            this.panelConnectionFailed.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxConnectionFailed)).EndInit();
            this.panelPartialLoading.ResumeLayout(false);
            this.panelPartialLoading.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPartialLoading)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolBarManagerInventoryDirectory)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
