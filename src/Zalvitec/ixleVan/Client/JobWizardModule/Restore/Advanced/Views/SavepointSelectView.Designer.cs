using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Advanced.Presenters;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Items;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.Windows.Forms.Wizard;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Advanced.Views
{
    [SmartPart]
    public class SavepointSelectView : WizardPage
    {
        private const string NameString = "Name";
        private const string RepositoryNameString = "RepositoryName";
        private const string CheckString = "Check";
        private const string RepositoryString = "Repository";
        private const string OriginalString = "Original";
        private const string SpaceSavingTechTypeIDString = "SpaceSavingTechTypeID";
        private const string StartedString = "Started";
        private const string RemoveString = "Remove";

        private SavepointSelectView_Presenter _presenter = null;
        private ContextMenu _menu;
        private Timer timer = new Timer();

        private Wizard WizardContainer;

        string INCLUDE_ALL = ixleVanCommonStrings.All;
        string THIRTY_DAYS = ixleVanCommonStrings.ThirtyDays;
        string SIXTY_DAYS = ixleVanCommonStrings.SixtyDays;
        string NINETY_DAYS = ixleVanCommonStrings.NinetyDays;

        internal DateTime? startDate;

        public SavepointSelectView()
        {
            InitializeComponent();

            ShowFromNext += new EventHandler(ShowView);
            ShowFromBack += new EventHandler(ShowView);
            CloseFromNext += new PageEventHandler(CloseView);
            CloseFromBack += new PageEventHandler(CloseView);
            CloseFromCancel += new PageEventHandler(CloseViewFromCancel);
            this.Load += new EventHandler(ViewLoad);

            tbVMNameFilter.KeyUp += new KeyEventHandler(tbVMNameFilter_KeyUp);
            timer.Interval = 1000;
            timer.Tick += new EventHandler(timer_Tick);

            _menu = new ContextMenu();
            _menu.MenuItems.Add(RemoveString, new EventHandler(ContextMenu_RemoveClicked));

            cboDateRange.Items.Add(INCLUDE_ALL);
            cboDateRange.Items.Add(THIRTY_DAYS);
            cboDateRange.Items.Add(SIXTY_DAYS);
            cboDateRange.Items.Add(NINETY_DAYS);
            cboDateRange.DropDownStyle = ComboBoxStyle.DropDownList;
            cboDateRange.SelectedIndex = 1;

            gridSelected.BeginUpdate();
            gridSelected.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            gridSelected.DataSource = new System.ComponentModel.BindingList<GridSavepoint>();
            gridSelected.ApplyColumnHeaders(typeof(GridSavepoint));
            gridSelected.MouseDown += new MouseEventHandler(gridSelected_MouseDown);
            gridSelected.SuppressGridContextMenu = true;
            gridSelected.SuppressHeaderContextMenu = true;
            gridSelected.EndUpdate();
            gridSelected.SuppressHeaderContextMenu = true;

            label2.Text = ixleVanCommonStrings.DateRange;
            label1.Text = ixleVanCommonStrings.FilterByVMName;
            groupBox1.Text = ixleVanCommonStrings.AvailableSavepoints;
            groupBox2.Text = ixleVanCommonStrings.SelectedSavepoints;

            this.AccessibleDescription = ixleVanCommonStrings.JobWizardSavepointSelectionDescription;
            this.AccessibleName = ixleVanCommonStrings.JobWizardSavepointSelectionName;
        }

        [CreateNew]
        public SavepointSelectView_Presenter Presenter { set { _presenter = value; _presenter.View = this; } }

        internal List<GridSavepoint> SelectedSavepoints
        {
            get { return gridSelected.DataSource as List<GridSavepoint> ?? new List<GridSavepoint>(); }
        }

        #region View Events

        private void ShowView(object sender, EventArgs e)
        {
            WizardContainer = sender as Wizard;

            _presenter.GetJobTemplate();
            _presenter.InitializeView();
        }

        private void CloseView(object sender, PageEventArgs e)
        {
            DisplayErrorMessage(string.Empty);
            _presenter.UpdateModel();
        }

        private void CloseViewFromCancel(object sender, PageEventArgs e)
        {
            DisplayErrorMessage(string.Empty);
        }

        private void ViewLoad(object sender, EventArgs e)
        {
            ResetView();
            _presenter.ClearFullSavepointCache();
        }

        #endregion

        #region WizardPage Implementation

        public void InvalidSettings()
        {
            WizardContainer.NextEnabled = false;
        }

        public void ValidSettings()
        {
            WizardContainer.NextEnabled = true;
        }

        public void ResetView()
        {
            this.tbVMNameFilter.Text = string.Empty;
        }

        #endregion

        #region Helpers

        internal void DisplayErrorMessage(string errorText)
        {
            IJobWizardModuleShellView shell = (IJobWizardModuleShellView)WizardContainer.ParentForm;
            shell.ShowWizardMessage = errorText != string.Empty;
            shell.WizardMessage = errorText;
        }

        void timer_Tick(object sender, EventArgs e)
        {
            timer.Enabled = false;
            FilterGridByVM();
        }

        void tbVMNameFilter_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.LButton || e.KeyData == Keys.RButton || e.KeyData == Keys.Alt || e.KeyData == Keys.Tab)
            {
                //do nothing
            }
            else if (e.KeyData == Keys.Return)
            {
                e.Handled = true;
                timer_Tick(sender, e);
                return;
            }
            else
            {
                if (timer.Enabled)
                {
                    timer.Enabled = false;
                }
                timer.Start();
            }
        }

        private void FilterGridByVM()
        {
            FilterGridByDate(cboDateRange.SelectedItem.ToString(), tbVMNameFilter.Text.Trim());
        }

        internal void UpdateVMFilter(string filter)
        {
            tbVMNameFilter.Text = filter;
        }

        void cboDateRange_SelectionChangeCommitted(object sender, EventArgs e)
        {
            FilterGridByDate(cboDateRange.SelectedItem.ToString(), tbVMNameFilter.Text.Trim());
        }

        private void FilterGridByDate(string range, string vmFilter)
        {
            startDate = DateTime.Now;
            if (range == INCLUDE_ALL)
            {
                startDate = null;
            }
            if (range == THIRTY_DAYS)
            {
                startDate = DateTime.Now.AddDays(-30);
            }
            if (range == SIXTY_DAYS)
            {
                startDate = DateTime.Now.AddDays(-60);
            }
            if (range == NINETY_DAYS)
            {
                startDate = DateTime.Now.AddDays(-90);
            }

            var filteredByVM = _presenter.GetDataFilteredByVM(tbVMNameFilter.Text.Trim());
            var filteredByVMAndDate = _presenter.GetDataFilteredByDate(startDate, filteredByVM);
            SetData(filteredByVMAndDate, null);

            UpdateSavepoints(filteredByVMAndDate, null);
        }

        private void SetDateFilter(int? dateCombo)
        {
            if (dateCombo.HasValue)
            {
                switch (dateCombo.Value)
                {
                    case 0: { cboDateRange.SelectedIndex = 0; break; }
                    case 30: { cboDateRange.SelectedIndex = 1; break; }
                    case 60: { cboDateRange.SelectedIndex = 2; break; }
                    case 90: { cboDateRange.SelectedIndex = 3; break; }
                    default: { break; }
                }
            }
        }

        void gridSelected_MouseDown(object sender, MouseEventArgs e)
        {
            Point pt = new Point(e.X, e.Y);

            UIElement uie = ((UltraGrid)sender).DisplayLayout.UIElement.ElementFromPoint(pt);
            UltraGridCell cell = uie.GetContext(typeof(UltraGridCell)) as UltraGridCell;
            if (cell != null)
            {
                if (e.Button == MouseButtons.Right)
                {
                    DeselectSiblings(cell.Row);
                    cell.Row.Selected = true;
                    cell.Row.Activated = true;
                    _menu.Show(gridSelected, pt);
                }
                else
                {
                    cell.Row.Selected = true;
                }
            }
        }

        private void DeselectSiblings(UltraGridRow row)
        {
            var rows = row.ParentCollection;
            foreach (UltraGridRow r in rows)
            {
                if (r != row)
                {
                    r.Selected = false;
                    r.Activated = false;
                }
            }
        }

        void ContextMenu_RemoveClicked(object sender, EventArgs e)
        {
            GridSavepoint gs = gridSelected.ActiveRow.ListObject as GridSavepoint;
            CheckSavepoint(gs.DTO.ID, false);
            RefreshSelected(gs.DTO.ID);
        }

        private void UncheckAllSavePoints()
        {
            foreach (UltraGridRow r in gridSavepoints.Rows)
            {
                if (r != null && r.ChildBands != null)
                {
                    foreach (UltraGridChildBand childBand in r.ChildBands)
                    {
                        foreach (UltraGridRow row in childBand.Rows)
                        {
                            if (row.ListObject is GridRootSavepoint)
                            {
                                var g = row.ListObject as GridRootSavepoint;
                                var cell = row.Cells[CheckString];
                                if ((bool)cell.Value)
                                {
                                    cell.Value = false;
                                    g.Check = false;
                                }
                            }
                            if (row.ChildBands != null && row.ChildBands.Count > 0)
                            {
                                foreach (UltraGridRow savePointRow in row.ChildBands[0].Rows)
                                {
                                    if (savePointRow.ListObject is GridSavepoint)
                                    {
                                        var g = savePointRow.ListObject as GridSavepoint;
                                        var cell = savePointRow.Cells[CheckString];
                                        if ((bool)cell.Value)
                                        {
                                            cell.Value = false;
                                            g.Check = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void UnselectAllSavePoints(Boolean onlyphysical)
        {
            foreach (UltraGridRow r in gridSavepoints.Rows)
            {
                if (r != null)
                {
                    if (r.ChildBands != null)
                    {
                        foreach (UltraGridChildBand childBand in r.ChildBands)
                        {
                            foreach (UltraGridRow row in childBand.Rows)
                            {
                                if (row.ListObject is GridRootSavepoint)
                                {
                                    if (onlyphysical) //only the physical servers are greyed out
                                    {
                                        var g = row.ListObject as GridRootSavepoint;
                                        if (g.DTO is PhysicalSavePointDTO)
                                        {
                                            var cell = row.Cells[CheckString];
                                            if (!(bool)cell.Value)
                                            {
                                                row.Appearance.BackColor = Color.LightGray;
                                                row.Appearance.AlphaLevel = 75;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        var cell = row.Cells[CheckString];
                                        if (!(bool)cell.Value)
                                        {
                                            row.Appearance.BackColor = Color.LightGray;
                                            row.Appearance.AlphaLevel = 75;
                                        }
                                    }
                                }
                                if (row.ChildBands != null && row.ChildBands.Count > 0)
                                {
                                    foreach (UltraGridRow r2 in row.ChildBands[0].Rows)
                                    {
                                        if (r2.ListObject is GridSavepoint)
                                        {
                                            if (onlyphysical) //only the physical servers are greyed out
                                            {
                                                var g = r2.ListObject as GridSavepoint;
                                                if (g.DTO is PhysicalSavePointDTO)
                                                {
                                                    var cell = r2.Cells[CheckString];
                                                    if (!(bool)cell.Value)
                                                    {
                                                        r2.Appearance.BackColor = Color.LightGray;
                                                        r2.Appearance.AlphaLevel = 75;
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                var cell = r2.Cells[CheckString];
                                                if (!(bool)cell.Value)
                                                {
                                                    r2.Appearance.BackColor = Color.LightGray;
                                                    r2.Appearance.AlphaLevel = 75;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        private void CheckSavepoint(Guid savepointGuid, bool check)
        {
            bool found = false;
            foreach (UltraGridRow r in gridSavepoints.Rows)
            {
                if (found) break;
                if (r.ChildBands == null) continue;
                foreach (UltraGridChildBand childBand in r.ChildBands)
                {
                    if (found) break;
                    foreach (UltraGridRow row in childBand.Rows)
                    {
                        if (row.ListObject is GridRootSavepoint)
                        {
                            var g = row.ListObject as GridRootSavepoint;
                            var cell = row.Cells[CheckString];
                            if (g.DTO.ID == savepointGuid && (bool)cell.Value != check)
                            {
                                cell.Value = check;
                                g.Check = check;
                                if (check)
                                    _presenter.AddFullSavepoint(g.DTO);
                                found = true;
                                break;
                            }
                        }

                        if (row.ChildBands != null && row.ChildBands.Count > 0)
                        {
                            foreach (UltraGridRow r2 in row.ChildBands[0].Rows)
                            {
                                if (r2.ListObject is GridSavepoint)
                                {
                                    var g = r2.ListObject as GridSavepoint;
                                    var cell = r2.Cells[CheckString];
                                    if (g.DTO.ID == savepointGuid && (bool)cell.Value != check)
                                    {
                                        cell.Value = check;
                                        g.Check = check;
                                        if (check)
                                            _presenter.AddFullSavepoint(g.DTO);
                                        found = true;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        public void SetData(System.ComponentModel.BindingList<GridVM> root, int? dateCombo)
        {
            if (root == null)
            {
                return;
            }
            if (root.Count > 0)
            {
                gridSavepoints.CellChange -= new CellEventHandler(gridSavepoints_CellChange);
                gridSavepoints.KeyDown -= new KeyEventHandler(gridSavepoints_KeyDown);

                gridSavepoints.BeginUpdate();

                gridSavepoints.DisplayLayout.MaxBandDepth = 3;
                gridSavepoints.DataSource = root;

                gridSavepoints.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.None;

                gridSavepoints.HideAllColumnsInAllBands();

                gridSavepoints.SetupColumn(0, NameString, ixleVanCommonStrings.VirtualMachine, 140, 0);
                gridSavepoints.SetupColumn(0, RepositoryNameString, ixleVanCommonStrings.Repository, 150, 1);

                gridSavepoints.SetupColumn(1, CheckString, "", 40, 0);
                gridSavepoints.SetupColumn(1, RepositoryString, ixleVanCommonStrings.SavepointName, 100, 1);
                gridSavepoints.SetupColumn(1, OriginalString, ixleVanCommonStrings.SizeMB, 80, 2);
                gridSavepoints.SetupColumn(1, SpaceSavingTechTypeIDString, ixleVanCommonStrings.Type, 80, 3);
                gridSavepoints.SetupColumn(1, StartedString, "", 130, 4, HAlign.Default, ColumnFormatType.DateTime, "", true);
                gridSavepoints.DisplayLayout.Bands[1].Columns[CheckString].CellClickAction = CellClickAction.Edit;
                gridSavepoints.DisplayLayout.Bands[1].SortedColumns.Add(StartedString, false);

                gridSavepoints.SetupColumn(2, CheckString, "", 40, 0);
                gridSavepoints.SetupColumn(2, RepositoryString, ixleVanCommonStrings.SavepointName, 100, 1);
                gridSavepoints.SetupColumn(2, OriginalString, ixleVanCommonStrings.SizeMB, 80, 2);
                gridSavepoints.SetupColumn(2, SpaceSavingTechTypeIDString, ixleVanCommonStrings.Type, 80, 3);
                gridSavepoints.SetupColumn(2, StartedString, "", 130, 4, HAlign.Default, ColumnFormatType.DateTime, "", true);
                gridSavepoints.DisplayLayout.Bands[2].Columns[CheckString].CellClickAction = CellClickAction.Edit;
                gridSavepoints.DisplayLayout.Bands[2].SortedColumns.Add(StartedString, false);

                UltraGridBand band0 = gridSavepoints.DisplayLayout.Bands[0];
                band0.ColHeadersVisible = true;
                band0.Override.HeaderPlacement = HeaderPlacement.FixedOnTop;
                band0.Override.RowAppearance.BackColor = System.Drawing.Color.LightCyan;
                band0.Override.RowAlternateAppearance.BackColor = System.Drawing.Color.LightCyan;

                gridSavepoints.DisplayLayout.Bands[1].ColHeadersVisible = false;
                gridSavepoints.DisplayLayout.Bands[2].ColHeadersVisible = false;

                this.gridSavepoints.Enabled = true;

                gridSavepoints.ExpandGridRows(true);

                gridSavepoints.SuppressGridContextMenu = true;
                gridSavepoints.SuppressHeaderContextMenu = true;

                gridSavepoints.EndUpdate();


                gridSavepoints.CellChange += new CellEventHandler(gridSavepoints_CellChange);
                gridSavepoints.KeyDown += new KeyEventHandler(gridSavepoints_KeyDown);


                gridSavepoints.SuppressHeaderContextMenu = true;
            }
            else
            {
                gridSavepoints.BeginUpdate();

                List<string> data = new List<string>();
                data.Add(ixleVanCommonStrings.JobWizardSavepointSelectionNoSavepointsFound);

                gridSavepoints.DisplayLayout.MaxBandDepth = 3;
                gridSavepoints.DataSource = data;
                gridSavepoints.DisplayLayout.Bands[0].ColHeadersVisible = false;

                gridSavepoints.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;

                this.gridSavepoints.Enabled = false;
                gridSavepoints.SuppressGridContextMenu = true;
                gridSavepoints.SuppressHeaderContextMenu = true;

                gridSavepoints.EndUpdate();
            }
            if(dateCombo != null)
                SetDateFilter((int)dateCombo);
            cboDateRange.SelectionChangeCommitted -= new EventHandler(cboDateRange_SelectionChangeCommitted);
            cboDateRange.SelectionChangeCommitted += new EventHandler(cboDateRange_SelectionChangeCommitted);
        }

        private void SetSelectedData(List<GridSavepoint> list)
        {
            gridSelected.BeginUpdate();

            gridSelected.DataSource = list;

            gridSelected.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            gridSelected.HideAllColumnsInAllBands();

            gridSelected.SetupColumn(0, NameString, ixleVanCommonStrings.Machine, 140, 0);
            gridSelected.SetupColumn(0, OriginalString, ixleVanCommonStrings.SizeMB, 80, 1);
            gridSelected.SetupColumn(0, StartedString, ixleVanCommonStrings.CreatedOn, 130, 2);
            gridSelected.SetupColumn(0, SpaceSavingTechTypeIDString, ixleVanCommonStrings.Type, 80, 3);
            gridSelected.SetupColumn(0, RepositoryString, ixleVanCommonStrings.SourceHost, 150, 4);

            gridSelected.EndUpdate();

            _presenter.ValidateData(list);
        }

        void gridSavepoints_CellChange(object sender, CellEventArgs e)
        {
            if (e.Cell.Column.Key == "Check")
            {
                GridSavepoint f = e.Cell.Row.ListObject as GridSavepoint;
                if (f.Check != bool.Parse(e.Cell.Text))
                {
                    f.Check = bool.Parse(e.Cell.Text);
                    if (!f.Check)
                        RefreshSelected(f.DTO.ID);
                    else
                        RefreshSelected(null);
                }
            }
        }

        void gridSavepoints_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Space && !e.Handled)
            {
                UltraGridRow row = ((Grid)sender).ActiveRow;
                GridSavepoint savepoint = row != null ? row.ListObject as GridSavepoint : null;
                if (savepoint != null)
                {
                    CheckSavepoint(savepoint.DTO.ID, !savepoint.Check);
                    if (!savepoint.Check)
                        RefreshSelected(savepoint.DTO.ID);
                    else
                        RefreshSelected(null);
                }
                e.Handled = true;
            }
            if (e.KeyData == Keys.Delete)
            {
                e.SuppressKeyPress = true;
            }
        }

        #endregion

        internal void UpdateSavepoints(System.ComponentModel.BindingList<GridVM> available, RestoreSavePointSetDTO savepointSet)
        {
            List<GridSavepoint> data = new List<GridSavepoint>();
            List<GridSavepoint> selected = SelectedSavepoints;

            UncheckAllSavePoints();

            if (savepointSet != null)
            {
                foreach (GridVM gvm in available)
                {
                    foreach (GridRootSavepoint gsp in gvm.RootSavePoints)
                    {
                        foreach (RestoreSavePointBaseDTO dto in savepointSet.SavePoints)
                        {
                            if (dto is RestoreSavePointDTO)
                            {
                                if (((RestoreSavePointDTO)dto).SavePoint.ID == gsp.DTO.ID)
                                {
                                    CheckSavepoint(gsp.DTO.ID, true);
                                    data.Add(new GridSavepoint(((RestoreSavePointDTO)dto).SavePoint));
                                }

                                foreach (GridSavepoint gsp2 in gsp.SavePoints)
                                {
                                    if (((RestoreSavePointDTO)dto).SavePoint.ID == gsp2.DTO.ID)
                                    {
                                        CheckSavepoint(gsp2.DTO.ID, true);
                                        data.Add(new GridSavepoint(((RestoreSavePointDTO)dto).SavePoint));

                                        break;
                                    }
                                }
                                UnselectAllSavePoints(true);
                            }
                        }
                    }
                }

                foreach (RestoreSavePointBaseDTO dto in savepointSet.SavePoints)
                {
                    if (dto is RestoreSavePointDTO)
                    {
                        if (data.Find(delegate(GridSavepoint each)
                            { return each.DTO.ID == ((RestoreSavePointDTO)dto).SavePoint.ID; }) == null)
                            {
                                data.Add(new GridSavepoint(((RestoreSavePointDTO)dto).SavePoint));
                                UnselectAllSavePoints(true);
                            }
                    }
                }
            }
            else
            {
                foreach (GridVM gvm in available)
                {
                    foreach (GridRootSavepoint r in gvm.RootSavePoints)
                    {
                        foreach (GridSavepoint selectedSavePointGridSavepoint in selected)
                        {
                            if (selectedSavePointGridSavepoint.DTO.ID == r.DTO.ID)
                            {
                                CheckSavepoint(r.DTO.ID, true);
                                data.Add(selectedSavePointGridSavepoint);
                            }
                            foreach (GridSavepoint sp in r.SavePoints)
                            {
                                if (selectedSavePointGridSavepoint.DTO.ID == sp.DTO.ID)
                                {
                                    CheckSavepoint(sp.DTO.ID, true);
                                    data.Add(selectedSavePointGridSavepoint);
                                    break;
                                }
                            }
                        }
                    }
                }

                foreach (GridSavepoint gsp in selected)
                {
                    if (data.Find(delegate(GridSavepoint each)
                        { return each.DTO.ID == gsp.DTO.ID; }) == null)
                    {
                        data.Add(gsp);
                    }
                }
            }

            SetData(available, null);
            SetSelectedData(data);
        }

        private void RefreshSelected(Guid? deletedSPID)
        {
            var root = gridSavepoints.DataSource as System.ComponentModel.BindingList<GridVM>;
            var data = new List<GridSavepoint>();
            var selected = SelectedSavepoints;

            if (root != null)
            {
                foreach (GridVM gvm in root)
                {
                    foreach (GridRootSavepoint r in gvm.RootSavePoints)
                    {
                        if (r.Check)
                        {
                            data.Add(r);
                            _presenter.AddFullSavepoint(r.DTO);
                        }
                        foreach (GridSavepoint sp in r.SavePoints)
                        {
                            if (sp.Check)
                            {
                                data.Add(sp);
                                _presenter.AddFullSavepoint(sp.DTO);
                            }
                        }
                    }
                }
            }

            foreach (GridSavepoint gsp in selected)
            {
                if (!deletedSPID.HasValue || gsp.DTO.ID != deletedSPID.Value)
                {
                    if (data.Find(delegate(GridSavepoint each)
                        { return each.DTO.ID == gsp.DTO.ID; }) == null)
                    {
                        data.Add(gsp);
                    }
                }
            }

            SetSelectedData(data);
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TextBox tbVMNameFilter;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cboDateRange;
        private System.Windows.Forms.Label label1;
        private Zalvitec.Windows.Forms.Controls.Grid gridSelected;
        private System.Windows.Forms.Panel panel1;
        private Zalvitec.Windows.Forms.Controls.Grid gridSavepoints;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBox1;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBox2;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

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
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance20 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance21 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance22 = new Infragistics.Win.Appearance();
            this.label2 = new System.Windows.Forms.Label();
            this.cboDateRange = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tbVMNameFilter = new System.Windows.Forms.TextBox();
            this.gridSelected = new Zalvitec.Windows.Forms.Controls.Grid(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.gridSavepoints = new Zalvitec.Windows.Forms.Controls.Grid(this.components);
            this.groupBox1 = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.groupBox2 = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.gridSelected)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSavepoints)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).BeginInit();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(429, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 13);
            this.label2.TabIndex = 2;
            this.label2.Text = "Date Range";
            // 
            // cboDateRange
            // 
            this.cboDateRange.FormattingEnabled = true;
            this.cboDateRange.Location = new System.Drawing.Point(523, 3);
            this.cboDateRange.Name = "cboDateRange";
            this.cboDateRange.Size = new System.Drawing.Size(90, 21);
            this.cboDateRange.TabIndex = 1;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(8, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(151, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Filter by Virtual Machine Name";
            // 
            // tbVMNameFilter
            // 
            this.tbVMNameFilter.Location = new System.Drawing.Point(201, 4);
            this.tbVMNameFilter.Name = "tbVMNameFilter";
            this.tbVMNameFilter.Size = new System.Drawing.Size(113, 20);
            this.tbVMNameFilter.TabIndex = 0;
            // 
            // gridSelected
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.Color.Silver;
            this.gridSelected.DisplayLayout.Appearance = appearance1;
            this.gridSelected.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            this.gridSelected.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridSelected.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.Color.White;
            appearance2.BackColor2 = System.Drawing.Color.Lavender;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance2.BorderColor = System.Drawing.Color.Blue;
            this.gridSelected.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.BackColor = System.Drawing.Color.White;
            appearance3.BackColor2 = System.Drawing.Color.Lavender;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance3.BorderColor = System.Drawing.Color.Blue;
            this.gridSelected.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.gridSelected.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.gridSelected.DisplayLayout.GroupByBox.Hidden = true;
            appearance4.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            this.gridSelected.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.gridSelected.DisplayLayout.MaxColScrollRegions = 1;
            this.gridSelected.DisplayLayout.MaxRowScrollRegions = 1;
            this.gridSelected.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridSelected.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridSelected.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            this.gridSelected.DisplayLayout.Override.CardAreaAppearance = appearance5;
            appearance6.BorderColor = System.Drawing.Color.Silver;
            appearance6.TextTrimming = Infragistics.Win.TextTrimming.Word;
            this.gridSelected.DisplayLayout.Override.CellAppearance = appearance6;
            this.gridSelected.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.gridSelected.DisplayLayout.Override.CellPadding = 0;
            appearance7.BackColor = System.Drawing.Color.White;
            appearance7.BackColor2 = System.Drawing.Color.Lavender;
            appearance7.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance7.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance7.BorderColor = System.Drawing.Color.Blue;
            this.gridSelected.DisplayLayout.Override.GroupByRowAppearance = appearance7;
            appearance8.TextHAlignAsString = "Left";
            this.gridSelected.DisplayLayout.Override.HeaderAppearance = appearance8;
            this.gridSelected.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridSelected.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance9.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridSelected.DisplayLayout.Override.RowAlternateAppearance = appearance9;
            appearance10.BorderColor = System.Drawing.Color.Silver;
            this.gridSelected.DisplayLayout.Override.RowAppearance = appearance10;
            this.gridSelected.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance11.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridSelected.DisplayLayout.Override.TemplateAddRowAppearance = appearance11;
            this.gridSelected.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridSelected.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridSelected.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridSelected.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridSelected.Location = new System.Drawing.Point(3, 16);
            this.gridSelected.Name = "gridSelected";
            this.gridSelected.Size = new System.Drawing.Size(628, 139);
            this.gridSelected.TabIndex = 14;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.cboDateRange);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.tbVMNameFilter);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(634, 27);
            this.panel1.TabIndex = 16;
            // 
            // gridSavepoints
            // 
            appearance12.BackColor = System.Drawing.SystemColors.Window;
            appearance12.BorderColor = System.Drawing.Color.Silver;
            this.gridSavepoints.DisplayLayout.Appearance = appearance12;
            this.gridSavepoints.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            this.gridSavepoints.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridSavepoints.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance13.BackColor = System.Drawing.Color.White;
            appearance13.BackColor2 = System.Drawing.Color.Lavender;
            appearance13.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance13.BorderColor = System.Drawing.Color.Blue;
            this.gridSavepoints.DisplayLayout.GroupByBox.Appearance = appearance13;
            appearance14.BackColor = System.Drawing.Color.White;
            appearance14.BackColor2 = System.Drawing.Color.Lavender;
            appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance14.BorderColor = System.Drawing.Color.Blue;
            this.gridSavepoints.DisplayLayout.GroupByBox.BandLabelAppearance = appearance14;
            this.gridSavepoints.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.gridSavepoints.DisplayLayout.GroupByBox.Hidden = true;
            appearance15.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            this.gridSavepoints.DisplayLayout.GroupByBox.PromptAppearance = appearance15;
            this.gridSavepoints.DisplayLayout.MaxColScrollRegions = 1;
            this.gridSavepoints.DisplayLayout.MaxRowScrollRegions = 1;
            this.gridSavepoints.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridSavepoints.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridSavepoints.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance16.BackColor = System.Drawing.SystemColors.Window;
            this.gridSavepoints.DisplayLayout.Override.CardAreaAppearance = appearance16;
            appearance17.BorderColor = System.Drawing.Color.Silver;
            appearance17.TextTrimming = Infragistics.Win.TextTrimming.Word;
            this.gridSavepoints.DisplayLayout.Override.CellAppearance = appearance17;
            this.gridSavepoints.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.gridSavepoints.DisplayLayout.Override.CellPadding = 0;
            appearance18.BackColor = System.Drawing.Color.White;
            appearance18.BackColor2 = System.Drawing.Color.Lavender;
            appearance18.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance18.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance18.BorderColor = System.Drawing.Color.Blue;
            this.gridSavepoints.DisplayLayout.Override.GroupByRowAppearance = appearance18;
            appearance19.TextHAlignAsString = "Left";
            this.gridSavepoints.DisplayLayout.Override.HeaderAppearance = appearance19;
            this.gridSavepoints.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridSavepoints.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance20.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridSavepoints.DisplayLayout.Override.RowAlternateAppearance = appearance20;
            appearance21.BorderColor = System.Drawing.Color.Silver;
            this.gridSavepoints.DisplayLayout.Override.RowAppearance = appearance21;
            this.gridSavepoints.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance22.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridSavepoints.DisplayLayout.Override.TemplateAddRowAppearance = appearance22;
            this.gridSavepoints.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridSavepoints.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridSavepoints.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridSavepoints.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridSavepoints.Location = new System.Drawing.Point(3, 16);
            this.gridSavepoints.Name = "gridSavepoints";
            this.gridSavepoints.Size = new System.Drawing.Size(628, 251);
            this.gridSavepoints.TabIndex = 13;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.gridSavepoints);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 27);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(634, 270);
            this.groupBox1.TabIndex = 17;
            this.groupBox1.Text = "Available Savepoints";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.gridSelected);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox2.Location = new System.Drawing.Point(0, 297);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(634, 158);
            this.groupBox2.TabIndex = 18;
            this.groupBox2.Text = "Selected Savepoints";
            // 
            // SavepointSelectView
            // 
            this.AccessibleDescription = "Specify which Savepoint(s) you wish to Restore by navigating through the Repository tree and selecting them with the checkboxes provided.";
            this.AccessibleName = "Restore Wizard - Savepoint Selection";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel1);
            this.Name = "SavepointSelectView";
            this.Size = new System.Drawing.Size(634, 455);
            ((System.ComponentModel.ISupportInitialize)(this.gridSelected)).EndInit();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridSavepoints)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox2)).EndInit();
            this.groupBox2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
