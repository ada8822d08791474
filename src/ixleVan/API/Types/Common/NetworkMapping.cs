/*
 * Pairs a device key with the name of a target network device.
 */
using System;
using System.Runtime.Serialization;

namespace ixleVan.API.Types.Common
{
    [DataContract]
    public class NetworkMapping
    {
        [DataMember]
        public Int32 DeviceKey { get; set; }

        [DataMember]
        public String TargetNetworkDeviceName { get; set; }
    }
}
