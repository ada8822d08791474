/*
 * Shows folders as an Infragistics UltraTree whose nodes carry FSNode objects in their Tag, and
 * raises selection, expansion, drag and mouse events for the host. PopulateTree builds the
 * top-level nodes from RootNodes, or from RootNodeType when no roots are configured. Expand fills
 * a node's children either synchronously or on a worker thread; the worker's ChildAdded and
 * ChildAddEnds events come back to the UI thread through the Invoke/BeginInvoke helpers.
 * FindFSNode walks a target path one folder at a time into _findNodes, and OpenNodePath then
 * expands that chain in order and selects the target. UNC targets first go through
 * MountNetworkPath, which loads an FSNetworkNode and resumes the search in its completion
 * callback. FileSystemWatchers, one per path root, keep the tree in step with folders that are
 * created, deleted or renamed, and every lookup assumes a tree node's key is its folder path.
 */
namespace Zalvitec.Windows.Forms.Controls.SpecializedTree
{
    using Infragistics.Win;
    using Infragistics.Win.UltraWinTree;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Drawing.Design;
    using System.Net;
    using System.Threading;
    using System.Windows.Forms;
    using Zalvitec.ixleVan.Localization.Properties;
    using Zalvitec.Windows.Forms.Controls;
    using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport;
    using Zalvitec.Windows.Forms.Utility;
    using Zalvitec.Logging;
    using Directory = System.IO.Directory;
    using DirectoryInfo = System.IO.DirectoryInfo;
    using File = System.IO.File;
    using FileSystemInfo = System.IO.FileSystemInfo;
    using Path = System.IO.Path;

    /// <summary>
    /// Hosts one docked UltraTree and implements IFileSystemViewComponent on top of it, translating
    /// tree events into FSNode-based events.
    /// </summary>
    public class FSTreeView : UserControl, FileSystemTreeSupport.IFileSystemViewComponent
    {

        #region Instance Variables

        /// <summary>
        /// Press point of the last left click that may start a drag; it is Point.Empty when the
        /// press was not on a draggable node, and MouseMove only tests the drag threshold while it
        /// is set.
        /// </summary>
        private Point _lastMouseDownLocation = Point.Empty;
        /// <summary>
        /// Chain of nodes from the search start to the parent of the target, built by FindFSNode
        /// and FindNodeByPath; index 0 is the start node, and OpenNodePath opens entries from index
        /// 1 onward, matching each by key under the previous one.
        /// </summary>
        private List<FSNode> _findNodes;
        /// <summary>
        /// When set, searches start from this node instead of the desktop, and UNC targets are
        /// opened through the normal search rather than mounted.
        /// </summary>
        private FSNode _jail;
        /// <summary>
        /// Read directly by PopulateTree, so null here means no roots have been configured; the
        /// RootNodes getter creates it on first use.
        /// </summary>
        private RootNodeCollection _rootNodes;
        /// <summary>
        /// Credentials passed to each FSNetworkNode at construction; see SetCredentials for the
        /// write-once rule.
        /// </summary>
        private string _userName;
        private string _password;

        private IContainer components;
        private Tree treeFolders;
        private ToolTipManager toolTipManager1;

        /// <summary>
        /// One watcher per path root as returned by Path.GetPathRoot, for example "C:\" for
        /// "C:\Data"; watchers are created in treeFolders_AfterExpand and disposed with the
        /// control.
        /// </summary>
        private Dictionary<string, FileSystemWatcher> _fileSystemWatcher = new Dictionary<string, FileSystemWatcher>();

        /// <summary>
        /// Static, so it is shared by every instance; it keeps the add and remove calls of one
        /// loading event together against the other loading handlers.
        /// </summary>
        private static readonly object _drawnNodeLock = new object();

        /// <summary>
        /// Localized caption of the placeholder node shown while children load; the placeholder's
        /// key is its parent's key with this same text appended.
        /// </summary>
        public static string LOADING_NODE_KEY = ixleVanCommonStrings.Loading;

        #endregion

        #region Constructors

        /// <summary>
        /// RootNodeType must be set before anything populates the tree; the constructor only builds
        /// and wires the tree, and nodes appear after RefreshTree or a RootNodes assignment.
        /// </summary>
        public FSTreeView(RootNode rootNodeType)
        {
            this.RootNodeType = rootNodeType;
            InitializeComponent();
            InitializeTree();
            WireTreeEvents();
        }

        #endregion

        #region Destructor

        /// <summary>
        /// Disposes, in order, the FSNode tags of every tree node (recursively), the designer
        /// components, the currently selected FSNodes, every watcher, and finally the root entries.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                foreach (UltraTreeNode node in this.treeFolders.Nodes)
                {
                    Dispose(node);
                }

                if (components != null)
                {
                    components.Dispose();
                }

                foreach (FSNode selectedNode in this.SelectedNodes)
                {
                    if (selectedNode != null)
                    {
                        selectedNode.Dispose();
                    }
                }

                foreach (FileSystemWatcher watcher in _fileSystemWatcher.Values)
                {
                    if (watcher != null)
                    {
                        watcher.Dispose();
                    }
                }

