/*
 * Maps a report type name to a ReportDTO template, passing autoRun and showAllColumnsUsed into the
 * chosen template's constructor. It then attaches the theme from ReportThemeFactory when one is
 * available. The type names are the same strings as the report constants in ReportQueryFactory, so
 * one name selects both a query and a template. Unknown, null or empty names return null.
 */
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Reports;
using Zalvitec.ixleVan.Facade.ReportInterfaces;
using Zalvitec.ixleVan.Reports.ReportTemplates;

namespace Zalvitec.ixleVan.Reports.Implementations
{
    public class ReportTemplateFactory : IReportTemplateFactory
    {
        /// <summary>
        /// Task and job summary report names accepted by GetReportTemplateByType, where matching is
        /// exact and case-sensitive.
        /// </summary>
        public const string BACKUP_REPORT = "Backup Task Report";
        public const string RESTORE_REPORT = "Restore Task Report";
        public const string REPLICATE_REPORT = "Replicate Task Report";

        public const string BACKUP_JOB_SUMMARY_REPORT = "Backup Job Summary Report";
        public const string RESTORE_JOB_SUMMARY_REPORT = "Restore Job Summary Report";
        public const string REPLICATE_JOB_SUMMARY_REPORT = "Replicate Job Summary Report";

        #region IReportTemplateFactory Members

        /// <summary>
        /// Defaults are not auto-run, with all used columns shown.
        /// </summary>
        public ReportDTO GetReportTemplateByType(string queryType)
        {
            return this.GetReportTemplateByType(queryType, false, true);
        }

        public ReportDTO GetReportTemplateByType(string queryType, bool autoRun, bool showAllColumnsUsed)
        {
            // An empty name returns here, before the switch, and a null name would also end up as
            // null.
            if (string.IsNullOrEmpty(queryType))
            {
                return null;
            }

            ReportDTO reportTemplate = null;
            IReportTheme reportTheme;

            switch(queryType)
            {
                case BACKUP_REPORT:
                    reportTemplate = new BackupReportTemplate( autoRun, showAllColumnsUsed );
                    break;
                case RESTORE_REPORT:
                    reportTemplate = new RestoreReportTemplate( autoRun, showAllColumnsUsed );
                    break;
                case REPLICATE_REPORT:
                    reportTemplate = new ReplicateReportTemplate( autoRun, showAllColumnsUsed );
                    break;
                case BACKUP_JOB_SUMMARY_REPORT:
                    reportTemplate = new BackupJobSummaryReportTemplate( autoRun, showAllColumnsUsed );
                    break;
                case RESTORE_JOB_SUMMARY_REPORT:
                    reportTemplate = new RestoreJobSummaryReportTemplate( autoRun, showAllColumnsUsed );
                    break;
                case REPLICATE_JOB_SUMMARY_REPORT:
                    reportTemplate = new ReplicateJobSummaryReportTemplate( autoRun, showAllColumnsUsed );
                    break;
            }

            // The theme is looked up only once a template exists, and a null theme leaves the
            // template's own Theme value untouched.
            if( reportTemplate != null )
            {
                reportTheme = ReportThemeFactory.GetReportTheme();
                if( reportTheme != null )
                {
                    reportTemplate.Theme = reportTheme;
                }
            }

            return reportTemplate;
        }

        #endregion
    }
}
