/*
 * Declares a serializable setting for whether to synchronize before a failover.
 */
using System.Runtime.Serialization;

namespace Zalvitec.Core.Replication.Interfaces
{
	public interface IFailoverConfiguration : ISerializable
	{
		bool SynchronizeBeforeFailover { get; set; }
	}
}
