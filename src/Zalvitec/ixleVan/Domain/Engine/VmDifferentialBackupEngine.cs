using System;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.Logging;
using Zalvitec.Loggers;
using Zalvitec.TaskFramework;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Exceptions;
using Zalvitec.ixleVan.Domain.Repositories;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade;
using Zalvitec.Shell;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.Shell.Interfaces;
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.ixleVan.Locks;
using Zalvitec.Common.Domain;
using Zalvitec.Shell.Commands;
using Zalvitec.BET;
using AutoMapper;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.BET.Interfaces;
using Zalvitec.BET.TargetDevice;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using System.Runtime.CompilerServices;

namespace Zalvitec.ixleVan.Domain.Engine
{
    internal class VmDifferentialBackupEngine : VmIncrementalBackupEngine
    {
        private const string BACKUP_TYPE_FRIENDLY_NAME = "Differential";

        /// <summary>
        /// Initializes a new instance of the <see cref="VmDifferentialBackupEngine"/> class.
        /// </summary>
        /// <param name="backupJobTask">The backup job task.</param>
        /// <param name="targetRepositoryID">The target repository ID.</param>
        /// <param name="userLogger">The user logger.</param>
        /// <param name="repositoryFactory">The repository factory.</param>
        /// <param name="savePointFactory">The save point factory.</param>
        /// <param name="dbTransactionManager">The database transaction manager.</param>
        /// <param name="repoFileCleanupData">The repo file cleanup data.</param>
        /// <param name="targetDeviceFactory">The target device factory.</param>
        /// <param name="adapterFactory">The adapter factory.</param>
        /// <param name="systemLogger">The system logger.</param>
        /// <param name="licensingService">The licensing service.</param>
        /// <param name="inventoryService">The host inventory service.</param>
        internal VmDifferentialBackupEngine(IBackupJobTaskBE backupJobTask,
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
            IDependencyManagers dependencyManagers
           ) : base(
            backupJobTask, targetRepositoryID, userLogger, repositoryFactory, savePointFactory, dbTransactionManager,
            repoFileCleanupData, targetDeviceFactory, adapterFactory, systemLogger, licensingService, inventoryService, dependencyManagers)
        {
        }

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
