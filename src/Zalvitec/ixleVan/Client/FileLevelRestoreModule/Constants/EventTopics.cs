namespace Zalvitec.ixleVan.Client.FileLevelRestoreModule.Constants
{
    /// <summary>
    /// Class the contains all the messages send by the FLR module
    /// </summary>
    public class EventTopics
    {

        /// <summary>
        /// Publishers and subscribers of the FLR task events must use these exact strings.
        /// </summary>
        public const string EVENT_FLR_TASK_START = "FLRTaskStart";
        public const string EVENT_FLR_TASK_STOPPED = "FLRTaskStopped";
        public const string EVENT_FLR_TASK_FINISHED = "FLRTaskFinished";
        public const string EVENT_FLR_TASK_UPDATE = "FLRTaskUpdate";

    }
}
