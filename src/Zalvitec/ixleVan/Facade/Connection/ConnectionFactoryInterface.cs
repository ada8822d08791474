/*
 * Contract for a factory that hands out a connection-info repository manager.
 */
using Zalvitec.Vmware;
using Zalvitec.Vmware.Exceptions;

namespace Zalvitec.ixleVan.Facade.Connection
{
    public interface IConnectionFactory
    {
        IConnectionInfoRepositoryManager CreateDbRepositoryManager();
    }
}
