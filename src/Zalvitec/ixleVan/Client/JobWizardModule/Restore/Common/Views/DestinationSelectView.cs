/*
 * Drives the restore wizard page where each save point gets a destination host, a primary
 * datastore, a new name and a datastore per disk, edited in a two-level grid whose child rows are
 * the disks. The master host bar above the grid applies one host and datastore to every save point
 * at once. The injected presenter supplies the host list, credential and licence lookups and
 * validation, and ShowView asks it to initialize and load the job template. SetData binds the save
 * point list and builds each row's drop-downs in gridOptions_InitializeRow, and CellChange writes
 * user choices back into the bound objects. LoadDatastores replaces the cboPrimaryDatastore and
 * cboRestoreToDatastore fields with a new combo on every call, so callers must read those fields
 * right after it. Host status icons come from _hostInfoList, a cache that LoadView clears.
 */
namespace Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Views
{
    using System;
    using System.Collections.Generic;
	using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Resources;
    using System.Windows.Forms;
    using Zalvitec.Common.DTO.Authorization;
    using Zalvitec.Licensing.CoreLibrary.WCF;
    using Zalvitec.Logging;
    using Zalvitec.Windows.Forms;
    using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
    using Zalvitec.ixleVan.Client.Common;
    using Zalvitec.ixleVan.Client.InventoryModule;
    using Zalvitec.ixleVan.Facade.Enumerations;
    using Zalvitec.ixleVan.Facade.Interfaces;
    using Zalvitec.ixleVan.Facade.DTO;
    using Zalvitec.ixleVan.Facade.Licensing;
    using Zalvitec.ixleVan.Localization.Properties;
    using Zalvitec.ixleVan.Client.JobWizardModule.Properties;
    using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Constants;
    using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Items;
    using Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Presenters;
    using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Adapters;
    using Zalvitec.ixleVan.Client.Common.UIItems;
    using Infragistics.Win;
    using Infragistics.Win.UltraWinGrid;
    using Infragistics.Win.UltraWinEditors;
    using Zalvitec.Windows.Forms.Wizard;
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.SmartParts;
    using Microsoft.Practices.CompositeUI.Utility;
    using Microsoft.Practices.ObjectBuilder;
using Constants = Zalvitec.ixleVan.Client.JobWizardModule.Restore.Common.Constants.Constants;

	[SmartPart]
	public class DestinationSelectView : WizardPage
	{
        #region Constants

        /// <summary>
        /// Band indexes: band 0 holds one row per save point and band 1 holds that save point's
        /// disks as child rows. They feed SetupColumn and DisplayLayout.Bands.
        /// </summary>
        private const int SavePointBand = 0;
        private const int DiskBand = 1;
        #endregion Constants

        #region Variables and Properties

        #region Public
        /// <summary>
        /// Set by injection and only written here. SetData reads the job wizard initialization
        /// service from it, and btnCredentials_Click reaches the inventory module through it.
        /// </summary>
        [ServiceDependency]
        public WorkItem RootWorkItem
        {
            set { rootWorkItem = value; }
        }

        /// <summary>
        /// Rebuilt on each master host change and bound as the data source of cboMasterDatastore.
        /// The list instance is kept and cleared, not replaced, so the binding keeps pointing at
        /// it.
        /// </summary>
        private List<DatastoreEntityRow> _masterdatastoreRowList = new List<DatastoreEntityRow>();
        private List<DatastoreEntityRow> MasterDatastoreRowList
        {
            get { return _masterdatastoreRowList; }
        }

        /// <summary>
        /// InitializeComponent assigns a new combo to this field, so the designer-configured
        /// instance is the one placed in the panel.
        /// </summary>
        private Zalvitec.Windows.Forms.Controls.ComboBox cboMasterDatastore = new Zalvitec.Windows.Forms.Controls.ComboBox();
        public Zalvitec.Windows.Forms.Controls.ComboBox CboMasterDatastore
        {
            get { return cboMasterDatastore; }
        }

        /// <summary>
        /// Created by the container. The setter points the presenter's View back at this page so
        /// the presenter can reach the public methods below.
        /// </summary>
        [CreateNew]
        public DestinationSelectView_Presenter Presenter
        {
            set 
            {
                _presenter = value;
                _presenter.View = this;
            }
        }
        #endregion

        #region Private

        #region Flags
        /// <summary>
        /// IsDisposing turns true when the page closes and false at the end of SetData. While it is
        /// true, master host selection changes are ignored. cellChanging blocks CellChange from
        /// running again while it is already running.
        /// </summary>
        private bool IsDisposing = false;
        private bool cellChanging = false;
        #endregion Flags

        private DestinationSelectView_Presenter _presenter;
        private Microsoft.Practices.CompositeUI.WorkItem rootWorkItem;
        /// <summary>
        /// Taken from the sender in ShowView, so InvalidSettings and ValidSettings need the page to
        /// have been shown once first.
        /// </summary>
        private Wizard WizardContainer;
        /// <summary>
        /// These two fields always hold the combo that LoadDatastores created most recently, or the
        /// one CellChange took from a cell. Code that selects a datastore reads whichever combo was
        /// assigned last.
        /// </summary>
        private Zalvitec.Windows.Forms.Controls.ComboBox cboPrimaryDatastore = new Zalvitec.Windows.Forms.Controls.ComboBox();
        private Zalvitec.Windows.Forms.Controls.ComboBox cboRestoreToDatastore = new Zalvitec.Windows.Forms.Controls.ComboBox();
        /// <summary>
        /// The list bound to the grid. Its first element is the reference save point used to
        /// preselect the master host and master datastore.
        /// </summary>
        private BindingList<GridSavePointDestinationEdit> _savepoints;
        /// <summary>
        /// Host status cache, keyed by host name, or by connection name when only that name had
        /// credentials. A None result is cached too, so a host is only queried again after LoadView
        /// clears the cache or a credentials click removes the entry.
        /// </summary>
        private readonly Dictionary<string, HostStatus> _hostInfoList = new Dictionary<string, HostStatus>();
        /// <summary>
        /// Reads images from the inventory module's resources, here the credentials button icon.
        /// </summary>
        private readonly System.Resources.ResourceManager inventoryModuleResources;
        private Infragistics.Win.ToolTip _gridToolTip = null;
        /// <summary>
        /// True only while the RestoreAs text box has focus. gridOptions_KeyDown swallows the
        /// Delete key whenever it is false.
        /// </summary>
        private bool flagdeleteKey = false;
        /// <summary>
        /// The last errors passed to ShowValidationErrors, keyed by save point ID. The mouse-over
        /// tooltips are read from it.
        /// </summary>
        private Dictionary<Guid, List<ValidationError>> _validationErrors;
        /// <summary>
        /// UI element type of the previous grid click. TextBox_GotFocus also sets it to the text
        /// editor type, which lets a later click outside the editor restore the RestoreAs
        /// placeholders.
        /// </summary>
        private Type _lastElementTypeClicked = null;

        /// <summary>
        /// Every code path compares these values with == or a switch. Each value selects one icon
        /// in GetImageForStatus, and None additionally adds the credentials button.
        /// </summary>
        [Flags]
        private enum HostStatus
        {
            None = 0,
            Credentialed = 1,
            LicensedForBackup = 2,
            LicensedForReplication = 3,
            LicensedForBoth = 4,
        }
        #endregion

        #endregion Variables and Properties

        #region Construction and Destruction

        /// <summary>
        /// Undocks the group box and sizes the grid to fill it, keeping the grid's offset as a
        /// margin on both sides. With a 634x426 box and the grid at (6,6), the grid becomes 634-12
        /// by 426-12, which is 622x414.
        /// </summary>
        public DestinationSelectView()
        {
            InitializeComponent();

            this.groupBox1.Dock = System.Windows.Forms.DockStyle.None;
            this.gridOptions.Size = new System.Drawing.Size(this.groupBox1.Size.Width - (this.gridOptions.Location.X * 2), this.groupBox1.Size.Height - (this.gridOptions.Location.Y * 2));

            // The same handler serves both directions, so coming back to the page re-runs
            // presenter initialization.
            ShowFromNext += ShowView;
			ShowFromBack += ShowView;

            // Next and Back save through UpdateModel. Cancel only clears the error icons and does
            // not save.
            CloseFromNext += CloseView;
            CloseFromBack += CloseView;
            CloseFromCancel += CloseViewFromCancel;

            cboMasterHost.SelectedValueChanged += new EventHandler(cboMasterHost_SelectedValueChanged);

            Load += LoadView;

            // Localized text replaces the designer's literal label and button captions.
            this.AccessibleName = ixleVanCommonStrings.JobWizardDestiniationName;
            this.AccessibleDescription = ixleVanCommonStrings.JobWizardDestiniationDescription;

            label2.Text = ixleVanCommonStrings.MasterDatastore;
            label1.Text = Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.MasterHost;
            btnMasterAssign.Text = Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.Assign;

            // Resources are looked up by base name in the assembly that contains the inventory
            // ModuleController.
            inventoryModuleResources = new System.Resources.ResourceManager("Zalvitec.ixleVan.Client.InventoryModule.Properties.Resources", typeof(Zalvitec.ixleVan.Client.InventoryModule.ModuleController).Assembly);
        }

        /// <summary>
        /// Unhooks the page-level handlers before releasing components. Removing the handler with a
        /// new delegate works because C# delegates compare equal when they have the same target and
        /// method.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            IsDisposing = disposing;

