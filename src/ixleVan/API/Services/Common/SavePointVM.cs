/*
 * Flat data contract carrying one virtual machine's identity (UUID, path, name, host) together
 * with the ID of the repository it belongs to and an integer Total, for serialization across the
 * service boundary.
 */
using System;
using System.Runtime.Serialization;

namespace ixleVan.API.Services.Common
{
    [DataContract]
    public class SavePointVM
    {
        [DataMember]
        public Guid RepositoryID { get; set; }

        [DataMember]
        public string VMUUID { get; set; }

        [DataMember]
        public string VMPath { get; set; }

        [DataMember]
        public string VMName { get; set; }

        [DataMember]
        public string VMHost { get; set; }

        [DataMember]
        public int Total { get; set; }
    }
}
