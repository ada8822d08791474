/*
 * Data contract pairing one replication transport type with an integer priority, passed in arrays
 * to AddReplicationJobTemplate.
 */
using System.Runtime.Serialization;

namespace ixleVan.API.Types.Job
{
    [DataContract]
    public class ReplicationTransportPriority
    {
        [DataMember]
        public int Priority { get; set; }

        [DataMember]
        public ReplicationTransportTypes Transport { get; set; }
    }
}
