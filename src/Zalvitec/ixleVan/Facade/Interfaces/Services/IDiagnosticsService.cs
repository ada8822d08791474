namespace Zalvitec.ixleVan.Facade.Interfaces.Services
{
    using Zalvitec.Interfaces;
    using Zalvitec.ixleVan.Facade.Interfaces.Providers;

    /// <summary>
    /// The service side of the diagnostics provider (bug reports).
    /// </summary>
    public interface IDiagnosticsService : IDiagnosticsProvider, IService
    {
    }
}
