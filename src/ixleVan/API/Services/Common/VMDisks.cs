/*
 * Data contract pairing a list of VMDisk entries with the virtualization reference ID of the
 * machine they belong to.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ixleVan.API.Services.Common
{
    [DataContract]
    public class VMDisks
    {
        [DataMember]
        public List<Types.Common.VMDisk> Disks { get; set; }

        [DataMember]
        public string VMVirtualizationReferenceId { get; set; }
    }
}
