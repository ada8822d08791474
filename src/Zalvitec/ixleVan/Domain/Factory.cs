/*
 * Base class for the domain factories that turns an Autofac component context into typed
 * dependency properties. Each property calls Resolve on every read and caches nothing, so two
 * reads may return the same or different instances depending on how the type was registered.
 * Derived factories such as the engine factory read these properties inline while building
 * objects, so a dependency is looked up only when something needs it. Resolving a type that has no
 * registration throws from Autofac at the point of the property read.
 */
using Autofac;
using Zalvitec.BET.Interfaces;
using Zalvitec.BET.TargetDevice;
using Zalvitec.Logging;
using Zalvitec.RestoreOS.Interfaces;
using Zalvitec.Shell.Interfaces;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Cataloging;
using Zalvitec.ixleVan.Facade.Interfaces.Common;
using Zalvitec.ixleVan.Facade.Interfaces.Engine;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Interfaces.Scheduling;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Locks.Interfaces;

namespace Zalvitec.ixleVan.Domain
{
	internal abstract class Factory
	{
		#region CTOR

		/// <summary>
		/// Held for the factory's lifetime and used by both Resolve overloads, so every property
		/// depends on it.
		/// </summary>
		private readonly IComponentContext _ctx;

		protected Factory(IComponentContext ctx)
		{
			_ctx = ctx;
		}

		#endregion

		#region Resolvers

		/// <summary>
		/// Resolves only the registration made under the given name, so an unnamed registration of
		/// T does not satisfy it.
		/// </summary>
		protected T Resolve<T>(string name)
		{
			return _ctx.ResolveNamed<T>(name);
		}

		/// <summary>
		/// Resolves the default registration of T; every property below goes through this overload.
		/// </summary>
		protected T Resolve<T>()
		{
			return _ctx.Resolve<T>();
		}

		#endregion

		#region Properties

		#region Core

		protected IBackupPolicy BackupPolicy
		{
			get { return Resolve<IBackupPolicy>(); }
		}

		protected IBackgroundScheduler BackgroundScheduler
		{
			get { return Resolve<IBackgroundScheduler>(); }
		}


		protected Logger SystemLogger
		{
			get { return Resolve<Logger>(); }
		}

		// Other 
		protected IAdapterFactory AdapterFactory
		{
			get { return Resolve<IAdapterFactory>(); }
		}

		protected IDependencyManagers DependencyManagers
		{
			get { return Resolve<IDependencyManagers>(); }
		}

		/// <summary>
		/// Resolves the same IRepositoryService type as RepositoryService further down, so both
		/// properties yield whatever the container gives for that service.
		/// </summary>
		protected IRepositoryService RepositoryServiceFactory
		{
			get { return Resolve<IRepositoryService>(); }
		}

		protected IRestoreOSManager RestoreOSManager
		{
			get { return Resolve<IRestoreOSManager>(); }
		}

		#endregion

		#region DataLayer

		protected IBackupGroupDataManager BackupGroupData
		{
			get { return this.Resolve<IBackupGroupDataManager>(); }
		}

		/// <summary>
		/// Each read resolves again, so code that reads this property twice may get two different
		/// transaction managers unless the container shares one.
		/// </summary>
		protected IDatabaseTransactionManager DBTransactionManager
		{
			get { return this.Resolve<IDatabaseTransactionManager>(); }
		}

		protected IInventorySourceDataManager InventorySourceData
		{
			get { return this.Resolve<IInventorySourceDataManager>(); }
		}

		protected IJobDataManager JobData
		{
			get { return this.Resolve<IJobDataManager>(); }
		}

		protected IRepositoryDataManager RepositoryData
		{
			get { return this.Resolve<IRepositoryDataManager>(); }
		}

		protected IRepositoryFileCleanupDataManager RepositoryFileCleanupData
		{
			get { return this.Resolve<IRepositoryFileCleanupDataManager>(); }
		}

