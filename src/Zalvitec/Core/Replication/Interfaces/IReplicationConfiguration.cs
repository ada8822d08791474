using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

using Zalvitec.Core.Replication.Enums;

namespace Zalvitec.Core.Replication.Interfaces
{
    /// <summary>
    /// Everything one replication task needs; it is ISerializable, so every property has to be
    /// written in GetObjectData.
    /// </summary>
    public interface IReplicationConfiguration : ISerializable
    {
        /// <summary>
        /// Gets or Sets the source host bridge credentials 
        /// </summary>
        IHostCredentials SourceHostCredentials { get; set; }
        /// <summary>
        /// Gets or Sets the source vc credentials, if there is a vc
        /// </summary>
        IApiCredentials SourceVcCredentials { get; set; }
        /// <summary>
        /// Gets or Sets the target host bridge credentials 
        /// </summary>
        IHostCredentials TargetHostCredentials { get; set; }
        /// <summary>
        /// Gets or Sets the target vc credentials, if there is a vc
        /// </summary>
        IApiCredentials TargetVcCredentials { get; set; }
        /// <summary>
        /// Gets or Sets the source host moref id, for disk mapping
        /// </summary>
        string SourceHostMoRefId { get; set; }
        /// <summary>
        /// Gets or Sets the target host moref id, for disk mapping
        /// </summary>
        string TargetHostMoRefId { get; set; }
        /// <summary>
        /// Gets or Sets the source va host credentials, if this is a v2v and there is a va
        /// </summary>
        IHostCredentials SourceVaHostCredentials { get; set; }
        /// <summary>
        /// Gets or Sets the target va host credentials, if this is a v2v and there is a va
        /// </summary>
        IHostCredentials TargetVaHostCredentials { get; set; }
        /// <summary>
        /// Gets or Sets the source va host moref id, for disk mapping
        /// </summary>
        string SourceVaHostMoRefId { get; set; }
        /// <summary>
        /// Gets or Sets the target va host moref id, for disk mapping
        /// </summary>
        string TargetVaHostMoRefId { get; set; }
		/// <summary>
		/// IVirtualApplianceCredentials is not ISerializable, so the implementing configuration
		/// decides how these are written.
		/// </summary>
		IVirtualApplianceCredentials SourceVirtualApplianceCredentials { get; set; }
		IVirtualApplianceCredentials TargetVirtualApplianceCredentials { get; set; }
		string SourceVirtualApplianceUuid { get; set; }
		string TargetVirtualApplianceUuid { get; set; }
		List<TransportTypes> TransportFailOverPriority { get; set; }
		/// <summary>
		/// A default Guid here is Guid.Empty.
		/// </summary>
		Guid TaskId { get; set; }
        /// <summary>
		/// The uuid of the source vm
        /// </summary>
		string SourceVirtualMachineUuid { get; set; }
		string TargetVirtualMachineUuid { get; set; }						
		/// <summary>
		/// The task name for this config
		/// </summary>
		string TaskName { get; set; }
		/// <summary>
		/// Gets or Sets the primary target vm datastore uuid
		/// </summary>
		string PrimaryTargetDatastoreUuid { get; set; }		
		/// <summary>
		/// Gets or Sets the replica's display name
		/// </summary>
		string ReplicaDisplayName { get; set; }		
		ICidsMapping Cids { get; set; }
		ICbtMapping Cbt { get; set; }
		/// <summary>
		/// A FlagTypes bit set, combined with | rather than chosen as a single value.
		/// </summary>
		FlagTypes Flags { get; set; }
		/// <summary>
		/// Gets or Sets the version of VZVA that is required
		/// </summary>
		string RequiredVzvaVersion { get; set; }
		List<IDiskMapping> DiskMappings { get; set; }
		List<INetworkMapping> NetworkMappings { get; set; }
		bool ReverseReplication { get; set; }
		/// <summary>
		/// Failover and TestFailover are separate flags, and either can be set independently.
		/// </summary>
		bool Failover { get; set; }
		bool TestFailover { get; set; }
		IFailoverConfiguration FailoverConfiguration { get; set; }
		/// <summary>
		/// When false, TestFailoverEngine disables the target VM's network cards before powering it
		/// on.
		/// </summary>
		bool TestFailoverNetwork { get; set; }
		int MinimumFreeSpaceFromConfigurationOptions { get; set; }
		TechnologyTypes TechnologyToUse { get; set; }
		bool IsPreseed { get; set; }		
	}
}
