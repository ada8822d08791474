/*
 * Describes the embedded tar.gz lock package and where it lives on a remote Unix host. The paths
 * are fixed under /tmp, and the install folder does not depend on the package release.
 */
using System;
using System.Reflection;
using Zalvitec.BET.Interfaces;
using Zalvitec.Common.Utilities;
using Zalvitec.Shell.DependencyManagement;

namespace Zalvitec.BET.Packages.Wrappers
{
    [Serializable]
    public class VZLockPackage : Package
    {
        public VZLockPackage()
            : base(Assembly.GetExecutingAssembly(), "Packages.Contents.vzlock.tar.gz", "Packages.Contents.vzlock.tar.gz.metadata")
        {
            RemoteBasePath = "/tmp/.vzbin";
            RemoteInstalledPath = RemoteBasePath + "/vzlr1/";
        }
    }
}
