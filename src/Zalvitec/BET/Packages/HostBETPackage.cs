/*
 * Describes a tar-gzipped tool package for installation on a remote Unix host. It fixes the
 * install directory from the package release and marks the replslave file for special permissions.
 */
using System.Collections.Generic;
using System.Reflection;
using Zalvitec.Shell.DependencyManagement;
using Zalvitec.Shell.Interfaces;

namespace Zalvitec.BET.Packages
{
    [System.Serializable]
    public abstract class HostBETPackage : TarGzippedPackage, IBetPackage
    {
        protected HostBETPackage(Assembly assembly, string embeddedFileName, string embeddedMetadataFileName) : base(assembly, embeddedFileName, embeddedMetadataFileName)
        {
            // default this to ssh remote host
            RemoteBasePath = "/tmp/.vzbin";
            // For example, release "5.1" gives "/tmp/.vzbin/5.1/", and the trailing slash is kept.
            RemoteInstalledPath = RemoteBasePath + "/" + Metadata.Release + "/";
        }

        public override IEnumerable<FilePermissions> SpecialPermissions
        {
            get
            {
                const string setGidPermissions = "4755";
                // Builds a new list from the base permissions plus replslave with mode "4755", so
                // the base collection itself is not modified.
                var permissions = new List<FilePermissions>(base.SpecialPermissions)
                                  {
                                      new FilePermissions("replslave", setGidPermissions)
                                  };
                return permissions;
            }
        }

        /// <summary>
        /// The same string as RemoteInstalledPath, including its trailing slash.
        /// </summary>
        public string BetPath
        {
            get { return RemoteInstalledPath; }
        }
    }
}
