/*
 * Shows a wizard page where the user picks a primary target datastore and a target datastore for
 * each source hard disk of the replicated machine. The presenter fills two row lists in place:
 * disk mapping rows, which feed the grid, and datastore rows, which feed both combos. When the
 * page is shown and the presenter is dirty, the page rebinds the controls from those lists.
 * Choosing a primary datastore copies its name into every disk row, and each cell edit asks the
 * presenter to revalidate. Leaving with Next turns the enabled rows and the primary choice into
 * datastore UUIDs and stores them in the work item's replication job template.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.JobWizardModule.Common;
using Zalvitec.ixleVan.Client.JobWizardModule.Properties;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms;
using Infragistics.Win.UltraWinGrid;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Replication;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Advanced.Interfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Advanced.Presenters;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Adapters;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Infragistics.Win.UltraWinToolbars;
using Infragistics.Win.UltraWinGrid;
using Zalvitec.Windows.Forms.Wizard;


namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Advanced.Views
{
    /// <summary>
    /// View half of the presenter pair: the presenter drives it through IReplDiskMappingView, and
    /// the wizard's page events drive the lifecycle.
    /// </summary>
    [SmartPart]
    public class ReplDiskMappingView : WizardPage, IReplDiskMappingView, IWizardPageView
    {
        /// <summary>
        /// Injected through the Presenter setter, which also points the presenter back at this
        /// view.
        /// </summary>
        private ReplDiskMappingPresenter _presenter;
        /// <summary>
        /// Supplies the edit-mode flag, the workspaces, the target host's datastores and the job
        /// template that CloseViewFromNext writes into.
        /// </summary>
        private ReplAdvancedWorkItem _rootWorkItem;
        /// <summary>
        /// Resolved and cached on first use by WizardContainer.
        /// </summary>
        private Wizard _wizardContainer;
        /// <summary>
        /// True during Dispose(true) and after Cancel; CboPrimaryDatastoreRowSelected checks it so
        /// selection changes during teardown leave the mappings alone.
        /// </summary>
        private bool isDisposing;
        private Zalvitec.Windows.Forms.Controls.PictureBox _pictureBoxDownArrow;
        private Label _labelReplicateVmdk;
        private Label _labelIndependentDisk;


        /// <summary>
        /// One row per source disk; the same instance stays bound to the grid, so it is cleared and
        /// refilled in place rather than replaced.
        /// </summary>
        private readonly List<DatastoreMappingRow> _datastoreMappingRowList = new List<DatastoreMappingRow>();
        /// <summary>
        /// Shared DataSource of both combos, and the lookup table SetDiskDatastores uses to turn a
        /// datastore Uuid into a name.
        /// </summary>
        private readonly List<DatastoreEntityRow> _datastoreStatisticRowList = new List<DatastoreEntityRow>();
        /// <summary>
        /// InitializeComponent assigns new instances to these three fields, so the constructor's
        /// bindings apply to the designer-created controls.
        /// </summary>
        private Zalvitec.Windows.Forms.Controls.ComboBox _cboPrimaryDatastore = new Zalvitec.Windows.Forms.Controls.ComboBox();
        private Zalvitec.Windows.Forms.Controls.ComboBox _cboVmdkMapping = new Zalvitec.Windows.Forms.Controls.ComboBox();
        private Zalvitec.Windows.Forms.Controls.Grid _gridVmdkMapping = new Zalvitec.Windows.Forms.Controls.Grid();
    	private Zalvitec.Windows.Forms.Controls.GroupBox _groupBox1;
    	private System.Windows.Forms.Panel _panel1;
        private Zalvitec.Windows.Forms.Controls.Label _lblTargetHost;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Fill-docked behind the group box; HideControls brings it to the front to cover the grid.
        /// </summary>
        private Zalvitec.Windows.Forms.Controls.Panel panelHideGrid;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

        /// <summary>
        /// Returns the live list, not a copy, so changes appear in the grid after the next DataBind
        /// or Refresh.
        /// </summary>
        public List<DatastoreMappingRow> DatastoreMappingRowList
        {
            get
            {
                return _datastoreMappingRowList;
            }
        }

        public List<DatastoreEntityRow> DatastoreStatisticRowList
        {
            get
            {
                return _datastoreStatisticRowList;
            }
        }

        /// <summary>
        ///  Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Recorded before the handlers are detached, so a RowSelected raised while child
            // controls are torn down is ignored.
            isDisposing = disposing;
            if (disposing)
            {
                // Detaches the page events attached in the constructor.
                Load -= ViewLoad;
                ShowFromNext -= ViewShow;
                ShowFromBack -= ViewShow;
                CloseFromNext -= CloseViewFromNext;
                CloseFromCancel -= CloseViewFromCancel;

                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Empties both lists in place, so the controls bound to them keep their data sources and
        /// show no rows after the next rebind.
        /// </summary>
        public void Reset()
        {
            _datastoreMappingRowList.Clear();
            _datastoreStatisticRowList.Clear();
        }

        /// <summary>
        /// With an empty id the first combo row is selected, or none if the combo is empty.
        /// Otherwise the first row whose Uuid matches is selected, and if no row matches the
        /// previous selection is kept.
        /// </summary>
        public void SetPrimaryDatastore(string datastoreUuid)
        {
            if (string.IsNullOrEmpty(datastoreUuid))
            {
                _cboPrimaryDatastore.SelectedRow = _cboPrimaryDatastore.Rows.Count > 0 ? _cboPrimaryDatastore.Rows[0] : null;
            }
            foreach (UltraGridRow gridRow in _cboPrimaryDatastore.Rows)
            {
                var row = gridRow.ListObject as DatastoreEntityRow;
                if (row!=null && row.Uuid == datastoreUuid)
                {
                    _cboPrimaryDatastore.SelectedRow = gridRow;
                    break;
                }
            }
        }

        /// <summary>
        /// A non-empty map first disables every row and then re-enables only rows whose
        /// ControllerKey and datastore Uuid are both found. For example, rows 2000 and 2001 with
        /// map {2000: uuidA}, where uuidA names ds1, give row 2000 enabled on ds1 and row 2001
        /// disabled. An empty map enables every row.
        /// </summary>
        public void SetDiskDatastores(IDictionary<int, string> diskMappings)
        {
            if (diskMappings.Count > 0)
            {
                _datastoreMappingRowList.ForEach(x => x.Enable = false);
            }
            else
            {
                _datastoreMappingRowList.ForEach(x => x.Enable = true);
            }

            foreach (KeyValuePair<int, string> diskMap in diskMappings)
            {
                var datastoreMappingRow =
                    _datastoreMappingRowList.Find(x => x.ControllerKey == diskMap.Key);
                if (datastoreMappingRow != null)
                {
                    var datastoreEntityRow =
                        _datastoreStatisticRowList.Find(x => x.Uuid == diskMap.Value);
                    // A Uuid missing from the datastore list leaves the row disabled and its
                    // target unchanged.
                    if (datastoreEntityRow != null)
                    {
                        datastoreMappingRow.TargetDatastore = datastoreEntityRow.DatastoreName;
                        datastoreMappingRow.Enable = true;
                    }
                }
            }
        }

        /// <summary>
        /// The grid and the primary combo are always switched together.
        /// </summary>
        public void DisableControls()
        {
            _gridVmdkMapping.Enabled = false;
            _cboPrimaryDatastore.Enabled = false;
        }

        public void EnableControls()
        {
            _gridVmdkMapping.Enabled = true;
            _cboPrimaryDatastore.Enabled = true;
        }

        /// <summary>
        /// Binding happens after InitializeComponent so that it reaches the controls the designer
        /// actually places on the page.
        /// </summary>
        public ReplDiskMappingView()
        {
            InitializeComponent();

            _gridVmdkMapping.ApplyColumnHeaders(typeof (DatastoreEntityRow));
            _cboPrimaryDatastore.ApplyColumnHeaders(typeof (DatastoreEntityRow));
            _cboPrimaryDatastore.DataSource = DatastoreStatisticRowList;
            _cboVmdkMapping.ApplyColumnHeaders(typeof (DatastoreEntityRow));
            _cboVmdkMapping.DataSource = DatastoreStatisticRowList;
            _gridVmdkMapping.DataSource = DatastoreMappingRowList;

            _cboPrimaryDatastore.ApplyColumnHeaders(typeof(DatastoreEntityRow));
            _cboVmdkMapping.ApplyColumnHeaders(typeof(DatastoreEntityRow));

            // One comparer instance sorts both the FreeSpace and TotalSpace columns in both
            // combos.
            var columnComparator = new DatastoreEntityFreeSpaceRowComparer();
            _cboPrimaryDatastore.DisplayLayout.Bands[0].Columns["FreeSpace"].SortComparer = columnComparator;
            _cboPrimaryDatastore.DisplayLayout.Bands[0].Columns["TotalSpace"].SortComparer = columnComparator;
            _cboVmdkMapping.DisplayLayout.Bands[0].Columns["FreeSpace"].SortComparer = columnComparator;
            _cboVmdkMapping.DisplayLayout.Bands[0].Columns["TotalSpace"].SortComparer = columnComparator;

            //remove the focus highlighting
            _gridVmdkMapping.DrawFilter = new Zalvitec.Windows.Forms.Controls.NoFocusRectangle();

            //setup the valuelist for the Datastore.     
            _gridVmdkMapping.Rows.Band.Columns["TargetDatastore"].ValueList = _cboVmdkMapping;
            // DropDownValidate makes the cell accept only values from the datastore combo used as
            // its value list.
            _gridVmdkMapping.Rows.Band.Columns["TargetDatastore"].Style = Infragistics.Win.UltraWinGrid.ColumnStyle.DropDownValidate;				
            _gridVmdkMapping.DisplayLayout.Bands[0].Columns["Enable"].Header.Appearance.Image = Properties.Resources.disk16x16;
            // Clicks on these display-only columns select the row instead of starting an edit.
            _gridVmdkMapping.DisplayLayout.Bands[0].Columns["IsIndependentDisk"].CellClickAction =  CellClickAction.RowSelect;
			_gridVmdkMapping.DisplayLayout.Bands[0].Columns["HardDiskLabel"].CellClickAction = CellClickAction.RowSelect;
            _gridVmdkMapping.DisplayLayout.Bands[0].Columns["Address"].CellClickAction = CellClickAction.RowSelect;
            _gridVmdkMapping.DisplayLayout.Bands[0].Columns["TargetVmdkLocation"].CellClickAction = CellClickAction.RowSelect;

            _cboPrimaryDatastore.RowSelected += CboPrimaryDatastoreRowSelected;
            _cboPrimaryDatastore.BeforeDropDown += CboPrimaryDatastoreBeforeDropDown;

            _gridVmdkMapping.CellChange += GridVmdkMappingCellChange;

            // For independent disks we want to color the row red and disable it
            _gridVmdkMapping.InitializeRow += GridVmdkMappingInitializeRow;

            // By default if this page is accessed we are not replicating virtual hard disks (VMDK)
            // Only after the data grid has refreshed should we display it.
            _gridVmdkMapping.Visible = false;

            // Editable grid doesnt wise up that each column is separate. So we have to do this manually
            _gridVmdkMapping.InitializeLayout += GridVmdkMappingInitializeLayout;

            // The localized strings replace the designer's literal texts.
            AccessibleName = ixleVanCommonStrings.ReplicationHardDisk_title;
            AccessibleDescription = ixleVanCommonStrings.ReplicationHardDisk_titleDesc;

            _labelReplicateVmdk.Text = ixleVanCommonStrings.ReplicationHardDisk_title;
            _lblTargetHost.Text = ixleVanCommonStrings.PrimaryDatastore;
            _groupBox1.Text = ixleVanCommonStrings.DiskMapping;
            _labelIndependentDisk.Text = ixleVanCommonStrings.ReplicateIndependentDisks;

            // Load starts the presenter, Show on either direction refreshes the page, and Next
            // commits the choices.
            Load += ViewLoad;
            ShowFromNext += ViewShow;
            ShowFromBack += ViewShow;
            CloseFromNext += CloseViewFromNext;
            CloseFromCancel += CloseViewFromCancel;

            // Cleared last because the designer code runs earlier in the constructor.
            isDisposing = false;
        }

        /// <summary>
        /// Once Cancel is pressed, later primary-combo selections no longer rewrite the disk
        /// targets.
        /// </summary>
        void CloseViewFromCancel(object sender, PageEventArgs e)
        {
            isDisposing = true;
        }

        /// <summary>
        /// In edit mode, opening the primary combo needs a Yes on the warning; No cancels the
        /// drop-down, so the selection cannot change.
        /// </summary>
        private void CboPrimaryDatastoreBeforeDropDown(object sender, CancelEventArgs e)
        {
            if (_rootWorkItem.IsInEditMode)
            {
                if (!DisplayWarning())
                {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// The CompositeUI builder creates a fresh presenter for each view and passes it in here.
        /// </summary>
        [CreateNew]
        public ReplDiskMappingPresenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }

        /// <summary>
        /// The CompositeUI builder supplies the work item from the container.
        /// </summary>
        [ServiceDependency]
        public ReplAdvancedWorkItem RootWorkItem
        {
            set { _rootWorkItem = value; }
        }

        public Zalvitec.Windows.Forms.Controls.ComboBox CboPrimaryDatastore
        {
            get { return _cboPrimaryDatastore; }
        }


        /// <summary>
        /// The ??= pattern caches only a non-null result; if the workspace is not a Wizard, null is
        /// returned and the lookup repeats on each call.
        /// </summary>
        internal Wizard WizardContainer
        {
            get
            {
                return _wizardContainer ??
                       (_wizardContainer =
                        _rootWorkItem.Workspaces[JobWizardModule.Constants.WorkSpaceNames.MAIN_SHELL_WORKSPACE] as Wizard);
            }
        }

        /// <summary>
        /// Called when a cell is changed on the VMDK data grid.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridVmdkMappingCellChange(object sender, CellEventArgs e)
        {
            // Every cell edit triggers a full revalidation; InvalidSettings and ValidSettings are
            // the view methods that switch the wizard's Next button.
            _presenter.ValidateSettings();
        }

        public void InvalidSettings()
        {
            if (WizardContainer != null)
            {
                WizardContainer.NextEnabled = false;
            }
        }

        public void ValidSettings()
        {
            if (WizardContainer != null)
            {
                WizardContainer.NextEnabled = true;
            }
        }

        /// <summary>
        /// The grid's group box and this panel are both fill-docked, so z-order alone decides which
        /// one is visible.
        /// </summary>
        public void HideControls()
        {
			panelHideGrid.BringToFront();
        }


        public void ShowControls()
        {
        	_groupBox1.BringToFront();
        }

        /// <summary>
        /// DiskMappings is cleared first so the list is rebuilt from the current rows only. Every
        /// datastore name must exist in the target host's list, and the first name match supplies
        /// the UUID.
        /// </summary>
        private void CloseViewFromNext(object sender, PageEventArgs e)
        {
            _rootWorkItem.ReplicationJobTemplate.DiskMappings.Clear();

            // The explicitly typed foreach casts each yielded Mapping to DiskMapping.
            foreach (DiskMapping map in VmdkDatastoreMapping)
            {
                var dataStore = map.TargetPath.Datastore;
                var targetDataStore = _rootWorkItem.TargetHostSystemNodeDTO.Datastores.Find(x => x.Name == dataStore);
                var mapping = new ReplicationDiskMapping
                                  {
                                      Key = map.Key,
                                      TargetDatastoreUuid = targetDataStore.UUID
                                  };

                _rootWorkItem.ReplicationJobTemplate.DiskMappings.Add(mapping);
            }

            // Requires a selected primary row, and its name must match one of the target host's
            // datastores.
            var ds =
                _rootWorkItem.TargetHostSystemNodeDTO.Datastores.Find(
                    x => x.Name == ((DatastoreEntityRow) _cboPrimaryDatastore.SelectedRow.ListObject).DatastoreName);
            _rootWorkItem.ReplicationJobTemplate.PrimaryTargetDatastoreUuid = ds.UUID;
            _rootWorkItem.ReplicationJobTemplate.PrimaryTargetDatastoreName = ds.Name;
        }

        /// <summary>
        /// Joins five localized parts with blank-line breaks; returns true only for Yes.
        /// </summary>
        private static bool DisplayWarning()
        {
            bool returnCode = false;
           
            string warningMessage = string.Format("{0}\n\n{1}\n{2}\n{3}\n\n{4}",
                                                  ixleVanCommonStrings.WarningColon, 
                                                  ixleVanCommonStrings.ReplicationDiskMappingWarningMessage,
                                                  ixleVanCommonStrings.ReplicationDiskMappingVMDKWarningMessage,
                                                  ixleVanCommonStrings.ReplicationDiskMappingVMWarning,
                                                  ixleVanCommonStrings.ContinueQuestion);
                                                  
            DialogResult retval =
                MessageBox.Show(warningMessage,
                                ixleVanCommonStrings.WarningCaptionString,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

            if (DialogResult.Yes == retval)
            {
                returnCode = true;
            }
            return returnCode;
        }

        /// <summary>
        /// This handler runs on both forward and back navigation. The controls are rebuilt only
        /// when the presenter is dirty, and the flag is then cleared so returning to the page keeps
        /// the user's edits.
        /// </summary>
        private void ViewShow(object sender, EventArgs e)
        {
            if (_presenter.IsDirty)
            {
                PopulateControls();
                _presenter.SetDefaults(); 
                _presenter.IsDirty = false;
            }

            // With no disk rows the grid stays hidden and no preseed or edit setup runs.
            if (_gridVmdkMapping.Rows.Count == 0)
                return;

            // if we have preseeded the disks then reposition for editing

            bool diskSeed = _presenter.SetPreseedDiskValues();

            _gridVmdkMapping.Visible = true;
            // Selects the first row and activates its TargetDatastore cell so the cursor starts on
            // the editable drop-down.
            _gridVmdkMapping.Rows[0].Selected = true;
            _gridVmdkMapping.Rows[0].Cells["TargetDatastore"].Activate();
            _gridVmdkMapping.DataBind();
            // Edit positioning happens only in edit mode or when preseeded disk values were
            // applied.
            if (!_rootWorkItem.IsInEditMode && !diskSeed)
                return;
            _presenter.SetForEdit();
        }

        private void ViewLoad(object sender, EventArgs e)
        {
            _presenter.Initialize();
        }

        /// <summary>
        /// Requires a selected row; with no selection, SelectedRow is null and the access throws.
        /// </summary>
        public DatastoreEntityRow PrimaryTargetDatastore
        {
            get
            {
                return (DatastoreEntityRow) _cboPrimaryDatastore.SelectedRow.ListObject;
            }
        }

        /// <summary>
        /// Evaluated lazily on each enumeration, yielding enabled rows and skipping the placeholder
        /// row labelled CouldNotLoadDisks.
        /// </summary>
        public IEnumerable<Mapping> VmdkDatastoreMapping
        {
            get
            {
                foreach (var datastoreMappingRow in DatastoreMappingRowList)
                {
                    if (datastoreMappingRow.Enable && datastoreMappingRow.HardDiskLabel != ixleVanCommonStrings.CouldNotLoadDisks)
                    {
                        yield return datastoreMappingRow.GetDiskMapping();
                    }
                }
            }
        }

        /// <summary>
        /// With force every row takes the primary datastore's name; without it only empty targets
        /// are filled. For example, with targets "ds2" and "" and primary "ds1", force gives ds1,
        /// ds1 and no force gives ds2, ds1. With no primary selected the rows are untouched, but
        /// the column is still resized and the grid refreshed.
        /// </summary>
        private void SetMappings(bool force)
        {
            if (_cboPrimaryDatastore.SelectedRow != null)
            {
                DatastoreMappingRowList.ForEach(
                    x =>
                    x.TargetDatastore =
                    force || string.IsNullOrEmpty(x.TargetDatastore)
                        ?
                            ((DatastoreEntityRow) _cboPrimaryDatastore.SelectedRow.ListObject).DatastoreName
                        :
                            x.TargetDatastore);
            }

            _gridVmdkMapping.DisplayLayout.Bands[0].Columns["TargetDatastore"].PerformAutoResize();
            _gridVmdkMapping.Refresh();
        }

        /// <summary>
        /// Initializes the row. For independent disks we want to color the row red.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GridVmdkMappingInitializeRow(object sender, InitializeRowEventArgs e)
        {
            // When raised off the UI thread, the handler re-runs itself synchronously on the UI
            // thread through Invoke.
            if (InvokeRequired == false )
            {
                // The cell value must be a non-null bool. The warning label is shown once any
                // independent row appears and is not hidden again here.
                if ((bool)e.Row.Cells["IsIndependentDisk"].Value)
                {
                    _labelIndependentDisk.Visible = true;
                    e.Row.Appearance.BackColor = Color.FromArgb(255, 255, 207, 207);
                    // Disabling the row stops the user from enabling or retargeting a disk that
                    // cannot be replicated.
                    e.Row.Activation = Activation.Disabled;
                }
            }
            else
            {
                Invoke(new InitializeRowEventHandler(GridVmdkMappingInitializeRow), new object[] {sender, e});
            }
        }

        /// <summary>
        /// A user's primary choice overwrites every row's target, including ones already chosen by
        /// hand.
        /// </summary>
        private void CboPrimaryDatastoreRowSelected(object sender, RowSelectedEventArgs e)
        {
            if (isDisposing)
            {
                return;
            }
            SetMappings(true);
        }


        /// <summary>
        /// The presenter refills both lists first, and the primary combo's selection is captured
        /// after its rebind. It is restored by name once the grid is set up.
        /// </summary>
        internal void PopulateControls()
        {
            _presenter.PopulateSourceDisk();
            _presenter.PopulateTargetDatastore();

            _cboPrimaryDatastore.DataBind();
            var selectedDataStoreName = (_cboPrimaryDatastore.SelectedRow == null) ? "" : ((DatastoreEntityRow)_cboPrimaryDatastore.SelectedRow.ListObject).DatastoreName;
            _cboVmdkMapping.DataBind();

            // Every column is hidden first, and each branch then sets up only the columns it
            // shows.
            _gridVmdkMapping.HideAllColumnsInBand(0);

            // A single CouldNotLoadDisks row shows just its label and locks the page.
            if ((DatastoreMappingRowList.Count == 1) && (DatastoreMappingRowList[0].HardDiskLabel == ixleVanCommonStrings.CouldNotLoadDisks))
            {
                _gridVmdkMapping.SetupColumn("HardDiskLabel", string.Empty, 100, 1);
                _gridVmdkMapping.DisplayLayout.Bands[0].Columns["HardDiskLabel"].PerformAutoResize();
                _gridVmdkMapping.DisplayLayout.Bands[0].Columns["Address"].Hidden = true;
                _gridVmdkMapping.DisplayLayout.Bands[0].Columns["TargetDatastore"].Hidden = true;
                _gridVmdkMapping.DisplayLayout.Bands[0].Columns["TargetVmdkLocation"].Hidden = true;

                DisableControls();
            }
            else
            {
                _gridVmdkMapping.SetupColumn("Enable", string.Empty, 25, 1);
                _gridVmdkMapping.SetupColumn("HardDiskLabel", ixleVanCommonStrings.Label, 100,2);
                _gridVmdkMapping.SetupColumn("Address", ixleVanCommonStrings.Address,3);
                _gridVmdkMapping.SetupColumn("TargetDatastore", ixleVanCommonStrings.TargetDatastore,4);
                _gridVmdkMapping.SetupColumn("TargetVmdkLocation", ixleVanCommonStrings.TargetVmdk,5);

                _gridVmdkMapping.DisplayLayout.Bands[0].Columns["Address"].PerformAutoResize();
                _gridVmdkMapping.DisplayLayout.Bands[0].Columns["TargetDatastore"].PerformAutoResize();
            }

            _gridVmdkMapping.DataBind();
            // Restores the earlier primary by name, then fills only blank targets so per-disk
            // choices survive.
            if (!string.IsNullOrEmpty(selectedDataStoreName))
            {
                foreach (UltraGridRow row in _cboPrimaryDatastore.Rows)
                {
                    if (selectedDataStoreName == ((DatastoreEntityRow)row.ListObject).DatastoreName)
                    {
                        _cboPrimaryDatastore.SelectedRow = row;
                        SetMappings(false);
                        break;
                    }
                }
            }

        }

        /// <summary>
        /// Controls added earlier sit in front, so the group box first covers panelHideGrid, with
        /// the top panel docked above both.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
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
            Infragistics.Win.UltraWinScrollBar.ScrollBarLook scrollBarLook1 = new Infragistics.Win.UltraWinScrollBar.ScrollBarLook();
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
            Infragistics.Win.Appearance appearance36 = new Infragistics.Win.Appearance();
            Infragistics.Win.Appearance appearance37 = new Infragistics.Win.Appearance();
            _cboPrimaryDatastore = new Zalvitec.Windows.Forms.Controls.ComboBox(components);
            _cboVmdkMapping = new Zalvitec.Windows.Forms.Controls.ComboBox(components);
            _gridVmdkMapping = new Zalvitec.Windows.Forms.Controls.Grid(components);
            _pictureBoxDownArrow = new Zalvitec.Windows.Forms.Controls.PictureBox(components);
            _labelReplicateVmdk = new System.Windows.Forms.Label();
            _labelIndependentDisk = new System.Windows.Forms.Label();
            _groupBox1 = new Zalvitec.Windows.Forms.Controls.GroupBox(components);
            _panel1 = new System.Windows.Forms.Panel();
            tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            _lblTargetHost = new Zalvitec.Windows.Forms.Controls.Label(components);
            panelHideGrid = new Zalvitec.Windows.Forms.Controls.Panel(components);
            ((System.ComponentModel.ISupportInitialize)(_cboPrimaryDatastore)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_cboVmdkMapping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_gridVmdkMapping)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_pictureBoxDownArrow)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(_groupBox1)).BeginInit();
            _groupBox1.SuspendLayout();
            _panel1.SuspendLayout();
            tableLayoutPanel1.SuspendLayout();
            SuspendLayout();
            // 
            // _cboPrimaryDatastore
            // 
            _cboPrimaryDatastore.CheckedListSettings.CheckStateMember = "";
            appearance1.BackColor = System.Drawing.SystemColors.Window;
            appearance1.BorderColor = System.Drawing.SystemColors.InactiveCaption;
            _cboPrimaryDatastore.DisplayLayout.Appearance = appearance1;
            _cboPrimaryDatastore.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            _cboPrimaryDatastore.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance2.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance2.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance2.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance2.BorderColor = System.Drawing.SystemColors.Window;
            _cboPrimaryDatastore.DisplayLayout.GroupByBox.Appearance = appearance2;
            appearance3.ForeColor = System.Drawing.SystemColors.GrayText;
            _cboPrimaryDatastore.DisplayLayout.GroupByBox.BandLabelAppearance = appearance3;
            _cboPrimaryDatastore.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            appearance4.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance4.BackColor2 = System.Drawing.SystemColors.Control;
            appearance4.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance4.ForeColor = System.Drawing.SystemColors.GrayText;
            _cboPrimaryDatastore.DisplayLayout.GroupByBox.PromptAppearance = appearance4;
            _cboPrimaryDatastore.DisplayLayout.MaxColScrollRegions = 1;
            _cboPrimaryDatastore.DisplayLayout.MaxRowScrollRegions = 1;
            appearance5.BackColor = System.Drawing.SystemColors.Window;
            appearance5.ForeColor = System.Drawing.SystemColors.ControlText;
            _cboPrimaryDatastore.DisplayLayout.Override.ActiveCellAppearance = appearance5;
            appearance6.BackColor = System.Drawing.SystemColors.Highlight;
            appearance6.ForeColor = System.Drawing.SystemColors.HighlightText;
            _cboPrimaryDatastore.DisplayLayout.Override.ActiveRowAppearance = appearance6;
            _cboPrimaryDatastore.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            _cboPrimaryDatastore.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance7.BackColor = System.Drawing.SystemColors.Window;
            _cboPrimaryDatastore.DisplayLayout.Override.CardAreaAppearance = appearance7;
            appearance8.BorderColor = System.Drawing.Color.Silver;
            appearance8.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            _cboPrimaryDatastore.DisplayLayout.Override.CellAppearance = appearance8;
            _cboPrimaryDatastore.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            _cboPrimaryDatastore.DisplayLayout.Override.CellPadding = 0;
            appearance9.BackColor = System.Drawing.SystemColors.Control;
            appearance9.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance9.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance9.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance9.BorderColor = System.Drawing.SystemColors.Window;
            _cboPrimaryDatastore.DisplayLayout.Override.GroupByRowAppearance = appearance9;
            appearance10.TextHAlignAsString = "Left";
            _cboPrimaryDatastore.DisplayLayout.Override.HeaderAppearance = appearance10;
            _cboPrimaryDatastore.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            _cboPrimaryDatastore.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(215)))), ((int)(((byte)(80)))));
            appearance11.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(231)))), ((int)(((byte)(148)))));
            appearance11.BackGradientStyle = ((Infragistics.Win.GradientStyle)(25));
            appearance11.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(167)))), ((int)(((byte)(118)))));
            appearance11.BorderColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(206)))), ((int)(((byte)(185)))));
            appearance11.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(10)))));
            _cboPrimaryDatastore.DisplayLayout.Override.HotTrackRowAppearance = appearance11;
            appearance12.BackColor = System.Drawing.SystemColors.Window;
            appearance12.BorderColor = System.Drawing.Color.Silver;
            _cboPrimaryDatastore.DisplayLayout.Override.RowAppearance = appearance12;
            _cboPrimaryDatastore.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance13.BackColor = System.Drawing.SystemColors.ControlLight;
            _cboPrimaryDatastore.DisplayLayout.Override.TemplateAddRowAppearance = appearance13;
            scrollBarLook1.ViewStyle = ((Infragistics.Win.UltraWinScrollBar.ScrollBarViewStyle)(3));
            _cboPrimaryDatastore.DisplayLayout.ScrollBarLook = scrollBarLook1;
            _cboPrimaryDatastore.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            _cboPrimaryDatastore.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            _cboPrimaryDatastore.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            _cboPrimaryDatastore.Dock = System.Windows.Forms.DockStyle.Fill;
            _cboPrimaryDatastore.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            _cboPrimaryDatastore.HideKeyColumn = true;
            _cboPrimaryDatastore.Location = new System.Drawing.Point(104, 6);
            _cboPrimaryDatastore.Margin = new System.Windows.Forms.Padding(3, 6, 3, 3);
            _cboPrimaryDatastore.Name = "_cboPrimaryDatastore";
            _cboPrimaryDatastore.PreferredDropDownSize = new System.Drawing.Size(0, 0);
            _cboPrimaryDatastore.SelectFirstRowByDefault = true;
            _cboPrimaryDatastore.ShowColumnHeaders = false;
            _cboPrimaryDatastore.Size = new System.Drawing.Size(120, 22);
            _cboPrimaryDatastore.TabIndex = 2;
            // 
            // _cboVmdkMapping
            // 
            _cboVmdkMapping.CheckedListSettings.CheckStateMember = "";
            appearance14.BackColor = System.Drawing.SystemColors.Window;
            appearance14.BorderColor = System.Drawing.Color.DodgerBlue;
            _cboVmdkMapping.DisplayLayout.Appearance = appearance14;
            _cboVmdkMapping.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Dotted;
            _cboVmdkMapping.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            appearance15.BackColor = System.Drawing.SystemColors.ActiveBorder;
            appearance15.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance15.BackGradientStyle = Infragistics.Win.GradientStyle.Vertical;
            appearance15.BorderColor = System.Drawing.SystemColors.Window;
            _cboVmdkMapping.DisplayLayout.GroupByBox.Appearance = appearance15;
            appearance16.ForeColor = System.Drawing.SystemColors.GrayText;
            _cboVmdkMapping.DisplayLayout.GroupByBox.BandLabelAppearance = appearance16;
            _cboVmdkMapping.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance17.BackColor = System.Drawing.SystemColors.ControlLightLight;
            appearance17.BackColor2 = System.Drawing.SystemColors.Control;
            appearance17.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance17.ForeColor = System.Drawing.SystemColors.GrayText;
            _cboVmdkMapping.DisplayLayout.GroupByBox.PromptAppearance = appearance17;
            _cboVmdkMapping.DisplayLayout.MaxColScrollRegions = 1;
            _cboVmdkMapping.DisplayLayout.MaxRowScrollRegions = 1;
            appearance18.BackColor = System.Drawing.SystemColors.Window;
            appearance18.ForeColor = System.Drawing.SystemColors.ControlText;
            _cboVmdkMapping.DisplayLayout.Override.ActiveCellAppearance = appearance18;
            appearance19.BackColor = System.Drawing.SystemColors.Highlight;
            appearance19.ForeColor = System.Drawing.SystemColors.HighlightText;
            _cboVmdkMapping.DisplayLayout.Override.ActiveRowAppearance = appearance19;
            _cboVmdkMapping.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            _cboVmdkMapping.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance20.BackColor = System.Drawing.SystemColors.Window;
            _cboVmdkMapping.DisplayLayout.Override.CardAreaAppearance = appearance20;
            appearance21.BorderColor = System.Drawing.Color.Silver;
            appearance21.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            _cboVmdkMapping.DisplayLayout.Override.CellAppearance = appearance21;
            _cboVmdkMapping.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.EditAndSelectText;
            _cboVmdkMapping.DisplayLayout.Override.CellPadding = 0;
            appearance22.BackColor = System.Drawing.SystemColors.Control;
            appearance22.BackColor2 = System.Drawing.SystemColors.ControlDark;
            appearance22.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance22.BackGradientStyle = Infragistics.Win.GradientStyle.Horizontal;
            appearance22.BorderColor = System.Drawing.SystemColors.Window;
            _cboVmdkMapping.DisplayLayout.Override.GroupByRowAppearance = appearance22;
            appearance23.TextHAlignAsString = "Left";
            _cboVmdkMapping.DisplayLayout.Override.HeaderAppearance = appearance23;
            _cboVmdkMapping.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            _cboVmdkMapping.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance24.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(215)))), ((int)(((byte)(80)))));
            appearance24.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(231)))), ((int)(((byte)(148)))));
            appearance24.BackGradientStyle = ((Infragistics.Win.GradientStyle)(25));
            appearance24.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(167)))), ((int)(((byte)(118)))));
            appearance24.BorderColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(211)))), ((int)(((byte)(206)))), ((int)(((byte)(185)))));
            appearance24.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(21)))), ((int)(((byte)(10)))));
            _cboVmdkMapping.DisplayLayout.Override.HotTrackRowAppearance = appearance24;
            appearance25.BackColor = System.Drawing.SystemColors.Window;
            appearance25.BorderColor = System.Drawing.Color.Silver;
            _cboVmdkMapping.DisplayLayout.Override.RowAppearance = appearance25;
            _cboVmdkMapping.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance26.BackColor = System.Drawing.SystemColors.ControlLight;
            _cboVmdkMapping.DisplayLayout.Override.TemplateAddRowAppearance = appearance26;
            _cboVmdkMapping.DisplayLayout.ScrollBarLook = scrollBarLook1;
            _cboVmdkMapping.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            _cboVmdkMapping.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            _cboVmdkMapping.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            _cboVmdkMapping.DisplayStyle = ((Infragistics.Win.EmbeddableElementDisplayStyle)(6));
            _cboVmdkMapping.DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDownList;
            _cboVmdkMapping.HideKeyColumn = true;
            _cboVmdkMapping.Location = new System.Drawing.Point(109, 53);
            _cboVmdkMapping.Name = "_cboVmdkMapping";
            _cboVmdkMapping.PreferredDropDownSize = new System.Drawing.Size(0, 0);
            _cboVmdkMapping.SelectFirstRowByDefault = true;
            _cboVmdkMapping.ShowColumnHeaders = false;
            _cboVmdkMapping.Size = new System.Drawing.Size(170, 22);
            _cboVmdkMapping.TabIndex = 4;
            // 
            // _gridVmdkMapping
            // 
            _gridVmdkMapping.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            appearance27.BackColor = System.Drawing.SystemColors.Window;
            appearance27.BorderColor = System.Drawing.Color.Silver;
            _gridVmdkMapping.DisplayLayout.Appearance = appearance27;
            _gridVmdkMapping.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;
            _gridVmdkMapping.DisplayLayout.BorderStyle = Infragistics.Win.UIElementBorderStyle.Solid;
            _gridVmdkMapping.DisplayLayout.CaptionVisible = Infragistics.Win.DefaultableBoolean.False;
            _gridVmdkMapping.DisplayLayout.ColumnChooserEnabled = Infragistics.Win.DefaultableBoolean.False;
            appearance28.BackColor = System.Drawing.Color.White;
            appearance28.BackColor2 = System.Drawing.Color.Lavender;
            appearance28.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance28.BorderColor = System.Drawing.Color.Blue;
            _gridVmdkMapping.DisplayLayout.GroupByBox.Appearance = appearance28;
            appearance29.BackColor = System.Drawing.Color.White;
            appearance29.BackColor2 = System.Drawing.Color.Lavender;
            appearance29.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance29.BorderColor = System.Drawing.Color.Blue;
            _gridVmdkMapping.DisplayLayout.GroupByBox.BandLabelAppearance = appearance29;
            _gridVmdkMapping.DisplayLayout.GroupByBox.BorderStyle = Infragistics.Win.UIElementBorderStyle.None;
            _gridVmdkMapping.DisplayLayout.GroupByBox.Hidden = true;
            appearance30.BackColorAlpha = Infragistics.Win.Alpha.Transparent;
            _gridVmdkMapping.DisplayLayout.GroupByBox.PromptAppearance = appearance30;
            _gridVmdkMapping.DisplayLayout.InterBandSpacing = 0;
            _gridVmdkMapping.DisplayLayout.MaxColScrollRegions = 1;
            _gridVmdkMapping.DisplayLayout.MaxRowScrollRegions = 1;
            _gridVmdkMapping.DisplayLayout.Override.AllowDelete = Infragistics.Win.DefaultableBoolean.False;
            _gridVmdkMapping.DisplayLayout.Override.BorderStyleCell = Infragistics.Win.UIElementBorderStyle.Dotted;
            _gridVmdkMapping.DisplayLayout.Override.BorderStyleRow = Infragistics.Win.UIElementBorderStyle.Dotted;
            appearance31.BackColor = System.Drawing.SystemColors.Window;
            _gridVmdkMapping.DisplayLayout.Override.CardAreaAppearance = appearance31;
            appearance32.BorderColor = System.Drawing.Color.Silver;
            appearance32.TextTrimming = Infragistics.Win.TextTrimming.EllipsisCharacter;
            _gridVmdkMapping.DisplayLayout.Override.CellAppearance = appearance32;
            _gridVmdkMapping.DisplayLayout.Override.CellClickAction = Infragistics.Win.UltraWinGrid.CellClickAction.Edit;
            _gridVmdkMapping.DisplayLayout.Override.CellPadding = 0;
            appearance33.BackColor = System.Drawing.Color.White;
            appearance33.BackColor2 = System.Drawing.Color.Lavender;
            appearance33.BackGradientAlignment = Infragistics.Win.GradientAlignment.Element;
            appearance33.BackGradientStyle = Infragistics.Win.GradientStyle.ForwardDiagonal;
            appearance33.BorderColor = System.Drawing.Color.Blue;
            _gridVmdkMapping.DisplayLayout.Override.GroupByRowAppearance = appearance33;
            appearance34.TextHAlignAsString = "Left";
            _gridVmdkMapping.DisplayLayout.Override.HeaderAppearance = appearance34;
            _gridVmdkMapping.DisplayLayout.Override.HeaderClickAction = Infragistics.Win.UltraWinGrid.HeaderClickAction.SortMulti;
            _gridVmdkMapping.DisplayLayout.Override.HeaderStyle = Infragistics.Win.HeaderStyle.WindowsXPCommand;
            appearance35.BackColor = System.Drawing.Color.WhiteSmoke;
            _gridVmdkMapping.DisplayLayout.Override.RowAlternateAppearance = appearance35;
            appearance36.BorderColor = System.Drawing.Color.Silver;
            _gridVmdkMapping.DisplayLayout.Override.RowAppearance = appearance36;
            _gridVmdkMapping.DisplayLayout.Override.RowSelectors = Infragistics.Win.DefaultableBoolean.False;
            appearance37.BackColor = System.Drawing.SystemColors.ControlLight;
            _gridVmdkMapping.DisplayLayout.Override.TemplateAddRowAppearance = appearance37;
            _gridVmdkMapping.DisplayLayout.ScrollBounds = Infragistics.Win.UltraWinGrid.ScrollBounds.ScrollToFill;
            _gridVmdkMapping.DisplayLayout.ScrollStyle = Infragistics.Win.UltraWinGrid.ScrollStyle.Immediate;
            _gridVmdkMapping.DisplayLayout.ViewStyleBand = Infragistics.Win.UltraWinGrid.ViewStyleBand.OutlookGroupBy;
            _gridVmdkMapping.Location = new System.Drawing.Point(6, 19);
            _gridVmdkMapping.Name = "_gridVmdkMapping";
            _gridVmdkMapping.Size = new System.Drawing.Size(519, 546);
            _gridVmdkMapping.TabIndex = 0;
            _gridVmdkMapping.Text = "grid1";
            // 
            // _pictureBoxDownArrow
            // 
            _pictureBoxDownArrow.Location = new System.Drawing.Point(0, 0);
            _pictureBoxDownArrow.Name = "_pictureBoxDownArrow";
            _pictureBoxDownArrow.Size = new System.Drawing.Size(100, 50);
            _pictureBoxDownArrow.TabIndex = 0;
            _pictureBoxDownArrow.TabStop = false;
            // 
            // _labelReplicateVmdk
            // 
            _labelReplicateVmdk.AutoSize = true;
            _labelReplicateVmdk.Location = new System.Drawing.Point(6, 10);
            _labelReplicateVmdk.Name = "_labelReplicateVmdk";
            _labelReplicateVmdk.Size = new System.Drawing.Size(187, 13);
            _labelReplicateVmdk.TabIndex = 0;
            _labelReplicateVmdk.Text = "Select which Hard Disk(s) to replicate.";
            // 
            // _labelIndependentDisk
            // 
            _labelIndependentDisk.AutoSize = true;
            _labelIndependentDisk.Font = new System.Drawing.Font("Trebuchet MS", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            _labelIndependentDisk.Location = new System.Drawing.Point(20, 268);
            _labelIndependentDisk.Name = "_labelIndependentDisk";
            _labelIndependentDisk.Size = new System.Drawing.Size(171, 13);
            _labelIndependentDisk.TabIndex = 7;
            _labelIndependentDisk.Text = "Hard Disk(s) highlighted in red are independent, and cannot be replicated.";
            _labelIndependentDisk.Visible = false;
            // 
            // _groupBox1
            // 
            _groupBox1.Controls.Add(_gridVmdkMapping);
            _groupBox1.Dock = System.Windows.Forms.DockStyle.Fill;
            _groupBox1.Location = new System.Drawing.Point(0, 35);
            _groupBox1.Name = "_groupBox1";
            _groupBox1.Size = new System.Drawing.Size(531, 571);
            _groupBox1.TabIndex = 0;
            _groupBox1.Text = "Disk Mapping";
            // 
            // _panel1
            // 
            _panel1.BackColor = System.Drawing.Color.LightSteelBlue;
            _panel1.Controls.Add(tableLayoutPanel1);
            _panel1.Controls.Add(_labelReplicateVmdk);
            _panel1.Dock = System.Windows.Forms.DockStyle.Top;
            _panel1.Location = new System.Drawing.Point(0, 0);
            _panel1.Name = "_panel1";
            _panel1.Size = new System.Drawing.Size(531, 35);
            _panel1.TabIndex = 17;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel1.Controls.Add(_cboPrimaryDatastore, 1, 0);
            tableLayoutPanel1.Controls.Add(_lblTargetHost, 0, 0);
            tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Right;
            tableLayoutPanel1.Location = new System.Drawing.Point(304, 0);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 1;
            tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            tableLayoutPanel1.Size = new System.Drawing.Size(227, 35);
            tableLayoutPanel1.TabIndex = 3;
            // 
            // _lblTargetHost
            // 
            _lblTargetHost.AutoSize = true;
            _lblTargetHost.Location = new System.Drawing.Point(3, 10);
            _lblTargetHost.Margin = new System.Windows.Forms.Padding(3, 10, 3, 3);
            _lblTargetHost.Name = "_lblTargetHost";
            _lblTargetHost.RightToLeft = System.Windows.Forms.RightToLeft.No;
            _lblTargetHost.Size = new System.Drawing.Size(95, 14);
            _lblTargetHost.TabIndex = 1;
            _lblTargetHost.Text = "Primary Datastore";
            // 
            // panelHideGrid
            // 
            panelHideGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            panelHideGrid.Location = new System.Drawing.Point(0, 0);
            panelHideGrid.Name = "panelHideGrid";
            panelHideGrid.Size = new System.Drawing.Size(531, 606);
            panelHideGrid.TabIndex = 1;
            // 
            // ReplDiskMappingView
            // 
            AccessibleDescription = "Please select where you want to store the replicated primary configuration files and each vmdk.";
            AccessibleName = "Select which Hard Disk(s) to replicate.";
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(_groupBox1);
            Controls.Add(_panel1);
            Controls.Add(panelHideGrid);
            Name = "ReplDiskMappingView";
            Size = new System.Drawing.Size(531, 606);
            ((System.ComponentModel.ISupportInitialize)(_cboPrimaryDatastore)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_cboVmdkMapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_gridVmdkMapping)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_pictureBoxDownArrow)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(_groupBox1)).EndInit();
            _groupBox1.ResumeLayout(false);
            _panel1.ResumeLayout(false);
            _panel1.PerformLayout();
            tableLayoutPanel1.ResumeLayout(false);
            tableLayoutPanel1.PerformLayout();
            ResumeLayout(false);
        }

        /// <summary>
        /// Cell buttons, such as the TargetDatastore drop-down arrow, are drawn on every column
        /// without entering edit mode.
        /// </summary>
        private static void GridVmdkMappingInitializeLayout(object sender, InitializeLayoutEventArgs e)
        {
            foreach (UltraGridColumn column in e.Layout.Bands[0].Columns)
            {
                column.ButtonDisplayStyle = Infragistics.Win.UltraWinGrid.ButtonDisplayStyle.Always;
            }
        }
   }
}
