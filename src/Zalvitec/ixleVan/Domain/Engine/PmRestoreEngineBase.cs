/*
 * Base class for physical restore engines. Start calls the abstract Execute with progress 0.
 * Subclasses run each step through ExecuteTask, which checks for cancellation before calling the
 * step and can then add a progress increment, kept within 0 to 100. A cancel shows up as a
 * TaskInterruptionException that carries the task's current whole-number percent. Dispose disposes
 * the task held in _currentJobTask when disposing is true, then clears the fields.
 */
using System;
using Zalvitec.BET.Interfaces;
using Zalvitec.Loggers;
using Zalvitec.Shell.Interfaces;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Facade.Interfaces.Engine;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Domain.Engine
{
	internal abstract class PmRestoreEngineBase : EngineBase, IRestoreEngine
	{
		#region member data
		private delegate void LogMethod(string message);
		protected delegate void TaskActionHandler(Task task);

		private IPhysicalRestoreJobTaskBE _restoreJobTask;
		protected Task _currentJobTask;
		#endregion

		#region methods
		protected abstract void Execute(int currentProgress);

		public override void Start()
		{
			Execute(0);
		}
		#endregion

		#region constructor/destructor
		public PmRestoreEngineBase(IPhysicalRestoreJobTaskBE task, IUserLogger logger, IAdapterFactory factory, IDependencyManagers managers)
			: base(factory, managers)
		{
			this.UserLogger = logger;
			this._restoreJobTask = task;
		}
		#endregion

		#region properties
		internal IPhysicalRestoreJobTaskBE RestoreJobTaskBE
		{
			get { return this._restoreJobTask; }
		}
		protected IAdapterFactory AdapterFactory
		{
			get { return this._adapterFactory; }
		}
		protected Task CurrentTask
		{
			set
			{
				// Only the first task assigned through this setter is kept, and later values are
				// dropped. Code that writes _currentJobTask directly does not go through this
				// check.
				if (this._currentJobTask == null)
				{
					this._currentJobTask = value;
				}
			}
		}
		#endregion

		#region IDisposable methods
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this._currentJobTask != null)
				{
					this._currentJobTask.Dispose();
				}
			}

			// The references are cleared whether or not disposing is true. Only the task disposal
			// depends on that flag.
			this._restoreJobTask = null;
			this._currentJobTask = null;
			this.UserLogger = null;
			base.Dispose(disposing);
		}
		#endregion

		#region TaskInterruption
		protected class TaskInterruptionException : Exception
		{
			public enum Causes
			{
				Unkown = 0,
				Canceled,
				SanityError
			}

			Causes _cause;
			int _progress;

			public Causes Cause
			{
				get { return _cause; }
			}

			public int Progress
			{
				get { return _progress; }
			}

			public TaskInterruptionException(Causes cause, int progress)
			{
				this._cause = cause;
				this._progress = progress;
			}
		}
		#endregion

		#region helper methods
		protected void ExecuteTask(TaskActionHandler handler, Task task)
		{
			ExecuteTask(handler, task, 0);
		}
		protected void ExecuteTask(TaskActionHandler handler, Task task, int progress)
		{
			CancelCheck(task);
			handler(task);
			// A progress of 0, which the two-argument overload passes, runs the handler without
			// moving the percentage.
			if (progress > 0)
			{
				IncrimentTask(task, progress);
			}
		}

		protected decimal IncrimentTask(Task task, int progress)
		{
			return IncrimentTask(task, (decimal)progress);
		}
		protected decimal IncrimentTask(Task task, decimal progress)
		{
			decimal val = task.PercentCompleted + (progress > 0 ? progress : 0);

			val = val > 100 ? 100 : val < 0 ? 0 : val;

			task.SetStatus(val);

			return val;
		}

		protected void CancelCheck(Task task)
		{
			if (this.IsCanceled == true)
			{
				// The current percentage is cut to an int, so 42.7 is reported as 42.
				throw new TaskInterruptionException(TaskInterruptionException.Causes.Canceled, (int)task.PercentCompleted);
			}
		}
		#endregion
	}
}
