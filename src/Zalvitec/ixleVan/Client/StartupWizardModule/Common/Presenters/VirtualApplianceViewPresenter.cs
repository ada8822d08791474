/*
 * Presenter for the wizard's virtual appliance configuration page. When the view asks it to save,
 * it raises a globally published event, so the options are saved by whichever code subscribes to
 * that topic.
 */
using System;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common.Interfaces;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;

namespace Zalvitec.ixleVan.Client.StartupWizardModule.Common.Presenters
{
    public class VirtualApplianceView_Presenter : WizardPagePresenter
    {
        #region Event Publications
        /// <summary>
        /// Subscribers bind to the topic string SaveConfigOptionsData, not to the event's member
        /// name, so only the string has to match.
        /// </summary>
        [EventPublication("SaveConfigOptionsData", PublicationScope.Global)]
        public event EventHandler<EventArgs> SaveConfigForLinixFLR;

        #endregion

        #region Constructor

        [InjectionConstructor]
        public VirtualApplianceView_Presenter([ServiceDependency] WorkItem workItem)
            : base(workItem)
        {
            _workItem.Items.Add(this);
        }
        #endregion

        #region Gets and Sets
        internal IVirtualApplianceView View
        {
            get { return _view as IVirtualApplianceView; }
            set { _view = value; }
        }

        #endregion

        public void OnSaveConfigForLinixFLR()
        {
            // The event field is null when nothing subscribed, so this check skips raising it
            // then.
            if (SaveConfigForLinixFLR != null)
                SaveConfigForLinixFLR(this, new EventArgs());
        }

    }
}
