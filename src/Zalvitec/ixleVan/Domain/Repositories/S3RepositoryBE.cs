using System;
using Zalvitec.Logging;
using Zalvitec.Shell.Interfaces;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Common;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Locks.Interfaces;

namespace Zalvitec.ixleVan.Domain.Repositories
{
    /// <summary>
    /// A repository in an Amazon S3 bucket (the bucket is the repository's host name).
    /// </summary>
    public class S3RepositoryBE : RepositoryBE, IS3RepositoryBE
    {
        #region Constructors

        protected internal S3RepositoryBE(ISavePointFactory savePointFactory, IRepositoryDataManager repoData, ISavePointDataManager savePointData,
                                       IRepositoryFileCleanupDataManager repoFileCleanupData, ITargetPathFactory targetPathFactory, ILockFactory lockFactory,
                                       ILockDescriptorFactory lockDescriptorFactory, IAdapterFactory adapterFactory, IRepositoryService repoManager)
            : this(new S3RepositoryDTO(), savePointFactory, repoData, savePointData, repoFileCleanupData, targetPathFactory, lockFactory, lockDescriptorFactory, adapterFactory, repoManager)
        {
        }

        protected internal S3RepositoryBE(S3RepositoryDTO baseDTO, ISavePointFactory savePointFactory, IRepositoryDataManager repoData, ISavePointDataManager savePointData,
                                       IRepositoryFileCleanupDataManager repoFileCleanupData, ITargetPathFactory targetPathFactory, ILockFactory lockFactory,
                                       ILockDescriptorFactory lockDescriptorFactory, IAdapterFactory adapterFactory, IRepositoryService repoManager)
            : base(baseDTO, savePointFactory, repoData, savePointData, repoFileCleanupData, targetPathFactory, lockFactory, lockDescriptorFactory, adapterFactory, repoManager)
        {
        }

        #endregion

        #region Properties

        public string AWSAccessIdentifier
        {
            get { return ((S3RepositoryDTO)(object)DTO).AWSAccessIdentifier; }
            set
            {
                if (((S3RepositoryDTO)(object)DTO).AWSAccessIdentifier != value)
                    SetProperty("AWSAccessIdentifier", value);
            }
        }

        public string SecretAccessKey
        {
            get { return ((S3RepositoryDTO)(object)DTO).SecretAccessKey; }
            set
            {
                if (((S3RepositoryDTO)(object)DTO).SecretAccessKey != value)
                    SetProperty("SecretAccessKey", value);
            }
        }

        #endregion

        #region Methods

        public override ITargetPath BuildTargetPath()
        {
            return TargetPathFactory.BuildTargetPath(this);
        }

        // The back-end tools here have no S3 bucket command: the bucket operations are not available.

        public bool DoCommandS3BucketExist()
        {
            throw new NotSupportedException("The back-end tools have no S3 bucket command.");
        }

        public bool DoCommandS3CreateBucket()
        {
            throw new NotSupportedException("The back-end tools have no S3 bucket command.");
        }

        public bool DoCommandS3DeleteBucket()
        {
            throw new NotSupportedException("The back-end tools have no S3 bucket command.");
        }

        #endregion

        #region Internal explicit implementation

        Type IRepositoryBE.DTOType
        {
            get { return base.DTOType; }
        }

        bool IRepositoryBE.IsEmpty
        {
            get { return base.IsEmpty; }
        }

        object IRepositoryBE.SyncRoot
        {
            get { return base.SyncRoot; }
        }

        #endregion
    }
}
