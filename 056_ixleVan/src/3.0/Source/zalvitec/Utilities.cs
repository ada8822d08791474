using Zalvitec.Vmware.Vim40;

namespace Zalvitec
{
    public class Utilities
    {

        public static bool IsThinDisk(VirtualDevice[] devices, string stubFileName)
        {
            foreach (VirtualDevice device in devices)
            {
                if (device.backing is VirtualDiskFlatVer2BackingInfo
                    && ((VirtualDeviceFileBackingInfo)((VirtualDiskFlatVer2BackingInfo)device.backing)).fileName == stubFileName)
                {
                    return (bool)((VirtualDiskFlatVer2BackingInfo)device.backing).thinProvisioned;
                }
            }
            return false;
        }

    }
}
