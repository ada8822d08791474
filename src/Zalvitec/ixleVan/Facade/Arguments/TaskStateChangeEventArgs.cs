/*
 * Reports a task's name and GUID, optionally with an error message or a progress percentage; every
 * constructor calls one shared helper, which also sets Completed to false.
 */
using System;

namespace Zalvitec.ixleVan.Facade.Arguments
{
    [Serializable]
    public class TaskStateChangeEventArgs : EventArgs
    {
        /// <summary>
        /// A string third argument selects this constructor and an int selects the progress one;
        /// Error stays null and Progress stays 0 where they are not passed.
        /// </summary>
        public TaskStateChangeEventArgs(string StepName, Guid TaskID, string ErrorMsg)
        {
            TaskStateChangeEventArgs_Impl(StepName, TaskID);
            Error = ErrorMsg;
        }

        public TaskStateChangeEventArgs(string TaskName, Guid TaskID)
        {
            TaskStateChangeEventArgs_Impl(TaskName, TaskID);
        }

        public TaskStateChangeEventArgs(string TaskName, Guid TaskID, int ProgressPercent)
        {
            TaskStateChangeEventArgs_Impl(TaskName, TaskID);
            Progress = ProgressPercent;
        }

        private void TaskStateChangeEventArgs_Impl(string TaskName, Guid id)
        {
            Task = TaskName;
            TaskID = id;
            Completed = false;
        }

        public string Task { get; private set; }

        public string Error { get; private set; }

        public int Progress { get; private set; }

        public Guid TaskID { get; private set; }

        public bool Completed { get; set; }
    }
}
