/*
 * Maps rows of a replicate template table to ReplicateTemplateDTOs by column position, calling
 * MarkOld on each DTO before collecting it; an empty collection yields an empty list.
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
    /// DataAccessObject for ReplicateTemplates.
    /// </summary>
    public class ReplicateTemplateSqlDAO : ReplicateTemplateSqlDAOBase
    {
        internal static List<ReplicateTemplateDTO> TranslateDataRowsToDbDTOs(DataRowCollection dataRowCollection)
        {
            var dbVmReplicateTemplateDtos = new List<ReplicateTemplateDTO>();
            foreach (DataRow dataRow in dataRowCollection)
            {
                // Each row needs eight columns in constructor order: a Guid, a Byte, then six
                // Booleans. All are unboxed directly, so a DBNull or a value of another type in
                // any column throws InvalidCastException.
                var dbVmReplicateTemplateDto = new ReplicateTemplateDTO(
                    (Guid)dataRow[0],
                    (Byte)dataRow[1],
                    (Boolean)dataRow[2],
                    (Boolean)dataRow[3],
                    (Boolean)dataRow[4],
                    (Boolean)dataRow[5],
                    (Boolean)dataRow[6],
                    (Boolean)dataRow[7]);

                dbVmReplicateTemplateDto.MarkOld();
                dbVmReplicateTemplateDtos.Add(dbVmReplicateTemplateDto);
            }

            return (dbVmReplicateTemplateDtos);
        }
    }
}
