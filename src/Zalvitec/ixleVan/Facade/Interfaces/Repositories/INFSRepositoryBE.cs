/*
 * Extends the repository entity for NFS with a settable export directory string.
 */
namespace Zalvitec.ixleVan.Facade.Interfaces.Repositories
{
    using Zalvitec.Common.Domain;
    using Zalvitec.ixleVan.Facade.DTO;

    public interface INFSRepositoryBE : IRepositoryBE, ITargetPathBuildable
    {
        string ExportDirectory { get; set; }
    }
}
