using System;
using System.Collections.Generic;
using System.IO;
using Zalvitec.BET.Packages.Wrappers;

namespace Zalvitec.CatalogManager.Consumable.Capture
{
    /// <summary>
    /// the required information to mount disks being used in snapshot jobs
    /// </summary>
    public class VDDKDiskMountInfo
    {
        /// <summary>
        /// The environment user for authentication to the target host.
        /// </summary>
        public string User { get; private set; }

        /// <summary>
        /// The environment password for authentication to the target host.
        /// </summary>
        public string Password { get; private set; }

        /// <summary>
        /// The full path of the VDDK libraries, on windows.
        /// </summary>
        public string VixLibDir { get; private set; }

        /// <summary>
        /// Amount of time in seconds to let VDDK dismount lingering mounts 
        /// before mounting new ones
        /// </summary>
        public int VixCleanupTimeout { get; private set; }

        /// <summary>
        /// the temporary folder used by VDDK. Depends on the folder name in 
        /// the install directory.
        /// </summary>
        public string VixTmpDir { get; private set; }

        /// <summary>
        /// full Windows path to vznwinio (before the cygpath translation)
        /// </summary>
        public FileInfo VznWinIOPath
        {
            get;
            private set;
        }

        /// <summary>
        /// Always Guid.Empty, whatever the constructor was given.
        /// </summary>
        public Guid FileUUID
        {
            get { return Guid.Empty; }
        }

        /// <summary>
        /// The full path of the target disk, on windows.
        /// </summary>
        public string TargetPath { get; private set; }

        /// <summary>
        /// Environment variables for mounting live ESX disks
        /// </summary>
        public Dictionary<string, string> EnvironmentVariables { get; private set; }

        /// <summary>
        /// The comma-delimited list of numeric mount IDs, one for each disk to scan.
        /// </summary>
        public string AbmScanList { get; private set; }

        /// <summary>
        /// Constructor - required information to mount the disk(s).
        /// </summary>
        /// <param name="path">The path to the disk.</param>
        /// <param name="user">The user.</param>
        /// <param name="password">The password.</param>
        /// <param name="vixLibDir">The location of the VDDK libraries.</param>
        /// <param name="vixTempDir">The temporary location of the VDDK disk mounting files.</param>
        /// <param name="vixCleanupTimeout">timeout to be used</param>
        /// <param name="abm_scanList">The comma-delimited list of numeric IDs for ESX_VDDK</param>
        public VDDKDiskMountInfo(string path, string user, string password,
                                  string vixLibDir, string vixTempDir, int vixCleanupTimeout, string abm_scanList)
        {
            User = user;
            Password = password;

            VznWinIOPath = BuildVznWinIOPath();

            VixLibDir = vixLibDir;
            VixTmpDir = vixTempDir;
            VixCleanupTimeout = vixCleanupTimeout;

            TargetPath = path;

            AbmScanList = abm_scanList;

            // This must stay last because it reads User, Password, VixLibDir, VixTmpDir,
            // VixCleanupTimeout and AbmScanList.
            EnvironmentVariables = BuildEnvironmentVariables();
        }

        private FileInfo BuildVznWinIOPath()
        {
            IxlevanCygwinPackage pkg = new IxlevanCygwinPackage();
            return new FileInfo(Path.Combine(pkg.BetPath, "vznwinio.exe"));
        }

        private Dictionary<string, string> BuildEnvironmentVariables()
        {
            // VixLibDir and VixTmpDir must not be null, because EscapePath calls Replace on them.
            // VIX_PATH is left unescaped: "C:\vddk" gives "C:\vddk;C:\vddk\plugins".
            Dictionary<string, string> results = new Dictionary<string,string>() {
				{ "VIX_USERNAME", User },
				{ "VIX_PASSWORD", Password },
				{ "VIX_LIBDIR", EscapePath(VixLibDir) },
				{ "VIX_TMPDIR", EscapePath(VixTmpDir)},
				{ "VIX_PATH", string.Format("{0};{0}\\plugins",VixLibDir)},
				{ "VIX_TIMEOUT", VixCleanupTimeout.ToString() },
				{ "VIX_CACHE", "1"} //enables filesnap disk caching
			};

            // ABM_SCAN_LIST is left out entirely when the scan list is null or empty, rather than
            // set to an empty value.
            if (!String.IsNullOrEmpty(AbmScanList))
            {
                results.Add("ABM_SCAN_LIST", AbmScanList);
            }
            return results;
        }

        public static string ShortPath(string path)
        {
            return CygwinPackage.GetShortPath(path);
        }
        /// <summary>
        /// Slashes are escaped before spaces, so the backslash added before a space is not doubled
        /// again. "C:\Program Files" becomes "C:\\Program\ Files".
        /// </summary>
        private string EscapePath(string path)
        {
            return EscapeSpaces(EscapeSlashes(path));
        }

        private string EscapeSlashes(string input)
        {
            return input.Replace("\\", "\\\\");
        }

        private string EscapeSpaces(string input)
        {
            return input.Replace(" ", "\\ ");
        }
    }
}
