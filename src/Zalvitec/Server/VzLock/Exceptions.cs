using System;

namespace Zalvitec.Server.VzLock
{
	/// <summary>
	/// Carries how many seconds the lock has been busy. The single-argument constructor keeps the
	/// default message.
	/// </summary>
	[Serializable]
	public class LockBusyException : ApplicationException
	{
		private readonly int secondsBusy;

		public LockBusyException(int secondsBusy)
		{
			this.secondsBusy = secondsBusy;
		}

		public LockBusyException(string message, int secondsBusy)
			: base(message)
		{
			this.secondsBusy = secondsBusy;
		}

		public int SecondsBusy
		{
			get { return secondsBusy; }
		}
	}

	/// <summary>
	/// Thrown to indicate that an operation on a lock file couldn't complete because
	/// the lock wasn't open.
	/// </summary>
	[Serializable]
	public class LockNotOpenException : ApplicationException
	{
        public LockNotOpenException(string message) : base(message) { }
	}

	[Serializable]
	public class LockAgerException : ApplicationException
	{
        public LockAgerException(string message) : base(message) { }
	}

	/// <summary>
	/// Thrown when an operation on a lock receives an unexpected reply.
	/// </summary>
	[Serializable]
	public class UnexpectedReplyException : Exception
	{
		/// <summary>
		/// For example, lock "L", operation "open" and reply "x" give: Operation 'open' on lock [L]
		/// received an unexpected reply: x.
		/// </summary>
		private static string BuildMessage(string lockName, string operation, string reply)
		{
			return
				String.Format("Operation '{0}' on lock [{1}] received an unexpected reply: {2}",
				              operation, lockName, reply);
		}

		/// <summary>
		/// This derives from Exception, not ApplicationException, so handlers for
		/// ApplicationException will not catch it.
		/// </summary>
		public UnexpectedReplyException(string lockName, string operation, string reply) 
			: base(BuildMessage(lockName, operation, reply)) { }

		public UnexpectedReplyException(string lockName, string operation, string reply, Exception inner)
			: base(BuildMessage(lockName, operation, reply), inner) { }
	}
}
