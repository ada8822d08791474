/*
 * Extends the repository entity for SFTP with a timeout held as a short and an int port, which,
 * unlike the FTP port, cannot be null.
 */
namespace Zalvitec.ixleVan.Facade.Interfaces.Repositories
{
    using Zalvitec.Common.Domain;
    using Zalvitec.ixleVan.Facade.DTO;

    public interface ISFTPRepositoryBE : IRepositoryBE, ITargetPathBuildable
    {
        int Port { get; set; }
        short Timeout { get; set; }

    }
}
