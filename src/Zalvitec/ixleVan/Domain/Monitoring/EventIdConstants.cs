
/*
 * Holds the numeric event ids for reported events, grouped by range: 1001 for a service failure
 * while tasks run, 10001 for a replication task failure, 11xxx for the virtual appliance and 12xxx
 * for datastores.
 */
namespace Zalvitec.ixleVan.Domain.Monitoring
{
    internal static class EventIdConstants
    {
        internal const int SERVICE_FAILURE_WHILE_TASKS_RUNNING = 1001;
        internal const int REPLICATION_TASK_FAILURE = 10001;
        /// <summary>
        /// In the 11xxx and 12xxx groups, the ids ending in 99 mark an unknown failure and those
        /// ending in 98 a recovery, apart from the low specific codes.
        /// </summary>
        internal const int VIRTUALAPPLIANCE_MONITORING_UNKOWN_FAILURE = 11999;
        internal const int VIRTUALAPPLIANCE_MONITORING_RECOVERED = 11998;
        internal const int VIRTUALAPPLIANCE_NOT_POWERED_ON = 11001;
        internal const int VIRTUALAPPLIANCE_CONNECTION_FAILURE = 11002;
        internal const int VIRTUALAPPLIANCE_CREDENTIALCONTEXT_INVALID = 11003;
        internal const int DATASTORE_THRESHOLD_EXCEEDED = 12000;
        internal const int DATASTORE_MONITORING_UNKOWN_FAILURE = 12099;
        internal const int DATASTORE_MONITORING_RECOVERED = 12098;
    }
}
