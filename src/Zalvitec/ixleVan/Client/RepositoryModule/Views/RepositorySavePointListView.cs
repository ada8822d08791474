/*
 * A WinForms control that lists savepoints in a GridSavePoint grid, with a toolbar for date-range
 * and group-by filtering and a right-click menu offering Restore, File Level Restore, Remove and
 * Remove Catalog. The constructor builds the designer layout and then replaces its captions with
 * localized strings. Initialize, the injection method, links the presenter to this view and
 * attaches the grid and menu handlers. Initialize(data) and RefreshData hand binding lists to the
 * grid. User actions go the other way: toolbar clicks and value changes filter the grid, and the
 * current selection, read as SavePointItem lists, is forwarded to the presenter. The context
 * menu's enabled items are recomputed from the selection each time it drops down.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.RepositoryModule.Controls;
using Zalvitec.ixleVan.Client.RepositoryModule.EventArguments;
using Zalvitec.ixleVan.Client.RepositoryModule.Presenters;
using Zalvitec.ixleVan.Client.RepositoryModule.Properties;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Client.RepositoryModule.Items;
using Infragistics.Win.UltraWinToolbars;


namespace Zalvitec.ixleVan.Client.RepositoryModule.Views
{
    [SmartPart()]
    public partial class RepositorySavePointListView : UserControl, IRepositorySavePointListView
    {
        #region Consts

        /// <summary>
        /// These keys must match the tool keys created in InitializeComponent. They are used to
        /// localize the captions, to dispatch clicks in the switch, and to enable or disable the
        /// menu items.
        /// </summary>
        const string CONTEXT_MENU_KEY_RESTORE = "Restore";
        const string CONTEXT_MENU_KEY_FLR = "FileLevelRestore";
        const string CONTEXT_MENU_KEY_REMOVE = "Remove";
        const string CONTEXT_MENU_KEY_CATALOG = "RemoveCatalog";

        #endregion

        #region Public Members

        /// <summary>
        /// CreateNew makes ObjectBuilder build and inject a fresh presenter. The property is still
        /// null inside the constructor, so it is first used in Initialize.
        /// </summary>
        [CreateNew()]
        public RepositorySavePointListPresenter SavePointListPresenter { get; set; }

        /// <summary>
        /// Read only after ChooseDateRangeForSavePoints, which is given this view, closes with OK.
        /// Both values are passed unchanged to GridSavePoint.CustomDateRange.
        /// </summary>
        public DateTime StartDate { get; set; }
        public DateTime EndDate { get; set; }

        #endregion

        #region Initializers

        public RepositorySavePointListView()
        {
            // Must run first, because the localization below looks up tools by the keys that
            // InitializeComponent registers.
            InitializeComponent();

            #region Localize UI Texts

            restoreToolStripMenuItem.Text = ixleVanCommonStrings.Restore;
            fileLevelRestoreToolStripMenuItem.Text = ixleVanCommonStrings.FileLevelRestore;
            removeToolStripMenuItem.Text = ixleVanCommonStrings.Remove;

            // Items are addressed by position, 0 to 8, in the designer's order from All to Define
            // Custom. Only DisplayText is localized, and DataValue stays as the fixed text. That
            // fixed text is what ToolValueChanged compares against "Define Custom ..." and passes
            // to FilterDateRange, so reordering the designer list breaks this mapping.
            this.utnwsSavePoints.Tools["DateRange"].SharedProps.Caption = ixleVanCommonStrings.DateRange;

            ((ComboBoxTool)this.utnwsSavePoints.Tools["DateRange"]).ValueList.ValueListItems[0].DisplayText = ixleVanCommonStrings.All;
            ((ComboBoxTool)this.utnwsSavePoints.Tools["DateRange"]).ValueList.ValueListItems[1].DisplayText = ixleVanCommonStrings.LastDay;
            ((ComboBoxTool)this.utnwsSavePoints.Tools["DateRange"]).ValueList.ValueListItems[2].DisplayText = ixleVanCommonStrings.Last3Days;
            ((ComboBoxTool)this.utnwsSavePoints.Tools["DateRange"]).ValueList.ValueListItems[3].DisplayText = ixleVanCommonStrings.LastWeek;
            ((ComboBoxTool)this.utnwsSavePoints.Tools["DateRange"]).ValueList.ValueListItems[4].DisplayText = ixleVanCommonStrings.Last2Weeks;
            ((ComboBoxTool)this.utnwsSavePoints.Tools["DateRange"]).ValueList.ValueListItems[5].DisplayText = ixleVanCommonStrings.LastMonth;
            ((ComboBoxTool)this.utnwsSavePoints.Tools["DateRange"]).ValueList.ValueListItems[6].DisplayText = ixleVanCommonStrings.Last3Months;
            ((ComboBoxTool)this.utnwsSavePoints.Tools["DateRange"]).ValueList.ValueListItems[7].DisplayText = ixleVanCommonStrings.Custom;
            ((ComboBoxTool)this.utnwsSavePoints.Tools["DateRange"]).ValueList.ValueListItems[8].DisplayText = ixleVanCommonStrings.DefineCustom;

            // The same positional scheme applies to the group-by list, items 0 to 5. Their
            // unlocalized DataValue, such as "Repositories and Machines", is the string handed to
            // FilterSavepoints and FilterGrid.
            this.utnwsSavePoints.Tools["GroupByComboBox"].SharedProps.Caption = ixleVanCommonStrings.GroupBy;
            ((ComboBoxTool)this.utnwsSavePoints.Tools["GroupByComboBox"]).ValueList.ValueListItems[0].DisplayText = ixleVanCommonStrings.RepositoriesVMs;
            ((ComboBoxTool)this.utnwsSavePoints.Tools["GroupByComboBox"]).ValueList.ValueListItems[1].DisplayText = ixleVanCommonStrings.Repositories;
            ((ComboBoxTool)this.utnwsSavePoints.Tools["GroupByComboBox"]).ValueList.ValueListItems[2].DisplayText = ixleVanCommonStrings.VMs;
            ((ComboBoxTool)this.utnwsSavePoints.Tools["GroupByComboBox"]).ValueList.ValueListItems[3].DisplayText = ixleVanCommonStrings.PhysicalMachines;
            ((ComboBoxTool)this.utnwsSavePoints.Tools["GroupByComboBox"]).ValueList.ValueListItems[4].DisplayText = ixleVanCommonStrings.Savepoints;
            ((ComboBoxTool)this.utnwsSavePoints.Tools["GroupByComboBox"]).ValueList.ValueListItems[5].DisplayText = ixleVanCommonStrings.Hosts;

            // These state buttons are hidden in the designer but still get localized captions.
            this.utnwsSavePoints.Tools["Repositories Machines"].SharedProps.Caption = ixleVanCommonStrings.RepositoriesVMs;

            this.utnwsSavePoints.Tools["Repositories"].SharedProps.Caption = ixleVanCommonStrings.Repositories;

            this.utnwsSavePoints.Tools["VMs"].SharedProps.Caption = ixleVanCommonStrings.VMs;

            this.utnwsSavePoints.Tools["Physical Machines"].SharedProps.Caption = ixleVanCommonStrings.PhysicalMachines;

            this.utnwsSavePoints.Tools["Save Points"].SharedProps.Caption = ixleVanCommonStrings.Savepoints;

            this.utnwsSavePoints.Tools["Hosts"].SharedProps.Caption = ixleVanCommonStrings.Hosts;

            this.utnwsSavePoints.Tools["Print"].SharedProps.Caption = ixleVanCommonStrings.Print;

            this.utnwsSavePoints.Tools[CONTEXT_MENU_KEY_RESTORE].SharedProps.Caption = ixleVanCommonStrings.Restore;
            this.utnwsSavePoints.Tools[CONTEXT_MENU_KEY_FLR].SharedProps.Caption = ixleVanCommonStrings.FileLevelRestore;
            this.utnwsSavePoints.Tools[CONTEXT_MENU_KEY_REMOVE].SharedProps.Caption = ixleVanCommonStrings.Remove;
            this.utnwsSavePoints.Tools[CONTEXT_MENU_KEY_CATALOG].SharedProps.Caption = ixleVanCommonStrings.RemoveCatalog;
            #endregion
        }

        /// <summary>
        /// Runs after property injection, so SavePointListPresenter is set. View is assigned before
        /// InitializeView so the presenter can call back into this control during that call.
        /// </summary>
        [InjectionMethod()]
        public void Initialize()
        {
            this.SavePointListPresenter.View = this;
            this.SavePointListPresenter.InitializeView();

            this.GridSavePoint.AfterSelectChange += new EventHandler<AfterSelectChangeEventArgs>(GridSavePoint_AfterSelectChange);
            this.GridSavePoint.RowDoubleClicked += new EventHandler<AfterRowDoubleClickEventArgs>(GridSavePoint_RowDoubleClick);
            this.utnwsSavePoints.Tools["SavepointContextMenu"].BeforeToolDropdown += new BeforeToolDropdownEventHandler(RepositorySavePointListView_BeforeToolDropdown);

            // Replaces the designer's None filter, so the grid starts grouped the same way as the
            // checked "Repositories Machines" button and the combo's default text.
            GridSavePoint.FilteredType = GridSavePoint.FilterType.RepositoriesAndMachines;
            // The menu tool sits on the hidden "ContextMenu" toolbar and is attached to the grid
            // through SetContextMenuUltra. Making it visible lets it drop down on right-click.
            this.utnwsSavePoints.Tools["SavepointContextMenu"].SharedProps.Visible = true;
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Binds the data first, then selects "Last Month" by its DataValue rather than by its
        /// localized text.
        /// </summary>
        public void Initialize(SavePointItemBindingList data)
        {
            GridSavePoint.Initialize(data);
            ((ComboBoxTool)this.utnwsSavePoints.Tools["DateRange"]).Value = "Last Month";
        }

        public void RefreshData(SavePointItemBindingList data)
        {
            GridSavePoint.RefreshData(data);
        }

        public void SelectSavePointGridRow(Guid savepointid)
        {
            GridSavePoint.SelectSavePointGridRow(savepointid);
        }

        #endregion
        #region Events
        /// <summary>
        /// Any exception thrown while reading the selection or inside the presenter is caught and
        /// dropped, so it never leaves this grid event.
        /// </summary>
        private void GridSavePoint_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            try
            {
                SavePointListPresenter.OnSelectionChanged(GetSelectedRows());
            }
            catch (Exception exception)
            {
            }
        }

        private void utnwsSavePoints_ToolClick_1(object sender, ToolClickEventArgs e)
        {
            // Runs for every tool key, context menu keys included, before the switch below
            // dispatches those keys.
            GridSavePoint.FilterGrid(e.Tool.Key);

            switch (e.Tool.Key)
            {
                case CONTEXT_MENU_KEY_RESTORE:
                    this.SavePointListPresenter.OnShowRestoreWizardForSelectedSavePoint(GetSelectedRows());
                    break;
                case CONTEXT_MENU_KEY_FLR:
                    this.SavePointListPresenter.OnShowFLRForSelectedSavePoint(GetSelectedRows());
                    break;
                case CONTEXT_MENU_KEY_REMOVE:
                    // Unlike the other cases, this one passes no selection to the presenter.
                    this.SavePointListPresenter.ShowSavepointDeleteView();
                    break;
                case CONTEXT_MENU_KEY_CATALOG:
                    this.SavePointListPresenter.OnShowRemoveCatalogForSelectedSavePoint(GetSelectedRows());
                    break;
                default:
                    break;
            }
        }

        private void utnwsSavePoints_ToolValueChanged_1(object sender, ToolEventArgs e)
        {
            if (e.Tool.Key == "DateRange")
            {
                // Choosing "Define Custom ..." opens the range dialog. On OK, the custom range is
                // applied and index 7 ("Custom") is selected in its place. On cancel, nothing is
                // filtered and the combo keeps its current value.
                if (((ComboBoxTool)e.Tool).Value.ToString() == "Define Custom ...")
                {
                    ChooseDateRangeForSavePoints ch = new ChooseDateRangeForSavePoints(this);
                    if (ch.ShowDialog() == DialogResult.OK)
                    {
                        GridSavePoint.CustomDateRange(StartDate, EndDate);
                        ((ComboBoxTool)e.Tool).ValueList.SelectedIndex = 7;
                    }
                }
                else
                {
                    GridSavePoint.FilterDateRange(((ComboBoxTool)e.Tool).Value.ToString());
                }
            }

            // The presenter is filtered before the grid, and both receive the same unlocalized
            // DataValue.
            if (e.Tool.Key == "GroupByComboBox")
            {
                SavePointListPresenter.FilterSavepoints(((ComboBoxTool)e.Tool).Value.ToString());
                GridSavePoint.FilterGrid(((ComboBoxTool)e.Tool).Value.ToString());
            }
        }

        private void GridSavePoint_RowDoubleClick(object sender, AfterRowDoubleClickEventArgs e)
        {
            // A double-click opens file-level restore, not the full restore wizard.
            SavePointListPresenter.OnShowFLRForSelectedSavePoint(GetSelectedRows());
        }
        #endregion

        #region Grid context menu setup
        /// <summary>
        /// Gets the selected rows, displays the context menu based on the rows selected
        /// </summary>
        /// <param name="sender">The grid that calls this event</param>
        /// <param name="e">Cancel Event</param>
        private void RepositorySavePointListView_BeforeToolDropdown(object sender, BeforeToolDropdownEventArgs e)
        {
            List<SavePointItem> rows = GetSelectedRows();
            // With no data rows selected, the dropdown is cancelled, so the menu never opens on an
            // empty selection.
            if (rows.Count == 0)
            {
                e.Cancel = true;
                return;
            }

            // For example, two selected rows pass true, which disables Restore and FLR while
            // leaving the Remove and Catalog rules unchanged.
            ShowContextMenu(rows.Count > 1);          
        }

        /// <summary>
        /// Selectes the right tools to save based on the number of rows selected in the grid of savepoints.
        /// If a read only savepoint is selected, removal should be disabled.
        /// </summary>
        /// <param name="multiRowsSelected">Are there more than one rows selected</param>
        private void ShowContextMenu(bool multiRowsSelected)
        {
            //Show Restore and FLR
            this.utnwsSavePoints.Tools[CONTEXT_MENU_KEY_RESTORE].SharedProps.Enabled = !multiRowsSelected;//Disable Restore if more than one row
            this.utnwsSavePoints.Tools[CONTEXT_MENU_KEY_FLR].SharedProps.Enabled = !multiRowsSelected;//Disable FLR if more than one row

            //Disable Remove Tool if ReadOnly Savepoint is selected
            bool containsReadOnlySavePoint = IsAReadOnlySavepointSelected();
            // Remove is disabled as soon as any selected savepoint belongs to a read-only
            // repository.
            this.utnwsSavePoints.Tools[CONTEXT_MENU_KEY_REMOVE].SharedProps.Enabled = !containsReadOnlySavePoint;
            // Catalog removal is enabled if at least one selected non-data item has cataloging
            // data.
            this.utnwsSavePoints.Tools[CONTEXT_MENU_KEY_CATALOG].SharedProps.Enabled = SelectedSavePointsContainCatalogingData();
        }

        private bool SelectedSavePointsContainCatalogingData()
        {
            bool catalog = false;

            // This reads GetSelectedNonDataItems, which is a different selection list from the one
            // GetSelectedRows returns.
            List<SavePointItem> selectedItems = GridSavePoint.GetSelectedNonDataItems<SavePointItem>();
            foreach (SavePointItem savepointItem in selectedItems)
            {
                // The compound |= evaluates its right side every time, so the presenter is queried
                // for every item. The result becomes true once any item reports data, and an empty
                // list yields false.
                catalog |= SavePointListPresenter.SavePointContainsCatalogingData(savepointItem);

            }

            return catalog;


        }
        /// <summary>
        /// Loop though the selected savepoints and see if one of those is readonly
        /// </summary>
        /// <returns></returns>
        private bool IsAReadOnlySavepointSelected()
        {
            List<SavePointItem> items = GetSelectedRows();
            // Each item's repository is looked up in ActiveRepositories by RepositoryID. An item
            // whose repository is not found counts as not read-only. Any stops at the first
            // read-only match.
            bool containsReadOnlySavePoint = items.Select
                (row => SavePointListPresenter.ActiveRepositoriesService.ActiveRepositories.Find(repo => repo.ID == row.RepositoryID))
                .Any(spRepo => spRepo != null && spRepo.IsReadOnly);

            // Only when no data rows are selected are the grid's non-data selection items checked
            // by the same rule. GetSelectedRows queries the grid again here.
            if (!containsReadOnlySavePoint && GetSelectedRows().Count == 0)
            {
                List<SavePointItem> nonDataItems = GridSavePoint.GetSelectedNonDataItems<SavePointItem>();

                containsReadOnlySavePoint = nonDataItems.Select
                    (item => SavePointListPresenter.ActiveRepositoriesService.ActiveRepositories.Find(repo => repo.ID == item.RepositoryID))
                    .Any(spRepo => spRepo != null && spRepo.IsReadOnly);
            }

            return containsReadOnlySavePoint;
        }

        /// <summary>
        /// Every selection passed to the presenter in this control is read through this method.
        /// </summary>
        private List<SavePointItem> GetSelectedRows()
        {
            return GridSavePoint.GetSelectedItems<SavePointItem>();
        }

        private void utnwsSavePoints_BeforeToolbarListDropdown(object sender, BeforeToolbarListDropdownEventArgs e)
        {
            // Always cancels, so the toolbar-list dropdown never opens and toolbars cannot be
            // shown or hidden from it.
            e.Cancel = true;
        }
        #endregion
    }
}
