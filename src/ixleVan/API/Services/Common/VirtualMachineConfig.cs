/*
 * Holds a virtual machine's configuration as a plain data contract: every property is a settable
 * DataMember that DataContractSerializer reads and writes, and the empty public constructor lets
 * callers create one and fill it in property by property.
 */
using System;
using System.Runtime.Serialization;

namespace ixleVan.API.Services.Common
{
    [DataContract]
    public class VirtualMachineConfig
    {
        [DataMember]
        public string VirtualMachineIdentifier { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public int NumberOfCpus { get; set; }
        [DataMember]
        public string GuestFullName { get; set; }
        [DataMember]
        public DateTime LastModified { get; set; }
        [DataMember]
        public bool IsTemplate { get; set; }
        [DataMember]
        public string VirtualizationObjectRefID { get; set; }
        [DataMember]
        public Guid ZalvitecID { get; set; }
        /// <summary>
        /// Typed as object, so whatever is stored here must be a type the serializer can handle
        /// when the contract is sent.
        /// </summary>
        [DataMember]
        public object Tag { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Id { get; set; }

        public VirtualMachineConfig()
        { }
    }
}
