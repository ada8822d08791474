/*
 * Works out ForceBackupCases either for a backup task or by comparing a current backup template
 * against a prior one.
 */
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.Interfaces.Jobs
{
    public interface IBackupPolicy
    {
        ForceBackupCases GetForceBackupCases(IBackupJobTaskBE currentTask);
        ForceBackupCases GetForceBackupCases(IBackupJobTemplateBE currentTemplate, IBackupJobTemplateBE priorTemplate);
    }
}
