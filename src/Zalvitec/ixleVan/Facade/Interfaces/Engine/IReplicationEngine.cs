using Zalvitec.ixleVan.Facade.Interfaces.Jobs;

namespace Zalvitec.ixleVan.Facade.Interfaces.Engine
{
    /// <summary>
    /// The job task is read-only here, so callers can observe the running task but cannot replace
    /// it through this interface.
    /// </summary>
    public interface IReplicationEngine: IEngine
    {
        /// <summary>
        /// Gets the active replication job task.
        /// </summary>
        /// <value>
        /// The job task.
        /// </value>
        IReplicationJobTaskBE ReplicationJobTask { get; }
    }
}
