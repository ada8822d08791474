/*
 * Declares a factory that builds a backup group entity from a BackupGroupDTO.
 */
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;

namespace Zalvitec.ixleVan.Facade.Jobs
{
    public interface IBackupGroupFactory
    {
        IBackupGroupBE CreateNewBackupGroup(BackupGroupDTO dto);
    }
}
