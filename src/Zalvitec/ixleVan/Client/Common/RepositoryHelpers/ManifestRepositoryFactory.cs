using System;
using System.Linq;
using Zalvitec.ixleVan.Facade.Repositories;

namespace Zalvitec.ixleVan.Client.Common.RepositoryHelpers
{
    /// <summary>
    /// The CIFS repository that holds a manifest file given by its UNC path (\\host\share\directory\file), for a
    /// restore or file-level restore from a manifest.
    /// </summary>
    public static class ManifestRepositoryFactory
    {
        /// <summary>
        /// The repository of the manifest file at the path; filename is the manifest's file name.
        /// </summary>
        public static CIFSRepositoryDTO CreateRepository(string path, string username, string password, out string filename)
        {
            CIFSRepositoryDTO dto = GetRepositoryInstance(username, password, path);
            string hostname;
            string sharename;
            string directory;
            GetRepositoryPaths(path, out hostname, out sharename, out directory, out filename);
            dto.HostName = hostname;
            dto.ShareName = sharename;
            dto.TargetDirectory = directory;
            return dto;
        }

        /// <summary>
        /// A CIFS repository with the credentials (user or domain\user) for the path.
        /// </summary>
        public static CIFSRepositoryDTO GetRepositoryInstance(string username, string password, string path)
        {
            var dto = new CIFSRepositoryDTO { Name = path, UserPassword = password };
            int separator = (username ?? string.Empty).IndexOf('\\');
            if (separator >= 0)
            {
                dto.DomainName = username.Substring(0, separator);
                dto.UserName = username.Substring(separator + 1);
            }
            else
            {
                dto.UserName = username;
            }
            return dto;
        }

        /// <summary>
        /// Splits the UNC path of a file into host, share, directory (in the share, '/'-separated) and file name.
        /// </summary>
        public static void GetRepositoryPaths(string path, out string hostname, out string sharename, out string directory, out string filename)
        {
            string[] parts = (path ?? string.Empty).Replace('/', '\\').Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length < 3)
                throw new ArgumentException(string.Format("{0} is not the path of a file on a share (\\\\host\\share\\file).", path), "path");
            hostname = parts[0];
            sharename = parts[1];
            directory = string.Join("/", parts.Skip(2).Take(parts.Length - 3).ToArray());
            filename = parts[parts.Length - 1];
        }
    }
}
