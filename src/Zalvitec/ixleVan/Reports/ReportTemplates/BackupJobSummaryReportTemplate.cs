using System;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Reports.Implementations;

namespace Zalvitec.ixleVan.Reports.ReportTemplates
{
    [Serializable]
    public class BackupJobSummaryReportTemplate : ReportDTO
    {
        public BackupJobSummaryReportTemplate(bool autoRun, bool showAllColumnsUsed)
        {
            var query = ReportQueryFactory.GetReportQueryByType("Backup Job Summary Report", showAllColumnsUsed);

			ReportQuery = query;
            Name = "Backup Job Summary Report";
            Description = "";
            Type = ReportType.BackupJobSummaryReport;
            AutoRun = autoRun;

            ReportColumnNames = InitReportColumnNames();
        }
    }
}
