/*
 * Provides a wizard page where the user maps each save point's original network adapters to
 * networks on that save point's destination host. It uses a two-band grid with save points as
 * parent rows and adapters as child rows, plus a master combo for bulk assignment. When the page
 * is shown from either direction, the presenter's InitializeView runs, and leaving the page calls
 * UpdateModel. After SetData binds a list, row initialization builds a network drop-down for each
 * adapter. Cell edits and the Assign button write the chosen NetworkDTO into adapter rows and ask
 * the presenter to revalidate. InvalidSettings and ValidSettings toggle the hosting wizard's Next
 * button.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Windows.Forms.Wizard;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Presenters;
using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Items;
using Zalvitec.ixleVan.Facade.DTO;
using System.ComponentModel;
using System.Linq;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Views
{
    [SmartPart]
    public class NetworkSelectView : WizardPage
    {
        /// <summary>
        /// Column keys used by SetupColumn and the band lookups; NameString is also the master
        /// combo's DisplayMember, so it must name the network objects' display property.
        /// </summary>
        private const string NameString = "Name";
        private const string RestoreAsString = "RestoreAs";
        private const string DestinationString = "Destination";
        private const string DescriptionString = "Description";
        private const string AdapterNameString = "AdapterName";
        private const string RestoreToNetworkNameString = "RestoreToNetworkName";
        /// <summary>
        /// The list last passed to SetData; btnMasterAssign_Click iterates it, so Assign depends on
        /// SetData having received a non-null list.
        /// </summary>
        private BindingList<GridSavePointNetworkEdit> _savepoints;
        private WorkItem rootWorkItem;
        private NetworkSelectView_Presenter _presenter;
        /// <summary>
        /// Captured from the sender of the show events; the page must be shown before
        /// InvalidSettings or ValidSettings run, because both dereference it.
        /// </summary>
        private Wizard WizardContainer;
        private IContainer components;
        private Panel panel1;
        private Button btnMasterAssign;
        private ComboBox cboMasterNetwork;
        private Label label2;
        private Zalvitec.Windows.Forms.Controls.Grid gridOptions;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBox1;

        [ServiceDependency]
        public WorkItem RootWorkItem
        {
            set { rootWorkItem = value; }
        }
        [CreateNew]
        public NetworkSelectView_Presenter Presenter
        {
            // Injection also sets the presenter's back-reference, so the presenter can call into
            // this view as soon as it is assigned.
            set { _presenter = value;_presenter.View = this; }
        }
        public NetworkSelectView()
        {
            InitializeComponent();
            // The group box is undocked and the grid is sized to keep its offset as the margin on
            // both sides, e.g. width 634 - 6*2 = 622 and height 426 - 6*2 = 414.
            groupBox1.Dock = DockStyle.None;
            gridOptions.Size = new System.Drawing.Size(groupBox1.Size.Width - gridOptions.Location.X * 2,
                                                       groupBox1.Size.Height - gridOptions.Location.Y * 2);
            
            // Next and Back share handlers, so the presenter re-initializes every time the page
            // appears and updates the model every time it is left, in either direction.
            ShowFromNext += ShowView;
            ShowFromBack += ShowView;
            CloseFromNext += CloseView;
            CloseFromBack += CloseView;

            AccessibleName = Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.NetworkSelection;
            AccessibleDescription = Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.JobWizardNetworkSelectionDescription;

            btnMasterAssign.Text = Localization.Properties.ixleVanCommonStrings.Assign;
            label2.Text = Localization.Properties.ixleVanCommonStrings.MasterNetwork;
        }
        private void ShowView(object sender, EventArgs e)
        {
            WizardContainer = sender as Wizard;
            _presenter.InitializeView();
        }
        private void CloseView(object sender, PageEventArgs e)
        {
            _presenter.UpdateModel();
        }
        public void InvalidSettings()
        {
            WizardContainer.NextEnabled = false;
        }
        public void ValidSettings()
        {
            WizardContainer.NextEnabled = true;
        }
        public void SetData(BindingList<GridSavePointNetworkEdit> SavePoints)
        {
            // A null list leaves the current binding and _savepoints untouched.
            if (SavePoints == null) return;

            _savepoints = SavePoints;

            // Layout changes are bracketed by BeginUpdate and EndUpdate so the grid repaints once
            // at the end.
            gridOptions.BeginUpdate();
            gridOptions.DataSource = SavePoints;
            gridOptions.DisplayLayout.AutoFitStyle = AutoFitStyle.None;
            // Every column in both bands is hidden before the six keyed columns are set up: three
            // on band 0 and three on band 1.
            gridOptions.HideAllColumnsInAllBands();

            gridOptions.SetupColumn(0, NameString, Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.SavepointName, 100, 0);
            gridOptions.SetupColumn(0, RestoreAsString, Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.RestoreAs, 100, 1);
            gridOptions.SetupColumn(0, DestinationString, Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.RestoreToHost, 150, 2);
            gridOptions.SetupColumn(1, DescriptionString, Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.Name, 150, 0);
            gridOptions.SetupColumn(1, AdapterNameString, Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.OriginalName, 100, 1);
            gridOptions.SetupColumn(1, RestoreToNetworkNameString, Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.RestoreToNetwork, 100, 2);

            // Only the child band's network column becomes an always-visible drop-down list that
            // edits on a click; the designer default for other cells is row selection.
            gridOptions.DisplayLayout.Bands[1].Columns[RestoreToNetworkNameString].CellClickAction = CellClickAction.Edit;
            gridOptions.DisplayLayout.Bands[1].Columns[RestoreToNetworkNameString].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            gridOptions.DisplayLayout.Bands[1].Columns[RestoreToNetworkNameString].ButtonDisplayStyle = ButtonDisplayStyle.Always;
            gridOptions.DisplayLayout.Bands[1].ColHeadersVisible = false;
            // Names entered in the restore-as column are capped at 80 characters.
            gridOptions.DisplayLayout.Bands[0].Columns[RestoreAsString].MaxLength = 80;

            UltraGridBand bandZero = gridOptions.DisplayLayout.Bands[0];
            bandZero.ColHeadersVisible = true;
            bandZero.Override.HeaderPlacement =  HeaderPlacement.FixedOnTop;
            bandZero.Override.RowAppearance.BackColor = System.Drawing.Color.LightCyan;
            bandZero.Override.RowAlternateAppearance.BackColor = System.Drawing.Color.LightCyan;

            // The master list comes only from the first save point's destination host, so an empty
            // list would fail at index 0. It uses the same filter as SetupNetworkList: plain
            // networks, plus distributed port groups flagged as DVS port groups with a non-empty
            // DvsUuid.
            cboMasterNetwork.DataSource = SavePoints[0].DestinationHost.Networks
                .Where(x => x is DistributedVirtualPortgroupNetworkDTO == false || (((DistributedVirtualPortgroupNetworkDTO)x).IsDvsPortGroup && string.IsNullOrEmpty(((DistributedVirtualPortgroupNetworkDTO)x).DvsUuid) == false))
                .ToArray();
            cboMasterNetwork.DisplayMember = NameString;

            // Removing before adding keeps repeated SetData calls from stacking the InitializeRow
            // handler.
            gridOptions.InitializeRow -= gridOptions_InitializeRow;
            gridOptions.InitializeRow += gridOptions_InitializeRow;
            gridOptions.CellChange += gridOptions_CellChange;
            // Rows are expanded so the child adapter rows are created and pass through
            // InitializeRow.
            gridOptions.ExpandGridRows(true);
            gridOptions.SuppressGridContextMenu = true;
            gridOptions.SuppressHeaderContextMenu = true;
            gridOptions.EndUpdate();
        }
        private void gridOptions_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            // Only adapter rows on their first initialization are handled; re-initializations skip
            // this, so the drop-down and the current choice are not rebuilt.
            if (e.Row.ListObject is GridVMNetwork && !e.ReInitialize)
            {
                GridSavePointNetworkEdit GSPVM = e.Row.ParentRow.ListObject as GridSavePointNetworkEdit;
                GridVMNetwork adap = e.Row.ListObject as GridVMNetwork;

                // The value list is built at most once per cell.
                if (e.Row.Cells[RestoreToNetworkNameString].ValueList == null)
                {
                    ValueList vList = SetupNetworkList(GSPVM, adap);

                    // If no entry matches the adapter's AdapterName, ignoring case, the adapter is
                    // reset and Next is disabled. The reset takes the first entry (the
                    // placeholder), clears HostNetwork and empties AdapterName. For example, an
                    // AdapterName of "vm network" matches the entry "VM Network" and is kept.
                    if (vList.ValueListItems.Cast<ValueListItem>().Any(item => string.IsNullOrEmpty(item.DisplayText) == false && string.IsNullOrEmpty(adap.AdapterName) == false && item.DisplayText.ToUpperInvariant() == adap.AdapterName.ToUpperInvariant()) == false)
                    {
                        adap.RestoreToNetworkName = vList.ValueListItems[0].DisplayText;
                        adap.HostNetwork = null;
                        adap.AdapterName = "";
                        InvalidSettings();
                    }

                    EditorWithCombo ewc = new EditorWithCombo();
                    e.Row.Cells[RestoreToNetworkNameString].Editor = ewc;
                    e.Row.Cells[RestoreToNetworkNameString].ValueList = vList;
                }
            }
        }
        /// <summary>
        /// Builds the adapter's choices: a placeholder with a null DataValue at index 0, then the
        /// destination host's eligible networks. It preselects a network only when the adapter has
        /// no HostNetwork and the presenter reports an empty network model for the save point. In
        /// that case it picks a host network named like AdapterName, ignoring case, and only when
        /// the presenter treats the destination host as the save point's origin. Otherwise it keeps
        /// the existing choice. Without a match, the adapter gets the placeholder text and a null
        /// network.
        /// </summary>
        private ValueList SetupNetworkList(GridSavePointNetworkEdit spe, GridVMNetwork adap)
        {
            ValueList vlist = new ValueList();
            bool origNetworkfound = false;

            foreach (NetworkDTO dto in spe.DestinationHost.Networks)
            {
                DistributedVirtualPortgroupNetworkDTO dvs = dto as DistributedVirtualPortgroupNetworkDTO;
                if (dvs == null || (dvs.IsDvsPortGroup && string.IsNullOrEmpty(dvs.DvsUuid) == false))
                {
                    ValueListItem vlItem = new ValueListItem { DataValue = dto, DisplayText = dto.Name };
                    vlist.ValueListItems.Add(vlItem);
                }
            }

            ValueListItem vlNoDestination = new ValueListItem();
            vlNoDestination.DataValue = null;
            vlNoDestination.DisplayText = Localization.Properties.ixleVanCommonStrings.SelectANetwork;

            vlist.ValueListItems.Insert(0, vlNoDestination);
            if (adap.HostNetwork == null && _presenter.IsNetworkModelEmpty(spe.DTO))
            {
                foreach (NetworkDTO dto in spe.DestinationHost.Networks)
                {
                    // This search covers every network on the host, including distributed ones
                    // left out of the drop-down.
                    if (dto.Name.Equals(adap.AdapterName, StringComparison.OrdinalIgnoreCase) &&
                       _presenter.IsHostOriginAndDestination(spe.DestinationHost, spe.DTO.SavePoint.InventorySourceName))
                    {
                        adap.RestoreToNetworkName = dto.Name;
                        adap.HostNetwork = dto;
                        origNetworkfound = true;
                        break;
                    }
                }
            }
            else
                origNetworkfound = true;

            if (origNetworkfound == false)
            {
                adap.RestoreToNetworkName = vlNoDestination.DisplayText;
                adap.HostNetwork = null;
            }

            return vlist;
        }
        /// <summary>
        /// Runs on each edit of the network cell and reads the selected item from the cell's value
        /// list. Choosing the placeholder yields a null DataValue, so HostNetwork is cleared and
        /// the name becomes empty. The whole bound list is then revalidated by the presenter.
        /// </summary>
        private void gridOptions_CellChange(object sender, CellEventArgs e)
        {
            if (e.Cell.Column.Key == RestoreToNetworkNameString)
            {
                GridVMNetwork adap = e.Cell.Row.ListObject as GridVMNetwork;
                ValueListItem cbItem = ((ValueList)(e.Cell.EditorResolved as EditorWithCombo).ValueList).SelectedItem;
                NetworkDTO dto = cbItem.DataValue as NetworkDTO;
                adap.HostNetwork = dto;
                adap.RestoreToNetworkName = (dto == null) ? "" : dto.Name;
                _presenter.ValidateData(gridOptions.DataSource as BindingList<GridSavePointNetworkEdit>);
            }
        }
        /// <summary>
        /// Applies the master network to every adapter of every save point. If the host holds an
        /// equal NetworkDTO, that one is used; otherwise a network with the same name on that host
        /// is used. If neither exists, the adapter is left unchanged. AdapterName is also
        /// overwritten with the network name, so the match test in gridOptions_InitializeRow passes
        /// for these rows.
        /// </summary>
        private void btnMasterAssign_Click(object sender, EventArgs e)
        {
            // The type test also rejects a null selection.
            if (cboMasterNetwork.SelectedItem != null && cboMasterNetwork.SelectedItem is NetworkDTO)
            {
                NetworkDTO selectedNetwork = cboMasterNetwork.SelectedItem as NetworkDTO;

                foreach (GridSavePointNetworkEdit spe in _savepoints)
                {
                    foreach (GridVMNetwork v in spe.Networks)
                    {
                        if (spe.DestinationHost.Networks.Exists(nic => nic.Equals(selectedNetwork)))
                        {
                            v.HostNetwork = selectedNetwork;
                            v.RestoreToNetworkName = v.HostNetwork.Name;
                            v.AdapterName = v.HostNetwork.Name;
                        }
                        else
                        {
                            NetworkDTO found = spe.DestinationHost.Networks.FirstOrDefault(nic => nic.Name == selectedNetwork.Name);
                            
                            if (found != null)
                            {
                                v.HostNetwork = found;
                                v.RestoreToNetworkName = v.HostNetwork.Name;
                                v.AdapterName = v.HostNetwork.Name;
                            }
                        }
                    }
                }

                // Reassigning the same list inside an update block refreshes the grid before the
                // presenter revalidates.
                gridOptions.BeginUpdate();
                gridOptions.DataSource = _savepoints;
                gridOptions.EndUpdate();
                _presenter.ValidateData(gridOptions.DataSource as BindingList<GridSavePointNetworkEdit>);
            }
        }
        private void gridOptions_KeyDown(object sender, KeyEventArgs e)
        {
            // The Delete key is swallowed so the grid never acts on it; the designer also sets
            // AllowDelete to false.
            if (e.KeyData == Keys.Delete)
            {
                e.SuppressKeyPress = true;
            }
        }
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container, which owns the grid and group box created with it.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Lays out a 29-pixel top panel holding the master label, combo and Assign button, with
        /// the group box and grid filling the remaining 426 pixels. It also wires the Assign click
        /// and grid KeyDown handlers.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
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
            panel1 = new Panel();
            btnMasterAssign = new Button();
            cboMasterNetwork = new ComboBox();
            label2 = new Label();
            gridOptions = new Zalvitec.Windows.Forms.Controls.Grid(components);
            groupBox1 = new Zalvitec.Windows.Forms.Controls.GroupBox(components);
            panel1.SuspendLayout();
            ((ISupportInitialize)gridOptions).BeginInit();
            ((ISupportInitialize)groupBox1).BeginInit();
            groupBox1.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.BackColor = System.Drawing.Color.LightSteelBlue;
            panel1.Controls.Add(btnMasterAssign);
            panel1.Controls.Add(cboMasterNetwork);
            panel1.Controls.Add(label2);
            panel1.Dock = DockStyle.Top;
            panel1.Location = new System.Drawing.Point(0, 0);
            panel1.Name = "panel1";
            panel1.Size = new System.Drawing.Size(634, 29);
            panel1.TabIndex = 15;
            // 
            // btnMasterAssign
            // 
            btnMasterAssign.Location = new System.Drawing.Point(561, 3);
            btnMasterAssign.Name = "btnMasterAssign";
            btnMasterAssign.Size = new System.Drawing.Size(64, 22);
            btnMasterAssign.TabIndex = 17;
            btnMasterAssign.Text = "Assign";
            btnMasterAssign.UseVisualStyleBackColor = true;
            btnMasterAssign.Click += new EventHandler(btnMasterAssign_Click);
            // 
            // cboMasterNetwork
            // 
            cboMasterNetwork.DropDownStyle = ComboBoxStyle.DropDownList;
            cboMasterNetwork.FormattingEnabled = true;
            cboMasterNetwork.Location = new System.Drawing.Point(384, 3);
            cboMasterNetwork.Name = "cboMasterNetwork";
            cboMasterNetwork.Size = new System.Drawing.Size(171, 21);
            cboMasterNetwork.TabIndex = 16;
            // 
            // label2
            // 
            label2.AutoSize = false;
            label2.Location = new System.Drawing.Point(257, 6);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(122, 13);
            label2.TabIndex = 15;
            label2.Text = "Master Network";
            label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // gridOptions
            // 
            appearance1.BackColor = System.Drawing.Color.White;
            appearance1.BackGradientStyle = GradientStyle.None;
            appearance1.BorderColor = System.Drawing.Color.Silver;
            gridOptions.DisplayLayout.Appearance = appearance1;
            gridOptions.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
            gridOptions.DisplayLayout.BorderStyle = UIElementBorderStyle.InsetSoft;
            gridOptions.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.Color.White;
            appearance2.BackColor2 = System.Drawing.Color.Lavender;
            appearance2.BackGradientStyle = GradientStyle.BackwardDiagonal;
            appearance2.BorderColor = System.Drawing.Color.Blue;
            gridOptions.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.BackColor = System.Drawing.Color.White;
            appearance3.BackColor2 = System.Drawing.Color.Lavender;
            appearance3.BackGradientStyle = GradientStyle.BackwardDiagonal;
            appearance3.BorderColor = System.Drawing.Color.Blue;
            gridOptions.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            gridOptions.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.None;
            gridOptions.DisplayLayout.GroupByBox.Hidden = true;
            appearance4.BackColorAlpha = Alpha.Transparent;
            gridOptions.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            gridOptions.DisplayLayout.MaxColScrollRegions = 1;
            gridOptions.DisplayLayout.MaxRowScrollRegions = 1;
            gridOptions.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
            gridOptions.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Solid;
            gridOptions.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Solid;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            gridOptions.DisplayLayout.Override.CardAreaAppearance = appearance5;
            appearance6.BorderColor = System.Drawing.Color.Silver;
            appearance6.TextTrimming = TextTrimming.Word;
            gridOptions.DisplayLayout.Override.CellAppearance = appearance6;
            gridOptions.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            gridOptions.DisplayLayout.Override.CellPadding = 0;
            appearance7.BackColor = System.Drawing.Color.White;
            appearance7.BackColor2 = System.Drawing.Color.Lavender;
            appearance7.BackGradientAlignment = GradientAlignment.Element;
            appearance7.BackGradientStyle = GradientStyle.BackwardDiagonal;
            appearance7.BorderColor = System.Drawing.Color.Blue;
            gridOptions.DisplayLayout.Override.GroupByRowAppearance = appearance7;
            appearance8.TextHAlignAsString = "Left";
            gridOptions.DisplayLayout.Override.HeaderAppearance = appearance8;
            gridOptions.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            gridOptions.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance9.BackColor = System.Drawing.Color.WhiteSmoke;
            gridOptions.DisplayLayout.Override.RowAlternateAppearance = appearance9;
            appearance10.BorderColor = System.Drawing.Color.Silver;
            gridOptions.DisplayLayout.Override.RowAppearance = appearance10;
            gridOptions.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            appearance11.BackColor = System.Drawing.SystemColors.ControlLight;
            gridOptions.DisplayLayout.Override.TemplateAddRowAppearance = appearance11;
            gridOptions.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            gridOptions.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            gridOptions.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            gridOptions.Location = new System.Drawing.Point(6, 6);
            gridOptions.Name = "gridOptions";
            gridOptions.Size = new System.Drawing.Size(622, 414);
            gridOptions.TabIndex = 16;
            gridOptions.KeyDown += new KeyEventHandler(gridOptions_KeyDown);
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(gridOptions);
            groupBox1.Dock = DockStyle.Fill;
            groupBox1.Location = new System.Drawing.Point(0, 29);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(634, 426);
            groupBox1.TabIndex = 17;
            // 
            // NetworkSelectView
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(groupBox1);
            Controls.Add(panel1);
            Name = "NetworkSelectView";
            Size = new System.Drawing.Size(634, 455);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ((ISupportInitialize)gridOptions).EndInit();
            ((ISupportInitialize)groupBox1).EndInit();
            groupBox1.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
