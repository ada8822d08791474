/*
 * Writes an error entry to the event log when a replication task fails. ReplicationTaskFailure
 * puts "N/A" in place of each missing VM, VA, host and VC name. It formats those names with the
 * job name and error text into the localized failure template. It then passes the result, with the
 * caller's event id, to EventLogger.Notify. ReplicationEventIdConstants holds three event ids,
 * 10001 to 10003, that can be used as that id.
 */
using System;
using System.Diagnostics;
using Zalvitec.Loggers;
using Zalvitec.ixleVan.Localization.Properties;

namespace Zalvitec.Core.Replication
{
    internal class ReplicationEventIdConstants
    {
        internal const int REPLICATION_TASK_FAILURE = 10001; 
        internal const int REPLICATION_TASK_UNMOUNT_FAILURE = 10002;
        internal const int REPLICATION_TASK_MOUNT_FAILURE = 10003;

    }
    public static class ReplicationMonitoring
    {
        internal static void ReplicationTaskFailure(
            string jobName, 
            string sourceVmName,
            string targetVmName,
            string sourceVaName, 
            string targetVaName, 
            string sourceHostName,
            string targetHostName,
            string sourceVcName,
            string targetVcName,
            string errorMessage, 
            int errorId)
        {
            // Null and empty names both become "N/A", so no slot in the event text is left blank;
            // jobName and errorMessage are passed through as given.
            sourceVmName = string.IsNullOrEmpty(sourceVmName) ? "N/A" : sourceVmName;
            targetVmName = string.IsNullOrEmpty(targetVmName) ? "N/A" : targetVmName;

            sourceVaName = string.IsNullOrEmpty(sourceVaName) ? "N/A" : sourceVaName;
            targetVaName = string.IsNullOrEmpty(targetVaName) ? "N/A" : targetVaName;

            sourceHostName = string.IsNullOrEmpty(sourceHostName) ? "N/A" : sourceHostName;
            targetHostName = string.IsNullOrEmpty(targetHostName) ? "N/A" : targetHostName;

            sourceVcName = string.IsNullOrEmpty(sourceVcName) ? "N/A" : sourceVcName;
            targetVcName = string.IsNullOrEmpty(targetVcName) ? "N/A" : targetVcName;

            // The arguments follow the template's placeholder order, not the parameter order: job
            // is {0}, VC names {1}-{2}, hosts {3}-{4}, VAs {5}-{6}, VMs {7}-{8}, error {9}, and
            // Environment.NewLine is supplied as {10}.
            string message =
                string.Format(
                    ixleVanCommonStrings.ReplicationMonitorTaskFailure,
                    jobName,
                    sourceVcName,
                    targetVcName,
                    sourceHostName,
                    targetHostName,
                    sourceVaName,
                    targetVaName,
                    sourceVmName,
                    targetVmName, 
                    errorMessage,
                    Environment.NewLine
                    );
            // errorId becomes the event id of the Error entry; for example,
            // REPLICATION_TASK_MOUNT_FAILURE gives 10003.
            EventLogger.Notify(message, EventLogEntryType.Error, errorId);
        }

    }
}
