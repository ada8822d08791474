/*
 * Starts a bug report through the diagnostics service. When the completion event for that request
 * arrives, it writes the report text to a file and raises RunCompleted. RunAsync must come first,
 * since it stores the request id and file path the handler needs. The handler runs on a background
 * thread, and so do RunCompleted subscribers.
 */
using System;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.EventBroker;
using Microsoft.Practices.CompositeUI.Utility;
using Zalvitec.ixleVan.Facade.BugReport;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using System.IO;

namespace Zalvitec.ixleVan.Client.Shell.ReportBug
{
    public class BugReportRunner : Object
    {
        #region Properties

        [ServiceDependency]
        public IDiagnosticsProvider DiagnosticsService { get; set; }

        private Guid RequestId { get; set; }

        private BugReportInfo ReportInfo { get; set; }

        #endregion

        #region Events

        public event EventHandler<DataEventArgs<PackagedBugReport>> RunCompleted;

        #endregion

        #region Methods

        public void RunAsync(BugReportInfo bugReportInfo)
        {
            ReportInfo = bugReportInfo;
            RequestId = DiagnosticsService.CreateBugReport(bugReportInfo);
        }

        #endregion
        #region Events Handlers
        [EventSubscription("Global::ixleVan//Client//BugReportCompletedEvent", ThreadOption.Background)]
        public void OnBugReportCompleted(object sender, DataEventArgs<BugReport> e)
        {
            // A later RunAsync call replaces RequestId, so completion of an earlier request is
            // ignored.
            if (e.Data.RequestId.Equals(RequestId))
            {
                PackageReport(e.Data, ReportInfo.ReportFilePath);
                InvokeRunCompleted(new DataEventArgs<PackagedBugReport>(new PackagedBugReport(e.Data, ReportInfo.ReportFilePath)));
            }
        }
        #endregion
        #region Private members

        private static void PackageReport(BugReport data, string filePath)
        {
            // With a null or empty path nothing is written, but RunCompleted still fires.
            if (!String.IsNullOrEmpty(filePath))
            {
                // the desktop folder the wizard writes to may not exist (Mono: $HOME/Desktop)
                Directory.CreateDirectory(Path.GetDirectoryName(filePath));
                // This overwrites any existing file, and the finally block closes the writer even
                // if Write throws.
                StreamWriter sw = File.CreateText(filePath);
                try
                {
                    sw.Write(data.Result);
                }
                finally
                {
                    sw.Close();
                    sw.Dispose();
                }
            }
        }
        #endregion

        public void InvokeRunCompleted(DataEventArgs<PackagedBugReport> e)
        {
            // The local copy stops an unsubscribe after the null check from causing a call through
            // null.
            EventHandler<DataEventArgs<PackagedBugReport>> handler = RunCompleted;
            if (handler != null) handler(this, e);
        }
    }
}
