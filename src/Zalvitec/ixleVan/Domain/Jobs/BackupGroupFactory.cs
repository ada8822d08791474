/*
 * Creates BackupGroupBE instances from DTOs and gives each one the BackupGroupData data manager
 * inherited from Factory, which is built from the Autofac component context.
 */
using Autofac;
using Zalvitec.ixleVan.Database.DataManager.Interface;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Domain.Jobs
{
    internal class BackupGroupFactory : Factory, IBackupGroupFactory
    {
        public BackupGroupFactory(IComponentContext ctx) : base(ctx)
        {
        }

        public IBackupGroupBE CreateNewBackupGroup(BackupGroupDTO dto)
        {
            return new BackupGroupBE(dto, this.BackupGroupData);
        }
    }
}
