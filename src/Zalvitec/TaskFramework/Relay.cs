/*
 * Forwards the task events of one IProgressable, source, under the identity of another, relayAs.
 * The constructor subscribes this relay's handlers to source and lets relayAs attach itself to
 * this relay, and Dispose undoes both. Each handler re-raises the incoming event through the
 * relay's own event of the same kind. When the event came from source, relayAs is handed to
 * Progressable.Broadcast in place of the sender. Every rebroadcast uses the Asynchronous flag held
 * by relayAs.
 */
using System;

namespace Zalvitec.TaskFramework
{
	public class Relay : IProgressable, IDisposable
	{
		#region Fields
		private IProgressable source;
		private IProgressable relayAs;
		#endregion
		#region Constructors
		public Relay(IProgressable source, IProgressable relayAs)
		{
			this.source = source;
			this.relayAs = relayAs;
			// Source is subscribed first so its events reach the OnTask handlers; relayAs then
			// attaches through its own AttachHandlers. Dispose reverses these two calls in the
			// opposite order.
			AttachHandlers(this.source);
			this.relayAs.AttachHandlers(this);
		}
		#endregion
		#region Destructors
		~Relay()
		{
			Dispose(false);
		}
		#endregion
		#region Methods
		public void AttachHandlers(IProgressable target)
		{
			target.TaskExecuting += OnTaskExecuting;
			target.TaskProgressChanged += OnTaskProgressChanged;
			target.TaskAborted += OnTaskAborted;
			target.TaskCompleted += OnTaskCompleted;
			target.TaskFailed += OnTaskFailed;
		}

		public void DetachHandlers(IProgressable target)
		{
			target.TaskExecuting -= OnTaskExecuting;
			target.TaskProgressChanged -= OnTaskProgressChanged;
			target.TaskAborted -= OnTaskAborted;
			target.TaskCompleted -= OnTaskCompleted;
			target.TaskFailed -= OnTaskFailed;
		}

		void OnTaskExecuting(object sender, TaskExecutingEventArgs args)
		{
			// Identity comparison decides the reported sender: events from source go out as
			// relayAs, while anything else arriving here, such as from other targets wired through
			// AttachHandlers, keeps its own sender. The other four handlers follow the same
			// pattern.
			if (object.ReferenceEquals(sender, source))
			{
				Progressable.Broadcast(relayAs, TaskExecuting, args, Asynchronous);
			}
			else
			{
				Progressable.Broadcast(sender, TaskExecuting, args, Asynchronous);
			}
		}

		void OnTaskProgressChanged(object sender, TaskProgressChangedEventArgs args)
		{
			if (object.ReferenceEquals(sender, source))
			{
				Progressable.Broadcast(relayAs, TaskProgressChanged, args, Asynchronous);
			}
			else
			{
				Progressable.Broadcast(sender, TaskProgressChanged, args, Asynchronous);
			}
		}

		void OnTaskCompleted(object sender, TaskEventArgs args)
		{
			if (object.ReferenceEquals(sender, source))
			{
				Progressable.Broadcast(relayAs, TaskCompleted, args, Asynchronous);
			}
			else
			{
				Progressable.Broadcast(sender, TaskCompleted, args, Asynchronous);
			}
		}

		void OnTaskFailed(object sender, TaskFailedEventArgs args)
		{
			if (object.ReferenceEquals(sender, source))
			{
				Progressable.Broadcast(relayAs, TaskFailed, args, Asynchronous);
			}
			else
			{
				Progressable.Broadcast(sender, TaskFailed, args, Asynchronous);
			}
		}

		void OnTaskAborted(object sender, TaskEventArgs args)
		{
			if (object.ReferenceEquals(sender, source))
			{
				Progressable.Broadcast(relayAs, TaskAborted, args, Asynchronous);
			}
			else
			{
				Progressable.Broadcast(sender, TaskAborted, args, Asynchronous);
			}
		}
		#endregion
		#region Properties
		/// <summary>
		/// Reads and writes pass straight through to relayAs, so the relay and relayAs share one
		/// flag, and every rebroadcast uses it.
		/// </summary>
		public bool Asynchronous
		{
			get
			{
				return relayAs.Asynchronous;
			}
			set
			{
				relayAs.Asynchronous = value;
			}
		}
		#endregion

        #region Event declarations
		public event EventHandler<TaskExecutingEventArgs> TaskExecuting;
		public event EventHandler<TaskProgressChangedEventArgs> TaskProgressChanged;
		public event EventHandler<TaskEventArgs> TaskCompleted;
		public event EventHandler<TaskEventArgs> TaskAborted;
		public event EventHandler<TaskFailedEventArgs> TaskFailed;
        #endregion

		public override string ToString()
		{
			// A Task is shown by its ToString, which is its task name; any other IProgressable is
			// shown by its full type name. For example, a task named Copy relayed as a non-task
			// gives "Copy as" followed by that type name.
			string srcMessage = source is Task ? source.ToString() : source.GetType().FullName;
			string relayAsMessage = relayAs is Task ? relayAs.ToString() : relayAs.GetType().FullName;
			return string.Format("{0} as {1}", srcMessage, relayAsMessage);
		}

        #region IDisposable
        public void Dispose()
        {
            GC.SuppressFinalize(this);
            Dispose(true);
		}

        protected virtual void Dispose(bool disposing)
        {
            // Detaching runs only on an explicit Dispose; the finalizer path just drops the
            // references, since the other objects may already have been finalized.
            if (disposing) 
            {
				relayAs.DetachHandlers(this);
				DetachHandlers(source);
			}
				
            relayAs = null;
            source = null;
        }
        #endregion
    }
}
