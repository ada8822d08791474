using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Zalvitec.Win32
{
    /// <summary>
    /// The Win32 calls the product makes (profile files, network connections, logons).
    /// </summary>
    public static class Library
    {
        public const int LOGON32_LOGON_NEW_CREDENTIALS = 9;
        public const int LOGON32_PROVIDER_DEFAULT = 0;

        public enum ResourceScope { CONNECTED = 1, GLOBALNET = 2, REMEMBERED = 3 }
        public enum ResourceType { ANY = 0, DISK = 1, PRINT = 2 }
        public enum ResourceDisplayType { GENERIC = 0, DOMAIN = 1, SERVER = 2, SHARE = 3 }
        public enum ResourceUsage { CONNECTABLE = 1, CONTAINER = 2 }

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct NetResource
        {
            public ResourceScope Scope;
            public ResourceType Type;
            public ResourceDisplayType DisplayType;
            public ResourceUsage Usage;
            public string LocalName;
            public string RemoteName;
            public string Comment;
            public string Provider;

            public NetResource(ResourceScope scope, ResourceType type, ResourceDisplayType displayType, ResourceUsage usage,
                               string localName, string remoteName, string comment, string provider)
            {
                Scope = scope;
                Type = type;
                DisplayType = displayType;
                Usage = usage;
                LocalName = localName;
                RemoteName = remoteName;
                Comment = comment;
                Provider = provider;
            }
        }

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode)]
        public static extern int GetPrivateProfileString(string section, string key, string defaultValue, StringBuilder returnedString, int size, string fileName);

        [DllImport("mpr.dll", CharSet = CharSet.Unicode)]
        public static extern int WNetAddConnection2(ref NetResource netResource, string password, string username, int flags);

        [DllImport("advapi32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern int LogonUser(string user, string domain, string password, int logonType, int logonProvider, ref IntPtr token);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool CloseHandle(IntPtr handle);
    }
}
