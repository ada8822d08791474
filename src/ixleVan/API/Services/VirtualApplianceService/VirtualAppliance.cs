/*
 * Data contract for one virtual appliance: its UUID, name, shell and root credentials, its host
 * connections, a deletion flag and whether it is its cluster's default. IsReference = true
 * serializes repeated instances once.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ixleVan.API.Services.VirtualApplianceService
{
    [DataContract(IsReference = true)]
    public class VirtualAppliance
    {
        [DataMember]
        public string VirtualApplianceUUID { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string ShellUser { get; set; }

        [DataMember]
        public string ShellPassword { get; set; }

        [DataMember]
        public string RootPassword { get; set; }

        /// <summary>
        /// No initializer, so this list is null unless set or deserialized.
        /// </summary>
        [DataMember]
        public List<VirtualApplianceConnection> VAConnections { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public bool ClusterDefault { get; set; }
    }
}
