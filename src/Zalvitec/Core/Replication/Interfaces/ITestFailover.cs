/*
 * Declares a disposable test failover that is executed and can later be resumed.
 */
using System;

namespace Zalvitec.Core.Replication.Interfaces
{
	public interface ITestFailover : IDisposable
	{
		void Execute();
		void Resume();
	}
}
