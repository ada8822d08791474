/*
 * Holds the string keys that connect the report module's parts: event topic names, toolbar command
 * names and button captions. Publishers and subscribers, and commands and their toolbar tools, are
 * matched only by identical text, so a change to any value must be made everywhere that string is
 * used.
 */
namespace Zalvitec.ixleVan.Client.ReportViewModule.Constants
{
    
    public class Constants
    {
        public const string REPORT_VIEW_TEMPLATES = "ReportViewTemplates";
        
    }
    public class Events
    {
        /// <summary>
        /// These are event topic names in EventSubscription attributes. The broker pairs publisher
        /// and subscriber by the exact string, so renaming one side quietly disconnects it.
        /// </summary>
        public const string SHOW_REPORT_EVENT = "ShowReportEvent";
        public const string SELECT_REPORT_EVENT = "SelectReportEvent";
        public const string REMOVE_REPORT_EVENT = "RemoveReportEvent";
        public const string REPORT_DETAIL_EVENT = "ReportDetailEvent";

    }
    public class Buttons
    {
        public const string ADD_REPORT = "Add";
        public const string BACKUP_REPORT = "Backup Task Report";
        public const string RESTORE_REPORT = "Restore Task Report";
        public const string REPLICATE_REPORT = "Replicate Task Report";
        public const string BACKUP_JOB_SUMMARY_REPORT = "Backup Job Summary Report";
        public const string RESTORE_JOB_SUMMARY_REPORT = "Restore Job Summary Report";
        public const string REPLICATE_JOB_SUMMARY_REPORT = "Replicate Job Summary Report";
        public const string EDIT_REPORT = "Edit";
        public const string REMOVE_REPORT = "Remove";
        public const string RUN_REPORT = "Run";
    }

    public class CommandNames
    {
        /// <summary>
        /// Each value is both a CommandHandler name and the key of its toolbar tool. REPORT_SAVE is
        /// the popup parent that holds the PDF and Excel entries.
        /// </summary>
        public const string REPORT_PRINT = "Print Report";
        public const string REPORT_PRINT_LAYOUT = "Report Print Layout";
        public const string REPORT_PAGE_SETUP = "Report Page Setup";
        public const string REPORT_SAVE = "Report Save";
        public const string REPORT_SAVE_PDF = "Report Save PDF";
        public const string REPORT_SAVE_EXCEL = "Report Save Excel";
        public const string REPORT_EMAIL_PDF = "Report Email PDF";
        public const string REPORT_EMAIL_EXCEL = "Report Email Excel";
        public const string REPORT_CLOSE = "Report Close";
        public const string REPORT_REFRESH = "Report Refresh";

    }
}
