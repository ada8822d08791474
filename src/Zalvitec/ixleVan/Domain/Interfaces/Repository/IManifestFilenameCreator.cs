/*
 * Declares a creator that is bound to one savepoint, exposed as Savepoint, and produces that
 * savepoint's manifest file name and VM configuration file name.
 */
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
namespace Zalvitec.ixleVan.Domain.Interfaces.Repository
{
    public interface IManifestFilenameCreator
    {
        SavePointDTO Savepoint { get; }  
        string GetManifestFileName();
        string GetVmConfigFileName();
    }
}
