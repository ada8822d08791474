/*
 * Presenter for the report template list. It passes each user action (add, edit, remove, run, list
 * report types) straight to ReportTemplateWorkItemController and renders the controller's report
 * list into the view. The controller comes from the injected work item, and the view arrives later
 * through the write-only View property, so InitializeView and Dispose need the view set first.
 * Disposing removes the presenter and its view from the controller's work item.
 */
using System;
using System.Collections.Generic;


using Zalvitec.ixleVan.Client.Common;
using Zalvitec.ixleVan.Client.ReportViewModule.WorkItems;
using Microsoft.Practices.CompositeUI;
using Zalvitec.ixleVan.Client.ReportViewModule.Interfaces;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Microsoft.Practices.ObjectBuilder;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Client.ReportViewModule.Views;
using Zalvitec.ixleVan.Client.ReportViewModule.Constants;
using Zalvitec.ixleVan.Facade.ReportInterfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;

namespace Zalvitec.ixleVan.Client.ReportViewModule.Presenters
{
    public class ReportTemplatePresenter : PresenterBase, IDisposable
    {
        private IReportTemplateView _view;

        #region Controlled Items
        [InjectionConstructor]
        public ReportTemplatePresenter([ServiceDependency] ControlledWorkItem<ReportTemplateWorkItemController> workItem)
        {
            // Only the controller is kept. The work item is reached later through
            // Controller.WorkItem, which Dispose relies on.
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
                    // Removal is skipped when the Items collection is null. disposedValue is set
                    // either way, so a second Dispose call does nothing.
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


        #region Properties
        public ReportTemplateWorkItemController Controller { get; set; }

        public IReportTemplateView View
        {
            set { _view = value; }
        }

        [ServiceDependency]
        public IJobProvider JobService { get; set; }
        #endregion


        #region Public Members

        public void InitializeView()
        {
            List<ReportDTO> reports = this.Controller.GetReports();
            ((ReportTemplateView)_view).RenderReports(reports);
            return;
        }

        public List<IItemDescription> GetReportTypeDescriptions()
        {
            return Controller.GetReportTypeDescriptions();
        }

        public void AddReport(ReportType reportType)
        {
            this.Controller.AddReport(reportType);
            return;
        }

        public void EditReport( ReportDTO report, ReportType reportType)
        {
            this.Controller.EditReport(report, reportType);
        }

        public void RemoveReport(ReportDTO report)
        {
            this.Controller.RemoveReport(report);
            return;
        }

        public void RunReport(Zalvitec.ixleVan.Facade.DTO.ReportDTO report)
        {
            this.Controller.RunReport( report);
            return;
        }


        #endregion
 
      
    }
}
