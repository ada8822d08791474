using Zalvitec.Core.Domain.Vmware;
using Zalvitec.Core.Domain.Vmware.Entities;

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
