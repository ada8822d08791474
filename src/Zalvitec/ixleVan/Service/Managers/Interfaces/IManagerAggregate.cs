/*
 * Gives read-only access to a set of manager objects, so code holding one implementation can reach
 * each manager through a property instead of taking them separately; the interface sets no call
 * order or shared state.
 */
namespace Zalvitec.ixleVan.Service.Managers.Interfaces
{
    public interface IManagerAggregate
    {
        /// <summary>
        /// Fully qualified from the Facade interfaces namespace, unlike the unqualified manager
        /// types around it.
        /// </summary>
        Zalvitec.ixleVan.Facade.Interfaces.IClientManager ClientManager { get; }
        ILicensingManager LicensingManager { get; }
        IConfigurationOptionsManager ConfigurationOptionsManager { get; }
        IConnectionManager ConnectionManager { get; }
        IRepositoryManager RepositoryManager { get; }
        IReportManager ReportManager { get; }
        IInventoryManager InventoryManager { get; }
        ILockManager LockManager { get; }
        IJobManager JobManager { get; }
        ILegacyJobImporterManager LegacyJobImporterManager { get; }
        ILegacyRestoreManager LegacyRestoreManager { get; }
        /// <summary>
        /// Also fully qualified from the Facade namespace, under its Cataloging sub-namespace.
        /// </summary>
        Zalvitec.ixleVan.Facade.Interfaces.Cataloging.ICatalogManager CatalogManager { get; }
        ILinuxFLRManager LinuxFLRManager { get; }
        IVirtualApplianceManager VirtualApplianceManager { get; }
        IDiagnosticsManager DiagnosticsManager { get; }
        IRestoreDiskManager RestoreDiskManager { get; }
        IPhysicalDataManager PhysicalDataManager { get; }
    }
}
