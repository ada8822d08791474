namespace Zalvitec.ixleVan.Facade.Interfaces.Repositories
{
    /// <summary>
    /// Any class that carries a set of repositories. The collection is settable, so it can be
    /// replaced as a whole.
    /// </summary>
    public interface IRepositoryCapable
    {
        /// <summary>
        /// Gets or sets what repositories should be included.
        /// </summary>
        /// <remarks>Reasons for refactoring: Refactored now that view should no longer be tied to a view class or DTO.  
        /// If a class has the need for repos, they will declare themselves as a IRepositoryCapable.
        /// </remarks>
        IRepositoryBECollection IncludedRepositories { get; set; }
    }
}
