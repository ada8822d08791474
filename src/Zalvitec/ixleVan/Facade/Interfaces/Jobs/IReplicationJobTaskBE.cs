using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Queues;

namespace Zalvitec.ixleVan.Facade.Interfaces.Jobs
{
	public interface IReplicationJobTaskBE : IJobTaskBE<ReplicationJobTaskDTO>, IReplicationQueueTask
	{
		/// <summary>
        /// Gets the source virtual machine UUID
        /// </summary>
        /// <value>The source virtual machine UUID.</value>
        string SourceVirtualMachineUuid { get; }

		/// <summary>
		/// Gets or sets the target virtual machine UUID
		/// </summary>
		/// <value>The target virtual machine UUID.</value>
		string TargetVirtualMachineUuid { get;set; }

        /// <summary>
        /// gets or sets the Failover flag
        /// </summary>
        bool Failover { get; set; }

        /// <summary>
        /// gets or sets the the test failover flag
        /// </summary>
        bool TestFailover { get; set; }

        /// <summary>
        /// gets or sets the the run failover in test mode flag
        /// </summary>
        bool TestFailoverNetwork { get; set; }

        /// <summary>
        /// gets or sets the flag indicating if the task has been failed over
        /// </summary>
        bool IsFailedOver { get; set; }

        /// <summary>
        /// gets or sets the flag indicating whether or not to syncronize the replica VM before failing over to it
        /// </summary>
        bool SynchronizeBeforeFailover { get; set; }

        decimal BytesRead { get; set; }

        decimal BytesWritten { get; set; }
        
    }
}
