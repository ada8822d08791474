using System;
using System.Collections.Generic;
using Zalvitec.ixleVan.Facade;
using Zalvitec.Common;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.DTO;
using System.Runtime.Remoting;
using Microsoft.Practices.CompositeUI;
using System.Threading;
using Zalvitec.Logging;
using System.Data;
using Zalvitec.ixleVan.Facade.ReportInterfaces;


namespace Zalvitec.ixleVan.Client.Common.Services
{
    /// <summary>
    /// Registered with CompositeUI as the IReportProvider service and created only when first
    /// requested.
    /// </summary>
    [Service(typeof(IReportProvider), AddOnDemand = true)]
    public class ReportService : IReportProvider
    {
       private IReportProvider _remoteReportService;

        public ReportService()
        {
            Type provider = typeof(IReportProvider);

            // Only a proxy is built here; a wrong ServiceLocation shows up on the first report
            // call.
            _remoteReportService = (IReportProvider)Activator.GetObject(provider,
                LocalSettings.ServiceLocation + URICreator.GetURI(provider));                        
        }

        /// <summary>
        /// Calls made after Dispose throw NullReferenceException.
        /// </summary>
        public void Dispose()
        {
            _remoteReportService = null;
        }

        /// <summary>
        /// Gets the report.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns></returns>
        public ReportDTO GetReport(Guid id)
        {
            return _remoteReportService.GetReport(id);
        }

        /// <summary>
        /// Gets all reports.
        /// </summary>
        /// <returns></returns>
        public List<ReportDTO> GetReports()
        {
            return _remoteReportService.GetReports();
        }

        /// <summary>
        /// Removes the report.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>BizReportResponseResult</returns>
        public ReportResponse RemoveReport(Guid id)
        {
            // Only RemotingException leads to the retry. Any other exception from this first call
            // propagates at once and is not logged.
            try
            {
                return _remoteReportService.RemoveReport(id);
            }
            catch (RemotingException e)
            {
                // putting some log here for testing purposes
                Zalvitec
                    .Logging.Logger.Get().WriteMessage(e.Message
                    + " sleeping for 2 seconds and trying again");
            }
            // Blocks the calling thread for 2000 ms before the one retry. A failing remove
            // therefore costs two remote calls plus two seconds before the caller sees the
            // exception.
            Thread.Sleep(2000);

            // try again here; let exception occur if it happens a second time
            try
            {
                return _remoteReportService.RemoveReport(id);
            }
            catch (Exception e)
            {
                Logger.Get().WriteError("RS remove exception: {0}", e.Message);
                Logger.Get().WriteError(e);
                // A bare throw keeps the original stack trace, so the caller sees the second
                // failure as it happened remotely.
                throw;
            }
        }

        /// <summary>
        /// Gets the report type.
        /// </summary>
        /// <param name="reportType">The report type.</param>
        /// <returns></returns>
        public ReportDTO GetReportType(string reportType)
        {
            return _remoteReportService.GetReportType(reportType);
        }


        /// <summary>
        /// Gets the report type descriptions.
        /// </summary>
        /// <returns></returns>
        public List<IItemDescription> GetReportTypeDescriptions()
        {
            return _remoteReportService.GetReportTypeDescriptions();
        }

        /// <summary>
        /// Saves the report.
        /// </summary>
        /// <param name="report">The report.</param>
        /// <returns></returns>
        public IdReportResponse SaveReport(ReportDTO report)
        {
            // Same pattern as RemoveReport: a RemotingException gets one retry after two seconds,
            // so the save is sent at most twice.
            try
            {
                return _remoteReportService.SaveReport(report);
            }
            catch (RemotingException e)
            {
                // putting some log here for testing purposes
                Zalvitec
                    .Logging.Logger.Get().WriteMessage(e.Message
                    + " sleeping for 2 seconds and trying again");
            }
            Thread.Sleep(2000);

            // try again here; let exception occur if it happens a second time
            try
            {
                return _remoteReportService.SaveReport(report);
            }
            catch (Exception e)
            {
                Logger.Get().WriteError("RS Save exception: {0}", e.Message);
                Logger.Get().WriteError(e);
                // Rethrown after logging; the caller must handle the failure of the second
                // attempt.
                throw;
            }
        }


        /// <summary>
        /// Get Report names that exist in the database, so that if user 
        /// tries to name report upon save, compare to this list.
        /// </summary>
        /// <returns></returns>
        public List<string> GetExistingReportNames()
        {
            return _remoteReportService.GetExistingReportNames();
        }


        /// <summary>
        /// Gets the output data.
        /// </summary>
        /// <param name="reportId">The report id.</param>
        /// <returns></returns>
        public DataTable GetOutputData(Guid reportId)
        {
            return _remoteReportService.GetOutputData(reportId);
        }
    }
}
