using System;
using System.Runtime.InteropServices;

namespace Zalvitec.Win32
{
    /// <summary>
    /// Container class to track attributes of a drive reported by the operating system.
    /// </summary>
    public class DriveInfoSystem
    {
        private string _drive;
        private bool _result;
        private ulong _available;
        private ulong _capacity;
        private ulong _free;

        /// <summary>
        /// Gets the status of the call to the operating system.
        /// </summary>
        public bool Result { get { return _result; }  }

        /// <summary>
        /// Gets the name of the drive.
        /// </summary>
        public string Drive { get { return _drive; } }

        /// <summary>
        /// Gets the total number of bytes available
        /// </summary>
        public ulong BytesAvailable { get { return _available; } }

        /// <summary>
        /// Gets the total number of bytes reported by the drive.
        /// </summary>
        public ulong BytesTotal { get { return _capacity; } }

        /// <summary>
        /// Gets the total number of free bytes.
        /// </summary>
        public ulong BytesFree { get { return _free; } }

        /// <summary>
        /// Creates a container for holding drive information.
        /// </summary>
        /// <param name="drive">Name of the drive.</param>
        /// <param name="result">Status of the call to the operating system.</param>
        /// <param name="available">Total number of bytes available for use.</param>
        /// <param name="Capacity">Total number of bytes.</param>
        /// <param name="free">Total number of free bytes.</param>
        public DriveInfoSystem(string drive, bool result, UInt64 available, UInt64 Capacity, UInt64 free)
        {
            _drive = drive;
            _result = result;
            _available = available;
            _capacity = Capacity;
            _free = free;
        }
    }

    /// <summary>
    /// Utility class to get disk information.
    /// </summary>
    public sealed class DriveInfo
    {
        /// <summary>
        /// The out parameters follow the Win32 order: bytes available to the caller, total bytes,
        /// then total free bytes. Available can be smaller than free when quotas apply.
        /// </summary>
        [DllImport("Kernel32", EntryPoint = "GetDiskFreeSpaceEx")]
        private static extern bool GetDiskFreeSpaceEx(string DirName,
                           out UInt64 numavail, out UInt64 numtotal,
                           out UInt64 numtotalfree);

        /// <summary>
        /// The private constructor keeps this class static-only.
        /// </summary>
        private DriveInfo()
        {

        }

        /// <summary>
        /// Gets information and statistics about the given drive.
        /// </summary>
        /// <param name="drive">Drive to get information about.</param>
        public static DriveInfoSystem GetInfo(string drive)
        {
            bool result;
            UInt64 Available = 0;
            UInt64 Capacity = 0;
            UInt64 Free = 0;

            // The argument may be any directory on the volume, not only a root such as "C:\". The
            // call returns false on failure.
            result = GetDiskFreeSpaceEx(drive, out Available, out Capacity, out Free);

            // A container is returned even when the call fails, so callers must check Result
            // before trusting the byte counts.
            return new DriveInfoSystem(drive, result, Available, Capacity, Free);
        }
    }
}
