/*
 * Shows the contents of one file-system directory as a list of items with size, type, date and
 * attribute columns, and re-raises list interactions as its own events. Setting ParentNode
 * replaces the shown directory: PopulateListView creates a fresh directory node, subscribes to its
 * child notifications and enumerates children either inline or on a thread-pool thread. Each
 * reported child arrives at AddListItem, which marshals to the UI thread, builds the row and
 * appends it to both the control's items and the parallel Items list. Selection, double-click,
 * Enter key, tooltip, right-click and drag gestures on the inner list are translated into
 * FSNode-based events, and several of these let subscribers suppress the default behaviour through
 * Handled.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using Infragistics.Win.UltraWinListView;

using Zalvitec.Logging;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport;
using Zalvitec.Windows.Forms.Icons;

namespace Zalvitec.Windows.Forms.Controls.SpecializedTree
{
    /// <summary>
    /// User control wrapping a single docked list; _parent is the directory being shown and _node
    /// is the node whose child enumeration currently feeds the rows.
    /// </summary>
    public class FSListView : UserControl
    {
        /// <summary>
        /// Raised before a directory tooltip is built; a subscriber that sets Handled keeps the
        /// custom folder/file summary from being produced.
        /// </summary>
        public class HandledToolTipDisplayingEventArgs : HandledEventArgs
        {
            public readonly FSNode ItemHovered;

            public HandledToolTipDisplayingEventArgs(FSNode theItemHovered)
            {
                ItemHovered = theItemHovered;
            }
        }

        /// <summary>
        /// Raised on double-click or Enter; setting Handled stops the control from navigating into
        /// a double-clicked directory.
        /// </summary>
        public class HandledFileSystemItemEventArgs : HandledEventArgs
        {
            public readonly FSNode Item;

            public HandledFileSystemItemEventArgs(FSNode theItem)
            {
                Item = theItem;
            }
        }

        /// <summary>
        /// Carries one FSNode; no event in this class raises it.
        /// </summary>
        public class FileSystemItemSelect : EventArgs
        {
            public readonly FSNode Item;

            public FileSystemItemSelect(FSNode theItem)
            {
                Item = theItem;
            }
        }

        /// <summary>
        /// Cast by number to the list control's view style in ListViewStyle, so each value must
        /// equal the matching view style's numeric value rather than follow declaration order.
        /// </summary>
        public enum FSViewStyle
        {
            Details = 0,
            List = 2,
            Icons = 1,
            Tiles = 3,
            Thumbnails = 4
        }

        /// <summary>
        /// Lets AddListItem re-invoke itself on the UI thread when children are reported from a
        /// worker thread.
        /// </summary>
        protected delegate void AddListItemDelegate(FSNode nodeToAdded);

        /// <summary>
        /// Nodes for the rows in the order they were appended, kept parallel to the list control's
        /// items; GetFSNodeFromPoint relies on the two sharing indices.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<FSNode> Items
        {
            get
            {
                if (_items == null)
                {
                    _items = new List<FSNode>();
                }

                return _items;
            }
            set { _items = value; }
        }


        /// <summary>
        /// Setting this navigates; null, the same object, an equal path, a path that is not an
        /// existing directory, or a node whose caption is the localized loading text are all
        /// ignored without change.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual FSNode ParentNode
        {
            get
            {
                return _parent;
            }
            set
            {
                if (value == null)
                {
                    return;
                }

                // Navigation is skipped when the new value has the same Path, so re-assigning the
                // current directory does not repopulate; use RefreshListView for that.
                if (_parent == null || ((object)_parent != (object)value && _parent.Path != value.Path))
                {
                    if (!System.IO.Directory.Exists(value.Path))
                    {
                        return;
                    }

                    // A node still showing the loading caption is treated as not ready and is not
                    // navigated to.
                    if (value.Caption == Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.Loading)
                    {
                        return;
                    }

                    if (_parent != null)
                    {
                        // Cancel is flagged on the enumerating node first, so any AddListItem call
                        // still pending for the old directory returns before adding a row.
                        _node.Cancel = true;

                        if (listFiles.Items.Count > 0)
                        {
                            foreach (UltraListViewItem item in listFiles.Items)
                            {
                                item.Dispose();
                            }
                            listFiles.Items.Clear();
                        }

                        _parent.Dispose();
                    }

                    // A new directory node is built from the path, so the object passed in is not
                    // kept; the previous one was disposed just above.
                    _parent = new FSDirectoryNode(value.Path);
                    TriggerParentChanged();

                    PopulateListView();
                }
            }
        }

        /// <summary>
        /// Rebuilt from the control's selection on every selection change, holding the Tag node of
        /// each selected row.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<FSNode> SelectedItems
        {
            get
            {
                if (_selectedItems == null)
                {
                    _selectedItems = new List<FSNode>();
                }
                return _selectedItems;
            }

            set { _selectedItems = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public FSViewStyle ListViewStyle
        {
            // Write-only; changing the view fires the control's ViewChanged, which
            // ListFilesViewChanged answers by swapping the folder icon and repopulating.
            set { listFiles.View = (UltraListViewStyle)value; }
        }

        /// <summary>
        /// Directory currently displayed; set only through the ParentNode setter and disposed when
        /// replaced or when the control is disposed.
        /// </summary>
        protected FSNode _parent;
        protected List<FSNode> _items;
        protected List<FSNode> _selectedItems;

        /// <summary>
        /// Node whose ChildAdded and ChildAddEnds events feed rows; replaced and disposed on every
        /// PopulateListView.
        /// </summary>
        protected FSNode _node;
        private Zalvitec.Windows.Forms.Icons.IconManager _iconManager = new Zalvitec.Windows.Forms.Icons.IconManager();
        /// <summary>
        /// Set after Enter is handled as a double-click so the KeyPress that follows the same key
        /// is swallowed once.
        /// </summary>
        private bool _eatNextKeyPress;
        /// <summary>
        /// Left-button press location over an item, or Point.Empty when the press was elsewhere;
        /// Point.Empty disables drag detection in ListFilesMouseMove.
        /// </summary>
        private Point _lastMouseDownLocation;

        private System.ComponentModel.IContainer components;
        protected ListView listFiles;

        // events
        public event EventHandler<EventArgs> SelectedItemChanged;
        public event EventHandler<EventArgs> SelectedItemChanging;
        public event EventHandler<HandledToolTipDisplayingEventArgs> ItemListToolTipDisplaying;
        public event EventHandler<HandledFileSystemItemEventArgs> ItemListDoubleClick;
        public event EventHandler ParentChanged;
        public event EventHandler<MouseEventArgs> ListMouseDown;
        public event EventHandler<Zalvitec.Windows.Forms.Controls.SpecializedTree.FSTreeView.DraggedFileSystemInfoEventArgs>
            ItemsDragged;

        private string _fileSizeFormat;
        /// <summary>
        /// Applied to the Size column only in InitializeUI, so setting it after construction does
        /// not change the column; null or empty falls back to the thousands-separated KB format.
        /// </summary>
        [Category("Appearance")]
        public string FileSizeFormat
        {
            get
            {
                if (String.IsNullOrEmpty(_fileSizeFormat))
                {
                    return "#,##0 KB";
                }
                return _fileSizeFormat;
            }
            set { _fileSizeFormat = value; }
        }

        private string _dateFormat;
        /// <summary>
        /// Read once per date column in InitializeUI; only an empty string selects the en-US short
        /// date pattern, and null is returned as is.
        /// </summary>
        [Category("Appearance")]
        public string DateFormat
        {
            get
            {
                if (_dateFormat == "")
                {
                    System.Globalization.CultureInfo ci = new
                        System.Globalization.CultureInfo("en-US");
                    return ci.DateTimeFormat.ShortDatePattern;
                }
                return _dateFormat;
            }
            set
            {
                _dateFormat = value;
            }
        }

        private System.Text.RegularExpressions.Regex _fileFilter;
        /// <summary>
        /// Only files are tested against this pattern, by full path; the default pattern built from
        /// an empty string matches every path, so all files show.
        /// </summary>
        public System.Text.RegularExpressions.Regex FileFilter
        {
            get { return _fileFilter ?? (_fileFilter = new System.Text.RegularExpressions.Regex(string.Empty)); }
            set { _fileFilter = value; }
        }


        /// <summary>
        /// When true, PopulateListView enumerates children on a thread-pool thread and rows arrive
        /// through Invoke; when false, enumeration runs on the caller's thread.
        /// </summary>
        public bool AsyncGetChildren
        {
            get;
            set;
        }

        /// <summary>
        /// InitializeComponent must run before InitializeUI because the latter configures the list
        /// it creates; handlers are attached last so the initial view setup triggers no
        /// repopulation.
        /// </summary>
        public FSListView()
        {
            _eatNextKeyPress = false;

            InitializeComponent();
            InitializeUI();

            listFiles.ViewChanged += ListFilesViewChanged;
            listFiles.ItemDoubleClick += new ItemDoubleClickEventHandler(ListFilesItemDoubleClick);
            listFiles.ToolTipDisplaying += new ToolTipDisplayingEventHandler(ListFilesToolTipDisplaying);
            listFiles.KeyDown += new KeyEventHandler(ListFilesKeyDown);
            listFiles.KeyPress += new KeyPressEventHandler(ListFilesKeyPress);
            listFiles.ItemSelectionChanged += ListFilesItemSelectionChanged;
            listFiles.ItemSelectionChanging += ListFilesItemSelectionChanging;
            listFiles.MouseDown += ListFilesMouseDown;
            listFiles.MouseMove += ListFilesMouseMove;
            // Drag events from the inner list are forwarded to this control's own drag handlers,
            // so drop targets can subscribe on the user control.
            listFiles.DragDrop += (sender, e) => OnDragDrop(e);
            listFiles.DragEnter += (sender, e) => OnDragEnter(e);
            listFiles.DragLeave += (sender, e) => OnDragLeave(e);
            listFiles.DragOver += (sender, e) => OnDragOver(e);
        }

        void OnDragDrop(DragEventArgs e) { base.OnDragDrop(e); }
        void OnDragEnter(DragEventArgs e) { base.OnDragEnter(e); }
        void OnDragLeave(EventArgs e) { base.OnDragLeave(e); }
        void OnDragOver(DragEventArgs e) { base.OnDragOver(e); }


        /// <summary>
        /// Runs once per child reported by the enumerating node; it may be called from any thread
        /// and always does its work on the UI thread.
        /// </summary>
        protected virtual void AddListItem(FSNode nodeToAdded)
        {
            // if we need to invoke, just re-call this function with invoke then exit
            if (InvokeRequired)
            {
                // Invoke blocks the worker until the UI thread has added the row, which keeps rows
                // in enumeration order.
                this.Invoke(new AddListItemDelegate(AddListItem), nodeToAdded);
                return;
            }

            try
            {
                // stop, if canceled
                if (nodeToAdded.Parent.Cancel)
                    return;


                // Rows are keyed by path, so a child reported twice is added only once.
                if (listFiles.Items.Exists(nodeToAdded.Path))
                    return;


                // Five sub-item slots below follow the column order added in InitializeUI (Size,
                // Type, DateModified, DateCreated, Attributes); changing that order or count must
                // be mirrored here.
                System.IO.FileSystemInfo fsInfo = nodeToAdded.ToFileSystemInfo();

                UltraListViewSubItem[] subItems = new UltraListViewSubItem[listFiles.SubItemColumns.Count];

                for (int i = 0; i < subItems.Length; i++)
                {
                    subItems[i] = new UltraListViewSubItem();
                }

                // Size is stored in whole KB rounded up, and null for folders; for example a
                // 1,500-byte file gives Ceiling(1500 / 1024.0) = 2.
                subItems[0].Value = fsInfo is System.IO.DirectoryInfo ? null : (object)((long)Math.Ceiling(((System.IO.FileInfo)fsInfo).Length / 1024.0));
                subItems[1].Value = fsInfo is System.IO.DirectoryInfo ? ((object)Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.FileFolder) : (object)nodeToAdded.GetFileType();
                subItems[2].Value = fsInfo.LastWriteTime;
                subItems[3].Value = fsInfo.CreationTime;
                subItems[4].Value = nodeToAdded.GetAttributeDisplayString();

                var newItem = new UltraListViewItem(fsInfo.Name, subItems);
                newItem.Tag = nodeToAdded;
                newItem.Key = nodeToAdded.Path;
                UltraListViewItem item = newItem;

                // Folders skip the filter and keep the default folder image set in InitializeUI;
                // only files get a per-node image.
                if (!(fsInfo is System.IO.DirectoryInfo))
                {
                    // A file that fails the filter is dropped before being added, so it is in
                    // neither the control nor Items.
                    if (!FileFilter.IsMatch(fsInfo.FullName))
                    {
                        return;
                    }

                    // Disabled rows are ignored by ListFilesItemDoubleClick and so by the Enter
                    // key as well.
                    if (fsInfo.Extension.ToLower() == ".sys" || fsInfo.Extension.ToLower() == ".dll")
                    {
                        item.Enabled = false;
                    }

                    item.Appearance.Image = nodeToAdded.NodeImage;
                }


                // Cancel is checked again because the parent may have been replaced while the row
                // was being built.
                if (nodeToAdded.Parent.Cancel)
                    return;

                // The row and its node are appended together so index i in the control matches
                // index i in Items.
                listFiles.Items.Add(item);

                Items.Add(nodeToAdded);
                if (listFiles.ShowGroups)
                    AssignItemsToGroups(item);
            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed so one unreadable entry does not stop the
                // remaining children from being added.
                Logger.Get().WriteError("FSL Add exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }
        }

        /// <summary>
        /// Subscribed to the current _node's ChildAdded in PopulateListView and removed when that
        /// node finishes or is replaced.
        /// </summary>
        protected void ListFilesChildAddedHandler(object sender, Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport.FSNode.ChildAddedEventArgs e)
        {
            AddListItem(e.ChildAdded);
        }

        /// <summary>
        /// Does nothing unless ParentNode is a directory node; otherwise clears all rows and
        /// restarts enumeration of ParentNode's path.
        /// </summary>
        protected virtual void PopulateListView()
        {
            if (!(ParentNode is FSDirectoryNode))
                return;

            // Handlers are removed before disposing so an old enumeration cannot add rows into the
            // new listing.
            if (_node != null)
            {
                _node.ChildAdded -= ListFilesChildAddedHandler;
                _node.ChildAddEnds -= ChildAddEndsHandler;
                _node.Dispose();
            }

            // A separate node from _parent is created for enumeration, so disposing it after
            // enumeration leaves the displayed directory intact.
            _node = new FSDirectoryNode(ParentNode.Path);

            listFiles.Items.Clear();
            Items.Clear();

            _node.ChildAdded += ListFilesChildAddedHandler;
            _node.ChildAddEnds += ChildAddEndsHandler;

            // The async branch returns immediately with an empty list; rows appear as the worker
            // reports children.
            if (this.AsyncGetChildren)
            {
                System.Threading.ThreadPool.QueueUserWorkItem(a => _node.ASyncGetAllChildren());
            }
            else
            {
                _node.GetAllChildren();
            }
        }

        /// <summary>
        /// Called when a node finishes reporting children; it unsubscribes and disposes that node,
        /// so nothing further is added from it.
        /// </summary>
        protected void ChildAddEndsHandler(object sender, Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport.FSNode.NodeEventArgs e)
        {
            e.Node.ChildAdded -= ListFilesChildAddedHandler;
            e.Node.ChildAddEnds -= ChildAddEndsHandler;
            e.Node.Dispose();
        }

        /// <summary>
        /// Picks the default row image size for the view: small for Details and List, medium for
        /// Icons, large for every other view.
        /// </summary>
        private System.Drawing.Bitmap GetFolderIcon(UltraListViewStyle view)
        {
            switch (view)
            {
                case UltraListViewStyle.Details:
                case UltraListViewStyle.List:
                    return IconManager.GetBitmap(IconName.FolderSmall);
                case UltraListViewStyle.Icons:
                    return IconManager.GetBitmap(IconName.FolderMedium);
                default://tiles and large
                    return IconManager.GetBitmap(IconName.FolderLarge);
            }
        }

        /// <summary>
        /// Sets up the Details view, the five sub-item columns with their types and formats, the
        /// sort comparers and a fixed column width.
        /// </summary>
        private void InitializeUI()
        {
            listFiles.View = UltraListViewStyle.Details;
            listFiles.ItemSettings.DefaultImage = GetFolderIcon(listFiles.View);

            // Columns are cleared first so the Add calls below determine the exact indices
            // AddListItem writes to.
            listFiles.SubItemColumns.Clear();

            listFiles.MainColumn.Text = Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.Name;

            listFiles.ViewSettingsDetails.SubItemColumnsVisibleByDefault = true;
            listFiles.ViewSettingsTiles.SubItemsVisibleByDefault = true;
            listFiles.ItemSettings.SubItemsVisibleInToolTipByDefault = true;

            listFiles.ItemSettings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;

            // Column keys "Size", "Type" and "Attributes" are matched by string in
            // AssignItemsToGroups.
            UltraListViewSubItemColumn col;

            col = listFiles.SubItemColumns.Add("Size");
            col.DataType = typeof(long);
            col.Format = FileSizeFormat;
            col.SubItemAppearance.TextHAlign = Infragistics.Win.HAlign.Right;
            col.Text = Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.Size;

            col = listFiles.SubItemColumns.Add("Type");
            col.DataType = typeof(string);
            col.Text = Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.Type;

            col = listFiles.SubItemColumns.Add("DateModified");
            col.Text = Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.DateModified;
            col.DataType = typeof(DateTime);
            col.Format = DateFormat;

            // DateCreated and Attributes are filled for every row but hidden in Details, Tiles and
            // tooltips.
            col = listFiles.SubItemColumns.Add("DateCreated");
            col.Text = Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.DateCreated;
            col.DataType = typeof(DateTime);
            col.Format = DateFormat;
            col.VisibleInTilesView = Infragistics.Win.DefaultableBoolean.False;
            col.VisibleInDetailsView = Infragistics.Win.DefaultableBoolean.False;
            col.VisibleInToolTip = Infragistics.Win.DefaultableBoolean.False;

            col = listFiles.SubItemColumns.Add("Attributes");
            col.DataType = typeof(string);
            col.VisibleInTilesView = Infragistics.Win.DefaultableBoolean.False;
            col.VisibleInDetailsView = Infragistics.Win.DefaultableBoolean.False;
            col.VisibleInToolTip = Infragistics.Win.DefaultableBoolean.False;

            // Grouping is off by default, so AddListItem assigns no groups unless a caller turns
            // ShowGroups on.
            listFiles.ShowGroups = false;

            listFiles.MainColumn.SortComparer = new FileSystemSortComparer(listFiles.MainColumn);
            listFiles.DrawFilter = new UltraListViewSelectedImageDrawFilter();

            // Every sub-item column gets the same comparer type and a width of 80.
            for (int i = 0; i < listFiles.SubItemColumns.Count; i++)
            {
                UltraListViewSubItemColumn column = listFiles.SubItemColumns[i];

                column.SortComparer = new FileSystemSortComparer(column);
                column.Width = 80;
            }
        }

        /// <summary>
        /// Disposes every node held in Items, SelectedItems, _parent and _node as well as the
        /// designer container, which owns the inner list.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_items != null)
                {
                    foreach (FSNode item in _items)
                    {
                        item.Dispose();
                    }
                }
                if (_selectedItems != null)
                {
                    foreach (FSNode item in _selectedItems)
                    {
                        item.Dispose();
                    }
                }

                if (_parent != null)
                {
                    _parent.Dispose();
                }
                if (_node != null)
                {
                    _node.Dispose();
                }

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Groups by the first sub-item column that has a sort direction set, falling back to the
        /// main name column when none is sorted.
        /// </summary>
        protected void AssignItemsToGroups(UltraListViewItem item)
        {
            for (int i = 0; i < listFiles.SubItemColumns.Count; i++)
            {
                UltraListViewSubItemColumn column = listFiles.SubItemColumns[i];

                if (column.Sorting != Sorting.None)
                {
                    AssignItemsToGroups(column, item);
                    return;
                }
            }

            AssignItemsToGroups(listFiles.MainColumn, item);
        }

        /// <summary>
        /// Chooses a group key and an ordering tag from the item's value in the given column; the
        /// tag stays null for text groups, so GetGroup uses the key itself.
        /// </summary>
        private void AssignItemsToGroups(UltraListViewColumnBase column, UltraListViewItem item)
        {
            var rawValue = (column is UltraListViewMainColumn) ? item.Text : item.SubItems[column.Key].Value;

            string GroupKey = string.Empty;
            object TagValue = null;

            // Dates are compared by day only; a time three days before today falls in "In the last
            // week" with tag 2, while exactly one day back gives "Yesterday".
            if (column.DataType == typeof(DateTime))
            {
                var value = (DateTime)rawValue;
                value = value.Date;

                if (value == DateTime.Today)
                {
                    GroupKey = "Today";
                    TagValue = 0;
                }
                else if (value == DateTime.Today.AddDays(-1))
                {
                    GroupKey = "Yesterday";
                    TagValue = 1;
                }
                else if (value > DateTime.Today.AddDays(-7)) // last week
                {
                    GroupKey = "In the last week";
                    TagValue = 2;
                }
                else if ((value.Month != DateTime.Today.Month && value.Year == DateTime.Today.Year))
                {
                    GroupKey = "Earlier month";
                    TagValue = 3;
                }
                else if ((value.Month != DateTime.Today.Month && value.Year == DateTime.Today.Year) ||
                         (value.Year == DateTime.Today.Year))
                {
                    GroupKey = "Earlier year";
                    TagValue = 4;
                }
                else if (value.Year == (DateTime.Today.Year - 1))
                {
                    GroupKey = "Last year";
                    TagValue = 5;
                }
                else
                {
                    GroupKey = "A long time ago";
                    TagValue = 6;
                }
            }
            else if (column.Key == "Size")
            {
                // Size values are in KB, so the bands are below 64, below 128, below 1,024, below
                // 1,048,576 and below 1,073,741,824 KB; for example 2 KB is "Tiny" and 500 KB is
                // "Medium".
                long value = (rawValue == null) ? 0 : ((long)rawValue);

                // Tag is compared against a directory-info type here, so the folder band depends
                // on what the row's Tag holds.
                if (item.Tag is System.IO.DirectoryInfo)
                {
                    GroupKey = "Folders";
                    TagValue = 99; // arbitrarily higher value
                }
                else if (value == 0)
                {
                    GroupKey = "Zero";
                    TagValue = 0;
                }
                else if (value < (1 << 6))
                {
                    // Tags increase with size so groups can be ordered from zero upward.
                    GroupKey = "Tiny";
                    TagValue = 1;
                }
                else if (value < (1 << 7))
                {
                    GroupKey = "Small";
                    TagValue = 2;
                }
                else if (value < (1 << 10))
                {
                    GroupKey = "Medium";
                    TagValue = 3;
                }
                else if (value < (1 << 20))
                {
                    GroupKey = "Large";
                    TagValue = 4;
                }
                else if (value < (1 << 30))
                {
                    GroupKey = "Gigantic";
                    TagValue = 5;
                }
                else
                {
                    GroupKey = "So inconceivably humongous that to even glance at the file sideways causes immediate and irreversible brain damage";
                    TagValue = 6;
                }
            }
            else if (column.Key == "Type" || column.Key == "Attributes")
            {
                GroupKey = rawValue as string;
            }
            else if (column is UltraListViewMainColumn)
            {
                GroupKey = rawValue as string;
                // Name groups use the upper-cased first character, with an empty name grouped
                // under a single space.
                GroupKey = (!string.IsNullOrEmpty(GroupKey) ? GroupKey.Substring(0, 1) : " ");
                GroupKey = GroupKey.ToUpper();
            }


            // GetGroup creates the group the first time a key is seen and reuses it afterwards.
            item.Group = GetGroup(GroupKey, TagValue);

            // Groups are re-sorted after each item is assigned, so the order stays correct while
            // rows arrive one by one.
            listFiles.Groups.Sort(new GroupByValueSortComparer());
        }

        /// <summary>
        /// An empty or null key is replaced by a single space so the group lookup always has a key.
        /// </summary>
        private UltraListViewGroup GetGroup(string key, object tagValue)
        {
            if (String.IsNullOrEmpty(key))
            {
                key = " ";
            }

            // Without a tag the key itself becomes the tag, so text groups order by their name.
            if (tagValue == null)
            {
                tagValue = key;
            }

            // The tag is written on every call, so the last caller for a key decides that group's
            // order value.
            if (!listFiles.Groups.Exists(key))
            {
                listFiles.Groups.Add(key);
            }

            UltraListViewGroup group = listFiles.Groups[key];
            group.Tag = tagValue;

            return group;
        }

        /// <summary>
        /// Forces a full re-enumeration of the current directory, which the ParentNode setter skips
        /// for an equal path.
        /// </summary>
        public void RefreshListView()
        {
            if (ParentNode != null)
            {
                PopulateListView();
            }
        }

        /// <summary>
        /// Expects screen coordinates and converts them to the list's client area; returns null
        /// when no item lies under the point.
        /// </summary>
        public Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport.FSNode GetFSNodeFromPoint(Point loc)
        {
            var viewLoc = listFiles.PointToClient(new Point(loc.X, loc.Y));
            var item = listFiles.ItemFromPoint(viewLoc, true);

            if (item != null)
            {
                // Relies on Items and the control's items being appended in the same order in
                // AddListItem.
                return Items[listFiles.Items.IndexOf(item)];
            }

            return null;
        }

        /// <summary>
        /// Adds every row whose node equals the given one to the selection without clearing it
        /// first; node is dereferenced, so it must not be null.
        /// </summary>
        public void SetSelectedItem(FSNode node)
        {
            foreach (UltraListViewItem item in listFiles.Items)
            {
                FSNode itemNode = item.Tag as FSNode;
                if (itemNode != null && node.Equals(itemNode))
                {
                    listFiles.SelectedItems.Add(item);
                    item.Activate();
                }
            }
        }

        protected void TriggerParentChanged()
        {
            if (ParentChanged != null)
            {
                ParentChanged(this, new EventArgs());
            }
        }

        protected virtual void OnItemListSelectedItemsChanged()
        {
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged(this, new EventArgs());
            }
        }

        protected virtual void OnItemListSelectedItemsChanging()
        {
            if (SelectedItemChanging != null)
            {
                SelectedItemChanging(this, new EventArgs());
            }
        }

        protected virtual void OnListMouseDown(MouseEventArgs e)
        {
            if (ListMouseDown != null)
            {
                ListMouseDown(this, e);
            }
        }

        /// <summary>
        /// Returns true only when a subscriber exists and set Handled; with no subscribers the
        /// default behaviour always runs.
        /// </summary>
        protected virtual bool ItemListDoubleClickHandled(FSNode item)
        {
            if (ItemListDoubleClick != null)
            {
                HandledFileSystemItemEventArgs e = new HandledFileSystemItemEventArgs(item);
                ItemListDoubleClick(this, e);
                return e.Handled;
            }
            return false;
        }

        /// <summary>
        /// Same pattern as ItemListDoubleClickHandled, for tooltips.
        /// </summary>
        protected virtual bool ToolTipDisplayingHandled(
            FSNode itemHovered)
        {
            if (ItemListToolTipDisplaying != null)
            {
                HandledToolTipDisplayingEventArgs e = new HandledToolTipDisplayingEventArgs(itemHovered);
                ItemListToolTipDisplaying(this, e);
                return e.Handled;
            }

            return false;
        }

        /// <summary>
        /// SelectedItems is cleared and refilled from the event's selection, so it reflects the
        /// full new selection rather than just the change.
        /// </summary>
        private void ListFilesItemSelectionChanged(object sender, ItemSelectionChangedEventArgs e)
        {
            SelectedItems.Clear();
            // Go through each selected item and get out the FSNode object
            // and create a list of all selected items
            foreach (UltraListViewItem item in e.SelectedItems)
            {
                if (item.Tag != null)
                {
                    SelectedItems.Add((FSNode)item.Tag);
                }
            }
            OnItemListSelectedItemsChanged();
        }

        private void ListFilesItemSelectionChanging(object sender, ItemSelectionChangingEventArgs e)
        {
            OnItemListSelectedItemsChanging();
        }

        /// <summary>
        /// Sub-item tooltips are left to the control; item tooltips for directories are replaced by
        /// a summary of their contents unless a subscriber handles the event.
        /// </summary>
        private void ListFilesToolTipDisplaying(
            object sender, ToolTipDisplayingEventArgs e)
        {
            if (e.IsToolTipForSubItem)
            {
                return;
            }

            // The Tag is cast directly, so every row reaching this point is expected to carry an
            // FSNode.
            if (ToolTipDisplayingHandled((FSNode)e.Item.Tag))
            {
                return;
            }


            UltraListViewItem item = e.Item;
            // Files are not directory nodes, so they keep the control's default tooltip text.
            FSDirectoryNode directory = item.Tag as FSDirectoryNode;

            if (directory != null)
            {
                StringBuilder tip = new StringBuilder();
                List<FSNode> directories = directory.GetChildDirectories();
                List<FSNode> files = directory.GetFiles();
                // Subfolders take priority: files are listed only when the directory has no
                // subfolders.
                if (directories.Count == 0 && files.Count == 0)
                {
                    tip.Append("Folder is empty");
                }
                else
                {
                    if (directories.Count > 0)
                    {
                        tip.Append(directory.Caption);
                        tip.Append(System.Environment.NewLine);
                        tip.Append("Folders: ");
                        tip.Append(System.Environment.NewLine);
                        // At most six names are shown; with 8 folders final = Min(5, 7) = 5, names
                        // 0 to 5 are joined, and "..." follows because 5 < 7.
                        int final = Math.Min(5, directories.Count - 1);
                        for (int i = 0; i <= final; i++)
                        {
                            tip.Append(directories[i].Caption);
                            if (i < final)
                            {
                                tip.Append(", ");
                            }
                        }
                        if (final < directories.Count - 1)
                        {
                            tip.Append("...");
                        }
                    }
                    else if (files.Count > 0)
                    {
                        tip.Append(directory.Caption);
                        tip.Append(System.Environment.NewLine);
                        tip.Append("Files: ");
                        tip.Append(System.Environment.NewLine);
                        int final = Math.Min(5, files.Count - 1);
                        for (int i = 0; i <= final; i++)
                        {
                            tip.Append(files[i].Caption);
                            if (i < final)
                            {
                                tip.Append(", ");
                            }
                        }
                        if (final < files.Count - 1)
                        {
                            tip.Append("...");
                        }
                    }
                }
                e.ToolTipText = tip.ToString();
            }
        }

        /// <summary>
        /// Treats Enter on the active, non-editing item as a double-click on that item.
        /// </summary>
        private void ListFilesKeyDown(object sender, KeyEventArgs e)
        {
            UltraListView listView = sender as UltraListView;
            if (listView == null)
            {
                return;
            }

            if (listView.ActiveItem != null)
            {
                if (!listView.ActiveItem.IsInEditMode)
                {
                    if (e.KeyData == Keys.Return)
                    {

                        // Going through the same handler means disabled rows, handled events and
                        // directory navigation behave exactly as for a mouse double-click.
                        ListFilesItemDoubleClick(listView, new ItemDoubleClickEventArgs(listView.ActiveItem));
                        e.Handled = true;
                        // Enter also produces a KeyPress; the flag lets ListFilesKeyPress swallow
                        // it once.
                        _eatNextKeyPress = true;
                    }
                }
            }
        }

        /// <summary>
        /// Ignores rows without a node and disabled rows, lets subscribers cancel, then navigates
        /// into the item if it is a directory.
        /// </summary>
        protected virtual void ListFilesItemDoubleClick(object sender, ItemDoubleClickEventArgs e)
        {
            if (e.Item.Tag == null || !e.Item.Enabled)
            {
                return;
            }
            
            // Allow handlers to disable the default behaviour
            if (ItemListDoubleClickHandled((FSNode)e.Item.Tag))
            {
                return;
            }

            // Double-clicking a file does nothing here beyond raising ItemListDoubleClick.
            FSDirectoryNode rootNode = e.Item.Tag as FSDirectoryNode;

            if (rootNode != null)
            {
                ParentNode = rootNode;
            }
        }

        /// <summary>
        /// Consumes exactly one KeyPress after Enter was handled, then resets the flag.
        /// </summary>
        private void ListFilesKeyPress(object sender, KeyPressEventArgs e)
        {
            if (_eatNextKeyPress)
            {
                _eatNextKeyPress = false;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Right presses are forwarded to ListMouseDown; left presses record where a possible drag
        /// started.
        /// </summary>
        private void ListFilesMouseDown(object sender, MouseEventArgs e)
        {
            UltraListView listView = sender as UltraListView;
            if (listView == null)
            {
                return;
            }

            Point pt = new Point(e.X, e.Y);
            UltraListViewItem uiItem = listView.ItemFromPoint(pt, true);

            // Every right-button press ends in ListMouseDown, whether it lands on an item, a
            // column header or empty space.
            if (e.Button == MouseButtons.Right)
            {
                if (uiItem != null)
                {
                    OnListMouseDown(e);
                }
                else
                {
                    Infragistics.Win.UIElement uiEl = listView.UIElement.ElementFromPoint(pt);
                    while (uiEl != null)
                    {
                        UltraListViewColumnHeaderUIElement header = uiEl as UltraListViewColumnHeaderUIElement;
                        if (header != null)
                        {
                            OnListMouseDown(e);
                            return;
                        }
                        uiEl = uiEl.Parent;
                    }
                    OnListMouseDown(e);
                }
            }
            else if (e.Button == MouseButtons.Left)
            {
                // A left press on empty space stores Point.Empty, which stops ListFilesMouseMove
                // from starting a drag.
                _lastMouseDownLocation = (uiItem != null) ? new Point(e.X, e.Y) : Point.Empty;
            }
        }

        /// <summary>
        /// Starts a drag once the left button moves outside a DragSize box centred on the press
        /// point while items are selected.
        /// </summary>
        private void ListFilesMouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (!Point.Empty.Equals(_lastMouseDownLocation))
                {
                    if (listFiles.SelectedItems.Count > 0)
                    {
                        Point loc = new Point(e.X, e.Y);
                        Point startloc = _lastMouseDownLocation;
                        // The box is DragSize wide and high and is shifted by half its size below
                        // so the press point sits at its centre.
                        Rectangle dragBox = new Rectangle(startloc, SystemInformation.DragSize);

                        dragBox.X -= SystemInformation.DragSize.Width / 2;
                        dragBox.Y -= SystemInformation.DragSize.Height / 2;

                        if (!dragBox.Contains(loc))
                        {
                            // Mouse capture is released before raising the event so a drag
                            // operation begun by a subscriber can take over the mouse.
                            listFiles.Capture = false;
                            List<System.IO.FileSystemInfo> draggedInfo = new List<System.IO.FileSystemInfo>();
                            foreach (UltraListViewItem item in listFiles.SelectedItems)
                            {
                                System.IO.FileSystemInfo fsInfo = ((FSNode)item.Tag).ToFileSystemInfo();

                                if (fsInfo != null)
                                {
                                    draggedInfo.Add(fsInfo);
                                }
                            }
                            // Only the event is raised with the selected items' file-system info;
                            // any actual drag operation is left to subscribers.
                            if (ItemsDragged != null)
                            {
                                ItemsDragged(
                                    this, new FSTreeView.DraggedFileSystemInfoEventArgs(draggedInfo.ToArray()));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Replacing the default image and repopulating makes every row pick up icons sized for the
        /// new view.
        /// </summary>
        private void ListFilesViewChanged(object sender, EventArgs e)
        {
            UltraListView view = sender as UltraListView;
            if (view == null)
            {
                return;
            }
            view.ItemSettings.DefaultImage = GetFolderIcon(view.View);
            PopulateListView();
        }

        /// <summary>
        /// Recreates the icon manager if the field has been cleared.
        /// </summary>
        private IconManager IconManager
        {
            get 
            {
                if (_iconManager == null)
                {
                    _iconManager = new Zalvitec.Windows.Forms.Icons.IconManager();
                }
                return _iconManager;
            }
        }

        /// <summary>
        /// Creates the inner list inside the components container so it is disposed along with the
        /// container, and docks it to fill the control.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.listFiles = new ListView(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.listFiles)).BeginInit();
            this.SuspendLayout();
            // 
            // listFiles
            // 
            this.listFiles.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listFiles.Location = new System.Drawing.Point(0, 0);
            this.listFiles.Name = "listFiles";
            this.listFiles.Size = new System.Drawing.Size(233, 260);
            this.listFiles.TabIndex = 3;
            this.listFiles.Text = "listView1";
            // 
            // FSListView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.listFiles);
            this.Name = "FSListView";
            ((System.ComponentModel.ISupportInitialize)(this.listFiles)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
