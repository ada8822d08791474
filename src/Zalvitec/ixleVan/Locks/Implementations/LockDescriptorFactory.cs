/*
 * Builds LockDescriptor instances for drive letters, virtual machines, counted semaphores, files,
 * manifest files and repositories. Most builders check their inputs first and return null, not an
 * exception, for missing strings or connections. Each fills the descriptor's identifying fields
 * from the type and category constants and asks the injected ILockFactory for the matching
 * implementation. File-based builders first turn server, path and filename into a file URI, which
 * becomes both the descriptor's Data and the key passed to the lock factory. Overloads taking a
 * string id parse it into a Guid and delegate to the Guid overload.
 */
using System;
using Zalvitec.ixleVan.Locks.Interfaces;
using Zalvitec.Common.DTO.Authorization.Vmware;


namespace Zalvitec.ixleVan.Locks.Implementations
{
    internal class LockDescriptorFactory : ILockDescriptorFactory
    {
        /// <summary>
        /// Strings stored as Type and Category on built descriptors; FileType and PathType hold the
        /// same string.
        /// </summary>
        public const string CifRepositoryType = "CifRepositoryType";
        public const string FileType = "PathType";
        public const string FtpRepositoryType = "FtpRepositoryType";
        public const string GlobalManifestFileType = "GlobalManifestFileType";
        public const string ManifestFileType = "ManifestFileType";
        public const string NfsRepositoryType = "NfsRepositoryType";
        public const string PathType = "PathType";
        public const string RepositoryType = "RepositoryType";
        public const string SemaphoreLockType = "SemaphoreType";
        public const string ServerFileType = "ServerFileType";
        public const string SharedLockType = "SharedLockType";
        public const string VirtualMachineType = "VirtualMachineType";
        public const string VirtualType = "VirtualType";
        public const string DriveLetterType = "DriveLetterType";

        /// <summary>
        /// Source of every ILockImplementation attached by the builders below.
        /// </summary>
        private readonly ILockFactory _lockFactory;

        public LockDescriptorFactory(ILockFactory lockFactory)
        {
            _lockFactory = lockFactory;
        }

        #region Helper Methods

        private static string GetServerPath(string server, string path, string filename)
        {
            if (String.IsNullOrEmpty(server) || String.IsNullOrEmpty(path) || String.IsNullOrEmpty(filename))
            {
                return null;
            }
            var builder = new UriBuilder()
            {
                Scheme = Uri.UriSchemeFile,
                Host = server,
                Path = path + "/" + filename
            };
            return builder.ToString();
        }

        #endregion

        /// <summary>
        /// SharedLockType descriptor with no implementation, so it reports Unlocked and destroyable
        /// and ignores property writes until an implementation is assigned.
        /// </summary>
        internal static LockDescriptor GetSharedLockDescriptor()
        {
            var lockDescriptor = new LockDescriptor() { Type = SharedLockType };
            return lockDescriptor;
        }

        #region Abstract Factory Interface Implementations

        public ILockDescriptor GetDriveLetterLockDescriptor(string name, string strId)
        {
            // Null or empty id gives null; a non-empty string that is not a valid Guid makes the
            // Guid constructor throw FormatException.
            if (String.IsNullOrEmpty(strId))
            {
                return null;
            }

            var id = new Guid(strId);
            return GetDriveLetterLockDescriptor(name, id);
        }

        public ILockDescriptor GetDriveLetterLockDescriptor(string name, Guid strId)
        {
            // The given id goes into Data as text, while Id keeps the random Guid from the
            // LockDescriptor constructor; Type and Category are both DriveLetterType.
            var lockDescriptor = new LockDescriptor { Name = name, Data = strId.ToString(), Category = DriveLetterType, Type = DriveLetterType, Implementation = _lockFactory.GetDriveLetterLock(name, strId) };
            return lockDescriptor;
        }

        public ILockDescriptor GetVirtualMachineLockDescriptor(HostConnectionDTO connection, string vmConfigPath, string name, string strId)
        {
            // Same parsing rule as the drive-letter string overload: empty gives null, malformed
            // throws.
            if (String.IsNullOrEmpty(strId))
            {
                return null;
            }

            var id = new Guid(strId);
            return GetVirtualMachineLockDescriptor(connection, vmConfigPath, name, id);
        }

        public ILockDescriptor GetVirtualMachineLockDescriptor(HostConnectionDTO connection, string vmConfigPath, string name, Guid id)
        {
            // A connection, config path and name are all required; any missing one gives null.
            if (connection == null || String.IsNullOrEmpty(vmConfigPath) || String.IsNullOrEmpty(name) || id.ToString() == String.Empty)
            {
                return null;
            }

            // Type is VirtualType and Category VirtualMachineType; the lock factory builds the
            // implementation from connection, config path and name, while the id is kept only on
            // the descriptor.
            var lockDescriptor = new LockDescriptor { HostConnection = connection, Name = name, Id = id, Type = VirtualType, Category = VirtualMachineType, Implementation = _lockFactory.GetVirtualMachineLock(connection, vmConfigPath, name) };
            return lockDescriptor;
        }

