/*
 * Holds everything one replication task needs as plain settable properties with no logic of its
 * own: host, vCenter and appliance credentials and IDs, VM and datastore UUIDs, disk and network
 * mappings, failover switches and a transport order. Instances go through .NET runtime
 * serialization by hand. GetObjectData writes each property under a string key equal to its name,
 * and the SerializationInfo constructor reads the same keys back. The two methods must stay in
 * step: a property left out of either one is lost or makes reading fail.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using Zalvitec.Core.Replication;
using Zalvitec.Core.Replication.Interfaces;
using Zalvitec.Core.Replication.Enums;

namespace Zalvitec.ixleVan.Domain.Replication
{
    /// <summary>
    /// With [Serializable] plus ISerializable, the formatter calls GetObjectData to write and the
    /// (SerializationInfo, StreamingContext) constructor to read, instead of copying fields itself.
    /// Both are required, because a type without that constructor cannot be deserialized.
    /// </summary>
    [Serializable]
    public class ReplicationConfiguration : IReplicationConfiguration, ISerializable
    {
        /// <summary>
        /// Ordered list of transport types, and the list order is kept through serialization. It is
        /// null until assigned, because the parameterless constructor initializes nothing.
        /// </summary>
        public List<TransportTypes> TransportFailOverPriority { get; set; }
        public string SourceHostMoRefId { get; set; }
        public string TargetHostMoRefId { get; set; }
        public string SourceVaHostMoRefId { get; set; }
        public string TargetVaHostMoRefId { get; set; }
        /// <summary>
        /// These are typed as interfaces, so any object assigned here must itself be serializable
        /// for GetObjectData to succeed. The formatter records the concrete runtime type so it can
        /// be rebuilt on read.
        /// </summary>
        public IVirtualApplianceCredentials SourceVirtualApplianceCredentials { get; set; }
        public IVirtualApplianceCredentials TargetVirtualApplianceCredentials { get; set; }
        public string SourceVirtualApplianceUuid { get; set; }
        public string TargetVirtualApplianceUuid { get; set; }
        /// <summary>
        /// ReplicationHostCredential implements both IHostCredentials and IApiCredentials, so one
        /// instance can fill any of these credential slots.
        /// </summary>
        public IHostCredentials SourceHostCredentials { get;set;}
        public IApiCredentials SourceVcCredentials { get; set; }
        public IHostCredentials TargetHostCredentials { get;set;}
        public IApiCredentials TargetVcCredentials { get; set; }
        public IHostCredentials SourceVaHostCredentials { get; set; }
        public IHostCredentials TargetVaHostCredentials { get; set; }

        /// <summary>
        /// Guid.Empty unless set. It is boxed on write and unboxed with a cast on read.
        /// </summary>
        public Guid TaskId { get; set; }
        public string TaskName { get; set; }
        public string SourceVirtualMachineUuid { get; set; }
        public string TargetVirtualMachineUuid { get; set; }
        public string PrimaryTargetDatastoreUuid { get; set; }
        public string ReplicaDisplayName { get; set; }

        public ICidsMapping Cids { get; set; }
        public ICbtMapping Cbt { get; set; }
        /// <summary>
        /// Enums are written as their enum type and cast back on read, so changing the numeric
        /// values of FlagTypes or TechnologyTypes members changes what earlier serialized data
        /// means.
        /// </summary>
        public FlagTypes Flags { get; set; }
        public TechnologyTypes TechnologyToUse { get; set; }
        public string RequiredVzvaVersion { get; set; }

        /// <summary>
        /// Both mapping lists are null by default, not empty, so code reading them must handle
        /// null.
        /// </summary>
        public List<IDiskMapping> DiskMappings { get; set; }
        public List<INetworkMapping> NetworkMappings { get; set; }

        public bool ReverseReplication { get; set; }
        public bool Failover { get; set; }
        public bool TestFailover { get; set; }
        public bool TestFailoverNetwork { get; set; }
        public IFailoverConfiguration FailoverConfiguration { get; set; }
        /// <summary>
        /// Read back through GetInt32, and 0 when never set.
        /// </summary>
        public int MinimumFreeSpaceFromConfigurationOptions { get; set; }

        public bool IsPreseed { get; set; }

        /// <summary>
        /// Leaves every reference property null, including the three lists, and every value
        /// property at its default. Callers fill in what they need before use.
        /// </summary>
        public ReplicationConfiguration() { }

        /// <summary>
        /// Reads each value by the exact key that GetObjectData wrote. SerializationInfo looks keys
        /// up by name, so the order here need not match the writer. Any key absent from the stream
        /// throws SerializationException, so data written before a key existed cannot be read by
        /// this constructor.
        /// </summary>
        public ReplicationConfiguration(SerializationInfo info, StreamingContext ctxt)
        {
            SourceHostCredentials = (IHostCredentials)info.GetValue("SourceHostCredentials", typeof(IHostCredentials));
            SourceVcCredentials = (IApiCredentials)info.GetValue("SourceVcCredentials", typeof(IApiCredentials));
            TargetVcCredentials = (IApiCredentials)info.GetValue("TargetVcCredentials", typeof(IApiCredentials));
            TargetHostCredentials = (IHostCredentials)info.GetValue("TargetHostCredentials", typeof(IHostCredentials));
            SourceVaHostCredentials = (IHostCredentials)info.GetValue("SourceVaHostCredentials", typeof(IHostCredentials));
            TargetVaHostCredentials = (IHostCredentials)info.GetValue("TargetVaHostCredentials", typeof(IHostCredentials));
            
            TaskId = (Guid)info.GetValue("TaskId", typeof(Guid));
            TaskName = info.GetString("TaskName");
            SourceVirtualMachineUuid = info.GetString("SourceVirtualMachineUuid");
            TargetVirtualMachineUuid = info.GetString("TargetVirtualMachineUuid");
            PrimaryTargetDatastoreUuid = info.GetString("PrimaryTargetDatastoreUuid");
            ReplicaDisplayName = info.GetString("ReplicaDisplayName");
            Cids = (ICidsMapping)info.GetValue("Cids", typeof(ICidsMapping));
            Cbt = (ICbtMapping)info.GetValue("Cbt", typeof(ICbtMapping));
            Flags = (FlagTypes)info.GetValue("Flags", typeof(FlagTypes));
            TechnologyToUse = (TechnologyTypes)info.GetValue("TechnologyToUse", typeof(TechnologyTypes));
            RequiredVzvaVersion = info.GetString("RequiredVzvaVersion");

            // The list comes back as List<IDiskMapping>, and its elements keep their concrete
            // runtime types. For example, ReplicationDiskMap items rebuild through their own
            // serialization constructor.
            DiskMappings = (List<IDiskMapping>)info.GetValue("DiskMappings", typeof(List<IDiskMapping>));
            NetworkMappings = (List<INetworkMapping>)info.GetValue("NetworkMappings", typeof(List<INetworkMapping>));

            ReverseReplication = info.GetBoolean("ReverseReplication");
            Failover = info.GetBoolean("Failover");
            TestFailover = info.GetBoolean("TestFailover");
            TestFailoverNetwork = info.GetBoolean("TestFailoverNetwork");
            FailoverConfiguration = (IFailoverConfiguration)info.GetValue("FailoverConfiguration", typeof(IFailoverConfiguration));
            SourceVirtualApplianceCredentials = (IVirtualApplianceCredentials)info.GetValue("SourceVirtualApplianceCredentials", typeof(IVirtualApplianceCredentials));
            TargetVirtualApplianceCredentials = (IVirtualApplianceCredentials)info.GetValue("TargetVirtualApplianceCredentials", typeof(IVirtualApplianceCredentials));
            SourceVirtualApplianceUuid = info.GetString("SourceVirtualApplianceUuid");
            TargetVirtualApplianceUuid = info.GetString("TargetVirtualApplianceUuid");
            TransportFailOverPriority = (List<TransportTypes>)info.GetValue("TransportFailOverPriority", typeof(List<TransportTypes>));
            TargetHostMoRefId = info.GetString("TargetHostMoRefId");
            SourceHostMoRefId = info.GetString("SourceHostMoRefId");
            TargetVaHostMoRefId = info.GetString("TargetVaHostMoRefId");
            SourceVaHostMoRefId = info.GetString("SourceVaHostMoRefId");
            // Must be read with GetInt32 to match the int written by GetObjectData.
            MinimumFreeSpaceFromConfigurationOptions = info.GetInt32("MinimumFreeSpaceFromConfigurationOptions");

            IsPreseed = info.GetBoolean("IsPreseed");
        }

        #region ISerializable Members

        /// <summary>
        /// Writes every property under its own name. A null reference is stored as null and reads
        /// back as null. A new property needs the same key string here and in the constructor, or
        /// it will not survive a round trip.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("SourceHostCredentials", SourceHostCredentials);
            info.AddValue("SourceVcCredentials", SourceVcCredentials);
            info.AddValue("TargetVcCredentials", TargetVcCredentials);
            info.AddValue("TargetHostCredentials", TargetHostCredentials);
            info.AddValue("SourceVaHostCredentials", SourceVaHostCredentials);
            info.AddValue("TargetVaHostCredentials", TargetVaHostCredentials);

            info.AddValue("TaskId", TaskId);
            info.AddValue("TaskName", TaskName);
            info.AddValue("SourceVirtualMachineUuid", SourceVirtualMachineUuid);
            info.AddValue("TargetVirtualMachineUuid", TargetVirtualMachineUuid);
            info.AddValue("PrimaryTargetDatastoreUuid", PrimaryTargetDatastoreUuid);
            info.AddValue("ReplicaDisplayName", ReplicaDisplayName);
            info.AddValue("Cids", Cids);
            info.AddValue("Cbt", Cbt);
            info.AddValue("Flags", Flags);
            info.AddValue("TechnologyToUse", TechnologyToUse);
            info.AddValue("RequiredVzvaVersion", RequiredVzvaVersion);

            info.AddValue("DiskMappings", DiskMappings);
            info.AddValue("NetworkMappings", NetworkMappings);

            info.AddValue("ReverseReplication", ReverseReplication);
            info.AddValue("Failover", Failover);
            info.AddValue("TestFailover", TestFailover);
            info.AddValue("TestFailoverNetwork", TestFailoverNetwork);
            info.AddValue("FailoverConfiguration", FailoverConfiguration);
            info.AddValue("SourceVirtualApplianceCredentials", SourceVirtualApplianceCredentials);
            info.AddValue("TargetVirtualApplianceCredentials", TargetVirtualApplianceCredentials);
            info.AddValue("SourceVirtualApplianceUuid", SourceVirtualApplianceUuid);
            info.AddValue("TargetVirtualApplianceUuid", TargetVirtualApplianceUuid);
            info.AddValue("TransportFailOverPriority", TransportFailOverPriority);
            info.AddValue("TargetHostMoRefId", TargetHostMoRefId);
            info.AddValue("SourceHostMoRefId", SourceHostMoRefId);
            info.AddValue("TargetVaHostMoRefId", TargetVaHostMoRefId);
            info.AddValue("SourceVaHostMoRefId", SourceVaHostMoRefId);
            info.AddValue("MinimumFreeSpaceFromConfigurationOptions", MinimumFreeSpaceFromConfigurationOptions);
            info.AddValue("IsPreseed", IsPreseed);
        }

        #endregion
    }
}
