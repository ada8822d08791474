/*
 * Restore task for a physical machine over RestoreJobTaskBaseDTO. It exposes the physical save
 * point being restored and the repository involved, and both can only be read.
 */
using Zalvitec.ixleVan.Facade.Enumerations;
using Zalvitec.ixleVan.Facade.Interfaces.Queues;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Jobs;

namespace Zalvitec.ixleVan.Facade.Interfaces.Jobs
{
    public interface IPhysicalRestoreJobTaskBE : IJobTaskBE<RestoreJobTaskBaseDTO>
    {
        PhysicalRestoreSavePointDTO RestoreSavePoint { get; }
        IRepositoryBE Repository { get; }
        
    }
}
