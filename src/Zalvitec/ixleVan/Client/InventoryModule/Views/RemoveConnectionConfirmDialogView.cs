/*
 * Shows a confirmation dialog before a connection or a backup group is removed, listing the
 * affected jobs and virtual appliances in two grids. The caller picks one Initialize overload. It
 * caches the job and VA counts, lets SetupGrids hide or split the grids from those counts, sets
 * header and title text, binds each grid through BindDataToGrid and wires the OK button to the
 * matching confirm handler. The connection overload also serves VA reconfiguration, recognised by
 * Presenter.VaReconfigName being non-null. In that mode confirming only closes the dialog, and
 * with nothing to list the Load handler closes it before painting.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Zalvitec.ixleVan.Client.InventoryModule.Interfaces;
using Zalvitec.ixleVan.Client.InventoryModule.Items;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.Windows.Forms.Dialogs;
using Zalvitec.Windows.Forms.Interfaces;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.Common.DTO.Authorization;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.InventoryModule.Views
{
    /// <summary>
    /// Confirms the removal of a connection or backup group and lists the affected jobs and virtual appliances.
    /// </summary>
    [SmartPart]
    public class RemoveConnectionConfirmDialogView : RemoveConnectionDialogViewDesignerSupport, IRemoveConnectionView, IBaseView
    {
        /// <summary>
        /// Cached job and VA counts, with null lists counted as zero; SetupGrids and BindDataToGrid
        /// read them, so Initialize sets them first.
        /// </summary>
        private int jobCount;
        private int vaCount;
        /// <summary>
        /// Set by Initialize and read in the Load handler, so it only takes effect when Initialize
        /// runs before the dialog is shown.
        /// </summary>
        private bool closeThis;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Both grids are created with the components container, so Dispose releases them together
        /// with the checkbox.
        /// </summary>
        internal Zalvitec.Windows.Forms.Controls.Grid gridJobs;
        internal Zalvitec.Windows.Forms.Controls.Grid gridVAs;
        private Zalvitec.Windows.Forms.Controls.Checkbox chkUninstallAgent;

        #region Constructors

        public RemoveConnectionConfirmDialogView()
        {
            InitializeComponent();

            // Starts hidden; only the connection overload shows it, and only for physical machine
            // connections.
            chkUninstallAgent.Visible = false;

            buttonOK.Text = ixleVanCommonStrings.AmpRemove;

            // Subscribed here rather than in InitializeComponent so the early-close check runs on
            // the first load, after Initialize has set closeThis.
            Load += new System.EventHandler(RemoveConnectionConfirmDialogView_Load);
        }

        /// <summary>
        /// We want to close before we paint, because painting the dialog takes too long
        /// </summary>
        private void RemoveConnectionConfirmDialogView_Load(object sender, EventArgs e)
        {
            // Closing with OK returns the caller to its own flow as though the user had confirmed.
            if(closeThis)
                Close(DialogResult.OK);
        }

        #endregion

        /// <summary>
        /// Initialization specific to view associated with a connection and family jobs.
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="jobDTOs"></param>
        /// <param name="vaDTOs"></param>
        /// <param name="connected"></param>
        public void Initialize(ConnectionDTO connection, List<JobTemplateDTO> jobDTOs, List<VirtualApplianceDTO> vaDTOs, bool connected)
        {

            //skip this view and close it if there are no jobs ot impacted VA's AND we are reconfigureing the VA,
            //the assumption is that this code is only called if delete is required
            //since the open was skipped this close will bring us back to the VA failes page
            if (Presenter.VaReconfigName != null && jobDTOs.Count == 0 && vaDTOs.Count == 0)
                closeThis = true;

            //if pm show checkbox
            if (connection is PhysicalMachineConnectionDTO)
            {
                chkUninstallAgent.Text = ixleVanCommonStrings.UninstallAgentConfirm;
                chkUninstallAgent.Visible = true;
                // Checked and enabled both follow the connected flag. When the machine is not
                // connected, the box is visible but unchecked and locked, so no uninstall is
                // requested.
                chkUninstallAgent.Checked = connected;
                chkUninstallAgent.Enabled = connected;
            }

            // Counts are taken before SetupGrids because the grid layout is chosen from them.
            jobCount = jobDTOs == null ? 0 : jobDTOs.Count;
            vaCount = vaDTOs == null ? 0 : vaDTOs.Count;

            //we need to assign this so that we can use it when showing the grid
            SetupGrids();

            // Stays empty in reconfiguration mode unless RemoveScratch is set on a non-removal
            // reconfiguration.
            string message = string.Empty;

            // A null VaReconfigName marks the plain delete-connection path; any non-null value
            // selects the reconfiguration wording below.
            if (Presenter.VaReconfigName == null) // the flag is null meaning the caller is the delete connection
            {
                //which is shared with reconfiguration processing

                Header.Title = string.Format("{0}: {1}",
                    ixleVanCommonStrings.RemoveCredentials,
                    connection == null ? ixleVanCommonStrings.Unknown : connection.Host);

                // Picks the text from both counts. VAs and jobs give the JobVA text, VAs without
                // jobs give the VA text, and no VAs gives the plain text whatever the job count.
                Header.Description = vaCount > 0
                    ? jobCount > 0 ? ixleVanCommonStrings.RemoveConnectionCredentialsJobVA
                    : ixleVanCommonStrings.RemoveConnectionCredentialsVA
                    : ixleVanCommonStrings.RemoveConnectionCredentials;


                Title = string.Format("{0} {1}",
                    ixleVanCommonStrings.Remove,
                    ixleVanCommonStrings.Credentials);
                // With no jobs, the message becomes the single row shown in the jobs grid;
                // otherwise it becomes that grid's red caption.
                message = jobCount < 1
                    ? string.Format(ixleVanCommonStrings.ConnectionInfoNoJobs)
                    : string.Format(ixleVanCommonStrings.InventoryJobsWillFail, ixleVanCommonStrings.Credential);
            }
            else //its the reconfiguration process, the UI of which shares this code
            {
                // RemoveVA chooses the removal wording; otherwise the reconfiguration wording is
                // used.
                if (Presenter.RemoveVA)
                {
                    Header.Title = string.Format("{0}: {1}", ixleVanCommonStrings.VARemove,
                        Presenter.VaReconfigName);
                    Header.Description = ixleVanCommonStrings.VARemoveDescription;
                    Title = string.Format(ixleVanCommonStrings.VARemove);
                }
                else
                {
                    Header.Title = string.Format("{0}: {1}", ixleVanCommonStrings.VAReconfig,
                        Presenter.VaReconfigName);
                    Header.Description = ixleVanCommonStrings.VAReconfigConDescription;
                    Title = string.Format(ixleVanCommonStrings.VAReconfig);

                    if (Presenter.RemoveScratch)
                        message = ixleVanCommonStrings.VAReconfigConRepliWarning;
                }


                // Reconfiguration replaces the constructor's Remove caption because confirming
                // here removes nothing.
                buttonOK.Text = ixleVanCommonStrings.OK;
            }
            //we need to assign the gridset
            BindDataToGrid(jobDTOs, message);
            // The VA overload binds only when SetupGrids left the VA grid visible, so a null VA
            // list with zero count is never enumerated.
            BindDataToGrid(vaDTOs);


            //we want to be able to cancel, and only delet if the user confirms.
            buttonOK.Click += new System.EventHandler(buttonConfirm_Click);

        }


        /// <summary>
        /// Overload of Initialize so that we can display this view for a BackupGroup.  
        /// </summary>
        /// <param name="bgDTO"></param>
        /// <param name="jobDTOs"></param>
        public void Initialize(BackupGroupDTO bgDTO, List<JobTemplateDTO> jobDTOs)
        {
            // The backup group overload never lists VAs. A zero vaCount makes SetupGrids hide the
            // VA grid, and the jobs grid keeps filling the group box.
            jobCount = jobDTOs == null ? 0 : jobDTOs.Count;
            vaCount = 0;

            SetupGrids();

            Header.Title = string.Format("{0}: {1}",
                ixleVanCommonStrings.RemoveBackupGroup,
                bgDTO.BackupGroupName);

            Header.Description = ixleVanCommonStrings.RemoveConnectionBackupGroup;

            Title = string.Format("{0} {1}",
                ixleVanCommonStrings.Remove,
                ixleVanCommonStrings.BackupGroup);

            // Same two-way choice as the connection path: a single informational row when there
            // are no jobs, a red caption over the job list otherwise.
            string message = jobCount < 1
                    ? string.Format(ixleVanCommonStrings.BackupGroupNoJobs)
                    : string.Format(ixleVanCommonStrings.InventoryJobsWillFail, ixleVanCommonStrings.BackupGroup);
            
            BindDataToGrid(jobDTOs, message);



            // Confirming here removes the group's jobs through the presenter instead of removing a
            // connection.
            buttonOK.Click += new System.EventHandler(buttonConfirmRemove_Click);

        }

        /// <summary>
        /// Shows or hides this checkbox
        /// </summary>
        /// <param name="bShow"></param>
        public void ShowUninstallAgentCheckbox(bool bShow)
        {
            // Only toggles visibility; the checked and enabled state set by Initialize is left as
            // is.
            chkUninstallAgent.Visible = bShow;
        }

        /// <summary>
        /// Sets up grids for sizing and column settings.
        /// </summary>
        private void SetupGrids()
        {
            // Without VAs the VA grid is hidden and the jobs grid stays docked to fill the whole
            // area, so no splitting is done.
            if (vaCount < 1)
            {
                gridVAs.Visible = false;
                return;
            }

            // Reached only with VAs present. With no jobs, the jobs grid is hidden and the VA grid
            // keeps its fill docking.
            if (jobCount < 1)
            {
                gridJobs.Visible = false;
                return;
            }

            int gridWidth;
            int topGridHeight;
            //we want the grids to be the same width
            gridWidth = gridJobs.PreferredSize.Width;


            //set the starting location
            //the top grid is the jobs grid which is half of the usawble area
            topGridHeight = gridJobs.PreferredSize.Height;
            // Both grids get half the jobs grid's preferred height. For a preferred height of 275,
            // topGridHeight is 137, each grid is 133 high, and the VA grid starts at y 137.
            if (topGridHeight > 0)
                topGridHeight /= 2;

            //set the jobs grid size
            gridJobs.BeginUpdate();
            // Top and bottom docking replace the designer's Fill, so the two grids share the group
            // box instead of overlapping.
            gridJobs.Dock = DockStyle.Top;
            gridJobs.Location = new Point(1, 0);
            gridJobs.Size = new Size(gridWidth, topGridHeight - 4);
            gridJobs.EndUpdate();


            //set the VAs grid size
            gridVAs.BeginUpdate();
            gridVAs.Dock = DockStyle.Bottom;
            gridVAs.Location = new Point(1, topGridHeight);
            gridVAs.Size = new Size(gridWidth, topGridHeight - 4);
            gridVAs.EndUpdate();
        }


        /// <summary>
        /// Binds data to the grid using a general purpose message instead of a VA list
        /// </summary>
        /// <param name="jobDTOs"></param>
        /// <param name="message"></param>
        private void BindDataToGrid(List<JobTemplateDTO> jobDTOs, string message)
        {
            // if we are doing the remove layout then the grid wasn't created
            if (gridJobs.Visible)
            {
                gridJobs.BeginUpdate();
                // With no jobs the grid shows the message as one disabled, unselectable row with
                // no column headers or caption.
                if (jobCount < 1)
                {
                    List<string> strList = new List<string>();
                    strList.Add(message);
                    gridJobs.DataSource = strList;
                    gridJobs.DisplayLayout.Bands[0].ColHeadersVisible = false;
                    gridJobs.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
                    gridJobs.Enabled = false;
                    gridJobs.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.None;
                    gridJobs.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
                    gridJobs.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
                    gridJobs.DisplayLayout.Override.SelectTypeGroupByRow = Infragistics.Win.UltraWinGrid.SelectType.None;
                    gridJobs.DisplayLayout.Override.ResetActiveRowAppearance();
                    gridJobs.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
                }
                else
                {
                    // Each DTO is wrapped in a row item whose type also provides the column
                    // headers applied below.
                    BindingList<RemoveConnectionJobItem> dataList = new BindingList<RemoveConnectionJobItem>();
                    foreach (JobTemplateDTO jobDTO in jobDTOs)
                    {
                        RemoveConnectionJobItem jobItem = new RemoveConnectionJobItem(jobDTO);
                        dataList.Add(jobItem);
                    }
                    gridJobs.DataSource = dataList;
                    gridJobs.ApplyColumnHeaders(typeof(RemoveConnectionJobItem));
                    gridJobs.DisplayLayout.CaptionAppearance.ForeColor = Color.Red;
                    gridJobs.Text = message;

                    // The caption appears only with a non-empty message. In reconfiguration
                    // without RemoveScratch the job list therefore shows no caption.
                    if (message != string.Empty)
                        gridJobs.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.True;
                }
                gridJobs.EndUpdate();
            }
        }


        /// <summary>
        /// Binds data to the grid using the VA list
        /// </summary>
        /// <param name="vaDTOs"></param>
        private void BindDataToGrid(List<VirtualApplianceDTO> vaDTOs)
        {
                if (gridVAs.Visible)
                {
                    gridVAs.BeginUpdate();
                    // Always shown with a red caption because SetupGrids leaves this grid visible
                    // only when VAs exist.
                    BindingList<RemoveConnectionVAItem> dataList = new BindingList<RemoveConnectionVAItem>();

                    foreach (VirtualApplianceDTO vaDTO in vaDTOs)
                    {
                        RemoveConnectionVAItem vaItem = new RemoveConnectionVAItem(vaDTO);
                        dataList.Add(vaItem);
                    }
                    gridVAs.DataSource = dataList;
                    gridVAs.ApplyColumnHeaders(typeof(RemoveConnectionVAItem));
                    gridVAs.DisplayLayout.CaptionAppearance.ForeColor = Color.Red;
                    gridVAs.Text = string.Format(ixleVanCommonStrings.VAsWillBeRemovedFromConfiguration, ixleVanCommonStrings.Credential);
                    gridVAs.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.True;
                    gridVAs.EndUpdate();
                }
        }

        /// <summary>
        /// Confirms the remove request so that the connection is removed and its jobs are disabled
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void buttonConfirm_Click(object sender, EventArgs e)
        {
            // In reconfiguration mode nothing is removed here; closing with OK hands control back
            // to the caller.
            if (Presenter.VaReconfigName == null) //only when remove clicked, not when VA reconfig
            {
                // Jobs are disabled before the connection is removed. The checkbox state tells the
                // presenter whether to uninstall the agent; for non-physical connections the box
                // stays hidden, keeping the designer's checked value.
                Presenter.DisableJobs();
                Presenter.RemoveConnection(chkUninstallAgent.Checked);
            }
            Close(DialogResult.OK);
        }

        public void buttonConfirmRemove_Click(object sender, EventArgs e)
        {
            // Removes the group's jobs, then closes with OK.
            Presenter.RemoveBackupGroupJobs();
            Close(DialogResult.OK);
        }

        /// <summary>
        /// Cleans up resources used when dialog disposed.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The components container owns the grids and checkbox created in InitializeComponent.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Infragistics GUI Code
        /// <summary>
        /// Designer layout. Both grids share the same appearance objects and fill the group box
        /// until SetupGrids re-docks them; the checkbox sits in the button panel.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RemoveConnectionConfirmDialogView));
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
            this.gridJobs = new Zalvitec.Windows.Forms.Controls.Grid(this.components);
            this.gridVAs = new Zalvitec.Windows.Forms.Controls.Grid(this.components);
            this.chkUninstallAgent = new Zalvitec.Windows.Forms.Controls.Checkbox(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.GroupBox)).BeginInit();
            this.GroupBox.SuspendLayout();
            this.Buttons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridJobs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridVAs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUninstallAgent)).BeginInit();
            this.SuspendLayout();
            // 
            // GroupBox
            // 
            this.GroupBox.Controls.Add(this.gridJobs);
            this.GroupBox.Controls.Add(this.gridVAs);
            this.GroupBox.Location = new System.Drawing.Point(0, 97);
            this.GroupBox.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.GroupBox.Size = new System.Drawing.Size(760, 276);
            // 
            // Header
            // 
            this.Header.Description = "";
            this.Header.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.Header.MaximumSize = new System.Drawing.Size(17777, 97);
            this.Header.MinimumSize = new System.Drawing.Size(0, 97);
            this.Header.Padding = new System.Windows.Forms.Padding(15, 9, 7, 6);
            this.Header.Size = new System.Drawing.Size(760, 97);
            // 
            // Buttons
            // 
            this.Buttons.Controls.Add(this.chkUninstallAgent);
            this.Buttons.Location = new System.Drawing.Point(0, 373);
            this.Buttons.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.Buttons.MinimumSize = new System.Drawing.Size(0, 73);
            this.Buttons.Size = new System.Drawing.Size(760, 73);
            this.Buttons.Controls.SetChildIndex(this.chkUninstallAgent, 0);
            // 
            // buttonOK
            // 
            this.buttonOK.Text = "&Remove";
            // 
            // gridJobs
            // 
            appearance2.BackColor = System.Drawing.SystemColors.Window;
            appearance2.BorderColor = System.Drawing.Color.Silver;
            this.gridJobs.DisplayLayout.Appearance = appearance2;
            this.gridJobs.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.gridJobs.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance3.Image = ((object)(resources.GetObject("appearance2.Image")));
            appearance3.TextHAlignAsString = "Left";
            this.gridJobs.DisplayLayout.CaptionAppearance = appearance3;
            this.gridJobs.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance4.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance4.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance4.BorderColor = System.Drawing.SystemColors.Window;
            this.gridJobs.DisplayLayout.GroupByBox.Appearance = appearance4;
            appearance5.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridJobs.DisplayLayout.GroupByBox.BandLabelAppearance = appearance5;
            this.gridJobs.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridJobs.DisplayLayout.GroupByBox.Hidden = true;
            appearance6.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance6.BackColor2 = System.Drawing.SystemColors.Control;
            appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance6.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridJobs.DisplayLayout.GroupByBox.PromptAppearance = appearance6;
            this.gridJobs.DisplayLayout.InterBandSpacing = 0;
            this.gridJobs.DisplayLayout.MaxColScrollRegions = 1;
            this.gridJobs.DisplayLayout.MaxRowScrollRegions = 1;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            appearance7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridJobs.DisplayLayout.Override.ActiveCellAppearance = appearance7;
            appearance8.BackColor = System.Drawing.SystemColors.Highlight;
            appearance8.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridJobs.DisplayLayout.Override.ActiveRowAppearance = appearance8;
            this.gridJobs.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridJobs.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridJobs.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance9.BackColor = System.Drawing.SystemColors.Window;
            this.gridJobs.DisplayLayout.Override.CardAreaAppearance = appearance9;
            appearance10.BorderColor = System.Drawing.Color.Silver;
            appearance10.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridJobs.DisplayLayout.Override.CellAppearance = appearance10;
            this.gridJobs.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.gridJobs.DisplayLayout.Override.CellPadding = 0;
            appearance11.BackColor = System.Drawing.SystemColors.Control;
            appearance11.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance11.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance11.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance11.BorderColor = System.Drawing.SystemColors.Window;
            this.gridJobs.DisplayLayout.Override.GroupByRowAppearance = appearance11;
            appearance12.TextHAlignAsString = "Left";
            this.gridJobs.DisplayLayout.Override.HeaderAppearance = appearance12;
            this.gridJobs.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridJobs.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance13.BackColor = System.Drawing.SystemColors.Window;
            appearance13.BorderColor = System.Drawing.Color.Silver;
            this.gridJobs.DisplayLayout.Override.RowAppearance = appearance13;
            this.gridJobs.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance14.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridJobs.DisplayLayout.Override.TemplateAddRowAppearance = appearance14;
            this.gridJobs.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridJobs.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridJobs.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridJobs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridJobs.Location = new System.Drawing.Point(1, 0);
            this.gridJobs.Margin = new System.Windows.Forms.Padding(4);
            this.gridJobs.Name = "gridJobs";
            this.gridJobs.Size = new System.Drawing.Size(758, 275);
            this.gridJobs.TabIndex = 1;
            // 
            // gridVAs
            // 
            this.gridVAs.DisplayLayout.Appearance = appearance2;
            this.gridVAs.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ResizeAllColumns;
            this.gridVAs.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridVAs.DisplayLayout.CaptionAppearance = appearance3;
            this.gridVAs.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.gridVAs.DisplayLayout.GroupByBox.Appearance = appearance4;
            this.gridVAs.DisplayLayout.GroupByBox.BandLabelAppearance = appearance5;
            this.gridVAs.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridVAs.DisplayLayout.GroupByBox.Hidden = true;
            this.gridVAs.DisplayLayout.GroupByBox.PromptAppearance = appearance6;
            this.gridVAs.DisplayLayout.InterBandSpacing = 0;
            this.gridVAs.DisplayLayout.MaxColScrollRegions = 1;
            this.gridVAs.DisplayLayout.MaxRowScrollRegions = 1;
            this.gridVAs.DisplayLayout.Override.ActiveCellAppearance = appearance7;
            this.gridVAs.DisplayLayout.Override.ActiveRowAppearance = appearance8;
            this.gridVAs.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridVAs.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridVAs.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridVAs.DisplayLayout.Override.CardAreaAppearance = appearance9;
            this.gridVAs.DisplayLayout.Override.CellAppearance = appearance10;
            this.gridVAs.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.gridVAs.DisplayLayout.Override.CellPadding = 0;
            this.gridVAs.DisplayLayout.Override.GroupByRowAppearance = appearance11;
            this.gridVAs.DisplayLayout.Override.HeaderAppearance = appearance12;
            this.gridVAs.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridVAs.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.gridVAs.DisplayLayout.Override.RowAppearance = appearance13;
            this.gridVAs.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.gridVAs.DisplayLayout.Override.TemplateAddRowAppearance = appearance14;
            this.gridVAs.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridVAs.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridVAs.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridVAs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridVAs.Location = new System.Drawing.Point(1, 0);
            this.gridVAs.Margin = new System.Windows.Forms.Padding(4);
            this.gridVAs.Name = "gridVAs";
            this.gridVAs.Size = new System.Drawing.Size(758, 275);
            this.gridVAs.TabIndex = 2;
            // 
            // chkUninstallAgent
            // 
            this.chkUninstallAgent.BackColor = System.Drawing.Color.Transparent;
            this.chkUninstallAgent.BackColorInternal = System.Drawing.Color.Transparent;
            this.chkUninstallAgent.Checked = true;
            this.chkUninstallAgent.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkUninstallAgent.Location = new System.Drawing.Point(26, 21);
            this.chkUninstallAgent.Name = "chkUninstallAgent";
            this.chkUninstallAgent.Size = new System.Drawing.Size(466, 28);
            this.chkUninstallAgent.TabIndex = 7;
            this.chkUninstallAgent.Text = "Uninstall Physical Client from machine?";
            // 
            // RemoveConnectionConfirmDialogView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.FormIcon = ((System.Drawing.Icon)(resources.GetObject("$this.FormIcon")));
            this.Margin = new System.Windows.Forms.Padding(5, 5, 5, 5);
            this.Name = "RemoveConnectionConfirmDialogView";
            this.Size = new System.Drawing.Size(760, 446);
            this.Title = "";
            ((System.ComponentModel.ISupportInitialize)(this.GroupBox)).EndInit();
            this.GroupBox.ResumeLayout(false);
            this.Buttons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridJobs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridVAs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkUninstallAgent)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
