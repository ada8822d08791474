/*
 * Puts an address bar above a split container that holds a folder tree and a file list, and keeps
 * all three on the same folder. Initialize(FSView) builds this layout and wires the events, so
 * navigating in any one component sets the referenced node on the others. The same wiring forwards
 * drag, selection, expand, mouse and double-click events from the children as this control's own
 * events. The child controls are created on first use by their getters, and a subclass can supply
 * its own through the protected fields or the virtual Initialize overloads. Errors pass through a
 * static, throttled ExceptionOccured event shared by every instance.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.Windows.Forms.Controls.SpecializedTree
{
    /// <summary>
    /// FSView Class
    /// Takes a FSTreeView and a FSListView and puts them in a UserControl
    /// ( actual a splitcontainer wich contains a tree and a listview )
    /// together with an addressbar. The addressbar, the tree and the listview
    /// are connected to each other: if the user selects a node in the tree
    /// the addressbar and the listview will get notified and updated.
    /// </summary>
    public abstract class FSView : UserControl, IFileSystemViewComponent
    {
        /// <summary>
        /// defaults
        /// </summary>
        private const int DEFAULT_SPLITTER_HORIZ_DIST = 150;
        /// <summary>
        /// Used whenever the stored vertical distance is 0, so 0 means "not set" rather than a real
        /// splitter position.
        /// </summary>
        private const int DEFAULT_SPLITTER_VERT_DIST = 300;
        /// <summary>
        /// Length of the window after a reported exception during which HandleException drops
        /// further exceptions.
        /// </summary>
        private const int ALERT_INTERVAL_SECONDS = 1;


        #region public classes

        /// <summary>
        /// FSViewExceptionEventArgs Class Declaration
        /// </summary>
        public class FSViewExceptionEventArgs : EventArgs
        {
            /// <summary>
            /// The exception passed to HandleException, handed unchanged to ExceptionOccured
            /// subscribers.
            /// </summary>
            public Exception InnerException { get; private set; }

            public FSViewExceptionEventArgs(Exception innerExceptionToPass)
            {
                InnerException = innerExceptionToPass;
            }
        }

        #endregion
        #region protected fields

        /// <summary>
        /// If sub classes and their visible properties needed to be initialized
        /// </summary>
        protected FSAddressBar AddressBarFromBase;
        /// <summary>
        /// Like AddressBarFromBase, these fields back getters that create the control on first use.
        /// A subclass that assigns them before the getter first runs supplies its own tree or list.
        /// Otherwise TreeView creates an FSTreeView for RootNodeType and ListView creates a plain
        /// FSListView.
        /// </summary>
        protected FSTreeView TreeViewFromBase;
        protected FSListView ListViewFromBase;
        
        #endregion

        #region fields

        private FSViewDisplayStyle _displayStyle;
        private FSViewOrientation _orientation;
        private SplitContainer _splitView;
        /// <summary>
        /// 0 is read as "not set" by SplitterDistance and the public distance getters, which then
        /// return the DEFAULT_ constants.
        /// </summary>
        private int _splitterHorizDistance;
        private int _splitterVertDistance;

        #endregion
        #region protected properties

        protected virtual FSListView ListView 
        {
            // Creates the list on first read and stores it in ListViewFromBase, so every later
            // read returns the same instance.
            get { return ListViewFromBase ?? (ListViewFromBase = new FSListView()); }            
        }
        
        //Root Type the explorer will showing( desktop, computer, or userpath
        protected FSTreeView.RootNode RootNodeType { get; set; }

        /// <summary>
        /// Virtual and public so a subclass can return a different bar. By default an RFSAddressBar
        /// is created once and cached in AddressBarFromBase.
        /// </summary>
        public virtual FSAddressBar AddressBar
        {
            get { return AddressBarFromBase ?? (AddressBarFromBase = new RFSAddressBar()); }
        }

        protected int SplitterDistance
        {
            get
            {
                // Picks the stored distance for the current orientation, falling back to a default
                // when it is 0. Example: Horizontal with _splitterHorizDistance 0 gives 150, and
                // after setting it to 200 gives 200. Any other orientation value throws.
                switch (Orientation)
                {
                    case FSViewOrientation.Horizontal:
                        {
                            return _splitterHorizDistance != 0 ? _splitterHorizDistance : DEFAULT_SPLITTER_HORIZ_DIST;
                        }
                    case FSViewOrientation.Vertical:
                        {
                            return _splitterVertDistance != 0 ? _splitterVertDistance : DEFAULT_SPLITTER_VERT_DIST;
                        }
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        //for implementation of tableinaly layout
        protected SplitContainer SplitView
        {
            // Created on first use. Initialize(SplitContainer) fills its panels, and
            // SetupDisplayStyle and SetupOrientation change it later.
            get { return _splitView ?? (_splitView = new SplitContainer()); }
        }

        #endregion

        #region public properties
        
        //display type: List, tree, split(both)
        public FSViewDisplayStyle DisplayStyle
        {
            get { return _displayStyle; }
            set
            {
                // Assigning the current value raises nothing. A real change raises
                // DisplayStyleChanged, which Initialize(FSView) routes to SetupDisplayStyle to
                // collapse or show the panels.
                if (_displayStyle != value)
                {
                    _displayStyle = value;
                    TriggerDisplayStyleChanged();
                }
            }
        }

        //This is the tree view..
        public virtual FSTreeView TreeView
        {
            // RootNodeType is read only when the tree is first created, so changing it afterwards
            // does not rebuild an existing tree.
            get { return TreeViewFromBase ?? (TreeViewFromBase = new FSTreeView(RootNodeType)); }            
        }

        //Orientation: Horizontal or vertical split
        public FSViewOrientation Orientation
        {
            get { return _orientation; }
            set
            {
                // Same pattern as DisplayStyle: only a real change raises OrientationChanged,
                // which Initialize(FSView) routes to SetupOrientation.
                if (_orientation != value)
                {
                    _orientation = value;
                    TriggerOrientationChanged();
                }
            }
        }

        //The selected node
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FSNode ReferencedNode {
            get { return TreeView.ReferencedNode;}
            set
            {
                // The new node goes to the address bar, not straight to the tree. The bar's
                // ReferencedNodeChanged handler from Initialize(FSView) then passes it to the
                // tree, which updates the list in turn. Assigning the node instance the tree
                // already holds does nothing.
                if(TreeView.ReferencedNode != value || TreeView.ReferencedNode != null && TreeView.ReferencedNode.Path != value.Path)
                    AddressBar.ReferencedNode = value;
            }
        }

        //Root nodes in the tree
        public List<FSNode> RootNodes
        {
            // Read through the tree's own RootNodes holder, so this reflects whatever the tree
            // currently shows.
            get { return TreeView.RootNodes.RootNodes;}
        }

        /// <summary>
        /// True as soon as at least one item is selected in the list, whatever the tree has
        /// selected.
        /// </summary>
        public bool IsListItemsSelected
        {
            get
            {
                if (ListView.SelectedItems.Count == 0)
                    return false;
                return true;
            }
        }

        //The selected items ( in the list or the tree )
        public List<FSNode> SelectedItems
        {
            // The list selection takes priority: the tree's selected nodes are returned only when
            // nothing is selected in the list.
            get
            {
                //nothing selected:
                if (ListView.SelectedItems.Count == 0)
                    return TreeView.SelectedNodes;
                return ListView.SelectedItems;
            }
        }

        //The path( referenceNode) in the tree, or the 
        // referenceNode + the filename of the selected item when
        // the user selected a file in the listview
        public string[] SelectPathInTree
        {
            get
            {
                // Each selected list item's caption is appended to the first tree path. Example:
                // tree path "C:\Docs" with "a.txt" and "b.txt" selected gives {"C:\Docs\a.txt",
                // "C:\Docs\b.txt"}. Any further tree paths are ignored here.
                if (ListView.SelectedItems.Count > 0)
                {
                    //build pathnames
                    string[] path = new string[ListView.SelectedItems.Count];
                    for (int i = 0; i < ListView.SelectedItems.Count; i++)
                    {
                        path[i] = TreeView.SelectedPathInFolderTree[0] + "\\" + ListView.SelectedItems[i].Caption;
                    }
                    return path;
                }
                return TreeView.SelectedPathInFolderTree;
            }
        }

        public int SplitterHorizontalDistance
        {
            // Reports the default 150 while the field is 0, so reading this never returns 0.
            get { return _splitterHorizDistance != 0 ? _splitterHorizDistance : DEFAULT_SPLITTER_HORIZ_DIST; }
            set
            {
                if (_splitterHorizDistance != value)
                {
                    // SetupOrientation re-applies SplitterDistance to the split container, so the
                    // new value takes effect right away only when the view is horizontal. Setting
                    // 0 reverts to the default.
                    _splitterHorizDistance = value;
                    SetupOrientation();
                }
            }
        }

        public int SplitterVerticalDistance
        {
            get { return _splitterVertDistance != 0 ? _splitterVertDistance : DEFAULT_SPLITTER_VERT_DIST; }
            set
            {
                if (_splitterVertDistance != value)
                {
                    // Same as the horizontal setter: the value takes effect right away only in
                    // vertical orientation, and 0 reverts to 300.
                    _splitterVertDistance = value;
                    SetupOrientation();
                }
            }
        }

        #endregion
        #region constructor

        //Implementationand Initiation of the view
        protected FSView(FSTreeView.RootNode rootNodeType)
        {
            // Must be set before anything reads TreeView, because the tree getter passes it to the
            // FSTreeView constructor.
            RootNodeType = rootNodeType;
            // Creates only the components container. The child controls and their event links are
            // built by Initialize(FSView).
            InitializeComponent();
        }
        
        #endregion

        #region public methods

        //get the FSNode from the point where the cursor is in, to use dropping a file or folder
        public FSNode GetFSNodeFromPoint(Point loc)
        {
            //first try a node in the tree:
            FSNode nodeFromPoint = TreeView.GetFSNodeFromPoint(loc);
            // The tree is tested first, so where the tree and the list both report a node, the
            // tree's node wins. Returns null when neither has a node at the point.
            if (nodeFromPoint != null)
                return nodeFromPoint;

            //try to get the node from the view( if listview)
            nodeFromPoint = ListView.GetFSNodeFromPoint(loc);

            return nodeFromPoint;
        }

        public void SetListViewView(string viewStyle)
        {
            // Compares against the localized display strings, so callers must pass the exact text
            // from ixleVanCommonStrings. Any other string leaves the style unchanged.
            if (viewStyle == ixleVanCommonStrings.Thumbnails)
                ListViewFromBase.ListViewStyle = FSListView.FSViewStyle.Thumbnails;
            else if (viewStyle == ixleVanCommonStrings.Tiles)
                ListViewFromBase.ListViewStyle = FSListView.FSViewStyle.Tiles;
            else if (viewStyle == ixleVanCommonStrings.Icons)
                ListViewFromBase.ListViewStyle = FSListView.FSViewStyle.Icons;
            else if (viewStyle == ixleVanCommonStrings.List)
                ListViewFromBase.ListViewStyle = FSListView.FSViewStyle.List;
            else if (viewStyle == ixleVanCommonStrings.Details)
                ListViewFromBase.ListViewStyle = FSListView.FSViewStyle.Details;
        }

        public void EnableFileSystemWatcher(bool enable)
        {
            // Only the tree is told to watch or stop watching the file system.
            TreeView.EnableFileSystemWatch(enable);
        }


        //reload the tree and the list after a folder under node changed
        public void RefreshNode(FSNode node)
        {
            // Reloads both whole controls, regardless of which node is passed.
            TreeView.RefreshTree();
            ListView.RefreshListView();
        }

        public void SetReferencedNode(string nodePath)
        {
            // Saved so the caller's setting is restored at the end. With filling turned off, the
            // list holds its items as soon as the bar has navigated, and the selection loop below
            // can find them.
            bool async = ListView.AsyncGetChildren;
            //stop asyncrone filling because we need the items to be selected in the list..so the need to be in the list
            ListView.AsyncGetChildren = false;

            // Goes through the address bar so the tree and the list follow through the bar's
            // change event.
            AddressBar.SetReferencedNode(nodePath);

            // the referencednode in the treeview will not be (re)set to the path we want...
            // this is because the nodebase has been removed from the treeview , if it still wasnt in the treeview
            // it didnt have to be reachable...now it is removed so we need to get it from the files list in this class
            // and use the listview items (gettig the clicked item from an other treeNodeSelecteStateview)
            if ( TreeView.ReferencedNode == null && !string.IsNullOrEmpty(nodePath))
            {
                //set referenced to node directory
                AddressBar.SetReferencedNode(System.IO.Path.GetDirectoryName(nodePath));

                // When the path is a file rather than a folder the tree has no node for it, so the
                // view opens its directory and selects the file in the list. Example:
                // "C:\Docs\a.txt" opens "C:\Docs" and selects each item whose path matches,
                // ignoring case.
                foreach (FSNode node in ListView.Items)
                    if (string.Compare(node.Path, nodePath, true) == 0)
                    {
                        ListView.SetSelectedItem(node);
                    }
            }

            // Restored even when nothing was selected, so the list returns to its previous fill
            // mode.
            ListView.AsyncGetChildren = async;
        }

        #endregion
        #region protected virtual methods

        /// <summary>
        /// Initialize the FSView object and add the UI Classes.
        /// </summary>
        protected virtual FSView Initialize(FSView fsView)
        {
            //Activation of the lower Controls
            //------------------------------
            fsView.SuspendLayout();
            // The split container is added before the address bar. WinForms lays out docked
            // controls starting from the last one added, so the bar takes the top strip and the
            // Fill container gets what remains.
            fsView.Controls.Add(Initialize(SplitView));
            fsView.Controls.Add(Initialize(AddressBar));

            //FSView internal events
            //-----------------------
            fsView.AddressBar.ReferencedNodeChanged += delegate
                                                           {
                                                               // These handlers form a loop: the bar sets the tree,
                                                               // the tree's change sets the bar and the list, and
                                                               // the list's ParentChanged sets the tree again.
                                                               // Whether it settles depends on those components not
                                                               // raising events for an unchanged node.
                                                               fsView.TreeView.ReferencedNode =
                                                                   fsView.AddressBar.ReferencedNode;
                                                           };

            // F5 in the bar reloads both the list and the tree through two separate handlers on
            // the same event.
            fsView.AddressBar.RefreshRequested += delegate { fsView.ListView.RefreshListView(); };

            //refresh the tree if user presses F5 in the navigator ( user wants to refresh).
            fsView.AddressBar.RefreshRequested += delegate { fsView.TreeView.RefreshTree(); };

            fsView.ListView.ParentChanged += delegate { fsView.TreeView.ReferencedNode = fsView.ListView.ParentNode; };

            // Subscribed before the bar and list updates, so ReferencedNodeChanged subscribers run
            // before the address bar and the list have been moved to the new node.
            fsView.TreeView.ReferencedNodeChanged += delegate { fsView.TriggerReferencedNodeChanged(); };
            fsView.TreeView.ReferencedNodeChanged += delegate { fsView.AddressBar.ReferencedNode = fsView.TreeView.ReferencedNode; };
            fsView.TreeView.ReferencedNodeChanged += delegate { fsView.ListView.ParentNode = fsView.TreeView.ReferencedNode; };

            // These two handlers call the methods on this instance, while the others above work
            // through the fsView argument.
            fsView.DisplayStyleChanged += delegate { SetupDisplayStyle(); };
            fsView.OrientationChanged += delegate { SetupOrientation(); };

            // Each of these pairs forwards a child event through the matching On… method, so
            // subscribers get this control as the sender.
            fsView.TreeView.ItemsDragged += delegate(object sender, FSTreeView.DraggedFileSystemInfoEventArgs e)
                                                       { OnItemsDragged(e); };
            fsView.ListView.ItemsDragged += delegate(object sender, FSTreeView.DraggedFileSystemInfoEventArgs e)
                                                       { OnItemsDragged(e); };
            fsView.TreeView.SelectedItemsChanged += delegate(object sender, FSTreeView.SelectedNodeChangedEventArgs e)
                                                        { OnSelectedItemsChanged(e); };
            fsView.TreeView.AfterExpandNode += delegate(object sender, FSTreeView.ExpandNodeEventArgs e)
                                                        { OnAfterExpendNode(e); };
            fsView.ListView.ItemListDoubleClick += delegate(object sender, FSListView.HandledFileSystemItemEventArgs e)
                                                        { OnItemListDoubleClick(e); };
            fsView.ListView.SelectedItemChanged += delegate(object sender, EventArgs e)
                                                        { OnItemListSelectedItemsChanged(e); };
            fsView.TreeView.BeforeExpandNode += delegate(object sender, FSTreeView.ExpandNodeEventArgs e)
                                                        {  OnBeforeExpandNode(e); };

            fsView.TreeView.TreeItemDragDrop += delegate(object sender, DragEventArgs e)
                                                        { OnTreeItemDragDrop(e); };
            fsView.TreeView.TreeMouseDown += delegate(object sender, MouseEventArgs e)
                                                        { OnTreeMouseDown(e); };
            fsView.ListView.ListMouseDown += delegate(object sender, MouseEventArgs e)
                                                        { OnListMouseDown(e); };

            //Style settings
            //--------------
            fsView.AddressBar.Dock = DockStyle.Top;
            // Fill docking sizes the split container to the space below the bar, replacing the
            // location and size set in Initialize(SplitContainer).
            fsView.SplitView.Dock = DockStyle.Fill;
            
            //misc.
            fsView.AddressBar.BorderStyle = BorderStyle.FixedSingle;
            fsView.AddressBar.BackColor = Color.White;
            fsView.BorderStyle = BorderStyle.None;
            fsView.AutoScaleDimensions = new SizeF(6F, 13F);
            fsView.AutoScaleMode = AutoScaleMode.Font;

            // false resumes without an immediate layout pass. The docking above is applied at the
            // next layout.
            fsView.ResumeLayout(false);

            //borders
            fsView.Size = new Size(459, 260);

            // Returned so an override can call the base and keep working with the same instance.
            return fsView;
        }

        /// <summary>
        /// Initialize the SplitView.
        /// </summary>
        protected virtual SplitContainer Initialize(SplitContainer sView)
        {
            sView.SuspendLayout();
            // The tree goes in Panel1 and the list in Panel2. SetupDisplayStyle relies on this
            // order when it collapses a panel.
            sView.Panel1.Controls.Add(Initialize(TreeView));
            sView.Panel2.Controls.Add(Initialize(ListView));

            sView.SplitterDistance = SplitterDistance;

            // This runs before Initialize(FSAddressBar), so AddressBar.Height here is the bar's
            // height before it is set to 24.
            sView.Location = new Point(0,AddressBar.Height - 1);
            sView.Size = new Size(Width, Height - AddressBar.Height - 1);
            sView.ResumeLayout(false);

            return sView;
        }

        protected virtual FSAddressBar Initialize(FSAddressBar aBar)
        {
            aBar.Dock = DockStyle.Top;
            // Fixed height for the docked bar. The split container gets the rest of the control.
            aBar.Height = 24;

            return aBar;
        }

        protected virtual FSListView Initialize(FSListView lView)
        {
            lView.Dock = DockStyle.Fill;

            //if the parent node is not determined yet..
            if (lView.ParentNode == null)
            {
                // With root nodes present, the list starts at the tree's current node. Otherwise
                // it starts at a new desktop node, so it always has a parent.
                if (RootNodes != null && RootNodes.Count > 0)
                    lView.ParentNode = ReferencedNode;
                else
                    lView.ParentNode = new FSDesktopNode();
            }

            return lView;
        }

        protected virtual FSTreeView Initialize(FSTreeView tView)
        {
            tView.Dock = DockStyle.Fill;
            // Filled once here, before the tree is placed in the split container's first panel.
            tView.RefreshTree();

            return tView;
        }

        #endregion
        #region private methods

        /// <summary>
        /// Static, so the throttle is shared by all FSView instances: an exception reported by one
        /// suppresses reports from the others for the same interval.
        /// </summary>
        private static bool _alert = true;

        /// <summary>
        /// Event trigger when the display style has been changed
        /// </summary>
        private void TriggerDisplayStyleChanged()
        {
            if (DisplayStyleChanged != null)
                DisplayStyleChanged(this, new EventArgs());
        }

        /// <summary>
        /// Event trigger when the orientation has been changed
        /// </summary>
        private void TriggerOrientationChanged()
        {
            if (OrientationChanged != null)
                OrientationChanged(this, new EventArgs());
        }

        private void TriggerReferencedNodeChanged()
        { 
            if (ReferencedNodeChanged != null)
                ReferencedNodeChanged(this, new EventArgs());
        }

        /// <summary>
        /// The first exception clears _alert and raises ExceptionOccured. Any exception arriving
        /// while _alert is false is dropped without notice.
        /// </summary>
        internal static void HandleException(Exception e)
        {
            if (_alert)
            {
                _alert = false;
                OnExceptionOccured(new FSViewExceptionEventArgs(e));

                // A separate thread sleeps ALERT_INTERVAL_SECONDS (1000 ms) and then sets _alert
                // back to true, so the caller is not blocked during the wait.
                new System.Threading.Thread(delegate()
                                                                 {
                                                                     System.Threading.Thread.Sleep(
                                                                         (int)
                                                                         TimeSpan.FromSeconds(
                                                                             ALERT_INTERVAL_SECONDS).TotalMilliseconds);
                                                                     _alert = true;
                                                                 }).Start();
            }
        }

        internal static void WarningNotification(Exception e)
        {
            // The exception message is the box text. The caption is the inner exception's message,
            // or empty when there is none.
            MessageBox.Show(e.Message, e.InnerException == null ? "" : e.InnerException.Message,
                            MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
        }

        private void SetupDisplayStyle()
        {
            switch (DisplayStyle)
            {
                case FSViewDisplayStyle.ListView:
                    // Collapses the tree panel and shows the list. SplitContainer does not allow
                    // both panels collapsed at once, so each case leaves at least one showing.
                    SplitView.Panel1Collapsed = true;
                    SplitView.Panel2Collapsed = !SplitView.Panel1Collapsed;
                    break;
                case FSViewDisplayStyle.SplitView:
                    SplitView.Panel1Collapsed = SplitView.Panel2Collapsed = false;
                    break;
                case FSViewDisplayStyle.TreeView:
                    // Shows the tree panel and collapses the list panel, the mirror of the
                    // ListView case.
                    SplitView.Panel1Collapsed = false;
                    SplitView.Panel2Collapsed = !SplitView.Panel1Collapsed;
                    break;
            }
        }

        private void SetupOrientation()
        {
            switch (Orientation)
            {
                case FSViewOrientation.Horizontal:
                    SplitView.Orientation = System.Windows.Forms.Orientation.Horizontal;
                    break;
                case FSViewOrientation.Vertical:
                    SplitView.Orientation = System.Windows.Forms.Orientation.Vertical;
                    break;
            }

            // Reapplied after every orientation change because horizontal and vertical keep
            // separate distances.
            SplitView.SplitterDistance = SplitterDistance;
        }

        #endregion


        #region override methods

        protected override void Dispose(bool disposing)
        {
            // Only managed resources are freed here, and only on an explicit Dispose call.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        
        #region Events


        public event EventHandler DisplayStyleChanged;
        public event EventHandler OrientationChanged;
        public event EventHandler ReferencedNodeChanged;
        public event EventHandler<FSTreeView.DraggedFileSystemInfoEventArgs> ItemsDragged;
        public event EventHandler<FSTreeView.SelectedNodeChangedEventArgs> SelectedItemsChanged;

        public event EventHandler<FSTreeView.ExpandNodeEventArgs> AfterExpendNode;
        public event EventHandler<FSTreeView.ExpandNodeEventArgs> BeforeExpandNode;

        public event EventHandler<FSListView.HandledFileSystemItemEventArgs> ItemListDoubleClick;
        public event EventHandler<EventArgs> ItemListSelectedItemsChanged;
        
        public event EventHandler<DragEventArgs> TreeItemDragDrop;

        public event EventHandler<MouseEventArgs> TreeMouseDown;
        public event EventHandler<MouseEventArgs> ListMouseDown;

        /// <summary>
        /// Static event, shared by every instance and raised with a null sender. Subscribers cannot
        /// tell which view the exception came from.
        /// </summary>
        public static event EventHandler<FSViewExceptionEventArgs> ExceptionOccured;

        #endregion

        #region event  Methods

        /// <summary>
        /// These On… methods re-raise a child event with this control as the sender. Being virtual,
        /// an override can act on the event or suppress it before subscribers see it.
        /// </summary>
        protected virtual void OnItemsDragged(FSTreeView.DraggedFileSystemInfoEventArgs e)
        {
            if (ItemsDragged != null)
                ItemsDragged(this, e);
        }

        protected virtual void OnSelectedItemsChanged(FSTreeView.SelectedNodeChangedEventArgs e)
        {
            if (SelectedItemsChanged != null)
                SelectedItemsChanged(this, e);
        }

        protected virtual void OnAfterExpendNode(FSTreeView.ExpandNodeEventArgs e)
        {
            if (AfterExpendNode != null)
                AfterExpendNode(this, e);
        }

        protected virtual void OnBeforeExpandNode(FSTreeView.ExpandNodeEventArgs e)
        {
            if (BeforeExpandNode != null)
                BeforeExpandNode(this, e);
        }

        protected virtual void OnItemListDoubleClick(FSListView.HandledFileSystemItemEventArgs e)
        {
            if (ItemListDoubleClick != null)
                ItemListDoubleClick(this, e);
        }

        protected virtual void OnItemListSelectedItemsChanged(EventArgs e)
        {
            if (ItemListSelectedItemsChanged != null)
                ItemListSelectedItemsChanged(this, e);
        }

        protected virtual void OnTreeItemDragDrop(DragEventArgs e)
        {
            if (TreeItemDragDrop != null)
                TreeItemDragDrop(this, e);
        }

        protected virtual void OnTreeMouseDown(MouseEventArgs e)
        {
            if (TreeMouseDown != null)
                TreeMouseDown(this, e);
        }

        /// <summary>
        /// Private, unlike the other forwarding methods, so subclasses cannot override the list
        /// mouse-down forwarding.
        /// </summary>
        private void OnListMouseDown( MouseEventArgs e)
        {
            if (ListMouseDown != null)
                ListMouseDown( this, e);
        }

        private static void OnExceptionOccured(FSViewExceptionEventArgs e)
        {
            // Called only from HandleException, so it fires at most once per alert interval.
            if (ExceptionOccured != null)
                ExceptionOccured(null, e);
        }

        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
        }
        #endregion
    }
}
