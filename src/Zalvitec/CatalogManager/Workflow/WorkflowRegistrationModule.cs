/*
 * Registers the catalog workflow subsystem with an Autofac container: a single shared workflow
 * manager, the workflow, manifest, module and queue factories, and every workflow module. Load
 * stores the builder in a field before calling the Register helpers, and each helper reads that
 * field, so they only work when called from Load. Registering the manifest factory has side
 * effects at registration time. It creates a working directory on disk if it is missing and, on
 * Windows, grants everyone read access to files inside it. Each module is registered as a single
 * instance under its own concrete class.
 */
using System;
using Autofac;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Configuration;

namespace Zalvitec.CatalogManager.Workflow
{
    using Manifest;
    using Modules;
    using Modules.Activate;
    using Modules.Delete;
    using Modules.Save;
    using Workflows;

    public class WorkflowRegistrationModule : Autofac.Module
    {
        /// <summary>
        /// Set by Load and used by every Register helper; it stays null until Load runs.
        /// </summary>
        private ContainerBuilder _builder;

        protected override void Load(ContainerBuilder builder)
        {
            _builder = builder;

            RegisterWorkflowManager();
            RegisterWorkflowFactory();
            RegisterManifestFactory();
            RegisterModuleFactory();
            RegisterQueueFactory();

            RegisterModules();
        }

        private void RegisterWorkflowManager()
        {
            // Singleton, so the three factories are resolved once, when the manager is first
            // resolved, and the constant 500 is passed to its constructor unchanged.
            _builder.Register(ctx => new WorkflowManager(
                ctx.Resolve<IWorkflowFactory>(),
                ctx.Resolve<IManifestFactory>(),
                ctx.Resolve<IQueueFactory>(),
                500)).As<IWorkflowManager>().SingleInstance();
        }

        private void RegisterWorkflowFactory()
        {
            // The factory keeps the component context so it can resolve a module factory each time
            // it builds a workflow.
            _builder.Register(ctx => new WorkflowFactory(ctx.Resolve<IComponentContext>())).As<IWorkflowFactory>().SingleInstance();
        }

        private void RegisterManifestFactory()
        {
            // The fallback applies only when the key is absent (null), not when it is empty; with
            // no setting the path becomes the system temp folder plus "Catalog".
            String workingDirectoryPath = ConfigurationManager.AppSettings["WorkingDirectory"] ??
                Path.Combine(Path.GetTempPath(), "Catalog");
            DirectoryInfo workingDirectory = new DirectoryInfo(workingDirectoryPath);

            // DirectoryInfo.Create also creates any missing parent folders.
            if (!workingDirectory.Exists)
            {
                workingDirectory.Create();
            }

            if (Environment.OSVersion.Platform == PlatformID.Win32NT) // ACLs are Windows'; elsewhere the folder is readable already
            {
                DirectorySecurity security = workingDirectory.GetAccessControl();

                // WorldSid is the built-in "Everyone" group; it is translated to an account name
                // because the rule below is built from that name.
                SecurityIdentifier s = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                NTAccount account = s.Translate(typeof(NTAccount)) as NTAccount;

                // ObjectInherit with InheritOnly makes the rule apply to files created inside the
                // folder but not to the folder itself.
                FileSystemAccessRule rule = new FileSystemAccessRule(account.Value, FileSystemRights.Read, InheritanceFlags.ObjectInherit, PropagationFlags.InheritOnly, AccessControlType.Allow);
            
                security.AddAccessRule(rule);
                // AddAccessRule only changes the in-memory security object; this call writes it
                // back to the directory.
                workingDirectory.SetAccessControl(security);
            }

            // Not a single instance: every resolution creates a new ManifestFactory, but all of
            // them share the same directory captured here.
            _builder.Register(ctx => new ManifestFactory(workingDirectory)).As<IManifestFactory>();
        }

        private void RegisterModuleFactory()
        {
            // Default lifetime, so each resolution yields a new factory over the resolving
            // context.
            _builder.Register(ctx => new ModuleFactory(ctx.Resolve<IComponentContext>())).As<IModuleFactory>();
        }

        private void RegisterQueueFactory()
        {
            _builder.Register(ctx => new QueueFactory(ctx.Resolve<IComponentContext>())).As<IQueueFactory>();
        }

