/*
 * Lists the task outcomes a job search can filter on; names and numbers match the job status enum
 * one for one, while the resource keys differ.
 */
using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Client.MyJobsModule.Constants
{
    public enum JobSearchTaskStatusTypes
    {
        /// <summary>
        /// As in the other search enums, All uses -1 to stay clear of the real statuses.
        /// </summary>
        [ReadableDescription("JobSearchTaskStatusTypeAllFriendlyName", "JobSearchTaskStatusTypeAllDescription")]
        All = -1,
        [ReadableDescription("JobSearchTaskStatusTypeSuccessfulFriendlyName", "JobSearchTaskStatusTypeSuccessfulDescription")]
        Success = 0,
        [ReadableDescription("JobSearchTaskStatusTypeFailedFriendlyName", "JobSearchTaskStatusTypeFailedDescription")]
        Failed = 1,
        [ReadableDescription("JobSearchTaskStatusTypeAbortedFriendlyName", "JobSearchTaskStatusTypeAbortedDescription")]
        Aborted = 2,
        [ReadableDescription("JobSearchTaskStatusTypeCanceledFriendlyName", "JobSearchTaskStatusTypeCanceledDescription")]
        Canceled = 3,
    }
}
