/*
 * Registers the catalog service with Autofac, so ICatalogManager resolves to one shared
 * CatalogService built from the container's workflow manager, manifest factory and catalog data
 * reader.
 */
using Autofac;
using Zalvitec.CatalogManager.CoreLibrary;
using Zalvitec.CatalogManager.DataAccess;
using Zalvitec.CatalogManager.Workflow;
using Zalvitec.CatalogManager.Workflow.Manifest;

namespace Zalvitec.CatalogManager.WCF.Library
{
	public class ServiceRegistrationModule : Module
	{
		protected override void Load(ContainerBuilder builder)
		{
            // SingleInstance hands every resolve the same object, which fits the service's
            // InstanceContextMode.Single behavior.
            builder.Register(ctx => new CatalogService(ctx.Resolve<IWorkflowManager>(), ctx.Resolve<IManifestFactory>(), ctx.Resolve<IReadCatalogData>()))
				.As<ICatalogManager>().SingleInstance();
		}
	}
}
