/*
 * Shows the contents of one directory node in an Infragistics list view. Setting ParentNode
 * cancels the listing in progress, disposes the old rows and the old parent copy, stores a fresh
 * copy of the new node, raises the parent-changed notification and repopulates. PopulateListView
 * detaches from the previous worker node, builds another copy, subscribes to its child events and
 * asks it for all children. Each child then arrives through AddListItem, which moves to the UI
 * thread and adds a row keyed by path. Double-clicking a directory row navigates into it by
 * assigning ParentNode.
 */
using System;
using System.Windows.Forms;
using Infragistics.Win.UltraWinListView;
using Zalvitec.Logging;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport;
using Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport.NVSD;

namespace Zalvitec.Windows.Forms.Controls.SpecializedTree
{
	public class NvsdFSListView : FSListView
	{
		public override FSNode ParentNode
		{
			get { return base.ParentNode; }

			set
			{
                // A null assignment is ignored and the current listing stays.
                if(value == null) return;
				// Reloading happens on the first assignment, or when the value is a different
				// object with a different path; assigning the same directory again does not reload
				// it.
				if (_parent == null || _parent != value && _parent.Path != value.Path)
				{
					// A node whose caption equals the localized loading text is not navigated to.
					if (value.Caption == ixleVan.Localization.Properties.ixleVanCommonStrings.Loading) return;
					if (_parent != null)
					{
						// Sets Cancel on the current worker node; AddListItem returns early for
						// items whose parent has Cancel set.
						_node.Cancel = true;
						if (listFiles.Items.Count > 0)
						{
							foreach (UltraListViewItem lvItem in listFiles.Items)
							{
								lvItem.Dispose();
							}

							listFiles.Items.Clear();
						}

						_parent.Dispose();
					}
					// The stored parent is a new node built from the value rather than the value
					// itself; the cast throws for a value that is not an NvsdDirectoryNode.
					_parent = new NvsdDirectoryNode((NvsdDirectoryNode)value);
					TriggerParentChanged();
					PopulateListView();
				}
			}
		}

		protected override void PopulateListView()
		{
            // With any other parent type, the list is left as it is.
            if (!(ParentNode is NvsdDirectoryNode))
            {
                return;
            }

            if (ParentForm != null)
            {
                ParentForm.Cursor = Cursors.WaitCursor;
                // DoEvents lets the wait cursor paint before the children are requested.
                Application.DoEvents();
            }


            if(_node != null)
            {
                // Handlers are removed before disposal so the previous worker's events no longer
                // reach this list.
                _node.ChildAdded -= ListFilesChildAddedHandler;
                _node.ChildAddEnds -= ChildAddEndsHandler;
                _node.Dispose();
            }
            _node = new NvsdDirectoryNode((NvsdDirectoryNode)ParentNode);

            listFiles.Items.Clear();
            Items.Clear();

            _node.ChildAdded += ListFilesChildAddedHandler;
            _node.ChildAddEnds += ChildAddEndsHandler;
            // Children are delivered through ChildAdded to AddListItem; the cursor below is reset
            // as soon as GetAllChildren returns.
            _node.GetAllChildren();

            if (ParentForm != null)
            {
                ParentForm.Cursor = Cursors.Default;
            }
		}

        protected override void AddListItem(FSNode nodeToAdded)
        {
            // Child events may be raised off the UI thread; Invoke reruns this method on the
            // control's thread and waits for it.
            if (InvokeRequired)
            {
                Invoke(new AddListItemDelegate(AddListItem), new object[] { nodeToAdded });
                return;
            }

            try
            {
                if (nodeToAdded.Parent.Cancel) return;
                // Rows are keyed by path, so a path already listed is not added twice.
                if (listFiles.Items.Exists(nodeToAdded.Path)) return;

                UltraListViewSubItem[] subItems = new UltraListViewSubItem[listFiles.SubItemColumns.Count];

                NvsdFileNode castNodeToAdded = nodeToAdded as NvsdFileNode;
                // Only file nodes get sub-item values; for other nodes the array keeps its
                // column-count length with null entries.
                if (castNodeToAdded != null)
                {
                    for (int i = 0; i < subItems.Length; i++)
                    {
                        subItems[i] = new UltraListViewSubItem();
                    }

                    // Filling indices 0 to 4 needs at least five sub-item columns: size goes to
                    // the first, last-modified time to the third, the rest stay empty.
                    subItems[0].Value = castNodeToAdded.Size;
                    subItems[1].Value = null;
                    subItems[2].Value = castNodeToAdded.LastModifiedTime;
                    subItems[3].Value = null;
                    subItems[4].Value = null;
                }

                UltraListViewItem LVItem = new UltraListViewItem(nodeToAdded.Caption, subItems)
                                               {
                                                   Tag = nodeToAdded,
                                                   Key = nodeToAdded.Path
                                               };

                if (nodeToAdded is NvsdFileNode)
                {
                    LVItem.Appearance.Image = nodeToAdded.NodeImage;
                }

                // The row and the Items entry are added together only while the parent is not
                // cancelled, which keeps the two collections in step.
                if (nodeToAdded.Parent.Cancel) return;
                listFiles.Items.Add(LVItem);
                Items.Add(nodeToAdded);
                if (listFiles.ShowGroups)
                {
                    AssignItemsToGroups(LVItem);
                }
            }
            catch (Exception e)
            {
                // Errors are logged and not rethrown, so the caller gets no exception for a child
                // that failed to add.
                Zalvitec.Logging.Logger.Get().WriteError("FSL Add exception: {0}", e.Message);
                Zalvitec.Logging.Logger.Get().WriteError(e);
            }
        }

		protected override void ListFilesItemDoubleClick(object sender, ItemDoubleClickEventArgs e)
		{
			// Rows without a tag or disabled rows do nothing.
			if (e.Item.Tag == null || !e.Item.Enabled) return;
            // When ItemListDoubleClickHandled returns true, the double-click is consumed and no
            // navigation happens.
            if (ItemListDoubleClickHandled((FSNode)e.Item.Tag)) return;
            // Only directory rows navigate; file rows do nothing here.
            if (e.Item.Tag is NvsdDirectoryNode) 
		    {
				ParentNode = (NvsdDirectoryNode)e.Item.Tag;
			}
		}
	}
}
