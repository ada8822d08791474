/*
 * Pairs a task name with an error message. The constructor sets both once, and nothing changes
 * them afterwards.
 */
using System;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    public class TaskErrorEventArgs : EventArgs
    {
        private readonly string _errorMessage;
        private readonly string _taskName;

        public TaskErrorEventArgs(string taskName, string errorMessage)
        {
            _taskName = taskName;
            _errorMessage = errorMessage;
        }

        /// <summary>
        /// Returns the second constructor argument, errorMessage. The task name comes first in the
        /// constructor, so swapping the two arguments would mix them up.
        /// </summary>
        public string Message
        {
            get { return _errorMessage; }
        }

        public string TaskName
        {
            get { return _taskName; }
        }
    }

}
