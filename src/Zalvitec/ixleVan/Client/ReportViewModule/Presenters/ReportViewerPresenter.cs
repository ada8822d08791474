/*
 * Drives the report viewer area: it loads reports on request, keeps the report toolbar in step
 * with the active report and forwards toolbar commands to the view. Show-report events arrive on
 * the UI thread and lead to RefreshReport. RefreshReport reloads the report through
 * IReportProvider by id, builds its executable part if needed, attaches fresh output data and
 * passes it to the view. When the My Reports group becomes active, PDF and Excel entries are added
 * under the Report Save popup, and the buttons are enabled according to whether the view has an
 * active report. Command handlers send print, layout, save, close and refresh to the view.
 */
using System;
using System.Collections.Generic;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;

using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.ReportViewModule.WorkItems;
using Zalvitec.ixleVan.Client.ReportViewModule.Interfaces;
using Zalvitec.ixleVan.Client.ReportViewModule.Constants;
using Zalvitec.ixleVan.Client.Common.EventArguments;

using Infragistics.Practices.CompositeUI.WinForms;

using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.ReportInterfaces;
using ReportExportType = Zalvitec.ixleVan.Facade.ReportInterfaces.ReportExportType;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;

using Zalvitec.ixleVan.Reports;
using Zalvitec.ixleVan.Reports.ReportGenerator;
using Zalvitec.ixleVan.Reports.Implementations;
using System.Windows.Forms;

using Infragistics.Win.UltraWinToolbars;

using Zalvitec.ixleVan.Client.ReportViewModule.Properties;
using Zalvitec.ixleVan.Localization;

using Shortcut = System.Windows.Forms.Shortcut;


namespace Zalvitec.ixleVan.Client.ReportViewModule.Presenters
{
    public class ReportViewerPresenter : PresenterBase, IDisposable
    {
        private IReportViewerView _view;
        /// <summary>
        /// Backing field for ReportService. It stays null until the service dependency is injected.
        /// </summary>
        private IReportProvider _reportService;

       #region Constructor
        [InjectionConstructor]
        public ReportViewerPresenter([ServiceDependency] ControlledWorkItem<ReportViewerWorkItemController> workItem)
        {
            this.Controller = workItem.Controller;

        }
        #endregion


        #region IDisposable implementation
        private bool disposedValue = false;		        // To detect redundant calls

        protected virtual void Dispose(bool disposing)
        {
            if (!this.disposedValue)
            {
                if (disposing)
                {
                    if (this.Controller.WorkItem.Items != null)
                    {
                        this.Controller.WorkItem.Items.Remove(this);
                        this.Controller.WorkItem.Items.Remove(_view);
                    }
                }
            }

            this.disposedValue = true;
        }
        #region IDisposable Members
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
        #endregion

        #region UIPresenter Members
        public ReportViewerWorkItemController Controller { get; set; }


		#region Properties
		public IReportViewerView View
        {
            set { _view = value; }
        }
		#endregion Properties

		#region Services
		[ServiceDependency]
        public IReportProvider ReportService
        {
            get 
            {
                return _reportService;
            }
            set
            {
                // A null assignment is ignored, so once a provider is set it can be replaced by
                // another provider but never cleared.
                if( value != null) 
                    _reportService = value;
            }
        }
		#endregion Services

		#endregion

