using System;
using System.Collections.Generic;
using Zalvitec.Common.Domain;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Replication;

namespace Zalvitec.ixleVan.Facade.Interfaces.Jobs
{
	/// <summary>
	/// Unlike the job interface, every identifier here has a setter. It adds the seeded machine,
	/// the primary target datastore and the target connections.
	/// </summary>
	public interface IReplicationJobTemplateBE : 
		IJobTemplateBE<ReplicationJobTemplateDTO>
	{		
		string ReplicaTemplateName { get; set; }

		System.Guid SourceConnectionId { get; set; }

		string InventoryNodeVirtualizationObjectId { get; set; }

		string InventoryNodeName { get; set; }

		string SourceVirtualMachineUuid { get; set; }

		/// <summary>
		/// The source and seeded machine UUIDs are separate settings and can be set independently.
		/// </summary>
		string SeededVirtualMachineUuid { get; set; }

		string PrimaryTargetDatastoreUuid { get; set; }

		System.Guid TargetHostConnectionId { get; set; }

		System.Guid TargetVcConnectionId { get; set; }

		System.Collections.Generic.List<ReplicationNetworkMapping> NetworkMappings { get; set; }

		System.Collections.Generic.List<ReplicationDiskMapping> DiskMappings { get; set; }

		ReplicationTechnologyTypes ReplicationTechnologyType { get; set; }

		ReplicationFlagTypes ReplicationFlagType { get; set; }

		/// <summary>
		/// CreatedDateTime is the only member with no setter, so it cannot be reassigned through
		/// this interface.
		/// </summary>
		DateTime CreatedDateTime { get; }

		/// <summary>
		/// Sets the flag indicating whether or not this template has been failed over
		/// </summary>
		bool IsFailedOver { get; set; }

		string TargetHostMoRefId { get; set; }

		/// <summary>
		/// Runs a failover on this template
		/// </summary>
		void RunFailoverNow(bool synchronizeBeforeFailover);

		/// <summary>
		/// Runs a test failover on this template
		/// </summary>
		void RunTestFailoverNow(bool enableNetwork);
	}
}
