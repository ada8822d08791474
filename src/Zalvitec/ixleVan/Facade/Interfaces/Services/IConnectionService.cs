namespace Zalvitec.ixleVan.Facade.Interfaces.Services
{
    using Zalvitec.Interfaces;
    using Zalvitec.ixleVan.Facade.Interfaces.Providers;

    /// <summary>
    /// The service side of the connection provider: vCenter, ESX host and physical machine connections.
    /// </summary>
    public interface IConnectionService : IConnectionProvider, IService
    {
    }
}
