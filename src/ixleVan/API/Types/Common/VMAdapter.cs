/*
 * Property bag for one virtual network adapter: address type, MAC address, a wake-on-LAN flag with
 * its companion Specified flag, name, label and integer device key.
 */
using System.Runtime.Serialization;

namespace ixleVan.API.Types.Common
{
    public class VMAdapter
    {
        [DataMember]
        public string addressType { get; set; }
        [DataMember]
        public string macAddress { get; set; }
        [DataMember]
        public bool wakeOnLanEnabled { get; set; }
        [DataMember]
        public bool wakeOnLanEnabledSpecified { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public string Label { get; set; }
        [DataMember]
        public int DeviceKey { get; set; }
    }
}
