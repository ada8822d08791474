/*
 * Remotable manager whose single operation passes bug report details to the diagnostics service
 * and returns the Guid that service produces.
 */
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Service.Managers.Interfaces;

namespace Zalvitec.ixleVan.Service.Managers
{
	internal class DiagnosticsManager :
		Manager<IDiagnosticsService, IDiagnosticsProvider>, IDiagnosticsManager
	{
		public DiagnosticsManager(IDiagnosticsService service)
			: base(service)
		{

		}

		public System.Guid CreateBugReport(Facade.BugReport.BugReportInfo bugReportInfo)
		{
			return Service.CreateBugReport(bugReportInfo);
		}
	}
}
