/*
 * A virtual appliance configuration screen. It shows the presenter's list of appliance
 * configurations in a grid with a check-box column, offers Add, Remove and Edit toolbar buttons
 * and a deploy button, and lets the user pick the appliance used for Linux File Level Recovery
 * from a combo box. The presenter is injected through the Presenter property, which links it back
 * to the view and delays the presenter's own InitializeView until Load. Refresh rebinds the grid
 * and rebuilds the combo box and its index-to-item dictionary together, then restores the previous
 * pick by UUID. The number of checked rows decides which toolbar buttons are enabled, and combo
 * selection changes are saved through the presenter.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.DelegateLibrary;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Views;
using Zalvitec.ixleVan.Client.VirtualAppliance.Interfaces;
using Zalvitec.ixleVan.Client.VirtualAppliance.ListItems;
using Zalvitec.ixleVan.Client.VirtualAppliance.Presenters;
using Zalvitec.ixleVan.Client.VirtualAppliance.Properties;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Utility;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.UserControls
{
    [SmartPart]
    public class VAConfigurationView : BaseConfigView, IVAConfiguration
    {
        #region Private Variables

        /// <summary>
        /// Set as the grid's creation filter in SetVAGrid. Clicks on its header check-box element
        /// are left to it by VAConfigGrid_MouseClick.
        /// </summary>
        private readonly CreationFilter_CheckBoxOnHeader _checkBoxOnHeader = new CreationFilter_CheckBoxOnHeader();
        private VAConfigurationPresenter _presenter;
        /// <summary>
        /// Maps each cbFLRVa item index to the list item shown there. Refresh clears and refills it
        /// together with cbFLRVa.Items, so its keys are always 0 to Count-1. SetData and
        /// SelectLinuxFLRVA depend on that when they index it with a loop counter.
        /// </summary>
        private readonly Dictionary<int, VAConfigurationListItem> _flrVADictionary = new Dictionary<int, VAConfigurationListItem>();
        #endregion

        #region Constructors

        /// <summary>
        /// LocalizeFields must run after InitializeComponent, because it reaches the toolbar tools
        /// by position and those tools exist only once the designer code has added them.
        /// </summary>
        public VAConfigurationView()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            LocalizeFields();
        }

        #endregion

        #region Public Interface

        [CreateNew]
        public VAConfigurationPresenter Presenter
        {
            // Every set adds another Load handler, so the presenter's InitializeView runs once per
            // assignment, and only after the control has loaded.
            set
            {
                _presenter = value;
                _presenter.View = this;
                Load += delegate { _presenter.InitializeView(); };
            }

            get
            { return _presenter; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Runs on the UI thread inside BeginUpdate/EndUpdate so the grid redraws only once. Each
        /// call adds another check-box column and another toolbar handler, so it is meant to run
        /// once, from InitializeView.
        /// </summary>
        private void SetVAGrid()
        {
            // When called from another thread, re-run synchronously on the UI thread and stop
            // here.
            if (InvokeRequired)
            {
                Invoke(new EmptyDelegate(SetVAGrid));
                return;
            }

            this.VAConfigGrid.BeginUpdate();
            this.VAConfigGrid.CreationFilter = this._checkBoxOnHeader;
            this.VAConfigGrid.ApplyColumnHeaders(typeof(VAConfigurationListItem), 0);
            this.VAConfigGrid.HideRowSelection();

            this.VAConfigGrid.DisplayLayout.Override.AllowColSizing = AllowColSizing.None;
            VAConfigGrid.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            VAConfigGrid.DisplayLayout.Scrollbars = Scrollbars.Automatic;
            VAConfigGrid.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            VAConfigGrid.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            VAConfigGrid.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            VAConfigGrid.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            VAConfigGrid.DisplayLayout.Override.AllowColSizing = AllowColSizing.Free;

            //Add the checkbox column
            UltraGridColumn columnCheckBox = VAConfigGrid.DisplayLayout.Bands[0].Columns.Add(ColCheckBox, string.Empty);
            // The bool type and the false default give every row's check cell a bool value. The
            // (bool) casts in the click handler, EnableEditRemoveButtons and
            // GetSelectedVirtualAppliances rely on this.
            columnCheckBox.DataType = (typeof(bool));
            columnCheckBox.Style = Infragistics.Win.UltraWinGrid.ColumnStyle.CheckBox;
            columnCheckBox.Header.VisiblePosition = 0;
            columnCheckBox.DefaultCellValue = false;
            columnCheckBox.AllowGroupBy = DefaultableBoolean.False;

            VAConfigGrid.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            VAConfigGrid.DisplayLayout.Override.HeaderAppearance.TextHAlign = HAlign.Left;
            VAConfigGrid.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            VAConfigGrid.DisplayLayout.MaxRowScrollRegions = 1;

            //Don't display the group by box.
            VAConfigGrid.DisplayLayout.GroupByBox.Hidden = true;
            VAConfigGrid.DisplayLayout.Override.RowSizing = RowSizing.AutoFixed;
            VAConfigGrid.DisplayLayout.Override.RowSizingAutoMaxLines = 2;
            VAConfigGrid.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.None;
            VAConfigGrid.SuppressGridContextMenu = true;
            VAConfigGrid.SuppressHeaderContextMenu = true;
            // Row selection is switched off here, replacing the designer's Extended setting. The
            // check-box column is the only way to choose rows.
            VAConfigGrid.DisplayLayout.Override.SelectTypeRow = SelectType.None;
            //NB this is required for some reason to fix the cells showing selected
            VAConfigGrid.DisplayLayout.Override.SelectTypeCell = SelectType.None;
            VAConfigGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;

            _checkBoxOnHeader.ResetValue = true;

            // Cancelling in the handler below keeps the toolbar's list dropdown from ever opening.
            vaToolBarManager.BeforeToolbarListDropdown += VaToolBarManagerBeforeToolbarListDropdown;

            this.VAConfigGrid.EndUpdate();
        }

        private void VaToolBarManagerBeforeToolbarListDropdown(object sender, BeforeToolbarListDropdownEventArgs e)
        {
            e.Cancel = true;
        }

        /// <summary>
        /// Recounts the checked rows after every mouse release over the grid, so the toolbar
        /// follows check-box changes.
        /// </summary>
        private void VAConfigGrid_MouseUp(object sender, MouseEventArgs e)
        {
            EnableEditRemoveButtons();
        }

        /// <summary>
        /// The designer sets AllowUpdate to False and clicks select the row, so the grid never
        /// edits the check cell itself and the toggle is done here instead. Clicks on the header
        /// check box are skipped and left to the creation filter.
        /// </summary>
        void VAConfigGrid_MouseClick(object sender, MouseEventArgs e)
        {
            UIElement element = VAConfigGrid.DisplayLayout.UIElement.ElementFromPoint(e.Location);
            if (!(element.Parent is HeaderCheckBoxUIElement))
            {
                UltraGridCell cell = element.GetContext(typeof(UltraGridCell)) as UltraGridCell;

                if (cell != null && cell.Column.Key == ColCheckBox)
                {
                    cell.Value = !(bool)cell.Value;
                }
            }
        }

        /// <summary>
        /// Counts the checked data rows. For example, 0 checked enables only Add, 1 checked enables
        /// Edit and Remove, and 3 checked enables only Remove. Edit's handler reads element [0] of
        /// the selection, so it relies on Edit being enabled only at exactly one.
        /// </summary>
        private void EnableEditRemoveButtons()
        {
            int selectedItemCount = 0;

            foreach (UltraGridRow row in VAConfigGrid.Rows)
            {
                // Rows with no VAConfigurationListItem behind them are not counted.
                if (row.ListObject != null && row.ListObject is VAConfigurationListItem)
                {
                    selectedItemCount = ((bool)row.Cells[ColCheckBox].Value) ? selectedItemCount + 1 : selectedItemCount;
                }
            }

            EnableStateOfToolbarButton(ModifyVA, selectedItemCount == 1);
            EnableStateOfToolbarButton(RemoveVA, selectedItemCount > 0);
            EnableStateOfToolbarButton(AddVA, selectedItemCount == 0);
        }

        private delegate void EnableStateOfToolbarButtonDelegate(string key, bool state);

        /// <summary>
        /// Marshals to the UI thread with the key and state boxed into an object array. A key not
        /// found in Tools is ignored silently.
        /// </summary>
        private void EnableStateOfToolbarButton(string key, bool state)
        {
            if (InvokeRequired)
            {
                Invoke(new EnableStateOfToolbarButtonDelegate(EnableStateOfToolbarButton), new object[] { key, state });
                return;
            }
            int indexOfTool = vaToolBarManager.Tools.IndexOf(key);
            if (indexOfTool > -1)
            {
                vaToolBarManager.Tools[indexOfTool].SharedProps.Enabled = state;
            }
        }

        /// <summary>
        /// Dispatches on the tool's Tag. The designer stores these as short 0, 1 and 2 on the Add,
        /// Remove and Edit tools, so ToString gives "0", "1" and "2". The button state is
        /// recomputed afterwards because the checked rows may have changed.
        /// </summary>
        private void vaToolBarManager_ToolClick(object sender, ToolClickEventArgs e)
        {
            int indexOfTool = vaToolBarManager.Tools.IndexOf(e.Tool.Key);
            if (indexOfTool == -1)
                return;
            ToolBase tool = vaToolBarManager.Tools[indexOfTool];
            switch (tool.Tag.ToString())
            {
                case "0":
                    _presenter.AddNewVA();
                    break;
                case "1":
                    Presenter.RemoveVitualAppliances(GetSelectedVirtualAppliances());
                    // When the combo box no longer maps to a list item, an empty UUID is saved.
                    // SetData treats an empty UUID as no FLR appliance.
                    if (GetConfigOptionsLinuxFLRDTO() == null)
                    {
                        _presenter.SaveConfigForLinixFLR(new ConfigOptionsLinuxFLRDTO(string.Empty));
                    }
                    break;
                case "2":
                    List<VirtualApplianceConfigDTO> selectedVAConfig = GetSelectedVirtualAppliances();
                    _presenter.EditVA(selectedVAConfig[0]);
                    break;
            }
            EnableEditRemoveButtons();
        }

        #endregion

        #region IVAConfiguration Members

        /// <summary>
        /// A null DTO, a DTO of another type, or an empty UUID clears the combo box. Otherwise the
        /// combo box selects the entry whose UUID matches. If no entry matches, the current
        /// selection stays. Setting SelectedIndex can raise SelectedIndexChanged, which saves the
        /// pick again through the presenter. Clearing to -1 saves nothing.
        /// </summary>
        public void SetData(ConfigOptionsBaseDTO dto)
        {
            ConfigOptionsLinuxFLRDTO linuxFLRDTO = dto as ConfigOptionsLinuxFLRDTO;
            if (linuxFLRDTO == null || linuxFLRDTO.VirtualApplianceUUID == string.Empty)
            {
                cbFLRVa.SelectedIndex = -1;
                return;
            }
            for (int i = 0; i < _flrVADictionary.Count; i++)
            {
                if (_flrVADictionary[i].VirtualApplianceConfigDTO.VirtualApplianceDTO.VirtualApplianceUUID == linuxFLRDTO.VirtualApplianceUUID)
                {
                    cbFLRVa.SelectedIndex = i;
                    return;
                }
            }
        }

        /// <summary>
        /// Returns the configuration DTOs of the checked rows in grid order. The list is empty when
        /// no row is checked.
        /// </summary>
        public List<VirtualApplianceConfigDTO> GetSelectedVirtualAppliances()
        {
            List<VirtualApplianceConfigDTO> selectedVirtualAppliances = new List<VirtualApplianceConfigDTO>();

            foreach (UltraGridRow row in VAConfigGrid.Rows)
            {
                if (row.ListObject != null && row.ListObject is VAConfigurationListItem)
                {
                    if ((bool)row.Cells[ColCheckBox].Value)
                    {
                        selectedVirtualAppliances.Add(((VAConfigurationListItem)row.ListObject).VirtualApplianceConfigDTO);
                    }
                }
            }
            return selectedVirtualAppliances;
        }

        /// <summary>
        /// Lets the presenter recompute the toolbar state after changing the data.
        /// </summary>
        public void UpdateViewState()
        {
            this.EnableEditRemoveButtons();
        }

        #endregion

        public override void Refresh()
        {
            if (InvokeRequired)
            {
                Invoke(new EmptyDelegate(this.Refresh));
                return;
            }
            VAConfigurationListItem configOptionsLinuxFLRDTO = null;
            if (cbFLRVa.SelectedIndex != -1)
            {
                configOptionsLinuxFLRDTO = GetLinuxFLRVAConfigurationListItem();
            }
            VAConfigGrid.DataSource = Presenter.ConfigurationBindingList;
            Presenter.ConfigurationBindingList.ResetBindings();
            cbFLRVa.Items.Clear();
            _flrVADictionary.Clear();
            foreach (VAConfigurationListItem configList in Presenter.ConfigurationBindingList)
            {
                _flrVADictionary.Add(cbFLRVa.Items.Add(string.Format("{0} [{1}]", configList.Name.Trim(), configList.IPAddress)), configList);
            }
            if (configOptionsLinuxFLRDTO != null)
            {
                SelectLinuxFLRVA(configOptionsLinuxFLRDTO.VirtualApplianceConfigDTO.VirtualApplianceDTO.VirtualApplianceUUID);
            }
            EnableEditRemoveButtons();
        }
        /// <summary>
        /// Scans keys 0 to Count-1 for the UUID. When nothing matches, the combo box keeps whatever
        /// selection it had.
        /// </summary>
        private void SelectLinuxFLRVA(string uuid)
        {
            for (int i = 0; i < _flrVADictionary.Count; i++)
            {
                if (_flrVADictionary[i].VirtualApplianceConfigDTO.VirtualApplianceDTO.VirtualApplianceUUID == uuid)
                {
                    cbFLRVa.SelectedIndex = i;
                    return;
                }
            }
        }
        /// <summary>
        /// Returns null when nothing is selected (-1) or when the index has no dictionary entry.
        /// </summary>
        private VAConfigurationListItem GetLinuxFLRVAConfigurationListItem()
        {
            VAConfigurationListItem configList = null;
            if (_flrVADictionary.ContainsKey(cbFLRVa.SelectedIndex))
            {
                _flrVADictionary.TryGetValue(cbFLRVa.SelectedIndex, out configList);
            }
            return configList;
        }

        /// <summary>
        /// The order matters. Edit and Remove are disabled before any rows are bound. The grid
        /// layout is set before binding. The combo handler is attached last so that selection
        /// changes made during set-up do not trigger a save. Every call adds the mouse and combo
        /// handlers again.
        /// </summary>
        [InjectionMethod]
        public void InitializeView()
        {
            this.VAConfigGrid.MouseClick += VAConfigGrid_MouseClick;
            this.VAConfigGrid.MouseUp += VAConfigGrid_MouseUp;

            EnableStateOfToolbarButton(ModifyVA, false);
            EnableStateOfToolbarButton(RemoveVA, false);
            SetVAGrid();

            VAConfigGrid.BeginUpdate();
            VAConfigGrid.DataSource = Presenter.ConfigurationBindingList;
            VAConfigGrid.EndUpdate();

            // These lines replace the header description and the FLR group-box caption that
            // LocalizeFields set, using different strings.
            viewHeader.Title = ixleVanCommonStrings.VirtualApplianceConfig;
            viewHeader.Description = ixleVanCommonStrings.VirtualApplianceCofigurationDescription;

            gbVirtualApplianceDeployment.Text = ixleVanCommonStrings.VirtualApplianceDeployment;
            gbFLRVa.Text = ixleVanCommonStrings.VirtualApplianceFLR;

            cbFLRVa.SelectedIndexChanged += cbFLRVa_SelectedIndexChanged;
        }

        /// <summary>
        /// Saves only when the new index maps to a list item. A change to no selection writes
        /// nothing.
        /// </summary>
        void cbFLRVa_SelectedIndexChanged(object sender, EventArgs e)
        {
            ConfigOptionsLinuxFLRDTO flrva = GetConfigOptionsLinuxFLRDTO();
            if (flrva != null)
            {
                Presenter.SaveConfigForLinixFLR(flrva);
            }
        }

        /// <summary>
        /// Builds a new DTO holding only the selected appliance's UUID, or returns null when none
        /// is selected.
        /// </summary>
        public ConfigOptionsLinuxFLRDTO GetConfigOptionsLinuxFLRDTO()
        {
            VAConfigurationListItem configOptions = null;
            configOptions = GetLinuxFLRVAConfigurationListItem();
            if (configOptions == null)
            {
                return null;
            }
            return new ConfigOptionsLinuxFLRDTO(configOptions.VirtualApplianceConfigDTO.VirtualApplianceDTO.VirtualApplianceUUID);
        }

        /// <summary>
        /// Overwrites the designer's fixed texts with localized strings. Tools 0, 1 and 2 are Add,
        /// Remove and Edit because that is the order the designer's Tools.AddRange uses, so
        /// reordering the tools would mislabel them.
        /// </summary>
        private void LocalizeFields()
        {
            viewHeader.Description = ixleVanCommonStrings.VirtualApplianceDescription;
            viewHeader.Title = ixleVanCommonStrings.VirtualApplianceConfig;
            gbVirtualApplianceDeployment.Text = ixleVanCommonStrings.VirtualApplianceDeployment;
            lblUseDeployVA.Text = ixleVanCommonStrings.VAEditDeploymentDescription;

            gbFLRVa.Text = ixleVanCommonStrings.LinuxFLRVirtualAppliance;
            label1.Text = ixleVanCommonStrings.SelectVA;

            groupBoxConfigure.Text = ixleVanCommonStrings.VAConfigureEdit;

            //Deployment
            btnDeploy.Text = ixleVanCommonStrings.VAConfigureDeployVA;

            //ToolbarTools
            //Tools
            vaToolBarManager.Tools[0].SharedProps.Caption = ixleVanCommonStrings.Add;
            vaToolBarManager.Tools[0].SharedProps.ToolTipText = ixleVanCommonStrings.AddVAConfig;
            vaToolBarManager.Tools[1].SharedProps.Caption = ixleVanCommonStrings.Remove;
            vaToolBarManager.Tools[1].SharedProps.ToolTipText = ixleVanCommonStrings.RemoveVAConfig;
            vaToolBarManager.Tools[2].SharedProps.Caption = ixleVanCommonStrings.Edit;
            vaToolBarManager.Tools[2].SharedProps.ToolTipText = ixleVanCommonStrings.EditAVConfig;
        }

        /// <summary>
        /// The deploy wizard is shown by the presenter, and this view takes no part in it.
        /// </summary>
        private void btnDeploy_Click(object sender, EventArgs e)
        {
            _presenter.ShowVADeployWizard();
        }

        /// <summary>
        /// Runs for each row as the grid creates or reloads it. Rows marked ClusterDefault get an
        /// image, aligned right, and a tooltip on their HostName cell. Other rows are left
        /// unchanged.
        /// </summary>
        private void VAConfigGrid_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            VAConfigurationListItem listObject = e.Row.ListObject as VAConfigurationListItem;

            if (listObject != null && listObject.VirtualApplianceConfigDTO.ClusterDefault)
            {
                e.Row.Cells["HostName"].Appearance.Image = Properties.Resources.ClusterSharedVa16x16;
                e.Row.Cells["HostName"].Appearance.ImageHAlign = HAlign.Right;
                e.Row.Cells["HostName"].ToolTipText = ixleVanCommonStrings.ClusterSharedVaTooltip;
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Disposes the designer's component container before the base class cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. Each tool key gets two ButtonTool instances: one placed on the toolbar
        /// and one in the manager's Tools, which carries the shared caption, images and numeric
        /// Tag. SetVAGrid later overrides several grid settings made here.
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
            Infragistics.Win.UltraWinToolbars.UltraToolbar ultraToolbar1 = new Infragistics.Win.UltraWinToolbars.UltraToolbar("vaToolBar");
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool1 = new Infragistics.Win.UltraWinToolbars.ButtonTool(AddVA);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool2 = new Infragistics.Win.UltraWinToolbars.ButtonTool(ModifyVA);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool3 = new Infragistics.Win.UltraWinToolbars.ButtonTool(RemoveVA);
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool4 = new Infragistics.Win.UltraWinToolbars.ButtonTool(AddVA);
            Infragistics.Win.Appearance appearance14 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance15 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool5 = new Infragistics.Win.UltraWinToolbars.ButtonTool(RemoveVA);
            Infragistics.Win.Appearance appearance16 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance17 = new Infragistics.Win.Appearance();
            Infragistics.Win.UltraWinToolbars.ButtonTool buttonTool6 = new Infragistics.Win.UltraWinToolbars.ButtonTool(ModifyVA);
            Infragistics.Win.Appearance appearance18 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance19 = new Infragistics.Win.Appearance();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel1_Fill_Panel = new System.Windows.Forms.Panel();
            this.panel1_Fill_Panel_Fill_Panel = new System.Windows.Forms.Panel();
            this.gbVirtualApplianceDeployment = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.lblUseDeployVA = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.btnDeploy = new Zalvitec.Windows.Forms.Controls.Button(this.components);
            this.panel2 = new System.Windows.Forms.Panel();
            this.pnlDeployedVA = new System.Windows.Forms.Panel();
            this.VAConfigGrid = new Zalvitec.Windows.Forms.Controls.Grid(this.components);
            this._pnlDeployedVA_Toolbars_Dock_Area_Left = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.vaToolBarManager = new Zalvitec.Windows.Forms.Controls.ToolBarManager(this.components);
            this._pnlDeployedVA_Toolbars_Dock_Area_Right = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._pnlDeployedVA_Toolbars_Dock_Area_Top = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this._pnlDeployedVA_Toolbars_Dock_Area_Bottom = new Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea();
            this.gbFLRVa = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.cbFLRVa = new System.Windows.Forms.ComboBox();
            this.groupBoxConfigure = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.basePanel.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel1_Fill_Panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbVirtualApplianceDeployment)).BeginInit();
            this.gbVirtualApplianceDeployment.SuspendLayout();
            this.panel2.SuspendLayout();
            this.pnlDeployedVA.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.VAConfigGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.vaToolBarManager)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbFLRVa)).BeginInit();
            this.gbFLRVa.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxConfigure)).BeginInit();
            this.groupBoxConfigure.SuspendLayout();
            this.SuspendLayout();
            // 
            // viewHeader
            // 
            this.viewHeader.Description = "Deploy and Configure Virtual Appliances for ixleVan";
            this.viewHeader.Image = Properties.Resources.VA32x32;
            this.viewHeader.Size = new System.Drawing.Size(631, 64);
            this.viewHeader.Title = "Virtual Appliance Configuration";
            // 
            // basePanel
            // 
            this.basePanel.Controls.Add(this.groupBoxConfigure);
            this.basePanel.Controls.Add(this.gbFLRVa);
            this.basePanel.Controls.Add(this.gbVirtualApplianceDeployment);
            this.basePanel.Location = new System.Drawing.Point(0, 64);
            this.basePanel.Size = new System.Drawing.Size(631, 333);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel1_Fill_Panel);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(484, 232);
            this.panel1.TabIndex = 8;
            // 
            // panel1_Fill_Panel
            // 
            this.panel1_Fill_Panel.Controls.Add(this.panel1_Fill_Panel_Fill_Panel);
            this.panel1_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.panel1_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1_Fill_Panel.Location = new System.Drawing.Point(0, 0);
            this.panel1_Fill_Panel.Name = "panel1_Fill_Panel";
            this.panel1_Fill_Panel.Size = new System.Drawing.Size(484, 232);
            this.panel1_Fill_Panel.TabIndex = 0;
            // 
            // panel1_Fill_Panel_Fill_Panel
            // 
            this.panel1_Fill_Panel_Fill_Panel.Cursor = System.Windows.Forms.Cursors.Default;
            this.panel1_Fill_Panel_Fill_Panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1_Fill_Panel_Fill_Panel.Location = new System.Drawing.Point(0, 0);
            this.panel1_Fill_Panel_Fill_Panel.Name = "panel1_Fill_Panel_Fill_Panel";
            this.panel1_Fill_Panel_Fill_Panel.Size = new System.Drawing.Size(484, 232);
            this.panel1_Fill_Panel_Fill_Panel.TabIndex = 0;
            // 
            // gbVirtualApplianceDeployment
            // 
            this.gbVirtualApplianceDeployment.Controls.Add(this.lblUseDeployVA);
            this.gbVirtualApplianceDeployment.Controls.Add(this.btnDeploy);
            this.gbVirtualApplianceDeployment.Dock = System.Windows.Forms.DockStyle.Top;
            this.gbVirtualApplianceDeployment.Location = new System.Drawing.Point(0, 0);
            this.gbVirtualApplianceDeployment.Name = "gbVirtualApplianceDeployment";
            this.gbVirtualApplianceDeployment.Size = new System.Drawing.Size(631, 93);
            this.gbVirtualApplianceDeployment.TabIndex = 0;
            this.gbVirtualApplianceDeployment.Text = "Virtual Appliance Deployment";
            // 
            // lblUseDeployVA
            // 
            this.lblUseDeployVA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblUseDeployVA.Location = new System.Drawing.Point(13, 19);
            this.lblUseDeployVA.Name = "lblUseDeployVA";
            this.lblUseDeployVA.Size = new System.Drawing.Size(612, 42);
            this.lblUseDeployVA.TabIndex = 1;
            this.lblUseDeployVA.Text = "Deploy virtual appliances to be used by ixleVan to ESX(i) hosts.  These virtual appliances are used to distribute ixleVan job processing.";
            // 
            // btnDeploy
            // 
            this.btnDeploy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnDeploy.Location = new System.Drawing.Point(408, 64);
            this.btnDeploy.Name = "btnDeploy";
            this.btnDeploy.Size = new System.Drawing.Size(217, 25);
            this.btnDeploy.TabIndex = 0;
            this.btnDeploy.Text = "Deploy Virtual Appliance";
            this.btnDeploy.Click += new System.EventHandler(this.btnDeploy_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.pnlDeployedVA);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 16);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(625, 164);
            this.panel2.TabIndex = 3;
            // 
            // pnlDeployedVA
            // 
            this.pnlDeployedVA.Controls.Add(this.VAConfigGrid);
            this.pnlDeployedVA.Controls.Add(this._pnlDeployedVA_Toolbars_Dock_Area_Left);
            this.pnlDeployedVA.Controls.Add(this._pnlDeployedVA_Toolbars_Dock_Area_Right);
            this.pnlDeployedVA.Controls.Add(this._pnlDeployedVA_Toolbars_Dock_Area_Top);
            this.pnlDeployedVA.Controls.Add(this._pnlDeployedVA_Toolbars_Dock_Area_Bottom);
            this.pnlDeployedVA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDeployedVA.Location = new System.Drawing.Point(0, 0);
            this.pnlDeployedVA.Name = "pnlDeployedVA";
            this.pnlDeployedVA.Size = new System.Drawing.Size(625, 164);
            this.pnlDeployedVA.TabIndex = 4;
            // 
            // VAConfigGrid
            // 
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.VAConfigGrid.DisplayLayout.Appearance = appearance1;
            this.VAConfigGrid.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            this.VAConfigGrid.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.VAConfigGrid.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.VAConfigGrid.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.VAConfigGrid.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.VAConfigGrid.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.VAConfigGrid.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.VAConfigGrid.DisplayLayout.InterBandSpacing = 0;
            this.VAConfigGrid.DisplayLayout.MaxColScrollRegions = 1;
            this.VAConfigGrid.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.VAConfigGrid.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.VAConfigGrid.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.VAConfigGrid.DisplayLayout.Override.AllowAddNew = Infragistics.Win.UltraWinGrid.AllowAddNew.No;
            this.VAConfigGrid.DisplayLayout.Override.AllowColSizing = Infragistics.Win.UltraWinGrid.AllowColSizing.Free;
            this.VAConfigGrid.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.VAConfigGrid.DisplayLayout.Override.AllowUpdate = Infragistics.Win.DefaultableBoolean.False;
            this.VAConfigGrid.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.VAConfigGrid.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.VAConfigGrid.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.VAConfigGrid.DisplayLayout.Override.CellAppearance = appearance8;
            this.VAConfigGrid.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.VAConfigGrid.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.VAConfigGrid.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.VAConfigGrid.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.VAConfigGrid.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.VAConfigGrid.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.Color.WhiteSmoke;
            this.VAConfigGrid.DisplayLayout.Override.RowAlternateAppearance = appearance11;
            appearance12.BackColor = System.Drawing.SystemColors.Window;
            appearance12.BorderColor = System.Drawing.Color.Silver;
            this.VAConfigGrid.DisplayLayout.Override.RowAppearance = appearance12;
            this.VAConfigGrid.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.VAConfigGrid.DisplayLayout.Override.SelectTypeCell = Infragistics.Win.UltraWinGrid.SelectType.None;
            this.VAConfigGrid.DisplayLayout.Override.SelectTypeRow = Infragistics.Win.UltraWinGrid.SelectType.Extended;
            appearance13.BackColor = System.Drawing.SystemColors.ControlLight;
            this.VAConfigGrid.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
            this.VAConfigGrid.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.VAConfigGrid.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.VAConfigGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.VAConfigGrid.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.VAConfigGrid.Location = new System.Drawing.Point(0, 25);
            this.VAConfigGrid.Name = "VAConfigGrid";
            this.VAConfigGrid.Size = new System.Drawing.Size(625, 139);
            this.VAConfigGrid.TabIndex = 5;
            this.VAConfigGrid.Text = "grid1";
            this.VAConfigGrid.InitializeRow += new Infragistics.Win.UltraWinGrid.InitializeRowEventHandler(this.VAConfigGrid_InitializeRow);
            // 
            // _pnlDeployedVA_Toolbars_Dock_Area_Left
            // 
            this._pnlDeployedVA_Toolbars_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._pnlDeployedVA_Toolbars_Dock_Area_Left.BackColor = System.Drawing.SystemColors.Control;
            this._pnlDeployedVA_Toolbars_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Left;
            this._pnlDeployedVA_Toolbars_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
            this._pnlDeployedVA_Toolbars_Dock_Area_Left.Location = new System.Drawing.Point(0, 25);
            this._pnlDeployedVA_Toolbars_Dock_Area_Left.Name = "_pnlDeployedVA_Toolbars_Dock_Area_Left";
            this._pnlDeployedVA_Toolbars_Dock_Area_Left.Size = new System.Drawing.Size(0, 139);
            this._pnlDeployedVA_Toolbars_Dock_Area_Left.ToolbarsManager = this.vaToolBarManager;
            // 
            // vaToolBarManager
            // 
            this.vaToolBarManager.DesignerFlags = 1;
            this.vaToolBarManager.DockWithinContainer = this.pnlDeployedVA;
            this.vaToolBarManager.ShowFullMenusDelay = 500;
            ultraToolbar1.DockedColumn = 0;
            ultraToolbar1.DockedRow = 0;
            ultraToolbar1.IsMainMenuBar = true;
            ultraToolbar1.NonInheritedTools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool1,
            buttonTool2,
            buttonTool3});
            ultraToolbar1.Settings.GrabHandleStyle = Infragistics.Win.UltraWinToolbars.GrabHandleStyle.None;
            ultraToolbar1.Text = "UltraToolbar1";
            this.vaToolBarManager.Toolbars.AddRange(new Infragistics.Win.UltraWinToolbars.UltraToolbar[] {
            ultraToolbar1});
            appearance14.Image = "Server-Add.gif";
            buttonTool4.SharedPropsInternal.AppearancesLarge.Appearance = appearance14;
            appearance15.Image = Properties.Resources.VAAdd16x16;
            buttonTool4.SharedPropsInternal.AppearancesSmall.Appearance = appearance15;
            buttonTool4.SharedPropsInternal.Caption = "Add";
            buttonTool4.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool4.SharedPropsInternal.ToolTipText = "Add virtual appliance configuration";
            buttonTool4.Tag = ((short)(0));
            appearance16.Image = "Server-Delete.gif";
            buttonTool5.SharedPropsInternal.AppearancesLarge.Appearance = appearance16;
            appearance17.Image = Properties.Resources.VARemove16x16;
            buttonTool5.SharedPropsInternal.AppearancesSmall.Appearance = appearance17;
            buttonTool5.SharedPropsInternal.Caption = "Remove";
            buttonTool5.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool5.SharedPropsInternal.ToolTipText = "Remove virtual appliance configuration";
            buttonTool5.Tag = ((short)(1));
            appearance18.Image = "Server-Configuration.gif";
            buttonTool6.SharedPropsInternal.AppearancesLarge.Appearance = appearance18;
            appearance19.Image = Properties.Resources.VAConfigure16x16;
            buttonTool6.SharedPropsInternal.AppearancesSmall.Appearance = appearance19;
            buttonTool6.SharedPropsInternal.Caption = "Edit";
            buttonTool6.SharedPropsInternal.DisplayStyle = Infragistics.Win.UltraWinToolbars.ToolDisplayStyle.ImageAndText;
            buttonTool6.SharedPropsInternal.ToolTipText = "Edit virtual appliance configuration";
            buttonTool6.Tag = ((short)(2));
            this.vaToolBarManager.Tools.AddRange(new Infragistics.Win.UltraWinToolbars.ToolBase[] {
            buttonTool4,
            buttonTool5,
            buttonTool6});
            this.vaToolBarManager.ToolClick += new Infragistics.Win.UltraWinToolbars.ToolClickEventHandler(this.vaToolBarManager_ToolClick);
            // 
            // _pnlDeployedVA_Toolbars_Dock_Area_Right
            // 
            this._pnlDeployedVA_Toolbars_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._pnlDeployedVA_Toolbars_Dock_Area_Right.BackColor = System.Drawing.SystemColors.Control;
            this._pnlDeployedVA_Toolbars_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Right;
            this._pnlDeployedVA_Toolbars_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
            this._pnlDeployedVA_Toolbars_Dock_Area_Right.Location = new System.Drawing.Point(625, 25);
            this._pnlDeployedVA_Toolbars_Dock_Area_Right.Name = "_pnlDeployedVA_Toolbars_Dock_Area_Right";
            this._pnlDeployedVA_Toolbars_Dock_Area_Right.Size = new System.Drawing.Size(0, 139);
            this._pnlDeployedVA_Toolbars_Dock_Area_Right.ToolbarsManager = this.vaToolBarManager;
            // 
            // _pnlDeployedVA_Toolbars_Dock_Area_Top
            // 
            this._pnlDeployedVA_Toolbars_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._pnlDeployedVA_Toolbars_Dock_Area_Top.BackColor = System.Drawing.SystemColors.Control;
            this._pnlDeployedVA_Toolbars_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Top;
            this._pnlDeployedVA_Toolbars_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
            this._pnlDeployedVA_Toolbars_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
            this._pnlDeployedVA_Toolbars_Dock_Area_Top.Name = "_pnlDeployedVA_Toolbars_Dock_Area_Top";
            this._pnlDeployedVA_Toolbars_Dock_Area_Top.Size = new System.Drawing.Size(625, 25);
            this._pnlDeployedVA_Toolbars_Dock_Area_Top.ToolbarsManager = this.vaToolBarManager;
            // 
            // _pnlDeployedVA_Toolbars_Dock_Area_Bottom
            // 
            this._pnlDeployedVA_Toolbars_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this._pnlDeployedVA_Toolbars_Dock_Area_Bottom.BackColor = System.Drawing.SystemColors.Control;
            this._pnlDeployedVA_Toolbars_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinToolbars.DockedPosition.Bottom;
            this._pnlDeployedVA_Toolbars_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
            this._pnlDeployedVA_Toolbars_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 164);
            this._pnlDeployedVA_Toolbars_Dock_Area_Bottom.Name = "_pnlDeployedVA_Toolbars_Dock_Area_Bottom";
            this._pnlDeployedVA_Toolbars_Dock_Area_Bottom.Size = new System.Drawing.Size(625, 0);
            this._pnlDeployedVA_Toolbars_Dock_Area_Bottom.ToolbarsManager = this.vaToolBarManager;
            // 
            // gbFLRVa
            // 
            this.gbFLRVa.Controls.Add(this.label1);
            this.gbFLRVa.Controls.Add(this.cbFLRVa);
            this.gbFLRVa.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.gbFLRVa.Location = new System.Drawing.Point(0, 246);
            this.gbFLRVa.Name = "gbFLRVa";
            this.gbFLRVa.Size = new System.Drawing.Size(631, 87);
            this.gbFLRVa.TabIndex = 9;
            this.gbFLRVa.Text = "Linux FLR Virtual Appliance";
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(10, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(470, 33);
            this.label1.TabIndex = 1;
            this.label1.Text = "Select the virtual appliance to be used when performing Linux File Level Recovery.";
            // 
            // cbFLRVa
            // 
            this.cbFLRVa.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFLRVa.FormattingEnabled = true;
            this.cbFLRVa.Location = new System.Drawing.Point(13, 60);
            this.cbFLRVa.Name = "cbFLRVa";
            this.cbFLRVa.Size = new System.Drawing.Size(288, 21);
            this.cbFLRVa.TabIndex = 0;
            // 
            // groupBoxConfigure
            // 
            this.groupBoxConfigure.Controls.Add(this.panel2);
            this.groupBoxConfigure.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxConfigure.Location = new System.Drawing.Point(0, 93);
            this.groupBoxConfigure.Name = "groupBoxConfigure";
            this.groupBoxConfigure.Size = new System.Drawing.Size(631, 153);
            this.groupBoxConfigure.TabIndex = 2;
            this.groupBoxConfigure.Text = "Configure Virtual Appliance";
            // 
            // VAConfigurationView
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = "VAConfigurationView";
            this.Size = new System.Drawing.Size(631, 397);
            this.basePanel.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1_Fill_Panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbVirtualApplianceDeployment)).EndInit();
            this.gbVirtualApplianceDeployment.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.pnlDeployedVA.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.VAConfigGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.vaToolBarManager)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbFLRVa)).EndInit();
            this.gbFLRVa.ResumeLayout(false);
            this.gbFLRVa.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.groupBoxConfigure)).EndInit();
            this.groupBoxConfigure.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel1_Fill_Panel;
        private System.Windows.Forms.Panel panel1_Fill_Panel_Fill_Panel;
        private Zalvitec.Windows.Forms.Controls.GroupBox gbVirtualApplianceDeployment;
        private Zalvitec.Windows.Forms.Controls.ToolBarManager vaToolBarManager;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel pnlDeployedVA;
        private Zalvitec.Windows.Forms.Controls.Grid VAConfigGrid;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _pnlDeployedVA_Toolbars_Dock_Area_Left;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _pnlDeployedVA_Toolbars_Dock_Area_Right;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _pnlDeployedVA_Toolbars_Dock_Area_Top;
        private Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea _pnlDeployedVA_Toolbars_Dock_Area_Bottom;
        private Zalvitec.Windows.Forms.Controls.GroupBox gbFLRVa;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbFLRVa;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBoxConfigure;
        private Zalvitec.Windows.Forms.Controls.Label lblUseDeployVA;
        private Zalvitec.Windows.Forms.Controls.Button btnDeploy;

        #endregion

        #region Class Members

        /// <summary>
        /// These keys name the toolbar tools both when they are created and when they are looked up
        /// with Tools.IndexOf.
        /// </summary>
        private const string AddVA = "btnAddVA";
        private const string ModifyVA = "btnModifyVA";
        private const string RemoveVA = "btnRemoveVA";
        /// <summary>
        /// Key of the check-box column that SetVAGrid adds and that every check-state read uses.
        /// </summary>
        private const string ColCheckBox = "Check";

        #endregion
    }
}
