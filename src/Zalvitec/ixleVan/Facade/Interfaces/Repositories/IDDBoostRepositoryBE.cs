/*
 * Extends the repository entity with a storage unit and a library location. It adds a query for
 * the dedup ratio as a decimal and one for the storage units as a single string.
 */
namespace Zalvitec.ixleVan.Facade.Interfaces.Repositories
{
    using Zalvitec.Common.Domain;
    using Zalvitec.ixleVan.Facade.DTO;
    using Zalvitec.ixleVan.Facade.Jobs;
    using Zalvitec.ixleVan.Facade.Repositories;

    public interface IDDBoostRepositoryBE : IRepositoryBE, ITargetPathBuildable
    {
        string StorageUnit { get; set; }

        string LibraryLocation { get; set; }

        decimal GetDedupRatioforDDB();

        string GetDDBStorageUnits();
    }
}
