/*
 * Creates the remoted proxy objects for each client-side service interface and returns a new proxy
 * on every call. Its constructor touches the RemotedProxyBase singleton first, which starts the
 * remoting ServiceManager before any proxy is handed out. The creator methods share no state with
 * one another.
 */
using Zalvitec.ixleVan.Client.Common.ServiceInterfaces;
using Zalvitec.ixleVan.Client.Service;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Providers;
using ixleVan.API.Services.CatalogService;
using ixleVan.API.Services.ConnectionService;
using ixleVan.API.Services.InventoryService;
using ixleVan.API.Services.JobService;
using ixleVan.API.Services.LinuxFLRService;
using ixleVan.API.Services.RepositoryService;
using ixleVan.API.Services.Restore;
using ixleVan.API.Services.VirtualApplianceService;

namespace ixleVan.API.Services.Common
{
	public class ServiceFactory
	{
		// Default constructor
		public ServiceFactory()
		{
			// The return value is discarded. The call is there to force the singleton to be built,
			// and with it StartRemoting to run.
			RemotedProxyBase.Get();
		}

		/// <summary>
		/// Virtual, so a derived factory can return a different implementation. Each call yields a
		/// fresh proxy.
		/// </summary>
		public virtual IConnectionProvider CreateConnectionService()
		{
			return new RemotedConnectionServiceProxy();
		}

		public virtual IRepositoryProvider CreateRepositoryService()
		{
			return new RemotedRepositoryServiceProxy();
		}

		public virtual IInventoryProvider CreateInventoryService()
		{
			return new RemotedInventoryServiceProxy();
		}

		public virtual IJobProvider CreateJobService()
		{
			return new RemotedJobServiceProxy();
		}

		public virtual ILegacyRestoreProvider CreateLegacyRestoreService()
		{
			return new RemotedLegacyRestoreServiceProxy();
		}

		public virtual IConfigurationOptionsProvider CreateConfigOptionsService()
		{
			return new RemotedConfigOptionsServiceProxy();
		}

		public virtual ILinuxFLRProvider CreateLinuxFLRService()
		{
			return new RemotedLinuxFLRServiceProxy();
		}

		public virtual ICatalogProvider CreateCatalogService()
		{
			 return new RemotedCatalogServiceProxy();
		}

		public virtual IActiveSavePointService CreateActiveSavePointService()
		{
			return new RemotedActiveSavePointServiceProxy();
		}

		public virtual IVirtualApplianceProvider CreateVirtualAppService()
		{
			return new RemotedVirtualApplianceServiceProxy();
		}

		/// <summary>
		/// Unlike the other creators this one is not virtual, so a derived factory cannot replace
		/// it.
		/// </summary>
		public IRestoreDiskProvider CreateRestoreDiskService()
		{
			return new RemotedRestoreDiskServiceProxy();
		}
	}
}
