/*
 * Presenter for the wizard's e-mail address page. It registers itself in its work item and holds
 * the page view in the base class field. When the page asks it to save, it raises a globally
 * published event, so the mail server data is stored by whichever code subscribes to that topic.
 */
using System;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common.Interfaces;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common;
using Microsoft.Practices.ObjectBuilder;

namespace Zalvitec.ixleVan.Client.StartupWizardModule.Common.Presenters
{
    public class EmailAddressView_Presenter : WizardPagePresenter
    {
        /// <summary>
        /// Global scope delivers this to subscribers of the topic in any work item; the topic
        /// string must match the subscriber's exactly.
        /// </summary>
        [EventPublication("SaveMailServerData", PublicationScope.Global)]
        public event EventHandler<EventArgs> SaveMailServerData;

        #region Constructor

        [InjectionConstructor]
        public EmailAddressView_Presenter([ServiceDependency] WorkItem workItem)
            : base(workItem)
        {
            _workItem.Items.Add(this);
        }

        #endregion
        
        #region Gets and Sets
        internal IEmailAddressView View
        {
            set { _view = value; }
        }

        #endregion

        public void InitializeView()
        {
           
        }

        public void OnSaveMailServerInfo()
        {
            // The event field is null when nothing is subscribed; this check skips raising it in
            // that case.
            if (SaveMailServerData != null)
                SaveMailServerData(this, new EventArgs());
        }
    }
}