            if (disposing)
            {
                ShowFromNext -= ShowView;
                ShowFromBack -= ShowView;

                CloseFromNext -= CloseView;
                CloseFromBack -= CloseView;
                CloseFromCancel -= CloseViewFromCancel;

                cboMasterHost.SelectedValueChanged -= new EventHandler(cboMasterHost_SelectedValueChanged);

                Load -= LoadView;
                
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        #endregion Construction and Destruction

        #region Event Handlers

        /// <summary>
        /// Emptying the cache on every load makes host credentials and licences be queried again.
        /// The tooltip is created only once and is attached to the grid.
        /// </summary>
        private void LoadView(object sender, EventArgs e)
        {
            _hostInfoList.Clear();
            if (_gridToolTip == null)
            {
                _gridToolTip = new Infragistics.Win.ToolTip(this.gridOptions);
            }
        }

        /// <summary>
        /// Runs before each rebind. For every top-level row it empties the datastore and host value
        /// lists, unhooks the Destination editor's exit and credential button handlers, removes its
        /// buttons, disposes the editors and the cell, and then unbinds the grid. Disk rows are not
        /// visited here.
        /// </summary>
        private void CleanupOldData()
        {
            foreach (UltraGridRow row in this.gridOptions.Rows)
            {
                UltraGridCell cell = row.Cells["PrimaryDatastoreName"];
                if (cell != null)
                {
                    ValueList valueList = cell.ValueList as ValueList;
                    if (valueList != null)
                    {
                        valueList.ValueListItems.Clear();
                    }

                    if (cell.Editor != null)
                    {
                        cell.Editor.Dispose();
                    }
                }

                cell = row.Cells["Destination"];
                if (cell != null)
                {
                    ValueList valueList = cell.ValueList as ValueList;
                    if (valueList != null)
                    {
                        valueList.ValueListItems.Clear();
                    }

                    EditorWithCombo editor = cell.Editor as EditorWithCombo;
                    if (editor != null)
                    {
                        // The handler is removed before the editor is disposed so the editor no
                        // longer points back at this page.
                        editor.AfterExitEditMode -= new EventHandler(editor_AfterExitEditMode);
                        if (editor.HasButtonsLeft)
                        {
                            foreach (EditorButtonBase buttonBase in editor.ButtonsLeft)
                            {
                                EditorButton button = buttonBase as EditorButton;
                                if (button != null)
                                {
                                    button.Click -= new EditorButtonEventHandler(btnCredentials_Click);
                                }
                            }
                            editor.ButtonsLeft.Clear();
                        }
                    }
           
                    // The value list is detached before the editor is disposed.
                    cell.ValueList = null;

                    if (cell.Editor != null)
                    {
                        cell.Editor.Dispose();
                    }

                    cell.Dispose();
                }
            }
            this.gridOptions.DataSource = null;
        }

		/// <summary>
		/// Keeps the wizard that raised the event so Next can be enabled and disabled later.
		/// </summary>
		private void ShowView(object sender, EventArgs e)
		{
            WizardContainer = sender as Wizard;

            _presenter.InitializeView();
            _presenter.GetJobTemplate();
		}

        /// <summary>
        /// Writes the user's choices to the model through the presenter. Setting IsDisposing keeps
        /// master host events raised during teardown from rebuilding the datastore list.
        /// </summary>
        private void CloseView(object sender, PageEventArgs e)
		{
            ClearErrors();
            _presenter.UpdateModel();
			IsDisposing = true;
		}

        private void CloseViewFromCancel(object sender, PageEventArgs e)
        {
            ClearErrors();
            IsDisposing = true;
        }

		/// <summary>
		/// ShowValidationErrors calls this after placing the error icons.
		/// </summary>
		public void InvalidSettings()
		{
			WizardContainer.NextEnabled = false;
		}

		/// <summary>
		/// Removes the error icons first, so enabling Next never leaves stale markers on the grid.
		/// </summary>
		public void ValidSettings()
		{
		    ClearErrors();
			WizardContainer.NextEnabled = true;
		}

	    /// <summary>
	    /// Passes the grid's data source, which becomes null if it is not a BindingList of save
	    /// point edits.
	    /// </summary>
	    public void ValidateSettings()
	    {
            _presenter.ValidateData(this.gridOptions.DataSource as BindingList<GridSavePointDestinationEdit>);
	    }

	    /// <summary>
	    /// Rebinds the grid to a new save point list. When the list is null the grid is left empty
	    /// and unbound. Every grid handler is removed and then added again, so repeated calls keep
	    /// a single subscription. The list must not be empty, because the first element picks the
	    /// master host.
	    /// </summary>
	    public void SetData(BindingList<GridSavePointDestinationEdit> SavePoints)
	    {
	        CleanupOldData();

	        if (SavePoints == null)
                return;

            _savepoints = SavePoints;
            this.gridOptions.InitializeRow -= new InitializeRowEventHandler(gridOptions_InitializeRow);
	        this.gridOptions.InitializeRow += new InitializeRowEventHandler(gridOptions_InitializeRow);

            // BeginUpdate and EndUpdate bracket all the layout and binding work below so the grid
            // paints once at the end.
            this.gridOptions.BeginUpdate();

            this.gridOptions.DataSource = SavePoints;
            this.gridOptions.DisplayLayout.AutoFitStyle = AutoFitStyle.None;
            this.gridOptions.DisplayLayout.Override.TipStyleCell = TipStyle.Hide;
            // All columns are hidden first, and only the columns set up below are shown.
            this.gridOptions.HideAllColumnsInAllBands();

            this.gridOptions.SetupColumn(SavePointBand, "Name", ixleVanCommonStrings.VirtualMachine, 180, 0);
            this.gridOptions.SetupColumn(SavePointBand, "RestoreAs", ixleVanCommonStrings.RestoreAs, 100, 1);
            this.gridOptions.SetupColumn(SavePointBand, "Destination", ixleVanCommonStrings.RestoreToHost, 130, 2);
            this.gridOptions.SetupColumn(SavePointBand, "PrimaryDatastoreName", ixleVanCommonStrings.PrimaryDatastore, 130, 3);
            UltraGridBand savePointBand = this.gridOptions.DisplayLayout.Bands[SavePointBand];
            savePointBand.ColHeadersVisible = true;
            savePointBand.Override.HeaderPlacement = HeaderPlacement.FixedOnTop;
            savePointBand.Override.RowAppearance.BackColor = Color.LightCyan;
            savePointBand.Override.RowAlternateAppearance.BackColor = Color.LightCyan;

            savePointBand.Columns["RestoreAs"].CellClickAction = CellClickAction.Edit;
            savePointBand.Columns["RestoreAs"].CellAppearance.ForeColor = Color.Gray;
            savePointBand.Columns["RestoreAs"].ShowInkButton = ShowInkButton.Never;
            // Limits the typed restore name to 80 characters.
            this.gridOptions.DisplayLayout.Bands[SavePointBand].Columns["RestoreAs"].MaxLength = 80;

            // The Destination column gets a separate host list and editor for each row in
            // gridOptions_InitializeRow. The drop-down button is always shown so the host can be
            // picked without entering edit mode first.
            savePointBand.Columns["Destination"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            savePointBand.Columns["Destination"].ShowInkButton = ShowInkButton.Never;
            savePointBand.Columns["Destination"].ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;

            savePointBand.Columns["PrimaryDatastoreName"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            savePointBand.Columns["PrimaryDatastoreName"].ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;
            savePointBand.Columns["PrimaryDatastoreName"].ShowInkButton = ShowInkButton.Never;

            // Disk rows show only the disk name and its target datastore, and their headers are
            // hidden below.
            this.gridOptions.SetupColumn(DiskBand, "Name", ixleVanCommonStrings.DiskName, 50, 1);
            this.gridOptions.SetupColumn(DiskBand, "RestoreToDatastoreName", ixleVanCommonStrings.RestoreToDatastore, 145, 2);

            this.gridOptions.DisplayLayout.Bands[DiskBand].Columns["RestoreToDatastoreName"].CellClickAction = CellClickAction.Edit;
            this.gridOptions.DisplayLayout.Bands[DiskBand].Columns["RestoreToDatastoreName"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownList;
            this.gridOptions.DisplayLayout.Bands[DiskBand].Columns["RestoreToDatastoreName"].ShowInkButton = ShowInkButton.Never;
            this.gridOptions.DisplayLayout.Bands[DiskBand].Columns["RestoreToDatastoreName"].ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;

            this.gridOptions.DisplayLayout.Bands[DiskBand].ColHeadersVisible = false;

            // Binding creates the rows, and gridOptions_InitializeRow fills each row's drop-downs
            // and initial selections.
            this.gridOptions.DataBind();

            //hook the edit conrol and chage the event so we can turn off the text when it reverts to the default

            EditorWithText txt = (EditorWithText) savePointBand.Columns["RestoreAs"].Editor;
            // The RestoreAs column shares one text editor. GotFocus clears the placeholder for
            // typing, LostFocus puts it back when the box is left blank, and AfterExitEditMode
            // normalizes the committed value.
            txt.AfterExitEditMode += new EventHandler(texteditor_AfterExitEditMode);
            txt.TextBox.GotFocus += new EventHandler(TextBox_GotFocus);
            txt.TextBox.LostFocus += new EventHandler(TextBox_LostFocus);

            // Each handler is removed and then added again, so it stays attached only once no
            // matter how often SetData runs.
            this.gridOptions.CellChange -= new CellEventHandler(gridOptions_CellChange);
            this.gridOptions.CellChange += new CellEventHandler(gridOptions_CellChange);


            this.gridOptions.MouseMove -= new System.Windows.Forms.MouseEventHandler(this.gridOptions_MouseMove);
            this.gridOptions.MouseMove += new System.Windows.Forms.MouseEventHandler(this.gridOptions_MouseMove);

            this.gridOptions.MouseDown -= new System.Windows.Forms.MouseEventHandler(this.gridOptions_MouseDown);
            this.gridOptions.MouseDown += new System.Windows.Forms.MouseEventHandler(this.gridOptions_MouseDown);


            // The master host choices are the presenter's host objects, shown by Name.
            this.cboMasterHost.DataSource = _presenter.Hosts;
            this.cboMasterHost.DisplayMember = "Name";

            // The combo starts on the member list, which is still empty until a master host is
            // selected.
            this.cboMasterDatastore.ApplyColumnHeaders(typeof(DatastoreEntityRow), 0);
            this.cboMasterDatastore.DataSource = this.MasterDatastoreRowList;
            this.cboMasterDatastore.DataBind();

            // Picks the master host to preselect. The first save point's destination is used when
            // the presenter list holds that same object. Otherwise the host whose
            // VirtualizationObjectRefID equals the wizard's default host ID is used. When neither
            // is found, nothing is preselected.
            IHostSystem destinationHost = _savepoints[0].DestinationHost;
            IHostSystem host = _presenter.Hosts.FirstOrDefault(h => destinationHost == h);
            if (host == null)
            {
                var jobWizardInitializationService = rootWorkItem.Services.Get<IJobWizardInitializationService>();
                if (!string.IsNullOrEmpty(jobWizardInitializationService.DefaultSelectedHostRefID))
                {
                    foreach (var h in _presenter.Hosts)
                    {
                        if (jobWizardInitializationService.DefaultSelectedHostRefID.Equals(h.VirtualizationObjectRefID))
                        {
                            host = h;
                            break;
                        }
                    }
                }
            }

            if (host != null)
            {
                // Setting the selection raises SelectedValueChanged and fills the master datastore
                // list. If IsDisposing is still true from an earlier close, that handler skips the
                // work, because the flag is only reset at the end of this method.
                this.cboMasterHost.SelectedItem = host;
            }

            // Rows are expanded so every disk child row is visible, and the grid's built-in
            // context menus are turned off.
            this.gridOptions.ExpandGridRows(true);
            this.gridOptions.SuppressGridContextMenu = true;
            this.gridOptions.SuppressHeaderContextMenu = true;
            this.gridOptions.EndUpdate();

            IsDisposing = false;
        }

	    /// <summary>
	    /// Writes a normalized name back into the cell when editing ends. For example, "  vm01 "
	    /// becomes "vm01", while a blank or all-space name becomes the RESTORE_AS placeholder. A
	    /// row that is not a save point edit also gets the placeholder.
	    /// </summary>
	    private static void texteditor_AfterExitEditMode(object sender, EventArgs e)
	    {
            EditorWithText thisControl = (EditorWithText)sender;
	        // The edited cell is found through the editor's UI element, because the event carries
	        // only the editor.
	        UltraGridCell cell = ((CellUIElement)thisControl.ElementBeingEdited.OwnerContext).Cell;

            GridSavePointDestinationEdit objects = cell.Row.ListObject as GridSavePointDestinationEdit;
            if (objects != null)
            {
                cell.Value = !string.IsNullOrEmpty(objects.RestoreAs.Trim()) ? objects.RestoreAs.Trim() : Constants.RESTORE_AS;
            }
            else
            {
                cell.Value = Constants.RESTORE_AS;
            }
        }

        /// <summary>
        /// When host editing ends, the cell shows the host that is stored on the bound object, or
        /// SELECT_A_HOST if none is stored. This overwrites any text in the cell that differs from
        /// the model.
        /// </summary>
        private static void editor_AfterExitEditMode(object sender, EventArgs e)
        {
            EditorWithCombo thisControl = (EditorWithCombo)sender;
            UltraGridCell cell = ((CellUIElement)thisControl.ElementBeingEdited.OwnerContext).Cell;

            GridSavePointDestinationEdit objects = cell.Row.ListObject as GridSavePointDestinationEdit;
            if (objects != null)
            {
                cell.Value = null != objects.DestinationHost ? objects.DestinationHost.Name : Constants.SELECT_A_HOST;
            }
            else
            {
                cell.Value = Constants.SELECT_A_HOST;
            }      
        }

        /// <summary>
        /// Leaving the box ends the Delete allowance. A blank or all-space entry gets the gray,
        /// non-bold placeholder, and then the whole list is validated.
        /// </summary>
        private void TextBox_LostFocus(object sender, EventArgs e)
        {
            flagdeleteKey = false;
            EmbeddableTextBox thisControl = (EmbeddableTextBox)sender;
            IEmbeddedControl iEmbedded = thisControl;
            if (iEmbedded.OwningElement != null && iEmbedded.OwningElement.Parent != null)
            {
                CellUIElement cell = (CellUIElement)iEmbedded.OwningElement.Parent;
                // The second test covers text made only of spaces, such as "   ".
                if (thisControl.Text == string.Empty || thisControl.Text.Trim() == string.Empty)
                {
                    thisControl.InitializeText(Constants.RESTORE_AS);
                    cell.Cell.Appearance.ForeColor = Color.Gray;
                    cell.Cell.Appearance.FontData.Bold = DefaultableBoolean.False;
                }
                _presenter.ValidateData(this.gridOptions.DataSource as BindingList<GridSavePointDestinationEdit>);
            }
        }

        /// <summary>
        /// Entering the box allows Delete and records the text editor as the last element clicked.
        /// When the box and the cell both hold the placeholder, the text is emptied and colored
        /// black so the user types over nothing. Otherwise the current name is validated. The cell
        /// value must be non-null for the comparison.
        /// </summary>
        private void TextBox_GotFocus(object sender, EventArgs e)
        {
            flagdeleteKey = true;
            EmbeddableTextBox thisControl = (EmbeddableTextBox)sender;
            IEmbeddedControl iEmbedded = thisControl;
            if (iEmbedded.OwningElement != null && iEmbedded.OwningElement.Parent != null)
            {
                CellUIElement cell = (CellUIElement)iEmbedded.OwningElement.Parent;
                _lastElementTypeClicked = typeof(Infragistics.Win.EditorWithTextUIElement);
                if (thisControl.Text == Constants.RESTORE_AS && (cell.Cell.Value).ToString() == Constants.RESTORE_AS)
                {
                    cell.Cell.Appearance.ForeColor = Color.Black;
                    thisControl.InitializeText(string.Empty);
                }
                else
                {
                    _presenter.ValidateData(this.gridOptions.DataSource as BindingList<GridSavePointDestinationEdit>);
                }
            }
        }

        /// <summary>
        /// Sets up each row the first time it is created, and ignores re-initialization. Disk rows
        /// get a datastore list from the parent's host and select the disk's current datastore by
        /// UUID. Save point rows get a host list with status icons, a primary datastore list and
        /// the RestoreAs styling.
        /// </summary>
        private void gridOptions_InitializeRow(object sender, InitializeRowEventArgs e)
        {
            if (e.Row.ListObject is GridVMDisk)
            {
                if (e.ReInitialize == false)
                {
                    GridSavePointDestinationEdit objects = (GridSavePointDestinationEdit)e.Row.ParentRow.ListObject;
                    GridVMDisk disk = (GridVMDisk)e.Row.ListObject;
                    UltraGridCell cell = e.Row.Cells["RestoreToDatastoreName"];

                    // Only an enabled disk under a save point that has a host gets real
                    // datastores. Every other disk gets a list holding only the SKIP_THIS_DISK
                    // entry.
                    if (null != objects.DestinationHost && disk.Enabled == true)
                    {
                        LoadDatastores(objects.DestinationHost.Datastores, cell, false);
                        if (disk.HostDatastore != null)
                        {
                            // Looks up the datastore in the combo just created for this cell by
                            // LoadDatastores. If no UUID matches, the cell value is left
                            // unchanged.
                            foreach (var row in  this.cboRestoreToDatastore.Rows.Where(row => ((DatastoreEntityRow) row.ListObject).Uuid == disk.HostDatastore.UUID))
                            {
                                this.cboRestoreToDatastore.SelectedRow = row;
                                row.Selected = true;
                                cell.Value = ((DatastoreEntityRow) row.ListObject).DatastoreName;
                                cell.ToolTipText = ((DatastoreEntityRow)row.ListObject).DatastoreName;
                                break;
                            }
                        }
                    }
                    else
                    {
                        LoadDatastores(null, cell, false);
                        // The list here holds only the appended sentinel, so row 0 always exists
                        // and is the SKIP_THIS_DISK entry.
                        this.cboRestoreToDatastore.Rows[0].Selected = true;
                        cell.Value = ((DatastoreEntityRow) this.cboRestoreToDatastore.SelectedRow.ListObject).DatastoreName;
                        cell.ToolTipText = ((DatastoreEntityRow) this.cboRestoreToDatastore.SelectedRow.ListObject).DatastoreName;
                    }

                    if (disk.Enabled == true)
                    {
                        e.Row.Appearance.FontData.Italic = DefaultableBoolean.False;
                        e.Row.Appearance.ForeColor = Color.Black;
                    }
                    else
                    {
                        // A disk left out of the job shows an empty, disabled, italic gray row.
                        // The tooltip text is also set on the column whose index is one less than
                        // the datastore column.
                        cell.Value = "";
                        cell.ToolTipText = ixleVanCommonStrings.JobWizardDestinationDiskIsNotIncluded;
                        e.Row.Activation = Activation.Disabled;
                        e.Row.Cells[cell.Column.Index-1].ToolTipText = ixleVanCommonStrings.JobWizardDestinationDiskIsNotIncluded;
                        e.Row.Appearance.FontData.Italic = DefaultableBoolean.True;
                        e.Row.Appearance.ForeColor = Color.DimGray;
                    }
                }
            }
            else if (e.Row.ListObject is GridSavePointDestinationEdit)
            {
                if (e.ReInitialize == false)
                {
                    // Each save point row gets its own combo editor and value list. The value and
                    // the display text are both the host name. Calling GetHostInformation for
                    // every host also fills the status cache.
                    GridSavePointDestinationEdit spe = (GridSavePointDestinationEdit) e.Row.ListObject;
                    EditorWithCombo combo = new EditorWithCombo();
                    ValueList vl = new ValueList();
                    foreach (IHostSystem objectse in _presenter.Hosts)
                    {
                        ValueListItem item = new ValueListItem(objectse.Name, objectse.Name);
                        Image image;
                        GetHostInformation(objectse.Name, objectse.ConnectionName, out image);
                        item.Appearance.Image = image;
                        vl.ValueListItems.Add(item);
                    }

                    UltraGridCell cell = e.Row.Cells["Destination"];
                    cell.ValueList = vl;
                    cell.Editor = combo;
                    combo.AfterExitEditMode += new EventHandler(editor_AfterExitEditMode);

                    if (null != spe.DestinationHost)
                    {
                        // When a host is set, its datastores load into a new combo, and the stored
                        // primary datastore is selected by UUID.
                        LoadDatastores(spe.DestinationHost.Datastores, e.Row.Cells["PrimaryDatastoreName"], true);
                        if (spe.PrimaryDatastore != null)
                        {
                            foreach (var row in  this.cboPrimaryDatastore.Rows.Where(row => ((DatastoreEntityRow) row.ListObject).Uuid == spe.PrimaryDatastore.UUID))
                            {
                                this.cboPrimaryDatastore.SelectedRow = row;
                                row.Selected = true;
                                e.Row.Cells["PrimaryDatastoreName"].Value = ((DatastoreEntityRow) row.ListObject).DatastoreName;
                                e.Row.Cells["PrimaryDatastoreName"].ToolTipText = ((DatastoreEntityRow) row.ListObject).DatastoreName;
                                break;
                            }
                        }

                        HostStatus status = GetHostInformation(spe.DestinationHost.Name, spe.DestinationHost.ConnectionName);
                        // A host with no credentials gets a credentials button on the left of its
                        // combo, unless a button is already there.
                        if (status == HostStatus.None && combo.HasButtonsLeft == false)
                        {
                            EditorButton EditorButton = new EditorButton();
                            EditorButton.Appearance.Image = this.Credentials16x16;
                            EditorButton button = EditorButton;
                            button.Click += new EditorButtonEventHandler(btnCredentials_Click);
                            combo.ButtonsLeft.Add(button);
                        }

                    }
                    else
                    {

                        // With no host, the list holds only the SELECT_A_DATASTORE sentinel, so
                        // row 0 is that entry.
                        LoadDatastores(null, e.Row.Cells["PrimaryDatastoreName"], true);
                        if (this.cboPrimaryDatastore != null)
                        {
                            this.cboPrimaryDatastore.Rows[0].Selected = true;
                            e.Row.Cells["PrimaryDatastoreName"].Value = ((DatastoreEntityRow) this.cboPrimaryDatastore.SelectedRow.ListObject).DatastoreName;
                            e.Row.Cells["PrimaryDatastoreName"].ToolTipText = ((DatastoreEntityRow) this.cboPrimaryDatastore.SelectedRow.ListObject).DatastoreName;
                        }
                    }

                    // An empty name shows the gray placeholder. A real name is bold, and it is
                    // black if the presenter accepts it or red if it does not.
                    cell = e.Row.Cells["RestoreAs"];
                    if (cell.Value == null || cell.Value.ToString() == string.Empty || cell.Value.ToString() == Constants.RESTORE_AS)
                    {
                        cell.Value = Constants.RESTORE_AS;
                        cell.Appearance.ForeColor = Color.Gray;
                        cell.Appearance.FontData.Bold = DefaultableBoolean.False;
                    }
                    else
                    {
                        if (_presenter.IsVMNameValid(cell.Value.ToString()))
                        {
                            cell.Appearance.ForeColor = Color.Black;
                            cell.Appearance.FontData.Bold = DefaultableBoolean.True;
                        }
                        else
                        {
                            cell.Appearance.ForeColor = Color.Red;
                            cell.Appearance.FontData.Bold = DefaultableBoolean.True;
                        }
                    }
                }
            }

            // Validation runs once for every row the first time it is initialized, so it runs once
            // per row during binding.
            if (!e.ReInitialize)
            {
                _presenter.ValidateData(this.gridOptions.DataSource as BindingList<GridSavePointDestinationEdit>);
            }
        }

        /// <summary>
        /// Setting cell values inside CellChange can raise CellChange again. The flag drops those
        /// nested calls, and the finally block clears the flag even when the handler throws.
        /// </summary>
        private void gridOptions_CellChange(object sender, CellEventArgs e)
        {
            if (cellChanging == false)
            {
                try
                {
                    cellChanging = true;
                    CellChange(e);
                }
                finally
                {
                    cellChanging = false;
                }
            }
        }

        /// <summary>
        /// Sends each edit to the handling for its column and copies the choice into the bound
        /// objects. Every branch ends by validating the whole list, except a Destination edit that
        /// picks the host already set.
        /// </summary>
        private void CellChange(CellEventArgs e)
        {
            switch (e.Cell.Column.Key)
            {
                // Takes the combo attached to this disk cell, so the field matches the cell being
                // edited. The disk is reset to an empty DTO and name, and a real datastore is
                // copied in. Choosing the SKIP_THIS_DISK entry leaves the empty DTO and name.
                case "RestoreToDatastoreName":
                    {
                        GridVMDisk spde = (GridVMDisk) e.Cell.Row.ListObject;
                        cboRestoreToDatastore = (Zalvitec.Windows.Forms.Controls.ComboBox) e.Cell.Row.Cells["RestoreToDatastoreName"].ValueList;
                        // The value list's selected index must point to a row of this combo.
                        DatastoreDTO store = ((DatastoreEntityRow)cboRestoreToDatastore.Rows[e.Cell.ValueList.SelectedItemIndex].ListObject).DataStoresDto;
                        spde.HostDatastore = new DatastoreDTO();
                        spde.RestoreToDatastoreName = string.Empty;
                        if (store != null && store.Name != Constants.SKIP_THIS_DISK)
                        {
                            spde.HostDatastore = store;
                            spde.RestoreToDatastoreName = store.Name;
                        }

                        // The combo is bound again after the row is refreshed.
                        e.Cell.Row.Refresh(RefreshRow.RefreshDisplay);
                        this.cboRestoreToDatastore.DataBind();

                        _presenter.ValidateData(this.gridOptions.DataSource as BindingList<GridSavePointDestinationEdit>);
                    }
                    break;
                // The typed text goes straight into RestoreAs. A valid name turns bold black. An
                // invalid name keeps its current styling here, and validation reports it.
                case "RestoreAs":
                    {
                        GridSavePointDestinationEdit spde = (GridSavePointDestinationEdit) e.Cell.Row.ListObject;
                        spde.RestoreAs = e.Cell.Text;
                        if (_presenter.IsVMNameValid(spde.RestoreAs))
                        {
                            e.Cell.Appearance.ForeColor = Color.Black;
                            e.Cell.Appearance.FontData.Bold = DefaultableBoolean.True;
                        }
                        _presenter.ValidateData(this.gridOptions.DataSource as BindingList<GridSavePointDestinationEdit>);
                    }
                    break;
                // Changing the host clears all datastore choices for the save point, since the old
                // datastores may not exist on the new host. The host is looked up by its display
                // name. Choosing the same host, by case-insensitive name, changes nothing and
                // skips validation.
                case "Destination":
                    {
                        GridSavePointDestinationEdit spde = (GridSavePointDestinationEdit)e.Cell.Row.ListObject;
                        ValueListItem selected = ((ValueList)((EditorWithCombo)e.Cell.EditorResolved).ValueList).SelectedItem;

                        // Search the host list for the selected host
                        IHostSystem host = _presenter.Hosts.Find(h => h.Name == selected.DataValue.ToString());

                        // Nothing to do if host selected is same as existing host
                        if (spde.DestinationHost != null && host.Name.Equals(spde.DestinationHost.Name, StringComparison.OrdinalIgnoreCase))
                        {
                            break;
                        }

                        try
                        {
                            // Primary datastore (this initializes in LoadDatastores)
                            spde.PrimaryDatastore = new DatastoreDTO();
                            spde.PrimaryDatastoreName = string.Empty;
                            // The lists are rebuilt for the active row, which is taken to be the
                            // row whose cell changed. The new primary list then selects its
                            // SELECT_A_DATASTORE entry, which is always last.
                            LoadDatastores(host.Datastores,
                                    this.gridOptions.ActiveRow.Cells["PrimaryDatastoreName"],
                                    true);
                            foreach (var row in  this.cboPrimaryDatastore.Rows.Where(primaryRow => ((DatastoreEntityRow) primaryRow.ListObject).DatastoreName == Constants.SELECT_A_DATASTORE))
                            {
                                this.cboPrimaryDatastore.SelectedRow = row;
                                row.Selected = true;
                                this.gridOptions.ActiveRow.Cells["PrimaryDatastoreName"].Value = ((DatastoreEntityRow) row.ListObject).DatastoreName;
                                this.gridOptions.ActiveRow.Cells["PrimaryDatastoreName"].ToolTipText = ((DatastoreEntityRow) row.ListObject).DatastoreName;
                            }

                            // disks
                            foreach (UltraGridRow row in this.gridOptions.ActiveRow.ChildBands[0].Rows)
                            {
                                GridVMDisk disk = (GridVMDisk) row.ListObject;
                                if (disk != null)
                                {
                                    disk.HostDatastore = new DatastoreDTO();
                                    disk.RestoreToDatastoreName = string.Empty;

                                    if (disk.Enabled == true)
                                    {
                                        LoadDatastores(host.Datastores,
                                            row.Cells["RestoreToDatastoreName"], false);

                                        foreach (var value in  this.cboRestoreToDatastore.Rows.Where(diskRow => ((DatastoreEntityRow) diskRow.ListObject).DatastoreName == Constants.SKIP_THIS_DISK))
                                        {
                                            this.cboRestoreToDatastore.SelectedRow = value;
                                            value.Selected = true;
                                            row.Cells["RestoreToDatastoreName"].Value = ((DatastoreEntityRow) value.ListObject).DatastoreName;
                                            row.Cells["RestoreToDatastoreName"].ToolTipText = ((DatastoreEntityRow) value.ListObject).DatastoreName;
                                            break;
                                        }
                                    }

                                    row.Refresh(RefreshRow.RefreshDisplay);
                                }
                            }

                            // Network mappings belong to the old host, so they are dropped, and
                            // the credentials button is updated for the new host.
                            spde.DTO.NetworkMapping = null;
                            LoadHostStatus(host, e.Cell);
                            e.Cell.Row.Refresh(RefreshRow.RefreshDisplay);
                        }
                        catch (Exception ex)
                        {
                            // A failure during the reload is only logged. The finally block still
                            // records the new host on the save point.
                            Logger.Get().WriteError("DSV cell change exception: {0}", ex.Message);
                            Logger.Get().WriteError(ex.Message);
                        }
                        finally
                        {
                            spde.DestinationHost = host;
                            spde.Destination = host.Name;
                        }

                        _presenter.ValidateData(this.gridOptions.DataSource as BindingList<GridSavePointDestinationEdit>);
                    }
                    break;
                // Stores the chosen primary datastore, or an empty DTO when the SELECT_A_DATASTORE
                // entry is chosen. Each enabled disk of the active row then selects its datastore
                // whose UUID equals the new primary's UUID, at the first match. If that match is
                // the SKIP_THIS_DISK entry, the cell shows it and the disk model stays empty.
                case "PrimaryDatastoreName":
                    {
                        GridSavePointDestinationEdit spde = (GridSavePointDestinationEdit) e.Cell.Row.ListObject;
                        cboPrimaryDatastore = (Zalvitec.Windows.Forms.Controls.ComboBox) e.Cell.Row.Cells["PrimaryDatastoreName"].ValueList;
                        DatastoreDTO store =
                            ((DatastoreEntityRow) cboPrimaryDatastore.Rows[e.Cell.ValueList.SelectedItemIndex].ListObject).DataStoresDto;
                        spde.PrimaryDatastore = new DatastoreDTO();
                        spde.PrimaryDatastoreName = string.Empty;
                        if (store != null && store.Name != Constants.SELECT_A_DATASTORE)
                        {
                            spde.PrimaryDatastore = store;
                            spde.PrimaryDatastoreName = store.Name;
                        }

                        e.Cell.Row.Refresh(RefreshRow.RefreshDisplay);
                        this.cboPrimaryDatastore.DataBind();

                        // Disk rows are reached through the first child band of the active row,
                        // and the active row may be null.
                        if (this.gridOptions.ActiveRow != null && this.gridOptions.ActiveRow.ChildBands.Count > 0)
                        {
                            foreach (UltraGridRow row in this.gridOptions.ActiveRow.ChildBands[0].Rows)
                            {
                                GridVMDisk disk = (GridVMDisk) row.ListObject;
                                if (disk != null)
                                {
                                    // The loop uses each disk cell's own combo, so the shared
                                    // field ends up pointing at the last disk's list.
                                    cboRestoreToDatastore = (Zalvitec.Windows.Forms.Controls.ComboBox) row.Cells["RestoreToDatastoreName"].ValueList;
                                    disk.HostDatastore = new DatastoreDTO();
                                    disk.RestoreToDatastoreName = string.Empty;

                                    if (disk.Enabled == true)
                                    {
                                        foreach (var value in  this.cboRestoreToDatastore.Rows.Where(diskRow => ((DatastoreEntityRow) diskRow.ListObject).Uuid == spde.PrimaryDatastore.UUID))
                                        {
                                            row.Cells["RestoreToDatastoreName"].Value = ((DatastoreEntityRow) value.ListObject).DatastoreName;
                                            row.Cells["RestoreToDatastoreName"].ToolTipText = ((DatastoreEntityRow)value.ListObject).DatastoreName;
                                            if (((DatastoreEntityRow) value.ListObject).DatastoreName != Constants.SKIP_THIS_DISK)
                                            {
                                                disk.RestoreToDatastoreName = ((DatastoreEntityRow)value.ListObject).DatastoreName;
                                                disk.HostDatastore = ((DatastoreEntityRow)value.ListObject).DataStoresDto;
                                            }
                                            this.cboRestoreToDatastore.SelectedRow = value;
                                            value.Selected = true;
                                            break;
                                        }
                                    }

                                    row.Refresh(RefreshRow.RefreshDisplay);
                                }
                            }
                        }

                        _presenter.ValidateData(this.gridOptions.DataSource as BindingList<GridSavePointDestinationEdit>);
                    }
                    break;
            }
        }

        /// <summary>
        /// Keeps the credentials button in line with the host's cached status. The button is added
        /// when the status is None and no button exists. It is removed when the host has
        /// credentials, and every Click handler is unhooked before the list is cleared.
        /// </summary>
        private void LoadHostStatus(IHostSystem host, UltraGridCell cell)
        {
            HostStatus status = GetHostInformation(host.Name, host.ConnectionName);

            EditorWithCombo combo = (EditorWithCombo)cell.EditorResolved;

            if (status == HostStatus.None)
            {
                if (combo.HasButtonsLeft == false)
                {
                    EditorButton EditorButton = new EditorButton();
                    EditorButton.Appearance.Image = this.Credentials16x16;
                    EditorButton button = EditorButton;
                    button.Click += new EditorButtonEventHandler(btnCredentials_Click);
                    combo.ButtonsLeft.Add(button);
                }
            }
            else
            {
                if (combo.HasButtonsLeft == true)
                {
                    foreach (EditorButtonBase buttonBase in combo.ButtonsLeft)
                    {
                        EditorButton button = (EditorButton)buttonBase;
                        button.Click -= new EditorButtonEventHandler(btnCredentials_Click);
                    }
                    combo.ButtonsLeft.Clear();
                }
            }
        }
        /// <summary>
        /// Opens the inventory module's add-connection handling for the row's host as a
        /// VirtualCenter connection, then checks credentials again, first by host name and then by
        /// connection name. On success it refreshes host icons and removes credentials buttons for
        /// that host in every save point row, closes the drop-downs, and validates.
        /// </summary>
        private void btnCredentials_Click(object sender, EditorButtonEventArgs e)
        {
            UltraGridCell currentCell = (UltraGridCell)e.Context;

            GridSavePointDestinationEdit row = (GridSavePointDestinationEdit)currentCell.Row.ListObject;
            IHostSystem hostSystem = row.DestinationHost;

            // The inventory module is looked up by its module name among the root work item's
            // children.
            ControlledWorkItem<ModuleController> inventoryWorkItemm = rootWorkItem.RootWorkItem.WorkItems.Get<ControlledWorkItem<ModuleController>>(ModuleNames.INVENTORY_MODULE);
            KeyValuePair<ConnectionTypes, string> item = new KeyValuePair<ConnectionTypes, string>(ConnectionTypes.VirtualCenter, hostSystem.Name);
            inventoryWorkItemm.Controller.AddConnectionHandler(this, new DataEventArgs<KeyValuePair<ConnectionTypes, string>>(item));

            bool credentialed = false;
            if (_presenter.IsHostCredentialed(hostSystem.Name) == null)
            {
                if (_presenter.IsHostCredentialed(hostSystem.ConnectionName) != null)
                {
                    credentialed = true;
                }
            }
            else
            {
                credentialed = true;
            }

            if (credentialed)
            {
                ValueList vl = (ValueList)(currentCell.ValueList ?? currentCell.ValueListResolved);

                if (vl != null)
                {
                    // Only the entry keyed by the host name is dropped, so this host's status is
                    // queried again. An entry stored under the connection name is not removed.
                    _hostInfoList.Remove(hostSystem.Name);

                    foreach (ValueListItem v in vl.ValueListItems)
                    {
                        Image image;
                        // DataValue holds the host name, as set in gridOptions_InitializeRow, so
                        // both lookup keys are the name here.
                        GetHostInformation(v.DisplayText, (string)v.DataValue, out image);
                        v.Appearance.Image = image;
                    }

                    EditorWithCombo combo = (EditorWithCombo)currentCell.Editor ??
                                            (EditorWithCombo)currentCell.EditorResolved;

                    if (combo.HasButtonsLeft == true)
                    {
                        foreach (EditorButtonBase buttonBase in combo.ButtonsLeft)
                        {
                            EditorButton button = (EditorButton)buttonBase;
                            button.Click -= new EditorButtonEventHandler(btnCredentials_Click);
                        }
                        combo.ButtonsLeft.Clear();
                    }

                    // Other save point rows that use the same host also lose their button. Their
                    // icons are refreshed with the real connection name of each listed host.
                    foreach (UltraGridRow band0Row in this.gridOptions.DisplayLayout.Bands[0].GetRowEnumerator(GridRowType.DataRow))
                    {
                        UltraGridCell cell = band0Row.Cells["Destination"];
                        EditorWithCombo c = cell.Editor as EditorWithCombo ??
                                            (EditorWithCombo)cell.EditorResolved;

                        ValueList v = (ValueList)cell.ValueList;
                        foreach (ValueListItem vli in v.ValueListItems)
                        {
                            IHostSystem sys = _presenter.Hosts.Find(h => h.Name == vli.DataValue.ToString());
                            Image keyImage;
                            GetHostInformation(vli.DisplayText, sys.ConnectionName, out keyImage);
                            vli.Appearance.Image = keyImage;
                        }

                        if (cell.Value.ToString() == hostSystem.Name)
                        {
                            if (c.HasButtonsLeft == true)
                            {
                                foreach (EditorButtonBase buttonBase in c.ButtonsLeft)
                                {
                                    EditorButton button = (EditorButton)buttonBase;
                                    button.Click -= new EditorButtonEventHandler(btnCredentials_Click);
                                }
                                c.ButtonsLeft.Clear();
                                c.CloseUp();
                            }
                        }
                    }

                    combo.CloseUp();
                    _presenter.ValidateData(this.gridOptions.DataSource as BindingList<GridSavePointDestinationEdit>);
                }
            }
        }

        #region MasterHost

        /// <summary>
        /// Does nothing while the page is closing or when the selection was cleared.
        /// </summary>
        private void cboMasterHost_SelectedValueChanged(object sender, EventArgs e)
        {
            if (!IsDisposing)
            {
                if (this.cboMasterHost.SelectedItem != null)
                {
                    cboMasterHostSelectionChanged();
                }
            }
        }

        /// <summary>
        /// Rebuilds the master datastore list for the chosen host. Datastores are de-duplicated by
        /// UUID and sorted by name, and no sentinel is added. For example, A(u1), B(u2), A'(u1)
        /// gives A, B. Assign stays disabled while the list is rebuilt and when it ends up empty.
        /// </summary>
        private void cboMasterHostSelectionChanged()
        {
            IHostSystem host = cboMasterHost.SelectedItem as IHostSystem;

            this.cboMasterDatastore.Enabled = false;
            _masterdatastoreRowList.Clear();

            List<string> storeuuid = new List<string>();
            btnMasterAssign.Enabled = false;

            if (host.Datastores != null && host.Datastores.Count > 0)
            {
                foreach (DatastoreDTO store in host.Datastores)
                {
                    if(!storeuuid.Exists(uuid => uuid == store.UUID))
                    {
                        storeuuid.Add(store.UUID);
                        _masterdatastoreRowList.Add(new DatastoreEntityRow(store));
                    }
                }

                _masterdatastoreRowList.Sort(delegate(DatastoreEntityRow d1, DatastoreEntityRow d2) { return d1.DatastoreName.CompareTo(d2.DatastoreName); });
            }

            this.cboMasterDatastore.DataSource = this._masterdatastoreRowList;
            this.cboMasterDatastore.DataBind();

            DatastoreEntityRow selectedRow = this.cboMasterDatastore.SelectedRow != null ? (DatastoreEntityRow)this.cboMasterDatastore.SelectedRow.ListObject : null;

            // The first save point is compared by reference. When it already uses this host, its
            // primary datastore is preselected. Otherwise the first datastore is chosen.
            if (_savepoints[0].DestinationHost == cboMasterHost.SelectedItem)
            {
                if (_savepoints[0].PrimaryDatastoreIsNull())
                {
                    if (selectedRow != null)
                    {
                        // With no stored primary datastore, this selects again the row the combo
                        // had already picked after binding.
                        foreach (var row in this.cboMasterDatastore.Rows.Where(row => selectedRow!=null).Where(row => ((DatastoreEntityRow)row.ListObject).Uuid == selectedRow.Uuid))
                        {
                            this.cboMasterDatastore.SelectedRow = row;
                            row.Selected = true;
                            break;
                        }
                    }
                }
                else
                {
                    foreach (var row in this.cboMasterDatastore.Rows.Where(row => ((DatastoreEntityRow)row.ListObject).Uuid == _savepoints[0].PrimaryDatastore.UUID))
                    {
                        this.cboMasterDatastore.SelectedRow = row;
                        row.Selected = true;
                        break;
                    }                    
                }

                // If no row matched by UUID, a second try also accepts a row whose UUID equals the
                // stored datastore's VirtualizationObjectRefID.
                if (this.cboMasterDatastore.SelectedRow == null && _savepoints[0].PrimaryDatastore != null)
                {
                    foreach (var row in this.cboMasterDatastore.Rows.Where(row => ((DatastoreEntityRow)row.ListObject).Uuid == _savepoints[0].PrimaryDatastore.UUID || ((DatastoreEntityRow)row.ListObject).Uuid == _savepoints[0].PrimaryDatastore.VirtualizationObjectRefID))
                    {
                        this.cboMasterDatastore.SelectedRow = row;
                        row.Selected = true;
                        break;
                    }
                }
            }
            else if (this.cboMasterDatastore.Rows.Count > 0)
            {
                this.cboMasterDatastore.Rows[0].Selected = true;
            }

            if (this.cboMasterDatastore != null)
            {
                // As a last step the first row is selected whenever rows exist and nothing is
                // selected yet. Assign is enabled only when a row is selected.
                if (this.cboMasterDatastore.SelectedRow == null && this.cboMasterDatastore.Rows.Count > 0)
                {
                    this.cboMasterDatastore.Rows[0].Selected = true;
                }
                this.cboMasterDatastore.Enabled = true;
                btnMasterAssign.Enabled = this.cboMasterDatastore.SelectedRow != null;
            }
        }

        /// <summary>
        /// Applies the master host and datastore to every save point: host, primary datastore and
        /// each enabled disk. Network mappings are cleared. A datastore row must be selected, which
        /// the Assign button's enabled state ensures.
        /// </summary>
        private void AssignNewHost()
        {
            if (cboMasterHost.SelectedItem != null && cboMasterHost.SelectedItem is IHostSystem)
            {
                if (this.cboMasterDatastore.SelectedRow.ListObject != null && this.cboMasterDatastore.SelectedRow.ListObject is DatastoreEntityRow)
                {
                    IHostSystem host = (IHostSystem)cboMasterHost.SelectedItem;
                    DatastoreDTO store = ((DatastoreEntityRow)cboMasterDatastore.SelectedRow.ListObject).DataStoresDto;

                    foreach (var spe in _savepoints)
                    {
                        spe.DestinationHost = host;
                        spe.Destination = spe.DestinationHost.Name;

                        foreach (var disk in spe.Disks)
                        {
                            if (disk.Enabled)
                            {
                                // Disabled disks keep their current target, and the name is copied
                                // only when the store is not null.
                                disk.HostDatastore = store;
                                if (disk.HostDatastore != null)
                                {
                                    disk.RestoreToDatastoreName = disk.HostDatastore.Name;
                                }
                            }
                        }

                        spe.PrimaryDatastore = store;
                        if (spe.PrimaryDatastore != null)
                        {
                            spe.PrimaryDatastoreName = spe.PrimaryDatastore.Name;
                        }

                        spe.DTO.NetworkMapping = null;
                    }

                    // Every enabled disk row in band 1, across all save points, gets a fresh list
                    // of the host's datastores. Then every save point row gets a new primary list
                    // and an updated credentials button.
                    this.gridOptions.BeginUpdate();

                    foreach (UltraGridRow row in this.gridOptions.DisplayLayout.Bands[1].GetRowEnumerator(GridRowType.DataRow))
                    {
                        GridVMDisk disk = (GridVMDisk)row.ListObject;
                        if (disk.Enabled)
                        {
                            LoadDatastores(host.Datastores, row.Cells["RestoreToDatastoreName"], false);
                        }
                    }

                    foreach (UltraGridRow savePointRow in this.gridOptions.DisplayLayout.Bands[0].GetRowEnumerator(GridRowType.DataRow))
                    {
                        LoadDatastores(host.Datastores, savePointRow.Cells["PrimaryDatastoreName"], true);

                        LoadHostStatus(host, savePointRow.Cells["Destination"]);
                    }

                    // The same list is assigned again so the grid shows the changed model, then
                    // the list is validated.
                    this.gridOptions.DataSource = _savepoints;
                    this.gridOptions.EndUpdate();
                    _presenter.ValidateData(this.gridOptions.DataSource as BindingList<GridSavePointDestinationEdit>);
                }
            }
        }

        private void btnMasterAssign_Click(object sender, EventArgs e)
        {
            AssignNewHost();
        }
        #endregion

        /// <summary>
        /// Builds the drop-down for one datastore cell. Stores are de-duplicated by UUID, sorted by
        /// name, and a sentinel is appended last: SELECT_A_DATASTORE for a primary cell,
        /// SKIP_THIS_DISK for a disk cell. For example, B(u2), A(u1), B(u2) for a disk gives A, B,
        /// SKIP_THIS_DISK, and null stores give only the sentinel. The new combo is stored in the
        /// matching field and set as the cell's ValueList.
        /// </summary>
        private void LoadDatastores(List<DatastoreDTO> stores, UltraGridCell cell, bool isPrimary)
        {
            
            List<string> storeuuid = new List<string>();
            List<DatastoreEntityRow> objects = new List<DatastoreEntityRow>();

            DatastoreDTO none = new DatastoreDTO {Name = isPrimary ? Constants.SELECT_A_DATASTORE : Constants.SKIP_THIS_DISK};

            if (stores != null)
            {
                foreach (DatastoreDTO store in stores)
                {
                    if (!storeuuid.Exists(uuid => uuid == store.UUID))
                    {   
                        storeuuid.Add(store.UUID);
                        objects.Add(new DatastoreEntityRow(store));
                    }
                }

                // string.CompareTo follows the current culture's ordering.
                objects.Sort(delegate(DatastoreEntityRow d1, DatastoreEntityRow d2){ return d1.DatastoreName.CompareTo(d2.DatastoreName); });
            }

            // The sentinel is appended after sorting so it is always the last row, and it means
            // the list always has at least one row.
            objects.Add(new DatastoreEntityRow(none));
            if (isPrimary)
            {
                this.cboPrimaryDatastore = new Zalvitec.Windows.Forms.Controls.ComboBox { DataSource = objects };
                cboPrimaryDatastore.ApplyColumnHeaders(typeof (DatastoreEntityRow), 0);
                cell.ValueList = cboPrimaryDatastore;
                cboPrimaryDatastore.DataBind();
            }
            else
            {
                this.cboRestoreToDatastore = new Zalvitec.Windows.Forms.Controls.ComboBox { DataSource = objects };
                cboRestoreToDatastore.ApplyColumnHeaders(typeof(DatastoreEntityRow), 0);
                cell.ValueList = cboRestoreToDatastore;
                cboRestoreToDatastore.DataBind();
            }
        }

        /// <summary>
        /// Delete is passed through only while the RestoreAs text box is being edited.
        /// </summary>
        private void gridOptions_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyData == Keys.Delete)
            {
                e.SuppressKeyPress = !flagdeleteKey;
            }
        }

        /// <summary>
        /// Shows a validation message when the pointer is over an error icon, which is an image
        /// whose Tag is set, as ShowValidationErrors does. The icon must be in a save point row,
        /// and that row must have an error for the cell's column. In every other case the tooltip
        /// is hidden, which needs the tooltip created in LoadView.
        /// </summary>
        private void gridOptions_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (_validationErrors != null && _validationErrors.Count > 0)
            {
                UIElement element = gridOptions.DisplayLayout.UIElement.ElementFromPoint(e.Location);
                if (element != null && element is ImageUIElement && ((ImageUIElement)element).Image.Tag != null)
                {
                    UltraGridCell cell = element.GetContext(typeof(UltraGridCell)) as UltraGridCell;
                    if (cell != null)
                    {
                        GridSavePointDestinationEdit spe = cell.Row.ListObject as GridSavePointDestinationEdit;
                        if (spe != null)
                        {
                            // FirstOrDefault on the dictionary returns a default pair with a null
                            // Value when nothing matches, hence the null check.
                            KeyValuePair<Guid, List<ValidationError>> err = _validationErrors.FirstOrDefault(each => each.Key == spe.DTO.SavePoint.ID);
                            if (err.Value != null)
                            {
                                ValidationError error = err.Value.FirstOrDefault(each => each.ColumnKey == cell.Column.Key);
                                if (error != null)
                                {
                                    _gridToolTip.ToolTipText = error.ErrorMessage;
                                    if (cell.Appearance.Image != null)
                                    {
                                        _gridToolTip.Show(cell.GetUIElement().Control.PointToScreen(e.Location));
                                        return;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            _gridToolTip.Hide();
        }

        /// <summary>
        /// When the previous click was in the RestoreAs text editor and this click lands on the
        /// grid's row and column area outside it, empty RestoreAs cells get their placeholder back.
        /// Focus then moves to the grid and the list is validated. Each click records its element
        /// type for the next one.
        /// </summary>
        private void gridOptions_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            UIElement element = gridOptions.DisplayLayout.UIElement.ElementFromPoint(e.Location);
            if (element != null)
            {
                Type currentElementType = element.GetType();
                if (_lastElementTypeClicked != null &&
                    _lastElementTypeClicked.Equals(typeof(Infragistics.Win.EditorWithTextUIElement)) && !currentElementType.Equals(typeof(Infragistics.Win.EditorWithTextUIElement)))
                {
                    if (currentElementType.Equals(typeof(Infragistics.Win.UltraWinGrid.RowColRegionIntersectionUIElement)))
                    {
                        foreach (UltraGridRow row in gridOptions.Rows)
                        {
                            UltraGridCell cell = row.Cells["RestoreAs"];
                            if (cell.Value == null || cell.Value.ToString() == string.Empty || cell.Value.ToString() == Constants.RESTORE_AS)
                            {
                                cell.Value = Constants.RESTORE_AS;
                                cell.Appearance.ForeColor = Color.Gray;
                                cell.Appearance.FontData.Bold = DefaultableBoolean.False;
                            }
                        }
                        gridOptions.Focus();
                        _presenter.ValidateData(this.gridOptions.DataSource as BindingList<GridSavePointDestinationEdit>);
                    }
                }
                _lastElementTypeClicked = element.GetType();
            }
        }

        /// <summary>
        /// Removes the error icons from the three save point columns of the top-level rows. The
        /// Destination image is aligned left again after ShowValidationErrors aligned it right.
        /// </summary>
        private void ClearErrors()
        {
            foreach (UltraGridRow row in this.gridOptions.Rows)
            {
                row.Cells["RestoreAs"].Appearance.Image = null;
                row.Cells["PrimaryDatastoreName"].Appearance.Image = null;
                row.Cells["Destination"].Appearance.Image = null;
                row.Cells["Destination"].Appearance.ImageHAlign = HAlign.Left;
            }
        }

        /// <summary>
        /// Stores the errors, disables Next, and marks each faulty column with a right-aligned
        /// exclamation icon in the save point row whose ID matches. Errors for a save point not
        /// shown in the grid are skipped.
        /// </summary>
        public void ShowValidationErrors(Dictionary<Guid, List<ValidationError>> validationErrors)
        {
            _validationErrors = validationErrors;
            ClearErrors();
            InvalidSettings();

            foreach (KeyValuePair<Guid, List<ValidationError>> err in validationErrors)
            {
                UltraGridRow row = gridOptions.Rows.FirstOrDefault(each => ((GridSavePointDestinationEdit)each.ListObject).DTO.SavePoint.ID == err.Key);

                if (row != null)
                {
                    foreach (ValidationError error in err.Value)
                    {
                        System.Drawing.Bitmap image = Zalvitec.Windows.Forms.Properties.Resources.Exclamation16x16;
                        // The Tag marks this image as an error icon, which gridOptions_MouseMove
                        // checks before showing a tooltip.
                        image.Tag = true;

                        row.Cells[error.ColumnKey].Appearance.ImageHAlign = HAlign.Right;
                        row.Cells[error.ColumnKey].Appearance.Image = image;
                    }
                }
            }
        }


        #endregion Event Handlers

        #region Helpers

        /// <summary>
        /// Looked up in the inventory module's resources by name each time it is read.
        /// </summary>
        private Bitmap Credentials16x16
        {
            get
            {
                object obj = inventoryModuleResources.GetObject("Credentials16x16");
                return (Bitmap)obj;
            }
        }

        /// <summary>
        /// LicensedForBoth, replication, backup and credentials-only each have an icon. None and
        /// any other value get the blank missing-credentials icon.
        /// </summary>
        private static Image GetImageForStatus(HostStatus status)
        {
            switch (status)
            {
                case HostStatus.LicensedForBoth:
                    return Resources.BackupReplicationLicense16x16;
                case HostStatus.LicensedForReplication:
                    return Resources.ReplicationLicense16x16;
                case HostStatus.LicensedForBackup:
                    return Resources.BackupLicense16x16;
                case HostStatus.Credentialed:
                    return Resources.Credentials16x16;
                default:
                    return Resources.CredentialsMissing16x16Blank;
            }
        }

        /// <summary>
        /// Convenience overload for callers that only need the status.
        /// </summary>
        private HostStatus GetHostInformation(string hostName, string hostConnection)
        {
            Image image;
            return GetHostInformation(hostName, hostConnection, out image);
        }

        /// <summary>
        /// Returns the cached status for the host name, or else for the connection name. Otherwise
        /// it asks the presenter for credentials by name and then by connection. Credentialed hosts
        /// are graded by licence features: two features give LicensedForBoth, one gives backup or
        /// replication by type, and none gives Credentialed. For example, name h1 has none while
        /// connection vc1 has credentials and a Backup licence: that gives LicensedForBackup,
        /// cached under vc1.
        /// </summary>
        private HostStatus GetHostInformation(string hostName, string hostConnection, out Image keyImage)
        {
            HostStatus hostStatus;
            if (_hostInfoList.ContainsKey(hostName))
            {
                keyImage = GetImageForStatus(_hostInfoList[hostName]);
                hostStatus = _hostInfoList[hostName];
            }
            else if (_hostInfoList.ContainsKey(hostConnection))
            {
                keyImage = GetImageForStatus(_hostInfoList[hostConnection]);
                hostStatus = _hostInfoList[hostConnection];
            }
            else
            {
                string originalHost = hostName;
                WebServiceConnectionDTO hostInformation = _presenter.IsHostCredentialed(hostName);
                if (null == hostInformation)
                {
                    hostInformation = _presenter.IsHostCredentialed(hostConnection);
                    if (null != hostInformation)
                    {
                        originalHost = hostConnection;
                    }
                }
                if (null != hostInformation)
                {
                    // Licence features are requested with both names, whichever one had the
                    // credentials.
                    List<LicenseFeature> feature = _presenter.GetFeaturesHostIsLicensedFor(hostName, hostConnection);
                    if (feature.Count > 0)
                    {
                        if (feature.Count == 2)
                        {
                            hostStatus = HostStatus.LicensedForBoth;
                        }
                        else if (feature[0].Feature == FeatureTypes.Backup)
                        {
                            hostStatus = HostStatus.LicensedForBackup;
                        }
                        else if (feature[0].Feature == FeatureTypes.Replication)
                        {
                            hostStatus = HostStatus.LicensedForReplication;
                        }
                        else
                        {
                            hostStatus = HostStatus.Credentialed;
                        }
                    }
                    else
                    {
                        hostStatus = HostStatus.Credentialed;
                    }
                }
                else
                {
                    hostStatus = HostStatus.None;
                }
                keyImage = GetImageForStatus(hostStatus);
                // The key is the name that had credentials, or the host name when neither did.
                // That key was checked as absent above.
                _hostInfoList.Add(originalHost, hostStatus);
            }
            return hostStatus;
        }
        #endregion Helpers

        #region Component Designer generated code

        /// <summary>
        /// Holds the designer-created components so Dispose releases them.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Sorted drop-down list bound in SetData to the presenter's hosts.
        /// </summary>
        private System.Windows.Forms.ComboBox cboMasterHost;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnMasterAssign;
        /// <summary>
        /// The two-band grid of save points and their disks, placed inside groupBox1.
        /// </summary>
        private Zalvitec.Windows.Forms.Controls.Grid gridOptions;
        private Zalvitec.Windows.Forms.Controls.GroupBox groupBox1;

        /// <summary>
        /// Lays out the master bar at the top and the grid below it. The literal captions set here
        /// are replaced with localized text in the constructor. The designer instances of the two
        /// datastore combos are replaced by LoadDatastores before any cell uses them.
        /// cboRestoreToDatastore reuses the Appearance objects built for cboPrimaryDatastore.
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
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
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
            Infragistics.Win.Appearance appearance23 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance24 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance25 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance26 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance27 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance28 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance29 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance30 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance31 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance32 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance33 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance34 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance35 = new Infragistics.Win.Appearance();
            this.cboMasterHost = new System.Windows.Forms.ComboBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.cboMasterDatastore = new Zalvitec.Windows.Forms.Controls.ComboBox(this.components);
            this.btnMasterAssign = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.gridOptions = new Zalvitec.Windows.Forms.Controls.Grid(this.components);
            this.groupBox1 = new Zalvitec.Windows.Forms.Controls.GroupBox(this.components);
            this.cboPrimaryDatastore = new Zalvitec.Windows.Forms.Controls.ComboBox(this.components);
            this.cboRestoreToDatastore = new Zalvitec.Windows.Forms.Controls.ComboBox(this.components);
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboMasterDatastore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridOptions)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboPrimaryDatastore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboRestoreToDatastore)).BeginInit();
            this.SuspendLayout();
            // cboMasterHost
            this.cboMasterHost.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboMasterHost.FormattingEnabled = true;
            this.cboMasterHost.Location = new System.Drawing.Point(80, 3);
            this.cboMasterHost.Name = "cboMasterHost";
            this.cboMasterHost.Size = new System.Drawing.Size(139, 21);
            this.cboMasterHost.Sorted = true;
            this.cboMasterHost.TabIndex = 13;
            // panel1
            this.panel1.BackColor = System.Drawing.Color.LightSteelBlue;
            this.panel1.Controls.Add(this.cboMasterDatastore);
            this.panel1.Controls.Add(this.btnMasterAssign);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.cboMasterHost);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(634, 29);
            this.panel1.TabIndex = 14;
            // cboMasterDatastore
            this.cboMasterDatastore.CheckedListSettings.CheckStateMember = "";
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cboMasterDatastore.DisplayLayout.Appearance = appearance1;
            this.cboMasterDatastore.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cboMasterDatastore.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            this.cboMasterDatastore.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cboMasterDatastore.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            this.cboMasterDatastore.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cboMasterDatastore.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            this.cboMasterDatastore.DisplayLayout.MaxColScrollRegions = 1;
            this.cboMasterDatastore.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cboMasterDatastore.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cboMasterDatastore.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            this.cboMasterDatastore.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cboMasterDatastore.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            this.cboMasterDatastore.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cboMasterDatastore.DisplayLayout.Override.CellAppearance = appearance8;
            this.cboMasterDatastore.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cboMasterDatastore.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            this.cboMasterDatastore.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            this.cboMasterDatastore.DisplayLayout.Override.HeaderAppearance = appearance10;
            this.cboMasterDatastore.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cboMasterDatastore.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.SystemColors.Window;
            appearance11.BorderColor = System.Drawing.Color.Silver;
            this.cboMasterDatastore.DisplayLayout.Override.RowAppearance = appearance11;
            this.cboMasterDatastore.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance12.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cboMasterDatastore.DisplayLayout.Override.TemplateAddRowAppearance = appearance12;
            scrollBarLook1.ViewStyle = Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle.Office2007;
            this.cboMasterDatastore.DisplayLayout.ScrollBarLook = scrollBarLook1;
            this.cboMasterDatastore.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cboMasterDatastore.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cboMasterDatastore.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cboMasterDatastore.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            this.cboMasterDatastore.HideKeyColumn = true;
            this.cboMasterDatastore.Location = new System.Drawing.Point(380, 4);
            this.cboMasterDatastore.Name = "cboMasterDatastore";
            this.cboMasterDatastore.PreferredDropDownSize = new System.Drawing.Size(0, 0);
            this.cboMasterDatastore.SelectFirstRowByDefault = true;
            this.cboMasterDatastore.ShowColumnHeaders = false;
            this.cboMasterDatastore.Size = new System.Drawing.Size(161, 22);
            this.cboMasterDatastore.TabIndex = 16;
            // btnMasterAssign
            this.btnMasterAssign.Location = new System.Drawing.Point(564, 2);
            this.btnMasterAssign.Name = "btnMasterAssign";
            this.btnMasterAssign.Size = new System.Drawing.Size(64, 22);
            this.btnMasterAssign.TabIndex = 17;
            this.btnMasterAssign.Text = "Assign";
            this.btnMasterAssign.UseVisualStyleBackColor = true;
            this.btnMasterAssign.Click += new System.EventHandler(this.btnMasterAssign_Click);
            // label2
            this.label2.Location = new System.Drawing.Point(236, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(138, 13);
            this.label2.TabIndex = 15;
            this.label2.Text = "Master Datastore";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // label1
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(6, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 13);
            this.label1.TabIndex = 14;
            this.label1.Text = "Master Host";
            // gridOptions
            this.gridOptions.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance13.BackColor = System.Drawing.SystemColors.Window;
            appearance13.BorderColor = System.Drawing.Color.Silver;
            this.gridOptions.DisplayLayout.Appearance = appearance13;
            this.gridOptions.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            this.gridOptions.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.gridOptions.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance14.BackColor = System.Drawing.Color.White;
            appearance14.BackColor2 = System.Drawing.Color.Lavender;
            appearance14.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance14.BorderColor = System.Drawing.Color.Blue;
            this.gridOptions.DisplayLayout.GroupByBox.Appearance = appearance14;
            appearance15.BackColor = System.Drawing.Color.White;
            appearance15.BackColor2 = System.Drawing.Color.Lavender;
            appearance15.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance15.BorderColor = System.Drawing.Color.Blue;
            this.gridOptions.DisplayLayout.GroupByBox.BandLabelAppearance = appearance15;
            this.gridOptions.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            this.gridOptions.DisplayLayout.GroupByBox.Hidden = true;
            appearance16.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            this.gridOptions.DisplayLayout.GroupByBox.PromptAppearance = appearance16;
            this.gridOptions.DisplayLayout.InterBandSpacing = 0;
            this.gridOptions.DisplayLayout.MaxColScrollRegions = 1;
            this.gridOptions.DisplayLayout.MaxRowScrollRegions = 1;
            this.gridOptions.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            this.gridOptions.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.gridOptions.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance17.BackColor = System.Drawing.SystemColors.Window;
            this.gridOptions.DisplayLayout.Override.CardAreaAppearance = appearance17;
            appearance18.BorderColor = System.Drawing.Color.Silver;
            appearance18.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.gridOptions.DisplayLayout.Override.CellAppearance = appearance18;
            this.gridOptions.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.RowSelect;
            this.gridOptions.DisplayLayout.Override.CellPadding = 0;
            appearance19.BackColor = System.Drawing.Color.White;
            appearance19.BackColor2 = System.Drawing.Color.Lavender;
            appearance19.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance19.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance19.BorderColor = System.Drawing.Color.Blue;
            this.gridOptions.DisplayLayout.Override.GroupByRowAppearance = appearance19;
            appearance20.TextHAlignAsString = "Left";
            this.gridOptions.DisplayLayout.Override.HeaderAppearance = appearance20;
            this.gridOptions.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.gridOptions.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance21.BackColor = System.Drawing.Color.WhiteSmoke;
            this.gridOptions.DisplayLayout.Override.RowAlternateAppearance = appearance21;
            appearance22.BorderColor = System.Drawing.Color.Silver;
            this.gridOptions.DisplayLayout.Override.RowAppearance = appearance22;
            this.gridOptions.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance23.BackColor = System.Drawing.SystemColors.ControlLight;
            this.gridOptions.DisplayLayout.Override.TemplateAddRowAppearance = appearance23;
            this.gridOptions.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.gridOptions.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.gridOptions.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.gridOptions.Location = new System.Drawing.Point(6, 6);
            this.gridOptions.Name = "gridOptions";
            this.gridOptions.Size = new System.Drawing.Size(622, 414);
            this.gridOptions.TabIndex = 15;
            this.gridOptions.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridOptions_KeyDown);
            // groupBox1
            this.groupBox1.Controls.Add(this.gridOptions);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBox1.Location = new System.Drawing.Point(0, 29);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(634, 426);
            this.groupBox1.TabIndex = 16;
            // cboPrimaryDatastore
            this.cboPrimaryDatastore.CheckedListSettings.CheckStateMember = "";
            appearance24.BackColor = System.Drawing.SystemColors.Window;
            appearance24.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            this.cboPrimaryDatastore.DisplayLayout.Appearance = appearance24;
            this.cboPrimaryDatastore.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cboPrimaryDatastore.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance25.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance25.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance25.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance25.BorderColor = System.Drawing.SystemColors.Window;
            this.cboPrimaryDatastore.DisplayLayout.GroupByBox.Appearance = appearance25;
            appearance26.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cboPrimaryDatastore.DisplayLayout.GroupByBox.BandLabelAppearance = appearance26;
            this.cboPrimaryDatastore.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance27.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance27.BackColor2 = System.Drawing.SystemColors.Control;
            appearance27.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance27.ForeColor = System.Drawing.SystemColors.GrayText;
            this.cboPrimaryDatastore.DisplayLayout.GroupByBox.PromptAppearance = appearance27;
            this.cboPrimaryDatastore.DisplayLayout.MaxColScrollRegions = 1;
            this.cboPrimaryDatastore.DisplayLayout.MaxRowScrollRegions = 1;
            appearance28.BackColor = System.Drawing.SystemColors.Window;
            appearance28.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cboPrimaryDatastore.DisplayLayout.Override.ActiveCellAppearance = appearance28;
            appearance29.BackColor = System.Drawing.SystemColors.Highlight;
            appearance29.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.cboPrimaryDatastore.DisplayLayout.Override.ActiveRowAppearance = appearance29;
            this.cboPrimaryDatastore.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cboPrimaryDatastore.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance30.BackColor = System.Drawing.SystemColors.Window;
            this.cboPrimaryDatastore.DisplayLayout.Override.CardAreaAppearance = appearance30;
            appearance31.BorderColor = System.Drawing.Color.Silver;
            appearance31.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            this.cboPrimaryDatastore.DisplayLayout.Override.CellAppearance = appearance31;
            this.cboPrimaryDatastore.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cboPrimaryDatastore.DisplayLayout.Override.CellPadding = 0;
            appearance32.BackColor = System.Drawing.SystemColors.Control;
            appearance32.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance32.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance32.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance32.BorderColor = System.Drawing.SystemColors.Window;
            this.cboPrimaryDatastore.DisplayLayout.Override.GroupByRowAppearance = appearance32;
            appearance33.TextHAlignAsString = "Left";
            this.cboPrimaryDatastore.DisplayLayout.Override.HeaderAppearance = appearance33;
            this.cboPrimaryDatastore.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cboPrimaryDatastore.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance34.BackColor = System.Drawing.SystemColors.Window;
            appearance34.BorderColor = System.Drawing.Color.Silver;
            this.cboPrimaryDatastore.DisplayLayout.Override.RowAppearance = appearance34;
            this.cboPrimaryDatastore.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance35.BackColor = System.Drawing.SystemColors.ControlLight;
            this.cboPrimaryDatastore.DisplayLayout.Override.TemplateAddRowAppearance = appearance35;
            this.cboPrimaryDatastore.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cboPrimaryDatastore.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cboPrimaryDatastore.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cboPrimaryDatastore.HideKeyColumn = true;
            this.cboPrimaryDatastore.Location = new System.Drawing.Point(460, 67);
            this.cboPrimaryDatastore.Name = "cboPrimaryDatastore";
            this.cboPrimaryDatastore.PreferredDropDownSize = new System.Drawing.Size(0, 0);
            this.cboPrimaryDatastore.SelectFirstRowByDefault = true;
            this.cboPrimaryDatastore.ShowColumnHeaders = false;
            this.cboPrimaryDatastore.Size = new System.Drawing.Size(100, 22);
            this.cboPrimaryDatastore.TabIndex = 16;
            // cboRestoreToDatastore
            this.cboRestoreToDatastore.CheckedListSettings.CheckStateMember = "";
            this.cboRestoreToDatastore.DisplayLayout.Appearance = appearance24;
            this.cboRestoreToDatastore.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cboRestoreToDatastore.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            this.cboRestoreToDatastore.DisplayLayout.GroupByBox.Appearance = appearance25;
            this.cboRestoreToDatastore.DisplayLayout.GroupByBox.BandLabelAppearance = appearance26;
            this.cboRestoreToDatastore.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            this.cboRestoreToDatastore.DisplayLayout.GroupByBox.PromptAppearance = appearance27;
            this.cboRestoreToDatastore.DisplayLayout.MaxColScrollRegions = 1;
            this.cboRestoreToDatastore.DisplayLayout.MaxRowScrollRegions = 1;
            this.cboRestoreToDatastore.DisplayLayout.Override.ActiveCellAppearance = appearance28;
            this.cboRestoreToDatastore.DisplayLayout.Override.ActiveRowAppearance = appearance29;
            this.cboRestoreToDatastore.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cboRestoreToDatastore.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            this.cboRestoreToDatastore.DisplayLayout.Override.CardAreaAppearance = appearance30;
            this.cboRestoreToDatastore.DisplayLayout.Override.CellAppearance = appearance31;
            this.cboRestoreToDatastore.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            this.cboRestoreToDatastore.DisplayLayout.Override.CellPadding = 0;
            this.cboRestoreToDatastore.DisplayLayout.Override.GroupByRowAppearance = appearance32;
            this.cboRestoreToDatastore.DisplayLayout.Override.HeaderAppearance = appearance33;
            this.cboRestoreToDatastore.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            this.cboRestoreToDatastore.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            this.cboRestoreToDatastore.DisplayLayout.Override.RowAppearance = appearance34;
            this.cboRestoreToDatastore.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            this.cboRestoreToDatastore.DisplayLayout.Override.TemplateAddRowAppearance = appearance35;
            this.cboRestoreToDatastore.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            this.cboRestoreToDatastore.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            this.cboRestoreToDatastore.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            this.cboRestoreToDatastore.HideKeyColumn = true;
            this.cboRestoreToDatastore.Location = new System.Drawing.Point(460, 67);
            this.cboRestoreToDatastore.Name = "cboRestoreToDatastore";
            this.cboRestoreToDatastore.PreferredDropDownSize = new System.Drawing.Size(0, 0);
            this.cboRestoreToDatastore.SelectFirstRowByDefault = true;
            this.cboRestoreToDatastore.ShowColumnHeaders = false;
            this.cboRestoreToDatastore.Size = new System.Drawing.Size(100, 22);
            this.cboRestoreToDatastore.TabIndex = 17;
            // DestinationSelectView
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.panel1);
            this.Name = "DestinationSelectView";
            this.Size = new System.Drawing.Size(634, 455);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cboMasterDatastore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridOptions)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupBox1)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cboPrimaryDatastore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboRestoreToDatastore)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