                this.RootNodes.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Depth-first walk of the subtree that disposes every Tag that is an FSNode; tags of other
        /// types, and null tags, are left alone.
        /// </summary>
        private void Dispose(UltraTreeNode treeNode)
        {
            if (treeNode == null)
                return;

            foreach(UltraTreeNode node in treeNode.Nodes)
            {
                if (node != null
                    && node.Tag != null
                    && (node.Tag is FSNode))
                {
                    ((FSNode)node.Tag).Dispose();
                }
                Dispose(node);
            }

            if (treeNode.Tag != null && (treeNode.Tag is FSNode))
            {
                ((FSNode)treeNode.Tag).Dispose();
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The getter returns the first selected node whose caption is not the loading text, or
        /// null. The setter navigates only while SearchState is Idle, and FindFSNode failures
        /// arrive as ArgumentException and go to FSView.HandleException.
        /// </summary>
        public FSNode ReferencedNode
        {
            get
            {
                foreach (FSNode node in this.SelectedNodes)
                {
                    if (node.Caption != ixleVanCommonStrings.Loading)
                    {
                        return node;
                    }
                }
                return null;

            }
            set
            {
                if (SearchState == SearchStates.Idle)
                {
                    // Because && binds tighter than ||, navigation happens when nothing is
                    // selected, or when the first selection is a different object with a different
                    // path; a new FSNode for the already selected path, for example, causes no
                    // navigation.
                    if (SelectedNodes.Count < 1 || SelectedNodes[0] != value && SelectedNodes[0].Path != value.Path)
                    {
                        try
                        {
                            this.FindFSNode(value);
                            // Raised only after FindFSNode returns without throwing; a path that
                            // cannot be found skips this call.
                            this.TriggerReferencedNodeChanged();
                        }
                        catch (ArgumentException ex)
                        {
                            FSView.HandleException(ex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Write-only: stores the start node for searches and registers it as a root, and
        /// RootNodeCollection.Add ignores it when a root with the same key already exists.
        /// </summary>
        public FSNode Jail
        {
            set
            {
                _jail = value;
                this.RootNodes.Add(value);
            }
        }

        /// <summary>
        /// Only the ReferencedNode setter reads this; it stays at Idle, the first enum value,
        /// unless something assigns it.
        /// </summary>
        private SearchStates SearchState
        {
            get;
            set;
        }

        /// <summary>
        /// The getter converts the tree's selection into a new list on every call, so changing that
        /// list does not change the tree; the setter runs SetselectedNodes on the UI thread,
        /// waiting for it through Invoke.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<FSNode> SelectedNodes
        {
            get
            {
                List<FSNode> newValue = new List<FSNode>();
                foreach (UltraTreeNode node in this.treeFolders.SelectedNodes)
                {
                    newValue.Add(FSTreeNodeToUltraTreeNodeConverter.ToFSTreeNode(node));
                }
                return newValue;
            }
            set
            {
                if (this.treeFolders.InvokeRequired)
                {
                    this.treeFolders.Invoke(new SetSelectedNodesDelegate(this.SetselectedNodes), value);
                }
                else
                {
                    SetselectedNodes(value);
                }
            }
        }

        /// <summary>
        /// Looks up each FSNode by key and silently skips any that are not in the tree; the first
        /// node found becomes the active node. BeginUpdate and EndUpdate hold repainting until the
        /// whole selection change is done.
        /// </summary>
        private void SetselectedNodes(List<FSNode> newValue)
        {
            this.treeFolders.BeginUpdate();
            this.treeFolders.SelectedNodes.Clear();
            UltraTreeNode firstNode = null;
            foreach (FSNode fsNode in newValue)
            {
                UltraTreeNode node = this.treeFolders.GetNodeByKey(fsNode.Key);
                if (node != null)
                {
                    node.Selected = true;
                    if (firstNode == null)
                    {
                        firstNode = node;
                    }
                }
            }
            // Expands the last requested node rather than the last one found, and only if it
            // exists in the tree; this opens the folder just navigated to.
            if (newValue.Count > 0)
            {
                UltraTreeNode ultraTreeNode = this.treeFolders.GetNodeByKey(newValue[newValue.Count - 1].Key);
                if (ultraTreeNode != null)
                {
                    ultraTreeNode.Expanded = true;
                }
            }
            this.treeFolders.ActiveNode = firstNode;
            this.treeFolders.EndUpdate();
        }

        /// <summary>
        /// The getter creates an empty collection on first use; the setter rebuilds the tree only
        /// when a different collection instance is assigned.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RootNodeCollection RootNodes
        {
            get { return _rootNodes ?? (_rootNodes = new RootNodeCollection()); }
            set
            {
                if (_rootNodes != value)
                {
                    _rootNodes = value;
                    RefreshTree();
                }
            }
        }

        /// <summary>
        /// Returns null rather than an empty array when nothing is selected; otherwise one FullPath
        /// string per selected tree node, in selection order.
        /// </summary>
        public string[] SelectedPathInFolderTree
        {
            get
            {
                if (treeFolders.SelectedNodes.Count == 0)
                    return null;

                string[] result = new string[treeFolders.SelectedNodes.Count];
                for (int i = 0; i < treeFolders.SelectedNodes.Count; i++)
                {
                    result[i] = treeFolders.SelectedNodes[i].FullPath;
                }
                return result;
            }
        }

        protected Tree TreeFolders
        {
            get { return treeFolders; }
        }

        public RootNode RootNodeType { get; set; }

        protected ToolTipManager ToolTipManager
        {
            get { return toolTipManager1; }
        }
        /// <summary>
        /// Write-once: while the field is null an assignment is kept, and later assignments are
        /// ignored.
        /// </summary>
        protected string UserName
        {
            get { return _userName; }
            set
            {
                if (_userName == null)
                {
                    _userName = value;
                }
            }
        }

        /// <summary>
        /// Same write-once rule as UserName: the first non-null value sticks.
        /// </summary>
        protected string Password
        {
            get { return _password; }
            set
            {
                if (_password == null)
                {
                    _password = value;
                }
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised from MouseMove after a left press on a draggable node moves outside the system
        /// drag rectangle; this control does not call DoDragDrop itself, so starting the drag is up
        /// to the handlers.
        /// </summary>
        public event EventHandler<DraggedFileSystemInfoEventArgs> ItemsDragged;

        /// <summary>
        /// Forwards the tree's DragDrop unchanged; this control applies no drop behaviour of its
        /// own.
        /// </summary>
        public event EventHandler<DragEventArgs> TreeItemDragDrop;

        /// <summary>
        /// Carries only directory nodes whose folder exists on disk, so the list may be empty even
        /// when a node was selected.
        /// </summary>
        public event EventHandler<SelectedNodeChangedEventArgs> SelectedItemsChanged;

        /// <summary>
        /// Raised before children are loaded. Handlers may set Cancel to stop expansion, or set
        /// Handled and fill Children to supply the child list instead of reading the file system;
        /// on the threaded path they may also replace NodeToExpand.
        /// </summary>
        public event EventHandler<ExpandNodeEventArgs> BeforeExpandNode;

        /// <summary>
        /// Raised after a synchronous fill or when threaded loading ends; it is not raised when a
        /// BeforeExpandNode handler cancelled or handled the expansion.
        /// </summary>
        public event EventHandler<ExpandNodeEventArgs> AfterExpandNode;

        public event EventHandler ReferencedNodeChanged;

        public event EventHandler<MouseEventArgs> TreeMouseDown;

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the FSNode held in the Tag of the tree node with that key, or null when no node
        /// has the key.
        /// </summary>
        public FSNode GetNodeByKey(string key)
        {
            UltraTreeNode node = this.treeFolders.GetNodeByKey(key);
            if (node != null)
            {
                return (FSNode)node.Tag;
            }
            return null;
        }

        /// <summary>
        /// Resolves a path to a tree node and selects it. It normalizes a trailing backslash, picks
        /// a start node, records the chain in _findNodes and hands over to OpenNodePath, which
        /// throws ArgumentException when the path cannot be found.
        /// </summary>
        public void FindFSNode(FSNode searchNode)
        {
            // Cleared before the argument checks, so an empty request also leaves an empty chain.
            if (_findNodes == null)
            {
                _findNodes = new List<FSNode>();
            }
            else
            {
                _findNodes.Clear();
            }

            if (searchNode == null || searchNode.Path == null || searchNode.Path == string.Empty)
            {
                return;
            }
            string searchPath = searchNode.Path;
            // A trailing backslash is required by GetNextPath and FindNodeByPath; for example
            // "C:\Data" becomes "C:\Data\".
            searchPath = (searchPath.EndsWith("\\")) ? searchPath : searchPath + "\\";

            FSNode startNode = null;
            string path = string.Empty;
            UltraTreeNode rootNode = null;

            // Jail start, for example jail "D:\Work" and target "D:\Work\A\B\": GetNextPath
            // returns "D:\Work\A" as the first folder to look for under the jail.
            if (_jail != null)
            {
                rootNode = this.treeFolders.GetNodeByKey(_jail.Path);
                startNode = _jail;
                _findNodes.Add(startNode);
                path = GetNextPath(_jail.Path, searchPath);
            }
            else
            if (searchPath.Length > 2 && searchPath.Substring(1, 1) == ":")
            {
                //handle paths that start with a drive letter
                FSDesktopNode desktopNode = (FSDesktopNode)this.RootNodes.RootNodes.Find(n => { return n.Caption.IndexOf("Desktop") > -1; });

                // Drive-letter start: the desktop root is found by "Desktop" in its caption and
                // its "Computer" child by caption, and both are recorded as the first chain
                // entries. For "C:\Data\" the first path is "C:". If the desktop root is missing,
                // startNode stays null and the search quietly does nothing.
                if (desktopNode != null)
                {
                    FSDirectoryNode computerNode = (FSDirectoryNode)desktopNode.GetChildDirectories().Find(n => { return n.Caption.IndexOf("Computer") > -1; });
                    _findNodes.Add(desktopNode);
                    _findNodes.Add(computerNode);
                    startNode = computerNode;
                    path = searchPath.Substring(0, searchPath.IndexOf("\\"));
                    rootNode = this.treeFolders.Nodes[0];
                }
            }

            // Checked after the start-node branches, so with a jail a UNC target is searched
            // normally. Without a jail the search is handed to MountNetworkPath and returns at
            // once; any navigation happens later, after the network node loads.
            if (searchPath.StartsWith("\\\\") && _jail == null)
            {
                this.MountNetworkPath(searchPath);
                return;
            }
            // A target that is neither under a jail, nor drive-lettered, nor UNC leaves startNode
            // null, and OpenNodePath then returns without doing anything.
            OpenNodePath(path, searchPath, rootNode, startNode);

        }

        /// <summary>The top node of the tree (the desktop): the parent when no folder is selected.</summary>
        public FSNode Virtual
        {
            // Returns the node of the first root entry, whatever its type.
            get { return this.RootNodes.Count > 0 ? this.RootNodes[0].Node : null; }
        }

        /// <summary>
        /// These only touch the disk; the tree changes only when a watcher on that root reports the
        /// change.
        /// </summary>
        public void MkDir(string path)
        {
            System.IO.Directory.CreateDirectory(path);
        }

        public void MvDir(FSNode node, string newPath)
        {
            System.IO.Directory.Move(node.Path, newPath);
        }

        /// <summary>
        /// Rebuilds the whole tree on the UI thread and then tries to reopen the node that was
        /// referenced before. Virtual-machine nodes, symbolic links and paths containing a double
        /// backslash are not reopened.
        /// </summary>
        public void RefreshTree()
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new ThreadStart(this.RefreshTree));
                return;
            }
            // Captured before PopulateTree, because rebuilding clears the tree and with it the
            // selection that ReferencedNode reads.
            string referencedPath = ReferencedNode == null || ReferencedNode is FSVirtualMachineNode || ReferencedNode is Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport.ISymbolicLink || ReferencedNode.Path.Contains("\\\\") ? string.Empty : ReferencedNode.Path;
            PopulateTree();
            if (referencedPath != string.Empty && referencedPath != null)
            {
                try
                {
                    // A throwaway FSNode carrying only the path is enough, because FindFSNode
                    // reads nothing but Path.
                    this.FindFSNode(new FSNode { Path = referencedPath });
                }
                catch (ArgumentException ex)
                {
                    FSView.HandleException(ex);
                }
            }
        }

        /// <summary>
        /// Checks only top-level tree nodes and stops at the first key match; nested nodes are
        /// never renamed here.
        /// </summary>
        public void UpdateRootNodeCaption(FSNode rootNode)
        {
            foreach (UltraTreeNode node in this.treeFolders.Nodes)
            {
                if (node.Key == rootNode.Key)
                {
                    node.Text = rootNode.Caption;
                    break;
                }
            }
        }

        /// <summary>
        /// Removes the matching top-level tree node and then the root entry with the same key.
        /// </summary>
        public void RemoveRootNode(FSNode rootNode)
        {
            foreach (UltraTreeNode node in this.treeFolders.Nodes)
            {
                if (node.Key == rootNode.Key)
                {
                    this.treeFolders.Nodes.Remove(node);
                }
            }
            this.RootNodes.Remove(rootNode);
        }

        /// <summary>
        /// Because both setters are write-once, only the first non-null values take effect. They
        /// must be set before a network root is mounted, since FSNetworkNode receives them when it
        /// is constructed.
        /// </summary>
        public void SetCredentials(string userName, string password)
        {
            this.UserName = userName;
            this.Password = password;
        }

        /// <summary>
        /// Loads the children of the first top-level node synchronously with the non-threaded path;
        /// it does not set Expanded, so the node is filled but not opened on screen.
        /// </summary>
        public void ExpandRootNode()
        {
            if (this.treeFolders.Nodes.Count > 0 && this.treeFolders.Nodes[0] != null)
            {
                bool cancelled;
                Expand(this.treeFolders.Nodes[0], out cancelled, false);
            }
        }

        /// <summary>
        /// Puts the loading text on the first root while DrillDown runs synchronously on this
        /// thread, then restores the original caption.
        /// </summary>
        public void ExpandNodes()
        {
            if (this.treeFolders.Nodes.Count < 1 || this.treeFolders.Nodes[0] == null)
                return;

            string backUp = treeFolders.Nodes[0].Text;
            treeFolders.Nodes[0].Text = ixleVanCommonStrings.Loading;
            DrillDown(treeFolders.Nodes[0]);
            treeFolders.Nodes[0].Text = backUp;

        }

        /// <summary>
        /// loc is in screen coordinates; it is converted to tree client coordinates before
        /// hit-testing.
        /// </summary>
        public FSNode GetFSNodeFromPoint(Point loc)
        {
            Point clientPoint = this.treeFolders.PointToClient(new Point(loc.X, loc.Y));
            UltraTreeNode node = this.treeFolders.GetNodeFromPoint(clientPoint);
            if (node != null)
            {
                return FSTreeNodeToUltraTreeNodeConverter.ToFSTreeNode(node);
            }
            return null;
        }

        /// <summary>
        /// Filters the new selection to FSDirectoryNode tags whose folder exists, checking each one
        /// on disk. WireTreeEvents subscribes its own handler, so the event has a subscriber unless
        /// a subclass overrides WireTreeEvents without calling it.
        /// </summary>
        public virtual void OnFolderTreeSelectedItemsChanged(SelectEventArgs e)
        {
            if (SelectedItemsChanged != null)
            {
                List<FSNode> newSelection = new List<FSNode>();
                foreach (UltraTreeNode node in e.NewSelections)
                {
                    if (node.Tag is FSDirectoryNode && Directory.Exists(((FSDirectoryNode)node.Tag).Path))
                    {
                        newSelection.Add(FSTreeNodeToUltraTreeNodeConverter.ToFSTreeNode(node));
                    }
                }
                SelectedItemsChanged(this, new SelectedNodeChangedEventArgs(newSelection));
            }
        }


        #endregion

        #region Private Methods

        /// <summary>
        /// Sets single selection, a click on the expansion indicator loads children on demand
        /// (CheckOnExpand), double click toggles expansion, and the active node is underlined.
        /// </summary>
        private void InitializeTree()
        {
            treeFolders.HideSelection = false;
            treeFolders.ScrollBounds = ScrollBounds.ScrollToLastItem;
            treeFolders.Override.SelectionType = SelectType.Single;
            treeFolders.Override.NodeSpacingAfter = 2;
            treeFolders.Override.ShowExpansionIndicator = ShowExpansionIndicator.CheckOnExpand;
            treeFolders.Override.NodeDoubleClickAction = NodeDoubleClickAction.ToggleExpansion;
            treeFolders.Override.HotTracking = DefaultableBoolean.True;
            Infragistics.Win.Appearance appearance = new Infragistics.Win.Appearance();
            appearance.FontData.UnderlineAsString = "True";
            treeFolders.Override.ActiveNodeAppearance = appearance;
            treeFolders.AllowDrop = true;
        }

        /// <summary>
        /// Virtual; an override that does not call this loses on-demand loading, drag support, F5
        /// refresh and the link from SelectedItemsChanged to ReferencedNodeChanged.
        /// </summary>
        protected virtual void WireTreeEvents()
        {
            treeFolders.BeforeExpand += new BeforeNodeChangedEventHandler(treeFolders_BeforeExpand);
            treeFolders.AfterExpand += new AfterNodeChangedEventHandler(treeFolders_AfterExpand);
            treeFolders.MouseUp += new MouseEventHandler(treeFolders_MouseUp);
            treeFolders.MouseDown += new MouseEventHandler(treeFolders_MouseDown);
            treeFolders.MouseMove += new MouseEventHandler(treeFolders_MouseMove);
            treeFolders.AfterSelect += (sender, e) => OnFolderTreeSelectedItemsChanged(e);
            // Passes the tree's drag enter and leave to this control's own handlers, which raise
            // the control's DragEnter and DragLeave events for hosts that subscribed to the
            // control.
            treeFolders.DragEnter += (sender, e) => OnDragEnter(e);
            treeFolders.DragLeave += (sender, e) => OnDragLeave(e);
            treeFolders.DragOver += new DragEventHandler(treeFolders_DragOver);
            treeFolders.DragDrop += (sender, e) => OnTreeItemDragDrop(e);
            treeFolders.AfterActivate += (sender, e) => OnFolderTreeAfterActivate();
            treeFolders.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.F5)
                {
                    this.RefreshTree();
                }
            };
            // Every selection change notification also raises ReferencedNodeChanged, after the
            // host's SelectedItemsChanged handlers that were added earlier.
            this.SelectedItemsChanged += (sender, e) => this.TriggerReferencedNodeChanged();
        }

        protected virtual void OnTreeItemDragDrop(DragEventArgs e)
        {
            if (TreeItemDragDrop != null)
                TreeItemDragDrop(this, e);
        }

        private void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);
        }

        private void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);
        }

        protected void TriggerReferencedNodeChanged()
        {
            if (ReferencedNodeChanged != null)
            {
                ReferencedNodeChanged(this, new EventArgs());
            }
        }

        private void OnBeforeExpandNode(ExpandNodeEventArgs e)
        {
            if (BeforeExpandNode != null)
            {
                BeforeExpandNode(this, e);
            }
        }

        private void OnAfterExpandNode(ExpandNodeEventArgs e)
        {
            if (AfterExpandNode != null)
            {
                AfterExpandNode(this, e);
            }
        }

        /// <summary>
        /// When the tree becomes active with nothing selected, the first top-level node is selected
        /// so a referenced node always exists.
        /// </summary>
        protected virtual void OnFolderTreeAfterActivate()
        {
            if (this.treeFolders.SelectedNodes.Count == 0 && this.treeFolders.Nodes.Count > 0)
            {
                this.treeFolders.Nodes[0].Selected = true;
            }
        }

        protected virtual void OnTreeMouseDown(MouseEventArgs e)
        {
            if (TreeMouseDown != null)
            {
                TreeMouseDown(this, e);
            }
        }

        /// <summary>
        /// Disposes and clears every tree node, then builds the top level. With no configured roots
        /// it builds from RootNodeType: NvsdNode and Network build nothing, DesktopNode and
        /// Categories (the same value) create a desktop root, and LocalSharesNode mounts this
        /// machine's shares. Otherwise each configured root is rebuilt by type, and root types
        /// outside these three branches are skipped.
        /// </summary>
        protected virtual void PopulateTree()
        {
            UltraTreeViewHelpers.DisposeAndRemoveChildNodes(this.treeFolders.Nodes);
            if (_rootNodes == null || _rootNodes.Count < 1)
            {
                switch (this.RootNodeType)
                {
                    case RootNode.NvsdNode:
                        break;
                    case RootNode.DesktopNode:
                        {
                            FSDesktopNode node = null;
                            try
                            {
                                node = new FSDesktopNode();
                                this.RootNodes.Add(node);
                                FSTreeNodeToUltraTreeNodeConverter.AddToUltraTree(node, this.treeFolders);
                            }
                            catch (Exception ex)
                            {
                                // A failure while building the desktop root is logged and leaves
                                // the tree without that root; it is not passed to
                                // FSView.HandleException.
                                Logger.Get().WriteError("FST Populate exception: {0}", ex.Message);
                                Logger.Get().WriteError(ex);
                            }
                        }
                        break;
                    case RootNode.LocalSharesNode:
                        // For host HOST the argument is "\\HOST\"; MountNetworkPath turns it into
                        // the root key "\\HOST" and no destination, so the share list is only
                        // loaded.
                        this.MountNetworkPath(string.Format(@"\\{0}\", Dns.GetHostName()));
                        break;
                }
            }
            else
            {
                for (int i = 0, count = this.RootNodes.Count; i < count; i++)
                {
                    if (RootNodes[i].Node is FSDesktopNode)
                    {
                        try
                        {
                            // The desktop entry is replaced with a fresh FSDesktopNode, so its
                            // children are read again from the current desktop contents.
                            RootNodes[i] = new RootNodeItem(new FSDesktopNode());
                            FSTreeNodeToUltraTreeNodeConverter.AddToUltraTree(RootNodes[i].Node, this.treeFolders);
                        }
                        catch (Exception ex)
                        {
                            Logger.Get().WriteError("FST Populate root exception: {0}", ex.Message);
                            Logger.Get().WriteError(ex);
                        }
                    }
                    else if (RootNodes[i].Node is FSDirectoryNode)
                    {
                        FSTreeNodeToUltraTreeNodeConverter.AddToUltraTree(RootNodes[i].Node, this.treeFolders);
                    }
                    else if (RootNodes[i].Node is FSNetworkNode)
                    {
                        // Reset so that MountNetworkPath does not treat the entry as already
                        // Loading or Loaded; the network root reappears only when its asynchronous
                        // load completes.
                        RootNodes[i].LoadState = RootNodeItemLoadStates.UnLoaded;
                        string networkPath = RootNodes[i].Node.Path;
                        // A trailing backslash is appended because MountNetworkPath finds the end
                        // of the root segment by the next backslash.
                        this.MountNetworkPath(networkPath + (networkPath.EndsWith(@"\") ? string.Empty : @"\"));
                    }
                }
            }

            // Network roots are added later, so for a network-only configuration the tree may
            // still be empty here.
            if (this.treeFolders.Nodes.Count > 0 && this.treeFolders.Nodes[0] != null)
            {
                this.treeFolders.Nodes[0].Selected = true;
            }
        }

        /// <summary>
        /// Loads a node's children once. It first probes real folders for access, then lets
        /// BeforeExpandNode cancel or supply the children, and finally reads the children either on
        /// this thread or on a worker thread behind a loading placeholder. cancelled is true only
        /// on denied access or a handler's Cancel.
        /// </summary>
        protected virtual void Expand(UltraTreeNode nodeToExpand, out bool cancelled, bool multiThread)
        {
            cancelled = false;
            var directoryNode = nodeToExpand.Tag as FSDirectoryNode;

            // A directory node with no path has nothing to list; the method returns without
            // cancelling, so the tree may still open an empty node.
            if (directoryNode != null && string.IsNullOrEmpty(directoryNode.Path))
            {
                return;
            }

            // Listing subdirectories is used only as an access probe; desktop and special-folder
            // nodes, and tags that are not FSDirectoryNode, skip it.
            if (directoryNode != null && !(directoryNode is FSDesktopNode) && !(directoryNode is FSDesktopSpecialDirectoryNode))
            {
                try
                {
                    var directoryInfo = new DirectoryInfo(directoryNode.Path);
                    directoryInfo.GetDirectories();
                }
                catch (UnauthorizedAccessException)
                {
                    FSView.HandleException(new PathAccessDeniedException(directoryNode.Path));
                    cancelled = true;
                    return;
                }
                catch (Exception ex)
                {
                    // Other I/O errors are reported but do not cancel the expansion, so the node
                    // opens without children being loaded.
                    FSView.HandleException(ex);
                    return;
                }
            }

            // Children are loaded only once. The loading placeholder also counts as a child here,
            // so a second expansion while loading is still running returns at this point.
            if (nodeToExpand.Nodes.Count > 0)
            {
                return;
            }

            ExpandNodeEventArgs args = new ExpandNodeEventArgs((FSNode)nodeToExpand.Tag);
            OnBeforeExpandNode(args);

            cancelled = args.Cancel;

            if (args.Cancel)
            {
                return;
            }
            if (args.Handled)
            {
                // The handler's Children list is added as given; AfterExpandNode is not raised on
                // this path.
                FSTreeNodeToUltraTreeNodeConverter.AddToUltraTree(args.Children, nodeToExpand);
                return;
            }

            if (!multiThread)
            {
                FSNode node = nodeToExpand.Tag as FSNode;
                FSTreeNodeToUltraTreeNodeConverter.AddToUltraTree(node.GetChildDirectories(), nodeToExpand);
                OnAfterExpandNode(args);
            }
            else
            {
                // The handler may have replaced NodeToExpand, so the tree node's Tag is updated to
                // the node actually being loaded.
                FSNode node = args.NodeToExpand;
                nodeToExpand.Tag = node;
                node.ChildAdded += new EventHandler<FSNode.ChildAddedEventArgs>(treeFolders_ChildAdded);
                node.ChildAddEnds += new EventHandler<FSNode.NodeEventArgs>(treeFolders_ChildAddEnds);
                // The placeholder is added synchronously before the thread starts, so the loading
                // handlers always find it to remove; its key is the parent key followed by the
                // loading text.
                this.AddUltraTreeNode(nodeToExpand.Key, new UltraTreeNode(nodeToExpand.Key + ixleVanCommonStrings.Loading, ixleVanCommonStrings.Loading) { Expanded = true });
                // A new Thread is a foreground thread by default, so it keeps the process alive
                // until the listing completes.
                Thread nodeExpansionThread = new Thread(node.ASyncGetDirectoryChildren);
                nodeExpansionThread.Start();
            }
        }

        /// <summary>
        /// Expands synchronously and follows chains of single children, for example a root with one
        /// child that itself has one child, until a node has zero or several children. That node is
        /// opened and selected.
        /// </summary>
        private void DrillDown(UltraTreeNode node)
        {
            bool cancelled;
            Expand(node, out cancelled, false);
            if (node.Nodes.Count == 1 && node.Nodes[0] != null)
            {
                DrillDown(node.Nodes[0]);
                return;
            }
            node.Expanded = true;
            this.SelectedNodes = new List<FSNode> { FSTreeNodeToUltraTreeNodeConverter.ToFSTreeNode(node) };

        }


        /// <summary>
        /// Affects only the watchers that already exist; watchers created later start with events
        /// enabled.
        /// </summary>
        public void EnableFileSystemWatch(bool enable)
        {
            foreach (FileSystemWatcher watcher in _fileSystemWatcher.Values)
            {
                watcher.EnableRaisingEvents = enable;
            }
        }

        #region Tree Event Handlers

        /// <summary>
        /// Placeholder nodes carry the loading text and are never expanded. User expansion uses the
        /// threaded path, and a cancel from Expand cancels the tree's expansion.
        /// </summary>
        protected virtual void treeFolders_BeforeExpand(object sender, CancelableNodeEventArgs e)
        {
            if (e.TreeNode.Text == ixleVanCommonStrings.Loading)
            {
                return;
            }
            bool cancelled = false;
            Expand(e.TreeNode, out cancelled, true);
            e.Cancel = cancelled;
        }

        /// <summary>
        /// After the first expansion under a path root, starts one recursive watcher for that root.
        /// Special folders, network roots, pathless nodes and virtual-machine root sets are not
        /// watched.
        /// </summary>
        protected virtual void treeFolders_AfterExpand(object sender, NodeEventArgs e)
        {
            if (e.TreeNode.Tag == null)
            {
                return;
            }
            FSNode node = (FSNode)e.TreeNode.Tag;
            if (node is FSDesktopSpecialDirectoryNode || node is FSNetworkNode || string.IsNullOrEmpty(node.Path))
            {
                return;
            }
            if (RootNodes != null && RootNodes.Count > 0 && RootNodes.RootNodes[0] is FSVirtualMachineNode)
            {
                return;
            }
            string pathRoot = Path.GetPathRoot(node.Path);
            try
            {
                if (!_fileSystemWatcher.ContainsKey(pathRoot))
                {
                    // The object initializer runs in the order written, so Path is assigned before
                    // EnableRaisingEvents, which needs a path. No SynchronizingObject is set, so
                    // the handlers run on thread-pool threads, which is why they marshal through
                    // the helper methods.
                    FileSystemWatcher watcher = new FileSystemWatcher { Path = pathRoot, IncludeSubdirectories = true, EnableRaisingEvents = true };
                    watcher.Created += new FileSystemEventHandler(FileSystemWatcherChangedHandler);
                    watcher.Deleted += new FileSystemEventHandler(FileSystemWatcherChangedHandler);
                    watcher.Renamed += new RenamedEventHandler(FileSystemWatcherRenamedHandler);
                    _fileSystemWatcher.Add(pathRoot, watcher);
                }
            }
            catch (ArgumentException)
            {
                // roots that cannot be watched are skipped
            }
        }

        /// <summary>
        /// Makes a single click on a collapsed node's row expand it; clicks on the expansion
        /// indicator are left to the tree so they are not handled twice. Setting Expanded raises
        /// BeforeExpand and so starts threaded loading.
        /// </summary>
        protected virtual void treeFolders_MouseUp(object sender, MouseEventArgs e)
        {
            UltraTree tree = sender as UltraTree;
            if (tree == null)
            {
                return;
            }
            Point location = new Point(e.X, e.Y);
            UltraTreeNode node = tree.GetNodeFromPoint(location);
            if (node != null && !node.Expanded)
            {
                ExpansionIndicatorUIElement indicator = tree.UIElement.ElementFromPoint(location) as ExpansionIndicatorUIElement;
                if (indicator == null)
                {
                    node.Expanded = true;
                }
            }
        }

        /// <summary>
        /// A left press records the drag start only on special, network or share nodes, or on
        /// folders that still exist. A folder that has vanished is removed from the tree and
        /// reported instead. A right press selects the node under the pointer so context actions
        /// apply to it.
        /// </summary>
        protected virtual void treeFolders_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                Point location = new Point(e.X, e.Y);
                UltraTreeNode node = this.treeFolders.GetNodeFromPoint(location);
                if (node != null && node.Text == ixleVanCommonStrings.Loading && node.Parent == null)
                {
                    // These early returns for a top-level placeholder or a pathless node also skip
                    // raising TreeMouseDown.
                    return;
                }
                if (node != null && node.Tag != null && node.Tag is FSNode)
                {
                    string path = ((FSNode)node.Tag).Path;
                    if (path == null)
                    {
                        return;
                    }
                    if (node.Tag is FSDesktopSpecialDirectoryNode || node.Tag is FSNetworkNode || node.Tag is FSNetworkShareNode)
                    {
                        _lastMouseDownLocation = new Point(e.X, e.Y);
                    }
                    else if (Directory.Exists(path))
                    {
                        _lastMouseDownLocation = new Point(e.X, e.Y);
                    }
                    else
                    {
                        node.Remove();
                        FSView.HandleException(new Exception(string.Format(ixleVanCommonStrings.PathCouldNotBeFound, path), new Exception(path)));
                        _lastMouseDownLocation = Point.Empty;
                    }
                }
                else
                {
                    _lastMouseDownLocation = Point.Empty;
                }
            }
            else if (e.Button == MouseButtons.Right)
            {
                UltraTreeNode node = this.treeFolders.GetNodeFromPoint(e.Location);
                if (node != null)
                {
                    this.treeFolders.SelectedNodes.Clear();
                    node.Selected = true;
                    this.treeFolders.ActiveNode = node;
                }
            }
            // Raised for every button, after this control's own handling of left and right
            // presses.
            OnTreeMouseDown(e);
        }

        /// <summary>
        /// DragEventArgs carries screen coordinates, hence the conversion. Hovering over a node
        /// makes it active as drop-target feedback and allows every effect; anywhere else no drop
        /// is allowed.
        /// </summary>
        protected virtual void treeFolders_DragOver(object sender, DragEventArgs e)
        {
            Point clientPoint = this.treeFolders.PointToClient(new Point(e.X, e.Y));
            UltraTreeNode node = this.treeFolders.GetNodeFromPoint(clientPoint);
            if (node != null)
            {
                this.treeFolders.ActiveNode = node;
                e.Effect = DragDropEffects.All;
                return;
            }
            e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// The drag rectangle is centred on the press point; for a 4 by 4 DragSize and a press at
        /// (10,10) it spans (8,8) to (12,12). Leaving it converts the selected nodes to
        /// FileSystemInfo, skipping null results.
        /// </summary>
        protected virtual void treeFolders_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (!Point.Empty.Equals(_lastMouseDownLocation) && this.treeFolders.SelectedNodes.Count > 0)
                {
                    Point location = new Point(e.X, e.Y);
                    Rectangle dragRectangle = new Rectangle(_lastMouseDownLocation, SystemInformation.DragSize);
                    dragRectangle.X = dragRectangle.X - SystemInformation.DragSize.Width / 2;
                    dragRectangle.Y = dragRectangle.Y - SystemInformation.DragSize.Height / 2;
                    if (!dragRectangle.Contains(location))
                    {
                        List<FileSystemInfo> draggedItems = new List<FileSystemInfo>();
                        foreach (UltraTreeNode node in this.treeFolders.SelectedNodes)
                        {
                            FileSystemInfo item = ((FSNode)node.Tag).ToFileSystemInfo();
                            if (item != null)
                            {
                                draggedItems.Add(item);
                            }
                        }
                        if (ItemsDragged != null)
                        {
                            ItemsDragged(this, new DraggedFileSystemInfoEventArgs(draggedItems.ToArray()));
                        }
                    }
                }
            }
        }

        #endregion

        #region File System Watching

        /// <summary>
        /// Runs on a watcher thread. Only folders matter: created files are ignored, and deleted
        /// paths that have no tree node, such as files, find nothing. A deleted top-level node is
        /// not removed.
        /// </summary>
        private void FileSystemWatcherChangedHandler(object sender, FileSystemEventArgs e)
        {
            if (e.ChangeType == WatcherChangeTypes.Created)
            {
                if (File.Exists(e.FullPath))
                {
                    return;
                }
                // The parent key is the path up to the last backslash; for "C:\New" that is "C:",
                // which becomes "C:\" because drive nodes are keyed with the trailing backslash.
                string parentKey = e.FullPath.Substring(0, e.FullPath.LastIndexOf('\\'));
                parentKey = parentKey.EndsWith(":") ? parentKey + "\\" : parentKey;
                // A parent path ending in "Desktop" maps to the key "Desktop", so new folders
                // there go under the desktop root node.
                parentKey = parentKey.EndsWith("Desktop") ? "Desktop" : parentKey;
                // AddTreeNode drops the folder when its parent is not loaded in the tree; that
                // parent lists the folder when it is first expanded.
                AddTreeNode(parentKey, new FSDirectoryNode(e.FullPath));
            }
            if (e.ChangeType == WatcherChangeTypes.Deleted)
            {
                UltraTreeNode node = this.treeFolders.GetNodeByKey(e.FullPath);
                if (node != null && node.Parent != null)
                {
                    RemoveNode(node.Parent.Key, node.Key);
                }
            }
        }

        /// <summary>
        /// Updates the existing FSNode in place and re-keys its tree node to the new path. The
        /// caption is the last segment of the relative name, for example "Data\New" gives "New".
        /// </summary>
        private void FileSystemWatcherRenamedHandler(object sender, RenamedEventArgs e)
        {
            UltraTreeNode oldNode = this.treeFolders.GetNodeByKey(e.OldFullPath);
            if (oldNode == null || oldNode.Tag == null)
            {
                return;
            }
            FSNode node = (FSNode)oldNode.Tag;
            node.Path = e.FullPath;
            node.Caption = e.Name.Substring(e.Name.LastIndexOf('\\') + 1);
            UpdateTreeNode(oldNode, node);
        }

        #endregion

        #region Async Node Loading

        /// <summary>
        /// Raised by the loading thread for each child folder. The child is queued for insertion
        /// and the placeholder for removal; after the first child the removal finds nothing. The
        /// lock keeps the two posts of one event together.
        /// </summary>
        void treeFolders_ChildAdded(object sender, FSNode.ChildAddedEventArgs e)
        {
            lock (_drawnNodeLock)
            {
                AddTreeNode(e.Parent.Key, e.ChildAdded);
                RemoveNode(e.Parent.Key, e.Parent.Key + ixleVanCommonStrings.Loading);
            }
        }



        /// <summary>
        /// Raised when threaded loading ends. It removes the placeholder, which still exists when
        /// no child was added, and unsubscribes both handlers; removing uses new delegates, which
        /// match by target and method. AfterExpandNode is raised on the thread that raised this
        /// event, without marshalling.
        /// </summary>
        void treeFolders_ChildAddEnds(object sender, FSNode.NodeEventArgs e)
        {
            // remove the "Loading" node
            lock (_drawnNodeLock)
            {
                RemoveNode(e.Node.Key, e.Node.Key + ixleVanCommonStrings.Loading);
            }
            FSNode node = e.Node;
            node.ChildAdded -= new EventHandler<FSNode.ChildAddedEventArgs>(treeFolders_ChildAdded);
            node.ChildAddEnds -= new EventHandler<FSNode.NodeEventArgs>(treeFolders_ChildAddEnds);
            ExpandNodeEventArgs expandArgs = new ExpandNodeEventArgs(node);
            OnAfterExpandNode(expandArgs);
        }

        private delegate void UpdateTreeNodeDelegate(UltraTreeNode oldNode, FSNode newNode);

        /// <summary>
        /// Uses Invoke, so the rename is applied before the watcher handler returns.
        /// </summary>
        private void UpdateTreeNode(UltraTreeNode oldNode, FSNode newNode)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new UpdateTreeNodeDelegate(this.UpdateTreeNode), oldNode, newNode);
                return;
            }
            oldNode.Tag = newNode;
            oldNode.Text = newNode.Caption;
            oldNode.Key = newNode.Path;
        }

