/*
 * Starts the licensing module inside a composite UI application and connects its dialogs and
 * options pages. LicensingModuleInit.Load finds or creates the module's work item under the
 * injected root work item and runs it. That makes ModuleController check the license features once
 * at startup and, if a user setting allows, show a dialog for the first expired one. After that
 * the controller works through event-broker topics. It opens the license detail dialog on request.
 * When the AddConfigOptionsWorkItem topic supplies a parent work item, it adds a licensing group
 * with three child pages to that parent's options tree.
 */
#region Using Directives

using System;

using Zalvitec.Common;
using Zalvitec.ixleVan.Client.Common.EventArguments;
using ixleVanLocalizedCommon = Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings;
using ResourceImages = Zalvitec.ixleVan.Client.LicensingModule.Properties.Resources;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.CustomUIExtentionSites;
using Zalvitec.ixleVan.Facade.Constants;
using Zalvitec.ixleVan.Client.LicensingModule.Constants;
using Zalvitec.ixleVan.Client.LicensingModule.Presenters;
using Zalvitec.ixleVan.Client.LicensingModule.Services;
using Zalvitec.ixleVan.Client.LicensingModule.WorkItems;
using Zalvitec.ixleVan.Facade.Licensing;
using Microsoft.Practices.CompositeUI.EventBroker;

#endregion

namespace Zalvitec.ixleVan.Client.LicensingModule
{
    #region Service Invocation

    /// <summary>
    /// Entry point for the module. The composite UI injects RootWorkItem through the
    /// ServiceDependency setter before it calls Load, and Load relies on that field being set.
    /// </summary>
    public class LicensingModuleInit : Microsoft.Practices.CompositeUI.ModuleInit
    {
        private Microsoft.Practices.CompositeUI.WorkItem rootWorkItem;

        [Microsoft.Practices.CompositeUI.ServiceDependency]
        public Microsoft.Practices.CompositeUI.WorkItem RootWorkItem
        {
            set { this.rootWorkItem = value; }
        }

        public override void Load()
        {
            base.Load();

            // The work item is looked up by name first, so a repeated Load reuses the existing
            // work item and its controller instead of adding another under the same name.
            ControlledWorkItem<ModuleController> _moduleWorkItem
                = rootWorkItem.WorkItems.Get<ControlledWorkItem<ModuleController>>( ModuleNames.LICENSING_MODULE );

            if ( _moduleWorkItem == null )
            {
                _moduleWorkItem = rootWorkItem.WorkItems.AddNew<ControlledWorkItem<ModuleController>>( ModuleNames.LICENSING_MODULE );
            }

            // Running the controlled work item reaches ModuleController.Run, which performs the
            // startup license check.
            _moduleWorkItem.Run();
        }
    }

    #endregion

    #region Module Controller

    class ModuleController : WorkItemController
    {
        #region Public Methods

