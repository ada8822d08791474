/*
 * Holds the topic names used to announce that a job was changed, added or deleted.
 */
namespace Zalvitec.ixleVan.Client.JobModule.Constants
{
    public class EventTopics
    {
        public const string EVENT_JOB_CHANGED = "JobChanged";
        public const string EVENT_JOB_ADDED = "JobAdded";
        public const string EVENT_JOB_DELETED = "JobDeleted";
    }
}
