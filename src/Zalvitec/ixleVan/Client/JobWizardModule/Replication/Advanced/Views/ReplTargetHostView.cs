/*
 * Lets the user pick the target host, target VM name and optional preseed VM for a replication
 * job, all kept on a wizard page. The constructor wires the handlers; on Load the presenter is
 * initialized and SetupBindings binds the grid to the work item's host list, picks a default row
 * and fills the name and preseed boxes. SetupBindings sets newDataLoaded, and the next
 * ShowFromNext consumes it to reveal and autosize the grid. The presenter answers Validate through
 * the public Enable/Disable, Valid/Invalid and Show/Hide methods. CloseFromNext writes the typed
 * VM name back into the job template.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Properties;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Advanced.Interfaces;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Advanced.Presenters;
using Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Adapters;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Licensing.CoreLibrary.WCF;
using Zalvitec.ixleVan.Facade.Licensing;
using Zalvitec.Windows.Forms.Dialogs;


namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Advanced.Views
{
	#region Class ReplTargetHostView
	/// <summary>
	/// Summary description for ReplTargetHostView.  
	/// </summary>
	[SmartPart]
	public partial class ReplTargetHostView : Windows.Forms.Wizard.WizardPage, IReplTargetHostView
	{
		/// <summary>
		/// Cast from the injected WorkItem; it supplies the host list, the inventory service and
		/// the job template that the page reads.
		/// </summary>
		private readonly IReplicationWorkItem _workItem;
		private ReplTargetHostPresenter _presenter;
		/// <summary>
		/// Taken from the sender of ShowFromNext, so it stays null until the page has been shown by
		/// a wizard; ValidSettings and InvalidSettings toggle Next only once it is set.
		/// </summary>
		private Windows.Forms.Wizard.Wizard _wizardContainer; 
		/// <summary>
		/// Set true by SetupBindings and cleared by ShowView after the grid is revealed, so the
		/// reveal and column autosize happen once per load.
		/// </summary>
		private bool newDataLoaded;

		/// <summary>
		/// Initializes a new instance of the <see cref="ReplTargetHostView"/> class.
		/// </summary>
		/// <param name="workItem">The work item.</param>
		public ReplTargetHostView([ServiceDependency] Microsoft.Practices.CompositeUI.WorkItem workItem)
		{
			// Must run first, because the lines below subscribe to events on the controls it
			// creates.
			InitializeComponent();

			_workItem = workItem as IReplicationWorkItem;

			Load += ViewLoad;

			ShowFromNext += ShowView;

			CloseFromNext += CloseView;

			_txtVmName.TextChanged += _txtVmName_TextChanged;

			_txtVmName.AlwaysInEditMode = true;

			_txtVmName.Leave += _txtVmName_Leave;

			// ParentForm is read at construction time; the presenter's Cleanup is hooked only if
			// the control is already hosted in a form by then.
			if (ParentForm != null)
				ParentForm.FormClosed += Cleanup;

            _selectTargetHostGrid.AfterSelectChange += _selectTargetHostGridAfterSelectChange;
            _selectTargetHostGrid.InitializeRow += _selectTargetHostGrid_InitializeRow;
            // The grid stays hidden until ShowView sees newly bound data.
            _selectTargetHostGrid.Visible = false;
            // Localized strings replace the texts set in the designer.
            AccessibleName = ixleVanCommonStrings.ReplicationTargetHost_title;
            AccessibleDescription = ixleVanCommonStrings.ReplicationTargetHost_titleDesc;
            _lbltargetNameCaption.Text = ixleVanCommonStrings.ReplicationTargetHost_TargetVMName;
            label1.Text = ixleVanCommonStrings.ReplicationTargetHost_VMUUID;
            _groupBox1.Text = ixleVanCommonStrings.ReplicationTargetHost_title;
		}

        public string TemplateName
        {
            get { return _txtVmName.Text; }
        }
        
        /// <summary>
        /// Returns null when there is no active row or when the row's object is not a host item, as
        /// with the one-string placeholder row bound when there are no hosts.
        /// </summary>
        public ReplSelectTargetHostListItem SelectedHostItem
        {
            get
            {
               if (_selectTargetHostGrid.ActiveRow == null ||
                   _selectTargetHostGrid.ActiveRow.ListObject == null)
                    return null;
                return _selectTargetHostGrid.ActiveRow.ListObject as ReplSelectTargetHostListItem;
            }
        }

		/// <summary>
		/// this is called  by the object builder when the object being built has a public settable property that
		/// has an <see cref="CreateNewAttribute"/> on it.
		/// </summary>
		[CreateNew]
		public ReplTargetHostPresenter Presenter
		{
			// Handlers call _presenter directly, so this injected setter has to run before any of
			// them fire; it also gives the presenter its view back for the callbacks.
			set { _presenter = value; _presenter.View = this; }
		}

		private void _txtVmName_TextChanged(object sender, EventArgs e)
		{
			// Every edit of the name revalidates, so Next tracks the current text.
			_presenter.Validate();
		}

		private void _txtVmName_Leave(object sender, EventArgs e)
		{
			// AlwaysInEditMode keeps the editor active, so the selection is cleared on leave to
			// avoid leaving text highlighted.
			_txtVmName.SelectionLength = 0;
			_txtVmName.SelectionStart = 0;
		}

		private void _selectTargetHostGridAfterSelectChange(object sender,
                                                             AfterSelectChangeEventArgs e)
		{
			_presenter.Validate();
            // A preseed VM belongs to the previously selected host, so changing host clears it.
            _presenter.SetPreseedVirtualMachine(null);
		}

		private void _selectTargetHostGrid_InitializeRow(object sender, InitializeRowEventArgs e)
		{
			// Placeholder data binds a single column, so this check skips the colouring logic for
			// it.
			if (e.Row.Cells.Count > 1)
			{
				Color selectColor = Color.Salmon;
				if (e.Row.Cells.Exists("IsValidHost") == true)
				{
                    // Rows whose IsValidHost cell is false get a Salmon background; the cell value
                    // is cast straight to bool.
                    if (!(bool)e.Row.Cells["IsValidHost"].Value)
                        e.Row.Appearance.BackColor = selectColor;
                }
			}
		}
		
        #region Events

		private void ShowView(object sender, EventArgs e)
		{
            _wizardContainer = sender as Windows.Forms.Wizard.Wizard;
			_presenter.Validate();

			// Later shows only revalidate; the grid is revealed and autosized only on the first
			// show after a load.
			if (!newDataLoaded)
				return;
			_selectTargetHostGrid.Visible = true;
			_selectTargetHostGrid.AutoSizeColumns(0);

			newDataLoaded = false;

		}

		private void CloseView(object sender, Windows.Forms.Wizard.PageEventArgs e)
		{
			// With no rows the template name is left unchanged.
			if (_selectTargetHostGrid.Rows.Count < 1)
				return;

			// If nothing is selected, the first row is selected so a host is always chosen when
			// leaving the page.
			if (_selectTargetHostGrid.Selected == null ||
				 _selectTargetHostGrid.Selected.Rows.Count < 1)
				_selectTargetHostGrid.Rows[0].Selected = true;

			if (_selectTargetHostGrid.Selected == null ||
				 _selectTargetHostGrid.Selected.Rows.Count <= 0)
				return;
			// The name is written only when the selection holds a host item, so the no-hosts
			// placeholder row writes nothing.
			if (_selectTargetHostGrid.Selected.Rows[0].ListObject as
				 ReplSelectTargetHostListItem == null)
				return;

			_presenter.ReplicationJobTemplate.ReplicaTemplateName = _txtVmName.Text;

		}

		private void Cleanup(object sender, FormClosedEventArgs e)
		{
			_presenter.Cleanup();
		}

		private void ViewLoad(object sender, EventArgs e)
		{
			// Runs before SetupBindings, which reads the presenter's ReplicationJobTemplate when
			// filling the name and preseed boxes.
			_presenter.Initialize();

			// Limits the grid to the top band, so child collections of the host items are not
			// shown as nested rows.
			_selectTargetHostGrid.DisplayLayout.MaxBandDepth = 1;
			SetupBindings();
		}

		#endregion Events
        
        #region Public Methods

        public void SetPreseedValue(string value)
        {
            txtPreseed.Text = value;
        }

        public void SetTargetVmName(string name)
        {
            _txtVmName.Text = name;
        }

        /// <summary>
        /// Used together with the Valid/Invalid pair; EnableControls turns btnPreseed back on
        /// whatever the last validation result was.
        /// </summary>
        public void DisableControls()
        {
            _txtVmName.Enabled = false;
            _selectTargetHostGrid.Enabled = false;
            btnPreseed.Enabled = false;
        }

        public void EnableControls()
        {
            _txtVmName.Enabled = true;
            _selectTargetHostGrid.Enabled = true;
            btnPreseed.Enabled = true;

        }

        /// <summary>
        /// An invalid state blocks both choosing a preseed VM and advancing the wizard.
        /// </summary>
        public void InvalidSettings()
        {

            btnPreseed.Enabled = false;

            // only do this when we are inside a wizard
            if (_wizardContainer != null)
                _wizardContainer.NextEnabled = false;
        }

        public void ValidSettings()
        {
            btnPreseed.Enabled = true;

            // only do this when we are inside a wizard
            if(_wizardContainer != null)
                _wizardContainer.NextEnabled = true;
        }

        /// <summary>
        /// panelHideGrid and _groupBox1 are both fill-docked, so z-order alone decides which one
        /// covers the page.
        /// </summary>
        public void HideControls()
        {
            panelHideGrid.BringToFront();
        }

        public void ShowControls()
        {
            _groupBox1.BringToFront();
        }
        #endregion

        #region Delegates
        /// <summary>
        /// Matches GetVirtualMachines so WaitForm.Show can invoke it with an object[] of arguments.
        /// </summary>
        private delegate List<ReplPreseedListItem> DelegGetVirtualMachines(string hostName);

        #endregion
        #region Private methods
        /// <summary>
        /// Get the list of VirtualMachineNodeDTO's from the VirtualizationService service for a particular host
        /// </summary>
        /// <param name="hostName"></param>
        /// <returns></returns>
        private List<ReplPreseedListItem> GetVirtualMachines(string hostName)
        {
            // The host is resolved by name first and its VM list is then fetched for that node.
            HostSystemNodeDTO host =
                _workItem.InventoryService.GetHostSytemNodeByHostName(hostName);

            List<VirtualMachineNodeDTO> vms =
                _workItem.InventoryService.GetHostVirtualMachineVersions(host);
            List<ReplPreseedListItem> list = new List<ReplPreseedListItem>();
            if (vms.Count > 0)
            {
                foreach (VirtualMachineNodeDTO vm in vms)
                {
                    list.Add(new ReplPreseedListItem(vm));
                }
            }
            else
            {
                // When the host has no VMs, a single item named with the "no VMs" string is
                // returned so the dialog list is not empty.
                list.Add(new ReplPreseedListItem(new VirtualMachineNodeDTO() { Name = ixleVanCommonStrings.ReplicationJobNoVMs }));
            }
            return list;
        }

        private void bntPreseed_Click(object sender, EventArgs e)
        {
            // The host name comes from the first selected grid row.
            string hostName = ((ReplSelectTargetHostListItem) _selectTargetHostGrid.Selected.
                                                                  Rows [0].ListObject).HostName;
            // The lookup runs behind a wait form; the returned object is cast back with as, so a
            // result of any other type gives null.
            List<ReplPreseedListItem> vms =
                WaitForm.Show(ixleVanCommonStrings.ReplicationWizardGatherDisksMessage,
                              new DelegGetVirtualMachines(GetVirtualMachines),
                              new object[]{hostName}) as List<ReplPreseedListItem>;
            ReplPreseedView view = new ReplPreseedView(vms);
            DialogResult result = view.ShowDialog(this);
            // Cancelling the dialog leaves the current preseed choice untouched.
            if (result != DialogResult.OK)
                return;
            _presenter.SetPreseedVirtualMachine(view.VirtualMachineNodeDTO);
        }

		private void SetupBindings()
		{
            // Rebinding and column changes are batched between BeginUpdate and EndUpdate.
            _selectTargetHostGrid.BeginUpdate();
			_selectTargetHostGrid.DataSource = _workItem.TargetHostsListItems;
			// Clears the active row so that SetDefaults decides which host starts selected.
			_selectTargetHostGrid.ActiveRow = null;

            // With an empty host list, a one-string list carrying the no-hosts message is bound
            // instead, shown gray, without headers and with invisible row borders.
            if (_workItem.TargetHostsListItems.Count == 0)
            {
                var data = new List<string>();
                data.Add(ixleVanCommonStrings.ReplicationNoHosts);
                _selectTargetHostGrid.DataSource = data;
                
                _selectTargetHostGrid.DisplayLayout.Bands[0].ColHeadersVisible = false;

                _selectTargetHostGrid.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
                _selectTargetHostGrid.DisplayLayout.Appearance.ForeColor = Color.Gray;

                _selectTargetHostGrid.DisplayLayout.Bands[0].Override.RowAppearance.BorderColor = Color.
                                                                                                      Transparent;
            }
            else
            {
                // Headers come from the host item type; rows are sorted by HostName, and any child
                // band is hidden.
                _selectTargetHostGrid.ApplyColumnHeaders(typeof(ReplSelectTargetHostListItem), 0);
                _selectTargetHostGrid.DisplayLayout.Bands[0].Columns["HostName"].CellClickAction = CellClickAction.
                                                                                                        RowSelect;
                _selectTargetHostGrid.DisplayLayout.Bands[0].SortedColumns.Add ("HostName", false);
                if (_selectTargetHostGrid.DisplayLayout.Bands.Count > 1)
                    _selectTargetHostGrid.DisplayLayout.Bands[1].Hidden = true;
            }

            _selectTargetHostGrid.EndUpdate();
            // Rows exist only after DataBind, so column setup and SetDefaults follow it.
            _selectTargetHostGrid.DataBind();

            if (_workItem.TargetHostsListItems.Count > 0)
            {
                _selectTargetHostGrid.SetupColumn("HostImage", "", 2);
                _selectTargetHostGrid.SetupColumn("HostName", ixleVanCommonStrings.HostName, 3);
                _selectTargetHostGrid.SetupColumn("HostVersion", ixleVanCommonStrings.HostVersion, 4);
                SetDefaults();
            }      
               
            // Set whether or not hosts were found, so the placeholder list is revealed on the next
            // show as well.
            newDataLoaded = true;

            SetDefaultTargetVmName();


            txtPreseed.Text = _presenter.ReplicationJobTemplate.SeededVirtualMachineUuid;
        }
        public void SetDefaultTargetVmName()
        {
            try
            {
                // Only when the stored name equals the default template string is it formatted
                // with InventoryNodeName filling its placeholder; any other stored name is used
                // unchanged.
                _txtVmName.Text = _presenter.ReplicationJobTemplate.ReplicaTemplateName == ixleVanCommonStrings.DEFAULT_REPLICA_NAME_TEMPLATE ?
                                string.Format(_presenter.ReplicationJobTemplate.ReplicaTemplateName,
                                            _presenter.ReplicationJobTemplate.InventoryNodeName) : _presenter.ReplicationJobTemplate.ReplicaTemplateName;
            }
            catch (FormatException)
            {
                // A template with bad format placeholders falls back to the stored name, an
                // underscore and the localized Replicate word.
                _txtVmName.Text = _presenter.ReplicationJobTemplate.ReplicaTemplateName + "_" + ixleVanCommonStrings.Replicate;
            }
        }
        private void SetDefaults()
        {
            // Detached so that selecting a default row does not revalidate or clear the preseed
            // choice.
            _selectTargetHostGrid.AfterSelectChange -= _selectTargetHostGridAfterSelectChange; //Turn off events

            if (_selectTargetHostGrid.Rows.Count > 0)
            {
                ReplAdvancedWorkItem workItem = _workItem as ReplAdvancedWorkItem;
                // When editing, the row matching the existing job template is selected and the
                // current target host is recorded as the original one.
                if (workItem != null && workItem.IsInEditMode)
                {
                    foreach (UltraGridRow row in _selectTargetHostGrid.Rows)
                    {
                        if (((ReplSelectTargetHostListItem) row.ListObject).
                             IsMatch (_workItem.ReplicationJobTemplate) == true)
                        {
                            row.Activate();
                            row.Selected = true;
                            workItem.OriginalTargetHostSystemNodeDTO = workItem.TargetHostSystemNodeDTO;
                            break;
                        }
                    }
                }
                else
                {
                    // For a new job, the first row whose licensed features include EsxBackup is
                    // selected; if none has it, no row is selected here.
                    foreach (UltraGridRow row in _selectTargetHostGrid.Rows)
                    {
                        List<LicenseFeature> licensedFeatures = ((ReplSelectTargetHostListItem) row.ListObject).LicensedFeatures;
                        if (licensedFeatures != null)
                        {
                            LicenseFeature licResult = licensedFeatures.Find(x => x.Feature == FeatureTypes.EsxBackup);
                            if (licResult != null)
                            {
                                row.Activate();
                                row.Selected = true;
                                break;
                            }
                        }
                    }
                }

                // The preseed box is refilled from the template after the default row is chosen.
                SetPreseedValue(_workItem.ReplicationJobTemplate.SeededVirtualMachineUuid);

                // Reattached inside the row-count check, which holds whenever SetupBindings calls
                // this method.
                _selectTargetHostGrid.AfterSelectChange += _selectTargetHostGridAfterSelectChange; //Turn events back on
            }
        }

        /// <summary>
        /// Function to draw text and images in the select target host
        /// grid columns
        /// </summary>
        /// <param name="parent"></param>
        /// <returns></returns>
        public bool BeforeCreateChildElements(Infragistics.Win.UIElement parent)
        {
            // Only button elements in the HostLicenseImage column are handled: a credentials image
            // filling the area inside the border is added and true is returned; false is returned
            // for every other element.
            if(parent is ButtonUIElement)
            {
                UltraGridColumn column = 
                    parent.GetContext(typeof(UltraGridColumn)) as UltraGridColumn;

                if (column != null && column.Key == "HostLicenseImage")
                {
                    ImageUIElement element = new ImageUIElement(parent, Properties.Resources.Credentials12x12);
                    Rectangle rectangle = parent.RectInsideBorders;
                    element.Rect = rectangle;
                    parent.ChildElements.Add(element);

                    return true;
                }
            }
            return false;
        }
        

        #endregion


    }
	#endregion Class ReplTargetHostView
}
