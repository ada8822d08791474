using System;
using Infragistics.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.Utility;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.VirtualAppliance.WorkItems;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.VirtualAppliance
{
	public class ModuleController : WorkItemController
	{
        [EventPublication("AddVANodesToOptionsTreeJob", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<string>> AddVANodesToOptionsTree; 

		public override void Run()
		{
			ExtendUI();
		}

		private void ExtendUI()
		{
		}

		[EventSubscription("AddConfigOptionsWorkItem")]
		public void OnAddingOptionsWorkItem(object sender, WorkItemEventArgs e)
		{
            e.ParentWorkItem.WorkItems.AddNew< ControlledWorkItem<VAWorkItemController>>();
            if (AddVANodesToOptionsTree != null)
            {
                AddVANodesToOptionsTree(this, new DataEventArgs<string>(UIExtensionSiteNames.CONFIG_OPTIONS_TREE));
            }

		}//OnAddingOptionsWorkItem

		// The deployment wizard's launcher (missing in the first commit): the inventory and the options page publish the
		// appliance to deploy; the wizard's work item reads it from the root work item's state and opens its shell.
		[EventSubscription("Global::ixleVan//Client/LaunchVADeploymentEvent", ThreadOption.UserInterface)]
		public void OnLaunchVADeployment(object sender, DataEventArgs<Zalvitec.ixleVan.Facade.DTO.VADeploymentDTO> e)
		{
			WorkItem.RootWorkItem.State["DeploymentInitDTO"] = e.Data;
			using (var wizard = WorkItem.WorkItems.AddNew<DeploymentWizard.VADeploymentWizardWorkItem>())
			{
				wizard.Run();
				wizard.Items.Get<DeploymentWizard.VADeploymentShellView>(WorkspaceNames.VADeploymentWizardModuleSpace).ShowDialog(System.Windows.Forms.Form.ActiveForm);
			}
		}
	}
}
