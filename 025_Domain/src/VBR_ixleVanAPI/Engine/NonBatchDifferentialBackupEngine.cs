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
using Zalvitec.ESXControl;
using Zalvitec.Licensing;
using Zalvitec.ixleVan.Domain.Provider;
using Zalvitec.ixleVan.Domain.Validators;
using Zalvitec.ixleVan.Domain.Validators.IncrementalBackup;
using Zalvitec.ixleVan.Domain.Validators.Validation;
using Zalvitec.ixleVan.Database.DataManager;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Exceptions.Domain;
using Zalvitec.ixleVan.Exceptions.Validator.Incremental;
using Zalvitec.ixleVan.Exceptions.Proxy;
using Zalvitec.ixleVan.Localization.Properties;
using Zalvitec.ixleVan.Facade;
using Zalvitec.ixleVan.Facade.Cryptography;
using Zalvitec.ixleVan.Facade.View.Model;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Events;
using Zalvitec.ixleVan.Facade.Interfaces.Informations;
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Locks;
using Zalvitec.ixleVan.Facade.Interfaces.License;
using Zalvitec.ixleVan.Facade.Interfaces.Messages;
using Zalvitec.ixleVan.Facade.Interfaces.Messages.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Proxies;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Interfaces.VirtualMachines;
using Zalvitec.ixleVan.Facade.Interfaces.ixleVanServices;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Events;
using Zalvitec.ixleVan.Facade.Exceptions;
using Zalvitec.ixleVan.Facade.ExtendedValuesDTO;
using Zalvitec.ixleVan.Facade.HostValidationCache;
using Zalvitec.ixleVan.Facade.Informations;
using Zalvitec.ixleVan.Facade.Inventory;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.License;
using Zalvitec.ixleVan.Facade.Locks;
using Zalvitec.ixleVan.Facade.Messages.DTO;
using Zalvitec.ixleVan.Facade.Proxies;
using Zalvitec.ixleVan.Facade.Repositories;
using Zalvitec.ixleVan.Facade.VirtualMachine;
using Zalvitec.ixleVan.Facade.VirtualMachines;
using Zalvitec.ixleVan.Facade.VMware;
using Zalvitec.Cryptography;
using Zalvitec.Cryptography.Hashing;
using Zalvitec.ixleVan.AutoMapper;
using Zalvitec.ixleVan.AutoMapper.BETToFacade;
using Zalvitec.ixleVan.AutoMapper.FacadeToDataManager;
using Zalvitec.ixleVan.Autofac;
using Zalvitec.ixleVan.AutofacModules;
using Zalvitec.ixleVan.VirtualizationService;
using Zalvitec.ixleVan.Locks;
using Zalvitec.ixleVan.Util;
using Zalvitec.ixleVan.BET.TargetDevice;
using Zalvitec.ixleVan.Adapters;
using Zalvitec.ixleVan.Adapters.Health;
using Zalvitec.ixleVan.Adapters.Maintenance;
using Zalvitec.ixleVan.UserLoggers;
using Zalvitec.ixleVan.SharedKernel;
using Zalvitec.ixleVan.Facade.Services;
using Zalvitec.Loggers;
using Zalvitec.Licensing.CoreLibrary;
using Zalvitec.Shell.Commands;
using Zalvitec.Shell.Interfaces;
using Zalvitec.Shell.Adapters.Inventory;

namespace Zalvitec.ixleVan.Domain.Engine
{
    class NonBatchDifferentialBackupEngine
        : NonBatchIncrementalBackupEngine
    {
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
