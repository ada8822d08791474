using Autofac;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Domain.Jobs;
using Zalvitec.ixleVan.Domain.Monitoring;
using Zalvitec.ixleVan.Domain.ResourceManager;
using Zalvitec.ixleVan.Domain.VirtualMachines;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Locks.Interfaces;

namespace Zalvitec.ixleVan.Domain
{
    /// <summary>
    /// The domain's registrations: its entity factories, the task scheduler with the resource manager that starts
    /// the tasks, the backup policy, the disk mount watcher, the backup group cache and the monitors.
    /// </summary>
    public class DomainModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterModule(new FactoriesModule());

            builder.Register(ctx =>
                {
                    var resourceManager = new ResourceManager.ResourceManager(new RunningTasks(ctx.Resolve<ILockService>()), ctx.Resolve<ILockService>(), ctx.Resolve<ILockFactory>());
                    var scheduler = new BackgroundJobTaskScheduler { ResourceManager = resourceManager };
                    resourceManager.ResolveCircularDependencies(scheduler);
                    return scheduler;
                })
                .As<IBackgroundScheduler>()
                .SingleInstance();

            builder.Register(ctx => new BackupPolicyBE(ctx.Resolve<IJobFactory>()))
                .As<IBackupPolicy>()
                .SingleInstance();

            builder.Register(ctx => new DiskMountWatcher())
                .As<IDiskMountWatcher>()
                .SingleInstance();

            builder.Register(ctx => new BackupGroupCache(ctx.Resolve<IBackupGroupFactory>()))
                .As<IBackupGroupCache>()
                .SingleInstance();

            builder.Register(ctx => new DatastoreMonitoring(ctx.Resolve<IConnectionService>(), ctx.Resolve<IInventoryService>()))
                .As<IDatastoreMonitor>()
                .SingleInstance();

            builder.Register(ctx => new VirtualApplianceMonitoring(ctx.Resolve<IVirtualApplianceDataManager>(), ctx.Resolve<IInventoryService>()))
                .As<IVirtualApplianceMonitor>()
                .SingleInstance();

            builder.Register<ParavirtualizationSupport.PvSupportFactoryMethod>(ctx => virtualMachine => new ParavirtualizationSupport(virtualMachine))
                .SingleInstance();
        }
    }
}
