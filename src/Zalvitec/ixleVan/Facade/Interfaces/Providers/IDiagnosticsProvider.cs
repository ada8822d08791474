/*
 * Creates a bug report from the given information and returns a Guid for it.
 */
using System;
using Zalvitec.ixleVan.Facade.BugReport;

namespace Zalvitec.ixleVan.Facade.Interfaces.Providers
{
    public interface IDiagnosticsProvider
    {
        Guid CreateBugReport(BugReportInfo bugReportInfo);
    }
}
