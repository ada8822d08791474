/*
 * Describes the restore-OS package, shipped as an embedded tar.gz resource with its metadata and
 * installed under /root/vztools in a folder named after the metadata's release. BetPath is that
 * release folder, ending in a slash. DdbPath appends ddb to it, giving
 * /root/vztools/<release>/ddb.
 */
using System;
using System.Reflection;
using Zalvitec.Shell.DependencyManagement;
using Zalvitec.BET.Interfaces;
using Zalvitec.Shell.Interfaces;

namespace Zalvitec.BET.Packages.Wrappers
{
    [Serializable]
    public class RestoreOsPackage : TarGzippedPackage, IBetPackage, IDdBoostPackage
    {
        public RestoreOsPackage()
            : base(Assembly.GetExecutingAssembly(), @"Packages.Contents.restoreos.tar.gz", @"Packages.Contents.restoreos.tar.gz.metadata")
        {
            RemoteBasePath = @"/root/vztools";
            RemoteInstalledPath = string.Format(@"{0}/{1}/", RemoteBasePath, Metadata.Release);
        }

        private const string DDB_FOLDER = "ddb";

        public string DdbPath
        {
            get { return RemoteInstalledPath + DDB_FOLDER; }
        }

        public string BetPath
        {
            get { return RemoteInstalledPath; }
        }
    }
}
