/*
 * Declares a factory that builds an ITargetPath from either a plain path string or one of seven
 * repository entity kinds. There is one overload per kind, so the build is chosen by the static
 * type of the argument passed.
 */
using Zalvitec.Common;
using Zalvitec.Common.Domain;
using Zalvitec.Shell;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;

namespace Zalvitec.ixleVan.Facade.Interfaces.Common
{
    /// <summary>
    /// Provides business layer methods for creating ITargetPath objects from various parameters.
    /// </summary>
    public interface ITargetPathFactory
    {
        /// <summary>
        /// Builds from a bare path string rather than from a repository entity.
        /// </summary>
        ITargetPath BuildTargetPath(string path);

        ITargetPath BuildTargetPath(ICIFSRepositoryBE repository);

        ITargetPath BuildTargetPath(IFTPRepositoryBE repository);

        ITargetPath BuildTargetPath(INFSRepositoryBE repository);

        ITargetPath BuildTargetPath(IS3RepositoryBE repository);

        ITargetPath BuildTargetPath(ISFTPRepositoryBE repository);

        ITargetPath BuildTargetPath(INVSDRepositoryBE repository);

        ITargetPath BuildTargetPath(IDDBoostRepositoryBE repository);
    }
}
