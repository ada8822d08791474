/*
 * Shows a read-only summary of the virtual appliance deployment settings as a wizard page, and
 * asks the presenter to deploy when the page is left with Next. The grid is bound to the
 * designer's DataSet, where ParentTable rows are section headings and ChildTable rows are
 * name/value pairs linked to them by colParentID. SetupBindings runs on Load: it binds the grid,
 * configures its bands, fills the tables and expands the rows. Each ShowFromNext clears and
 * refills the tables from the presenter's deployment DTO. The presenter arrives through the
 * injected Presenter property, which also gives it this view; PowerOnVa exposes the checkbox.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Windows.Forms.Wizard;

using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Presenters;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Interfaces;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Constants;
using Zalvitec.ixleVan.Facade.DTO;

using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Views
{
    /// <summary>
    /// Handles the display of the Confirmation page
    /// </summary>
    [SmartPart]
    public partial class ConfirmationView : WizardPage, IConfirmationView
    {
        #region Members:

        /// <summary>
        /// Starts at -1 so the first ChildIndex read yields 0. It is never reset, so each refill
        /// keeps counting upward; the Clear before each refill removes the old rows, so the unique
        /// constraint on colChildID still holds.
        /// </summary>
        private int _childIndex = -1;
        /// <summary>
        /// Must match the TableName values set on the designer's tables, or the Tables[...] lookups
        /// return null.
        /// </summary>
        private const string parentTable = "ParentTable";
        private const string childTable = "ChildTable";
        private ConfirmationPresenter _presenter;
        /// <summary>
        /// Cached by WizardContainer after its first lookup.
        /// </summary>
        private Wizard _wizardContainer;
        private WorkItem rootWorkItem;

        #endregion Members:

        #region Constructors:

        public ConfirmationView()
        {
            // Must run first, because every statement below uses controls that it creates.
            InitializeComponent();

            //Hook into the VIEW Load event
            this.Load += new EventHandler(View_Load);
            // Rebuilds the summary each time the page is reached with Next, so it reflects choices
            // changed on earlier pages.
            ShowFromNext += new System.EventHandler(ConfirmationView_ShowFromNext);
            // Leaving this page with Next is what starts the deployment.
            CloseFromNext += new Zalvitec.Windows.Forms.Wizard.PageEventHandler(CloseView);
            // Runs after InitializeComponent so the localized checkbox text replaces the
            // designer's text.
            LocalizeStrings();

            // These settings override parts of the designer layout; ExtendLastColumn stretches the
            // last visible column to the grid's width.
            confirmationGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;

            // hide the caption at the top of the grid
            confirmationGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            confirmationGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            confirmationGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            confirmationGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            confirmationGrid.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            // Replaces the designer's EditAndSelectText, so clicking a cell no longer enters edit
            // mode.
            confirmationGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            confirmationGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            confirmationGrid.DisplayLayout.Override.HeaderAppearance.TextHAlign = Infragistics.Win.HAlign.Left;
            confirmationGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            confirmationGrid.DisplayLayout.MaxRowScrollRegions = 1;
            confirmationGrid.DisplayLayout.GroupByBox.Hidden = true;
            // With CellMultiLine, rows grow to fit wrapped text; band 0 is further capped at 12
            // lines in DisplayVaDeploymentConfirmationSummary.
            confirmationGrid.DisplayLayout.Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
            confirmationGrid.DisplayLayout.Override.CellMultiLine = Infragistics.Win.DefaultableBoolean.True;
            confirmationGrid.DisplayLayout.Override.MaxSelectedRows = 0;
            confirmationGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;

            // A row keeps its expansion indicator until it is expanded, and loses it then if it
            // has no children.
            confirmationGrid.DisplayLayout.Override.ExpansionIndicator = Infragistics.Win.UltraWinGrid.ShowExpansionIndicator.CheckOnExpand;

            // Matches the window color so a selected cell looks no different, together with the
            // SelectType None settings below.
            confirmationGrid.DisplayLayout.Override.SelectedCellAppearance.BackColor = System.Drawing.SystemColors.Window;
            confirmationGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            confirmationGrid.DisplayLayout.Override.SelectTypeCol = Infragistics.Win.UltraWinGrid.SelectType.None;
            confirmationGrid.DisplayLayout.Override.SelectTypeGroupByRow = Infragistics.Win.UltraWinGrid.SelectType.None;
            confirmationGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.None;

            // The power-on option starts checked.
            checkboxPower.Checked = true;
        }

        #endregion Constructors:

        #region IConfirmationView Members

        /// <summary>
        /// Reports the checkbox state at the moment of the call.
        /// </summary>
        public bool PowerOnVa()
        {
            return checkboxPower.Checked;
        }

        #endregion IConfirmationView Members

        #region Properties:

        /// <summary>
        /// Receive Presenter Instance
        /// </summary>
        [CreateNew]
        public ConfirmationPresenter Presenter
        {
            // Order matters: the field is set first, then the presenter gets this view as its
            // View; a null value throws on the second statement.
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        /// <summary>
        /// Root WorkItem
        /// </summary>
        [ServiceDependency]
        public WorkItem RootWorkItem
        {
            // Only stored here; WizardContainer reads it on first use.
            set
            {
                rootWorkItem = value;
            }
        }

        /// <summary>
        /// Reading this property has a side effect: every read increments the counter, so each
        /// child row takes the next ID (0, 1, 2, ...). Any extra read skips an ID.
        /// </summary>
        private int ChildIndex
        {
            get
            {
                _childIndex++;
                return _childIndex;
            }
        }

        /// <summary>
        /// The lookup is lazy and needs RootWorkItem to be set before the first read; if the
        /// workspace is not a Wizard, the as cast gives null and the lookup repeats on later reads.
        /// </summary>
        internal Wizard WizardContainer
        {
            get
            {
                if (_wizardContainer == null)
                {
                    _wizardContainer = rootWorkItem.Workspaces[Constants.WorkSpaceNames.MAIN_SHELL_WORKSPACE] as Wizard;
                }
                return _wizardContainer;
            }
        }

        #endregion Properties:

        #region Methods:

        /// <summary>
        /// The page event arguments are not inspected; any close from Next triggers DeployVA.
        /// </summary>
        private void CloseView(object sender, PageEventArgs e)
        {
            _presenter.DeployVA();
        }

        /// <summary>
        /// Sets the accessibility texts and replaces the checkbox text with the localized resource.
        /// </summary>
        private void LocalizeStrings()
        {
            AccessibleName = ixleVanCommonStrings.VADConfirmationTitle;
            AccessibleDescription = ixleVanCommonStrings.VADConfirmationDescription;
            checkboxPower.Text = ixleVanCommonStrings.VADPowerOnAfterDeployment;
        }

        /// <summary>
        /// The rows are refilled first, because expansion applies only to rows that exist when it
        /// runs.
        /// </summary>
        private void ConfirmationView_ShowFromNext(object sender, System.EventArgs e)
        {
            DisplayVaDeploymentConfirmationSummary();
            ExpandGridRows();
        }

        private void View_Load(object sender, EventArgs e)
        {
            SetupBindings();
        }

        /// <summary>
        /// BeginUpdate and EndUpdate suspend grid painting while rows change. Clear empties every
        /// table but keeps the schema and relations. Each parent row is added before its children,
        /// so the foreign key constraint finds the parent. Child arrays follow ChildTable's column
        /// order: colParentID, colChildID, name, value. Section IDs run from offset to offset plus
        /// 5.
        /// </summary>
        private void DisplayVaDeploymentConfirmationSummary()
        {
            confirmationGrid.BeginUpdate();
            dsVAConfirmation.Clear();

            const int offset = 0;
            // Caps auto-sized heading rows at 12 lines of text.
            confirmationGrid.DisplayLayout.Bands[0].Override.RowSizingAutoMaxLines = 12;
            // Heading rows carry an empty value; their details are child rows.
            dsVAConfirmation.Tables[parentTable].Rows.Add(new object[] { offset, ixleVanCommonStrings.VADOVFInformation, string.Empty });

            // Only the label of the OVF option changes; the location row below is added either
            // way.
            if (_presenter._deploymentDTO.DownloadFile)
            {
                dsVAConfirmation.Tables[childTable].Rows.Add(new object[] { offset, ChildIndex, ixleVanCommonStrings.VADOVFOptionSelected, ixleVanCommonStrings.VADUseDownloadedOVFOption });
            }
            else
            {
                dsVAConfirmation.Tables[childTable].Rows.Add(new object[] { offset, ChildIndex, ixleVanCommonStrings.VADOVFOptionSelected, ixleVanCommonStrings.VADUseLocalOption });
            }
            dsVAConfirmation.Tables[childTable].Rows.Add(new object[] { offset, ChildIndex, ixleVanCommonStrings.Location, _presenter._deploymentDTO.FileLocation });

            // The appliance name is a heading row that holds its value directly and has no
            // children.
            dsVAConfirmation.Tables[parentTable].Rows.Add(new object[] { 1 + offset, ixleVanCommonStrings.VAName, _presenter._deploymentDTO.VAName });

            dsVAConfirmation.Tables[parentTable].Rows.Add(new object[] { 2 + offset, ixleVanCommonStrings.VADVAHostSelection, string.Empty });
            // Both branches show SelectedHostNodeDTO.Name under a different label, so
            // SelectedHostNodeDTO must be non-null here.
            if (_presenter._deploymentDTO.VAonHost)
            {
                dsVAConfirmation.Tables[childTable].Rows.Add(new object[] { 2 + offset, ChildIndex, ixleVanCommonStrings.VADVAAssociation, ixleVanCommonStrings.VADVAOnHost });
                dsVAConfirmation.Tables[childTable].Rows.Add(new object[] { 2 + offset, ChildIndex, ixleVanCommonStrings.Host, _presenter._deploymentDTO.SelectedHostNodeDTO.Name });
            }
            else
            {
                dsVAConfirmation.Tables[childTable].Rows.Add(new object[] { 2 + offset, ChildIndex, ixleVanCommonStrings.VADVAAssociation, ixleVanCommonStrings.VADVAOnCluster });
                dsVAConfirmation.Tables[childTable].Rows.Add(new object[] { 2 + offset, ChildIndex, ixleVanCommonStrings.VADHostUnderClusterName, _presenter._deploymentDTO.SelectedHostNodeDTO.Name });
            }

            dsVAConfirmation.Tables[parentTable].Rows.Add(new object[] { 3 + offset, ixleVanCommonStrings.VADVAOptions, string.Empty });
            dsVAConfirmation.Tables[childTable].Rows.Add(new object[] { 3 + offset, ChildIndex, ixleVanCommonStrings.VADCPUAllocation, _presenter._deploymentDTO.CPUAllocation });
            dsVAConfirmation.Tables[childTable].Rows.Add(new object[] { 3 + offset, ChildIndex, ixleVanCommonStrings.VADMemory, GetMemoryString() });
            // Datastore and network rows appear only when those choices are set, so this section
            // has three to five children.
            if (_presenter._deploymentDTO.VADatastore != null)
            {
                dsVAConfirmation.Tables[childTable].Rows.Add(new object[] { 3 + offset, ChildIndex, ixleVanCommonStrings.VADVADatastore, _presenter._deploymentDTO.VADatastore.Name });
            }
            if (_presenter._deploymentDTO.SelectedNetwork != null)
            {
                dsVAConfirmation.Tables[childTable].Rows.Add(new object[] { 3 + offset, ChildIndex, ixleVanCommonStrings.VADAssignNetwork, _presenter._deploymentDTO.SelectedNetwork.Name });
            }
            if (_presenter._deploymentDTO.UseVAForFLR)
            {
                dsVAConfirmation.Tables[childTable].Rows.Add(new object[] { 3 + offset, ChildIndex, ixleVanCommonStrings.VADUseVAForLFLR, ixleVanCommonStrings.Yes });
            }
            else
            {
                dsVAConfirmation.Tables[childTable].Rows.Add(new object[] { 3 + offset, ChildIndex, ixleVanCommonStrings.VADUseVAForLFLR, ixleVanCommonStrings.No });
            }

            dsVAConfirmation.Tables[parentTable].Rows.Add(new object[] { 4 + offset, ixleVanCommonStrings.VADDatastoreConfiguration, string.Empty });
            // Without a scratch disk datastore, the first row shows a formatted message built from
            // two resources, and the size row shows NA.
            if (_presenter._deploymentDTO.ScratchDiskdatastore != null)
            {
                dsVAConfirmation.Tables[childTable].Rows.Add(new object[] { 4 + offset, ChildIndex, ixleVanCommonStrings.VADScratchDiskDS, _presenter._deploymentDTO.ScratchDiskdatastore.Name });
                dsVAConfirmation.Tables[childTable].Rows.Add(new object[] { 4 + offset, ChildIndex, ixleVanCommonStrings.VADScratchDisk, GetScratchDiskString() });
            }
            else
            {
                dsVAConfirmation.Tables[childTable].Rows.Add(new object[] { 4 + offset, ChildIndex, ixleVanCommonStrings.VADScratchDiskDS, string.Format(ixleVanCommonStrings.VADNoVAForReplication, ixleVanCommonStrings.VADScratchDiskDSNotSpecified, ixleVanCommonStrings.VADUseVAForBackupRestoreOnly) });
                dsVAConfirmation.Tables[childTable].Rows.Add(new object[] { 4 + offset, ChildIndex, ixleVanCommonStrings.VADScratchDisk, ixleVanCommonStrings.NA });
            }

            dsVAConfirmation.Tables[parentTable].Rows.Add(new object[] { 5 + offset, ixleVanCommonStrings.VADIPConfigTitle, string.Empty });
            // DHCP or static IP is the only IP detail listed.
            dsVAConfirmation.Tables[childTable].Rows.Add(new object[] { 5 + offset, ChildIndex, ixleVanCommonStrings.VADConfigurationType, _presenter._deploymentDTO.UseDHCP ? ixleVanCommonStrings.VADUseDHCP : ixleVanCommonStrings.VADUseStaticIP });

            confirmationGrid.EndUpdate();
        }

        /// <summary>
        /// Bands exist only after DataSource is assigned. Bands 0, 1 and 2 follow the relations
        /// ParentTable → ChildTable → GrandChildTable. Columns 0 and 1 in bands 1 and 2 are the two
        /// ID columns of each table, so only the names and values stay visible.
        /// </summary>
        private void SetupBindings()
        {
            confirmationGrid.DataSource = dsVAConfirmation;

            confirmationGrid.DisplayLayout.Bands[0].ColHeadersVisible = false;  // hide column names from DataSet schema
            confirmationGrid.DisplayLayout.Bands[0].Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.None;
            confirmationGrid.DisplayLayout.Bands[0].Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            confirmationGrid.DisplayLayout.Bands[0].Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.None;

            confirmationGrid.DisplayLayout.Bands[1].ColHeadersVisible = false;  // hide column names from DataSet schema
            confirmationGrid.DisplayLayout.Bands[1].Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            confirmationGrid.DisplayLayout.Bands[1].Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
            confirmationGrid.DisplayLayout.Bands[1].Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.None;
            confirmationGrid.DisplayLayout.Bands[1].Columns[0].Hidden = true;
            confirmationGrid.DisplayLayout.Bands[1].Columns[1].Hidden = true;

            confirmationGrid.DisplayLayout.Bands[2].ColHeadersVisible = false;  // hide column names from DataSet schema
            confirmationGrid.DisplayLayout.Bands[2].Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.None;
            confirmationGrid.DisplayLayout.Bands[2].Override.RowSizing = Infragistics.Win.UltraWinGrid.RowSizing.AutoFixed;
            confirmationGrid.DisplayLayout.Bands[2].Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.None;
            confirmationGrid.DisplayLayout.Bands[2].Columns[0].Hidden = true;
            confirmationGrid.DisplayLayout.Bands[2].Columns[1].Hidden = true;

            // Runs here as well as in ShowFromNext, so the grid has rows as soon as it loads.
            DisplayVaDeploymentConfirmationSummary();
            ExpandGridRows();
        }

        /// <summary>
        /// Expand the grid
        /// </summary>
        private void ExpandGridRows()
        {
            // Visits top-level rows only; ExpandAll also opens their descendants.
            foreach (Infragistics.Win.UltraWinGrid.UltraGridRow row in confirmationGrid.Rows)
            {
                if (row.IsExpandable)
                {
                    row.ExpandAll();
                }
            }
        }

        private string GetMemoryString()
        {
            // Fills the two placeholders of the VADValueType resource with the memory size and the
            // memory type.
            return string.Format(ixleVanCommonStrings.VADValueType, _presenter._deploymentDTO.MemorySizeInMB, _presenter._deploymentDTO.MemoryType);
        }

        private string GetScratchDiskString()
        {
            if (_presenter._deploymentDTO.ReplicationVA)
            {
                // Integer division turns KB into whole MB; any remainder below 1 MB is dropped.
                int scratchSize = (int)(_presenter._deploymentDTO.ScratchDiskSizeInKB / 1024L);
                // Above 1024 MB the value is shown in GB, rounded to two decimals. For example,
                // 2,621,440 KB is 2560 MB, shown as 2.5 GB; 1,048,576 KB is exactly 1024 MB, which
                // is not above the limit, so it stays 1024 MB.
                string scratchSizeUnits = scratchSize > 1024 ? ixleVanCommonStrings.GB : ixleVanCommonStrings.MB;
                return string.Format(ixleVanCommonStrings.VADValueType, scratchSize > 1024 ? Math.Round(scratchSize / 1024.0, 2) : scratchSize, scratchSizeUnits);
            }
            else
            {
                // When ReplicationVA is false, the size shows NA with an empty unit.
                return string.Format(ixleVanCommonStrings.VADValueType, ixleVanCommonStrings.NA, string.Empty);    // not applicable
            }
        }

        protected override void Dispose(bool disposing)
        {
            // Removes the Load handler that the constructor attached.
            this.Load -= new EventHandler(View_Load);

            if (disposing && (components != null))
            {
                // Disposes the designer-created container and the components it holds.
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion Methods:
    }
}
