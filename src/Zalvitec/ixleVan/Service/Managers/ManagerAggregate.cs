/*
 * Gives one place to reach every manager. Each property asks the Autofac component context for its
 * interface at the moment it is read and returns whatever the container supplies. No manager is
 * stored here, so whether two reads return the same instance depends on how that interface was
 * registered.
 */
using Autofac;
using Zalvitec.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Facade.Interfaces.Cataloging;
using Zalvitec.ixleVan.Service.Managers.Interfaces;


namespace Zalvitec.ixleVan.Service.Managers
{
	/// <summary>
	/// Concrete implementation of IManagerAggregate. This class is a container of
	/// all the ixleVan managers. Code can traverse and interact with all its
	/// managers thru this container.
	/// </summary>
	/// <remarks>
	/// It's recommended to keep this class as light weight as possible, avoiding
	/// any strange dependencies or business logic.
	/// </remarks>
	internal class ManagerAggregate : IManagerAggregate
	{
		/// <summary>
		/// The context is the sole state; every property resolves through it, so it must stay
		/// usable for as long as the aggregate is used.
		/// </summary>
		private readonly IComponentContext _ctx;

		public ManagerAggregate(IComponentContext ctx)
		{
			_ctx = ctx;
		}
		
		public IClientManager ClientManager
		{
			// Resolve throws if the interface has no registration, so a missing manager surfaces
			// when the property is read, not when the aggregate is built.
			get { return _ctx.Resolve<IClientManager>(); }
		}

        public ILicensingManager LicensingManager
        {
            get { return _ctx.Resolve<ILicensingManager>(); }
        }

        public IConfigurationOptionsManager ConfigurationOptionsManager
        {
            get { return _ctx.Resolve<IConfigurationOptionsManager>(); }
        }

        public IConnectionManager ConnectionManager
        {
            get { return _ctx.Resolve<IConnectionManager>(); }
        }

        public IRepositoryManager RepositoryManager
        {
            get { return _ctx.Resolve<IRepositoryManager>(); }
        }

        public IReportManager ReportManager
        {
            get { return _ctx.Resolve<IReportManager>(); }
        }

        public IInventoryManager InventoryManager
        {
            get { return _ctx.Resolve<IInventoryManager>(); }
        }
        
        public ILockManager LockManager
        {
            get { return _ctx.Resolve<ILockManager>(); }
        }

        public IJobManager JobManager
        {
            get { return _ctx.Resolve<IJobManager>(); }
        }

    	public ILegacyJobImporterManager LegacyJobImporterManager
    	{
			get { return _ctx.Resolve<ILegacyJobImporterManager>(); }
    	}

        public ILegacyRestoreManager LegacyRestoreManager
        {
            get { return _ctx.Resolve<ILegacyRestoreManager>(); }
        }
        
        /// <summary>
        /// Resolved on each read; callers that keep the result rather than reading again avoid
        /// repeated container lookups.
        /// </summary>
        public ICatalogManager CatalogManager
        {
            get { return _ctx.Resolve<ICatalogManager>(); }
        }
		
		public ILinuxFLRManager LinuxFLRManager
        {
            get { return _ctx.Resolve<ILinuxFLRManager>(); }
        }
		
		public IVirtualApplianceManager VirtualApplianceManager
        {
            get { return _ctx.Resolve<IVirtualApplianceManager>(); }
        }

		public IDiagnosticsManager DiagnosticsManager
		{
			get { return _ctx.Resolve<IDiagnosticsManager>(); }
		}

		public IRestoreDiskManager RestoreDiskManager
		{
			get { return _ctx.Resolve<IRestoreDiskManager>(); }
		}

		public IPhysicalDataManager PhysicalDataManager
		{
			// Uses the same per-read lookup as the other properties; nothing here starts or stops
			// the returned manager.
			get { return _ctx.Resolve<IPhysicalDataManager>(); }
		}

	}
}
