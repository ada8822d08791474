/*
 * Combines the inventory provider and service contracts and adds a read-only IsLoading flag.
 */
namespace Zalvitec.ixleVan.Facade.Interfaces.Services
{
    using Zalvitec.Interfaces;
    using Zalvitec.ixleVan.Facade.Interfaces.Providers;

    public interface IInventoryService : IInventoryProvider, IService
    {
        bool IsLoading { get; }
    }
}
