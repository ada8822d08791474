using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.UIElements;
using Microsoft.Practices.CompositeUI.Utility;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.CustomUIExtentionSites;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Views;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;

namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.WorkItems
{
    /// <summary>
    /// Work Item Controller that deals with the Options/Configuration section for vR
    /// </summary>
    public class OptionsWorkItemController : WorkItemController
    {
        
        /// <summary>
        /// Options Dialog that we are going to create
        /// </summary>
        private OptionsBaseForm _baseForm = null;

        /// <summary>
        /// Event that will notify all other modules that the options menu/toolbar has been created
        /// </summary>
        [EventPublication("AddConfigOptionsWorkItem", PublicationScope.Global)]
        public event EventHandler<WorkItemEventArgs> AddingOptionsWorkItem;
        
        /// <summary>
        /// Config Options Service that will be used for connecting to the service
        /// </summary>
        [ServiceDependency]
        public IConfigurationOptionsProvider ConfigOptionsService
        {
            get; 
            set;
        }
         
        /// <summary>
        /// Default run method that gets executed when the workspace is created
        /// </summary>
        public override void Run()
        {
            // Create the form and register it
            _baseForm = WorkItem.SmartParts.AddNew<OptionsBaseForm>();
            // Needs the form created above. Its workspace is registered on the root work item as
            // "detailsWorkspace", so other work items can find it by that name.
            WorkItem.RootWorkItem.Workspaces.Add(_baseForm.Workspace, "detailsWorkspace");

            // Register an extension site for our menus, etc.
            WorkItem.UIExtensionSites.RegisterSite(UIExtensionSiteNames.CONFIG_OPTIONS_TREE, new OptionsTreeUIAdapter(_baseForm.OptionsTree));
            // Raised last because subscribers add their nodes through the CONFIG_OPTIONS_TREE
            // site, which must already be registered.
            OnAddingOptionsWorkItem(new WorkItemEventArgs(WorkItem));
        }        
        
        /// <summary>
        /// Method that happens when the user clicks a node in the tree.
        /// </summary>
        /// <param name="selectedNode">Node that has been selected</param>
        public void OnNodeSelected(OptionsTreeGroup selectedNode)
        {
            // The command is looked up in the node's own work item, so the module that added the
            // node handles its selection.
            selectedNode.OwnerWorkItem.Commands[selectedNode.NodeCommand].Execute();
        }
        #region Protected Methods

        /// <summary>
        /// Raises Event that states that this Work Item has been setup.
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected void OnAddingOptionsWorkItem(WorkItemEventArgs e)
        {
            // The event is null when no module has subscribed.
            if (AddingOptionsWorkItem != null)
            {
                AddingOptionsWorkItem(this, e);
            }
        }

        #endregion

        #region Command Handlers
        
        /// <summary>
        /// Command Handler for when the user wants to launch the options dialog
        /// </summary>
        /// <param name="sender">Who sent the event</param>
        /// <param name="e">Event arguments</param>
        [CommandHandler("ShowConfigOptionsDialog")]
        public void LaunchOptionsDialogHandler(object sender, EventArgs e)
        {
            // _baseForm is set only in Run, so Run must have executed first. ShowDialog blocks
            // until the dialog closes.
            if (_baseForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // Only an OK result saves the options; any other result skips the save.
                ConfigOptionsService.SaveConfigOptionsToDB();
            }    
        }

        #endregion

        #region Event Subscriptions

        /// <summary>
        /// Event Handler that happens when the main form tells the Options workitem controller to
        /// show a specific page as if the user has launched the option dialog with the goto attribute.
        /// </summary>
        /// <param name="sender">Who sent the event</param>
        /// <param name="e">Event Arguments</param>
        [EventSubscription("Global::ixleVan//GotoConfigOptionsView", ThreadOption.UserInterface)]
        public void DisplaySpecificOptionsPage(object sender, DataEventArgs<string> e)
        {
            // Set before showing because ShowDialog blocks. The subscription runs on the UI
            // thread, which the modal dialog needs.
            _baseForm.NodeToSelect = e.Data;
            LaunchOptionsDialogHandler(sender, e);
            
        }
        #endregion
    }
}
