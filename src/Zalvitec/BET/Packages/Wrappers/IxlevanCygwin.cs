/*
 * Cygwin package variant that adds a VDDK folder path. By default it installs under a fixed
 * subfolder of the common program files folder, falling back to the application base directory
 * when that folder path comes back empty.
 */
using System;
using System.IO;
using Zalvitec.BET.Interfaces;
using Zalvitec.Common.Utilities;
using Zalvitec.Shell.DependencyManagement;

namespace Zalvitec.BET.Packages.Wrappers
{
    public class IxlevanCygwinPackage : CygwinPackage, IVddkPackage
    {
        private const string VDDK_FOLDER = "vddk";
        public IxlevanCygwinPackage()
            : this(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles) is var common && common.Length > 0 ? common : AppDomain.CurrentDomain.BaseDirectory, "Northwind Shared", "ixleVan"))
        {
        }

        public IxlevanCygwinPackage(string remoteBasePath) :
            base(remoteBasePath, "Packages.Contents.cygwin-ixlevan.zip", "Packages.Contents.cygwin-ixlevan.zip.metadata")
        {
        }



        public string VddkPath
        {
            // Short Windows form of the vddk folder inside the release install folder.
            get { return GetShortPath(Path.Combine(RemoteInstalledPath, VDDK_FOLDER)); }
        }
    }
}
