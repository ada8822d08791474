/*
 * Maps a facade RestoreJobTaskDTO to the API's VMRestoreTask. After TaskDTOMapper fills the common
 * fields, it marks the task as a restore, copies the inventory source, and takes the save point
 * and repository IDs from TargetVMSavePoint when present.
 */
using System;
using ixleVan.API.Services.JobService;
using Zalvitec.ixleVan.Facade.Jobs;
using ixleVan.API.Types.Common;
using ixleVan.API.Types.Job;
using ixleVan.API.Types.Storage;
using ixleVan.API.Services.JobService.Restore;

namespace ixleVan.API.Services.Mapping
{
    public class VMRestoreTaskDTOMapper : TaskDTOMapper
    {
        public override T FromDTO<T>(Zalvitec.Common.DTO.DTOBase dto, bool thin)
        {
            VMRestoreTask restTask = base.FromDTO<VMRestoreTask>(dto, thin);
            RestoreJobTaskDTO restTaskDTO = dto as RestoreJobTaskDTO;
            if (restTask == null || restTaskDTO == null)
            {
                throw new ArgumentException("Can only operate on RestoreJobTaskDTO and return VMRestoreTask.");
            }

            restTask.TaskType = Services.Common.Enumerations.TaskType.Restore;
            restTask.InventorySourceConnectionId = ((RestoreJobTaskBaseDTO)restTaskDTO).InventorySourceConnectionId;
            restTask.InventorySourceName = restTaskDTO.InventorySourceName;
            // Each ID is copied only when its object exists. An absent TargetVMSavePoint, save
            // point or repository leaves that property as the base mapping left it, which is
            // Guid.Empty unless the base set it.
            if (restTaskDTO.TargetVMSavePoint != null)
            {
                if (restTaskDTO.TargetVMSavePoint.SavePoint != null)
                {
                    restTask.SavePointId = ((Zalvitec.Common.DTO.DTOBase)restTaskDTO.TargetVMSavePoint.SavePoint).ID;
                }
                if (((RestoreSavePointBaseDTO)restTaskDTO.TargetVMSavePoint).Repository != null)
                {
                    restTask.RepositoryId = ((Zalvitec.Common.DTO.DTOBase)((RestoreSavePointBaseDTO)restTaskDTO.TargetVMSavePoint).Repository).ID;
                }
            }
            return restTask as T;
        }
    }
}
