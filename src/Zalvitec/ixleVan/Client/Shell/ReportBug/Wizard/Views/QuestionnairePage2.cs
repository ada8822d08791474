/*
 * Lets the user build a list of screenshot or video file paths in a grid, with an extra checkbox
 * column for marking rows to remove. The list is the BindingList in filePathList, which is bound
 * as the grid's data source: the Add tool appends a path picked in a file dialog, and the Remove
 * tool deletes the checked rows and reloads the grid. On Load, SetData rebinds the list and
 * GridViewUpdate rebuilds the columns. The Remove button is enabled only while at least one
 * visible row is checked, and this is recomputed after each checkbox change and each removal.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Zalvitec.ixleVan.Client.Common.DelegateLibrary;
using Zalvitec.ixleVan.Client.Shell.Properties;
using Zalvitec.ixleVan.Client.Shell.ReportBug.Wizard.Interface;
using Zalvitec.ixleVan.Facade.BugReport;
using Zalvitec.Windows.Forms.Utility;
using Zalvitec.Windows.Forms.Wizard;

namespace Zalvitec.ixleVan.Client.Shell.ReportBug.Wizard.Views
{
    public partial class QuestionnairePage2 : WizardPage, IBugReportWizardPageView
    {
        #region Constants
        /// <summary>
        /// Key of the checkbox column that GridViewUpdate adds; GetSelectedRows, CellChange and
        /// MouseDown all find the cell by this key, so they must stay in step with it.
        /// </summary>
        internal const string colCheckBoxBRW = "chkSelected";
        #endregion Constants

        #region Public Properties
        public string Filter { get; set; }
        #endregion Public Properties

        #region Public Field Declarations
        public IDictionary<QuestionnaireEnum, object> QuestionnaireDictionary = new Dictionary<QuestionnaireEnum, object>();
        #endregion Public Field Declarations

        #region Private Field Declarations
        CreationFilter_CheckBoxOnHeader aCreationFilter_CheckBoxOnHeader = new CreationFilter_CheckBoxOnHeader(true);
        /// <summary>
        /// SetData replaces this reference without copying, so Add and Remove change whatever list
        /// was last passed in.
        /// </summary>
        private BindingList<ScreenshotVideoRows> filePathList = new BindingList<ScreenshotVideoRows>();
        private string _selectedFile;
        #endregion Private Field Declarations

        #region Constructor

        public QuestionnairePage2()
        {
            InitializeComponent();

            // In design mode the constructor stops once the controls are built, so no handlers or
            // creation filter are attached.
            if (DesignMode)
                return;

            Load += View_Load;

            ShowFromNext += ShowView;
            ShowFromBack += ShowView;

            CloseFromNext += CloseViewFromNext;
            CloseFromBack += CloseViewFromNext;

            gridScreenshotVideo.CellChange += gridScreenshotVideo_CellChange;
            gridScreenshotVideo.AfterCellUpdate += gridScreenshotVideo_AfterCellUpdate;
            gridScreenshotVideo.AfterRowUpdate += gridScreenshotVideo_AfterRowUpdate;           
            gridScreenshotVideo.MouseDown += gridScreenshotVideo_MouseDown;

            gridScreenshotVideo.CreationFilter = aCreationFilter_CheckBoxOnHeader;
        }
        #endregion Constructor

        #region Events
        private void ShowView(object sender, EventArgs e)
        {

        }

        private void View_Load(object sender, EventArgs e)
        {
            // Retain the Screenshot File Path.
            SetData(filePathList);
        }

        private void CloseViewFromNext(object sender, EventArgs e)
        {

        }

        private void EnableRemoveButton(bool enable)
        {
            // The tool is found by its key and changed through SharedProps, so the change applies
            // to every instance of the Remove tool, including the one on the toolbar.
            toolBarManagerFiles.Tools["Remove"].SharedProps.Enabled = enable;
        }

        private void gridScreenshotVideo_CellChange(object sender, CellEventArgs cellEventArgs)
        {
            // Inverts the stored value of the active row's checkbox cell (a stored false becomes
            // true). The cast assumes the cell holds a bool.
            gridScreenshotVideo.ActiveRow.Cells[colCheckBoxBRW].Value = ((bool)gridScreenshotVideo.ActiveRow.Cells[colCheckBoxBRW].Value) == true ? false : true;

            // Toggle the remove button.
            EnableRemoveButton(GetSelectedRows().Count > 0);
        }

        private void gridScreenshotVideo_AfterCellUpdate(object sender, CellEventArgs cellEventArgs)
        {
        }

        private void gridScreenshotVideo_AfterRowUpdate(object sender, RowEventArgs e)
        {
        }

        private void gridScreenshotVideo_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Handle mouse click for checkbox/selectbox.
            Infragistics.Win.UIElement ie = gridScreenshotVideo.DisplayLayout.UIElement.ElementFromPoint(new System.Drawing.Point(e.X, e.Y));
            // GetContext gives null when the click is not on a cell, such as on a header or empty
            // space, and then nothing is changed.
            UltraGridCell cell = ie.GetContext(typeof(UltraGridCell)) as UltraGridCell;
            if (cell != null)
            {
                if (cell.Column.Key == colCheckBoxBRW)
                {
                    // Toggle it to check all if one is checked and vice-versa.
                    bool setValue = !(bool)cell.Value;
                    // The value is copied to other rows only when the clicked row is among the
                    // selected rows. For example, if the clicked cell was false and three rows are
                    // selected, all three become true.
                    if (gridScreenshotVideo.Selected.Rows.Contains(cell.Row))
                    {
                        foreach (UltraGridRow r in gridScreenshotVideo.Selected.Rows)
                        {
                            r.Cells[colCheckBoxBRW].Value = setValue;
                        }
                    }
                }
            } 
        }

        public void GridViewUpdate()
        {
            gridScreenshotVideo.DataSource = filePathList;
            gridScreenshotVideo.BeginUpdate();

            // AutoFitColumns
            gridScreenshotVideo.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;

            // State
            gridScreenshotVideo.HideAllColumnsInAllBands();

            // No Groups
            gridScreenshotVideo.DisplayLayout.Bands[0].Override.GroupByColumnsHidden = Infragistics.Win.DefaultableBoolean.True;
            // Every column is hidden first, so only the path column and the checkbox column added
            // below are shown.
            gridScreenshotVideo.SetupColumn(0, "FilePath", "Path to Screenshot/Video file", 200, VisiblePosition: 1);

            // The column is unbound and defaults to false, so every row starts unchecked. Visible
            // position 0 puts it left of the path column at 1.
            UltraGridColumn CheckBoxColumn = gridScreenshotVideo.DisplayLayout.Bands[0].Columns.Add(colCheckBoxBRW, "Include");
            CheckBoxColumn.DataType = typeof(bool);
            CheckBoxColumn.Style = ColumnStyle.CheckBox;
            CheckBoxColumn.DefaultCellValue = false;
            CheckBoxColumn.Header.VisiblePosition = 0;

            // Enable/Disable 
            EnableRemoveButton(false);

            gridScreenshotVideo.EndUpdate();
        }

        public void SetData(BindingList<ScreenshotVideoRows> filePathRows)
        {
            // Save data.
            filePathList = filePathRows;

            // For now, grid also keeps track of the rows.
            GridViewUpdate();
        }

        private void toolBarManagerFiles_ToolClick(object sender, ToolClickEventArgs e)
        {
            switch (e.Tool.Key)
            {
                case "Add":
                    // The dialog picks a single file. If it is cancelled, the list is left
                    // unchanged.
                    OpenFileDialog fileDialog = new OpenFileDialog();

                    if (fileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        break;

                    _selectedFile = fileDialog.FileName;
                    AddSelectedFiletoGridRows(_selectedFile);
                    break;
                case "Remove":
                    RemoveSelectedRowsFromDataSourceAndGrid();
                    EnableRemoveButton(GetSelectedRows().Count > 0);
                    break;
            }
        }

        /// <summary>
        /// GetSelectedRows returns a new list, so removing from filePathList here does not change
        /// the collection being looped over.
        /// </summary>
        private void RemoveSelectedRowsFromDataSourceAndGrid()
        {
            // Get selected rows.
            BindingList<ScreenshotVideoRows> rowsToRemove = GetSelectedRows();

            // Remove from the data source.
            foreach (ScreenshotVideoRows row in rowsToRemove)
            {
                filePathList.Remove(row);
            }

            // Refresh.
            // Rows will be resync with datasource, screenshotvideo, automatically.
            RefreshRows();
        }

        public void RefreshRows()
        {
            // When called off the UI thread, the call is sent to the grid's thread and runs the
            // method again there. Invoke blocks the caller until it finishes.
            if (gridScreenshotVideo.InvokeRequired)
            {
                gridScreenshotVideo.Invoke(new EmptyDelegate(RefreshRows));
                return;
            }

            gridScreenshotVideo.BeginUpdate();

            // Reload Rows
            gridScreenshotVideo.Rows.Refresh(RefreshRow.ReloadData);

            gridScreenshotVideo.EndUpdate();
        }

        private void AddSelectedFiletoGridRows(string fileName)
        {
            // A null or empty path adds nothing. The new row is added unchecked, because the
            // checkbox column defaults to false.
            if (!string.IsNullOrEmpty(fileName))
            {
                ScreenshotVideoRows filePathRow = new ScreenshotVideoRows(false, fileName);
                filePathList.Add(filePathRow);
            }
        }

        public BindingList<ScreenshotVideoRows> GetSelectedRows()
        {
            BindingList<ScreenshotVideoRows> selectedRows = new BindingList<ScreenshotVideoRows>();

            // Get selected rows.
            foreach (UltraGridRow r in gridScreenshotVideo.Rows)
            {
                // Hidden rows are skipped even when checked, and only top-level rows are scanned.
                // ListObject gives back the bound item, so the caller can remove it from
                // filePathList by reference.
                if ((bool)r.Cells[colCheckBoxBRW].Value == true && !r.Hidden)
                {
                    selectedRows.Add((ScreenshotVideoRows)r.ListObject);
                }
            }

            return selectedRows;
        }

        public void InvalidSettings()
        {
        }

        public void ValidSettings()
        {
        }



        #endregion Events

        
    }
}
