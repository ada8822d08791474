namespace Zalvitec.ixleVan.Facade.Interfaces.Services
{
    using Zalvitec.Interfaces;
    using Zalvitec.ixleVan.Facade.Interfaces.Providers;

    /// <summary>
    /// The service side of the physical machine data provider.
    /// </summary>
    public interface IPhysicalDataService : IPhysicalDataProvider, IService
    {
    }
}
