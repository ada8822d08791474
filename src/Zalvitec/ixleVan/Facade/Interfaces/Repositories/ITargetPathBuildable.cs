namespace Zalvitec.ixleVan.Facade.Interfaces.Repositories
{
    /// <summary>
    /// Defines an interface for an entity that can build its own target path.
    /// </summary>
    public interface ITargetPathBuildable
    {
        /// <summary>
        /// Entities build their own target path, so callers do not need to know how it is composed.
        /// </summary>
        ITargetPath BuildTargetPath();
    }
}
