namespace Zalvitec.ixleVan.Facade.Interfaces.Services
{
    using Zalvitec.Interfaces;
    using Zalvitec.ixleVan.Facade.Interfaces.Providers;

    /// <summary>
    /// Runs ixleVan's tools on a target machine (registry, copy, execute).
    /// </summary>
    public interface IInjectionService : IInjectionProvider, IService
    {
    }
}
