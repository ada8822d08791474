/*
 * Data contracts for a restore job. The template lists save points, and each entry gives the save
 * point and the repository holding it. It also gives the target host with its connection and
 * passwords, the target datastore, the VM name, and the disk and network mappings.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ixleVan.API.Types.Common;
using ixleVan.API.Types.Inventory;
using ixleVan.API.Types.Storage;

namespace ixleVan.API.Types.Job
{
    [DataContract]
    public class RestoreJobTemplate : JobTemplate
    {
        [DataMember]
        public RestoreFlags RestoreFlags { get; set; }

        [DataMember]
        public List<RestoreSavePoint> SavePointList { get; set; }

        /// <summary>
        /// Always reports Restore. The empty setter lets DataContractSerializer deserialize the
        /// member while discarding any value it receives.
        /// </summary>
        [DataMember]
        public override JobType JobType { get { return JobType.Restore; } set { } }

        [DataMember]
        public TransportConfiguration TransportConfiguration { get; set; }
    }

    [DataContract]
    public class RestoreSavePoint
    {
        [DataMember]
        public SavePoint SavePoint { get; set; }

        [DataMember]
        public HostEntity TargetHost { get; set; }

        [DataMember]
        public Connection TargetHostConnection { get; set; }

        [DataMember]
        public string TargetHostConnectionPassword { get; set; }

        [DataMember]
        public string TargetHostConnectionRootPassword { get; set; }

        [DataMember]
        public Datastore TargetDatastore { get; set; }

        [DataMember]
        public Repository Repository { get; set; }

        [DataMember]
        public string TargetVirtualMachineName { get; set; }

        [DataMember]
        public Dictionary<string, Datastore> DiskMapping { get; set; }

        [DataMember]
        public List<NetworkAdapter> NetworkMapping { get; set; }
    }

    /// <summary>
    /// Pairs a VM adapter with a Network; NetworkMapping holds a list of these pairs.
    /// </summary>
    [DataContract]
    public class NetworkAdapter
    {
        [DataMember]
        public VMAdapter VmAdapter { get; set; }

        [DataMember]
        public Network Network { get; set; }
    }
}
