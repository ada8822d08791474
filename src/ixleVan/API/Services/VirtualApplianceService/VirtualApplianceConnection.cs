/*
 * Data contract linking an appliance, by its Guid, to one host name, with its own string id and a
 * deletion flag.
 */
using System;
using System.Runtime.Serialization;

namespace ixleVan.API.Services.VirtualApplianceService
{
    [DataContract(IsReference = true)]
    public class VirtualApplianceConnection
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public Guid VirtualApplianceId { get; set; }

        [DataMember]
        public string HostName { get; set; }

        [DataMember]
        public bool IsDeleted { get; set; }
    }
}
