/*
 * Contract for work that reports executing, progress, completion, abort and failure through
 * events, attaches or detaches handlers against another IProgressable, and has a settable
 * Asynchronous flag.
 */
using System;

namespace Zalvitec.TaskFramework
{
	public interface IProgressable
	{
		event EventHandler<TaskExecutingEventArgs> TaskExecuting;
		event EventHandler<TaskProgressChangedEventArgs> TaskProgressChanged;
		event EventHandler<TaskEventArgs> TaskCompleted;
		event EventHandler<TaskEventArgs> TaskAborted;
		event EventHandler<TaskFailedEventArgs> TaskFailed;

		void AttachHandlers(IProgressable target);
		void DetachHandlers(IProgressable target);

		bool Asynchronous { get; set; }
	}
}
