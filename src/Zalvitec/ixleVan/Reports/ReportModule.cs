/*
 * Registers the reporting services in Autofac as shared single instances. The report service is
 * built from the template factory, the configuration options and the template XML data manager.
 */
using Zalvitec.ixleVan.Reports.ReportQueries;
using Zalvitec.ixleVan.Reports.Implementations;
using Zalvitec.Logging;
using Autofac;
using Zalvitec.ixleVan.Facade.Interfaces.Reports;
using Zalvitec.ixleVan.Facade.Interfaces.Services;
using Zalvitec.ixleVan.Database.DataManager.Interface;

namespace Zalvitec.ixleVan.Reports
{
	public class ReportModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
			builder.Register(ctx => new ReportTemplateFactory())
			       .As<IReportTemplateFactory>()
			       .SingleInstance();

			builder.Register<IReportService>(ctx => new ReportService(ctx.Resolve<IReportTemplateFactory>(), ctx.Resolve<IConfigurationOptionsService>(), ctx.Resolve<IReportTemplateXmlDataManager>()))
				   .OnActivated(e => e.Instance.JobService = e.Context.Resolve<IJobService>())
				   .SingleInstance();
		}
    }
}
