/*
 * Job lifecycle states. Queued to CompletedWithWarning (0 to 3) carry display-text keys, and Error
 * takes 4 implicitly without one.
 */
using Zalvitec.ixleVan.Localization;

namespace Zalvitec.ixleVan.Facade.Enumerations
{
    public enum JobStateTypes
    {
        [ReadableDescription("JobStateTypeQueuedFriendlyName", "JobStateTypeQueuedDescription")]
        Queued,

        [ReadableDescription("JobStateTypeRunningFriendlyName", "JobStateTypeRunningDescription")]
        Running,
        
        [ReadableDescription("JobStateTypeCompletedFriendlyName", "JobStateTypeCompletedDescription")]
        Completed,

        [ReadableDescription("JobStateTypeCompletedWithWarningFriendlyName", "JobStateTypeCompletedWithWarningDescription")]
        CompletedWithWarning,
        Error,
        /// <summary>
        /// Stopped, Disposed and Locked are written as 5 to 7, the values implicit numbering gives
        /// anyway. Because they are explicit, their numbers stay the same if members above them
        /// move.
        /// </summary>
        Stopped = 5,
        Disposed = 6,
        Locked = 7,
    }
}
