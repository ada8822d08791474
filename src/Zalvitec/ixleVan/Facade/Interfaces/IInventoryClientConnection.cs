/*
 * Exposes a read-write local connection state for an inventory client.
 */
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.Interfaces
{
    public interface IInventoryClientConnection
    {
        ClientConnectionState LocalConnectionState { get; set; }
    }
}