        private delegate void AddTreeNodeDelegate(string parentKey, FSNode nodeToAdd);

        /// <summary>
        /// Uses BeginInvoke, so callers do not wait. A node whose key already exists is skipped,
        /// which stops a folder reported by both the loader and a watcher from appearing twice; a
        /// missing parent drops the node.
        /// </summary>
        private void AddTreeNode(string parentKey, FSNode nodeToAdd)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new AddTreeNodeDelegate(this.AddTreeNode), parentKey, nodeToAdd);
                return;
            }

            if (this.treeFolders.GetNodeByKey(nodeToAdd.Key) != null)
            {
                return;
            }

            UltraTreeNode parentNode = this.treeFolders.GetNodeByKey(parentKey);
            if (parentNode != null)
            {
                if (parentNode.Nodes.Count > 0)
                {
                    // Inserts before the current last child, so while only the loading placeholder
                    // is present the new folder goes above it.
                    parentNode.Nodes.Insert(parentNode.Nodes.Count - 1, FSTreeNodeToUltraTreeNodeConverter.ToUltraTreeNode(nodeToAdd));
                }
                else
                {
                    FSTreeNodeToUltraTreeNodeConverter.AddToUltraTree(nodeToAdd, parentNode);
                }
            }
        }

        private delegate void AddUltraTreeNodeDelegate(string parentKey, UltraTreeNode nodeToAdd);

        /// <summary>
        /// Uses Invoke, so the node exists when the method returns; Expand relies on this for the
        /// loading placeholder.
        /// </summary>
        private void AddUltraTreeNode(string parentKey, UltraTreeNode nodeToAdd)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new AddUltraTreeNodeDelegate(this.AddUltraTreeNode), parentKey, nodeToAdd);
                return;
            }
            UltraTreeNode parentNode = this.treeFolders.GetNodeByKey(parentKey);
            if (parentNode != null)
            {
                FSTreeNodeToUltraTreeNodeConverter.AddToUltraTree(nodeToAdd, parentNode);
            }
        }

        private delegate void RemoveNodeDelegate(string parentKey, string nodeKeyToRemove);

        /// <summary>
        /// Uses BeginInvoke. The child is looked up by key across the whole tree, and nothing
        /// happens when either the parent or the child is absent.
        /// </summary>
        private void RemoveNode(string parentKey, string nodeKeyToRemove)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new RemoveNodeDelegate(this.RemoveNode), parentKey, nodeKeyToRemove);
                return;
            }

            UltraTreeNode parentNode = this.treeFolders.GetNodeByKey(parentKey);
            if (parentNode != null)
            {
                UltraTreeNode nodeToRemove = this.treeFolders.GetNodeByKey(nodeKeyToRemove);
                if (nodeToRemove != null)
                {
                    parentNode.Nodes.Remove(nodeToRemove);
                }
            }
        }

        #endregion

        #region Network Handling

        /// <summary>
        /// The root key is "\\" plus the first segment; for "\\HOST\share\dir\",
        /// Substring(2).IndexOf finds 4, giving "\\HOST". If that root is already in the tree, the
        /// method navigates when connected. Otherwise it starts an asynchronous load unless an
        /// entry is already Loading or Loaded, remembering the destination for the completion
        /// callback.
        /// </summary>
        private void MountNetworkPath(string findNodePath)
        {
            //tree structure must always be UNC (\\computer\sharepoint)
            string path = findNodePath.Substring(0, findNodePath.Substring(2).IndexOf("\\") + 2);
            UltraTreeNode rootNode = this.treeFolders.GetNodeByKey(path);
            FSNetworkNode networkNode = rootNode == null ? null : ((FSNetworkNode)rootNode.Tag);
            // The destination counts as specified when the target without its trailing backslash
            // is longer than the root: "\\HOST\" gives false, while "\\HOST\share\" gives true.
            bool destinationSpecified = path != findNodePath.Substring(0, findNodePath.Length - 1);
            if (networkNode == null)
            {
                RootNodeItem nodeItem = RootNodes.Retrieve(path);
                if (nodeItem != null)
                {
                    switch (nodeItem.LoadState)
                    {
                        case RootNodeItemLoadStates.Loading:
                        case RootNodeItemLoadStates.Loaded:
                            return;
                        default:
                            break;
                    }
                }
                nodeItem = new RootNodeItem();
                this.RootNodes.Add(nodeItem);
                // Marked Loading before Load runs, so repeated mount requests for the same root
                // return early instead of starting a second load.
                nodeItem.LoadState = RootNodeItemLoadStates.Loading;
                nodeItem.DestinationPath = destinationSpecified ? findNodePath : string.Empty;
                FSNetworkNode fSNode = new FSNetworkNode(path, UserName, Password, OnNetworkNodeFinishedLoading);
                nodeItem.Node = fSNode;
                fSNode.Load();
                return;
            }


            if (destinationSpecified && networkNode.ConnectedState == FSNetworkNode.ConnectionState.Connected)
            {
                this.FindNetworkPath(path, findNodePath);
            }
        }

        /// <summary>
        /// Completion callback of FSNetworkNode. Unmountable hosts are dropped from RootNodes and
        /// never appear in the tree. Otherwise the root is added and marked Loaded before anything
        /// else, because FindNetworkPath returns unless the entry is Loaded. Its children are then
        /// loaded synchronously, and any pending destination is opened.
        /// </summary>
        private void OnNetworkNodeFinishedLoading(object sender, EventArgs e)
        {
            FSNetworkNode node = (FSNetworkNode)sender;
            RootNodeItem item = RootNodes.Retrieve(node);

            if(item == null)
            {
                return;
            }

            if (!node.IsMountable)
            {
                RootNodes.Remove(item);
                return;
            }

            UltraTreeNode treeNode = FSTreeNodeToUltraTreeNodeConverter.ToUltraTreeNode(node);
            FSTreeNodeToUltraTreeNodeConverter.AddToUltraTree(treeNode, this.treeFolders.Nodes);
            item.LoadState = RootNodeItemLoadStates.Loaded;
            bool cancelled = false;//we need more UI code to handle this situation
            this.Expand(treeNode, out cancelled, false);
            if (item.DestinationPath != string.Empty && node.ConnectedState == FSNetworkNode.ConnectionState.Connected)
            {
                this.FindNetworkPath(node.Path, item.DestinationPath);
            }
        }

        /// <summary>
        /// Opens a path under a loaded network root. Both the tree node and a Loaded entry are
        /// required. NotSupportedException and ArgumentException, including OpenNodePath's
        /// not-found error, are reported with the root path as the inner exception's message.
        /// </summary>
        private void FindNetworkPath(string path, string findNodePath)
        {
            try
            {
                UltraTreeNode networkNode = this.treeFolders.GetNodeByKey(path);
                RootNodeItem nodeItem = RootNodes.Retrieve(path);
                if (networkNode == null || nodeItem == null || nodeItem.LoadState != RootNodeItemLoadStates.Loaded)
                {
                    return;
                }
                FSNode startNode = nodeItem.Node;
                this.OpenNodePath(path, findNodePath, networkNode, startNode);

            }
            catch (NotSupportedException ex)
            {
                FSView.HandleException(new Exception(ex.Message, new Exception(path)));
            }
            catch (ArgumentException ex)
            {
                FSView.HandleException(new Exception(ex.Message, new Exception(path)));
            }


        }
        #endregion


        /// <summary>
        /// Resolves the target by walking from startNode. If that fails and the target is an
        /// existing file, it retries with the file's folder, and if it still fails it throws
        /// ArgumentException. It then expands rootNode and every chain entry from index 1
        /// synchronously, and selects the target. An empty path means the start node itself is the
        /// target.
        /// </summary>
        private void OpenNodePath(string path, string findNodePath, UltraTreeNode rootNode, FSNode startNode)
        {
            if (startNode == null)
            {
                return;
            }
            FSNode searchNode = this.FindNodeByPath(path, startNode, findNodePath);
            if (searchNode == null && path != string.Empty)
            {
                //if the path is pointing to a file do not include the file name in the search
                string testFilePath = findNodePath.TrimEnd('\\');
                if (File.Exists(testFilePath))
                {
                    // For "C:\Data\a.txt\" the trimmed path is an existing file, so the search
                    // retries with "C:\Data\".
                    testFilePath = Path.GetDirectoryName(testFilePath) + "\\";
                    searchNode = this.FindNodeByPath(path, startNode, testFilePath);
                }
            }
            if (searchNode == null && path != string.Empty)
            {
                //if we cannot find the node then throw exception and return
                throw new ArgumentException(string.Format(ixleVanCommonStrings.PathCouldNotBeFound, findNodePath));
            }


            // Without a tree node to start from nothing is opened, even when the target was found.
            if (rootNode == null)
            {
                return;
            }
            UltraTreeNode treeNode = rootNode;

            bool cancelled;
            this.Expand(treeNode, out cancelled, false);

            // open the tree structure
            for (int i = 1; i < _findNodes.Count; i++)
            {
                // Each chain entry is located by key among the current node's children; an entry
                // that is not found is skipped, and the walk stays at the current node.
                int index = treeNode.Nodes.IndexOf(_findNodes[i].Key);
                if (index >= 0)
                {
                    treeNode = treeNode.Nodes[index];
                    this.Expand(treeNode, out cancelled, false);
                }
            }
            // With an empty path no target node exists, so the start tree node itself is selected.
            searchNode = searchNode ?? FSTreeNodeToUltraTreeNodeConverter.ToFSTreeNode(rootNode);
            this.SelectedNodes = new List<FSNode> { searchNode };
        }

        /// <summary>
        /// Returns the target prefix one folder deeper than path. For path "C:" and target
        /// "C:\Data\Sub\", Substring(3) is "Data\Sub\", whose first backslash is at 4, so the
        /// result is "C:\Data". The target must start with path and end with a backslash.
        /// </summary>
        private static string GetNextPath(string path, string searchPath)
        {
            if (path == searchPath)
            {
                return string.Empty;
            }
            return searchPath.Substring(0, searchPath.Substring(path.Length + 1).IndexOf("\\") + path.Length + 1);
        }

        /// <summary>
        /// Recursive and case-insensitive. For a target "C:\Data\Sub\" starting at the Computer
        /// node: "C:" matches child "C:\", then "C:\Data", then "C:\Data\Sub", which equals the
        /// target without its backslash and is returned without being added to _findNodes. Each
        /// step lists children on disk through GetChildDirectories.
        /// </summary>
        private FSNode FindNodeByPath(string path, FSNode node, string searchPath)
        {
            FSNode nextNode = node;
            // Drive nodes are keyed and pathed with a trailing backslash, so "C:" is compared as
            // "C:\".
            string path1 = path.EndsWith(":") ? path + "\\" : path;
            // When the current node already has this path it is the match itself; this is how a
            // start node enters _findNodes as index 0.
            if (node.Path.ToUpper() != path.ToUpper())
            {
                nextNode = node.GetChildDirectories().Find(n => { return n.Path.ToUpper() == path1.ToUpper(); });
            }
            //node not found
            if (nextNode == null)
            {
                return null;
            }
            //node found
            if (path == searchPath.Substring(0, searchPath.Length - 1))
            {
                return nextNode;
            }
            _findNodes.Add(nextNode);
            path = GetNextPath(path, searchPath);
            return FindNodeByPath(path, nextNode, searchPath);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Docks the tree to fill the control; it runs before InitializeTree, which configures the
        /// treeFolders created here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.treeFolders = new Tree(this.components);
            this.toolTipManager1 = new ToolTipManager(this.components);
            ((ISupportInitialize)(this.treeFolders)).BeginInit();
            this.SuspendLayout();
            // 
            // treeFolders
            // 
            this.treeFolders.Dock = DockStyle.Fill;
            this.treeFolders.Location = new Point(0, 0);
            this.treeFolders.Name = "treeFolders";
            this.treeFolders.Size = new Size(277, 260);
            this.treeFolders.TabIndex = 0;
            // 
            // toolTipManager1
            // 
            this.toolTipManager1.ContainingControl = this;
            // 
            // FSTreeView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.treeFolders);
            this.Name = "FSTreeView";
            this.Size = new Size(277, 260);
            ((ISupportInitialize)(this.treeFolders)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        #region Nested Types

        /// <summary>
        /// One root entry: the root FSNode, its network load state, and the target to open once
        /// loading finishes. Key is empty while no node is set.
        /// </summary>
        public sealed class RootNodeItem : IDisposable
        {
            public RootNodeItemLoadStates LoadState;
            private FSNode _node;
            public string Key
            {
                get
                {
                    if (_node != null)
                    {
                        return _node.Key;
                    }
                    return string.Empty;
                }
            }
            public FSNode Node
            {
                get
                {
                    return this._node;
                }
                set
                {
                    // A value with the same key as the current node is ignored, so the existing
                    // instance is kept.
                    if (_node == null || _node.Key != value.Key)
                    {
                        this._node = value;
                    }
                }
            }
            public string DestinationPath { get; set; }
            public RootNodeItem(FSNode node)
                : this()
            {
                this._node = node;
            }

            public RootNodeItem()
            {
                this.LoadState = RootNodeItemLoadStates.UnLoaded;
            }
            public override string ToString()
            {
                return Key;
            }

            public void Dispose()
            {
                if (_node != null)
                {
                    _node.Dispose();
                }
            }
        }

        /// <summary>
        /// List of root entries with lookups by key. Find returns the first matching index or -1.
        /// Add(FSNode) skips keys already present, while Add(RootNodeItem) only skips the same
        /// instance. Dispose disposes the entries but leaves them in the list.
        /// </summary>
        public sealed class RootNodeCollection : IDisposable
        {
            /// <summary>
            /// Builds a new list of the entries' nodes on each call, so callers cannot change the
            /// collection through it.
            /// </summary>
            public List<FSNode> RootNodes
            {
                get
                {
                    List<FSNode> nodes = new List<FSNode>();
                    foreach (var nodeItem in _rootNodes)
                    {
                        nodes.Add(nodeItem.Node);
                    }
                    return nodes;
                }
            }
            public int Count
            {
                get
                {
                    return _rootNodes.Count;
                }
            }
            public RootNodeItem this[int index]
            {
                get
                {
                    return _rootNodes[index];
                }
                // Replaces the entry in place with no duplicate-key check.
                set
                {
                    _rootNodes[index] = value;
                }
            }
            public int Find(string Key)
            {
                for (int i = 0; i < _rootNodes.Count; i++)
                {
                    if (_rootNodes[i].Key == Key)
                    {
                        return i;
                    }
                }
                return -1;
            }
            public int Find(RootNodeItem nodeItem)
            {
                return Find(nodeItem.Key);
            }
            public int Find(FSNode node)
            {
                return Find(node.Key);
            }
            public void Add(FSNode node)
            {
                if (this.Find(node.Key) < 0)
                {
                    _rootNodes.Add(new RootNodeItem(node));
                }
            }
            public void Add(RootNodeItem nodeItem)
            {
                if (!_rootNodes.Contains(nodeItem))
                {
                    _rootNodes.Add(nodeItem);
                }
            }
            /// <summary>
            /// Removes the first entry whose key matches the node's key; Remove(RootNodeItem)
            /// matches only the same instance.
            /// </summary>
            public void Remove(FSNode node)
            {
                RootNodeItem item = Retrieve(node);
                if (item != null)
                {
                    _rootNodes.Remove(item);
                }
            }
            public void Remove(RootNodeItem nodeItem)
            {
                if (_rootNodes.Contains(nodeItem))
                {
                    _rootNodes.Remove(nodeItem);
                }
            }
            public RootNodeItem Retrieve(FSNode node)
            {
                return Retrieve(node.Key);
            }
            public RootNodeItem Retrieve(string key)
            {
                int i = Find(key);
                if (i < 0)
                {
                    return null;
                }
                return _rootNodes[i];
            }

            public void Dispose()
            {
                foreach (RootNodeItem node in this._rootNodes)
                {
                    if (node != null)
                    {
                        node.Dispose();
                    }
                }
            }
            private List<RootNodeItem> _rootNodes = new List<RootNodeItem>();
        }
        /// <summary>
        /// Categories has the same value as DesktopNode, so PopulateTree treats both alike.
        /// </summary>
        public enum RootNode
        { DesktopNode, LocalSharesNode, NvsdNode, Network, Categories = DesktopNode }

        /// <summary>
        /// Loading and Loaded make MountNetworkPath return early for a root; UnLoaded lets it mount
        /// again.
        /// </summary>
        public enum RootNodeItemLoadStates
        {
            UnLoaded,
            Loading,
            Loaded,
        }

        private delegate void SetSelectedNodesDelegate(List<FSNode> newValue);
        private enum SearchStates
        {
            Idle,
            Searching
        }
        /// <summary>
        /// Event data for SelectedItemsChanged: the new selection as FSNodes, fixed at
        /// construction.
        /// </summary>
        public class SelectedNodeChangedEventArgs : EventArgs
        {
            public SelectedNodeChangedEventArgs(List<FSNode> newSelectedNodes)
            {
                this.NewSelection = newSelectedNodes;
            }
            public List<FSNode> NewSelection { get; private set; }
        }

        public class DraggedFileSystemInfoEventArgs : EventArgs
        {
            public readonly FileSystemInfo[] Items;

            public DraggedFileSystemInfoEventArgs(FileSystemInfo[] draggedItems)
                : base()
            {
                this.Items = draggedItems;
            }
        }

        /// <summary>
        /// Handled comes from HandledEventArgs. Children starts as an empty list, so handlers can
        /// add to it directly when supplying children.
        /// </summary>
        public class ExpandNodeEventArgs : HandledEventArgs
        {
            public FSNode NodeToExpand { get; set; }

            public bool Cancel { get; set; }
            public List<FSNode> Children { get; set; }

            public ExpandNodeEventArgs(FSNode nodeToExpand)
                : base()
            {
                this.Children = new List<FSNode>();
                this.NodeToExpand = nodeToExpand;
            }

        }
        /// <summary>
        /// Pairs one FileSystemInfo with the Handled flag inherited from HandledEventArgs.
        /// </summary>
        public class HandledFileSystemItemEventArgs : HandledEventArgs
        {
            public readonly FileSystemInfo Item;
            public HandledFileSystemItemEventArgs(FileSystemInfo theItem)
                : base()
            {
                this.Item = theItem;
            }
        }
        /// <summary>
        /// Carries the denied path. It is written to serialization data under "PathDenied" and read
        /// back by the protected constructor, so it survives serialization; the message is built
        /// from a localized format string.
        /// </summary>
        [global::System.Serializable()]
        public class PathAccessDeniedException : Exception
        {
            public string PathDenied
            {
                get;
                private set;
            }
            public PathAccessDeniedException(string pathDenied)
                : base(string.Format(ixleVanCommonStrings.AccessDeniedToPath, pathDenied))
            {
                PathDenied = pathDenied;
            }

            protected PathAccessDeniedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
            {
                PathDenied = info.GetString("PathDenied");
            }

            public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            {
                base.GetObjectData(info, context);
                info.AddValue("PathDenied", PathDenied);
            }
        }

        #endregion
    }
}