		protected IDiskMountDataManager DiskMountData
		{
			get { return this.Resolve<IDiskMountDataManager>(); }
		}

		protected IDiskMountWatcher DiskMountWatcher
		{
			get { return this.Resolve<IDiskMountWatcher>(); }
		}

		protected ISavePointDataManager SavePointData
		{
			get { return this.Resolve<ISavePointDataManager>(); }
		}

		protected ISavePointVmDataManager SavePointVMData
		{
			get { return this.Resolve<ISavePointVmDataManager>(); }
		}

		protected ITaskDataManager TaskData
		{
			get { return this.Resolve<ITaskDataManager>(); }
		}

		protected ITemplateDataManager TemplateData
		{
			get { return this.Resolve<ITemplateDataManager>(); }
		}


		protected ICatalogDataManager CatalogDataManager
		{
			get { return Resolve<ICatalogDataManager>(); }
		}

		protected ICatalogManager CatalogManager
		{
			get { return Resolve<ICatalogManager>(); }
		}

		#endregion

		#region Engine

		protected IVirtualApplianceDataManager VirtualApplianceDataManager
		{
			get { return Resolve<IVirtualApplianceDataManager>(); }
		}

		/// <summary>
		/// Resolves IEngineFactory through the container, so a factory can reach the engine factory
		/// without holding a reference to it.
		/// </summary>
		protected IEngineFactory EngineFactory
		{
			get { return Resolve<IEngineFactory>(); }
		}

		#endregion

		#region Locks

		/// <summary>
		/// In EngineFactory this reaches the two catalog engines.
		/// </summary>
		protected ILockDescriptorFactory LockDescriptorFactory
		{
			get { return Resolve<ILockDescriptorFactory>(); }
		}

		protected ILockFactory LockFactory
		{
			get { return Resolve<ILockFactory>(); }
		}

		#endregion

		#region Repositories

		protected IRepositoryFactory RepositoryFactory
		{
			get { return Resolve<IRepositoryFactory>(); }
		}

		protected ISavePointFactory SavePointFactory
		{
			get { return Resolve<ISavePointFactory>(); }
		}

		#endregion

		#region Schedule

		protected IScheduleFactory ScheduleFactory
		{
			get { return Resolve<IScheduleFactory>(); }
		}

		#endregion

		#region TargetDevice

		/// <summary>
		/// EngineFactory passes this to every backup engine, the ESX3 restore engine and both
		/// catalog engines.
		/// </summary>
		protected ITargetDeviceFactory TargetDeviceFactory
		{
			get { return Resolve<ITargetDeviceFactory>(); }
		}

		#endregion

		#region TargetPath

		protected ITargetPathFactory TargetPathFactory
		{
			get { return Resolve<ITargetPathFactory>(); }
		}

		#endregion

		#region Services

		protected ILicensingService LicenseService
		{
			get { return Resolve<ILicensingService>(); }
		}

		protected ILockService LockService
		{
			get { return Resolve<ILockService>(); }
		}

		protected IConfigurationOptionsService ConfigurationOptionsService
		{
			get { return Resolve<IConfigurationOptionsService>(); }
		}
		
		protected IRepositoryService RepositoryService
		{
			get { return Resolve<IRepositoryService>(); }
		}

		protected IInventoryService InventoryService
		{
			get { return Resolve<IInventoryService>(); }
		}

		protected IVirtualApplianceService VirtualApplianceService
		{
			get { return Resolve<IVirtualApplianceService>(); }
		}			
			
		protected IInjectionService InjectionService
		{
			get { return Resolve<IInjectionService>(); }
		}

		protected IPhysicalDataService PhysicalDataService
		{
			get { return Resolve<IPhysicalDataService>(); }
		}

		protected IRestoreDiskService RestoreDiskService
		{
			get { return Resolve<IRestoreDiskService>(); }
		}

		#endregion

		#endregion
	}
}
