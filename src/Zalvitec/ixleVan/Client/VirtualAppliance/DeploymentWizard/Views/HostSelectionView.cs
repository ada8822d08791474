/*
 * Wizard page where the user picks a host for a virtual appliance in a shared inventory tree, and
 * picks a host or cluster association with two radio buttons. The injected presenter gets this
 * view as its View and is asked to validate the association. The view reads the presenter's
 * HostSelectionValid and DeploymentDTO to toggle the wizard's Next button and to reselect the
 * saved host. Each time the page is shown, a wait form runs the layout and tree setup on the UI
 * thread. The tree is filtered to root, datacenter, cluster and host nodes, and this filter is
 * reapplied whenever a tree-load event arrives.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using Infragistics.Win.UltraWinTree;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using System.Windows.Forms;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Client.VirtualAppliance.Properties;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Constants;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Interfaces;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Presenters;
using Zalvitec.Windows.Forms.Wizard;
using ClusterComputeResourceNodeDTO = Zalvitec.ixleVan.Facade.DTO.ClusterComputeResourceNodeDTO;
using DatacenterNodeDTO = Zalvitec.ixleVan.Facade.DTO.DatacenterNodeDTO;
using HostSystemNodeDTO = Zalvitec.ixleVan.Facade.DTO.HostSystemNodeDTO;
using VirtualCenterRootNodeDTO = Zalvitec.ixleVan.Facade.DTO.VirtualCenterRootNodeDTO;
using Zalvitec.ixleVan.Client.InventoryModule.Views;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Client.Common.UIItems;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.Windows.Forms.Dialogs;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Views
{
	[SmartPart]
	public partial class HostSelectionView : WizardPage, IHostSelectionView
	{
		private HostSelectionPresenter _presenter;
		private Wizard _wizardContainer;
		private WorkItem rootWorkItem;
		/// <summary>
		/// Mirrors rbtnVAHost.Checked; written only by UpdateVaAssociationView and returned by
		/// GetVaOnHost.
		/// </summary>
		public bool IsVAonHostSelected;
		/// <summary>
		/// Once true, later shows skip the resizing and tree setup and only reselect the saved host
		/// and recheck validity.
		/// </summary>
		private bool posReset = false;

		#region construction

		/// <summary>
		/// The presenter must be injected before Load, because the Load handler calls
		/// UpdateVaAssociationView, which uses _presenter.
		/// </summary>
		[CreateNew]
		public HostSelectionPresenter Presenter
		{
			set
			{
				_presenter = value;
				_presenter.View = this;
			}
		}
		[ServiceDependency]
		public WorkItem WorkItem
		{
			private get; set;
		}
		[ServiceDependency]
		public WorkItem RootWorkItem
		{
			set { rootWorkItem = value; }
		}
		/// <summary>
		/// Looked up lazily and cached. If the workspace is not a Wizard, the value stays null and
		/// ValidSettings and InvalidSettings do nothing.
		/// </summary>
		internal Wizard WizardContainer
		{
			get
			{
				if (_wizardContainer == null)
				{
					_wizardContainer = rootWorkItem.Workspaces[
						DeploymentWizard.Constants.WorkSpaceNames.MAIN_SHELL_WORKSPACE] as
					                   Wizard;
				}
				return _wizardContainer;
			}
		}
		public HostSelectionView()
		{
			InitializeComponent();
			// Runs after InitializeComponent so the localized text replaces the designer text.
			LocalizeStrings();
			ShowFromBack += ShowView;
			ShowFromNext += ShowView;
			CloseFromNext += CloseView;
			CloseFromBack += CloseView;
			Load += HostSelectionView_Load;
		}

		void HostSelectionView_Load(object sender, EventArgs e)
		{
			rbtnVAHost.Checked = true;
			UpdateVaAssociationView();
			// Places the help icon 5 pixels right of the auto-sized, localized radio button. For
			// example, X=6 and width 228 give an icon X of 239.
			helpIconCluster.Location = new Point(rbtnVACluster.Location.X + rbtnVACluster.Size.Width + 5, rbtnVACluster.Location.Y);
		}
		#endregion

		#region Event Handling

		private void CheckForInventorySelection()
		{
			VADeploymentDTO dto = _presenter.DeploymentDTO;
			if (dto != null && dto.SelectedHostNodeDTO != null)
			{
				// Matches the node by reference ID and connection name, so returning to the page
				// shows the earlier choice.
				GetInventoryTree().SelectNode(dto.SelectedHostNodeDTO.VirtualizationObjectRefID, dto.SelectedHostNodeDTO.ConnectionName);
			}
		}
		private void HideNodes(VAInventoryTree invTree)
		{
			foreach (UltraTreeNode node in invTree.UITree.Nodes)
			{
				HideVMInTree(node);
			}
		}

		private void ShowView(object sender, EventArgs e)
		{
			// The page stays hidden until the setup in the callback finishes.
			this.Visible = false;

			// The callback touches controls, so it is marshalled to the UI thread with Invoke.
			WaitForm.Show(ixleVanCommonStrings.PleaseWaitUntilLoadingCompletes, () => this.Invoke((MethodInvoker)(() =>
			{
				if (!posReset)
				{
					// With the designer sizes this gives 549 - 306 - 12 = 231 for the tree box,
					// and 391 - 277 - 32 = 82 for the description height.
					grpBoxVAHostSelection.Width = groupBox.Width - groupBoxSelection.Width - 12;
					gbDesc.Height = groupBox.Height - gbDesc.Top - 32;
					posReset = true;
					VAInventoryTree invTree = GetInventoryTree();
					Application.DoEvents();
					// Alarms mode is switched back to Default before the filter runs.
					if (invTree.Presenter.DisplayMode == InventoryViewModeType.Alarms)
					{
						invTree.Presenter.ChangeDisplayMode(InventoryViewModeType.Default);
					}

					// The tree is filtered before the workspace shows it, so hidden node types
					// never appear.
					HideNodes(invTree);
					Application.DoEvents();
					//Now load the updated tree
					inventoryListWorkspace.Show(invTree);
					Application.DoEvents();
				}
				CheckForInventorySelection();
				Application.DoEvents();
				UpdateViewSettings();
				Visible = true;
			})));

		}

		private void CloseView(object sender, PageEventArgs e)
		{
			// Leaving the page in either direction resets the presenter and leaves Next enabled.
			_presenter.Initialize();
			ValidSettings();
		}


		/// <summary>
		/// Runs on the UI thread when the tree finishes loading. It clears the selection and the
		/// error text, and filters the loaded nodes again.
		/// </summary>
		[EventSubscription("Global::ixleVan//Client//InventoryTreeLoadCompleted", ThreadOption.UserInterface)]
		public void InventoryRefreshBeginEvent(object sender, EventArgs e)
		{
			VAInventoryTree invTree = GetInventoryTree();
			((UltraTree)invTree.treeInventory).SelectedNodes.Clear();
			HideNodes(invTree);
			lblErrorInfo.Text = string.Empty;
		}


		private void RbtnVaHostCheckedChanged(object sender, EventArgs e)
		{
			UpdateVaAssociationView();
		}
		#endregion
		#region Methods
		private VAInventoryTree GetInventoryTree()
		{
			// The tree is stored in the WorkItem under one name, so every show and event works on
			// the same instance.
			var inventoryTreeSmartPart
				= WorkItem.Items.Get<VAInventoryTree>(
					SmartPartNames.VAD_INVENTORY_TREE);
			
			if (inventoryTreeSmartPart == null)
			{
				inventoryTreeSmartPart = WorkItem.Items.AddNew<VAInventoryTree>(SmartPartNames.VAD_INVENTORY_TREE);
			}
			return inventoryTreeSmartPart;

		}
		//string to localize:
		private void LocalizeStrings()
		{
			this.AccessibleName = Localization.Properties.ixleVanCommonStrings.VADHostSelectionTitle;
			this.AccessibleDescription = Localization.Properties.ixleVanCommonStrings.VADHostSelectionDescription;
			rbtnVAHost.Text = Localization.Properties.ixleVanCommonStrings.VADVAOnHost;
			rbtnVACluster.Text = Localization.Properties.ixleVanCommonStrings.VADVAOnCluster;
			lblChoiceHelp.Text = string.Empty;
			lblLicenseInfo.Text = string.Empty;
			gbDesc.Text = Localization.Properties.ixleVanCommonStrings.Description;
			grpBoxVAHostSelection.Text = Localization.Properties.ixleVanCommonStrings.VADVAHostSelection;
			groupBoxVAAssociation.Text = Localization.Properties.ixleVanCommonStrings.VADVAAssociation;
		}
		private void HideVMInTree(UltraTreeNode inventorynode)
		{
			// A node whose Tag is not an InventoryNodeItem keeps its visibility, but its children
			// are still visited.
			if (inventorynode.Tag != null && inventorynode.Tag is InventoryNodeItem)
			{
				if (((InventoryNodeItem)inventorynode.Tag).NodeDTO is ClusterComputeResourceNodeDTO ||
					((InventoryNodeItem)inventorynode.Tag).NodeDTO is DatacenterNodeDTO ||
					((InventoryNodeItem)inventorynode.Tag).NodeDTO is HostSystemNodeDTO ||
					((InventoryNodeItem)inventorynode.Tag).NodeDTO is VirtualCenterRootNodeDTO)
				{
					inventorynode.Visible = true;
				}
				else
				{
					inventorynode.Visible = false;
				}
			}
			// Called for every node in this depth-first walk, so the UI keeps processing messages
			// on large trees.
			Application.DoEvents();
			foreach (UltraTreeNode node in inventorynode.Nodes)
			{
				HideVMInTree(node);
			}
		}
		private void UpdateVaAssociationView()
		{
			IsVAonHostSelected = rbtnVAHost.Checked;
			if (IsVAonHostSelected)
			{
				lblChoiceHelp.Text = Localization.Properties.ixleVanCommonStrings.VADHostCheckedHelp;
			}
			else
			{
				lblChoiceHelp.Text = Localization.Properties.ixleVanCommonStrings.VADClusterCheckHelp;
			}
			// The presenter revalidates whenever the association changes.
			_presenter.ValidateVaAssociationSelection();
		}
		#endregion

		#region IHostSelectionView Members

		/// <summary>
		/// Update the Label for error information
		/// </summary>
		/// <param name="error"></param>
		public void SetLabelErrorText(string error)
		{
			lblErrorInfo.Text = string.Empty;
			lblErrorInfo.Text = error;
			// Repaints at once, without waiting for the message loop.
			Refresh();
		}
		public void SetLicenseInfo(string info)
		{
			lblLicenseInfo.Text = string.Empty;
			lblLicenseInfo.Text = info;
			Refresh();
		}
		/// <summary>
		/// Update the NextEnable button.
		/// </summary>
		public void UpdateViewSettings()
		{
			// Next is enabled only while the presenter reports a valid host selection.
			if (_presenter.HostSelectionValid)
				ValidSettings();
			else
				InvalidSettings();
		}
		/// <summary>
		/// Invalid View when the input is not valid
		/// </summary>
		public void InvalidSettings()
		{
			if (WizardContainer != null) WizardContainer.NextEnabled = false;
		}
		/// <summary>
		/// Valid View when the input is valid.
		/// </summary>
		public void ValidSettings()
		{
			if (WizardContainer != null) WizardContainer.NextEnabled = true;
		}
		public bool GetVaOnHost()
		{
			return IsVAonHostSelected;
		}
		#endregion

		private void helpIconCluster_Click(object sender, EventArgs e)
		{
			// Opens the help topic for the cluster association option.
			System.Windows.Forms.Help.ShowHelp(this, HelpFile.HelpFileName, HelpNavigator.TopicId, HelpFile.IDH_VA_CLUSTER_ASSOCIATION);
		}
	}
}
