/*
 * Hosts the virtual appliance configuration screen as a startup wizard page. On each show from
 * Next or Back, ShowView finds or creates the work item named by WORKITEM_ID_VA_CONFIG under the
 * root work item. It then has that item's controller show its view in the "WorkspaceVA" deck
 * workspace. Leaving the page forward or backward makes the presenter save the configuration, and
 * the remembered wizard lets the presenter side toggle the Next button.
 */
using System;
using System.ComponentModel;
using Zalvitec.Windows.Forms.Wizard;
using Zalvitec.ixleVan.Client.LicensingModule.WorkItems;
using Zalvitec.ixleVan.Client.Common;
using Microsoft.Practices.CompositeUI.SmartParts;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common.Presenters;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Client.VirtualAppliance.WorkItems;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common;
using Zalvitec.ixleVan.Localization.Properties;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;

namespace Zalvitec.ixleVan.Client.StartupWizardModule.Common.Views
{
    [SmartPart()]
    public class VirtualApplianceView : WizardPage, IVirtualApplianceView
    {
        #region < Constructor >

        public VirtualApplianceView()
        {
            InitializeComponent();

            this.ShowFromNext += new System.EventHandler(this.ShowView);
            this.ShowFromBack += new System.EventHandler(this.ShowView);

            // Only Next and Back are wired to CloseView, so cancelling the wizard from this page
            // does not run the presenter's save.
            this.CloseFromNext += new Zalvitec.Windows.Forms.Wizard.PageEventHandler(this.CloseView);
            this.CloseFromBack += new Zalvitec.Windows.Forms.Wizard.PageEventHandler(this.CloseView);

            this.AccessibleDescription = ixleVanCommonStrings.StartupWizardVADescr;
            this.AccessibleName = ixleVanCommonStrings.StartupWizardVATitle;
        }

        #endregion < Constructor >

        #region < Properties >

        [CreateNew()]
        public Zalvitec.ixleVan.Client.StartupWizardModule.Common.Presenters.VirtualApplianceView_Presenter Presenter
        {
            set
            {
                this._presenter = value;
                // Gives the newly built presenter this view, so OnSaveConfigForLinixFLR and the
                // settings callbacks have a view to work against.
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

        private VirtualApplianceView_Presenter _presenter;
        private Wizard WizardContainer;
        WorkItem rootWorkItem;
        private System.ComponentModel.IContainer components = null;
        private Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace WorkspaceVA;

        #endregion < Private Properties >

        #region < Private Methods > 

        private void ShowView(object sender, EventArgs e)
        {
            Microsoft.Practices.CompositeUI.SmartParts.IWorkspace workspaceVA = rootWorkItem.Workspaces["WorkspaceVA"];

            // The key comes from the shared constants, so any other code using the same constant
            // gets this same work item instead of a second one.
            ControlledWorkItem<VAWorkItemController> workItemVAController =
                rootWorkItem.WorkItems.Get<ControlledWorkItem<VAWorkItemController>>(Constants.WorkItemNames.WORKITEM_ID_VA_CONFIG);

            if (workItemVAController == null)
            {
                workItemVAController = rootWorkItem.WorkItems.AddNew<ControlledWorkItem<VAWorkItemController>>(Constants.WorkItemNames.WORKITEM_ID_VA_CONFIG);
            }

            // Unlike the licensing pages, no input arguments are passed; the controller only
            // receives the target workspace.
            workItemVAController.Controller.Show(workspaceVA);

            WizardContainer = sender as Wizard;
        }
        /// <summary>
        /// Runs on every exit through Next or Back, so the save happens even when the user only
        /// steps backward.
        /// </summary>
        private void CloseView(object sender, EventArgs e)
        {
           _presenter.OnSaveConfigForLinixFLR();
        }

        /// <summary>
        /// Both settings methods dereference WizardContainer, so they need ShowView to have run
        /// first.
        /// </summary>
        public void InvalidSettings()
        {
            WizardContainer.NextEnabled = false;
        }

        public void ValidSettings()
        {
            WizardContainer.NextEnabled = true;
        }

        #endregion  < Private Methods >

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
        /// Designer layout: the deck workspace sits at 3,3 and nearly fills the 670 by 450 page,
        /// leaving a small margin.
        /// </summary>
        private void InitializeComponent()
        {
            this.WorkspaceVA = new Microsoft.Practices.CompositeUI.WinForms.DeckWorkspace();
            this.SuspendLayout();
            // 
            // WorkspaceVA
            // 
            this.WorkspaceVA.Dock = System.Windows.Forms.DockStyle.Fill;
            this.WorkspaceVA.Location = new System.Drawing.Point(3, 3);
            this.WorkspaceVA.Name = "WorkspaceVA";
            this.WorkspaceVA.Size = new System.Drawing.Size(664, 444);
            this.WorkspaceVA.TabIndex = 5;
            // 
            // VirtualApplianceView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.WorkspaceVA);
            this.Name = "VirtualApplianceView";
            this.Size = new System.Drawing.Size(670, 450);
            this.ResumeLayout(false);
        }

        #endregion < Component Designer generated code >
    }
}
