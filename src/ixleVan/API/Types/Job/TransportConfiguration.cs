/*
 * Data contract of five boolean transport switches: run locally, SSL for LAN, automatic transport
 * selection, advanced transport and LAN transport. No rules about how they combine are enforced
 * here.
 */
namespace ixleVan.API.Types.Job
{
    using System.Runtime.Serialization;

    [DataContract]
    public class TransportConfiguration
    {
        [DataMember]
        public bool RunLocal { get; set; }

        [DataMember]
        public bool UseSsLforLan { get; set; }

        [DataMember]
        public bool AutoSelectTransport { get; set; }

        [DataMember]
        public bool UseAdvancedTransport { get; set; }

        [DataMember]
        public bool UseLanTransport { get; set; }
    }
}
