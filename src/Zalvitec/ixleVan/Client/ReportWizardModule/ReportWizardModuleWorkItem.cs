/*
 * Owns the report wizard's state and the pages of its wizard workspace. Running the work item
 * creates the shell form once and stores it under the workspace name, where the shell presenter
 * later finds it and shows it. The ReportDTO being edited is held here and is read by the shell
 * and page presenters. The shell presenter calls RemoveSmartParts and then AddSmartParts, so each
 * opening leaves the intro page as the shown start page.
 */
using Microsoft.Practices.CompositeUI;
using Zalvitec.Windows.Forms.Workspaces;
using System.Windows.Forms;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Client.ReportWizardModule.Properties;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;
using System;
using System.Collections.Generic;
using System.Linq;
using Zalvitec.ixleVan.Client.ReportWizardModule.Constants;
using Zalvitec.ixleVan.Client.ReportWizardModule.Startup.Views;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.Common.Services;
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;

namespace Zalvitec.ixleVan.Client.ReportWizardModule
{
    public class ReportWizardModuleWorkItem : WorkItem, IWizardWorkItem
    {
        /// <summary>
        /// Resolved by the builder from the work item's services when the work item is built.
        /// </summary>
        [ServiceDependency]
        public IActiveJobTemplateService ActiveJobTemplateService { get; set; }
        /// <summary>
        /// The report being created or edited; it must be set before the wizard opens, because
        /// presenters read it without a null check.
        /// </summary>
        public ReportDTO ReportDTO { get; set; }

        #region Methods
        protected override void OnRunStarted()
        {
            base.OnRunStarted();
            // The null check stops a repeated run from adding a second shell form under the same
            // name.
            var work_space = Items.Get<ReportWizardModuleShellView>(WorkspaceNames.ReportWizardModuleWorkSpace);

            if (work_space == null)
            {
                Items.AddNew<ReportWizardModuleShellView>(WorkspaceNames.ReportWizardModuleWorkSpace);
            }
        }

        protected override void OnDisposed()
        {
            base.OnDisposed();
            // Removes the service registered under the concrete ActiveJobTemplateService type once
            // the work item is disposed.
            Services.Remove<ActiveJobTemplateService>();
        }

        public void RemoveSmartParts()
        {
            // The main shell workspace must be a WizardWorkSpace; if it is missing or of another
            // type, this throws before any page is touched.
            var wizardWorkspace = Workspaces[WorkSpaceNames.MAIN_SHELL_WORKSPACE] as WizardWorkSpace;
            if(wizardWorkspace == null)
            {
                throw new NullReferenceException("Report Wizard Workspace is NULL; aborting.");
            }

            // Each of the ten named pages is closed only if the wizard workspace currently shows
            // it; pages that are not shown are skipped.
            object part = SmartParts.Get(Common.Constants.SmartPartNames.REPORT_INTRO_VIEW);
            if (wizardWorkspace.SmartParts.Contains(part))
            {
               wizardWorkspace.Close(part);
            }

            part = SmartParts.Get(Common.Constants.SmartPartNames.SET_REPORT_BODY_VIEW);
            if (wizardWorkspace.SmartParts.Contains(part))
            {
                wizardWorkspace.Close(part);
            }

            part = SmartParts.Get(Common.Constants.SmartPartNames.SET_REPORT_COLUMNPICKER_VIEW);
            if (wizardWorkspace.SmartParts.Contains(part))
            {
                wizardWorkspace.Close(part);
            }

            part = SmartParts.Get(Common.Constants.SmartPartNames.SET_REPORT_STYLE_VIEW);
            if (wizardWorkspace.SmartParts.Contains(part))
            {
                wizardWorkspace.Close(part);
            }

            part = SmartParts.Get(Common.Constants.SmartPartNames.SET_REPORT_PUBLICATION_VIEW);
            if (wizardWorkspace.SmartParts.Contains(part))
            {
                wizardWorkspace.Close(part);
            }

            part = SmartParts.Get(Common.Constants.SmartPartNames.SET_REPORT_RECURRENCE_SCHEDULE_VIEW);
            if (wizardWorkspace.SmartParts.Contains(part))
            {
                wizardWorkspace.Close(part);
            }
            
            part = SmartParts.Get(Common.Constants.SmartPartNames.SET_REPORT_VMPICKER_VIEW);
            if (wizardWorkspace.SmartParts.Contains(part))
            {
                wizardWorkspace.Close(part);
            }

            part = SmartParts.Get(Common.Constants.SmartPartNames.SET_REPORT_VAPICKER_VIEW);
            if (wizardWorkspace.SmartParts.Contains(part))
            {
                wizardWorkspace.Close(part);
            }

            part = SmartParts.Get(Common.Constants.SmartPartNames.SET_SUMMARY_VIEW);
            if (wizardWorkspace.SmartParts.Contains(part))
            {
                wizardWorkspace.Close(part);
            }

            part = SmartParts.Get(Common.Constants.SmartPartNames.SET_REPORT_FILTER_VIEW);
            if (wizardWorkspace.SmartParts.Contains(part))
            {
                wizardWorkspace.Close(part);
            }
        }

        public void AddSmartParts()
        {
            var wizardWorkspace = Workspaces[WorkSpaceNames.MAIN_SHELL_WORKSPACE] as WizardWorkSpace;
            if (wizardWorkspace == null)
            {
                throw new NullReferenceException("Report Wizard Workspace is NULL; aborting.");
            }

            // The intro page is shown with the Middle position.
            WizardSmartPartInfo info = new WizardSmartPartInfo();
            info.Position = WizardPagePosition.Middle;

            ReportIntroView view;
            // An intro view that is already registered is reused rather than creating a second one
            // under the same name.
            if (SmartParts.Contains(Common.Constants.SmartPartNames.REPORT_INTRO_VIEW))
            {
                view = SmartParts.Get(Common.Constants.SmartPartNames.REPORT_INTRO_VIEW) as ReportIntroView;
            }
            else
            {
                view = SmartParts.AddNew<ReportIntroView>(Common.Constants.SmartPartNames.REPORT_INTRO_VIEW);
            }

            // Hides the finish button so the intro page does not offer finishing.
            view.HideFinishButton = true;

            wizardWorkspace.Show(view, info);
            // Setting the index after Show selects the intro page; the designer starts the
            // workspace at -1.
            wizardWorkspace.CurrentPageIndex = 0;
        }
        #endregion
    }
}
