// Stand-in for Infragistics NetAdvantage for WinForms: UltraWinTree (UltraTree, UltraTreeNode).
// A stand-in written from the callers: the tree is a WinForms TreeView, nodes are TreeNodes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinTree
{
    public enum NodeDoubleClickAction { None, ToggleExpansion }
    public enum SelectType { Default, None, Single, SingleAutoDrag, Extended, ExtendedAutoDrag }
    public enum ActiveNodeType { ActiveNode }
    public enum NodeDisplayStyle { Standard, WindowsVista }
    public enum NodeLevel { Root }
    public enum NodePosition { First, Last, Next, Previous }
    public enum ShowLines { None, Standard }

    public class Override
    {
        public Appearance NodeAppearance { get; set; } = new Appearance();
        public Appearance ExpandedNodeAppearance { get; set; } = new Appearance();
        public Appearance SelectedNodeAppearance { get; set; } = new Appearance();
        public Appearance ActiveNodeAppearance { get; set; } = new Appearance();
        public Appearance HotTrackingNodeAppearance { get; set; } = new Appearance();
        public ShowExpansionIndicator ShowExpansionIndicator { get; set; }
        private NodeStyle nodeStyle;
        internal Action Changed;
        public NodeStyle NodeStyle { get { return nodeStyle; } set { nodeStyle = value; Changed?.Invoke(); } }
        public SortType Sort { get; set; }
        public SelectType SelectionType { get; set; }
        public DefaultableBoolean LabelEdit { get; set; }
        public DefaultableBoolean HotTracking { get; set; }
        public NodeDoubleClickAction NodeDoubleClickAction { get; set; }
        public int ItemHeight { get; set; }
        public int NodeSpacingAfter { get; set; }
        public int NodeSpacingBefore { get; set; }
        public ShowExpansionIndicator ShowExpansionIndicatorResolved { get { return ShowExpansionIndicator; } }
    }

    public class EventManager
    {
        private readonly HashSet<EventGroups> disabled = new HashSet<EventGroups>();
        public void SetEnabled(EventGroups group, bool enabled) { if (enabled) disabled.Remove(group); else disabled.Add(group); }
        public bool IsEnabled(EventGroups group) { return !disabled.Contains(group) && !disabled.Contains(EventGroups.AllEvents); }
        public bool AllEventsEnabled { get { return disabled.Count == 0 && disabledIds.Count == 0; } set { disabled.Clear(); disabledIds.Clear(); if (!value) disabled.Add(EventGroups.AllEvents); } }
        private readonly HashSet<TreeEventIds> disabledIds = new HashSet<TreeEventIds>();
        public void SetEnabled(TreeEventIds id, bool enabled) { if (enabled) disabledIds.Remove(id); else disabledIds.Add(id); }
        public bool IsEnabled(TreeEventIds id) { return !disabledIds.Contains(id) && !disabled.Contains(EventGroups.AllEvents); }
    }

    public enum TreeEventIds { BeforeSelect, AfterSelect, BeforeExpand, AfterExpand, BeforeCollapse, AfterCollapse, BeforeCheck, AfterCheck, BeforeActivate, AfterActivate }

    /// <summary>The images shown left of a node's text (an Image, an image-list index or key).</summary>
    public class ImagesCollection : List<object>
    {
        internal UltraTreeNode Node;
        public new void Add(object image) { base.Add(image); Node?.UpdateImage(); }
        public new void Clear() { base.Clear(); Node?.UpdateImage(); }
        public new void Remove(object image) { base.Remove(image); Node?.UpdateImage(); }
    }

    /// <summary>A node: a TreeNode with a key, images and check state.</summary>
    public class UltraTreeNode : TreeNode
    {
        private object listObject;
        public UltraTreeNode() { LeftImages = new ImagesCollection { Node = this }; RightImages = new ImagesCollection(); }
        public UltraTreeNode(string key) : this() { Key = key; }
        public UltraTreeNode(string key, string text) : this() { Key = key; Text = text; }

        public string Key { get { return Name; } set { Name = value; } }
        public new TreeNodesCollection Nodes { get { return new TreeNodesCollection(base.Nodes, this, null); } }
        public new UltraTreeNode Parent { get { return base.Parent as UltraTreeNode; } }
        public UltraTree Control { get { return TreeView as UltraTree; } }
        /// <summary>The collection holding this node (its parent's nodes or the tree's root nodes).</summary>
        public TreeNodesCollection ParentNodesCollection
        {
            get { return base.Parent is UltraTreeNode p ? p.Nodes : TreeView is UltraTree t ? t.Nodes : null; }
        }
        public void Dispose() { Remove(); }
        public ImagesCollection LeftImages { get; }
        public ImagesCollection RightImages { get; }
        public Override Override { get; } = new Override();
        public Appearance Appearance { get; set; } = new Appearance();
        public bool Visible { get; set; } = true;
        public bool Enabled { get; set; } = true;
        public bool IsRootNode { get { return base.Parent == null; } }
        public bool IsRootLevelNode { get { return base.Parent == null; } }
        public bool IsDrawnVisible { get { return IsVisible; } }
        public bool IsInView { get { return IsVisible; } }
        public bool HasNodes { get { return base.Nodes.Count > 0; } }
        public object ListObject { get { return listObject ?? Tag; } set { listObject = value; } }
        public object DataKey { get; set; }
        public UltraTreeNode RootNode { get { UltraTreeNode n = this; while (n.Parent != null) n = n.Parent; return n; } }
        public Rectangle UIElementRect { get { return Bounds; } }

        public bool Expanded
        {
            get { return IsExpanded; }
            set { if (value) Expand(); else Collapse(); }
        }

        public bool Selected
        {
            get { return TreeView != null ? TreeView.SelectedNode == this : selectedDetached; }
            set { selectedDetached = value; if (TreeView != null) { if (value) TreeView.SelectedNode = this; else if (TreeView.SelectedNode == this) TreeView.SelectedNode = null; } }
        }
        private bool selectedDetached;

        public CheckState CheckedState
        {
            get { return Checked ? CheckState.Checked : indeterminate ? CheckState.Indeterminate : CheckState.Unchecked; }
            set { indeterminate = value == CheckState.Indeterminate; Checked = value == CheckState.Checked; }
        }
        private bool indeterminate;

        public new void ExpandAll() { base.ExpandAll(); }
        public void ExpandAll(ExpandAllType type) { base.ExpandAll(); }
        public void CollapseAll() { Collapse(false); }
        public void BringIntoView() { EnsureVisible(); }
        public void BringIntoView(bool ensureParentsExpanded) { EnsureVisible(); }
        public UltraTreeNode GetSibling(NodePosition position)
        {
            TreeNode n = position == NodePosition.Next ? NextNode : position == NodePosition.Previous ? PrevNode
                : position == NodePosition.First ? (base.Parent != null ? base.Parent.FirstNode : TreeView?.Nodes.Count > 0 ? TreeView.Nodes[0] : null)
                : (base.Parent != null ? base.Parent.LastNode : TreeView?.Nodes.Count > 0 ? TreeView.Nodes[TreeView.Nodes.Count - 1] : null);
            return n as UltraTreeNode;
        }
        public bool IsAncestorOf(UltraTreeNode node) { for (UltraTreeNode n = node?.Parent; n != null; n = n.Parent) if (n == this) return true; return false; }
        public void Reset() { }
        public new UltraTreeNode Clone() { UltraTreeNode n = (UltraTreeNode)base.Clone(); return n; }

        /// <summary>Shows the first left image as the node's TreeView image.</summary>
        internal void UpdateImage()
        {
            UltraTree tree = TreeView as UltraTree;
            object img = LeftImages.Count > 0 ? LeftImages[0] : Appearance.Image;
            if (tree == null || img == null) return;
            string key = tree.ImageKeyFor(img);
            if (key != null) { ImageKey = key; SelectedImageKey = key; }
        }
    }

    public enum ExpandAllType { Always, OnlyNodesWithChildren }

    /// <summary>The nodes under a node or at the tree's root.</summary>
    public class TreeNodesCollection : IEnumerable<UltraTreeNode>, IEnumerable
    {
        private readonly TreeNodeCollection inner;
        internal TreeNodesCollection(TreeNodeCollection inner, UltraTreeNode parent, UltraTree tree) { this.inner = inner; ParentNode = parent; Tree = tree; }
        public UltraTreeNode ParentNode { get; }
        private UltraTree Tree { get; }
        public Override Override { get { return ParentNode != null ? ParentNode.Override : Tree?.Override; } }
        public int Count { get { return inner.Count; } }
        public UltraTreeNode this[int index] { get { return (UltraTreeNode)inner[index]; } }
        public UltraTreeNode this[string key] { get { return Find(key); } }
        private UltraTreeNode Find(string key) { foreach (TreeNode n in inner) if (n.Name == key) return (UltraTreeNode)n; return null; }
        public bool Exists(string key) { return Find(key) != null; }
        public bool Contains(UltraTreeNode node) { return inner.Contains(node); }
        public bool Contains(string key) { return Exists(key); }
        public int IndexOf(UltraTreeNode node) { return inner.IndexOf(node); }
        public int IndexOf(string key) { return inner.IndexOfKey(key); }
        public UltraTreeNode Add() { return Add(new UltraTreeNode()); }
        public UltraTreeNode Add(string key) { return Add(new UltraTreeNode(key, key)); }
        public UltraTreeNode Add(string key, string text) { return Add(new UltraTreeNode(key, text)); }
        public UltraTreeNode Add(UltraTreeNode node) { inner.Add(node); AfterAdd(node); return node; }
        public void AddRange(UltraTreeNode[] nodes) { foreach (UltraTreeNode n in nodes) Add(n); }
        public UltraTreeNode Insert(int index, UltraTreeNode node) { inner.Insert(index, node); AfterAdd(node); return node; }
        public UltraTreeNode Insert(int index, string key, string text) { return Insert(index, new UltraTreeNode(key, text)); }
        public void Remove(UltraTreeNode node) { inner.Remove(node); }
        public void RemoveAt(int index) { inner.RemoveAt(index); }
        public void Clear() { inner.Clear(); }
        public UltraTreeNode[] All { get { return this.ToArray(); } }
        private static void AfterAdd(UltraTreeNode node)
        {
            node.UpdateImage();
            foreach (UltraTreeNode c in node.Nodes) AfterAdd(c);
            if (node.TreeView is UltraTree t) t.ApplyNodeStyle(node);
        }
        public IEnumerator<UltraTreeNode> GetEnumerator() { foreach (TreeNode n in inner) if (n is UltraTreeNode u) yield return u; }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class SelectedNodesCollection : List<UltraTreeNode>
    {
        private readonly UltraTree tree;
        internal SelectedNodesCollection(UltraTree tree, IEnumerable<UltraTreeNode> nodes) { this.tree = tree; AddRange(nodes); }
        public new void Clear() { base.Clear(); if (tree != null) tree.SelectedNode = null; }
        public new void Add(UltraTreeNode node) { base.Add(node); node.Selected = true; }
        public UltraTreeNode[] All { get { return ToArray(); } }
        public void SortByPosition() { }
    }

    public class SelectEventArgs : EventArgs
    {
        public SelectEventArgs(SelectedNodesCollection newSelections) { NewSelections = newSelections; }
        public SelectedNodesCollection NewSelections { get; }
    }
    public delegate void AfterNodeSelectEventHandler(object sender, SelectEventArgs e);

    public class BeforeSelectEventArgs : CancelEventArgs
    {
        public BeforeSelectEventArgs(SelectedNodesCollection newSelections) { NewSelections = newSelections; }
        public SelectedNodesCollection NewSelections { get; }
    }
    public delegate void BeforeNodeSelectEventHandler(object sender, BeforeSelectEventArgs e);

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(UltraTreeNode node) { TreeNode = node; }
        public UltraTreeNode TreeNode { get; }
    }
    public delegate void AfterNodeChangedEventHandler(object sender, NodeEventArgs e);

    public class CancelableNodeEventArgs : CancelEventArgs
    {
        public CancelableNodeEventArgs(UltraTreeNode node) { TreeNode = node; }
        public UltraTreeNode TreeNode { get; }
    }
    public delegate void BeforeNodeChangedEventHandler(object sender, CancelableNodeEventArgs e);

    public class BeforeCheckEventArgs : CancelableNodeEventArgs
    {
        public BeforeCheckEventArgs(UltraTreeNode node, CheckState newValue) : base(node) { NewValue = newValue; }
        public CheckState NewValue { get; set; }
    }
    public delegate void BeforeCheckEventHandler(object sender, BeforeCheckEventArgs e);

    public class InitializeDataNodeEventArgs : EventArgs
    {
        public InitializeDataNodeEventArgs(UltraTreeNode node, bool reinitialize) { Node = node; Reinitialize = reinitialize; }
        public UltraTreeNode Node { get; }
        public bool Reinitialize { get; }
    }
    public delegate void InitializeDataNodeEventHandler(object sender, InitializeDataNodeEventArgs e);

    /// <summary>The tree control, raising the events the views handle.</summary>
    public class UltraTree : TreeView, ISupportInitialize
    {
        private readonly ImageList ownImages = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };
        private object dataSource;

        public UltraTree() { HideSelection = false; }

        public new TreeNodesCollection Nodes { get { return new TreeNodesCollection(base.Nodes, null, this); } }
        private Override treeOverride;
        /// <summary>Node defaults; a check-box node style turns the tree's check boxes on.</summary>
        public Override Override
        {
            get { if (treeOverride == null) Override = new Override(); return treeOverride; }
            set { treeOverride = value; value.Changed = () => CheckBoxes = value.NodeStyle == NodeStyle.CheckBox || value.NodeStyle == NodeStyle.CheckBoxTriState; value.Changed(); }
        }
        public EventManager EventManager { get; } = new EventManager();
        public ViewStyle ViewStyle { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        public Appearance Appearance { get; set; } = new Appearance();
        public new UIElementBorderStyle BorderStyle { get; set; }
        public bool UseAppStyling { get; set; }
        public bool UseOsThemes { get; set; }
        public TextRenderingMode TextRenderingMode { get; set; }
        public NodeDisplayStyle DisplayStyle { get; set; }
        public IUIElementCreationFilter CreationFilter { get; set; }
        public IUIElementDrawFilter DrawFilter { get; set; }
        public IComparer SortComparer { get; set; }
        public bool AllowAutoDragExpand { get; set; }
        public bool AllowAutoDragScrolling { get; set; }
        public Appearance ExpansionIndicatorAppearance { get; set; } = new Appearance();
        public Size ExpansionIndicatorSize { get; set; }
        public int NodeConnectorStyle { get; set; }
        public Color NodeConnectorColor { get; set; }
        public int LeftImagesSize { get; set; }
        public Size ImageSize { get; set; }
        public string DataMember { get; set; }
        public new ImageList ImageList { get { return imageList; } set { imageList = value; } }
        private ImageList imageList;

        public UltraTreeNode ActiveNode
        {
            get { return SelectedNode as UltraTreeNode; }
            set { SelectedNode = value; }
        }

        public SelectedNodesCollection SelectedNodes
        {
            get { return new SelectedNodesCollection(this, SelectedNode is UltraTreeNode n ? new[] { n } : new UltraTreeNode[0]); }
        }

        /// <summary>The node shown first; with ScrollToFill the tree scrolls no further than its nodes fill it, as UltraTree
        /// does (TreeView scrolls the node to the top, leaving the nodes above out of sight and the rest empty).</summary>
        public new TreeNode TopNode
        {
            get { return base.TopNode; }
            set
            {
                if (value != null && ScrollBounds == ScrollBounds.ScrollToFill && base.Nodes.Count > 0)
                {
                    List<TreeNode> shown = new List<TreeNode>();
                    for (TreeNode n = base.Nodes[0]; n != null; n = n.NextVisibleNode) shown.Add(n);
                    int rows = Math.Max(1, ClientSize.Height / Math.Max(1, ItemHeight));
                    if (shown.IndexOf(value) > shown.Count - rows) value = shown[Math.Max(0, shown.Count - rows)];
                }
                base.TopNode = value;
            }
        }

        public new event AfterNodeSelectEventHandler AfterSelect;
        public new event BeforeNodeSelectEventHandler BeforeSelect;
        public new event AfterNodeChangedEventHandler AfterExpand;
        public new event AfterNodeChangedEventHandler AfterCollapse;
        public new event BeforeNodeChangedEventHandler BeforeExpand;
        public new event BeforeNodeChangedEventHandler BeforeCollapse;
        public new event AfterNodeChangedEventHandler AfterCheck;
        public new event BeforeCheckEventHandler BeforeCheck;
        public event AfterNodeChangedEventHandler AfterActivate;
        public event BeforeNodeChangedEventHandler BeforeActivate;
        public event InitializeDataNodeEventHandler InitializeDataNode;
        public event UIElementEventHandler MouseEnterElement;
        public event UIElementEventHandler MouseLeaveElement;

        private bool Enabled(EventGroups g) { return EventManager.IsEnabled(g); }

        /// <summary>A left click selects its node as the button goes down, as UltraTree does (TreeView waits for the
        /// button's release, which a MouseDown handler's DoDragDrop takes).</summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left && GetNodeAt(e.X, e.Y) is UltraTreeNode n && n.Bounds.Contains(e.X, e.Y)) SelectedNode = n;
            base.OnMouseDown(e);
        }

        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            base.OnBeforeSelect(e);
            if (rebinding) return;
            if (!Enabled(EventGroups.BeforeEvents) || !EventManager.IsEnabled(TreeEventIds.BeforeSelect) || !(e.Node is UltraTreeNode n)) return;
            BeforeSelectEventArgs be = new BeforeSelectEventArgs(new SelectedNodesCollection(null, new[] { n }));
            BeforeSelect?.Invoke(this, be);
            if (!be.Cancel && BeforeActivate != null) { CancelableNodeEventArgs ca = new CancelableNodeEventArgs(n); BeforeActivate(this, ca); be.Cancel = ca.Cancel; }
            e.Cancel = be.Cancel;
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            if (rebinding) return;
            if (!Enabled(EventGroups.AfterEvents)) return;
            AfterSelect?.Invoke(this, new SelectEventArgs(SelectedNodes));
            if (e.Node is UltraTreeNode n) AfterActivate?.Invoke(this, new NodeEventArgs(n));
        }

        protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
        {
            base.OnBeforeExpand(e);
            if (rebinding) return;
            if (!Enabled(EventGroups.BeforeEvents) || !(e.Node is UltraTreeNode n)) return;
            CancelableNodeEventArgs ce = new CancelableNodeEventArgs(n);
            BeforeExpand?.Invoke(this, ce);
            e.Cancel = ce.Cancel;
        }

        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            base.OnAfterExpand(e);
            if (rebinding) return;
            if (Enabled(EventGroups.AfterEvents) && e.Node is UltraTreeNode n) AfterExpand?.Invoke(this, new NodeEventArgs(n));
        }

        protected override void OnBeforeCollapse(TreeViewCancelEventArgs e)
        {
            base.OnBeforeCollapse(e);
            if (!Enabled(EventGroups.BeforeEvents) || !(e.Node is UltraTreeNode n)) return;
            CancelableNodeEventArgs ce = new CancelableNodeEventArgs(n);
            BeforeCollapse?.Invoke(this, ce);
            e.Cancel = ce.Cancel;
        }

        protected override void OnAfterCollapse(TreeViewEventArgs e)
        {
            base.OnAfterCollapse(e);
            if (Enabled(EventGroups.AfterEvents) && e.Node is UltraTreeNode n) AfterCollapse?.Invoke(this, new NodeEventArgs(n));
        }

        protected override void OnBeforeCheck(TreeViewCancelEventArgs e)
        {
            base.OnBeforeCheck(e);
            if (!Enabled(EventGroups.BeforeEvents) || !(e.Node is UltraTreeNode n)) return;
            BeforeCheckEventArgs ce = new BeforeCheckEventArgs(n, n.Checked ? CheckState.Unchecked : CheckState.Checked);
            BeforeCheck?.Invoke(this, ce);
            // a two-state tree: a new value equal to the current one leaves the node as it is
            e.Cancel = ce.Cancel || (ce.NewValue == CheckState.Checked) == n.Checked;
        }

        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            if (Enabled(EventGroups.AfterEvents) && e.Node is UltraTreeNode n) AfterCheck?.Invoke(this, new NodeEventArgs(n));
        }

        /// <summary>Binds the tree to a list: one root node per item, InitializeDataNode for each.</summary>
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
                foreach (IBindingList l in boundLists) l.ListChanged -= BoundListChanged;
                boundLists.Clear();
                base.Nodes.Clear();
                if (!(ListBindingHelper.GetList(value, DataMember ?? "") is IEnumerable list)) return;
                AddDataNodes(Nodes, list);
            }
        }
        private readonly List<IBindingList> boundLists = new List<IBindingList>();
        private bool rebinding;
        private HashSet<object> expanded = new HashSet<object>();

        // The control follows its bound lists: a change in one binds the nodes again, keeping the expanded and selected items.
        private void BoundListChanged(object sender, ListChangedEventArgs e)
        {
            if (rebinding) return;
            // a node left without children (its list cleared, refilled next) shows no expansion: it stays expanded
            List<UltraTreeNode> old = AllNodes(Nodes).ToList();
            expanded = new HashSet<object>(old.Where(n => n.IsExpanded || (!n.HasNodes && expanded.Contains(n.ListObject))).Select(n => n.ListObject));
            object selected = (SelectedNode as UltraTreeNode)?.ListObject;
            rebinding = true;
            BeginUpdate();
            try
            {
                DataSource = dataSource;
                foreach (UltraTreeNode n in AllNodes(Nodes))
                {
                    if (expanded.Contains(n.ListObject)) n.Expand();
                    if (selected != null && n.ListObject == selected) SelectedNode = n;
                }
            }
            finally { EndUpdate(); rebinding = false; }
        }
        private static IEnumerable<UltraTreeNode> AllNodes(TreeNodesCollection nodes)
        {
            foreach (UltraTreeNode n in nodes) { yield return n; foreach (UltraTreeNode c in AllNodes(n.Nodes)) yield return c; }
        }

        // A bound item shows its first text column; its list properties are its child bands.
        private void AddDataNodes(TreeNodesCollection nodes, IEnumerable list)
        {
            if (list is IBindingList bound && !boundLists.Contains(bound)) { bound.ListChanged += BoundListChanged; boundLists.Add(bound); }
            foreach (object item in list)
            {
                PropertyDescriptorCollection columns = TypeDescriptor.GetProperties(item);
                PropertyDescriptor text = columns.Cast<PropertyDescriptor>().FirstOrDefault(c => c.PropertyType == typeof(string));
                UltraTreeNode n = new UltraTreeNode { ListObject = item, Text = Convert.ToString(text != null ? text.GetValue(item) : item) };
                nodes.Add(n);
                InitializeDataNode?.Invoke(this, new InitializeDataNodeEventArgs(n, false));
                foreach (PropertyDescriptor band in columns)
                {
                    if (typeof(IList).IsAssignableFrom(band.PropertyType) && band.GetValue(item) is IEnumerable children)
                        AddDataNodes(n.Nodes, children);
                }
            }
        }
        public void SetDataBinding(object source, string member) { DataMember = member; DataSource = source; }

        public UltraTreeNode GetNodeFromPoint(Point point) { return GetNodeAt(point) as UltraTreeNode; }
        public UltraTreeNode GetNodeFromPoint(int x, int y) { return GetNodeAt(x, y) as UltraTreeNode; }

        public UltraTreeNode GetNodeByKey(string key)
        {
            TreeNode[] found = base.Nodes.Find(key, true);
            return found.Length > 0 ? found[0] as UltraTreeNode : null;
        }


        public void PerformAction(UltraTreeAction action, bool shift, bool ctrl) { }
        public void BeginInit() { }
        public void EndInit() { ApplyAppearance(); }

        /// <summary>What lies under a point: the node there, if any.</summary>
        public UIElement UIElement
        {
            get { return new UIElement(this, ClientRectangle, this) { HitTest = HitTestElement }; }
        }

        /// <summary>The node under a point; left of the node's text (where the plus/minus sign is drawn), its expansion indicator.</summary>
        private UIElement HitTestElement(Point p)
        {
            TreeNode node = GetNodeAt(p);
            UIElement root = new UIElement(this, ClientRectangle, node);
            if (node != null && node.Bounds.Contains(p)) { UIElement text = new NodeTextUIElement(root) { Control = this, Rect = node.Bounds }; text.AddContext(node); return text; }
            if (node == null || !ShowPlusMinus || node.Nodes.Count == 0) return root;
            int right = node.Bounds.Left - (CheckBoxes ? 16 : 0) - (ImageList != null ? ImageList.ImageSize.Width + 3 : 0);
            if (p.X < right - Indent || p.X >= right) return root;
            ExpansionIndicatorUIElement el = new ExpansionIndicatorUIElement(root) { Control = this, Rect = new Rectangle(right - Indent, node.Bounds.Top, Indent, node.Bounds.Height) };
            el.AddContext(node);
            return el;
        }

        internal string ImageKeyFor(object img)
        {
            if (img is string s) { EnsureImageList(); return s; }
            if (img is int i)
            {
                if (imageList != null && i >= 0 && i < imageList.Images.Count) { img = imageList.Images[i]; }
                else return null;
            }
            if (!(img is Image image)) return null;
            EnsureImageList();
            string key = "img" + System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(image);
            if (!ownImages.Images.ContainsKey(key)) ownImages.Images.Add(key, image);
            return key;
        }

        private void EnsureImageList()
        {
            if (base.ImageList == null)
            {
                if (imageList != null) foreach (string k in imageList.Images.Keys) { }
                base.ImageList = ownImages;
                base.ImageKey = "";
            }
        }

        internal void ApplyNodeStyle(UltraTreeNode node)
        {
            NodeStyle style = node.Override.NodeStyle != NodeStyle.Default ? node.Override.NodeStyle : (node.Parent != null ? node.Parent.Override.NodeStyle : Override.NodeStyle);
            if (style == NodeStyle.CheckBox || style == NodeStyle.CheckBoxTriState) CheckBoxes = true;
            Appearance a = node.Appearance;
            if (!a.ForeColor.IsEmpty) node.ForeColor = a.ForeColor;
            if (!a.BackColor.IsEmpty) node.BackColor = a.BackColor;
        }

        protected override void OnCreateControl() { base.OnCreateControl(); ApplyAppearance(); }
        private void ApplyAppearance()
        {
            Appearance?.ApplyTo(this);
            Override.NodeAppearance.ApplyTo(this);
        }
    }

    public enum UltraTreeAction { None, ExpandNode, CollapseNode, ToggleExpansion, SelectNode }

    public class ExpansionIndicatorUIElement : UIElement
    {
        public ExpansionIndicatorUIElement(UIElement parent) : base(parent) { }
    }

    public class NodeTextUIElement : UIElement
    {
        public NodeTextUIElement(UIElement parent) : base(parent) { }
    }
}
