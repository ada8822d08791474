/*
 * Lists the job outcomes a job search can filter on, tagging each value with resource keys for its
 * display name and description.
 */
using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Client.MyJobsModule.Constants
{
    public enum JobSearchJobStatusTypes
    {
        /// <summary>
        /// All is -1, apart from the 0 to 3 values of the actual outcomes.
        /// </summary>
        [ReadableDescription("JobSearchJobStatusTypeAllFriendlyName", "JobSearchJobStatusTypeAllDescription")]
        All = -1,
        [ReadableDescription("JobSearchJobStatusTypeSuccessfulFriendlyName", "JobSearchJobStatusTypeSuccessfulDescription")]
        Success = 0,
        [ReadableDescription("JobSearchJobStatusTypeFailedFriendlyName", "JobSearchJobStatusTypeFailedDescription")]
        Failed = 1,
        [ReadableDescription("JobSearchJobStatusTypeAbortedFriendlyName", "JobSearchJobStatusTypeAbortedDescription")]
        Aborted = 2,
        [ReadableDescription("JobSearchJobStatusTypeCanceledFriendlyName", "JobSearchJobStatusTypeCanceledDescription")]
        Canceled = 3,
    }
}
