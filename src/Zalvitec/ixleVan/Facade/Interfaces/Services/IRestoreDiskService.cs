namespace Zalvitec.ixleVan.Facade.Interfaces.Services
{
    using Zalvitec.Interfaces;
    using Zalvitec.ixleVan.Facade.Interfaces.Providers;

    /// <summary>
    /// The service side of the restore disk provider.
    /// </summary>
    public interface IRestoreDiskService : IRestoreDiskProvider, IService
    {
    }
}
