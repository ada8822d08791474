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
using Zalvitec.BET.Windows;
using Zalvitec.Common;

namespace Zalvitec.ixleVan.Domain.Repositories
{
    /// <summary>
    /// A repository in a storage unit of an EMC Data Domain (DD Boost) server.
    /// </summary>
    public class DDBoostRepositoryBE : RepositoryBE, IDDBoostRepositoryBE
    {
        #region Constructors

        protected internal DDBoostRepositoryBE(ISavePointFactory savePointFactory, IRepositoryDataManager repoData, ISavePointDataManager savePointData,
                                       IRepositoryFileCleanupDataManager repoFileCleanupData, ITargetPathFactory targetPathFactory, ILockFactory lockFactory,
                                       ILockDescriptorFactory lockDescriptorFactory, IAdapterFactory adapterFactory, IRepositoryService repoManager)
            : this(new DDBoostRepositoryDTO(), savePointFactory, repoData, savePointData, repoFileCleanupData, targetPathFactory, lockFactory, lockDescriptorFactory, adapterFactory, repoManager)
        {
        }

        protected internal DDBoostRepositoryBE(DDBoostRepositoryDTO baseDTO, ISavePointFactory savePointFactory, IRepositoryDataManager repoData, ISavePointDataManager savePointData,
                                       IRepositoryFileCleanupDataManager repoFileCleanupData, ITargetPathFactory targetPathFactory, ILockFactory lockFactory,
                                       ILockDescriptorFactory lockDescriptorFactory, IAdapterFactory adapterFactory, IRepositoryService repoManager)
            : base(baseDTO, savePointFactory, repoData, savePointData, repoFileCleanupData, targetPathFactory, lockFactory, lockDescriptorFactory, adapterFactory, repoManager)
        {
        }

        #endregion

        #region Properties

        public string StorageUnit
        {
            get { return ((DDBoostRepositoryDTO)(object)DTO).StorageUnit; }
            set
            {
                if (((DDBoostRepositoryDTO)(object)DTO).StorageUnit != value)
                    SetProperty("StorageUnit", value);
            }
        }

        public string LibraryLocation
        {
            get { return ((DDBoostRepositoryDTO)(object)DTO).LibraryLocation; }
            set
            {
                if (((DDBoostRepositoryDTO)(object)DTO).LibraryLocation != value)
                    SetProperty("LibraryLocation", value);
            }
        }

        #endregion

        #region Methods

        public override ITargetPath BuildTargetPath()
        {
            return TargetPathFactory.BuildTargetPath(this);
        }

        /// <summary>
        /// The storage units of the Data Domain server, as the back-end tool lists them.
        /// </summary>
        public string GetDDBStorageUnits()
        {
            using (ICommandAdapter adapter = AdapterFactory.CreateInstance())
            {
                ITargetPath targetPath = BuildTargetPath();
                var command = new CommandDdbQuery(IsBlackBoxed) { TargetPath = targetPath.BuildCommandParameter() };
                command.EnvironmentVariables.AddRange(targetPath.GetEnvironmentVariables());
                return adapter.Execute(command) as string;
            }
        }

        /// <summary>
        /// The back-end tools report no deduplication ratio for a Data Domain storage unit.
        /// </summary>
        public decimal GetDedupRatioforDDB()
        {
            throw new NotSupportedException("The back-end tools report no deduplication ratio for a DD Boost repository.");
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
