namespace Zalvitec.ixleVan.Facade.Interfaces.Services
{
    using Zalvitec.Interfaces;
    using Zalvitec.ixleVan.Facade.Interfaces.Providers;

    /// <summary>
    /// The service side of the Linux file-level restore provider.
    /// </summary>
    public interface ILinuxFLRService : ILinuxFLRProvider, IService
    {
    }
}
