/*
 * Start and Stop are the whole contract; no results are exposed.
 */
using Zalvitec.ixleVan.Facade.DTO;

namespace Zalvitec.ixleVan.Facade.Interfaces
{
    public interface IDatastoreMonitor
    {
        void Start();
        void Stop();
    }
}
