/*
 * Builds differential backups of a physical machine by reusing the incremental engine's disk
 * commands, manifest handling and friendly file naming, and changes only which save point the new
 * backup chains from. The incremental engine's manifest step calls the virtual previous-save-point
 * lookup, so the override here redirects parent disk matching to the task's last save point itself
 * and never to one of its children.
 */
using System;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.BET.TargetDevice;
using Zalvitec.Logging;
using Zalvitec.BET.Interfaces;
using Zalvitec.Loggers;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.Shell.Interfaces;

namespace Zalvitec.ixleVan.Domain.Engine
{
    class PmDifferentialBackupEngine : PmIncrementalBackupEngine
    {
        private const string BACKUP_TYPE_FRIENDLY_NAME = "Differential";

        internal PmDifferentialBackupEngine(
            IBackupJobTaskBE backupJobTask,
            Guid targetRepositoryID,
            IUserLogger userLogger,
            IRepositoryFactory repositoryFactory,
            ISavePointFactory savePointFactory,
            IDatabaseTransactionManager dbTransactionManager,
            IRepositoryFileCleanupDataManager repoFileCleanupData,
            ITargetDeviceFactory targetDeviceFactory,
            IAdapterFactory adapterFactory,
            Logger systemLogger,
            ILicensingService licensingService,
            IInventoryService inventoryService,
            IDependencyManagers dependencyManagers, IPhysicalDataService physicalDataService)
            : base(
            backupJobTask,
            targetRepositoryID,
            userLogger,
            repositoryFactory,
            savePointFactory,
            dbTransactionManager,
            repoFileCleanupData,
            targetDeviceFactory,
            adapterFactory,
            systemLogger, licensingService, inventoryService, dependencyManagers, physicalDataService)
        {
        }

        /// <summary>
        /// Unlike the incremental lookup, this ignores any children of the last save point, so
        /// every differential chains from that same parent however many backups followed it.
        /// </summary>
        protected override ISavePointBE GetPreviousSavePoint()
        {
            return BackupJobTask.LastSavePoint;
        }

        protected override string BackupTypeFriendlyName
        {
            get { return BACKUP_TYPE_FRIENDLY_NAME; }
        }
    }
}
