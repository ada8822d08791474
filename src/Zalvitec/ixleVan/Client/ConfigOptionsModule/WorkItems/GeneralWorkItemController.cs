using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.Utility;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.CustomUIExtentionSites;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Constants;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Properties;
using Zalvitec.ixleVan.Client.ConfigOptionsModule.Views;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;

namespace Zalvitec.ixleVan.Client.ConfigOptionsModule.WorkItems
{
    /// <summary>
    /// Work Item that deals with the General Tree Node
    /// </summary>
    public class GeneralWorkItemController : WorkItemController
    {
        #region Properties

        /// <summary>
        /// Config Options Service that will be used for connecting to the service
        /// </summary>
        [ServiceDependency]
        public IConfigurationOptionsProvider ConfigOptionsService
        {
            get;
            set;
        }

	    [ServiceDependency]
	    public IJobProvider JobService
	    {
		    get;
		    set;
	    }

        #endregion

        #region Methods

        /// <summary>
        /// Default run method that gets executed when the workspace is created
        /// </summary>
        public override void Run()
        {
        }

        /// <summary>
        /// Method that gets the Database DTO, if one doesn't exist a new one is created.
        /// </summary>
        /// <returns>Database Data Transfer Object</returns>
        public ConfigOptionsDatabaseDTO GetDatabaseDTO()
        {
            ConfigOptionsBaseDTO baseDTO = ConfigOptionsService.GetConfigOptionsDTO(ConfigOptionsTypes.Database);
            
            return (baseDTO as ConfigOptionsDatabaseDTO);
        }

        /// <summary>
        /// Method that saves the Database DTO
        /// </summary>
        /// <param name="dto">DTO to save</param>
        public void SaveDatabaseData(ConfigOptionsDatabaseDTO dto)
        {
            ConfigOptionsService.SaveConfigOptions(dto);
        }

        /// <summary>
        /// Method that gets the EMail DTO, if one doesn't exist a new one is created.
        /// </summary>
        /// <returns>Email Data Transfer Object</returns>
        public ConfigOptionsEmailDTO GetEmailDTO()
        {
            ConfigOptionsBaseDTO baseDTO = ConfigOptionsService.GetConfigOptionsDTO(ConfigOptionsTypes.Email);
   
            return (baseDTO as ConfigOptionsEmailDTO);
        }

        /// <summary>
        /// Method that saves the Email DTO
        /// </summary>
        /// <param name="dto">DTO to save</param>
        public void SaveEmailData(ConfigOptionsEmailDTO dto)
        {
            ConfigOptionsService.SaveConfigOptions(dto);
        }

        private MailServerView GetMailServerView()
        {
            MailServerView msView = this.WorkItem.Items.Get<MailServerView>("EmailServerView");

            if (msView == null)
            {
                msView = this.WorkItem.Items.AddNew<MailServerView>("EmailServerView");
            }

            return msView;
        }

        private EmailAddressManagerView GetEmailAddressManagerView()
        {
            EmailAddressManagerView emailView = this.WorkItem.Items.Get<EmailAddressManagerView>("EmailAddrssManagerView");

            if (emailView == null)
            {
                emailView = this.WorkItem.Items.AddNew<EmailAddressManagerView>("EmailAddrssManagerView");
            }
            return emailView;
        }

        private EmailConfigurationView GetEmailConfigurationView()
        {
            EmailConfigurationView emailView = this.WorkItem.Items.Get<EmailConfigurationView>("EmailConfigurationView");

            if (emailView == null)
            {
                emailView = this.WorkItem.Items.AddNew<EmailConfigurationView>("EmailConfigurationView");
            }
            return emailView;
        }

        private DatabaseView GetDatabaseView()
        {
            DatabaseView dbView = this.WorkItem.SmartParts.Get<DatabaseView>("DatabaseView");

            if (dbView == null)
            {
                dbView = this.WorkItem.SmartParts.AddNew<DatabaseView>("DatabaseView");
            }
            return dbView;
        }

