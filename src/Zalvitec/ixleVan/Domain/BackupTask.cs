/*
 * Names a serializable framework task after a backup display name and, when it is given a parent
 * Task and a positive weight, mirrors its own progress into that parent. The constructor records
 * the parent's percentage at that moment and subscribes to this task's TaskProgressChanged event.
 * Each event then sets the parent to that base plus this task's weighted share. Dispose removes
 * the subscription after the base disposal has run.
 */
using System;

using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;

using Zalvitec.Common;

namespace Zalvitec.ixleVan.Domain
{
    /// <summary>
    /// Summary description for BackupTask.
    /// </summary>
    [Serializable]
    public class BackupTask : Zalvitec.TaskFramework.Task
    {
        /// <summary>
        /// Constructor which creates a new backup task.
        /// </summary>
        public BackupTask(IProgressable parent, string displayName, int relativeParentWeight)
            : base(parent, string.Format(ixleVanCommonStrings.TaskBackupDisk, Unicoder(displayName)))
        {
            // Progress is forwarded only for a positive weight and a parent that is a framework
            // Task, because the handler casts Parent to Task. Any other parent just gets the name.
            if (relativeParentWeight > 0 && parent is Zalvitec.TaskFramework.Task)
            {
                this.relativeParentWeight = relativeParentWeight;

                // The base is read once here, truncated to an int, so later changes to the
                // parent's percentage are not added in. Each update overwrites the parent with
                // base plus this task's share.
                this.baseParentPercentProgress = (int)((Zalvitec.TaskFramework.Task)parent).PercentCompleted;
                this.TaskProgressChanged += new EventHandler<Zalvitec.TaskFramework.TaskProgressChangedEventArgs>(BackupTask_TaskProgressChanged);
            }
        }

        /// <summary>
        /// Return unicode string
        /// </summary>
        private static string Unicoder(string displayName)
        {
            // Each colon-separated part goes through HostResolver.ConvertToUnicode on its own and
            // the colons are put back, so a name with no colon is converted whole. A null
            // displayName throws on Split.
            string[] ss = displayName.Split(':');

            for (int i = 0; i < ss.Length; ++i)
            {
                ss[i] = HostResolver.ConvertToUnicode(ss[i]);
            }

            return string.Join(":", ss);
        }

        /// <summary>
        /// Update the parent task's progress when the child task's progress changes
        /// </summary>
        private void BackupTask_TaskProgressChanged(object sender, Zalvitec.TaskFramework.TaskProgressChangedEventArgs e)
        {
            // Sets the parent to base + weight × (task percent / 100). For example, a base of 40,
            // a weight of 20 and the task at 50 percent give 40 + 20 × (50 / 100). The debug line
            // that follows reads the parent's percentage after the update.
            if (this.Parent != null)
            {
                ((Zalvitec.TaskFramework.Task)Parent).SetStatus((decimal)baseParentPercentProgress +
                    (decimal)relativeParentWeight * ((e.PercentCompleted / 100)));

                Zalvitec.Logging.Logger.Get().WriteDebug(
                    string.Format(
                        "Task [{0}]:  Weight={1}  Task%Completed={2}  Job%Completed={3}",
                        e.Task.TaskName,
                        this.relativeParentWeight,
                        e.Task.PercentCompleted,
                        ((Zalvitec.TaskFramework.Task)Parent).PercentCompleted));
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // Removing a newly created delegate works because delegates compare by target and
            // method. When the constructor never subscribed, the removal does nothing.
            this.TaskProgressChanged -= new EventHandler<Zalvitec.TaskFramework.TaskProgressChangedEventArgs>(BackupTask_TaskProgressChanged);
        }
    }
}
