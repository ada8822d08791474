/*
 * Shows a wizard page where the user enters a restore machine's IP, fetches that machine's disks
 * through the presenter, and maps each original disk of the save point to one restore disk in a
 * grid. The button handler calls GetRestoreDiskList, which rebinds the grid through SetData.
 * Binding raises InitializeRow for each row, which builds that row's dropdown of restore disks and
 * preselects one. It records each choice in _selectedDisks and _rdiskNames so that later rows pass
 * over it. Dropdown edits flow through CellChange and AfterCellUpdate into presenter validation,
 * whose results come back through ShowValidationErrors as cell icons with hover tooltips, and
 * GetDiskMap turns the grid's choices into a FileMapEntry-to-disk map.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Items;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Presenters;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Facade.Repositories;
using Infragistics.Win.UltraWinGrid;
using System.Collections.Generic;
using System.Drawing;
using Microsoft.Practices.CompositeUI;
using Zalvitec.Windows.Forms.Dialogs;
using Zalvitec.Windows.Forms.Wizard;
using System.Resources;
using Zalvitec.ixleVan.Client.InventoryModule;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Constants;
using ComboBox = Zalvitec.Windows.Forms.Controls.ComboBox;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Views
{
    [SmartPart]
    public class PhysicalDiskMappingView : WizardPage
    {
        /// <summary>
        /// Index of the only grid band used; it is passed both to the grid's column setup and to
        /// the combo's header setup.
        /// </summary>
        private const int DiskBand = 0;
        private WorkItem rootWorkItem;
        private PhysicalDiskMappingView_Presenter _presenter;
        /// <summary>
        /// Original-disk entry to restore disk. GetDiskMap rebuilds it from the grid,
        /// GetRestoreDiskList loads it from the save point, and InitializeRow reads it in edit mode
        /// to reselect earlier choices.
        /// </summary>
        private Dictionary<FileMapEntry, PhysicalDiskDTO> _diskMapping = new Dictionary<FileMapEntry, PhysicalDiskDTO>();
        /// <summary>
        /// Dropdown rows already auto-assigned to some grid row during the current binding;
        /// CleanupOldData empties it before each rebind.
        /// </summary>
        private List<PhysicalRestoreDiskRow> _selectedDisks = new List<PhysicalRestoreDiskRow>();
        private List<PhysicalDiskDTO> _restoredisks = new List<PhysicalDiskDTO>();
        /// <summary>
        /// Names of restore disks already auto-assigned, so a disk is not preselected for two grid
        /// rows in one binding pass.
        /// </summary>
        private List<string> _rdiskNames = new List<string>();
        private Wizard WizardContainer;
        private bool IsDisposing;
        private Infragistics.Win.ToolTip _gridToolTip;
        private readonly ResourceManager inventoryModuleResources;
        private Dictionary<Guid, List<ValidationError>> _validationErrors;
        /// <summary>
        /// Points to whichever dropdown was built or edited most recently, because LoadRestoreDisks
        /// replaces it for every grid row and CellChange reassigns it; CheckSize reads whatever it
        /// holds at that moment.
        /// </summary>
        private ComboBox cboRestoreToDisk = new ComboBox();
        /// <summary>
        /// Set only while gridOptions_CellChange runs. It stops that handler from re-entering and
        /// lets AfterCellUpdate tell user edits apart from values written in code.
        /// </summary>
        private bool cellChanging = false;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnListDisks;
        private Zalvitec.Windows.Forms.Controls.Grid gridOptions;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBox1;
        private Zalvitec.Windows.Forms.Controls.TextBox txtrestoreIP;
        private Zalvitec.Windows.Forms.Controls.Label label2;
        private Zalvitec.ixleVan.Client.Common.UserControls.ErrorProvider errorProviderPhysicalDiskMappingDialog;

        public PhysicalDiskMappingView()
        {
            InitializeComponent();
            groupBox1.Dock = DockStyle.None;
            // Sizes the grid to the group box minus the grid's offset on both sides: 634 - 6*2 =
            // 622 wide and 426 - 6*2 = 414 high, the same as the designer values.
            gridOptions.Size = new System.Drawing.Size(groupBox1.Size.Width - gridOptions.Location.X * 2, groupBox1.Size.Height - gridOptions.Location.Y * 2);

            // Both forward and backward navigation onto the page re-run presenter initialisation,
            // so the grid is rebuilt each time the page is shown.
            ShowFromNext += ShowView;
            ShowFromBack += ShowView;
            CloseFromNext += CloseViewFromNext;
            CloseFromBack += CloseViewFromBack;
            CloseFromCancel += CloseViewFromCancel;
            gridOptions.AfterCellUpdate += new CellEventHandler(gridOptions_AfterCellUpdate);

            Load += LoadView;

            AccessibleName = ixleVanCommonStrings.JobWizardDiskMappingName;
            AccessibleDescription = ixleVanCommonStrings.JobWizardDiskMappingDescription;

            label1.Text = ixleVanCommonStrings.RestoreIP;
            btnListDisks.Text = ixleVanCommonStrings.GetDisks;
            inventoryModuleResources = new ResourceManager("Zalvitec.ixleVan.Client.InventoryModule.Properties.Resources", typeof(Zalvitec.ixleVan.Client.InventoryModule.ModuleController).Assembly);
        }

        protected override void Dispose(bool disposing)
        {
            // Records the flag before unsubscribing; the wizard events attached in the constructor
            // are removed only on an explicit dispose.
            IsDisposing = disposing;
            if (disposing)
            {
                ShowFromNext -= ShowView;
                ShowFromBack -= ShowView;
                CloseFromNext -= CloseViewFromNext;
                CloseFromBack -= CloseViewFromBack;
                CloseFromCancel -= CloseViewFromCancel;
                Load -= LoadView;
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        [ServiceDependency]
        public WorkItem RootWorkItem
        {
            set { rootWorkItem = value; }
        }

        /// <summary>
        /// Injected as a new instance. The setter hands the presenter a back reference so it can
        /// call the public view methods such as SetData, ShowMessage and ShowValidationErrors.
        /// </summary>
        [CreateNew]
        public PhysicalDiskMappingView_Presenter Presenter
        {
            set
            {
                this._presenter = value;
                this._presenter.View = this;
            }
        }

        /// <summary>
        /// This function clears the old data if the view is reloaded.
        /// </summary>
        private void CleanupOldData()
        {
            _selectedDisks = new List<PhysicalRestoreDiskRow>();
            _rdiskNames = new List<string>();
            // Empties each row's old dropdown items and disposes its editor before a rebind, so
            // stale restore-disk lists are not left on rows that get new ones.
            foreach (UltraGridRow row in gridOptions.Rows)
            {
                UltraGridCell cell = row.Cells["RestoreDisk"];
                if (cell != null)
                {
                    Infragistics.Win.ValueList valueList = cell.ValueList as Infragistics.Win.ValueList;
                    if (valueList != null)
                    {
                        valueList.ValueListItems.Clear();
                    }
                    if (cell.Editor != null)
                    {
                        cell.Editor.Dispose();
                    }
                }
            }
        }

        private void LoadView(object sender, EventArgs e)
        {
            // Created once, on the first Load; gridOptions_MouseMove relies on it already
            // existing.
            if (this._gridToolTip == null)
            {
                this._gridToolTip = new Infragistics.Win.ToolTip(this.gridOptions);
            }
        }

        private void ShowView(object sender, EventArgs e)
        {
            // WizardContainer is only set here, so InvalidSettings and ValidSettings must not run
            // before the page has first been shown.
            WizardContainer = sender as Wizard;

            _presenter.InitializeView();
            _presenter.GetJobTemplate();
        }

        private void CloseViewFromNext(object sender, PageEventArgs e)
        {
            ClearErrors();
            _presenter.UpdateModel();
            // ClearErrors runs before the presenter updates the model, so no error icons from this
            // page remain on the grid.
            this.IsDisposing = true;
        }

        private void CloseViewFromBack(object sender, PageEventArgs e)
        {
            ClearErrors();
            this.IsDisposing = true;
        }

        private void CloseViewFromCancel(object sender, PageEventArgs e)
        {
            ClearErrors();
            txtrestoreIP.Text = string.Empty;
            _presenter.IsEdit = false;
            // Cancel drops the mapping state; GetDiskMap and CleanupOldData later reallocate the
            // lists they use.
            _diskMapping = null;
            _selectedDisks = null;
            _restoredisks = null;
            this.IsDisposing = true;
        }

        public void InvalidSettings()
        {
            WizardContainer.NextEnabled = false;
        }

        public void ValidSettings()
        {
            ClearErrors();
            WizardContainer.NextEnabled = true;
        }

        public void ValidateSettings()
        {
            // The IP check and the two presenter results are tested independently. Both connection
            // and disk-list failures attach to btnListDisks, so the disk-list message is set last
            // when both fail.
            if (!_presenter.IsValidIP(txtrestoreIP.Text))
            {
                errorProviderPhysicalDiskMappingDialog.SetError(this.txtrestoreIP, ixleVanCommonStrings.VADInvalidIP);
            }
            if (_presenter.RestoreConnection == null)
            {
                errorProviderPhysicalDiskMappingDialog.SetError(btnListDisks, ixleVanCommonStrings.CannotConnecttoRestoreMachine);
            }
            if (_presenter.RestoreDiskList == null)
            {
                errorProviderPhysicalDiskMappingDialog.SetError(btnListDisks, ixleVanCommonStrings.CannotRetrieveDiskInfo);
            }
        }

        public void SetTargetIP(string ip)
        {
            txtrestoreIP.Text = ip;
        }

        public void GetRestoreDiskList()
        {
            PhysicalDiskMapDTO _restoreDisks = null;
            // The lambda writes the local, so a null result after WaitForm returns means no disks
            // were obtained and the grid is left untouched.
            WaitForm.Show(ixleVanCommonStrings.PleaseWaitUntilLoadingCompletes, () => { _restoreDisks = _presenter.GetRestoreDisks(txtrestoreIP.Text); });

            if (_restoreDisks != null)
            {
                // Requires at least one save point and that the first is a
                // PhysicalRestoreSavePointDTO. Its saved map becomes the prior mapping that
                // edit-mode InitializeRow matches against.
                if (((PhysicalRestoreSavePointDTO)_presenter.JobDTO.SavePointSet.SavePoints[0]).RestoreDiskMap != null)
                {
                    _diskMapping = ((PhysicalRestoreSavePointDTO)_presenter.JobDTO.SavePointSet.SavePoints[0]).RestoreDiskMap;
                }

                // The grid binds the presenter's GridList rather than the fetched DTO; the fetched
                // list only decides whether Next is enabled.
                SetData(_presenter.GridList);

                if (_restoreDisks.PhysicalDisks.Count() > 0)
                {
                    ValidSettings();
                }
            }
        }

        public void ShowMessage()
        {
            label2.Visible = true;
            label2.BringToFront();
            // label2 has the same bounds as the grid, so bringing it to front covers the grid with
            // the message while Next is disabled.
            label2.Text = ixleVanCommonStrings.PhysicalDiskMappingMessage;
            InvalidSettings();
        }

        /// <summary>
        /// Populates and binds the datasource to the grid.
        /// </summary>
        /// <param name="RestoreDisks">Data source</param>
        public void SetData(BindingList<GridPhysicalDisk> RestoreDisks)
        {
            // Cleanup runs before the null check, so a null source still clears the previous
            // selections and dropdown items.
            CleanupOldData();

            if (RestoreDisks == null)
            {
                return;
            }

            label2.Visible = false;
            // Detaching before attaching keeps exactly one InitializeRow subscription across
            // repeated SetData calls. The handler has to be in place before DataSource is set,
            // because binding creates the rows.
            gridOptions.InitializeRow -= new InitializeRowEventHandler(gridOptions_InitializeRow);
            gridOptions.InitializeRow += new InitializeRowEventHandler(gridOptions_InitializeRow);
            gridOptions.BeginUpdate();

            gridOptions.DataSource = RestoreDisks;

            // Get away with the auto-expand
            gridOptions.DisplayLayout.AutoFitStyle = AutoFitStyle.None;
            // Hide the tip window for cells
            gridOptions.DisplayLayout.Override.TipStyleCell = Infragistics.Win.UltraWinGrid.TipStyle.Hide;

            // Every column is hidden first, so only the four set up below are shown, in positions
            // 0 to 3.
            gridOptions.HideAllColumnsInAllBands();
            gridOptions.SetupColumn(DiskBand, "Number", ixleVanCommonStrings.Disk, 50, 0);
            gridOptions.SetupColumn(DiskBand, "Name", ixleVanCommonStrings.DiskName, 180, 1);
            gridOptions.SetupColumn(DiskBand, "SizeinGB", ixleVanCommonStrings.OriginalSizeGB, 110, 2);
            gridOptions.SetupColumn(DiskBand, "RestoreDisk", ixleVanCommonStrings.RestoreToDisk, 145, 3);

            UltraGridBand band = gridOptions.DisplayLayout.Bands[DiskBand];
            band.ColHeadersVisible = true;

            band.Override.HeaderPlacement = HeaderPlacement.FixedOnTop;
            band.Override.RowAppearance.BackColor = Color.LightCyan;
            band.Override.RowAlternateAppearance.BackColor = Color.LightCyan;

            // Only RestoreDisk is editable, as a dropdown list whose button is always visible; the
            // other cells keep the designer's row-select click action.
            band.Columns["RestoreDisk"].CellClickAction = CellClickAction.Edit;
            band.Columns["RestoreDisk"].CellAppearance.ForeColor = Color.Gray;
            band.Columns["RestoreDisk"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            band.Columns["RestoreDisk"].ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            band.Columns["RestoreDisk"].ButtonDisplayStyle = ButtonDisplayStyle.Always;

            gridOptions.DataBind();

            gridOptions.CellChange -= new CellEventHandler(gridOptions_CellChange);
            gridOptions.CellChange += new CellEventHandler(gridOptions_CellChange);

            gridOptions.MouseMove -= new MouseEventHandler(gridOptions_MouseMove);
            gridOptions.MouseMove += new MouseEventHandler(gridOptions_MouseMove);

            gridOptions.AfterCellUpdate += new CellEventHandler(gridOptions_AfterCellUpdate);
            gridOptions.AfterCellUpdate -= new CellEventHandler(gridOptions_AfterCellUpdate);
            gridOptions.ExpandGridRows(true);
            gridOptions.SuppressGridContextMenu = true;
            gridOptions.SuppressHeaderContextMenu = true;
            gridOptions.EndUpdate();

            IsDisposing = false;
        }

        /// <summary>
        /// Builds a fresh map on every call from the current grid rows. Rows set to skip, rows
        /// whose disk has no entry in the presenter's SavePointDiskMap, and rows whose chosen disk
        /// fails GetRestoreDisk are left out. A restore disk already used as a value is not added
        /// again, so the map stays one-to-one.
        /// </summary>
        public Dictionary<FileMapEntry, PhysicalDiskDTO> GetDiskMap()
        {
            _diskMapping = new Dictionary<FileMapEntry, PhysicalDiskDTO>();
            // Reset together with the map because GetRestoreDisk treats any disk in this list as
            // taken.
            _restoredisks = new List<PhysicalDiskDTO>();
            foreach (GridPhysicalDisk psDisk in _presenter.GridList)
            {
                if (psDisk.RestoreDisk != Common.Constants.Constants.SKIP_THIS_DISK)
                {
                    FileMapEntry fileMap;
                    _presenter.SavePointDiskMap.TryGetValue(psDisk.Disk, out fileMap);
                    if (fileMap != null)
                    {
                        PhysicalDiskDTO rdisk = GetRestoreDisk(psDisk.RestoreDisks, psDisk.RestoreDisk, fileMap);

                        if (!_diskMapping.ContainsValue(rdisk) && rdisk != null)
                        {
                            _restoredisks.Add(rdisk);
                            _diskMapping.Add(fileMap, rdisk);
                        }
                    }
                }
            }
            return _diskMapping;
        }

        /// <summary>
        /// Returns the union, over all grid rows, of the current dropdown's restore disks that are
        /// at least as large in KB as that row's original disk, each listed once. For example,
        /// originals of 100 and 200 KB and restore disks of 150 and 80 KB give only the 150 KB
        /// disk, because 150 &gt;= 100.
        /// </summary>
        public List<PhysicalDiskDTO> CheckSize()
        {
            List<PhysicalDiskDTO> remainingDisks = new List<PhysicalDiskDTO>();
            foreach (UltraGridRow row in gridOptions.Rows)
            {
                foreach (UltraGridRow rdisk in cboRestoreToDisk.Rows)
                {
                    PhysicalDiskDTO restoreDisk = ((PhysicalRestoreDiskRow)rdisk.ListObject).PhysicalDiskDTO;
                    var originalDisk = ((GridPhysicalDisk)row.ListObject).Disk;
                    if (restoreDisk.SizeInKB >= (ulong)originalDisk.CapacityInKb)
                    {
                        if (!remainingDisks.Contains(((PhysicalRestoreDiskRow)rdisk.ListObject).PhysicalDiskDTO))
                        {
                            remainingDisks.Add(((PhysicalRestoreDiskRow)rdisk.ListObject).PhysicalDiskDTO);
                        }
                    }
                }
            }
            return remainingDisks;
        }

        public void ShowValidationErrors(Dictionary<Guid, List<ValidationError>> validationErrors)
        {
            // Stored for gridOptions_MouseMove, which looks up the message to show for a hovered
            // error icon.
            _validationErrors = validationErrors;
            ClearErrors();
            InvalidSettings();
            foreach (var err in validationErrors)
            {
                // Errors are keyed by the original disk's DiskId; errors for a disk with no grid
                // row are ignored.
                UltraGridRow row = gridOptions.Rows.FirstOrDefault(each => { return ((GridPhysicalDisk)each.ListObject).Disk.DiskId == err.Key; });
                if (row == null) continue;

                foreach (ValidationError each in err.Value)
                {
                    var image = Zalvitec.Windows.Forms.Properties.Resources.Exclamation16x16;
                    // A non-null Tag marks this image as an error icon, and the mouse handler
                    // shows a tooltip only over images tagged this way.
                    image.Tag = true;
                    row.Cells[each.ColumnKey].Appearance.ImageHAlign = Infragistics.Win.HAlign.Right;
                    row.Cells[each.ColumnKey].Appearance.Image = image;
                }
            }
        }

        private void ClearErrors()
        {
            foreach (UltraGridRow row in gridOptions.Rows)
            {
                // Only the RestoreDisk column is reset, although ShowValidationErrors places icons
                // on whatever column each error names.
                row.Cells["RestoreDisk"].Appearance.Image = null;
            }
        }

        private void CellChange(CellEventArgs e)
        {
            switch (e.Cell.Column.Key)
            {
                case "RestoreDisk":
                    GridPhysicalDisk originalDisk = (GridPhysicalDisk)e.Cell.Row.ListObject;
                    // The cell's value list is the dropdown built for this row by
                    // LoadRestoreDisks, so it becomes the current combo that CheckSize uses.
                    cboRestoreToDisk = (ComboBox)e.Cell.Row.Cells["RestoreDisk"].ValueList;
                    PhysicalDiskDTO dtoDisk = ((PhysicalRestoreDiskRow)cboRestoreToDisk.Rows[e.Cell.ValueList.SelectedItemIndex].ListObject).PhysicalDiskDTO;
                    // Refreshing fires InitializeRow with ReInitialize set, which that handler
                    // passes over, so the user's pick is not replaced by the automatic choice.
                    e.Cell.Row.Refresh(RefreshRow.FireInitializeRow);
                    cboRestoreToDisk.DataBind();
                    break;
            }
        }

        private void gridOptions_MouseMove(object sender, MouseEventArgs e)
        {
            // With no stored errors there is nothing to explain, so any tooltip is hidden right
            // away.
            if (_validationErrors == null || _validationErrors.Count == 0)
            {
                this._gridToolTip.Hide();
                return;
            }

            Infragistics.Win.UIElement element = this.gridOptions.DisplayLayout.UIElement.ElementFromPoint(e.Location);

            // Only images tagged by ShowValidationErrors count; other images in the grid, such as
            // dropdown buttons, hide the tooltip.
            if (element == null || !(element is Infragistics.Win.ImageUIElement) || ((Infragistics.Win.ImageUIElement)element).Image.Tag == null)
            {
                this._gridToolTip.Hide();
                return;
            }
            UltraGridCell cell = element.GetContext(typeof(UltraGridCell)) as UltraGridCell;
            if (cell != null)
            {
                GridPhysicalDisk myObj = cell.Row.ListObject as GridPhysicalDisk;
                if (myObj != null)
                {
                    KeyValuePair<Guid, List<ValidationError>> valError = _validationErrors.FirstOrDefault(each => each.Key == myObj.Disk.DiskId);

                    if (valError.Value != null)
                    {
                        ValidationError error = valError.Value.FirstOrDefault(each => each.ColumnKey == cell.Column.Key);

                        if (error != null)
                        {
                            this._gridToolTip.ToolTipText = error.ErrorMessage;
                            // The cell must still show its icon, because ClearErrors can remove
                            // icons while _validationErrors still holds the old entries.
                            if (cell.Appearance.Image != null)
                            {
                                this._gridToolTip.Show(cell.GetUIElement().Control.PointToScreen(e.Location));
                                return;
                            }
                        }
                    }
                }
            }
            this._gridToolTip.Hide();
        }

        private void gridOptions_CellChange(object sender, CellEventArgs e)
        {
            // Exiting edit mode commits the value and can raise grid events again, and the flag
            // keeps those from re-entering. Because the flag is still set during that commit,
            // AfterCellUpdate sees the edit as coming from the user.
            if (!cellChanging)
            {
                try
                {
                    cellChanging = true;
                    CellChange(e);
                    gridOptions.PerformAction(UltraGridAction.ExitEditMode);
                }
                finally
                {
                    cellChanging = false;
                }
            }
        }
        
        /// <summary>
        /// Event fires after a cell value is changed
        /// </summary>
        /// <param name="sender">grid</param>
        /// <param name="e">cell args</param>
        void gridOptions_AfterCellUpdate(object sender, CellEventArgs e)
        {
            object value = e.Cell.Value;
            if (cellChanging)
            {
                // Runs only for dropdown edits made by the user; values written by InitializeRow
                // arrive with cellChanging false and are not validated here.
                _presenter.ValidateData(gridOptions.DataSource as BindingList<GridPhysicalDisk>, value);
            }
        }

        /// <summary>
        /// Collects restore disks from the targetted restore host.
        /// </summary>
        /// <param name="sender">btnListDisks</param>
        /// <param name="e">EventArgs</param>
        private void btnListDisks_Click(object sender, EventArgs e)
        {
            errorProviderPhysicalDiskMappingDialog.Clear();
            // An invalid IP never reaches the presenter; the page marks its errors and disables
            // Next instead.
            if (_presenter.IsValidIP(txtrestoreIP.Text))
            {
                GetRestoreDiskList();
            }
            else
            {
                ValidateSettings();
                InvalidSettings();
            }                 
        }

        /// <summary>
        /// InitializeRow event of the grid.
        /// </summary>
        /// <param name="sender">Grid</param>
        /// <param name="e">InitializeRowEventArgs</param>
        private void gridOptions_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // Automatic selection runs only on a row's first initialisation. Refreshes triggered
            // by CellChange arrive with ReInitialize set and keep the user's choice.
            if ((e.Row.ListObject is GridPhysicalDisk) && (!e.ReInitialize))
            {
                GridPhysicalDisk disk = (GridPhysicalDisk)e.Row.ListObject;

                if (disk.Disk != null)
                {
                    LoadRestoreDisks(disk.RestoreDisks, e.Row.Cells["RestoreDisk"]);

                    // Each pass first points the cell at the skip entry, so if no candidate
                    // qualifies the row ends on skip.
                    foreach (UltraGridRow row in cboRestoreToDisk.Rows)
                    {
                        foreach (UltraGridRow primaryRow in cboRestoreToDisk.Rows.Where(primaryRow => ((PhysicalRestoreDiskRow)primaryRow.ListObject).DiskName == Common.Constants.Constants.SKIP_THIS_DISK))
                        {
                            cboRestoreToDisk.SelectedRow = primaryRow;
                            primaryRow.Selected = true;
                            e.Row.Cells["RestoreDisk"].Value = ((PhysicalRestoreDiskRow)primaryRow.ListObject).DiskName;
                            e.Row.Cells["RestoreDisk"].ToolTipText = ((PhysicalRestoreDiskRow)primaryRow.ListObject).DiskName;
                        }
                        // The first candidate in sorted order is taken when its size in KB equals
                        // the original disk's capacity exactly and it is not already recorded. For
                        // example, with two 50 GB originals and restore disks Hard Disk 1 and Hard
                        // Disk 2 both of 50 GB, row one gets Hard Disk 1 and row two gets Hard
                        // Disk 2, because Hard Disk 1's name is already in _rdiskNames.
                        if (!_presenter.IsEdit)
                        {
                            if ((_selectedDisks.Contains((PhysicalRestoreDiskRow)row.ListObject)
                            && ((PhysicalRestoreDiskRow)row.ListObject).DiskName != Common.Constants.Constants.SKIP_THIS_DISK)
                            || (long)((PhysicalRestoreDiskRow)row.ListObject).PhysicalDiskDTO.SizeInKB != disk.Disk.CapacityInKb
                            || _rdiskNames.Contains(((PhysicalRestoreDiskRow)row.ListObject).PhysicalDiskDTO.Name))
                            continue;
                            cboRestoreToDisk.SelectedRow = row;
                            row.Selected = true;
                            e.Row.Cells["RestoreDisk"].Value = ((PhysicalRestoreDiskRow)row.ListObject).DiskName;
                            e.Row.Cells["RestoreDisk"].ToolTipText = ((PhysicalRestoreDiskRow)row.ListObject).DiskName;
                            _selectedDisks.Add((PhysicalRestoreDiskRow)row.ListObject);
                            _rdiskNames.Add(((PhysicalRestoreDiskRow)row.ListObject).PhysicalDiskDTO.Name);
                            break;
                        }
                        else
                        {
                            // In edit mode a candidate is taken only if a saved mapping targets a
                            // disk with the same DeviceFile, the size matches exactly and the disk
                            // is not yet recorded, so earlier choices come back.
                            var distinctDiskMapping = _diskMapping.Where(editMap => !_selectedDisks.Contains((PhysicalRestoreDiskRow)row.ListObject) || ((PhysicalRestoreDiskRow)row.ListObject).DiskName == Common.Constants.Constants.SKIP_THIS_DISK)
                                                                .Where(editMap => (long)((PhysicalRestoreDiskRow)row.ListObject).PhysicalDiskDTO.SizeInKB == disk.Disk.CapacityInKb)
                                                                .Where(editMap => ((PhysicalRestoreDiskRow)row.ListObject).DeviceFile == editMap.Value.DeviceFile)
                                                                .Where(editMap => !_rdiskNames.Contains(((PhysicalRestoreDiskRow)row.ListObject).PhysicalDiskDTO.Name));
                            if (distinctDiskMapping.Any())
                            {
                                cboRestoreToDisk.SelectedRow = row;
                                row.Selected = true;
                                e.Row.Cells["RestoreDisk"].Value = ((PhysicalRestoreDiskRow)row.ListObject).DiskName;
                                e.Row.Cells["RestoreDisk"].ToolTipText = ((PhysicalRestoreDiskRow)row.ListObject).DiskName;
                                _selectedDisks.Add((PhysicalRestoreDiskRow)row.ListObject);
                                _rdiskNames.Add(((PhysicalRestoreDiskRow)row.ListObject).PhysicalDiskDTO.Name);
                                break;
                            }
                        }
                    }
                }
            }
            // Validation runs once per new row and only outside edit mode, so loading a saved
            // mapping does not raise errors before the user changes anything.
            if (e.ReInitialize == false && _presenter.IsEdit == false)
            _presenter.ValidateData(gridOptions.DataSource as BindingList<GridPhysicalDisk>, null);
        }

        /// <summary>
        /// Returns the first disk whose name matches and that is not yet in _restoredisks, provided
        /// it holds the original in whole MiB. KB &gt;&gt; 10 and bytes &gt;&gt; 20 both give MiB
        /// with the remainder cut off, so 10485760 KB (10240) fits an original of 10737418240 bytes
        /// (10240).
        /// </summary>
        private PhysicalDiskDTO GetRestoreDisk(List<PhysicalDiskDTO> restorediskList, string restoreDiskName, FileMapEntry fileMap)
        {
            foreach (PhysicalDiskDTO rdisk in restorediskList)
            {
                if (rdisk.Name == restoreDiskName)
                {
                    if (((Convert.ToDecimal(rdisk.SizeInKB >> 10)) >= (Convert.ToDecimal(fileMap.OriginalSizeInBytes >> 20))) && (!_restoredisks.Contains(rdisk)))
                    {
                        return rdisk;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// List of restore disks to bind with the combo box.
        /// </summary>
        /// <param name="restoredisks">List of restore disks</param>
        /// <param name="cell">necessary to bind the combobox</param>
        private void LoadRestoreDisks(List<PhysicalDiskDTO> restoredisks, UltraGridCell cell)
        {
            // Tracks IDs so a disk listed twice by the restore machine appears once in the
            // dropdown.
            List<Guid> ids = new List<Guid>();
            List<PhysicalRestoreDiskRow> rData = new List<PhysicalRestoreDiskRow>();
            PhysicalDiskDTO skipableDisk = new PhysicalDiskDTO();
            skipableDisk.Name = Common.Constants.Constants.SKIP_THIS_DISK;

            if (restoredisks != null)
            {
                int hdnum = 1;
                foreach (PhysicalDiskDTO rdisk in restoredisks)
                {
                    if (!ids.Exists(id => id == (rdisk).ID))
			        {
				        ids.Add(rdisk.ID);
                        // Names are assigned in incoming list order: the first distinct disk
                        // becomes Hard Disk 1, the next Hard Disk 2, and so on. GetDiskMap later
                        // matches the grid's RestoreDisk value against these names.
                        rdisk.Name = "Hard Disk " + hdnum++;
                        rData.Add(new PhysicalRestoreDiskRow(rdisk));
			        }
                }
                rData.Sort((PhysicalRestoreDiskRow d1, PhysicalRestoreDiskRow d2) => { return d1.DiskName.CompareTo(d2.DiskName); });
            }
            // The skip entry is added after sorting, so it always sits last in the list; its DTO
            // has no size set beyond the default.
            rData.Add(new PhysicalRestoreDiskRow(skipableDisk));
            // Each grid row gets its own new combo as its value list, replacing the field's
            // earlier instance.
            this.cboRestoreToDisk = new ComboBox() { DataSource = rData };
            cboRestoreToDisk.ApplyColumnHeaders(typeof(PhysicalRestoreDiskRow), DiskBand);
            cell.ValueList = cboRestoreToDisk;
            cboRestoreToDisk.DataBind();
        }

        /// <summary>
        /// Designer-generated layout: the IP label, text box and Map Disks button on a top panel;
        /// the grid and the overlapping message label inside a group box; and a combo that is
        /// replaced at runtime by LoadRestoreDisks.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PhysicalDiskMappingView));
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtrestoreIP = new Zalvitec.Windows.Forms.Controls.TextBox(this.components);
            this.btnListDisks = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.gridOptions = new Zalvitec.Windows.Forms.Controls.Grid(this.components);
            this.groupBox1 = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.label2 = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.cboRestoreToDisk = new ComboBox(this.components);
            this.errorProviderPhysicalDiskMappingDialog = new Zalvitec.ixleVan.Client.Common.UserControls.ErrorProvider(this.components);
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtrestoreIP)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboRestoreToDisk)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderPhysicalDiskMappingDialog)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.panel1.Controls.Add(this.txtrestoreIP);
            this.panel1.Controls.Add(this.btnListDisks);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(634, 29);
            this.panel1.TabIndex = 14;
            // 
            // txtrestoreIP
            // 
            this.txtrestoreIP.Location = new System.Drawing.Point(151, 4);
            this.txtrestoreIP.Margin = new System.Windows.Forms.Padding(2);
            this.txtrestoreIP.Name = "txtrestoreIP";
            appearance1.ForeColor = System.Drawing.Color.Silver;
            this.txtrestoreIP.NullTextAppearance = appearance1;
            this.txtrestoreIP.ShowInkButton = Infragistics.Win.ShowInkButton.Never;
            this.txtrestoreIP.Size = new System.Drawing.Size(99, 21);
            this.txtrestoreIP.TabIndex = 18;
            // 
            // btnListDisks
            // 
            this.btnListDisks.Location = new System.Drawing.Point(275, 3);
            this.btnListDisks.Name = "btnListDisks";
            this.btnListDisks.Size = new System.Drawing.Size(98, 23);
            this.btnListDisks.TabIndex = 17;
            this.btnListDisks.Text = "Map Disks";
            this.btnListDisks.UseVisualStyleBackColor = true;
            this.btnListDisks.Click += new System.EventHandler(this.btnListDisks_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 8);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(142, 13);
            this.label1.TabIndex = 14;
            this.label1.Text = "Restore Machine IP Address";
            // 
            // gridOptions
            // 
            this.gridOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance2.BackColor = System.Drawing.SystemColors.Window;
            appearance2.BorderColor = System.Drawing.Color.Silver;
            this.gridOptions.DisplayLayout.Appearance = appearance2;
            this.gridOptions.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            this.gridOptions.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridOptions.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance3.BackColor = System.Drawing.Color.White;
            appearance3.BackColor2 = System.Drawing.Color.Lavender;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance3.BorderColor = System.Drawing.Color.Blue;
            this.gridOptions.DisplayLayout.GroupByBox.Appearance = appearance3;
            appearance4.BackColor = System.Drawing.Color.White;
            appearance4.BackColor2 = System.Drawing.Color.Lavender;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance4.BorderColor = System.Drawing.Color.Blue;
            this.gridOptions.DisplayLayout.GroupByBox.BandLabelAppearance = appearance4;
            this.gridOptions.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.gridOptions.DisplayLayout.GroupByBox.Hidden = true;
            appearance5.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            this.gridOptions.DisplayLayout.GroupByBox.PromptAppearance = appearance5;
            this.gridOptions.DisplayLayout.InterBandSpacing = 0;
            this.gridOptions.DisplayLayout.MaxColScrollRegions = 1;
            this.gridOptions.DisplayLayout.MaxRowScrollRegions = 1;
            this.gridOptions.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridOptions.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridOptions.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance6.BackColor = System.Drawing.SystemColors.Window;
            this.gridOptions.DisplayLayout.Override.CardAreaAppearance = appearance6;
            appearance7.BorderColor = System.Drawing.Color.Silver;
            appearance7.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridOptions.DisplayLayout.Override.CellAppearance = appearance7;
            this.gridOptions.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.gridOptions.DisplayLayout.Override.CellPadding = 0;
            appearance8.BackColor = System.Drawing.Color.White;
            appearance8.BackColor2 = System.Drawing.Color.Lavender;
            appearance8.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance8.BorderColor = System.Drawing.Color.Blue;
            this.gridOptions.DisplayLayout.Override.GroupByRowAppearance = appearance8;
            appearance9.TextHAlignAsString = "Left";
            this.gridOptions.DisplayLayout.Override.HeaderAppearance = appearance9;
            this.gridOptions.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridOptions.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance10.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridOptions.DisplayLayout.Override.RowAlternateAppearance = appearance10;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.gridOptions.DisplayLayout.Override.RowAppearance = appearance11;
            this.gridOptions.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridOptions.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.gridOptions.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridOptions.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridOptions.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridOptions.Location = new System.Drawing.Point(6, 6);
            this.gridOptions.Name = "gridOptions";
            this.gridOptions.Size = new System.Drawing.Size(622, 414);
            this.gridOptions.TabIndex = 15;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.gridOptions);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 29);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(634, 426);
            this.groupBox1.TabIndex = 16;
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Location = new System.Drawing.Point(6, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(622, 414);
            this.label2.TabIndex = 16;
            this.label2.Text = "label2";
            // 
            // cboRestoreToDisk
            // 
            this.cboRestoreToDisk.CheckedListSettings.CheckStateMember = "";
            this.cboRestoreToDisk.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cboRestoreToDisk.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.cboRestoreToDisk.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cboRestoreToDisk.DisplayLayout.MaxColScrollRegions = 1;
            this.cboRestoreToDisk.DisplayLayout.MaxRowScrollRegions = 1;
            this.cboRestoreToDisk.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cboRestoreToDisk.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cboRestoreToDisk.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cboRestoreToDisk.DisplayLayout.Override.CellPadding = 0;
            this.cboRestoreToDisk.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cboRestoreToDisk.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.cboRestoreToDisk.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.cboRestoreToDisk.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cboRestoreToDisk.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cboRestoreToDisk.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cboRestoreToDisk.HideKeyColumn = true;
            this.cboRestoreToDisk.Location = new System.Drawing.Point(460, 67);
            this.cboRestoreToDisk.Name = "cboRestoreToDisk";
            this.cboRestoreToDisk.PreferredDropDownSize = new System.Drawing.Size(0, 0);
            this.cboRestoreToDisk.SelectFirstRowByDefault = true;
            this.cboRestoreToDisk.ShowColumnHeaders = false;
            this.cboRestoreToDisk.Size = new System.Drawing.Size(100, 22);
            this.cboRestoreToDisk.TabIndex = 17;
            // 
            // errorProviderPhysicalDiskMappingDialog
            // 
            this.errorProviderPhysicalDiskMappingDialog.BlinkStyle = System.Windows.Forms.ErrorBlinkStyle.NeverBlink;
            this.errorProviderPhysicalDiskMappingDialog.ContainerControl = this;
            this.errorProviderPhysicalDiskMappingDialog.Icon = ((System.Drawing.Icon)(resources.GetObject("errorProviderPhysicalDiskMappingDialog.Icon")));
            // 
            // PhysicalDiskMappingView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel1);
            this.Name = "PhysicalDiskMappingView";
            this.Size = new System.Drawing.Size(634, 455);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtrestoreIP)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cboRestoreToDisk)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.errorProviderPhysicalDiskMappingDialog)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
