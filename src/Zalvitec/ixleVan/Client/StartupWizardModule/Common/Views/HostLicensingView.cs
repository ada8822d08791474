/*
 * Shows a licensing work item's view inside this wizard page's single deck workspace each time the
 * page is shown, and lets the presenter enable or disable the wizard's Next button. The licensing
 * work item is looked up by a fixed ID under the root work item and created only when absent, so
 * later shows reuse it. On Load the page asks the presenter to initialize, so the presenter must
 * already be injected by then.
 */
using System;
using System.Windows.Forms;
using Infragistics.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.LicensingModule.WorkItems;
using Zalvitec.ixleVan.Client.LicensingModule.WorkItems.Arguments;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common.Constants;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common.Interfaces;
using Zalvitec.ixleVan.Facade.DTO;

using ixleVanProperties = Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings;

using Zalvitec.Windows.Forms.Wizard;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common.Presenters;

namespace Zalvitec.ixleVan.Client.StartupWizardModule.Common.Views
{
   [SmartPart]
   public partial class HostLicensingView : WizardPage, IHostLicensingView
   {
      #region Presenter

      private HostLicensingView_Presenter _presenter;

      /// <summary>
      /// CreateNew builds a presenter for this view; the setter links it back so it can call
      /// InvalidSettings and ValidSettings.
      /// </summary>
      [CreateNew]
      public HostLicensingView_Presenter Presenter
      {
         set
         {
            _presenter = value;
            _presenter.View = this;
         }
      }
      #endregion

      #region Dependencies

      /// <summary>
      /// Set by ShowView from the event sender; it is null until then, and InvalidSettings and
      /// ValidSettings dereference it.
      /// </summary>
      private Wizard WizardContainer;
      private WorkItem rootWorkItem;

      [ServiceDependency]
      public WorkItem RootWorkItem
      {
         set { rootWorkItem = value; }
      }

      #endregion

      #region Constructor

      public HostLicensingView()
      {
         this.InitializeComponent();

         this.Load += this.HostLicensingView_Load;

         this.ShowFromNext += this.ShowView;
         this.ShowFromBack += this.ShowView;
         this.CloseFromNext += this.CloseView;
         this.CloseFromBack += this.CloseView;
         this.CloseFromCancel += this.CloseView;
         // ManageHostLicensing is used as a format string filled with the product long name; these
         // assignments replace the accessible texts set in the designer.
         this.AccessibleDescription = string.Format(ixleVanProperties.ManageHostLicensing, ixleVanProperties.ixleVanLongName);
         this.AccessibleName = ixleVanProperties.StartupWizardHostLicensingAccessibleName;
      }

      #endregion

      #region Event Handlers

      private void ShowView(object sender, EventArgs e)
      {
         // The key matches the Name the designer gives the DeckWorkspace control.
         IWorkspace licenseHostWorkspace = rootWorkItem.Workspaces["HostLicensingWorkspace"];

         ControlledWorkItem<LicenseHostWorkItemController> licenseHostWorkItemController = rootWorkItem.WorkItems.Get<ControlledWorkItem<LicenseHostWorkItemController>>("LisensingHostController");
         if (licenseHostWorkItemController == null)
            licenseHostWorkItemController =
                    rootWorkItem.WorkItems.AddNew<ControlledWorkItem<LicenseHostWorkItemController>>("LisensingHostController");

         //open
         licenseHostWorkItemController.Controller.Show(licenseHostWorkspace, new LicenseInfoViewInputArgs(LicenseInfoViewInputArgs.RenderingType.Wizard));

         // The as cast yields null if the sender is not a Wizard.
         this.WizardContainer = sender as Wizard;
      }

      private void CloseView(object sender, PageEventArgs e)
      {
      }

      private void HostLicensingView_Load(object sender, EventArgs e)
      {
         _presenter.InitializeView();
      }

      /// <summary>
      /// Only Next is toggled; Back is left as the wizard has it.
      /// </summary>
      public void InvalidSettings()
      {
         this.WizardContainer.NextEnabled = false;
      }

      public void ValidSettings()
      {
         this.WizardContainer.NextEnabled = true;
      }

      #endregion
   }
}