        private void RegisterModules()
        {
            RegisterActivateWorkflowModules();
            RegisterDeleteWorkflowModules();
            RegisterSaveWorkflowModules();
            
            // These modules sit outside the three workflow groups; since each module is registered
            // under a distinct type, the registration order does not affect resolution.
            RegisterModule(ctx => new CreateCatalogModule(ctx.Resolve<DataAccess.IUpsertCatalogData>()));
            RegisterModule(ctx => new DeleteCatalogFileModule());
            RegisterModule(ctx => new GetCatalogIDsModule(ctx.Resolve<DataAccess.IReadCatalogData>()));
            RegisterModule(ctx => new TruncateStageDbModule(ctx.Resolve<DataAccess.IMaintainCatalogData>()));
        }

        private void RegisterSaveWorkflowModules()
        {
            RegisterModule(ctx => new FileFilterModule(ctx.Resolve<DataAccess.IDeleteCatalogData>()));
            RegisterModule(ctx => new GetParentReferenceNumbersModule(ctx.Resolve<DataAccess.IReadCatalogData>()));
            RegisterModule(ctx => new ImportCatalogModule(ctx.Resolve<DataAccess.IUpsertCatalogData>()));
            RegisterModule(ctx => new PathConstructionModule(ctx.Resolve<DataAccess.IUpsertCatalogData>()));
            RegisterModule(ctx => new PathFilterModule(ctx.Resolve<DataAccess.IDeleteCatalogData>()));
            RegisterModule(ctx => new RollbackCatalogModule(ctx.Resolve<DataAccess.IDeleteCatalogData>()));
            RegisterModule(ctx => new RollbackCatalogPathDataModule(ctx.Resolve<DataAccess.IDeleteCatalogData>()));
            RegisterModule(ctx => new RollbackCatalogSearchDataModule(ctx.Resolve<DataAccess.IDeleteCatalogData>()));
            RegisterModule(ctx => new SavePathsModule(ctx.Resolve<DataAccess.IUpsertCatalogData>()));
            RegisterModule(ctx => new SetCatalogIdModule(ctx.Resolve<DataAccess.IUpsertCatalogData>()));
            RegisterModule(ctx => new SizeFilterModule());
            RegisterModule(ctx => new RemoveStageDataDuplicatesModule(ctx.Resolve<DataAccess.IUpsertCatalogData>()));
            RegisterModule(ctx => new FilterCatalogStageModule(ctx.Resolve<DataAccess.IUpsertCatalogData>()));
            RegisterModule(ctx => new UploadCatalogPathDataModule(ctx.Resolve<DataAccess.IUpsertCatalogData>()));
            RegisterModule(ctx => new UploadCatalogSearchDataModule(ctx.Resolve<DataAccess.IUpsertCatalogData>()));
            RegisterModule(ctx => new ValidateSaveManifestModule());
        }

        private void RegisterDeleteWorkflowModules()
        {
            RegisterModule(ctx => new DeleteCatalogDataModule(ctx.Resolve<DataAccess.IDeleteCatalogData>()));
            RegisterModule(ctx => new DeleteCatalogsModule(ctx.Resolve<DataAccess.IDeleteCatalogData>()));
            RegisterModule(ctx => new DeletePathDataModule(ctx.Resolve<DataAccess.IDeleteCatalogData>()));
            RegisterModule(ctx => new ValidateDeleteManifestModule(ctx.Resolve<DataAccess.IReadCatalogData>()));
        }

        private void RegisterActivateWorkflowModules()
        {
            RegisterModule(ctx => new ActivateCatalogsModule(ctx.Resolve<DataAccess.IReadCatalogData>(), ctx.Resolve<DataAccess.IUpsertCatalogData>()));
            RegisterModule(ctx => new ValidateActivateManifestModule(ctx.Resolve<DataAccess.IReadCatalogData>()));
        }

        /// <summary>
        /// ModuleType is inferred from the lambda's return type, so each module is resolvable by
        /// its concrete class; as a single instance it is reused by every step and run that names
        /// it, and any state it keeps carries across runs.
        /// </summary>
        private void RegisterModule<ModuleType>(Func<IComponentContext, ModuleType> registration)
        {
            _builder.Register(registration).SingleInstance();
        }
    }
}
