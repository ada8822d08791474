/*
 * Defines the restore job summary report. The constructor fetches its query by report name from
 * ReportQueryFactory, passing the show-all-columns flag, sets the name, an empty description, the
 * type and auto-run, and calls InitReportColumnNames last.
 */
using System;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Reports.Implementations;

namespace Zalvitec.ixleVan.Reports.ReportTemplates
{
    [Serializable]
    public class RestoreJobSummaryReportTemplate : ReportDTO
    {
        public RestoreJobSummaryReportTemplate(bool autoRun, bool showAllColumnsUsed)
        {
            var query = ReportQueryFactory.GetReportQueryByType("Restore Job Summary Report", showAllColumnsUsed);

			ReportQuery = query;
            Name = "Restore Job Summary Report";
            Description = "";
            Type = ReportType.RestoreJobSummaryReport;
            AutoRun = autoRun;

            ReportColumnNames = InitReportColumnNames();
        }


    }
}
