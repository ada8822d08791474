/*
 * A WinForms control that shows backup groups as a tree, with groups at the root level and their
 * members as child nodes, bound to a BindingList the presenter passes to UpdateData. The presenter
 * comes in through the BGPresenter setter, which hands this view back to it, and Initialize then
 * asks it to set up the view. Selection, right-clicks, toolbar clicks and drag-and-drop onto the
 * tree are turned into presenter calls. Node styling (type image, and italic gray for disconnected
 * items) is applied when data nodes are first initialized and, for members, posted through
 * BeginInvoke when a group is expanded or selected. The context menu is rebuilt on each
 * right-click from buttons whose keys are the localized strings the tool click handler compares
 * against.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Practices.CompositeUI.WinForms;
using Infragistics.Shared;
using Infragistics.Win;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinTabControl;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinTree;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.Interfaces;
using Zalvitec.ixleVan.Client.InventoryModule.Interfaces;
using Zalvitec.ixleVan.Client.InventoryModule.Items;
using Zalvitec.ixleVan.Client.InventoryModule.Presenters;
using Zalvitec.ixleVan.Client.Service;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Localization.Properties;
using Resources = Zalvitec.ixleVan.Client.InventoryModule.Properties.Resources;

namespace Zalvitec.ixleVan.Client.InventoryModule.Views
{
    [SmartPart]
    public class BackupGroupDirectoryView : UserControl, IBackupGroupDirectoryView
    {
        /// <summary>
        /// These strings are the tool keys that toolBarManagerBG_ToolClick compares with
        /// e.Tool.Key, and AddContextMenuButton uses them as button keys, so a menu item and its
        /// click action stay matched only while both use the same field.
        /// </summary>
        private readonly string RefreshInventory = ixleVanCommonStrings.Refresh;
        private readonly string AddBackupGroup = ixleVanCommonStrings.BackupGroupAddTitle;
        private readonly string Remove = ixleVanCommonStrings.Remove;
        private readonly string Backup = ixleVanCommonStrings.Backup;
        private readonly string ViewHistory = ixleVanCommonStrings.ViewHistory;
        private readonly string Edit = ixleVanCommonStrings.Edit;

        /// <summary>
        /// Set only by the BGPresenter setter; Initialize, the menu code, node styling and every
        /// action handler call through it, so injection has to happen before any of them run.
        /// </summary>
        private BackupGroupDirectoryPresenter _bgpresenter;
        /// <summary>
        /// Group item of the last single selection, taken from the parent when a member was
        /// selected; ClearSelection resets it to null.
        /// </summary>
        private BackupGroupTreeItem currentNode;
        private PopupMenuTool contextMenuPopupMenuTool;
        /// <summary>
        /// Node under the last right-click; RemoveBackupGroup reads its Parent to find a member's
        /// group, so member removal expects the last right-click to have been on that member.
        /// </summary>
        private UltraTreeNode nodeAtPoint;

        private System.ComponentModel.IContainer components;
        private Zalvitec.Windows.Forms.Controls.Panel panelBackupGrpRoot;
        private Zalvitec.Windows.Forms.Controls.Panel panelUnloadedBackupGrp;
        private Zalvitec.Windows.Forms.Controls.Label labelNoBackupGrp;
        private Zalvitec.Windows.Forms.Controls.Panel panelBackupGrp;
        private Zalvitec.Windows.Forms.Controls.Tree treeBackupGrp;
        private Zalvitec.Windows.Forms.Controls.ToolBarManager toolBarManagerBG;
        private UltraToolbarsDockArea _BackupGroupDirectoryView_Toolbars_Dock_Area_Left;
        private UltraToolbarsDockArea _BackupGroupDirectoryView_Toolbars_Dock_Area_Right;
        private UltraToolbarsDockArea _BackupGroupDirectoryView_Toolbars_Dock_Area_Top;
        private UltraToolbarsDockArea _BackupGroupDirectoryView_Toolbars_Dock_Area_Bottom;

        /// <summary>
        /// Matches SetBackupGroupMemberNode so it can be handed to BeginInvoke, which takes a
        /// Delegate plus its arguments.
        /// </summary>
        private delegate void MethodDelegate(UltraTreeNode bgNode);

        public BackupGroupDirectoryView()
        {
            InitializeComponent();

            // The cast expects the designer to register a PopupMenuTool under the key "Context
            // Menu"; the context menu methods clear and refill this instance each time.
            contextMenuPopupMenuTool = (PopupMenuTool)toolBarManagerBG.Tools["Context Menu"];

            // Of the two panels that fill the root panel, the tree panel is shown and the "no
            // backup groups" panel is hidden.
            panelBackupGrp.Visible = true;
            panelUnloadedBackupGrp.Visible = false;
            treeBackupGrp.AllowDrop = true;

            treeBackupGrp.HideSelection = false;

            treeBackupGrp.BeforeExpand += new BeforeNodeChangedEventHandler(treeBackupGrp_BeforeExpand);
        }

        /// <summary>
        /// Styles each direct child of a group node; called only through BeginInvoke from
        /// AsychNodeIconLoad. The try wraps the whole loop, so an exception on one member is logged
        /// and the remaining members are left unstyled.
        /// </summary>
        private void SetBackupGroupMemberNode(UltraTreeNode bgNode)
        {
            try
            {
                if (bgNode == null || bgNode.Nodes == null) return;

                foreach (UltraTreeNode node in bgNode.Nodes)
                {
                    SetNodeApperance(node);
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("BGDV SetBackupGroupMemberNode exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }
        }

        /// <summary>
        /// ObjectBuilder creates a fresh presenter for this property; the setter links the
        /// presenter back to this view through BGView.
        /// </summary>
        [CreateNew]
        public BackupGroupDirectoryPresenter BGPresenter
        {
            private get
            {
                return _bgpresenter;
            }
            set
            {
                _bgpresenter = value;
                _bgpresenter.BGView = this;
            }
        }

        #region IBackupGroupDirectoryView Members

        /// <summary>
        /// ObjectBuilder calls this after property injection, so _bgpresenter is already set here.
        /// </summary>
        [InjectionMethod]
        public void Initialize()
        {
            _bgpresenter.InitializeView();
        }

        public UltraTree UITree
        {
            get
            {
                return treeBackupGrp;
            }
        }

        public void Reset()
        {
            // When called off the UI thread, Invoke reruns Reset on the thread that owns the
            // control and blocks until it finishes.
            if (InvokeRequired)
            {
                this.Invoke(new Common.DelegateLibrary.EmptyDelegate(Reset));
                return;
            }

            treeBackupGrp.Nodes.Clear();
        }

        public void RemoveRootNode(BackupGroupDTO node)
        {
        }

        /// <summary>
        /// Searches root-level nodes only, so passing a member's data never matches. On a match the
        /// node is selected and its members' styling is queued; with no match nothing changes.
        /// </summary>
        public void SelectBackupGroupNode(BackupGroupDTO selected)
        {
            foreach (UltraTreeNode backupGroupNode in treeBackupGrp.Nodes)
            {
                BackupGroupTreeItem btn = backupGroupNode.ListObject as BackupGroupTreeItem;
                if (btn != null && btn.BackupGroup == selected)
                {
                    backupGroupNode.Selected = true;
                    AsychNodeIconLoad(backupGroupNode);
                    break;
                }
            }
        }

        public void UpdateData(BindingList<BackupGroupTreeItem> bgRoot)
        {
            // A null list is ignored and the current binding stays in place.
            if (bgRoot == null) return;

            // Binding builds the nodes, and each new data node raises InitializeDataNode, which
            // applies the group styling.
            treeBackupGrp.DataSource = bgRoot;
            treeBackupGrp.ExpandToNodeLevel(treeBackupGrp.Nodes, 0);
        }
        public bool ClearSelection()
        {
            // Counted before clearing so the caller learns whether anything was actually
            // deselected.
            bool hadSelectedNodes = treeBackupGrp.SelectedNodes.Count > 0;

            treeBackupGrp.SelectedNodes.Clear();
            currentNode = null;

            return hadSelectedNodes;
        }

        public void RemoveDatasourceBinding()
        {
            treeBackupGrp.DataSource = null;
        }

        /// <summary>
        /// Chooses the disconnected-name text in SetNodeApperance and is passed to the presenter
        /// when adding a group.
        /// </summary>
        public bool PhysicalGroup { get; set; }

        private void SetNodeApperance(UltraTreeNode node)
        {
            BackupGroupTreeItem treeItem = node.ListObject as BackupGroupTreeItem;
            // The type image is requested only when the node has none yet, so later calls keep the
            // first image; it is requested even when ListObject is not a BackupGroupTreeItem, in
            // which case the presenter receives null.
            if (node.Override.NodeAppearance.Image == null)
            {
                Image img = _bgpresenter.GetTypeImage(treeItem);
                node.Override.NodeAppearance.Image = img;
            }

            if (treeItem == null) return;

            if (treeItem.IsDisconnected)
            {
                node.Override.NodeAppearance.FontData.Italic = Infragistics.Win.DefaultableBoolean.True;
                node.Override.NodeAppearance.ForeColor = Color.Gray;
                // The name is rebuilt from BackupGroupMember.NodeName rather than from the current
                // Name, so styling a node twice gives the same text instead of wrapping it again;
                // this branch needs BackupGroupMember set on disconnected items.
                treeItem.Name =
                    string.Format(
                        PhysicalGroup ? ixleVanCommonStrings.AgentDoesNotRespond : ixleVanCommonStrings.InventoryDisconnected,
                        treeItem.BackupGroupMember.NodeName);
            }
            else
            {
                node.Override.NodeAppearance.FontData.Italic = Infragistics.Win.DefaultableBoolean.False;
                node.Override.NodeAppearance.ForeColor = Color.Black;
            }
        }

        #endregion

        private void treeBackupGrp_InitializeDataNode(object sender, InitializeDataNodeEventArgs e)
        {
            try
            {
                BackupGroupTreeItem treeItem = e.Node.ListObject as BackupGroupTreeItem;
                if (treeItem == null) return;
                // Runs only on first initialization, not on reinitialization, and only for items
                // that carry a BackupGroup; items without one are styled later by
                // SetBackupGroupMemberNode.
                if (!e.Reinitialize && treeItem.BackupGroup != null)
                {
                    SetNodeApperance(e.Node);
                }
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("BGDV init exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }
        }


        public  void AsychNodeIconLoad(UltraTreeNode node)
        {
            // BeginInvoke posts the call to the UI thread's message queue and returns at once; the
            // IAsyncResult is never awaited, so styling runs after the current event handler
            // returns.
            MethodDelegate call = SetBackupGroupMemberNode;
            IAsyncResult iar = this.BeginInvoke(call, node);
        }

        private void treeBackupGrp_BeforeExpand(object sender, CancelableNodeEventArgs e)
        {
            // Because the call is queued, the children are styled after the expansion has been
            // handled rather than during BeforeExpand.
            AsychNodeIconLoad(e.TreeNode);
        }

        private void treeBackupGrp_AfterSelect(object sender, SelectEventArgs e)
        {
            // Stays -1 when a group is selected; for a member it becomes the member's position in
            // its group, e.g. 2 for the third entry in Members, or -1 if IndexOf finds no match.
            int memberIndex = -1;

            // Only react on single selections -- prevents weird actions when ctrl/shift clicking
            if (e.NewSelections.Count != 1) return;

            // For a member node, currentNode is the parent group rather than the member item
            // itself, so the presenter always receives a group plus an optional member index.
            if (e.NewSelections[0].IsRootLevelNode)
            {
                currentNode = e.NewSelections[0].ListObject as BackupGroupTreeItem;
            }
            else
            {
                currentNode = e.NewSelections[0].Parent.ListObject as BackupGroupTreeItem;
                memberIndex = currentNode.BackupGroup.Members.IndexOf
                    ((e.NewSelections[0].ListObject as BackupGroupTreeItem).BackupGroupMember);
            }

            _bgpresenter.GroupSelected(currentNode, memberIndex);
        }

        private void treeBackupGrp_MouseDown(object sender, MouseEventArgs e)
        {
            // A right-click replaces the selection with the node under the cursor, or with nothing
            // when the click lands on empty space.
            if (e.Button == MouseButtons.Right)
            {
                treeBackupGrp.SelectedNodes.Clear();
                nodeAtPoint = treeBackupGrp.GetNodeFromPoint(e.X, e.Y);
                if (nodeAtPoint != null) nodeAtPoint.Selected = true;

                if (treeBackupGrp.SelectedNodes.Count >= 1)
                {
                    BackupGroupTreeItem backupGroupNode = treeBackupGrp.SelectedNodes[0].ListObject as BackupGroupTreeItem;
                    if (backupGroupNode != null)
                    {
                        // IsRootNode is written here from the node's level;
                        // ShowBackupGroupContextMenu, RemoveBackupGroup and EditBackupGroup all
                        // branch on it.
                        if (nodeAtPoint.IsRootLevelNode)
                            backupGroupNode.IsRootNode = true;
                        else
                            backupGroupNode.IsRootNode = false;

                        ShowBackupGroupContextMenu(backupGroupNode);
                        contextMenuPopupMenuTool.ShowPopup();
                    }
                }
                else
                {
                    // Clicking empty space offers only the add-group item.
                    ShowDefaultContextMenu();
                    contextMenuPopupMenuTool.ShowPopup();
                }
            }
        }

        #region Toolbars

        private void toolBarManagerBG_ToolClick(object sender, ToolClickEventArgs e)
        {
            string tool = e.Tool.Key;

            // Keys are compared in order; Remove and Edit act on whatever is currently selected in
            // the tree.
            if (tool == RefreshInventory)
            {

            }
            else if (tool == AddBackupGroup)
            {
                _bgpresenter.OnAddBackupGroup(PhysicalGroup);
            }
            else if (tool == Remove)
            {
                RemoveBackupGroup();
            }
            else if (tool == Backup)
            {
                _bgpresenter.OnAddBackupJob();
            }
            else if (tool == ViewHistory)
            {
                _bgpresenter.ViewHistory();
            }
            else if (tool == Edit)
            {
                EditBackupGroup();
            }
        }
        #endregion


        public void ShowBackupGroupContextMenu(BackupGroupTreeItem node)
        {
            // Groups get Backup, Edit and Remove; members get only Remove. Remove is passed false
            // for firstInGroup in the group menu, so it is grouped with Edit there.
            if (node.IsRootNode)
            {
                if (contextMenuPopupMenuTool == null) return;
                contextMenuPopupMenuTool.Tools.Clear();
                //Regular
                contextMenuPopupMenuTool.Tools.Add(AddContextMenuButton(Backup, ixleVanCommonStrings.Backup, true, Properties.Resources.BackupVirtualMachine16x16));
                bool backupEnabled = true;
                // Only physical groups with at least one child query the inventory service; the
                // loop stops at the first member whose node is being backed up.
                if (node.Children.Count > 0 && node.BackupGroup.IsPhysicalGroup)
                {
                    // Disable backup if in use by a phsyical backup job
                    foreach (BackupGroupMemberDTO backupGroupMemberDTO in node.BackupGroup.Members)
                    {
                        if (_bgpresenter.InventoryService.IsBackingUpPhysicalMachine(backupGroupMemberDTO.NodeName))
                        {
                            backupEnabled = false;
                            break;
                        }
                    }
                }
                // E.g. a physical group of two members where the second is in a running physical
                // backup, or any group with no children, or an open job wizard, leaves Backup
                // disabled.
                contextMenuPopupMenuTool.Tools[Backup].SharedProps.Enabled = backupEnabled
                                                                             && node.Children.Count > 0
                                                                             && !_bgpresenter.IsInJobWizard();

                contextMenuPopupMenuTool.Tools.Add(AddContextMenuButton(Edit, ixleVanCommonStrings.Edit, true, Properties.Resources.ZalvitecFolderEdit16x16));
                contextMenuPopupMenuTool.Tools.Add(AddContextMenuButton(Remove, ixleVanCommonStrings.Remove, false, Properties.Resources.ZalvitecFolderRemove16x16));

                // Captions become the action word, a space and the node name;
                // FormatContextMenuButtonCaption sets them on the manager-level tool, whose
                // SharedProps are shared by the popup instance with the same key.
                FormatContextMenuButtonCaption(ixleVanCommonStrings.Backup,
                    String.Format("{0} {1}", ixleVanCommonStrings.Backup, node.Name));

                FormatContextMenuButtonCaption(ixleVanCommonStrings.Edit,
                    String.Format("{0} {1}", ixleVanCommonStrings.Edit, node.Name));

                FormatContextMenuButtonCaption(ixleVanCommonStrings.Remove,
                    String.Format("{0} {1}", ixleVanCommonStrings.Remove, node.Name));
            }
            else
            {
                if (contextMenuPopupMenuTool == null) return;
                contextMenuPopupMenuTool.Tools.Clear();
                //Regular
                contextMenuPopupMenuTool.Tools.Add(AddContextMenuButton(Remove, ixleVanCommonStrings.Remove, true, Properties.Resources.ZalvitecFolderRemove16x16));

                FormatContextMenuButtonCaption(ixleVanCommonStrings.Remove,
                    String.Format("{0} {1}", ixleVanCommonStrings.Remove, node.Name));
            }
        }

        public void ShowDefaultContextMenu()
        {
            if (contextMenuPopupMenuTool == null) return;
            contextMenuPopupMenuTool.Tools.Clear();
            //Regular
            contextMenuPopupMenuTool.Tools.Add(AddContextMenuButton(AddBackupGroup, ixleVanCommonStrings.BackupGroupAddTitle, true, Properties.Resources.ZalvitecFolderAdd16x16));
        }

        private void FormatContextMenuButtonCaption(string button, string newCaption)
        {
            toolBarManagerBG.Tools[toolBarManagerBG.Tools.IndexOf(button)].SharedProps.Caption = newCaption;
        }

        /// <summary>
        /// Builds a button with the given key, caption and small image; firstInGroup draws a group
        /// separator before it in the menu.
        /// </summary>
        private ButtonTool AddContextMenuButton(string key, string name, bool firstInGroup, Image image)
        {
            ButtonTool btn = new ButtonTool(key);
            btn.SharedProps.AppearancesSmall.Appearance.Image = image;
            btn.SharedProps.Caption = name;
            btn.SharedProps.Visible = true;
            btn.InstanceProps.IsFirstInGroup = firstInGroup;

            // The manager gets the tool only when its key is new, so repeated right-clicks do not
            // add duplicate keys.
            if (!toolBarManagerBG.Tools.Exists(btn.Key))
            {
                toolBarManagerBG.Tools.Add(btn);
            }

            return btn;
        }

        public void RemoveBackupGroup()
        {
            // Acts only when exactly one node is selected. A group goes to the presenter as a
            // whole; a member is removed from the group found through nodeAtPoint's parent, and
            // that group item is then refreshed and reselected so its remaining members are
            // restyled.
            if (treeBackupGrp.SelectedNodes.Count == 1)
            {
                BackupGroupTreeItem node = treeBackupGrp.SelectedNodes[0].ListObject as BackupGroupTreeItem;
                if (node != null)
                {
                    if (node.IsRootNode)
                    {
                        if (node.BackupGroup != null)
                        {
                            _bgpresenter.RemoveBackupGroup(node.BackupGroup);
                        }
                    }
                    else
                    {
                        if (node.BackupGroup == null)
                        {
                            var backupGroupTreeItem = (BackupGroupTreeItem) nodeAtPoint.Parent.ListObject;
                            _bgpresenter.RemoveBackupGroupMember
                                (backupGroupTreeItem.BackupGroup, node.BackupGroupMember);

                            backupGroupTreeItem.Update(backupGroupTreeItem.BackupGroup);
                            SelectBackupGroupNode(backupGroupTreeItem.BackupGroup);
                        }
                    }
                }
            }
        }

        public void EditBackupGroup()
        {
            // Uses the first selected node and only acts on a group node that carries a
            // BackupGroup; members cannot be edited.
            if (treeBackupGrp != null && treeBackupGrp.SelectedNodes.Count > 0)
            {
                BackupGroupTreeItem node = treeBackupGrp.SelectedNodes[0].ListObject as BackupGroupTreeItem;
                if (node != null && node.IsRootNode)
                {
                    if (node.BackupGroup != null)
                    {
                        _bgpresenter.OnEditBackupGroup(node.BackupGroup);
                    }
                }
            }
        }

        private void treeBackupGrp_DragOver(object sender, DragEventArgs e)
        {
            UltraTree tree = sender as UltraTree;

            // Drag coordinates arrive in screen space and are converted to tree client space
            // before hit-testing.
            Point p = tree.PointToClient(new Point(e.X, e.Y));
            UltraTreeNode nodeAt = tree.GetNodeFromPoint(p);

            if (nodeAt == null)
            {
                e.Effect = DragDropEffects.None;
            }
            else
            {
                // Selecting the node under the cursor marks the drop target while dragging;
                // Refresh repaints that highlight at once.
                e.Effect = DragDropEffects.All;
                nodeAt.Selected = true;
                tree.Refresh();
            }
        }

        private void treeBackupGrp_DragDrop(object sender, DragEventArgs e)
        {
            UltraTree tree = sender as UltraTree;

            Point p = tree.PointToClient(new Point(e.X, e.Y));

            UltraTreeNode nodeAt = tree.GetNodeFromPoint(p);
            if (nodeAt != null)
            {
                // Only an UltraTreeNode payload is handled; its clone's Tag is expected to be the
                // INodeItem describing what is being added.
                UltraTreeNode node = e.Data.GetData(typeof(UltraTreeNode)) as UltraTreeNode;
                if (node != null)
                {
                    UltraTreeNode clone = node.Clone() as UltraTreeNode;
                    BackupGroupTreeItem bg = nodeAt.ListObject as BackupGroupTreeItem;
                    if (bg != null)
                    {
                        // If member ..
                        if (!bg.IsRootNode)
                        {
                            // .. reference parent
                            bg = nodeAt.Parent.ListObject as BackupGroupTreeItem;
                        }
                        if (clone != null)
                        {
                            INodeItem nodetmp = clone.Tag as INodeItem;

                            // If vm already exists in group - don't do anything
                            foreach (BackupGroupTreeItem btn in bg.Children)
                            {
                                // An item counts as already present when both the connection ID
                                // and the virtualization object reference ID match an existing
                                // member; the check applies only when the Tag is an INodeItem.
                                if (nodetmp != null && btn.BackupGroupMember.InvSrcConnID == nodetmp.PreferredConnection.ID &&
                                    btn.BackupGroupMember.InvNodeRefID == nodetmp.NodeDTO.VirtualizationObjectRefID)
                                {
                                    return;
                                }
                            }

                            _bgpresenter.AddGroupItem(bg, nodetmp);
                        }
                    }
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns the panels, label, tree and toolbar
            // manager created with it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer-built layout: the root panel fills the control below the top toolbar dock area
        /// and holds both fill-docked panels. The toolbar manager holds four buttons plus the
        /// "Context Menu" popup with its own instances of the same four keys, and the tree and
        /// toolbar event handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinTree.Override override1 = new Infragistics.Win.UltraWinTree.Override();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Backup");
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Edit");
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Remove");
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool("History");
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.PopupMenuTool popupMenuTool1 = new Infragistics.Win.UltraWinToolbars.PopupMenuTool("Context Menu");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Backup");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Edit");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool7 = new Infragistics.Win.UltraWinToolbars.ButtonTool("Remove");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool8 = new Infragistics.Win.UltraWinToolbars.ButtonTool("History");
            this.panelBackupGrpRoot = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.panelUnloadedBackupGrp = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.labelNoBackupGrp = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.panelBackupGrp = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.treeBackupGrp = new Zalvitec.Windows.Forms.Controls.Tree(this.components);
            this.toolBarManagerBG = new Zalvitec.Windows.Forms.Controls.ToolBarManager(this.components);
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.panelBackupGrpRoot.SuspendLayout();
            this.panelUnloadedBackupGrp.SuspendLayout();
            this.panelBackupGrp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.treeBackupGrp)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolBarManagerBG)).BeginInit();
            this.SuspendLayout();
            // 
            // panelBackupGrpRoot
            // 
            this.panelBackupGrpRoot.Controls.Add(this.panelUnloadedBackupGrp);
            this.panelBackupGrpRoot.Controls.Add(this.panelBackupGrp);
            this.panelBackupGrpRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBackupGrpRoot.Location = new System.Drawing.Point(0, 25);
            this.panelBackupGrpRoot.Name = "panelBackupGrpRoot";
            this.panelBackupGrpRoot.Size = new System.Drawing.Size(261, 248);
            this.panelBackupGrpRoot.TabIndex = 1;
            // 
            // panelUnloadedBackupGrp
            // 
            this.panelUnloadedBackupGrp.Controls.Add(this.labelNoBackupGrp);
            this.panelUnloadedBackupGrp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelUnloadedBackupGrp.Location = new System.Drawing.Point(0, 0);
            this.panelUnloadedBackupGrp.Name = "panelUnloadedBackupGrp";
            this.panelUnloadedBackupGrp.Size = new System.Drawing.Size(261, 248);
            this.panelUnloadedBackupGrp.TabIndex = 0;
            // 
            // labelNoBackupGrp
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            appearance1.ForeColor = System.Drawing.Color.Silver;
            appearance1.ImageHAlign = Infragistics.Win.HAlign.Center;
            appearance1.ImageVAlign = Infragistics.Win.VAlign.Bottom;
            appearance1.TextHAlignAsString = "Center";
            appearance1.TextVAlignAsString = "Top";
            this.labelNoBackupGrp.Appearance = appearance1;
            this.labelNoBackupGrp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.labelNoBackupGrp.Location = new System.Drawing.Point(0, 0);
            this.labelNoBackupGrp.Name = "labelNoBackupGrp";
            this.labelNoBackupGrp.Size = new System.Drawing.Size(261, 248);
            this.labelNoBackupGrp.TabIndex = 0;
            this.labelNoBackupGrp.Text = "There are no backup groups to show in this view.";
            this.labelNoBackupGrp.TextRenderingMode = Infragistics.Win.TextRenderingMode.GDI;
            // 
            // panelBackupGrp
            // 
            this.panelBackupGrp.Controls.Add(this.treeBackupGrp);
            this.panelBackupGrp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelBackupGrp.Location = new System.Drawing.Point(0, 0);
            this.panelBackupGrp.Name = "panelBackupGrp";
            this.panelBackupGrp.Size = new System.Drawing.Size(261, 248);
            this.panelBackupGrp.TabIndex = 1;
            // 
            // treeBackupGrp
            // 
            this.treeBackupGrp.AllOrNothingChildren = false;
            this.treeBackupGrp.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.treeBackupGrp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeBackupGrp.HasCheckBoxes = false;
            this.treeBackupGrp.HideSelection = false;
            this.treeBackupGrp.IndeterminateAncestors = false;
            this.treeBackupGrp.Location = new System.Drawing.Point(0, 0);
            this.treeBackupGrp.Name = "treeBackupGrp";
            override1.ShowExpansionIndicator = Infragistics.Win.UltraWinTree.ShowExpansionIndicator.CheckOnExpand;
            this.treeBackupGrp.Override = override1;
            this.treeBackupGrp.ScrollBounds = Infragistics.Win.UltraWinTree.ScrollBounds.ScrollToLastItem;
            this.treeBackupGrp.SelectChildrenforParent = false;
            this.treeBackupGrp.ShowLines = false;
            this.treeBackupGrp.Size = new System.Drawing.Size(261, 248);
            this.treeBackupGrp.TabIndex = 1;
            this.treeBackupGrp.ViewStyle = Infragistics.Win.UltraWinTree.ViewStyle.Standard;
            this.treeBackupGrp.AfterSelect += new Infragistics.Win.UltraWinTree.AfterNodeSelectEventHandler(this.treeBackupGrp_AfterSelect);
            this.treeBackupGrp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeBackupGrp_MouseDown);
            this.treeBackupGrp.InitializeDataNode += new Infragistics.Win.UltraWinTree.InitializeDataNodeEventHandler(this.treeBackupGrp_InitializeDataNode);
            this.treeBackupGrp.DragOver += new System.Windows.Forms.DragEventHandler(this.treeBackupGrp_DragOver);
            this.treeBackupGrp.DragDrop += new System.Windows.Forms.DragEventHandler(this.treeBackupGrp_DragDrop);
            // 
            // toolBarManagerBG
            // 
            this.toolBarManagerBG.DesignerFlags = 1;
            this.toolBarManagerBG.DockWithinContainer = this;
            this.toolBarManagerBG.ShowFullMenusDelay = 500;
            appearance2.Image = Properties.Resources.BackupVirtualMachine16x16;
            buttonTool1.SharedProps.AppearancesSmall.Appearance = appearance2;
            buttonTool1.SharedProps.Caption = "Backup";
            buttonTool1.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance3.Image = Properties.Resources.ZalvitecFolderEdit16x16;
            buttonTool2.SharedProps.AppearancesSmall.Appearance = appearance3;
            buttonTool2.SharedProps.Caption = "Edit";
            buttonTool2.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance4.Image = Properties.Resources.ZalvitecFolderRemove16x16;
            buttonTool3.SharedProps.AppearancesSmall.Appearance = appearance4;
            buttonTool3.SharedProps.Caption = "Remove";
            buttonTool3.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            appearance5.Image = Properties.Resources.Job16x16;
            buttonTool4.SharedProps.AppearancesSmall.Appearance = appearance5;
            buttonTool4.SharedProps.Caption = "View History";
            buttonTool4.SharedProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            popupMenuTool1.SharedProps.Caption = "Context Menu";
            buttonTool5.InstanceProps.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            popupMenuTool1.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool5,
            buttonTool6,
            buttonTool7,
            buttonTool8});
            this.toolBarManagerBG.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3,
            buttonTool4,
            popupMenuTool1});
            this.toolBarManagerBG.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.toolBarManagerBG_ToolClick);
            // 
            // _BackupGroupDirectoryView_Toolbars_Dock_Area_Left
            // 
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 25);
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Left.Name = "_BackupGroupDirectoryView_Toolbars_Dock_Area_Left";
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 248);
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Left.ToolbarsManager = this.toolBarManagerBG;
            // 
            // _BackupGroupDirectoryView_Toolbars_Dock_Area_Right
            // 
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(261, 25);
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Right.Name = "_BackupGroupDirectoryView_Toolbars_Dock_Area_Right";
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 248);
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Right.ToolbarsManager = this.toolBarManagerBG;
            // 
            // _BackupGroupDirectoryView_Toolbars_Dock_Area_Top
            // 
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Top.Name = "_BackupGroupDirectoryView_Toolbars_Dock_Area_Top";
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(261, 25);
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Top.ToolbarsManager = this.toolBarManagerBG;
            // 
            // _BackupGroupDirectoryView_Toolbars_Dock_Area_Bottom
            // 
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 273);
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Bottom.Name = "_BackupGroupDirectoryView_Toolbars_Dock_Area_Bottom";
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(261, 0);
            this._BackupGroupDirectoryView_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.toolBarManagerBG;
            // 
            // BackupGroupDirectoryView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelBackupGrpRoot);
            this.Controls.Add(this._BackupGroupDirectoryView_Toolbars_Dock_Area_Left);
            this.Controls.Add(this._BackupGroupDirectoryView_Toolbars_Dock_Area_Right);
            this.Controls.Add(this._BackupGroupDirectoryView_Toolbars_Dock_Area_Top);
            this.Controls.Add(this._BackupGroupDirectoryView_Toolbars_Dock_Area_Bottom);
            this.Name = "BackupGroupDirectoryView";
            this.Size = new System.Drawing.Size(261, 273);
            this.panelBackupGrpRoot.ResumeLayout(false);
            this.panelUnloadedBackupGrp.ResumeLayout(false);
            this.panelBackupGrp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.treeBackupGrp)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.toolBarManagerBG)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
