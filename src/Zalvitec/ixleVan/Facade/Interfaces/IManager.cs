/*
 * Manager lifecycle: Start, Stop and a read-only ManagerStatusTypes status.
 */
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.Interfaces
{
    public interface IManager
    {
        void Start();
        void Stop();

        ManagerStatusTypes Status { get; }
    }
}