        #region Public Members
        /// <summary>
        /// Adds report buttons to the global toolbar
        /// </summary>
        public void CreateReportButtons()
        {
            // The main toolbar workspace must be an UltraToolbarsManagerWorkspace that holds a
            // popup tool keyed "Report Save", the same text as CommandNames.REPORT_SAVE. Without
            // that popup this method adds nothing.
            UltraToolbarsManagerWorkspace ultraToolbarsManagerWorkspace = Controller.WorkItem.Workspaces[WorkspaceNames.ToolbarMainWorkspace] as
                UltraToolbarsManagerWorkspace;
            PopupMenuTool parentTool = ultraToolbarsManagerWorkspace.Tools["Report Save"] as PopupMenuTool;
            if (parentTool == null)
            {
                // parent tool is not configured, this could be a desing level configuration issue
                return;
            }

            
            // This runs each time My Reports becomes active, and the check keeps the entries from
            // being added twice. The first time, neither key exists and both buttons are created;
            // later calls find them already in the popup.
            if (!IsToolConfigured(Constants.CommandNames.REPORT_SAVE_PDF, ultraToolbarsManagerWorkspace.Tools, parentTool))
            {
                UIHelper.AddPopupButtonTool(ultraToolbarsManagerWorkspace.Tools, parentTool.Tools, Controller.WorkItem, "PDF", Constants.CommandNames.REPORT_SAVE_PDF, Shortcut.None,
                Properties.Resources.save_acrobat16x16);
            }

            if (!IsToolConfigured(Constants.CommandNames.REPORT_SAVE_EXCEL, ultraToolbarsManagerWorkspace.Tools, parentTool))
            {
                UIHelper.AddPopupButtonTool(ultraToolbarsManagerWorkspace.Tools, parentTool.Tools, Controller.WorkItem, "Excel", Constants.CommandNames.REPORT_SAVE_EXCEL, Shortcut.None,
                Properties.Resources.save_excel16x16);
            }
        }

        /// <summary>
        /// Enables or disables toolbar buttons (Close, Print, etc) based on if active document is a report and appropriate
        /// </summary>
        public void EnableDisableButtons()
        {
            // The button states depend only on whether the view has an active report. The PDF and
            // Excel child entries are not touched here.
            if (_view.GetActiveReport() == null)
            {
                SetButtonEnable(CommandNames.REPORT_PRINT, false);
                SetButtonEnable(CommandNames.REPORT_PRINT_LAYOUT, false);
                SetButtonEnable(CommandNames.REPORT_PAGE_SETUP, false);
                SetButtonEnable(CommandNames.REPORT_SAVE, false);
                SetButtonEnable(CommandNames.REPORT_REFRESH, false);
                SetButtonEnable(CommandNames.REPORT_CLOSE, false);
            }
            else
            {
                SetButtonEnable(CommandNames.REPORT_PRINT, true);
                SetButtonEnable(CommandNames.REPORT_PRINT_LAYOUT, true);
                SetButtonEnable(CommandNames.REPORT_PAGE_SETUP, true);
                SetButtonEnable(CommandNames.REPORT_PRINT, true);
                SetButtonEnable(CommandNames.REPORT_SAVE, true);
                SetButtonEnable(CommandNames.REPORT_REFRESH, true);
                SetButtonEnable(CommandNames.REPORT_CLOSE, true);

            }
        }

        /// <summary>
        /// Returns true when a root tool with the command key exists, attaching it to the popup if
        /// it is not already there. Returns false only when no root tool has the key, which tells
        /// the caller to create a new button.
        /// </summary>
        private bool IsToolConfigured(string commandName, RootToolsCollection toolBarTools, PopupMenuTool popup)
        {
            bool configured = false;
            foreach (ToolBase tool in toolBarTools)
            {
                if (tool.Key == commandName)
                {
                    foreach (ToolBase popupTool in popup.Tools)
                    {
                        if (popupTool.Key == commandName)
                        {
                            configured = true;
                            break;
                        }
                    }
                    if (configured)
                    {
                        break;
                    }
                    // reuse the already configured one
                    popup.Tools.Add(tool);
                    configured = true;
                    break;
                }
            }

            return configured;
        }
        private void SetButtonEnable(string buttonKey, bool enabled)
        {
            // A missing button (null) is skipped silently, so an unconfigured command key simply
            // changes nothing.
            ToolBase toolBaseButton = Controller.GetToolbarButton(buttonKey);
            if (toolBaseButton != null)
            {
                toolBaseButton.SharedProps.Enabled = enabled;
            }
        }

