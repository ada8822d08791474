/*
 * Actions a job request can ask for, valued 0 to 11 in declaration order. Only the first three
 * carry display-text keys.
 */
using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Facade.Enumerations
{
    public enum JobActionTypes
    {
        [ReadableDescription("JobActionTypeRunOnScheduleFriendlyName", "JobActionTypeRunOnScheduleDescription")]
        RunOnSchedule,

        [ReadableDescription("JobActionTypeRunNowFriendlyName", "JobActionTypeRunNowDescription")]
        RunNow,

        [ReadableDescription("JobActionTypeRunNowAndOnScheduleFriendlyName", "JobActionTypeRunNowAndOnScheduleDescription")]
        RunNowAndOnSchedule,
        /// <summary>
        /// None is 3, not 0, so a default-initialised JobActionTypes reads as RunOnSchedule.
        /// </summary>
        None,
        Save,
        CreateSavePoint,
        SaveAndRunNow,
        SaveJobTemplateOnly,
        RunInThePast,
        Backup,
        Restore,
        Creating
    }
}
