/*
 * Data-contract record tying a template version to one transport, by numeric id and name, with a
 * rank; IsReference = true makes the serializer keep shared instances as references.
 */
using System;
using System.Runtime.Serialization;
using ixleVan.API;

namespace ixleVan.API.Services.VirtualApplianceService
{
    [DataContract(IsReference = true)]
    public class TemplateTransport
    {
        
        
        [DataMember]
        public Guid TemplateVersionId { get; set; }

        [DataMember]
        public byte TransportTypeId { get; set; }

        [DataMember]
        public string TransportType { get; set; }

        [DataMember]
        public int Rank { get; set; }

        [DataMember]
        public string Id { get; set; }
    }
}
