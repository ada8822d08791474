namespace Zalvitec.ixleVan.Facade.Interfaces.Services
{
    using Zalvitec.Interfaces;
    using Zalvitec.ixleVan.Facade.Interfaces.Providers;

    /// <summary>
    /// The service side of the virtual appliance provider.
    /// </summary>
    public interface IVirtualApplianceService : IVirtualApplianceProvider, IService
    {
    }
}
