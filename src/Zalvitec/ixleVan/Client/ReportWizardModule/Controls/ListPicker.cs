/*
 * A two-list picker: items placed in a source list can be moved to a destination list and back,
 * either the selected ones or all of them, and the order of the destination list can be changed
 * one step at a time. Moving removes an item object from one list and adds that same object to the
 * other, so its display Value and its Tag travel together. The add and clear handlers each call
 * AllButtonStateChange afterwards to keep the bulk buttons in step with the list counts. Callers
 * fill the lists with AddSourceItem and AddDestinationItem, can pre-move items by name with
 * SetSelectedContents, and read the destination Tags back through listViewSource_Contents.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinListView;
using Zalvitec.Logging;

namespace Zalvitec.ixleVan.Client.ReportWizardModule.Controls
{
    public class ListPicker : UserControl
    {
        /// <summary>
        /// Container that InitializeComponent creates and passes to each list and button; Dispose
        /// releases it.
        /// </summary>
        private IContainer components;

        public ListPicker()
        {
            InitializeComponent();

            // An empty image size keeps the details view from reserving room for item images.
            listViewSource.ViewSettingsDetails.ImageSize = Size.Empty;
            listViewDestination.ViewSettingsDetails.ImageSize = Size.Empty;

            // This runs after InitializeComponent has set each list to 220 wide, so the single
            // column becomes 218 wide and fills the list.
            listViewSource.MainColumn.Width = listViewSource.Width - 2;
            listViewDestination.MainColumn.Width = listViewDestination.Width - 2;

            // Replaces the designer's fixed button captions with localized strings.
            btnClearAll.Text = Localization.Properties.ixleVanCommonStrings.ClearAll;
            btnClearSelected.Text = Localization.Properties.ixleVanCommonStrings.ClearColumn;
            btnAddAll.Text = Localization.Properties.ixleVanCommonStrings.AddAll;
            btnAddSelected.Text = Localization.Properties.ixleVanCommonStrings.AddColumn;
        }

        /// <summary>
        /// Items are matched by their exact Value string, so a name that appears in no source item
        /// is ignored. The add handler is reused to do the move; it ignores its sender and event
        /// arguments, so passing null is fine.
        /// </summary>
        public void SetSelectedContents(List<string> listToSet)
        {
            foreach (UltraListViewItem selectedItems in listViewSource.Items)
                if (listToSet.Contains((string) selectedItems.Value))
                    listViewSource.SelectedItems.Add(selectedItems);

            btnAddSelected_Click(null, null);
            listViewSource.SelectedItems.Clear();
        }

        /// <summary>
        /// Despite the name, this returns the Tags of the destination items in their current order,
        /// as a new list on each call; the Value strings are not included.
        /// </summary>
        public List<object> listViewSource_Contents
        {
            get
            {
                List<object> returnlist = new List<object>();

                foreach (UltraListViewItem selectedItems in listViewDestination.Items)
                    returnlist.Add(selectedItems.Tag);

                return returnlist;
            }
        }

        public string SourceListCaption
        {
            get { return listViewSource.MainColumn.Text; }
            set { listViewSource.MainColumn.Text = value; }
        }

        public string DestinationListCaption
        {
            get { return listViewDestination.MainColumn.Text; }
            set { listViewDestination.MainColumn.Text = value; }
        }

        /// <summary>
        /// No duplicate check is made; adding the same name twice shows it twice.
        /// </summary>
        public void AddSourceItem(string SourceName, object SourceTag)
        {
            UltraListViewItem uItem = new UltraListViewItem {Value = SourceName, Tag = SourceTag};
            listViewSource.Items.Add(uItem);
        }

        public void AddDestinationItem(string SourceName, object SourceTag)
        {
            UltraListViewItem uItem = new UltraListViewItem {Value = SourceName, Tag = SourceTag};
            listViewDestination.Items.Add(uItem);
        }

        /// <summary>
        /// Enables the add-selected button only while the source list has a selection.
        /// </summary>
        public void listViewSource_Click(object sender, System.EventArgs e)
        {
            btnAddSelected.Enabled = listViewSource.SelectedItems.Count > 0;
        }

        public void listViewDestination_Click(object sender, System.EventArgs e)
        {
            btnClearSelected.Enabled = listViewDestination.SelectedItems.Count > 0;
        }


        /// <summary>
        /// Only the two bulk buttons are updated here; the selection buttons are set by the click
        /// handlers.
        /// </summary>
        public void AllButtonStateChange()
        {
            btnClearAll.Enabled = listViewDestination.Items.Count > 0;
            btnAddAll.Enabled = listViewSource.Items.Count > 0;
        }

        private void WinListView_MouseDown(object sender, MouseEventArgs e)
        {
        }

        private void WinListView_MouseMove(object sender, MouseEventArgs e)
        {
        }

        private void WinListView_DragDrop(object sender, DragEventArgs e)
        {
        }

        /// <summary>
        /// Allows any drag effect over either list.
        /// </summary>
        private void WinListView_DragOver(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.All;
        }


        private void btnAddSelected_Click(object sender, System.EventArgs e)
        {
            // The selected items are copied to a list first because removing items while
            // enumerating the live collection would break the enumeration. Moved items are
            // appended to the end of the destination in source order.
            var itemsToMove = listViewSource.Items.Cast<UltraListViewItem>().Where(item => item.IsSelected).ToList();

            foreach (UltraListViewItem item in itemsToMove)
            {
                listViewSource.Items.Remove(item);
                listViewDestination.Items.Add(item);
            }

            AllButtonStateChange();
            // The selected items have left the source list, so nothing remains selected to add.
            btnAddSelected.Enabled = false;
        }

        private void btnAddAll_Click(object sender, System.EventArgs e)
        {
            var itemsToMove = listViewSource.Items.Cast<UltraListViewItem>().ToList();

            foreach (var item in itemsToMove)
            {
                listViewSource.Items.Remove(item);
                listViewDestination.Items.Add(item);
            }
            AllButtonStateChange();
        }

        private void btnClearSelected_Click(object sender, System.EventArgs e)
        {
            var itemsToMove = listViewDestination.Items.Cast<UltraListViewItem>().Where(item => item.IsSelected).ToList();

            foreach (var item in itemsToMove)
            {
                listViewDestination.Items.Remove(item);
                listViewSource.Items.Add(item);
            }

            AllButtonStateChange();
            btnClearSelected.Enabled = false;
        }

        private void btnClearAll_Click(object sender, System.EventArgs e)
        {
            // The items are copied first so the removal loop does not change the collection it is
            // reading.
            List<UltraListViewItem> itemsToMove = new List<UltraListViewItem>();
            foreach (UltraListViewItem currentItem in listViewDestination.Items)
                itemsToMove.Add(currentItem);
            foreach (var item in itemsToMove)
            {
                listViewDestination.Items.Remove(item);
                listViewSource.Items.Add(item);
            }

            AllButtonStateChange();
        }

        /// <summary>
        /// Only the first selected item moves. If that item is already at the top, the method
        /// returns and nothing moves, even when other items are selected.
        /// </summary>
        private void btnMoveUp_Click(object sender, System.EventArgs e)
        {
            UltraListViewItem itemToMove = null;
            foreach (UltraListViewItem currentItem in listViewDestination.Items)
                if (currentItem.IsSelected)
                {
                    if (currentItem.Index == 0)
                        return;
                    itemToMove = currentItem;
                    break;
                }

            if (itemToMove == null)
                return;

            try
            {
                // Example: with A, B, C and B at index 1, removing it gives A, C, and inserting at
                // 0 gives B, A, C.
                int newIndex = itemToMove.Index;
                listViewDestination.Items.RemoveAt(newIndex);
                listViewDestination.Items.Insert(newIndex - 1, itemToMove);
                // Reselecting the moved item lets the user press the button again to keep moving
                // it.
                listViewDestination.SelectedItems.Clear();
                listViewDestination.SelectedItems.Add(itemToMove);
            }
            catch (System.Exception ex)
            {
                // The error is logged and then rethrown, so the caller still sees the failure.
                Logger.Get().WriteError("LP moveup exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                throw;
            }
        }

        /// <summary>
        /// This mirrors the move-up handler. If the first selected item is already last, nothing
        /// moves.
        /// </summary>
        private void btnReorderDown_Click(object sender, System.EventArgs e)
        {
            UltraListViewItem itemToMove = null;
            foreach (UltraListViewItem currentItem in listViewDestination.Items)
                if (currentItem.IsSelected)
                {
                    if (currentItem.Index == listViewDestination.Items.Count - 1)
                        return;
                    itemToMove = currentItem;
                    break;
                }

            if (itemToMove == null)
                return;

            try
            {
                // The index is read before removal. Example: with A, B, C and B at index 1,
                // removing it gives A, C, and inserting at 2 gives A, C, B.
                int newIndex = itemToMove.Index;
                listViewDestination.Items.RemoveAt(newIndex);
                listViewDestination.Items.Insert(newIndex + 1, itemToMove);
                listViewDestination.SelectedItems.Clear();
                listViewDestination.SelectedItems.Add(itemToMove);
            }
            catch (System.Exception ex)
            {
                Logger.Get().WriteError("LP reorder exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
                throw;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Only a managed dispose releases the container, and with it the lists and buttons it
            // owns.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            listViewDestination = new Zalvitec.Windows.Forms.Controls.ListView(components);
            listViewSource = new Zalvitec.Windows.Forms.Controls.ListView(components);
            btnClearAll = new Zalvitec.Windows.Forms.Controls.Button(components);
            btnClearSelected = new Zalvitec.Windows.Forms.Controls.Button(components);
            btnAddAll = new Zalvitec.Windows.Forms.Controls.Button(components);
            btnAddSelected = new Zalvitec.Windows.Forms.Controls.Button(components);
            btnReorderUp = new Zalvitec.Windows.Forms.Controls.Button(components);
            btnReorderDown = new Zalvitec.Windows.Forms.Controls.Button(components);
            ((System.ComponentModel.ISupportInitialize)(listViewDestination)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(listViewSource)).BeginInit();
            this.SuspendLayout();
            // 
            // listViewDestination
            // 
            this.listViewDestination.AllowDrop = true;
            this.listViewDestination.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom;
            this.listViewDestination.ItemSettings.AllowEdit = Infragistics.Win.DefaultableBoolean.False;
            this.listViewDestination.ItemSettings.HideSelection = false;
            this.listViewDestination.Location = new System.Drawing.Point(383, 3);
            appearance2.FontData.BoldAsString = "False";
            this.listViewDestination.MainColumn.HeaderAppearance = appearance2;
            this.listViewDestination.Name = "listViewDestination";
            appearance1.AlphaLevel = ((short)(255));
            this.listViewDestination.ScrollBarLook.AppearanceHorizontal = appearance1;
            this.listViewDestination.Size = new System.Drawing.Size(220, 404);
            this.listViewDestination.TabIndex = 1;
            this.listViewDestination.Text = "listViewDestination";
            this.listViewDestination.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            this.listViewDestination.ViewSettingsDetails.AllowColumnMoving = false;
            this.listViewDestination.ViewSettingsDetails.AllowColumnSizing = false;
            this.listViewDestination.ViewSettingsDetails.AllowColumnSorting = false;
            appearance3.FontData.BoldAsString = "False";
            this.listViewDestination.ViewSettingsDetails.ColumnHeaderAppearance = appearance3;
            this.listViewDestination.ViewSettingsDetails.SubItemColumnsVisibleByDefault = false;
            this.listViewDestination.DragOver += new System.Windows.Forms.DragEventHandler(this.WinListView_DragOver);
            this.listViewDestination.DragDrop += new System.Windows.Forms.DragEventHandler(this.WinListView_DragDrop);
            this.listViewDestination.MouseMove += new System.Windows.Forms.MouseEventHandler(this.WinListView_MouseMove);
            this.listViewDestination.MouseDown += new System.Windows.Forms.MouseEventHandler(this.WinListView_MouseDown);
            // 
            // listViewSource
            // 
            this.listViewSource.AllowDrop = true;
            this.listViewSource.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
            this.listViewSource.Location = new System.Drawing.Point(3, 3);
            appearance4.FontData.BoldAsString = "False";
            this.listViewSource.MainColumn.HeaderAppearance = appearance4;
            this.listViewSource.Name = "listViewSource";
            this.listViewSource.ShowGroups = false;
            this.listViewSource.Size = new System.Drawing.Size(220, 404);
            this.listViewSource.TabIndex = 0;
            this.listViewSource.Text = "listViewSource";
            this.listViewSource.View = Infragistics.Win.UltraWinListView.UltraListViewStyle.Details;
            this.listViewSource.DragOver += new System.Windows.Forms.DragEventHandler(this.WinListView_DragOver);
            this.listViewSource.DragDrop += new System.Windows.Forms.DragEventHandler(this.WinListView_DragDrop);
            this.listViewSource.MouseMove += new System.Windows.Forms.MouseEventHandler(this.WinListView_MouseMove);
            this.listViewSource.MouseDown += new System.Windows.Forms.MouseEventHandler(this.WinListView_MouseDown);
            // 
            // btnClearAll
            // 
            this.btnClearAll.Location = new System.Drawing.Point(228, 266);
            this.btnClearAll.Name = "btnClearAll";
            this.btnClearAll.Size = new System.Drawing.Size(150, 24);
            this.btnClearAll.TabIndex = 5;
            this.btnClearAll.Text = "<< C&lear All";
            this.btnClearAll.Click += new System.EventHandler(this.btnClearAll_Click);
            // 
            // btnClearSelected
            // 
            this.btnClearSelected.Location = new System.Drawing.Point(228, 236);
            this.btnClearSelected.Name = "btnClearSelected";
            this.btnClearSelected.Size = new System.Drawing.Size(150, 24);
            this.btnClearSelected.TabIndex = 4;
            this.btnClearSelected.Text = "< &Clear Column";
            this.btnClearSelected.Click += new System.EventHandler(this.btnClearSelected_Click);
            // 
            // btnAddAll
            // 
            this.btnAddAll.Location = new System.Drawing.Point(228, 180);
            this.btnAddAll.Name = "btnAddAll";
            this.btnAddAll.Size = new System.Drawing.Size(150, 24);
            this.btnAddAll.TabIndex = 3;
            this.btnAddAll.Text = "Add &All >>";
            this.btnAddAll.Click += new System.EventHandler(this.btnAddAll_Click);
            // 
            // btnAddSelected
            // 
            this.btnAddSelected.Location = new System.Drawing.Point(228, 150);
            this.btnAddSelected.Name = "btnAddSelected";
            this.btnAddSelected.Size = new System.Drawing.Size(150, 24);
            this.btnAddSelected.TabIndex = 2;
            this.btnAddSelected.Text = "Add &Column >";
            this.btnAddSelected.Click += new System.EventHandler(this.btnAddSelected_Click);
            // 
            // btnReorderUp
            // 
            this.btnReorderUp.ButtonStyle = Infragistics.Win.UIElementButtonStyle.Button;
            this.btnReorderUp.Font = new System.Drawing.Font("Wingdings", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.btnReorderUp.Location = new System.Drawing.Point(608, 182);
            this.btnReorderUp.Name = "btnReorderUp";
            this.btnReorderUp.Size = new System.Drawing.Size(35, 29);
            this.btnReorderUp.TabIndex = 6;
            this.btnReorderUp.Text = "ñ";
            this.btnReorderUp.Click += new System.EventHandler(this.btnMoveUp_Click);
            // 
            // btnReorderDown
            // 
            this.btnReorderDown.Font = new System.Drawing.Font("Wingdings", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.btnReorderDown.Location = new System.Drawing.Point(608, 222);
            this.btnReorderDown.Name = "btnReorderDown";
            this.btnReorderDown.Size = new System.Drawing.Size(35, 29);
            this.btnReorderDown.TabIndex = 7;
            this.btnReorderDown.Text = "ò";
            this.btnReorderDown.Click += new System.EventHandler(this.btnReorderDown_Click);
            // 
            // ListPicker
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnReorderDown);
            this.Controls.Add(this.btnReorderUp);
            this.Controls.Add(this.listViewDestination);
            this.Controls.Add(this.listViewSource);
            this.Controls.Add(this.btnClearAll);
            this.Controls.Add(this.btnClearSelected);
            this.Controls.Add(this.btnAddAll);
            this.Controls.Add(this.btnAddSelected);
            this.Name = "ListPicker";
            this.Size = new System.Drawing.Size(651, 410);
            ((System.ComponentModel.ISupportInitialize)(listViewDestination)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(listViewSource)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// These fields are internal, so other code in the same assembly can reach the lists and
        /// most buttons directly.
        /// </summary>
        internal Zalvitec.Windows.Forms.Controls.ListView listViewDestination;
        internal Zalvitec.Windows.Forms.Controls.ListView listViewSource;
        private Zalvitec.Windows.Forms.Controls.Button btnReorderUp;
        private Zalvitec.Windows.Forms.Controls.Button btnReorderDown;
        internal Zalvitec.Windows.Forms.Controls.Button btnClearAll;
        internal Zalvitec.Windows.Forms.Controls.Button btnClearSelected;
        internal Zalvitec.Windows.Forms.Controls.Button btnAddAll;
        internal Zalvitec.Windows.Forms.Controls.Button btnAddSelected;
    }
}
