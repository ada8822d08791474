namespace Zalvitec.ixleVan.Facade.Enumerations.Repositories
{
    public enum StateFlag
    {
        /// <summary>
        /// All repositories
        /// </summary>
        All,
        /// <summary>
        /// Deleted Repositories
        /// </summary>
        Deleted,
        /// <summary>
        /// Active Repositories (excluding deleted)
        /// </summary>
        Active,
        ALL = All,
        ACTIVE = Active,
        INACTIVE = Deleted
    }
}
