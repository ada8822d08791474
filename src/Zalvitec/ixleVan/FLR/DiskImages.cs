/*
 * Tracks disk images, their volumes and where each volume is mapped, and carries the result of a
 * controller operation. A Volume holds at most one mapping, either a drive letter or a folder
 * mount path. Setting either one mounts the volume, and Unmounted releases whatever mapping it
 * holds. A DiskImage is a list of volumes plus a handle and a mounted flag, and a
 * DiskImageContainer is a list of disk images that can unmount them all or report whether any is
 * still mounted. ControllerReturnObject pairs an error message with a container and treats a null
 * message as success.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Zalvitec.ixleVan.FLR {
    public partial class Volume {
        private ValueType guid;
        private string drive_letter;
        private string mount_path;

        public Volume(ValueType guid)
        {
            this.guid = guid;
            // Both mappings start null, and both setters require that, so a new volume accepts
            // exactly one mapping until Unmounted clears it.
            mount_path = null;
            drive_letter = null;
        }

        public virtual ValueType Guid {
            get {
                return guid;
            }
        }
        
        /// <summary>
        /// The setter runs the same checks as SetDriveLetter but drops its bool result, so a failed
        /// mount shows only as DriveLetter staying null.
        /// </summary>
        public virtual string DriveLetter {
            get {
                return drive_letter;
            }
            set {
                SetDriveLetterInternal(value);
            }
        }
        
        public virtual string MountPath {
            get {
                return mount_path;
            }
            set {
                SetMountPathInternal(value);
            }
        }
        
        public bool SetDriveLetter(string drive)
        {
            return SetDriveLetterInternal(drive);
        }

        public bool SetMountPath(string path)
        { 
            return SetMountPathInternal(path);
        }

        /// <summary>
        /// Clears each mapping that is set and resets its field to null so the volume can be mapped
        /// again. A drive letter only triggers a removal notification, while a mount path is also
        /// deleted as a volume mount point.
        /// </summary>
        internal void Unmounted()
        {
            if (drive_letter != null) {
                NotifyDriveRemoved(drive_letter);
                drive_letter = null;
            }

            if (mount_path != null) {
                DoUnmount(mount_path);
                mount_path = null;
            }
        }
        
        /// <summary>
        /// Throws if a mapping already exists or if the argument is not exactly one character. For
        /// example, "e" mounts at "e:\" and, on success, stores "E".
        /// </summary>
        private bool SetDriveLetterInternal(string drive) {
            if (drive_letter != null || mount_path != null) {
                throw new DriveLetterMappingException(0, "Drive already mapped or mounted.");
            }

            if (drive.Length != 1) {
                throw new DriveLetterMappingException(0, "Invalid drive letter.");
            }

            bool b;
            if (!DoMount(drive[0] + ":\\")) {
                b = false;
            } else {
                // The field is set only after a successful mount, so a failed mount returns false
                // and leaves the volume unmapped.
                drive_letter = drive.ToUpper();
                NotifyDriveAdded(drive_letter);
                b = true;
            }
            return b;
        }
        
        private bool SetMountPathInternal(string path)
        {
            if (drive_letter != null || mount_path != null) {
                throw new DriveLetterMappingException(0, "Drive already mapped or mounted.");
            }

            // The path must end in a backslash: "C:\mnt\data\" is accepted, while "C:\mnt\data"
            // throws before any mount is attempted.
            if (path[path.Length - 1] != '\\') {
                throw new DriveLetterMappingException(0, "Path must end with a backslash.");
            }

            bool b;
            if(!DoMount(path)) {
                b = false;
            } else {
                mount_path = path;
                b = true;
            }
            return b;
        }
        private unsafe void DoUnmount(string path)
        {
            IntPtr nativeString;
            // The native call needs a null-terminated UTF-16 buffer, which is allocated here and
            // freed right after the call.
            nativeString = Marshal.StringToHGlobalUni(path);
            char* t = (char*)nativeString.ToPointer();
            NativeMethods.DeleteVolumeMountPointW(t);
            Marshal.FreeHGlobal(new IntPtr(t));
        }
    }

    public partial class DiskImage : LinkedList<Volume> {
        private bool is_mounted;
        private int handle;

        public virtual bool Unmount() {
            return Unmount(false);
        }

        public virtual bool Mounted {
            get {
                return is_mounted;
            }
        }

        internal DiskImage(int handle)
        {
            this.handle = handle;
            // A new image counts as mounted from the moment it is created.
            is_mounted = true;
        }
    }

    public class DiskImageContainer : LinkedList<DiskImage> {
        private ValueType guid;

        /// <summary>
        /// Visits every image, even after a failure, and unmounts only those still mounted. It
        /// returns false if any unmount fails, and true for an empty container.
        /// </summary>
        public virtual bool UnmountAll(bool force) {
            DiskImage diskImage = null;
            bool b = true;
            LinkedList<DiskImage>.Enumerator i = GetEnumerator();
            while(i.MoveNext()) {
        	    diskImage = i.Current;
        	    
        	    if (diskImage.Mounted && !diskImage.Unmount(force)) {
                    b = false;
                }
            }
            return b;
        }

        public virtual bool UnmountAll() {
            return UnmountAll(false);
        }

        public virtual ValueType Guid {
            get {
                return guid;
            }
        }

        /// <summary>
        /// Stops at the first mounted image; an empty container reports false.
        /// </summary>
        public virtual bool Mounted { get {
            bool b = false;
            
            DiskImage diskImage = null;
            LinkedList<DiskImage>.Enumerator i = GetEnumerator();
            while (i.MoveNext()) {
                diskImage = i.Current;
                
                if (diskImage.Mounted) {
                   b = true;
                   break;
                }
            }
            
            return b;
        } }
        
        internal DiskImageContainer(ValueType guid)
        {
            this.guid = guid;
        }
    }

}

namespace Zalvitec.ixleVan.FLR {
    public class ControllerReturnObject {
        private DiskImageContainer diskObj;
        private string errorMsg;

        public ControllerReturnObject(string errMsg, DiskImageContainer diskContainer)
        {
            diskObj = diskContainer;
            errorMsg = errMsg;
        
        }
        public ControllerReturnObject()
        {
            diskObj = null;
            // A non-null message here makes a default-constructed object report Success as false.
            errorMsg = string.Format("{0} This is an uninitialized return object.", "FATAL flr_internal");
        }

        public virtual string ErrorMessage {
            get {
                return errorMsg;
            }
        }

        /// <summary>
        /// Only a null message means success, so even an empty string counts as failure.
        /// </summary>
        public virtual bool Success {
            get {
                bool b;
                if (errorMsg != null) {
                   b = false;
                } else {
                   b = true;
                }
                return b;
            }
        }
        public virtual DiskImageContainer DiskImageContainerPointer {
            get {
                return diskObj;
            }
        }
    }
}