        /// <summary>
        /// Reloads the report from the provider by id instead of using any DTO the caller holds. It
        /// returns without showing anything if it cannot get the report, its query, an executable
        /// report or the output data.
        /// </summary>
        private void RefreshReport(Guid reportId)
        {
            ReportDTO report = ReportService.GetReport(reportId);
            if (report == null)
                return;

            if (report.ReportQuery == null)
                return;

            IExecuteReport reportBase = report.Report;
            if (reportBase == null)
            {
                // The executable report is built from the query only when the loaded DTO has none.
                // It is stored on that DTO so the OutputData assignment below has a target.
                reportBase = ExecuteReportFactory.GetReport(report.ReportQuery);
                if (reportBase == null)
                    return;
                report.Report = reportBase;
            }


            // Output data is fetched on every refresh, so even a report whose executable part
            // already existed shows current data.
            System.Data.DataTable dataTable = ReportService.GetOutputData(report.Id);
            if (dataTable != null)
            {
                report.Report.OutputData = dataTable;
            }
            else
            {
                return;
            }

            try
            {
                _view.ShowReport(report);
            }
            catch
            {
				MessageBox.Show(Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.AnExceptionOccurredWhenRptRun);
            }
        }
        #endregion



        #region Event Handlers

        [EventSubscription(Constants.Events.SHOW_REPORT_EVENT, ThreadOption.UserInterface)]
        public void ShowReportEventHanlder(object sender, DataEventArgs<ReportDTO> e)
        {
            // Only the id of the published DTO is used. The report is reloaded by that id, so the
            // other fields in the event data have no effect.
            Guid rptId = e.Data.Id;
            RefreshReport(rptId);
        }

        [EventSubscription(Constants.Events.SELECT_REPORT_EVENT, ThreadOption.UserInterface)]
        public void SelectReportEventHanlder(object sender, DataEventArgs<ReportDTO> e)
        {

            ReportDTO rpt = e.Data;
            _view.SelectReport(rpt);
        }

        [EventSubscription(Constants.Events.REMOVE_REPORT_EVENT, ThreadOption.UserInterface)]
        public void RemoveReportEventHanlder(object sender, DataEventArgs<ReportDTO> e)
        {
            _view.RemoveReport(e.Data);
        }

        [EventSubscription("Global::ixleVan//ActiveGroupChanged", ThreadOption.UserInterface)]
        public void ActiveGroupChangedHandler(object sender, ActiveGroupChangedEventArgs e)
        {
            // Other groups are ignored, so the report buttons are created and updated only when
            // the report group becomes active.
            if (e.GroupName == "My Reports")
            {
                CreateReportButtons();
                EnableDisableButtons();
            }
        }
        #endregion



        #region UI commands

        [CommandHandler(CommandNames.REPORT_PRINT)]
        public void PrintReportHandler(object sender, EventArgs e)
        {
            _view.PrintReport();
        }

        [CommandHandler(CommandNames.REPORT_PRINT_LAYOUT)]
        public void PrintLayoutHandler(object sender, EventArgs e)
        {
            _view.PrintLayout();
        }


        [CommandHandler(CommandNames.REPORT_PAGE_SETUP)]
        public void PageSetupHandler(object sender, EventArgs e)
        {
            _view.PageSetup();
        }


        [CommandHandler(CommandNames.REPORT_SAVE_PDF)]
        public void SaveReportPDFHandler(object sender, EventArgs e)
        {
            _view.SaveReport(ReportExportType.PDF);
        }

        [CommandHandler(CommandNames.REPORT_SAVE_EXCEL)]
        public void SaveReportExcelHandler(object sender, EventArgs e)
        {
            _view.SaveReport(ReportExportType.Excel);
        }

        [CommandHandler(CommandNames.REPORT_CLOSE)]
        public void CloseReortHandler(object sender, EventArgs e)
        {
            _view.CloseReport();
        }
        [CommandHandler(CommandNames.REPORT_REFRESH)]
        public void RefreshReortHandler(object sender, EventArgs e)
        {
            // Refreshes whichever report the view reports as active, through the same reload path
            // as the show-report event.
            Guid rptId = _view.GetActiveReportId();
            RefreshReport(rptId);
        }
        

        #endregion

    }
}
