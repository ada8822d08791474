/*
 * Builds and tears down the six pages of the startup wizard inside the shell's main wizard
 * workspace. When the work item runs, OnRunStarted calls AddSmartParts, which takes each view from
 * the work item's SmartParts by name or creates it there, then shows all six in the workspace.
 * RemoveSmartParts looks up the same six names and closes each view the workspace currently holds.
 * Both methods rely on the Constants view names matching each other and on the main shell
 * workspace being registered before the work item runs.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.SmartParts;
using Zalvitec.Windows.Forms.Workspaces;
using Zalvitec.ixleVan.Client.StartupWizardModule.Common.Views;

namespace Zalvitec.ixleVan.Client.StartupWizardModule.Common
{
    class StartupCommonWorkItem : WorkItem, IWizardWorkItem
    {
        #region Base Class Overrides, Leave these alone in general

        protected override void OnRunStarted()
        {
            base.OnRunStarted();
            // This runs after base.OnRunStarted, so the work item has started before its views are
            // created and shown. Each run calls AddSmartParts again, which is why that method
            // reuses views that already exist.
            AddSmartParts();
        }
        #endregion

        #region Public Methods

        public void AddSmartParts()
        {
            // Because of the 'as' cast, a missing workspace and a workspace that is not a
            // WizardWorkSpace both end in the NullReferenceException below, before any view is
            // created.
            WizardWorkSpace workspace = Workspaces[StartupWizardModule.Constants.WorkSpaceNames.MAIN_SHELL_WORKSPACE] as WizardWorkSpace;
            if (workspace == null)
                throw new NullReferenceException("Wizard Workspace is NULL; aborting.");

            EmailAddressView emailAddressView;
            // Reusing a part already registered under the name keeps one instance per view across
            // repeated runs. Otherwise AddNew builds the view through the work item, which
            // supplies the view's injected dependencies.
            if (SmartParts.Contains(Constants.SmartPartNames.EMAILADDRESS_VIEW))
            {
              emailAddressView = SmartParts.Get(Constants.SmartPartNames.EMAILADDRESS_VIEW) as EmailAddressView;
            }
            else
            {
                emailAddressView = SmartParts.AddNew<EmailAddressView>(Constants.SmartPartNames.EMAILADDRESS_VIEW);
            }

            LicenseView licenseView;
            if (SmartParts.Contains(Constants.SmartPartNames.LICENSE_VIEW))
            {
                licenseView = SmartParts.Get(Constants.SmartPartNames.LICENSE_VIEW) as LicenseView;
            }
            else
            {
                licenseView = SmartParts.AddNew<LicenseView>(Constants.SmartPartNames.LICENSE_VIEW);
            }


            HostLicensingView licensingView;
            if (SmartParts.Contains(Constants.SmartPartNames.HOSTLICENSING_VIEW))
            {
                licensingView = SmartParts.Get(Constants.SmartPartNames.HOSTLICENSING_VIEW) as HostLicensingView;
            }
            else
            {
                licensingView = SmartParts.AddNew<HostLicensingView>(Constants.SmartPartNames.HOSTLICENSING_VIEW);
            }

            RepositoryView repositoryView;
            if (SmartParts.Contains(Constants.SmartPartNames.REPOSITORY_VIEW))
            {
                repositoryView = SmartParts.Get(Constants.SmartPartNames.REPOSITORY_VIEW) as RepositoryView;
            }
            else
            {
                repositoryView = SmartParts.AddNew<RepositoryView>(Constants.SmartPartNames.REPOSITORY_VIEW);
            }

            HostAndVCInformationView hostandvcinformationView;
            if (SmartParts.Contains(Constants.SmartPartNames.HOSTANDVCINFORMATION_VIEW))
            {
                hostandvcinformationView = SmartParts.Get(Constants.SmartPartNames.HOSTANDVCINFORMATION_VIEW) as HostAndVCInformationView;
            }
            else
            {
                hostandvcinformationView = SmartParts.AddNew<HostAndVCInformationView>(Constants.SmartPartNames.HOSTANDVCINFORMATION_VIEW);
            }

            VirtualApplianceView virtualApplianceView;
            if (SmartParts.Contains(Constants.SmartPartNames.VIRTUALAPPLIANCE_VIEW))
            {
                virtualApplianceView = SmartParts.Get(Constants.SmartPartNames.VIRTUALAPPLIANCE_VIEW) as VirtualApplianceView;
            }
            else
            {
                virtualApplianceView = SmartParts.AddNew<VirtualApplianceView>(Constants.SmartPartNames.VIRTUALAPPLIANCE_VIEW);
            }

            // All six Show calls share this one info object, so each view gets the same Index. For
            // example, with CurrentPageIndex 2, every view is shown with Index 3.
            WizardSmartPartInfo smartPartInformation1 = new WizardSmartPartInfo() { Index = workspace.CurrentPageIndex + 1 };

            // Views are shown in this order, not the order they were created in above: email
            // address, repository, virtual appliance, host licensing, host and VC information,
            // then license.
            workspace.Show(emailAddressView, smartPartInformation1);

            workspace.Show(repositoryView, smartPartInformation1);

            workspace.Show(virtualApplianceView, smartPartInformation1);

            workspace.Show(licensingView, smartPartInformation1);
        
            workspace.Show(hostandvcinformationView, smartPartInformation1);
    
            workspace.Show(licenseView, smartPartInformation1);
     
        }



        public void RemoveSmartParts()
        {
            // Only the IWorkspace members SmartParts and Close are needed here, so no cast to
            // WizardWorkSpace is made.
            IWorkspace workspace = Workspaces[StartupWizardModule.Constants.WorkSpaceNames.MAIN_SHELL_WORKSPACE];
            object emailAddressView = SmartParts.Get(Constants.SmartPartNames.EMAILADDRESS_VIEW);
            // Close is called only for a view the workspace currently holds, so calling this
            // before AddSmartParts, or twice in a row, closes nothing extra. This method does not
            // remove the views from the work item's SmartParts, which is the collection
            // AddSmartParts checks by name.
            if (workspace.SmartParts.Contains(emailAddressView))
                workspace.Close(emailAddressView);

            object licenseView = SmartParts.Get(Constants.SmartPartNames.LICENSE_VIEW);
            if (workspace.SmartParts.Contains(licenseView))
                workspace.Close(licenseView);


            object licensingView = SmartParts.Get(Constants.SmartPartNames.HOSTLICENSING_VIEW);
            if (workspace.SmartParts.Contains(licensingView))
                workspace.Close(licensingView);

            object repositoryView = SmartParts.Get(Constants.SmartPartNames.REPOSITORY_VIEW);
            if (workspace.SmartParts.Contains(repositoryView))
                workspace.Close(repositoryView);

            object hostandvcinformationView = SmartParts.Get(Constants.SmartPartNames.HOSTANDVCINFORMATION_VIEW);
            if (workspace.SmartParts.Contains(hostandvcinformationView))
                workspace.Close(hostandvcinformationView);

            object virtualApplianceView = SmartParts.Get(Constants.SmartPartNames.VIRTUALAPPLIANCE_VIEW);
            if (workspace.SmartParts.Contains(virtualApplianceView))
                workspace.Close(virtualApplianceView);
          
        }
        #endregion

    }
}