        /// <summary>
        /// Method that will show the mail server view in a specific workspace
        /// </summary>
        /// <param name="parentWorkspace">Workspace to display mail server in</param>
	    /// <param name="bannerVisible">Whether or not the title header is visible</param>
	    public void ShowMailServer(IWorkspace parentWorkspace, bool bannerVisible)
        {
            MailServerView msView = this.GetMailServerView();
		    msView.BannerVisible = bannerVisible;
            parentWorkspace.Show(msView);
        }

		/// <summary>
		/// Method that will show the address book view in a specific workspace
		/// </summary>
		/// <param name="parentWorkspace">Workspace to display address book in</param>
		/// <param name="bannerVisible">Whether or not the title header is visible</param>
		public void ShowEmailAddressManager(IWorkspace parentWorkspace, bool bannerVisible)
        {
            EmailAddressManagerView emailView  = this.GetEmailAddressManagerView();
            emailView.BannerVisible = bannerVisible;
            parentWorkspace.Show(emailView);
        }
        #endregion

        #region Command Handlers

        /// <summary>
        /// Command Event Handler for when the user tries to edit their database
        /// </summary>
        /// <param name="sender">Who sent the event</param>
        /// <param name="e">Evet arguments</param>
        [CommandHandler("ConfigOptionsDatabase")]
        public void GeneralDatabaseHandler(object sender, EventArgs e)
        {
            DatabaseView dbView = this.GetDatabaseView();
            WorkItem.Workspaces["detailsWorkspace"].Show(dbView);
        }

        /// <summary>
        /// Command Event Handler for when the user tries to edit their email server
        /// </summary>
        /// <param name="sender">Who sent the event</param>
        /// <param name="e">Evet arguments</param>
        [CommandHandler("ConfigOptionsEmailServer")]
        public void GeneralEmailServerHandler(object sender, EventArgs e)
        {
            MailServerView msView = this.GetMailServerView();
            WorkItem.Workspaces["detailsWorkspace"].Show(msView);
        }

        /// <summary>
        /// Command Event Handler for when the user tries to view their email address book
        /// </summary>
        /// <param name="sender">Who sent the event</param>
        /// <param name="e">Evet arguments</param>
        [CommandHandler("ConfigOptionsEmailAddressBook")]
        public void GeneralEmailAddressBookHandler(object sender, EventArgs e)
        {
		    EmailAddressManagerView view = this.GetEmailAddressManagerView();
		    WorkItem.Workspaces["detailsWorkspace"].Show(view);
        }

        [CommandHandler("ShowEmailConfiguration")]
        public void GeneralShowEmailConfiguration(object sender, EventArgs e)
        {
		    EmailConfigurationView view = this.GetEmailConfigurationView();
		    WorkItem.Workspaces["detailsWorkspace"].Show(view);
        }

        #endregion

        #region Event Subscpritions

        /// <summary>
        /// Subscribed method that gets executed when it receieves an event to add a node to the tree
        /// </summary>
        /// <param name="sender">Who sent the event</param>
        /// <param name="e">Event arguments, data that was passed to the event</param>
        [EventSubscription("AddNodesToOptionsTree", ThreadOption.UserInterface)]
        public void AddNodesToOptionsTreeHandler(object sender, DataEventArgs<string> e)
        {
            // Create a node, own it for access to the root tree area of work items
            OptionsTreeGroup node = new OptionsTreeGroup(WorkItem, NodeNames.GENERAL, "ConfigOptionsDatabase", 
                (int)TreeNodeDisplayOrder.General, null);
            
            // Add its children
            node.AddChild(new OptionsTreeGroup(WorkItem, NodeNames.DATABASE, "ConfigOptionsDatabase", 
                (int)TreeNodeDisplayOrder.General, Properties.Resources.Database16x16));

            node.AddChild(new OptionsTreeGroup(WorkItem, NodeNames.EMAIL_CONFIGURATION, "ShowEmailConfiguration", 3, Properties.Resources.Email16x16));

            // Find the command area for the tree, and add the nodes.
            WorkItem.Parent.UIExtensionSites[e.Data].Add(node);
        }
        #endregion
    }
}
