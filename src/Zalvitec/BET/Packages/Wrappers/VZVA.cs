/*
 * Describes the virtual appliance package, shipped as an embedded tar.gz and installed on a Unix
 * host under /root/vzva/<release>/. It builds the VDDK, DDB and tool folder paths by string
 * concatenation on that install folder. It also lists the library symbolic links to create, and
 * exposes a separate embedded utility archive with its own remote location.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using Zalvitec.BET.Interfaces;
using Zalvitec.Common.Utilities;
using Zalvitec.Shell.DependencyManagement;
using System.IO;

namespace Zalvitec.BET.Packages.Wrappers
{
    [Serializable]
    public class VzvaPackage : TarGzippedPackage, IVddkPackage, IVaUtilityPackage
    {
        private const string VDDK_FOLDER = "vddk";
        private const string DDB_FOLDER = "ddb";

        public VzvaPackage()
            : base(Assembly.GetExecutingAssembly(), "Packages.Contents.vzva.tar.gz", "Packages.Contents.vzva.tar.gz.metadata")
        {
            RemoteBasePath = "/root/vzva";
            // The trailing slash matters: VddkPath, DdbPath and BetPath append to this string
            // without a separator, so release R gives /root/vzva/R/vddk.
            RemoteInstalledPath = string.Format("{0}/{1}/", RemoteBasePath, Metadata.Release);
        }

        public override IDictionary<string, string> SymbolicLinks
        {
            get
            {
                // Builds a new dictionary on every read, starting from a copy of the base links,
                // so callers cannot change a stored set. The initializer uses Add, so the getter
                // throws ArgumentException if the base already holds one of these keys. Each
                // unversioned or major-version library name maps to the fully versioned file.
                return new Dictionary<string, string>(base.SymbolicLinks)
                {
                    { "vddk/libvixDiskLib.so", "vddk/libvixDiskLib.so.5.0.0" },
                    { "vddk/libvixDiskLib.so.5", "vddk/libvixDiskLib.so.5.0.0" },
                    { "vddk/libvixDiskLibVim.so", "vddk/libvixDiskLibVim.so.5.0.0" },
                    { "vddk/libvixDiskLibVim.so.5", "vddk/libvixDiskLibVim.so.5.0.0" },
                    { "vddk/libvixMntapi.so", "vddk/libvixMntapi.so.1.1.0" },
                    { "vddk/libvixMntapi.so.1", "vddk/libvixMntapi.so.1.1.0" }
                };
            }
        }

        public string VddkPath
        {
            get { return RemoteInstalledPath + VDDK_FOLDER; }
        }

        public string DdbPath
        {
            get { return RemoteInstalledPath + DDB_FOLDER; }
        }

        public string LegacyVddkPath
        {
            // Not supported for this package; reading it always throws.
            get { throw new NotSupportedException(); }
        }

        public string BetPath
        {
            get { return RemoteInstalledPath; }
        }

        public string UtilityBasePath
        {
            get { return "/root/vautil"; }
        }

        /// <summary>
        /// Opens the utility archive from this assembly's embedded resources through the base
        /// GetStreamFromAssembly.
        /// </summary>
        public Stream GetUtilityFileStream()
        {
            return GetStreamFromAssembly(UtilityEmbeddedFileName);
        }

        public string UtilityEmbeddedFileName
        {
            get { return "Packages.Contents.vautil.tar.gz"; }
        }

        /// <summary>
        /// Remote path for the utility archive, /root/vautil/Packages.Contents.vautil.tar.gz,
        /// reusing the embedded resource name as the file name.
        /// </summary>
        public string UtilityTarFilePath
        {
            get { return UtilityBasePath + "/" + UtilityEmbeddedFileName; }
        }
    }
}
