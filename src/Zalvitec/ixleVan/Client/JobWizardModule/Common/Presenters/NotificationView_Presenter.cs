/*
 * Presents the wizard's notification page. SetupNotificationList rebuilds the job template's
 * notification recipients from the address book work item's selection, or empties the list when
 * email is turned off.
 */
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.WorkItems;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Constants;
using Zalvitec.ixleVan.Client.JobWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Jobs;


namespace Zalvitec.ixleVan.Client.JobWizardModule.Common.Presenters
{
    public class NotificationView_Presenter : WizardPagePresenter
    {
        [InjectionConstructor]
        public NotificationView_Presenter([ServiceDependency] WorkItem workItem)
            : base(workItem)
        {
            // The base class stores the work item, and the presenter then registers itself in that
            // work item's Items.
            _workItem.Items.Add(this);
        }

        internal INotificationView View
        {
            get { return _view as INotificationView; }
            set { _view = value; }
        }

        internal void InitializeView()
        {
        }

        /// <summary>
        /// The list is cleared first in both branches, so each call replaces the recipients rather
        /// than adding to them. If the address book work item or its selection is missing, the list
        /// stays empty.
        /// </summary>
        public void SetupNotificationList(bool sendEmail)
        {
            if (sendEmail)
            {
                JobTemplate.NotificationList.Clear();
                if (_workItem != null)
                {
                    // The address book child work item is looked up by name and is null if it was
                    // never created.
                    ControlledWorkItem<AddressBookWorkItemController> tempWorkItem = _workItem.WorkItems.Get<ControlledWorkItem<AddressBookWorkItemController>>(WorkItemNames.WORKITEM_ID_ADDRESS_BOOK);
                    if (tempWorkItem != null)
                    {
                        var tempAddressBook = tempWorkItem.Controller.GetSelected(SmartPartNames.VIEW_ID_ADDRESS_BOOK, true);
                        if (tempAddressBook != null)
                        {
                            // Each selected address book entry adds its Email, so choosing two
                            // entries leaves two addresses.
                            foreach (ConfigOptionsAddressBookDTO item in tempAddressBook)
                            {
                                JobTemplate.NotificationList.Add(item.Email);
                            }
                        }
                    }
                }
            }
            else
            {
                JobTemplate.NotificationList.Clear();
            }
        }

    }
}
