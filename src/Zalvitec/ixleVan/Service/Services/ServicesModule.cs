/*
 * Autofac module that registers the facade services of the service layer, each built by a lambda
 * that resolves its constructor arguments from the container. Each service registered here is a
 * single instance, so all consumers share one object per service interface; the catalog factory
 * and the consumable catalog manager are the exceptions and get a new object on each resolve.
 * Autofac runs these lambdas only when a service is resolved, so a registration may depend on one
 * made later in Load or elsewhere, but every resolved type must be registered somewhere by then.
 * Services feed each other: licensing and physical data back the connection service, which with
 * them backs inventory, which in turn backs jobs and the virtual appliance service.
 */
using Autofac;
using Zalvitec.BET.Interfaces;
using Zalvitec.CatalogManager.Consumable;
using Zalvitec.Shell.Interfaces;
using Zalvitec.RestoreOS.Interfaces;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.Connection;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Cataloging;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Licensing;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Service.Services.Diagnostics;

namespace Zalvitec.ixleVan.Service.Services
{
    public class ServicesModule : Module
    {
        /// <summary>
        /// The order of these calls does not set construction order; DiagnosticsService, for
        /// instance, resolves IGathererFactory, which is registered after it in the same method.
        /// Order would matter only if two calls registered the same interface, where the later
        /// registration wins by default in Autofac.
        /// </summary>
        protected override void Load(ContainerBuilder builder)
        {
            RegisterConfigurationOptionsService(builder);
            RegisterConnectionService(builder);
            RegisterInventoryService(builder);
            RegisterCatalogService(builder);
            RegisterRepositoryService(builder);
            RegisterJobService(builder);
            RegisterLicenseService(builder);
            RegisterLinuxFLRService(builder);
            RegisterVirtualApplianceService(builder);
            RegisterInjectionService(builder);
            RegisterPhysicalDataService(builder);
            RegisterRestoreDiskService(builder);
            RegisterDiagnosticsService(builder);
        }

        #region ConfigurationOptionsService



        /// <summary>
        /// ConfigurationOptionsService is built from three data managers only; jobs, virtual
        /// appliances and the diagnostics gatherer factory all receive this same instance.
        /// </summary>
        private static void RegisterConfigurationOptionsService(ContainerBuilder builder)
        {
            builder.Register(ctx =>
                             new ConfigurationOptionsService(
                                 ctx.Resolve<IConfigurationOptionDataManager>(),
                                 ctx.Resolve<IEmailAddressDataManager>(),
                                 ctx.Resolve<ITransportTypeDataManager>()))
                .As<IConfigurationOptionsService>()
                .SingleInstance();
        }

        #endregion

        #region ConnectionService

        /// <summary>
        /// Resolving ConnectionService first builds the ILicensingService and IPhysicalDataService
        /// singletons if they do not exist yet.
        /// </summary>
        private static void RegisterConnectionService(ContainerBuilder builder)
        {
            builder.Register(ctx =>
                             new ConnectionService(
                                 ctx.Resolve<IClientManager>(),
                                 ctx.Resolve<ILicensingService>(),
                                 ctx.Resolve<IConnectionFactory>(),
                                 ctx.Resolve<IAdapterFactory>(),
                                 ctx.Resolve<IPhysicalDataService>()))
                .As<IConnectionService>()
                .SingleInstance();
        }
        #endregion

        #region InventoryService

        /// <summary>
        /// InventoryService takes IConnectionService plus the licensing and physical data services
        /// that the connection service also holds, so both end up sharing the same instances.
        /// </summary>
        private static void RegisterInventoryService(ContainerBuilder builder)
        {
            builder.Register(ctx =>
                             new InventoryService(
                                 ctx.Resolve<IClientManager>(),
                                 ctx.Resolve<IConnectionService>(),
                                 ctx.Resolve<ILicensingService>(),
                                 ctx.Resolve<IPhysicalDataService>()))
                .As<IInventoryService>()
                .SingleInstance();
        }
        #endregion

        #region RepositoryService

