/*
 * Data contract for one appliance's configuration on a host: appliance id, virtual machine UUID,
 * name, IP address, host name and type, and a cluster-default flag. IsReference = true preserves
 * shared instances when serialized.
 */
using System;
using System.Runtime.Serialization;

namespace ixleVan.API.Services.VirtualApplianceService
{
    [DataContract(IsReference = true)]
    public class VirtualApplianceConfig
    {
        [DataMember]
        public Guid VirtualApplianceID { get; set; }

        [DataMember]
        public string VirtualMachineUUID { get; set; }

        [DataMember]
        public string VAName { get; set; }

        [DataMember]
        public string IPAdress { get; set; }

        [DataMember]
        public string HostName { get; set; }

        [DataMember]
        public string HostType { get; set; }

        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public bool ClusterDefault { get; set; }
    }
}
