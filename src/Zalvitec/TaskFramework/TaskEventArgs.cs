/*
 * Event argument types for task events. Each carries the Task that raised it, plus a task name for
 * executing events or the exception for failures. Serialization is custom: a protected constructor
 * reads values by key, and GetObjectData writes them under the same keys, so the two must stay in
 * step.
 */
using System;
using System.Text;
using System.Runtime.Serialization;

namespace Zalvitec.TaskFramework
{
    [Serializable]
    public class TaskEventArgs : EventArgs, ISerializable
    {
        private Task task;

		protected TaskEventArgs(SerializationInfo info, StreamingContext context)
		{
			task = (Task)info.GetValue("Task", typeof(Task));
		}

        public TaskEventArgs(Task task)
        {
            this.task = task;
        }

        public Task Task
        {
            get
            {
                return task;
            }
        }

		/// <summary>
		/// The explicit interface member forwards to the protected virtual GetObjectData, so
		/// subclasses extend serialization by overriding it and calling base first.
		/// </summary>
		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			GetObjectData(info, context);
		}

		protected virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("Task", task);
		}

        /// <summary>
        /// Shows the task's ToString, which for a Task is its trimmed task name.
        /// </summary>
        public override string ToString()
        {
            return this.Task.ToString();
        }
	}

    public class TaskExecutingEventArgs : TaskEventArgs
    {
        private string taskName;
        public TaskExecutingEventArgs(Task task, string taskName)
            : base(task)
        {
            TaskName = taskName;
        }

		protected TaskExecutingEventArgs(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
            // Reads the key written by GetObjectData below, after base has read "Task".
            TaskName = info.GetString("TaskName");
		}

        public string TaskName
        {
            get { return taskName; }
            private set { taskName = value; }
        }

		protected override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("TaskName", TaskName);
        }
	}

	[Serializable]
	public class TaskFailedEventArgs : TaskEventArgs
	{
		private Exception error;
		public TaskFailedEventArgs(Task task, Exception exception)
			: base(task)
		{
			error = exception;
		}

		protected TaskFailedEventArgs(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			error = (Exception)info.GetValue("Exception", typeof(Exception));
		}
		public Exception Exception
		{
			get { return error; }
		}
		protected override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			base.GetObjectData(info, context);
			info.AddValue("Exception", Exception); 
		}
	}
}
