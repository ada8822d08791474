/*
 * Job outcome codes. Success is 0 and Unknown is 5, and each of the first six has its own
 * display-text keys.
 */
using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Facade.Enumerations
{
    public enum JobStatusTypes
    {
        [ReadableDescription("JobStatusTypeSuccessFriendlyName", "JobStatusTypeSuccessDescription")]
        Success,
        
        [ReadableDescription("JobStatusTypeFailedFriendlyName", "JobStatusTypeFailedDescription")] 
        Failed,
        
        [ReadableDescription("JobStatusTypeAbortedFriendlyName", "JobStatusTypeAbortedDescription")] 
        Aborted,

        [ReadableDescription("JobStatusTypeCanceledFriendlyName", "JobStatusTypeCanceledDescription")]
        Canceled,
        
        [ReadableDescription("JobStatusTypeNoneFriendlyName", "JobStatusTypeNoneDescription")]
        None,
        
        [ReadableDescription("JobStatusTypeUnknownFriendlyName", "JobStatusTypeUnknownDescription")]
        Unknown,
        // names that other versions of the callers use for the same values
        [ReadableDescription("JobStateTypeRunningFriendlyName", "JobStateTypeRunningDescription")]
        Running = 6,
        /// <summary>
        /// CompletedWithErrors is 7 and takes its display-text keys from the
        /// JobSearchJobStatusTypeFailed set. In the same way, Running (6) takes its keys from the
        /// JobStateTypeRunning set rather than a JobStatusType set.
        /// </summary>
        [ReadableDescription("JobSearchJobStatusTypeFailedFriendlyName", "JobSearchJobStatusTypeFailedDescription")]
        CompletedWithErrors = 7
    }
}
