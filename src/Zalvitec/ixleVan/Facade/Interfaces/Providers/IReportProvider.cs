/*
 * Declares storage and lookup of report definitions as ReportDTO values keyed by Guid, plus
 * report-type descriptions and existing names. SaveReport and RemoveReport answer with response
 * objects, and GetOutputData returns a DataTable for a report id.
 */
namespace Zalvitec.ixleVan.Facade.Interfaces.Providers
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using Zalvitec.ixleVan.Facade.DTO;
    using Zalvitec.ixleVan.Facade.ReportInterfaces;
    public interface IReportProvider
    {
        ReportDTO GetReportType(string reportType);
        List<IItemDescription> GetReportTypeDescriptions();
        ReportDTO GetReport(Guid id);
        List<ReportDTO> GetReports();
        ReportResponse RemoveReport(Guid id);
        IdReportResponse SaveReport(ReportDTO report);
        List<string> GetExistingReportNames();
        DataTable GetOutputData(Guid reportId);
    }
}
