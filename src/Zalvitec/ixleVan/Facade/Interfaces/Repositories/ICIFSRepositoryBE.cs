/*
 * Extends the repository entity for CIFS with a share name and a domain name, both settable
 * strings.
 */
namespace Zalvitec.ixleVan.Facade.Interfaces.Repositories
{
    using Zalvitec.Common.Domain;
    using Zalvitec.ixleVan.Facade.DTO;

    public interface ICIFSRepositoryBE : IRepositoryBE, ITargetPathBuildable
    {
        string ShareName { get; set; }
        string DomainName { get; set; }

    }
}
