/*
 * Backup task for a physical machine. It has everything in the backup task contract plus a
 * read-only source physical machine node.
 */
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Queues;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;
using Zalvitec.ixleVan.Facade.Jobs;
using Zalvitec.ixleVan.Facade.Enumerations;

namespace Zalvitec.ixleVan.Facade.Interfaces.Jobs
{
    public interface IPhysicalBackupJobTaskBE : IBackupJobTaskBE
    {
        IPhysicalMachineNodeBE SourcePhysMachine { get; }
  
    }
}
