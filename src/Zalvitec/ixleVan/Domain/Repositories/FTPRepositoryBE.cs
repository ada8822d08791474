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
    /// A repository on an FTP server.
    /// </summary>
    public class FTPRepositoryBE : RepositoryBE, IFTPRepositoryBE
    {
        #region Constructors

        protected internal FTPRepositoryBE(ISavePointFactory savePointFactory, IRepositoryDataManager repoData, ISavePointDataManager savePointData,
                                       IRepositoryFileCleanupDataManager repoFileCleanupData, ITargetPathFactory targetPathFactory, ILockFactory lockFactory,
                                       ILockDescriptorFactory lockDescriptorFactory, IAdapterFactory adapterFactory, IRepositoryService repoManager)
            : this(new FTPRepositoryDTO(), savePointFactory, repoData, savePointData, repoFileCleanupData, targetPathFactory, lockFactory, lockDescriptorFactory, adapterFactory, repoManager)
        {
        }

        protected internal FTPRepositoryBE(FTPRepositoryDTO baseDTO, ISavePointFactory savePointFactory, IRepositoryDataManager repoData, ISavePointDataManager savePointData,
                                       IRepositoryFileCleanupDataManager repoFileCleanupData, ITargetPathFactory targetPathFactory, ILockFactory lockFactory,
                                       ILockDescriptorFactory lockDescriptorFactory, IAdapterFactory adapterFactory, IRepositoryService repoManager)
            : base(baseDTO, savePointFactory, repoData, savePointData, repoFileCleanupData, targetPathFactory, lockFactory, lockDescriptorFactory, adapterFactory, repoManager)
        {
        }

        #endregion

        #region Properties

        public int? Port
        {
            get { return ((FTPRepositoryDTO)(object)DTO).Port; }
            set
            {
                if (((FTPRepositoryDTO)(object)DTO).Port != value)
                    SetProperty("Port", value);
            }
        }

        public short Timeout
        {
            get { return ((FTPRepositoryDTO)(object)DTO).Timeout; }
            set
            {
                if (((FTPRepositoryDTO)(object)DTO).Timeout != value)
                    SetProperty("Timeout", value);
            }
        }

        #endregion

        #region Methods

        public override ITargetPath BuildTargetPath()
        {
            return TargetPathFactory.BuildTargetPath(this);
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
