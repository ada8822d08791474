/*
 * Presenter for the wizard page that shows host and VC connection information. It does no work of
 * its own. Each handler receives a global event-broker topic from the inventory tree and its
 * dialogs, and passes the event argument, or the data inside it, to one method on the view.
 * Because the view is reached through the base class field, it must be assigned before any of
 * these topics fire. The topics fall into three groups: requests to open the add or modify
 * dialogs, updates to a connection's status, and signals that mark the page's settings as valid or
 * invalid.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Common.DTO.Authorization.Vmware;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Client.StartupWizardModule.Common.Presenters
{
    public class HostAndVCInformationView_Presenter : WizardPagePresenter
    {
        #region Constructor

        [InjectionConstructor]
        public HostAndVCInformationView_Presenter([ServiceDependency] WorkItem workItem)
            : base(workItem)
        {
            _workItem.Items.Add(this);
        }
        #endregion

        #region Gets and Sets

        /// <summary>
        /// The getter uses an as-cast on the base field, so it returns null until a view of this
        /// interface type has been set, and the handlers below depend on it.
        /// </summary>
        internal IHostAndVCInformationView View
        {
            get { return _view as IHostAndVCInformationView; }
            set { _view = value; }
        }
        #endregion
        
        #region Event Subscriptions for Inventory Tree

        /// <summary>
        /// ThreadOption.UserInterface makes the event broker run the handler on the UI thread, so
        /// the view's controls may be touched even when the topic is fired from a background
        /// thread.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//ShowAddDialog", ThreadOption.UserInterface)]        
        public void ShowAddDialog(object sender,DataEventArgs<ConnectionTypes> e)
        {
            View.ShowAddDialog(e.Data);
        }

        /// <summary>
        /// The VC and host topics both call ShowModifyDialog with differently typed arguments, so
        /// the view chooses its overload from the DTO type.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//ShowVCModifyDialog", ThreadOption.UserInterface)] 
        public void ShowVcModifyDialog(object sender,ConnectionModifyEventArgs<InventoryNodeDTO> e)
        {
            View.ShowModifyDialog(e);
        }

        [EventSubscription("Global::ixleVan//Client//ShowHostModifyDialog", ThreadOption.UserInterface)] 
        public void ShowHostModifyDialog(object sender, ConnectionModifyEventArgs<HostConnectionDTO> e)
        {
             View.ShowModifyDialog(e);
        }


        [EventSubscription("Global::ixleVan//Client//ModifyVCConnectionStatus", ThreadOption.UserInterface)] 
        public void ModifyVCConnectionStatus(object sender, ConnectionModifyEventArgs<InventoryNodeDTO> e)
        {
            View.ModifyVCConnectionStatus(e);
        }

        [EventSubscription("Global::ixleVan//Client//ModifyHostConnectionStatus", ThreadOption.UserInterface)] 
        public void ModifyHostConnectionStatus(object sender,ConnectionModifyEventArgs<HostConnectionDTO> e)
        {
            View.ModifyHostConnectionStatus(e);
        }

        /// <summary>
        /// Only the string data is passed on; the sender is not used.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//ShowHostsLoadingWaitImage",ThreadOption.UserInterface)]
        public void ShowHostsLoadingWaitImage(object sender, DataEventArgs<string> e)
        {
            View.ShowHostsLoadingWaitImage(e.Data);
        }

        /// <summary>
        /// This is the only topic that sets the page to invalid; the handlers below set it back to
        /// valid.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//InValidateControls", ThreadOption.UserInterface)]
        public void InValidateControls(object sender, EventArgs e)
        {
            View.InvalidSettings();
        }

        [EventSubscription("Global::ixleVan//Client//ShowProcessComplete",ThreadOption.UserInterface)] 
        public void ShowProcessComplete (object sender,EventArgs e)
        {
            View.ValidSettings();
        }
        #endregion

        /// <summary>
        /// Both this topic and ShowProcessComplete call ValidSettings, so either one is enough to
        /// make the page valid again.
        /// </summary>
        [EventSubscription("Global::ixleVan//Client//InventoryTreeLoadCompleted",ThreadOption.UserInterface)] 
        public void InventoryTreeLoadCompletedHandler(object sender, EventArgs e)
        {
            View.ValidSettings();
        }
    }
}
