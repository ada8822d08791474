/*
 * Helper for checking whether a virtual disk is thin provisioned.
 */
using Zalvitec.Vmware.Vim40;

namespace Zalvitec
{
    public class Utilities
    {

        /// <summary>
        /// Returns thinProvisioned of the first device whose flat version 2 backing has a file name
        /// equal to stubFileName, compared case-sensitively. Devices with other backing types are
        /// skipped, and no match gives false.
        /// </summary>
        public static bool IsThinDisk(VirtualDevice[] devices, string stubFileName)
        {
            foreach (VirtualDevice device in devices)
            {
                if (device.backing is VirtualDiskFlatVer2BackingInfo
                    && ((VirtualDiskFlatVer2BackingInfo)device.backing).fileName == stubFileName)
                {
                    return ((VirtualDiskFlatVer2BackingInfo)device.backing).thinProvisioned;
                }
            }
            return false;
        }

    }
}
