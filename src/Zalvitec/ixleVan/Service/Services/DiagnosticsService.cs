/*
 * Produces bug reports in the background. A request returns an id at once, while a thread-pool
 * work item runs every gatherer list from GathererFactory, builds one text report and hands it to
 * the client manager tagged with that id. The report has four sections in a fixed order, and
 * within each section the caller's flag value decides, entry by entry, whether the gatherer runs
 * or the line reads undisclosed. Gatherer exceptions are turned into text, so one failure does not
 * stop the rest.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using Zalvitec.Interfaces;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Facade.BugReport;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Autofac;

namespace Zalvitec.ixleVan.Service.Services
{
    using System.Collections.Generic;
    using Zalvitec.ixleVan.Service.Services.Diagnostics;

    internal class DiagnosticsService : IDiagnosticsService, IDiagnosticsProvider, IService
    {
        private Diagnostics.IGathererFactory GathererFactory { get; set; }
        private IClientManager Callback { get; set; }

        public DiagnosticsService(IClientManager clientManager, Diagnostics.IGathererFactory gathererFactory)
        {
            Callback = clientManager;
            GathererFactory = gathererFactory;
        }

        /// <summary>
        /// The returned id is the only link between this call and the later OnBugReportCompleted
        /// callback, so the caller must keep it to match the report when it arrives.
        /// </summary>
        public Guid CreateBugReport(BugReportInfo bugReportInfo)
        {
            var requestId = Guid.NewGuid();

            ThreadPool.QueueUserWorkItem(state =>
                                             {
                                                 var bugReport = GatherInfo(bugReportInfo, requestId);
                                                 Callback.OnBugReportCompleted(bugReport);
                                             }
                );

            return requestId;
        }

        private BugReport GatherInfo(BugReportInfo bugReportInfo, Guid requestId)
        {
            var bugReport = new BugReport
                                {
                                    RequestId = requestId,
                                    Result = GetResult(bugReportInfo)
                                };

            return bugReport;
        }

        private string GetResult(BugReportInfo bugReportInfo)
        {
            var gathered = new StringBuilder();

            // Bug answers come first. This section's flag is QuestionnaireInfo, while the answer
            // text comes from QuestionnaireAnswers.
            gathered.AppendLine(RunGatherers("Bug Information",
                () => GathererFactory.GetBugInfoGatherers(bugReportInfo.QuestionnaireAnswers),
                (int) bugReportInfo.QuestionnaireInfo,
                key => ((QuestionKey) key).ToString()));

            gathered.AppendLine(RunGatherers("Machine Information",
                GathererFactory.GetMachineInfoGatherers,
                (int) bugReportInfo.MachineInfo,
                key => ((MachineGatheredInfo) key).ToString()));

            gathered.AppendLine(RunGatherers("Service Information",
                GathererFactory.GetServiceInstallInfoGatherers,
                (int) bugReportInfo.IxleVanInstallInfo,
                key => ((IxleVanInstallGatheredInfo) key).ToString()));

            gathered.AppendLine(RunGatherers("ixleVan Data",
                GathererFactory.GetIxleVanDataInfoGatherers,
                (int) bugReportInfo.IxleVanDataRequestInfo,
                key => ((IxleVanDataGatheredInfo) key).ToString()));

            return gathered.ToString();
        }

        /// <summary>
        /// An entry runs only when all bits of its key are set in requestedInfo. With requestedInfo
        /// 5, key 4 gives 5 &amp; 4 = 4 and runs, while key 2 gives 0 and prints undisclosed; a key
        /// of 0 always passes. Section headers use a dash rule as long as the name, for example 15
        /// dashes for Bug Information.
        /// </summary>
        private static string RunGatherers(string sectionName,
                                    Func<IEnumerable<KeyValuePair<int, Func<string>>>> gatherers, 
                                    int requestedInfo,
                                    Func<int, string> keyToString)
        {
            var gathered = new StringBuilder();

            gathered.AppendLine(new string('-', sectionName.Length));
            gathered.AppendLine(sectionName);
            gathered.AppendLine(new string('-', sectionName.Length));
            gathered.AppendLine();
            gathered.AppendLine(gatherers()
                .Select(each => string.Format("[{0}]: {1}", keyToString(each.Key), (requestedInfo & each.Key) == each.Key ? RunGatherer(each.Value) : "undisclosed"))
                .ToRows());
            gathered.AppendLine();
            gathered.AppendLine();

            return gathered.ToString();
        }

        /// <summary>
        /// Returns the exception message and stack trace as the entry's text, so the report still
        /// completes and shows where gathering failed.
        /// </summary>
        private static string RunGatherer(Func<string> gather)
        {
            try
            {
                return gather();
            }
            catch (Exception ex)
            {
                return "Exception occurred when gathering information: " + ex.Message + "\nStack trace:" + ex.StackTrace;
            }
        }

        /// <summary>
        /// There is nothing to set up or clear: the service keeps no state beyond its two injected
        /// dependencies.
        /// </summary>
        public void Initialize()
        {
        }

        public void Reset()
        {
        }
    }
}
