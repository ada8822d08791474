namespace Zalvitec.ixleVan.Facade.Interfaces.Services
{
    using Zalvitec.Interfaces;
    using Zalvitec.ixleVan.Facade.Interfaces.Cataloging;
    using Zalvitec.ixleVan.Facade.Interfaces.Providers;

    /// <summary>
    /// The service side of the repository provider; it also keeps the catalogs of the save points.
    /// </summary>
    public interface IRepositoryService : IRepositoryProvider, ICatalog, IService
    {
    }
}
