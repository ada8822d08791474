namespace Zalvitec.ixleVan.Facade.Interfaces.Jobs
{
    /// <summary>
    /// A backup job of physical machines.
    /// </summary>
    public interface IPhysicalBackupJobBE : IBackupJobBE
    {
    }
}
