/*
 * Wires the program's data-access layer into an Autofac container: one shared SQL database object,
 * plus a data manager for each area, nearly all as singletons. Each manager's factory pulls the
 * database and any other managers it needs from the container when first resolved, so the order of
 * registrations does not matter. The template manager and the backup, restore and replication
 * template managers depend on each other. Their constructors leave that link out, and an
 * activation handler on each supplies it once the object exists, so no constructor chain loops
 * back on itself.
 */
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Autofac;
using Zalvitec.ixleVan.Database.DataManager.DataManagers;
using Zalvitec.ixleVan.Database.DataAccess;

namespace Zalvitec.ixleVan.Database.DataManager
{
    /// <summary>
    /// Autofac module; its only work is the Load override below, which the container builder runs
    /// when the module is registered.
    /// </summary>
    public class DataManagerModule : Module
    {
        #region Implementation of IModule

        protected override void Load(ContainerBuilder builder)
        {
            // The existing static database object is registered as is, so every factory below that
            // resolves SqlDatabase receives this same instance.
            builder.RegisterInstance(IxlevanDatabase.MainDatabase).As<Zalvitec.DataAccess.SqlDatabase>();

            builder.Register<IRepositoryDataManager>((ctx) => new RepositoryDataManager(ctx.Resolve<Zalvitec.DataAccess.SqlDatabase>())).SingleInstance();
            // The save-point manager is built on top of the repository manager, which is also a
            // singleton, so both share one repository manager.
            builder.Register<ISavePointDataManager>((ctx) => new SavePointDataManager(ctx.Resolve<Zalvitec.DataAccess.SqlDatabase>(), ctx.Resolve<IRepositoryDataManager>())).SingleInstance();
            builder.Register<ICatalogDataManager>((ctx) => new CatalogDataManager(ctx.Resolve<Zalvitec.DataAccess.SqlDatabase>())).SingleInstance();
            builder.Register<IVirtualApplianceDataManager>((ctx) => new VirtualApplianceDataManager(ctx.Resolve<Zalvitec.DataAccess.SqlDatabase>())).SingleInstance();
            builder.Register<ISavePointVmDataManager>((ctx) => new SavePointVmDataManager(ctx.Resolve<Zalvitec.DataAccess.SqlDatabase>())).SingleInstance();
            builder.Register<IInventorySourceDataManager>((ctx) => new InventorySourceDataManager(ctx.Resolve<Zalvitec.DataAccess.SqlDatabase>())).SingleInstance();
            // Registered without a service type first so the activation handler sees the concrete
            // TemplateDataManager and can call ResolveCircularDependencies; it is exposed as
            // ITemplateDataManager at the end of the chain.
            builder.Register((ctx) => 
                    {
                        return new TemplateDataManager(ctx.Resolve<Zalvitec.DataAccess.SqlDatabase>(), ctx.Resolve<ISavePointDataManager>());
                    }
                )
                .OnActivated((e) =>
                    {
                        // Runs after construction, so the template manager already exists when the
                        // backup, restore and replication template managers are resolved here;
                        // each of those in turn resolves ITemplateDataManager from its own
                        // activation handler.
                        e.Instance.ResolveCircularDependencies(e.Context.Resolve<IBackupTemplateDataManager>(),
                                                               e.Context.Resolve<IRestoreTemplateDataManager>(),
                                                               e.Context.Resolve<IReplicationTemplateDataManager>());
                    })
                .As<ITemplateDataManager>().SingleInstance();

            // The job manager takes the task manager and also the backup and restore task managers
            // directly; these dependencies run one way only, so plain constructor injection works.
            builder.Register<IJobDataManager>((ctx) => new JobDataManager(ctx.Resolve<Zalvitec.DataAccess.SqlDatabase>(), ctx.Resolve<ITaskDataManager>(), ctx.Resolve<IBackupTaskDataManager>(), ctx.Resolve<IRestoreTaskDataManager>())).SingleInstance();
            builder.Register<ITaskDataManager>((ctx) => new TaskDataManager(ctx.Resolve<Zalvitec.DataAccess.SqlDatabase>(), ctx.Resolve<IBackupTaskDataManager>(), ctx.Resolve<IRestoreTaskDataManager>(), ctx.Resolve<IReplicationTaskDataManager>())).SingleInstance();
            builder.Register<IConfigurationOptionDataManager>((ctx) => new ConfigurationOptionDataManager(ctx.Resolve<Zalvitec.DataAccess.SqlDatabase>())).SingleInstance();
            builder.Register<ITransportTypeDataManager>((ctx) => new TransportTypeDataManager(ctx.Resolve<Zalvitec.DataAccess.SqlDatabase>())).SingleInstance();
            builder.Register<ITemplateTransportDataManager>((ctx) => new TemplateTransportDataManager(ctx.Resolve<Zalvitec.DataAccess.SqlDatabase>())).SingleInstance();
            builder.Register<IEmailAddressDataManager>((ctx) => new EmailAddressDataManager(ctx.Resolve<Zalvitec.DataAccess.SqlDatabase>())).SingleInstance();
            builder.Register<IJobSearchTemplateDataManager>((ctx) => new JobSearchTemplateDataManager(ctx.Resolve<Zalvitec.DataAccess.SqlDatabase>())).SingleInstance();
            // This registration has no SingleInstance call, so it keeps Autofac's default lifetime
            // and each resolution builds a new LicenseDataManager.
            builder.Register<ILicenseDataManager>((ctx) => new LicenseDataManager(ctx.Resolve<Zalvitec.DataAccess.SqlDatabase>()));
            builder.Register<IRepositoryFileCleanupDataManager>((ctx) => new RepositoryFileCleanupDataManager(ctx.Resolve<Zalvitec.DataAccess.SqlDatabase>())).SingleInstance();
            builder.Register<IDiskMountDataManager>((ctx) => new DiskMountDataManager(ctx.Resolve<Zalvitec.DataAccess.SqlDatabase>())).SingleInstance();
            builder.Register<ITaskVmDataManager>((ctx) => new TaskVmDataManager(ctx.Resolve<Zalvitec.DataAccess.SqlDatabase>())).SingleInstance();
            builder.Register<IReportTemplateXmlDataManager>((ctx) => new ReportTemplateXmlDataManager(ctx.Resolve<Zalvitec.DataAccess.SqlDatabase>())).SingleInstance();
            // The transaction manager gets the same database object as the data managers.
            builder.Register<IDatabaseTransactionManager>((ctx) => new DatabaseTransactionManager(ctx.Resolve<Zalvitec.DataAccess.SqlDatabase>())).SingleInstance();
            builder.Register<IBackupGroupDataManager>((ctx) => new BackupGroupDataManager(ctx.Resolve<Zalvitec.DataAccess.SqlDatabase>())).SingleInstance();
            builder.Register<IBackupTaskDataManager>((ctx) => new BackupTaskDataManager(ctx.Resolve<Zalvitec.DataAccess.SqlDatabase>(), ctx.Resolve<IRepositoryDataManager>(), ctx.Resolve<IInventorySourceDataManager>())).SingleInstance();
            // The restore task manager takes the inventory source, repository and save-point
            // managers, none of which depend back on it.
            builder.Register<IRestoreTaskDataManager>((ctx) => new RestoreTaskDataManager(ctx.Resolve<Zalvitec.DataAccess.SqlDatabase>(), ctx.Resolve<IInventorySourceDataManager>(), ctx.Resolve<IRepositoryDataManager>(), ctx.Resolve<ISavePointDataManager>())).SingleInstance();

            // The constructor leaves out the template manager; the activation handler hands it
            // over afterwards, closing the cycle started at the template manager's own
            // registration.
            builder.Register(ctx => new RestoreTemplateDataManager(ctx.Resolve<Zalvitec.DataAccess.SqlDatabase>(), ctx.Resolve<IInventorySourceDataManager>(), ctx.Resolve<IRepositoryDataManager>()))
                .OnActivated(e => e.Instance.ResolveCircularDependencies(e.Context.Resolve<ITemplateDataManager>()))
                .As<IRestoreTemplateDataManager>().SingleInstance();

            // Same pattern as the restore template manager: built from the database alone, then
            // linked to the template manager on activation.
            builder.Register((ctx) => new BackupTemplateDataManager(ctx.Resolve<Zalvitec.DataAccess.SqlDatabase>()))
                .OnActivated(e => e.Instance.ResolveCircularDependencies(e.Context.Resolve<ITemplateDataManager>()))
                .As<IBackupTemplateDataManager>().SingleInstance();

            // Also resolved by the task manager's factory.
            builder.Register<IReplicationTaskDataManager>((ctx) => new ReplicationTaskDataManager(ctx.Resolve<Zalvitec.DataAccess.SqlDatabase>())).SingleInstance();

            // The third template manager in the cycle, linked to the template manager on
            // activation like the backup and restore ones.
            builder.Register((ctx) => new ReplicationTemplateDataManager(ctx.Resolve<Zalvitec.DataAccess.SqlDatabase>()))
                .OnActivated(e => e.Instance.ResolveCircularDependencies(e.Context.Resolve<ITemplateDataManager>()))
                .As<IReplicationTemplateDataManager>().SingleInstance();
        }

        #endregion
    }
}
