/*
 * A wizard page that embeds two views from the configuration options module, an email address
 * manager and a mail server view, in named workspaces of the root work item. Entering the page
 * from either direction records the owning wizard and shows both views. Leaving the page in either
 * direction asks the presenter to save the mail server information. The presenter is injected
 * through the Presenter setter and initializes the view on Load. InvalidSettings and
 * ValidSettings, members of IEmailAddressView, turn the wizard's Next button off or on.
 */
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common.Presenters;
using Zalvitec.Windows.Forms.Wizard;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.WorkItems;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Views;
using Zalvitec.ixleVan.Client.ConfigOptionsModule;
using System;


namespace Zalvitec.ixleVan.Client.StartupWizardModule.Common.Views
{

    [SmartPart]
    public partial class EmailAddressView : WizardPage, IEmailAddressView, IWizardPageView
    {
        EmailAddressView_Presenter _presenter;

        #region Private Interface
        /// <summary>
        /// This is set only in ShowView, from the event sender. InvalidSettings and ValidSettings
        /// dereference it, so the page must have been shown before either is called.
        /// </summary>
        Wizard WizardContainer;

        #endregion

        #region Constructors & Destructors
        public EmailAddressView()
        {
            InitializeComponent();
            Load += new System.EventHandler(EmailAddressView_Load);
            ShowFromNext += new System.EventHandler(ShowView);
            ShowFromBack += new System.EventHandler(ShowView);
            // Leaving the page saves the mail server settings whether the user goes forward or
            // back.
            CloseFromNext += new PageEventHandler(CloseView);
            CloseFromBack += new PageEventHandler(CloseView);
            this.AccessibleDescription = string.Format(ixleVanCommonStrings.StartupWizardEmailAddressAccessibleDescription, ixleVanCommonStrings.ixleVanLongName);
            this.AccessibleName = ixleVanCommonStrings.StartupWizardEmailAddressAccessibleName;
        }
        #endregion
        #region Public Properties
        /// <summary>
        /// With CreateNew, ObjectBuilder supplies a fresh presenter when the view is built, and the
        /// setter links that presenter back to this view. _presenter stays null until then, and
        /// both Load and CloseView dereference it.
        /// </summary>
        [CreateNew]
        public EmailAddressView_Presenter Presenter
        {
            set
            {
                _presenter = value;
                _presenter.View = this;
            }
        }
        WorkItem rootWorkItem = null;
        /// <summary>
        /// If no root work item is injected, ShowMailView does nothing.
        /// </summary>
        [ServiceDependency]
        public WorkItem RootWorkItem
        {
            set { rootWorkItem = value; }

        }
        #endregion

        #region Private Methods
        private void ShowView(object sender, System.EventArgs e)
        {
            WizardContainer = sender as Wizard;

            ShowMailView();

        }

        private void CloseView(object sender, PageEventArgs e)
        {
            _presenter.OnSaveMailServerInfo();
        }
        
        #endregion

        void EmailAddressView_Load(object sender, System.EventArgs e)
        {
            _presenter.InitializeView();
        }
        #region IEmailAddressView Renamed Members
        /// <summary>
        /// Stop the users from going to the next displayed page, due to invalid input
        /// </summary>
        public void InvalidSettings()
        {
         
            WizardContainer.NextEnabled = false;
        }

        /// <summary>
        /// Settings are valid; allow user to continue
        /// </summary>
        public void ValidSettings()
        {
            WizardContainer.NextEnabled = true;
        }
        #endregion


        private void ShowMailView()
        {
            try
            {
                if (rootWorkItem != null)
                {
                    ControlledWorkItem<GeneralWorkItemController> itemController;
                    itemController = rootWorkItem.WorkItems.Get<ControlledWorkItem<GeneralWorkItemController>>(Constants.WorkItemNames.WORKITEM_ID_EMAIL_ADDRESS_MANAGER);
                    // When the lookup returns null, the controlled work item is added under the
                    // same id, so later visits to the page reuse one controller.
                    if (itemController == null)
                        itemController = rootWorkItem.WorkItems.AddNew<ControlledWorkItem<GeneralWorkItemController>>(Constants.WorkItemNames.WORKITEM_ID_EMAIL_ADDRESS_MANAGER);

                    IWorkspace workspace = rootWorkItem.Workspaces[Constants.WorkspaceNames.WORKSPACE_ID_EMAIL_ADDRESS];


                    (itemController).Controller.ShowEmailAddressManager(workspace, false);

                    IWorkspace workspace1 = rootWorkItem.Workspaces[Constants.WorkspaceNames.WORKSPACE_ID_MAIL_SERVER];
             
                        (itemController).Controller.ShowMailServer(workspace1, false);
                    
                }
            }
            catch (Exception exc)
            {
                 // Any exception raised while showing the two views is reported in a message box
                 // and not rethrown, so the page change itself continues.
                 MessageBox.Show(exc.Message);
            }
        }
    }
}
