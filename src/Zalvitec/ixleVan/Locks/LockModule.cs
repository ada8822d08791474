/*
 * Registers the lock chain with Autofac as single instances: LockService as ILockService,
 * LockFactory built from ILockService and IAdapterFactory, and LockDescriptorFactory from
 * ILockFactory.
 */
using Autofac;
using Zalvitec.Shell.Interfaces;
using Zalvitec.ixleVan.Locks.Implementations;
using Zalvitec.ixleVan.Locks.Interfaces;

namespace Zalvitec.ixleVan.Locks
{
	public class LockModule : Module

	{
		protected override void Load(ContainerBuilder builder)
		{
			builder.Register(ctx => new LockService()).As<ILockService>().SingleInstance();
			builder.Register(ctx => new LockFactory(ctx.Resolve<ILockService>(), ctx.Resolve<IAdapterFactory>())).As<ILockFactory>().SingleInstance();
			builder.Register(ctx => new LockDescriptorFactory(ctx.Resolve<ILockFactory>())).As<ILockDescriptorFactory>().SingleInstance();
		}

	}
}
