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
    /// A repository on a Windows (CIFS/SMB) share.
    /// </summary>
    public class CIFSRepositoryBE : RepositoryBE, ICIFSRepositoryBE
    {
        #region Constructors

        protected internal CIFSRepositoryBE(ISavePointFactory savePointFactory, IRepositoryDataManager repoData, ISavePointDataManager savePointData,
                                       IRepositoryFileCleanupDataManager repoFileCleanupData, ITargetPathFactory targetPathFactory, ILockFactory lockFactory,
                                       ILockDescriptorFactory lockDescriptorFactory, IAdapterFactory adapterFactory, IRepositoryService repoManager)
            : this(new CIFSRepositoryDTO(), savePointFactory, repoData, savePointData, repoFileCleanupData, targetPathFactory, lockFactory, lockDescriptorFactory, adapterFactory, repoManager)
        {
        }

        protected internal CIFSRepositoryBE(CIFSRepositoryDTO baseDTO, ISavePointFactory savePointFactory, IRepositoryDataManager repoData, ISavePointDataManager savePointData,
                                       IRepositoryFileCleanupDataManager repoFileCleanupData, ITargetPathFactory targetPathFactory, ILockFactory lockFactory,
                                       ILockDescriptorFactory lockDescriptorFactory, IAdapterFactory adapterFactory, IRepositoryService repoManager)
            : base(baseDTO, savePointFactory, repoData, savePointData, repoFileCleanupData, targetPathFactory, lockFactory, lockDescriptorFactory, adapterFactory, repoManager)
        {
        }

        #endregion

        #region Properties

        public string ShareName
        {
            get { return ((CIFSRepositoryDTO)(object)DTO).ShareName; }
            set
            {
                if (((CIFSRepositoryDTO)(object)DTO).ShareName != value)
                    SetProperty("ShareName", value);
            }
        }

        public string DomainName
        {
            get { return ((CIFSRepositoryDTO)(object)DTO).DomainName; }
            set
            {
                if (((CIFSRepositoryDTO)(object)DTO).DomainName != value)
                    SetProperty("DomainName", value);
            }
        }

        public override string EnsureFullPermissionMessage
        {
            get { return String.Format("Please ensure the CIFS account has full permissions on Repository: {0}", RepositoryName); }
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
