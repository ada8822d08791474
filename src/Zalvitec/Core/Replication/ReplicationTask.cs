/*
 * Defines Task subclasses that label replication steps. Each passes its parent and a localized
 * name to the Task base, formatting the name with its argument where it takes one. ReplicationTask
 * also forwards its own progress into a parent Task. On each TaskProgressChanged it maps its 0 to
 * 100 percent onto a slice of the parent's percentage, starting from the parent's percent at
 * construction, and copies byte and rate figures up. The slice width is 76 divided by the retry
 * count.
 */
using System;
using Zalvitec.Logging;
using Zalvitec.TaskFramework;

namespace Zalvitec.Core.Replication
{
    [Serializable]
    public class RunReplicationTask : Task
    {
        public RunReplicationTask(IProgressable parent)
            : base(parent, Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.TaskRunReplication)
        {
        }
    }

    /// <summary>
    /// This task uses the same TaskRunReplication string as RunReplicationTask, so both appear
    /// under that name.
    /// </summary>
    [Serializable]
    public class RunTestFailoverTask : Task
    {
        public RunTestFailoverTask(IProgressable parent)
            : base(parent, Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.TaskRunReplication)
        {
        }
    }

    [Serializable]
    public class UpdateCidMappingTask : Task
    {
        public UpdateCidMappingTask(IProgressable parent, string name)
            : base(parent, string.Format(ixleVan.Localization.Properties.ixleVanCommonStrings.TaskUpdateCidMapping, name))
        {
        }
    }

    [Serializable]
    public class PrepareDeviceMappingTask : Task
    {
        public PrepareDeviceMappingTask(IProgressable parent, string deviceId)
            : base(parent, string.Format(ixleVan.Localization.Properties.ixleVanCommonStrings.TaskDeviceMapping, deviceId))
        {
        }
    }

    [Serializable]
    public class ProcessBinariesTask : Task
    {
        public ProcessBinariesTask(IProgressable parent, string targetHostName)
            : base(parent, string.Format(ixleVan.Localization.Properties.ixleVanCommonStrings.TaskProcessBinaries, targetHostName))
        {
        }
    }

    [Serializable]
    public class ReplicationTask : Task
    {
        public ReplicationTask(IProgressable parent, int possibleNetworkRetries, string vm, string sourceHost, string targetHost)
            : base(parent, string.Format(ixleVan.Localization.Properties.ixleVanCommonStrings.TaskReplication, vm, sourceHost, targetHost))
        {
            // Only a Task parent gets progress forwarding; any other IProgressable leaves the
            // handler unhooked and the retry count at 1.
            var parentTask = parent as Task;
            if (parentTask != null)
            {
                // The parent's percent at construction becomes the fixed base of the slice,
                // truncated to int; for example, 12.7 becomes 12.
                baseParentPercentProgress = (int)parentTask.PercentCompleted;
                TaskProgressChanged += ReplicationTask_TaskProgressChanged;


                // A value of 1 or less keeps the default of 1.
                if (possibleNetworkRetries > 1)
                {
                    _possibleNetworkRetries = possibleNetworkRetries;
                }
            }
        }

        void ReplicationTask_TaskProgressChanged(object sender, TaskProgressChangedEventArgs e)
        {
            // this is a hack around the issue that this is the only Task type that expects to have its status set directly by the
            // engine, rather than relying on its children to set status.  The engines call SetStatus directly a lot
            // Instead of having Replicate set this task's status into its parent, do this here
            var parent = Parent as Task;
            // Parent is checked again at event time, and without a Task parent the event is
            // ignored.
            if (parent == null)
            {
                return;
            }
            // This is integer division: 3 retries give a weight of 25 (76/3) and 1 retry gives 76.
            // The parent is then set to the base plus the weight times the child's fraction
            // complete.
            var relativeParentWeight = 76 / _possibleNetworkRetries;
            parent.SetStatus(
                baseParentPercentProgress + (relativeParentWeight * (e.PercentCompleted / 100)),
                e.BytesRead,
                e.BytesWritten,
                e.Duration,
                e.BytesReadPerSecond,
                e.BytesWritten,
                e.SampleRate);

            Logger.Get().WriteDebug(
                string.Format(
                    "Task [{0}]:  Weight={1}  JobPercentCompleted={2}",
                    e.Task.TaskName,
                    relativeParentWeight,
                    parent.PercentCompleted));
        }

        /// <summary>
        /// Unhooks the handler so this task stops pushing progress into its parent after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            TaskProgressChanged -= ReplicationTask_TaskProgressChanged;
        }

        /// <summary>
        /// Stays 1 unless the constructor raises it, so the weight division never divides by zero.
        /// </summary>
        private readonly int _possibleNetworkRetries = 1;
    }
}
