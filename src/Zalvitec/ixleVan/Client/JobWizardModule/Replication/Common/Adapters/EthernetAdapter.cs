/*
 * Plain data holder for a virtual network adapter's key, device name, MAC address and distributed
 * virtual switch flag; the constructor sets all four and every one stays writable.
 */
namespace Zalvitec.ixleVan.Client.JobWizardModule.Replication.Common.Adapters
{
    public class EthernetAdapter
    {
        public EthernetAdapter(int key, string deviceName, string macAddress, bool usesDistributedVirtualSwitch)
        {
            Key = key;
            DeviceName = deviceName;
            MacAddress = macAddress;
            UsesDistributedVirtualSwitch = usesDistributedVirtualSwitch;
        }
        public int Key { get; set; }
        public string DeviceName { get; set; }
        public string MacAddress { get; set; }
        public bool UsesDistributedVirtualSwitch { get; set; }
    }
}
