/*
 * Maps rows of a replicate template task table to ReplicateTemplateTaskDTOs by column position,
 * setting each property from its column and calling MarkOld on the result. Three columns may be
 * DBNull and are turned into empty values; all the others are cast directly.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Zalvitec.DataAccess;
using Zalvitec.ixleVan.Database.DataFacade;

namespace Zalvitec.ixleVan.Database.DataAccess
{
    /// <summary>
    /// DataAccessObject for VMReplicateTemplateTasks.
    /// </summary>
    public class ReplicateTemplateTaskSqlDAO : ReplicateTemplateTaskSqlDAOBase
    {
        internal static List<ReplicateTemplateTaskDTO> TranslateDataRowsToDbDTOs(DataRowCollection dataRowCollection)
        {
            var dbVmReplicateTemplateTaskDtos = new List<ReplicateTemplateTaskDTO>();
            foreach (DataRow dataRow in dataRowCollection)
            {
                ReplicateTemplateTaskDTO dbVmReplicateTemplateTaskDto = new ReplicateTemplateTaskDTO();
                dbVmReplicateTemplateTaskDto.ReplicateTemplateTaskId = (Guid)dataRow[0];
                dbVmReplicateTemplateTaskDto.TemplateVersionId = (Guid)dataRow[1];

                dbVmReplicateTemplateTaskDto.SourceConnectionId = (Guid)dataRow[2];

                // A DBNull in column 3 becomes Guid.Empty instead of throwing, so callers see
                // Guid.Empty where the database holds no TargetVcConnectionId.
                if (dataRow[3] == DBNull.Value)
                    dbVmReplicateTemplateTaskDto.TargetVcConnectionId = Guid.Empty;
                else
                    dbVmReplicateTemplateTaskDto.TargetVcConnectionId = (Guid)dataRow[3];

                dbVmReplicateTemplateTaskDto.TargetHostConnectionId = (Guid)dataRow[4];

                // Columns 5 to 9 are cast to string without a DBNull check, so a null in any of
                // them throws InvalidCastException.
                dbVmReplicateTemplateTaskDto.InventoryNodeVirtualizationObjectId = (string)dataRow[5];
                dbVmReplicateTemplateTaskDto.InventoryNodeName = (string)dataRow[6];
                dbVmReplicateTemplateTaskDto.ReplicaName = (string)dataRow[7];
                dbVmReplicateTemplateTaskDto.PrimaryTargetDatastoreUuid = (string)dataRow[8];
                dbVmReplicateTemplateTaskDto.SourceVirtualMachineUuid = (string)dataRow[9];

                // Columns 10 and 12 map DBNull to string.Empty rather than null. For example, a
                // row with no value in column 12 gives a TargetHostMoRefId equal to string.Empty.
                dbVmReplicateTemplateTaskDto.SeededVirtualMachineUuid = dataRow[10] == DBNull.Value ? string.Empty : (string)dataRow[10];
                dbVmReplicateTemplateTaskDto.IsFailedOver = (bool)dataRow[11];
                dbVmReplicateTemplateTaskDto.TargetHostMoRefId = dataRow[12] == DBNull.Value ? string.Empty : (string)dataRow[12];

                dbVmReplicateTemplateTaskDto.MarkOld();
                dbVmReplicateTemplateTaskDtos.Add(dbVmReplicateTemplateTaskDto);
            }

            return (dbVmReplicateTemplateTaskDtos);
        }
    }
}
