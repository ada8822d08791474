/*
 * Hosts the license verification screen as one page of the startup wizard. Each time the page is
 * shown, from Next or Back, ShowView finds or creates a controlled work item under the injected
 * root work item. It then asks that item's controller to render the license info view, in wizard
 * mode, into the deck workspace registered as "DeckWorkspaceLicenseVerification". The wizard that
 * raised the show event is kept, so ValidSettings, InvalidSettings and two event-broker
 * subscriptions can later change its Next button.
 */
using Zalvitec.Windows.Forms.Wizard;
using System;
using Microsoft.Practices.CompositeUI.SmartParts;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common.Presenters;
using Zalvitec.ixleVan.Client.LicensingModule.WorkItems;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.LicensingModule.Views;
using Zalvitec.ixleVan.Client.LicensingModule.Presenters;
using Zalvitec.ixleVan.Client.LicensingModule.Interfaces;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.EventBroker;
using Zalvitec.ixleVan.Client.LicensingModule.WorkItems.Arguments;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.StartupWizardModule.Common.Views
{
    /// <summary>
    /// SmartPart lets the CAB framework build this control and fill the properties marked for
    /// injection below.
    /// </summary>
    [SmartPart()]
    public class LicenseView : WizardPage, ILicenseView
    {
        #region < Constructor >
        public LicenseView()
        {
            InitializeComponent();

            // Both directions of entry run the same handler, so the license view is shown again on
            // every visit, not only the first.
            this.ShowFromNext += new System.EventHandler(this.ShowView);
            this.ShowFromBack += new System.EventHandler(this.ShowView);

            this.CloseFromNext += new Zalvitec.Windows.Forms.Wizard.PageEventHandler(this.CloseView);
            this.CloseFromBack += new Zalvitec.Windows.Forms.Wizard.PageEventHandler(this.CloseView);
            this.CloseFromCancel += new Zalvitec.Windows.Forms.Wizard.PageEventHandler(this.CloseView);

            this.AccessibleDescription = ixleVanCommonStrings.StartupWizardLicenseAccessibleDescription;
            this.AccessibleName = ixleVanCommonStrings.LicenseInformation;

        }
        #endregion < Constructor >

        #region < Properties >

        /// <summary>
        /// CreateNew makes the framework build a fresh presenter for this view, and the setter
        /// hands this view back to it, so the two reference each other.
        /// </summary>
        [CreateNew()]
        public Zalvitec.ixleVan.Client.StartupWizardModule.Common.Presenters.LicenseView_Presenter Presenter
        {
            set
            {
                this._presenter = value;
                this._presenter.View = this;
            }
        }

        [ServiceDependency()]
        public WorkItem RootWorkItem
        {
            set
            {
                this.rootWorkItem = value;
            }
        }

        #endregion < Properties >

        #region < Private Properties >

        private LicenseView_Presenter _presenter;
        /// <summary>
        /// Assigned only in ShowView from the show event's sender; it stays null until the page has
        /// been shown once, and is null if that sender is not a Wizard.
        /// </summary>
        private Wizard WizardContainer;
        WorkItem rootWorkItem;
        private System.ComponentModel.IContainer components = null;
        private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace DeckWorkspaceLicenseVerification;

        #endregion < Private Properties >

        #region < Private Methods > 

        private void ShowView(object sender, EventArgs e)
        {
            Microsoft.Practices.CompositeUI.SmartParts.IWorkspace workspaceLicenseVerification = rootWorkItem.Workspaces["DeckWorkspaceLicenseVerification"];

            // Looking up the fixed key before calling AddNew keeps one controller work item across
            // visits instead of creating a new one on each show; the key must match exactly
            // anywhere else this item is fetched.
            ControlledWorkItem<LicenseVerificationWorkItemController> workItemLicControllerControl =
                rootWorkItem.WorkItems.Get<ControlledWorkItem<LicenseVerificationWorkItemController>>("LisensingVerficationController");

            if (workItemLicControllerControl == null)
            {
                workItemLicControllerControl = rootWorkItem.WorkItems.AddNew<ControlledWorkItem<LicenseVerificationWorkItemController>>("LisensingVerficationController");
            }

            // The target workspace comes from the name lookup above, so that name must stay equal
            // to the Name given to the deck workspace in InitializeComponent.
            workItemLicControllerControl.Controller.Show(workspaceLicenseVerification, new LicenseInfoViewInputArgs(LicenseInfoViewInputArgs.RenderingType.Wizard));

            WizardContainer = sender as Wizard;
        }
        private void CloseView(object sender, PageEventArgs e)
        {
            
        }

        #endregion  < Private Methods >

        #region < Public Methods > 

        /// <summary>
        /// Both this and ValidSettings dereference WizardContainer, so they work only after
        /// ShowView has run at least once.
        /// </summary>
        public void InvalidSettings()
        {
            WizardContainer.NextEnabled = false;
        }

        public void ValidSettings()
        {
            WizardContainer.NextEnabled = true;
        }

        #endregion < Public Methods > 

        #region < Events Subscription > 


        /// <summary>
        /// ThreadOption.UserInterface makes the event broker call these handlers on the UI thread,
        /// so they can change wizard controls even when the topic is published from another thread.
        /// </summary>
        [EventSubscription("Global::ixleVan/Client/UnselectedNext", ThreadOption.UserInterface)]
        public void ShowNextUnselected(object sender, EventArgs e)
        {
            WizardContainer.ShowFocusOnNext = false;
            WizardContainer.ShowOutlineOnNext = false;
        }

        [EventSubscription("Global::ixleVan/Client/SelectedNext", ThreadOption.UserInterface)]
        public void ShowNextSelected(object sender, EventArgs e)
        {
            WizardContainer.ShowFocusOnNext = true;
            WizardContainer.ShowOutlineOnNext = true;
        }

        #endregion < Events Subscription > 

        #region < Component Designer generated code >

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: one deck workspace filling the 590 by 366 page, and that workspace is
        /// where the licensing controller puts its view.
        /// </summary>
        private void InitializeComponent()
        {
            this.DeckWorkspaceLicenseVerification = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this.SuspendLayout();
            // 
            // DeckWorkspaceLicenseVerification
            // 
            this.DeckWorkspaceLicenseVerification.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DeckWorkspaceLicenseVerification.Location = new System.Drawing.Point(0, 0);
            this.DeckWorkspaceLicenseVerification.Name = "DeckWorkspaceLicenseVerification";
            this.DeckWorkspaceLicenseVerification.Size = new System.Drawing.Size(590, 366);
            this.DeckWorkspaceLicenseVerification.TabIndex = 2;
            this.DeckWorkspaceLicenseVerification.Text = "DeckWorkspaceLicenseVerification";
            // 
            // LicenseView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.DeckWorkspaceLicenseVerification);
            this.Name = "LicenseView";
            this.Size = new System.Drawing.Size(590, 366);
            this.ResumeLayout(false);
        }

        #endregion < Component Designer generated code >
    }
}
