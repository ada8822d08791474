/*
 * Shows one shared dialog that lists the resources in use, fetched from JobService, in a two-level
 * grid of resource types and their individual resources. Get returns the single instance created
 * when the class is first used. Callers set JobService and then call Show, which opens or focuses
 * the window and reloads the data on every call. Closing by the user or the Close button only
 * hides the window, so the same instance and its grid layout are reused. _isShown tracks whether
 * Show must open the window or just select it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using Infragistics.Win.UltraWinGrid;

using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.Shell
{
    public sealed partial class ResourceInfoDialog : Form
    {
        /// <summary>
        /// Created once by the static initializer, so the designer controls and grid setup run only
        /// once for the shared dialog.
        /// </summary>
        private static readonly ResourceInfoDialog ResourceInfoDialogInstance = new ResourceInfoDialog();

        private bool _isShown = false;

        #region Static Methods

        /// <summary>
        /// ResourceInfoDialog singleton instance.
        /// </summary>
        /// <returns>ResourceInfoDialog object instance.</returns>
        public static ResourceInfoDialog Get()
        {
            return ResourceInfoDialogInstance;
        }

        #endregion //Static Methods

        #region Properties

        public IJobProvider JobService
        {
            get; set;
        }

        #endregion //Properties

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceInfoDialog"/> class.
        /// </summary>
        public ResourceInfoDialog()
        {
            this.InitializeComponent();

            this.InitializeGrid();

            this.Text = ixleVanCommonStrings.ResourceInformation;
            lblTitle.Text = ixleVanCommonStrings.ResourceInUse;
            lblDescription.Text = ixleVanCommonStrings.ProvidesSummaryOfCurrentResource;

            btnRefresh.Text = ixleVanCommonStrings.Refresh;
            btnClose.Text = ixleVanCommonStrings.Close;
        }

        #endregion //Constructor

        #region Methods

        /// <summary>
        /// Band 0 rows show a resource type and its maximum, and band 1 child rows show each
        /// resource, with every other column hidden. This runs again after each non-empty refresh
        /// so the layout applies to the newly bound data.
        /// </summary>
        private void InitializeGrid()
        {
            grdResources.BeginUpdate();

            grdResources.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;

            grdResources.HideAllColumnsInAllBands();

            // Top level grouping fields.
            grdResources.SetupColumn(0, "Type", ixleVanCommonStrings.Type, 140, 0);
            grdResources.SetupColumn(0, "MaxAvailable", ixleVanCommonStrings.MaxAvailable, 150, 1);

            // Band 1 columns sit side by side in row-layout cells two units wide and two high, at
            // X positions 0, 2, 4, 6 and 8.
            this.SetupRowLayoutColumn(1, "Name", 0, 0, 2, 2, ixleVanCommonStrings.Name);
            this.SetupRowLayoutColumn(1, "ID", 2, 0, 2, 2, ixleVanCommonStrings.ID);
            this.SetupRowLayoutColumn(1, "InUse", 4, 0, 2, 2, ixleVanCommonStrings.InUse);
            this.SetupRowLayoutColumn(1, "Task_Name", 6, 0, 2, 2, ixleVanCommonStrings.TaskName);
            this.SetupRowLayoutColumn(1, "Task_ID", 8, 0, 2, 2, ixleVanCommonStrings.TaskID);

            UltraGridBand headerBand = grdResources.DisplayLayout.Bands[0];
            grdResources.DisplayLayout.BandsSerializer.Add(headerBand);
            headerBand.RowLayoutStyle = RowLayoutStyle.ColumnLayout;
            headerBand.ColHeadersVisible = true;
            headerBand.GroupHeadersVisible = false;

            UltraGridBand groupBand = grdResources.DisplayLayout.Bands[1];
            grdResources.DisplayLayout.BandsSerializer.Add(groupBand);
            groupBand.RowLayoutStyle = RowLayoutStyle.ColumnLayout;
            groupBand.ColHeadersVisible = true;
            groupBand.GroupHeadersVisible = false;

            // Enable sorting on the lower grouped level.
            grdResources.DisplayLayout.Bands[1].SortedColumns.Add("ID", false);

            this.grdResources.Enabled = true;

            grdResources.SuppressGridContextMenu = true;
            grdResources.SuppressHeaderContextMenu = true;

            grdResources.EndUpdate();
        }

        /// <summary>
        /// Sets up the column with an empty caption, then places it in the row layout at the given
        /// origin and span and applies the caption through the column header.
        /// </summary>
        private void SetupRowLayoutColumn(int band, string columnName, int originX, int originY, int spanX, int spanY, string caption)
        {
            grdResources.SetupColumn(band, columnName, "", 0, 0);

            UltraGridColumn rlColumn = grdResources.DisplayLayout.Bands[band].Columns[columnName];
            rlColumn.RowLayoutColumnInfo.OriginX = originX;
            rlColumn.RowLayoutColumnInfo.OriginY = originY;
            rlColumn.RowLayoutColumnInfo.SpanX = spanX;
            rlColumn.RowLayoutColumnInfo.SpanY = spanY;
            rlColumn.RowLayoutColumnInfo.Column.Header.Caption = caption;
        }

        #endregion //Methods

        #region Events Handlers

        /// <summary>
        /// Handles the Click event of the btnRefresh control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnRefresh_Click(object sender, EventArgs e)
        {
            this.RefreshResources();
        }

        /// <summary>
        /// Handles the Click event of the btnClose control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void btnClose_Click(object sender, EventArgs e)
        {
            // Uses the same hide path as closing the window, so a later Show reopens this same
            // instance.
            _isShown = false;
            ResourceInfoDialog.ResourceInfoDialogInstance.Hide();
        }

        #endregion //Event Handlers

        private void ResourceInfoDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a user close, such as the title-bar button or Alt+F4, is cancelled and turned
            // into a hide. Other close reasons, such as Windows shutdown or Application.Exit, let
            // the form close.
            e.Cancel = e.CloseReason == CloseReason.UserClosing;
            _isShown = false;
            ResourceInfoDialog.ResourceInfoDialogInstance.Hide();
        }

        #region Methods

        /// <summary>
        /// Declared with new, so a call through a Form or Control reference runs the inherited Show
        /// and skips the focus and refresh logic here.
        /// </summary>
        new public void Show()
        {
            if (_isShown)
            {
                this.Select();
            }
            else
            {
                base.Show();
                _isShown = true;
            }

            ResourceInfoDialog.ResourceInfoDialogInstance.BringToFront();

            // Data is reloaded on every Show, including when the window was already open.
            this.RefreshResources();
        }

        private void RefreshResources()
        {
            // Without a JobService nothing is fetched, and the grid keeps its previous contents.
            if (this.JobService != null)
            {
                ResourceManagerDTO resources = this.JobService.GetResourcesInUse();
                this.grdResources.DataSource = resources.Resources;

                // A null or empty Resources value falls to the else branch, and the count is read
                // through ICollection on the bound object.
                if ((this.grdResources.DataSource != null) && (((System.Collections.ICollection)this.grdResources.DataSource).Count > 0))
                {
                    // Re-applying the layout restores the column headers hidden by an earlier
                    // empty result, and each column is then sized to the visible rows.
                    this.InitializeGrid();

                    foreach (UltraGridBand band in grdResources.DisplayLayout.Bands)
                    {
                        foreach (UltraGridColumn col in band.Columns)
                        {
                            col.PerformAutoResize(PerformAutoSizeType.VisibleRows);
                        }
                    }
                }
                else
                {
                    grdResources.BeginUpdate();

                    grdResources.HideAllColumnsInAllBands();
                    // With no resources the grid shows a single row holding the localized message,
                    // with headers hidden and rows not selectable.
                    grdResources.DisplayLayout.Bands[0].ColHeadersVisible = false;
                    grdResources.DisplayLayout.Override.SelectTypeRow = SelectType.None;
                    grdResources.DataSource = new List<string>() { ixleVanCommonStrings.NoResorucesCurrentlyInUse };

                    // Clears the active row so the message row does not take the active-row
                    // highlight.
                    grdResources.ActiveRow = null;

                    grdResources.EndUpdate();
                }
            }
        }

        #endregion //Methods
    }
}
