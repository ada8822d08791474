/*
 * Autofac module that registers RestoreOSManager as the single shared IRestoreOSManager, built
 * from the container's IDependencyManagers when it is first resolved.
 */
using Autofac;
using Autofac.Builder;
using Zalvitec.BET.Interfaces;
using Zalvitec.RestoreOS;
using Zalvitec.RestoreOS.Interfaces;

namespace Zalvitec
{
    public class ZalvitecModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.Register(ctx => new RestoreOSManager(ctx.Resolve<IDependencyManagers>()))
                .As<IRestoreOSManager>()
                .SingleInstance();
        }

    }



}
