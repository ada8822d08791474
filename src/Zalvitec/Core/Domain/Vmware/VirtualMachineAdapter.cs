/*
 * Pairs a device key with a name.
 */
namespace Zalvitec.Core.Domain.Vmware
{
    public class VirtualMachineAdapter
    {
        public int DeviceKey { get; set; }

        public string Name { get; set; }
    }
}
