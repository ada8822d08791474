/*
 * Builds engines for backup, restore and cataloging jobs from a job task and a user logger. The
 * overload is chosen by the task, save point or savepoint type passed.
 */
using Zalvitec.BET.ESXHost.Commands;
using Zalvitec.Loggers;
using Zalvitec.ixleVan.Facade.DTO;
using Zalvitec.ixleVan.Facade.Interfaces.Cataloging;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;

namespace Zalvitec.ixleVan.Facade.Interfaces.Engine
{
    public interface IEngineFactory
    {
        /// <summary>
        /// The backup engine comes back as a plain IEngine; its kind is selected by backupType, and
        /// it also receives the target repository id.
        /// </summary>
        IEngine BuildBackupEngine(BackupTypes backupType, IBackupJobTaskBE task, System.Guid targetRepositoryId,
                                  IUserLogger logger);
        IVirtualRestoreEngine BuildRestoreEngine(IRestoreJobTaskBE task, IUserLogger logger);

        IVirtualRestoreEngine BuildRestoreEngine(SavePointDTO savePoint, IRestoreJobTaskBE task, IUserLogger logger);

        /// <summary>
        /// Physical save points get a plain IRestoreEngine, while the two virtual overloads above
        /// return IVirtualRestoreEngine.
        /// </summary>
        IRestoreEngine BuildRestoreEngine(PhysicalSavePointDTO savepoint, IPhysicalRestoreJobTaskBE task,
                                          IUserLogger logger);
        ICatalogEngine BuildCatalogingEngine(IBackupJobTaskBE task,string snapshotName, IUserLogger userLogger);
        ICatalogEngine BuildCatalogingEngine(IPhysicalBackupJobTaskBE task, IUserLogger userLogger);
    }
}
