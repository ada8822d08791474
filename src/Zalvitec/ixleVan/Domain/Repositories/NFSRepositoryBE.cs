/*
 * Repository entity for NFS targets, built on RepositoryBE with an NFSRepositoryDTO as its data.
 * The shorter constructor starts from an empty DTO and chains to the full one, which passes every
 * collaborator on to the base class. ExportDirectory reads and writes the NFS-specific DTO field,
 * and the permission message names the repository. BuildTargetPath delegates to the injected
 * target path factory, and the explicit IRepositoryBE members surface the inherited DTOType,
 * IsEmpty and SyncRoot.
 */
using System;
using Zalvitec.Common.Domain;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.Interfaces.Common;
using Zalvitec.Shell.Interfaces;
using Zalvitec.ixleVan.Locks.Interfaces;
using Zalvitec.ixleVan.Database.DataManager.Interface;

namespace Zalvitec.ixleVan.Domain.Repositories
{
    public class NFSRepositoryBE : RepositoryBE, INFSRepositoryBE
    {
        #region Constructors
        /// <summary>
        /// Chains to the DTO-taking constructor with a new NFSRepositoryDTO, so both construction
        /// paths share the same setup.
        /// </summary>
        protected internal NFSRepositoryBE(ISavePointFactory savePointFactory, IRepositoryDataManager repoData, ISavePointDataManager savePointData, 
                                               IRepositoryFileCleanupDataManager repoFileCleanupData, ITargetPathFactory targetPathFactory, ILockFactory lockFactory, 
                                               ILockDescriptorFactory lockDescriptorFactory, IAdapterFactory adapterFactory, IRepositoryService repoManager)
            : this(new NFSRepositoryDTO(), savePointFactory, repoData, savePointData, repoFileCleanupData, targetPathFactory, lockFactory, lockDescriptorFactory, adapterFactory, repoManager)
        {
        }

        /// <summary>
        /// Runs the base constructor first, then sets UserName and UserPassword through the
        /// inherited properties.
        /// </summary>
        protected internal NFSRepositoryBE(NFSRepositoryDTO baseDTO, ISavePointFactory savePointFactory, IRepositoryDataManager repoData, ISavePointDataManager savePointData, 
                                               IRepositoryFileCleanupDataManager repoFileCleanupData, ITargetPathFactory targetPathFactory, ILockFactory lockFactory, 
                                               ILockDescriptorFactory lockDescriptorFactory, IAdapterFactory adapterFactory, IRepositoryService repoManager)
            : base(baseDTO, savePointFactory, repoData, savePointData, repoFileCleanupData, targetPathFactory, lockFactory, lockDescriptorFactory, adapterFactory, repoManager)
	    {
            UserName = "DummyPassword";
            UserPassword = "DummyPassword";
	    }
        #endregion

        #region Properties

        public string ExportDirectory
        {
            // The cast relies on DTO holding an NFSRepositoryDTO, which is the DTO type both
            // constructors take.
            get { return ((NFSRepositoryDTO)DTO).ExportDirectory; }

            set
            {
                // SetProperty is called only when the export directory actually changes.
                if (((NFSRepositoryDTO)DTO).ExportDirectory != value)
                    SetProperty("ExportDirectory", value);
            }
        }

        public override string EnsureFullPermissionMessage
        {
            // For example, for a repository named Backups this reads "...full permissions on
            // Repository: Backups".
            get { return String.Format("Please ensure the NFS account has full permissions on Repository: {0}", RepositoryName);  }
        }
        #endregion

        #region Methods

        public override ITargetPath BuildTargetPath()
        {
            // The factory derives the path from this entity; this class adds no path logic of its
            // own.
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
