/*
 * Runs a differential backup through the same per-disk, non-vmbatch backup flow as the incremental
 * engine and changes only two hooks. The baseline save point is always the job task's
 * LastSavePoint rather than whatever the base class would choose. The friendly name "Differential"
 * goes into the base class's error messages. The constructor passes every dependency straight
 * through unchanged.
 */
using System;
using Zalvitec;
using Zalvitec.Common;
using Zalvitec.Common.Exceptions;
using Zalvitec.Common.ErrorHandler;
using Zalvitec.Logging;
using Zalvitec.BET;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.BET.Interfaces;
using Zalvitec.BET.TargetDevice;
using Zalvitec.TaskFramework;
using Zalvitec.Licensing;
using Zalvitec.ixleVan.Database.DataManager;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Interfaces.VirtualMachines;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.Cryptography;
using Zalvitec.ixleVan.VirtualizationService;
using Zalvitec.ixleVan.Locks;
using Zalvitec.Loggers;
using Zalvitec.Licensing.CoreLibrary;
using Zalvitec.Shell.Commands;
using Zalvitec.Shell.Interfaces;

namespace Zalvitec.ixleVan.Domain.Engine
{
    /// <summary>
    /// Command building, per-disk execution, retries and cleanup are all inherited; only the
    /// baseline save point and the reported name differ.
    /// </summary>
    class NonBatchDifferentialBackupEngine
        : NonBatchIncrementalBackupEngine
    {
        /// <summary>
        /// This text goes into messages built by BuildBackupCommands, e.g. "Unable to continue
        /// Differential backup; the quiesced snapshot was not found."
        /// </summary>
        private const string BACKUP_TYPE_FRIENDLY_NAME = "Differential";

        /// <summary>
        /// Initializes a new instance of the <see cref="NonBatchDifferentialBackupEngine"/> class.
        /// </summary>
        internal NonBatchDifferentialBackupEngine(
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
            IDependencyManagers dependencyManagers) :
            base(backupJobTask,
            targetRepositoryID,
            userLogger,
            repositoryFactory,
            savePointFactory,
            dbTransactionManager,
            repoFileCleanupData,
            targetDeviceFactory,
            adapterFactory,
            systemLogger,
            licensingService,
            inventoryService,
            dependencyManagers)
        {
        }
        /// <summary>
        /// The base flow diffs against the save point returned here, so each differential run
        /// compares with the job task's LastSavePoint instead of the baseline the incremental
        /// engine would pick.
        /// </summary>
        protected override ISavePointBE GetPreviousSavePoint()
        {
            return this.BackupJobTask.LastSavePoint;
        }

        protected override string BackupTypeFriendlyName
        {
            get { return BACKUP_TYPE_FRIENDLY_NAME; }
        }
    }
}
