/*
 * Data contract carrying an error message and additional details for callers.
 */
using System.Runtime.Serialization;

namespace ixleVan.API
{
    [DataContract]
    public class VAPIFaultContract
    {
        [DataMember]
        public string Message { get; set; }
        [DataMember]
        public string Details { get; set; }
    }
}
