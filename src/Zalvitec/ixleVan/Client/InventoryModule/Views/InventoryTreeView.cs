/*
 * Shows an inventory of DTO nodes as a Windows Forms tree with a toolbar and a right-click menu,
 * and passes user actions to InventoryTreePresenter. The object builder injects the presenter
 * through the Presenter setter, which links it back to this view, and then calls Initialize. After
 * that the presenter pushes DTOs in through RenderRootNode, AddNode, UpdateNode, MoveNode and
 * RemoveNode. Each tree node's Tag holds an InventoryNodeItem that wraps the DTO and its
 * connection data. Nodes are found again by matching both VirtualizationObjectRefID and
 * ConnectionName. A selection change reports the selected DTOs to the presenter, resets button
 * state and rebuilds the shared context menu, whose tools are all looked up by the string keys
 * declared below.
 */
using System.Drawing;
using System.Threading;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.InventoryModule.Presenters;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinToolbars;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.DelegateLibrary;
using System.Linq;
using Zalvitec.ixleVan.Client.InventoryModule.Interfaces;
using Zalvitec.ixleVan.Facade.Enumerations;
using Microsoft.Practices.CompositeUI.Utility;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.Windows.Forms.Utility;

namespace Zalvitec.ixleVan.Client.InventoryModule.Views
{
    /// <summary>
    /// User control registered as a smart part; it implements IInventoryTreeView so the presenter
    /// can drive it without knowing the control types. Several members marshal onto the UI thread
    /// themselves, but most assume they are already called on it.
    /// </summary>
    [SmartPart]
    public class InventoryTreeView : UserControl, IInventoryTreeView
    {
        #region Constants
        /// <summary>
        /// These constants serve two purposes: they are the keys for
        /// toolBarManagerInventoryDirectory.Tools lookups, and they are the case labels in
        /// toolBarManager1_ToolClick. A key must equal the key given to the tool in
        /// InitializeComponent, or to the one passed to AddContextMenuButton, for either use to
        /// work.
        /// </summary>
        private const string ContextMenuPopupMenuToolString = "ContextMenuPopupMenuTool";
        private const string AddString = "Add";
        private const string PropertiesString = "Properties";
        private const string RemoveString = "Remove";
        protected const string RefreshString = "Refresh";

        /// <summary>
        /// Suffix that AddContextMenuButton appends to the keys of per-host submenu buttons. For
        /// example, host "hostA" becomes key "hostAHostContextMenuItem". ToolClick tests for this
        /// suffix before its switch, because these keys are built at run time and cannot be case
        /// labels.
        /// </summary>
        private const string HostContextMenuItemString = "HostContextMenuItem";

        /// <summary>
        /// Protected so subclasses can reach them; their values match the designer keys of the
        /// Expand All and Collapse All buttons.
        /// </summary>
        protected const string ExpandAllString = "Expand All";
        protected const string CollapseAllString = "Collapse All";
        private const string VirtualCenterString = "VirtualCenter";
        private const string EsxHostString = "ESX Host";
        private const string BackupGroupString = "Backup Group";
        private const string HostsAndClustersString = "HostsAndClusters";
        private const string VirtualMachinesAndTemplatesString = "VirtualMachinesAndTemplates";

        private const string BackupString = "Backup";
        private const string RestoreString = "Restore";
        private const string ViewHistoryString = "View History";
        private const string RemoveCredentialsString = "Remove Credentials";
        private const string CredentialPropertiesString = "Credential Properties";
        /// <summary>
        /// Key of a single button that acts on the selected node. It differs from
        /// AddCredentialString below, which is the key of the popup submenu that
        /// BuildContextMenuForHosts fills with hosts lacking credentials.
        /// </summary>
        private const string AddCredentialsString = "Add Credentials";
        private const string RefreshInventoryString = "Refresh Inventory";
        private const string ChangeTrackingString = "Change Tracking";
        private const string VSSToolsConfigString = "VSS Tools Config";
        /// <summary>
        /// Key of the host-credentials popup submenu; its caption and child buttons are rebuilt on
        /// every BuildContextMenu call.
        /// </summary>
        private const string AddCredentialString = "Add Credential";
        /// <summary>
        /// Key of the view-selection popup menu in the main toolbar; EnableViewButton toggles it,
        /// and it holds the HostsAndClusters and VirtualMachinesAndTemplates buttons.
        /// </summary>
        private const string InventoryString = "InventoryViewSelection";
        private const string ReplicateString = "Replicate";

        private const string VAConfigurationString = "VAConfig";
        private const string VADeployString = "DeployVA";

        // ESX constants for which it is not allowed to replicate to
        private const string EsxiHostType = "embeddedEsx"; // ProductLineId
        /// <summary>
        /// BuildContextMenu disables Replicate for a virtual machine only when its parent host's
        /// ProductLineId equals EsxiHostType and its Version equals EsxVersion, both by exact
        /// string equality. A matching product line with any other version string leaves Replicate
        /// eligible.
        /// </summary>
        private const string EsxVersion = "3.5.0"; // Version

        #endregion

        #region UltraToolbarsManager tool object declarations
        /// <summary>
        /// Set only through the Presenter property. Most members dereference it without a null
        /// check, so it must be assigned before Initialize and before any UI event handler runs.
        /// </summary>
        private InventoryTreePresenter _presenter;

        /// <summary>
        /// The one popup that the designer attaches to the tree as its context menu.
        /// BuildContextMenu and ShowDefaultContextMenu clear and refill its Tools, so the same
        /// popup shows different entries depending on the selection.
        /// </summary>
        private readonly PopupMenuTool contextMenuPopupMenuTool;
        /// <summary>
        /// The designer's "Add" popup, kept here so that ShowDefaultContextMenu can put it back
        /// after BuildContextMenu has cleared the context menu.
        /// </summary>
        private readonly PopupMenuTool addInventoryItemPopupMenuTool;

        /// <summary>
        /// Maps root tree nodes to the ID of their preferred connection. GetConnectionIDNode asks
        /// the presenter to resolve a root's connection only while that root is missing from this
        /// map. A root whose PreferredConnection stays null is not recorded, so the presenter is
        /// asked again next time.
        /// </summary>
        private readonly Dictionary<UltraTreeNode, Guid> _preferedconnections = new Dictionary<UltraTreeNode, Guid>();

