/*
 * Presenter for a single report viewer page. It turns a report's theme, output data and column
 * names into report definition markup held in memory. The controller comes from the injected work
 * item, and the view is supplied through the write-only View property; Dispose removes both from
 * the controller's work item. GenerateRdlc passes the report's parts and the requested export type
 * to RdlGenerator and returns the resulting stream to the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;
using Microsoft.Practices.CompositeUI.Commands;

using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.ReportViewModule.WorkItems;
using Zalvitec.ixleVan.Client.ReportViewModule.Interfaces;
using Zalvitec.ixleVan.Client.ReportViewModule.Constants;
using Zalvitec.ixleVan.Client.Common.EventArguments;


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
using Infragistics.Practices.CompositeUI.WinForms;
using Zalvitec.ixleVan.Client.ReportViewModule.Properties;

namespace Zalvitec.ixleVan.Client.ReportViewModule.Presenters
{
    public class ReportViewerPagePresenter : PresenterBase, IDisposable
    {
        private IReportViewerPage _view;

        #region Controlled Items
        [InjectionConstructor]
        public ReportViewerPagePresenter([ServiceDependency] ControlledWorkItem<ReportViewerPageWorkItemController> workItem)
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
                    // The Items collection may be null at disposal time, so removal is guarded.
                    // disposedValue is still set afterwards, so repeated calls do nothing.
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
        public ReportViewerPageWorkItemController Controller { get; set; }

        public IReportViewerPage View
        {
            set { _view = value; }
        }

        #endregion

        public ReportDTO ReportDTO { get; set; }


        public MemoryStream GenerateRdlc(ReportDTO report, ReportExportType exportType)
        {
            // When there is nothing to render, the method returns null instead of a stream. report
            // and report.Report must not be null, because they are read here, before the try
            // block.
            if ((report.Theme == null) || (report.Report.OutputData == null))
            {
                return null;
            }

            try
            {


                RdlGenerator rdlGenerator = new RdlGenerator(report.Theme, report.Report.OutputData, report.ReportColumnNames);


                // The export type, for example PDF or Excel, is the only per-call option besides
                // the theme, data and column names given to the constructor.
                rdlGenerator.ExportFileType = exportType;
                System.IO.MemoryStream memStream = rdlGenerator.GenerateRdl();
                return memStream;
            }
            catch (Exception err)
            {
                String eMsg = err.ToString();
                // Any exception from the generator gives null, the same result as missing input,
                // so callers cannot tell the two cases apart and must check for null.
                return null; // cannot convert
            }
        }
    }
}
