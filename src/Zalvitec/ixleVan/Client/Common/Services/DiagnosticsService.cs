/*
 * Forwards bug-report creation to the remote IDiagnosticsProvider through a .NET Remoting proxy
 * built once in the constructor. With a readonly field and no Dispose, the proxy lives as long as
 * this instance and the returned Guid comes straight from the service.
 */
using System;
using Zalvitec.Common;
using Zalvitec.ixleVan.Facade.BugReport;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;

namespace Zalvitec.ixleVan.Client.Common.Services
{
    public class DiagnosticsService : IDiagnosticsProvider
    {
        private readonly IDiagnosticsProvider _remoteDiagnosticsService;

        public DiagnosticsService()
        {
            Type requestedType = typeof(IDiagnosticsProvider);
            _remoteDiagnosticsService = (IDiagnosticsProvider)(Activator.GetObject(requestedType, LocalSettings.ServiceLocation + URICreator.GetURI(requestedType)));
        }

        public Guid CreateBugReport(BugReportInfo bugReportInfo)
        {
            return _remoteDiagnosticsService.CreateBugReport(bugReportInfo);
        }
    }
}
