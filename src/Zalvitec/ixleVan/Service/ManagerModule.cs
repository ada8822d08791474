/*
 * Builds the application's Autofac container and hands out the two host objects, the Windows
 * service and the debug window, both wrapped around one ManagerController. The constructor
 * registers this module together with the data, domain, report, lock, services and other modules,
 * then builds the container. Building calls Load, which adds the logger, the managers, the shared
 * ManagerAggregate, the controller and a keyed job cache. Managers are single instances over
 * service interfaces that the other modules supply, so each manager is built once, on its first
 * resolve. Both Get methods rely on the container the constructor built.
 */
using Autofac;
using Autofac.Core;
using Zalvitec.BET;
using Zalvitec.Logging;
using Zalvitec.ixleVan.Database.DataManager;
using Zalvitec.ixleVan.Domain;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Cataloging;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Locks;
using Zalvitec.ixleVan.Reports;
using Zalvitec.ixleVan.Service.Managers;
using Zalvitec.ixleVan.Service.Managers.Interfaces;
using Zalvitec.ixleVan.Service.Services;
using Microsoft.Practices.EnterpriseLibrary.Caching;
using Zalvitec.ixleVan.Locks.Interfaces;

namespace Zalvitec.ixleVan.Service
{
    internal class ManagerModule : Module
    {
        #region Fields
        /// <summary>
        /// Set once by Initialize, and every resolve in this class goes through it, so both host
        /// objects from one instance share its single ManagerController.
        /// </summary>
        private IContainer _container;
        #endregion

        #region Constructors
        public ManagerModule()
        {
            // Because the container is built here, constructing the module is enough to make both
            // Get methods usable; Startup creates one instance per process.
            Initialize();
        }
        #endregion

        #region Module Overrides
        protected override void Load(ContainerBuilder builder)
        {
            RegisterLogger(builder);
            RegisterManagers(builder);
        }
        #endregion

        /// <summary>
        /// Resolves the singleton controller and wraps it in the debug window; startDelayed passes
        /// straight through to Debugger.
        /// </summary>
        public Debugger GetDebuggerApp(bool startDelayed)
        {
            return new Debugger(startDelayed, _container.Resolve<ManagerController>());
        }

        /// <summary>
        /// Returns the same controller that GetDebuggerApp would return if both were called on one
        /// instance.
        /// </summary>
        public ixleVanService GetWindowsService()
        {
            return new ixleVanService(_container.Resolve<ManagerController>());
        }

        #region Methods
        void Initialize()
        {
            ContainerBuilder builder = new ContainerBuilder();
            // Registering this module makes Build call Load, so the logger and manager
            // registrations sit in the same container as the services they depend on.
            builder.RegisterModule(this);
            builder.RegisterModule(new DataManagerModule());
            builder.RegisterModule(new DomainModule());
            builder.RegisterModule(new ReportModule());
            builder.RegisterModule(new LockModule());
            builder.RegisterModule(new ServicesModule());
            builder.RegisterModule(new BETModule());
            builder.RegisterModule(new ZalvitecModule());

            _container = builder.Build();
        }

        static void RegisterLogger(ContainerBuilder builder)
        {
            // Registers the process-wide logger object that Startup configures, so the controller
            // resolves that same instance.
            builder.RegisterInstance(Logger.Get());
        }

        static void RegisterManagers(ContainerBuilder builder)
        {
            // This order does not control construction: the lambdas run only when something
            // resolves the service, so a manager can be registered before or after the services it
            // needs.
            RegisterConfigurationOptionManager(builder);
            RegisterConnectionManager(builder);
            RegisterCatalogManager(builder);
            RegisterRepositoryManager(builder);
            RegisterInventoryManager(builder);
            RegisterJobManager(builder);
            RegisterLicensingManager(builder);
            RegisterLockManager(builder);
            RegisterReportManager(builder);
            RegisterClientManager(builder);
            RegisterLinuxFLRManager(builder);
            RegisterVirtualApplianceManager(builder);
            RegisterDiagnosticsManager(builder);
            RegisterRestoreDiskManager(builder);
            RegisterPhysicalDataManager(builder);
            RegisterLegacyRestoreManager(builder);

            // A single instance of the aggregate is created and reference shared with the controller
            builder.Register(ctx =>
                new ManagerAggregate(ctx.Resolve<IComponentContext>())).
                As<IManagerAggregate>().SingleInstance();

            RegisterManagerController(builder);
        }

        static void RegisterConfigurationOptionManager(ContainerBuilder builder)
        {
            // Each Register helper below follows one pattern: a lambda resolves one service
            // interface, passes it to the manager's constructor, and exposes the manager only
            // through its interface, as a single instance.
            builder.Register(ctx =>
                new ConfigurationOptionsManager(ctx.Resolve<IConfigurationOptionsService>())).
                As<IConfigurationOptionsManager>().SingleInstance();
        }