        private static void RegisterRepositoryService(ContainerBuilder builder)
        {
            // The catalog manager here is named by its full Facade.Interfaces.Cataloging path
            // because the using block also imports Zalvitec.CatalogManager.Consumable, which has
            // its own ICatalogManager; the short name would be ambiguous.
            builder.Register(ctx =>
                             new RepositoryService(
                                 ctx.Resolve<IClientManager>(),
                                 ctx.Resolve<IRepositoryFactory>(),
                                 ctx.Resolve<ISavePointFactory>(),
                                 ctx.Resolve<IAdapterFactory>(),
                                 ctx.Resolve<IRepositoryDataManager>(),
                                 ctx.Resolve<IDatabaseTransactionManager>(),
                                 ctx.Resolve<IRepositoryFileCleanupDataManager>(),
                                 ctx.Resolve<Zalvitec.ixleVan.Facade.Interfaces.Cataloging.ICatalogManager>(),
                                 ctx.Resolve<ILicensingService>()))
                .As<IRepositoryService>()
                .SingleInstance();
        }
        #endregion

        #region JobService
        /// <summary>
        /// Arguments are matched to the JobService constructor by position, so any change to that
        /// constructor needs the same change in this list; swapping two parameters of the same type
        /// would still compile.
        /// </summary>
        private static void RegisterJobService(ContainerBuilder builder)
        {
            builder.Register(ctx =>
                             new JobService(
                                 ctx.Resolve<IClientManager>(),
                                 ctx.Resolve<IJobFactory>(),
                                 ctx.Resolve<IBackgroundScheduler>(),
                                 ctx.Resolve<IBackupGroupCache>(),
                                 ctx.Resolve<IBackupGroupFactory>(),
                                 ctx.Resolve<IInventoryService>(),
                                 ctx.Resolve<IConfigurationOptionsService>(),
                                 ctx.Resolve<ITaskDataManager>(),
                                 ctx.Resolve<IBackupGroupDataManager>(),
                                 ctx.Resolve<IJobDataManager>(),
                                 ctx.Resolve<ITaskVmDataManager>(),
                                 ctx.Resolve<ITemplateDataManager>(),
                                 ctx.Resolve<IJobSearchTemplateDataManager>(),
                                 ctx.Resolve<IDiskMountDataManager>(),
                                 ctx.Resolve<IAdapterFactory>(),
                                 ctx.Resolve<IDiskMountWatcher>(),
                                 ctx.Resolve<ITemplateTransportDataManager>(),
                                 ctx.Resolve<IVirtualApplianceDataManager>()))
                .As<IJobService>()
                .SingleInstance();
        }
        #endregion

        #region LicensingService

        /// <summary>
        /// Licensing depends only on the client manager, the license factory and the license data
        /// manager, none of the services in this module, yet connection, inventory, repository,
        /// Linux FLR and the gatherer factory all resolve it.
        /// </summary>
        private static void RegisterLicenseService(ContainerBuilder builder)
        {
            builder.Register(ctx =>
                             new LicensingService(
                                 ctx.Resolve<IClientManager>(),
                                 ctx.Resolve<ILicenseFactory>(),
                                 ctx.Resolve<ILicenseDataManager>()))
                .As<ILicensingService>()
                .SingleInstance();
        }
        #endregion

        #region CatalogService
        /// <summary>
        /// Three registrations chain together: ClientFactory serves as ICatalogManagerFactory, its
        /// CreateCatalogService supplies the consumable ICatalogManager, and CatalogService
        /// consumes that. The first two lack SingleInstance, so Autofac's default gives a new
        /// factory and a new catalog manager on every resolve, while the singleton CatalogService
        /// keeps the one it received when first built.
        /// </summary>
        private static void RegisterCatalogService(ContainerBuilder builder)
        {
            builder.Register(ctx => new ClientFactory(ctx.Resolve<IAdapterFactory>()))
                .As<ICatalogManagerFactory>();

            builder.Register(ctx => ctx.Resolve<ICatalogManagerFactory>().CreateCatalogService())
                .As<Zalvitec.CatalogManager.Consumable.ICatalogManager>();

            builder.Register(ctx =>
                             new CatalogService(
                                 ctx.Resolve<Zalvitec.CatalogManager.Consumable.ICatalogManager>(), 
                                 ctx.Resolve<ICatalogDataManager>()))
                .As<ICatalogService>()
                .SingleInstance();
        }
        #endregion

