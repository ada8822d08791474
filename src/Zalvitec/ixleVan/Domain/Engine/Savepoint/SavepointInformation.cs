/*
 * Shared state for savepoint creation. A non-null SourceVm selects the virtual-machine path in the
 * creator and the database record; otherwise SourcePm is read.
 */
using Zalvitec.ixleVan.Facade.Interfaces.Inventory;
using Zalvitec.ixleVan.Facade.Interfaces.Jobs;
using Zalvitec.ixleVan.Facade.Interfaces.Repositories;

namespace Zalvitec.ixleVan.Domain.Engine.Savepoint
{
	internal class SavepointInformation
	{
		public IRepositoryBE TargetRepository { get; set; }
		public IBackupJobTaskBE BackupJobTask { get; set; }
		public IVirtualMachineNodeBE SourceVm { get; set; }
		public IPhysicalMachineNodeBE SourcePm { get; set; }
		public string FriendlyRepoFilePath { get; set; }
	}
}
