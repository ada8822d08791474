using System;
using System.Runtime.InteropServices;
using System.Text;

namespace Zalvitec.Win32
{
    /// <summary>
    /// The Win32 calls the product makes (profile files, network connections, logons, the shell's file properties).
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

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct ShellExecuteInfo
        {
            public int Size;
            public uint Mask;
            public IntPtr Window;
            public string Verb;
            public string File;
            public string Parameters;
            public string Directory;
            public int Show;
            public IntPtr InstApp;
            public IntPtr IDList;
            public string Class;
            public IntPtr KeyClass;
            public uint HotKey;
            public IntPtr Icon;
            public IntPtr Process;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        public static extern bool ShellExecuteEx(ref ShellExecuteInfo info);

        /// <summary>
        /// Shows the shell's Properties dialog of a file or folder.
        /// </summary>
        public static bool ShowFileProperties(string path)
        {
            ShellExecuteInfo info = new ShellExecuteInfo();
            info.Size = Marshal.SizeOf(info);
            info.Mask = 0x0000000C; // SEE_MASK_INVOKEIDLIST: the "properties" verb is the shell's, not the file type's
            info.Verb = "properties";
            info.File = path;
            info.Show = 5; // SW_SHOW
            return ShellExecuteEx(ref info);
        }
    }
}
