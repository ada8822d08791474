/*
 * Shows a confirmation dialog for removing a repository: it lists the affected jobs in a grid and
 * offers a checkbox to also delete the repository's savepoints. Initialize reads the jobs and
 * repository from the presenter's input args. The choice is kept in ShouldDeleteAllSavePoints and
 * copied to the presenter's WorkItem.State under "DeleteSavePoints", both during Initialize and on
 * each checkbox change.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Zalvitec.ixleVan.Client.RepositoryModule.EventArguments;
using Zalvitec.ixleVan.Facade.Jobs;
using System.ComponentModel;
using Zalvitec.ixleVan.Client.RepositoryModule.Items;
using Zalvitec.ixleVan.Client.RepositoryModule.Interfaces;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.RepositoryModule.Properties;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.RepositoryModule.Views
{
    public class RemoveRepositoryConfirmDialogView : RemoveRepoDesigner, IRemoveRepositoryView
    {
        private System.ComponentModel.IContainer components;
        private Zalvitec.Windows.Forms.Controls.Grid gridJobList;
        private Zalvitec.Windows.Forms.Controls.Checkbox cbConfirmRemoveAllSavePoint;

        public bool ShouldDeleteAllSavePoints { get; private set; }

        public RemoveRepositoryConfirmDialogView()
        {
            // Must run first: the localized strings below overwrite the literal texts that
            // InitializeComponent assigns.
            InitializeComponent();
            this.Header.Description = ixleVanCommonStrings.RemoveRepoDescription;
            Header.Title = ixleVanCommonStrings.RemoveRepo;
            gridJobList.DisplayLayout.CaptionAppearance.Image = Properties.Resources.Exclamation16x16;
            gridJobList.Text = ixleVanCommonStrings.RemoveRepoWarning;
            cbConfirmRemoveAllSavePoint.Text = ixleVanCommonStrings.RemoveRepoDeleteAllSavepoints;
            Title = ixleVanCommonStrings.RemoveRepo;
        }

        public override void Initialize()
        {
            base.Initialize();

            // Requires Presenter to be set with RemoveRepoStartupArgs as InputArgs; any other type
            // makes the cast throw.
            RemoveRepoStartupArgs startArgs = (RemoveRepoStartupArgs)this.Presenter.InputArgs;

            BindGridWithJobList(startArgs.JobList);
            // A read-only repository keeps the flag false and the checkbox disabled, so the user
            // can't request savepoint deletion.
            if (startArgs.Tree.RepositoryDTO.IsReadOnly)
            {
                ShouldDeleteAllSavePoints = false;
                cbConfirmRemoveAllSavePoint.Enabled = false;
            }

            // Written here so the state key exists even if the checkbox is never toggled.
            Presenter.WorkItem.State["DeleteSavePoints"] = ShouldDeleteAllSavePoints;
        }

        public void BindGridWithJobList(List<JobTemplateDTO> JobListDTOs)
        {
            // Each DTO is wrapped one-to-one; an empty list gives an empty grid.
            BindingList<RemoveRepositoryItem> jobItems = new BindingList<RemoveRepositoryItem>();

            foreach (JobTemplateDTO job in JobListDTOs)
            {
                jobItems.Add(new RemoveRepositoryItem(job));
            }

            // Redraw is suspended while the source and headers change, then resumed.
            this.gridJobList.BeginUpdate();
            this.gridJobList.DataSource = jobItems;
            gridJobList.ApplyColumnHeaders(typeof(RemoveRepositoryItem));
            this.gridJobList.EndUpdate();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void cbConfirmRemoveAllSavePoint_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // Exceptions here are logged and swallowed, leaving the flag and state at their
                // previous values.
                Zalvitec.Windows.Forms.Controls.Checkbox cb = (Zalvitec.Windows.Forms.Controls.Checkbox)sender;
                ShouldDeleteAllSavePoints = cb.Checked;
                Presenter.WorkItem.State["DeleteSavePoints"] = ShouldDeleteAllSavePoints;
            }
            catch (Exception ex)
            {
                Logger.Get().WriteError("RRCDV remove all exception: {0}", ex.Message);
                Logger.Get().WriteError(ex);
            }
        }

        /// <summary>
        /// Places the checkbox in the Buttons panel and wires its CheckedChanged handler.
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
            Infragistics.Win.Appearance appearance13 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            this.gridJobList = new Zalvitec.Windows.Forms.Controls.Grid(this.components);
            this.cbConfirmRemoveAllSavePoint = new Zalvitec.Windows.Forms.Controls.Checkbox(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.GroupBox)).BeginInit();
            this.GroupBox.SuspendLayout();
            this.Buttons.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridJobList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbConfirmRemoveAllSavePoint)).BeginInit();
            this.SuspendLayout();
            // 
            // GroupBox
            // 
            appearance1.ImageBackgroundOrigin = Infragistics.Win.ImageBackgroundOrigin.Form;
            this.GroupBox.Appearance = appearance1;
            this.GroupBox.Controls.Add(this.gridJobList);
            this.GroupBox.Location = new System.Drawing.Point(0, 64);
            this.GroupBox.Size = new System.Drawing.Size(550, 250);
            // 
            // Header
            // 
            this.Header.Description = "Please confirm you wish to remove the repository.  The savepoints can optionally be deleted.";
            this.Header.Size = new System.Drawing.Size(550, 64);
            this.Header.Title = "Remove Repository";
            // 
            // Buttons
            // 
            this.Buttons.Controls.Add(this.cbConfirmRemoveAllSavePoint);
            this.Buttons.Location = new System.Drawing.Point(0, 314);
            this.Buttons.Size = new System.Drawing.Size(550, 48);
            this.Buttons.Controls.SetChildIndex(this.cbConfirmRemoveAllSavePoint, 0);
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Size = new System.Drawing.Size(88, 26);
            // 
            // gridJobList
            // 
            appearance2.BackColor = System.Drawing.SystemColors.Window;
            appearance2.BorderColor = System.Drawing.Color.Silver;
            this.gridJobList.DisplayLayout.Appearance = appearance2;
            this.gridJobList.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            this.gridJobList.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance3.ForeColor = System.Drawing.Color.Red;
            appearance3.TextHAlignAsString = "Left";
            this.gridJobList.DisplayLayout.CaptionAppearance = appearance3;
            this.gridJobList.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.True;
            appearance4.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance4.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance4.BorderColor = System.Drawing.SystemColors.Window;
            this.gridJobList.DisplayLayout.GroupByBox.Appearance = appearance4;
            appearance5.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridJobList.DisplayLayout.GroupByBox.BandLabelAppearance = appearance5;
            this.gridJobList.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridJobList.DisplayLayout.GroupByBox.Hidden = true;
            appearance6.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance6.BackColor2 = System.Drawing.SystemColors.Control;
            appearance6.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance6.ForeColor = System.Drawing.SystemColors.GrayText;
            this.gridJobList.DisplayLayout.GroupByBox.PromptAppearance = appearance6;
            this.gridJobList.DisplayLayout.InterBandSpacing = 0;
            this.gridJobList.DisplayLayout.MaxColScrollRegions = 1;
            this.gridJobList.DisplayLayout.MaxRowScrollRegions = 1;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            appearance7.ForeColor = System.Drawing.SystemColors.ControlText;
            this.gridJobList.DisplayLayout.Override.ActiveCellAppearance = appearance7;
            appearance8.BackColor = System.Drawing.SystemColors.Highlight;
            appearance8.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.gridJobList.DisplayLayout.Override.ActiveRowAppearance = appearance8;
            this.gridJobList.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridJobList.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridJobList.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance9.BackColor = System.Drawing.SystemColors.Window;
            this.gridJobList.DisplayLayout.Override.CardAreaAppearance = appearance9;
            appearance10.BorderColor = System.Drawing.Color.Silver;
            appearance10.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridJobList.DisplayLayout.Override.CellAppearance = appearance10;
            this.gridJobList.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.gridJobList.DisplayLayout.Override.CellPadding = 0;
            appearance11.BackColor = System.Drawing.SystemColors.Control;
            appearance11.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance11.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance11.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance11.BorderColor = System.Drawing.SystemColors.Window;
            this.gridJobList.DisplayLayout.Override.GroupByRowAppearance = appearance11;
            appearance12.TextHAlignAsString = "Left";
            this.gridJobList.DisplayLayout.Override.HeaderAppearance = appearance12;
            this.gridJobList.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridJobList.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance13.BackColor = System.Drawing.SystemColors.Window;
            appearance13.BorderColor = System.Drawing.Color.Silver;
            this.gridJobList.DisplayLayout.Override.RowAppearance = appearance13;
            this.gridJobList.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance14.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridJobList.DisplayLayout.Override.TemplateAddRowAppearance = appearance14;
            this.gridJobList.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridJobList.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridJobList.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridJobList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridJobList.Location = new System.Drawing.Point(1, 0);
            this.gridJobList.Name = "gridJobList";
            this.gridJobList.Size = new System.Drawing.Size(548, 249);
            this.gridJobList.TabIndex = 3;
            this.gridJobList.Text = "Warning: Removing this repository will cause all associated jobs to be disabled.";
            // 
            // cbConfirmRemoveAllSavePoint
            // 
            this.cbConfirmRemoveAllSavePoint.BackColor = System.Drawing.Color.Transparent;
            this.cbConfirmRemoveAllSavePoint.BackColorInternal = System.Drawing.Color.Transparent;
            this.cbConfirmRemoveAllSavePoint.Location = new System.Drawing.Point(15, 10);
            this.cbConfirmRemoveAllSavePoint.Name = "cbConfirmRemoveAllSavePoint";
            this.cbConfirmRemoveAllSavePoint.Size = new System.Drawing.Size(330, 30);
            this.cbConfirmRemoveAllSavePoint.TabIndex = 8;
            this.cbConfirmRemoveAllSavePoint.Text = "Delete all savepoints in this repository.";
            this.cbConfirmRemoveAllSavePoint.CheckedChanged += new System.EventHandler(this.cbConfirmRemoveAllSavePoint_CheckedChanged);
            // 
            // RemoveRepositoryConfirmDialogView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Name = "RemoveRepositoryConfirmDialogView";
            this.Size = new System.Drawing.Size(550, 362);
            this.Title = "Remove Repository";
            ((System.ComponentModel.ISupportInitialize)(this.GroupBox)).EndInit();
            this.GroupBox.ResumeLayout(false);
            this.Buttons.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridJobList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbConfirmRemoveAllSavePoint)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
