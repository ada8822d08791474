/*
 * Read-only progress notification that pairs a task name with an integer value. No range is
 * enforced on the value.
 */
using System;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    public class ProgressEventArgs : EventArgs
    {
        private readonly int _progressValue;
        private readonly string _taskName;

        /// <summary>
        /// Chains to the two-argument constructor, so a report built without a value reads as 0.
        /// </summary>
        public ProgressEventArgs(string taskName) : this(taskName, 0)
        {
            
        }

        public ProgressEventArgs(string taskName, int progressValue)
        {
            _taskName = taskName;
            _progressValue = progressValue;
        }

        public int Value
        {
            get { return _progressValue; }
        }

        public string TaskName
        {
            get { return _taskName; }
        }
    }

}
