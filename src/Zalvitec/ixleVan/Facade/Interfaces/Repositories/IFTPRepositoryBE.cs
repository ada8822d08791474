/*
 * Extends the repository entity for FTP with a port that may be null when unset and a timeout held
 * as a short.
 */
namespace Zalvitec.ixleVan.Facade.Interfaces.Repositories
{
    using System;
    using Zalvitec.Common.Domain;
    using Zalvitec.ixleVan.Facade.DTO;

    public interface IFTPRepositoryBE : IRepositoryBE, ITargetPathBuildable
    {
        Nullable<int> Port { get; set; }
        short Timeout { get; set; }

    }
}
