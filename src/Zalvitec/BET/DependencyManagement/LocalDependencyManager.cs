using System;
using System.IO;
using Zalvitec.Logging;
using Zalvitec.Shell.DependencyManagement;

namespace Zalvitec.BET.DependencyManagement
{
    /// <summary>
    /// Puts a package's tools on this machine: extracts the embedded archive into the package's installed
    /// path unless the files there already match the package's metadata (SHA-1 digests).
    /// </summary>
    public class LocalDependencyManager : BETDependencyManager
    {
        public LocalDependencyManager()
            : this(ExecutionContext.Local)
        {
        }

        public LocalDependencyManager(ExecutionContext executionContext)
            : base(executionContext)
        {
        }

        protected override void InjectTools(Package package)
        {
            Logger.Get().WriteDebug("LocalDependencyManager: extracting {0} into {1}", package.EmbeddedFileName, package.RemoteInstalledPath);
            Directory.CreateDirectory(package.RemoteInstalledPath);
            using (Stream stream = package.GetFileStream())
            {
                if (stream == null)
                    throw new FileNotFoundException("The package is not embedded in this build.", package.EmbeddedFileName);
                ZipPackage.Deserialize(stream, package.RemoteInstalledPath);
            }
            if (Environment.OSVersion.Platform == PlatformID.Unix) // the tools are scripts here: make them executable
                System.Diagnostics.Process.Start("chmod", "-R u+x \"" + package.RemoteInstalledPath + "\"").WaitForExit();
        }

        protected override bool FilesAlreadyPresent(Package package)
        {
            if (!Directory.Exists(package.RemoteInstalledPath))
                return false;

            foreach (string digest in package.Metadata.Keys)
            {
                var file = new FileInfo(LocalPath(package.RemoteInstalledPath, package.Metadata[digest]));
                if (!file.Exists || package.Metadata.KeyGenerator.CreateKey(file) != digest)
                    return false;
            }
            return true;
        }

        protected override void InjectUtilities(Package package)
        {
        }

        private static string LocalPath(string installedPath, string packagePath)
        {
            return Path.Combine(installedPath, packagePath.Replace('\\', Path.DirectorySeparatorChar));
        }
    }
}
