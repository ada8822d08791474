/*
 * Wizard page where the user pairs each source network adapter with a target network for a
 * replication job, using a grid bound to a list of adapter rows and a drop-down bound to a list of
 * target networks. The presenter fills both lists, which the view owns, and the view rebinds the
 * controls to show them. When the page is shown, it is skipped if the presenter reports an empty
 * adapter list. It is repopulated only while the presenter is marked dirty, and preseed or edit
 * values are then applied. On closing with Next, every checked row becomes a
 * ReplicationNetworkMapping in the job template. The presenter must be injected before Load,
 * because every handler calls it.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Advanced.Interfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Advanced.Presenters;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Adapters;
using Zalvitec.ixleVan.Client.JobWizardModule.Common;
using Zalvitec.Windows.Forms.Controls;
using Zalvitec.Windows.Forms.Wizard;
using Zalvitec.ixleVan.Client.JobWizardModule.Properties;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Facade.Replication;
using Constants = Zalvitec.ixleVan.Client.JobWizardModule.Constants;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Advanced.Views
{
    /// <summary>
    /// The SmartPart attribute lets the Composite UI container host this control and fill the
    /// properties marked CreateNew and ServiceDependency.
    /// </summary>
    [SmartPart]
    public class ReplNetworkMappingView : WizardPage, IReplNetworkMappingView, IWizardPageView
    {
        #region Fields

        /// <summary>
        /// Assigned through the injected Presenter property, which also points the presenter back
        /// at this view; each wizard handler and cell-change handler dereferences it.
        /// </summary>
        private ReplNetworkMappingPresenter _presenter;
        /// <summary>
        /// Provides the edit-mode flag, the job template that receives the mappings, and the
        /// workspace lookup used by WizardContainer.
        /// </summary>
        private ReplAdvancedWorkItem _rootWorkItem;
        /// <summary>
        /// Cached on first successful lookup by WizardContainer.
        /// </summary>
        private Wizard _wizardContainer;
        /// <summary>
        /// The grid's DataSource; it is readonly and cleared in place by Reset, so the grid stays
        /// bound to the same instance while the presenter refills it.
        /// </summary>
        private readonly List<ReplNetworkMappingRow> _networkMappingRowList = new List<ReplNetworkMappingRow>();
        /// <summary>
        /// The drop-down's DataSource. The drop-down is also the value list of the
        /// TargetNetworkName column, so this list limits the targets a row can choose.
        /// </summary>
        private readonly List<NetworkListItem> _targetNetworkList = new List<NetworkListItem>();
        #endregion

        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="ReplNetworkMappingView"/> class.
        /// </summary>
        public ReplNetworkMappingView()
        {
            // Must run first, because the following lines and SetupGrid use controls created here.
            InitializeComponent();
            AccessibleName = ixleVanCommonStrings.ReplicationNetwork_title;
            AccessibleDescription = ixleVanCommonStrings.ReplicationNetwork_titleDesc;
            _groupBox1.Text = ixleVanCommonStrings.ReplicationNetwork_grpName;
            Load += ViewLoad;
            ShowFromNext += ViewShowFromNext;
            ShowFromBack += ViewShowFromBack;
            CloseFromNext += ViewClose;
            SetupGrid();
        }

        #endregion
        #region Properties and Indexers

        /// <summary>
        /// Sets the presenter.
        /// </summary>
        /// <value>The presenter.</value>
        [CreateNew]
        public ReplNetworkMappingPresenter Presenter { set { _presenter = value; _presenter.View = this; } }

        /// <summary>
        /// Sets the root work item.
        /// </summary>
        /// <value>The root work item.</value>
        [ServiceDependency]
        public ReplAdvancedWorkItem RootWorkItem { set { _rootWorkItem = value; } }


          /// <summary>
          /// Sets up the grid.
          /// </summary>
        private void SetupGrid()
        {
            _cboNetworkMapping.ApplyColumnHeaders(typeof(NetworkListItem), 0);
            // Binds the list object itself, so later changes show up only after the DataBind calls
            // in PopulateControls and ViewShow.
            _cboNetworkMapping.DataSource = _targetNetworkList;

            _gridNetworkMapping.ApplyColumnHeaders(typeof(ReplNetworkMappingRow), 0);
            _gridNetworkMapping.DrawFilter = new NoFocusRectangle();
            _gridNetworkMapping.DataSource = _networkMappingRowList;
            _gridNetworkMapping.InitializeLayout += GridNetworkMappingInitializeLayout;

            // Column keys are property names of ReplNetworkMappingRow, so renaming a row property
            // breaks these string lookups.
            _gridNetworkMapping.DisplayLayout.Bands[0].Columns["IsMapped"].Header.Appearance.Image = Properties.Resources.network16x16;
            // The layout default is RowSelect (set in InitializeComponent); this lets a single
            // click toggle the checkbox instead of only selecting the row.
            _gridNetworkMapping.DisplayLayout.Bands[0].Columns["IsMapped"].CellClickAction = CellClickAction.Edit;
            // A DropDownList style over the drop-down means a target name can only be picked from
            // _targetNetworkList, not typed.
            _gridNetworkMapping.DisplayLayout.Bands[0].Columns["TargetNetworkName"].ValueList = _cboNetworkMapping;
            _gridNetworkMapping.DisplayLayout.Bands[0].Columns["TargetNetworkName"].Style = ColumnStyle.DropDownList;

            _gridNetworkMapping.DisplayLayout.Bands[0].Columns["IsMapped"].Header.Appearance.TextHAlign = HAlign.Left;
            _gridNetworkMapping.DisplayLayout.Bands[0].Columns["TargetNetworkName"].Header.Appearance.TextHAlign = HAlign.Left;
            _gridNetworkMapping.DisplayLayout.Bands[0].Columns["SourceNetworkAdapterNetworkName"].Header.Appearance.TextHAlign = HAlign.Left;
            _gridNetworkMapping.DisplayLayout.Bands[0].Columns["NetworkAdapterName"].Header.Appearance.TextHAlign = HAlign.Left;

            _gridNetworkMapping.SetupColumn("NetworkAdapterName", ixleVanCommonStrings.NetworkAdapterName, 1);
            _gridNetworkMapping.SetupColumn("SourceNetworkAdapterNetworkName", ixleVanCommonStrings.SourceNetworkAdapterNetworkName, 2);
            _gridNetworkMapping.SetupColumn("TargetNetworkName", ixleVanCommonStrings.TargetNetworkName, 3);
            _gridNetworkMapping.SetupColumn("IsMapped", string.Empty, 25, 1);

            // Validation is rerun on each user edit of a cell, such as ticking IsMapped or
            // choosing a target.
            _gridNetworkMapping.CellChange += GridNetworkMappingCellChange;

            // This is a work around to remove the highlight
            _gridNetworkMapping.Visible = false;
        }

        /// <summary>
        /// Gridnetworkmappings the cell change.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Infragistics.Win.UltraWinGrid.CellEventArgs"/> instance containing the event data.</param>
        private void GridNetworkMappingCellChange(object sender, CellEventArgs e)
        {
            // Lets the presenter re-check the mappings, so the view's ValidSettings or
            // InvalidSettings can switch the wizard's Next button.
            _presenter.ValidateSettings();
        }

        #region Wizard Events

        /// <summary>
        /// Views the show from next.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ViewShowFromNext(object sender, EventArgs e)
        {
            //Validate vms
            if (_presenter.VirtualMachineAdapters != null && _presenter.VirtualMachineAdapters.Count == 0)
            {
                // A non-null list with zero adapters skips the page forward at once; a null list
                // does not skip and falls through to ViewShow.
                WizardContainer.Next();
                return;
            }

            ViewShow();

        }

        /// <summary>
        /// Views the show from back.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ViewShowFromBack(object sender, EventArgs e)
        {
            //Validate vms
            if (_presenter.VirtualMachineAdapters != null && _presenter.VirtualMachineAdapters.Count == 0)
            {
                // Mirrors the forward skip, so pressing Back from the following page does not stop
                // on an empty mapping page.
                WizardContainer.Back();
                return;
            }

            ViewShow();

        }

        /// <summary>
        /// Views the show.
        /// </summary>
        private void ViewShow()
        {
            // check if we need to refresh the controls
            if (_presenter.IsDirty)
            {
                // The order matters: reload both lists and rebind, apply defaults to the fresh
                // rows, then clear IsDirty. Later visits then keep the user's edits instead of
                // rebuilding them.
                PopulateControls();
                _presenter.SetDefaults();
                _presenter.IsDirty = false;
            }

            // Its boolean result is used just below: when true, SetForEdit runs even if the work
            // item is not in edit mode.
            bool exists = _presenter.SetPreseedNetworkValues();

            // Undoes the Visible = false set in SetupGrid, then rebinds so the grid reflects the
            // rows as they stand after the steps above.
            _gridNetworkMapping.Visible = true;
            _gridNetworkMapping.DataBind();

            // Sets the values for edit.
            if (_rootWorkItem.IsInEditMode || exists)
                _presenter.SetForEdit();

        }


        /// <summary>
        /// For collect network mappings when view is closed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Zalvitec.Windows.Forms.Wizard.PageEventArgs"/> instance containing the event data.</param>
        private void ViewClose(object sender, PageEventArgs e)
        {
            // Clearing first means each pass through Next rebuilds the mappings, so leaving the
            // page twice does not add duplicates.
            _rootWorkItem.ReplicationJobTemplate.NetworkMappings.Clear();

            // Move network mappings to DTO
            foreach (UltraGridRow row in _gridNetworkMapping.Rows)
            {
                // Get Mapping Row
                ReplNetworkMappingRow state = (ReplNetworkMappingRow)row.ListObject;
                // Only checked rows are saved, keyed by SourceNetworkAdapterKey; unchecked rows
                // leave no entry. The cast assumes the grid is bound to ReplNetworkMappingRow
                // objects.
                if (state.IsMapped)
                {
                    // Create a network mapping
                    ReplicationNetworkMapping networkMapping = new ReplicationNetworkMapping
                        {
                            Key = state.SourceNetworkAdapterKey,
                            TargetNetworkName = state.TargetNetworkName
                        };

                    // Add to the job template's network mappings
                    _rootWorkItem.ReplicationJobTemplate.NetworkMappings.Add(networkMapping);
                }
            }
        }

        /// <summary>
        /// Views the load.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void ViewLoad(object sender, EventArgs e)
        {
            // Runs once on Load, before any show event reaches ViewShow.
            _presenter.Initialize();
        }

        #endregion

        #endregion
        #region Provider Methods
        /// <summary>
        /// Resets this instance.
        /// </summary>
        public void Reset()
        {
            // Empties both bound lists in place without rebinding; the controls update on the next
            // DataBind.
            _networkMappingRowList.Clear();
            _targetNetworkList.Clear();
        }

        /// <summary>
        /// Sets the networks.
        /// </summary>
        /// <param name="adapterMappings">keys = adapter key, Value = network name</param>
        public void SetNetworks(IDictionary<int, string> adapterMappings)
        {
            // A non-empty dictionary first unticks every row, so only pairs found below end up
            // ticked. An empty dictionary ticks all rows instead. Example: rows keyed 1, 2 and 3
            // with {2: "LAN"}, where "LAN" is in the target list, end with only row 2 ticked,
            // mapped to LAN.
            if (adapterMappings.Count > 0)
            {
                _networkMappingRowList.ForEach(x => x.IsMapped = false);
            }
            else
            {
                _networkMappingRowList.ForEach(x => x.IsMapped = true);
            }

            foreach (KeyValuePair<int, string> adapterMap in adapterMappings)
            {
                // Keys with no matching row are ignored; if rows share a key, only the first found
                // is updated.
                ReplNetworkMappingRow networkMappingRow = _networkMappingRowList.Find(x => x.SourceNetworkAdapterKey == adapterMap.Key);

                if (networkMappingRow != null)
                {
                    NetworkListItem network = _targetNetworkList.Find(x => x.Name == adapterMap.Value);
                    // A network name missing from the target list leaves the row unticked, keeping
                    // its previous target name.
                    if (network != null)
                    {
                        networkMappingRow.TargetNetworkName = network.Name;
                        networkMappingRow.IsMapped = true;
                    }
                }
            }
        }

        /// <summary>
        /// Disables the controls.
        /// </summary>
        public void DisableControls()
        {
            // Only the grid is toggled; the page and the wizard buttons are unaffected.
            _gridNetworkMapping.Enabled = false;
        }

        /// <summary>
        /// Enables the controls.
        /// </summary>
        public void EnableControls()
        {
            _gridNetworkMapping.Enabled = true;
        }

        /// <summary>
        /// Invalids the settings.
        /// </summary>
        public void InvalidSettings()
        {
            // Blocks moving forward until ValidSettings re-enables Next.
            WizardContainer.NextEnabled = false;
        }

        /// <summary>
        /// Valids the settings.
        /// </summary>
        public void ValidSettings()
        {
            WizardContainer.NextEnabled = true;
        }

        /// <summary>
        /// Hides the controls.
        /// </summary>
        public void HideControls()
        {
            // panelHideGrid and _groupBox1 both fill the page, so z-order decides which one covers
            // the other; bringing the panel forward hides the grid.
            panelHideGrid.BringToFront();
        }

        /// <summary>
        /// Shows the controls.
        /// </summary>
        public void ShowControls()
        {
            _groupBox1.BringToFront();
        }

        #endregion
        #region Presenter Methods

        /// <summary>
        /// Gets the network mapping row list.
        /// </summary>
        /// <value>The network mapping row list.</value>
        public List<ReplNetworkMappingRow> NetworkMappingRowList
        {
            // Returns the live bound list, so the presenter fills the grid's rows through it.
            get { return _networkMappingRowList; }
        }

        /// <summary>
        /// Gets the network list item list.
        /// </summary>
        /// <value>The network list item list.</value>
        public List<NetworkListItem> NetworkListItems
        {
            get { return _targetNetworkList; }
        }

        /// <summary>
        /// Gets the network mapping.
        /// </summary>
        /// <value>The network mapping.</value>
        public IEnumerable<Mapping> NetworkMapping
        {
            get
            {
                // Evaluated lazily on each enumeration, reading the rows as they are at that
                // moment.
                foreach (ReplNetworkMappingRow datastoreMappingRow in _networkMappingRowList)
                {
                    // Rows whose NetworkAdapterName equals the CouldNotLoadNetworks text produce
                    // no Mapping.
                    if (datastoreMappingRow.NetworkAdapterName != ixleVanCommonStrings.CouldNotLoadNetworks)
                        yield return datastoreMappingRow.GetNetworkMapping();
                }
            }
        }

        /// <summary>
        /// Gets the wizard container.
        /// </summary>
        /// <value>The wizard container.</value>
        public Wizard WizardContainer
        {
            get
            {
                // Only a non-null result is kept; if the workspace is missing or not a Wizard, the
                // lookup is repeated on the next call.
                return _wizardContainer ??
                       (_wizardContainer =
                        _rootWorkItem.Workspaces[JobWizardModule.Constants.WorkSpaceNames.MAIN_SHELL_WORKSPACE] as Wizard);
            }
        }

        /// <summary>
        /// Populates the controls.
        /// </summary>
        public void PopulateControls()
        {
            // The presenter fills both lists first, and both controls are then rebound so they
            // display the new contents.
            _presenter.PopulateSourceNetwork();
            _presenter.PopulateTargetNetwork();

            _cboNetworkMapping.DataBind();
            _gridNetworkMapping.DataBind();

            // work around to fix empty network error
            bool noNetworkFound = NetworkMappingRowList.Count == 1 && NetworkMappingRowList[0].SourceNetworkAdapterNetworkName == ixleVanCommonStrings.CouldNotLoadNetworks;
            // The no-network case is exactly one row whose source network name equals the
            // CouldNotLoadNetworks text. Two rows, even if one carries that text, take the else
            // branch. In this case the header is blanked, the grid is disabled and three columns
            // are hidden, so only the message shows.
            if (noNetworkFound)
            {
                _gridNetworkMapping.DisplayLayout.Bands[0].Columns["SourceNetworkAdapterNetworkName"].Header.Caption = string.Empty;
                DisableControls();
            }
            else
                _gridNetworkMapping.DisplayLayout.Bands[0].Columns["SourceNetworkAdapterNetworkName"].Header.Caption = ixleVanCommonStrings.SourceNetwork;

            // Sizing runs after DataBind so the widths fit the rows just loaded.
            _cboNetworkMapping.Rows.Band.Columns[0].PerformAutoResize(PerformAutoSizeType.VisibleRows);
            _gridNetworkMapping.DisplayLayout.Bands[0].Columns["NetworkAdapterName"].PerformAutoResize(PerformAutoSizeType.VisibleRows);
            _gridNetworkMapping.DisplayLayout.Bands[0].Columns["SourceNetworkAdapterNetworkName"].PerformAutoResize(PerformAutoSizeType.VisibleRows);
            _gridNetworkMapping.DisplayLayout.Bands[0].Columns["TargetNetworkName"].PerformAutoResize(PerformAutoSizeType.VisibleRows);
            // Hidden is set on every call, so columns hidden in a no-network pass reappear when
            // networks load later.
            _gridNetworkMapping.DisplayLayout.Bands[0].Columns["NetworkAdapterName"].Hidden = noNetworkFound;
            _gridNetworkMapping.DisplayLayout.Bands[0].Columns["IsMapped"].Hidden = noNetworkFound;
            _gridNetworkMapping.DisplayLayout.Bands[0].Columns["TargetNetworkName"].Hidden = noNetworkFound;
        }

        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on explicit disposal, not from a
            // finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// For Initialize the grid network mapping.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="Infragistics.Win.UltraWinGrid.InitializeLayoutEventArgs"/> instance containing the event data.</param>
        private static void GridNetworkMappingInitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            // Get the layout
            UltraGridLayout layout = e.Layout;

            // Get the band
            UltraGridBand band = layout.Bands[0];

            // Get Columns 
            foreach (UltraGridColumn col in band.Columns)
            {
                // Runs when the grid lays out its band, giving every column a permanently visible
                // cell button, such as the target drop-down arrow.
                col.ButtonDisplayStyle = ButtonDisplayStyle.Always;
            }
        }

        #region InitializeComponent stuff
        /// <summary>
        /// Owns the drop-down, grid, group box and panel created in InitializeComponent and is
        /// disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private Zalvitec.Windows.Forms.Controls.ComboBox _cboNetworkMapping;
        private Zalvitec.Windows.Forms.Controls.Grid _gridNetworkMapping;
        private GroupBox _groupBox1;
        /// <summary>
        /// An empty filler that covers the grid when HideControls brings it to the front.
        /// </summary>
        private Panel panelHideGrid;

        /// <summary>
        /// Initializes the component.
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
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook9 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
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
            this._cboNetworkMapping = new Zalvitec.Windows.Forms.Controls.ComboBox(this.components);
            this._gridNetworkMapping = new Zalvitec.Windows.Forms.Controls.Grid(this.components);
            this._groupBox1 = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.panelHideGrid = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            ((System.ComponentModel.ISupportInitialize)(this._cboNetworkMapping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridNetworkMapping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._groupBox1)).BeginInit();
            this._groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // _cboNetworkMapping
            // 
            this._cboNetworkMapping.CharacterCasing = System.Windows.Forms.CharacterCasing.Normal;
            this._cboNetworkMapping.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this._cboNetworkMapping.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance1.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance1.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance1.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance1.BorderColor = System.Drawing.SystemColors.Window;
            this._cboNetworkMapping.DisplayLayout.GroupByBox.Appearance = appearance1;
            appearance2.ForeColor = System.Drawing.SystemColors.GrayText;
            this._cboNetworkMapping.DisplayLayout.GroupByBox.BandLabelAppearance = appearance2;
            this._cboNetworkMapping.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance3.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance3.BackColor2 = System.Drawing.SystemColors.Control;
            appearance3.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this._cboNetworkMapping.DisplayLayout.GroupByBox.PromptAppearance = appearance3;
            this._cboNetworkMapping.DisplayLayout.MaxColScrollRegions = 1;
            this._cboNetworkMapping.DisplayLayout.MaxRowScrollRegions = 1;
            appearance4.BackColor = System.Drawing.SystemColors.Window;
            appearance4.ForeColor = System.Drawing.SystemColors.ControlText;
            this._cboNetworkMapping.DisplayLayout.Override.ActiveCellAppearance = appearance4;
            appearance5.BackColor = System.Drawing.SystemColors.Highlight;
            appearance5.ForeColor = System.Drawing.SystemColors.HighlightText;
            this._cboNetworkMapping.DisplayLayout.Override.ActiveRowAppearance = appearance5;
            this._cboNetworkMapping.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Solid;
            this._cboNetworkMapping.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance6.BackColor = System.Drawing.SystemColors.Window;
            this._cboNetworkMapping.DisplayLayout.Override.CardAreaAppearance = appearance6;
            appearance7.BorderColor = System.Drawing.Color.Silver;
            appearance7.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this._cboNetworkMapping.DisplayLayout.Override.CellAppearance = appearance7;
            this._cboNetworkMapping.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this._cboNetworkMapping.DisplayLayout.Override.CellPadding = 0;
            appearance8.BackColor = System.Drawing.SystemColors.Control;
            appearance8.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance8.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance8.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance8.BorderColor = System.Drawing.SystemColors.Window;
            this._cboNetworkMapping.DisplayLayout.Override.GroupByRowAppearance = appearance8;
            appearance9.TextHAlignAsString = "Left";
            this._cboNetworkMapping.DisplayLayout.Override.HeaderAppearance = appearance9;
            this._cboNetworkMapping.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this._cboNetworkMapping.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance10.BackColor = System.Drawing.SystemColors.Window;
            appearance10.BorderColor = System.Drawing.Color.Silver;
            this._cboNetworkMapping.DisplayLayout.Override.RowAppearance = appearance10;
            this._cboNetworkMapping.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance11.BackColor = System.Drawing.SystemColors.ControlLight;
            this._cboNetworkMapping.DisplayLayout.Override.TemplateAddRowAppearance = appearance11;
            scrollBarLook9.ViewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.VisualStudio2005;
            this._cboNetworkMapping.DisplayLayout.ScrollBarLook = scrollBarLook9;
            this._cboNetworkMapping.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._cboNetworkMapping.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._cboNetworkMapping.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this._cboNetworkMapping.DisplayStyle = Infragistics.Win.EmbeddableElementDisplayStyle.OfficeXP;
            this._cboNetworkMapping.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this._cboNetworkMapping.HideKeyColumn = true;
            this._cboNetworkMapping.Location = new System.Drawing.Point(364, 64);
            this._cboNetworkMapping.Name = "_cboNetworkMapping";
            this._cboNetworkMapping.SelectFirstRowByDefault = true;
            this._cboNetworkMapping.ShowColumnHeaders = false;
            this._cboNetworkMapping.Size = new System.Drawing.Size(170, 22);
            this._cboNetworkMapping.TabIndex = 4;
            // 
            // _gridNetworkMapping
            // 
            this._gridNetworkMapping.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            appearance12.BackColor = System.Drawing.SystemColors.Window;
            appearance12.BorderColor = System.Drawing.Color.Silver;
            this._gridNetworkMapping.DisplayLayout.Appearance = appearance12;
            this._gridNetworkMapping.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            this._gridNetworkMapping.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Raised;
            this._gridNetworkMapping.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this._gridNetworkMapping.DisplayLayout.ColumnChooserEnabled = Infragistics.Win.DefaultableBoolean.False;
            appearance13.BackColor = System.Drawing.Color.White;
            appearance13.BackColor2 = System.Drawing.Color.Lavender;
            appearance13.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance13.BorderColor = System.Drawing.Color.Blue;
            this._gridNetworkMapping.DisplayLayout.GroupByBox.Appearance = appearance13;
            appearance14.BackColor = System.Drawing.Color.White;
            appearance14.BackColor2 = System.Drawing.Color.Lavender;
            appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance14.BorderColor = System.Drawing.Color.Blue;
            this._gridNetworkMapping.DisplayLayout.GroupByBox.BandLabelAppearance = appearance14;
            this._gridNetworkMapping.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this._gridNetworkMapping.DisplayLayout.GroupByBox.Hidden = true;
            appearance15.BackColorAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
            this._gridNetworkMapping.DisplayLayout.GroupByBox.PromptAppearance = appearance15;
            this._gridNetworkMapping.DisplayLayout.MaxColScrollRegions = 1;
            this._gridNetworkMapping.DisplayLayout.MaxRowScrollRegions = 1;
            this._gridNetworkMapping.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this._gridNetworkMapping.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Solid;
            this._gridNetworkMapping.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance16.BackColor = System.Drawing.SystemColors.Window;
            this._gridNetworkMapping.DisplayLayout.Override.CardAreaAppearance = appearance16;
            appearance17.BorderColor = System.Drawing.Color.Silver;
            appearance17.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this._gridNetworkMapping.DisplayLayout.Override.CellAppearance = appearance17;
            this._gridNetworkMapping.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this._gridNetworkMapping.DisplayLayout.Override.CellPadding = 0;
            appearance18.BackColor = System.Drawing.Color.White;
            appearance18.BackColor2 = System.Drawing.Color.Lavender;
            appearance18.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance18.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance18.BorderColor = System.Drawing.Color.Blue;
            this._gridNetworkMapping.DisplayLayout.Override.GroupByRowAppearance = appearance18;
            appearance19.TextHAlignAsString = "Left";
            this._gridNetworkMapping.DisplayLayout.Override.HeaderAppearance = appearance19;
            this._gridNetworkMapping.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this._gridNetworkMapping.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance20.BackColor = System.Drawing.Color.WhiteSmoke;
            this._gridNetworkMapping.DisplayLayout.Override.RowAlternateAppearance = appearance20;
            appearance21.BorderColor = System.Drawing.Color.Silver;
            this._gridNetworkMapping.DisplayLayout.Override.RowAppearance = appearance21;
            this._gridNetworkMapping.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance22.BackColor = System.Drawing.SystemColors.ControlLight;
            this._gridNetworkMapping.DisplayLayout.Override.TemplateAddRowAppearance = appearance22;
            this._gridNetworkMapping.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this._gridNetworkMapping.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this._gridNetworkMapping.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this._gridNetworkMapping.Location = new System.Drawing.Point(6, 19);
            this._gridNetworkMapping.Name = "_gridNetworkMapping";
            this._gridNetworkMapping.Size = new System.Drawing.Size(519, 581);
            this._gridNetworkMapping.TabIndex = 5;
            // 
            // _groupBox1
            // 
            this._groupBox1.Controls.Add(this._gridNetworkMapping);
            this._groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this._groupBox1.Location = new System.Drawing.Point(0, 0);
            this._groupBox1.Name = "_groupBox1";
            this._groupBox1.Size = new System.Drawing.Size(531, 606);
            this._groupBox1.TabIndex = 6;
            this._groupBox1.Text = "Network Mappings";
            // 
            // panelHideGrid
            // 
            this.panelHideGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelHideGrid.Location = new System.Drawing.Point(0, 0);
            this.panelHideGrid.Name = "panelHideGrid";
            this.panelHideGrid.Size = new System.Drawing.Size(531, 606);
            this.panelHideGrid.TabIndex = 7;
            // 
            // ReplNetworkMappingView
            // 
            this.AccessibleDescription = "Specify the network for this job.";
            this.AccessibleName = "Replication Network Mapping";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._groupBox1);
            this.Controls.Add(this.panelHideGrid);
            this.Name = "ReplNetworkMappingView";
            this.Size = new System.Drawing.Size(531, 606);
            ((System.ComponentModel.ISupportInitialize)(this._cboNetworkMapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._gridNetworkMapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._groupBox1)).EndInit();
            this._groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
