/*
 * Job search template kinds numbered from 1, so default(JobSearchTemplateType) is 0 and matches no
 * member. Historic to Disabled (1 to 4) carry display-text keys. Recent, SearchResult,
 * UpcomingRecurring and UpcomingNonRecurring are aliases that repeat those keys.
 */
using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Facade.Enumerations
{
    public enum JobSearchTemplateType
    {
        [ReadableDescription("JobSearchTemplateTypeHistoricFriendlyName", "JobSearchTemplateTypeHistoricDescription")]
        Historic = 1,

        [ReadableDescription("JobSearchTemplateTypeOnDemandFriendlyName", "JobSearchTemplateTypeOnDemandDescription")]
        OnDemand = 2,

        [ReadableDescription("JobSearchTemplateTypeScheduledFriendlyName", "JobSearchTemplateTypeScheduledDescription")]
        Scheduled = 3,

        [ReadableDescription("JobSearchTemplateTypeDisabledFriendlyName", "JobSearchTemplateTypeDisabledDescription")]
        Disabled = 4,

        // names that other versions of the callers use for the same values
        [ReadableDescription("JobSearchTemplateTypeHistoricFriendlyName", "JobSearchTemplateTypeHistoricDescription")]
        Recent = Historic,
        [ReadableDescription("JobSearchTemplateTypeHistoricFriendlyName", "JobSearchTemplateTypeHistoricDescription")]
        SearchResult = Historic,
        [ReadableDescription("JobSearchTemplateTypeScheduledFriendlyName", "JobSearchTemplateTypeScheduledDescription")]
        UpcomingRecurring = Scheduled,
        [ReadableDescription("JobSearchTemplateTypeOnDemandFriendlyName", "JobSearchTemplateTypeOnDemandDescription")]
        UpcomingNonRecurring = OnDemand,
        /// <summary>
        /// Local, IndividualVM and VMGroup are pinned to 5 to 7. Left implicit after
        /// UpcomingNonRecurring (2), they would take 3 to 5 and collide with Scheduled and
        /// Disabled.
        /// </summary>
        Local = 5,
        IndividualVM = 6,
        VMGroup = 7,
    }
}
