/*
 * Hosts an explorer bar with an inventory tree group above a backup-group list that starts
 * collapsed, and keeps the inventory group filling the height the backup group leaves. The
 * injected presenter is bound to this view in non-physical mode; Initialize then has it set up the
 * view and hooks paint and resize events, each of which recomputes the inventory height. Node
 * selection goes straight to the tree.
 */
using System;
using Zalvitec.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Zalvitec.ixleVan.Client.InventoryModule.Interfaces;
using System.Windows.Forms;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.InventoryModule.Presenters;
using Zalvitec.ixleVan.Client.Common;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.InventoryModule.Views
{
    [SmartPart]
    public partial class InventoryDirectoryView : Zalvitec.Windows.Forms.UserControl, IInventoryDirectoryView
    {
        private InventoryDirectoryPresenter _presenter;
        /// <summary>
        /// Cached header height of the backup group; zero means not measured yet, so each resize
        /// retries until the header element exists.
        /// </summary>
        private int _bgHeaderHeight = 0;

        public InventoryDirectoryView()
        {
            InitializeComponent();
            backupGroupControl.PhysicalGroup = false;              
            ultraExplorerBarGroup1.Text = ixleVanCommonStrings.Inventory;
            ultraExplorerBarGroup2.Text = ixleVanCommonStrings.BackupGroups;
        }

        #region properties and constructors

        [CreateNew]
        public InventoryDirectoryPresenter Presenter
        {
            set
            {
                _presenter = value;
                // The presenter and the backup list control (set in the constructor) both run in
                // non-physical mode.
                _presenter.IsPhysical = false;
                _presenter.View = this;
            }
        }

        [InjectionMethod]
        public void Initialize()
        {
            // Needs the presenter from the setter above, so injection must assign Presenter before
            // this runs.
            _presenter.InitializeView();
            ebInventoryView.Paint += new PaintEventHandler(ebInventoryView_Paint);
            ebInventoryView.ClientSizeChanged += new EventHandler(ebInventoryView_ClientSizeChanged);
            ClientSizeChanged += new EventHandler(InventoryDirectoryView_ClientSizeChanged);
        }

        #endregion


        #region methods

        public void ExpandBackupGroup(bool expand)
        {
            // Looks up the group by the key set in the designer, not by its display text.
            ebInventoryView.Groups["BackupGroup"].Expanded = expand;
        }

        private void ResizeContainer()
        {
            int height = 0;
            UltraExplorerBarGroup group = ebInventoryView.Groups["BackupGroup"];
            UIElement uiElement;


            if (group.UIElement != null)
            {
                // The item area is measured on every call, while the header height is taken once
                // and cached.
                uiElement = group.UIElement.GetDescendant(typeof(ItemAreaOuterUIElement));
                if (uiElement != null)
                {
                    height += uiElement.Rect.Height;
                }
                if (_bgHeaderHeight == 0)
                {
                    uiElement = group.UIElement.GetDescendant(typeof(UltraExplorerBarGroupHeaderUIElement));
                    if (uiElement != null)
                    {
                        _bgHeaderHeight += uiElement.Rect.Height;
                    }
                }
            }

            // Inventory height is the bar height minus the backup group's item area and header,
            // floored at zero; for example 617 − 125 − 23 = 469. With no group UIElement yet, the
            // inventory group takes the whole bar.
            int panelHeight = Math.Max(ebInventoryView.UIElement.Rect.Height - height - _bgHeaderHeight, 0);
            ebInventoryView.Groups["InventoryGroup"].Settings.ContainerHeight = panelHeight;
        }

        protected delegate void SetStateDelegate(ViewStates state);

        #endregion
        #region Events

        private void ebInventoryView_Paint(object sender, PaintEventArgs e)
        {
            ResizeContainer();
        }

        private void ebInventoryView_ClientSizeChanged(object sender, EventArgs e)
        {
            ResizeContainer();
        }

        private void InventoryDirectoryView_ClientSizeChanged(object sender, EventArgs e)
        {
            ResizeContainer();
        }

        private void ebInventoryView_ContextMenuInitializing(object sender, CancelableContextMenuInitializingEventArgs e)
        {
            // Suppresses the explorer bar's built-in context menu in every case.
            e.Cancel = true;
        }

        /// <summary>
        /// Delivered on the UI thread; only groups that are not physical expand the backup panel.
        /// </summary>
        [EventSubscriptionAttribute("Global::ixleVan//Client//BackupGroupAdded", ThreadOption.UserInterface)]
        public void BackupGroupAddedHandler(object sender, DataEventArgs<BackupGroupDTO> e)
        {
            if (!e.Data.IsPhysicalGroup)
            {
                ExpandBackupGroup(true);
            }
        }

        #endregion

        #region IInventoryDirectoryView Members

        public void SelectNode(string virtualizationObjectRefID, string connectionName)
        {
            inventoryTreeViewControl.SelectNode(virtualizationObjectRefID, connectionName);
        }

        #endregion
    }
}
