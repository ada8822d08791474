/*
 * Static helpers that look for a ThreadAbortException in an exception or its InnerException chain.
 */
using System;
using System.Threading;

namespace Zalvitec
{
	public sealed class ThreadAbortHelper
	{
		private ThreadAbortHelper()
		{
		}
		public static void ThrowIfThreadAbortException(Exception e)
		{
			ThreadAbortException threadE = GetThreadAbortException(e);
			if (threadE != null)
			{
				throw threadE;
			}
		}

		public static bool FindThreadAbortException(Exception e)
		{
			return GetThreadAbortException(e) != null;
		}

		/// <summary>
		/// Walks from e inward and returns the first match; for example, an Exception wrapping one
		/// yields the inner one. e must not be null.
		/// </summary>
		public static ThreadAbortException GetThreadAbortException(Exception e)
		{
			do
			{
				ThreadAbortException tae = e as ThreadAbortException;
				if (tae != null)
					return tae;

				e = e.InnerException;
			} while (e != null);

			return null;
		}
	}
}
