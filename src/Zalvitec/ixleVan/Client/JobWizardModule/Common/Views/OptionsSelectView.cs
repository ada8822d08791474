/*
 * Shows a job's option flags as a grid of checkbox rows inside a wizard page and, for replication
 * jobs only, a transport failover section below it. The injected presenter receives this view
 * through the Presenter setter, and the setter picks the layout from the presenter's flag type. On
 * Load the presenter initializes the view; each time the page is shown, from Next or Back, the
 * flag list is refreshed, the grid is rebound and the failover text and enabled state are updated.
 * Leaving the page in either direction has the presenter store the chosen flags.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Common;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Presenters;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Wizard;

namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Views
{
    /// <summary>
    ///     View to select the option flags of a job
    /// </summary>
    [SmartPart]
    public class OptionsSelectView<T> : WizardPage
    {
        #region Variables
        /// <summary>
        /// Keys of the bound flag columns; Description is the caption passed to SetupColumn for the
        /// description column.
        /// </summary>
        private const string colIsChecked = "IsChecked";
        private const string colDescription = "Description";
        private const string colAllowEdit = "AllowEdit";
        private const string Description = "Description";

        /// <summary>
        /// App config key read once in the constructor; when the key is absent the default false
        /// leaves the Modify link disabled.
        /// </summary>
        private const string AppConfigEnableJobLevelFailover = "EnableJobLevelFailoverConfig";

        // Presenter for the view
        private OptionsSelectView_Presenter<T> _presenter;
        /// <summary>
        /// Assigned from the event sender in ShowView, so InvalidSettings and ValidSettings may
        /// only be called after the page has been shown inside a Wizard.
        /// </summary>
        private Wizard WizardContainer;
        private WorkItem rootWorkItem;

        private IContainer components;
        private Zalvitec.Windows.Forms.Controls.Panel panel1;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBox1;
        private Zalvitec.Windows.Forms.Controls.Grid gridJobTemplateFlags;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupboxFailover;
        private System.Windows.Forms.Label labelTransportFailover;
        private LinkLabel linkModify;
        private Zalvitec.Windows.Forms.Controls.Label labelDescription;
        
        #endregion

        #region Constructors
        public OptionsSelectView()
        {
            InitializeComponent();

            // Sharing the row appearance makes alternate rows look like every other row,
            // overriding the WhiteSmoke alternate appearance set by the designer.
            gridJobTemplateFlags.DisplayLayout.Override.RowAlternateAppearance = gridJobTemplateFlags.DisplayLayout.Override.RowAppearance;

            // Setup the Description & name label
            this.AccessibleDescription = ixleVanCommonStrings.JobWizardOptionsSelectDescription;
            this.AccessibleName = ixleVanCommonStrings.JobWizardOptionsSelectName;

            // Setup the events
            this.Load += new EventHandler(OptionsSelectView_Load);
            // The same handlers serve both directions, so the grid is rebuilt on every arrival and
            // the flags are saved on every departure.
            this.ShowFromNext += new EventHandler(ShowView);
            this.ShowFromBack += new EventHandler(ShowView);
            this.CloseFromNext += new PageEventHandler(CloseView);
            this.CloseFromBack += new PageEventHandler(CloseView);

            // Setup the grid
            gridJobTemplateFlags.DisplayLayout.Bands[0].Columns.Add(colAllowEdit);
            gridJobTemplateFlags.DisplayLayout.Bands[0].Columns[colAllowEdit].Hidden = true;
            gridJobTemplateFlags.DisplayLayout.Bands[0].Columns[colAllowEdit].DataType = typeof(bool);
            // Several of these settings replace designer values, for example BorderStyle Solid
            // becomes None and dotted cell borders become None.
            gridJobTemplateFlags.DisplayLayout.AutoFitStyle = AutoFitStyle.ResizeAllColumns;
            gridJobTemplateFlags.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            gridJobTemplateFlags.DisplayLayout.BorderStyle = UIElementBorderStyle.None;
            gridJobTemplateFlags.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            gridJobTemplateFlags.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            gridJobTemplateFlags.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            gridJobTemplateFlags.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            gridJobTemplateFlags.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            gridJobTemplateFlags.DisplayLayout.MaxRowScrollRegions = 1;
            gridJobTemplateFlags.DisplayLayout.GroupByBox.Hidden = true;
            gridJobTemplateFlags.DisplayLayout.Override.RowSizing = RowSizing.AutoFree;
            gridJobTemplateFlags.DisplayLayout.Override.RowSizingAutoMaxLines = 5;
            gridJobTemplateFlags.DisplayLayout.Override.CellMultiLine = DefaultableBoolean.True;
            gridJobTemplateFlags.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.None;
            gridJobTemplateFlags.DrawFilter = new CellDrawFilter(gridJobTemplateFlags.Font);

            gridJobTemplateFlags.KeyDown += gridJobTemplateFlags_KeyDown;
            gridJobTemplateFlags.InitializeRow += gridJobTemplateFlags_InitializeRow;
            gridJobTemplateFlags.BeforeCellActivate +=gridJobTemplateFlags_BeforeCellActivate;
            gridJobTemplateFlags.SuppressHeaderContextMenu = true;

            groupboxFailover.Text = ixleVanCommonStrings.TransportFailover;
            labelDescription.Text = ixleVanCommonStrings.TransportFailoverReplicationDescription;

            // The Modify link opens the failover shell view, so it is clickable only when the
            // config flag is true.
            linkModify.Enabled = AppConfigHelper.GetValue<bool>(AppConfigEnableJobLevelFailover, false);
            linkModify.Text = ixleVanCommonStrings.Modify;
            linkModify.BringToFront(); // above the transport failover label, which a long failover list widens over it
        }
        
        /// <summary>
        /// Runs for each row as it is bound; non-editable rows get a light grey, partly transparent
        /// look so the user can see they are locked.
        /// </summary>
        private void gridJobTemplateFlags_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            if ((bool)e.Row.Cells[colAllowEdit].Value == false)
            {
                //Grey out all cells on the row
                e.Row.Appearance.BackColor = Color.LightGray;
                e.Row.Appearance.AlphaLevel = 80;    
            }
        }

        /// <summary>
        /// Space flips IsChecked on the active row only when that row's AllowEdit is true; the code
        /// assumes the grid always has an active row, which SetupBindings sets.
        /// </summary>
        private static void gridJobTemplateFlags_KeyDown(object sender, KeyEventArgs e)
        {
            if(e.KeyCode == Keys.Space)
            {
                var grid = sender as UltraGrid;
                if (grid != null && (bool)grid.ActiveRow.Cells[colAllowEdit].Value == true)
                {
                    // Toggle the checkbox value
                    grid.ActiveRow.Cells[colIsChecked].Value = !(bool)grid.ActiveRow.Cells[colIsChecked].Value;
                }
            }
            // Keep the Delete key from erasing cell values
            if (e.KeyCode == Keys.Delete)
            {
                e.SuppressKeyPress = true;
            }
        }
        #endregion

        #region Properties
        [CreateNew]
        public OptionsSelectView_Presenter<T> Presenter
        {
            // The container supplies a new presenter and the setter links it back to this view.
            // Replication flags keep the grid on top and the failover group docked at the bottom,
            // and the early return skips the hiding below. Restore flags hide the failover group
            // and give the grid group a fixed 634x455 size; the grid stays undocked but anchored
            // on all sides. Any other type hides the failover group and lets the grid group fill
            // the page.
            set
            {
                _presenter = value;
                _presenter.View = this;
                if (_presenter is OptionsSelectView_Presenter<ReplicationFlagTypes>)
                {
                    groupBox1.Dock = DockStyle.Top;
                    groupboxFailover.Dock = DockStyle.Bottom;
                    return;
                }

                if (_presenter is OptionsSelectView_Presenter<RestoreFlagTypes>)
                {
                    groupboxFailover.Hide();
                    groupBox1.Dock = DockStyle.Top;
                    gridJobTemplateFlags.Dock = DockStyle.None;
                    groupBox1.Size = new Size(634, 455);
                }
                else
                {
                    groupboxFailover.Hide();
                    groupBox1.Dock = DockStyle.Fill;
                }
               
            }
        }

        [ServiceDependency]
        public WorkItem RootWorkItem
        {
            set
            {
                this.rootWorkItem = value;
            }
        }
        #endregion

        #region Event Handlers
        /// <summary>
        /// _presenter must already be injected when Load fires, because it is used without a null
        /// check.
        /// </summary>
        private void OptionsSelectView_Load(object sender, System.EventArgs e)
        {
            _presenter.InitializeView();
        }
        #endregion

        #region Interface Methods
        private void ShowView(object sender, EventArgs e)
        {
            // Each time the page is shown, Next is turned back on; the presenter can later call
            // InvalidSettings to turn it off again.
            this.WizardContainer = sender as Wizard;
            if (WizardContainer != null)
            {
                this.ValidSettings();
            }

            // The list must be refreshed before SetupBindings so that the grid binds to the
            // current flags.
            _presenter.UpdateFlagTypesList();
            SetupBindings();
            
            _presenter.SetTransportFailoverString();

            // Failover settings are locked for hybrid technology and unlocked otherwise, on every
            // show.
            if (_presenter.IsTechnologyTypeHybrid())
            {
                groupboxFailover.Enabled = false;
            }
            else
            {
                groupboxFailover.Enabled = true;
            }
        }

        private void CloseView(object sender, PageEventArgs e)
        {
            _presenter.SetTemplateFlagTypes();
        }

        public void InvalidSettings()
        {
            this.WizardContainer.NextEnabled = false;
        }

        public void ValidSettings()
        {
            this.WizardContainer.NextEnabled = true;
        }

        public void SetTransportFailoverString(string transportFailover)
        {
            labelTransportFailover.Text = transportFailover; 
        }

        /// <summary>
        /// Clearing DataSource first forces a full rebind, so columns and rows are rebuilt from the
        /// fresh list. When no row is active, row 0 is made active, so the list needs at least one
        /// entry at that point.
        /// </summary>
        private void SetupBindings()
        {
            // Get ready
            gridJobTemplateFlags.BeginUpdate();
            gridJobTemplateFlags.DataSource = null;

            // Set data source
            gridJobTemplateFlags.DataSource = _presenter.FlagTypesList;

            // Set up columns
            gridJobTemplateFlags.HideAllColumnsInAllBands();
            // The checkbox column is held at exactly 30 px by the Min, Max and LockedWidth
            // settings below. With ResizeAllColumns, the description column takes the remaining
            // width.
            gridJobTemplateFlags.SetupColumn(colIsChecked, string.Empty, 30, 0);
            gridJobTemplateFlags.SetupColumn(colDescription, Description, 1);
            // Clicking goes straight into edit mode on the checkbox cell so that one click toggles
            // it, while clicks on other cells only select the row.
            gridJobTemplateFlags.Rows.Band.Columns[colIsChecked].CellClickAction = CellClickAction.Edit;
            gridJobTemplateFlags.DisplayLayout.Bands[0].Columns[colIsChecked].MaxWidth = 30;
            gridJobTemplateFlags.DisplayLayout.Bands[0].Columns[colIsChecked].MinWidth = 30;
            gridJobTemplateFlags.DisplayLayout.Bands[0].Columns[colIsChecked].LockedWidth = true;
            gridJobTemplateFlags.DisplayLayout.Bands[0].Columns[colIsChecked].CellAppearance.BackColor = Color.White;

            // Special properties for description column
            gridJobTemplateFlags.Rows.Band.Columns[colDescription].CellMultiLine = DefaultableBoolean.True;

            // Hide the column headers
            gridJobTemplateFlags.DisplayLayout.Bands[0].ColHeadersVisible = false;

            // Set default active row
            if (gridJobTemplateFlags.ActiveRow == null)
            {
                gridJobTemplateFlags.ActiveRow = gridJobTemplateFlags.Rows[0];
            }

            // Finish up
            gridJobTemplateFlags.EndUpdate();
        }

        /// <summary>
        /// Cancelling activation stops a mouse click from toggling the checkbox on a locked row;
        /// the Space key check in KeyDown covers the keyboard.
        /// </summary>
        private void gridJobTemplateFlags_BeforeCellActivate(object sender, CancelableCellEventArgs e)
        {
            //Stop a cell being activated if edt is not allowed
            if ((bool)e.Cell.Row.Cells[colAllowEdit].Value == false)
                e.Cancel = true;
        }

        #endregion

        /// <summary>
        /// Hands off to the presenter, which opens the failover editor.
        /// </summary>
        private void linkModify_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            _presenter.ShowTaskFailoverShellView();
        }

        #region Component Designer generated code
        /// <summary>
        /// Releases the components container that the designer-created controls were registered
        /// with.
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
        /// Builds the designer layout. The constructor runs after this and overrides several grid
        /// settings, so check the constructor before changing appearance here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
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
            this.panel1 = new Zalvitec.Windows.Forms.Controls.Panel(this.components);
            this.groupboxFailover = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.labelTransportFailover = new System.Windows.Forms.Label();
            this.linkModify = new LinkLabel();
            this.labelDescription = new Zalvitec.Windows.Forms.Controls.Label(this.components);
            this.groupBox1 = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.gridJobTemplateFlags = new Zalvitec.Windows.Forms.Controls.Grid(this.components);
            this.panel1.SuspendLayout();
            ((ISupportInitialize)(this.groupboxFailover)).BeginInit();
            this.groupboxFailover.SuspendLayout();
            ((ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((ISupportInitialize)(this.gridJobTemplateFlags)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.groupboxFailover);
            this.panel1.Controls.Add(this.groupBox1);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(590, 484);
            this.panel1.TabIndex = 0;
            // 
            // groupboxFailover
            // 
            this.groupboxFailover.Controls.Add(this.labelTransportFailover);
            this.groupboxFailover.Controls.Add(this.linkModify);
            this.groupboxFailover.Controls.Add(this.labelDescription);
            this.groupboxFailover.Dock = DockStyle.Fill;
            this.groupboxFailover.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            appearance1.FontData.BoldAsString = "True";
            this.groupboxFailover.HeaderAppearance = appearance1;
            this.groupboxFailover.Location = new Point(0, 397);
            this.groupboxFailover.Name = "groupboxFailover";
            this.groupboxFailover.Size = new Size(590, 87);
            this.groupboxFailover.TabIndex = 9;
            this.groupboxFailover.Text = "Failover";
            // 
            // labelTransportFailover
            // 
            this.labelTransportFailover.AutoSize = true;
            this.labelTransportFailover.Dock = DockStyle.Left;
            this.labelTransportFailover.Location = new Point(3, 64);
            this.labelTransportFailover.Name = "labelTransportFailover";
            this.labelTransportFailover.Size = new Size(35, 13);
            this.labelTransportFailover.TabIndex = 10;
            this.labelTransportFailover.Text = "label1";
            // 
            // linkModify
            // 
            this.linkModify.AutoSize = true;
            this.linkModify.Location = new Point(509, 63);
            this.linkModify.Margin = new Padding(0, 0, 3, 0);
            this.linkModify.Name = "linkModify";
            this.linkModify.Size = new Size(38, 13);
            this.linkModify.TabIndex = 9;
            this.linkModify.TabStop = true;
            this.linkModify.Text = "Modify";
            this.linkModify.LinkClicked += new LinkLabelLinkClickedEventHandler(this.linkModify_LinkClicked);
            // 
            // labelDescription
            // 
            this.labelDescription.Dock = DockStyle.Top;
            this.labelDescription.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.labelDescription.Location = new Point(3, 16);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Size = new Size(584, 48);
            this.labelDescription.TabIndex = 8;
            this.labelDescription.Text = "Description";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.gridJobTemplateFlags);
            this.groupBox1.Dock = DockStyle.Top;
            this.groupBox1.Location = new Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(590, 397);
            this.groupBox1.TabIndex = 8;
            // 
            // gridJobTemplateFlags
            // 
            this.gridJobTemplateFlags.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom)
                        | AnchorStyles.Left)
                        | AnchorStyles.Right)));
            appearance2.BackColor = SystemColors.Window;
            appearance2.BorderColor = Color.Silver;
            this.gridJobTemplateFlags.DisplayLayout.Appearance = appearance2;
            this.gridJobTemplateFlags.DisplayLayout.BorderStyle = UIElementBorderStyle.Solid;
            this.gridJobTemplateFlags.DisplayLayout.CaptionVisible = DefaultableBoolean.False;
            appearance3.BackColor = Color.White;
            appearance3.BackColor2 = Color.Lavender;
            appearance3.BackGradientStyle = GradientStyle.ForwardDiagonal;
            appearance3.BorderColor = Color.Blue;
            this.gridJobTemplateFlags.DisplayLayout.GroupByBox.Appearance = appearance3;
            appearance4.BackColor = Color.White;
            appearance4.BackColor2 = Color.Lavender;
            appearance4.BackGradientStyle = GradientStyle.ForwardDiagonal;
            appearance4.BorderColor = Color.Blue;
            this.gridJobTemplateFlags.DisplayLayout.GroupByBox.BandLabelAppearance = appearance4;
            this.gridJobTemplateFlags.DisplayLayout.GroupByBox.BorderStyle = UIElementBorderStyle.None;
            this.gridJobTemplateFlags.DisplayLayout.GroupByBox.Hidden = true;
            appearance5.BackColorAlpha = Alpha.Transparent;
            this.gridJobTemplateFlags.DisplayLayout.GroupByBox.PromptAppearance = appearance5;
            this.gridJobTemplateFlags.DisplayLayout.InterBandSpacing = 0;
            this.gridJobTemplateFlags.DisplayLayout.MaxColScrollRegions = 1;
            this.gridJobTemplateFlags.DisplayLayout.MaxRowScrollRegions = 1;
            this.gridJobTemplateFlags.DisplayLayout.Override.AllowDelete = DefaultableBoolean.False;
            this.gridJobTemplateFlags.DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Dotted;
            this.gridJobTemplateFlags.DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Dotted;
            appearance6.BackColor = SystemColors.Window;
            this.gridJobTemplateFlags.DisplayLayout.Override.CardAreaAppearance = appearance6;
            appearance7.BorderColor = Color.Silver;
            appearance7.TextTrimming = TextTrimming.EllipsisCharacter;
            this.gridJobTemplateFlags.DisplayLayout.Override.CellAppearance = appearance7;
            this.gridJobTemplateFlags.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
            this.gridJobTemplateFlags.DisplayLayout.Override.CellPadding = 0;
            appearance8.BackColor = Color.White;
            appearance8.BackColor2 = Color.Lavender;
            appearance8.BackGradientAlignment = GradientAlignment.Element;
            appearance8.BackGradientStyle = GradientStyle.ForwardDiagonal;
            appearance8.BorderColor = Color.Blue;
            this.gridJobTemplateFlags.DisplayLayout.Override.GroupByRowAppearance = appearance8;
            appearance9.TextHAlignAsString = "Left";
            this.gridJobTemplateFlags.DisplayLayout.Override.HeaderAppearance = appearance9;
            this.gridJobTemplateFlags.DisplayLayout.Override.HeaderClickAction = HeaderClickAction.SortMulti;
            this.gridJobTemplateFlags.DisplayLayout.Override.HeaderStyle = HeaderStyle.WindowsXPCommand;
            appearance10.BackColor = Color.WhiteSmoke;
            this.gridJobTemplateFlags.DisplayLayout.Override.RowAlternateAppearance = appearance10;
            appearance11.BorderColor = Color.Silver;
            this.gridJobTemplateFlags.DisplayLayout.Override.RowAppearance = appearance11;
            this.gridJobTemplateFlags.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            appearance12.BackColor = SystemColors.ControlLight;
            this.gridJobTemplateFlags.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            this.gridJobTemplateFlags.DisplayLayout.ScrollBounds = ScrollBounds.ScrollToFill;
            this.gridJobTemplateFlags.DisplayLayout.ScrollStyle = ScrollStyle.Immediate;
            this.gridJobTemplateFlags.DisplayLayout.ViewStyleBand = ViewStyleBand.OutlookGroupBy;
            this.gridJobTemplateFlags.Location = new Point(3, 3);
            this.gridJobTemplateFlags.Name = "gridJobTemplateFlags";
            this.gridJobTemplateFlags.Size = new Size(584, 391);
            this.gridJobTemplateFlags.TabIndex = 13;
            // 
            // OptionsSelectView
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Name = "OptionsSelectView";
            this.Size = new Size(590, 484);
            this.panel1.ResumeLayout(false);
            ((ISupportInitialize)(this.groupboxFailover)).EndInit();
            this.groupboxFailover.ResumeLayout(false);
            this.groupboxFailover.PerformLayout();
            ((ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((ISupportInitialize)(this.gridJobTemplateFlags)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
