/*
 * Declares how lock descriptors are built, with one family per guarded resource: virtual machines,
 * counted semaphores, plain files, manifest and global manifest files, repositories by protocol,
 * and drive letters. Most families come in overloads that differ only in how the identifier or
 * host is given, as a Guid, a string or object, a HostConnectionDTO or a bare server name, and in
 * whether an explicit type string is passed.
 */
using System;
using Zalvitec.Common.DTO.Authorization.Vmware;

namespace Zalvitec.ixleVan.Locks.Interfaces
{
    public interface ILockDescriptorFactory
    {
        ILockDescriptor GetVirtualMachineLockDescriptor(HostConnectionDTO connection, string vmConfigPath,
                                                        string name, string strId);

        ILockDescriptor GetVirtualMachineLockDescriptor(HostConnectionDTO connection, string vmConfigPath,
                                                        string name, Guid id);

        /// <summary>
        /// Semaphore overloads pair a maxCount with an id, and the waitTillAcquired variants let
        /// the caller set the descriptor's wait flag when it is created.
        /// </summary>
        ILockDescriptor GetSemaphoreLockDescriptor(string name, int maxCount, Guid id);
        ILockDescriptor GetSemaphoreLockDescriptor(string name, int maxCount, Object id);
        ILockDescriptor GetSemaphoreLockDescriptor(string name, int maxCount, Object id, bool waitTillAcquired);
        ILockDescriptor GetSemaphoreLockDescriptor(string name, int maxCount, Guid id, bool waitTillAcquired);
        ILockDescriptor GetSemaphoreLockDescriptor(Guid id);
        /// <summary>
        /// Takes LockDescriptorExclusionFactors in place of a maxCount.
        /// </summary>
        ILockDescriptor GetSemaphoreLockDescriptor(string name, LockDescriptorExclusionFactors exclusionFactors, Object id);

        ILockDescriptor GetFileLockDescriptor(string type, string server, string path, string filename, bool waitTillAcquired);

        ILockDescriptor GetManifestFileLockDescriptor(HostConnectionDTO connection, string type, string path, string filename);
        ILockDescriptor GetManifestFileLockDescriptor(HostConnectionDTO connection, string path, string filename);
        ILockDescriptor GetManifestFileLockDescriptor(string server, string path, string filename);
        ILockDescriptor GetManifestFileLockDescriptor(string type, string server, string path, string filename);

        ILockDescriptor GetGlobalManifestFileLockDescriptor(HostConnectionDTO connection, string path, string filename);
        ILockDescriptor GetGlobalManifestFileLockDescriptor(HostConnectionDTO connection, string type, string path, string filename);
        ILockDescriptor GetGlobalManifestFileLockDescriptor(string server, string path, string filename);
        ILockDescriptor GetGlobalManifestFileLockDescriptor(string type, string server, string path, string filename);

        /// <summary>
        /// Repository descriptors take only the repository Guid, and the protocol is chosen by
        /// which method is called.
        /// </summary>
        ILockDescriptor GetCifRepositoryLockDescriptor(Guid repositoryId);
        ILockDescriptor GetFtpRepositoryLockDescriptor(Guid repositoryId);
        ILockDescriptor GetNfsRepositoryLockDescriptor(Guid repositoryId);

        ILockDescriptor GetDriveLetterLockDescriptor(string name, string strId);
    }
}
