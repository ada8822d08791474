using System;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Reports.Implementations;

namespace Zalvitec.ixleVan.Reports.ReportTemplates
{
    [Serializable]
    public class ReplicateReportTemplate : ReportDTO
    {
        public ReplicateReportTemplate(bool autoRun, bool showAllColumnsUsed)
        {
            var query = ReportQueryFactory.GetReportQueryByType("Replicate Task Report", showAllColumnsUsed);

			ReportQuery = query;
            Name = "Replicate Task Report";
            Description = "";
            Type = ReportType.ReplicateReport;
            AutoRun = autoRun;

            ReportColumnNames = InitReportColumnNames();
        }
    }
}
