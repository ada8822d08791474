/*
 * Turns a stored repository description into an ITargetPath object, with one BuildTargetPath
 * overload per repository kind plus one for a plain path string. Each overload creates a fresh
 * concrete target-path object, copies connection fields across and returns it. No state is kept
 * between calls, so calls can run in any order. Credentials, encryption keys and heartbeat values
 * pass through StringFactory.CreateReadOnlySecureString before assignment, while host names,
 * directories, ports and timeouts are copied as they stand. The C# compiler picks which overload
 * runs from the static type of the argument.
 */
using Zalvitec.Common.Utilities;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Common;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;

namespace Zalvitec.ixleVan.Domain.Common.TargetPath
{
    /// <summary>
    /// The class has no access modifier, so it is internal to its assembly; its public methods
    /// implement ITargetPathFactory.
    /// </summary>
    class TargetPathFactory : ITargetPathFactory
    {
        #region ITargetPathFactory Members

        /// <summary>
        /// The string goes straight to PhysicalTargetPath, and this method makes no null or empty
        /// check on it.
        /// </summary>
        public ITargetPath BuildTargetPath(string path)
        {
            return new PhysicalTargetPath(path);
        }

        /// <summary>
        /// Every repository overload reads properties from its argument at once, so a null
        /// repository throws NullReferenceException before any object is returned.
        /// </summary>
        public ITargetPath BuildTargetPath(ICIFSRepositoryBE repository)
        {
            var targetPath = new CIFSTargetPath();
            targetPath.DomainName = repository.DomainName;
            targetPath.HostName = repository.HostName;
            targetPath.Password = StringFactory.CreateReadOnlySecureString(repository.UserPassword);
            // Here the repository's TargetDirectory goes into RootDirectory, while the FTP, NFS,
            // SFTP, NVSD and DDBoost overloads put it in BaseDirectory.
            targetPath.RootDirectory = repository.TargetDirectory;
            targetPath.ShareName = repository.ShareName;
            targetPath.UserName = StringFactory.CreateReadOnlySecureString(repository.UserName);
            targetPath.EncryptionKey = StringFactory.CreateReadOnlySecureString(repository.EncryptionKey);
            // The heartbeat rate is turned into text with ToString and then wrapped like the
            // credentials, so it reaches the target path as text rather than as a number.
            targetPath.HeartBeatRateInSeconds = StringFactory.CreateReadOnlySecureString(repository.HeartBeatRateInSeconds.ToString());
            return targetPath;
        }

        public ITargetPath BuildTargetPath(IFTPRepositoryBE repository)
        {
            var targetPath = new FTPTargetPath();
            targetPath.BaseDirectory = repository.TargetDirectory;
            targetPath.HostName = repository.HostName;
            targetPath.UserName = StringFactory.CreateReadOnlySecureString(repository.UserName);
            targetPath.Password = StringFactory.CreateReadOnlySecureString(repository.UserPassword);
            targetPath.Port = repository.Port;
            targetPath.Timeout = repository.Timeout;
            targetPath.EncryptionKey = StringFactory.CreateReadOnlySecureString(repository.EncryptionKey);
            targetPath.HeartBeatRateInSeconds = StringFactory.CreateReadOnlySecureString(repository.HeartBeatRateInSeconds.ToString());
            return targetPath;
        }

        public ITargetPath BuildTargetPath(INFSRepositoryBE repository)
        {
            var targetPath = new NFSTargetPath();
            targetPath.HostName = repository.HostName;
            targetPath.BaseDirectory = repository.TargetDirectory;
            // ExportDirectory is copied into ExportName. An NFS target gets no user name or
            // password, only host, directories, key and heartbeat.
            targetPath.ExportName = repository.ExportDirectory;
            targetPath.EncryptionKey = StringFactory.CreateReadOnlySecureString(repository.EncryptionKey);
            targetPath.HeartBeatRateInSeconds = StringFactory.CreateReadOnlySecureString(repository.HeartBeatRateInSeconds.ToString());

            return targetPath;
        }

        public ITargetPath BuildTargetPath(IS3RepositoryBE repository)
        {
            var targetPath = new S3TargetPath();

            // The bucket name comes from the repository's HostName field. No directory, port or
            // timeout is set for S3.
            targetPath.S3BucketName = repository.HostName;
            targetPath.S3AccessID = StringFactory.CreateReadOnlySecureString(repository.AWSAccessIdentifier);
            targetPath.S3SecretAccessKey = StringFactory.CreateReadOnlySecureString(repository.SecretAccessKey);
            targetPath.EncryptionKey = StringFactory.CreateReadOnlySecureString(repository.EncryptionKey);
            targetPath.HeartBeatRateInSeconds = StringFactory.CreateReadOnlySecureString(repository.HeartBeatRateInSeconds.ToString());

            return targetPath;
        }

        public ITargetPath BuildTargetPath(ISFTPRepositoryBE repository)
        {
            var targetPath = new SFTPTargetPath();
            targetPath.BaseDirectory = repository.TargetDirectory;
            targetPath.HostName = repository.HostName;
            targetPath.UserName = StringFactory.CreateReadOnlySecureString(repository.UserName);
            targetPath.Password = StringFactory.CreateReadOnlySecureString(repository.UserPassword);
            targetPath.Port = repository.Port;
            targetPath.Timeout = repository.Timeout;
            targetPath.EncryptionKey = StringFactory.CreateReadOnlySecureString(repository.EncryptionKey);
            targetPath.HeartBeatRateInSeconds = StringFactory.CreateReadOnlySecureString(repository.HeartBeatRateInSeconds.ToString());
            return targetPath;
        }

        public ITargetPath BuildTargetPath(INVSDRepositoryBE repository)
        {
            var targetPath = new NVSDTargetPath();
            targetPath.BaseDirectory = repository.TargetDirectory;
            targetPath.HostName = repository.HostName;
            targetPath.UserName = StringFactory.CreateReadOnlySecureString(repository.UserName);
            targetPath.Password = StringFactory.CreateReadOnlySecureString(repository.UserPassword);
            targetPath.Port = repository.Port;
            targetPath.Timeout = repository.Timeout;
            // Unlike the CIFS, FTP, NFS, S3 and SFTP overloads, this one builds the encryption key
            // from string.Empty rather than from the repository.
            targetPath.EncryptionKey = StringFactory.CreateReadOnlySecureString(string.Empty);
            targetPath.HeartBeatRateInSeconds = StringFactory.CreateReadOnlySecureString(repository.HeartBeatRateInSeconds.ToString());
            return targetPath;
        }

        public ITargetPath BuildTargetPath(IDDBoostRepositoryBE repository)
        {
            var targetPath = new DDBoostTargetPath();
            targetPath.HostName = repository.HostName;
            targetPath.Password = StringFactory.CreateReadOnlySecureString(repository.UserPassword);
            targetPath.BaseDirectory = repository.TargetDirectory;
            targetPath.UserName = StringFactory.CreateReadOnlySecureString(repository.UserName);
            // StorageUnit and LibraryLocation are copied as they stand, and no port or timeout is
            // set for this repository kind.
            targetPath.StorageUnit = repository.StorageUnit;
            targetPath.LibraryLocation = repository.LibraryLocation;
            targetPath.EncryptionKey = StringFactory.CreateReadOnlySecureString(string.Empty);
            targetPath.HeartBeatRateInSeconds = StringFactory.CreateReadOnlySecureString(repository.HeartBeatRateInSeconds.ToString());
            return targetPath;
        }     

        #endregion
    }
}
