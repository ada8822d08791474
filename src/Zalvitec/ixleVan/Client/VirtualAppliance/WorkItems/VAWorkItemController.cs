/*
 * Wires the appliance configuration screen into the client. Command handlers and event
 * subscriptions open the configuration view, the add and edit dialogs and the deployment
 * configuration dialog, and they add appliance nodes to the options tree. Each path gets the
 * configuration view through one lookup that creates it once per work item under a fixed ID. Each
 * dialog runs in a child work item created for that request and disposed when the dialog closes,
 * and most results go to the configuration view's presenter. ConfigDtos must be set before the
 * edit command fires, because the edit handler passes it on and then clears it.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.VirtualAppliance.UserControls;
using Zalvitec.ixleVan.Client.VirtualAppliance.DeploymentWizard;
using Zalvitec.ixleVan.Client.Common.CustomUIExtentionSites;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using System;
using Zalvitec.ixleVan.Client.VirtualAppliance.Presenters;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Client.VirtualAppliance.Properties;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Constants;
using CommandNames = Zalvitec.ixleVan.Client.VirtualAppliance.Common.CommandNames;

namespace Zalvitec.ixleVan.Client.VirtualAppliance.WorkItems
{
    public class VAWorkItemController : WorkItemController
    {

        [ServiceDependency]
        public IConfigurationOptionsProvider ConfigOptionsService { get; set; }

        /// <summary>
        /// Injected service that is asked about large-memory support before the deployment
        /// configuration dialog opens.
        /// </summary>
        [ServiceDependency]
        public Zalvitec.ixleVan.Facade.Interfaces.Providers.IVirtualApplianceProvider VAProvider { get; set; }

        /// <summary>
        /// Configurations handed to the edit dialog; they are set before the edit command fires and
        /// reset to null after each edit.
        /// </summary>
        public List<VirtualApplianceConfigDTO> ConfigDtos { get; set; }

        public override void Run()
        {
        }

        /// <summary>
        /// Shows the shared configuration view in the given workspace with its header control
        /// hidden.
        /// </summary>
        public void Show(IWorkspace parentWorkSpace)
        {
            VAConfigurationView view = GetVirtualApplianceConfiguration();
            (view.ViewHeader as Control).Visible = false;
            parentWorkSpace.Show(view);
        }

        /// <summary>
        /// Returns the SmartPart stored as "VirtualApplianceView" and adds it on the first call, so
        /// Show and every handler work with the same instance.
        /// </summary>
        private VAConfigurationView GetVirtualApplianceConfiguration()
        {
            VAConfigurationView view = WorkItem.SmartParts.Get<VAConfigurationView>("VirtualApplianceView");

            return view ?? WorkItem.SmartParts.AddNew<VAConfigurationView>("VirtualApplianceView");
        }

        /// <summary>
        /// Shows the configuration view in the work item's "detailsWorkspace"; this path does not
        /// change the header's visibility.
        /// </summary>
        [CommandHandler("ShowVAConfiguration")]
        public void VAConfigurationHandler(object sender, EventArgs e)
        {
            VAConfigurationView vaConfig = GetVirtualApplianceConfiguration();
            WorkItem.Workspaces["detailsWorkspace"].Show(vaConfig);
        }

        [CommandHandler(CommandNames.SHOW_ADDVAVIEW)]
        public void AddVAHandler(object sender, EventArgs e)
        {
            // A new child work item hosts the add dialog. The using block disposes it after the
            // modal ShowDialog returns, and the dialog's result goes to the configuration
            // presenter.
            using (ControlledWorkItem<VAAddWorkItemController> controller = WorkItem.WorkItems.AddNew<ControlledWorkItem<VAAddWorkItemController>>())
            {
                VAConfigurationView vaConfig = GetVirtualApplianceConfiguration();
                vaConfig.Presenter.DialogResults(controller.Controller.ShowDialog());
            }
        }

        [CommandHandler(CommandNames.SHOW_EDITVAVIEW)]
        public void EditVAHandler(object sender, EventArgs e)
        {
            using (ControlledWorkItem<VAPropertiesWorkItemController> controller = WorkItem.WorkItems.AddNew<ControlledWorkItem<VAPropertiesWorkItemController>>())
            {
                try
                {
                    // Both settings must be in place before ShowDialog so the properties dialog
                    // opens with buttons and with the current configurations.
                    controller.Controller.ShowDialogButtons = true;
                    controller.Controller.ConfigDtos = ConfigDtos;
                    VAConfigurationView vaConfig = GetVirtualApplianceConfiguration();
                    vaConfig.Presenter.DialogResults(controller.Controller.ShowDialog());
                }
                finally
                {
                    // Clearing in finally resets the list even when the dialog throws, so a later
                    // edit cannot pick up stale configurations.
                    ConfigDtos = null;
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread when the global configure event publishes a deployment DTO, and
        /// opens the deployment configuration dialog in edit mode for that appliance.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//ConfigureVirtualApplianceEvent", ThreadOption.UserInterface)]
        public void ConfigureVirtualAppliance(object sender, Microsoft.Practices.CompositeUI.Utility.DataEventArgs<VADeploymentDTO> vaNode)
        {
            using (ControlledWorkItem<VADConfigurationWorkItemController> controller = WorkItem.WorkItems.AddNew<ControlledWorkItem<VADConfigurationWorkItemController>>())
            {
                controller.Controller.ShowDialogButtons = true;
                var args = new VADeploymentInputArgs(vaNode.Data, Zalvitec.ixleVan.Client.Common.AddEditMode.Edit);
                // Large-memory support is asked from the provider for this appliance before the
                // dialog opens, so the dialog receives it as part of its input.
                args.VASupportsLargeMemory = VAProvider.VaSupportsLargeMemory(vaNode.Data);
                controller.Controller.ShowDialog(args);
            }
        }

        [EventSubscription("AddVANodesToOptionsTreeJob", ThreadOption.UserInterface)]
        public void AddVANodesToOptionsTree(object sender, Microsoft.Practices.CompositeUI.Utility.DataEventArgs<string> e)
        {
            // Builds a configuration group with one child node; both nodes are bound to the
            // ShowVAConfiguration command, which VAConfigurationHandler handles.
            OptionsTreeGroup virtualAppliance = new OptionsTreeGroup(WorkItem,
            NodeNames.VA_CONFIGURATION,
            "ShowVAConfiguration", 4, null);

            virtualAppliance.AddChild(new OptionsTreeGroup(this.WorkItem,
                NodeNames.CONFIGURATION, "ShowVAConfiguration", 1, Properties.Resources.VA16x16));

            // The event data names the parent work item's UI extension site that receives the
            // group.
            WorkItem.Parent.UIExtensionSites[e.Data].Add(virtualAppliance);
        }


    }
}
