/*
 * Builds the report wizard's seven pages in the main shell workspace each time the work item
 * starts running, and lets callers close or reshow single pages by smart part name. Pages are
 * registered in the work item's SmartParts collection and reused by name. Closing a page only
 * takes it out of the workspace, so a later show puts the same instance back.
 */
using System;
using System.Collections.Generic;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.Windows.Forms.Workspaces;
using Zalvitec.Windows.Forms.Wizard;
using Zalvitec.ixleVan.Facade.DTO;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;
using Zalvitec.ixleVan.Client.ReportWizardModule.Common;


namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common
{
    public class ReportWizardCommonWorkItem : WorkItem, IWizardWorkItem
    {

        public ReportDTO ReportDTO { get; set; }


        /// <summary>
        /// The base class does its own start-up first, and then the pages are built and shown.
        /// </summary>
        protected override void OnRunStarted()
        {
            base.OnRunStarted();
            AddSmartParts();
        }

       

        #region IWizardWorkitem

        public void AddSmartParts()
        {
            // A workspace of another type gives null from the as-cast and stops here with an
            // exception.
            WizardWorkSpace mainWorkspace = Workspaces[ReportWizardModule.Constants.WorkSpaceNames.MAIN_SHELL_WORKSPACE] as WizardWorkSpace;

            if (mainWorkspace == null)
                throw new NullReferenceException("Report Wizard Workspace is NULL; aborting.");

            // Each call inserts at the current end of the list, so indexes 0 to 6 simply append
            // and the list order is the wizard's page order.
            List<WizardPage> pages = new List<WizardPage>();

            AddSmartPart(Common.Constants.SmartPartNames.SET_REPORT_FILTER_VIEW,
                            typeof(Common.Views.FilterView), pages, 0);

            AddSmartPart(Common.Constants.SmartPartNames.SET_REPORT_VMPICKER_VIEW,
                            typeof(Common.Views.VMPicker_View), pages, 1);

            AddSmartPart(Common.Constants.SmartPartNames.SET_REPORT_COLUMNPICKER_VIEW,
                            typeof(Common.Views.ColumnPicker_View), pages, 2);

            AddSmartPart(Common.Constants.SmartPartNames.SET_REPORT_STYLE_VIEW,
                            typeof(Common.Views.Styling_View), pages, 3);

            AddSmartPart(Common.Constants.SmartPartNames.SET_REPORT_RECURRENCE_SCHEDULE_VIEW,
                            typeof(Common.Views.RecurrenceSchedule_View), pages, 4);

            AddSmartPart(Common.Constants.SmartPartNames.SET_REPORT_PUBLICATION_VIEW,
                            typeof(Common.Views.Publication_View), pages, 5);

            AddSmartPart(Common.Constants.SmartPartNames.SET_SUMMARY_VIEW,
                            typeof(Common.Views.Summary_View), pages, 6);

            // The wizard index is one-based: pages[0], the filter view, gets Index 1, and
            // pages[6], the summary, gets Index 7.
            for (int i = 0; i <= 6; i++)
            {
                WizardSmartPartInfo tem1 = new WizardSmartPartInfo();
                tem1.Index = i+1;
                mainWorkspace.Show(pages[i], tem1);
            }

        }

        /// <summary>
        /// The instances stay in SmartParts, so AddSmartParts or ShowSmartPart can reuse them
        /// later.
        /// </summary>
        public void RemoveSmartParts()
        {
            RemoveSmartPart(Common.Constants.SmartPartNames.SET_REPORT_FILTER_VIEW);
            RemoveSmartPart(Common.Constants.SmartPartNames.SET_REPORT_VMPICKER_VIEW);
            RemoveSmartPart(Common.Constants.SmartPartNames.SET_REPORT_COLUMNPICKER_VIEW);
            RemoveSmartPart(Common.Constants.SmartPartNames.SET_REPORT_STYLE_VIEW);
            RemoveSmartPart(Common.Constants.SmartPartNames.SET_REPORT_RECURRENCE_SCHEDULE_VIEW);
            RemoveSmartPart(Common.Constants.SmartPartNames.SET_REPORT_PUBLICATION_VIEW);
            RemoveSmartPart(Common.Constants.SmartPartNames.SET_SUMMARY_VIEW);
        }

        public void HideSmartPart(string name)
        {
            RemoveSmartPart(name);
        }

        /// <summary>
        /// Index is passed on unchanged, so it should follow the one-based numbering of
        /// AddSmartParts. A name that is not registered is ignored.
        /// </summary>
        public void ShowSmartPart(string name, int index)
        {
            WizardWorkSpace mainWorkspace = Workspaces[ReportWizardModule.Constants.WorkSpaceNames.MAIN_SHELL_WORKSPACE] as WizardWorkSpace;

            if (mainWorkspace == null)
                throw new NullReferenceException("Report Wizard Workspace is NULL; aborting.");

            WizardSmartPartInfo spi = new WizardSmartPartInfo();
            spi.Index = index;

            if (SmartParts.Contains(name))
            {
                object smartpart = SmartParts.Get(name);
                mainWorkspace.Show(smartpart, spi);
            }
        }

      


        /// <summary>
        /// This only closes the part if the workspace holds it, so a second call, or a call for a
        /// page never shown, does nothing.
        /// </summary>
        private void RemoveSmartPart(string name)
        {
            IWorkspace workspace = Workspaces[ReportWizardModule.Constants.WorkSpaceNames.MAIN_SHELL_WORKSPACE];
            object part = SmartParts.Get(name);

            if (workspace.SmartParts.Contains(part))
            {
                workspace.Close(part);
            }

        }

        /// <summary>
        /// Reuses the page already registered under name, keeping its state, and only otherwise has
        /// the work item create and register a new pageType instance.
        /// </summary>
        private void AddSmartPart(string name, Type pageType, List<WizardPage> pages, int index)
        {

            if (SmartParts.Contains(name))
            {
                pages.Insert(index, (WizardPage)SmartParts.Get(name));
            }
            else
            {
                pages.Insert(index, (WizardPage)SmartParts.AddNew(pageType, name));
            }

        }
        #endregion
    }


}
