using System.Runtime.InteropServices;
using System.Security;

namespace Zalvitec.ixleVan.FLR {
    internal class NativeMethods {
        [DllImport("Kernel32.dll", EntryPoint="Sleep", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        public static extern void Sleep(uint milliseconds);

        [DllImport("user32.dll", EntryPoint="BroadcastSystemMessageW", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int BroadcastSystemMessageW(uint flags, uint* recipients, uint message, uint wParam, int lParam);

        [DllImport("KERNEL32.dll", EntryPoint="DeleteVolumeMountPointW", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int DeleteVolumeMountPointW(char* mountPoint);

        [DllImport("KERNEL32.dll", EntryPoint="SetVolumeMountPointW", SetLastError=true, CallingConvention=CallingConvention.StdCall)]
        [SuppressUnmanagedCodeSecurity]
        public static extern unsafe int SetVolumeMountPointW(char* mountPoint, char* volumeName);
    }
}
