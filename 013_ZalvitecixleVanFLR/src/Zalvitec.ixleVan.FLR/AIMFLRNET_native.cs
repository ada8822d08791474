// Plain stand-in for the native half of Zalvitec.ixleVan.FLR (the C++/CLI part over the USDI disk-image driver):
// mounting a volume of a mounted disk image at a drive letter or folder goes through the volume mount point
// calls; the shell notifications and the driver's unmount of an image are plain.
using System;
using System.Runtime.InteropServices;

namespace Zalvitec.ixleVan.FLR {
    public partial class Volume {
        private unsafe bool DoMount(string path)
        {
            IntPtr nativePath = Marshal.StringToHGlobalUni(path);
            IntPtr nativeVolume = Marshal.StringToHGlobalUni(string.Format("\\\\?\\Volume{{{0}}}\\", guid));
            try {
                return Module1.SetVolumeMountPointW((char*)nativePath.ToPointer(), (char*)nativeVolume.ToPointer()) != 0;
            } finally {
                Marshal.FreeHGlobal(nativePath);
                Marshal.FreeHGlobal(nativeVolume);
            }
        }

        private void NotifyDriveAdded(string driveLetter)
        {
        }

        private void NotifyDriveRemoved(string driveLetter)
        {
        }
    }

    public partial class DiskImage {
        public virtual bool Unmount(bool force) {
            foreach (Volume volume in this) {
                volume.Unmounted();
            }
            is_mounted = false;
            return true;
        }
    }
}
