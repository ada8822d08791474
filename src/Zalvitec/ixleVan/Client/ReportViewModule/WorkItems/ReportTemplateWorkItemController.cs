/*
 * Drives the report-template side of the report module. On Run it adds a ReportTemplateView to the
 * work item and registers it as the "My Reports" explorer-bar group. Adding or editing goes
 * through a wizard work item shown as a modal dialog. On OK the result is placed in the view's
 * tree, saved through the injected IReportProvider, then announced through the global
 * ShowReportEvent. Removal deletes the report through the provider and publishes
 * RemoveReportEvent. Run must come first, since the tree helpers use the view it creates.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Practices.CompositeUI.WinForms;
using Infragistics.Win.UltraWinDock;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.ReportViewModule.Constants;
using Zalvitec.ixleVan.Client.ReportViewModule.Views;
using Zalvitec.ixleVan.Client.ReportWizardModule;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.ReportInterfaces;
using Zalvitec.ixleVan.Localization.Properties;
using Resources = Zalvitec.ixleVan.Client.ReportViewModule.Properties.Resources;

namespace Zalvitec.ixleVan.Client.ReportViewModule.WorkItems
{
    public class ReportTemplateWorkItemController : WorkItemController
    {
        private ReportTemplateView _view;
        private IReportProvider _reportService;
        /// <summary>
        /// Each controller instance gets a random key, so its view's entry in WorkItem.Items is
        /// unique to that controller.
        /// </summary>
        private readonly string _reportViewModuleId = Guid.NewGuid().ToString();

        /// <summary>
        /// The CAB injector fills this property; a null assignment is ignored, so a provider that
        /// is already set is kept.
        /// </summary>
        [ServiceDependency]
        public IReportProvider ReportService
        {
            get
            {
                return _reportService;
            }
            set
            {
                if (value != null)
                {
                    _reportService = value;
                }
            }
        }
        #region Run and Methods Called from MES Modules

        public override void Run()
        {
            // Order matters: ExtendUI hands _view to the explorer-bar group, so the view must
            // exist first.
            AddViews();
            ExtendUI();
        }

        public List<IItemDescription> GetReportTypeDescriptions()
        {
            return ReportService.GetReportTypeDescriptions();
        }

        public List<ReportDTO> GetReports()
        {
            return ReportService.GetReports();
        }

        public IdReportResponse  SaveReport(ReportDTO report)
        {
            Logger.Get().WriteMessage("SaveReport" + report.Id);
            return ReportService.SaveReport(report);
        }

        public ReportResponse RemoveReport(Guid id)
        {
            return ReportService.RemoveReport(id);
        }
        #endregion

        #region Report Methods

        /// <summary>
        /// A null result from the wizard (no template, cancel or failure) skips both steps;
        /// otherwise the report is saved before ShowReportEvent is raised.
        /// </summary>
        public void AddReport(ReportType reportType)
        {
            ReportDTO report = AddNewReport(reportType);
            if (report != null)
            {
                Logger.Get().WriteMessage("ReportViewModule: AddedReport " + report.Id);
                SaveReport(report);
                RunReport(report);
            }
        }
        /// <summary>
        /// Saves and reruns only when the wizard closed with OK; an exception thrown during the
        /// edit propagates, so nothing is saved in that case.
        /// </summary>
        public void EditReport(ReportDTO report, ReportType reportType)
        {
            bool b = EditExistingReport(report, reportType);
            if (b)
            {
                SaveReport(report);
                RunReport(report);
            }
        }
        public void RemoveReport(ReportDTO report)
        {
            // This calls the Guid overload, which deletes the report through the provider; the
            // event is raised whatever that response holds.
            RemoveReport(report.Id);
            if (RemoveReportEventHandler != null)
            {
                RemoveReportEventHandler(this, new DataEventArgs<ReportDTO>(report));
            }
        }
        public void RunReport(ReportDTO report)
        {
            // With no subscriber the event is null, so nothing is raised; the EventBroker wires
            // subscribers to the ShowReportEvent topic.
            if (ShowReportEventHandler != null)
            {
                ShowReportEventHandler(this, new DataEventArgs<ReportDTO>(report));
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Returns the new report from the wizard, or null when the template lookup fails, the form
        /// is missing, the dialog is not OK, the wizard yields no report, or an exception occurs,
        /// which is shown and logged.
        /// </summary>
        public ReportDTO AddNewReport(ReportType reportType)
        {
            ReportWizardModuleWorkItem reportWizardWkItem = null;
            try
            {
                // Reuses the wizard work item under the module key if one exists, otherwise
                // creates it.
                reportWizardWkItem = WorkItem.WorkItems.Get<ReportWizardModuleWorkItem>(ModuleNames.REPORT_MODULE);
                if (reportWizardWkItem == null)
                {
                    reportWizardWkItem = WorkItem.WorkItems.AddNew<ReportWizardModuleWorkItem>(ModuleNames.REPORT_MODULE);
                }
                // Each type maps to a template name in the provider, e.g. ReportType.Restore looks
                // up "Restore Task Report"; a type not listed assigns nothing.
                switch (reportType)
                {
                    case ReportType.Backup:
                        reportWizardWkItem.ReportDTO = ReportService.GetReportType("Backup Task Report");
                        break;
                    case ReportType.Restore:
                        reportWizardWkItem.ReportDTO = ReportService.GetReportType("Restore Task Report");
                        break;
                    case ReportType.Replicate:
                        reportWizardWkItem.ReportDTO = ReportService.GetReportType("Replicate Task Report");
                        break;
                    case ReportType.BackupJobSummary:
                        reportWizardWkItem.ReportDTO = ReportService.GetReportType("Backup Job Summary Report");
                        break;
                    case ReportType.RestoreJobSummary:
                        reportWizardWkItem.ReportDTO = ReportService.GetReportType("Restore Job Summary Report");
                        break;
                    case ReportType.ReplicateJobSummary:
                        reportWizardWkItem.ReportDTO = ReportService.GetReportType("Replicate Job Summary Report");
                        break;                    
                    
                }
                // If the provider returns no template, the wizard is never run and null is
                // returned.
                if (reportWizardWkItem.ReportDTO == null)
                {
                    return null;
                }
                reportWizardWkItem.Run();

                // The wizard's form is registered under the wizard workspace name; a missing or
                // non-Form item falls through to termination and null.
                Form reportWizardForm = reportWizardWkItem.Items[WorkspaceNames.ReportWizardModuleWorkSpace] as Form;
                if (reportWizardForm != null && reportWizardForm.ShowDialog() == DialogResult.OK)
                {
                    if (reportWizardWkItem.ReportDTO != null)
                    {
                        AddReportToTree(reportWizardWkItem.ReportDTO, reportType);                        
                        // The DTO is held in a local before Terminate so it can be returned
                        // afterwards.
                        ReportDTO report = reportWizardWkItem.ReportDTO;
                        if (reportWizardWkItem.Status != WorkItemStatus.Terminated)
                        {
                            reportWizardWkItem.Terminate();
                        }
                        return report;
                    }
                }
                // This line is reached on cancel, when the form is missing, or when the wizard
                // cleared its report.
                reportWizardWkItem.Terminate();
            }
            catch (Exception ex)
            {
                if (reportWizardWkItem != null && reportWizardWkItem.Status != WorkItemStatus.Terminated)
                {
                    reportWizardWkItem.Terminate();
                }
                string s = ixleVanCommonStrings.ReportTemplateWkItem_addNew + ex.Message + "\n" + ex.StackTrace;
                MessageBox.Show(s);
                Logger.Get().WriteMessage(s);
            }
            return null;
        }


        /// <summary>
        /// Runs the wizard over the given report. Returns true on OK, and false on cancel or when
        /// the form is missing. Exceptions are shown, logged and rethrown after the wizard is
        /// terminated.
        /// </summary>
        public bool EditExistingReport(ReportDTO reportDTO, ReportType reportType)
        {
            ReportWizardModuleWorkItem reportWizardWkItem = null;
            try
            {
                reportWizardWkItem = WorkItem.WorkItems.Get<ReportWizardModuleWorkItem>(ModuleNames.REPORT_MODULE) ??
                                        WorkItem.WorkItems.AddNew<ReportWizardModuleWorkItem>(ModuleNames.REPORT_MODULE);

                var report = reportDTO;
                reportWizardWkItem.ReportDTO = report;
                reportWizardWkItem.ReportDTO.Name = report.Name;
                reportWizardWkItem.ReportDTO.Description = report.Description;

                reportWizardWkItem.Run();

                Form reportWizardForm = reportWizardWkItem.Items[WorkspaceNames.ReportWizardModuleWorkSpace] as Form;
                if (reportWizardForm != null)
                {
                    if (reportWizardForm.ShowDialog() == DialogResult.OK)
                    {
                        if (reportWizardWkItem.ReportDTO != null)
                        {
                            // The old node is removed first, then a node for the wizard's report
                            // is added under the same type.
                            RemoveReportFromTree(reportDTO, reportType);
                            AddReportToTree(reportWizardWkItem.ReportDTO, reportType);
                        }
                        // The OK path returns true even when the wizard produced no report; in
                        // that case the tree is left as it was.
                        reportWizardWkItem.Terminate();
                        return true;
                    }
                    reportWizardWkItem.Terminate();
                }
            }
            catch (Exception ex)
            {
                if (reportWizardWkItem != null && reportWizardWkItem.Status != WorkItemStatus.Terminated)
                {
                    reportWizardWkItem.Terminate();
                }
                string s = ixleVanCommonStrings.ReportTemplateWrkItem_Edit + ex.Message + "\n" + ex.StackTrace;
                MessageBox.Show(s);
                Logger.Get().WriteMessage(s);
                throw ex;
            }
            return false;
        }

        private void AddViews()
        {
            // The key is the per-instance GUID above, and Fill docking makes the view fill its
            // host container.
            _view = WorkItem.Items.AddNew<ReportTemplateView>(_reportViewModuleId);
            _view.Name = "ReportViewTemplates";
            _view.Dock = DockStyle.Fill;
        }

        private void ExtendUI()
        {
            // The "My Reports" key is the same group key the viewer controller uses for its dock
            // pane and its toolbar buttons.
            UIExtensionSite site = WorkItem.UIExtensionSites[UIExtensionSiteNames.MAIN_EXPLORER_BAR];
            UIHelper.AddOutlookBarGroup("My Reports", ixleVanCommonStrings.MyReports, ixleVanCommonStrings.ManageAndViewYourReports, Properties.Resources.Report16x16, site, _view);

            // The cast yields null for any other workspace type, and the close-button setting is
            // then skipped.
            var dockWorkspace = WorkItem.Workspaces[WorkspaceNames.DockMainWorkSpace] as UltraDockWorkspace;
            if (dockWorkspace != null)
            {
                dockWorkspace.ShowCloseButton = false;
            }
        }

        /// <summary>
        /// Both tree helpers use _view, so they work only after Run.
        /// </summary>
        private void AddReportToTree(ReportDTO reportDTO, ReportType reportType)
        {
            _view.AddReportToTree(reportDTO, reportType);
        }

        private void RemoveReportFromTree(ReportDTO reportDTO, ReportType reportType)
        {
             _view.RemoveReportFromTree(reportDTO, reportType);
        }

        #endregion

        
        /// <summary>
        /// Global scope lets subscribers in any work item receive this topic, not just those in
        /// this one.
        /// </summary>
        [EventPublication("ShowReportEvent", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<ReportDTO>> ShowReportEventHandler;

        /// <summary>
        /// Published after the provider removal, carrying the removed report.
        /// </summary>
        [EventPublication("RemoveReportEvent", PublicationScope.Global)]
        public event EventHandler<DataEventArgs<ReportDTO>> RemoveReportEventHandler;


    }
}
