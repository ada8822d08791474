/*
 * Collects the string keys under which the report wizard's views are held as smart parts in the
 * work item. The presenters pass these keys when they show, hide, get or add a view; for example,
 * VIEW_ID_ADDRESS_BOOK keys the email picker dialog.
 */
namespace Zalvitec.ixleVan.Client.ReportWizardModule.Common.Constants
{
    public class SmartPartNames
    {
        public static readonly string SET_REPORT_RECURRENCE_SCHEDULE_VIEW = "setReportRecurrenceScheduleView";
        /// <summary>
        /// The value, not the field name, is the lookup key: this one holds the header/footer key,
        /// and several fields below likewise carry values unlike their names.
        /// </summary>
        public static readonly string SET_REPORT_STYLE_VIEW = "setReportHeaderFooterView";
        public static readonly string SET_REPORT_COLUMNPICKER_VIEW = "setReportContentView";
        public static readonly string SET_REPORT_PUBLICATION_VIEW = "setReportSchedulingNotificationView";
        public static readonly string SET_REPORT_BODY_VIEW = "setReportStylingView";
        public static readonly string SET_REPORT_VMPICKER_VIEW = "setVMInfoCollectionView";
        public static readonly string SET_REPORT_VAPICKER_VIEW = "setVASourceTargerInfoView";
        public static readonly string SET_SUMMARY_VIEW = "setSummaryView";
        public static readonly string REPORT_INTRO_VIEW = "reportIntroView";
        public static readonly string VIEW_ID_ADDRESS_BOOK = "ReportWizardAddressBookView";
        public static readonly string SET_REPORT_FILTER_VIEW = @"setReportWizardFilterView";
    }

}
