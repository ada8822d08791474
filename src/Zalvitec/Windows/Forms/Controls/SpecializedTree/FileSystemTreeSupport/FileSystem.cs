using System.IO;

namespace Zalvitec.Windows.Forms.Controls.SpecializedTree.FileSystemTreeSupport
{
    /// <summary>The file system as the file-level restore sees it (paths, files, folders, their access rules).</summary>
    public static class Path
    {
        public static readonly char DirectorySeparatorChar = System.IO.Path.DirectorySeparatorChar;
        public static string Combine(string path1, string path2) { return System.IO.Path.Combine(path1, path2); }
        public static string GetFileName(string path) { return System.IO.Path.GetFileName(path); }
        public static string GetTempPath() { return System.IO.Path.GetTempPath(); }
    }

    public static class File
    {
        public static bool Exists(string path) { return System.IO.File.Exists(path); }
    }

    public static class Directory
    {
        public static bool Exists(string path) { return System.IO.Directory.Exists(path); }
        public static DirectoryInfo CreateDirectory(string path) { return System.IO.Directory.CreateDirectory(path); }
        public static void Delete(string path) { System.IO.Directory.Delete(path); }
    }

    public static class FileUtility
    {
        /// <summary>Gives the destination file the access rules of the source file.</summary>
        public static void CopyFileACL(string source, string destination)
        {
            System.IO.File.SetAccessControl(destination, System.IO.File.GetAccessControl(source));
        }

        /// <summary>Gives the destination folder the access rules of the source folder.</summary>
        public static void CopyDirectoryACL(string source, string destination)
        {
            System.IO.Directory.SetAccessControl(destination, System.IO.Directory.GetAccessControl(source));
        }
    }
}
