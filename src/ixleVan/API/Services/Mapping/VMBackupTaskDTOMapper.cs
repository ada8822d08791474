using System;
using ixleVan.API.Services.JobService.Backup;

namespace ixleVan.API.Services.Mapping
{
	public class VMBackupTaskDTOMapper : TaskDTOMapper
	{
		/// <summary>
		/// Maps a BackupJobTaskDTO instance to a VMBackupTask instance.
		/// </summary>
		/// <typeparam name="T">Must be of handle type VMBackupTask.</typeparam>
		/// <param name="dto">A BackupJobTaskDTO instance.</param>
		/// <returns>Returns a VMBackupTask instance.</returns>
		public override T FromDTO<T>(Zalvitec.Common.DTO.DTOBase dto, bool thin)
		{
			// The DTO type is checked first, so a wrong DTO gets this specific message rather than
			// the base class's empty one.
			Zalvitec.ixleVan.Facade.Jobs.BackupJobTaskDTO taskDTO = dto as Zalvitec.ixleVan.Facade.Jobs.BackupJobTaskDTO;
			if (taskDTO == null)
				throw new ArgumentException("Can only convert from BackupJobTaskDTO");

			VMBackupTask task = base.FromDTO<VMBackupTask>(dto, thin);
			task.DestinationRepositoryId = taskDTO.RepositoryId;
			task.DestinationRepositoryName = taskDTO.DestinationRepositoryName;
			// Absent nullable IDs become Guid.Empty, so the task never holds a null ID.
			task.SavePointId = taskDTO.SavePointId ?? Guid.Empty;
			task.SourceConnectionId = taskDTO.InventorySourceConnectionId ?? Guid.Empty;
			task.SourceConnectionName = taskDTO.InventorySourceName;

			return task as T;
		}
	}
}
