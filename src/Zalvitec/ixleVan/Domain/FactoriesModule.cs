/*
 * Registers ten factory implementations with the Autofac container, each exposed only under its
 * interface and created once per container through SingleInstance. Each lambda runs when its
 * factory is first resolved, and factories that need further services receive an IComponentContext
 * or a data manager resolved at that moment. Because every lambda resolves its dependencies
 * lazily, no registration depends on the order of the others.
 */
using Autofac;
using Zalvitec.BET.TargetDevice;
using Zalvitec.ixleVan.Domain.Common.TargetPath;
using Zalvitec.ixleVan.Domain.Connection;
using Zalvitec.ixleVan.Domain.Engine;
using Zalvitec.ixleVan.Domain.Jobs;
using Zalvitec.ixleVan.Domain.Licensing;
using Zalvitec.ixleVan.Domain.Repositories;
using Zalvitec.ixleVan.Domain.Scheduling;
using Zalvitec.ixleVan.Facade.Interfaces.Common;
using Zalvitec.ixleVan.Facade.Interfaces.Engine;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Licensing;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Interfaces.Scheduling;

namespace Zalvitec.ixleVan.Domain
{
    internal class FactoriesModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // register Entity factories

            builder.Register(ctx => new LicenseFactory(ctx.Resolve<IComponentContext>()))
                .As<ILicenseFactory>()
                .SingleInstance();    

            // ConnectionFactory receives the inventory source data manager itself rather than a
            // context, so that dependency is fixed once, when the singleton is built.
            builder.Register(ctx => new ConnectionFactory(ctx.Resolve<Database.DataManager.Interface.IInventorySourceDataManager>()))
                .As<Facade.Connection.IConnectionFactory>()
                .SingleInstance();

            builder.Register(ctx => new TargetPathFactory())
                .As<ITargetPathFactory>()
                .SingleInstance();

            builder.Register(ctx => new TargetDeviceFactory())
                .As<ITargetDeviceFactory>()
                .SingleInstance();

            builder.Register(ctx => new RepositoryFactory(ctx.Resolve<IComponentContext>()))
                .As<IRepositoryFactory>()
                .SingleInstance();

            builder.Register(ctx => new SavePointFactory(ctx.Resolve<IComponentContext>()))
                .As<ISavePointFactory>()
                .SingleInstance();

            builder.Register(ctx => new EngineFactory(ctx.Resolve<IComponentContext>()))
                .As<IEngineFactory>().SingleInstance();
            
            builder.Register(ctx => new JobFactory(ctx.Resolve<IComponentContext>()))
                .As<IJobFactory>()
            .SingleInstance();

            builder.Register(ctx => new ScheduleFactory())
                .As<IScheduleFactory>()
                .SingleInstance();

            builder.Register(ctx => new BackupGroupFactory(ctx.Resolve<IComponentContext>()))
                .As<Facade.Jobs.IBackupGroupFactory>()
                .SingleInstance();
        }
    }
}
