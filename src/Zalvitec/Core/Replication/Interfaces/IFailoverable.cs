/*
 * Declares the failover flags and the prepare and post-failover hooks of an object that can fail
 * over.
 */
using Zalvitec.Core.Domain.Vmware;

namespace Zalvitec.Core.Replication.Interfaces
{
	public interface IFailoverable
	{
		bool Failover { get; set; }
 		bool SynchronizeBeforeFailover { get; set; }
		
		void PrepareForFailover();
		void PostFailover();
	}
}