        /// <summary>
        /// InitializeComponent must run first because both popup fields are fetched from the tools
        /// it registers. FormatContextMenuButtonCaption silently skips keys that are not yet
        /// registered. Here that applies to Remove Credentials, Add Credentials, Refresh Inventory,
        /// Credential Properties, Change Tracking, Add Credential, VAConfig and DeployVA, whose
        /// captions are only set once BuildContextMenu creates those buttons.
        /// </summary>
        public InventoryTreeView()
        {
            InitializeComponent();

            contextMenuPopupMenuTool = (PopupMenuTool)toolBarManagerInventoryDirectory.Tools[ContextMenuPopupMenuToolString];
            this.addInventoryItemPopupMenuTool = (PopupMenuTool)toolBarManagerInventoryDirectory.Tools[AddString];

            #region Translation

            // Replaces the designer's literal label texts with localized strings.
            labelNoConnections.Text = Localization.Properties.ixleVanCommonStrings.ThereAreNoInventoryItemsToShow;

            this.linkLabelClearFailure.Value = Localization.Properties.ixleVanCommonStrings.Clear;

            this.labelConnectionFailure.Text = Localization.Properties.ixleVanCommonStrings.ConnectionAttemptsFailed;

            this.labelPartialLoading.Text = Localization.Properties.ixleVanCommonStrings.PartialLoad;

            this.FormatContextMenuButtonCaption(AddString, Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.Add);
            this.FormatContextMenuButtonCaption(PropertiesString, Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.Properties);
            this.FormatContextMenuButtonCaption(RemoveString, Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.Remove);
            this.FormatContextMenuButtonCaption(RefreshString, Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.Refresh);
            this.FormatContextMenuButtonCaption(ExpandAllString, Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.ExpandAll);
            this.FormatContextMenuButtonCaption(CollapseAllString, Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.CollapseAll);
            this.FormatContextMenuButtonCaption(VirtualCenterString, Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.VirtualCenter);
            this.FormatContextMenuButtonCaption(EsxHostString, Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.ESXHost);
            this.FormatContextMenuButtonCaption(BackupGroupString, Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.BackupGroup);
            this.FormatContextMenuButtonCaption(HostsAndClustersString, Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.HostsAndClusters);
            this.FormatContextMenuButtonCaption(VirtualMachinesAndTemplatesString, Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.VirtualMachinesAndTemplates);
            this.FormatContextMenuButtonCaption(BackupString, Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.Backup);
            this.FormatContextMenuButtonCaption(ViewHistoryString, Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.ViewHistory);
            this.FormatContextMenuButtonCaption(RemoveCredentialsString, Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.RemoveCredentials);
            this.FormatContextMenuButtonCaption(AddCredentialsString, Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.AddCredentials);
            this.FormatContextMenuButtonCaption(RefreshInventoryString, Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.RefreshInventory);
            this.FormatContextMenuButtonCaption(CredentialPropertiesString, Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.CredentialProperties);
            this.FormatContextMenuButtonCaption(ChangeTrackingString, Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.ChangeTracking);
            this.FormatContextMenuButtonCaption(AddCredentialString, Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.AddCredentials);
            this.FormatContextMenuButtonCaption(VAConfigurationString, Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.VirtualApplianceConfig);
            this.FormatContextMenuButtonCaption(VADeployString, Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.VirtualApplianceDeployment);
            this.FormatContextMenuButtonCaption(InventoryString, Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.Inventory);


            #endregion
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the presenter for this inventory tree.
        /// </summary>
        /// <value>The presenter associated with this tree.</value>
        [CreateNew]
        public InventoryTreePresenter Presenter
        {
            get { return _presenter; }
            // Assigning also sets the presenter's View back to this control, so the two are linked
            // in one step. A null value makes the second statement throw. [CreateNew] tells
            // ObjectBuilder to build a fresh presenter and inject it here.
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }
        #endregion

        #region Events

        #region EventPublication

        [EventPublication("local://SaveBackupGroup", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<bool>> AddBackupGroup;

        #endregion

        #region EventSubscription

        /// <summary>
        /// Runs on the UI thread (ThreadOption.UserInterface) when the active group changes. Only
        /// when the group named "Inventory" becomes active and at least one node is selected does
        /// it resend the whole selection to the presenter and refresh the button state from the
        /// first selected node. For other groups, or an empty selection, nothing happens.
        /// </summary>
        [EventSubscription("Global::ixleVan//ActiveGroupChanged", ThreadOption.UserInterface)]
        public void ActiveGroupChangedHandler(object sender, ActiveGroupChangedEventArgs e)
        {
            if (e.GroupName == "Inventory" && treeInventory != null
                && treeInventory.SelectedNodes.Count >= 1)
            {
                // One array slot per selected tree node; Array.ConvertAll then turns the wrapped
                // items into the DTO array the presenter expects.
                InventoryNodeItem[] nodes = new InventoryNodeItem[treeInventory.SelectedNodes.Count];
                for (int i = 0; i < nodes.Length; i++)
                {
                    nodes[i] = treeInventory.SelectedNodes[i].Tag as InventoryNodeItem;
                }

                _presenter.OnInventoryNodeSelectedChanged(Array.ConvertAll(nodes, i => i.NodeDTO));
                EnableButtons(nodes[0]);
            }
        }

        #endregion

        #endregion

        #region UI callbacks

        /// <summary>
        /// The null check covers the case with no subscribers, where the event field is null and
        /// invoking it would throw.
        /// </summary>
        private void OnAddBackupGroup()
        {
            if (AddBackupGroup != null)
            {
                AddBackupGroup(this, new DataEventArgs<bool>(false));
            }
        }

        #endregion

        #region IInventoryTreeView Members

        /// <summary>
        /// Runs as an ObjectBuilder injection method after Presenter has been injected, so
        /// _presenter is available. Refresh and view selection are enabled only if InitializeView
        /// left at least one root node. The visibility handlers are attached here, so visibility
        /// changes made before this point do not reach the presenter.
        /// </summary>
        [InjectionMethod]
        public void Initialize()
        {
            _presenter.InitializeView();

            this.EnableRefreshButton((this.treeInventory.Nodes.Count > 0));
            this.EnableViewButton((this.treeInventory.Nodes.Count > 0));

            this.treeInventory.VisibleChanged += treeInventory_VisibleChanged;
            this.panelUnloaded.VisibleChanged += panelUnloaded_VisiblityChanged;
        }


        #region Inventory Control Members

        /// <summary>
        /// The setter casts to the Tree subclass used by the designer, so assigning a plain
        /// UltraTree of another type throws InvalidCastException.
        /// </summary>
        public UltraTree UITree
        {
            get { return this.treeInventory; }
            set { this.treeInventory = (Zalvitec.Windows.Forms.Controls.Tree)value; }
        }

        /// <summary>
        /// When called off the UI thread it re-invokes itself synchronously through Invoke, so the
        /// caller waits until every node has been cleared.
        /// </summary>
        public void Reset()
        {
            if (InvokeRequired)
            {
                this.Invoke(new EmptyDelegate(Reset));
            }
            else
            {
                treeInventory.Nodes.Clear();
            }
        }

        /// <summary>
        /// Each DTO goes through RenderTree with a null parent, which makes it a root that is
        /// placed by InsertRootNodeProperly, followed by its whole subtree.
        /// </summary>
        public virtual void RenderRootNode(params InventoryNodeDTO[] drawnNodes)
        {
            foreach (InventoryNodeDTO item in drawnNodes)
            {
                RenderTree(item, null);
            }
        }

        /// <summary>
        /// Matches roots by host name, ignoring case. A root's host is its PreferredConnection.Host
        /// when one has been resolved, otherwise its DTO ConnectionName. A root matches if that
        /// host equals either node.ConnectionName or its Unicode host name form. For example, a
        /// root named "HostA" matches a node with ConnectionName "hosta". Roots whose Tag is not an
        /// InventoryNodeItem are skipped.
        /// </summary>
        public void RemoveRootNode(InventoryNodeDTO node)
        {
            UltraTreeNode nodeToRemove = null;

            foreach (UltraTreeNode item in treeInventory.Nodes)
            {
                InventoryNodeItem itemData = item.Tag as InventoryNodeItem;
                if (itemData == null)
                    continue;

                string hostName = (itemData.PreferredConnection == null ? itemData.NodeDTO.ConnectionName : itemData.PreferredConnection.Host).ToLowerInvariant();

                if (hostName == node.ConnectionName.ToLowerInvariant())
                    nodeToRemove = item;
                else if (hostName == node.GetUnicodeHostName(node.ConnectionName).ToLowerInvariant())
                    nodeToRemove = item;

                if (nodeToRemove != null)
                    break;
            }

            // Only the first matching root is removed. Refresh and view selection are then
            // re-enabled or disabled depending on whether any roots remain.
            if (nodeToRemove != null)
            {
                nodeToRemove.Remove();
                this.treeInventory.Refresh();
                this.EnableRefreshButton((this.treeInventory.Nodes.Count > 0));
                this.EnableViewButton((this.treeInventory.Nodes.Count > 0));
            }
        }


        #region View State

        /// <summary>
        /// Marshals to the UI thread and switches panels and toolbar buttons for each load state.
        /// Idle shows the "no items" panel. The two loading states show the partial-loading strip
        /// and disable Add and Refresh. Completion shows the tree and re-enables everything.
        /// ViewStates values without a case here change nothing.
        /// </summary>
        public void SetState(ViewStates state)
        {
            if (InvokeRequired)
            {
                Invoke(new SetStateDelegate(SetState), new object[] { state });
            }
            else
            {
                switch (state)
                {
                    case ViewStates.Idle:
                        EnableAddButton(true);
                        this.panelInventory.Visible = false;
                        this.panelUnloaded.Visible = true;
                        this.panelPartialLoading.Visible = false;
                        // Reports an empty selection so that anything bound to the selected nodes
                        // clears while no tree is shown.
                        _presenter.OnInventoryNodeSelectedChanged(new IInventoryNode[0]);
                        break;

                    case ViewStates.LoadingCompletedWithInventory:
                        EnableAddButton(true);
                        this.panelInventory.Visible = true;
                        this.panelUnloaded.Visible = false;
                        this.panelPartialLoading.Visible = false;
                        EnableRefreshButton(true);

                        EnableViewButton(true);
                        break;

                    // Overlays the loading strip only. Which main panel is visible, and the
                    // view-selection button, stay as they were.
                    case ViewStates.RefreshingInventory:
                        this.EnableAddButton(false);
                        this.panelPartialLoading.Visible = true;
                        this.EnableRefreshButton(false);

                        break;

                    case ViewStates.LoadingPartialInventory:
                        this.EnableAddButton(false);
                        this.panelInventory.Visible = true;
                        this.panelUnloaded.Visible = false;
                        this.panelPartialLoading.Visible = true;
                        this.EnableRefreshButton(false);
                        this.EnableViewButton(false);

                        break;
                }
            }
        }


        /// <summary>
        /// A delegate that will be used to call the SetState method in different
        /// Thread contexts as ncessary.
        /// </summary>
        /// <param name="state"></param>
        protected delegate void SetStateDelegate(ViewStates state);

        #endregion

        /// <summary>
        /// Uses the localized LoadingInventory text for the panel and puts the caller's message in
        /// the tooltip.
        /// </summary>
        public virtual void SetPartialLoadMessage(string tipMessage)
        {
            this.SetPartialLoadMessage(tipMessage, Localization.Properties.ixleVanCommonStrings.LoadingInventory);
        }

        /// <summary>
        /// Unlike SetState and Reset, this does not marshal, so it must be called on the UI thread.
        /// The detail text goes into a warning balloon tooltip on the label rather than into the
        /// label itself.
        /// </summary>
        public virtual void SetPartialLoadMessage(string tipMessage, string panelMessage)
        {
            this.labelPartialLoading.Text = panelMessage;
            this.toolTipManagerInventory.SetUltraToolTip(labelPartialLoading, new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(
                tipMessage, Infragistics.Win.ToolTipImage.Warning,
                Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.ConnectionsLoading, Infragistics.Win.DefaultableBoolean.True));
        }

        /// <summary>
        /// Attaches the same error tooltip to the panel, its picture and its label, so hovering
        /// over any part of the strip shows the message. It then reveals the strip.
        /// linkClearFailure_LinkClicked undoes all four steps.
        /// </summary>
        public virtual void ShowConnectionFailureMessage(string msg)
        {
            this.toolTipManagerInventory.SetUltraToolTip(panelConnectionFailed,
                new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(
                    msg, Infragistics.Win.ToolTipImage.Error,
                    Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.ConnectionFailures, Infragistics.Win.DefaultableBoolean.True));

            this.toolTipManagerInventory.SetUltraToolTip(pictureBoxConnectionFailed,
                new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(
                    msg, Infragistics.Win.ToolTipImage.Error,
                        Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.ConnectionFailures, Infragistics.Win.DefaultableBoolean.True));

            this.toolTipManagerInventory.SetUltraToolTip(labelConnectionFailure,
                new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo(
                    msg, Infragistics.Win.ToolTipImage.Error,
                        Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.ConnectionFailures, Infragistics.Win.DefaultableBoolean.True));

            this.panelConnectionFailed.Visible = true;
        }


        #endregion

        #region Node Members

        #region Update node information

        /// <summary>
        /// Null input is ignored. The search covers every root subtree by reference ID plus
        /// connection name. SetupNode then rebuilds the text, images and Tag on the existing tree
        /// node, so its child nodes stay in place. If no match is found, it returns without drawing
        /// anything.
        /// </summary>
        public virtual void UpdateNode(InventoryNodeDTO node)
        {
            UltraTreeNode updNode = null;

            if (node == null)
                return;

            foreach (UltraTreeNode searchNode in treeInventory.Nodes)
            {
                updNode = FindNodeByMoRefIDAndConnectionName(node.VirtualizationObjectRefID, node.ConnectionName, searchNode);
                if (updNode != null)
                    break;
            }

            if (updNode == null)
            {
                // can not find a node in the tree
                return;
            }

            SetupNode(node, updNode);
            treeInventory.Refresh();
        }

        #endregion

        #region Add a node
        /// <summary>
        /// Climbs from the DTO's parent past every ancestor whose IsDrawnVisible is false, stopping
        /// at a visible one or at the top-most ancestor. For example, a machine whose folder is
        /// hidden but whose datacenter is drawn is attached under the datacenter node. If that
        /// ancestor is not in the tree, the protected AddNode does nothing.
        /// </summary>
        public virtual void AddNode(InventoryNodeDTO node)
        {
            InventoryNodeDTO parentNode = node.Parent;

            while (parentNode.IsDrawnVisible == false && parentNode.Parent != null)
            {
                parentNode = parentNode.Parent;
            }

            UltraTreeNode foundNode = FindNodeByMoRefIDAndConnectionName(parentNode.VirtualizationObjectRefID, node.ConnectionName);

            AddNode(node, foundNode);
        }

        /// <summary>
        /// The node must be a VirtualMachineNodeDTO, or the casts throw. The caller's flag picks
        /// the parent: the machine's parent folder when that folder is drawn, otherwise the
        /// folder's own parent. Only one level is skipped, unlike the loop in AddNode.
        /// </summary>
        public void AddNodeForVMView(InventoryNodeDTO node, bool isDrawnVisible)
        {
            UltraTreeNode foundNode;

            if (isDrawnVisible)
            {
                foundNode = FindNodeByMoRefIDAndConnectionName(((VirtualMachineNodeDTO)node).ParentFolderNodeDTO.VirtualizationObjectRefID,
                                                               node.ConnectionName);
            }
            else
            {
                foundNode = FindNodeByMoRefIDAndConnectionName(((VirtualMachineNodeDTO)node).ParentFolderNodeDTO.Parent.VirtualizationObjectRefID,
                                                               node.ConnectionName);
            }

            AddNode(node, foundNode);
        }

        #endregion

        #region Remove a node

        /// <summary>
        /// Removes the matching node together with its subtree. A DTO not present in the tree is
        /// ignored.
        /// </summary>
        public void RemoveNode(InventoryNodeDTO node)
        {
            UltraTreeNode foundNode = null;

            foreach (UltraTreeNode searchNode in this.treeInventory.Nodes)
            {
                foundNode = FindNodeByMoRefIDAndConnectionName(node.VirtualizationObjectRefID, node.ConnectionName, searchNode);
                if (foundNode != null)
                    break;
            }

            if (foundNode == null)
            {
                // can not find a node in the tree
                return;
            }

            foundNode.Remove();
            treeInventory.Refresh();
        }

        #endregion

        #region Move a node

        /// <summary>
        /// Finds the node to move and its new parent. The new parent is the nearest drawn ancestor
        /// of the DTO's current Parent, found the same way as in AddNode. If either is missing,
        /// nothing changes. The moved node is detached through its current parent tree node, so it
        /// must not be a root.
        /// </summary>
        public void MoveNode(InventoryNodeDTO node)
        {
            UltraTreeNode nodeToMove = null;
            foreach (UltraTreeNode searchNode in treeInventory.Nodes)
            {
                nodeToMove = FindNodeByMoRefIDAndConnectionName(node.VirtualizationObjectRefID, node.ConnectionName, searchNode);
                if (nodeToMove != null)
                    break;
            }

            InventoryNodeDTO destNode = node.Parent;

            while (destNode.IsDrawnVisible == false && destNode.Parent != null)
            {
                destNode = destNode.Parent;
            }

            UltraTreeNode newParent = null;
            foreach (UltraTreeNode searchNode in treeInventory.Nodes)
            {
                newParent = FindNodeByMoRefIDAndConnectionName(destNode.VirtualizationObjectRefID, node.ConnectionName, searchNode);
                if (newParent != null)
                    break;
            }

            if (nodeToMove == null || newParent == null)
            {
                // can not find a node in the tree
                return;
            }

            nodeToMove.Parent.Nodes.Remove(nodeToMove);

            // Reinserted in alphabetical position rather than appended, so the destination's
            // children stay ordered; its own subtree moves with it.
            InsertChildNodeProperly(newParent, nodeToMove);

            treeInventory.Refresh();


        }

        #endregion

        #region Expand nodes

        public void ExpandAll()
        {
            treeInventory.ExpandAll();
        }

        /// <summary>
        /// Collapses each root node and every node below it.
        /// </summary>
        public void CollapseAll()
        {
            foreach (UltraTreeNode node in treeInventory.Nodes)
            {
                node.CollapseAll();

                InventoryNodeItem savedNode = node.Tag as InventoryNodeItem;

                if (savedNode != null && !(savedNode.NodeDTO is HostSystemNodeDTO))
                {
                    node.CollapseAll();
                }
            }
        }


        /// <summary>
        /// Expands nodes to a specified level
        /// </summary>
        /// <param name="level">level will be passed in as zero based (0 = first level)</param>
        public virtual void ExpandToLevel(int level)
        {
            treeInventory.ExpandToNodeLevel(treeInventory.Nodes, level);
        }

        /// <summary>
        /// Unlike the level overload, this expands the entire subtree under the matching node. An
        /// unknown DTO is ignored.
        /// </summary>
        public virtual void ExpandToLevel(InventoryNodeDTO newNode)
        {
            UltraTreeNode foundNode = null;
            foreach (UltraTreeNode searchNode in treeInventory.Nodes)
            {
                foundNode = FindNodeByMoRefIDAndConnectionName(newNode.VirtualizationObjectRefID,
                                                                    newNode.ConnectionName, searchNode);
                if (foundNode != null)
                    break;
            }

            if (foundNode == null)
            {
                return;
            }

            foundNode.ExpandAll();

        }


        #endregion

        #endregion

        /// <summary>
        /// Only the first selected node decides the button state. With nothing selected, Properties
        /// and Remove are disabled and Add is left unchanged.
        /// </summary>
        public void EnableButtons()
        {
            if (treeInventory.SelectedNodes.Count >= 1)
            {
                InventoryNodeItem node = treeInventory.SelectedNodes[0].Tag as InventoryNodeItem;
                if (node != null)
                {
                    EnableButtons(node);
                }
            }
            else
            {
                this.EnablePropertiesButton(false);
                this.EnableRemoveButton(false);
            }
        }

        /// <summary>
        /// Selects the node in the tree that matches with the passed <paramref name="virtualizationObjectRefID"/>.
        /// </summary>
        /// <param name="virtualizationObjectRefID">
        /// The reference id of a virtualization object.
        /// </param>
        /// <param name="connectionName">
        /// The name of the connection.
        /// </param>
        public virtual void SelectNode(string virtualizationObjectRefID, string connectionName)
        {
            // The lookup requires both reference ID and connection name to match.
            UltraTreeNode foundNode = FindNodeByMoRefIDAndConnectionName(virtualizationObjectRefID, connectionName);

            if (foundNode != null)
            {
                foundNode.Selected = true;
                // When the found node is a leaf, its parent's subtree is expanded so the leaf can
                // be seen. A node that has children is selected without any expansion.
                if (foundNode.Nodes != null && foundNode.Nodes.Count == 0)
                {
                    if (foundNode.Parent != null)
                        foundNode.Parent.ExpandAll();
                }
            }
            else if (treeInventory.Nodes.Count > 0)
            {
                // if there are some items in the treeview that are loaded on start-up let's make sure that one is selected
                treeInventory.Nodes[0].Selected = true;
            }

        }

        /// <summary>
        /// Gets a value indicating whether a node exists in the Inventory Tree.
        /// </summary>
        /// <param name="node">The node instance or a node inheriting from
        /// InventoryNodeDTO.</param>
        /// <returns>True if node exists.</returns>
        public virtual bool NodeExists(InventoryNodeDTO node)
        {
            // Both keys must match, so the same reference ID under a different connection name
            // counts as absent.
            UltraTreeNode existsNode = FindNodeByMoRefIDAndConnectionName(node.VirtualizationObjectRefID, node.ConnectionName);
            return existsNode != null;
        }

        #region License members

        public void AddLicense(string host)
        {
        }

        public void RemoveLicense(string host)
        {
        }

        #endregion


        #endregion

        #region utility methods

        /// <summary>
        /// Returns the top-most node in the nodes hierarchy.
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        internal UltraTreeNode GetConnectionIDNode(UltraTreeNode node)
        {
            // Climbs Parent links recursively until it reaches a root. For example, a machine
            // under a host under a datacenter takes three recursive calls. On a root's first visit
            // the presenter fills in its InventoryNodeItem.PreferredConnection, and the ID is
            // cached in _preferedconnections.
            if (node.Parent == null)
            {
                InventoryNodeItem nodeItem = node.Tag as InventoryNodeItem;

                if (!_preferedconnections.ContainsKey(node) && nodeItem != null)
                {
                    Presenter.SetConnectionOnNode(nodeItem);
                    if (nodeItem.PreferredConnection != null)
                        _preferedconnections.Add(node, nodeItem.PreferredConnection.ID);

                }

                return node;
            }

            return GetConnectionIDNode(node.Parent);
        }

        /// <summary>
        /// Attempt to find a specific node by the virtualization object's reference ID.
        /// </summary>
        /// <param name="virtualizationObjectRefID">The reference ID of the virtualization object.</param>
        /// <returns>The found node or null.</returns>
        protected virtual UltraTreeNode FindNodeByMoRefIDAndConnectionName(string virtualizationObjectRefID, string connectionName)
        {
            // Searches root subtrees in order and returns the first match in depth-first
            // pre-order, or null.
            UltraTreeNode foundNode = null;

            foreach (UltraTreeNode searchNode in treeInventory.Nodes)
            {
                foundNode = FindNodeByMoRefIDAndConnectionName(virtualizationObjectRefID, connectionName, searchNode);
                if (foundNode != null)
                    break;
            }

            return foundNode;

        }

        /// <summary>
        /// Attempt to find a specific node by the virtualization object's reference ID.
        /// </summary>
        /// <param name="virtualizationObjectRefID">The referenece ID of the virtualization object.</param>
        /// <param name="node">The start node.</param>
        /// <returns>The found node or null.</returns>
        protected static UltraTreeNode FindNodeByMoRefIDAndConnectionName(string virtualizationObjectRefID, string connectionName, UltraTreeNode node)
        {
            // A node whose Tag is not an InventoryNodeItem ends the search of its whole subtree,
            // so none of its children are examined.
            if (node.Tag is InventoryNodeItem == false)
            {
                return null;
            }

            // The reference ID is compared with == and the connection name with Equals, so both
            // comparisons are exact and case-sensitive. For example, ("vm-1", "hostA") does not
            // match a node whose ConnectionName is "hosta".
            if (virtualizationObjectRefID == ((InventoryNodeItem)node.Tag).NodeDTO.VirtualizationObjectRefID
                && ((InventoryNodeItem)node.Tag).NodeDTO.ConnectionName.Equals(connectionName))
            {
                return node;
            }
            else
            {
                UltraTreeNode foundNode = null;


                foreach (UltraTreeNode childNode in node.Nodes)
                {
                    foundNode = FindNodeByMoRefIDAndConnectionName(virtualizationObjectRefID, connectionName, childNode);
                    if (foundNode != null)
                        return foundNode;
                }
            }

            return null;
        }


        /// <summary>
        /// Recursive Method that will iterate the DTOs and create the TreeNodes
        /// </summary>
        /// <param name="node">The DTO node</param>
        /// <param name="parentNode"></param>
        protected virtual void RenderTree(InventoryNodeDTO node, UltraTreeNode parentNode)
        {
            // create the new node
            UltraTreeNode newNode = new UltraTreeNode(node.ZalvitecID.ToString(), node.Name);

            // configure the node appearance
            SetupNode(node, newNode);

            // A node becomes a root when it has no parent tree node, and also when it is a client
            // connection whose LocalConnectionState is Disconnected. In that case it is lifted to
            // the top level even though a parent was passed. InsertRootNodeProperly places only
            // VirtualCenterRootNodeDTO and HostSystemNodeDTO items.
            if (parentNode == null || (node is IInventoryClientConnection == true && ((IInventoryClientConnection)node).LocalConnectionState == ClientConnectionState.Disconnected))
            {
                InsertRootNodeProperly(newNode);
            }
            else
            {
                // Children under a parent are appended in DTO order rather than inserted
                // alphabetically as AddNode does.
                parentNode.Nodes.Add(newNode);
            }

            // recursively add all children of this node     
            foreach (InventoryNodeDTO child in node.Children)
            {
                this.RenderTree(child, newNode);
            }
        }

        /// <summary>
        /// Set the appearance of the node
        /// </summary>
        /// <param name="dtoNode"></param>
        /// <param name="treeNode"></param>
        protected virtual void SetupNode(InventoryNodeDTO dtoNode, UltraTreeNode treeNode)
        {
            Image expandedImage = InventoryTreePresenter.GetExpandedNodeImage(dtoNode);
            Image normalImage = InventoryTreePresenter.GetNormalNodeImage(dtoNode, false);
            // A fresh InventoryNodeItem is built on every call, so an update replaces everything
            // previously stored in the Tag item, including connection data.
            InventoryNodeItem node = new InventoryNodeItem(dtoNode);

            treeNode.Text = dtoNode.Name;
            treeNode.LeftImages.Clear();

            // The expanded-state image is applied only when a normal image exists; otherwise both
            // images keep their previous appearance.
            if (normalImage != null)
            {
                treeNode.Override.NodeAppearance.Image = normalImage;

                if (expandedImage != null)
                    treeNode.Override.ExpandedNodeAppearance.Image = expandedImage;
            }


            // Center roots and hosts both carry the center connection looked up by their
            // ConnectionName. A standalone host therefore gets one only if the presenter finds a
            // center connection by that name.
            if (dtoNode is VirtualCenterRootNodeDTO || dtoNode is HostSystemNodeDTO)
            {
                var vcConnection = _presenter.GetVirtualCenterConnection(dtoNode.ConnectionName);

                node.VcConnectionDTO = vcConnection;
            }

            if (dtoNode is HostSystemNodeDTO)
            {
                treeNode.LeftImages.Clear();

                // The host connection is looked up first by the host's own Name, then by its
                // ConnectionName.
                var hostConnection = _presenter.GetHostConnection(dtoNode.Name) ?? _presenter.GetHostConnection(dtoNode.ConnectionName);

                // The credentials overlay is drawn only for a connected host with a stored
                // connection. CanAuthenticate chooses between the valid and the invalid
                // credentials badge.
                if (hostConnection != null && ((HostSystemNodeDTO)dtoNode).ConnectionState == HostConnectionStateTypes.Connected)
                {
                    treeNode.Override.NodeAppearance.Image =
                        UIHelpers.OverlayImage(
                            normalImage,
                            ((HostSystemNodeDTO)dtoNode).CanAuthenticate
                                ? Properties.Resources.CredentialsOverlay10x10
                                : Properties.Resources.InvalidCredentialsOverlay10x10);
                }

                node.LicensedFeatures = _presenter.GetLicensedFeatures(dtoNode.Name, ((HostSystemNodeDTO) dtoNode).GetUnicodeHostName(dtoNode.ConnectionName));

                if (hostConnection != null)
                {
                    // The connection's Host is normalized to its Unicode form before it is stored.
                    // When a center connection is also present, the separate root node for the
                    // same host is removed, so the host is not listed twice.
                    hostConnection.Host = hostConnection.UnicodeHost();
                    node.HostConnectionDTO = hostConnection;

                    // Remove Node in the tree if the connection information is saved in the root
                    if (node.VcConnectionDTO != null)
                    {
                        RemoveRootHostNode(hostConnection.Host);
                    }
                }

                treeNode.LeftImages.Add(node.Images);

                // show maintenance mode on nodes
                if (((HostSystemNodeDTO)dtoNode).ConnectionState == HostConnectionStateTypes.Connected && ((HostSystemNodeDTO)dtoNode).InMaintenanceMode)
                {
                    treeNode.Text = string.Format(Localization.Properties.ixleVanCommonStrings.InventoryMaintenanceMode, treeNode.Text);
                }
            }

            // Show disconnected state on nodes
            if (IsNodeDisconnected(dtoNode))
            {
                // Disconnected nodes are drawn grey and italic with a disconnected wrapper. The
                // else branch resets the font and colour, which matters because updates reuse tree
                // nodes that may have been styled as disconnected before.
                treeNode.Override.NodeAppearance.FontData.Italic = Infragistics.Win.DefaultableBoolean.True;
                treeNode.Override.NodeAppearance.ForeColor = Color.Gray;
                treeNode.Text = string.Format(Localization.Properties.ixleVanCommonStrings.InventoryDisconnected, treeNode.Text);
            }
            else
            {
                treeNode.Override.NodeAppearance.FontData.Reset();
                treeNode.Override.NodeAppearance.ForeColor = Color.Black;

                // Show No Credentials... on nodes
                if ((dtoNode is HostSystemNodeDTO) && (!((HostSystemNodeDTO)dtoNode).CanAuthenticate))
                {
                    // The credentials hint is shown only on hosts that are not disconnected and
                    // cannot authenticate. For example, a connected host in maintenance mode
                    // without valid credentials gets its text wrapped first in the maintenance
                    // format and then in the check-credentials format.
                    treeNode.Text = string.Format(Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.InventoryCheckCredentials, treeNode.Text);
                }
            }

            // The Tag is assigned last. Every lookup, menu builder and handler in this class reads
            // node data from it.
            treeNode.Tag = node;

            // renders images and messages that relate to the virtual machine
            VirtualMachineNodeDTO vm = dtoNode as VirtualMachineNodeDTO;

            if (vm == null)
                return;

            // Only Accessible and Orphaned change a machine's styling here. Any other state keeps
            // the styling set above; a disconnected machine, for example, stays grey from the
            // IsNodeDisconnected branch.
            switch (vm.ConnectionState)
            {
                case VirtualMachineConnectionStateTypes.Accessible:
                    treeNode.Override.NodeAppearance.FontData.Reset();
                    treeNode.Override.NodeAppearance.ForeColor = Color.Black;
                    break;

                case VirtualMachineConnectionStateTypes.Orphaned:
                    treeNode.Override.NodeAppearance.FontData.Italic = Infragistics.Win.DefaultableBoolean.True;
                    treeNode.Override.NodeAppearance.ForeColor = Color.Gray;
                    treeNode.Text = string.Format(Localization.Properties.ixleVanCommonStrings.InventoryOrphaned, treeNode.Text);
                    break;
            }

            // The change-tracking icon is added after any host images, so it shows alongside the
            // node's other left images.
            if (vm.CBTState == CBTStates.Enabled)
            {
                treeNode.LeftImages.Add(Properties.Resources.ChangeBlockTracking16x16);
            }
        }

        /// <summary>
        /// Remove a root node after we add it to its VirtualCenter parent node
        /// </summary>
        /// <param name="hostName">Will be a Host or IP address</param>
        private void RemoveRootHostNode(string hostName)
        {
            // Compares each root's DTO ConnectionName to the host with exact string equality. The
            // loop breaks straight after the removal because the collection being enumerated has
            // just changed. The cast requires every root's Tag to be an InventoryNodeItem.
            foreach (UltraTreeNode node in treeInventory.Nodes)
            {
                if (((InventoryNodeItem)node.Tag).NodeDTO.ConnectionName == hostName)
                {
                    treeInventory.Nodes.Remove(node);
                    break;
                }
            }
        }

        /// <summary>
        /// If there is one selected node then it goes and retrieves the credential information cached
        /// under that node.
        /// </summary>
        /// <returns>Returns an empty list if no nodes are selected, or more than one.</returns>
        public virtual List<WebServiceConnectionDTO> GetSelectedConnectionInfos()
        {
            List<WebServiceConnectionDTO> connectionInfo = new List<WebServiceConnectionDTO>();

            if (treeInventory.SelectedNodes.Count == 1)
            {
                InventoryNodeItem nodeItem = treeInventory.SelectedNodes[0].Tag as InventoryNodeItem;

                if (nodeItem != null)
                {
                    // A host connection takes precedence. A host that carries both a host
                    // connection and its center's connection yields only the host connection. Zero
                    // or several selected nodes yield an empty list.
                    if (nodeItem.HostConnectionDTO != null)
                        connectionInfo.Add(nodeItem.HostConnectionDTO);
                    else if (nodeItem.VcConnectionDTO != null)
                        connectionInfo.Add(nodeItem.VcConnectionDTO);
                }
            }

            return connectionInfo;
        }

        /// <summary>
        /// Evaluates the node passed in and enables or disables toolbuttons as necessary
        /// </summary>
        /// <param name="node">NodeObject to update toolbar against</param>
        public void EnableButtons(InventoryNodeItem node)
        {
            // Add is always enabled here. Properties and Remove are enabled only for root nodes,
            // or for nodes that carry their own host connection.
            EnableAddButton(true);

            // can't rename HostSystemNodes
            if (((InventoryNodeDTO)node.NodeDTO).IsRoot || node.HostConnectionDTO != null)
            {
                EnablePropertiesButton(true);
                EnableRemoveButton(true);
            }
            else
            {
                EnablePropertiesButton(false);
                EnableRemoveButton(false);
            }
        }

        /// <summary>
        /// These helpers set SharedProps.Enabled, which applies to every instance of the tool key,
        /// whether it sits on the main toolbar or in a menu.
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

        /// <summary>
        /// Determines if a node is connected or not
        /// </summary>
        /// <param name="node"></param>
        /// <returns></returns>
        private static bool IsNodeDisconnected(InventoryNodeDTO node)
        {
            // Client-connection DTOs are judged by LocalConnectionState and machines by their
            // ConnectionState. Every other node type counts as connected.
            if (node is IInventoryClientConnection)
            {
                return (((IInventoryClientConnection)node).LocalConnectionState == ClientConnectionState.Disconnected);
            }
            else if (node is VirtualMachineNodeDTO)
            {
                return (((VirtualMachineNodeDTO)node).ConnectionState == VirtualMachineConnectionStateTypes.Disconnected);
            }

            return false;
        }

        /// <summary>
        /// Finds the correct place to insert a child node so it will get sorted properly
        /// </summary>
        /// <param name="nodeToInsertInto"></param>
        /// <param name="nodeToInsert"></param>
        protected virtual void InsertChildNodeProperly(UltraTreeNode nodeToInsertInto, UltraTreeNode nodeToInsert)
        {
            // Scans the children linearly and stops at the first one whose text compares greater,
            // inserting before it, so equal texts go after the existing ones. For example,
            // children "alpha" and "gamma" with "beta" inserted give index 1. This assumes the
            // existing children are already in order, and it compares the displayed text,
            // including any state wrappers.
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
        /// Finds the correct place to insert a root node so it will get sorted properly
        /// </summary>
        /// <param name="newRoot"></param>
        protected virtual void InsertRootNodeProperly(UltraTreeNode newRoot)
        {
            InventoryNodeItem newNode = newRoot.Tag as InventoryNodeItem;

            if (newNode == null)
                return;

            // Roots are kept with center roots first in alphabetical order and hosts after them,
            // also alphabetical. The two indexes are tracked separately depending on the kind of
            // the new root.
            int vcSortedIndex = 0;
            int hostSortedIndex = 0;

            foreach (UltraTreeNode node in treeInventory.Nodes)
            {
                // The host index counts every root visited, so if no later host compares greater
                // it ends up equal to Nodes.Count and the new host is appended.
                hostSortedIndex++;

                if (newNode.NodeDTO is VirtualCenterRootNodeDTO)
                {
                    InventoryNodeItem nItem = node.Tag as InventoryNodeItem;

                    // Skip over host nodes since they are always at the bottom
                    if (nItem == null || nItem.NodeDTO is HostSystemNodeDTO)
                    {
                        continue;
                    }

                    // For a new center root, the index counts center roots whose text sorts at or
                    // before the new one. At the first center root that sorts after it, the index
                    // takes that node's position. For example, with roots [a, c, hostX], a new
                    // root "b" is inserted at index 1.
                    if (node.Text.CompareTo(newRoot.Text) < 1)
                        vcSortedIndex++;
                    else
                    {
                        vcSortedIndex = node.Index;
                        break;
                    }
                }

                if (newNode.NodeDTO is HostSystemNodeDTO)
                {
                    InventoryNodeItem hNode = node.Tag as InventoryNodeItem;

                    // Skip over VC nodes since they are always at the top
                    if (hNode == null || hNode.NodeDTO is VirtualCenterRootNodeDTO)
                    {
                        continue;
                    }

                    // For a new host, the first host root that sorts after it fixes the position.
                    // For example, with [vcA, vcB, h1, h3], a new host "h2" gets index 3 and goes
                    // before "h3".
                    if (node.Text.CompareTo(newRoot.Text) >= 1)
                    {
                        hostSortedIndex = node.Index;
                        break;
                    }
                }
            }

            if (newNode.NodeDTO is VirtualCenterRootNodeDTO)
            {
                // A center root that sorts after every other center root gets an index equal to
                // the number of center roots. For example, with [a, hostX], a new root "z" gets
                // index 1, which is still before the hosts. It is appended only when no roots at
                // all follow it.
                if (vcSortedIndex == treeInventory.Nodes.Count)
                    treeInventory.Nodes.Add(newRoot);
                else
                    treeInventory.Nodes.Insert(vcSortedIndex, newRoot);
            }
            else if (newNode.NodeDTO is HostSystemNodeDTO)
            {
                if (hostSortedIndex == treeInventory.Nodes.Count)
                {
                    // On the append path, a host that is already a root is not added a second
                    // time.
                    if (!treeInventory.Nodes.Contains(newRoot))    // Keeps host from getting added more than once
                        treeInventory.Nodes.Add(newRoot);
                }
                else
                    treeInventory.Nodes.Insert(hostSortedIndex, newRoot);
            }
        }

        /// <summary>
        /// Adds the specifed node to the tree
        /// </summary>
        /// <param name="node">Node to be added</param>
        /// <param name="foundNode">The node that the new node will be added to</param>
        protected virtual void AddNode(InventoryNodeDTO node, UltraTreeNode foundNode)
        {
            // A null parent tree node means the DTO is silently not drawn. The Sort override on
            // the parent's children is set in addition to inserting the child in alphabetical
            // position.
            if (foundNode != null)
            {
                UltraTreeNode newNode = new UltraTreeNode(node.ZalvitecID.ToString(), node.Name);

                SetupNode(node, newNode);

                foundNode.Nodes.Override.Sort = SortType.Ascending;

                InsertChildNodeProperly(foundNode, newNode);

                treeInventory.Refresh();
            }
        }
        #endregion

        #region event handlers

        /// <summary>
        /// Runs on a worker thread that ToolClick starts. The selection is read through a
        /// synchronous Invoke on the UI thread, the presenter's SetCBTState call runs on the worker
        /// thread, and UpdateNode is marshalled back to redraw the node's icon and text. Any
        /// selected node that is not a virtual machine is left unchanged.
        /// </summary>
        private void ChangeTracking()
        {
            InventoryNodeDTO nodeDto = null;

            InventoryNodeItem nodeItem = this.Invoke(new Func<object>(() => (treeInventory.SelectedNodes[0]).Tag)) as InventoryNodeItem;
            if (nodeItem != null)
            {
                nodeDto = (InventoryNodeDTO)nodeItem.NodeDTO;
            }

            if (nodeDto != null)
            {
                if (nodeDto is VirtualMachineNodeDTO)
                {
                    VirtualMachineNodeDTO vmNode = (VirtualMachineNodeDTO)nodeDto;

                    // The presenter's returned state is written into the DTO before the redraw,
                    // because SetupNode takes the change-tracking icon from vmNode.CBTState.
                    vmNode.CBTState = this._presenter.SetCBTState(vmNode);

                    this.Invoke((MethodInvoker)(() => UpdateNode(nodeDto)));
                }
            }
        }

        private void panelUnloaded_VisiblityChanged(object sender, EventArgs e)
        {
            // While the "no items" panel is shown there is nothing selectable, so the presenter is
            // told the selection is empty.
            if (this.panelUnloaded.Visible)
            {
                _presenter.OnInventoryNodeSelectedChanged(new IInventoryNode[0]);
            }
        }

        private void treeInventory_VisibleChanged(object sender, EventArgs e)
        {
            // Reports only the first selected node, as a one-element array, unlike
            // ActiveGroupChangedHandler, which forwards every selected node.
            if (this.treeInventory.Visible)
            {
                _presenter.OnInventoryNodeSelectedChanged(this.treeInventory.SelectedNodes.Count == 0 ? new IInventoryNode[0] :
                      new IInventoryNode[] { ((InventoryNodeItem)this.treeInventory.SelectedNodes[0].Tag).NodeDTO });
            }
        }
        /// <summary>
        /// Reverses ShowConnectionFailureMessage by removing the three tooltips and hiding the
        /// strip. It then asks the presenter to drop its stored failure messages.
        /// </summary>
        private void linkClearFailure_LinkClicked(object sender, Infragistics.Win.FormattedLinkLabel.LinkClickedEventArgs e)
        {
            toolTipManagerInventory.ResetUltraToolTip(panelConnectionFailed);
            toolTipManagerInventory.ResetUltraToolTip(labelConnectionFailure);
            toolTipManagerInventory.ResetUltraToolTip(pictureBoxConnectionFailed);
            panelConnectionFailed.Visible = false;

            _presenter.ClearConnectionFailureMessages();
        }

        internal virtual void treeInventory_AfterSelect(object sender,
                                                        SelectEventArgs e)
        {
            // Only a single selection whose Tag is an InventoryNodeItem updates the presenter, the
            // buttons and the context menu. An empty selection restores the default menu. A
            // multiple selection leaves whatever state the previous selection set.
            if (e.NewSelections.Count == 1 && e.NewSelections[0].Tag is InventoryNodeItem)
            {
                InventoryNodeItem[] nodes = new InventoryNodeItem[e.NewSelections.Count];
                for (int i = 0; i < nodes.Length; i++)
                {
                    nodes[i] = e.NewSelections[i].Tag as InventoryNodeItem;
                }

                _presenter.OnInventoryNodeSelectedChanged(Array.ConvertAll(nodes, i => i.NodeDTO));
                EnableButtons(nodes[0]);
                BuildContextMenu(nodes[0]);
            }
            else if (e.NewSelections.Count == 0)
            {
                _presenter.OnInventoryNodeSelectedChanged(new IInventoryNode[0]);
                ShowDefaultContextMenu(true);
            }
        }

        internal virtual void labelNoConnections_Click(object sender, EventArgs e)
        {
            // The click is treated as a mouse click, so the event arguments are cast to
            // MouseEventArgs. The context menu is attached only to the tree, so on the empty-state
            // label a right click pops it up by hand. It then disables Refresh, because there is
            // nothing to refresh.
            if (((MouseEventArgs)e).Button == MouseButtons.Right)
            {
                contextMenuPopupMenuTool.ShowPopup();
                this.FormatContextMenuButtonEnabledState(RefreshString, false);
            }
        }

        internal virtual void OnTreeInventory_MouseDown(object sender, MouseEventArgs e)
        {
            Zalvitec.Windows.Forms.Controls.Tree tree = sender as Zalvitec.Windows.Forms.Controls.Tree;

            if (tree == null)
                return;

            // A right click first deselects everything and then selects the node under the
            // pointer. The context menu is therefore rebuilt for that node through AfterSelect
            // before it appears. Clicking empty space leaves nothing selected.
            if (e.Button == MouseButtons.Right)
            {
                if (tree.SelectedNodes.Count >= 1)
                {
                    foreach (UltraTreeNode node in tree.SelectedNodes)
                    {
                        node.Selected = false;
                    }
                }
                else
                {
                    this.ShowDefaultContextMenu(true);
                }

                UltraTreeNode nodeMousedOver = tree.GetNodeFromPoint(e.X, e.Y);

                if (nodeMousedOver != null)
                {
                    nodeMousedOver.Selected = true;
                }
            }
            else if (e.Button == MouseButtons.Left)
            {
                // Is the mouse actually over a node?
                UltraTreeNode node = tree.GetNodeFromPoint(e.X, e.Y);

                // A left press on a node starts a drag and drop that carries a clone of the node.
                // The clone's Tag item is given the root's center connection, and the root's host
                // connection when it has none of its own, so a drop target gets the connection
                // data without walking the tree. GetConnectionIDNode also resolves the root's
                // preferred connection as a side effect.
                if (node != null)
                {
                    UltraTreeNode tmpNode = GetConnectionIDNode(node);
                    UltraTreeNode clone = (UltraTreeNode)node.Clone();
                    InventoryNodeItem cloneItem = clone.Tag as InventoryNodeItem;
                    InventoryNodeItem tmpNodeItem = tmpNode.Tag as InventoryNodeItem;

                    if (cloneItem != null && tmpNodeItem != null)
                    {
                        cloneItem.VcConnectionDTO = tmpNodeItem.VcConnectionDTO;
                    }

                    if (cloneItem != null && tmpNodeItem != null && cloneItem.HostConnectionDTO == null)
                    {
                        cloneItem.HostConnectionDTO = tmpNodeItem.HostConnectionDTO;
                    }

                    tree.DoDragDrop(clone, DragDropEffects.All);
                }
            }
        }

        /// <summary>
        /// The designer wires this private handler, which forwards to the internal virtual method
        /// so that an override of that method takes effect.
        /// </summary>
        private void treeInventory_MouseDown(object sender, MouseEventArgs e)
        {
            this.OnTreeInventory_MouseDown(sender, e);
        }

        #region toolbar methods

        private void toolBarManager1_ToolClick(object sender, Infragistics.Win.UltraWinToolbars.ToolClickEventArgs e)
        {
            // Hit this code below when clicked on one of the AddCredentials for a root host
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
                case VirtualCenterString:
                    _presenter.OnAddVCConnection();
                    break;
                case EsxHostString:
                    _presenter.OnAddHostConnection();
                    break;
                case BackupGroupString:
                    OnAddBackupGroup();
                    break;
                case PropertiesString:
                    this._presenter.EditConnections(this.GetSelectedConnectionInfos());
                    break;
                case RemoveString:
                    RemoveNode();
                    break;
                case HostsAndClustersString:
                    // The owning menu's icon is swapped to show the chosen mode before the
                    // presenter changes the tree's display mode.
                    e.Tool.OwningMenu.SharedProps.AppearancesSmall.Appearance.Image = Zalvitec.ixleVan.Client.InventoryModule.Properties.Resources.HostsAndClusters16x16;
                    _presenter.ChangeDisplayMode(InventoryViewModeType.HostsAndClusters);
                    break;
                case VirtualMachinesAndTemplatesString:
                    e.Tool.OwningMenu.SharedProps.AppearancesSmall.Appearance.Image = Zalvitec.ixleVan.Client.InventoryModule.Properties.Resources.VirtualMachinesAndTemplates16x16;
                    _presenter.ChangeDisplayMode(InventoryViewModeType.VirtualMachinesAndTemplates);
                    break;
                case BackupString:
                    BackupNode();
                    break;
                case ReplicateString:
                    ReplicateNode();
                    break;
                case RestoreString:
                    RestoreNode();
                    break;
                case ViewHistoryString:
                    ViewHistory();
                    break;
                case RemoveCredentialsString:
                    RemoveConnection();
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
                case ChangeTrackingString:
                    {
                        // A new thread is started for every click, so the ChangeTracking round
                        // trip does not hold the UI thread.
                        ThreadStart changeTrackThread = new ThreadStart(ChangeTracking);
                        Thread myThreadObj = new Thread(changeTrackThread);
                        myThreadObj.Start();
                        break;
                    }
                case VSSToolsConfigString:
                    ConfigureVSSTools();
                    break;

                case VAConfigurationString:
                    ConfigureVA();
                    break;

                case VADeployString:
                    DeployVA();
                    break;
            }
        }

        private void ConfigureVA()
        {
            // Acts only on the first selected node, and only when the presenter identifies that
            // machine as a virtual appliance.
            if (treeInventory == null || treeInventory.SelectedNodes.Count == 0)
                return;

            InventoryNodeItem nodeItem = treeInventory.SelectedNodes[0].Tag as InventoryNodeItem;

            if (nodeItem == null)
                return;

            if (nodeItem.NodeDTO is VirtualMachineNodeDTO && _presenter.IsVirtualAppliance((VirtualMachineNodeDTO)nodeItem.NodeDTO))
            {
                this._presenter.ConfigureVAForm((VirtualMachineNodeDTO)nodeItem.NodeDTO);
            }
        }

        private void DeployVA()
        {
            // Passes the first selected node's DTO whatever its type; the menu shows this entry
            // only for clusters and hosts.
            if (treeInventory == null || treeInventory.SelectedNodes.Count == 0)
                return;

            InventoryNodeItem nodeItem = treeInventory.SelectedNodes[0].Tag as InventoryNodeItem;

            if (nodeItem == null)
                return;

            this._presenter.DeployVA((InventoryNodeDTO)nodeItem.NodeDTO);
        }

        private void ReplicateNode()
        {
            // The presenter call takes no node; the selection is only checked to decide whether
            // the call happens.
            if (treeInventory == null || treeInventory.SelectedNodes.Count == 0)
                return;

            InventoryNodeItem nodeItem = treeInventory.SelectedNodes[0].Tag as InventoryNodeItem;

            if (nodeItem != null)
            {
                _presenter.CreateReplicationJob();
            }
        }

        private void toolBarManagerInventoryDirectory_BeforeToolbarListDropdown(object sender, Infragistics.Win.UltraWinToolbars.BeforeToolbarListDropdownEventArgs e)
        {
            // Cancelling every request stops the toolbar list dropdown from ever opening.
            e.Cancel = true;
        }
        #endregion

        /// <summary>
        /// Makes changes to the context menu when it is triggered from a selection of a node
        /// in a treeview.
        /// </summary>
        /// <param name="node">The currently selected node</param>
        private void BuildContextMenu(InventoryNodeItem node)
        {
            if (node == null)
                return;

            if (contextMenuPopupMenuTool == null)
                return;

            // The menu is emptied and rebuilt in a fixed order: the host-credentials submenu, the
            // credential entries, the virtual appliance entries, then Backup, Replicate and
            // Restore. Machine-specific entries follow, then View History and Refresh Inventory.
            contextMenuPopupMenuTool.Tools.Clear();

            contextMenuPopupMenuTool.Tools.Add(this.BuildContextMenuForHosts((InventoryNodeDTO)node.NodeDTO));
            contextMenuPopupMenuTool.Tools.Add(AddContextMenuButton(AddCredentialsString, Localization.Properties.ixleVanCommonStrings.AddCredentials, false, Properties.Resources.ConnectionAdd16x16));
            contextMenuPopupMenuTool.Tools.Add(AddContextMenuButton(CredentialPropertiesString, Localization.Properties.ixleVanCommonStrings.CredentialProperties, false, Properties.Resources.ConnectionProperties16x16));
            contextMenuPopupMenuTool.Tools.Add(AddContextMenuButton(RemoveCredentialsString, Localization.Properties.ixleVanCommonStrings.RemoveCredentials, false, Properties.Resources.ConnectionRemove16x16));
            contextMenuPopupMenuTool.Tools.Add(AddContextMenuButton(VAConfigurationString, Localization.Properties.ixleVanCommonStrings.VirtualApplianceConfig, true, Properties.Resources.VAConfigure16x16));
            contextMenuPopupMenuTool.Tools.Add(AddContextMenuButton(VADeployString, Localization.Properties.ixleVanCommonStrings.VirtualApplianceDeployment, true, Properties.Resources.VAAdd16x16));
            contextMenuPopupMenuTool.Tools.Add(AddContextMenuButton(BackupString, Localization.Properties.ixleVanCommonStrings.Backup, true, Properties.Resources.BackupVirtualMachine16x16));
            contextMenuPopupMenuTool.Tools.Add(AddContextMenuButton(ReplicateString, Localization.Properties.ixleVanCommonStrings.Replicate, false, Properties.Resources.ReplicateVirtualMachine16x16));
            contextMenuPopupMenuTool.Tools.Add(AddContextMenuButton(RestoreString, Localization.Properties.ixleVanCommonStrings.Restore, false, Properties.Resources.RestoreVirtualMachine16x16));

            if (node.NodeDTO is VirtualMachineNodeDTO)
            {
                contextMenuPopupMenuTool.Tools.Add(AddContextMenuButton(ChangeTrackingString, Localization.Properties.ixleVanCommonStrings.ChangeTracking, true, Properties.Resources.ChangeBlockTracking16x16));

                // Tools configuration is offered only for powered-on machines whose RuntimeGuestID
                // starts with "windows" or "winLonghorn", compared case-sensitively.
                if (((VirtualMachineNodeDTO)node.NodeDTO).PowerState == PowerStateTypes.On)
                {
                    if (((VirtualMachineNodeDTO)node.NodeDTO).RuntimeGuestID.StartsWith("windows") || ((VirtualMachineNodeDTO)node.NodeDTO).RuntimeGuestID.StartsWith("winLonghorn"))
                    {
                        UltraTreeNode foundNode = FindNodeByMoRefIDAndConnectionName(node.NodeDTO.VirtualizationObjectRefID, node.NodeDTO.ConnectionName);
                        UltraTreeNode connectionNode = GetConnectionIDNode(foundNode);
                        UltraTreeNode clone = (UltraTreeNode)foundNode.Clone();
                        InventoryNodeItem cloneItem = clone.Tag as InventoryNodeItem;
                        InventoryNodeItem connectionItem = connectionNode.Tag as InventoryNodeItem;

                        if (cloneItem != null && connectionItem != null)
                        {
                            cloneItem.VcConnectionDTO = connectionItem.VcConnectionDTO;
                        }

                        if (cloneItem != null && connectionItem != null && cloneItem.HostConnectionDTO == null)
                        {
                            cloneItem.HostConnectionDTO = connectionItem.HostConnectionDTO;
                        }

                        contextMenuPopupMenuTool.Tools.Add(AddContextMenuButton(VSSToolsConfigString, Localization.Properties.ixleVanCommonStrings.ConfigureVSSContextMenu,
                      true, Properties.Resources.ConnectionProperties16x16));
                    }
                }
            }

            contextMenuPopupMenuTool.Tools.Add(AddContextMenuButton(ViewHistoryString, Localization.Properties.ixleVanCommonStrings.ViewHistory, true, Properties.Resources.Job16x16));
            contextMenuPopupMenuTool.Tools.Add(AddContextMenuButton(RefreshInventoryString, Localization.Properties.ixleVanCommonStrings.RefreshInventory, true, Properties.Resources.ConnectionRefresh16x16));

            // The Backup caption becomes the localized word followed by the node's formatted name,
            // using FormatHostName.
            this.FormatContextMenuButtonCaption(BackupString, FormatHostName(Localization.Properties.ixleVanCommonStrings.Backup, (InventoryNodeDTO)node.NodeDTO));
            this.FormatContextMenuButtonCaption(ReplicateString, string.Format(Localization.Properties.ixleVanCommonStrings.Replicate));
            this.FormatContextMenuButtonCaption(RemoveCredentialsString, string.Format(Localization.Properties.ixleVanCommonStrings.RemoveCredentials));

            // These are the defaults for every node type. The host submenu is visible, while the
            // single Add Credentials button, the virtual appliance entries and Restore are hidden.
            // Credential editing and Replicate start disabled. The type branches below then
            // override only what differs.
            this.FormatContextMenuButtonVisibility(AddCredentialString, true);
            this.FormatContextMenuButtonVisibility(AddCredentialsString, false);
            this.FormatContextMenuButtonVisibility(VAConfigurationString, false);
            this.FormatContextMenuButtonVisibility(VADeployString, false);
            this.FormatContextMenuButtonVisibility(RestoreString, false);

            this.FormatContextMenuButtonEnabledState(RemoveCredentialsString, false);
            this.FormatContextMenuButtonEnabledState(CredentialPropertiesString, false);
            this.FormatContextMenuButtonEnabledState(ReplicateString, false);

            this.FormatContextMenuButtonEnabledState(CredentialPropertiesString, false);

            // For a center root, Remove Credentials is enabled and captioned as removing the
            // center connection, Credential Properties is enabled, and Add Credentials stays
            // disabled.
            if (node.NodeDTO is VirtualCenterRootNodeDTO)
            {
                this.FormatContextMenuButtonCaption(AddCredentialsString, string.Format(Localization.Properties.ixleVanCommonStrings.AddCredentials, Localization.Properties.ixleVanCommonStrings.VirtualCenter));
                this.FormatContextMenuButtonEnabledState(AddCredentialsString, false);
                this.FormatContextMenuButtonEnabledState(RemoveCredentialsString, true);
                this.FormatContextMenuButtonCaption(RemoveCredentialsString, string.Format(Localization.Properties.ixleVanCommonStrings.RemoveVirtualCenter));
                this.FormatContextMenuButtonEnabledState(CredentialPropertiesString, true);
            }
            else if (node.NodeDTO is ClusterComputeResourceNodeDTO)
            {
                this.FormatContextMenuButtonEnabledState(VADeployString, true);
                this.FormatContextMenuButtonVisibility(VADeployString, true);
            }
            else if (node.NodeDTO is DatacenterNodeDTO || node.NodeDTO is FolderNodeDTO)
            {

            }
            else if (node.NodeDTO is HostSystemNodeDTO)
            {
                this.FormatContextMenuButtonCaption(AddCredentialsString, string.Format(Localization.Properties.ixleVanCommonStrings.AddCredentials, Localization.Properties.ixleVanCommonStrings.Host));

                // A host with a stored connection gets Remove and Properties enabled. One without
                // gets Add Credentials enabled and captioned with its name. In both cases the
                // single button replaces the submenu and the deploy entry is shown.
                if (node.HostConnectionDTO != null)
                {
                    this.FormatContextMenuButtonEnabledState(RemoveCredentialsString, true);
                    this.FormatContextMenuButtonEnabledState(AddCredentialsString, false);
                    this.FormatContextMenuButtonEnabledState(CredentialPropertiesString, true);
                }
                else
                {
                    this.FormatContextMenuButtonCaption(AddCredentialsString, FormatHostName(Localization.Properties.ixleVanCommonStrings.AddCredentialsFor, (InventoryNodeDTO)node.NodeDTO));
                    this.FormatContextMenuButtonEnabledState(AddCredentialsString, true);
                }

                this.FormatContextMenuButtonCaption(VAConfigurationString, Localization.Properties.ixleVanCommonStrings.VirtualApplianceConfig);
                this.FormatContextMenuButtonVisibility(AddCredentialsString, true);
                this.FormatContextMenuButtonVisibility(AddCredentialString, false);

                this.FormatContextMenuButtonEnabledState(VADeployString, true);
                this.FormatContextMenuButtonVisibility(VADeployString, true);

                // The presenter receives the host DTO so it can check for its savepoints; this
                // method itself returns nothing.
                DoesHostHaveSavepoints();
            }
            else if (node.NodeDTO is ResourcePoolNodeDTO || node.NodeDTO is VirtualAppNodeDTO)
            {
                this.FormatContextMenuButtonEnabledState(AddCredentialString, false);
            }
            else if (node.NodeDTO is VirtualMachineNodeDTO)
            {
                VirtualMachineNodeDTO nodeDTO = (VirtualMachineNodeDTO)node.NodeDTO;

                // Restore is shown for a machine only if the presenter reports an active savepoint
                // for it.
                ShowRestoreOption(this._presenter.DoesNodeHaveActiveSavepoint(node.NodeDTO as VirtualMachineNodeDTO));

                this.FormatContextMenuButtonCaption(AddCredentialsString, string.Format(Localization.Properties.ixleVanCommonStrings.AddCredentials, Localization.Properties.ixleVanCommonStrings.Host));
                this.FormatContextMenuButtonEnabledState(AddCredentialString, false);
                this.FormatContextMenuButtonVisibility(AddCredentialString, false);

                this.FormatContextMenuButtonVisibility(AddCredentialsString, true);
                this.FormatContextMenuButtonEnabledState(AddCredentialsString, false);

                bool IsVA = this._presenter.IsVirtualAppliance(node.NodeDTO as VirtualMachineNodeDTO);

                if (IsVA)
                {
                    this.FormatContextMenuButtonVisibility(VAConfigurationString, true);
                    this.FormatContextMenuButtonEnabledState(VAConfigurationString, true);
                }
                else
                {
                    this.FormatContextMenuButtonEnabledState(VAConfigurationString, false);
                    this.FormatContextMenuButtonVisibility(VAConfigurationString, false);
                }

                // Replicate is enabled only when the parent host is known, does not match both
                // EsxiHostType and EsxVersion, and the machine is not a template. Otherwise it
                // stays disabled from the defaults.
                if (nodeDTO.ParentHostSystemNodeDTO != null)
                {
                    if (nodeDTO.ParentHostSystemNodeDTO.ProductLineId == EsxiHostType && nodeDTO.ParentHostSystemNodeDTO.Version == EsxVersion)
                    {
                        FormatContextMenuButtonEnabledState(ReplicateString, false);
                    }
                    else
                    {
                        if (!nodeDTO.IsTemplate)
                        {
                            FormatContextMenuButtonEnabledState(ReplicateString, true);
                        }
                    }
                }

                this.FormatContextMenuButtonCaption(ReplicateString, FormatHostName(Localization.Properties.ixleVanCommonStrings.Replicate, (InventoryNodeDTO)node.NodeDTO));
                // The caption reads "enable" while tracking is off and "disable" while it is on.
                // The entry is usable only if the machine supports tracking and is not a template.
                this.FormatContextMenuButtonCaption(ChangeTrackingString, nodeDTO.CBTState != CBTStates.Enabled ? Localization.Properties.ixleVanCommonStrings.EnableChangeTracking : Localization.Properties.ixleVanCommonStrings.DisableChangeTracking);
                this.FormatContextMenuButtonEnabledState(ChangeTrackingString, nodeDTO.IsCBTSupported && !nodeDTO.IsTemplate);
            }
            else
            {
                // Any DTO type not handled above throws. Because this runs from AfterSelect, the
                // exception surfaces in the selection event.
                throw new Exception("User has clicked on an icon which wasn't originally handled in InventoryDirectoryView.BuildContextMenu");
            }

            // While a job wizard is open, Backup, Replicate and Restore are disabled whatever the
            // node type allowed.
            if (_presenter.IsInJobWizard())
            {
                this.FormatContextMenuButtonEnabledState(BackupString, false);
                this.FormatContextMenuButtonEnabledState(ReplicateString, false);
                this.FormatContextMenuButtonEnabledState(RestoreString, false);
            }
        }

        /// <summary>
        /// Changes the default context menu to it's original state after operations have happened
        /// such as, a user has added an ESX host to the tree.
        /// </summary>
        public void ShowDefaultContextMenu(bool show)
        {
            if (show)
            {
                if (contextMenuPopupMenuTool == null)
                    return;

                // The default menu holds the designer's Add popup, View History and Refresh
                // Inventory, and contains no node-specific entries.
                contextMenuPopupMenuTool.Tools.Clear();
                contextMenuPopupMenuTool.Tools.Add(addInventoryItemPopupMenuTool);
                contextMenuPopupMenuTool.Tools.Add(AddContextMenuButton(ViewHistoryString, Localization.Properties.ixleVanCommonStrings.ViewHistory, true, Properties.Resources.Job16x16));
                if (!contextMenuPopupMenuTool.Tools.Exists(RefreshInventoryString))
                {
                    contextMenuPopupMenuTool.Tools.Add(AddContextMenuButton(RefreshInventoryString, Localization.Properties.ixleVanCommonStrings.RefreshInventory, false, Properties.Resources.ConnectionRefresh16x16));
                }

            }
            else
            {
                // Passing false removes the popup from the manager's Tools collection altogether,
                // rather than emptying it.
                toolBarManagerInventoryDirectory.Tools.Remove(contextMenuPopupMenuTool);
            }

        }

        private PopupMenuTool BuildContextMenuForHosts(InventoryNodeDTO node)
        {
            // A new submenu object is built on each call. Its caption names hosts generally, and
            // it gets one child button per host the presenter reports as lacking credentials. For
            // example, hosts [hostA, hostB] give keys "hostAHostContextMenuItem" and
            // "hostBHostContextMenuItem".
            List<PopupMenuTool> contextMenu = new List<PopupMenuTool>();

            PopupMenuTool parent = new PopupMenuTool(AddCredentialString);
            parent.InstanceProps.DisplayStyle = ToolDisplayStyle.ImageAndText;
            parent.SharedProps.Caption = string.Format(Localization.Properties.ixleVanCommonStrings.AddCredentials, Localization.Properties.ixleVanCommonStrings.Host);
            parent.SharedProps.AppearancesSmall.Appearance.Image = Properties.Resources.ConnectionAdd16x16;
            contextMenu.Add(parent);

            foreach (string hostname in this.ContextMenuAddSubHosts(node))
            {
                parent.Tools.Add(AddContextMenuButton(hostname, hostname, false, true, Properties.Resources.EsxHost16x16));
            }

            // An earlier submenu registered under the same key is removed and replaced, so the
            // manager's tool for AddCredentialString is always this new instance.
            if (!toolBarManagerInventoryDirectory.Tools.Exists(parent.Key))
            {
                toolBarManagerInventoryDirectory.Tools.Add(parent);
            }
            else
            {
                toolBarManagerInventoryDirectory.Tools.Remove(parent);
                toolBarManagerInventoryDirectory.Tools.Add(parent);
            }

            // The submenu is enabled only when at least one host was listed; an empty list leaves
            // it visible but disabled.
            FormatContextMenuButtonEnabledState(AddCredentialString, parent.Tools.Count != 0);

            return parent;
        }

        /// <summary>
        /// Overload for ordinary buttons whose key stays exactly as given.
        /// </summary>
        private ButtonTool AddContextMenuButton(string key, string caption, bool firstInGroup, Image image)
        {
            return AddContextMenuButton(key, caption, firstInGroup, false, image);
        }

        private ButtonTool AddContextMenuButton(string key, string caption, bool firstInGroup, bool isHost, Image image)
        {
            // Sets the image, caption, tooltip and grouping on a new ButtonTool. Host buttons have
            // their key changed to the caption plus HostContextMenuItemString. The button is
            // registered with the manager only when its key is absent. If the key already exists,
            // the new object is returned unregistered, and BuildContextMenu then sets captions,
            // visibility and enabled state through the manager's tool for that key.
            ButtonTool toolButton = new ButtonTool(key);

            toolButton.SharedProps.AppearancesSmall.Appearance.Image = image;

            toolButton.SharedProps.Caption = caption;
            toolButton.SharedProps.Visible = true;
            toolButton.SharedProps.ToolTipText = caption;
            toolButton.InstanceProps.IsFirstInGroup = firstInGroup;

            if (isHost)
                toolButton.Key = (caption + HostContextMenuItemString);

            if (!toolBarManagerInventoryDirectory.Tools.Exists(toolButton.Key))
            {
                toolBarManagerInventoryDirectory.Tools.Add(toolButton);
            }

            return toolButton;
        }

        private List<string> ContextMenuAddSubHosts(InventoryNodeDTO node)
        {
            List<string> hosts = new List<string>();

            // All hosts without credentials will be returned from the following method
            _presenter.GetHostsWithoutCredential(node, hosts);

            return hosts;
        }

        private void CredentialProperties()
        {
            // Uses the first selected node and requires a selection. A host connection is edited
            // in preference to a center connection, and both go through OnEditHostConnection.
            InventoryNodeItem nodeItem = treeInventory.SelectedNodes[0].Tag as InventoryNodeItem;

            if (nodeItem != null)
            {
                if (nodeItem.HostConnectionDTO != null)
                {
                    _presenter.OnEditHostConnection(nodeItem.HostConnectionDTO);
                }

                else if (nodeItem.VcConnectionDTO != null)
                {
                    _presenter.OnEditHostConnection(nodeItem.VcConnectionDTO);
                }
            }
        }

        private void RemoveConnection()
        {
            // Only a center root, with its center connection, or a host, with its host connection,
            // leads to a removal request. Any other node type, or a missing connection, does
            // nothing.
            List<WebServiceConnectionDTO> webServiceConnectionDtos =
                new List<WebServiceConnectionDTO>();

            InventoryNodeItem nodeItem = treeInventory.SelectedNodes[0].Tag as InventoryNodeItem;

            if (nodeItem == null)
                return;

            WebServiceConnectionDTO conDTO = null;

            if (nodeItem.NodeDTO is VirtualCenterRootNodeDTO)
            {
                conDTO = nodeItem.VcConnectionDTO;
            }
            else if (nodeItem.NodeDTO is HostSystemNodeDTO)
            {
                conDTO = nodeItem.HostConnectionDTO;
            }

            if (conDTO != null)
            {
                webServiceConnectionDtos.Add(conDTO);
                _presenter.RemoveConnections((InventoryNodeDTO)nodeItem.NodeDTO, webServiceConnectionDtos);
            }
        }

        private void BackupNode()
        {
            if (treeInventory == null)
                return;

            // The presenter call takes no argument; the first selected node only needs to carry an
            // InventoryNodeItem for it to happen.
            InventoryNodeItem nodeItem = treeInventory.SelectedNodes[0].Tag as InventoryNodeItem;

            if (nodeItem != null)
            {
                _presenter.CreateBackupJob();
            }
        }


        public void RemoveNode()
        {
            if (treeInventory != null && treeInventory.SelectedNodes.Count > 0)
            {
                if (treeInventory.SelectedNodes.Count < 1)
                {
                    return;
                }

                // The presenter is called even when GetSelectedConnectionInfos returns an empty
                // list. For example, with two nodes selected it receives the first node's DTO and
                // no connections.
                InventoryNodeItem node = treeInventory.SelectedNodes[0].Tag as InventoryNodeItem;

                if (node != null)
                {
                    this._presenter.RemoveConnections((InventoryNodeDTO)node.NodeDTO, this.GetSelectedConnectionInfos());
                }
            }
        }

        private void RestoreNode()
        {
            // Machines request a restore with no argument, hosts request one for their reference
            // ID, and other node types do nothing.
            InventoryNodeItem nodeItem = treeInventory.SelectedNodes[0].Tag as InventoryNodeItem;

            if (nodeItem == null)
                return;

            if (nodeItem.NodeDTO is VirtualMachineNodeDTO)
            {
                this._presenter.CreateRestoreJob();
            }
            else if (nodeItem.NodeDTO is HostSystemNodeDTO)
            {
                this._presenter.CreateRestoreJob(nodeItem.NodeDTO.VirtualizationObjectRefID);
            }
        }

        private void DoesHostHaveSavepoints()
        {
            // Called from BuildContextMenu for host nodes only; it hands the first selected host
            // DTO to the presenter.
            InventoryNodeItem nodeItem = treeInventory.SelectedNodes[0].Tag as InventoryNodeItem;

            if (nodeItem == null)
                return;

            if (nodeItem.NodeDTO is HostSystemNodeDTO)
            {
                this._presenter.GetSavepointsForHost(nodeItem.NodeDTO as HostSystemNodeDTO);
            }
        }

        /// <summary>
        /// Public, so Restore visibility can also be set from outside this class; BuildContextMenu
        /// uses it for machines.
        /// </summary>
        public void ShowRestoreOption(bool result)
        {
            FormatContextMenuButtonVisibility(RestoreString, result);
        }

        /// <summary>
        /// Shows new screen with all history.
        /// </summary>
        private void ViewHistory()
        {

            if (treeInventory.SelectedNodes.Count > 0)
            {

                // Dispatches on the node type. Machines get machine history. Hosts and center
                // roots get their own history when their connection is stored, and the general
                // history otherwise. Datacenters, clusters, folders, resource pools and virtual
                // apps get the general history. An empty selection also opens the general history.
                InventoryNodeItem nodeItem = treeInventory.SelectedNodes[0].Tag as InventoryNodeItem;
                if (nodeItem != null)
                {
                    if (nodeItem.NodeDTO is VirtualMachineNodeDTO)
                        _presenter.ViewVMHistory(ActivityTypes.ALL, nodeItem.NodeDTO as VirtualMachineNodeDTO);

                    if (nodeItem.NodeDTO is HostSystemNodeDTO)
                    {
                        if (nodeItem.HostConnectionDTO != null)
                            _presenter.ViewHostHistory(ActivityTypes.ALL, nodeItem.NodeDTO as HostSystemNodeDTO);
                        else
                            _presenter.ViewHistory();
                    }

                    if (nodeItem.NodeDTO is VirtualCenterRootNodeDTO)
                    {
                        if (nodeItem.VcConnectionDTO != null)
                            _presenter.ViewVCHistory(ActivityTypes.ALL, nodeItem.NodeDTO as VirtualCenterRootNodeDTO);
                        else
                            _presenter.ViewHistory();
                    }

                    if (nodeItem.NodeDTO is DatacenterNodeDTO ||
                            nodeItem.NodeDTO is ClusterComputeResourceNodeDTO ||
                            nodeItem.NodeDTO is FolderNodeDTO ||
                            nodeItem.NodeDTO is ResourcePoolNodeDTO ||
                            nodeItem.NodeDTO is VirtualAppNodeDTO)
                    {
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
        /// Adds a new set of credentials for the backup server
        /// i.e., username, password and host.
        /// </summary>
        private void AddCredentials()
        {
            // Uses the selected node's Name as the host address for the new connection.
            InventoryNodeItem nodeItem = treeInventory.SelectedNodes[0].Tag as InventoryNodeItem;

            if (nodeItem != null)
            {
                string host = nodeItem.NodeDTO.Name;

                if (host != null)
                {
                    _presenter.OnAddHostConnection(host);
                }
            }
        }

        private void ConfigureVSSTools()
        {
            // The whole InventoryNodeItem is passed, so the presenter receives the node's stored
            // connection data as well as its DTO; a null name skips the call.
            InventoryNodeItem nodeItem = treeInventory.SelectedNodes[0].Tag as InventoryNodeItem;

            if (nodeItem != null)
            {
                string host = nodeItem.NodeDTO.Name;

                if (host != null)
                {
                    _presenter.OnVSSToolsConfig(nodeItem);
                }
            }
        }

        /// <summary>
        /// Adds a set of credentials against the host supplied as a parameter.
        /// </summary>
        /// <param name="hostAddress">The host of for which the credentials will be stored.</param>
        private void AddCredential(string hostAddress)
        {
            // The caption of a host submenu button arrives here as the host address; a null
            // caption is ignored.
            if (hostAddress != null)
            {
                _presenter.OnAddHostConnection(hostAddress);
            }
        }

        #region Context menu functions

        /// <summary>
        /// Used to format the captions of context menu items based on the selected node
        /// </summary>
        /// <param name="button">Key to the button to change caption on</param>
        /// <param name="newCaption">The new caption for the button</param>
        private void FormatContextMenuButtonCaption(string button, string newCaption)
        {
            // Keys not registered in the manager are skipped silently, unlike the visibility and
            // enabled helpers, which index without a guard. The tooltip is given the same text as
            // the caption.
            int buttonLocation = toolBarManagerInventoryDirectory.Tools.IndexOf(button);

            if (buttonLocation > -1)
            {
                toolBarManagerInventoryDirectory.Tools[buttonLocation].SharedProps.Caption = newCaption;
                toolBarManagerInventoryDirectory.Tools[buttonLocation].SharedProps.ToolTipText = newCaption;
            }
        }

        /// <summary>
        /// Used to format the visibility state of context menu items based on the selected node
        /// </summary>
        /// <param name="button">Key to the button to change caption on</param>
        private void FormatContextMenuButtonVisibility(string button, bool newVisibilityState)
        {
            // The key must already be registered, because IndexOf returns -1 for an unknown key
            // and the indexer then fails. The change goes to SharedProps, so it applies to every
            // instance of that tool.
            toolBarManagerInventoryDirectory.Tools[toolBarManagerInventoryDirectory.Tools.IndexOf(button)].SharedProps.Visible = newVisibilityState;
        }

        /// <summary>
        /// Used to format the states of context menu items based on the selected node
        /// </summary>
        /// <param name="button">Key to the button to change state on</param>
        private void FormatContextMenuButtonEnabledState(string button, bool enabled)
        {
            // Same precondition as the visibility helper: the key has to be registered in the
            // manager's Tools before this is called.
            toolBarManagerInventoryDirectory.Tools[toolBarManagerInventoryDirectory.Tools.IndexOf(button)].SharedProps.Enabled = enabled;
        }

        /// <summary>
        /// Used to format the host name to a common formatted string for hosts
        /// </summary>
        /// <returns></returns>
        private string FormatHostName(string option, InventoryNodeDTO dtoNode)
        {
            // Joins the action word and the node's formatted name with one space; for example,
            // "Backup" and "vm1" give "Backup vm1".
            return string.Format("{0} {1}", option, dtoNode.FormattedName());
        }

        #endregion

        #endregion

        public void ClearSelection()
        {
            // All tree events are switched off while the selection is cleared, so AfterSelect does
            // not fire and the presenter is not told about the change. The default menu is then
            // restored directly.
            this.treeInventory.EventManager.SetEnabled(Infragistics.Win.UltraWinTree.EventGroups.AllEvents, false);
            this.treeInventory.SelectedNodes.Clear();
            this.treeInventory.EventManager.SetEnabled(Infragistics.Win.UltraWinTree.EventGroups.AllEvents, true);

            ShowDefaultContextMenu(true);
        }

        #region Component Designer generated code

        /// <summary>
        /// Container for the designer-created components; Dispose releases it together with them.
        /// </summary>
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

        protected override void Dispose(bool disposing)
        {
            // Disposes the component container only on explicit disposal, before the base control
            // disposes itself.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds two toolbars. The visible one holds Add, Properties, Remove and Refresh, with a
        /// spring label that pushes view selection and Expand All and Collapse All to the right. A
        /// hidden floating toolbar holds the context-menu popup so it is registered, and it is set
        /// as the tree's context menu. Properties and Remove start disabled. The empty-state and
        /// tree panels both fill the area, while the failure and loading strips dock at the bottom,
        /// hidden. The selection, mouse, tool-click, link and label handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("inventoryToolbar");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Add");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Properties");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Remove");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.UltraWinToolbars.LabelTool labelTool1 = new Infragistics.Win.UltraWinToolbars.LabelTool("RightAlign");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool2 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("InventoryViewSelection");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Expand All");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Collapse All");
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar2 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("ContextMenuUltraToolbar");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool3 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ContextMenuPopupMenuTool");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Collapse All");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InventoryTreeView));
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Expand All");
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool4 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Add");
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool9 = new Infragistics.Win.UltraWinToolbars.ButtonTool("VirtualCenter");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool10 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ESX Host");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool11 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Backup Group");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool12 = new Infragistics.Win.UltraWinToolbars.ButtonTool("VirtualCenter");
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool13 = new Infragistics.Win.UltraWinToolbars.ButtonTool("ESX Host");
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool14 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Properties");
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool15 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Remove");
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.LabelTool labelTool2 = new Infragistics.Win.UltraWinToolbars.LabelTool("RightAlign");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool5 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("InventoryViewSelection");
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool16 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HostsAndClusters");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool17 = new Infragistics.Win.UltraWinToolbars.ButtonTool("VirtualMachinesAndTemplates");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool18 = new Infragistics.Win.UltraWinToolbars.ButtonTool("HostsAndClusters");
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool19 = new Infragistics.Win.UltraWinToolbars.ButtonTool("VirtualMachinesAndTemplates");
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool20 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Backup");
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool21 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Restore");
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool22 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Replicate");
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool6 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("ContextMenuPopupMenuTool");
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool7 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Add");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool23 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View History");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool24 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Refresh");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool25 = new Infragistics.Win.UltraWinToolbars.ButtonTool("View History");
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool26 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Backup Group");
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
            this.toolBarManagerInventoryDirectory.SetContextMenuUltra(this.treeInventory, "ContextMenuPopupMenuTool");
            this.treeInventory.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeInventory.HasCheckBoxes = false;
            this.treeInventory.HideSelection = false;
            this.treeInventory.IndeterminateAncestors = false;
            this.treeInventory.Location = new System.Drawing.Point(2, 2);
            this.treeInventory.Name = "treeInventory";
            this.treeInventory.ScrollBounds = Infragistics.Win.UltraWinTree.ScrollBounds.ScrollToFill;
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
            this.pictureBoxConnectionFailed.Image = Zalvitec.ixleVan.Client.InventoryModule.Properties.Resources.DisconnectedRed16x16;
            this.pictureBoxConnectionFailed.Location = new System.Drawing.Point(12, 13);
            this.pictureBoxConnectionFailed.Name = "pictureBoxConnectionFailed";
            this.pictureBoxConnectionFailed.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxConnectionFailed.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxConnectionFailed.TabIndex = 1;
            this.pictureBoxConnectionFailed.TabStop = false;
            // 
            // linkLabelClearFailure
            // 
            this.linkLabelClearFailure.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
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
            this.labelConnectionFailure.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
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
            this.pictureBoxPartialLoading.Image = Zalvitec.ixleVan.Client.InventoryModule.Properties.Resources.ConnectingAnimation16x16;
            this.pictureBoxPartialLoading.Location = new System.Drawing.Point(12, 13);
            this.pictureBoxPartialLoading.Name = "pictureBoxPartialLoading";
            this.pictureBoxPartialLoading.Size = new System.Drawing.Size(16, 16);
            this.pictureBoxPartialLoading.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.pictureBoxPartialLoading.TabIndex = 1;
            this.pictureBoxPartialLoading.TabStop = false;
            // 
            // labelPartialLoading
            // 
            this.labelPartialLoading.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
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
            this.toolBarManagerInventoryDirectory.DesignerFlags = 0;
            this.toolBarManagerInventoryDirectory.DockWithinContainer = this;
            this.toolBarManagerInventoryDirectory.ShowFullMenusDelay = 500;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            labelTool1.InstanceProps.Spring = Infragistics.Win.DefaultableBoolean.True;
            buttonTool4.InstanceProps.IsFirstInGroup = true;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool1,
            buttonTool1,
            buttonTool2,
            buttonTool3,
            labelTool1,
            popupMenuTool2,
            buttonTool4,
            buttonTool5});
            ultraToolbar1.Settings.AllowCustomize = Infragistics.Win.DefaultableBoolean.False;
            ultraToolbar1.Text = "Inventory Directory";
            ultraToolbar2.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Floating;
            ultraToolbar2.FloatingLocation = new System.Drawing.Point(248, 352);
            ultraToolbar2.FloatingSize = new System.Drawing.Size(134, 40);
            ultraToolbar2.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool3});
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
            buttonTool6.SharedPropsInternal.AppearancesSmall.Appearance = appearance5;
            buttonTool6.SharedPropsInternal.Caption = "Collapse All";
            buttonTool6.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            appearance6.BorderColor = System.Drawing.Color.Blue;
            appearance6.Image = resources.GetObject("appearance6.Image");
            appearance6.TextVAlignAsString = "Middle";
            buttonTool7.SharedPropsInternal.AppearancesSmall.Appearance = appearance6;
            buttonTool7.SharedPropsInternal.Caption = "Expand All";
            buttonTool7.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.TextOnlyAlways;
            appearance7.Image = resources.GetObject("appearance7.Image");
            buttonTool8.SharedPropsInternal.AppearancesSmall.Appearance = appearance7;
            buttonTool8.SharedPropsInternal.Caption = "Refresh";
            appearance8.Image = resources.GetObject("appearance8.Image");
            popupMenuTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance8;
            popupMenuTool4.SharedPropsInternal.Caption = "Add";
            popupMenuTool4.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.DefaultForToolType;
            popupMenuTool4.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool9,
            buttonTool10,
            buttonTool11});
            appearance9.Image = resources.GetObject("appearance9.Image");
            buttonTool12.SharedPropsInternal.AppearancesSmall.Appearance = appearance9;
            buttonTool12.SharedPropsInternal.Caption = "VirtualCenter";
            buttonTool12.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance10.Image = resources.GetObject("appearance10.Image");
            buttonTool13.SharedPropsInternal.AppearancesSmall.Appearance = appearance10;
            buttonTool13.SharedPropsInternal.Caption = "ESX Host";
            buttonTool13.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance11.Image = resources.GetObject("appearance11.Image");
            buttonTool14.SharedPropsInternal.AppearancesSmall.Appearance = appearance11;
            buttonTool14.SharedPropsInternal.Caption = "Properties";
            buttonTool14.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.DefaultForToolType;
            buttonTool14.SharedPropsInternal.Enabled = false;
            appearance12.Image = resources.GetObject("appearance12.Image");
            buttonTool15.SharedPropsInternal.AppearancesSmall.Appearance = appearance12;
            buttonTool15.SharedPropsInternal.Caption = "Remove";
            buttonTool15.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.DefaultForToolType;
            buttonTool15.SharedPropsInternal.Enabled = false;
            appearance13.Image = resources.GetObject("appearance13.Image");
            popupMenuTool5.SharedPropsInternal.AppearancesSmall.Appearance = appearance13;
            popupMenuTool5.SharedPropsInternal.Caption = "Inventory";
            popupMenuTool5.SharedPropsInternal.CustomizerCaption = "View Selection";
            popupMenuTool5.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.DefaultForToolType;
            popupMenuTool5.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool16,
            buttonTool17});
            appearance14.Image = resources.GetObject("appearance14.Image");
            buttonTool18.SharedPropsInternal.AppearancesSmall.Appearance = appearance14;
            buttonTool18.SharedPropsInternal.Caption = "Hosts and Clusters";
            buttonTool18.SharedPropsInternal.CustomizerCaption = "Hosts and Clusters";
            buttonTool18.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.DefaultForToolType;
            appearance15.Image = resources.GetObject("appearance15.Image");
            buttonTool19.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
            buttonTool19.SharedPropsInternal.Caption = "Virtual Machines and Templates";
            buttonTool19.SharedPropsInternal.CustomizerCaption = "Virtual Machines and Templates";
            buttonTool19.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.DefaultForToolType;
            appearance16.Image = resources.GetObject("appearance16.Image");
            buttonTool20.SharedPropsInternal.AppearancesSmall.Appearance = appearance16;
            buttonTool20.SharedPropsInternal.Caption = "Backup";
            appearance17.Image = resources.GetObject("appearance17.Image");
            buttonTool21.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
            buttonTool21.SharedPropsInternal.Caption = "Restore";
            appearance18.Image = Zalvitec.ixleVan.Client.InventoryModule.Properties.Resources.ReplicateVirtualMachine16x16;
            buttonTool22.SharedPropsInternal.AppearancesSmall.Appearance = appearance18;
            buttonTool22.SharedPropsInternal.Caption = "Replicate";
            popupMenuTool6.InstanceProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            popupMenuTool6.SharedPropsInternal.Caption = "ContextMenuPopupMenuTool";
            buttonTool23.InstanceProps.IsFirstInGroup = true;
            buttonTool24.InstanceProps.IsFirstInGroup = true;
            popupMenuTool6.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            popupMenuTool7,
            buttonTool23,
            buttonTool24});
            appearance19.Image = resources.GetObject("appearance19.Image");
            buttonTool25.SharedPropsInternal.AppearancesSmall.Appearance = appearance19;
            buttonTool25.SharedPropsInternal.Caption = "View History";
            appearance20.Image = Zalvitec.ixleVan.Client.InventoryModule.Properties.Resources.ZalvitecFolderAdd16x16;
            buttonTool26.SharedPropsInternal.AppearancesSmall.Appearance = appearance20;
            buttonTool26.SharedPropsInternal.Caption = "Backup Group";
            buttonTool26.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            this.toolBarManagerInventoryDirectory.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool6,
            buttonTool7,
            buttonTool8,
            popupMenuTool4,
            buttonTool12,
            buttonTool13,
            buttonTool14,
            buttonTool15,
            labelTool2,
            popupMenuTool5,
            buttonTool18,
            buttonTool19,
            buttonTool20,
            buttonTool21,
            buttonTool22,
            popupMenuTool6,
            buttonTool25,
            buttonTool26});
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
            // InventoryTreeView
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelInventoryRoot);
            this.Controls.Add(this._InventoryTreeView_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._InventoryTreeView_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._InventoryTreeView_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._InventoryTreeView_Toolbars_Dock_Area_Bottom);
            this.Name = "InventoryTreeView";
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
