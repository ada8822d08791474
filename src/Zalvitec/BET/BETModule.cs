/*
 * Registers three Autofac singletons: a dependency manager factory, the dependency managers built
 * from it, and the BET adapter factory built from those. As a result, every resolved
 * IAdapterFactory shares one set of managers.
 */
using Autofac;
using Autofac.Core;
using Zalvitec.BET.DependencyManagement;
using Zalvitec.BET.Interfaces;
using Zalvitec.Shell.Interfaces;

namespace Zalvitec.BET
{
    public class BETModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.Register(ctx => new DependencyManagerFactory()).As<IDependencyManagerFactory>().SingleInstance();
            builder.Register(
                ctx => new DependencyManagers(ctx.Resolve<IDependencyManagerFactory>())).As<IDependencyManagers>().SingleInstance();
            builder.Register(
                ctx => new BETAdapterFactory(ctx.Resolve<IDependencyManagers>())).As<IAdapterFactory>().SingleInstance();
        }
    }
}
