// Plain stand-in for the native half of Zalvitec.ixleVan.FLR (the C++/CLI part over the USDI disk-image driver):
// mounting a volume of a mounted disk image at a drive letter or folder goes through the volume mount point
// calls; the shell notifications and the driver's unmount of an image are plain. Opening a save point's disk image
// needs the USDI disk image service, which this machine has not: the controller answers that status.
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

namespace Zalvitec.ixleVan.FLR {
    public partial class Controller {
        /// <summary>
        /// Opens the virtual disk uuid of a save point (relativePath in repository repositoryId, reached with the
        /// connect options and user) through the USDI disk image service; the container holds its disk images and volumes.
        /// </summary>
        public ControllerReturnObject Mount(string uuid, string connectOptions, string user, string relativePath, Guid repositoryId)
        {
            return new ControllerReturnObject(getRmstatusString(0xc0b00102), null);
        }
    }
}
