/*
 * Enumerates the report-tree node kinds and export formats used by the report view module.
 */
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.ixleVan.Client.ReportViewModule.Constants
{
    /// <summary>
    /// Each report kind pairs a Root member for its tree group with one for a report node; None
    /// means neither.
    /// </summary>
    public enum ReportNodeType
    {
        None,
        BackupReportRoot,
        BackupReport,
        RestoreReportRoot,
        RestoreReport,
        ReplicateReportRoot,
        ReplicateReport,
        BackupJobSummaryReportRoot,
        BackupJobSummaryReport,
        RestoreJobSummaryReportRoot,
        RestoreJobSummaryReport,
        ReplicateJobSummaryReportRoot,
        ReplicateJobSummaryReport        
    }

    public enum ReportExportType
    {
        PDF,
        Excel
    }
}
