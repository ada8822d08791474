/*
 * Internal contract for the backup options page, offering only parameterless InvalidSettings and
 * ValidSettings calls.
 */
#region Using Statments

using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Repositories;

#endregion

namespace Zalvitec.ixleVan.Client.JobWizardModule.Backup.Interfaces
{
    internal interface IBackupOptionsView
    {
        void InvalidSettings();

        void ValidSettings();
    }
}
