/*
 * Defines the restore task report. Its query comes from ReportQueryFactory by report name with the
 * show-all-columns flag; the name, an empty description, the type and auto-run follow, and
 * InitReportColumnNames runs last.
 */
using System;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Reports.Implementations;

namespace Zalvitec.ixleVan.Reports.ReportTemplates
{
    [Serializable]
    public class RestoreReportTemplate : ReportDTO
    {
        public RestoreReportTemplate(bool autoRun, bool showAllColumnsUsed)
        {
            var query = ReportQueryFactory.GetReportQueryByType("Restore Task Report", showAllColumnsUsed);

			ReportQuery = query;
            Name = "Restore Task Report";
            Description = "";
            Type = ReportType.RestoreReport;
            AutoRun = autoRun;

            ReportColumnNames = InitReportColumnNames();
        }
    }
}