        public ILockDescriptor GetSemaphoreLockDescriptor(string name, int maxCount, Guid id)
        {
            // Semaphore sized by maxCount and not keyed by name; WaitTillAcquired stays false.
            var lockDescriptor = new LockDescriptor { Name = name, Type = SemaphoreLockType, Id = id, Implementation = _lockFactory.GetSemaphoreLock(maxCount) };
            return lockDescriptor;
        }
        public ILockDescriptor GetSemaphoreLockDescriptor(string name, int maxCount, object id)
        {
            // Same as the four-argument object-id overload with waitTillAcquired false.
            return GetSemaphoreLockDescriptor(name, maxCount, id, false);
        }

        public ILockDescriptor GetSemaphoreLockDescriptor(string name, int maxCount, object id, bool waitTillAcquired)
        {
            // Here waitTillAcquired is stored only on the descriptor; the semaphore comes from
            // GetSemaphoreLock(maxCount), as in the three-argument form.
            var lockDescriptor = new LockDescriptor { Name = name, Type = SemaphoreLockType, Id = id, Implementation = _lockFactory.GetSemaphoreLock(maxCount), WaitTillAcquired = waitTillAcquired };
            return lockDescriptor;
        }

        public ILockDescriptor GetSemaphoreLockDescriptor(string name, int maxCount, Guid id, bool waitTillAcquired)
        {
            // Unlike the object-id overload, waitTillAcquired is also passed to GetSemaphoreLock,
            // so the implementation receives it too.
            var lockDescriptor = new LockDescriptor { Name = name, Type = SemaphoreLockType, MaxCount = maxCount, Id = id, WaitTillAcquired = waitTillAcquired, Implementation = _lockFactory.GetSemaphoreLock(maxCount, waitTillAcquired) };
            return lockDescriptor;
        }

        public ILockDescriptor GetSemaphoreLockDescriptor(string name, LockDescriptorExclusionFactors exclusionFactors, object id)
        {
            // Turns the exclusion factor into a count: None gives maxCount 0 and any other value
            // gives 1. Because id is typed object, this calls the three-argument object overload.
            return GetSemaphoreLockDescriptor(name, exclusionFactors == LockDescriptorExclusionFactors.None ? 0 : 1, id);
        }

        public ILockDescriptor GetSemaphoreLockDescriptor(Guid id)
        {
            // Anonymous semaphore: no name, built by the lock factory's parameterless semaphore
            // call.
            var lockDescriptor = new LockDescriptor { Type = SemaphoreLockType, Id = id, Implementation = _lockFactory.GetSemaphoreLock() };

            return lockDescriptor;
        }

        public ILockDescriptor GetFileLockDescriptor(string type, string server, string path, string filename, bool waitTillAcquired)
        {
           
            // The type is required; null or empty gives null before any path work.
            if (String.IsNullOrEmpty(type))
            {
                return null;
            }

            string lockData = GetServerPath(server, path, filename);

            if (String.IsNullOrEmpty(lockData))
            {
                return null;
            }

            // waitTillAcquired picks the implementation: true gives an exclusive lock and false a
            // semaphore lock, both keyed on the file URI. Category is FileType whatever type is
            // passed.
            var lockDescriptor = new LockDescriptor
            {
                Data = lockData,
                Type = type,
                Category = FileType,
                WaitTillAcquired = waitTillAcquired,
                Implementation = waitTillAcquired ? _lockFactory.GetExclusiveLock(lockData) : _lockFactory.GetSemaphoreLock(lockData)
            };

            return lockDescriptor;
        }

        /// <summary>
        /// Takes the server from connection.Host after checking type and connection. Category here
        /// is GlobalManifestFileType, whereas the four-string overload uses ManifestFileType.
        /// </summary>
        public ILockDescriptor GetManifestFileLockDescriptor(HostConnectionDTO connection, string type, string path, string filename)
        {
            if (String.IsNullOrEmpty(type))
            {
                return null;
            }

            if (connection == null)
            {
                return null;
            }

            string lockData = GetServerPath(connection.Host, path, filename);
            if (String.IsNullOrEmpty(lockData))
            {
                return null;
            }

            var lockDescriptor = new LockDescriptor
                                     {
                                         HostConnection = connection,
                                         Type = type,
                                         Category = GlobalManifestFileType,
                                         Data = lockData,
                                         Implementation = _lockFactory.GetExclusiveLock(lockData)
                                     };
            return lockDescriptor;
        }

