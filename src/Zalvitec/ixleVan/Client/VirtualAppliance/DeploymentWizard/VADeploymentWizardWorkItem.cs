using System.Diagnostics.CodeAnalysis;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Zalvitec.Windows.Forms.Workspaces;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Constants;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard.Views;
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard
{
	/// <summary>
	/// Manages the lifecycle of our VA module. 
	/// This is the class where we defined how our module should be initiated and what component
	/// to load first.
	/// </summary>
	[SuppressMessage("Microsoft.Globalization", "CA1303:DoNotPassLiteralsAsLocalizedParameters",
		MessageId = "Infragistics.Win.UltraWinGrid.UltraCombo.SetDataBinding(System.Object,System.String)",
		Justification = "This is fine")]
	[SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults",
		MessageId = "Infragistics.Win.UltraWinGrid.UltraCombo.DisplayLayout",
		Justification = "It's legacy code, has worked to now without issue. We want to see it broken if it would ever cease to work.")]
	internal class VADeploymentWizardWorkItem : WorkItem, IWizardWorkItem
	{
		// Holds our object that describes the settings we should use to configur our deployment
		public VADeploymentDTO DeploymentDTO { get; set; }

		/// <summary>
		/// Initialization work, mostly controling how the work item is kicked off
		/// </summary>
		protected override void OnRunStarted ()
		{
			// Assume defaults and sets up our work item accordingly
			base.OnRunStarted ();

			// Seek ourselves out and make sure everything has been initiated
			VADeploymentShellView shell = Items.Get<VADeploymentShellView>
				(WorkspaceNames.VADeploymentWizardModuleSpace);
			DeploymentDTO = RootWorkItem.State["DeploymentInitDTO"] as VADeploymentDTO;

			// Kick off our window 
			if (shell == null)
			{
				Items.AddNew<VADeploymentShellView> (WorkspaceNames.VADeploymentWizardModuleSpace);
			}
		}

		/// <summary>
		/// Removes all registered smart parts from our work item and associated shell
		/// </summary>
		public void RemoveSmartParts ()
		{
			WizardWorkSpace shell = Workspaces[WorkSpaceNames.MAIN_SHELL_WORKSPACE] as WizardWorkSpace;
			if (shell == null)
			{
				throw new System.NullReferenceException ("Wizard Workspace is NULL; aborting.");
			}

			// Close our individual smart parts
			object continuationView = SmartParts.Get (SmartPartNames.VAD_INTRO_VIEW);
			if (shell.SmartParts.Contains (continuationView))
			{
				shell.Close (continuationView);
			}
            
			continuationView = SmartParts.Get (SmartPartNames.VAD_DOWNLOAD_VIEW);
			if (shell.SmartParts.Contains (continuationView))
			{
				shell.Close (continuationView);
			}

			continuationView = SmartParts.Get (SmartPartNames.VAD_HOSTSELECTION_VIEW);
			if (shell.SmartParts.Contains (continuationView))
			{
				shell.Close (continuationView);
			}
            
			continuationView = SmartParts.Get (SmartPartNames.VAD_OPTIONSSELECTION_VIEW);
			if (shell.SmartParts.Contains (continuationView))
			{
				shell.Close (continuationView);
			}

			continuationView = SmartParts.Get (SmartPartNames.VAD_IPCONFIG_VIEW);
			if (shell.SmartParts.Contains (continuationView))
			{
				shell.Close (continuationView);
			}

			continuationView = SmartParts.Get (SmartPartNames.VAD_CONFIRMATION_VIEW);
			if (shell.SmartParts.Contains (continuationView))
			{
				shell.Close (continuationView);
			}
		}

		/// <summary>
		/// This method initializeds the wizard, sets up the views, etc
		/// </summary>
		public void AddSmartParts ()
		{
			WizardWorkSpace shell = Workspaces[WorkSpaceNames.MAIN_SHELL_WORKSPACE] as WizardWorkSpace;
			if (shell == null)
			{
				throw new System.NullReferenceException ("Wizard Workspace is NULL; aborting.");
			}

			// Create our Start state
			WizardSmartPartInfo startPosition = new WizardSmartPartInfo {Position = WizardPagePosition.Start};

			// Create the start position view
			IntroView startView;
			if (SmartParts.Contains (SmartPartNames.VAD_INTRO_VIEW))
			{
				startView = SmartParts.Get(SmartPartNames.VAD_INTRO_VIEW) as IntroView;
			}
			else
			{
				startView = this.SmartParts.AddNew<IntroView> (SmartPartNames.VAD_INTRO_VIEW);
			}
			startView.HideFinishButton = true;
            
			// Present our VA selection view
			VASelectionView continuationView;
			if (SmartParts.Contains (SmartPartNames.VAD_DOWNLOAD_VIEW))
			{
				continuationView =
					SmartParts.Get(SmartPartNames.VAD_DOWNLOAD_VIEW) as
					VASelectionView;
			}
			else
			{
				continuationView = SmartParts.AddNew<VASelectionView> (SmartPartNames.VAD_DOWNLOAD_VIEW);
			}

			// Choose the compute resource (Host or Cluster)
			HostSelectionView hostSelectionView;
			if (SmartParts.Contains (SmartPartNames.VAD_HOSTSELECTION_VIEW))
			{
				hostSelectionView =
					SmartParts.Get(SmartPartNames.VAD_HOSTSELECTION_VIEW) as
					HostSelectionView;
			}
			else
			{
				hostSelectionView = SmartParts.AddNew<HostSelectionView> (SmartPartNames.VAD_HOSTSELECTION_VIEW);
			}

			// Options selection view
			SelectOptionsView optionsView;
			if (SmartParts.Contains (SmartPartNames.VAD_OPTIONSSELECTION_VIEW))
			{
				optionsView =
					SmartParts.Get (SmartPartNames.VAD_OPTIONSSELECTION_VIEW) as
					SelectOptionsView;
			}
			else
			{
				optionsView = SmartParts.AddNew<SelectOptionsView> (SmartPartNames.VAD_OPTIONSSELECTION_VIEW);
			}

			// IP Configuration View 
			IPConfigView configIpView;
			if (SmartParts.Contains (SmartPartNames.VAD_IPCONFIG_VIEW))
			{
				configIpView =
					SmartParts.Get (SmartPartNames.VAD_IPCONFIG_VIEW) as IPConfigView;
			}
			else
			{
				configIpView = SmartParts.AddNew<IPConfigView> (SmartPartNames.VAD_IPCONFIG_VIEW);
			}

			// Confirmation/Final page
			ConfirmationView endView;
			if (SmartParts.Contains (SmartPartNames.VAD_CONFIRMATION_VIEW))
			{
				endView = SmartParts.Get(SmartPartNames.VAD_CONFIRMATION_VIEW) as ConfirmationView;
			}
			else
			{
				endView = this.SmartParts.AddNew<ConfirmationView> (SmartPartNames.VAD_CONFIRMATION_VIEW);
			}

			// Add our smartparts/screens to the wizard
			shell.Show (endView, startPosition);
			shell.Show(configIpView, startPosition);
			shell.Show (optionsView, startPosition);
			shell.Show (hostSelectionView, startPosition);
			shell.Show (continuationView, startPosition);
			shell.Show (startView, startPosition);

			shell.CurrentPageIndex = 0;
		}
	}
}
