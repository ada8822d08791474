/*
 * Forwards a child operation's progress into its parent Task. The constructor records the parent's
 * current percentage as the start and subscribes to the child's TaskProgressChanged. Each event
 * then sets the parent to the start plus the child's percentage scaled by weight, capped at 100,
 * and Dispose unsubscribes.
 */
using System;
using System.Diagnostics.Contracts;

namespace Zalvitec.TaskFramework
{
    /// <summary>
    /// Class which allow tasks to be chained.</summary>
    public sealed class ChildTask : IDisposable
    {
        private Task parent;
        private IProgressable obj;
        private decimal start;
        private decimal weight;

        /// <summary>
        /// The default weight gives the child the parent's whole remaining range. A parent at 40
        /// gets weight 0.6, while one at 100 gets weight 0, which the range check below rejects.
        /// </summary>
        public ChildTask(Task parentTask, IProgressable obj)
            : this(parentTask, obj, ((100 - parentTask.PercentCompleted) / 100)) { }

        public ChildTask(Task parentTask, IProgressable obj, decimal weight)
        {
            if (parentTask == null)
                throw new ArgumentNullException("parentTask");
            if (obj == null)
                throw new ArgumentNullException("obj");
            if (weight <= 0 || weight > 1)
                throw new ArgumentOutOfRangeException("weight", weight, "Must be between 0 and 1");

            this.parent = parentTask;
            this.obj = obj;
            this.start = parent.PercentCompleted;
            this.weight = weight;

            // A parent already at 100 is never subscribed, and obj is cleared so that Dispose has
            // nothing to detach.
            if (start < 100)
            {
                this.obj.TaskProgressChanged += OnProgressChanged;
            }
            else
            {
                this.obj = null;
            }
        }

        void OnProgressChanged(object sender, TaskProgressChangedEventArgs args)
        {
            // With start 40 and weight 0.6, a child at 50 sets the parent to 70, and a child at
            // 100 sets it to 100.
            parent.SetStatus(Math.Min(start + (args.PercentCompleted * weight), 100));
        }

        public void Dispose()
        {
            if (obj != null)
            {
                obj.TaskProgressChanged -= OnProgressChanged;
                obj = null;
            }
        }
    }
}
