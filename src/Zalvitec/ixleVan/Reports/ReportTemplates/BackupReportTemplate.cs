using System;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Reports.Implementations;

namespace Zalvitec.ixleVan.Reports.ReportTemplates
{
    [Serializable]
    public class BackupReportTemplate : ReportDTO
    {
        public BackupReportTemplate(bool autoRun, bool showAllColumnsUsed)
        {
            var query = ReportQueryFactory.GetReportQueryByType("Backup Task Report", showAllColumnsUsed);

			ReportQuery = query;
            Name = "Backup Task Report";
            Description = "";
            Type = ReportType.BackupReport;
            AutoRun = autoRun;

            ReportColumnNames = InitReportColumnNames();
        }
    }
}
