using Zalvitec.ixleVan.Facade.Interfaces;
using Zalvitec.ixleVan.Locks.Interfaces;

namespace Zalvitec.ixleVan.Service.Managers.Interfaces
{
    public interface ILockManager : IManager, ILockProvider
    {
    }
}
