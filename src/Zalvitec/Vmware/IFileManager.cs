using System.IO;
using Zalvitec.Common.FileSystem.Unix;
using Zalvitec.Shell.Interfaces;

namespace Zalvitec.Vmware
{
    /// <summary>
    /// Files and directories on a host (EsxHostFileManager: an ESX host over SSH).
    /// </summary>
    public interface IFileManager
    {
        void RemoveFile(string filePath);
        void RemoveFile(string filePath, ICommandAdapter adapter);
        void Upload(string localPath, string remotePath);
        void Upload(Stream stream, string remotePath);
        void Upload(Stream stream, string remotePath, bool append);
        void MoveFile(string sourcePath, string destinationPath, bool force);
        void WriteToFile(string filePath, byte[] data);
        UnixDirectoryEntry[] ListDirectoryContents(string directory);
        UnixDirectoryEntry ListHeadDirectoryContent(string directory);
        void MakeDirectory(string directory, bool createParents);
        void RemoveDirectory(string directory, bool createParents);
    }
}