        public ILockDescriptor GetManifestFileLockDescriptor(HostConnectionDTO connection, string path, string filename)
        {
            // Defaults the type to ServerFileType for the connection form.
            return GetManifestFileLockDescriptor(connection, ServerFileType, path, filename);
        }

        public ILockDescriptor GetManifestFileLockDescriptor(string server, string path, string filename)
        {
            // Defaults the type to ServerFileType; all four parameters of the target are strings,
            // so the argument order type, server, path, filename matters.
            return GetManifestFileLockDescriptor(ServerFileType, server, path, filename);
        }

        public ILockDescriptor GetManifestFileLockDescriptor(string type, string server, string path, string filename)
        {
            if (String.IsNullOrEmpty(type))
            {
                return null;
            }

            string lockData = GetServerPath(server, path, filename);
            if (String.IsNullOrEmpty(lockData))
            {
                return null;
            }

            // Exclusive lock keyed on the file URI, with Category ManifestFileType and no host
            // connection.
            var lockDescriptor = new LockDescriptor
            {
                Type = type,
                Category = ManifestFileType,
                Data = lockData,
                Implementation = _lockFactory.GetExclusiveLock(lockData)
            };
            return lockDescriptor;
        }

        public ILockDescriptor GetGlobalManifestFileLockDescriptor(HostConnectionDTO connection, string path, string filename)
        {
            // Defaults the type to ServerFileType for the connection form.
            return GetGlobalManifestFileLockDescriptor(connection, ServerFileType, path, filename);
        }

        /// <summary>
        /// Same checks and result fields as the connection overload of
        /// GetManifestFileLockDescriptor: Category GlobalManifestFileType and an exclusive lock
        /// keyed on the file URI.
        /// </summary>
        public ILockDescriptor GetGlobalManifestFileLockDescriptor(HostConnectionDTO connection, string type, string path, string filename)
        {
            if (String.IsNullOrEmpty(type))
            {
                return null;
            }

            if (connection == null)
            {
                return null;
            }

            string lockData = GetServerPath(connection.Host, path, filename);
            if (String.IsNullOrEmpty(lockData))
            {
                return null;
            }

            var lockDescriptor = new LockDescriptor
            {
                HostConnection = connection,
                Type = type,
                Category = GlobalManifestFileType,
                Data = lockData,
                Implementation = _lockFactory.GetExclusiveLock(lockData)
            };
            return lockDescriptor;
        }

        public ILockDescriptor GetGlobalManifestFileLockDescriptor(string server, string path, string filename)
        {
            // Defaults the type to ServerFileType; argument order matters as all parameters are
            // strings.
            return GetGlobalManifestFileLockDescriptor(ServerFileType, server, path, filename);
        }

        public ILockDescriptor GetGlobalManifestFileLockDescriptor(string type, string server, string path, string filename)
        {
            if (String.IsNullOrEmpty(type))
            {
                return null;
            }

            string lockData = GetServerPath(server, path, filename);
            if (String.IsNullOrEmpty(lockData))
            {
                return null;
            }

            // Server-name form: no host connection, Category GlobalManifestFileType, exclusive
            // lock keyed on the URI.
            var lockDescriptor = new LockDescriptor
            {
                Type = type,
                Category = GlobalManifestFileType,
                Data = lockData,
                Implementation = _lockFactory.GetExclusiveLock(lockData)
            };
            return lockDescriptor;
        }

        /// <summary>
        /// The three repository builders differ only in their CIF, FTP or NFS Category constant.
        /// Each uses Type RepositoryType and the repository Guid as Id. The exclusive lock comes
        /// from the parameterless factory call, so it is not keyed by that id.
        /// </summary>
        public ILockDescriptor GetCifRepositoryLockDescriptor(Guid repositoryId)
        {
            var lockDescriptor = new LockDescriptor { Type = RepositoryType, Category = CifRepositoryType, Id = repositoryId, Implementation = _lockFactory.GetExclusiveLock() };
            return lockDescriptor;
        }

        public ILockDescriptor GetFtpRepositoryLockDescriptor(Guid repositoryId)
        {
            // FTP variant of the repository descriptor.
            var lockDescriptor = new LockDescriptor { Type = RepositoryType, Category = FtpRepositoryType, Id = repositoryId, Implementation = _lockFactory.GetExclusiveLock() };
            return lockDescriptor;
        }

        public ILockDescriptor GetNfsRepositoryLockDescriptor(Guid repositoryId)
        {
            // NFS variant of the repository descriptor.
            var lockDescriptor = new LockDescriptor { Type = RepositoryType, Category = NfsRepositoryType, Id = repositoryId, Implementation = _lockFactory.GetExclusiveLock() };

            return lockDescriptor;
        }

        #endregion
    }
}
