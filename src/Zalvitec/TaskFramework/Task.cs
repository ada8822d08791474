/*
 * Base class for a unit of work that reports its lifecycle to a parent IProgressable. Construction
 * validates the arguments, attaches to the parent, announces execution and starts watching
 * unhandled AppDomain exceptions. SetStatus then publishes progress, and an unhandled exception on
 * the creating thread marks the task aborted or failed. Dispose reports completion unless one of
 * those happened. Events go out through the private Broadcast, which raises nothing while Parent
 * is null.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Zalvitec.Logging;
using Zalvitec.Properties;


namespace Zalvitec.TaskFramework
{
	[Serializable]
	public abstract class Task : IDisposable, IProgressable
	{
		#region Fields
		// thread reference (used for exception attribution)
		private int myThreadID;
		private IProgressable parent;
		private string taskName;
		private bool aborted;
		private bool failed;
		private Exception exception;
		private decimal _percentCompleted;
		private decimal _bytesRead;
		private decimal _bytesWritten;
		private long _duration;	//	Same type as Environment.TickCount
		private decimal _bytesReadPerSecond;
		private decimal _bytesWrittenPerSecond;
		private decimal _sampleRate;
		
		protected int relativeParentWeight;
		protected int baseParentPercentProgress;
		#endregion
		#region Constructors
		/// <summary>
		/// Order matters: the name is set before Executing so the executing event carries it, and
		/// Parent is set first because Broadcast sends nothing without a parent. Executing is
		/// virtual, so a derived override runs before the derived constructor body.
		/// </summary>
		public Task(IProgressable parent, string taskName)
		{
            if (parent == null)
            {
                throw new ArgumentNullException("parent");
            }
			if (string.IsNullOrEmpty(taskName))
			{
				throw new ArgumentException("Cannot be null or empty");
			}

            Logger.Get().WriteMessage(string.Format("{0} initialized.", taskName));
			TaskName = taskName;
			myThreadID = Thread.CurrentThread.ManagedThreadId;

			Parent = parent;
			Executing();

			// The AppDomain holds this handler, which keeps the task reachable until Dispose(true)
			// removes it.
			AppDomain.CurrentDomain.UnhandledException += OnHandledException;

		}
		#endregion
		#region Destructors
		~Task()
		{
			Dispose(false);
		}
        #endregion

		#region ToString
		public override string ToString()
		{
			return TaskName;
		}
		#endregion


		#region Properties
		public string TaskName
		{
			get
			{
				return taskName;
			}
			protected set
			{
				if (string.IsNullOrEmpty(value))
				{
					throw new ArgumentException("Cannot be null or empty", "TaskName");
				}
				// Trailing periods are stripped, so "Copying files..." is stored as "Copying
				// files".
				taskName = value.TrimEnd('.');
			}
		}
		/// <summary>
		/// These setters only store the value and raise no event; subscribers see new figures only
		/// through SetStatus or ProgressChanged.
		/// </summary>
		public decimal BytesRead
		{
			get
			{
				return _bytesRead;
			}
			set
			{
				if (_bytesRead != value)
				{
					_bytesRead = value;
				}
			}
		}
		public decimal BytesWritten
		{
			get
			{
				return _bytesWritten;
			}
			set
			{
				if (_bytesWritten != value)
				{
					_bytesWritten = value;
				}
			}
		}
		public decimal BytesReadPerSecond
		{
			get
			{
				return _bytesReadPerSecond;
			}
			set
			{
				if (_bytesReadPerSecond != value)
				{
					_bytesReadPerSecond = value;
				}
			}
		}
		public decimal BytesWrittenPerSecond
		{
			get
			{
				return _bytesWrittenPerSecond;
			}
			set
			{
				if (_bytesWrittenPerSecond != value)
				{
					_bytesWrittenPerSecond = value;
				}
			}
		}
		public decimal SampleRate
		{
			get
			{
				return _sampleRate;
			}
			set
			{
				if (_sampleRate != value)
				{
					_sampleRate = value;
				}
			}
		}
		public long Duration
		{
			get
			{
				return _duration;
			}
			set
			{
				if (_duration != value)
				{
					_duration = value;
				}
			}
		}
		public decimal PercentCompleted
		{
			get
			{
				return _percentCompleted;
			}
			set
			{
				_percentCompleted = value;
			}
		}
		#endregion
		#region Methods
		/// <summary>
		/// Reports a percentage alone; every other statistic is reset to zero, not kept.
		/// </summary>
		public void SetStatus(decimal percentCompleted)
		{
			SetStatus(percentCompleted, 0, 0, 0, 0, 0, 0);
		}

		/// <summary>
		/// Writes the fields directly, bypassing the property setters, then broadcasts one progress
		/// event carrying all the values.
		/// </summary>
		public void SetStatus(decimal percentCompleted, decimal bytesRead, decimal bytesWritten, long duration, decimal bytesReadPerSec, decimal bytesWrittenPerSec, decimal sampleRate)
		{
			_percentCompleted = percentCompleted;
			_bytesRead = bytesRead;
			_bytesWritten = bytesWritten;
			_duration = duration;
			_bytesReadPerSecond = bytesReadPerSec;
			_bytesWrittenPerSecond = bytesWrittenPerSec;
			_sampleRate = sampleRate;

			
			ProgressChanged();
		}

        /// <summary>
        /// The base getter returns a new empty dictionary on each read, and the setter discards its
        /// value; derived tasks override it to supply figures.
        /// </summary>
        public virtual IDictionary<string, decimal> Statistics
        {
            get
            {
                return new Dictionary<string, decimal>();
            }
            set
            {
                // do nothing
            }
        }

        protected virtual IProgressable Parent
		{
			get
			{
				return parent;
			}
			// Null detaches from the previous parent before clearing it; a non-null value is
			// stored and asked to attach to this task's events.
			set
			{
				if (value == null)
				{
					if (parent != null)
					{
						parent.DetachHandlers(this);
					}
					parent = null;
				}
				else
				{
					parent = value;
					parent.AttachHandlers(this);
				}
			}
		}
		#endregion
		#region Event Broadcasting
		#region ProgressChanged
		protected virtual void ProgressChanged()
		{
			// Clamps only the upper end: 130 is reported as 100, while negative values pass
			// through unchanged.
			_percentCompleted = Math.Min(100, _percentCompleted);
			
			Broadcast(TaskProgressChangedEvent, new TaskProgressChangedEventArgs(this, 
				PercentCompleted, 
				BytesRead, 
				BytesWritten, 
				Duration, 
				BytesReadPerSecond, 
				BytesWrittenPerSecond, 
				SampleRate));
		}
		#endregion
		#region Execution
		protected virtual void Executing()
		{
			Broadcast(TaskExecutingEvent, new TaskExecutingEventArgs(this, TaskName));
		}
		#endregion
		#region Terminated
		protected virtual void Completed()
		{
			Broadcast(TaskCompletedEvent, new TaskEventArgs(this));
		}
		#region Aborted
		protected virtual void Aborted()
		{
			aborted = true;

			Broadcast(TaskAbortedEvent, new TaskEventArgs(this));
			
		}
		#endregion
		#region Failed
		protected virtual void Failed(Exception e)
		{
			exception = e;
			failed = true;
			Broadcast(TaskFailedEvent, new TaskFailedEventArgs(this, exception));
		}
		#endregion
		#endregion
		#region Handled Exceptions
		/// <summary>
		/// Hands Parent, this task's own event delegate and the Asynchronous flag to
		/// Progressable.Broadcast; with no parent nothing is raised.
		/// </summary>
		private void Broadcast<T>(EventHandler<T> handler, T args) where T : TaskEventArgs
		{
			if (Parent != null)
			{
				Progressable.Broadcast(Parent, handler, args, Asynchronous);
			}

		}

		void OnHandledException(object sender, UnhandledExceptionEventArgs args)
		{

			// UnhandledException fires on the thread whose exception went unhandled, so comparing
			// against the constructing thread attributes it to this task. Exceptions on other
			// threads, and exception objects that are not Exception, are ignored.
			if (Thread.CurrentThread.ManagedThreadId == myThreadID)
			{
				Exception e = args.ExceptionObject as Exception;

				if (e != null)
				{
					// A ThreadAbortException anywhere in the InnerException chain counts as an
					// abort rather than a failure.
					if (ThreadAbortHelper.FindThreadAbortException(e))
					{
						Aborted();
					}
					else
					{
						Failed(e);
					}
				}
			}

		}
		#endregion
		#endregion
		#region Event declarations
		/// <summary>
		/// Explicit backing fields let [NonSerialized] keep subscribers out of the serialized Task;
		/// AttachHandlers also reads them directly.
		/// </summary>
		[NonSerialized]
		private EventHandler<TaskExecutingEventArgs> TaskExecutingEvent;
		[NonSerialized]
		private EventHandler<TaskProgressChangedEventArgs> TaskProgressChangedEvent;
		[NonSerialized]
		private EventHandler<TaskEventArgs> TaskCompletedEvent;
		[NonSerialized]
		private EventHandler<TaskEventArgs> TaskAbortedEvent;
		[NonSerialized]
		private EventHandler<TaskFailedEventArgs> TaskFailedEvent;
		public event EventHandler<TaskExecutingEventArgs> TaskExecuting
		{
			add	{ TaskExecutingEvent += value; }
			remove	{ TaskExecutingEvent -= value; }
		}

		public event EventHandler<TaskProgressChangedEventArgs> TaskProgressChanged
		{
			add { TaskProgressChangedEvent += value; }
			remove { TaskProgressChangedEvent -= value; }
		}
		public event EventHandler<TaskEventArgs> TaskCompleted
		{
			add { TaskCompletedEvent += value; }
			remove { TaskCompletedEvent -= value; }
		}
		public event EventHandler<TaskEventArgs> TaskAborted
		{
			add { TaskAbortedEvent += value; }
			remove { TaskAbortedEvent -= value; }
		}
		public event EventHandler<TaskFailedEventArgs> TaskFailed
		{
			add { TaskFailedEvent += value; }
			remove { TaskFailedEvent -= value; }
		}

		#endregion

		#region IProgressable Members
		/// <summary>
		/// Delegates are immutable, so each Progressable helper receives the invocation list as it
		/// stands at this call, and handlers added later are not included. DetachHandlers mirrors
		/// this with the Detach helpers.
		/// </summary>
		public void AttachHandlers(IProgressable target)
		{
			Progressable.AttachTaskAborted(TaskAbortedEvent, target);
			Progressable.AttachTaskCompleted(TaskCompletedEvent, target);
			Progressable.AttachTaskExecuting(TaskExecutingEvent, target);
			Progressable.AttachTaskFailed(TaskFailedEvent, target);
			Progressable.AttachTaskProgressChanged(TaskProgressChangedEvent, target);
		}

		public void DetachHandlers(IProgressable target)
		{
			Progressable.DetachTaskAborted(TaskAbortedEvent, target);
			Progressable.DetachTaskCompleted(TaskCompletedEvent, target);
			Progressable.DetachTaskExecuting(TaskExecutingEvent, target);
			Progressable.DetachTaskFailed(TaskFailedEvent, target);
			Progressable.DetachTaskProgressChanged(TaskProgressChangedEvent, target);
		}

        public bool Asynchronous
        {
            get
            {
                // Without a parent the getter reports false, but the setter forwards to Parent
                // without a null check, so setting needs a parent.
                return Parent == null ? false : Parent.Asynchronous;
            }
            set
            {
                Parent.Asynchronous = value;
            }
        }
		#endregion
		#region IDisposable
		public void Dispose()
		{
			GC.SuppressFinalize(this);
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				AppDomain.CurrentDomain.UnhandledException -= OnHandledException;

				// A task that neither failed nor aborted is finished here: progress is forced to
				// 100, then the progress event and the completed event are sent, in that order.
				if (!(failed || aborted))
				{
					if (Parent != null)
					{
						_percentCompleted = 100;
						ProgressChanged();
						Completed();
					}
				}
			}
			// This also runs on the finalizer path, detaching from the parent through the Parent
			// setter.
			Parent = null;
			exception = null;
		}
		#endregion

	}

}
