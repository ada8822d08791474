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
using Zalvitec.NVSD;

namespace Zalvitec.ixleVan.Domain.Repositories
{
    /// <summary>
    /// A repository on an NVSD (HTTP) deduplicating storage server.
    /// </summary>
    public class NVSDRepositoryBE : RepositoryBE, INVSDRepositoryBE
    {
        #region Constructors

        protected internal NVSDRepositoryBE(ISavePointFactory savePointFactory, IRepositoryDataManager repoData, ISavePointDataManager savePointData,
                                       IRepositoryFileCleanupDataManager repoFileCleanupData, ITargetPathFactory targetPathFactory, ILockFactory lockFactory,
                                       ILockDescriptorFactory lockDescriptorFactory, IAdapterFactory adapterFactory, IRepositoryService repoManager)
            : this(new NVSDRepositoryDTO(), savePointFactory, repoData, savePointData, repoFileCleanupData, targetPathFactory, lockFactory, lockDescriptorFactory, adapterFactory, repoManager)
        {
        }

        protected internal NVSDRepositoryBE(NVSDRepositoryDTO baseDTO, ISavePointFactory savePointFactory, IRepositoryDataManager repoData, ISavePointDataManager savePointData,
                                       IRepositoryFileCleanupDataManager repoFileCleanupData, ITargetPathFactory targetPathFactory, ILockFactory lockFactory,
                                       ILockDescriptorFactory lockDescriptorFactory, IAdapterFactory adapterFactory, IRepositoryService repoManager)
            : base(baseDTO, savePointFactory, repoData, savePointData, repoFileCleanupData, targetPathFactory, lockFactory, lockDescriptorFactory, adapterFactory, repoManager)
        {
        }

        #endregion

        #region Properties

        public int Port
        {
            get { return ((NVSDRepositoryDTO)(object)DTO).Port ?? 0; }
            set
            {
                if (((NVSDRepositoryDTO)(object)DTO).Port != value)
                    SetProperty("Port", value);
            }
        }

        public short Timeout
        {
            get { return ((NVSDRepositoryDTO)(object)DTO).Timeout; }
            set
            {
                if (((NVSDRepositoryDTO)(object)DTO).Timeout != value)
                    SetProperty("Timeout", value);
            }
        }

        #endregion

        #region Methods

        public override ITargetPath BuildTargetPath()
        {
            return TargetPathFactory.BuildTargetPath(this);
        }

        /// <summary>
        /// The server's data reduction ratio (from its deduplication statistics); 0 when it reports none.
        /// </summary>
        public decimal GetDedupRatioforNVSD()
        {
            string ratio = new NvsdServer(HostName, Port, UserName, UserPassword).GetStatsValue(NvsdServer.STATS_SECTION_DEDUPE, "ReductionRatio");
            decimal result;
            return decimal.TryParse(ratio, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out result) ? result : 0m;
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