        public override void Run()
        {
            Startup();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Fetches every license feature through a new remote LicensingService. Only if the
        /// ShowLicenseExpiredForm user setting is true (its default is False) does it walk the list
        /// in order. It then shows one expiry dialog for the first feature that matches, so at most
        /// one dialog appears per startup.
        /// </summary>
        private void Startup()
        {
            // Handle Trial license expiration;
            var featureList = new LicensingService().GetAllLicenseFeatures();
            if (LicensingModule.Properties.Settings.Default.ShowLicenseExpiredForm)
            {
                foreach (LicenseFeature feature in featureList)
                {
                    // A trial counts as expired once RemainingDays is at or below zero: 0 or -3
                    // match, 1 does not. This test runs before the term test, so a feature flagged
                    // as both trial and term gets the trial message.
                    if (feature.IsTrial && feature.RemainingDays <= 0)
                    {
                        // The dialog's work item is created under this module's work item, and the
                        // using block disposes it once ShowLicenseDialog returns.
                        using (var licenseWorkItemController = this.WorkItem.WorkItems
                            .AddNew<ControlledWorkItem<LicenseVerificationDialogWorkItemController>>())
                        {
                            string message = "Your Trial license has expired.\r\n\r\n"
                                + "To continue using ixleVan, please purchase a full license.\r\n\r\n"
                                + "To purchase a ixleVan license, please send an email to: sales@vendor.example\r\n"
                                + "A sales representative will contact you shortly after your request has been received.\r\n\r\n"
                                + "Thank you for evaluating ixleVan.";
                            licenseWorkItemController.Controller.ShowLicenseDialog(this, new LicenseDetailEventArgs(message));
                        }
                        break;
                    }
                    // DateTime.Compare is negative only when ExpirationDate is strictly earlier
                    // than the current local time. A term whose expiry equals Now therefore does
                    // not trigger the dialog.
                    if(feature.IsTerm && DateTime.Compare(feature.ExpirationDate, System.DateTime.Now) < 0)
                    {
                        using(var licenseWorkItemController = this.WorkItem.WorkItems
                            .AddNew<ControlledWorkItem<LicenseVerificationDialogWorkItemController>>())
                        {
                            string message = "Your Term license has expired.\r\n\r\n"
                                + "To continue using ixleVan, please purchase a new license.\r\n\r\n"
                                + "To purchase a ixleVan license, please send an email to: sales@vendor.example\r\n"
                                + "A sales representative will contact you shortly after your request has been received.\r\n\r\n"
                                + "Thank you for using ixleVan.";

                            licenseWorkItemController.Controller.ShowLicenseDialog(this, new LicenseDetailEventArgs(message));

                        }
                        // Ends the scan after the first dialog, so later features in the list are
                        // not examined.
                        break;
                    }
                }
            }
        }

        #region Event Subscriptions

        /// <summary>
        /// With ThreadOption.UserInterface the broker runs this handler on the UI thread, even when
        /// the topic is fired from a background thread. Each event creates a new dialog work item,
        /// which is disposed after the dialog call returns.
        /// </summary>
        [EventSubscription( EventTopicNames.ShowLicenseInfo, ThreadOption.UserInterface )]
        public void ShowLicensingInformation( object sender, LicenseDetailEventArgs e )
        {
            using ( ControlledWorkItem<LicenseVerificationDialogWorkItemController> licenseWorkItemController
                = WorkItem.WorkItems.AddNew<ControlledWorkItem<LicenseVerificationDialogWorkItemController>>() )
            {
                licenseWorkItemController.Controller.ShowLicenseDialog( sender, e );
            }
        }

        [EventSubscription( EventTopicNames.LicenseInvalid, ThreadOption.UserInterface )]
        public void VerifyLicenseHandler( object sender, EventArgs e )
        {
        }

        [EventSubscription( EventTopicNames.LicensesChanged, ThreadOption.UserInterface )]
        public void EditConnectionHandler( object sender, EventArgs e )
        {
        }

        #endregion

        #endregion

        /// <summary>
        /// The three page work items are added under the parent work item supplied with the event,
        /// not under this module's work item, so they belong to that parent.
        /// </summary>
        [Microsoft.Practices.CompositeUI.EventBroker.EventSubscription( "AddConfigOptionsWorkItem" )]
        public void OnAddingOptionsWorkItem( object sender, WorkItemEventArgs e )
        {
            ControlledWorkItem<LicenseVerificationWorkItemController> vCenterOptionsController = e.ParentWorkItem.WorkItems.AddNew<ControlledWorkItem<LicenseVerificationWorkItemController>>();
            ControlledWorkItem<LicenseHostWorkItemController> vmHostOptionsController = e.ParentWorkItem.WorkItems.AddNew<ControlledWorkItem<LicenseHostWorkItemController>>();
            ControlledWorkItem<LicensePhysicalWorkItemController> physicalOptionsController = e.ParentWorkItem.WorkItems.AddNew<ControlledWorkItem<LicensePhysicalWorkItemController>>();

            // Add our required options
            OptionsTreeGroup licensingGroup = new OptionsTreeGroup( vCenterOptionsController, ixleVanLocalizedCommon.Licensing, Commands.ProductLicensing, 99, null );

            licensingGroup.AddChild( new OptionsTreeGroup( vCenterOptionsController, ixleVanLocalizedCommon.Product, Commands.ProductLicensing, 0, ResourceImages.Licensing16x16 ) );
            licensingGroup.AddChild( new OptionsTreeGroup( vmHostOptionsController, ixleVanLocalizedCommon.VirtualMachineHosts, Commands.HostLicensing, 1, ResourceImages.Licensed16x16 ) );
            licensingGroup.AddChild( new OptionsTreeGroup( physicalOptionsController, ixleVanLocalizedCommon.PhysicalMachines, Commands.PhysicalLicensing, 2, ResourceImages.Licensed16x16 ) );

            // Adds the finished group, with its three children, to the parent work item's
            // CONFIG_OPTIONS_TREE extension site, which places it in that tree.
            e.ParentWorkItem.UIExtensionSites[UIExtensionSiteNames.CONFIG_OPTIONS_TREE].Add( licensingGroup );
        }
    }

    #endregion
}
