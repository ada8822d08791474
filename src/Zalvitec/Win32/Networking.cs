using System;
using System.Runtime.InteropServices;

namespace Zalvitec.Win32
{
    /// <summary>
    /// Connects to and disconnects from network resources (\\server\share) through WNetAddConnection2 /
    /// WNetCancelConnection2. Returns the Win32 error code (0 on success).
    /// </summary>
    public static class Networking
    {
        public const int CONNECT_UPDATE_PROFILE = 0x1;
        public const int CONNECT_INTERACTIVE = 0x8;
        public const int CONNECT_PROMPT = 0x10;

        private const int RESOURCETYPE_DISK = 0x1;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class NETRESOURCE
        {
            public int dwScope;
            public int dwType = RESOURCETYPE_DISK;
            public int dwDisplayType;
            public int dwUsage;
            public string lpLocalName;
            public string lpRemoteName;
            public string lpComment;
            public string lpProvider;
        }

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetAddConnection2(NETRESOURCE netResource, string password, string username, int flags);

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        private static extern int WNetCancelConnection2(string name, int flags, bool force);

        public static int AddConnection(string remoteName, string password, string userName)
        {
            return AddConnection(remoteName, password, userName, 0);
        }

        public static int AddConnection(string remoteName, string password, string userName, int flags)
        {
            return WNetAddConnection2(new NETRESOURCE { lpRemoteName = remoteName }, password, userName, flags);
        }

        public static int CancelConnection(string name, bool force)
        {
            return WNetCancelConnection2(name, 0, force);
        }
    }
}
