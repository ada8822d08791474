/*
 * Names the task that was cancelled. The name is fixed at construction and exposed read-only.
 */
using System;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    public class TaskCancelEventArgs : EventArgs
    {
        private readonly string _taskName;

        public TaskCancelEventArgs(string taskName)
        {
            _taskName = taskName;
        }

        public string TaskName
        {
            get { return _taskName; }
        }
    }
}