        #region VirtualApplianceService

        /// <summary>
        /// Pulls in inventory and configuration options as well as two monitors; LinuxFLRService
        /// later depends on this singleton.
        /// </summary>
        private static void RegisterVirtualApplianceService(ContainerBuilder builder)
        {
            builder.Register(ctx =>
                             new VirtualApplianceService(
                                 ctx.Resolve<IVirtualApplianceDataManager>(),
                                 ctx.Resolve<IInventoryService>(),
                                 ctx.Resolve<IConfigurationOptionsService>(),
                                 ctx.Resolve<IClientManager>(),
                                 ctx.Resolve<IVirtualApplianceMonitor>(),
                                 ctx.Resolve<IDatastoreMonitor>(),
                                 ctx.Resolve<IDependencyManagers>()))
                .As<IVirtualApplianceService>()
                .SingleInstance();
        }
        #endregion

        #region PhysicalDataService

        private static void RegisterPhysicalDataService(ContainerBuilder builder)
        {
            // Shares the one IInjectionService instance with RestoreDiskService.
            builder.Register(ctx => new PhysicalDataService(
                                        ctx.Resolve<IInjectionService>(), 
                                        ctx.Resolve<IDependencyManagers>()))
                .As<IPhysicalDataService>()
                .SingleInstance();
        }
        #endregion

        #region RestoreDiskService

        /// <summary>
        /// RestoreDiskService also implements IRestoreDiskProvider and IService, but only
        /// IRestoreDiskService is exposed here, so resolving either of the other interfaces does
        /// not reach this instance.
        /// </summary>
        private static void RegisterRestoreDiskService(ContainerBuilder builder)
        {
            builder.Register(ctx => new RestoreDiskService(
                                        ctx.Resolve<IInjectionService>(), 
                                        ctx.Resolve<IDependencyManagers>(), 
                                        ctx.Resolve<IRestoreOSManager>()))
                .As<IRestoreDiskService>()
                .SingleInstance();
        }
        #endregion

        #region InjectionService

        private static void RegisterInjectionService(ContainerBuilder builder)
        {
            // Built from IAdapterFactory alone; one instance backs both the physical data and
            // restore disk services.
            builder.Register(ctx => new InjectionService(
                                        ctx.Resolve<IAdapterFactory>()))
                .As<IInjectionService>()
                .SingleInstance();
        }
        #endregion

        #region LinuxFLRService

        private static void RegisterLinuxFLRService(ContainerBuilder builder)
        {
            // LinuxFLRService sits at the top of a chain: it needs the repository and virtual
            // appliance services, which themselves resolve licensing, inventory and configuration
            // services.
            builder.Register(ctx => new LinuxFLRService(
                                        ctx.Resolve<IRepositoryService>(), 
                                        ctx.Resolve<IVirtualApplianceService>(), 
                                        ctx.Resolve<IAdapterFactory>(), 
                                        ctx.Resolve<IDependencyManagers>(),
                                        ctx.Resolve<ILicensingService>(), 
                                        ctx.Resolve<IClientManager>()))
                .As<ILinuxFLRService>()
                .SingleInstance();
        }
        #endregion

        #region DiagnosticsService

        private static void RegisterDiagnosticsService(ContainerBuilder builder)
        {
            // DiagnosticsService resolves IGathererFactory, registered just below; the gatherer
            // factory takes seven services from this module, so resolving diagnostics first builds
            // any of them not yet created.
            builder.Register(ctx => new DiagnosticsService(
                                        ctx.Resolve<IClientManager>(), 
                                        ctx.Resolve<IGathererFactory>()))
                .As<IDiagnosticsService>()
                .SingleInstance();

            builder.Register(ctx => new GathererFactory(
                                        ctx.Resolve<ILicensingService>(), 
                                        ctx.Resolve<IInventoryService>(), 
                                        ctx.Resolve<IConnectionService>(), 
                                        ctx.Resolve<IRepositoryService>(), 
                                        ctx.Resolve<IJobService>(), 
                                        ctx.Resolve<IConfigurationOptionsService>(), 
                                        ctx.Resolve<IVirtualApplianceService>()))
                .As<IGathererFactory>()
                .SingleInstance();
        }
        #endregion
    }
}