        static void RegisterConnectionManager(ContainerBuilder builder)
        {
            builder.Register(ctx =>
                new ConnectionManager(ctx.Resolve<IConnectionService>())).
                As<IConnectionManager>().SingleInstance();
        }

        static void RegisterRepositoryManager(ContainerBuilder builder)
        {
            builder.Register(ctx =>
                new RepositoryManager(ctx.Resolve<IRepositoryService>()))
                .As<IRepositoryManager>().SingleInstance();
        }

        static void RegisterInventoryManager(ContainerBuilder builder)
        {
            builder.Register(ctx =>
                new InventoryManager(ctx.Resolve<IInventoryService>())).
                As<IInventoryManager>().SingleInstance();
        }

        static void RegisterVirtualApplianceManager(ContainerBuilder builder)
        {
            builder.Register(ctx =>
                new VirtualApplianceManager(ctx.Resolve<IVirtualApplianceService>()))
                .As<IVirtualApplianceManager>().SingleInstance();
        }

        static void RegisterRestoreDiskManager(ContainerBuilder builder)
        {
            builder.Register(ctx =>
                new RestoreDiskManager(ctx.Resolve<IRestoreDiskService>()))
                .As<IRestoreDiskManager>().SingleInstance();
        }

        static void RegisterPhysicalDataManager(ContainerBuilder builder)
        {
            builder.Register(ctx =>
                new PhysicalDataManager(ctx.Resolve<IPhysicalDataService>()))
                .As<IPhysicalDataManager>().SingleInstance();
        }

        static void RegisterLegacyRestoreManager(ContainerBuilder builder)
        {
            // Unlike the other managers, this one depends on a repository factory from the
            // Repositories namespace, named here in full.
            builder.Register(ctx =>
                new LegacyRestoreManager(ctx.Resolve<Zalvitec.ixleVan.Facade.Interfaces.Repositories.IRepositoryFactory>()))
                .As<ILegacyRestoreManager>().SingleInstance();
        }

        static void RegisterManagerController(ContainerBuilder builder)
        {
            // Registered under its concrete type only, which is the type both Get methods resolve.
            builder.Register(ctx =>
                new ManagerController(ctx.Resolve<Logger>(), ctx.Resolve<IManagerAggregate>())).SingleInstance();

            // Mark as a singleton since CVJ is only a local in memory cache.  No sense in creating a provider and holding multiple copies
            builder.Register(ctx => CacheFactory.GetCacheManager("//JobManagerCache")).As(new KeyedService("//JobManagerCache", typeof(CacheManager))).SingleInstance();
        }

        static void RegisterJobManager(ContainerBuilder builder)
        {
            builder.Register(ctx =>
                new JobManager(ctx.Resolve<IJobService>())).
                As<IJobManager>().SingleInstance();
        }

        static void RegisterLicensingManager(ContainerBuilder builder)
        {
            builder.Register(ctx =>
                new LicensingManager(ctx.Resolve<ILicensingService>())).
                As<ILicensingManager>().SingleInstance();
        }

        static void RegisterLockManager(ContainerBuilder builder)
        {
            builder.Register(ctx =>
                new LockManager(ctx.Resolve<ILockService>())).
                As<ILockManager>().SingleInstance();
        }

        static void RegisterReportManager(ContainerBuilder builder)
        {
            builder.Register(ctx =>
                new ReportManager(ctx.Resolve<IReportService>())).
                As<IReportManager>().SingleInstance();
        }

        static void RegisterCatalogManager(ContainerBuilder builder)
        {
            builder.Register(ctx =>
                new Managers.CatalogManager(ctx.Resolve<ICatalogService>()))
               .As<ICatalogManager>().SingleInstance();
        }

        static void RegisterClientManager(ContainerBuilder builder)
        {
            // The only manager here built with no constructor dependencies.
            builder.Register(ctx =>
                new ClientManager()).As<IClientManager>().SingleInstance();
        }

        static void RegisterLinuxFLRManager(ContainerBuilder builder)
        {
            builder.Register(ctx =>
                new LinuxFLRManager(ctx.Resolve<ILinuxFLRService>())).
                As<ILinuxFLRManager>().SingleInstance();
        }

        static void RegisterDiagnosticsManager(ContainerBuilder builder)
        {
            builder.Register(ctx =>
                new DiagnosticsManager(ctx.Resolve<IDiagnosticsService>())).
                As<IDiagnosticsManager>().SingleInstance();
        }

        #endregion
    }
}
