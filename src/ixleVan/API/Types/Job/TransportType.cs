/*
 * Data contract naming one transport by numeric id and name, with an optional rank and a string
 * id.
 */
using System.Runtime.Serialization;

namespace ixleVan.API.Types.Job
{
    [DataContract]
    public class TransportType 
    {
        [DataMember]
        public byte TransportTypeId { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Nullable, so a transport may carry no rank.
        /// </summary>
        [DataMember]
        public int? Rank { get; set; }

        [DataMember]
        public string Id { get; set; }
    }
}
