/*
 * Declares a factory that returns an IManifestFilenameCreator for a given savepoint DTO and
 * repository, so callers get file names without choosing the creator themselves.
 */
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;

namespace Zalvitec.ixleVan.Domain.Interfaces.Repository
{
    public interface IMetadataFileNameCreatorFactory
    {
       IManifestFilenameCreator GetCreator(SavePointDTO savepointDto, IRepositoryBE repository);
    }

}
