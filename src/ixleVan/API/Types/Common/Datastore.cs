/*
 * Data-contract description of a datastore. It records capacity and free space as 64-bit values,
 * whether the datastore is NAS or VMFS, its UUID, URL, path, reference ids and name, plus an
 * untyped Tag.
 */
using System;
using System.Runtime.Serialization;
using Zalvitec.ixleVan.Facade.DTO;
using ixleVan.API.Services.InventoryService;

namespace ixleVan.API.Types.Common
{
    [DataContract]
    public class Datastore
    {
        [DataMember]
        public Int64 Capacity { get; set; }
        [DataMember]
        public Int64 FreeSpace { get; set; }

        [DataMember]
        public bool IsNas { get; set; }
        [DataMember]
        public bool IsVmfs { get; set; }
        
        [DataMember]
        public string UUID { get; set; }
        [DataMember]
        public string URL { get; set; }
        [DataMember]
        public string Path { get; set; }
        [DataMember]
        public string VirtualizationObjectRefID { get; set; }
        [DataMember]
        public System.Guid ZalvitecID { get; set; }
        /// <summary>
        /// Typed as object, so DataContractSerializer can only serialize a value whose runtime type
        /// it already knows.
        /// </summary>
        [DataMember]
        public object Tag { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Id { get; set; }

    }
}
