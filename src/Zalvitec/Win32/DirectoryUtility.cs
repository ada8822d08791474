/*
 * Copies a directory tree recursively: the destination is created when absent, each file directly
 * in the source is copied into it, and each subdirectory is then copied under its own name by a
 * recursive call, stopping early if a nested call returns false.
 */
using System.IO;

namespace Zalvitec.Win32
{
    public class DirectoryUtility
    {
        /// <summary>
        /// Copies a directory...
        /// </summary>
        public static bool CopyTree(string sourceDirectory, string destinationDirectory)
        {
            if (!Directory.Exists(destinationDirectory))
            {
                Directory.CreateDirectory(destinationDirectory);
            }

            // Copy each file into it's new directory.
            foreach (string fileName in Directory.GetFiles(sourceDirectory))
            {
                // Overwrite is on, so same-named files already in the destination are replaced
                // rather than raising an exception.
                File.Copy(fileName, Path.Combine(destinationDirectory, Path.GetFileName(fileName)), true);
            }

            // Copy each subdirectory using recursion.
            foreach (string subdirectoryName in Directory.GetDirectories(sourceDirectory))
            {
                if (!CopyTree(subdirectoryName, Path.Combine(destinationDirectory, Path.GetFileName(subdirectoryName))))
                    return false;
            }

            return true;
        }
    }
}
