/*
 * Runs a catalog search dialog in which the user types a name, narrows the search by ticking
 * repositories and VMs in two advanced grids, then opens FLR or the restore wizard on the chosen
 * result rows. InitializeView runs on injection, after Presenter is set. It wires the handlers and
 * binds both advanced grids to the presenter's lists, which Load then asks the presenter to fill.
 * A search gathers savepoints from ticked VM rows and hands them to the presenter; results reach
 * the grid through the public Refresh method. Paging is done on the client: every result stays
 * bound, and InitializeRow hides the rows outside _currentPage. Shown snapshots the presenter's
 * savepoints, and Close asks the presenter to restore them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolTip;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.CatalogModule.Components;
using Zalvitec.ixleVan.Client.CatalogModule.Interfaces;
using Zalvitec.ixleVan.Client.CatalogModule.Items;
using Zalvitec.ixleVan.Client.CatalogModule.Presenters;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Client.Common.DelegateLibrary;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Utility;

namespace Zalvitec.ixleVan.Client.CatalogModule.Views
{
    [SmartPart]
    public partial class SearchBrowseView : Form, ISearchBrowseView
    {
        #region constants

        /// <summary>
        /// These keys are looked up in band 0 of the result grid, so each must match a column that
        /// ApplyColumnHeaders produces for CatalogListItem.
        /// </summary>
        private const string MatchColumn = "Match";
        private const string ModifiedColumn = "Modified";
        private const string SizeColumn = "Size";
        private const string BackupTimeColumn = "BackupDate";
        private const string PartitionColumn = "DiskPartition";
        /// <summary>
        /// Rows per result page. Page p shows row indices PAGE_SIZE*(p-1) through PAGE_SIZE*p-1, so
        /// page 2 shows indices 19 to 37.
        /// </summary>
        private const int PAGE_SIZE = 19;

        /// <summary>
        /// Key of the unbound checkbox column added to both advanced grids. It is read by
        /// buttonSearch_Click and toggled by the two MouseClick handlers.
        /// </summary>
        private const string ColCheckBox = "Check";

        #endregion

        #region Constructors

        /// <summary>
        /// Replaces the designer's literal texts with localized strings, so it must run after
        /// InitializeComponent has created the controls.
        /// </summary>
        public SearchBrowseView()
        {
            InitializeComponent();
            label1.Text = ixleVanCommonStrings.Limityoursearchresultsby;
            expandableGroupBox1.Text = ixleVanCommonStrings.Advanced;
            header1.Title = ixleVanCommonStrings.CatalogSearchBrowse;
            header1.Description = ixleVanCommonStrings.CatalogSearchDescription;
            groupBoxCriteria.Text = ixleVanCommonStrings.CatalogSearchCriteria;
            labelEnterName.Text = ixleVanCommonStrings.Enterafullorpartialname;
            buttonSearch.Text = ixleVanCommonStrings.Search;
            buttonRestore.Text = ixleVanCommonStrings.Restore;
            buttonClose.Text = ixleVanCommonStrings.Close;
            buttonFLR.Text = ixleVanCommonStrings.FLR;
            groupBoxResults.Text = ixleVanCommonStrings.SearchResults;
            Text = ixleVanCommonStrings.CatalogSearchBrowse;
            FLRToolStripMenuItem.Text = ixleVanCommonStrings.FileLevelRestore;
            restoreStripMenuItem.Text = ixleVanCommonStrings.RestoreWizard;
        }

        #endregion

        #region data members

        private SearchBrowsePresenter _presenter;
        /// <summary>
        /// Page numbers start at 1. The value is read by gridSearchResults_InitializeRow and
        /// RefreshButtons, and ClearControls sets it back to 1 before each search.
        /// </summary>
        private int _currentPage = 1;
        /// <summary>
        /// Keys into contextMenuStripSearch.Items; they must equal the Name values the designer
        /// gives the two menu items.
        /// </summary>
        public const string FLR_TOOL_STRIP_ITEM = "FLRToolStripMenuItem";
        public const string RESTORE_TOOL_STRIP_ITEM = "restoreStripMenuItem";
        /// <summary>
        /// Each advanced grid gets its own filter instance, and its setup method sets ResetValue on
        /// that instance.
        /// </summary>
        private readonly CreationFilter_CheckBoxOnHeader _checkBoxOnHeaderRepo = new CreationFilter_CheckBoxOnHeader();
        private readonly CreationFilter_CheckBoxOnHeader _checkBoxOnHeaderVM = new CreationFilter_CheckBoxOnHeader();

        #endregion Data Members

        #region Properties

        /// <summary>
        /// The setter links the presenter back to this view, so it needs a non-null value;
        /// assigning null throws at the View assignment.
        /// </summary>
        [CreateNew]
        public SearchBrowsePresenter Presenter
        {
            get { return _presenter; }
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        #endregion Properties
        #region Methods

        /// <summary>
        /// Handles gridSearchResults.InitializeRow, which fires as rows are bound and again when
        /// RefreshGrid forces it. With _currentPage 3, indices 38 to 56 are shown and index 57 is
        /// hidden. Rows that are not CatalogListItem, such as the single message row from
        /// DisplayNoMatch, return before the paging test and are never hidden.
        /// </summary>
        private void gridSearchResults_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            CatalogListItem catalogListItem = e.Row.ListObject as CatalogListItem;

            if (catalogListItem == null)
                return;

            //Take care of Paging
            if (e.Row.Index < (PAGE_SIZE * (_currentPage - 1)) || e.Row.Index > ((PAGE_SIZE * _currentPage) - 1))
            {
                e.Row.Hidden = true;

                return;
            }

            e.Row.Hidden = false;

            // Any match type other than VM or File leaves the Match cell image unchanged.
            switch (catalogListItem.MatchType)
            {
                case CatalogMatchTypes.VM:
                    e.Row.Cells[MatchColumn].Appearance.Image = Properties.Resources.Log16x16;
                    break;
                
                case CatalogMatchTypes.File:
                    e.Row.Cells[MatchColumn].Appearance.Image = Properties.Resources.closed_folder;
                    break;
            }
        }

        /// <summary>
        /// Removes the per-cell tooltip that gridSearchResults_MouseEnter attached, so it does not
        /// stay on the grid after the pointer leaves the cell.
        /// </summary>
        private void gridSearchResults_MouseLeaveElement(object sender, UIElementEventArgs e)
        {
            toolTipManagerSearchBrowse.HideToolTip();
            toolTipManagerSearchBrowse.SetUltraToolTip(gridSearchResults, null);            
        }

        /// <summary>
        /// Wired to MouseEnterElement. A tooltip is shown only over a cell whose text is not blank,
        /// and it repeats the full cell text, which the cell appearance may cut short with an
        /// ellipsis.
        /// </summary>
        private void gridSearchResults_MouseEnter(object sender, UIElementEventArgs e)
        {
            CellUIElement cellElement = e.Element as CellUIElement;

            if (cellElement != null && !string.IsNullOrEmpty(cellElement.Cell.Text.Trim()))
            {
                UltraToolTipInfo ti = new UltraToolTipInfo(cellElement.Cell.Text, ToolTipImage.Info, string.Empty, DefaultableBoolean.True);
                toolTipManagerSearchBrowse.SetUltraToolTip(gridSearchResults, ti);
                toolTipManagerSearchBrowse.ShowToolTip(gridSearchResults);
            }
        }

        /// <summary>
        /// Also wired to the restore context-menu item. Any exception from the presenter is shown
        /// to the user as a warning carrying the exception's own message.
        /// </summary>
        private void buttonRestore_Click(object sender, EventArgs e)
        {
            try
            {
                Presenter.OnShowRestoreWizardForSelectedCatalog(GetSelectedList<CatalogListItem>());
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, ixleVanCommonStrings.CatalogSearch, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Returns an empty list when no row is selected. Otherwise it collects the list object of
        /// each selected data row, which skips group-by rows.
        /// </summary>
        private List<T> GetSelectedList<T>()
        {
            List<T> itemList = new List<T>();
            if (gridSearchResults.IsARowSelected() == false)
            {
                return itemList;
            }

            foreach (UltraGridRow row in gridSearchResults.Selected.Rows)
            {
                if (row.IsDataRow)
                {
                    itemList.Add((T) row.ListObject);
                }

            }

            return itemList;
        }

        /// <summary>
        /// ClearControls runs first and unbinds the result grid, so any rows counted below come
        /// from this search only.
        /// </summary>
        private void buttonSearch_Click(object sender, EventArgs e)
        {
            ClearControls();

            List<SavePointDTO> savepointList = new List<SavePointDTO>();
            foreach (UltraGridRow row in gridAdvancedVM.Rows)
            {
                // Only VM rows that are ticked contribute savepoints. A VM row whose repository is
                // unticked was also set to unticked by gridAdvancedRepo_InitializeRow.
                if ((row.ListObject != null) && (row.ListObject is AdvancedVMListItem) && ((bool)row.Cells[ColCheckBox].Value == true))
                {
                    savepointList.AddRange(((AdvancedVMListItem)row.ListObject).SavePointDTOList);
                }
            }

            // When no VM is ticked, the presenter is not called at all and the grid stays empty,
            // so the no-match message is shown.
            if (savepointList.Count > 0)
            {
                Presenter.SearchText = txtSearch.Text.Trim();
                List<CatalogDTO> dtoFromVMSearch = Presenter.GetCatalogIdsBySavepointIds(savepointList);

                if (dtoFromVMSearch.Count > 0)
                {
                    Presenter.GetSearchresult(dtoFromVMSearch);
                }
            }

            if (gridSearchResults.Rows.Count <= 0)
            {
                DisplayNoMatch();
                return;
            }
            // Reapplies headers, formats and captions to the newly bound result list.
            SetColumnDisplay();

            //select something on load - makes it easier and faster for users to choose
            gridSearchResults.Rows[0].Selected = true;
            gridSearchResults.Focus();

            // Enables both action buttons and the menu strip after the first row has been
            // selected. The individual menu items get their enabled state from
            // gridSearchResults_AfterSelectChange.
            buttonFLR.Enabled = true;
            buttonRestore.Enabled = true;
            contextMenuStripSearch.Enabled = true;
        }

        /// <summary>
        /// The designer also makes this the form's CancelButton with DialogResult Cancel. Clearing
        /// txtSearch fires TextChanged, which disables Search again. The presenter then restores
        /// the savepoints captured in SearchBrowseView_Shown.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            ClearControls();

            txtSearch.Text = string.Empty;
            txtSearch.Focus();
            Presenter.RestoreSavePoints();
        }

        /// <summary>
        /// The order of steps matters. Unbinding first means RefreshButtons finds no rows and hides
        /// the paging toolbar without reading _currentPage, which is reset only afterwards.
        /// </summary>
        private void ClearControls()
        {
            //unbind the grid from it's data source
            //else it'll use whatever we last searched for.
            gridSearchResults.DataSource = null;

            //in either case, if the user comes back, reflect the new display
            RefreshButtons();

            //reset a couple status vars
            _currentPage = 1;
            contextMenuStripSearch.Items[FLR_TOOL_STRIP_ITEM].Enabled = false;
            contextMenuStripSearch.Items[RESTORE_TOOL_STRIP_ITEM].Enabled = false;

            buttonFLR.Enabled = false;
            buttonRestore.Enabled = false;
            // The Search button state is recomputed from the current text, because ClearControls
            // also runs from the Close button.
            buttonSearch.Enabled = txtSearch.Text.Trim().Length > 0;

            // This is the only place the length error set by txtSearch_TextChanged is cleared.
            errorProvider.Clear();
        }

        /// <summary>
        /// Snapshots the presenter's savepoints once the dialog is visible, so that
        /// buttonClose_Click can hand them back through RestoreSavePoints.
        /// </summary>
        private void SearchBrowseView_Shown(object sender, EventArgs e)
        {
            Presenter.SaveCurrentSavePoints();
        }

        /// <summary>
        /// The designer allows up to 1000 characters. If the trimmed text is longer than 255, for
        /// example 300 characters, an error icon is set and the Search button keeps whatever state
        /// it had. Otherwise Search is enabled only for non-blank text.
        /// </summary>
        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            if (txtSearch.Text.Trim().Length > 255)
            {
                
                errorProvider.SetError(txtSearch, ixleVanCommonStrings.ErrorCatalogSearchLengthExtends);

            }
            else
                buttonSearch.Enabled = txtSearch.Text.Trim().Length > 0;
        }
        /// <summary>
        /// Sets up the repository grid before it is bound. It installs the header-checkbox creation
        /// filter, builds headers from AdvancedRepoListItem, and adds the checkbox column.
        /// </summary>
        private void SetAdvancedRepoGrid()
        {
            if (InvokeRequired)
            {
                Invoke(new EmptyDelegate(SetAdvancedRepoGrid));
            }
 
            gridAdvancedRepo.BeginUpdate();
            gridAdvancedRepo.CreationFilter = _checkBoxOnHeaderRepo;

            gridAdvancedRepo.ApplyColumnHeaders(typeof(AdvancedRepoListItem), 0);
            gridAdvancedRepo.HideRowSelection();

            gridAdvancedRepo.DisplayLayout.Override.AllowColSizing = AllowColSizing.None;
            gridAdvancedRepo.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            gridAdvancedRepo.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            gridAdvancedRepo.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            gridAdvancedRepo.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            gridAdvancedRepo.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
            gridAdvancedRepo.DisplayLayout.Override.AllowColSizing = AllowColSizing.Free;
            // An unbound bool column shown as a checkbox at position 0, defaulting to ticked.
            // Group-by is turned off for it.
            var checkCol = gridAdvancedRepo.DisplayLayout.Bands[0].Columns.Add(ColCheckBox, "");
            checkCol.DataType = typeof(bool);
            checkCol.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
            checkCol.Header.VisiblePosition = 0;
            checkCol.DefaultCellValue = true;
            checkCol.AllowGroupBy = DefaultableBoolean.False;
            gridAdvancedRepo.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            gridAdvancedRepo.DisplayLayout.Override.HeaderAppearance.TextHAlign = HAlign.Left;
            gridAdvancedRepo.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            gridAdvancedRepo.DisplayLayout.MaxRowScrollRegions = 1;
            gridAdvancedRepo.DisplayLayout.GroupByBox.Hidden = true;
            gridAdvancedRepo.DisplayLayout.Override.RowSizing = RowSizing.AutoFree;
            gridAdvancedRepo.DisplayLayout.Override.RowSizingAutoMaxLines = 2;
            gridAdvancedRepo.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.None;
            gridAdvancedRepo.SuppressGridContextMenu = true;
            gridAdvancedRepo.SuppressHeaderContextMenu = true;
            // Row and cell selection are both off, so clicks never select rows; ticking is done
            // only by gridAdvancedRepo_MouseClick.
            gridAdvancedRepo.DisplayLayout.Override.SelectTypeRow = SelectType.None;
            gridAdvancedRepo.DisplayLayout.Override.SelectTypeCell = SelectType.None;
            gridAdvancedRepo.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;

            _checkBoxOnHeaderRepo.ResetValue = true;
            gridAdvancedRepo.EndUpdate();
        }

        /// <summary>
        /// VM counterpart of SetAdvancedRepoGrid, with the same layout built from
        /// AdvancedVMListItem and its own creation filter instance.
        /// </summary>
        private void SetAdvancedVMGrid()
        {
            if (InvokeRequired)
            {
                Invoke(new EmptyDelegate(SetAdvancedVMGrid));
            }

            gridAdvancedVM.BeginUpdate();
            gridAdvancedVM.CreationFilter = _checkBoxOnHeaderVM;

            gridAdvancedVM.ApplyColumnHeaders(typeof(AdvancedVMListItem), 0);
            gridAdvancedVM.HideRowSelection();

            gridAdvancedVM.DisplayLayout.Override.AllowColSizing = AllowColSizing.None;
            gridAdvancedVM.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            gridAdvancedVM.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            gridAdvancedVM.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            gridAdvancedVM.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            gridAdvancedVM.DisplayLayout.Override.CellClickAction = CellClickAction.EditAndSelectText;
            gridAdvancedVM.DisplayLayout.Override.AllowColSizing = AllowColSizing.Free;
            var checkCol = gridAdvancedVM.DisplayLayout.Bands[0].Columns.Add(ColCheckBox, "");
            checkCol.DataType = typeof(bool);
            checkCol.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
            checkCol.Header.VisiblePosition = 0;
            checkCol.DefaultCellValue = true;
            checkCol.AllowGroupBy = DefaultableBoolean.False;
            gridAdvancedVM.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            gridAdvancedVM.DisplayLayout.Override.HeaderAppearance.TextHAlign = HAlign.Left;
            gridAdvancedVM.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            gridAdvancedVM.DisplayLayout.MaxRowScrollRegions = 1;
            gridAdvancedVM.DisplayLayout.GroupByBox.Hidden = true;
            gridAdvancedVM.DisplayLayout.Override.RowSizing = RowSizing.AutoFree;
            gridAdvancedVM.DisplayLayout.Override.RowSizingAutoMaxLines = 2;
            gridAdvancedVM.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.None;
            gridAdvancedVM.SuppressGridContextMenu = true;
            gridAdvancedVM.SuppressHeaderContextMenu = true;
            gridAdvancedVM.DisplayLayout.Override.SelectTypeRow = SelectType.None;
            gridAdvancedVM.DisplayLayout.Override.SelectTypeCell = SelectType.None;
            gridAdvancedVM.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;

            _checkBoxOnHeaderVM.ResetValue = true;
            gridAdvancedVM.EndUpdate();
        }

        /// <summary>
        /// Hit-tests the click point. Clicks whose element sits inside the header checkbox are left
        /// to the creation filter. A click on a Check cell flips its value, and the change re-fires
        /// InitializeRow with ReInitialize set.
        /// </summary>
        private void gridAdvancedRepo_MouseClick(object sender, MouseEventArgs e)
        {
            var uiElt = gridAdvancedRepo.DisplayLayout.UIElement.ElementFromPoint(new Point(e.X, e.Y));

            if (uiElt.Parent is HeaderCheckBoxUIElement)
                return;
 
            UltraGridCell cell = uiElt.GetContext(typeof(UltraGridCell)) as UltraGridCell;
            if (null != cell && cell.Column.Key == ColCheckBox)
                cell.Value = !(bool)cell.Value;
        }

        /// <summary>
        /// Same as gridAdvancedRepo_MouseClick, except that a cell is flipped only when its
        /// Activation is AllowEdit. VM rows disabled because their repository is unticked therefore
        /// cannot be ticked by hand.
        /// </summary>
        private void gridAdvancedVM_MouseClick(object sender, MouseEventArgs e)
        {
            var uiElt = gridAdvancedVM.DisplayLayout.UIElement.ElementFromPoint(new Point(e.X, e.Y));

            if (uiElt.Parent is HeaderCheckBoxUIElement)
                return;

            UltraGridCell cell = uiElt.GetContext(typeof(UltraGridCell)) as UltraGridCell;
            if (null != cell && cell.Column.Key == ColCheckBox && cell.Activation == Activation.AllowEdit)
                cell.Value = !(bool)cell.Value;
        }

        /// <summary>
        /// Binds a one-item string list so the grid shows the localized no-results message as its
        /// only row. Column headers are hidden and the grid is disabled, so the message row cannot
        /// be selected and Restore and FLR stay off. Refresh later re-enables the grid and restores
        /// the Highlight row colour.
        /// </summary>
        private void DisplayNoMatch()
        {
            gridSearchResults.BeginUpdate();

            gridSearchResults.DataSource = null;
            var resultStrings = new List<string>();
            resultStrings.Add(ixleVanCommonStrings.CatalogSearchNoResults);
            gridSearchResults.DataSource = resultStrings;
            gridSearchResults.DisplayLayout.Bands[0].ColHeadersVisible = false;
            gridSearchResults.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            gridSearchResults.Enabled = false;
            gridSearchResults.SuppressGridContextMenu = true;
            gridSearchResults.SuppressHeaderContextMenu = true;
            gridSearchResults.DisplayLayout.Override.ActiveRowAppearance.BackColor = Color.LightCyan;

            gridSearchResults.EndUpdate();           
        }

        /// <summary>
        /// Runs once the presenter has been injected, so Presenter and its binding lists can be
        /// used here. Binding to the CatalogListItem-typed binding source first gives
        /// SetColumnDisplay the column keys it looks up.
        /// </summary>
        [InjectionMethod]
        public void InitializeView()
        {
            gridSearchResults.BeginUpdate();

            gridSearchResults.DataSource = bindingSourceCatalogSearch;
            gridSearchResults.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;

            SetColumnDisplay();

            gridSearchResults.EndUpdate();
            expandableGroupBox1.Expanded = false;
            pagingToolbar.Renderer = new SearchToolStripRender();
            gridSearchResults.MouseEnterElement += gridSearchResults_MouseEnter;
            gridSearchResults.MouseLeaveElement += gridSearchResults_MouseLeaveElement;
            gridSearchResults.InitializeRow += gridSearchResults_InitializeRow;
            gridSearchResults.AfterSortChange += gridSearchResults_AfterSortChange;
            gridSearchResults.AfterSelectChange += gridSearchResults_AfterSelectChange;

            gridSearchResults.KeyPress += gridSearchResults_KeyPress;
            // buttonFLR gets its Click handler here. The designer already wires the FLR
            // context-menu item to the same method.
            buttonFLR.Click += buttonFLR_Click;
            btnFirstPage.Click += btnFirstPage_Click;
            btnPreviousPage.Click += btnPreviousPage_Click;
            btnNextPage.Click += btnNextPage_Click;
            btnLastPage.Click += btnLastPage_Click;

            this.txtSearch.KeyPress += this.txtSearch_KeyPress;

            Load += SearchBrowseView_Load;

            gridAdvancedRepo.MouseClick += gridAdvancedRepo_MouseClick;
            gridAdvancedVM.MouseClick += gridAdvancedVM_MouseClick;
            gridAdvancedRepo.InitializeRow += gridAdvancedRepo_InitializeRow;
            // The VM grid shares the repository handler. Its rows hold AdvancedVMListItem, so the
            // ReInitialize branch returns early for them, and only the initial tick applies.
            gridAdvancedVM.InitializeRow += gridAdvancedRepo_InitializeRow;

            // Each grid is set up, which adds the checkbox column, before its DataSource is
            // assigned.
            SetAdvancedRepoGrid();

            gridAdvancedRepo.BeginUpdate();
            gridAdvancedRepo.DataSource = Presenter.AdvancedRepoBindingList;
            gridAdvancedRepo.EndUpdate();

            //Set VM grid
            SetAdvancedVMGrid();
            gridAdvancedVM.BeginUpdate();
            gridAdvancedVM.DataSource = Presenter.AdvancedVMBindingList;
            gridAdvancedVM.EndUpdate();
        }

        /// <summary>
        /// New rows start ticked. When a repository row is re-initialized, its tick is copied to
        /// every VM row whose RepositoryDTO.ID matches the repository's ID. For example, unticking
        /// repository 7 unticks and disables every VM row of repository 7, so buttonSearch_Click
        /// skips their savepoints. Ticking it again re-enables and re-ticks those rows.
        /// </summary>
        private void gridAdvancedRepo_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            if (!e.ReInitialize)
            {
                e.Row.Cells[ColCheckBox].Value = CheckState.Checked;
            }
             
            else
            {
                if ((e.Row.ListObject == null) || !(e.Row.ListObject is AdvancedRepoListItem))
                    return;

                foreach (UltraGridRow row in gridAdvancedVM.Rows)
                {
                    if ((row.ListObject == null) || !(row.ListObject is AdvancedVMListItem))
                        continue;

                    if (((AdvancedVMListItem)row.ListObject).RepositoryDTO.ID == ((AdvancedRepoListItem)e.Row.ListObject).ID)
                    {
                        row.Cells[ColCheckBox].Value = e.Row.Cells[ColCheckBox].Value;

                        //Disable cells for unchecked element of repositoryDTO
                        //Current focus should remain on repository grid
                        if ((bool)e.Row.Cells[ColCheckBox].Value)
                        {
                            row.Cells[ColCheckBox].Activation = Activation.AllowEdit;
                        }
                        else
                        {
                            row.Cells[ColCheckBox].Activation = Activation.Disabled;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Selects the active row on a key press, which fires AfterSelectChange so the buttons
        /// follow the row.
        /// </summary>
        private void gridSearchResults_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (gridSearchResults.ActiveRow == null)
                return;

            int index = gridSearchResults.ActiveRow.Index;
            gridSearchResults.Rows[index].Selected = true;
        }

        /// <summary>
        /// FLR works on exactly one row, while Restore accepts one or more. With three rows
        /// selected, Restore is enabled and FLR is disabled; the two menu items follow the same
        /// rules.
        /// </summary>
        private void gridSearchResults_AfterSelectChange(object sender, AfterSelectChangeEventArgs e)
        {
            //this means if they don't select, the buffer retains the last selection.  That's good.
            buttonFLR.Enabled = gridSearchResults.Selected.Rows.Count.Equals(1);
            buttonRestore.Enabled = gridSearchResults.Selected.Rows.Count >= 1;
            contextMenuStripSearch.Items[FLR_TOOL_STRIP_ITEM].Enabled = gridSearchResults.Selected.Rows.Count.Equals(1);
            contextMenuStripSearch.Items[RESTORE_TOOL_STRIP_ITEM].Enabled = gridSearchResults.Selected.Rows.Count >= 1;
        }

        /// <summary>
        /// Fills the repository and VM lists that InitializeView has already bound to the advanced
        /// grids.
        /// </summary>
        private void SearchBrowseView_Load(object sender, EventArgs e)
        {
            Presenter.FillRepoVMSavePoint();
        }

        /// <summary>
        /// Sorting changes row indices, so every row's hidden flag is recomputed for the current
        /// page, and the page count label is redrawn.
        /// </summary>
        private void gridSearchResults_AfterSortChange(object sender, BandEventArgs e)
        {
            RefreshGrid();
            RefreshButtons();
        }

        /// <summary>
        /// Enter starts a search only while the Search button is enabled, which means the text is
        /// non-blank.
        /// </summary>
        private void txtSearch_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == (char)Keys.Return && buttonSearch.Enabled)
            {
                this.buttonSearch_Click(sender, new EventArgs());
            }
        }

        private void SetColumnDisplay()
        {
            gridSearchResults.ApplyColumnHeaders(typeof(CatalogListItem), 0);

            // Format "G" is the general date and long time pattern.
            gridSearchResults.DisplayLayout.Bands[0].Columns[ModifiedColumn].Format = "G";
            gridSearchResults.DisplayLayout.Bands[0].Columns[ModifiedColumn].CellAppearance.TextHAlign = HAlign.Center;

            gridSearchResults.DisplayLayout.Bands[0].Columns[BackupTimeColumn].Format = "G";
            gridSearchResults.DisplayLayout.Bands[0].Columns[BackupTimeColumn].CellAppearance.TextHAlign = HAlign.Center;

            // Three format sections for positive, negative and zero values. For example, 1536
            // shows as "1,536 KB", while zero and negative values show blank.
            gridSearchResults.DisplayLayout.Bands[0].Columns[SizeColumn].Format = "#,##0 KB; ; ";
            gridSearchResults.DisplayLayout.Bands[0].Columns[SizeColumn].CellAppearance.TextHAlign = HAlign.Right;

            gridSearchResults.DisplayLayout.Bands[0].Columns[PartitionColumn].Format = "##0";
            gridSearchResults.DisplayLayout.Bands[0].Columns[PartitionColumn].CellAppearance.TextHAlign = HAlign.Right;

            //we want it to stop autosizing after it happens 
            //till it's redisplayed
            gridSearchResults.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;

            gridSearchResults.DisplayLayout.Bands[0].Columns[MatchColumn].Header.Caption = ixleVanCommonStrings.CatalogMatch;
            gridSearchResults.DisplayLayout.Bands[0].Columns[ModifiedColumn].Header.Caption = ixleVanCommonStrings.CatalogModified;
            gridSearchResults.DisplayLayout.Bands[0].Columns[SizeColumn].Header.Caption = ixleVanCommonStrings.CatalogSize;
            gridSearchResults.DisplayLayout.Bands[0].Columns[BackupTimeColumn].Header.Caption = ixleVanCommonStrings.BackupDate;
            gridSearchResults.DisplayLayout.Bands[0].Columns[PartitionColumn].Header.Caption = ixleVanCommonStrings.DiskPartition;
            gridSearchResults.DisplayLayout.Bands[0].Columns[PartitionColumn].Header.Caption = ixleVanCommonStrings.DiskPartition;

        }

        /// <summary>
        /// Unlike the restore handler, any failure shows a fixed localized message instead of the
        /// exception text.
        /// </summary>
        private void buttonFLR_Click(object sender, EventArgs e)
        {
            try
            {
                Presenter.OnShowFLRForSelectedCatalog(GetSelectedList<CatalogListItem>());
            }
            catch (Exception)
            {
                MessageBox.Show(ixleVanCommonStrings.InvalidFLRSavepoint, ixleVanCommonStrings.CatalogSearch, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void btnFirstPage_Click(object sender, EventArgs e)
        {
            _currentPage = 1;
            RefreshGrid();
            RefreshButtons();
        }

        private void btnPreviousPage_Click(object sender, EventArgs e)
        {
            // Reached only while the button is enabled, and RefreshButtons enables it only when
            // _currentPage is above 1.
            --_currentPage;
            RefreshGrid();
            RefreshButtons();
        }

        private void btnNextPage_Click(object sender, EventArgs e)
        {
            // RefreshButtons enables this button only when rows exist past the current page.
            ++_currentPage;
            RefreshGrid();
            RefreshButtons();
        }

        private void btnLastPage_Click(object sender, EventArgs e)
        {
            // The page of the last row: with 45 rows, the last index is 44, 44 / 19 is 2, so the
            // last page is page 3, showing indices 38 to 44.
            _currentPage = (Convert.ToInt32(((UltraGridRow)gridSearchResults.Rows.All.Last()).Index / PAGE_SIZE)) + 1;
            RefreshGrid();
            RefreshButtons();
        }

        /// <summary>
        /// Forces InitializeRow on every row so that each row's hidden flag matches _currentPage.
        /// This is needed after any page change or sort.
        /// </summary>
        private void RefreshGrid()
        {
            foreach (UltraGridRow row in gridSearchResults.Rows.All)
            {
                row.Refresh(RefreshRow.FireInitializeRow);
            }
        }

        /// <summary>
        /// Uses the last row's index as the row count. For example, with the last index at 44 on
        /// page 1: Next is enabled because 44 &gt; 18, and the label reads "1/3". When there is
        /// only one page, or no rows at all, the paging toolbar is hidden.
        /// </summary>
        private void RefreshButtons()
        {
            UltraGridRow row = null;
            if (gridSearchResults != null && gridSearchResults.Rows != null && gridSearchResults.Rows.All.Length > 0)
            {
                row = gridSearchResults.Rows.All.LastOrDefault() as UltraGridRow;
            }
            if (row != null)
            {
                btnPreviousPage.Enabled = _currentPage > 1;
                btnFirstPage.Enabled = btnPreviousPage.Enabled;
                btnNextPage.Enabled = row.Index > ((PAGE_SIZE * _currentPage) - 1);
                btnLastPage.Enabled = btnNextPage.Enabled;
                lblPageNumber.Text = _currentPage + "/" + Convert.ToString((row.Index / PAGE_SIZE) + 1);
                if (!btnPreviousPage.Enabled && !btnNextPage.Enabled)
                {
                    pagingToolbar.Visible = false;
                    return;
                }
                pagingToolbar.Visible = true;
                return;
            }
            pagingToolbar.Visible = false;
        }

        /// <summary>
        /// Marshals onto the UI thread when called from another thread. An empty list is ignored,
        /// which leaves the grid as ClearControls left it. _currentPage is not reset here, so a new
        /// page position depends on ClearControls having run first.
        /// </summary>
        public void Refresh(CatalogBindingList<CatalogListItem> itemList)
        {
            if (InvokeRequired)
            {
                Invoke(new RefreshDelegate(Refresh), new object[] { itemList });
                return;
            }

            if (itemList.Count == 0)
                return;

            gridSearchResults.BeginUpdate();

            //set this so it only does it once
            gridSearchResults.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            gridSearchResults.DataSource = itemList;
            gridSearchResults.DisplayLayout.Override.ActiveRowAppearance.BackColor = SystemColors.Highlight;
            gridSearchResults.Enabled = true;

            gridSearchResults.EndUpdate();
            // The rows were initialized while the grid was suspended, so paging flags and buttons
            // are recomputed once binding has finished.
            RefreshGrid();
            RefreshButtons();
        }
        /// <summary>
        /// Signature used to re-invoke Refresh on the UI thread.
        /// </summary>
        private delegate void RefreshDelegate(CatalogBindingList<CatalogListItem> itemList);

        /// <summary>
        /// Assigned to pagingToolbar in InitializeView; its empty border override means the paging
        /// toolbar draws no border.
        /// </summary>
        public class SearchToolStripRender : ToolStripSystemRenderer
        {
            protected override void OnRenderToolStripBorder(ToolStripRenderEventArgs e)
            {
                //don't do anything - I want to remove borders..
            }
        }

        #endregion Methods
    }
}
