// Stand-in for the USDI disk image service and driver (the Windows service that opens a save point's virtual disk
// from its repository and the driver that shows its volumes as mounted drives; neither is in the first commit). A
// plain stand-in on this machine: a save point's disk is its disk image file in the repository's folder here (the
// folder the repository specification ends with; a CIFS share's, its folder under /), an image of one file system that
// e2fsprogs' debugfs reads; mounting a volume copies its files, read-only, into the folder that stands as the mounted
// volume, unmounting removes them.
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Usdi
{
    internal static class DiskImageService
    {
        /// <summary>The service's name in this machine's service list (FLRWorkItem checks it runs).</summary>
        public static string ServiceName
        {
            get { return Zalvitec.ixleVan.Localization.Properties.ixleVanCommonStrings.FLRServiceName; }
        }

        /// <summary>The disk image file of disk uuid in relativePath of the repository, or null.</summary>
        public static string Open(string repository, string relativePath, string uuid)
        {
            string spec = (repository ?? string.Empty).TrimEnd(':');
            // a CIFS share (cifs:domain;user@host/share/folder) of this machine is its folder /share/folder here
            string root = spec.StartsWith("cifs:") ? spec.Substring(spec.IndexOf('/', spec.IndexOf('@'))) : spec.Substring(spec.LastIndexOf(':') + 1);
            string folder = Path.Combine(root, (relativePath ?? string.Empty).TrimStart('/', '\\'));
            if (!Directory.Exists(folder))
                return null;
            string image = Path.Combine(folder, uuid);
            // the repository tools name a disk's file in the file .<uuid> beside it
            if (File.Exists(Path.Combine(folder, "." + uuid)))
                image = Path.Combine(folder, File.ReadAllText(Path.Combine(folder, "." + uuid)).Trim());
            return File.Exists(image) ? image : Directory.GetFiles(folder, uuid + "*").FirstOrDefault();
        }

        /// <summary>Shows the image's file system in folder, read-only.</summary>
        public static bool Mount(string image, string folder)
        {
            folder = folder.TrimEnd('\\', '/');
            Directory.CreateDirectory(folder);
            return Run("debugfs", string.Format("-R \"rdump / \\\"{0}\\\"\" \"{1}\"", folder, image)) && Run("chmod", string.Format("-R a-w \"{0}\"", folder));
        }

        public static bool Unmount(string folder)
        {
            folder = folder.TrimEnd('\\', '/');
            if (!Directory.Exists(folder))
                return true;
            Run("chmod", string.Format("-R u+w \"{0}\"", folder));
            Directory.Delete(folder, true);
            return true;
        }

        private static bool Run(string program, string arguments)
        {
            using (Process process = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false, RedirectStandardError = true }))
            {
                process.StandardError.ReadToEnd();
                process.WaitForExit();
                return process.ExitCode == 0;
            }
        }
    }
}
