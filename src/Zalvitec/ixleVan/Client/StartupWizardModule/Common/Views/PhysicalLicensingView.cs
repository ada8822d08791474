/*
 * Hosts the physical machine licensing screen as a startup wizard page. On every show from Next or
 * Back, ShowView fetches or creates the "LisensingPhysicalController" work item under the injected
 * root work item. It then has that item's controller render the license info view in wizard mode
 * inside the "PhysicalLicensingWorkspace" deck workspace. When the control loads, the injected
 * presenter initializes the view. The sending wizard is remembered so ValidSettings and
 * InvalidSettings can switch its Next button.
 */
using System;
using System.ComponentModel;
using Zalvitec.Windows.Forms.Wizard;
using Zalvitec.ixleVan.Client.LicensingModule.WorkItems;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common.Interfaces;
using Microsoft.Practices.CompositeUI.SmartParts;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common.Presenters;
using Zalvitec.ixleVan.Client.LicensingModule.Views;
using Zalvitec.ixleVan.Client.LicensingModule.Presenters;
using Zalvitec.ixleVan.Client.LicensingModule.Interfaces;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Client.LicensingModule.WorkItems.Arguments;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.StartupWizardModule.Common.Views
{
    [SmartPart()]
    public class PhysicalLicensingView : WizardPage, IPhysicalLicensingView
    {
        #region < Constructor > 

        public PhysicalLicensingView()
        {
            InitializeComponent();

            // The Load handler calls into _presenter, so the Presenter property must already be
            // injected by the framework when the control loads.
            this.Load += new EventHandler(PhysicalLicensingView_Load);
            
            this.ShowFromNext += new System.EventHandler(this.ShowView);
            this.ShowFromBack += new System.EventHandler(this.ShowView);

            this.CloseFromNext += new Zalvitec.Windows.Forms.Wizard.PageEventHandler(this.CloseView);
            this.CloseFromBack += new Zalvitec.Windows.Forms.Wizard.PageEventHandler(this.CloseView);
            this.CloseFromCancel += new Zalvitec.Windows.Forms.Wizard.PageEventHandler(this.CloseView);

            // ManagePhysicalLicensing acts as a format string with the product long name as its
            // argument; these constructor values replace the literal accessibility text that
            // InitializeComponent set just before.
            this.AccessibleDescription = string.Format(ixleVanCommonStrings.ManagePhysicalLicensing, ixleVanCommonStrings.ixleVanLongName);
            this.AccessibleName = ixleVanCommonStrings.StartupWizardPhysicalLicensingAccessibleName;
        }

        #endregion < Constructor >

        #region < Properties >

        [CreateNew()]
        public Zalvitec.ixleVan.Client.StartupWizardModule.Common.Presenters.PhysicalLicensingView_Presenter Presenter
        {
            set
            {
                this._presenter = value;
                // Links the freshly created presenter back to this view so each can reach the
                // other.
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

        private PhysicalLicensingView_Presenter _presenter;
        /// <summary>
        /// Filled only by ShowView; null before the first show or when the event sender is not a
        /// Wizard.
        /// </summary>
        private Wizard WizardContainer;
        WorkItem rootWorkItem;
        private System.ComponentModel.IContainer components = null;
        private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace PhysicalLicensingWorkspace;

        #endregion < Private Properties >

        #region < Private Methods > 

        private void ShowView(object sender, EventArgs e)
        {
            // The key must equal the Name of the deck workspace created in InitializeComponent, or
            // the controller gets no workspace to show into.
            Microsoft.Practices.CompositeUI.SmartParts.IWorkspace workspacePhyscialLicensing = rootWorkItem.Workspaces["PhysicalLicensingWorkspace"];

            // Fetching by key before AddNew means a single physical-licensing work item is reused
            // on later visits.
            ControlledWorkItem<LicensePhysicalWorkItemController> workItemLicControllerControl =
                rootWorkItem.WorkItems.Get<ControlledWorkItem<LicensePhysicalWorkItemController>>("LisensingPhysicalController");

            if (workItemLicControllerControl == null)
            {
                workItemLicControllerControl = rootWorkItem.WorkItems.AddNew<ControlledWorkItem<LicensePhysicalWorkItemController>>("LisensingPhysicalController");
            }

            workItemLicControllerControl.Controller.Show(workspacePhyscialLicensing, new LicenseInfoViewInputArgs(LicenseInfoViewInputArgs.RenderingType.Wizard));

            WizardContainer = sender as Wizard;
        }
        private void CloseView(object sender, PageEventArgs e)
        {
            
        }

        #endregion  < Private Methods >

        #region < Events > 
        void PhysicalLicensingView_Load(object sender, EventArgs e)
        {
            _presenter.InitializeView();
        }
        #endregion < Events > 

        #region < Public Methods > 

        /// <summary>
        /// Requires WizardContainer, so it works only after the page has been shown at least once.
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
        /// Designer layout: a deck workspace that fills the 590 by 366 page and hosts the licensing
        /// controller's view.
        /// </summary>
        private void InitializeComponent()
        {
            this.PhysicalLicensingWorkspace = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this.SuspendLayout();
            // 
            // PhysicalLicensingWorkspace
            // 
            this.PhysicalLicensingWorkspace.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PhysicalLicensingWorkspace.Location = new System.Drawing.Point(0, 0);
            this.PhysicalLicensingWorkspace.Name = "PhysicalLicensingWorkspace";
            this.PhysicalLicensingWorkspace.Size = new System.Drawing.Size(590, 366);
            this.PhysicalLicensingWorkspace.TabIndex = 0;
            this.PhysicalLicensingWorkspace.Text = "PhysicalLicensingWorkspace";
            // 
            // PhysicalLicensingView
            // 
            this.AccessibleDescription = "Manage physical machine licensing information used by ixleVan Backup & Replication.";
            this.AccessibleName = "Physical Machine Licensing Information";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.PhysicalLicensingWorkspace);
            this.Name = "PhysicalLicensingView";
            this.Size = new System.Drawing.Size(590, 366);
            this.Load += new System.EventHandler(this.PhysicalLicensingView_Load);
            this.ResumeLayout(false);
        }

        #endregion < Component Designer generated code >
    }
}
