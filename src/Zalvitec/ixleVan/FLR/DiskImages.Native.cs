// Plain stand-in for the native half of Zalvitec.ixleVan.FLR (the C++/CLI part over the USDI disk-image driver): it
// opens a save point's disk image through the USDI disk image service stand-in (stubs/USDI), which holds one volume; a
// volume mounted at a folder (drive letters are Windows') shows the image's files there, read-only; unmounting the
// image removes them. The shell notifications are plain.
using System;
using System.Collections.Generic;

namespace Zalvitec.ixleVan.FLR {
    public partial class Volume {
        // the disk image of each opened volume (by the volume's guid)
        private static readonly Dictionary<ValueType, string> Images = new Dictionary<ValueType, string>();

        internal static Volume Open(string image)
        {
            Volume volume = new Volume(System.Guid.NewGuid());
            lock (Images)
                Images[volume.guid] = image;
            return volume;
        }

        private bool DoMount(string path)
        {
            string image;
            lock (Images)
                Images.TryGetValue(guid, out image);
            return image != null && path.Length > 3 && Usdi.DiskImageService.Mount(image, path);
        }

        // the driver takes the volume's files away; the mount point is gone with them
        internal void Release()
        {
            if (mount_path != null) {
                Usdi.DiskImageService.Unmount(mount_path);
                mount_path = null;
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
                volume.Release();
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
            string image = Usdi.DiskImageService.Open(user, relativePath, uuid);
            if (image == null)
                return new ControllerReturnObject(getRmstatusString(0xc0b00103), null);

            DiskImage diskImage = new DiskImage(0);
            diskImage.AddLast(Volume.Open(image));
            container = new DiskImageContainer(repositoryId);
            container.AddLast(diskImage);
            return new ControllerReturnObject(null, container);
        }
    }
}
