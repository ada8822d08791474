using System;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Reports.Implementations;

namespace Zalvitec.ixleVan.Reports.ReportTemplates
{
    [Serializable]
    public class ReplicateJobSummaryReportTemplate : ReportDTO
    {
        public ReplicateJobSummaryReportTemplate(bool autoRun, bool showAllColumnsUsed)
        {
            var query = ReportQueryFactory.GetReportQueryByType("Replicate Job Summary Report", showAllColumnsUsed);

			ReportQuery = query;
            Name = "Replicate Job Summary Report";
            Description = "";
            Type = ReportType.ReplicateJobSummaryReport;
            AutoRun = autoRun;

            ReportColumnNames = InitReportColumnNames();
        }
    }
}
