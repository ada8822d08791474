/*
 * Declares a disposable replication job that executes a configuration with a progress notifier and
 * dependency managers. The job can also be canceled or have a test failover resumed.
 */
using System;

using Zalvitec.Core.Replication.Enums;
using Zalvitec.Core.Replication.Interfaces;
using Zalvitec.BET.Interfaces;

namespace Zalvitec.Core.Replication.Interfaces
{
    public interface IReplicate : IDisposable
	{
		void Execute(IReplicationConfiguration config, IReplicationProgressNotifier progressor, IDependencyManagers dependencyManagers);
		void Cancel();

		/// <summary>
		/// resumes a test failover
		/// </summary>
		void ResumeTestFailover();				
	}
}
