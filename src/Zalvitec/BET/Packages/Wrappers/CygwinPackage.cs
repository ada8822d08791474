/*
 * Base for packages shipped as an embedded zip and installed under a remote base path, in a
 * subfolder named after the package release. Its path properties combine that install folder with
 * fixed subfolder names. They then convert the result to the Windows short-name form through the
 * kernel32 GetShortPathName call.
 */
using System;
using System.Reflection;
using System.Text;
using Zalvitec.BET.Interfaces;
using Zalvitec.Common.Utilities;
using Zalvitec.Shell.DependencyManagement;
using Zalvitec.Shell.Interfaces;
using System.IO;
using System.Runtime.InteropServices;

namespace Zalvitec.BET.Packages.Wrappers
{
    [Serializable]
    public abstract class CygwinPackage : ZipPackage, IDdBoostPackage, IBetPackage
    {
        private const string DDB_Folder = "ddb";
        private const int MAX_PATH = 255;

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern int GetShortPathName(
             [MarshalAs(UnmanagedType.LPTStr)]
             string path,
             [MarshalAs(UnmanagedType.LPTStr)]
             StringBuilder shortPath,
             int shortPathLength);

        public CygwinPackage(string remoteBasePath, string embeddedFileName, string embeddedMetadataFileName)
            : base(Assembly.GetExecutingAssembly(), embeddedFileName, embeddedMetadataFileName)
        {
            RemoteBasePath = remoteBasePath;
            // Metadata is read after the base constructor has run. The install folder is the base
            // path plus the release: base B and release R give B\R.
            RemoteInstalledPath = Path.Combine(remoteBasePath, Metadata.Release);
        }

        /// <summary>
        /// On non-NT platforms the path is returned unchanged. On Windows the result is whatever
        /// the call writes into a buffer of MAX_PATH characters, and the call's return value is not
        /// checked.
        /// </summary>
        public static string GetShortPath(string path)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT) return path;
            StringBuilder s = new StringBuilder(MAX_PATH);
            GetShortPathName(path, s, MAX_PATH);
            return s.ToString();
        }

        public string LegacyVddkPath
        {
            // Not supported by this package; reading it always throws.
            get { throw new NotSupportedException(); }
        }

        public string BetPath
        {
            get { return GetShortPath(Path.Combine(RemoteInstalledPath, "vzbin" + Path.DirectorySeparatorChar)); }
        }

        public string DdbPath
        {
            get { return GetShortPath(Path.Combine(RemoteInstalledPath, DDB_Folder)); }
        }
    }
}
